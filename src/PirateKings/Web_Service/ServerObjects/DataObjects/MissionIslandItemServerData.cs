using System.Collections.Generic;
using PirateKings.Framework.DataTypes.BuildIsland;

namespace PirateKings.Web_Service.ServerObjects.DataObjects
{
    /// <summary>
    /// One item of a build-island target; ItemPrices holds the price of each level.
    /// </summary>
    public class MissionIslandItemServerData
    {
        public IslandItemType ItemType;
        public IslandItemStateType ItemStatus;
        public int ItemLevel;
        public List<long> ItemPrices;
    }
}
