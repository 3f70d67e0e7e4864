/*
 * Display state for a winners wheel with an icon: a sprite, a float value, two colours, bar colour
 * adjustments, and remaining time held as a string.
 */
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel
{
	public struct WinnersWheelWithIconData
	{
		public Sprite Icon;
		public float CurrentValue;
		public Color Color1;
		public Color Color2;
		public WinnersWheelBarColorData BarColor;
		public string RemainingTimeInSeconds;
	}
}
