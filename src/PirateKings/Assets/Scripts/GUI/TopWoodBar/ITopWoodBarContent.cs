/*
 * Content for the top wood bar: an icon sprite and its list of button data.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PirateKings.Assets.Scripts.GUI.TopWoodBar
{
	public interface ITopWoodBarContent
	{
		Sprite TopWoodBarIcon { get; }
		List<TopWoodBarButtonData> Buttons { get; }
	}
}
