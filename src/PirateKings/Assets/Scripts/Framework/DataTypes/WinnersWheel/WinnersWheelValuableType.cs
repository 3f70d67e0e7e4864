/*
 * Kinds of value a winners wheel awards; Unknown is the zero default value.
 */
namespace PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel
{
	public enum WinnersWheelValuableType
	{
		Unknown,
		Cash,
		Spins
	}
}
