/*
 * Sends, lists and claims gifts between friends, with a reactive flag for new gifts and a claimed
 * state for the cards pack that can be reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TraceUtils;
using UniRx;

namespace PirateKings.Managers.Gifting
{
    public interface IGiftingManager
    {
        ReactiveProperty<bool> HasNewGifts { get; }
        bool HasUnclaimedGifts { get; }
        bool CardsPackIsClaimed { get; }
        void SendGift( string giftId, IList<string> friendIds );
        void ClaimGift( string giftId );
        void GetUserGifts( Action<List<global::Web_Service.ServerObjects.DataObjects.GiftData>> callback );
        /// <summary>
        /// Returns a bool and hands the gift back through the out parameter.
        /// </summary>
        bool TryGetGiftData(string giftId, out global::Web_Service.ServerObjects.DataObjects.GiftData gift );
        IList<GiftFriend> GetAllFriends();
        List<global::Web_Service.ServerObjects.DataObjects.GiftBoxData> GetGiftBoxes();
        void AllowClaimingGifts();
        void ResetCardsClaimedState();
    }
}
