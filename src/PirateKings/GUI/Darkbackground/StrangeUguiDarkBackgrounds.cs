/*
 * Tracks the wanted background in Current and hides the old one at once. With waitForPreviousClose
 * it defers showing the new one by a frame through a coroutine. Every change stops any pending
 * deferred show. SetShown also rechecks Current, so an outdated request never activates a
 * background. Hide is simply Show with None.
 */
using System.Collections;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.GUI.Darkbackground
{
    /// <summary>
    /// The dark backgrounds behind the popups of the popup context; popup data names the one it needs.
    /// At most one is shown. Asked to wait, a change hides the shown background and shows the next
    /// one a frame later.
    /// </summary>
    public class StrangeUguiDarkBackgrounds : View
    {
        public enum BackgroundType
        {
            None,
            PopupBackground,
            HalfBlack
        }

        [SerializeField] private GameObject _popupBackground;
        [SerializeField] private GameObject _halfBlackBackground;

        public BackgroundType Current { get; private set; }

        protected override void Awake()
        {
            // Both start inactive so that Current's initial None matches what is on screen.
            base.Awake();
            _popupBackground.SetActive(false);
            _halfBlackBackground.SetActive(false);
        }

        public void Show(BackgroundType type, bool waitForPreviousClose)
        {
            // A repeated request for the same type is ignored and does not restart the frame
            // delay.
            if (type == Current)
            {
                return;
            }

            GameObject previous = Get(Current);
            Current = type;
            // Stops a ShowNextFrame started by an earlier call, so only the latest request can
            // show anything.
            StopAllCoroutines();
            if (previous != null)
            {
                previous.SetActive(false);
                // The delay applies only when something was actually visible; coming from None,
                // the new background shows at once even when waiting is asked.
                if (waitForPreviousClose)
                {
                    StartCoroutine(ShowNextFrame(type));
                    return;
                }
            }

            SetShown(type);
        }

        public void Hide()
        {
            Show(BackgroundType.None, false);
        }

        private IEnumerator ShowNextFrame(BackgroundType type)
        {
            yield return null;
            SetShown(type);
        }

        private void SetShown(BackgroundType type)
        {
            GameObject next = Get(type);
            // Example: Show(HalfBlack, true) and then Hide() in the same frame leaves Current at
            // None, so HalfBlack is never activated.
            if (next != null && type == Current)
            {
                next.SetActive(true);
            }
        }

        private GameObject Get(BackgroundType type)
        {
            switch (type)
            {
                case BackgroundType.PopupBackground:
                    return _popupBackground;
                case BackgroundType.HalfBlack:
                    return _halfBlackBackground;
                default:
                    // None maps to no object, which Show and SetShown treat as nothing to hide or
                    // show.
                    return null;
            }
        }
    }
}
