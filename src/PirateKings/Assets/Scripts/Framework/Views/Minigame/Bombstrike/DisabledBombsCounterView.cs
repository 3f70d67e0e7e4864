/*
 * Animates a counter for a disabled bomb feature. On Awake it sets the Disable trigger, and
 * OnClick sets the Clicked trigger.
 */
using PirateKings.Assets.Scripts.Extensions;
using RSG;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.Internal;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Minigame.Bombstrike
{
    public class DisabledBombsCounterView : MonoBehaviour
    {
        private const string CLICKED_COUNTER_TRIGGER_NAME = "Clicked";
        private const string DISABLE_COUNTER_TRIGGER_NAME = "Disable";

        [Header("Counter UI")]
        [SerializeField]
        private Button    _counterButton;
        
        [Header("Counter Contents")]
        [SerializeField]
        private TextMeshProUGUI _disabledFeatureText;
        
        [SerializeField]
        private Animator _animator;

        /// <summary>
        /// Runs once when the object loads, so the Disable trigger is set before any click can
        /// occur.
        /// </summary>
        private void Awake()
        {
            _animator.TrySetTrigger(DISABLE_COUNTER_TRIGGER_NAME);
        }

        public void OnClick()
        {
            _animator.TrySetTrigger(CLICKED_COUNTER_TRIGGER_NAME);
        }
    }
}
