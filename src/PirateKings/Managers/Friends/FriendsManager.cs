/*
 * Every read goes to the server through CkmClient, and the reply lands in two local lists, friends
 * and pending friend requests, which the getters then serve without another call. LoadFriends
 * starts both fetches. Until the friends reply arrives, Friends is empty and ShareCode is null.
 * Approving or declining a request changes the local lists only when the server reply is valid.
 * HasNewFriendRequests follows whether any request is pending and is recomputed on every change to
 * that list.
 */
using System;
using System.Collections.Generic;
using MideRel.Extensions;
using UniRx;
using Web_Service.ServerObjects.DataObjects;
using Web_Service.ServerObjects.Responses;

namespace PirateKings.Managers.Friends
{
    /// <summary>
    /// The player's friends ("maties") and the friend requests waiting for an answer, kept from
    /// the server's replies. Every change goes to the server; the local list follows its answer.
    /// </summary>
    public class FriendsManager : IFriendsManager
    {
        /// <summary>
        /// Exposed directly through Friends, so holders of that collection see later refreshes in
        /// place.
        /// </summary>
        private readonly List<SimplePlayer> _friends = new List<SimplePlayer>();
        private readonly List<FriendRequest> _friendRequests = new List<FriendRequest>();

        [Inject]
        public CKMClient CkmClient { get; set; }

        public ReactiveProperty<bool> HasNewFriendRequests { get; } = new ReactiveProperty<bool>(false);

        public ICollection<SimplePlayer> Friends
        {
            get { return _friends; }
        }

        public int FriendsCount
        {
            get { return _friends.Count; }
        }

        public string ShareCode { get; private set; }

        public void LoadFriends()
        {
            CkmClient.GetFriends(OnFriendsReceived);
            // A null callback means the requests are only stored and the flag updated.
            GetFriendRequests(null);
        }

        public void SendFriendRequest(SimplePlayer invitedPlayer)
        {
            // Nothing local changes, and the reply is not handled.
            CkmClient.SendFriendRequest(invitedPlayer.SecretKey, null);
        }

        public void GetPlayerByCode(string code, Action<SimplePlayer> callback)
        {
            // An invalid reply gives the callback null instead of a player.
            CkmClient.GetPlayerByCode(code, response => callback.SafeInvoke(response.IsValid ? response.Player : null));
        }

        /// <summary>
        /// The friend leaves the list at once; the server is told after.
        /// </summary>
        public void RemoveFriend(string secretKey)
        {
            _friends.RemoveAll(friend => friend.SecretKey == secretKey);
            CkmClient.RemoveFriend(secretKey, null);
        }

        public void DeclineFriendRequest(string secretKey, Action<bool> callback)
        {
            CkmClient.DeclineFriend(secretKey, response =>
            {
                if (response.IsValid)
                {
                    RemoveFriendRequest(secretKey);
                }
                callback.SafeInvoke(response.IsValid);
            });
        }

        public void ApproveFriendRequest(SimplePlayer player, Action<bool> callback)
        {
            CkmClient.ApproveFriend(player.SecretKey, response =>
            {
                if (response.IsValid)
                {
                    RemoveFriendRequest(player.SecretKey);
                    // The add is skipped when this player, or one that SimplePlayer treats as
                    // equal, is already listed.
                    if (!_friends.Contains(player))
                    {
                        _friends.Add(player);
                    }
                }
                callback.SafeInvoke(response.IsValid);
            });
        }

        public void GetFriendRequests(Action<ICollection<FriendRequest>> callback)
        {
            CkmClient.GetFriendRequests(response =>
            {
                if (response.IsValid)
                {
                    // A valid reply replaces the whole list, and a missing list counts as no
                    // requests.
                    _friendRequests.Clear();
                    if (response.FriendRequests != null)
                    {
                        _friendRequests.AddRange(response.FriendRequests);
                    }
                    HasNewFriendRequests.Value = _friendRequests.Count > 0;
                }
                // Runs on a failed call too, then passing the previous, unchanged list.
                callback.SafeInvoke(_friendRequests);
            });
        }

        public void GetShareLink(Action<string> callback)
        {
            CkmClient.GetShareLink(response => callback.SafeInvoke(response.IsValid ? response.ShareLink : null));
        }

        public SimplePlayer GetFriendBySecretKey(string secretKey)
        {
            // Gives the first friend with that key, or the type's default when none matches.
            return _friends.Find(friend => friend.SecretKey == secretKey);
        }

        private void OnFriendsReceived(GetFriendsResponse response)
        {
            // An invalid reply keeps the previous friends and share code.
            if (!response.IsValid)
            {
                return;
            }
            _friends.Clear();
            if (response.Friends != null)
            {
                _friends.AddRange(response.Friends);
            }
            ShareCode = response.ShareCode;
        }

        private void RemoveFriendRequest(string secretKey)
        {
            // Requests without a player cannot match, so they are kept.
            _friendRequests.RemoveAll(request => request.Player != null && request.Player.SecretKey == secretKey);
            HasNewFriendRequests.Value = _friendRequests.Count > 0;
        }
    }
}
