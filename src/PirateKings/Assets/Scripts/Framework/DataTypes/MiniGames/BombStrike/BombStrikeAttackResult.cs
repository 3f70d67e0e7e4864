/*
 * The three outcomes a bomb strike attack can report: damage, destroyed, or not enough bombs.
 */
namespace PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.BombStrike
{
	public enum BombStrikeAttackResult
	{
		Damage,
		Destroyed,
		NotEnoughBombs
	}
}
