using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes this transform around its resting local position. The shake parameters are
/// (duration in seconds, shakes per second, largest offset); the offset fades to zero by the
/// end, and a new shake replaces a running one.
/// </summary>
public class AdvancedCameraShake : MonoBehaviour
{
    private Coroutine _shake;
    private Vector3 _restPosition;

    public void ShakeCamera(Vector3 shakeParams)
    {
        if (_shake != null)
        {
            StopCoroutine(_shake);
            transform.localPosition = _restPosition;
        }

        _restPosition = transform.localPosition;
        _shake = StartCoroutine(Shake(shakeParams.x, shakeParams.y, shakeParams.z));
    }

    private IEnumerator Shake(float duration, float frequency, float magnitude)
    {
        for (float elapsed = 0f; elapsed < duration; elapsed += Time.deltaTime)
        {
            float fade = 1f - elapsed / duration;
            float phase = elapsed * frequency * 2f * Mathf.PI;
            transform.localPosition = _restPosition + new Vector3(Mathf.Sin(phase), Mathf.Cos(phase * 1.3f), 0f) * (magnitude * fade);
            yield return null;
        }

        transform.localPosition = _restPosition;
        _shake = null;
    }
}
