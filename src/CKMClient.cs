/*
 * Every public method builds a request from the stored SecretKey, SessionToken and BusinessToken
 * plus its own arguments, then hands it to Send. Send serializes the request and runs the
 * communicator's coroutine. When the exchange ends, OnReply parses the reply, refreshes the cached
 * player and island state, runs the avatar handler, raises OnServerResponse and SpinWheelResponse,
 * and finally calls the caller's callback. Login must succeed first, because only it fills the
 * three tokens that the other requests read when they are built.
 */
using System;
using Assets.Scripts.Web_Service;
using Assets.Scripts.Web_Service.ServerObjects.Requests;
using Assets.Scripts.Web_Service.ServerObjects.Responses;
using MideRel.Extensions;
using Newtonsoft.Json;
using PirateKings.Assets.Scripts.Web_Service.ServerObjects.Requests;
using PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.Services;
using PirateKings.Game.MyPirateAvatar.Response;
using PirateKings.Web_Service;
using PirateKings.Web_Service.ServerObjects.Requests;
using PirateKings.Web_Service.ServerObjects.Responses;
using strange.extensions.injector.api;
using UnityEngine;
using Web_Service.ServerObjects.Responses;

/// <summary>
/// The game server's client. Each call posts its request with the keys and session from the last
/// login, keeps the player's latest state from the reply, tells the listeners and then calls back.
/// A reply that never arrived comes back as a connection failure.
/// </summary>
public class CKMClient
{
    #region Injections

    /// <summary>
    /// Performs the network exchange. It also holds the server address and the default retry count
    /// used when a caller passes a negative count.
    /// </summary>
    [Inject]
    public SimpleRetryCommunicator Communicator { get; set; }

    /// <summary>
    /// Runs the communicator's send coroutine, because this class is not itself a MonoBehaviour.
    /// </summary>
    [Inject]
    public ICoroutineService CoroutineService { get; set; }

    /// <summary>
    /// Used only to resolve the avatar response handler.
    /// </summary>
    [Inject]
    public IInjectionBinder InjectionBinder { get; set; }

    #endregion

    /// <summary>
    /// Cached avatar handler; it stays null until the first reply reaches AvatarResponseHandler.
    /// </summary>
    private ICkmClientPirateAvatarResponseHandler _avatarResponseHandler;

    /// <summary>
    /// Raised for every reply that is not a connection failure, after the cached state and the
    /// avatar handler are updated and before the caller's callback.
    /// </summary>
    public event Action<BaseServerResponse> OnServerResponse;
    /// <summary>
    /// Raised only for spin replies, right after OnServerResponse.
    /// </summary>
    public event Action<SpinWheelResponse> SpinWheelResponse;

    /// <summary>
    /// Replaced by each reply that carries a player state; replies without one leave the previous
    /// value in place.
    /// </summary>
    public PlayerState LatestPlayerImage { get; private set; }
    /// <summary>
    /// Stays null until the first reply that carries an island image.
    /// </summary>
    public PlayerIslandImage LatestPlayerIslandImage { get; private set; }
    /// <summary>
    /// Set only by a valid login reply and read by every request builder, so a request made before
    /// that carries nulls.
    /// </summary>
    public string SecretKey { get; private set; }
    public string SessionToken { get; private set; }
    public string BusinessToken { get; private set; }

    /// <summary>
    /// After this runs, readers see an empty but non-null player state before any reply arrives;
    /// the island image is left null.
    /// </summary>
    public void Initialize()
    {
        LatestPlayerImage = new PlayerState();
        Debug.Log("CKMClient initialized, server " + Communicator.ServerBaseAddress);
    }

    #region Login

    /// <summary>
    /// Stores the three tokens only when the reply passes IsDataValid; a failed login keeps the
    /// previous tokens. The tokens are set inside this inner callback, which OnReply runs after the
    /// OnServerResponse listeners. As a result, those listeners still see the old tokens, while the
    /// caller's callback sees the new ones.
    /// </summary>
    public void Login(LoginRequest request, Action<LoginResponse> callback)
    {
        Send<LoginResponse>("Login", request, -1, response =>
        {
            if (response.IsDataValid())
            {
                SecretKey = response.Key;
                SessionToken = response.SessionToken;
                BusinessToken = response.BusinessToken;
            }
            callback.SafeInvoke(response);
        });
    }

