/*
 * Fronts the server calls for the player's active mission, its mission card and the per-target Bs
 * and build-island actions, keeping the latest results in fields. GetActiveMission is gated on the
 * player's island level and returns the cached mission through Clone() or starts a server request.
 * GetMissionCardData runs only after GetActiveMission resolves, and it asks the server again only
 * when the cached card carries a different mission id. Each public request method keeps its
 * in-flight promise in a field and hands that same promise to later callers until it settles. Hit
 * and upgrade responses can advance the card's current target, and hit prizes are added to the
 * card's collected totals. The active mission's timer is started from the server's remaining
 * seconds and dispatches MissionTimerEndedSignal when it ends; Dispose and
 * GetNextActiveMissionFromServer dispose of that timer.
 */
using System;
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Assets.Scripts.Framework.Signals.Missions;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.DataTypes.Missions.BombStrikeTarget;
using PirateKings.Framework.DataTypes.Missions.BuildIslandTarget;
using PirateKings.Framework.Services.Timers;
using PirateKings.Utils;
using PirateKings.Web_Service;
using PirateKings.Web_Service.ServerObjects.Responses;
using RSG;
using strange.extensions.injector.api;
using UnityEngine;
using PirateKings.Assets.Scripts.Debug;
using PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs;
using MideRel;
using Web_Service.ServerObjects.DataObjects;
using MideRel.Extensions;

namespace PirateKings.Framework.Services
{
    /// <summary>
    /// All cached mission state lives in instance fields, so a caller sees cached results and
    /// shared pending promises only when it goes through the same instance.
    /// </summary>
    public class MissionsService : IMissionsService, IDisposable
    {
        /// <summary>
        /// Property injection fills these after the empty constructor has run, so none of them can
        /// be used from the constructor.
        /// </summary>
        [Inject]
        public CKMClient CkmClient { get; set; }
        [Inject]
        public ITimersService TimersService { get; set; }
        [Inject]
        public MissionTimerEndedSignal MissionTimerEndedSignal { get; set; }
        [Inject]
        public IWheelScreenActionsQueue WheelScreenActionsQueue { get; set; }
        
        /// <summary>
        /// Becomes true only once GetActiveMissionRequest has stored a valid server response;
        /// nothing in this class sets the field back to null.
        /// </summary>
        public bool HasActiveMission { get { return _activeMissionData != null; } }

        /// <summary>
        /// A card can remain from an earlier mission, which is why GetMissionCardData compares its
        /// MissionId with the active mission's id before reusing it.
        /// </summary>
        public bool HasMissionCardData { get { return _missionCardData != null; } }

        /// <summary>
        /// Reads the login variables without checking HasVariables; HasReachedMinIslandLevel
        /// evaluates it only after that check and the island image check have passed.
        /// </summary>
        public int MinIslandLevelRequired { get { return LoginResponseContainer.LoginResponse.Variables.missions_min_island_level; } }

        public bool HasReachedMinIslandLevel
        {
            get
            {
                // The && chain short-circuits, so the required level is read only when login
                // variables exist and an island image is present. For example, with a required
                // level of 5, an island at level 4 gives false and every mission request is
                // rejected, while level 5 passes because the test is >=.
                var result = LoginResponseContainer.HasVariables && CkmClient.LatestPlayerIslandImage != null && CkmClient.LatestPlayerIslandImage.Level >= MinIslandLevelRequired;
                return result;
            }
        }

        private int MaxBombsAmount
        {
            // Falls back to 0 when login variables are missing; the value is passed into the Bs
            // target data and hit result factories.
            get { return !LoginResponseContainer.HasVariables ? 0 : LoginResponseContainer.LoginResponse.Variables.bomb_cap; }
        }

