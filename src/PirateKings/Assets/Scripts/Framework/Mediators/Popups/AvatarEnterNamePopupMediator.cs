using PirateKings.Assets.Scripts.Framework.Views.Popups;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Mediators;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Popups
{
    /// <summary>
    /// Save takes a name of at least MIN_NAME_LENGTH characters as the player's name; Save and
    /// Skip both end the enter-name tutorial step and close the popup. The back button only
    /// closes it.
    /// </summary>
    public class AvatarEnterNamePopupMediator : BasePopupMediator<EmptyPopupData>
    {
        private const int MIN_NAME_LENGTH = 3;

        [Inject] public AvatarEnterNamePopupView View { get; set; }
        [Inject] public AndroidInputManager AndroidInputManager { get; set; }

        public override void OnEnabled()
        {
            base.OnEnabled();
            View.SaveButtonClicked += OnSaveButtonClicked;
            View.SkipButtonClicked += OnSkipButtonClicked;
            AndroidInputManager.OnClosePopup += OnAndroidClosePopup;
        }

        public override void OnDisabled()
        {
            base.OnDisabled();
            View.SaveButtonClicked -= OnSaveButtonClicked;
            View.SkipButtonClicked -= OnSkipButtonClicked;
            AndroidInputManager.OnClosePopup -= OnAndroidClosePopup;
        }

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

            SetPlayerName(playerName);
            FinishEnterName(true, false);
        }

        private void OnSkipButtonClicked()
        {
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

            SaveManager.LastPlayerName = playerName;
        }

        private void FinishEnterName(bool nameEntered, bool skipped)
        {
            TutorialManager.Instance.OnEnterName(nameEntered, skipped, false);
            SaveManager.SetIsEnterNameTutorialDone(LoginResponseContainer.LoginResponse.Key, true);
            CloseView(View);
        }
    }
}
