/*
 * Shows the powerup's multiplier and price, hands its icon object to outside code, and reports buy
 * and close taps. The buy button can be disabled on its own while close stays usable.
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
    /// Offers the faster-miners powerup: how much faster the miners dig, its price and a buy
    /// button.
    /// </summary>
    public class BuyFasterMinersPowerupPopupView : View
    {
        [SerializeField] private TextMeshProUGUI _multiplierText;
        [SerializeField] private TextMeshProUGUI _priceText;
        [SerializeField] private GameObject _icon;
        [SerializeField] private Button _buyButton;
        [SerializeField] private Button _closeButton;

        public event Action BuyButtonClicked;
        public event Action CloseButtonClicked;

        public GameObject Icon
        {
            // Returns the icon object by reference, so changes made through it affect the popup
            // directly.
            get { return _icon; }
        }

        protected override void Awake()
        {
            base.Awake();
            _buyButton.onClick.AddListener(() => BuyButtonClicked.SafeInvoke());
            _closeButton.onClick.AddListener(() => CloseButtonClicked.SafeInvoke());
        }

        public void SetMultiplier(float multiplier)
        {
            // Uses the float's default formatting under the current culture, for example 1.5 gives
            // x1.5 and 2 gives x2.
            _multiplierText.text = string.Format("x{0}", multiplier);
        }

        public void SetPrice(string price, string currency)
        {
            // Joins the two strings with one space, for example "120" and "USD" give "120 USD".
            _priceText.text = price + " " + currency;
        }

        public void SetBuyButtonInteractable(bool interactable)
        {
            _buyButton.interactable = interactable;
        }
    }
}
