/*
 * Built with the index of the chosen target. Execute fetches the mission card data. LoadTarget
 * reads that target and sums its prizes per type. It packs the mission id, index, analytics id,
 * prizes and game type into a CommonTargetSceneData and dispatches it to the bomb strike or
 * build-island load signal. A failed fetch, or a game type with no loader, is logged and fails the
 * command; otherwise the command is released after the dispatch.
 */
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Framework.Signals.Missions;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.Services;
using PirateKings.Framework.Signals.Missions;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.Missions
{
    /// <summary>
    /// Sends the player from the mission card into the chosen target: its scene data goes to the
    /// bomb strike loader (plain or boss) or to the build-island loader.
    /// </summary>
    public class GoToTargetFromMissionCardCommand : Command
    {
        [Inject]
        public IMissionsService MissionsService { get; set; }

        [Inject]
        public LoadBsTargetSceneSignal LoadBsTargetSceneSignal { get; set; }

        [Inject]
        public LoadBuildIslandTargetSceneSignal LoadBuildIslandTargetSceneSignal { get; set; }

        private readonly int _targetIndex;

        public GoToTargetFromMissionCardCommand(int targetIndex)
        {
            _targetIndex = targetIndex;
        }

        public override void Execute()
        {
            Retain();
            MissionsService.GetMissionCardData().Done(LoadTarget, exception =>
            {
                Debugger.Log("Can't open target " + _targetIndex + ": " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Missions);
                Fail();
            });
        }

        private void LoadTarget(MissionCardData missionCardData)
        {
            var target = missionCardData.GetTargetInfo(_targetIndex);
            var prizes = new Dictionary<string, long>();
            foreach (var prize in target.Prizes)
            {
                long amount;
                // TryGetValue leaves amount at 0 for a new type, so prizes of one type add up: two
                // prizes of the same type worth 50 and 30 give 80.
                prizes.TryGetValue(prize.Type.ToString(), out amount);
                prizes[prize.Type.ToString()] = amount + prize.Amount;
            }

            var sceneData = new CommonTargetSceneData
            {
                MissionId = missionCardData.MissionId,
                TargetIndex = _targetIndex,
                TargetIdForAnalytics = target.TargetIdForAnalytics,
                Prizes = prizes,
                TargetGameType = target.TargetType
            };

            switch (target.TargetType)
            {
                // Plain and boss bomb strike targets go to the same loader; the game type travels
                // in the scene data.
                case MissionTargetGameType.BombStrike:
                case MissionTargetGameType.BombStrikeBoss:
                    LoadBsTargetSceneSignal.Dispatch(sceneData);
                    break;
                case MissionTargetGameType.BuildYourIsland:
                    LoadBuildIslandTargetSceneSignal.Dispatch(sceneData);
                    break;
                // Any other game type has no loader here, so the command fails before Release is
                // reached.
                default:
                    Debugger.Log("Target " + _targetIndex + " has no game: " + target.TargetType, Debugger.LogLevelType.Error, LogEntryCategory.Missions);
                    Fail();
                    return;
            }

            Release();
        }
    }
}
