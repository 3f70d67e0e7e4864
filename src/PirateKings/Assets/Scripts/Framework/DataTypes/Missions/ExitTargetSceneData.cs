/*
 * Value bundle holding a mission target's completed flag, its time-ended flag and its target type.
 */
using PirateKings.Framework.DataTypes.Missions;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.Missions
{
	public struct ExitTargetSceneData
	{
		public bool IsTargetCompleted;
		public bool HasTimeEnded;
		public MissionTargetType TargetType; 
	}
}
