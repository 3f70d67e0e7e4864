/*
 * InitializeOnStart subscribes to the gifts-screen-closed event and fetches both the gift-box
 * catalogue and the player's gifts. Every later close of that screen refetches the gifts, and
 * Dispose undoes the subscription. A claim goes to the server and removes the gift locally only on
 * success. Its result is reported on the gifting event bus either way. A successful card gift also
 * hands its packs to the collections service and sets CardsPackIsClaimed, which only
 * ResetCardsClaimedState clears.
 */
using System;
using System.Collections.Generic;
using MideRel;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Collections;
using PirateKings.Collections.Definitions;
using PirateKings.Game.Events;
using PirateKings.Managers.Friends;
using UniRx;
using Web_Service.ServerObjects.DataObjects;
using Web_Service.ServerObjects.Responses;

namespace PirateKings.Managers.Gifting
{
    /// <summary>
    /// The player's gifts, the gift boxes to send and the friends already sent one, kept from the
    /// server's replies. Once a gift with cards is claimed, further claims wait until claiming is
    /// allowed again.
    /// </summary>
    public class GiftingManager : IGiftingManager, IInitializedOnStartService, IDisposable
    {
        private List<GiftData> _gifts = new List<GiftData>();
        private List<GiftBoxData> _giftBoxes = new List<GiftBoxData>();
        /// <summary>
        /// Secret keys of friends already sent a gift, which GetAllFriends uses to mark them.
        /// </summary>
        private readonly HashSet<string> _sentTo = new HashSet<string>();
        /// <summary>
        /// Cleared by a successful claim of a card gift and set again only by AllowClaimingGifts.
        /// </summary>
        private bool _isClaimingAllowed = true;

        [Inject]
        public CKMClient CkmClient { get; set; }

        [Inject]
        public IFriendsManager FriendsManager { get; set; }

        [Inject]
        public IGiftingEventBus GiftingEventBus { get; set; }

        public ReactiveProperty<bool> HasNewGifts { get; } = new ReactiveProperty<bool>();

        public bool HasUnclaimedGifts
        {
            // True while any stored gift reports itself valid, new or not.
            get { return _gifts.Exists(gift => gift.IsValid); }
        }

        public bool CardsPackIsClaimed { get; private set; }

        public void InitializeOnStart()
        {
            GiftingEventBus.GiftsScreenClosed += OnGiftsScreenClosed;
            CkmClient.GetGiftData(OnGiftDataReceived);
            GetUserGifts(null);
        }

        public void Dispose()
        {
            GiftingEventBus.GiftsScreenClosed -= OnGiftsScreenClosed;
        }

        public void SendGift(string giftId, IList<string> friendIds)
        {
            CkmClient.SendGift(giftId, friendIds, response =>
            {
                if (response.IsValid)
                {
                    // Only a valid reply records the recipients, and repeats collapse in the set.
                    _sentTo.UnionWith(friendIds);
                }
            });
        }

        public void ClaimGift(string giftId)
        {
            GiftData gift;
            // A locked state or an id not in the local list drops the call silently, with no
            // server request and no event.
            if (!_isClaimingAllowed || !TryGetGiftData(giftId, out gift))
            {
                return;
            }

            CkmClient.ClaimGift(giftId, response =>
            {
                if (response.IsValid)
                {
                    _gifts.Remove(gift);
                    // Any valuable of type Cards makes it a card gift, whatever else it contains.
                    if (gift.Valuables.Exists(valuable => valuable.Valuable == GiftValuableType.Cards))
                    {
                        CardsPackIsClaimed = true;
                        _isClaimingAllowed = false;
                        AddPacksToCollections(response.CollectiblesTriggerData);
                    }
                }
                // Reported for both outcomes, with the reply's validity as the flag.
                GiftingEventBus.ReportGiftClaimed(gift, response.IsValid);
            });
        }

        /// <summary>
        /// A failed call gives null.
        /// </summary>
        public void GetUserGifts(Action<List<GiftData>> callback)
        {
            CkmClient.GetGifts(response =>
            {
                if (!response.IsValid)
                {
                    callback.SafeInvoke(null);
                    return;
                }
                // A valid reply replaces the list wholesale, and a missing list becomes empty,
                // which makes HasUnclaimedGifts false.
                _gifts = response.Gifts ?? new List<GiftData>();
                // HasNewGifts needs a gift that is both valid and in status New.
                HasNewGifts.Value = _gifts.Exists(gift => gift.IsValid && gift.Status == GiftData.StatusType.New);
                callback.SafeInvoke(_gifts);
            });
        }

        public bool TryGetGiftData(string giftId, out GiftData gift)
        {
            // Searches only the stored gifts, so it reflects the last GetUserGifts reply.
            gift = _gifts.Find(item => item.GiftId == giftId);
            return gift != null;
        }

        public IList<GiftFriend> GetAllFriends()
        {
            var friends = new List<GiftFriend>();
            foreach (SimplePlayer friend in FriendsManager.Friends)
            {
                // Built afresh on each call from the friends list, pairing each friend with
                // whether a gift went to their secret key.
                friends.Add(new GiftFriend(friend, _sentTo.Contains(friend.SecretKey)));
            }
            return friends;
        }

        public List<GiftBoxData> GetGiftBoxes()
        {
            // Returns the stored list itself, not a copy.
            return _giftBoxes;
        }

        public void AllowClaimingGifts()
        {
            _isClaimingAllowed = true;
        }

        public void ResetCardsClaimedState()
        {
            CardsPackIsClaimed = false;
        }

        private static void AddPacksToCollections(CollectiblesTriggerData collectibles)
        {
            ICollectionsService collectionsService = JellyServiceLocator.CollectionsService;
            // Skipped when the service is unavailable or the trigger data is missing or invalid.
            if (collectionsService != null && collectibles != null && collectibles.IsValid())
            {
                collectionsService.AddUnclaimedPacks(collectibles.Packs, collectibles.TextData);
            }
        }

        private void OnGiftDataReceived(GetGiftDataResponse response)
        {
            if (!response.IsValid)
            {
                return;
            }
            _giftBoxes = response.GiftBoxes ?? new List<GiftBoxData>();
            // A valid reply rebuilds the set from the server, replacing keys that SendGift added
            // locally.
            _sentTo.Clear();
            if (response.SentTo != null)
            {
                _sentTo.UnionWith(response.SentTo);
            }
        }

        private void OnGiftsScreenClosed()
        {
            // Refreshes without a callback, updating only the stored gifts and HasNewGifts.
            GetUserGifts(null);
        }
    }
}
