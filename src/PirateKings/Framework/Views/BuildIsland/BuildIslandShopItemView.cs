using System;
using MideRel.Extensions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Framework.Views.BuildIsland
{
    /// <summary>
    /// One item of the build-island shop: the picture of its next level, its price and the buy
    /// button.
    /// </summary>
    public class BuildIslandShopItemView : MonoBehaviour
    {
        private const string MAX_LEVEL_TEXT = "MAX";

        [SerializeField] private Button _buyButton;
        [SerializeField] private Image _itemImage;
        [SerializeField] private TextMeshProUGUI _priceText;

        public event Action Clicked;

        private void Awake()
        {
            _buyButton.onClick.AddListener(() => Clicked.SafeInvoke());
        }

        public void SetItem(Sprite itemSprite, long? price)
        {
            _itemImage.sprite = itemSprite;
            _priceText.text = price.HasValue ? price.Value.ToString("N0") : MAX_LEVEL_TEXT;
        }

        public void SetEnabled(bool isEnabled)
        {
            _buyButton.interactable = isEnabled;
        }
    }
}
