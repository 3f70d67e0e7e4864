/*
 * Keeps its own copies of four resource counts. InitializeStatusBar sets them, and each claim
 * method raises one count before any animation runs; ShowValues writes all four to the labels.
 * Each claim starts a PlayClaimed coroutine that marks the resource as playing, fires its animator
 * trigger, waits a set time, then clears the flag, refreshes every label, runs the optional
 * callback and raises ClaimAnimationEnded. The labels therefore lag the counts until a coroutine
 * finishes or ImmediateStop runs.
 */
using System;
using System.Collections;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Framework.DataTypes.Store;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views.Player
{
    /// <summary>
    /// The player's cash, spins, daily coins and shields. A claim plays its resource's animation
    /// and shows the new total when the animation ends; one animation runs per resource.
    /// </summary>
    public class PlayerResourcesStatusBarView : View
    {
        private const string CASH_CLAIMED_TRIGGER = "CashClaimed";
        private const string SPINS_CLAIMED_TRIGGER = "SpinsClaimed";
        private const string DAILY_COIN_CLAIMED_TRIGGER = "DailyCoinClaimed";
        private const string SHIELD_CLAIMED_TRIGGER = "ShieldClaimed";
        private const string IMPOSSIBLE_TO_CLAIM_SHIELD_TRIGGER = "ImpossibleToClaimShield";

        [SerializeField] private Animator _animator;
        [SerializeField] private TextMeshProUGUI _cashText;
        [SerializeField] private TextMeshProUGUI _spinsText;
        [SerializeField] private TextMeshProUGUI _dailyCoinsText;
        [SerializeField] private TextMeshProUGUI _shieldsText;
        /// <summary>
        /// Seconds each claim coroutine waits before showing the totals; the animation's real
        /// length is never read.
        /// </summary>
        [SerializeField] private float _claimAnimationDuration = 1f;

        /// <summary>
        /// While a claim plays, the counts can run ahead of the labels, because ShowValues is the
        /// only place they reach the text.
        /// </summary>
        private long _cash;
        private int _spins;
        private int _dailyCoins;
        private int _shields;

        public event Action<PlayerResourceType> ClaimAnimationEnded;

        /// <summary>
        /// Each flag is true from the start of a claim of that resource until its coroutine ends or
        /// ImmediateStop runs; shields have no flag.
        /// </summary>
        public bool IsPlayingCashAnimation { get; private set; }
        public bool IsPlayingSpinsAanimation { get; private set; }
        public bool IsPlayingDailyCoinAnimation { get; private set; }

        public void InitializeStatusBar(long cash, int spins, int dailyCoins, int shields)
        {
            _cash = cash;
            _spins = spins;
            _dailyCoins = dailyCoins;
            _shields = shields;
            ShowValues();
        }

        public void PlayCashClaimed(int amount)
        {
            // The int is added to the long total at once, but the label keeps the old value until
            // the coroutine runs ShowValues. For example, 1000 cash plus 250 still shows 1000
            // during the wait, then 1250.
            _cash += amount;
            StartCoroutine(PlayClaimed(PlayerResourceType.Cash, CASH_CLAIMED_TRIGGER, null));
        }

        public void PlaySpinsClaimed(int amount)
        {
            _spins += amount;
            StartCoroutine(PlayClaimed(PlayerResourceType.Spins, SPINS_CLAIMED_TRIGGER, null));
        }

        public void PlayDailyCoinClaimed(int amount)
        {
            _dailyCoins += amount;
            StartCoroutine(PlayClaimed(PlayerResourceType.SlotMachineCoin, DAILY_COIN_CLAIMED_TRIGGER, null));
        }

        public void ShowShieldClaimed(int amount, Action onShown)
        {
            _shields += amount;
            // Only the shield claim passes a callback; it runs after the labels refresh and before
            // ClaimAnimationEnded.
            StartCoroutine(PlayClaimed(PlayerResourceType.Shield, SHIELD_CLAIMED_TRIGGER, onShown));
        }

        public void PlayImpossibleToClaimShieldAnimation()
        {
            // Only fires the trigger: it changes no count or flag and starts no coroutine, so
            // ClaimAnimationEnded isn't raised for it.
            _animator.TrySetTrigger(IMPOSSIBLE_TO_CLAIM_SHIELD_TRIGGER);
        }

        /// <summary>
        /// Every running animation stops and the totals show at once; no end is reported.
        /// </summary>
        public void ImmediateStop()
        {
            // Stopping the coroutines also drops their pending callbacks, so a shield claim's
            // onShown never runs if it is stopped here.
            StopAllCoroutines();
            IsPlayingCashAnimation = false;
            IsPlayingSpinsAanimation = false;
            IsPlayingDailyCoinAnimation = false;
            ShowValues();
        }

        private IEnumerator PlayClaimed(PlayerResourceType resource, string trigger, Action onShown)
        {
            // The flag is set before the trigger so that anything checking the IsPlaying
            // properties sees it for the whole wait.
            SetPlaying(resource, true);
            _animator.TrySetTrigger(trigger);
            yield return new WaitForSeconds(_claimAnimationDuration);
            SetPlaying(resource, false);
            ShowValues();
            // onShown runs before ClaimAnimationEnded, so the shield caller's follow-up sees the
            // refreshed labels first.
            onShown.SafeInvoke();
            ClaimAnimationEnded.SafeInvoke(resource);
        }

        private void SetPlaying(PlayerResourceType resource, bool isPlaying)
        {
            // Shield, like any other type without a case, changes no flag.
            switch (resource)
            {
                case PlayerResourceType.Cash:
                    IsPlayingCashAnimation = isPlaying;
                    break;
                case PlayerResourceType.Spins:
                    IsPlayingSpinsAanimation = isPlaying;
                    break;
                case PlayerResourceType.SlotMachineCoin:
                    IsPlayingDailyCoinAnimation = isPlaying;
                    break;
            }
        }

        private void ShowValues()
        {
            // ToString with no format writes plain digits without separators, for example 1250
            // rather than 1,250.
            _cashText.text = _cash.ToString();
            _spinsText.text = _spins.ToString();
            _dailyCoinsText.text = _dailyCoins.ToString();
            _shieldsText.text = _shields.ToString();
        }
    }
}
