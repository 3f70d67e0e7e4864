/*
 * Picks which challenge popup to show and opens it with the challenge's loaded art. The cached
 * active competition is used as is, unless it is finished and unclaimed; then it is fetched again
 * from the server before ShowChallenge chooses the popup by state and type. The trigger and
 * login-flow flag given at construction are passed on into the popup data. Any rejection along the
 * chain is logged and fails the command, and Release closes the chain either way.
 */
using System;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.DataTypes.Challenges;
using PirateKings.Framework.DataTypes.Competitions;
using PirateKings.Framework.Services;
using PirateKings.Game.Challenges;
using RSG;
using strange.extensions.command.impl;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.Commands.Challenges
{
    /// <summary>
    /// Shows the active challenge with its art: the running generic or raffle popup, or the
    /// results popup once it has finished (with the prize the server holds while unclaimed).
    /// </summary>
    public class ShowChallengePopupCommand : Command
    {
        /// <summary>
        /// Handed unchanged into whichever popup data ShowChallenge builds.
        /// </summary>
        private readonly PopupTrigger _trigger;
        private readonly bool _isOnLoginFlow;

        [Inject]
        public ICompetitionManager CompetitionManager { get; set; }

        [Inject]
        public IChallengeBundleLoader ChallengeBundleLoader { get; set; }

        [Inject]
        public IPopupManager PopupManager { get; set; }

        public ShowChallengePopupCommand(PopupTrigger trigger, bool isOnLoginFlow)
        {
            _trigger = trigger;
            _isOnLoginFlow = isOnLoginFlow;
        }

        public override void Execute()
        {
            Retain();
            // Only a finished, unclaimed competition is fetched again. Any other state, and null,
            // resolves with the cached value, and ShowChallenge then filters it.
            CompetitionManager.GetActiveCompetition()
                .Then(competition => competition != null && competition.State == CompetitionStateType.FinishedNotClaimed
                    ? CompetitionManager.GetActiveCompetitionFromServer() : Promise<Competition>.Resolved(competition))
                .Then(competition => ShowChallenge(competition))
                .Catch(OnFailed)
                .Done(Release);
        }

        private IPromise ShowChallenge(Competition competition)
        {
            // No competition, or one that is not a challenge, shows nothing and still resolves, so
            // the command ends without failing.
            if (competition == null || !competition.IsChallenge)
            {
                return Promise.Resolved();
            }

            return ChallengeBundleLoader.LoadChallengeAssets(competition.AssetBundleId, competition.AssetBundleVersion)
                .Then(visualData =>
                {
                    if (competition.State != CompetitionStateType.Running)
                    {
                        // A finished competition that is no longer unclaimed shows its results
                        // with a null prize. Only the unclaimed state passes on the prize the
                        // server holds.
                        CompetitionGiftInformation prize = competition.State == CompetitionStateType.FinishedNotClaimed ? competition.Prize : null;
                        PopupManager.ShowPopup(PopupNamesType.GenericChallengeResults,
                            new GenericChallengeEndPopupData(_trigger, competition.CurrentPlayerScore, prize, visualData, _isOnLoginFlow));
                    }
                    else if (competition.ChallengeType == ChallengeType.Raffle)
                    {
                        // A running challenge gets the raffle popup when it is a raffle, and the
                        // generic popup for every other challenge type.
                        PopupManager.ShowPopup(PopupNamesType.RaffleChallenge, new RaffleChallengePopupData(_trigger, competition, visualData));
                    }
                    else
                    {
                        PopupManager.ShowPopup(PopupNamesType.GenericChallenge, new GenericChallengePopupData(_trigger, competition, visualData));
                    }
                    return Promise.Resolved();
                });
        }

        private void OnFailed(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Challenges);
            Fail();
        }
    }
}
