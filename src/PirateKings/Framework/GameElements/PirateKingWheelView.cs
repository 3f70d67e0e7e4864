using System;
using System.Collections;
using MideRel;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Views;
using RSG;
using TMPro;
using UnityEngine;

namespace PirateKings.Framework.GameElements
{
    /// <summary>
    /// The bet wheel: its segments show the current stake tier's pay-outs, and its badge the stake
    /// while it is raised. A spin turns it until it lands on the slot the server picked, after its
    /// spin time: the fast-spin time while the player's spins are above the fast-spin minimum.
    /// </summary>
    public class PirateKingWheelView : MonoBehaviour, IPirateKingsWheel
    {
        private const string BET_INCREASED_TRIGGER_NAME = "bet_increased";
        private const string BET_DECREASED_TRIGGER_NAME = "bet_decreased";

        [SerializeField] private WheelBetSegmentView[] _segments;
        [SerializeField] private GameObject _multiplierBadge;
        [SerializeField] private TextMeshProUGUI _multiplierBadgeText;
        [SerializeField] private Animator _animator;
        [SerializeField] private float _spinTimeSecs = 2f;

        private bool _isFeatureFlagOn;
        private float _spinStartTime;

        public event Action<bool> StartSpinning;
        public event Action<WheelSegmentEconomy> EndSpinning;

        public bool IsSpinning { get; private set; }

        public WheelBetMultiplier CurrentMultiplier { get; private set; }

        public void StartSpin(bool isAutoSpin)
        {
            IsSpinning = true;
            _spinStartTime = Time.time;
            StartSpinning.SafeInvoke(isAutoSpin);
        }

        public void StopOnSlot(WheelSegmentEconomy economy)
        {
            StartCoroutine(StopAfterSpinTime(economy));
        }

        /// <summary>
        /// Stops a spin that has no result, without landing.
        /// </summary>
        public void CancelSpin()
        {
            IsSpinning = false;
        }

        private IEnumerator StopAfterSpinTime(WheelSegmentEconomy economy)
        {
            var fastSpinController = JellyServiceLocator.FastSpinController;
            bool spinFast = fastSpinController.IsFeatureFlagEnabled && fastSpinController.ShouldSpinFast(GameManager.Instance.Spins);
            float spinTime = spinFast ? fastSpinController.MinSpinTimeSecs : _spinTimeSecs;
            while (Time.time - _spinStartTime < spinTime)
            {
                yield return null;
            }

            IsSpinning = false;
            EndSpinning.SafeInvoke(economy);
        }

        /// <summary>
        /// Segment i shows economy i of the tier; the promise resolves once the segments are set and, with the effect,
        /// once the switch has played.
        /// </summary>
        public IPromise UpdateWheel(WheelBetMultiplier multiplier, bool withEffect, bool betWasIncreased, bool isFeatureFlagOn)
        {
            if (withEffect)
            {
                JellyServiceLocator.AnimationsEventBus.ReportWheelSwitchAnimationStarted();
            }

            CurrentMultiplier = multiplier;
            _isFeatureFlagOn = isFeatureFlagOn;
            WheelSegmentEconomy[] economies = multiplier.WheelSegmentEconomies;
            for (int i = 0; i < _segments.Length && i < economies.Length; i++)
            {
                _segments[i].SetEconomy(economies[i]);
            }

            SetMultiplierBadge(multiplier.Multiplier, withEffect, isFeatureFlagOn);
            if (withEffect)
            {
                var promise = new Promise();
                StartCoroutine(PlaySwitch(betWasIncreased ? BET_INCREASED_TRIGGER_NAME : BET_DECREASED_TRIGGER_NAME, promise));
                return promise;
            }

            return Promise.Resolved();
        }

        private IEnumerator PlaySwitch(string trigger, Promise promise)
        {
            _animator.TrySetTrigger(trigger);
            do
            {
                yield return null;
            }
            while (_animator.IsPlaying(trigger));

            JellyServiceLocator.AnimationsEventBus.ReportWheelSwitchAnimationEnded();
            promise.Resolve();
        }

        /// <summary>
        /// The wheel takes the new island's tier, then hands the server's response on.
        /// </summary>
        public void AdjustToIsland(PlayerIsland island, WheelBetMultiplier economy, bool immediate, Promise<FinishIslandResponse> promise, FinishIslandResponse response)
        {
            UpdateWheel(economy, !immediate, false, _isFeatureFlagOn).Done(() => promise.Resolve(response));
        }

        /// <summary>
        /// The badges show only with the bet-wheel flag on and a stake above 1x.
        /// </summary>
        public void SetMultiplierBadge(int multiplier, bool withEffects, bool isFeatureFlagOn)
        {
            bool showBadge = isFeatureFlagOn && multiplier > 1;
            _multiplierBadge.SetActive(showBadge);
            _multiplierBadgeText.text = "x" + multiplier;
            foreach (WheelBetSegmentView segment in _segments)
            {
                if (showBadge)
                {
                    segment.ShowMultiplierBadge(multiplier);
                }
                else
                {
                    segment.HideMultiplierBadge();
                }
            }
        }

        public void FakeBadgeRemovalOnSegments()
        {
            foreach (WheelBetSegmentView segment in _segments)
            {
                segment.HideMultiplierBadge();
            }
        }
    }
}