        /// <summary>
        /// Handed to callers only through Clone() in GetActiveMission and GetActiveMissionRequest.
        /// </summary>
        private ActiveMissionData _activeMissionData;
        /// <summary>
        /// Filled from the last successful GetMissionData response; target completion and collected
        /// prizes are applied to this object.
        /// </summary>
        private MissionCardData _missionCardData;
        private BsMissionTargetData _bombStrikeTargetData;
        private BuildIslandMissionTargetData _buildIslandMissionTargetData;
        private UpgradeIslandItemClientData _upgradeIslandItemClientData;

        /// <summary>
        /// Each of these holds the most recent request of one kind. While it is pending, the
        /// matching public method returns it instead of sending a new call; once it settles, the
        /// next call sends a fresh request.
        /// </summary>
        private Promise<ActiveMissionData> _getActiveMissionPromise;
        private Promise<MissionCardData> _getMissionCardDataPromise;
        private Promise<BsMissionTargetData> _getBsTargetDataPromise;
        private Promise<BsMissionItemHitResult> _hitBsTargetItemPromise;
        private Promise<BuildIslandMissionTargetData> _getBuildIslandTargetDataPromise;
        private Promise<UpgradeIslandItemClientData> _getUpgradeItemDataPromise;
        private IPromise<MissionVisualData> _getMissionVisualDataPromise;

        public MissionsService() { }
        
        /// <summary>
        /// The checks run in a fixed order: the level gate, then the cached mission, then an
        /// in-flight request, and only then a new server call. A cached mission therefore never
        /// waits on a request.
        /// </summary>
        public IPromise<ActiveMissionData> GetActiveMission()
        {
            if (!HasReachedMinIslandLevel)
            {
                return Promise<ActiveMissionData>.Rejected(new Exception("Invalid client request - min island level not reached"));
            }
            
            if (HasActiveMission)
            {
                var activeMissionData = _activeMissionData.Clone();
                return Promise<ActiveMissionData>.Resolved(activeMissionData);
            }

            // A second caller that arrives while the first request is in flight receives the same
            // promise, so only one GetActiveMission call reaches the server.
            if (_getActiveMissionPromise.IsPending())
                return _getActiveMissionPromise;

            _getActiveMissionPromise = new Promise<ActiveMissionData>();
            GetActiveMissionRequest(_getActiveMissionPromise);
            return _getActiveMissionPromise;
        }

        /// <summary>
        /// Skips both the cache and the pending check, so it always sends a new request and the
        /// answer replaces the cached mission once it arrives.
        /// </summary>
        public IPromise<ActiveMissionData> GetNextActiveMissionFromServer()
        {
            if (!HasReachedMinIslandLevel)
            {
                return Promise<ActiveMissionData>.Rejected(new Exception("Invalid client request - min island level not reached"));
            }
            
            // The old mission object stays in the field until a valid response replaces it, so
            // HasActiveMission remains true while the request is in flight.
            if (HasActiveMission)
            {
                // Timer should be disposed of immediately in case the mission is being switched in Scene::OnClose(), in order to prevent two parallel timers.
                _activeMissionData.DisposeOfTimer();
            }

            // Overwrites any pending promise; an earlier request still settles the promise its own
            // callback captured.
            _getActiveMissionPromise = new Promise<ActiveMissionData>();
            GetActiveMissionRequest(_getActiveMissionPromise);
            return _getActiveMissionPromise;
        }

        /// <summary>
        /// A rejection from GetActiveMission passes straight through to the caller without running
        /// this callback. The callback reads the _activeMissionData field rather than its argument.
        /// </summary>
        public IPromise<MissionCardData> GetMissionCardData()
        {
            return GetActiveMission().Then(activeMissionData =>
            {
                // we might have card data from the store. Let's first check if it's a mission from this app session.
                if (HasMissionCardData)
                {
                    // For example, a card for mission A cached while mission B is active counts as
                    // old data and falls through to a new request; matching ids return the cached
                    // card through Clone().
                    var isOldData = _activeMissionData.MissionId != _missionCardData.MissionId;
                    if (!isOldData)
                        return Promise<MissionCardData>.Resolved(_missionCardData.Clone());
                }
                
                // avoid duplicate requests amid async operations. Only one request should be executed at a given time.
                if (_getMissionCardDataPromise.IsPending())
                    return _getMissionCardDataPromise;

                // The request uses the active mission's id, so the card fetched always belongs to
                // the current mission.
                _getMissionCardDataPromise = new Promise<MissionCardData>();
                GetMissionDataRequest(_activeMissionData.MissionId, _getMissionCardDataPromise);
                return _getMissionCardDataPromise;
            });
        }
        
