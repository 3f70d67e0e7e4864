/*
 * Claims the tournament prize through a promise chain and keeps the command retained until the
 * chain settles. The claim comes first, then the prize effect for the gifts carried in the signal
 * parameter, then a cash refresh taken from the client's latest player image. Each step begins
 * only after the step before it resolves. A rejection at any step goes to OnFailed.
 */
using System;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.Tournaments;
using PirateKings.Framework.Services;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.Tournaments
{
    /// <summary>
    /// Claims the ended tournament's prize, plays the prize effect and shows the new cash.
    /// </summary>
    public class ClaimTournamentPrizesCommand : Command
    {
        /// <summary>
        /// Supplied by the signal. Only its gift list and tournament id are read.
        /// </summary>
        private readonly ClaimTournamentGiftSignalParam _param;

        [Inject]
        public CKMClient CkmClient { get; set; }

        [Inject]
        public ICompetitionManager CompetitionManager { get; set; }

        [Inject]
        public ITournamentsFxManager TournamentsFxManager { get; set; }

        public ClaimTournamentPrizesCommand(ClaimTournamentGiftSignalParam param)
        {
            _param = param;
        }

        public override void Execute()
        {
            Retain();
            // Because of this order, the cash display changes only after the prize effect has
            // finished, and always shows the image's value after the claim.
            CompetitionManager.Claim()
                .Then(() => TournamentsFxManager.PlayClaimTournamentPrizeEffect(_param.GiftsList))
                .Then(() => GUIManager.Instance.UpdateCash(CkmClient.LatestPlayerImage.Cash, true))
                .Catch(OnFailed)
                .Done(Release);
        }

        private void OnFailed(Exception exception)
        {
            // The tournament id is put in the log line so a failed claim can be traced to its
            // tournament.
            Debugger.Log("Claiming tournament " + _param.TournamentId + " failed: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Tournaments);
            Fail();
        }
    }
}
