using strange.extensions.mediation.impl;

namespace PirateKings.GUI.Darkbackground
{
    /// <summary>
    /// The dark backgrounds behind the popups of the popup context; popup data names the one it needs.
    /// </summary>
    public class StrangeUguiDarkBackgrounds : View
    {
        public enum BackgroundType
        {
            None,
            PopupBackground,
            HalfBlack
        }
    }
}
