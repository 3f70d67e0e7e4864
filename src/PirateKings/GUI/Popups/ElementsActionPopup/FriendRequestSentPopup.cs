/*
 * Declares only its ActionPopupType, FriendRequestSent; everything else comes from
 * AbstractActionPopup.
 */
using PirateKings.Assets.Scripts.GUI.Popups;

namespace PirateKings.GUI.Popups.ElementsActionPopup
{
    public class FriendRequestSentPopup : AbstractActionPopup
    {
        public override ActionPopupType PopupType
        {
            get { return ActionPopupType.FriendRequestSent; }
        }
    }
}
