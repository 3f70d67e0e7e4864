using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Popups
{
    /// <summary>
    /// Shown when the tutorial ends; its button claims the end-of-tutorial reward.
    /// </summary>
    public class TutorialEndPopupView : View
    {
        [SerializeField] private Button _claimButton;

        public event Action ClaimButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            _claimButton.onClick.AddListener(() => ClaimButtonClicked.SafeInvoke());
        }
    }
}
