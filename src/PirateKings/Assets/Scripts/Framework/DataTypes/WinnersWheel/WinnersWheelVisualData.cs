/*
 * Holds the wheel's front view data and back view data together; both are set once in the
 * constructor and cannot be reassigned from outside.
 */
namespace PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel
{
	public class WinnersWheelVisualData
	{
		public WinnersWheelVisualData(WinnersWheelViewManagerData frontViewData, WinnersWheelBackViewData backViewData)
		{
			WWViewManagerData = frontViewData;
			WWBackViewData = backViewData;
		}
		public WinnersWheelViewManagerData WWViewManagerData { get; private set; }
		public WinnersWheelBackViewData WWBackViewData { get; private set; }
	}
}
