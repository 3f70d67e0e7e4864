using PirateKings.Assets.Scripts.Framework.Views.Popups;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Mediators;
using PirateKings.Managers.Friends;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Popups
{
    /// <summary>
    /// Send looks the code's player up and sends that player a friend request, then closes the
    /// popup; Close or the back button only closes it.
    /// </summary>
    public class InsertFriendCodePopupMediator : BasePopupMediator<EmptyPopupData>
    {
        [Inject] public InsertFriendCodePopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }
        [Inject] public IFriendsManager FriendsManager { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();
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

        private void OnSendButtonClicked(string code)
        {
            FriendsManager.GetPlayerByCode(code, OnPlayerFound);
            CloseView(View);
        }

        /// <summary>
        /// A code that names no player gives null, and no request is sent.
        /// </summary>
        private void OnPlayerFound(SimplePlayer player)
        {
            if (player != null)
            {
                FriendsManager.SendFriendRequest(player);
            }
        }

        private void OnCloseButtonClicked()
        {
            CloseView(View);
        }
    }
}
