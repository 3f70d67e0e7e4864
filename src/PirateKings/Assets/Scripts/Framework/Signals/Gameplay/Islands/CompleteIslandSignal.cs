/*
 * Declares a parameterless signal that also exposes four settable UI references; because Dispatch
 * passes no arguments, listeners can only reach these values through the same signal instance.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Signals.Gameplay.Islands
{
    public class CompleteIslandSignal : Signal
    {
        /// <summary>
        /// Each of these properties stays null until assigned, and nothing in this class checks
        /// them.
        /// </summary>
        public GUISlider TopRightMenuSlider { get; set; }
        public NavigationButton MapNavButton { get; set; }
        public NextIslandMapPopup NextIslandPopupPrefab { get; set; }
        public Transform NextIslandPopupContainer { get; set; }
    }
}
