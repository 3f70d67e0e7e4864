/*
 * Lets a new player confirm a pirate name during the first-avatar flow and reacts to the server's
 * answer. IsSendingData locks the save and skip buttons while a request is pending, and the
 * response handlers release the lock. A valid name reply updates the name, spins and saved names.
 * The popup then closes from there if the step was skipped, or from OnPlayerAvatarSet after a
 * successful avatar update. Closing reports the outcome to the tutorial and records that the step
 * is done for this login.
 */
using MideRel.Extensions;
using PirateKings;
using PirateKings.Assets.Scripts.Constants;
using PirateKings.Assets.Scripts.GUI.Avatars;
using PirateKings.Assets.Scripts.Managers;
using PirateKings.Assets.Scripts.Managers.Facebook;
using PirateKings.Assets.Scripts.Services;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes;
using PirateKings.GUI.Popups.Base;
using PirateKings.GUI.Views.Avatars.Views;
using PirateKings.Managers;
using PirateKings.Managers.Tutorial;
using PirateKings.Game.MyPirateAvatar.Inventory;
using UnityEngine;
using UnityEngine.UI;


namespace PirateKings.GUI.Popups.FirstAvatarPopup
{
    public class AvatarEnterNamePopup : AbstractPopup
    {
        private const int MIN_NAME_LENGTH = 3;
        private const string DEFAULT_USER_NAME = "Herpa Derp";

        [SerializeField] private EnterPirateName _enterPirateName;
        [SerializeField] private FirstAvatarButtonController _firstAvatarButtonController;
        [SerializeField] private Text _errorTxtBox;
        [SerializeField] private Button _saveBtn;
        [SerializeField] private Button _skipBtn;
        [SerializeField] private GameObject _disabledSaveBtn;

        [SerializeField] private TMPro.TextMeshProUGUI _validNameText;
        [SerializeField] private GameObject _showCurrentUserNameContainer;
        [SerializeField] private GameObject _enterUserNameContainer;

        [SerializeField, Tooltip("The color of the error message to display when invalid name has been entered")]
        private Color _errorMessageColor;

        [SerializeField] private string _leftAvatarId = "1_common_pirate_avatar";
        [SerializeField] private string _rightAvatarId = "2_common_pirate_avatar";

        private bool _savedDefaultName;
        private bool _isSkipped;
        private string _newPlayersName;
        private string _randomName;
        private bool _isSendingData;

        private Color _initialErrorTxtColor;
        private bool _isNameSelectionRequired;

        /// <summary>
        /// Setting this also toggles both buttons, so neither can start a second request while one
        /// is pending.
        /// </summary>
        private bool IsSendingData
        {
            get { return _isSendingData;}
            set
            {
                _isSendingData = value;
                _saveBtn.interactable = !_isSendingData;
                _skipBtn.interactable = !_isSendingData;
            }
        }

        public override void Show(object data)
        {
        }

        /// <summary>
        /// On a server error the popup stays open with its buttons re-enabled, so the player can
        /// try again.
        /// </summary>
        private void OnPlayerAvatarSet(PirateAvatarsInventoryCallResultType resultType)
        {
            IsSendingData = false;

            if (resultType == PirateAvatarsInventoryCallResultType.ErrorUpdatingPlayerAvatarOnServer)
            {
                return;
            }
            
            InnerClose();
        }

        private void TraceLogPlayerInfoSending()
        {
         
        }


        private void OnFinishedNameChange(EnterNameResponse enterNameResponse)
        {
            // A connection failure only re-enables the buttons; the entered name and the popup
            // stay as they are.
            if (enterNameResponse.IsConnectionFailure)
            {
                IsSendingData = false;
                return;
            }

            // A rejected name shows the server's reason and clears the input.
            if (!enterNameResponse.IsValid)
            {
                ShowErrorMessage(enterNameResponse.ErrorCode);
                _enterPirateName.ResetName();
                IsSendingData = false;
                return;
            }

            // The name is written to the game manager's metadata, the login cache and the GUI only
            // when choosing a name was required.
            if (_isNameSelectionRequired)
            {
                var simplePlayer = LoginResponseContainer.LoginResponse.PlayerMetaData;
                var newPlayerName = _newPlayersName;

                JellySingletonHolder<GameManager, GameManager>.Instance.PlayerMetadata.Name = newPlayerName;
                simplePlayer.Name = newPlayerName; //update name everywhere in cache
                
                
                JellySingletonHolder<GUIManager, GUIManager>.Instance.UpdatePlayerName(_newPlayersName);
            }

            // Every valid reply applies the spins from the response and restarts the spin timer.
            JellySingletonHolder<GameManager, GameManager>.Instance.Spins = enterNameResponse.PlayerState.Spins;
            JellySingletonHolder<SpinBar, SpinBar>.Instance.ShowNextSpinTimer(enterNameResponse.PlayerState.Spins);

            // The regular name is saved only for players not connected to Facebook, but the last
            // name is saved for everyone.
            if (!LoginResponseContainer.LoginResponse.IsConnectedToFacebook)
            {
                SaveManager.RegularUserName = _newPlayersName;
            }

            SaveManager.LastPlayerName = _newPlayersName;
            

            // When the step was skipped the popup closes here; otherwise closing waits for
            // OnPlayerAvatarSet.
            if (_isSkipped)
            {
                InnerClose();
            }
        }

        /// <summary>
        /// The tutorial is told first whether a name was entered or skipped. Then the completion
        /// flag is stored for the current login key, and Close destroys the popup.
        /// </summary>
        private void InnerClose()
        {
            TutorialManager.Instance.OnEnterName(!_isSkipped, _isSkipped, _savedDefaultName);
            SaveManager.SetIsEnterNameTutorialDone(LoginResponseContainer.LoginResponse.Key, true);
            Close();
        }

        private void ShowErrorMessage(ErrorCodeType errorCode)
        {
            _errorTxtBox.gameObject.SetActive(true);

            string message;

            // Unknown codes fall back to the same generic message as InvalidRequest.
            switch (errorCode)
            {
                case ErrorCodeType.InvalidRequest:
                    message = PirateKingStrings.ChangeName.ProblemWithUpdatingName;
                    break;

                case ErrorCodeType.NameAlreadyInUse:
                    message = PirateKingStrings.ChangeName.NameAlreadyExists;
                    break;

                case ErrorCodeType.NameContainsSwearWord:
                    message = PirateKingStrings.ChangeName.SwearFilter;
                    break;

                default:
                    message = PirateKingStrings.ChangeName.ProblemWithUpdatingName;
                    break;
            }

            _errorTxtBox.text = message;
            _errorTxtBox.color = _errorMessageColor;

            // HideError is passed to the Invoke extension with a delay of 3, so the error reverts
            // after that delay.
            this.Invoke((HideError), 3);
        }

        /// <summary>
        /// When a name is required, the box stays visible and returns to the rules text in its
        /// initial color; otherwise it is hidden.
        /// </summary>
        private void HideError()
        {
            if (_isNameSelectionRequired)
            {
                _errorTxtBox.text = PirateKingStrings.ChangeName.NameRules;
                _errorTxtBox.color = _initialErrorTxtColor;
            }
            else
            {
                _errorTxtBox.gameObject.SetActive(false);
            }
        }

        public void ButtonGuiSkip()
        {
        }
    }
}
