using System.Collections.Generic;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.DataTypes.Missions.BuildIslandTarget;

namespace PirateKings.Assets.Scripts.Managers.Analytics
{
    /// <summary>
    /// A build-island target as it starts: the common target fields with the island's level and
    /// the cost of all its items.
    /// </summary>
    public class MissionBuildIslandTargetStartAnalyticsData : MissionTargetAnalyticsBaseData
    {
        public MissionBuildIslandTargetStartAnalyticsData(BuildIslandMissionTargetData targetData, string targetId, MissionTargetGameType targetGameType, string missionId, Dictionary<string, long> prize)
            : base(targetData, targetId, targetGameType, missionId, prize)
        {
            IslandLevel = targetData.IslandLevel;
            IslandCost = targetData.TotalItemsCost;
        }

        public int IslandLevel { get; private set; }
        public long IslandCost { get; private set; }
    }
}
