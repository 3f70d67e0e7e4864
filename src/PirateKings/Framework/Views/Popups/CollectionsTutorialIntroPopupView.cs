/*
 * InitializeView puts the given sprites on the background and on the button's own image, and
 * button taps are raised as ButtonClicked.
 */
using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Framework.Views.Popups
{
    /// <summary>
    /// Introduces collections before their tutorial, with the downloaded picture and button.
    /// </summary>
    public class CollectionsTutorialIntroPopupView : View
    {
        [SerializeField] private Button _button;
        [SerializeField] private Image _background;

        public event Action ButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            _button.onClick.AddListener(() => ButtonClicked.SafeInvoke());
        }

        public void InitializeView(Sprite background, Sprite button)
        {
            _background.sprite = background;
            // The button's image is the graphic the Button draws, so the sprite changes the
            // button's look.
            _button.image.sprite = button;
        }
    }
}
