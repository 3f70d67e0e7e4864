/*
 * On every enable, the tab hands the manager's current Friends to the view and listens for a
 * friend's send button. That button opens the SendFourthShield popup with the friend. The
 * SendFourthShieldSignal listener stays for the whole registration, not only while the tab is
 * enabled, and sends the friend's secret key through CKMClient.
 */
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.Popups;
using PirateKings.Framework.Views;
using PirateKings.Managers.Friends;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Framework.Mediators
{
    /// <summary>
    /// Lists the friends when the tab opens; a friend's button asks in the send-shield popup, and
    /// the popup's send goes to the server as the shield sent to that friend.
    /// </summary>
    public class SendFourthShieldTabMediator : Mediator
    {
        [Inject] public SendFourthShieldTabView View { get; set; }
        [Inject] public IFriendsManager FriendsManager { get; set; }
        [Inject] public IPopupManager PopupManager { get; set; }
        [Inject] public SendFourthShieldSignal SendFourthShieldSignal { get; set; }
        [Inject] public CKMClient CkmClient { get; set; }

        public override void OnRegister()
        {
            SendFourthShieldSignal.AddListener(OnSendFourthShield);
        }

        public override void OnRemove()
        {
            SendFourthShieldSignal.RemoveListener(OnSendFourthShield);
        }

        public override void OnEnabled()
        {
            // The friends list is read again on each enable, so a tab reopened later shows the
            // manager's current friends.
            View.SetFriends(FriendsManager.Friends);
            View.SendShieldClicked += OnSendShieldClicked;
        }

        public override void OnDisabled()
        {
            View.SendShieldClicked -= OnSendShieldClicked;
        }

        private void OnSendShieldClicked(SimplePlayer friend)
        {
            PopupManager.ShowPopup(PopupNamesType.SendFourthShield, new SendShieldToFriendPopupData(friend));
        }

        private void OnSendFourthShield(string friendSecretKey)
        {
            CkmClient.SendFourthShield(friendSecretKey, response =>
            {
                // An invalid response is only logged with its error code; nothing is retried or
                // shown to the player.
                if (!response.IsValid)
                {
                    Debug.LogWarning("SendFourthShieldTabMediator: the shield was not sent, " + response.ErrorCode);
                }
            });
        }
    }
}
