/*
 * Selects one of the two MGAP kinds, with None when no kind is set.
 */
namespace PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames
{
	public enum MgapType
	{
		None,
		MGAP_3chests,
		MGAP_Pinata
	}
}
