/*
 * Scroller index icon that passes clicks on to its Clicked subscribers and animates its image
 * scale toward a target size.
 */
using System;
using System.Collections;
using MideRel.Extensions;
using UnityEngine;

namespace PirateKings.Collections.Views.CardSetPage
{
    public class CardSetScrollerIndexIconView : CardSetScrollerBaseIconView
    {
        public event Action Clicked;

        public override void OnClicked()
        {
            Clicked.SafeInvoke();
        }

        protected override IEnumerator ChangeSizeCoroutine(float size)
        {
            var startTime = Time.time;
            // _resizeSpeed serves as the duration in seconds; if it is zero, the loop never runs
            // and the scale snaps at once.
            var endTime = Time.time + _resizeSpeed;

            while (Time.time < endTime)
            {
                var normalizedTime = (Time.time - startTime) / _resizeSpeed;
                var evaluatedTime = _animationCurve.Evaluate(normalizedTime);

                // Each frame lerps from the scale set the frame before, so progress compounds:
                // with 0.5 twice, 1 toward 2 goes to 1.5, then 1.75.
                var currentSize = Mathf.Lerp(_imageRect.localScale.x, size, evaluatedTime);
                _imageRect.localScale = new Vector2(currentSize, currentSize);

                yield return null;
            }

            // The loop exits before normalized time reaches 1, so the exact target is set here.
            _imageRect.localScale = new Vector2(size, size);
        }

        protected override void OnDestroy()
        {
            Clicked = null;
            base.OnDestroy();
        }
    }
}
