/*
 * Shows a friend's name and reports send and close taps. The friend itself isn't stored here, so
 * the listener has to know whom to send the shield to.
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
    /// Offers to send a shield to the friend it names.
    /// </summary>
    public class SendShieldToFriendView : View
    {
        [SerializeField] private TextMeshProUGUI _friendNameText;
        [SerializeField] private Button _sendButton;
        [SerializeField] private Button _closeButton;

        public event Action SendButtonClicked;
        public event Action CloseButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            _sendButton.onClick.AddListener(() => SendButtonClicked.SafeInvoke());
            _closeButton.onClick.AddListener(() => CloseButtonClicked.SafeInvoke());
        }

        public void SetFriendName(string friendName)
        {
            // Sets only the label; calling it again replaces the name.
            _friendNameText.text = friendName;
        }
    }
}
