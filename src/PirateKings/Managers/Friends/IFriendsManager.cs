/*
 * Holds the player's friends list and friend requests: loading, lookup by share code or secret
 * key, sending, approving, declining and removing, with most results passed back through
 * callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Web_Service.ServerObjects;
using UniRx;

namespace PirateKings.Managers.Friends
{
    public interface IFriendsManager
    {
        void LoadFriends();
        /// <summary>
        /// Exposed as a ReactiveProperty, so subscribers can react whenever the flag changes.
        /// </summary>
        ReactiveProperty<bool> HasNewFriendRequests { get; }
        ICollection< SimplePlayer > Friends { get; }
        int FriendsCount { get; }
        void SendFriendRequest( SimplePlayer invitedPlayer );
        void GetPlayerByCode( string code, Action< SimplePlayer > callback );
        void RemoveFriend( string secretKey );
        void DeclineFriendRequest( string secretKey, Action< bool > callback );
        void ApproveFriendRequest( SimplePlayer secretKey, Action< bool > callback );
        void GetFriendRequests( Action<ICollection< global::Web_Service.ServerObjects.DataObjects.FriendRequest >> callback );
        void GetShareLink(Action<string> callback);
        string ShareCode { get; }

        /// <summary>
        /// Returns its result directly, unlike the callback-based lookup by code.
        /// </summary>
        SimplePlayer GetFriendBySecretKey( string secretKey );
    }
}
