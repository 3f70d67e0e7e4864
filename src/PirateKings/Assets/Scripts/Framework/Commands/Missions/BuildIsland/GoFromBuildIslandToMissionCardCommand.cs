/*
 * Built with the ExitTargetSceneData of the target being left, and injected with that target's
 * BuildIslandMissionTargetData. Execute locks card input, then chains the loader animation, the
 * unload of the BuildIsland target scene, the card camera, stopping the loader and fetching the
 * card data. FinishNavigation reports analytics for the current target. If the target was
 * completed, it plays the completed flow with a clone of the next target, or null after the last
 * one. Every path ends in OnBackFromTarget.
 */
using System;
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.DataTypes.Missions;
using PirateKings.Assets.Scripts.Framework.Managers.MissionCard;
using PirateKings.Assets.Scripts.Managers.Analytics;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.DataTypes.Missions.BuildIslandTarget;
using PirateKings.Framework.Services;
using PirateKings.Game.Gameplay;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.Missions.BuildIsland
{
    /// <summary>
    /// Leaves the build-island target for the mission card: under the loader the target's scene is
    /// unloaded and the card's camera comes back; the target's end is reported and, when it was
    /// completed, the card plays its completed flow.
    /// </summary>
    public class GoFromBuildIslandToMissionCardCommand : Command
    {
        [Inject]
        public IMissionCardManager MissionCardManager { get; set; }

        [Inject]
        public IMiniGameFxManager MiniGameFxManager { get; set; }

        [Inject]
        public IMissionsService MissionsService { get; set; }

        [Inject]
        public BuildIslandMissionTargetData TargetData { get; set; }

        /// <summary>
        /// Says whether the target was completed and whether its time ran out. Both go into the
        /// analytics; completion also picks the flow.
        /// </summary>
        private readonly ExitTargetSceneData _exitTargetSceneData;

        public GoFromBuildIslandToMissionCardCommand(ExitTargetSceneData exitTargetSceneData)
        {
            _exitTargetSceneData = exitTargetSceneData;
        }

        public override void Execute()
        {
            Retain();
            MissionCardManager.LockInput();
            // Each Then waits on the one before, so the scene unload and the camera switch happen
            // between the loader's start and stop, and the card data is fetched last.
            MiniGameFxManager.PlayMissionLoaderAnimation()
                .Then(() => PirateKingsSceneManager.UnloadScene(PirateKingsSceneManager.GetMissionTargetSceneIndex(MissionTargetType.BuildIsland)))
                .Then(() => MissionCardManager.EnableCamera(true))
                .Then(() => MiniGameFxManager.StopMissionLoaderAnimation())
                .Then(MissionsService.GetMissionCardData)
                .Done(FinishNavigation, OnFail);
        }

        private void FinishNavigation(MissionCardData missionCardData)
        {
            var targetIndex = TargetData.TargetIndex;
            var currentTarget = missionCardData.GetTargetInfo(targetIndex);
            var isTargetCompleted = _exitTargetSceneData.IsTargetCompleted;
            SendAnalytics(currentTarget, isTargetCompleted);

            // An unfinished target skips the completed flow and unlocks input straight away.
            if (!isTargetCompleted)
            {
                Finish(false);
                return;
            }

            // With targetIndex 2, target 3 is cloned as the next target, unless 2 is the last
            // target, in which case null is passed.
            var nextTarget = missionCardData.IsLastTarget(targetIndex) ? null : missionCardData.GetTargetInfo(targetIndex + 1).Clone();
            MissionCardManager.PlayTargetCompletedFlow(currentTarget, nextTarget)
                .Done(() => Finish(currentTarget.HasPrizes), OnFail);
        }

        private void SendAnalytics(MissionTargetInfo target, bool isTargetCompleted)
        {
            // Keyed by prize type name; if two prizes share a type, only the last amount is kept.
            var prizes = new Dictionary<string, long>();
            foreach (var prize in target.Prizes)
            {
                prizes[prize.Type.ToString()] = prize.Amount;
            }

            AnalyticsManager.LogTargetEnd(new MissionBuildIslandTargetEndAnalyticsData(TargetData, isTargetCompleted, _exitTargetSceneData.HasTimeEnded, prizes));
        }

        /// <summary>
        /// Input stays locked while a prize animation runs; the card unlocks it when that ends.
        /// </summary>
        private void Finish(bool isPlayingTargetPrizeAnimation)
        {
            if (!isPlayingTargetPrizeAnimation)
            {
                MissionCardManager.UnlockInput();
            }

            MissionCardManager.OnBackFromTarget();
            Release();
        }

        private void OnFail(Exception exception)
        {
            Debugger.Log("Error returning to mission card from build island: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Missions);
            MissionCardManager.UnlockInput();
            MissionCardManager.OnBackFromTarget();
            Fail();
        }
    }
}