    /// <summary>
    /// Reports the player's consent answer; before a login it goes without keys.
    /// </summary>
    public void SendGdprCompliance(bool agreed, string complianceVersion, Action<BaseServerResponse> callback)
    {
        Send("SendGdprCompliance", new GdprComplianceRequest(SecretKey, SessionToken, BusinessToken, agreed, complianceVersion), -1, callback);
    }

    #endregion

    #region Language

    public void GetLanguage(Action<GetLanguageResponse> callback)
    {
        // Each request is built at call time, so it captures the tokens as they are at that
        // moment, not when the reply returns.
        Send("GetLanguage", new GetLanguageRequest(SecretKey, SessionToken, BusinessToken), -1, callback);
    }

    public void SetLanguage(string languageCode, Action<SetLanguageResponse> callback)
    {
        Send("SetLanguage", new SetLanguageRequest(SecretKey, SessionToken, BusinessToken, languageCode), -1, callback);
    }

    #endregion

    #region Wheel

    /// <summary>
    /// In OnReply, a spin reply also goes through the avatar handler's spin path and the
    /// SpinWheelResponse event.
    /// </summary>
    public void SpinWheel(int betMultiplier, Action<SpinWheelResponse> callback)
    {
        Send("SpinWheel", new SpinWheelRequest(SecretKey, SessionToken, BusinessToken, betMultiplier), -1, callback);
    }

    #endregion

    #region Attack

    /// <summary>
    /// All three attack calls use AttackRequest. The random attack passes a null friend key and
    /// index -1, the friend attack passes the key with -1, and the revenge attack passes the index
    /// with a null key.
    /// </summary>
    public void AttackRandom(IslandItemType targetItem, Action<AttackResponse> callback)
    {
        Send("AttackRandom", new AttackRequest(SecretKey, SessionToken, BusinessToken, targetItem, null, -1), -1, callback);
    }

    public void AttackFriend(string friendSecretKey, IslandItemType targetItem, Action<AttackResponse> callback)
    {
        Send("AttackFriend", new AttackRequest(SecretKey, SessionToken, BusinessToken, targetItem, friendSecretKey, -1), -1, callback);
    }

    public void AttackRevenge(int revengeIndex, IslandItemType targetItem, Action<AttackResponse> callback)
    {
        Send("AttackRevenge", new AttackRequest(SecretKey, SessionToken, BusinessToken, targetItem, null, revengeIndex), -1, callback);
    }

    #endregion

    #region Leaderboard

    /// <summary>
    /// Uses the credentials-only request; the reply's IsDataValid also requires the leaderboard
    /// data.
    /// </summary>
    public void GetLeaderboardData(Action<GetLeaderboardDataResponse> callback)
    {
        Send("GetLeaderboardData", BasicRequest(), -1, callback);
    }

    #endregion

    #region Mini games and competitions

    /// <summary>
    /// Here the bet amount is the first constructor argument, ahead of the tokens.
    /// </summary>
    public void SpinRaceCompetitionWheel(long betAmount, Action<RaceCompetitionBetResponse> callback)
    {
        Send("SpinRaceCompetitionWheel", new RaceCompetitionBetRequest(betAmount, SecretKey, SessionToken, BusinessToken), -1, callback);
    }

    /// <summary>
    /// The only call that passes its own retry count. A negative value falls back to the
    /// communicator's default in Send.
    /// </summary>
    public void GetAndClaimMgap3Chests(Action<Mgap3ChestsResponse> callback, int retries)
    {
        Send("GetAndClaimMgap3Chests", BasicRequest(), retries, callback);
    }

    public void ClaimMiniGamePickUntilFail(long cash, Action<BaseServerResponse> callback)
    {
        Send("ClaimMiniGamePickUntilFail", new ClaimMiniGamePickUntilFailRequest(SecretKey, SessionToken, BusinessToken, cash), -1, callback);
    }

    public void GetWinnersWheelCampaignData(Action<GetWinnersWheelCampaignResponse> callback)
    {
        Send("GetWinnersWheelCampaignData", BasicRequest(), -1, callback);
    }

    public void GetMgapPinata(Action<MgapGetPinataResponse> callback)
    {
        Send("GetMgapPinata", new MgapGetPinataRequest(SecretKey, SessionToken, BusinessToken), -1, callback);
    }

    #endregion

    #region Pirate quests

