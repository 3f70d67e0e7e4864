/*
 * Displays an ended challenge's final score and points icon. The claim button shows only while
 * gifts are unclaimed. The claim and close buttons each raise their own event.
 */
using System;
using MideRel.Extensions;
using PirateKings.Framework.DataTypes.Challenges;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Challenges
{
    /// <summary>
    /// The ended challenge: the player's final points, and the claim button while prizes wait.
    /// </summary>
    public class GenericChallengeResultsPopupView : View
    {
        [SerializeField] private Button _claimButton;
        [SerializeField] private Button _closeButton;
        [SerializeField] private TextMeshProUGUI _scoreText;
        [SerializeField] private Image _pointsIcon;

        public event Action ClaimButtonClicked;
        public event Action CloseButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            _claimButton.onClick.AddListener(() => ClaimButtonClicked.SafeInvoke());
            // Each lambda reads its event at click time, so subscribers added after Awake still
            // get the click.
            _closeButton.onClick.AddListener(() => CloseButtonClicked.SafeInvoke());
        }

        /// <summary>
        /// Without visual data the icon keeps its sprite.
        /// </summary>
        public void InitializeView(long playerScore, bool hasUnclaimedGifts, ChallengeVisualData visualData)
        {
            // Formatted with N0: thousands grouped, no decimals.
            _scoreText.text = playerScore.ToString("N0");
            // Set again on every InitializeView, so a later call with false hides the button
            // again.
            _claimButton.gameObject.SetActive(hasUnclaimedGifts);

            if (visualData != null)
            {
                _pointsIcon.sprite = visualData.CounterPointsSprite;
            }
        }
    }
}
