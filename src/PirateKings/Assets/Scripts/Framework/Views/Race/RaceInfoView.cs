/*
 * Drives the race screen's texts and panels. Plain setters write the cash, timer, prize and
 * description texts, paired calls switch between the pre-race and race panels, and popups open on
 * request. Popup and back-button clicks are turned into events. Two popups close themselves before
 * raising theirs, while the out-of-cash popup only closes. The cash animation returns a promise
 * that a coroutine settles once the count-up reaches its target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Framework.DataTypes.Race;
using PirateKings.Utils;
using RSG;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Race
{
    /// <summary>
    /// The race's panels and texts: cash, timer, grand prize, the pre-race and race panels, the
    /// back button and the race's popups (calculating results, who won, out of cash).
    /// </summary>
    public class RaceInfoView : MonoBehaviour, IRaceInfoView
    {
        /// <summary>
        /// Must match a trigger on the Animator's controller, and is passed to TrySetTrigger when
        /// the panels switch.
        /// </summary>
        private const string PRE_RACE_TO_RACE_TRIGGER_NAME = "PreRaceToRace";

        [SerializeField]
        private TextMeshProUGUI _cashText;

        [SerializeField]
        private TextMeshProUGUI _timerText;

        [SerializeField]
        private TextMeshProUGUI _timerDescriptionText;

        [SerializeField]
        private TextMeshProUGUI _grandPrizeText;

        [SerializeField]
        private TextMeshProUGUI _preRaceText;

        [SerializeField]
        private GameObject _preRacePanel;

        [SerializeField]
        private GameObject _racePanel;

        [SerializeField]
        private Animator _animator;

        [SerializeField]
        private Button _backButton;

        [SerializeField]
        private GameObject _calculatingResultsPopup;

        [SerializeField]
        private Button _calculatingResultsOkButton;

        [SerializeField]
        private GameObject _localPlayerWonPopup;

        [SerializeField]
        private GameObject _remotePlayerWonPopup;

        [SerializeField]
        private TextMeshProUGUI _remotePlayerWonText;

        [SerializeField]
        private Button _remotePlayerWonOkButton;

        [SerializeField]
        private GameObject _outOfCashPopup;

        [SerializeField]
        private Button _outOfCashOkButton;

        [SerializeField]
        private float _cashAnimationDuration;

        [SerializeField]
        private string _preRaceTextFormat = "Reach {0} miles to join the race!";

        [SerializeField]
        private string _endedText = "Ended";

        public event Action CalculatingResultsOkClicked;
        public event Action RemotePlayerWonOkClicked;
        public event Action BackButtonClicked;

        private void Awake()
        {
            // All popups start hidden, whatever state the scene saved them in.
            _calculatingResultsPopup.SetActive(false);
            _localPlayerWonPopup.SetActive(false);
            _remotePlayerWonPopup.SetActive(false);
            _outOfCashPopup.SetActive(false);

            _backButton.onClick.AddListener(() => BackButtonClicked.SafeInvoke());
            _calculatingResultsOkButton.onClick.AddListener(() =>
            {
                _calculatingResultsPopup.SetActive(false);
                CalculatingResultsOkClicked.SafeInvoke();
            });
            _remotePlayerWonOkButton.onClick.AddListener(() =>
            {
                _remotePlayerWonPopup.SetActive(false);
                RemotePlayerWonOkClicked.SafeInvoke();
            });
            // Closes the popup only and raises no event, unlike the other OK buttons.
            _outOfCashOkButton.onClick.AddListener(() => _outOfCashPopup.SetActive(false));
        }

        /// <summary>
        /// Starts the count-up on this component and returns at once. The promise settles when the
        /// coroutine finishes, so the GameObject must stay active for it to settle.
        /// </summary>
        public IPromise AnimateCashBalance(long fromCashAmount, long toCashAmount)
        {
            var promise = new Promise();
            StartCoroutine(AnimateCash(fromCashAmount, toCashAmount, promise));
            return promise;
        }

        /// <summary>
        /// Sets the trigger and swaps the panels in the same call, then returns an already resolved
        /// promise, so callers do not wait for the animation to play.
        /// </summary>
        public IPromise AnimatePreRaceToRace()
        {
            _animator.TrySetTrigger(PRE_RACE_TO_RACE_TRIGGER_NAME);
            SetRace();
            return Promise.Resolved();
        }

        public void SetCashBalance(string balance)
        {
            _cashText.text = balance;
        }

        public void SetGrandPrize(List<RaceValuableGift> prizes)
        {
            _grandPrizeText.text = string.Join("\n", prizes.Select(prize => prize.ToString()));
        }

        public void SetPreRace(int minimumEntryScore)
        {
            // With the default format, 5000 becomes "Reach 5,000 miles to join the race!". N0 adds
            // the current culture's group separators and no decimals.
            _preRaceText.text = string.Format(_preRaceTextFormat, minimumEntryScore.ToString("N0"));
            _preRacePanel.SetActive(true);
            _racePanel.SetActive(false);
        }

        public void SetRace()
        {
            _preRacePanel.SetActive(false);
            _racePanel.SetActive(true);
        }

        public void SetEndedText()
        {
            _timerText.text = _endedText;
        }

        public void UpdateRaceTimer(string remainingTime)
        {
            _timerText.text = remainingTime;
        }

        public void HideBackButton()
        {
            _backButton.gameObject.SetActive(false);
        }

        public void ShowBackButton()
        {
            _backButton.gameObject.SetActive(true);
        }

        public void ShowLocalPlayerWonPopup()
        {
            // Hides the calculating popup, which may still be open while results were awaited.
            _calculatingResultsPopup.SetActive(false);
            _localPlayerWonPopup.SetActive(true);
        }

        public void ShowRemotePlayerWonPopup(string remotePlayerName)
        {
            _calculatingResultsPopup.SetActive(false);
            _remotePlayerWonText.text = remotePlayerName;
            _remotePlayerWonPopup.SetActive(true);
        }

        public void ShowCalculatingResultsPopup()
        {
            _calculatingResultsPopup.SetActive(true);
        }

        public void ShowOutOfCashPopup()
        {
            _outOfCashPopup.SetActive(true);
        }

        public void UpdateTimerDescription(string text)
        {
            _timerDescriptionText.text = text;
        }

        private IEnumerator AnimateCash(long fromCashAmount, long toCashAmount, Promise promise)
        {
            // Lerps from start to target over the duration in scaled frame time. For example,
            // 1,000 to 2,000 over 1 s shows 1,500 at 0.5 s. A duration of zero or less skips the
            // loop entirely.
            for (float elapsed = 0f; elapsed < _cashAnimationDuration; elapsed += Time.deltaTime)
            {
                // The float lerp is cast to long, truncating any fraction before formatting.
                SetCashBalance(((long)Mathf.Lerp(fromCashAmount, toCashAmount, elapsed / _cashAnimationDuration)).ToString("N0"));
                yield return null;
            }
            // Writes the exact target after the loop, since the last frame usually stops short of
            // it, then settles the promise.
            SetCashBalance(toCashAmount.ToString("N0"));
            promise.SafeResolve();
        }
    }
}
