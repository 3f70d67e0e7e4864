/*
 * Declares the RvSteal action popup type and adds nothing else to AbstractActionPopup.
 */
using PirateKings.Assets.Scripts.GUI.Popups;

namespace PirateKings.GUI.Popups.ElementsActionPopup
{
    public class RvStealPopup : AbstractActionPopup
    {
        public override ActionPopupType PopupType
        {
            get { return ActionPopupType.RvSteal; }
        }
    }
}
