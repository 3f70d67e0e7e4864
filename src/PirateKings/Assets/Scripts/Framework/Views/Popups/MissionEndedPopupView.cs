using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Popups
{
    /// <summary>
    /// Tells the player that the mission's time is up.
    /// </summary>
    public class MissionEndedPopupView : View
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
