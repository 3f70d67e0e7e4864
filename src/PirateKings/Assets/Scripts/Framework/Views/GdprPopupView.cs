/*
 * Runs the consent popup. Initialize stores and shows the compliance version, shows the close
 * button only when skippable, hides the error text and wires both buttons. Each click hides the
 * error and raises its event with the version: true for agree, false for close. Callers can
 * disable both buttons, and showing the error turns them back on.
 */
using System;
using MideRel.Extensions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views
{
    /// <summary>
    /// The consent popup: agreeing reports true, closing (offered only when the consent may be
    /// skipped) reports false, each with the compliance version shown.
    /// </summary>
    public class GdprPopupView : MonoBehaviour
    {
        public event Action<bool, string> CloseButtonClicked;
        public event Action<bool, string> AgreeButtonClicked;

        [SerializeField] private Button _agreeButton = null;
        [SerializeField] private Button _closeButton = null;
        [SerializeField] private TextMeshProUGUI _versionText = null;
        [SerializeField] private TextMeshProUGUI _errorMessageText = null;

        private string _complianceVersion;
        private Camera _popupCamera;

        public void Initialize(bool isSkippable, string complianceVersion, Camera popupCamera)
        {
            _complianceVersion = complianceVersion;
            _popupCamera = popupCamera;
            _versionText.text = complianceVersion;
            // With isSkippable false only the agree button is shown.
            _closeButton.gameObject.SetActive(isSkippable);
            _errorMessageText.gameObject.SetActive(false);
            _agreeButton.onClick.AddListener(OnAgreeButtonClick);
            _closeButton.onClick.AddListener(OnCloseButtonClick);
        }

        public void SetInputEnabled(bool isEnabled)
        {
            _agreeButton.interactable = isEnabled;
            _closeButton.interactable = isEnabled;
        }

        public void ShowSendingGdprComplianceErrorMessage()
        {
            _errorMessageText.gameObject.SetActive(true);
            // Buttons are enabled again so agree or close can be pressed once more after the
            // error.
            SetInputEnabled(true);
        }

        private void OnAgreeButtonClick()
        {
            // The error text is hidden before the event, so a new attempt starts without the old
            // message.
            _errorMessageText.gameObject.SetActive(false);
            AgreeButtonClicked.SafeInvoke(true, _complianceVersion);
        }

        private void OnCloseButtonClick()
        {
            _errorMessageText.gameObject.SetActive(false);
            CloseButtonClicked.SafeInvoke(false, _complianceVersion);
        }
    }
}
