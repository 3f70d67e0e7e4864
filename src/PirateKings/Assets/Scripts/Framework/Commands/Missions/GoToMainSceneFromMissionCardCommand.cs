/*
 * Locks card input, closes the mission card and unloads the MissionCard scene. It then enables the
 * world, GUI, TkGui and Fx cameras, the main camera's audio listener, all GUI raycast groups and
 * the legacy input manager, and releases the command. A failure at any step logs, unlocks card
 * input and fails the command, leaving the main scene's cameras and input as they were.
 */
using System;
using MideRel;
using PirateKings.Assets.Scripts.Framework.Managers.MissionCard;
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using PirateKings.Game.Gameplay;
using PirateKings.Input;
using strange.extensions.command.impl;

namespace PirateKings.Assets.Scripts.Framework.Commands.Missions
{
    /// <summary>
    /// Leaves the mission card for the main scene: the card closes and its scene is unloaded, then
    /// what opening it turned off comes back (the main cameras and audio listener, GUI raycasts and
    /// legacy input).
    /// </summary>
    public class GoToMainSceneFromMissionCardCommand : Command
    {
        [Inject]
        public IGameCameraService CameraService { get; set; }

        [Inject]
        public IGuiRaycastService GuiRaycastService { get; set; }

        [Inject]
        public ILegacyInputManager InputManager { get; set; }

        /// <summary>
        /// Read from JellyServiceLocator on each use instead of being injected.
        /// </summary>
        private IMissionCardManager MissionCardManager
        {
            get { return JellyServiceLocator.MissionCardManager; }
        }

        public override void Execute()
        {
            Retain();
            MissionCardManager.LockInput();
            // The scene unload waits for the card's close promise, and restoring the main scene
            // waits for the unload.
            MissionCardManager.CloseMissionCard()
                .Then(() => PirateKingsSceneManager.UnloadScene((int)PirateKingsSceneManager.Scene.MissionCard))
                .Done(RestoreMainScene, OnFailed);
        }

        private void RestoreMainScene()
        {
            CameraService.EnableCameras(GameCameraType.World, GameCameraType.Gui, GameCameraType.TkGui, GameCameraType.FxBg, GameCameraType.Fx, GameCameraType.PopupFx);
            CameraService.SetMainCameraAudioListenerState(true);
            GuiRaycastService.EnableAllGuiRaycastGroups();
            InputManager.Enabled = true;
            Release();
        }

        private void OnFailed(Exception exception)
        {
            Debugger.Log("Failed to leave the mission card: " + exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.Missions);
            MissionCardManager.UnlockInput();
            Fail();
        }
    }
}
