/*
 * Shows on the powerups button how many powerups are active, and passes its clicks on as Clicked;
 * the badge shows only while that count is above zero.
 */
using System;
using MideRel.Extensions;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Framework.Views
{
    /// <summary>
    /// The powerups button: how many powerups run now, with a badge while any does.
    /// </summary>
    public class PowerupsIndicatorView : View
    {
        [SerializeField] private Button _button;
        [SerializeField] private TextMeshProUGUI _activeCountText;
        [SerializeField] private GameObject _activeBadge;

        public event Action Clicked;

        protected override void Awake()
        {
            base.Awake();
            _button.onClick.AddListener(() => Clicked.SafeInvoke());
        }

        public void SetActivePowerupsCount(int count)
        {
            _activeCountText.text = count.ToString();
            // A count of zero or below hides the badge, but the text above still shows the number,
            // for example 0.
            _activeBadge.SetActive(count > 0);
        }
    }
}
