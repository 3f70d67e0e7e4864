/*
 * Drives one race from its start data to the exit signal. InitializeRace must run first: it fills
 * the bet, milestone, leaderboard and info parts, hooks the info view's buttons and starts two
 * timers, a cycling sync timer and a one-shot countdown. When the countdown ends, or the race
 * starts with no time left, OnRaceEnded runs once. It freezes input and fetches the competition
 * data, whose leaderboard decides which winner popup appears. Both exits and the claim read the
 * stored init data, and Dispose undoes the hooks and timers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.Views.Race;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.Competitions;
using PirateKings.Framework.DataTypes.MiniGames.Race;
using PirateKings.Framework.DataTypes.Race;
using PirateKings.Framework.Helpers;
using PirateKings.Framework.Services;
using PirateKings.Framework.Services.Timers;
using PirateKings.Framework.Signals.Race;
using RSG;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Managers.Race
{
    /// <summary>
    /// Runs the race scene: sets up the bets, milestones, leaderboard and info from the race's
    /// data, counts the race down, asks for a sync of the standings every half minute, and at the
    /// end shows who won. The winner collects the grand prize chest, which claims the race; the
    /// back button and the results' OK buttons leave the scene.
    /// </summary>
    public class RaceCompetitionManager : IRaceCompetitionManager, IDisposable
    {
        /// <summary>
        /// Seconds between sync requests. The cycle keeps running after the race ends, but
        /// OnSyncTimerCycle stops dispatching then.
        /// </summary>
        private const int SYNC_INTERVAL_IN_SECONDS = 30;
        private const string TIMER_RUNNING_DESCRIPTION = "Race ends in";
        private const string TIMER_ENDED_DESCRIPTION = "The race is over";

        [Inject]
        public IRaceInfoView InfoView { get; set; }

        [Inject]
        public IRaceBetManager BetManager { get; set; }

        [Inject]
        public IRaceMilestonesManager MilestonesManager { get; set; }

        [Inject]
        public IRaceLeaderboardManager LeaderboardManager { get; set; }

        [Inject]
        public IRaceChestsView ChestsView { get; set; }

        [Inject]
        public ICompetitionManager CompetitionManager { get; set; }

        [Inject]
        public ITimersService TimersService { get; set; }

        [Inject]
        public RaceSyncTimerTickSignal RaceSyncTimerTickSignal { get; set; }

        [Inject]
        public ClaimRaceCompetitionSignal ClaimRaceCompetitionSignal { get; set; }

        [Inject]
        public ExitRaceCompetitionSceneSignal ExitRaceCompetitionSceneSignal { get; set; }

        private RaceInitData _initData;
        private ITimerObject _raceTimer;
        private ICycleTimerObject _syncTimer;
        /// <summary>
        /// Set once by OnRaceEnded and never cleared. It guards against a second end and silences
        /// sync dispatches.
        /// </summary>
        private bool _hasEnded;

        public long PlayerCurrentBalance { get; private set; }

        public long MinimumEntryScore { get; private set; }

        public void InitializeRace(RaceInitData data)
        {
            _initData = data;
            MinimumEntryScore = data.MinimumEntryScore;
            SetPlayerCashBalance(data.PlayerCashBalance);
            BetManager.SetupBetValues(data.BetData);
            // MinimumEntryScore is held as a long, but the milestone and leaderboard parts take an
            // int, hence the casts.
            MilestonesManager.SetupMilestones(data.Milestones, (int)MinimumEntryScore, data.PlayerScore);
            InfoView.SetGrandPrize(data.GrandPrize);

            var leaderboardData = new RaceLeaderboardData { Players = data.Players, PlayerScore = data.PlayerScore, MinimumEntryScore = (int)MinimumEntryScore };
            // The pre-race layout is used when the player has not reached the entry score or there
            // is no one to race yet. For example, with a minimum of 100 a score of 80 shows
            // pre-race, while a score of 100 with players shows the race.
            if (data.PlayerScore < MinimumEntryScore || data.Players.IsNullOrEmpty())
            {
                LeaderboardManager.SetupPreRace(leaderboardData);
                InfoView.SetPreRace((int)MinimumEntryScore);
            }
            else
            {
                LeaderboardManager.SetupRace(leaderboardData);
                InfoView.SetRace();
            }

            // Both result popups share one OK handler, which exits with the race end to be
            // handled. Dispose removes exactly these three handlers.
            InfoView.BackButtonClicked += OnBackButtonClicked;
            InfoView.CalculatingResultsOkClicked += OnResultsOkClicked;
            InfoView.RemotePlayerWonOkClicked += OnResultsOkClicked;

            InfoView.UpdateTimerDescription(TIMER_RUNNING_DESCRIPTION);
            // The sync timer starts even when the race is already over. OnSyncTimerCycle then
            // checks _hasEnded before dispatching.
            _syncTimer = TimersService.RunCyclingTimer(SYNC_INTERVAL_IN_SECONDS, OnSyncTimerCycle);
            // Only a positive remaining time is cast to ulong, so a zero or negative value never
            // wraps to a huge count. Instead it ends the race at once, with _raceTimer left null.
            if (data.RemainingTimeInSec > 0)
            {
                _raceTimer = TimersService.RunTimerFor((ulong)data.RemainingTimeInSec);
                _raceTimer.Tick += OnRaceTimerTick;
                _raceTimer.Ended += OnRaceEnded;
            }
            else
            {
                OnRaceEnded();
            }
        }

        public void AnimatePlayerCashBalance(long playerBalance)
        {
            // The previous balance is read before it is overwritten so the view can count from the
            // old value to the new one.
            long fromBalance = PlayerCurrentBalance;
            PlayerCurrentBalance = playerBalance;
            InfoView.AnimateCashBalance(fromBalance, playerBalance);
        }

        public void SetPlayerCashBalance(long playerBalance)
        {
            PlayerCurrentBalance = playerBalance;
            // N0 gives thousands separators and no decimals in the current culture; for example,
            // 1234567 shows as 1,234,567 where the separator is a comma.
            InfoView.SetCashBalance(playerBalance.ToString("N0"));
        }

        public void SyncCampaignRemainingTime(ulong remainingSeconds)
        {
            // A no-op before the countdown exists and after the race ends, because
            // DisposeRaceTimer nulls the field.
            _raceTimer?.SyncTimer(remainingSeconds);
        }

        public void ResetSyncTimer()
        {
            _syncTimer?.Reset();
        }

        public void PauseSyncTimer()
        {
            _syncTimer?.Pause();
        }

        public void ContinueSyncTimer()
        {
            _syncTimer?.Continue();
        }

        public IPromise AnimatePreRaceToRace(List<RacePlayerData> playersData)
        {
            // The returned promise resolves only when both the info view's and the leaderboard's
            // transitions have resolved.
            return Promise.All(InfoView.AnimatePreRaceToRace(), LeaderboardManager.AnimatePreRaceToRace(playersData));
        }

        public void Dispose()
        {
            InfoView.BackButtonClicked -= OnBackButtonClicked;
            InfoView.CalculatingResultsOkClicked -= OnResultsOkClicked;
            InfoView.RemotePlayerWonOkClicked -= OnResultsOkClicked;
            // Both timer releases are null-safe, so Dispose also works when the race ended at
            // start and no countdown was made.
            DisposeRaceTimer();
            _syncTimer?.Dispose();
            _syncTimer = null;
        }

        private void OnRaceTimerTick(ulong remainingSeconds)
        {
            InfoView.UpdateRaceTimer(TimersTimeDefaultFormatHelper.GetFormatedTime((long)remainingSeconds));
        }

        private void OnSyncTimerCycle()
        {
            if (!_hasEnded)
            {
                RaceSyncTimerTickSignal.Dispatch();
            }
        }

        private void OnRaceEnded()
        {
            // Both the countdown's Ended event and the immediate-end path in InitializeRace lead
            // here. The flag makes the teardown run only once.
            if (_hasEnded)
            {
                return;
            }

            _hasEnded = true;
            // The countdown is unhooked and released first so no further ticks overwrite the ended
            // text set below.
            DisposeRaceTimer();
            BetManager.LockInput();
            MilestonesManager.HideAllTooltips();
            MilestonesManager.DisableMilestones();
            InfoView.SetEndedText();
            InfoView.UpdateTimerDescription(TIMER_ENDED_DESCRIPTION);
            InfoView.HideBackButton();
            InfoView.ShowCalculatingResultsPopup();

            // On failure the error is only logged and the calculating-results popup stays shown;
            // its OK button still exits.
            CompetitionManager.GetCompetitionData().Done(ShowRaceResult, exception =>
                Debugger.Log("Race results failed: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.RaceCompetition));
        }

        private void ShowRaceResult(CompetitionLeaderboard competitionData)
        {
            // Players are built from the server's leaderboard positions, with the local player's
            // score taken from the milestone tracker. An absent leaderboard passes null.
            List<RacePlayerData> players = CompetitionUtils.GetRaceCompetitionPlayersData(competitionData.Leaderboard?.Positions, MilestonesManager.CurrentPlayerScore);
            // With no players, no result popup replaces the calculating one.
            if (players.IsNullOrEmpty())
            {
                return;
            }

            // The first entry of the list is taken as the winner.
            RacePlayerData winner = players[0];
            LeaderboardManager.SetWinnerByID(winner.PlayerId);
            if (!winner.IsLocalPlayer)
            {
                InfoView.ShowRemotePlayerWonPopup(winner.Name);
                return;
            }

            InfoView.ShowLocalPlayerWonPopup();
            // The claim is dispatched only after the grand prize chest's promise resolves. It
            // carries the winner's rank and the login-flow flag stored at start.
            ChestsView.ShowGrandPrizeChest(CompetitionUtils.GetRaceGrandPrize(competitionData).ToArray(), Vector3.zero)
                .Done(() => ClaimRaceCompetitionSignal.Dispatch(new ClaimRaceCompetitionSignalParam { PlayerRank = winner.Rank, IsOnLoginFlow = _initData.IsOnLoginFlow }));
        }

        private void OnBackButtonClicked()
        {
            // Back exits without asking for the race end to be handled. The back button is hidden
            // once the race ends, so this only happens mid-race.
            Exit(false, RaceTriggerType.BackButton);
        }

        private void OnResultsOkClicked()
        {
            Exit(true, RaceTriggerType.MainButton);
        }

        private void Exit(bool shouldHandleRaceEnd, RaceTriggerType trigger)
        {
            // Needs _initData, so it relies on InitializeRace having run. The rank is read from
            // the leaderboard's players as they are at the moment of exit.
            ExitRaceCompetitionSceneSignal.Dispatch(new ExitRaceCompetitionSignalParam
            {
                ShouldHandleRaceEnd = shouldHandleRaceEnd,
                IsOnLoginFlow = _initData.IsOnLoginFlow,
                PlayerRank = (int)CompetitionUtils.GetCurrentRacePlayerRank(LeaderboardManager.Players),
                RaceTriggerType = trigger
            });
        }

        private void DisposeRaceTimer()
        {
            if (_raceTimer == null)
            {
                return;
            }

            // Handlers are removed before Dispose and the field is nulled, so later calls to this
            // method, and SyncCampaignRemainingTime, are no-ops.
            _raceTimer.Tick -= OnRaceTimerTick;
            _raceTimer.Ended -= OnRaceEnded;
            _raceTimer.Dispose();
            _raceTimer = null;
        }
    }
}
