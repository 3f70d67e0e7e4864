/*
 * Captures one island item purchase for analytics: the bought item's type name, level, price and
 * fixed flag, plus a snapshot of every island item's level keyed by the analytics names from
 * BuildIslandItemsAnalyticsData.AnalyticKeysDict.
 */
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.BuildIsland;
using PirateKings.Game.Ships;

namespace PirateKings.Managers.Analytics
{
    public class MissionShopItemBoughtAnalyticsData
    {
        /// <summary>
        /// This field initializer runs before the constructor body, so the lookup is ready when
        /// GetIslandItemLevels is called from it.
        /// </summary>
        private readonly Dictionary<IslandItemType, string> _itemAnalyticsDict = BuildIslandItemsAnalyticsData.AnalyticKeysDict;

        public MissionShopItemBoughtAnalyticsData(Dictionary<IslandItemType, IslandItemData> islandItems, IslandItemType itemType, int itemLevel, long itemPrice, bool isItemFixed)
        {
            // The enum's ToString name is stored here, whereas the level snapshot uses the mapped
            // analytics keys.
            IslandItemType = itemType.ToString();
            IslandItemLevel = itemLevel;
            IslandItemPrice = itemPrice;
            IsItemFixed = isItemFixed;
            // The snapshot reflects islandItems as it stands when this object is built.
            IslandAllItemsLevel = GetIslandItemLevels(islandItems);
        }

        /// <summary>
        /// Builds a fresh dictionary per call; a type missing from the lookup throws
        /// KeyNotFoundException, and two types mapping to one key make Add throw ArgumentException.
        /// </summary>
        private Dictionary<string, int> GetIslandItemLevels(Dictionary<IslandItemType, IslandItemData> islandItems)
        {
            Dictionary<string, int> islandItemsLevels = new Dictionary<string, int>();
            foreach (var kvp in islandItems)
            {
                IslandItemType keyAsEnum = kvp.Key;
                string itemString = _itemAnalyticsDict[keyAsEnum];
                int itemLevel = kvp.Value.ItemLevel;
                islandItemsLevels.Add(itemString, itemLevel);
            }
            return islandItemsLevels;
        }

        public bool IsItemFixed { get; private set; }

        public Dictionary<string, int> IslandAllItemsLevel { get; private set; }
        public string IslandItemType { get; private set; }
        public int IslandItemLevel { get; private set; }
        public long IslandItemPrice { get; private set; }
    }
}
