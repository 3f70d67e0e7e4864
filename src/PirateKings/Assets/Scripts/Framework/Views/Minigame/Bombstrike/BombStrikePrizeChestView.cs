/*
 * A chest at one prize slot that sends its prize to the prize bar once, either when tapped or
 * after a timeout that starts when its reveal finishes. InitChestData must run before collection,
 * because the dispatched display data is built there. PlayShowChestsAnimation starts the reveal,
 * and a trigger that TrySetTrigger can't set counts as an immediate reveal. _prizeCollected lets
 * CollectPrize act only once, so a tap and the timeout can both fire without a second dispatch.
 */
using System;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Assets.Scripts.Framework.Signals.MiniGames.BombStrike;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Framework.Services;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views.Minigame.Bombstrike {
    public class BombStrikePrizeChestView : View {
        const string CHEST_ANIMATOR_AT_SEA_TRIGGER = "Sea";
        const string CHEST_ANIMATOR_ON_LAND_TRIGGER = "Land";
        const string PRIZE_COLLECTED_TRIGGER = "Collected";
        const float COLLECT_PRIZE_TIMEOUT = 5f;

        [SerializeField]
        Animator _animator;

        [SerializeField]
        BoxCollider _collider;

        [SerializeField]
        public PrizeType PrizeType;
        Transform _location;

        BombStrikePrizeData _prizeData;

        BombStrikePrizeDisplayData _prizeDisplayData;

        [Inject]
        public BombStrikeDisplayPrizeSignal BombStrikeDisplayPrizeSignal { get; set; }
        [Inject]
        public ICoroutineService CoroutineService { get; set; }

        bool _prizeCollected;


        public void InitChestData(BombStrikePrizeData prizeData, Transform location) {
            _location = location;
            // Copies the type and amount into a new object rather than keeping the caller's
            // instance.
            _prizeData = new BombStrikePrizeData(prizeData.Type, prizeData.Amount);
            _prizeDisplayData = new BombStrikePrizeDisplayData(_prizeData, _location);
        }


        public void OnChestClicked() {
            CollectPrize();
        }


        public void OnChestRevealAnimationCompleted() {
            if (_prizeCollected) {
                return;
            }

            // Collects automatically after COLLECT_PRIZE_TIMEOUT if the player has not tapped.
            // CollectPrize ignores this call if a tap got there first.
            CoroutineService.WaitFor(COLLECT_PRIZE_TIMEOUT).Done(CollectPrize);
        }


        public void PlayShowChestsAnimation(bool isAtSea) {
            var trigger = isAtSea ? CHEST_ANIMATOR_AT_SEA_TRIGGER : CHEST_ANIMATOR_ON_LAND_TRIGGER;
            if (!_animator.TrySetTrigger(trigger)) {
                OnChestRevealAnimationCompleted();
            }
        }


        void CollectPrize() {
            if (_prizeCollected) {
                return;
            }

            _prizeCollected = true;
            _collider.enabled = false;
            _animator.TrySetTrigger(PRIZE_COLLECTED_TRIGGER);
            BombStrikeDisplayPrizeSignal.Dispatch(_prizeDisplayData);
        }
    }
}
