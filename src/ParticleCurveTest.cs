/*
 * Holds speed, offset and curve settings, but its empty Start and Update use none of them.
 */
using UnityEngine;

public class ParticleCurveTest : MonoBehaviour
{
	public float Speed = 10f;
	public Vector2 Offset = new Vector2(5f, 5f);
	public Vector3 Curve = Vector3.zero;
	private void Start()
	{
	}
	private void Update()
	{
	}
}
