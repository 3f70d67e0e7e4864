/*
 * Value type with what a target scene needs on load: mission id, target index, analytics id, prize
 * amounts keyed by string, and game type.
 */
using System.Collections.Generic;
using PirateKings.Framework.DataTypes.Missions;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.Missions
{
	public struct LoadBsTargetSceneData
	{
		public string MissionId;
		public int TargetIndex;
		public string TargetIdForAnalytics;
		public Dictionary<string, long> Prizes;
		public MissionTargetGameType TargetGameType;
	}
}
