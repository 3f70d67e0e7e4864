/*
 * Forwards the typed code when Send is tapped and a bare signal when Close is tapped.
 */
using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Popups
{
    /// <summary>
    /// Takes a friend's code; Send hands the typed code on.
    /// </summary>
    public class InsertFriendCodePopupView : View
    {
        [SerializeField] private InputField _codeInputField;
        [SerializeField] private Button _sendButton;
        [SerializeField] private Button _closeButton;

        public event Action<string> SendButtonClicked;
        public event Action CloseButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            // The field's text is read when Send is tapped and passed on unchanged, untrimmed and
            // possibly blank, so any check on it belongs to the listener.
            _sendButton.onClick.AddListener(() => SendButtonClicked.SafeInvoke(_codeInputField.text));
            _closeButton.onClick.AddListener(() => CloseButtonClicked.SafeInvoke());
        }
    }
}
