/*
 * Runs a confirmation popup for removing a friend. When enabled, it fills the view from the popup
 * data and hooks the view's yes and cancel buttons and the Android close-popup event; when
 * disabled, it unhooks them. Confirming removes the friend, reports the confirmation on the event
 * bus, then closes. Cancelling or the Android close event only closes.
 */
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Views.FriendsConnect;
using PirateKings.Game.Events;
using PirateKings.Managers.Friends;

namespace PirateKings.Framework.Mediators.FriendsConnect
{
    public class RemoveFriendPopupMediator : BasePopupMediator<RemoveFriendPopupData>
    {
        [Inject] public IFriendsConnectorEventBus FriendsConnectorEventBus { get; set; }
        [Inject] public RemoveFriendPopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }
        [Inject] public IFriendsManager FriendsManager { get; set; }

        public RemoveFriendPopupMediator()
        {
                
        }


        public override void OnEnabled()
        {
            base.OnEnabled();

            // The view is filled before any handler is attached, so button clicks reach this
            // mediator only after PopupData.ViewData is shown.
            View.InitializeView(PopupData.ViewData);
            SubscribeToViewEvents();
        }

        private void SubscribeToViewEvents()
        {
            // Each handler is removed before it is added, so a repeated OnEnabled without
            // OnDisabled still leaves one subscription per handler.
            View.YesButtonClicked -= ViewOnYesButtonClicked;
            View.YesButtonClicked += ViewOnYesButtonClicked;
            View.CancelButtonClicked -= ViewOnCancelButtonClicked;
            View.CancelButtonClicked += ViewOnCancelButtonClicked;

            AndroidInputManager.OnClosePopup -= AndroidInputManagerOnOnClosePopup;
            AndroidInputManager.OnClosePopup += AndroidInputManagerOnOnClosePopup;
        }

        private bool AndroidInputManagerOnOnClosePopup()
        {
            CloseView(View);
            return true;
        }

        public override void OnDisabled()
        {
            base.OnDisabled();

            UnsubscribeToViewEvents();
        }

        private void UnsubscribeToViewEvents()
        {
            View.YesButtonClicked -= ViewOnYesButtonClicked;
            View.CancelButtonClicked -= ViewOnCancelButtonClicked;
            AndroidInputManager.OnClosePopup -= AndroidInputManagerOnOnClosePopup;
        }

        private void ViewOnCancelButtonClicked()
        {
            CloseView(View);
        }

        private void ViewOnYesButtonClicked()
        {
            // The friend is removed, the same ViewData is reported, and only then does the popup
            // close.
            FriendsManager.RemoveFriend(PopupData.ViewData.SimplePlayer.SecretKey);
            FriendsConnectorEventBus.ReportRemovePlayerConfirmedClicked(PopupData.ViewData);
            CloseView(View);
        }
    }
}
