/*
 * Writes a multiplier into its label and reports taps on the OK button.
 */
using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Popups
{
    /// <summary>
    /// Tells the player the wheel bet multiplier that has just opened to them.
    /// </summary>
    public class NewWheelBetMultiplierPopupView : View
    {
        /// <summary>
        /// Puts an x before the number, for example 3 becomes x3; the int is written without
        /// separators.
        /// </summary>
        private const string MULTIPLIER_FORMAT = "x{0}";

        [SerializeField] private Button _okButton;
        [SerializeField] private TextMeshProUGUI _multiplierText;

        public event Action OkButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            _okButton.onClick.AddListener(() => OkButtonClicked.SafeInvoke());
        }

        /// <summary>
        /// Can be called again to replace the text; the OK button works whether or not this has
        /// been called.
        /// </summary>
        public void InitializeView(int multiplier)
        {
            _multiplierText.text = string.Format(MULTIPLIER_FORMAT, multiplier);
        }
    }
}
