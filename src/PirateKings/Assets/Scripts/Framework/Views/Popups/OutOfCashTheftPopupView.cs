/*
 * Builds a single message from a theft news item and reports taps on the OK button.
 */
using System;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.Helpers;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Popups
{
    /// <summary>
    /// Tells the player, short of cash for a bet, who just stole how much from them.
    /// </summary>
    public class OutOfCashTheftPopupView : View
    {
        [SerializeField] private Button _okButton;
        [SerializeField] private TextMeshProUGUI _messageText;

        public event Action OkButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            _okButton.onClick.AddListener(() => OkButtonClicked.SafeInvoke());
        }

        public void InitializeView(NewsItem theft)
        {
            // The shared format string gets the thief's name first and the formatted stolen amount
            // second. theft, its ByWhom and its StealData must all be set, or this line throws.
            _messageText.text = string.Format(PirateKingStrings.ActionPopup.JustStoleFromYouFormat, theft.ByWhom.Name,
                CashAmountFormatHelper.GetStringForAmountWithPeriod(theft.StealData.StolenAmount));
        }
    }
}
