/*
 * Passes button taps on as Clicked and shows or hides the badge on request; it keeps no gift state
 * of its own.
 */
using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Framework.Views.Gifting
{
    /// <summary>
    /// The gifting button with its new-gifts badge.
    /// </summary>
    public class GiftingIndicatorView : View
    {
        [SerializeField] private Button _button;
        [SerializeField] private GameObject _newGiftsBadge;

        public event Action Clicked;

        protected override void Awake()
        {
            base.Awake();
            _button.onClick.AddListener(() => Clicked.SafeInvoke());
        }

        public void SetHasNewGifts(bool hasNewGifts)
        {
            _newGiftsBadge.SetActive(hasNewGifts);
        }
    }
}
