/*
 * Spins its object each frame at Speed degrees per second.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{

    public Vector3 Speed = new Vector3(2, 0, 0);

    void Update()
    {
        // Scaling by deltaTime keeps the spin rate independent of frame rate.
        transform.Rotate(Speed * Time.deltaTime);
    }
}
