/*
 * Drives the bomb counter widget: its animator states (hidden, shown, full, available, locked,
 * disabled, bounce and pulse), the count and cap labels, the fuze particles and the click hooks.
 * SetBombCounterLabels stores both counts and writes the labels directly. PlayPointsConsumed
 * instead animates the count label through a value tween whose updates arrive in
 * OnValueTweenChanged. During a tween, each new whole-number value updates _currentBombsCount and
 * plays a tick sound. Clicks either start the minigame through the injected signal or pass to
 * listeners through BombClicked and WoodPanelClicked.
 */
using System;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Assets.Scripts.Framework.Signals.MiniGames;
using PirateKings.Assets.Scripts.Framework.Signals.MiniGames.BombStrike;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Minigame.Bombstrike {
    public class BombsCounterView : View {
        const string FULL_CAPACITY_TRIGGER_NAME = "FullCap";
        const string COUNTER_IS_AVAILABLE_TRIGGER_NAME = "Available";
        const string LOCKED_COUNTER_TRIGGER_NAME = "Locked";
        const string CLICKED_COUNTER_TRIGGER_NAME = "Clicked";
        const string DISABLE_COUNTER_TRIGGER_NAME = "Disable";
        const string BOUNCE_COUNTER_TRIGGER_NAME = "Bounce";
        const string PULSE_COUNTER_TRIGGER_NAME = "Pulse";
        const string LOCKED_FEATURE_TEXT = "Unlocks on\nIsland {0}";
        const string DISABLED_FEATURE_TEXT = "Unavailable";
        const string INIT_STATE_TRIGGER_NAME = "ClientHold";
        const string GOT_SERVER_RESPONSE_TRIGGER_NAME = "ServerResponded";

        [Header("Counter UI")]
        [SerializeField]
        Button _counterButton;

        [Header("Counter Contents")]
        [SerializeField]
        TextMeshProUGUI _currentBombsCountText;

        [SerializeField]
        TextMeshProUGUI _bombsCountCapText;

        [SerializeField]
        TextMeshProUGUI _lockedFeatureText;

        [SerializeField]
        TextMeshProUGUI _disabledFeatureText;

        [SerializeField]
        ValueToTween _runningTextTween;

        [SerializeField]
        ParticleSystem _fuzeParticleSystem;

        [SerializeField]
        Animator _animator;

        int _currentBombsCount;
        int _bombsCap;

        [SerializeField]
        [Range(0.1f, 3f)]
        float _runningCounterTime = 0.5f;


        [Inject]
        public StartMiniGameBombStrikeSignal StartMiniGameBombStrikeSignal { get; set; }
        public int MinIslandLevelRequired { get; set; }

        public event Action BombClicked;
        public event Action WoodPanelClicked;
        public int CurrentBombsCount => _currentBombsCount;
        public Transform CounterButtonWorldTransform => _counterButton.gameObject.transform;


        protected override void Awake() {
            base.Awake();

            // Removing the handler before adding it keeps a single subscription on the tween.
            _runningTextTween.OnValueChanged -= OnValueTweenChanged;
            _runningTextTween.OnValueChanged += OnValueTweenChanged;
        }


        protected override void OnDestroy() {
            if (_runningTextTween != null) {
                _runningTextTween.OnValueChanged -= OnValueTweenChanged;
            }

            base.OnDestroy();
        }


        public void SetCounterVisualState(bool isFull) {
            _animator.TrySetTrigger(isFull ? FULL_CAPACITY_TRIGGER_NAME : COUNTER_IS_AVAILABLE_TRIGGER_NAME);
        }


        public void HideCounterBar() {
            _animator.TrySetTrigger(INIT_STATE_TRIGGER_NAME);
        }


        public void DisplayCounterBar() {
            _animator.TrySetTrigger(GOT_SERVER_RESPONSE_TRIGGER_NAME);
        }


        public void SetBombCounterLabels(BombStrikeBalanceData data) {
            // These stored counts are the baseline the tween compares against, so they should be
            // set before a consumption animation plays.
            _currentBombsCount = data.CurrentBombsAmount;
            _bombsCap = data.MaxBombsAmount;

            _bombsCountCapText.text = data.MaxBombsAmount.ToString();
            _currentBombsCountText.text = data.CurrentBombsAmount.ToString();
        }


        public void SetLockedCounter() {
            _animator.TrySetTrigger(LOCKED_COUNTER_TRIGGER_NAME);
            // MinIslandLevelRequired must be set first. For example, 4 gives "Unlocks on" and
            // "Island 4" on two lines.
            _lockedFeatureText.text = string.Format(LOCKED_FEATURE_TEXT, MinIslandLevelRequired);
        }


        public void SetDisabledCounter() {
            _animator.TrySetTrigger(DISABLE_COUNTER_TRIGGER_NAME);
            // Reuses the locked-feature label for the disabled message.
            _lockedFeatureText.text = DISABLED_FEATURE_TEXT;
        }


        public void OnClickWhenUnavailable() {
            _animator.TrySetTrigger(CLICKED_COUNTER_TRIGGER_NAME);
        }


        public void TurnOffFuzeParticles() {
            // The true argument also stops child systems, and StopEmittingAndClear removes
            // particles that are already alive.
            _fuzeParticleSystem.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
        }


        public void TurnOnFuzeParticles() {
            _fuzeParticleSystem.Play();
        }


        public void OnClickWhenCounterIsAvailable() {
            // Sends the start request with CounterBar as its trigger.
            StartMiniGameBombStrikeSignal.Dispatch(BombStrikeGameTrigger.CounterBar);
        }


        public void OnBombClicked() {
            BombClicked.SafeInvoke();
        }


        public void OnWoodPanelClicked() {
            WoodPanelClicked.SafeInvoke();
        }


        void OnValueTweenChanged(float currentValue) {
            // The cast truncates toward zero, so 2.9 shows as 2 and the label changes only when a
            // new whole number is reached.
            var runningCounterValue = (int)currentValue;
            var convertedRunningValueToSting = runningCounterValue.ToString();
            _currentBombsCountText.text = convertedRunningValueToSting;

            // The tick plays once for each distinct whole value, whether the count is going up or
            // down, despite the method's name.
            if (HasBombsBalanceValueIncreased(runningCounterValue)) {
                AudioManager.Instance.PlayFX(AudioManager.SoundFXType.ChristmasTournamentCounterTick);
            }
        }


        public void PlayPointsConsumed(int fromPoints, int toPoints) {
            // Counts the label from fromPoints to toPoints over _runningCounterTime, which the
            // inspector limits to 0.1–3 and which defaults to 0.5.
            _runningTextTween.Play(fromPoints, toPoints, _runningCounterTime, Easing.EaseType.EASE_OUT_BACK);
        }


        public void BounceCounter() {
            _animator.TrySetTrigger(BOUNCE_COUNTER_TRIGGER_NAME);
            AudioManager.Instance.PlayFX(AudioManager.SoundFXType.BombStrikeBombCounterFull);
        }


        public void PulseCounter() {
            _animator.TrySetTrigger(PULSE_COUNTER_TRIGGER_NAME);
        }


        bool HasBombsBalanceValueIncreased(int currentValue) {
            // Tests against the stored count and then overwrites it. For example, with 5 stored, a
            // value of 4 returns true and stores 4, and a second 4 returns false.
            var hasValueIncreased = _currentBombsCount != currentValue;
            _currentBombsCount = currentValue;
            return hasValueIncreased;
        }
    }
}
