using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Framework.Views.Popups
{
    /// <summary>
    /// Tells the player that the winners wheel campaign's time is up, in its downloaded picture,
    /// with its button.
    /// </summary>
    public class WinnersWheelTimeUpPopupView : View
    {
        [SerializeField] private Button _button;
        [SerializeField] private Image _background;

        public event Action ButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            _button.onClick.AddListener(() => ButtonClicked.SafeInvoke());
        }

        /// <summary>
        /// A picture that did not arrive leaves the popup's own.
        /// </summary>
        public void InitializeView(Sprite background, Sprite button)
        {
            if (background != null)
            {
                _background.sprite = background;
            }
            if (button != null)
            {
                _button.image.sprite = button;
            }
        }
    }
}