        /// <summary>
        /// Deduplication depends only on whether a request is pending, not on its arguments: while
        /// a request is pending, a call with a different missionId or targetIndex receives the
        /// promise for the earlier arguments.
        /// </summary>
        public IPromise<BsMissionTargetData> GetBsTargetData(string missionId, int targetIndex)
        {
            // avoid duplicate requests amid async operations. Only one request should be executed at a given time.
            if (_getBsTargetDataPromise.IsPending())
                return _getBsTargetDataPromise;
                

            _getBsTargetDataPromise = new Promise<BsMissionTargetData>();
            GetBsTargetDataRequest(missionId, targetIndex, _getBsTargetDataPromise);
            return _getBsTargetDataPromise;
        }
        
        /// <summary>
        /// While a hit is pending, a second call's item, hp, bomb type and amount are not sent;
        /// that caller receives the first hit's result.
        /// </summary>
        public IPromise<BsMissionItemHitResult> HitBsTargetItem(string missionId, int targetIndex, string itemId, int itemHp, BombType bombType, int bombsAmount)
        {
            // avoid duplicate requests amid async operations. Only one request should be executed at a given time.
            if (_hitBsTargetItemPromise.IsPending())
                return _hitBsTargetItemPromise;
                
            _hitBsTargetItemPromise = new Promise<BsMissionItemHitResult>();
            HitBsTargetItemRequest(missionId, targetIndex, itemId, itemHp, bombType, bombsAmount, _hitBsTargetItemPromise);
            return _hitBsTargetItemPromise;
        }
        
        /// <summary>
        /// Follows the same single-flight rule as the Bs methods, keyed on the method alone.
        /// </summary>
        public IPromise<BuildIslandMissionTargetData> GetBuildIslandTargetData(string missionId, int targetIndex)
        {
            // avoid duplicate requests amid async operations. Only one request should be executed at a given time.
            if (_getBuildIslandTargetDataPromise.IsPending())
            {
                return _getBuildIslandTargetDataPromise;
            }

            _getBuildIslandTargetDataPromise = new Promise<BuildIslandMissionTargetData>();
            GetBuildIslandTargetDataRequest(missionId, targetIndex, _getBuildIslandTargetDataPromise);
            return _getBuildIslandTargetDataPromise;
        }

        /// <summary>
        /// A second upgrade requested while one is pending is not sent to the server; its caller
        /// gets the first upgrade's outcome.
        /// </summary>
        public IPromise<UpgradeIslandItemClientData> UpgradeIslandItem(string missionId, int targetIndex, IslandItemType itemType, int itemLevel)
        {
            // avoid duplicate requests amid async operations. Only one request should be executed at a given time.
            if (_getUpgradeItemDataPromise.IsPending())
            {
                return _getUpgradeItemDataPromise;
            }

            _getUpgradeItemDataPromise = new Promise<UpgradeIslandItemClientData>();
            UpgradeIslandItemRequest(missionId, targetIndex, itemType, itemLevel, _getUpgradeItemDataPromise);
            return _getUpgradeItemDataPromise;
        }
        
