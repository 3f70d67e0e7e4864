/*
 * Plays the prize-claim animation on the main screen after a bomb strike game. Play adds up the
 * prizes of each type and writes the cash, spins and daily coins totals into their texts, then
 * fires the claim trigger. A controller made in Awake watches that trigger and calls
 * OnClaimAnimationEnded when the animation ends. That method sets the cash and spin bars from the
 * player's latest state and resolves the promise Play returned. When the trigger cannot be set,
 * the same end step runs at once, so the promise is always resolved either way.
 */
using System.Collections.Generic;
using Experiments.PirateKings.Animation;
using MideRel;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.Framework.Helpers;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Utils;
using RSG;
using TMPro;
using UnityEngine;

namespace PirateKings.Framework.Managers.MiniGames.BombStrike
{
    /// <summary>
    /// On the main screen after a bomb strike game: shows the claimed totals per prize type and
    /// flies them to the counters, which then show the player's latest cash and spins.
    /// </summary>
    public class BombStrikeClaimPrizeAnimation : MonoBehaviour, IBombStrikeClaimPrizeAnimation
    {
        private const string CLAIM_TRIGGER_NAME = "ClaimPrizes";

        [SerializeField]
        private Animator _animator;

        [SerializeField]
        private TextMeshProUGUI _cashAmountText;

        [SerializeField]
        private TextMeshProUGUI _spinsAmountText;

        [SerializeField]
        private TextMeshProUGUI _dailyCoinsAmountText;

        /// <summary>
        /// Made in Awake for the claim trigger and disposed in OnDestroy.
        /// </summary>
        private AnimatorEventTriggersController _animatorTriggerController;
        /// <summary>
        /// Each call to Play makes a new promise here, and the end callback resolves whichever
        /// promise is stored at that moment.
        /// </summary>
        private Promise _claimAnimationEnded;

        private void Awake()
        {
            // No start callback; only the end of the claim animation is handled.
            var claimAnimationData = new AnimatorEventTriggerData(CLAIM_TRIGGER_NAME, null, OnClaimAnimationEnded);
            _animatorTriggerController = new AnimatorEventTriggersController(_animator, new[] { claimAnimationData });
        }

        private void OnDestroy()
        {
            _animatorTriggerController.Dispose();
        }

        /// <summary>
        /// No prizes resolve at once. Prizes of one type are added up, so two cash prizes of 100
        /// show 200.
        /// </summary>
        public IPromise Play(IList<BombStrikePrizeData> prizes)
        {
            // Nothing to show, so the promise is resolved without touching the texts or the
            // animator.
            if (prizes == null || prizes.Count == 0)
            {
                return Promise.Resolved();
            }

            // Cash goes through the K/M formatter; spins and daily coins are shown as plain
            // numbers. With cash 100 and 250 and one spin prize of 5, the texts get the formatted
            // 350, "5" and "0".
            _cashAmountText.text = CashAmountFormatHelper.GetStringForAmountKM(GetTotalAmount(prizes, PrizeType.Cash));
            _spinsAmountText.text = GetTotalAmount(prizes, PrizeType.Spins).ToString();
            _dailyCoinsAmountText.text = GetTotalAmount(prizes, PrizeType.DailyCoins).ToString();

            _claimAnimationEnded = new Promise();
            // Without the trigger no end event would come, so the end step is run here directly
            // and the promise still resolves.
            if (!_animator.TrySetTrigger(CLAIM_TRIGGER_NAME))
            {
                OnClaimAnimationEnded();
            }

            return _claimAnimationEnded;
        }

        /// <summary>
        /// Adds the amounts of every prize of the given type; a type with no prizes gives 0.
        /// </summary>
        private static long GetTotalAmount(IList<BombStrikePrizeData> prizes, PrizeType prizeType)
        {
            long totalAmount = 0;
            foreach (var prize in prizes)
            {
                if (prize.Type == prizeType)
                {
                    totalAmount += prize.Amount;
                }
            }

            return totalAmount;
        }

        private void OnClaimAnimationEnded()
        {
            // The bars show the latest player state rather than the claimed totals, so they end on
            // the player's real cash and spins. Daily coins are not sent to any bar here.
            var playerState = JellyServiceLocator.CkmClient.LatestPlayerImage;
            JellySingletonHolder<GUIManager, GUIManager>.Instance.UpdateCash(playerState.Cash, true, false);
            JellySingletonHolder<SpinBar, SpinBar>.Instance.UpdateSpinsBarVisual(playerState.Spins, true);
            _claimAnimationEnded.SafeResolve();
        }
    }
}
