/*
 * Fills in a mission card's title, timer, background and grand-prize row, plays its show and hide
 * animations, and passes back and info button presses on as events. Grand-prize gifts are shown by
 * turning on one object per gift type, and for each type the code decides whether a plus sign
 * appears before it. Each Play...Animation call creates a fresh promise. That promise stays
 * pending until the matching On...AnimationEnd method runs, or resolves at once when the animator
 * trigger cannot be set. The end callback must therefore come after its Play call.
 */
using System;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.Framework.Helpers.CashDisplay;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.Helpers;
using PirateKings.Utils;
using RSG;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine.UI;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views.MissionCard
{
    public class MissionCardView : View
    {
        /// <summary>
        /// Hour cap handed to the shared timer formatter along with the remaining seconds.
        /// </summary>
        private const int MAX_HOURS_TO_DISPLAY = 24;
        private const string HIDE_TRIGGER = "Hide";
        private const string SHOW_TRIGGER = "Show";

        [Header("GrandPrize", order = 1)]
        [SerializeField]
        private TextMeshProUGUI _missionCardTitle;

        [Header("Spins", order = 2)]
        [SerializeField]
        private TextMeshProUGUI _grandPrizeSpinsText;

        [SerializeField]
        private GameObject _grandPrizeSpins;

        [Header("Cash", order = 2)]
        [SerializeField]
        private CashDisplayer _grandPrizeCashText;

        [SerializeField]
        private GameObject _grandPrizeCash;

        [SerializeField]
        private GameObject _grandPrizeCashPlus;

        [Header("Shields", order = 2)]
        [SerializeField]
        private TextMeshProUGUI _grandPrizeShieldsText;

        [SerializeField]
        private GameObject _grandPrizeShields;

        [SerializeField]
        private GameObject _grandPrizeShieldsPlus;

        [Header("DailyCoins", order = 2)]
        [SerializeField]
        private TextMeshProUGUI _grandPrizeDailyCoinsText;

        [SerializeField]
        private GameObject _grandPrizeDailyCoins;

        [SerializeField]
        private GameObject _grandPrizeDailyCoinsPlus;

        [Header("Cards Pack", order = 2)]
        [SerializeField]
        private TextMeshProUGUI _grandPrizeCardsPackText;

        [SerializeField]
        private GameObject _grandPrizeCardsPack;

        [SerializeField]
        private GameObject _grandPrizeCardsPackPlus;

        [Header("Other")]
        [SerializeField]
        private TextMeshProUGUI _timerText;

        [SerializeField]
        private Animator _animator;

        [SerializeField]
        private Button _backButton;

        [SerializeField]
        private Image _backgroundImage;

        /// <summary>
        /// Replaced on every PlayShowCardAnimation call, and OnShowCardAnimationEnd resolves only
        /// the current one, so a promise from an earlier call is no longer reachable from this
        /// view.
        /// </summary>
        private Promise _promiseShowAnimationEnded;
        private Promise _promiseHideAnimationEnded;

        /// <summary>
        /// Raised by OnBackButtonClicked and OnInfoButtonClicked; the view does nothing else on
        /// these presses.
        /// </summary>
        public event Action BackButtonClicked;
        public event Action InfoButtonClicked;

        public void SetMissionCardTitle(string text)
        {
            _missionCardTitle.text = text;
        }

        /// <summary>
        /// Each entry is placed on its own, but the whole dictionary is passed along so every gift
        /// can see which other types are present. Objects are only switched on here, so a gift type
        /// absent from this dictionary keeps whatever active state it already had.
        /// </summary>
        public void SetGrandPrizeValuableGifts(
            System.Collections.Generic.Dictionary<MissionValuableType, MissionValuableGift> grandPrizeGifts)
        {
            foreach (var grandPrizeGift in grandPrizeGifts)
            {
                SetGrandPrizeValuableGift(grandPrizeGift.Value, grandPrizeGifts);
            }
        }

        /// <summary>
        /// The display order is Spins, Cash, DailyCoin, Shield, CardsPack, and each type passes the
        /// types ahead of it to SetShowPlus. Its plus sign shows only when one of those types is
        /// also in the dictionary. Example: with Cash and Shield, Cash checks Spins and hides its
        /// plus, while Shield checks Spins, Cash and DailyCoin, finds Cash and shows its plus.
        /// </summary>
        private void SetGrandPrizeValuableGift(
            MissionValuableGift missionValuableGift, 
            System.Collections.Generic.Dictionary<MissionValuableType, MissionValuableGift> grandPrizeGifts)
        {
            // A gift type with no case here is ignored and shows nothing.
            switch (missionValuableGift.Type)
            {
                // Spins has no plus object, since no type comes before it.
                case MissionValuableType.Spins:
                    _grandPrizeSpinsText.text = missionValuableGift.Amount.ToString();
                    _grandPrizeSpins.SetActive(true);
                    break;

                case MissionValuableType.Cash:
                    _grandPrizeCashText.DisplayCash(missionValuableGift.Amount);
                    _grandPrizeCash.SetActive(true);
                    SetShowPlus(MissionValuableType.Spins);
                    break;

                case MissionValuableType.DailyCoin:
                    _grandPrizeDailyCoinsText.text = missionValuableGift.Amount.ToString();
                    _grandPrizeDailyCoins.SetActive(true);
                    SetShowPlus(MissionValuableType.Spins, MissionValuableType.Cash);
                    break;

                case MissionValuableType.Shield:
                    _grandPrizeShieldsText.text = missionValuableGift.Amount.ToString();
                    _grandPrizeShields.SetActive(true);
                    SetShowPlus(MissionValuableType.Spins, MissionValuableType.Cash, MissionValuableType.DailyCoin);
                    break;
                case MissionValuableType.CardsPack:
                    _grandPrizeCardsPackText.text = missionValuableGift.Amount.ToString();
                    _grandPrizeCardsPack.SetActive(true);
                    SetShowPlus(MissionValuableType.Spins, MissionValuableType.Cash, MissionValuableType.DailyCoin, MissionValuableType.Shield);
                    break;
            }

            // Local function that reads missionValuableGift and grandPrizeGifts from the enclosing
            // call; its switch picks the plus object for the same type the outer switch handled.
            void SetShowPlus(params MissionValuableType[] missionValuableTypes)
            {
                var showPlus = AnyCheck();

                switch (missionValuableGift.Type)
                {
                    case MissionValuableType.Cash:
                        _grandPrizeCashPlus.SetActive(showPlus);
                        break;

                    case MissionValuableType.DailyCoin:
                        _grandPrizeDailyCoinsPlus.SetActive(showPlus);
                        break;

                    case MissionValuableType.Shield:
                        _grandPrizeShieldsPlus.SetActive(showPlus);
                        break;
                    case MissionValuableType.CardsPack:
                        _grandPrizeCardsPackPlus.SetActive(showPlus);
                        break;
                }
                
                bool AnyCheck()
                {
                    // Reads the first element without a length check, so each caller must pass at
                    // least one type, as all four call sites do.
                    var containsAny = grandPrizeGifts.ContainsKey(missionValuableTypes[0]);
                    for (var i = 1; i < missionValuableTypes.Length; i++)
                    {
                        containsAny = containsAny || grandPrizeGifts.ContainsKey(missionValuableTypes[i]);
                    }

                    return containsAny;
                }
                
            }
            
        }

        public void SetTimerText(int remainingSeconds)
        {
            var theText = TimersTimeDefaultFormatHelper.GetFormatedTime(remainingSeconds, MAX_HOURS_TO_DISPLAY);
            _timerText.text = theText;
        }

        /// <summary>
        /// Triggers the animation when the missions shows up.
        /// </summary>
        /// <returns>The promise is resolved when the animation is played</returns>
        public IPromise PlayShowCardAnimation()
        {
            _promiseShowAnimationEnded = new Promise();

            // When the trigger cannot be set, the promise is resolved here, so callers chained on
            // it continue without waiting for OnShowCardAnimationEnd.
            if (!_animator.TrySetTrigger(SHOW_TRIGGER))
            {
                _promiseShowAnimationEnded.SafeResolve();
            }

            return _promiseShowAnimationEnded;
        }

        /// <summary>
        /// Triggers the animation when the missions hides.
        /// </summary>
        /// <returns>The promise is resolved when the animation is played</returns>
        public IPromise PlayHideCardAnimation()
        {
            _promiseHideAnimationEnded = new Promise();

            // Same fallback as the show animation: a trigger that cannot be set resolves the hide
            // promise at once.
            if (!_animator.TrySetTrigger(HIDE_TRIGGER))
            {
                _promiseHideAnimationEnded.SafeResolve();
            }

            return _promiseHideAnimationEnded;
        }

        /// <summary>
        /// Must follow PlayShowCardAnimation, which creates the promise this resolves.
        /// </summary>
        public void OnShowCardAnimationEnd()
        {
            _promiseShowAnimationEnded.SafeResolve();
        }

        public void OnHideCardAnimationEnd()
        {
            _promiseHideAnimationEnded.SafeResolve();
        }

        public void OnBackButtonClicked()
        {
            BackButtonClicked.SafeInvoke();
        }

        public void OnInfoButtonClicked()
        {
            InfoButtonClicked.SafeInvoke();
        }

        public void SetBackgroundImage(Sprite backgroundSprite)
        {
            // A null sprite leaves the current background unchanged rather than clearing it.
            if (backgroundSprite == null)
            {
                return;
            }
            _backgroundImage.sprite = backgroundSprite;
        }
    }
}
