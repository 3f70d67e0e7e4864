/*
 * Keeps the id of the package it shows and raises BuyClicked with that id.
 */
using System;
using MideRel.Extensions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.PremiumStore
{
    /// <summary>
    /// One package of the premium store: its price and its buy button.
    /// </summary>
    public class PremiumStoreItemView : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _priceText;
        [SerializeField] private Button _buyButton;

        public event Action<string> BuyClicked;

        public string InternalId { get; private set; }

        private void Awake()
        {
            // InternalId is read at click time, so the id from the latest SetItem is sent; before
            // any SetItem call it is null.
            _buyButton.onClick.AddListener(() => BuyClicked.SafeInvoke(InternalId));
        }

        public void SetItem(string internalId, string formattedPrice)
        {
            InternalId = internalId;
            _priceText.text = formattedPrice;
        }
    }
}
