/*
 * Relays disconnect and cancel taps as separate events and does no disconnecting itself; the
 * listener decides what follows.
 */
using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Popups
{
    /// <summary>
    /// Asks the player whether to disconnect the game from Facebook.
    /// </summary>
    public class FacebookDisconnectPopupView : View
    {
        [SerializeField] private Button _disconnectButton;
        [SerializeField] private Button _cancelButton;

        public event Action DisconnectButtonClicked;
        public event Action CancelButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            // Both listeners are added once, after the base Awake, and are never removed, so they
            // last as long as the buttons do.
            _disconnectButton.onClick.AddListener(() => DisconnectButtonClicked.SafeInvoke());
            _cancelButton.onClick.AddListener(() => CancelButtonClicked.SafeInvoke());
        }
    }
}
