/*
 * Shows popups, text messages, backgrounds and a loader, and exposes the last opened popup.
 */
using PirateKings.Framework.DataTypes;
using PirateKings.GUI.Darkbackground;

namespace PirateKings.Framework.Services
{
    public interface IPopupManager
    {
        void ShowPopup<T>(PopupNamesType popupName, T dialogData) where T : PopupData;

        void ShowPopup(PopupNamesType popupName);
        /// <summary>
        /// When called through this type, defaults come from here: showTime is 2, and the int 2 on
        /// ShowConnectionErrorMessage converts to 2f.
        /// </summary>
        void ShowTextMessage(string message, bool disableInput, float showTime = 2f);
        void ShowConnectionErrorMessage(string message, float showTime = 2);

        void ShowBackground(StrangeUguiDarkBackgrounds.BackgroundType backgroundName,
            bool waitForPreviousBackgroundClose = true, bool isFxBackground = false);

        void HideBackground();
        void ShowLoader();
        void HideLoader();
        void RequestPopupClose(PopupNamesType popupName);

        PopupNamesType LastOpenedPopup { get; }
    }
}
