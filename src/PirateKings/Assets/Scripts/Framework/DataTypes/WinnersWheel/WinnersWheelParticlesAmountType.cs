/*
 * Three particle density levels, paired with counts in ParticlesAmountPair and
 * WinnersWheelParticlesData.
 */
namespace PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel
{
	public enum WinnersWheelParticlesAmountType
	{
		Low,
		Medium,
		High
	}
}
