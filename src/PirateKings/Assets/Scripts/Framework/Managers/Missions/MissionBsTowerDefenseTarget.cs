/*
 * Specializes MissionBsBasedTarget by overriding only TargetMinigameType; it adds no fields or
 * other members.
 */
namespace PirateKings.Assets.Scripts.Framework.Managers.Missions
{
	using MideRel;
	using JsonFx.Json;
	using PirateKings.Framework.DataTypes.Missions;
	
	public class MissionBsTowerDefenseTarget : MissionBsBasedTarget
	{
		public MissionBsTowerDefenseTarget()
		{
		}
		
		protected override MissionTargetType TargetMinigameType
		{
			get
			{
				// The enum member is spelled Defence, unlike the class name, so search for both
				// spellings.
				return MissionTargetType.BombStrikeTowerDefence;
			}
		}
	}
}
