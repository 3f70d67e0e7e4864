using System.Collections.Generic;

namespace PirateKings.Game.Ships
{
    /// <summary>
    /// The analytics key of each island item.
    /// </summary>
    public static class BuildIslandItemsAnalyticsData
    {
        public static readonly Dictionary<IslandItemType, string> AnalyticKeysDict = new Dictionary<IslandItemType, string>
        {
            { IslandItemType.Ships, "ships" },
            { IslandItemType.Animals, "animals" }
        };
    }
}
