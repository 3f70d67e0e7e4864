/*
 * Shows a message and a price that arrive as ready-made strings, and reports buy and close taps.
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
    /// Offers one premium package with its message and price.
    /// </summary>
    public class TriggeredPromoPopupView : View
    {
        [SerializeField] private Button _buyButton;
        [SerializeField] private Button _closeButton;
        [SerializeField] private TextMeshProUGUI _messageText;
        [SerializeField] private TextMeshProUGUI _priceText;

        public event Action BuyButtonClicked;
        public event Action CloseButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            _buyButton.onClick.AddListener(() => BuyButtonClicked.SafeInvoke());
            _closeButton.onClick.AddListener(() => CloseButtonClicked.SafeInvoke());
        }

        public void InitializeView(string message, string price)
        {
            // Both strings go in untouched, so any currency symbol or number formatting must
            // already be in them; calling again replaces both.
            _messageText.text = message;
            _priceText.text = price;
        }
    }
}
