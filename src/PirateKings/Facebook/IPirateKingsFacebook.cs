/*
 * Declares the game's wrapper over the Facebook SDK. Profile, token and friends data are exposed
 * as read-only properties, and Initialize is a promise keyed by application id. Login, logout, web
 * payment and friends permission requests report through callbacks. Helpers cover friend lookups,
 * avatar atlas building, profile picture loading, event and purchase reporting, and storing
 * friends' scores.
 */
namespace PirateKings.Facebook
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using RSG;

    using global::MideRel.Facebook.DataTypes.SdkCallResults;
    using global::MideRel.Facebook.DataTypes.Json;
    using global::MideRel.Textures;

    using Assets.Scripts.Facebook.DataTypes;
    using global::MideRel.Textures.Composites;

    public interface IPirateKingsFacebook
    {
        void SetFacebookDefaultProfileTexture(UnityEngine.Texture2D texture);
        bool IsFriendsPermissionGranted { get; }

        JBTextureAtlas FriendsAtlas { get; }

        UnityEngine.Texture2D DefaultFacebookProfile { get; }

        bool IsLoggedIn { get; }

        bool IsInitialized { get; }

        string UserId { get; }

        string ScopedUserId { get; }

        string UserFullName { get; }

        string Email { get; }
        string[] PlayingFriendsIds { get; }

        string[] InvitableFriendIds { get; }

        string BusinesToken { get; }

        string AccessTokenString { get; }

        string FirstName { get; }

        string LastName { get; }

        string ThirdPartyId { get; }

        int InvitableFriendsAmount { get; }

        int PlayingFriendsAmount { get; }

        string Gender { get; }

        string Birthday { get; }

        string Location { get; }

        string MinAge { get; }

        string MaxAge { get; }

        ReadOnlyCollection<FacebookFriend> PlayingFriends { get; }

        ReadOnlyCollection<FacebookFriend> InvitableFriends { get; }

        int InvitableFriendsCount { get; }

        SimplePlayer[] FriendsScores { get; }
        
        bool IsCached { get; }

        /// <summary>
        /// The only promise-returning member; every other asynchronous call here reports through
        /// callbacks instead.
        /// </summary>
        IPromise<PirateKingsFacebookInitalizeResultData> Initialize(string applicationId);

        /// <summary>
        /// login
        /// </summary>
        void Login(Action<bool, string, FacebookSdkCallFailReason> onLoginCompleteCallback, bool isFriendsPermissionsRequired);

        /// <summary>
        /// Logout from facebook
        /// </summary>
        void Logout(Action<bool> callback);

        /// <summary>
        /// Check whether a fb id is in our PlayingFriends list
        /// </summary>
        bool HasPlayingFriendWithId(string scopedId);

        bool IsFriend(string scopedId);

        /// <summary>
        /// let's you report events that you want people to see - on Facebook
        /// </summary>
        void ReportFacebookEvent(string eventName, float? value = null, Dictionary<string, object> parameters = null);

        /// <summary>
        /// Unlike ReportFacebookEvent, the value is required and is paired with a currency string.
        /// </summary>
        void ReportFacebookPurchase(float value, string currency, Dictionary<string, object> parameters = null);

        /// <summary>
        /// Success and failure arrive through separate callbacks; the failure callback carries a
        /// fail reason and a string.
        /// </summary>
        void BuyWebProduct(string productId, string requestId, Action<FacebookSdkPayApiCallResult> resultCallback, Action<FacebookSdkCallFailReason, string> failCallback);

        /// <summary>
        /// The callback receives a success flag together with a fail reason.
        /// </summary>
        void AskForFriendsPermission(Action<bool, FacebookSdkCallFailReason> callback);

        void BuildUserAndFriendsAvatarsAtlas(Action callback);

        void LoadProfilePictureForScopedId(string scopedId, Action<TextureLoadData> resultCallback);

        FacebookFriend GetPlayingFriendById(string playerId);

        void SetFriendsScores(SimplePlayer[] friendsScore);
    }
}
