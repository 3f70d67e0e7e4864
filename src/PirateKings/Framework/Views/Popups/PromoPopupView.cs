/*
 * Shows the given textures on two RawImages, which take a Texture directly so no sprite is made.
 * The action and close buttons are passed on as their own events; the view doesn't close itself.
 */
using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Framework.Views.Popups
{
    /// <summary>
    /// A promotion drawn from its downloaded content and button images, with a close button.
    /// </summary>
    public class PromoPopupView : View
    {
        [SerializeField] private Button _actionButton;
        [SerializeField] private Button _closeButton;
        [SerializeField] private RawImage _contentImage;
        [SerializeField] private RawImage _actionButtonImage;

        public event Action ActionButtonClicked;
        public event Action CloseButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            _actionButton.onClick.AddListener(() => ActionButtonClicked.SafeInvoke());
            _closeButton.onClick.AddListener(() => CloseButtonClicked.SafeInvoke());
        }

        public void InitializeView(Texture2D contentImage, Texture2D actionButtonImage)
        {
            _contentImage.texture = contentImage;
            // The action button's look comes from this separate RawImage, not from the Button's
            // own image.
            _actionButtonImage.texture = actionButtonImage;
        }
    }
}
