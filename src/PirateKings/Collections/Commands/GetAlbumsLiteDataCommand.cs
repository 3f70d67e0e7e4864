/*
 * Loads the albums lite data and then the album data from the collections service, but only for
 * players whose island level reaches the configured collections minimum. While loading, it
 * disables all GUI raycast groups, shows the loader and locks input. The album data request starts
 * only after the lite data request resolves. Failure restores raycasts, hides the loader, unlocks
 * input and fails the command; success unlocks input and releases.
 */
using PirateKings.Framework.Services;
using PirateKings.Input;
using RSG;
using strange.extensions.command.impl;
using PirateKings.Assets.Scripts.Framework.Services;

namespace PirateKings.Collections.Commands
{
    public class GetAlbumsLiteDataCommand : Command
    {
        [Inject]
        public CKMClient CkmClient { get; set; }
        [Inject]
        public ICollectionsService CollectionsService { get; set; }
        [Inject]
        public ILegacyInputManager InputManager { get; set; }
        [Inject]
        public IPopupManager PopupManager { get; set; }
        [Inject]
        public IGuiRaycastService GuiRaycastService { get; set; }

        InputLockObject _inputLock;
        private bool HasReachedMinIslandLevel
        {
            get
            {
                // False when the login variables or the latest island image are missing.
                // Otherwise, for example, level 5 against a minimum of 5 passes and level 4 does
                // not.
                bool hasReachedMinIslandLevel = LoginResponseContainer.HasVariables
                                                && CkmClient.LatestPlayerIslandImage != null
                                                && CkmClient.LatestPlayerIslandImage.Level >= LoginResponseContainer.LoginResponse.Variables.collections_min_island_level;
                return hasReachedMinIslandLevel;
            }
        }

        public GetAlbumsLiteDataCommand()
        {

        }

        public override void Execute()
        {
            // Returning before Retain and HandlePeripherals means nothing is locked or shown when
            // the level is too low, so there is nothing to undo.
            if (!HasReachedMinIslandLevel) return;

            HandlePeripherals();
            Retain();

            CollectionsService.GetAlbumsLiteData()
                .Then(() => CollectionsService.GetAlbumData())
                .Catch(OnFailed)
                .Done(OnSuccess);
        }

        private void OnSuccess()
        {
            UnlockInput();
            Release();
        }

        void OnFailed(System.Exception exception)
        {
            GuiRaycastService.EnableAllGuiRaycastGroups();
            PopupManager.HideLoader();
            UnlockInput();
            Fail();
        }

        private void HandlePeripherals()
        {
            GuiRaycastService.DisableAllGuiRaycastGroups();
            PopupManager.ShowLoader();
            LockInput(InputMode.None, "Get Albums Lite Data Command");
        }

        private void LockInput(InputMode inputMode, string inputLockRequest)
        {
            _inputLock = InputManager.LockInput(new InputLockRequest(inputMode, "GetAlbumsLiteDataCommand", inputLockRequest, false));
        }

        void UnlockInput()
        {
            InputManager.UnlockInput(_inputLock);
        }
    }
}
