/*
 * Implements IRaceBetView by relaying button taps as events and by driving the reel animator
 * through triggers and two integer parameters. A spin starts with StartSpin and ends with
 * StopSpin, which sets the stop slot before the Stop trigger and returns a promise resolved after
 * a fixed delay, not on an animation event. SetupReelValues fills the bet label and the slot
 * labels; UpdateReelValues does the same at once and returns an already resolved promise, so its
 * increase flag has no effect here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Utils;
using RSG;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Race
{
    /// <summary>
    /// The race wheel: its reel of miles, the bet with its up and down buttons, and the spin
    /// button (a tap is a press and a release).
    /// </summary>
    public class RaceBetView : MonoBehaviour, IRaceBetView
    {
        private const string SPIN_TRIGGER_NAME = "Spin";
        private const string STOP_TRIGGER_NAME = "Stop";
        private const string STOP_SLOT_INTEGER_NAME = "StopSlot";
        private const string WHEEL_INDEX_INTEGER_NAME = "WheelIndex";

        [SerializeField]
        private Button _increaseBetButton;

        [SerializeField]
        private Button _decreaseBetButton;

        [SerializeField]
        private Button _spinButton;

        [SerializeField]
        private TextMeshProUGUI _betText;

        [SerializeField]
        private TextMeshProUGUI[] _slotTexts;

        [SerializeField]
        private Animator _reelAnimator;

        /// <summary>
        /// Seconds StopSpin waits before resolving its promise; the animation's real length is
        /// never read.
        /// </summary>
        [SerializeField]
        private float _stopSpinDuration;

        public event Action BetIncreased;
        public event Action BetDecreased;
        public event Action RaceSpinPointerPressed;
        public event Action RaceSpinPointerReleased;

        private void Awake()
        {
            _increaseBetButton.onClick.AddListener(() => BetIncreased.SafeInvoke());
            _decreaseBetButton.onClick.AddListener(() => BetDecreased.SafeInvoke());
            _spinButton.onClick.AddListener(() =>
            {
                // One click raises press and then release back to back, so listeners always see
                // the pair in that order with no time between them.
                RaceSpinPointerPressed.SafeInvoke();
                RaceSpinPointerReleased.SafeInvoke();
            });
        }

        public void StartSpin()
        {
            _reelAnimator.TrySetTrigger(SPIN_TRIGGER_NAME);
        }

        /// <summary>
        /// Resolves once the reel has stopped on the slot at index.
        /// </summary>
        public IPromise StopSpin(int index)
        {
            var promise = new Promise();
            // The integer is set before the trigger so the animator already holds the target slot
            // when it acts on Stop.
            _reelAnimator.SetInteger(STOP_SLOT_INTEGER_NAME, index);
            _reelAnimator.TrySetTrigger(STOP_TRIGGER_NAME);
            // The coroutine runs on this component, so if its object is deactivated or destroyed
            // before the delay ends, the promise is never resolved.
            StartCoroutine(ResolveAfter(_stopSpinDuration, promise));
            return promise;
        }

        public IPromise UpdateReelValues(long betValue, List<int> betValues, bool isBetIncreased)
        {
            SetupReelValues(betValue, betValues);
            // The reel values are already applied when the resolved promise is returned, so
            // anything chained on it runs at once.
            return Promise.Resolved();
        }

        public void SetupReelValues(long betValue, List<int> betValues)
        {
            // N0 adds group separators and drops decimals, for example 25000 shows as 25,000 under
            // an English culture.
            _betText.text = betValue.ToString("N0");
            // Stops at the shorter of the two lists: for example, 5 labels and 3 values fill the
            // first 3 labels and leave the last 2 with their old text.
            for (int i = 0; i < _slotTexts.Length && i < betValues.Count; i++)
            {
                _slotTexts[i].text = betValues[i].ToString("N0");
            }
        }

        public void SetWheelIndex(int wheelIndex)
        {
            // Only stores the index on the animator; what it selects is up to the animator
            // controller.
            _reelAnimator.SetInteger(WHEEL_INDEX_INTEGER_NAME, wheelIndex);
        }

        public void SetIncreaseBetButtonLocked()
        {
            // Lock and unlock only change interactable, so the button stays visible while locked.
            _increaseBetButton.interactable = false;
        }

        public void SetIncreaseBetButtonUnlocked()
        {
            _increaseBetButton.interactable = true;
        }

        public void SetDecreaseBetButtonLocked()
        {
            _decreaseBetButton.interactable = false;
        }

        public void SetDecreaseBetButtonUnlocked()
        {
            _decreaseBetButton.interactable = true;
        }

        private static IEnumerator ResolveAfter(float seconds, Promise promise)
        {
            yield return new WaitForSeconds(seconds);
            promise.SafeResolve();
        }
    }
}
