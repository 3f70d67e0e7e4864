/*
 * Specializes MissionBsBasedTarget by overriding only TargetMinigameType; it adds no fields or
 * other members.
 */
namespace PirateKings.Assets.Scripts.Framework.Managers.Missions
{
	using MideRel;
	using JsonFx.Json;
	using PirateKings.Framework.DataTypes.Missions;
	
	public class MissionBsIslandsTarget : MissionBsBasedTarget
	{
		public MissionBsIslandsTarget()
		{
		}
		
		/// <summary>
		/// The value is a constant, so every instance reports BombStrikeIslandsMap.
		/// </summary>
		protected override MissionTargetType TargetMinigameType
		{
			get
			{
				return MissionTargetType.BombStrikeIslandsMap;
			}
		}
	}
}
