/*
 * The four colours a pinata can have, as passed to PlayConfettiFx.
 */
namespace PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.Pinata
{
	public enum PinataColor
	{
		Red,
		Blue,
		Green,
		Purple
	}
}
