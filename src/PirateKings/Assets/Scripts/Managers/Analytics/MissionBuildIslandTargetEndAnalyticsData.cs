/*
 * Extends the mission target end record with the island level and total item cost read from the
 * build-island target data; completion, time-out and prize stay with the base.
 */
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.Missions.BuildIslandTarget;

namespace PirateKings.Assets.Scripts.Managers.Analytics
{
    public class MissionBuildIslandTargetEndAnalyticsData : MissionTargetEndAnalyticsData
    {
        /// <summary>
        /// targetData must not be null, since both properties are read from it during construction.
        /// </summary>
        public MissionBuildIslandTargetEndAnalyticsData(BuildIslandMissionTargetData targetData, bool isTargetCompleted, bool isTimeEnded, Dictionary<string, long> prizeClaimed = null) : base(isTargetCompleted, isTimeEnded, prizeClaimed)
        {
            IslandLevel = targetData.IslandLevel;
            IslandCost = targetData.TotalItemsCost;
        }

        public int IslandLevel { get; private set; }
        public long IslandCost { get; private set; }
    }
}
