/*
 * Shows the challenge's score, icon, timer and finished mark, each set by its own method. The
 * timer is hidden in Awake until the first UpdateTimer call and is hidden again by the finished
 * state. The score is set at once by SetInitialState, or counted from the old value to the new one
 * by PlayPointsConsumed.
 */
using System;
using System.Collections;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Framework.Helpers;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Framework.Views
{
    /// <summary>
    /// The challenge's counter on the main screen: the player's points with the challenge's icon,
    /// the time left near the end, and the finished look; a tap opens the challenge popup.
    /// </summary>
    public class ChallengeCounterView : View
    {
        /// <summary>
        /// Used as the animator trigger name for BounceIcon.
        /// </summary>
        private const string BOUNCE_TRIGGER_NAME = "Bounce";

        [SerializeField]
        private GameObject _content;

        [SerializeField]
        private Button _button;

        [SerializeField]
        private Image _pointsIcon;

        [SerializeField]
        private TextMeshProUGUI _scoreText;

        [SerializeField]
        private TextMeshProUGUI _timerText;

        [SerializeField]
        private GameObject _finishedMark;

        [SerializeField]
        private Animator _animator;

        /// <summary>
        /// In seconds; zero or less skips the count and shows the final score at once.
        /// </summary>
        [SerializeField]
        private float _pointsAnimationDuration;

        public event Action Click;

        protected override void Awake()
        {
            base.Awake();
            // Stays hidden until UpdateTimer is first called.
            _timerText.gameObject.SetActive(false);
            _button.onClick.AddListener(() => Click.SafeInvoke());
        }

        public void SetInterractable(bool isInteractable)
        {
            _button.interactable = isInteractable;
        }

        public void Show()
        {
            _content.SetActive(true);
        }

        public void Hide()
        {
            _content.SetActive(false);
        }

        public void UpdateAssets(Sprite pointsSprite)
        {
            _pointsIcon.sprite = pointsSprite;
        }

        public void SetInitialState(long score)
        {
            _finishedMark.SetActive(false);
            // "N0" gives group separators and no decimals in the current culture, e.g. 1234567 as
            // "1,234,567" in English.
            _scoreText.text = score.ToString("N0");
        }

        public void SetToFinishedState()
        {
            _timerText.gameObject.SetActive(false);
            _finishedMark.SetActive(true);
        }

        public void UpdateTimer(double remainingSeconds)
        {
            _timerText.gameObject.SetActive(true);
            // The cast drops fractions, so 59.9 s shows as 59.
            _timerText.text = TimersTimeDefaultFormatHelper.GetFormatedTime((long)remainingSeconds);
        }

        public void BounceIcon()
        {
            _animator.TrySetTrigger(BOUNCE_TRIGGER_NAME);
        }

        public void PlayPointsConsumed(int previousScore, int currentScore)
        {
            // Each call starts its own coroutine on this view.
            StartCoroutine(CountPoints(previousScore, currentScore));
        }

        private IEnumerator CountPoints(int previousScore, int currentScore)
        {
            for (float elapsed = 0f; elapsed < _pointsAnimationDuration; elapsed += Time.deltaTime)
            {
                // Example: 100 to 200 over 1 s shows 125 at 0.25 s; the int cast truncates.
                _scoreText.text = ((int)Mathf.Lerp(previousScore, currentScore, elapsed / _pointsAnimationDuration)).ToString("N0");
                yield return null;
            }
            // The loop stops before elapsed reaches the duration, so this writes the exact final
            // score.
            _scoreText.text = currentScore.ToString("N0");
        }
    }
}
