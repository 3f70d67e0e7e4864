using System.Collections;
using UnityEngine;

/// <summary>
/// An island's defence shield: hidden until a shot is blocked, then faded in with its cracks and
/// breaking glass, and faded out again.
/// </summary>
public class Shield : MonoBehaviour
{
    [SerializeField] private SpriteRenderer _renderer;
    [SerializeField] private ParticleSystem _glassShatters;
    [SerializeField] private GameObject _cracks;
    [SerializeField] private float _fadeTime = 0.5f;

    public ParticleSystem GlassShatters
    {
        get { return _glassShatters; }
    }

    public GameObject Cracks
    {
        get { return _cracks; }
    }

    public void HideShield()
    {
        _cracks.SetActive(false);
        _renderer.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fades the shield in or out after the delay; faded out, it is hidden with its cracks.
    /// </summary>
    public IEnumerator FadeShield(bool fadeIn, float delay)
    {
        yield return new WaitForSeconds(delay);

        _renderer.gameObject.SetActive(true);
        Color color = _renderer.color;
        for (float time = 0f; time < _fadeTime; time += Time.deltaTime)
        {
            float progress = time / _fadeTime;
            color.a = fadeIn ? progress : 1f - progress;
            _renderer.color = color;
            yield return null;
        }

        color.a = fadeIn ? 1f : 0f;
        _renderer.color = color;
        if (!fadeIn)
        {
            HideShield();
        }
    }
}