    public void GetPirateQuests(Action<GetPirateQuestsRespose> callback)
    {
        Send("GetPirateQuests", new GetPirateQuestsRequest(SecretKey, SessionToken, BusinessToken), -1, callback);
    }

    public void SkipPirateQuest(string questId, Action<SkipPirateQuestResponse> callback)
    {
        Send("SkipPirateQuest", new SkipPirateQuestRequest(SecretKey, SessionToken, BusinessToken, questId), -1, callback);
    }

    public void ClaimPirateQuest(string questId, Action<ClaimPirateQuestResponse> callback)
    {
        Send("ClaimPirateQuest", new ClaimPirateQuestRequest(SecretKey, SessionToken, BusinessToken, questId), -1, callback);
    }

    #endregion

    #region Missions

    public void GetActiveMission(Action<GetActiveMissionResponse> callback)
    {
        Send("GetActiveMission", BasicRequest(), -1, callback);
    }

    public void GetMissionData(string missionId, Action<GetMissionDataResponse> callback)
    {
        Send("GetMissionData", new GetMissionDataRequest(SecretKey, SessionToken, BusinessToken, missionId), -1, callback);
    }

    /// <summary>
    /// Bomb-strike mission targets are addressed by mission id plus target index.
    /// </summary>
    public void GetMissionBsTargetData(string missionId, int targetIndex, Action<GetMissionBsTargetResponse> callback)
    {
        Send("GetMissionBsTargetData", new GetMissionBsTargetRequest(SecretKey, SessionToken, BusinessToken, missionId, targetIndex), -1, callback);
    }

    /// <summary>
    /// The hp, bomb type and bomb count are passed through as given; nothing here checks them.
    /// </summary>
    public void HitMissionBsTargetItem(string missionId, int targetIndex, string itemId, int hp, BombType bombType, int bombsAmount, Action<HitMissionBsTargetItemResponse> callback)
    {
        Send("HitMissionBsTargetItem", new HitMissionBsTargetItemRequest(SecretKey, SessionToken, BusinessToken, missionId, targetIndex, itemId, hp, bombType, bombsAmount), -1, callback);
    }

    /// <summary>
    /// Sends the same request type as GetMissionBsTargetData, but under a different request name
    /// and with a different reply type.
    /// </summary>
    public void GetBuildIslandTargetData(string missionId, int targetIndex, Action<GetIslandTargetDataResponse> callback)
    {
        Send("GetBuildIslandTargetData", new GetMissionBsTargetRequest(SecretKey, SessionToken, BusinessToken, missionId, targetIndex), -1, callback);
    }

    public void UpgradeIslandItem(string missionId, int targetIndex, IslandItemType itemType, int itemLevel, Action<UpgradeIslandItemResponse> callback)
    {
        Send("UpgradeIslandItem", new UpgradeIslandItemRequest(SecretKey, SessionToken, BusinessToken, missionId, targetIndex, itemType, itemLevel), -1, callback);
    }

    public void ReportMissionCompletedPopupDisplayed(string missionId, Action<BaseServerResponse> callback)
    {
        Send("ReportMissionCompletedPopupDisplayed", new ReportMissionCompletedRequest(SecretKey, SessionToken, BusinessToken, missionId), -1, callback);
    }

    #endregion

    #region Bomb strike

    public void GetBombStrikeData(Action<GetBombStrikeDataResponse> callback)
    {
        Send("GetBombStrikeData", BasicRequest(), -1, callback);
    }

    /// <summary>
    /// Bomb strike calls outside missions. The hit takes an item id, hp and bomb type, but no bomb
    /// count.
    /// </summary>
    public void HitBombStrikeItem(string itemId, int hp, BombType bombType, Action<BombStrikeHitItemResponse> callback)
    {
        Send("HitBombStrikeItem", new HitBombStrikeItemRequest(SecretKey, SessionToken, BusinessToken, itemId, hp, bombType), -1, callback);
    }

    public void ClaimBombStrikePrizes(Action<ClaimBombStrikePrizesResponse> callback)
    {
        Send("ClaimBombStrikePrizes", BasicRequest(), -1, callback);
    }

    #endregion

    #region Friends and gifts

    public void GetFriends(Action<GetFriendsResponse> callback)
    {
        Send("GetFriends", BasicRequest(), -1, callback);
    }

    public void GetFriendRequests(Action<GetFriendRequestsResponse> callback)
    {
        Send("GetFriendRequests", new GetFriendRequests(SecretKey, SessionToken, BusinessToken), -1, callback);
    }

