/*
 * Shows the player's share code from the friends manager on each enable. Invite asks the friends
 * manager for a share link and hands it to the share service once it arrives. Close and the
 * Android back button close without sharing.
 */
using PirateKings.Assets.Scripts.Framework.Views.Popups;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Mediators;
using PirateKings.Framework.Services;
using PirateKings.Managers.Friends;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Popups
{
    /// <summary>
    /// Invite gets the player's share link and shares it, then closes the popup; Close or the back
    /// button only closes it.
    /// </summary>
    public class InviteMatiesPopupMediator : BasePopupMediator<EmptyPopupData>
    {
        [Inject] public InviteMatiesPopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }
        [Inject] public IFriendsManager FriendsManager { get; set; }
        [Inject] public IShareGameService ShareGameService { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();
            View.SetShareCode(FriendsManager.ShareCode);
            View.InviteButtonClicked += OnInviteButtonClicked;
            View.CloseButtonClicked += OnCloseButtonClicked;
            AndroidInputManager.OnClosePopup += OnAndroidClosePopup;
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            View.InviteButtonClicked -= OnInviteButtonClicked;
            View.CloseButtonClicked -= OnCloseButtonClicked;
            AndroidInputManager.OnClosePopup -= OnAndroidClosePopup;
        }

        private bool OnAndroidClosePopup()
        {
            CloseView(View);
            return true;
        }

        private void OnInviteButtonClicked()
        {
            // The popup is closed right after the request, so OnShareLinkReceived may run after
            // the popup is gone; it touches only the share service, never the view.
            FriendsManager.GetShareLink(OnShareLinkReceived);
            CloseView(View);
        }

        private void OnShareLinkReceived(string shareLink)
        {
            // The message text is empty; only the link is passed to be shared.
            ShareGameService.ShareMessage(string.Empty, shareLink);
        }

        private void OnCloseButtonClicked()
        {
            CloseView(View);
        }
    }
}
