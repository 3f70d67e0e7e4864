/*
 * Relays watch and close taps; playing the video and granting any reward are left to the listener.
 */
using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Popups
{
    /// <summary>
    /// Offers the player a rewarded video.
    /// </summary>
    public class WatchVideoPopupView : View
    {
        [SerializeField] private Button _watchButton;
        [SerializeField] private Button _closeButton;

        public event Action WatchButtonClicked;
        public event Action CloseButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            // Handlers are read at click time, so subscribers added after Awake still receive the
            // taps.
            _watchButton.onClick.AddListener(() => WatchButtonClicked.SafeInvoke());
            _closeButton.onClick.AddListener(() => CloseButtonClicked.SafeInvoke());
        }
    }
}
