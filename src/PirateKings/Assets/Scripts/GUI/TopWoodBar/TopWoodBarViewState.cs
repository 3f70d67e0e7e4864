/*
 * Open and close life cycle of the top wood bar, including both transition states.
 */
namespace PirateKings.Assets.Scripts.GUI.TopWoodBar
{
	public enum TopWoodBarViewState
	{
		Opening,
		Open,
		Closing,
		Closed
	}
}
