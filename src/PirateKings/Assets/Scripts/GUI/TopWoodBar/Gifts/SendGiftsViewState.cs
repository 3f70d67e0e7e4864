/*
 * The three states the send-gifts view can be in.
 */
namespace PirateKings.Assets.Scripts.GUI.TopWoodBar.Gifts
{
	public enum SendGiftsViewState
	{
		GiftSelection,
		FriendSelection,
		GiftSent
	}
}