        /// <summary>
        /// Resolves immediately with no server call when no mission is cached; otherwise sends
        /// missionId as given, without comparing it to the cached mission.
        /// </summary>
        public IPromise ReportMissionCompleted(string missionId)
        {
            if (!HasActiveMission)
            {
                return Promise.Resolved();
            }

            var responsePromise = new Promise();
            CkmClient.ReportMissionCompletedPopupDisplayed(missionId, response =>
            {
                var responseResult = ServerResponseHandler.GetResult(response);
                if (responseResult != ServerResponseResult.Success)
                {
                    // Failures here are logged under the MissionsBackToBack exception type, unlike
                    // the other requests, which use Missions.
                    var logError = ServerResponseHandler.LogInvalidServerResponse(
                        "ReportMissionCompletedPopupDisplayed",
                        response,
                        LogEntryCategory.Missions,
                        CrashlyticsCustomExceptionType.MissionsBackToBack,
                        true);
                    
                    responsePromise.Reject(new Exception(logError));
                    return;
                }

                responsePromise.Resolve();
            });

            return responsePromise;
        }

        /// <summary>
        /// Does nothing without card data. The hit and upgrade callbacks call it when the server
        /// reports a completed target.
        /// </summary>
        public void CompleteCurrentTarget()
        {
            if (!HasMissionCardData)
            {
                return;
            }
            
            _missionCardData.AdvanceCurrentTargetState();
        }
        
        public void RemoveMissionLocalData()
        {
            if (!HasMissionCardData)
            {
                return;
            }

            _missionCardData.RemoveMissionCardLocalData();
        }

        /// <summary>
        /// Returns null rather than an empty dictionary when no card is cached, so callers have to
        /// handle null.
        /// </summary>
        public Dictionary<PrizeType, long> GetTotalCollectedPrizes()
        {
            if (!HasMissionCardData)
            {
                return null;
            }

            return _missionCardData.GetTotalCollectedPrizes();
        }

        public void ClearTotalCollectedPrizes()
        {
            if (!HasMissionCardData)
            {
                return;
            }
            
            _missionCardData.ClearCollectedPrizes();
        }

        #region IDisposable 
        /// <summary>
        /// Only the timer is disposed; the cached mission, the card and any pending promises stay
        /// in place.
        /// </summary>
        public void Dispose()
        {
            if (HasActiveMission)
            {
                // Timer should be disposed of immediately in case the mission is being hidden (by the switch mission button)
                _activeMissionData.DisposeOfTimer();
            }
        }

        #endregion

        #region Web service requests

        /// <summary>
        /// Has four outcomes. A connection failure resolves with null instead of rejecting. Any
        /// other failure is logged and rejected. A successful response with invalid data also
        /// resolves with null and leaves the cache unchanged. A valid response replaces the cache,
        /// sets up the timer and resolves through Clone().
        /// </summary>
        private void GetActiveMissionRequest(Promise<ActiveMissionData> promise)
        {
            CkmClient.GetActiveMission(response =>
            {
                var responseResult = ServerResponseHandler.GetResult(response);
                if (responseResult != ServerResponseResult.Success)
                {
                    if (responseResult == ServerResponseResult.ConnectionFailure)
                    {
                        promise.Resolve(null);
                        return;
                    }
                    
                    var logError = ServerResponseHandler.LogInvalidServerResponse(
                        "GetActiveMission",
                        response,
                        LogEntryCategory.Missions,
                        CrashlyticsCustomExceptionType.Missions,
                        true);
                    
                    promise.Reject(new Exception(logError));
                    return;
                }

                if (!response.IsDataValid())
                {
                    promise.Resolve(null);
                    return;
                }

                // The cache is replaced before the timer is attached, so SetMissionTimer works on
                // the new mission object.
                _activeMissionData = ActiveMissionData.CreateActiveMissionDataFromServer(response);

                int missionRemainingSeconds = response.RemainingTimeInSeconds;
                // With 120 seconds remaining, a 120-second timer is started and OnTimerEnded fires
                // when it ends. With 0 or a negative value, no timer is started and a
                // MissionTimerEnded action is queued for the wheel screen instead. The cast to
                // ulong happens only after the > 0 check, so a negative count is never converted.
                if (missionRemainingSeconds > 0)
                {
                    ITimerObject timerObject = TimersService.RunTimerFor((ulong)missionRemainingSeconds);
                    _activeMissionData.SetMissionTimer(timerObject, OnTimerEnded);
                }
                else
                {
                    WheelScreenActionsQueue.QueueAction(ScreenActionType.MissionTimerEnded);
                }

                promise.Resolve(_activeMissionData.Clone());
            });
        }
        
