/*
 * Claims the race through the competition manager, then reads the active competition again so that
 * the exit carries its prize for analytics. On success the GUI cash is refreshed from the player
 * image and the scene is left with ShouldHandleRaceEnd false. On failure the scene is still left,
 * with ShouldHandleRaceEnd true and no prize, and the command fails.
 */
using System;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.MiniGames.Race;
using PirateKings.Framework.DataTypes.Race;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.Race;
using strange.extensions.command.impl;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.Commands.RaceCompetition
{
    /// <summary>
    /// Claims the finished race's prize, shows the new cash and leaves the race scene. If the
    /// claim fails the scene is left with the race's end still to handle.
    /// </summary>
    public class ClaimRaceCompetitionCommand : Command
    {
        private readonly ClaimRaceCompetitionSignalParam _param;

        [Inject]
        public CKMClient CkmClient { get; set; }

        [Inject]
        public ICompetitionManager CompetitionManager { get; set; }

        [Inject]
        public ExitRaceCompetitionSceneSignal ExitRaceCompetitionSceneSignal { get; set; }

        public ClaimRaceCompetitionCommand(ClaimRaceCompetitionSignalParam param)
        {
            _param = param;
        }

        public override void Execute()
        {
            Retain();
            CompetitionManager.Claim()
                .Then(() => CompetitionManager.GetActiveCompetition())
                .Then(competition =>
                {
                    GUIManager.Instance.UpdateCash(CkmClient.LatestPlayerImage.Cash, true);
                    Exit(false, competition?.Prize);
                })
                .Catch(OnFailed)
                .Done(competition => Release());
        }

        private void Exit(bool shouldHandleRaceEnd, CompetitionGiftInformation prize)
        {
            // The rank and the login-flow flag come unchanged from the signal parameter; the race
            // trigger is always Claim on both paths.
            ExitRaceCompetitionSceneSignal.Dispatch(new ExitRaceCompetitionSignalParam
            {
                ShouldHandleRaceEnd = shouldHandleRaceEnd,
                IsOnLoginFlow = _param.IsOnLoginFlow,
                PlayerRank = _param.PlayerRank,
                RaceTriggerType = RaceTriggerType.Claim,
                GrandPrizeDataForAnalytics = prize
            });
        }

        private void OnFailed(Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.RaceCompetition);
            Exit(true, null);
            Fail();
        }
    }
}
