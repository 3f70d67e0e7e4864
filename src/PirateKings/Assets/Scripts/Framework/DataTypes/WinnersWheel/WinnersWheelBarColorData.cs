/*
 * Four float colour adjustments for a winners wheel bar, nested in WinnersWheelWithIconData.
 */
namespace PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel
{
	public struct WinnersWheelBarColorData
	{
		public float Hue;
		public float Saturation;
		public float Brightness;
		public float Contrast;
	}
}