        /// <summary>
        /// Unlike the active mission request, a connection failure has no special case here, so
        /// every failed result rejects. SessionExpired is logged under its own key.
        /// </summary>
        private void GetMissionDataRequest(string missionId, Promise<MissionCardData> promise)
        {
            CkmClient.GetMissionData(missionId, response =>
            {
                var responseResult = ServerResponseHandler.GetResult(response);
                if (responseResult != ServerResponseResult.Success)
                {
                    var error = "GetMissionData";
                    if (response.ErrorCode == ErrorCodeType.SessionExpired)
                        error = "GetMissionData.SessionExpired";
                    
                    var logError = ServerResponseHandler.LogInvalidServerResponse(
                        error,
                        response,
                        LogEntryCategory.Missions,
                        CrashlyticsCustomExceptionType.Missions,
                        true);

                    promise.Reject(new Exception(logError));
                    return;
                }

                if (!response.IsDataValid())
                {
                    const string fallBackError = "Failed to get mission data - Received response, but data is invalid";
                    CrashlyticsCustomLogsManager.Log("GetMissionData response: " + response);
                    ServerResponseHandler.LogFailure(LogEntryCategory.Missions, CrashlyticsCustomExceptionType.Missions, "InvalidMissionCardData", fallBackError, true);
                    promise.Reject(new Exception(fallBackError));
                    return;
                }
                
                // The card is stored before the timer sync, so a caller that finds the card cached
                // can reuse it even though the cached mission was created earlier.
                _missionCardData = MissionCardData.CreateMissionCardDataFromServer(response);
                
                // mission card data contains more updated information than active mission data e.g. a recent 
                // devastation phase might have ended since the last time the client WZ state was updated,
                // causing active mission data to return info about the devastation phase.
                // since the MC won't be queried if AM is not updated but has an invalid state
                // try to sync the timer here as well
                var missionRemainingSeconds = response.MissionData.RemainingTimeInSeconds;
                _activeMissionData.SyncMissionTimer(missionRemainingSeconds);
                // The card is resolved through Clone(), matching the cached-card path in
                // GetMissionCardData.
                promise.Resolve(_missionCardData.Clone());
            });
        }
        
        /// <summary>
        /// A connection failure resolves with null, so callers receive null target data rather than
        /// an error. Other failures reject, and SessionExpired gets its own log key.
        /// </summary>
        private void GetBsTargetDataRequest(string missionId, int targetIndex, Promise<BsMissionTargetData> promise)
        {
            CkmClient.GetMissionBsTargetData(missionId, targetIndex, response =>
            {
                var responseResult = ServerResponseHandler.GetResult(response);
                if (responseResult != ServerResponseResult.Success)
                {
                    if (responseResult == ServerResponseResult.ConnectionFailure)
                    {
                        promise.Resolve(null);
                        return;
                    }
                    
                    var error = "GetMissionBsTargetData";
                    if (response.ErrorCode == ErrorCodeType.SessionExpired)
                        error = "GetMissionBsTargetData.SessionExpired";
                    
                    var logError = ServerResponseHandler.LogInvalidServerResponse(
                        error,
                        response,
                        LogEntryCategory.Missions,
                        CrashlyticsCustomExceptionType.Missions,
                        true);

                    promise.Reject(new Exception(logError));
                    return;
                }

                if (!response.IsDataValid())
                {
                    const string fallBackError = "Failed to get mission target data - Received response, but data is invalid";
                    CrashlyticsCustomLogsManager.Log("GetMissionBsTargetData response: " + response);
                    ServerResponseHandler.LogFailure(LogEntryCategory.Missions, CrashlyticsCustomExceptionType.Missions, "InvalidGetMissionBsTargetData", fallBackError, true);
                    promise.Reject(new Exception(fallBackError));
                    return;
                }
                
                // The bomb balance is pushed to the bomb service before the target data is built,
                // and the data stored in the field is the same object that resolves the promise.
                SyncBombStrikeBombsBalance(response.BombsBalance);
                _bombStrikeTargetData = BsMissionTargetData.CreateFromServerData(missionId, targetIndex, MaxBombsAmount, response);
                promise.Resolve(_bombStrikeTargetData);
            });
        }