    public void GetPlayerByCode(string code, Action<GetPlayerByCodeResponse> callback)
    {
        Send("GetPlayerByCode", new Web_Service.ServerObjects.Requests.GetPlayerByCodeRequest(SecretKey, SessionToken, BusinessToken, code), -1, callback);
    }

    /// <summary>
    /// Send, approve, decline and remove all build their request with FriendAction, so they differ
    /// only in the request name and the reply type.
    /// </summary>
    public void SendFriendRequest(string friendSecretKey, Action<BaseServerResponse> callback)
    {
        Send("SendFriendRequest", FriendAction(friendSecretKey), -1, callback);
    }

    public void ApproveFriend(string friendSecretKey, Action<ApproveFriendResponse> callback)
    {
        Send("ApproveFriend", FriendAction(friendSecretKey), -1, callback);
    }

    public void DeclineFriend(string friendSecretKey, Action<DeclineFriendResponse> callback)
    {
        Send("DeclineFriend", FriendAction(friendSecretKey), -1, callback);
    }

    public void RemoveFriend(string friendSecretKey, Action<BaseServerResponse> callback)
    {
        Send("RemoveFriend", FriendAction(friendSecretKey), -1, callback);
    }

    public void GetShareLink(Action<GetShareLinkResponse> callback)
    {
        Send("GetShareLink", BasicRequest(), -1, callback);
    }

    /// <summary>
    /// In this request's constructor the friend's key comes first, before the player's tokens.
    /// </summary>
    public void SendFourthShield(string friendSecretKey, Action<BaseServerResponse> callback)
    {
        Send("SendFourthShield", new SendFourthShieldRequest(friendSecretKey, SecretKey, SessionToken, BusinessToken), -1, callback);
    }

    public void GetGiftData(Action<GetGiftDataResponse> callback)
    {
        Send("GetGiftData", new Web_Service.ServerObjects.Requests.GetGiftDataRequest(SecretKey, SessionToken, BusinessToken), -1, callback);
    }

    public void GetGifts(Action<GetGiftsResponse> callback)
    {
        Send("GetGifts", new Web_Service.ServerObjects.Requests.GetGiftsRequest(SecretKey, SessionToken, BusinessToken), -1, callback);
    }

    /// <summary>
    /// The friend id list is serialized into the request as given; an empty list still sends the
    /// request.
    /// </summary>
    public void SendGift(string giftId, System.Collections.Generic.IList<string> friendIds, Action<BaseServerResponse> callback)
    {
        Send("SendGift", new Web_Service.ServerObjects.Requests.SendGiftRequest(SecretKey, SessionToken, BusinessToken, giftId, friendIds), -1, callback);
    }

    public void ClaimGift(string giftId, Action<Web_Service.ServerObjects.Responses.ClaimGiftResponse> callback)
    {
        Send("ClaimGift", new Web_Service.ServerObjects.Requests.ClaimGiftRequest(SecretKey, SessionToken, BusinessToken, giftId), -1, callback);
    }

    /// <summary>
    /// Builds the shared friend request from the current tokens and the other player's secret key.
    /// </summary>
    private Web_Service.ServerObjects.Requests.FriendActionRequest FriendAction(string friendSecretKey)
    {
        return new Web_Service.ServerObjects.Requests.FriendActionRequest(SecretKey, SessionToken, BusinessToken, friendSecretKey);
    }

    #endregion

    #region Collections

    public void GetAlbumsLiteData(Action<GetAlbumsLiteDataResponse> callback)
    {
        Send("GetAlbumsLiteData", BasicRequest(), -1, callback);
    }

    public void GetAlbumData(string albumId, Action<GetAlbumDataResponse> callback)
    {
        Send("GetAlbumData", new GetAlbumDataRequest(SecretKey, SessionToken, BusinessToken, albumId), -1, callback);
    }

    public void GrantCollectionsTutorialCards(Action<GrantCollectionsTutorialCardsResponse> callback)
    {
        Send("GrantCollectionsTutorialCards", new GrantCollectionsTutorialCardsRequest(SecretKey, SessionToken, BusinessToken), -1, callback);
    }

    public void EndCollectionsTutorial(Action<BaseServerResponse> callback)
    {
        Send("EndCollectionsTutorial", BasicRequest(), -1, callback);
    }

