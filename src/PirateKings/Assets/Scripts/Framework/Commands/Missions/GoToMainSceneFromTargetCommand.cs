/*
 * Built with the target type being left. Execute locks card input and unloads that type's scene,
 * then dispatches GoToMainSceneFromMissionCardSignal and releases the command. A failed unload is
 * logged but leads to the same dispatch, so both paths end with the main-scene signal.
 */
using System;
using PirateKings.Assets.Scripts.Framework.Managers.MissionCard;
using PirateKings.Assets.Scripts.Framework.Signals.Missions;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Game.Gameplay;
using RSG;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.Missions
{
    /// <summary>
    /// Leaves a target whose mission ended for the main scene: the target's scene is unloaded, then
    /// the mission card is left as its back button would.
    /// </summary>
    public class GoToMainSceneFromTargetCommand : Command
    {
        [Inject]
        public IMissionCardManager MissionCardManager { get; set; }

        [Inject]
        public GoToMainSceneFromMissionCardSignal GoToMainSceneFromMissionCardSignal { get; set; }

        private readonly MissionTargetType _targetType;

        public GoToMainSceneFromTargetCommand(MissionTargetType targetType)
        {
            _targetType = targetType;
        }

        public override void Execute()
        {
            Retain();
            MissionCardManager.LockInput();
            // The rejection handler also continues to GoToMainScene, so a missing or failed unload
            // does not stop the exit.
            UnloadTargetScene().Done(GoToMainScene, exception =>
            {
                Debugger.Log("Target scene not unloaded: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Missions);
                GoToMainScene();
            });
        }

        private IPromise UnloadTargetScene()
        {
            var sceneIndex = PirateKingsSceneManager.GetMissionTargetSceneIndex(_targetType);
            // -1 means GetMissionTargetSceneIndex has no scene for this type. The rejected promise
            // sends this case down the same logged path as a failed unload.
            if (sceneIndex == -1)
            {
                return Promise.Rejected(new Exception("No scene for target type " + _targetType));
            }

            return PirateKingsSceneManager.UnloadScene(sceneIndex);
        }

        private void GoToMainScene()
        {
            GoToMainSceneFromMissionCardSignal.Dispatch();
            Release();
        }
    }
}
