/*
 * SetEconomy only stores the economy and announces it. The icon, amount and stake badge each
 * change only through their own methods, which whoever handles EconomyChanged or the view's owner
 * must call.
 */
using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Framework.Views
{
    /// <summary>
    /// One segment of the bet wheel: its pay-out's icon and amount, and the stake badge shown
    /// while a raised bet is on.
    /// </summary>
    public class WheelBetSegmentView : View
    {
        [SerializeField] private Image _icon;
        [SerializeField] private TextMeshProUGUI _amountText;
        [SerializeField] private GameObject _multiplierBadge;
        [SerializeField] private TextMeshProUGUI _multiplierBadgeText;

        public event Action<WheelSegmentEconomy> EconomyChanged;

        public WheelSegmentEconomy Economy { get; private set; }

        public void SetEconomy(WheelSegmentEconomy economy)
        {
            Economy = economy;
            // Raised on every call, even when the same economy is set again.
            EconomyChanged.SafeInvoke(economy);
        }

        public void SetIcon(Sprite icon)
        {
            _icon.sprite = icon;
        }

        public void SetAmountText(string amount)
        {
            _amountText.text = amount;
        }

        public void ShowMultiplierBadge(int multiplier)
        {
            // Example: 3 shows "x3".
            _multiplierBadgeText.text = "x" + multiplier;
            _multiplierBadge.SetActive(true);
        }

        public void HideMultiplierBadge()
        {
            _multiplierBadge.SetActive(false);
        }
    }
}
