/*
 * Whether the gifts view shows its send content or its collect content.
 */
namespace PirateKings.Assets.Scripts.GUI.TopWoodBar.Gifts
{
	public enum GiftsViewContentType
	{
		Send,
		Collect
	}
}
