/*
 * Displays a share code that its owner supplies and relays invite and close taps; the view neither
 * builds nor shares any link itself.
 */
using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Popups
{
    /// <summary>
    /// Shows the player's own friend code and offers to share an invite link.
    /// </summary>
    public class InviteMatiesPopupView : View
    {
        [SerializeField] private TextMeshProUGUI _shareCodeText;
        [SerializeField] private Button _inviteButton;
        [SerializeField] private Button _closeButton;

        public event Action InviteButtonClicked;
        public event Action CloseButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            _inviteButton.onClick.AddListener(() => InviteButtonClicked.SafeInvoke());
            _closeButton.onClick.AddListener(() => CloseButtonClicked.SafeInvoke());
        }

        public void SetShareCode(string shareCode)
        {
            // Replaces the shown code on each call; until the first call, the label keeps the text
            // it was given in the editor.
            _shareCodeText.text = shareCode;
        }
    }
}
