/*
 * Shows the mission intro with the background and button images from MissionIntroPopupData. The
 * button and the Android back share ClosePopup. ClosePopup closes the view, then calls the data's
 * CloseCallback through SafeInvoke, so whoever opened the popup continues after it.
 */
using MideRel.Extensions;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Views.Popups;

namespace PirateKings.Framework.Mediators.Popups
{
    /// <summary>
    /// Closing the popup hands on to the requester's close callback.
    /// </summary>
    public class MissionIntroPopupMediator : BasePopupMediator<MissionIntroPopupData>
    {
        [Inject] public MissionIntroPopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();

            View.InitializeView(PopupData.MissionIntroPopupBackground, PopupData.MissionIntroPopupButton);
            SubscribeToViewEvents();
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            UnsubscribeFromViewEvents();
        }

        private void SubscribeToViewEvents()
        {
            // Removing first means a repeated OnEnabled still leaves one handler, so a single
            // press invokes the callback once.
            View.ButtonClicked -= ViewOnButtonClicked;
            View.ButtonClicked += ViewOnButtonClicked;
            AndroidInputManager.OnClosePopup -= AndroidInputManagerOnClosePopup;
            AndroidInputManager.OnClosePopup += AndroidInputManagerOnClosePopup;
        }

        private void UnsubscribeFromViewEvents()
        {
            View.ButtonClicked -= ViewOnButtonClicked;
            AndroidInputManager.OnClosePopup -= AndroidInputManagerOnClosePopup;
        }

        private bool AndroidInputManagerOnClosePopup()
        {
            ClosePopup();
            return true;
        }

        private void ViewOnButtonClicked()
        {
            ClosePopup();
        }

        private void ClosePopup()
        {
            CloseView(View);
            // The callback belongs to the popup data, so each opening runs the callback that came
            // with its own data.
            PopupData.CloseCallback.SafeInvoke();
        }
    }
}
