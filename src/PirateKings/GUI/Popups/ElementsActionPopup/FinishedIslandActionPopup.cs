using PirateKings.Assets.Scripts.GUI.Popups;
using TMPro;
using UnityEngine;

namespace PirateKings.GUI.Popups.ElementsActionPopup
{
    /// <summary>
    /// The notice that the last island is finished; it has no timeout.
    /// </summary>
    public class FinishedIslandActionPopup : AbstractActionPopup
    {
        [SerializeField]
        private TextMeshProUGUI _secondaryText;

        public override ActionPopupType PopupType
        {
            get { return ActionPopupType.FinishedIsland; }
        }

        public void SetSecondaryText(string text)
        {
            _secondaryText.text = text;
        }
    }
}
