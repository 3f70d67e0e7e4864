using System;
using MideRel.Extensions;
using PirateKings.Framework.DataTypes;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.GUI.Popups
{
    /// <summary>
    /// Result of the player's own attack or steal, with a close button and either a share button
    /// or, where bragging is possible, a brag button.
    /// </summary>
    public class ButtonActionPopup : AbstractActionPopup
    {
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private Button _shareButton;

        [SerializeField]
        private Button _bragButton;

        public override ActionPopupType PopupType
        {
            get { return ActionPopupType.Button; }
        }

        public ShareGameEvent ShareEvent { get; private set; }

        public void SetButtons(Action onClose)
        {
            _closeButton.onClick.AddListener(() => onClose.SafeInvoke());
        }

        public void SwitchToShareMode(ShareGameEvent shareGameEvent)
        {
            ShareEvent = shareGameEvent;
            _shareButton.gameObject.SetActive(true);
            _bragButton.gameObject.SetActive(false);
        }

        public void SwitchToBragMode(bool withBrag)
        {
            _shareButton.gameObject.SetActive(false);
            _bragButton.gameObject.SetActive(withBrag);
        }
    }
}