        /// <summary>
        /// The bomb balance is synced from the response before its result is checked, so failed and
        /// desynced hits still update the bombs.
        /// </summary>
        private void HitBsTargetItemRequest(string missionId, int targetIndex, string itemId, int hp, BombType bombType, int bombsAmount, Promise<BsMissionItemHitResult> promise)
        {
            CkmClient.HitMissionBsTargetItem(missionId, targetIndex, itemId, hp, bombType, bombsAmount, response =>
            {
                SyncBombStrikeBombsBalance(response.BombBalance);
                var responseResult = ServerResponseHandler.GetResult(response);
                if (responseResult != ServerResponseResult.Success)
                {
                    // A desynced hit still resolves, with a result built with isClientDesync set.
                    // That path neither completes the target nor adds prizes.
                    if (responseResult == ServerResponseResult.Desync)
                    {
                        var hitItemData = BsMissionItemHitResult.CreateFromServerData(response, MaxBombsAmount, IsLastTarget(targetIndex), isClientDesync: true);
                        promise.Resolve(hitItemData);
                        return;
                    }
                    
                    var logError = ServerResponseHandler.LogInvalidServerResponse(
                        "HitBsTargetItemRequest",
                        response,
                        LogEntryCategory.Missions,
                        CrashlyticsCustomExceptionType.Missions,
                        true);

                    promise.Reject(new Exception(logError));
                    return;
                }

                if (!response.IsDataValid())
                {
                    const string fallBackError = "Failed to hit mission target item - Received response, but data is invalid";
                    CrashlyticsCustomLogsManager.Log("HitBsTargetItemRequest response: " + response);
                    ServerResponseHandler.LogFailure(LogEntryCategory.Missions, CrashlyticsCustomExceptionType.Missions, "InvalidData", fallBackError, true);
                    promise.Reject(new Exception(fallBackError));
                    return;
                }
                
                var hitResult = BsMissionItemHitResult.CreateFromServerData(response, MaxBombsAmount, IsLastTarget(targetIndex));
                // The target is advanced before prizes are added, and both happen before the
                // caller receives the result.
                if (hitResult.IsTargetCompleted)
                {
                    CompleteCurrentTarget();
                }

                UpdateTotalCollectedPrizes(hitResult);
                promise.Resolve(hitResult);
            });
        }

        /// <summary>
        /// A connection failure is traced and resolves with null. SessionExpired and GeneralError
        /// each get their own log key, and any other error code keeps the default key.
        /// </summary>
        private void GetBuildIslandTargetDataRequest(string missionId, int targetIndex, Promise<BuildIslandMissionTargetData> promise)
        {
            CkmClient.GetBuildIslandTargetData(missionId, targetIndex, response =>
            {
                var responseResult = ServerResponseHandler.GetResult(response);
                if (responseResult != ServerResponseResult.Success)
                {
                    if (responseResult == ServerResponseResult.ConnectionFailure)
                    {
                        TraceLog("ConnectionFailure during GetBuildIslandTargetData");

                        promise.Resolve(null);
                        return;
                    }

                    var error = "GetBuildIslandTargetDataRequest";
                    switch (response.ErrorCode)
                    {
                        case (ErrorCodeType.SessionExpired):
                            TraceLog("GetBuildIslandTargetData response returned with errorCode: SessionExpired");
                            error = "GetBuildIslandTargetDataRequest.SessionExpired";
                            break;
                        case (ErrorCodeType.GeneralError):
                            TraceLog("GetBuildIslandTargetData response returned with errorCode: GeneralServerError");
                            error = "GetBuildIslandTargetDataRequest.GeneralServerError";
                            break;
                    }

                    var logError = ServerResponseHandler.LogInvalidServerResponse(
                        error,
                        response,
                        LogEntryCategory.Missions,
                        CrashlyticsCustomExceptionType.Missions,
                        true);

                    TraceLog("GetBuildIslandTargetData response returned with an unknown error");
                    promise.Reject(new Exception(logError));
                    return;
                }

                if (!response.IsDataValid())
                {
                    const string fallBackError = "Failed to get mission Build Island target data - Received response, but data is invalid";
                    CrashlyticsCustomLogsManager.Log("GetMissionBuildIslandTargetData response: " + response);
                    ServerResponseHandler.LogFailure(LogEntryCategory.Missions, CrashlyticsCustomExceptionType.Missions, "InvalidData", fallBackError, true);
                    TraceLog("GetBuildIslandTargetData response returned an invalid data value ");
                    promise.Reject(new Exception(fallBackError));
                    return;
                }
                
                // The stored target data and the resolved value are the same object.
                _buildIslandMissionTargetData = BuildIslandMissionTargetData.CreateFromServerData(missionId, targetIndex, response);
                promise.Resolve(_buildIslandMissionTargetData);
            });
        }
        
