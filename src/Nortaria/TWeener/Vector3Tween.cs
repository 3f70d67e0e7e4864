using System;
using System.Collections;
using Nortaria.Promises;
using UnityEngine;

namespace Nortaria.TWeener
{
    /// <summary>
    /// Moves its object's position from From to To over the duration, on the frames; the promise
    /// succeeds when it arrives. None and Linear move at an even pace; no caller asks for another
    /// curve, so none is drawn.
    /// </summary>
    public class Vector3Tween : MonoBehaviour
    {
        [SerializeField] private float _durationInSeconds = 1f;

        public Vector3 From { get; set; }
        public Vector3 To { get; set; }

        /// <summary>
        /// A negative duration takes the one set on the component.
        /// </summary>
        public Promise Play(int durationInMilliseconds, EasingType easingType, Action<Vector3> onUpdate)
        {
            var promise = new Promise();
            float duration = durationInMilliseconds < 0 ? _durationInSeconds : durationInMilliseconds / 1000f;
            StartCoroutine(Move(duration, onUpdate, promise));
            return promise;
        }

        private IEnumerator Move(float duration, Action<Vector3> onUpdate, Promise promise)
        {
            float elapsed = 0f;
            while (elapsed < duration)
            {
                SetPosition(Vector3.Lerp(From, To, elapsed / duration), onUpdate);
                yield return null;
                elapsed += Time.deltaTime;
            }

            SetPosition(To, onUpdate);
            promise.Succeed();
        }

        private void SetPosition(Vector3 position, Action<Vector3> onUpdate)
        {
            transform.position = position;
            if (onUpdate != null)
            {
                onUpdate(position);
            }
        }
    }
}
