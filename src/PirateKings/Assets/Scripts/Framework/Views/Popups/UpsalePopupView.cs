/*
 * Shows two price strings side by side and reports buy and close taps; it formats nothing itself.
 */
using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Popups
{
    /// <summary>
    /// Offers a bigger package in place of the one the player chose, each with its price.
    /// </summary>
    public class UpsalePopupView : View
    {
        [SerializeField] private Button _buyButton;
        [SerializeField] private Button _closeButton;
        [SerializeField] private TextMeshProUGUI _upsalePriceText;
        [SerializeField] private TextMeshProUGUI _originalPriceText;

        public event Action BuyButtonClicked;
        public event Action CloseButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            _buyButton.onClick.AddListener(() => BuyButtonClicked.SafeInvoke());
            _closeButton.onClick.AddListener(() => CloseButtonClicked.SafeInvoke());
        }

        /// <summary>
        /// Argument order matters: the first string goes to the upsale label and the second to the
        /// original-price label, so swapping them would put each price under the other package.
        /// </summary>
        public void InitializeView(string upsalePrice, string originalPrice)
        {
            _upsalePriceText.text = upsalePrice;
            _originalPriceText.text = originalPrice;
        }
    }
}
