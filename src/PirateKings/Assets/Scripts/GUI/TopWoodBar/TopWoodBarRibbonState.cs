/*
 * Positions of the top wood bar ribbon: closed, up or down.
 */
namespace PirateKings.Assets.Scripts.GUI.TopWoodBar
{
	public enum TopWoodBarRibbonState
	{
		Close,
		Up,
		Down
	}
}