        /// <summary>
        /// Unlike the other target requests, a connection failure rejects here. A Desync result, or
        /// the DesyncedTargetIslandState error code, is treated as recoverable: the state the
        /// server sent back resolves the promise, and the target is not completed or stored.
        /// </summary>
        private void UpgradeIslandItemRequest(string missionId, int targetIndex, IslandItemType itemType, int itemLevel, Promise<UpgradeIslandItemClientData> promise)
        {
            CkmClient.UpgradeIslandItem(missionId, targetIndex, itemType, itemLevel, response =>
            {
                var responseResult = ServerResponseHandler.GetResult(response);
                if (responseResult != ServerResponseResult.Success)
                {
                    if (responseResult == ServerResponseResult.ConnectionFailure)
                    {
                        var errorConnectionFailure = "Connection Failure during UpgradeIslandItemRequest";
                        TraceLog(errorConnectionFailure);
                        CrashlyticsCustomLogsManager.Log(errorConnectionFailure);
                        
                        promise.Reject(new Exception(errorConnectionFailure));
                        return;
                    }
                    
                    // Either check is enough, so the DesyncedTargetIslandState code leads to
                    // recovery even when the result type is something other than Desync.
                    if (responseResult == ServerResponseResult.Desync ||
                        response.ErrorCode == ErrorCodeType.DesyncedTargetIslandState)
                    {
                        TraceLogUpgradeItemRecovery(response);
                        var upgradeResult = UpgradeIslandItemClientData.CreateFromServerData(missionId, targetIndex, IsLastTarget(targetIndex), itemType, response);
                        promise.Resolve(upgradeResult);
                        return;
                    }
                    
                    var error = "UpgradeIslandItemRequest";
                    if (response.ErrorCode == ErrorCodeType.SessionExpired)
                    { 
                        TraceLog("UpgradeIslandItem response returned SessionExpired errorCode");
                        error = "UpgradeIslandItemRequest.SessionExpired"; 
                    }

                    // A failed result whose ErrorCode is None is not rejected here; it falls
                    // through to the data check below and, if the data is valid, follows the
                    // success path.
                    if (response.ErrorCode != ErrorCodeType.None)
                    {
                        TraceLog("UpgradeIslandItem response returned an error: " + response.ErrorCode);
                        var logError = ServerResponseHandler.LogInvalidServerResponse(
                        error,
                        response,
                        LogEntryCategory.Missions,
                        CrashlyticsCustomExceptionType.Missions,
                        true);

                        promise.Reject(new Exception(logError));
                        return;
                    }
                }

                if (!response.IsDataValid())
                {
                    TraceLog("UpgradeIslandItem response returned an invalid data value ");
                    // The message names the level being upgraded to: for an itemLevel of 3 it
                    // reads "to level 4".
                    var fallBackError = string.Format("Failed to Upgrade Island Item type {0} to level {1}- Received response, but data is invalid", itemType, itemLevel + 1);
                    CrashlyticsCustomLogsManager.Log("UpgradeIslandItemRequest's response: " + response);
                    ServerResponseHandler.LogFailure(LogEntryCategory.Missions, CrashlyticsCustomExceptionType.Missions, "InvalidUpgradeIslandItemRequest", fallBackError, true);
                    promise.Reject(new Exception(fallBackError));
                    return;
                }

                // The card's target is advanced before the result is built, mirroring the order
                // used in the hit callback.
                if (response.Data.IsTargetCompleted)
                {
                    CompleteCurrentTarget();
                }

                // Only successful upgrades are stored in the field; recovered desync results are
                // not.
                _upgradeIslandItemClientData = UpgradeIslandItemClientData.CreateFromServerData(missionId, targetIndex, IsLastTarget(targetIndex), itemType, response);
                promise.Resolve(_upgradeIslandItemClientData);
            });
        }
        #endregion

