namespace PirateKings.Framework.DataTypes.BuildIsland
{
    /// <summary>
    /// One island item as a mission's build-island target holds it: its type, state, level and the
    /// prices of its levels (null where the caller has none).
    /// </summary>
    public class IslandItemData
    {
        public IslandItemData(IslandItemType itemType, IslandItemStateType itemStatus, int itemLevel, long[] itemPrices)
        {
            ItemType = itemType;
            ItemStatus = itemStatus;
            ItemLevel = itemLevel;
            ItemPrices = itemPrices;
        }

        public IslandItemType ItemType { get; private set; }

        public IslandItemStateType ItemStatus { get; private set; }

        public int ItemLevel { get; private set; }

        public long[] ItemPrices { get; private set; }
    }
}
