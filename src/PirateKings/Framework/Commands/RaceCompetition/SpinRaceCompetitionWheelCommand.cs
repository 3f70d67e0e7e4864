/*
 * Runs one race competition wheel spin for a fixed bet: it checks the locally held balance,
 * deducts the bet on screen at once, starts the wheel and sends the bet to the server through
 * CkmClient. RaceBetServerRequest turns the server callback into a promise. On success, timer,
 * score and cash are synced from the response, and HandleBetResponse stops the wheel on the
 * winning slot, then chains score validation, the biggest-bet sound, and leaderboard and milestone
 * updates. Failures restore or resync cash, may show an out-of-cash or theft popup, and reach
 * OnFailed. The command is retained while the request and animations run, and OnSuccess or
 * OnFailed resumes the sync timer, unlocks input and releases or fails it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MideRel;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs;
using PirateKings.Assets.Scripts.Framework.Managers.Race;
using PirateKings.Assets.Scripts.Framework.Views.Race;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.DataTypes.Competitions;
using PirateKings.Framework.DataTypes.MiniGames.Race;
using PirateKings.Framework.DataTypes.Race;
using PirateKings.Framework.Services;
using PirateKings.Utils;
using RSG;
using strange.extensions.command.impl;
using UnityEngine;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.Commands.RaceCompetition
{
    public class SpinRaceCompetitionWheelCommand : Command
    {
        /// <summary>
        /// Shown through ShowTextMessage both for an InvalidResponse from the server and for any
        /// exception caught in the result chain.
        /// </summary>
        private const string FAILURE_MESSAGE = "Something went wrong...";

        /// <summary>
        /// Passed as the timeout argument of ShowTextMessage in both places that show
        /// FAILURE_MESSAGE.
        /// </summary>
        private const float FAILURE_MESSAGE_TIMEOUT = 5f;

        /// <summary>
        /// Set once in the constructor and used for the local deduction, the server request, the
        /// local refund on failure and the steal analytics.
        /// </summary>
        private readonly long _betAmount;

        [Inject]
        public CKMClient CkmClient { get; private set; }

        [Inject]
        public IPopupManager PopupManager { get; private set; }

        [Inject]
        public IRaceLeaderboardManager RaceLeaderboardManager { get; private set; }

        [Inject]
        public IRaceMilestonesManager RaceMilestonesManager { get; private set; }

        [Inject]
        public IRaceBetManager RaceBetManager { get; private set; }

        [Inject]
        public IRaceCompetitionManager RaceCompetitionManager { get; private set; }

        [Inject]
        public IRaceInfoView RaceInfoView { get; private set; }

        [Inject]
        public ICompetitionManager CompetitionManager { get; private set; }

        /// <summary>
        /// No range check is made on the bet here; Execute only compares it against the current
        /// balance.
        /// </summary>
        public SpinRaceCompetitionWheelCommand(long betAmount)
        {
            _betAmount = betAmount;
        }

        public override void Execute()
        {
            // Example: a balance of 500 with a bet of 200 gives 300 and the spin goes ahead; a bet
            // of 600 gives -100 and only the out-of-cash popup runs. A bet equal to the balance
            // leaves 0 and is allowed.
            var cashBalance = RaceCompetitionManager.PlayerCurrentBalance - _betAmount;
            if (cashBalance < 0)
            {
                // This return comes before Retain, so the command ends synchronously and no input
                // lock or timer pause has to be undone.
                ShowOutOfCashPopup();
                return;
            }

            // Retain keeps the StrangeIoC command alive across the asynchronous request; Release
            // in OnSuccess or Fail in OnFailed ends it.
            Retain();
            LockInput();

            // The shown balance drops before the server answers; a success response with player
            // state overwrites it, and an invalid or failed response adds the bet back.
            RaceCompetitionManager.AnimatePlayerCashBalance(cashBalance);
            RaceBetManager.StartSpin();

            // The sync timer stays paused for the whole spin, and both OnSuccess and OnFailed call
            // ContinueSyncTimer, so every exit after this point must pass through one of them.
            RaceCompetitionManager.PauseSyncTimer();
            RaceCompetitionManager.ResetSyncTimer();

            // A rejected request promise is handled by OnFailed; the spin result is handed to
            // HandleBetResponse.
            RaceBetServerRequest()
                .Catch(OnFailed)
                .Done(HandleBetResponse);
        }

        private IPromise<CompetitionRaceSpinResult> RaceBetServerRequest()
        {
            var promise = new Promise<CompetitionRaceSpinResult>();

            CkmClient.SpinRaceCompetitionWheel(_betAmount, response =>
            {
                // ServerResponseHandler classifies the raw response; the switch maps each class to
                // a side effect followed by resolving or rejecting the promise.
                var result = ServerResponseHandler.GetResult(response);
                switch (result)
                {
                    case ServerResponseResult.ConnectionFailure:
                    {
                        // A connection failure still restores the bet locally, but shows no
                        // failure message, since HandleInvalidSpinResponse shows it only for
                        // InvalidResponse.
                        HandleInvalidSpinResponse(result, response);
                        promise.Reject(new Exception("Connection failure - Failed to get race bet response"));
                        break;
                    }
                    case ServerResponseResult.Success:
                    {
                        // Server state is applied before the promise resolves, so by the time
                        // HandleBetResponse runs, the competition timer, score and cash already
                        // match the response.
                        var spinResult = HandleValidSpinResponse(response);
                        promise.Resolve(spinResult);
                        break;
                    }
                    // Only results other than ConnectionFailure and Success reach this guard,
                    // because the switch matches cases in order. A NotEnoughCash error is the
                    // server refusing the bet for lack of cash.
                    case ServerResponseResult _ when response.ErrorCode == ErrorCodeType.NotEnoughCash:
                    {
                        // No local refund on this path; cash is taken from the server's player
                        // state when the response carries one.
                        HandleNotEnoughCashSpinResponse(response);
                        promise.Reject(new Exception("Not enough cash to bet"));
                        break;
                    }
                    default:
                    {
                        // Every other result, with any error code besides NotEnoughCash, restores
                        // the bet and rejects.
                        HandleInvalidSpinResponse(result, response);
                        promise.Reject(new Exception("Failed to get race bet response"));
                        break;
                    }
                }
            });

            return promise;
        }

        private CompetitionRaceSpinResult HandleValidSpinResponse(RaceCompetitionBetResponse response)
        {
            SyncCompetition(response.RemainingTimeInSec, response.PlayerScore);

            // Player state is optional; without it, the deducted balance set in Execute stays on
            // screen.
            if (response.PlayerState != null)
            {
                var updatedCash = response.PlayerState.Cash;
                GUIManager.Instance.UpdateCash(updatedCash, true);
                RaceCompetitionManager.AnimatePlayerCashBalance(updatedCash);
            }

            // Negative remaining time is clamped to zero before the cast to ulong, so -5 becomes 0
            // instead of wrapping to a huge unsigned value.
            RaceCompetitionManager.SyncCampaignRemainingTime((ulong)Math.Max(0L, response.RemainingTimeInSec));

            var spinResult = CompetitionRaceSpinResult.CreateFromServerResponse(response);
            return spinResult;
        }

        private void HandleInvalidSpinResponse(ServerResponseResult result, RaceCompetitionBetResponse response)
        {
            if (result == ServerResponseResult.InvalidResponse)
            {
                ServerResponseHandler.LogInvalidServerResponse("SpinRaceCompetitionWheel", response, LogEntryCategory.RaceCompetition, CrashlyticsCustomExceptionType.RaceCompetition);
                PopupManager.ShowTextMessage(FAILURE_MESSAGE, false, FAILURE_MESSAGE_TIMEOUT);
            }

            // The refund adds the bet to whatever balance is current, e.g. 300 shown after a 200
            // bet becomes 500; it is set directly, not animated.
            var cashBalance = RaceCompetitionManager.PlayerCurrentBalance + _betAmount;
            RaceCompetitionManager.SetPlayerCashBalance(cashBalance);
        }

        private void HandleNotEnoughCashSpinResponse(BaseServerResponse response)
        {
            if (response.PlayerState != null)
            {
                var updatedCash = response.PlayerState.Cash;
                GUIManager.Instance.UpdateCash(updatedCash, true);
                RaceCompetitionManager.AnimatePlayerCashBalance(updatedCash);
            }

            // Only the first news item of type Steal counts; a null news array gives null, which
            // leads to the plain out-of-cash popup.
            var theft = GetTheftNews(response.News);
            if (theft == null)
            {
                ShowOutOfCashPopup();
            }
            else
            {
                // The theft path plays its own sound and logs steal analytics; the plain path logs
                // out-of-cash popup analytics instead.
                ShowOutOfCashTheftPopup(theft);
                LogAnalyticsStealDuringRace(theft, response);
            }
        }

        /// <summary>
        /// Reached both from the local balance check in Execute and from a server NotEnoughCash
        /// refusal that carries no theft news.
        /// </summary>
        private void ShowOutOfCashPopup()
        {
            LogAnalyticsOutOfCash();
            RaceInfoView.ShowOutOfCashPopup();
        }

        private void ShowOutOfCashTheftPopup(NewsItem theft)
        {
            AudioManager.Instance.PlayFX(AudioManager.SoundFXType.NotEnoughCash);
            PopupManager.ShowPopup(PopupNamesType.OutOfCashTheft, new OutOfCashTheftPopupData(theft));
        }

        private NewsItem GetTheftNews(NewsItem[] news)
        {
            return news?.FirstOrDefault(newsItem => newsItem.Type == NewsType.Steal);
        }

        private void SyncCompetition(long remainingSeconds, long playerScore)
        {
            CompetitionManager.SyncTimer(remainingSeconds);
            CompetitionManager.SyncScore(playerScore);
        }

        /// <summary>
        /// Steps that return IPromise (StopSpinning, leaderboard and milestone updates) are waited
        /// on before the next step; ValidateMilesEarned and IfBiggestBetPlaySound run synchronously
        /// in between. A thrown exception or rejected promise skips the remaining steps and goes to
        /// HandleException.
        /// </summary>
        private void HandleBetResponse(CompetitionRaceSpinResult spinResult)
        {
            StopSpinning(spinResult.WinSlotId)
                .Then(() => { ValidateMilesEarned(spinResult); })
                .Then(IfBiggestBetPlaySound)
                .Then(() => UpdateLeaderboardProgress(spinResult))
                .Then(() => UpdateMilestonesProgress(spinResult.PlayerScore))
                .Catch(HandleException)
                .Done(() =>
                {
                    OnSuccess();
                    LogAnalyticsMilesEarned(spinResult);
                });
        }

        /// <summary>
        /// Only logs to Crashlytics when the server score does not match the winning slot; it never
        /// throws or changes state. The previous score is read before UpdateMilestonesProgress runs
        /// later in the chain, so it is still the score before this spin.
        /// </summary>
        private void ValidateMilesEarned(CompetitionRaceSpinResult spinResult)
        {
            var winSlotId = spinResult.WinSlotId;
            var currentBetReel = RaceBetManager.BetData.CurrentBetReel;
            var previousScore = RaceMilestonesManager.CurrentPlayerScore;
            var currentScore = spinResult.PlayerScore;

            // Without a current bet reel there is nothing to compare against, so the check is
            // skipped silently.
            if (currentBetReel == null)
            {
                return;
            }

            var winSlotData = currentBetReel.FirstOrDefault(slotData => slotData.SlotId == winSlotId);
            if (winSlotData == null)
            {
                var exceptionMessage = $"Win slot id {winSlotId} was not found in current bet reel: {GetWinAmountsString(currentBetReel)}. Previous score: {previousScore}. Current score: {currentScore}";
                CrashlyticsCustomLogsManager.LogFail(CrashlyticsCustomExceptionType.RaceCompetition, "SpinRaceCompetitionWheelCommand.SlotNotFound", exceptionMessage);
                return;
            }

            // Example: previous score 40, new score 65 gives 25 earned; a slot WinAmount of 25
            // logs nothing, while 30 logs a discrepancy.
            var earnedMiles = currentScore - previousScore;
            var currentWinAmount = winSlotData.WinAmount;
            var hasDiscrepancy = earnedMiles != currentWinAmount;
            if (hasDiscrepancy)
            {
                var exceptionMessage = $"Earned miles: {earnedMiles}. Win slot amount: {currentWinAmount}. Win slot id: {winSlotId}. Current bet reel: {GetWinAmountsString(currentBetReel)}";
                CrashlyticsCustomLogsManager.LogFail(CrashlyticsCustomExceptionType.RaceCompetition, "SpinRaceCompetitionWheelCommand.EarnedMilesDiscrepancy", exceptionMessage);
            }
        }

        private void IfBiggestBetPlaySound()
        {
            var betData = RaceBetManager.BetData;
            // The sound plays only when the selected reel index is the maximum slot index and the
            // bet index is the maximum bet index at the same time.
            var isMaxSlot = betData.GetMaxSlotIndex() == betData.GetReelIndex();
            var isMaxBet = betData.GetBetIndex() == betData.GetMaxBetIndex();
            if (isMaxSlot && isMaxBet)
            {
                AudioManager.Instance.PlayFX(AudioManager.SoundFXType.RaceBiggestBetWin);
            }
        }

        /// <summary>
        /// Each missing or invalid input is logged as a bad parameter and ends the method without
        /// sending analytics; exceptions inside the try are logged rather than propagated, because
        /// this runs in the chain's final Done callback.
        /// </summary>
        private void LogAnalyticsMilesEarned(CompetitionRaceSpinResult spinResult)
        {
            var betData = RaceBetManager.BetData;
            if (RaceBetManager.BetData == null)
            {
                CompetitionUtils.LogBadParameter("BetData");
                return;
            }

            if (spinResult == null)
            {
                CompetitionUtils.LogBadParameter("spinResult");
                return;
            }

            try
            {
                var defaultBetAmount = betData.GetDefaultBetAmount();
                // A default bet amount of -1 is treated as unavailable.
                if (defaultBetAmount == -1)
                {
                    CompetitionUtils.LogBadParameter("defaultBetAmount");
                    return;
                }

                if (spinResult.RacePlayers == null)
                {
                    CompetitionUtils.LogBadParameter("RacePlayers");
                    return;
                }

                var milestoneData = RaceMilestonesManager.MilestoneData;
                if (milestoneData.IsNullOrEmpty())
                {
                    CompetitionUtils.LogBadParameter("milestoneData");
                    return;
                }

                // The last milestone entry is reported as the biggest, and its Score is sent with
                // the event.
                var biggestMilestone = milestoneData.Last();
                if (biggestMilestone == null)
                {
                    CompetitionUtils.LogBadParameter("biggestMilestone");
                    return;
                }

                // Indexes are zero-based and reported one-based: bet index 0 gives position 1, max
                // bet index 4 gives 5. An index of -1 yields 0 and is rejected.
                var position = betData.GetBetIndex() + 1;
                if (position < 1)
                {
                    CompetitionUtils.LogBadParameter("position");
                    return;
                }

                var maxBetIndex = betData.GetMaxBetIndex() + 1;
                if (maxBetIndex < 1)
                {
                    CompetitionUtils.LogBadParameter("maxBetIndex");
                    return;
                }

                var currentRacePlayerRank = CompetitionUtils.GetCurrentRacePlayerRank(spinResult.RacePlayers);
                AnalyticsManager.LogRaceTournamentMilesEarned(
                    RaceTriggerType.RaceWheel,
                    currentRacePlayerRank,
                    spinResult.PlayerScore,
                    betData.GetBetAmount(),
                    defaultBetAmount,
                    position,
                    maxBetIndex,
                    biggestMilestone.Score
                );
            }
            catch (Exception exception)
            {
                Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.RaceCompetition);
                CrashlyticsCustomLogsManager.LogFail
                (
                    CrashlyticsCustomExceptionType.RaceCompetition,
                    "LogAnalyticsMilesEarnedException",
                    exception.Message
                );
            }
        }

        /// <summary>
        /// Reports the stolen amount, this command's bet and the server's cash after the refusal;
        /// either missing piece skips the event.
        /// </summary>
        private void LogAnalyticsStealDuringRace(NewsItem theft, BaseServerResponse response)
        {
            if (theft.StealData == null)
            {
                CompetitionUtils.LogBadParameter("stealAmount");
                return;
            }

            if (response.PlayerState == null)
            {
                CompetitionUtils.LogBadParameter("cashBalance");
                return;
            }

            AnalyticsManager.LogStealDuringRace(theft.StealData.StolenAmount, _betAmount, response.PlayerState.Cash);
        }

        /// <summary>
        /// Logs the out-of-cash popup as opened and closed at once, with PopupTrigger.None, -1, an
        /// empty string and empty extra data.
        /// </summary>
        private void LogAnalyticsOutOfCash()
        {
            const MessagePopup.PopupType popupType = MessagePopup.PopupType.RaceTournamentOutOfCash;
            AnalyticsManager.LogPopupOpened(popupType);

            var analyticsPopupData = new AnalyticsPopupData(popupType, PopupTrigger.None, -1, string.Empty, AnalyticsManager.ExtraData.Empty);
            AnalyticsManager.LogPopupClosed(analyticsPopupData);
        }

        /// <summary>
        /// Passes the server's winning slot id to RaceBetManager.StopSpin; HandleBetResponse waits
        /// on the returned promise before validating the result.
        /// </summary>
        private IPromise StopSpinning(int slotId)
        {
            return RaceBetManager.StopSpin(slotId);
        }

        private void ImmediateStopSpinning()
        {
            // A failed immediate stop is routed to HandleException.
            RaceBetManager.ImmediateStopSpin().Catch(HandleException);
        }

        /// <summary>
        /// Three cases: a score below MinimumEntryScore only updates pre-race progress; a
        /// qualifying score with no race players is logged and also falls back to pre-race
        /// progress; otherwise the view either switches from pre-race to race or updates the race.
        /// Example: minimum 100 and score 80 stay pre-race.
        /// </summary>
        private IPromise UpdateLeaderboardProgress(CompetitionRaceSpinResult spinResult)
        {
            // Read before any update, so it reflects the leaderboard state from before this spin.
            var isPreRace = RaceLeaderboardManager.IsPreRace;
            var belowMinimumEntryScore = spinResult.PlayerScore < RaceCompetitionManager.MinimumEntryScore;
            if (belowMinimumEntryScore)
            {
                return RaceLeaderboardManager.UpdatePreRaceProgress(spinResult.PlayerScore);
            }

            if (spinResult.RacePlayers.IsNullOrEmpty())
            {
                var exceptionMessage = "Expected to get leaderboard data, but no data was received. Updating current player's progress only";
                CrashlyticsCustomLogsManager.LogFail(CrashlyticsCustomExceptionType.RaceCompetition, "SpinRaceCompetitionWheelCommand.InvalidData", exceptionMessage);
                return RaceLeaderboardManager.UpdatePreRaceProgress(spinResult.PlayerScore);
            }

            return isPreRace
                ? UpdateFromPreRaceToRace(spinResult)
                : RaceLeaderboardManager.UpdateRaceProgress(spinResult.RacePlayers);
        }

        /// <summary>
        /// Fetches competition data, shows the grand prize, builds the players list, loads their
        /// sprites, then animates the change from pre-race to race; each step waits for the
        /// previous one.
        /// </summary>
        private IPromise UpdateFromPreRaceToRace(CompetitionRaceSpinResult spinResult)
        {
            return CompetitionManager.GetCompetitionData()
                .Then(competitionData => SetGrandPrizeInfo(competitionData))
                .Then(competitionData => GetRacePlayersData(competitionData, spinResult))
                .Then(playersData => UpdatePlayersVisualData(playersData))
                .Then(playersData => RaceCompetitionManager.AnimatePreRaceToRace(playersData));
        }

        private IPromise<CompetitionLeaderboard> SetGrandPrizeInfo(CompetitionLeaderboard competitionData)
        {
            var grandPrize = CompetitionUtils.GetRaceGrandPrize(competitionData);
            RaceInfoView.SetGrandPrize(grandPrize);
            // Returns the same data unchanged so the next step in the chain receives it.
            return Promise<CompetitionLeaderboard>.Resolved(competitionData);
        }

        private IPromise<List<RacePlayerData>> GetRacePlayersData(CompetitionLeaderboard competitionData, CompetitionRaceSpinResult spinResult)
        {
            // Without a leaderboard, the race players from the spin response are used instead of
            // players built from all positions.
            if (competitionData.Leaderboard == null)
            {
                var exceptionMessage = "Expected to get leaderboard data, but no data was received. Cannot get players visual data";
                CrashlyticsCustomLogsManager.LogFail(CrashlyticsCustomExceptionType.RaceCompetition, "SpinRaceCompetitionWheelCommand.InvalidData", exceptionMessage);
                return Promise<List<RacePlayerData>>.Resolved(spinResult.RacePlayers);
            }

            var allPlayers = competitionData.Leaderboard.Positions;
            var currentPlayerScore = spinResult.PlayerScore;
            // The player list is built from all leaderboard positions together with the current
            // player's new score from the spin.
            var racePlayersData = CompetitionUtils.GetRaceCompetitionPlayersData(allPlayers, currentPlayerScore);
            return Promise<List<RacePlayerData>>.Resolved(racePlayersData);
        }

        private IPromise<List<RacePlayerData>> UpdatePlayersVisualData(List<RacePlayerData> playersData)
        {
            // Avatar and profile sprites for every player load in parallel; the list is passed on
            // only after both sets finish, and a failed load rejects the combined promise, which
            // reaches HandleException.
            var allAvatarSpriteRequests = playersData.Select(CompetitionUtils.LoadRacePlayerAvatarInBucketSprite);
            var allAvatarSpritesTask = Promise.All(allAvatarSpriteRequests);

            var allProfileSpriteRequests = playersData.Select(CompetitionUtils.LoadRacePlayerProfileSprite);
            var allProfileSpritesTask = Promise.All(allProfileSpriteRequests);
            
            return Promise.All(allAvatarSpritesTask, allProfileSpritesTask)
                .Then(() => Promise<List<RacePlayerData>>.Resolved(playersData));
        }

        private IPromise UpdateMilestonesProgress(int playerScore)
        {
            return RaceMilestonesManager.UpdateMilestonesProgress(playerScore);
        }

        private void LockInput()
        {
            RaceBetManager.LockInput();
        }

        private void UnlockInput()
        {
            RaceBetManager.UnlockInput();
        }

        /// <summary>
        /// Ends a completed spin: the sync timer resumes, input unlocks, and Release lets
        /// StrangeIoC dispose the retained command.
        /// </summary>
        private void OnSuccess()
        {
            RaceCompetitionManager.ContinueSyncTimer();
            UnlockInput();
            Release();
        }

        /// <summary>
        /// Resumes the sync timer, stops the wheel without its stop animation, unlocks input and
        /// marks the command failed, in that order.
        /// </summary>
        private void OnFailed(Exception exception)
        {
            RaceCompetitionManager.ContinueSyncTimer();
            ImmediateStopSpinning();
            UnlockInput();
            Fail();
        }

        /// <summary>
        /// Logs to the debugger and Crashlytics, shows the generic failure message, then ends the
        /// command through OnFailed.
        /// </summary>
        private void HandleException(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.RaceCompetition);

            CrashlyticsCustomLogsManager.LogFail(CrashlyticsCustomExceptionType.RaceCompetition, "SpinRaceCompetitionWheelCommand.Exception", exception.Message);

            PopupManager.ShowTextMessage(FAILURE_MESSAGE, false, FAILURE_MESSAGE_TIMEOUT);
            OnFailed(exception);
        }

        /// <summary>
        /// Builds one line per slot using its ToString, for the Crashlytics messages in
        /// ValidateMilesEarned; a null or empty reel gives an empty string.
        /// </summary>
        private string GetWinAmountsString(List<RaceReelSlotData> betReelData)
        {
            if (betReelData.IsNullOrEmpty())
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            for (int i = 0; i < betReelData.Count; i++)
            {
                var slotData = betReelData[i];
                sb.AppendLine(slotData.ToString());
            }

            return sb.ToString();
        }
    }
}
