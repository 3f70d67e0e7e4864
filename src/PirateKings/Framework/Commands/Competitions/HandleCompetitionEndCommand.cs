/*
 * Settles a competition that has ended by fetching it from the server rather than the cache, then
 * choosing how its prize reaches the player. Only a finished, unclaimed competition is acted on.
 * Without won prizes in the signal parameter, or without a prize list, the manager's Claim runs
 * directly. Otherwise challenges open the results popup with their loaded art, tournaments
 * dispatch the tournament claim signal with the gift list, and every other competition loads the
 * race scene. The login-flow flag is carried into each of these paths.
 */
using System;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.DataTypes.Competitions;
using PirateKings.Framework.DataTypes.Tournaments;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.Race;
using PirateKings.Framework.Signals.Tournaments;
using PirateKings.Game.Challenges;
using RSG;
using strange.extensions.command.impl;

namespace PirateKings.Framework.Commands.Competitions
{
    /// <summary>
    /// Ends the finished competition, as the server now reports it. Won prizes, when they are to
    /// be shown, lead to the competition's own claim: the challenge results popup, the tournament
    /// prize claim, or the race scene with its results. Otherwise the competition is claimed at
    /// once; the server grants whatever it holds.
    /// </summary>
    public class HandleCompetitionEndCommand : Command
    {
        private readonly HandleCompetitionEndSignalParam _param;

        [Inject]
        public ICompetitionManager CompetitionManager { get; set; }

        [Inject]
        public IChallengeBundleLoader ChallengeBundleLoader { get; set; }

        [Inject]
        public IPopupManager PopupManager { get; set; }

        [Inject]
        public ClaimTournamentPrizesSignal ClaimTournamentPrizesSignal { get; set; }

        [Inject]
        public LoadRaceCompetitionSceneSignal LoadRaceCompetitionSceneSignal { get; set; }

        public HandleCompetitionEndCommand(HandleCompetitionEndSignalParam param)
        {
            _param = param;
        }

        public override void Execute()
        {
            Retain();
            CompetitionManager.GetActiveCompetitionFromServer()
                .Then(competition => HandleEnd(competition))
                .Catch(OnFailed)
                .Done(Release);
        }

        private IPromise HandleEnd(Competition competition)
        {
            // Null or any other state resolves without doing anything, for example a competition
            // that is already claimed.
            if (competition == null || competition.State != CompetitionStateType.FinishedNotClaimed)
            {
                return Promise.Resolved();
            }

            // A prize counts only when its EndedTournamentPrize list has entries; a prize object
            // with an empty list is treated as no prize.
            bool hasPrize = competition.Prize != null && !competition.Prize.EndedTournamentPrize.IsNullOrEmpty();
            if (!_param.HasWonPrizes || !hasPrize)
            {
                // Returning the claim's promise keeps the command retained until the claim
                // finishes and lets a failure reach OnFailed.
                return CompetitionManager.Claim();
            }

            if (competition.IsChallenge)
            {
                // The challenge prize is not claimed here. The results popup receives the prize
                // and the None trigger to show it.
                return ChallengeBundleLoader.LoadChallengeAssets(competition.AssetBundleId, competition.AssetBundleVersion).Then(visualData =>
                {
                    PopupManager.ShowPopup(PopupNamesType.GenericChallengeResults, new GenericChallengeEndPopupData(PopupTrigger.None,
                        competition.CurrentPlayerScore, competition.Prize, visualData, _param.IsOnLoginFlow));
                    return Promise.Resolved();
                });
            }

            if (competition.IsTournament)
            {
                ClaimTournamentPrizesSignal.Dispatch(new ClaimTournamentGiftSignalParam
                {
                    TournamentId = competition.Id,
                    GiftsList = competition.Prize.EndedTournamentPrize,
                    IsOnLoginFlow = _param.IsOnLoginFlow
                });
            }
            else
            {
                // Every competition that is neither a challenge nor a tournament reaches this
                // branch, and the race scene is loaded with the None trigger.
                LoadRaceCompetitionSceneSignal.Dispatch(PopupTrigger.None, _param.IsOnLoginFlow);
            }
            return Promise.Resolved();
        }

        private void OnFailed(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Competitions);
            Fail();
        }
    }
}
