/*
 * Specializes MissionBsBasedTarget by overriding only TargetMinigameType to return
 * BombStrikeClassic; all other behavior is inherited unchanged.
 */
namespace PirateKings.Assets.Scripts.Framework.Managers.Missions
{
	using PirateKings.Framework.DataTypes.Missions;
	public class MissionBsClassicTarget : MissionBsBasedTarget
	{
		public MissionBsClassicTarget()
		{
		}
		
		protected override MissionTargetType TargetMinigameType
		{
			get
			{
				return MissionTargetType.BombStrikeClassic;
			}
		}
	}
}
