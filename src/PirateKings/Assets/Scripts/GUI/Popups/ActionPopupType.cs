/*
 * The kinds of action popup, from a plain button popup to attack done.
 */
namespace PirateKings.Assets.Scripts.GUI.Popups
{
    public enum ActionPopupType
    {
		Button,
		FinishedIsland,
		Icon,
		RvSteal,
		FriendRequestSent,
		AttackDone
    }
}
