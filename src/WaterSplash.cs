using UnityEngine;

/// <summary>
/// The splash of a cannon ball falling into the sea.
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class WaterSplash : JellySingletonHolder<WaterSplash, WaterSplash>
{
    public void Play(Vector3 position)
    {
        transform.position = position;
        GetComponent<ParticleSystem>().Play();
    }
}
