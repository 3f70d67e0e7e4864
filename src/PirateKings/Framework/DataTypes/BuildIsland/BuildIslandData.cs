using System.Collections.Generic;
using PirateKings.AssetBundleManagment.IslandAssetBundlePackages;
using PirateKings.Utils.PirateKingsTK2D;
using UnityEngine;

namespace PirateKings.Framework.DataTypes.BuildIsland
{
    /// <summary>
    /// The island of a build-island target: its level, its items and the pictures of its bundle.
    /// </summary>
    public class BuildIslandData : IIslandDataRead, IIslandDataWrite
    {
        private IslandBundlePackage _bundlePackage;

        public int IslandLevel { get; private set; }

        public Dictionary<IslandItemType, IslandItemData> IslandItems { get; private set; }

        public Texture2D GroundTexture
        {
            get { return _bundlePackage.GroundTexture; }
        }

        public void InitData(IslandBundlePackage bundlePackage, Dictionary<IslandItemType, IslandItemData> islandItems, int islandLevel)
        {
            _bundlePackage = bundlePackage;
            IslandItems = new Dictionary<IslandItemType, IslandItemData>(islandItems);
            IslandLevel = islandLevel;
        }

        /// <summary>
        /// An item the target does not hold is at level 0 and costs nothing.
        /// </summary>
        public IslandItemData GetIslandItem(IslandItemType islandItemType)
        {
            IslandItemData item;
            return IslandItems.TryGetValue(islandItemType, out item) ? item : new IslandItemData(islandItemType, IslandItemStateType.Intact, 0, new long[0]);
        }

        public ItemPosition GetIslandItemPosition(IslandItemType islandItemType)
        {
            return _bundlePackage.GetItemPosition(islandItemType);
        }

        public Tk2dToSpriteRenderData GetItemSpriteData(IslandItemData itemData)
        {
            return _bundlePackage.GetItemSpriteData(itemData.ItemType, itemData.ItemStatus, itemData.ItemLevel);
        }

        /// <summary>
        /// An upgraded item is intact and keeps its prices.
        /// </summary>
        public void UpdateData(IslandItemType itemType, int newItemLevel)
        {
            var item = GetIslandItem(itemType);
            IslandItems[itemType] = new IslandItemData(itemType, IslandItemStateType.Intact, newItemLevel, item.ItemPrices);
        }
    }
}
