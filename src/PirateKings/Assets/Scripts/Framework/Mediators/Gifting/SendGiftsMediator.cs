using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.Views.Gifting;
using PirateKings.Game.Events;
using PirateKings.Managers.Gifting;
using strange.extensions.mediation.impl;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Gifting
{
    /// <summary>
    /// Fills the send-gifts screen with the gift boxes and the friends, sends the chosen box to
    /// the chosen friends, and asks for the claim screen once no friend is left to send to.
    /// </summary>
    public class SendGiftsMediator : Mediator
    {
        [Inject] public SendGiftsView View { get; set; }
        [Inject] public IGiftingManager GiftingManager { get; set; }
        [Inject] public IGiftingEventBus GiftingEventBus { get; set; }

        private List<GiftBoxData> _giftBoxes;
        private int _selectedGiftIndex;

        /// <summary>
        /// The friends are set once: the view counts them each time they are set.
        /// </summary>
        public override void OnRegister()
        {
            _giftBoxes = GiftingManager.GetGiftBoxes();
            View.SetGiftBoxes(_giftBoxes);
            for (int i = 0; i < _giftBoxes.Count; i++)
            {
                View.SetGiftImage(i);
            }

            IList<GiftFriend> friends = GiftingManager.GetAllFriends();
            if (friends.Count == 0)
            {
                View.ShowNoFriends();
            }
            else
            {
                View.SetFriends(friends);
            }

            View.GiftSelected += OnGiftSelected;
            View.SendGiftsClicked += OnSendGiftsClicked;
            View.GiftsSentMessageEnded += OnGiftsSentMessageEnded;
        }

        public override void OnRemove()
        {
            View.GiftSelected -= OnGiftSelected;
            View.SendGiftsClicked -= OnSendGiftsClicked;
            View.GiftsSentMessageEnded -= OnGiftsSentMessageEnded;
        }

        private void OnGiftSelected(int giftIndex)
        {
            _selectedGiftIndex = giftIndex;
        }

        private void OnSendGiftsClicked(List<string> friendKeys)
        {
            GiftingManager.SendGift(_giftBoxes[_selectedGiftIndex].GiftId, friendKeys);
        }

        private void OnGiftsSentMessageEnded(bool hasFriendsToSend)
        {
            if (!hasFriendsToSend)
            {
                GiftingEventBus.ReportGiftsSentAndShouldGoToClaimScreen();
            }
        }
    }
}