        #region Listen To Mission Timer

        /// <summary>
        /// Passed to SetMissionTimer as the callback for the end of the mission timer.
        /// </summary>
        private void OnTimerEnded()
        {
            MissionTimerEndedSignal.Dispatch();
        }

        #endregion Listen To Mission Timer

        #region HelperMethods

        /// <summary>
        /// Returns false when no card is cached, so results built before card data arrives never
        /// treat their target as the last one.
        /// </summary>
        private bool IsLastTarget(int targetIndex)
        {
            if (!HasMissionCardData)
            {
                return false;
            }

            return _missionCardData.IsLastTarget(targetIndex);
        }

        /// <summary>
        /// Does nothing when the bomb feature is disabled in the login data; otherwise it hands the
        /// whole balance list to the bomb service from the service locator.
        /// </summary>
        private void SyncBombStrikeBombsBalance(List<BombBalanceServerData> bombsBalance)
        {
            if (!LoginResponseContainer.IsBombStrikeFeatureEnabled)
                return;

            var bombsService = JellyServiceLocator.BombStrikeService; 
            bombsService.SetBombsBalance(bombsBalance);
        }

        /// <summary>
        /// A hit with no card or no prizes changes nothing. Each prize entry is passed on
        /// separately, so two entries of the same type reach AddToCollectedPrizes twice.
        /// </summary>
        private void UpdateTotalCollectedPrizes(BsMissionItemHitResult hitResult)
        {
            var prizes = hitResult.Prizes;
            if (!HasMissionCardData || prizes.IsNullOrEmpty())
            {
                return;
            }
            
            foreach (var prize in prizes)
            {
                _missionCardData.AddToCollectedPrizes(prize.Type, prize.Amount);
            }
        }
        #endregion

        /// <summary>
        /// Every trace line from this class goes to the "Main" entry of the trace log manager.
        /// </summary>
        private void TraceLog(string text)
        {
            JellyServiceLocator.TraceLogManager.WriteEntry(text, "Main");
        }

        /// <summary>
        /// Writes the cash, item level, target progress and completion flag that the server sent
        /// with a desynced upgrade, so the recovered state appears in the trace log.
        /// </summary>
        private void TraceLogUpgradeItemRecovery(UpgradeIslandItemResponse response)
        {
            if (response == null)
            {
                TraceLog("UpgradeIslandItem response Desync. Trying to Recover by the response is null");
                return;
            }
            
            long playerCash = response.Cash;
            int itemLevel = response.Data.ItemLevel;
            int targetCurrentAmount = response.Data.TargetProgression.CurrentAmount;
            bool isTargetCompleted = response.Data.IsTargetCompleted;
           
            TraceLog(string.Format("UpgradeIslandItem response Desync. Recovering...\nServer data: Player Cash = {0}, Item Level = {1}, Player Progress = {2}, IsTargetCompleted = {3}", playerCash, itemLevel, targetCurrentAmount, isTargetCompleted));
        }
    }
}
