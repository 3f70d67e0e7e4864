/*
 * Claims the active competition through the competition manager and, once that succeeds, pushes
 * the player image's cash to the GUI with its second argument set to true. A failure is logged
 * under challenges and fails the command.
 */
using System;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.Services;
using strange.extensions.command.impl;

namespace PirateKings.Framework.Commands.Challenges
{
    /// <summary>
    /// Claims the ended challenge's prize and shows the new cash.
    /// </summary>
    public class ClaimChallengePrizesCommand : Command
    {
        [Inject]
        public CKMClient CkmClient { get; set; }

        [Inject]
        public ICompetitionManager CompetitionManager { get; set; }

        public override void Execute()
        {
            // Keeps the command alive across the asynchronous claim; the Release at the end of the
            // chain ends it on both paths.
            Retain();
            CompetitionManager.Claim()
                .Then(() => GUIManager.Instance.UpdateCash(CkmClient.LatestPlayerImage.Cash, true))
                .Catch(OnFailed)
                .Done(Release);
        }

        private void OnFailed(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Challenges);
            Fail();
        }
    }
}
