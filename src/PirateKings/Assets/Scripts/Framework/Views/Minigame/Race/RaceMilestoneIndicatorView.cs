/*
 * Shows one milestone marker: SetState switches which chest icon is visible, ShowTooltip and
 * HideTooltip drive an animator boolean, Enable and Disable toggle the button's interactable flag,
 * and OnIndicatorClicked raises IndicatorClicked with the index last given to SetIndex. The
 * _isTooltipOpen flag mirrors the animator boolean, so repeated show or hide calls leave the
 * animator alone.
 */
using System;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.Framework.Views.Race;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Minigame.Race
{
    public class RaceMilestoneIndicatorView : strange.extensions.mediation.impl.View, IRaceMilestoneIndicatorView
    {
        
        // Private Constants
        // ________________________________________________________________________________________
        private const string IS_TOOLTIP_VISIBLE_BOOLEAN_NAME = "IsTooltipVisible";

        
        // Serialized Private Object References
        // ________________________________________________________________________________________
        [SerializeField]
        [Tooltip("Animator controlling the tooltip show/hide animations")]
        private Animator _tooltipAnimator;
        
        [SerializeField]
        [Tooltip("Text displaying the score of the milestone")]
        private TextMeshProUGUI _scoreText;

        [SerializeField]
        [Tooltip("Button for controlling interactable")]
        private Button _indicatorButton;
        
        [SerializeField]
        [Tooltip("Icon indicating the milestone is locked")]
        private GameObject _lockedChestIcon;

        [SerializeField]
        [Tooltip("Icon indicating the milestone is unlocked")]
        private GameObject _unlockedChestIcon;
        
        [SerializeField]
        [Tooltip("Icon indicating the milestone is claimed")]
        private GameObject _claimedChestIcon;
        
        // Private Objects
        // ________________________________________________________________________________________
        private bool _isTooltipOpen;
        
        // References set from outside
        private int _indicatorIndex;

        // Public Events
        // ________________________________________________________________________________________
        public event Action<int> IndicatorClicked;

        
        // Public State Setters
        // ________________________________________________________________________________________
        public void SetState(RaceMilestoneIndicatorState state)
        {
            // Each of the three states shows exactly one icon; any other state value hides all
            // three.
            _claimedChestIcon.SetActive(state == RaceMilestoneIndicatorState.Claimed);
            
            _lockedChestIcon.SetActive(state == RaceMilestoneIndicatorState.Locked);
            
            _unlockedChestIcon.SetActive(state == RaceMilestoneIndicatorState.Current);
        }

        
        // Public Setters
        // ________________________________________________________________________________________
        public void SetIndex(int index)
        {
            // Reported by IndicatorClicked; it stays 0 until set.
            _indicatorIndex = index;
        }
        
        public void ShowTooltip()
        {
            // The guard skips a redundant set of the animator boolean while the tooltip is already
            // open.
            if (_isTooltipOpen) return;
            
            _isTooltipOpen = true;
            
            _tooltipAnimator.TrySetBool(IS_TOOLTIP_VISIBLE_BOOLEAN_NAME, _isTooltipOpen);
        }

        public void HideTooltip()
        {
            // Mirrors ShowTooltip: a hide while already closed does nothing.
            if (!_isTooltipOpen) return;
            
            _isTooltipOpen = false;
            
            _tooltipAnimator.TrySetBool(IS_TOOLTIP_VISIBLE_BOOLEAN_NAME, _isTooltipOpen);
        }

        public void SetTargetScore(string scoreText)
        {
            _scoreText.text = scoreText;
        }

        /// <summary>
        /// Only the button's interactable flag changes; icons and the tooltip keep their current
        /// state.
        /// </summary>
        public void Disable()
        {
            _indicatorButton.interactable = false;
        }
        
        public void Enable()
        {
            _indicatorButton.interactable = true;
        }

        // Public Event Triggering
        // ________________________________________________________________________________________
        public void OnIndicatorClicked()
        {
            // Sends the stored index so a listener can tell indicators apart.
            IndicatorClicked.SafeInvoke(_indicatorIndex);
        }
    }
}