    #endregion

    #region Powerups and avatars

    /// <summary>
    /// Sends the name as given; no length or emptiness check happens here.
    /// </summary>
    public void EnterName(string name, Action<EnterNameResponse> callback)
    {
        Send("EnterName", new EnterNameRequest(SecretKey, SessionToken, BusinessToken, name), -1, callback);
    }

    public void GetPowerupsData(Action<PowerupsDataResponse> callback)
    {
        Send("GetPowerupsData", new PowerupsDataRequest(SecretKey, SessionToken, BusinessToken), -1, callback);
    }

    /// <summary>
    /// Asks for the double hit a watched video earns.
    /// </summary>
    public void ActivateDoubleHitPowerup(Action<PowerupsDataResponse> callback)
    {
        // Sends only the credentials; nothing about the watched video travels with this request.
        Send("ActivateDoubleHitPowerup", BasicRequest(), -1, callback);
    }

    #endregion

    #region Billing verification

    /// <summary>
    /// Asks the server to validate a store purchase; the request's callback gets the verdict.
    /// </summary>
    public void ValidateStorePurchase(PirateKings.Assets.Scripts.Framework.Services.Billing.PurchaseVerifier.ValidateStorePurcahseRequest request)
    {
        // Copies the purchase fields into an InAppPurchaseRequest and passes along the verifier
        // request's own Callback, so the reply goes back to whoever built that request.
        Send("ValidateStorePurchase", new InAppPurchaseRequest(SecretKey, SessionToken, BusinessToken, request.ExternalId, request.InternalId, request.Reciept,
            request.Signature, request.SaleType, request.TransactionId, request.AdvertiserID, request.AppsflyerID), -1, request.Callback);
    }

    #endregion

    #region Competitions

    public void GetActiveCompetition(Action<GetActiveCompetitionResponse> callback)
    {
        Send("GetActiveCompetition", BasicRequest(), -1, callback);
    }

    /// <summary>
    /// The callback here takes a leaderboard type, which Send's constraint requires to be a
    /// BaseServerResponse with a parameterless constructor.
    /// </summary>
    public void GetCompetitionData(string competitionId, Action<PirateKings.Framework.DataTypes.Competitions.CompetitionLeaderboard> callback)
    {
        Send("GetCompetitionData", new GetCompetitionDataRequest(SecretKey, SessionToken, BusinessToken, competitionId), -1, callback);
    }

    /// <summary>
    /// Reuses GetCompetitionDataRequest, so it needs only the competition id.
    /// </summary>
    public void SyncRaceCompetition(string competitionId, Action<RaceCompetitionSyncResponse> callback)
    {
        Send("SyncRaceCompetition", new GetCompetitionDataRequest(SecretKey, SessionToken, BusinessToken, competitionId), -1, callback);
    }

    /// <summary>
    /// Claiming prizes parses into the same response type that GetActiveCompetition uses.
    /// </summary>
    public void ClaimCompetitionPrizes(string competitionId, Action<GetActiveCompetitionResponse> callback)
    {
        Send("ClaimCompetitionPrizes", new ClaimCompetitionPrizesRequest(SecretKey, SessionToken, BusinessToken, competitionId), -1, callback);
    }

    #endregion

    #region Gameplay

    public void FinishIsland(Action<FinishIslandResponse> callback)
    {
        Send("FinishIsland", BasicRequest(), -1, callback);
    }

    public void ClaimEndTutorialReward(Action<BaseServerResponse> callback)
    {
        Send("ClaimEndTutorialReward", BasicRequest(), -1, callback);
    }

    public void ClaimCompletedIslandsCash(Action<BaseServerResponse> callback)
    {
        Send("ClaimCompletedIslandsCash", BasicRequest(), -1, callback);
    }

    /// <summary>
    /// The target player's key travels alongside the caller's own. In OnReply, any island image in
    /// the reply replaces LatestPlayerIslandImage, whoever it belongs to.
    /// </summary>
    public void GetPlayerIsland(string playerSecretKey, Action<GetPlayerIslandResponse> callback)
    {
        Send("GetPlayerIsland", new GetPlayerIslandRequest(SecretKey, SessionToken, BusinessToken, playerSecretKey), -1, callback);
    }

    #endregion

    #region Sending

