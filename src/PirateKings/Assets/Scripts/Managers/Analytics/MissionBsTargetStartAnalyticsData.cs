/*
 * Builds a bomb strike target's start record for analytics, adding its map, boss and bomb count to
 * the common target fields that the base constructor fills.
 */
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.DataTypes.Missions.BombStrikeTarget;

namespace PirateKings.Assets.Scripts.Managers.Analytics
{
    /// <summary>
    /// A bomb strike target as it starts: the common target fields with its map, boss and bombs.
    /// </summary>
    public class MissionBsTargetStartAnalyticsData : MissionTargetAnalyticsBaseData
    {
        public MissionBsTargetStartAnalyticsData(BsMissionTargetData targetData, string targetId, MissionTargetGameType targetGameType, string missionId, Dictionary<string, long> prize)
            : base(targetData, targetId, targetGameType, missionId, prize)
        {
            // Enum values are stored by name through ToString, so the record carries text.
            MapType = targetData.BombStrikeMapType.ToString();
            BossType = targetData.BossType.ToString();
            // The bomb count is copied once here, so later changes to the target's bomb balance do
            // not show in this record.
            BombsAmount = targetData.BombsBalanceData.CurrentBombsAmount;
        }

        public string MapType { get; private set; }
        public string BossType { get; private set; }
        public int BombsAmount { get; private set; }
    }
}
