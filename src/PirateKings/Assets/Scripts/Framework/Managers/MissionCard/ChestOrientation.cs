/*
 * Horizontal placement of a chest: left, centre or right.
 */
namespace PirateKings.Assets.Scripts.Framework.Managers.MissionCard
{
	public enum ChestOrientation
	{
		Left,
		Center,
		Right
	}
}