    /// <summary>
    /// Credentials-only request for calls that need no extra fields. It is built fresh on each
    /// call, so it carries the current tokens.
    /// </summary>
    private BasePlayerRequest BasicRequest()
    {
        return new BasicPlayerRequest(SecretKey, SessionToken, BusinessToken);
    }

    /// <summary>
    /// Serializes the request with no explicit settings, picks the try count and starts the
    /// exchange as a coroutine. The method returns at once, and the callback runs later from
    /// OnReply. A negative retries value uses Communicator.Retries: for example, -1 with a default
    /// of 3 gives 3 tries, while 0 or more is passed through unchanged.
    /// </summary>
    private void Send<TResponse>(string requestName, object request, int retries, Action<TResponse> callback)
        where TResponse : BaseServerResponse, new()
    {
        string json = JsonConvert.SerializeObject(request);
        int tries = retries < 0 ? Communicator.Retries : retries;
        // The request name goes to the communicator and is captured again in the lambda, so
        // OnReply can use it for logging.
        CoroutineService.StartCoroutine(Communicator.Send(requestName, json, tries, exchange => OnReply(requestName, exchange, callback)));
    }

    /// <summary>
    /// Order matters here: cached state first, then the avatar handler, the general event, the
    /// spin-specific path, and the caller's callback last. This way listeners and the callback all
    /// see the updated LatestPlayerImage. A connection failure skips everything except the
    /// callback.
    /// </summary>
    private void OnReply<TResponse>(string requestName, ICommunicationBus exchange, Action<TResponse> callback)
        where TResponse : BaseServerResponse, new()
    {
        TResponse response = Parse<TResponse>(requestName, exchange);
        if (!response.IsConnectionFailure)
        {
            // The null checks stop replies that carry no state, including parse failures, from
            // wiping the cache.
            if (response.PlayerState != null)
            {
                LatestPlayerImage = response.PlayerState;
            }
            if (response.PlayerIslandImage != null)
            {
                LatestPlayerIslandImage = response.PlayerIslandImage;
            }
            HandleAvatars(() => AvatarResponseHandler.HandleGenericResponse(response));
            OnServerResponse.SafeInvoke(response);
            var spinWheelResponse = response as SpinWheelResponse;
            if (spinWheelResponse != null)
            {
                HandleAvatars(() => AvatarResponseHandler.HandleSpinWheelResponse(spinWheelResponse));
                SpinWheelResponse.SafeInvoke(spinWheelResponse);
            }
        }
        // Also runs for connection failures and parse errors, so callers must check
        // IsConnectionFailure and the error code.
        callback.SafeInvoke(response);
    }

    /// <summary>
    /// Turns an exchange into a response. A transport error becomes an empty response flagged
    /// IsConnectionFailure. A body that is unreadable JSON, or that deserializes to null, becomes
    /// an empty response with GeneralError; for example, a body of the literal null ends up as
    /// GeneralError.
    /// </summary>
    private static TResponse Parse<TResponse>(string requestName, ICommunicationBus exchange)
        where TResponse : BaseServerResponse, new()
    {
        // Error is checked before Text, so a failed exchange never reaches deserialization.
        if (exchange.Error != null)
        {
            Debug.LogWarning("CKMClient: " + requestName + " got no reply: " + exchange.Error);
            return new TResponse { IsConnectionFailure = true };
        }
        try
        {
            TResponse response = JsonConvert.DeserializeObject<TResponse>(exchange.Text);
            if (response != null)
            {
                return response;
            }
        }
        catch (JsonException e)
        {
            // Only JSON errors are caught here; any other exception from deserialization
            // propagates.
            Debug.LogError("CKMClient: " + requestName + " got an unreadable reply: " + e.Message);
        }
        return new TResponse { ErrorCode = ErrorCodeType.GeneralError };
    }

    /// <summary>
    /// Resolved lazily from the injection binder on first use, then reused for every later reply.
    /// </summary>
    private ICkmClientPirateAvatarResponseHandler AvatarResponseHandler
    {
        get
        {
            if (_avatarResponseHandler == null)
            {
                _avatarResponseHandler = InjectionBinder.GetInstance<ICkmClientPirateAvatarResponseHandler>();
            }
            return _avatarResponseHandler;
        }
    }

    /// <summary>
    /// Logs and swallows any exception from the avatar handler, so a failing handler call cannot
    /// block the reply's events or callback.
    /// </summary>
    private static void HandleAvatars(Action handle)
    {
        try
        {
            handle();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    #endregion
}
