using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Popups
{
    /// <summary>
    /// Tells the player that no free-chest video is available now.
    /// </summary>
    public class NoFreeChestVideoPopupView : View
    {
        [SerializeField] private Button _okButton;

        public event Action OkButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            _okButton.onClick.AddListener(() => OkButtonClicked.SafeInvoke());
        }
    }
}
