using System.Collections;
using UnityEngine;

namespace PirateKings.GUI.Darkbackground
{
    /// <summary>
    /// The dark backgrounds shown behind the legacy popups; at most one is shown at a time. Asked to
    /// wait, a change first hides the shown background and lets a frame pass before the next shows.
    /// </summary>
    public class UguiDarkBackgrounds : JellySingletonHolder<UguiDarkBackgrounds, UguiDarkBackgrounds>
    {
        public enum BackgroundType
        {
            None,
            PopupBackground,
            HalfBlack
        }

        [SerializeField] private GameObject _popupBackground;
        [SerializeField] private GameObject _halfBlackBackground;

        private BackgroundType _current;

        public IEnumerator SetBackground(BackgroundType type, bool waitForPreviousClose = true)
        {
            if (type == _current)
            {
                yield break;
            }

            GameObject previous = Get(_current);
            if (previous != null)
            {
                previous.SetActive(false);
                if (waitForPreviousClose && type != BackgroundType.None)
                {
                    yield return null;
                }
            }

            _current = type;
            GameObject next = Get(type);
            if (next != null)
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
                    return null;
            }
        }
    }
}
