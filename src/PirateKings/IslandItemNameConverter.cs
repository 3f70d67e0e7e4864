using System;

namespace PirateKings
{
    /// <summary>
    /// The name an island item goes by in the game's texts.
    /// </summary>
    public static class IslandItemNameConverter
    {
        public static string GetItemName(IslandItemType itemType)
        {
            switch (itemType)
            {
                case IslandItemType.Ships:
                    return PirateKingStrings.IslandItems.Ship;

                case IslandItemType.Animals:
                    return PirateKingStrings.IslandItems.Animals;

                default:
                    throw new ArgumentOutOfRangeException("itemType", itemType, null);
            }
        }
    }
}
