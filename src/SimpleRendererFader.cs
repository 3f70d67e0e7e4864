using System.Collections;
using UnityEngine;

/// <summary>
/// Fades its renderer's material in or out over the fade time; setting IsVisible shows or hides
/// it at once.
/// </summary>
public class SimpleRendererFader : MonoBehaviour
{
    [SerializeField]
    private Renderer _renderer;

    [SerializeField]
    private float _fadeTimeInSeconds = 0.3f;

    private bool _isVisible = true;
    private Coroutine _fade;

    public bool IsVisible
    {
        get { return _isVisible; }
        set
        {
            StopFade();
            _isVisible = value;
            SetAlpha(value ? 1f : 0f);
            _renderer.enabled = value;
        }
    }

    public void FadeIn()
    {
        StartFade(true);
    }

    public void FadeOut()
    {
        StartFade(false);
    }

    private void StartFade(bool visible)
    {
        StopFade();
        _isVisible = visible;
        _renderer.enabled = true;
        _fade = StartCoroutine(Fade(visible ? 1f : 0f));
    }

    private void StopFade()
    {
        if (_fade != null)
        {
            StopCoroutine(_fade);
            _fade = null;
        }
    }

    private IEnumerator Fade(float targetAlpha)
    {
        float startAlpha = _renderer.material.color.a;
        for (float time = 0f; time < _fadeTimeInSeconds; time += Time.deltaTime)
        {
            SetAlpha(Mathf.Lerp(startAlpha, targetAlpha, time / _fadeTimeInSeconds));
            yield return null;
        }

        SetAlpha(targetAlpha);
        _renderer.enabled = _isVisible;
        _fade = null;
    }

    private void SetAlpha(float alpha)
    {
        Color color = _renderer.material.color;
        color.a = alpha;
        _renderer.material.color = color;
    }
}
