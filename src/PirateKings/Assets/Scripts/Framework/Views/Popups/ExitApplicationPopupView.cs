/*
 * Relays the yes and no taps of the quit prompt as two events; quitting itself is left to whoever
 * listens.
 */
using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Popups
{
    /// <summary>
    /// Asks the player whether to quit the game.
    /// </summary>
    public class ExitApplicationPopupView : View
    {
        [SerializeField] private Button _yesButton;
        [SerializeField] private Button _noButton;

        public event Action YesButtonClicked;
        public event Action NoButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            // The handlers are read at click time, so subscribers added after Awake still receive
            // the taps.
            _yesButton.onClick.AddListener(() => YesButtonClicked.SafeInvoke());
            _noButton.onClick.AddListener(() => NoButtonClicked.SafeInvoke());
        }
    }
}
