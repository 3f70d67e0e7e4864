/*
 * Specializes MissionBsBasedTarget by overriding only TargetMinigameType; it adds no fields or
 * other members.
 */
namespace PirateKings.Assets.Scripts.Framework.Managers.Missions
{
	using MideRel;
	using JsonFx.Json;
	using PirateKings.Framework.DataTypes.Missions;
	
	public class MissionBsOceanTarget : MissionBsBasedTarget
	{
		public MissionBsOceanTarget()
		{
		}
		
		/// <summary>
		/// The value is a constant, so every instance reports BombStrikeOceanMap.
		/// </summary>
		protected override MissionTargetType TargetMinigameType
		{
			get
			{
				return MissionTargetType.BombStrikeOceanMap;
			}
		}
	}
}
