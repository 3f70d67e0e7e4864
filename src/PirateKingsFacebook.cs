/*
 * Forwards initialization, login and logout to the injected manager, turning its callbacks into
 * the game's result types, and reads session flags and ids straight from it. Friend lists, friend
 * scores and the friends-permission flag are held here and reset by Logout.
 * AskForFriendsPermission reuses Login, so the flag is updated the same way. Analytics calls only
 * log, web payments always fail, and avatar work completes at once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MideRel.Facebook;
using MideRel.Facebook.DataTypes.Json;
using MideRel.Facebook.DataTypes.SdkCallResults;
using MideRel.Textures;
using MideRel.Textures.Composites;
using PirateKings.Assets.Scripts.Facebook.DataTypes;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Facebook;
using RSG;
using UnityEngine;

/// <summary>
/// The game's Facebook facade over the SDK session. Friends and profile data come only from a
/// signed-in session; without one the lists are empty and the texts null.
/// </summary>
public class PirateKingsFacebook : IPirateKingsFacebook
{
    private const string FRIENDS_PERMISSION = "user_friends";
    /// <summary>
    /// The base permissions of every login; Login appends FRIENDS_PERMISSION only when asked,
    /// building a new array so this one stays as it is.
    /// </summary>
    private static readonly string[] LoginPermissions = { "public_profile", "email" };

    /// <summary>
    /// Logout clears both lists; the views and id arrays below are built from them on each read.
    /// </summary>
    private readonly List<FacebookFriend> _playingFriends = new List<FacebookFriend>();
    private readonly List<FacebookFriend> _invitableFriends = new List<FacebookFriend>();

    [Inject]
    public IFacebookManager FacebookManager { get; set; }

    public Texture2D DefaultFacebookProfile { get; private set; }
    public bool IsFriendsPermissionGranted { get; private set; }
    public JBTextureAtlas FriendsAtlas { get; private set; }
    public SimplePlayer[] FriendsScores { get; private set; }
    public bool IsCached { get; private set; }

    public bool IsLoggedIn { get { return FacebookManager.IsLoggedIn; } }
    public bool IsInitialized { get { return FacebookManager.IsInitialized; } }
    public string UserId { get { return FacebookManager.UserId; } }
    public string ScopedUserId { get { return FacebookManager.UserId; } }
    public string AccessTokenString { get { return FacebookManager.AccessTokenString; } }
    public string UserFullName { get; private set; }
    public string Email { get; private set; }
    public string BusinesToken { get; private set; }
    public string FirstName { get; private set; }
    public string LastName { get; private set; }
    public string ThirdPartyId { get; private set; }
    public string Gender { get; private set; }
    public string Birthday { get; private set; }
    public string Location { get; private set; }
    public string MinAge { get; private set; }
    public string MaxAge { get; private set; }

    /// <summary>
    /// A new array on each read, with ids in list order, so changing it leaves the list as it is.
    /// </summary>
    public string[] PlayingFriendsIds { get { return _playingFriends.Select(f => f.ScopedId).ToArray(); } }
    public string[] InvitableFriendIds { get { return _invitableFriends.Select(f => f.ScopedId).ToArray(); } }
    public int InvitableFriendsAmount { get { return _invitableFriends.Count; } }
    public int PlayingFriendsAmount { get { return _playingFriends.Count; } }
    public int InvitableFriendsCount { get { return _invitableFriends.Count; } }
    /// <summary>
    /// A read-only wrapper over the live list, so it reflects later changes, including the clearing
    /// on Logout.
    /// </summary>
    public ReadOnlyCollection<FacebookFriend> PlayingFriends { get { return _playingFriends.AsReadOnly(); } }
    public ReadOnlyCollection<FacebookFriend> InvitableFriends { get { return _invitableFriends.AsReadOnly(); } }

    public void SetFacebookDefaultProfileTexture(Texture2D texture)
    {
        DefaultFacebookProfile = texture;
    }

    public IPromise<PirateKingsFacebookInitalizeResultData> Initialize(string applicationId)
    {
        var promise = new Promise<PirateKingsFacebookInitalizeResultData>();
        // The promise resolves only from the manager's callback and is never rejected; a failure
        // comes through as a result with reason Error.
        FacebookManager.Initialize(applicationId, success =>
            promise.Resolve(new PirateKingsFacebookInitalizeResultData(success, success ? FacebookSdkCallFailReason.None : FacebookSdkCallFailReason.Error)));
        return promise;
    }

    public void Login(Action<bool, string, FacebookSdkCallFailReason> onLoginCompleteCallback, bool isFriendsPermissionsRequired)
    {
        // Example: with friends required the request is public_profile, email, user_friends;
        // otherwise it is the shared two-item array.
        string[] permissions = isFriendsPermissionsRequired ? LoginPermissions.Concat(new[] { FRIENDS_PERMISSION }).ToArray() : LoginPermissions;
        FacebookManager.Login(permissions, (success, error) =>
        {
            // Depends only on success and on whether friends were asked for: a successful login
            // without the friends request sets it false again.
            IsFriendsPermissionGranted = success && isFriendsPermissionsRequired;
            // Any failure is reported as Cancelled, together with the manager's error text.
            onLoginCompleteCallback?.Invoke(success, error, success ? FacebookSdkCallFailReason.None : FacebookSdkCallFailReason.Cancelled);
        });
    }

    public void Logout(Action<bool> callback)
    {
        // Session state is dropped after the SDK logout, and the callback's argument reflects
        // whether the manager still reports a session.
        FacebookManager.Logout();
        IsFriendsPermissionGranted = false;
        _playingFriends.Clear();
        _invitableFriends.Clear();
        FriendsScores = null;
        callback?.Invoke(!IsLoggedIn);
    }

    public bool HasPlayingFriendWithId(string scopedId)
    {
        return GetPlayingFriendById(scopedId) != null;
    }

    public bool IsFriend(string scopedId)
    {
        // Checks playing friends first, then invitable ones; both compare scoped ids exactly.
        return HasPlayingFriendWithId(scopedId) || _invitableFriends.Any(f => f.ScopedId == scopedId);
    }

    public FacebookFriend GetPlayingFriendById(string playerId)
    {
        // Linear search returning the first playing friend whose scoped id equals the argument, or
        // null.
        return _playingFriends.FirstOrDefault(f => f.ScopedId == playerId);
    }

    public void ReportFacebookEvent(string eventName, float? value = null, Dictionary<string, object> parameters = null)
    {
        // Only writes a debug line with the name and any value.
        Debugger.Log("Facebook event " + eventName + (value.HasValue ? " " + value.Value : string.Empty));
    }

    public void ReportFacebookPurchase(float value, string currency, Dictionary<string, object> parameters = null)
    {
        Debugger.Log("Facebook purchase " + value + " " + currency);
    }

    public void BuyWebProduct(string productId, string requestId, Action<FacebookSdkPayApiCallResult> resultCallback, Action<FacebookSdkCallFailReason, string> failCallback)
    {
        // Always fails through failCallback with NotSupported; resultCallback is never called.
        failCallback?.Invoke(FacebookSdkCallFailReason.NotSupported, "Facebook web payments are not offered on mobile");
    }

    public void AskForFriendsPermission(Action<bool, FacebookSdkCallFailReason> callback)
    {
        // Asking needs a session; without one the callback gets NotLoggedIn and no login starts.
        if (!IsLoggedIn)
        {
            callback?.Invoke(false, FacebookSdkCallFailReason.NotLoggedIn);
            return;
        }

        // Runs a full login with the friends permission added, passing on only success and reason
        // and dropping the error text.
        Login((success, error, reason) => callback?.Invoke(success, reason), true);
    }

    public void BuildUserAndFriendsAvatarsAtlas(Action callback)
    {
        // Completes at once with no atlas built, so callers go on within the same call.
        callback?.Invoke();
    }

    /// <summary>
    /// Without a session there is no picture to fetch, so the default profile texture is given.
    /// </summary>
    public void LoadProfilePictureForScopedId(string scopedId, Action<TextureLoadData> resultCallback)
    {
        resultCallback?.Invoke(new TextureLoadData(false, DefaultFacebookProfile));
    }

    public void SetFriendsScores(SimplePlayer[] friendsScore)
    {
        // Kept by reference as given; Logout sets it back to null.
        FriendsScores = friendsScore;
    }
}
