/*
 * Builds the race scene's input data and opens the scene behind a cover animation.
 * CreateRaceInitData turns the active race into RaceInitData, adds the leaderboard players and
 * waits for all their pictures. The result is then rebound cross-context, and the cover plays,
 * scene RACE_SCENE_INDEX loads and the uncover plays, each after the previous promise. _isCovered
 * records whether the cover has started, so OnFailed uncovers only in that case. Every failure is
 * logged to the debugger and to Crashlytics and fails the command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.Competitions;
using PirateKings.Framework.DataTypes.MiniGames.Race;
using PirateKings.Framework.DataTypes.Race;
using PirateKings.Framework.Services;
using PirateKings.Game.Gameplay;
using RSG;
using strange.extensions.command.impl;
using strange.extensions.injector.api;

namespace PirateKings.Framework.Commands.RaceCompetition
{
    /// <summary>
    /// Opens the race: gathers the race's data and its players with their pictures, leaves it
    /// cross-context for the race scene, then covers the screen, loads the scene and uncovers it.
    /// Without an active race, or when a step fails, nothing opens.
    /// </summary>
    public class LoadRaceCompetitionSceneCommand : Command
    {
        /// <summary>
        /// The race scene's build index.
        /// </summary>
        public const int RACE_SCENE_INDEX = 8;

        private readonly PopupTrigger _trigger;
        private readonly bool _isOnLoginFlow;
        /// <summary>
        /// Set to true just before the cover animation starts and never reset. It tells OnFailed
        /// whether the screen needs uncovering.
        /// </summary>
        private bool _isCovered;

        [Inject]
        public CKMClient CkmClient { get; set; }

        [Inject]
        public ICompetitionManager CompetitionManager { get; set; }

        [Inject]
        public IMiniGameFxManager MiniGameFxManager { get; set; }

        [Inject]
        public ICrossContextInjectionBinder InjectionBinder { get; set; }

        public LoadRaceCompetitionSceneCommand(PopupTrigger trigger, bool isOnLoginFlow)
        {
            _trigger = trigger;
            _isOnLoginFlow = isOnLoginFlow;
        }

        public override void Execute()
        {
            Retain();
            CompetitionManager.GetActiveCompetition()
                .Then(competition => CreateRaceInitData(competition))
                .Then(initData =>
                {
                    // Removing the old binding first lets this load replace any RaceInitData that
                    // an earlier load left bound.
                    InjectionBinder.Unbind<RaceInitData>();
                    InjectionBinder.Bind<RaceInitData>().ToValue(initData).CrossContext();
                    _isCovered = true;
                    return MiniGameFxManager.PlayCoverRaceAnimation();
                })
                .Then(() => PirateKingsSceneManager.LoadScene(RACE_SCENE_INDEX))
                .Then(() => MiniGameFxManager.PlayUncoverRaceAnimation())
                .Catch(OnFailed)
                .Done(Release);
        }

        private IPromise<RaceInitData> CreateRaceInitData(Competition competition)
        {
            // Rejecting here sends a missing race, a non-race competition or missing race data to
            // OnFailed before anything is covered.
            if (competition == null || !competition.IsRace || competition.RaceData == null)
            {
                return Promise<RaceInitData>.Rejected(new Exception("There is no race to open"));
            }

            CompetitionRaceClientData raceData = competition.RaceData;
            var initData = new RaceInitData
            {
                PlayerCashBalance = CkmClient.LatestPlayerImage.Cash,
                MinimumEntryScore = competition.RaceMinimumEntryScore,
                PlayerScore = (int)competition.CurrentPlayerScore,
                RemainingTimeInSec = competition.RemainingTimeInSec,
                BetData = new RaceBetData(raceData.BetWheels, raceData.DefaultBetWheelIndex),
                Milestones = raceData.MilestoneChests == null ? new List<RaceMilestoneData>() : raceData.MilestoneChests
                    .Select(chest => new RaceMilestoneData { Score = chest.Score, Prizes = CompetitionUtils.ToRaceGifts(chest.Prizes) }).ToList(),
                GrandPrize = CompetitionUtils.ToRaceGifts(raceData.GrandPrize),
                Trigger = _trigger,
                IsOnLoginFlow = _isOnLoginFlow
            };

            // Players come from the competition data's leaderboard together with the local score.
            // A missing leaderboard passes null positions, and a null result becomes an empty
            // list.
            return CompetitionManager.GetCompetitionData().Then(competitionData =>
            {
                List<RacePlayerData> players = CompetitionUtils.GetRaceCompetitionPlayersData(competitionData.Leaderboard?.Positions, initData.PlayerScore)
                    ?? new List<RacePlayerData>();
                // The local player is added only when the list lacks them, ranked after everyone
                // listed: with 5 players shown, the local player gets rank 6.
                if (!players.Any(player => player.IsLocalPlayer))
                {
                    players.Add(CreateLocalPlayer(initData.PlayerScore, players.Count + 1));
                }
                initData.Players = players;

                // Each player needs two pictures, the avatar-in-bucket sprite and the profile
                // sprite. Promise.All waits for all of them and rejects if any one fails, which
                // leaves the scene unopened.
                IEnumerable<IPromise> pictures = players.Select(CompetitionUtils.LoadRacePlayerAvatarInBucketSprite)
                    .Concat(players.Select(CompetitionUtils.LoadRacePlayerProfileSprite));
                return Promise.All(pictures).Then(() => Promise<RaceInitData>.Resolved(initData));
            });
        }

        private static RacePlayerData CreateLocalPlayer(int score, int rank)
        {
            // Fields read from a missing login response or missing metadata are left null instead
            // of throwing.
            LoginResponse login = LoginResponseContainer.LoginResponse;
            return new RacePlayerData
            {
                PlayerId = login?.PublicID,
                Name = login?.PlayerMetaData?.Name,
                PirateAvatar = login?.PlayerMetaData?.PirateAvatar,
                Score = score,
                Rank = rank,
                IsLocalPlayer = true
            };
        }

        private void OnFailed(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.RaceCompetition);
            CrashlyticsCustomLogsManager.LogFail(CrashlyticsCustomExceptionType.RaceCompetition, "LoadRaceCompetitionSceneCommand.Exception", exception.Message);
            if (_isCovered)
            {
                MiniGameFxManager.PlayUncoverRaceAnimation();
            }
            Fail();
        }
    }
}
