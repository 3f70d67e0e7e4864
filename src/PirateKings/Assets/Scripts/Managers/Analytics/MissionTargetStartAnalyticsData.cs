/*
 * Analytics record for the start of a mission target. It passes every argument to
 * MissionTargetAnalyticsBaseData and also keeps the mission id and prize map as its own read-only
 * properties.
 */
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.Missions;
using PirateKings.Framework.DataTypes.Missions.BombStrikeTarget;

namespace PirateKings.Assets.Scripts.Managers.Analytics
{
	public class MissionTargetStartAnalyticsData : MissionTargetAnalyticsBaseData
	{
		public string MissionId { get; private set; }
		public Dictionary<string, long> Prize { get; private set; }

		public MissionTargetStartAnalyticsData(BsMissionTargetData targetData, string targetId, MissionTargetGameType targetGameType, string missionId, Dictionary<string, long> prize) : base(targetData, targetId, targetGameType, missionId, prize)
		{
			MissionId = missionId;
			Prize = prize;
		}
	}
}
