/*
 * Returns from the album view to the main scene as one retained command. It locks all input, turns
 * the main cameras back on, waits for the album book to close, then unloads the collections view
 * scene. An unload failure is logged, unlocks input and fails the command. A successful unload
 * re-enables GUI raycast groups, unloads album assets, unlocks input and releases the command. The
 * lock token is kept in a field so that the same lock is handed back when input is unlocked.
 */
using MideRel;
using PirateKings.Assets.Scripts.Framework.Services;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Collections.AssetProvider;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using PirateKings.Game.Gameplay;
using PirateKings.Input;
using strange.extensions.command.impl;

namespace PirateKings.Collections.Commands
{
    public class AlbumToMainSceneCommand : Command
    {
        [Inject]
        public IGameCameraService CameraService { get; set; }
        [Inject]
        public ILegacyInputManager InputManager { get; set; }
        [Inject]
        public IGuiRaycastService GuiRaycastService { get; set; }
        [Inject]
        public IAlbumsAssetProvider AlbumsAssetProvider { get; set; }

        /// <summary>
        /// Token returned by LockInput in Execute; UnlockInput hands back this exact object from
        /// whichever completion handler runs.
        /// </summary>
        InputLockObject _inputLock;

        public AlbumToMainSceneCommand()
        {
        }

        public override void Execute()
        {
            // Retain keeps the command alive after Execute returns, until Release or Fail is
            // called from the unload callbacks.
            Retain();
            LockInput(InputMode.None, "Album To Main Scene");
            EnableOtherCameras();
            // Scene unloading starts only after the book-closing promise resolves.
            JellyServiceLocator.AlbumPageTurnerHandler.CloseBook().Then(
                () =>
                {
                    UnloadScene();
                });
        }

        private void UnloadScene()
        {
            PirateKingsSceneManager.UnloadScene((int)PirateKingsSceneManager.Scene.CollectionsView)
                .Catch(OnFail)
                .Done(OnSuccess);
        }

        private void HandlePeripherals()
        {
            GuiRaycastService.EnableAllGuiRaycastGroups();
            AlbumsAssetProvider.UnloadAllAssets();
        }

        private void EnableOtherCameras()
        {
            GameCameraType[] enableCameraTypes = new GameCameraType[]
                                                 {
                                                     GameCameraType.World,
                                                     GameCameraType.Gui,
                                                     GameCameraType.TkGui,
                                                     GameCameraType.FxBg,
                                                     GameCameraType.Fx,
                                                     GameCameraType.MinigameLauncher,
                                                     GameCameraType.PopupFx
                                                 };

            CameraService.EnableCameras(enableCameraTypes);
        }

        private void LockInput(InputMode inputMode, string inputLockRequest)
        {
            _inputLock = InputManager.LockInput(new InputLockRequest(inputMode, "AlbumToMainSceneCommand", inputLockRequest, false));
        }

        void UnlockInput()
        {
            InputManager.UnlockInput(_inputLock);
        }

        private void OnFail(System.Exception exception)
        {
            Debugger.Log(exception.Message, Debugger.LogLevelType.Error ,LogEntryCategory.Collections);
            UnlockInput();
            Fail();
        }

        private void OnSuccess()
        {
            // Peripherals are restored before input is unlocked, so GUI raycasts are active again
            // by the time input resumes.
            HandlePeripherals();
            UnlockInput();
            Release();
        }
    }
}
