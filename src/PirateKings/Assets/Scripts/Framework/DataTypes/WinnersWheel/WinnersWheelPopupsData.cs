/*
 * Image and button URL strings for two popups, an info popup and a time-up popup.
 */
namespace PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel
{
	public struct WinnersWheelPopupsData
	{
		public string InfoPopupImageUrl;
		public string InfoPopupButtonUrl;
		public string TimeUpPopupImageUrl;
		public string TimeUpPopupButtonUrl;
	}
}
