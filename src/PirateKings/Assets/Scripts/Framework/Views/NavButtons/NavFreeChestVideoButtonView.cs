using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.NavButtons
{
    /// <summary>
    /// The navigation bar's free-chest video button, shown while a video can be watched.
    /// </summary>
    public class NavFreeChestVideoButtonView : View
    {
        [SerializeField] private Button _button;

        public event Action ButtonClicked;

        protected override void Awake()
        {
            base.Awake();
            _button.onClick.AddListener(() => ButtonClicked.SafeInvoke());
        }

        public void SetButtonActiveState(bool isActive)
        {
            _button.gameObject.SetActive(isActive);
        }
    }
}
