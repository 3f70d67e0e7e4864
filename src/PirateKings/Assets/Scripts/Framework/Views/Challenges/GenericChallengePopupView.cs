/*
 * Displays the running challenge's score, points icon and remaining time, and raises
 * CloseButtonClicked when the close button is pressed.
 */
using System;
using MideRel.Extensions;
using PirateKings.Framework.DataTypes.Challenges;
using PirateKings.Framework.Helpers;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Challenges
{
    /// <summary>
    /// The running challenge: the player's points and the time left.
    /// </summary>
    public class GenericChallengePopupView : View
    {
        [SerializeField] private Button _closeButton;
        [SerializeField] private TextMeshProUGUI _scoreText;
        [SerializeField] private TextMeshProUGUI _timerText;
        [SerializeField] private Image _pointsIcon;

        public event Action CloseButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            // The lambda reads the event at click time, so handlers added after Awake still
            // receive the click.
            _closeButton.onClick.AddListener(() => CloseButtonClicked.SafeInvoke());
        }

        /// <summary>
        /// Without visual data the icon keeps its sprite.
        /// </summary>
        public void InitializeView(long playerScore, ChallengeVisualData visualData)
        {
            // N0 groups thousands and drops decimals in the current culture, so 1234567 shows as
            // 1,234,567 in English.
            _scoreText.text = playerScore.ToString("N0");

            if (visualData != null)
            {
                _pointsIcon.sprite = visualData.CounterPointsSprite;
            }
        }

        public void SetRemainingTime(long remainingSeconds)
        {
            // Formatting of the seconds is left to TimersTimeDefaultFormatHelper; this view only
            // sets the text.
            _timerText.text = TimersTimeDefaultFormatHelper.GetFormatedTime(remainingSeconds);
        }
    }
}
