/*
 * Reports the Icon popup type and lets callers swap the popup's image among three sprites set in
 * the inspector, chosen by an enum value.
 */
using PirateKings.Assets.Scripts.GUI.Popups;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.GUI.Popups.ElementsActionPopup
{
    /// <summary>
    /// News of what another player did to this one, with an icon for the kind of action.
    /// </summary>
    public class IconActionPopup : AbstractActionPopup
    {
        public enum ActionPopupIconType
        {
            /// <summary>
            /// Selects _shieldSprite in SetIcon.
            /// </summary>
            Shiled,
            Cannon,
            Skull
        }

        [SerializeField]
        private Image _iconImage;

        [SerializeField]
        private Sprite _shieldSprite;

        [SerializeField]
        private Sprite _cannonSprite;

        [SerializeField]
        private Sprite _skullSprite;

        public override ActionPopupType PopupType
        {
            get { return ActionPopupType.Icon; }
        }

        public void SetIcon(ActionPopupIconType iconType)
        {
            // A value outside the three cases leaves the current sprite as it is; an unassigned
            // sprite field sets the image's sprite to null.
            switch (iconType)
            {
                case ActionPopupIconType.Shiled:
                    _iconImage.sprite = _shieldSprite;
                    break;

                case ActionPopupIconType.Cannon:
                    _iconImage.sprite = _cannonSprite;
                    break;

                case ActionPopupIconType.Skull:
                    _iconImage.sprite = _skullSprite;
                    break;
            }
        }
    }
}
