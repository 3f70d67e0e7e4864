/*
 * Runs the after-purchase three-chest mini game as one promise chain. It waits for the view to
 * report a chest pick, asks the server to pick and claim the reward, has the view reveal it, waits
 * for the view's consume trigger, refreshes the shown balance or activates a powerup, and then
 * waits for the view's flow-complete event. Each of the view's three events resolves its own
 * promise field, so a step moves on only after its event has fired. The server result is kept in
 * _chestsData, which the balance update and the end-of-game analytics both read. Errors are logged
 * through Catch, after which CompleteGame still dispatches the played signal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MideRel;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs;
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.AfterPurchase3Chests;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups;
using PirateKings.Assets.Scripts.Framework.Signals.MiniGames;
using PirateKings.Assets.Scripts.Framework.Views.Minigame.MGAP_3Chests;
using strange.extensions.mediation.impl;
using PirateKings.Framework.DataTypes.MiniGames.AfterPurchase3Chests;
using PirateKings.Framework.Services;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Assets.Scripts.Managers.Analytics;
using PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses;
using PirateKings.Utils;
using RSG;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Mediators.MiniGames.MGAP_3Chests
{
    public class MiniGameAfterPurchase3ChestsMediator : Mediator
    {
        #region Constants

        /// <summary>
        /// Passed to the client call, which handles the retries itself.
        /// </summary>
        private const int SERVER_REQUEST_RETRIES_COUNT = 10;
        private const string SERVER_RESPONSE_FAILURE_MESSAGE = "Connection error\nPlease restart your game";
        /// <summary>
        /// Seconds the connection-error popup stays on screen.
        /// </summary>
        private const float SERVER_RESPONSE_FAILURE_MESSAGE_TIMEOUT = 10f;
        /// <summary>
        /// Appended to a prize key in GetPrizeNotReceivedJson when an earlier missed reward already
        /// used the same key.
        /// </summary>
        private const string JSON_DICTIONARY_KEY_SUFFIX = "_2";

        #endregion

        #region Data Members

        /// <summary>
        /// Advanced every frame by Update.
        /// </summary>
        private readonly PromiseTimer _promiseTimer = new PromiseTimer();
        /// <summary>
        /// Each of these promises settles at most once, so every wait in PlayGame gets the same
        /// instance no matter when it asks for it.
        /// </summary>
        private readonly Promise _chestSelectedPromise = new Promise();
        private readonly Promise _consumeRewardPromise = new Promise();
        private readonly Promise _flowCompletedPromise = new Promise();
        /// <summary>
        /// Resolved only by HandleServerResponse, and only when the server data passes validation.
        /// </summary>
        private readonly Promise<MiniGameAfterPurchase3ChestsReward> _chestDataResponsePromise = new Promise<MiniGameAfterPurchase3ChestsReward>();

        /// <summary>
        /// Stays null until a valid server response arrives; LogMiniGameEnd relies on that to skip
        /// analytics.
        /// </summary>
        private MiniGameAfterPurchase3ChestsReward _chestsData;

        #endregion

        #region Dependencies

        [Inject]
        public MiniGameAfterPurchase3ChestsView View { get; set; }
        
        [Inject]
        public MiniGameAfterPurchase3ChestsPlayedSignal MiniGameAfterPurchase3ChestsPlayedSignal { get; set; }
        
        [Inject]
        public IPowerupManager PowerupManager { get; set; }
        
        [Inject]
        public IPopupManager PopupManager { get; set; }
        
        #endregion

        /// <summary>
        /// Looked up from the service locator on every access rather than injected.
        /// </summary>
        private CKMClient CkmClient { get { return JellyServiceLocator.CkmClient; } }

        public override void OnRegister()
        {
            base.OnRegister();
            // Subscribing comes before PlayGame so the promise fields are wired to the view before
            // any of its events can fire.
            SubscribeToEvents();
            // RSG's Catch resolves its result promise after the handler runs, so CompleteGame runs
            // after a logged failure as well as after success.
            PlayGame()
                .Catch(OnFail)
                .Done(CompleteGame);
        }

        private void OnFail(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.MiniGameAfterPurchase3Chests);
            CrashlyticsCustomLogsManager.LogFail(CrashlyticsCustomExceptionType.MiniGameAfterPurchase3Chests,
                "CaughtException", exception.Message);
        }

        public override void OnRemove()
        {
            UnsubscribeFromEvents();
            base.OnRemove();
        }

        #region Events

        private void SubscribeToEvents()
        {
            View.ChestSelected += OnChestSelected;
            View.ConsumeTriggered += OnConsumeTriggered;
            View.FlowCompleted += OnFlowCompleted;
        }

        private void UnsubscribeFromEvents()
        {
            View.ChestSelected -= OnChestSelected;
            View.ConsumeTriggered -= OnConsumeTriggered;
            View.FlowCompleted -= OnFlowCompleted;
        }

        #endregion

        #region Play Game

        private IPromise PlayGame()
        {
            // GetDataFromServer returns void, so its step ends as soon as the request is sent.
            // WaitForServerResponse then supplies the promise that actually holds the chain until
            // the reply arrives.
            return WaitForChestSelection()
                .Then(() => GetDataFromServer())
                .Then(WaitForServerResponse)
                .Then(data => RevealChestReward(data))
                .Then(WaitForConsumeRewardTrigger)
                .Then(() => UpdatePlayerBalance())
                .Then(WaitForFlowCompletion);
        }

        #endregion

        #region Promises Trigger Conditions

        private void OnChestSelected()
        {
            _chestSelectedPromise.SafeResolve();
        }

        private void OnConsumeTriggered()
        {
            _consumeRewardPromise.SafeResolve();
        }

        private void OnFlowCompleted()
        {
            _flowCompletedPromise.SafeResolve();
        }

        #endregion

        #region Promises Definitions

        private IPromise WaitForChestSelection()
        {
            // If the view fired the event before this wait was reached, the promise is already
            // resolved and the chain continues at once.
            return _chestSelectedPromise;
        }

        private IPromise WaitForConsumeRewardTrigger()
        {
            return _consumeRewardPromise;
        }

        #endregion
        
        #region Data retrieval

        private void GetDataFromServer()
        {
            // The reply comes back through the HandleServerResponse callback, not through a
            // returned value.
            CkmClient.GetAndClaimMgap3Chests(HandleServerResponse, SERVER_REQUEST_RETRIES_COUNT);
        }

        private void HandleServerResponse(Mgap3ChestsResponse response)
        {
            var result = ServerResponseHandler.GetResult(response);

            // On any failure, _chestDataResponsePromise is left pending, so the reveal, balance
            // and completion steps do not run. Only InvalidResponse is logged and shows the popup;
            // other non-success results return silently.
            if (result != ServerResponseResult.Success)
            {
                if (result == ServerResponseResult.InvalidResponse)
                {
                    ServerResponseHandler.LogInvalidServerResponse("GetAndClaimMgap3Chests", response, LogEntryCategory.MiniGameAfterPurchase3Chests, CrashlyticsCustomExceptionType.MiniGameAfterPurchase3Chests, true);
                    PopupManager.ShowTextMessage(SERVER_RESPONSE_FAILURE_MESSAGE, false, SERVER_RESPONSE_FAILURE_MESSAGE_TIMEOUT);
                }
                return;
            }

            // A transport success can still carry a reward error status, missing rewards or
            // rewards that fail IsDataValid, and each of these is treated the same way as a failed
            // call.
            if (response.MgapStatus == MgapStatus.RewardError || response.ChestsRewards == null || !response.ChestsRewards.IsDataValid())
            {
                const string error = "Failed to get MGAP 3 chests data - Received response, but data is invalid";
                CrashlyticsCustomLogsManager.Log("GetAndClaimMgap3Chests response: " + response);
                ServerResponseHandler.LogFailure(LogEntryCategory.MiniGameAfterPurchase3Chests, CrashlyticsCustomExceptionType.MiniGameAfterPurchase3Chests, "InvalidData", error, true);
                PopupManager.ShowTextMessage(SERVER_RESPONSE_FAILURE_MESSAGE, false, SERVER_RESPONSE_FAILURE_MESSAGE_TIMEOUT);
                return;
            }

            _chestsData = new MiniGameAfterPurchase3ChestsReward(response.ChestsRewards);
            // Resolving this promise hands the reward to RevealChestReward through the chain.
            _chestDataResponsePromise.Resolve(_chestsData);
        }

        private IPromise<MiniGameAfterPurchase3ChestsReward> WaitForServerResponse()
        {
            return _chestDataResponsePromise;
        }
        #endregion
        
        #region Animation
        
        /// <summary>
        /// Returns an already-resolved promise, so the chain does not wait for the reveal
        /// animation. The consume trigger from the view is what gates the next step.
        /// </summary>
        private IPromise RevealChestReward(MiniGameAfterPurchase3ChestsReward data)
        {
            View.RevealRewards(data);
            return Promise.Resolved();
        }
        
        private IPromise WaitForFlowCompletion()
        {
            return _flowCompletedPromise;
        }

        #endregion
        
        #region Complete

        /// <summary>
        /// Cash and spin counts are read from the client's latest player image, because the server
        /// call already claimed the reward. Powerup rewards are activated locally. Any other reward
        /// type only returns a resolved promise.
        /// </summary>
        private IPromise UpdatePlayerBalance()
        {
            var rewardData = _chestsData.RewardWon;

            switch (rewardData.GetRewardType())
            {
                case MiniGameAfterPurchaseRewardType.Cash:
                    JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.WheelWinCashLarge);
                    JellySingletonHolder<GUIManager, GUIManager>.Instance.UpdateCash(CkmClient.LatestPlayerImage.Cash, true, false);
                    break;
                case MiniGameAfterPurchaseRewardType.Spins:
                    JellySingletonHolder<SpinBar, SpinBar>.Instance.UpdateSpinsBarVisual(CkmClient.LatestPlayerImage.Spins, true);
                    break;
                case MiniGameAfterPurchaseRewardType.PowerUpSpinCap:
                    PowerupManager.ActivatePowerup(rewardData.SpinCapPowerup);
                    break;
                case MiniGameAfterPurchaseRewardType.PowerUpSpinRegeneration:
                    PowerupManager.ActivatePowerup(rewardData.SpinRegenerationPowerup);
                    break;
            }

            return Promise.Resolved();
        }

        private void CompleteGame()
        {
            MiniGameAfterPurchase3ChestsPlayedSignal.Dispatch();
            LogMiniGameEnd();
        }

        #endregion

        #region Analytics
        
        private void LogMiniGameEnd()
        {
            // _chestsData is null when the server never returned valid data, for example when a
            // failure popup was shown.
            if (_chestsData == null)
            {
                return;
            }
            
            // Analytics errors are caught and logged so they cannot stop the played signal, which
            // has already been dispatched.
            try
            {
                var prizeWon = GetPrizeJson(_chestsData.RewardWon);
                var prizeNotReceived = GetPrizeNotReceivedJson(_chestsData.RewardsMissed);
                var analyticsData = new Mgap3ChestEndData(prizeWon, prizeNotReceived, 3);
                AnalyticsManager.LogMiniGameAfterPurchase3ChestsEnd(analyticsData);
            }
            catch (Exception e)
            {
                Debugger.Log("MGAP 3 chests Log Mini Game End exception: " + e, Debugger.LogLevelType.Error, LogEntryCategory.MiniGameAfterPurchase3Chests);
            }
        }
        
        /// <summary>
        /// Returns null for a null reward, or else a dictionary with one entry, or no entry, from
        /// GetJsonEntry.
        /// </summary>
        public Dictionary<string, long> GetPrizeJson(MiniGameAfterPurchaseChestReward rewardData)
        {
            if (rewardData == null)
            {
                return null;
            }

            var dictionary = GetJsonEntry(rewardData);
            return dictionary;
        }

        /// <summary>
        /// Produces at most one entry. The checks run in order: Valuable first, then SpinCap, then
        /// SpinRegeneration. A reward with none of these gives an empty dictionary.
        /// </summary>
        private Dictionary<string, long> GetJsonEntry(MiniGameAfterPurchaseChestReward rewardData)
        {
            var json = new Dictionary<string, long>();
            
            if (rewardData.Valuable != null)
            {
                var key = rewardData.Valuable.Type.ToString();
                var value = rewardData.Valuable.Amount;
                json.SafeAdd(key, value);
            }
            else if (rewardData.SpinCapPowerup != null)
            {
                var key = PowerupType.SpinCap.ToString();
                var value = rewardData.SpinCapPowerup.Cap;
                json.SafeAdd(key, value);
            }
            else if (rewardData.SpinRegenerationPowerup != null)
            {
                var key = PowerupType.SpinRegeneration.ToString();
                var value = rewardData.SpinRegenerationPowerup.SpinsToAdd;
                json.SafeAdd(key, value);
            }

            return json;
        }
        
        /// <summary>
        /// Merges the one-entry dictionaries of all missed rewards into one dictionary. When a key
        /// is repeated, the later entry gets the suffix. For example, two missed spin-cap powerups
        /// with caps 5 and 10 give {"SpinCap":5, "SpinCap_2":10}. Returns null for a null or empty
        /// list; missed rewards that give no entry are skipped.
        /// </summary>
        public Dictionary<string, long> GetPrizeNotReceivedJson(List<MiniGameAfterPurchaseChestReward> missedRewardsData)
        {
            if (missedRewardsData == null || missedRewardsData.Count <= 0)
            {
                return null;
            }

            var json = new Dictionary<string, long>();

            foreach (var rewardData in missedRewardsData)
            {
                var jsonEntry = GetJsonEntry(rewardData);

                if (jsonEntry.IsNullOrEmpty())
                {
                    continue;
                }

                KeyValuePair<string, long> first = jsonEntry.First();
                
                // The renamed key only avoids a clash with keys already merged. The suffix is not
                // numbered further.
                if (json.ContainsKey(first.Key))
                {
                    var key = first.Key + JSON_DICTIONARY_KEY_SUFFIX;
                    var value = first.Value;
                    jsonEntry.Remove(first.Key);
                    jsonEntry.SafeAdd(key, value);
                }

                // Concat followed by ToDictionary builds a new dictionary on each pass.
                // ToDictionary throws on a duplicate key, which is why the renaming above is
                // needed.
                json = json.Concat(jsonEntry).ToDictionary(x => x.Key, x => x.Value);
            }

            return json;
        }

        #endregion

        #region Unity


        /// <summary>
        /// Unity calls this every frame on the mediator's MonoBehaviour.
        /// </summary>
        protected void Update()
        {
            _promiseTimer.Update(Time.deltaTime);
        }

        #endregion
    }
}
