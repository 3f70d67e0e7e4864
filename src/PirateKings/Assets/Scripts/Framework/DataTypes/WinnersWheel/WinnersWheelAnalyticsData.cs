/*
 * Plain int figures about bars, spins, cap and points target, gathered for winners wheel
 * analytics.
 */
namespace PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel
{
	public struct WinnersWheelAnalyticsData
	{
		public int BarIndex;
		public int SpinsValue;
		public int BarsCount;
		public int Cap;
		public int ProgressBarPointsTarget;
	}
}
