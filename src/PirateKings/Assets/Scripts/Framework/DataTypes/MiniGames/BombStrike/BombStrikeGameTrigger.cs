/*
 * Names where a bomb strike game was started from, with None as the default value.
 */
namespace PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.BombStrike
{
	public enum BombStrikeGameTrigger
	{
		None,
		CounterBar,
		PromoPopup,
		Menu
	}
}
