/*
 * Initialize takes the controller from the service locator, subscribes to its four events and
 * draws once. Every later start, stop, enable or disable redraws the text, and OnDestroy
 * unsubscribes only if Initialize has run.
 */
using MideRel;
using TMPro;
using UnityEngine;

namespace PirateKings.Game.AutoSpin
{
    /// <summary>
    /// The spin button's auto-spin text: shown while auto spin is on, reading whether it runs.
    /// </summary>
    public class AutoSpinTextController : MonoBehaviour, IAutoSpinTextController
    {
        private const string RUNNING_TEXT = "AUTO SPIN";
        private const string ENABLED_TEXT = "AUTO";

        [SerializeField] private TextMeshProUGUI _autoSpinText;

        private IAutoSpinController _autoSpinController;

        public void Initialize()
        {
            _autoSpinController = JellyServiceLocator.AutoSpinController;
            _autoSpinController.OnStart += UpdateText;
            _autoSpinController.OnStop += UpdateText;
            _autoSpinController.OnEnabled += UpdateText;
            _autoSpinController.OnDisabled += UpdateText;
            UpdateText();
        }

        private void OnDestroy()
        {
            if (_autoSpinController != null)
            {
                _autoSpinController.OnStart -= UpdateText;
                _autoSpinController.OnStop -= UpdateText;
                _autoSpinController.OnEnabled -= UpdateText;
                _autoSpinController.OnDisabled -= UpdateText;
            }
        }

        private void UpdateText()
        {
            // Visibility follows the user toggle alone, not IsAutoSpinActive, so the text can show
            // even when the feature flag or island level blocks auto spin.
            _autoSpinText.gameObject.SetActive(_autoSpinController.IsAutoSpinActiveUserCtrl);
            // While the toggle is on, the text switches between the longer running label and the
            // shorter idle one.
            _autoSpinText.text = _autoSpinController.IsAutoSpinRunning ? RUNNING_TEXT : ENABLED_TEXT;
        }
    }
}
