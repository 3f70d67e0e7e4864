using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes the object it is on (the world camera) around its place, then puts it back.
/// </summary>
public class CameraShake : JellySingletonHolder<CameraShake, CameraShake>
{
    public void Shake(float duration, float magnitude)
    {
        StartCoroutine(ShakeFor(duration, magnitude));
    }

    private IEnumerator ShakeFor(float duration, float magnitude)
    {
        Vector3 origin = transform.localPosition;
        for (float time = 0f; time < duration; time += Time.deltaTime)
        {
            transform.localPosition = origin + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * magnitude;
            yield return null;
        }

        transform.localPosition = origin;
    }
}
