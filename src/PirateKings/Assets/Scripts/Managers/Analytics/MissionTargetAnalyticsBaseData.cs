/*
 * Flattens a mission target into string and number fields for analytics, turning the economy id
 * and game type into strings and copying the target index as its position.
 */
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.Missions;

namespace PirateKings.Assets.Scripts.Managers.Analytics
{
    /// <summary>
    /// A unified way to get a base of all analytics data that is created
    /// when starting a new mission.
    /// </summary>
    public class MissionTargetAnalyticsBaseData
    {
        /// <summary>
        /// targetData must not be null, as three fields are read from it; TargetType is the name
        /// from targetGameType.ToString(), and Prize keeps the caller's dictionary by reference.
        /// </summary>
        public MissionTargetAnalyticsBaseData(MissionTargetDataBase targetData, string targetId, MissionTargetGameType targetGameType, string missionId, Dictionary<string, long> prize)
        {
            TargetId = targetId;
            TargetEconomyId = targetData.EconomyId.ToString();
            EconomyName = targetData.EconomyName;
            TargetType = targetGameType.ToString();
            TargetPosition = targetData.TargetIndex;
            MissionId = missionId;
            Prize = prize;
        }

        public string TargetId { get; private set; }
        public string TargetEconomyId { get; private set; }
        public string EconomyName { get; private set; }
        public string TargetType { get; private set; }
        public string MissionId { get; private set; }
        public int TargetPosition { get; private set; }
        public Dictionary<string, long> Prize { get; private set; }
    }
}
