/*
 * Shows or hides the promotion button and forwards its taps through ButtonClicked.
 */
using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.NavButtons
{
    /// <summary>
    /// The navigation bar's promotion button.
    /// </summary>
    public class PromotionalNavButtonView : View
    {
        [SerializeField] private Button _button;

        public event Action ButtonClicked;

        public bool IsShown
        {
            // Reads the button's own active flag, so it stays true even when a parent object is
            // inactive and the button can't be seen.
            get { return _button.gameObject.activeSelf; }
        }

        protected override void Awake()
        {
            base.Awake();
            _button.onClick.AddListener(() => ButtonClicked.SafeInvoke());
        }

        public void SetShown(bool isShown)
        {
            _button.gameObject.SetActive(isShown);
        }
    }
}
