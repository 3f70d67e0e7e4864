/*
 * Each frame, places this object just past the camera's near plane and sizes it to cover the whole
 * view.
 */
using UnityEngine;

public class FillScreen : MonoBehaviour
{
	private void Update()
	{
		Camera main = Camera.main;
		// The 0.01 margin keeps the object from being clipped.
		float num = main.nearClipPlane + 0.01f;
		base.transform.position = main.transform.position + main.transform.forward * num;
		// Frustum height at that distance; for example, a 60° field of view gives about 1.15 times
		// the distance.
		float d = Mathf.Tan(main.fieldOfView * 0.0174532924f * 0.5f) * num * 2f;
		base.transform.localScale = new Vector3(d * main.aspect, d, 1f) / 10f;
		base.transform.up = -(base.transform.position - main.transform.position).normalized;
	}
}
