/*
 * Keeps one shop entry per island item type. SetUpShopItem builds an entry on first sight of a
 * type and only refreshes it on later calls. Whether an entry is enabled depends only on whether
 * GetNextLevelPrice finds a price. The open-close button toggles the panel, and the panel's own
 * active flag is the only record of whether the shop is open. UpdateShopItem works at once and
 * returns an already resolved promise.
 */
using System;
using System.Collections.Generic;
using MideRel.Extensions;
using PirateKings.AssetBundleManagment.IslandAssetBundlePackages;
using PirateKings.Framework.DataTypes.BuildIsland;
using PirateKings.Utils.PirateKingsTK2D;
using RSG;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Framework.Views.BuildIsland
{
    /// <summary>
    /// The build-island shop: one entry per island item with its next level's price, enabled while
    /// the item can still be upgraded; a button opens and closes it.
    /// </summary>
    public class BuildIslandShopView : MonoBehaviour, IBuildIslandShopView
    {
        [SerializeField] private BuildIslandShopItemView _shopItemPrefab;
        [SerializeField] private Transform _shopItemsRoot;
        [SerializeField] private Button _openCloseButton;
        [SerializeField] private GameObject _shopPanel;
        [SerializeField] private TextMeshProUGUI _goalText;

        /// <summary>
        /// Entries are added but never removed; the keys decide which items UpdateItemsEnabledState
        /// touches.
        /// </summary>
        private readonly Dictionary<IslandItemType, BuildIslandShopItemView> _shopItems = new Dictionary<IslandItemType, BuildIslandShopItemView>();

        public event Action<IslandItemType> ItemClicked;
        public event Action ShopOpened;
        public event Action ShopClosed;

        private void Awake()
        {
            _openCloseButton.onClick.AddListener(PlayOpenCloseShopAnimation);
        }

        public void SetUpShopItem(IslandItemData islandItem, Tk2dToSpriteRenderData tk2DToSpriteRenderData)
        {
            BuildIslandShopItemView shopItem;
            // The click handler is attached only when the entry is made, so repeated setups don't
            // raise ItemClicked more than once per tap.
            if (!_shopItems.TryGetValue(islandItem.ItemType, out shopItem))
            {
                shopItem = Instantiate(_shopItemPrefab, _shopItemsRoot, false);
                // Copied into a local so the lambda captures the value rather than islandItem.
                var itemType = islandItem.ItemType;
                shopItem.Clicked += () => ItemClicked.SafeInvoke(itemType);
                _shopItems[itemType] = shopItem;
            }

            // A new sprite is created on every call; the price passed may be null for a maxed
            // item.
            shopItem.SetItem(tk2DToSpriteRenderData.CreateSprite(), GetNextLevelPrice(islandItem));
            UpdateEnabledState(islandItem);
        }

        public IPromise UpdateShopItem(IslandItemData islandItem, Tk2dToSpriteRenderData tk2DToSpriteRenderData)
        {
            SetUpShopItem(islandItem, tk2DToSpriteRenderData);
            return Promise.Resolved();
        }

        public void UpdateEnabledState(IslandItemData islandItem)
        {
            BuildIslandShopItemView shopItem;
            // Item types that were never set up are ignored.
            if (_shopItems.TryGetValue(islandItem.ItemType, out shopItem))
            {
                shopItem.SetEnabled(GetNextLevelPrice(islandItem).HasValue);
            }
        }

        public void UpdateItemsEnabledState(IIslandDataRead islandData)
        {
            // Asks islandData for every type that has an entry, so it must be able to return each
            // of them.
            foreach (var itemType in _shopItems.Keys)
            {
                UpdateEnabledState(islandData.GetIslandItem(itemType));
            }
        }

        public void PlayOpenCloseShopAnimation()
        {
            // The panel's active flag is the state; opening is simply its opposite.
            var isOpening = !_shopPanel.activeSelf;
            _shopPanel.SetActive(isOpening);
            if (isOpening)
            {
                ShopOpened.SafeInvoke();
            }
            else
            {
                ShopClosed.SafeInvoke();
            }
        }

        public void UpdateShopGoal(string text)
        {
            _goalText.text = text;
        }

        /// <summary>
        /// Null once the item is at its top level or has no price for the next one.
        /// </summary>
        private static long? GetNextLevelPrice(IslandItemData islandItem)
        {
            // The null check comes before Length. Example: level 2 with 3 prices gives
            // ItemPrices[2]; level 2 with 2 prices gives null, as does any level at or above
            // MAX_ITEM_LEVEL.
            var canUpgrade = islandItem.ItemLevel < IslandBundlePackage.MAX_ITEM_LEVEL && islandItem.ItemPrices != null && islandItem.ItemLevel < islandItem.ItemPrices.Length;
            return canUpgrade ? islandItem.ItemPrices[islandItem.ItemLevel] : (long?)null;
        }
    }
}
