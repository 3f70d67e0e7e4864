using PirateKings.GUI.Darkbackground;

namespace PirateKings.Framework.DataTypes
{
    /// <summary>
    /// Base of every popup's data: what to do when a popup is already open, the background the
    /// popup asks for, and the popup name that PopupManager stamps on it when showing it.
    /// </summary>
    public abstract class PopupData
    {
        protected PopupData()
        {
        }

        protected PopupData(PopupExistsBehaviour existsBehaviour)
        {
            PopupExistsBehaviour = existsBehaviour;
        }

        protected PopupData(PopupExistsBehaviour existsBehaviour, StrangeUguiDarkBackgrounds.BackgroundType background)
        {
            PopupExistsBehaviour = existsBehaviour;
            RequestedBackground = background;
        }

        public PopupExistsBehaviour PopupExistsBehaviour { get; protected set; }

        public StrangeUguiDarkBackgrounds.BackgroundType RequestedBackground { get; protected set; }

        public PopupNamesType PopupName { get; private set; }

        public void SetPopupName(PopupNamesType popupName)
        {
            PopupName = popupName;
        }
    }
}
