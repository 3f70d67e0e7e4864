/*
 * Lets a player choose a display name during the tutorial. Save first checks the length locally,
 * then sends the name through CkmClient, and the reply callback either shows an error or records
 * the name before finishing the step. Save and Skip stay disabled while a request is in flight, so
 * a second Save cannot overlap the first. A taken name is written to game state, to the cached
 * login response, to the GUI and to SaveManager.
 */
using PirateKings.Assets.Scripts.Framework.Views.Popups;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Mediators;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Popups
{
    /// <summary>
    /// Save sends a name of at least MIN_NAME_LENGTH characters to the server; once taken it is the
    /// player's name and the spins follow the reply, while a refusal shows why. A taken name and
    /// Skip both end the enter-name tutorial step and close the popup. The back button only
    /// closes it.
    /// </summary>
    public class AvatarEnterNamePopupMediator : BasePopupMediator<EmptyPopupData>
    {
        /// <summary>
        /// Names shorter than this never reach the server: "Al" (length 2) gets the name-rules
        /// message, while "Bob" (length 3) is sent.
        /// </summary>
        private const int MIN_NAME_LENGTH = 3;

        [Inject] public AvatarEnterNamePopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }
        [Inject] public CKMClient CkmClient { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();
            View.SaveButtonClicked += OnSaveButtonClicked;
            View.SkipButtonClicked += OnSkipButtonClicked;
            AndroidInputManager.OnClosePopup += OnAndroidClosePopup;
            // The buttons start usable on every enable, whatever state an unanswered Save left
            // them in.
            View.SetButtonsInteractable(true);
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            View.SaveButtonClicked -= OnSaveButtonClicked;
            View.SkipButtonClicked -= OnSkipButtonClicked;
            AndroidInputManager.OnClosePopup -= OnAndroidClosePopup;
        }

        /// <summary>
        /// Closes without calling FinishEnterName, so the tutorial step is neither reported nor
        /// saved as done.
        /// </summary>
        private bool OnAndroidClosePopup()
        {
            CloseView(View);
            return true;
        }

        private void OnSaveButtonClicked(string playerName)
        {
            if (playerName.Length < MIN_NAME_LENGTH)
            {
                View.ShowError(PirateKingStrings.ChangeName.NameRules);
                return;
            }

            // Disabled before the request so neither button can be pressed again until OnNameSent
            // runs. The lambda captures playerName, so the callback stores exactly the name that
            // was sent.
            View.SetButtonsInteractable(false);
            CkmClient.EnterName(playerName, response => OnNameSent(playerName, response));
        }

        private void OnNameSent(string playerName, EnterNameResponse response)
        {
            // Re-enabled for every reply, including a connection failure, which returns without
            // showing any error.
            View.SetButtonsInteractable(true);
            if (response.IsConnectionFailure)
            {
                return;
            }

            if (!response.IsValid)
            {
                View.ShowError(GetErrorMessage(response.ErrorCode));
                return;
            }

            // Only a valid reply gets here. The server's spin count replaces the local one, and
            // the spin bar timer is refreshed with that same value.
            SetPlayerName(playerName);
            GameManager.Instance.Spins = response.PlayerState.Spins;
            SpinBar.Instance.ShowNextSpinTimer(response.PlayerState.Spins);
            FinishEnterName(true, false);
        }

        /// <summary>
        /// Maps the two known refusals to their own messages; every other code falls back to the
        /// generic update-problem message.
        /// </summary>
        private static string GetErrorMessage(ErrorCodeType errorCode)
        {
            switch (errorCode)
            {
                case ErrorCodeType.NameAlreadyInUse:
                    return PirateKingStrings.ChangeName.NameAlreadyExists;
                case ErrorCodeType.NameContainsSwearWord:
                    return PirateKingStrings.ChangeName.SwearFilter;
                default:
                    return PirateKingStrings.ChangeName.ProblemWithUpdatingName;
            }
        }

        private void OnSkipButtonClicked()
        {
            // Skip ends the step with nameEntered false and skipped true, without contacting the
            // server.
            FinishEnterName(false, true);
        }

        /// <summary>
        /// The regular user name is stored only for players not connected to Facebook.
        /// </summary>
        private void SetPlayerName(string playerName)
        {
            GameManager.Instance.PlayerMetadata.Name = playerName;
            LoginResponseContainer.LoginResponse.PlayerMetaData.Name = playerName;
            GUIManager.Instance.UpdatePlayerName(playerName);

            if (!LoginResponseContainer.LoginResponse.IsConnectedToFacebook)
            {
                SaveManager.RegularUserName = playerName;
            }

            // LastPlayerName is written for every player, connected to Facebook or not.
            SaveManager.LastPlayerName = playerName;
        }

        private void FinishEnterName(bool nameEntered, bool skipped)
        {
            // The tutorial is told the outcome first, then the step is saved as done under the
            // login response's key, and only then is the view closed.
            TutorialManager.Instance.OnEnterName(nameEntered, skipped, false);
            SaveManager.SetIsEnterNameTutorialDone(LoginResponseContainer.LoginResponse.Key, true);
            CloseView(View);
        }
    }
}
