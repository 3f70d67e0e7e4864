/*
 * Every entry point first stops any running fade, so only one coroutine drives the alpha at a
 * time. A new fade starts from the current Alpha rather than jumping. FadeIn enables the renderer
 * before fading up, while FadeOut leaves it enabled until the fade reaches zero, when it is
 * disabled.
 */
using System.Collections;
using UnityEngine;

namespace PirateKings.Utils
{
    /// <summary>
    /// Shows and hides a renderer, fading its material's alpha over the fade time.
    /// </summary>
    public class SimpleRendererFader : MonoBehaviour
    {
        [SerializeField] private Renderer _renderer;
        [SerializeField] private float _fadeTime = 0.3f;

        private Coroutine _fade;

        /// <summary>
        /// Kept apart from the material so that a fade can start from the last value set.
        /// </summary>
        public float Alpha { get; private set; }

        /// <summary>
        /// Setting it shows or hides the renderer at once.
        /// </summary>
        public bool IsVisible
        {
            get { return _renderer.enabled; }
            set
            {
                StopFade();
                _renderer.enabled = value;
                SetAlpha(value ? 1f : 0f);
            }
        }

        public void FadeIn()
        {
            StopFade();
            _renderer.enabled = true;
            _fade = StartCoroutine(Fade(1f));
        }

        public void FadeOut()
        {
            StopFade();
            _fade = StartCoroutine(Fade(0f));
        }

        private IEnumerator Fade(float target)
        {
            float from = Alpha;
            // With a fade time of 0.3 and alpha going from 0 to 1, the alpha at t = 0.15 is 0.5; a
            // fade time of zero skips the loop and sets the target at once.
            for (float t = 0f; t < _fadeTime; t += Time.deltaTime)
            {
                SetAlpha(Mathf.Lerp(from, target, t / _fadeTime));
                yield return null;
            }

            SetAlpha(target);
            _renderer.enabled = target > 0f;
            _fade = null;
        }

        private void StopFade()
        {
            if (_fade != null)
            {
                StopCoroutine(_fade);
                _fade = null;
            }
        }

        private void SetAlpha(float alpha)
        {
            Alpha = alpha;
            // Reading Renderer.material gives this renderer its own material instance, so other
            // renderers sharing the original are unaffected.
            Material material = _renderer.material;
            if (material != null)
            {
                Color color = material.color;
                color.a = alpha;
                material.color = color;
            }
        }
    }
}
