/*
 * Keeps the prize bar's per-type totals and opens the bar when prizes first appear.
 * InitializePrizeBar loads existing unclaimed prizes without animation and snaps the bar open.
 * After that, each BombStrikeDisplayPrizeSignal adds one prize with a counting animation, first
 * playing the open animation if the bar held nothing. Opening is tracked by a promise that is
 * resolved by an animator event for the open state, or at once if the open trigger can't be set.
 * The lookup has entries only for Cash and Spins, so prizes of any other type are ignored.
 */
using System;
using System.Collections.Generic;
using Experiments.PirateKings.Animation;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Assets.Scripts.Framework.Signals.MiniGames.BombStrike;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Utils;
using RSG;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Framework.Views.Minigame.Bombstrike {
    public class BombStrikePrizeBarView : View {
        const string OPEN_BAR_TRIGGER_NAME = "OpenPrizesBar";
        const string INSTANT_OPEN_BAR_TRIGGER_NAME = "InstantOpenPrizesBar";
        const string BAR_IS_OPEN_STATE_NAME = "PrizesBarIsOpen";

        [SerializeField]
        BombStrikePrizeBarItemView _cashItemView;

        [SerializeField]
        BombStrikePrizeBarItemView _spinsItemView;

        [SerializeField]
        BombStrikePrizeBarItemView _dailyCoinsItemView;

        [SerializeField]
        Animator _animator;

        Dictionary<PrizeType, BombStrikePrizeBarItemView> _prizeItemsByType;
        Promise _openBarPromise;
        AnimatorEventTriggersController _animatorTriggerController;

        bool _containsUnclaimedPrizes;


        [Inject]
        public BombStrikeDisplayPrizeSignal BombStrikeDisplayPrizeSignal { get; set; }


        void InitializeItemsDictionary() {
            _prizeItemsByType = new Dictionary<PrizeType, BombStrikePrizeBarItemView>
            {
                { PrizeType.Cash, _cashItemView },
                { PrizeType.Spins, _spinsItemView },
            };
        }


        protected override void Awake() {
            base.Awake();

            SubscribeToAnimationEvents();
            InitializeItemsDictionary();
            // Listening starts in Awake, so a prize signalled before InitializePrizeBar still
            // updates the bar and can open it.
            BombStrikeDisplayPrizeSignal.AddListener(UpdatePrizeBar);
        }


        protected override void OnDestroy() {
            if (_animatorTriggerController != null) {
                _animatorTriggerController.Dispose();
            }

            BombStrikeDisplayPrizeSignal.RemoveListener(UpdatePrizeBar);
            base.OnDestroy();
        }


        public void InitializePrizeBar(List<BombStrikePrizeData> prizes) {
            InitializePrizesValues();

            // A null or empty list leaves the bar closed and the flag false, so the first
            // signalled prize opens it.
            _containsUnclaimedPrizes = prizes != null && prizes.Count > 0;
            if (!_containsUnclaimedPrizes) {
                return;
            }

            for (var i = 0; i < prizes.Count; i++) {
                var prize = prizes[i];
                UpdatePrizeValues(prize, false);
            }

            OpenPrizeBarImmediate();
        }


        public void UpdatePrizeBar(BombStrikePrizeDisplayData displayData) {
            var prizeData = displayData.PrizeData;
            // The flag turns true as soon as opening starts, so later prizes are added at once
            // rather than waiting for the open promise, and a second opening is not requested.
            if (_containsUnclaimedPrizes) {
                UpdatePrizeValues(prizeData, true);
            } else {
                _containsUnclaimedPrizes = true;
                OpenPrizeBar().Then(() => UpdatePrizeValues(prizeData, true));
            }
        }


        void InitializePrizesValues() {
            foreach (var prizeItemView in _prizeItemsByType) {
                prizeItemView.Value.UpdatePrizeValue(0, false);
            }
        }


        void UpdatePrizeValues(BombStrikePrizeData prizeData, bool animate) {
            // A type without an item in the lookup is skipped silently.
            if (!_prizeItemsByType.ContainsKey(prizeData.Type)) {
                return;
            }

            var prizeBarItemView = _prizeItemsByType[prizeData.Type];
            prizeBarItemView.UpdatePrizeValue(prizeData.Amount, animate);
        }


        void OpenPrizeBarImmediate() {
            _animator.TrySetTrigger(INSTANT_OPEN_BAR_TRIGGER_NAME);
        }


        IPromise OpenPrizeBar() {
            // While an opening is still pending, the same promise is returned, so concurrent
            // callers share one animation.
            if (_openBarPromise.IsPending()) {
                return _openBarPromise;
            }

            _openBarPromise = new Promise();
            PlayOpenAnimation();
            return _openBarPromise;
        }


        void SubscribeToAnimationEvents() {
            // Registers OnPrizesBarIsOpen to run for the PrizesBarIsOpen animator state; the
            // controller is disposed in OnDestroy.
            var openBarAnimatorData = new AnimatorEventTriggerData(BAR_IS_OPEN_STATE_NAME, null, OnPrizesBarIsOpen);
            var animatorEvents = new[] { openBarAnimatorData };
            _animatorTriggerController = new AnimatorEventTriggersController(_animator, animatorEvents);
        }


        void PlayOpenAnimation() {
            if (!_animator.TrySetTrigger(OPEN_BAR_TRIGGER_NAME)) {
                // If the trigger can't be set, no state event will arrive, so the promise is
                // resolved here so that pending prize updates don't stall.
                OnPrizesBarIsOpen();
            }
        }


        void OnPrizesBarIsOpen() {
            _openBarPromise.SafeResolve();
        }
    }
}
