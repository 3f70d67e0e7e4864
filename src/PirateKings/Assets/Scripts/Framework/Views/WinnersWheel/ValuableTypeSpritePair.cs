/*
 * Serializable pairing of a winners wheel valuable type with the sprite that displays it.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel;
using System;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views.WinnersWheel
{
	[Serializable]
	public struct ValuableTypeSpritePair
	{
		public WinnersWheelValuableType ValuableType;
		public Sprite ValuableSprite;
	}
}
