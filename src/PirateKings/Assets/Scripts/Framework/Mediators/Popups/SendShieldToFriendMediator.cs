/*
 * Shows the name of the friend held in the popup data on each enable. The view's Send and Close
 * events and the Android back button are wired while the popup is enabled and removed on disable.
 */
using PirateKings.Assets.Scripts.Framework.Views.Popups;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Mediators;
using PirateKings.Framework.Signals.Popups;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Popups
{
    /// <summary>
    /// Send dispatches the send-shield request with the friend's secret key and closes the popup;
    /// Close or the back button only closes it.
    /// </summary>
    public class SendShieldToFriendMediator : BasePopupMediator<SendShieldToFriendPopupData>
    {
        [Inject] public SendShieldToFriendView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }
        [Inject] public SendFourthShieldSignal SendFourthShieldSignal { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();
            // PopupData.Friend is read here and again on Send, so the same friend is shown and
            // sent to.
            View.SetFriendName(PopupData.Friend.Name);
            View.SendButtonClicked += OnSendButtonClicked;
            View.CloseButtonClicked += OnCloseButtonClicked;
            AndroidInputManager.OnClosePopup += OnAndroidClosePopup;
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            View.SendButtonClicked -= OnSendButtonClicked;
            View.CloseButtonClicked -= OnCloseButtonClicked;
            AndroidInputManager.OnClosePopup -= OnAndroidClosePopup;
        }

        private bool OnAndroidClosePopup()
        {
            CloseView(View);
            return true;
        }

        private void OnSendButtonClicked()
        {
            // The signal gets only the friend's key, not the name shown. The popup closes right
            // after the dispatch without waiting for any result.
            SendFourthShieldSignal.Dispatch(PopupData.Friend.SecretKey);
            CloseView(View);
        }

        private void OnCloseButtonClicked()
        {
            CloseView(View);
        }
    }
}
