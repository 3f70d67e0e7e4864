/*
 * Value type that reports how a target scene was exited: completion, timeout and target type.
 */
using UnityEngine.SceneManagement;
using PirateKings.Framework.DataTypes.Missions;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.Missions
{
	public struct ExitBsTargetSceneData
	{
		public bool IsTargetCompleted;
		public bool HasTimeEnded;
		
		public MissionTargetType TargetType;
	}
}
