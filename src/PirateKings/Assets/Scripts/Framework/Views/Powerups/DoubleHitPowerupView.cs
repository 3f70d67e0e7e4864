/*
 * Shows a double hit powerup in one of three states: waiting for an attack while it is active, a
 * countdown while time remains, or a watch-video button once it is ready. SetPowerup derives every
 * indicator from the powerup's IsActive and RemainingSeconds, and runs again whenever the powerup
 * raises Deactivated. While time remains, the shared coroutine service calls OnEachSecond, which
 * swaps in the watch button at zero and then drops its own subscription. When the powerup is not
 * active, the incentive manager's video availability can replace the button state with the
 * not-available layout.
 */
using System;
using MideRel;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.ConcretePowerups;
using PirateKings.Framework.Helpers;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views.Powerups
{
    public class DoubleHitPowerupView : View
    {
        [SerializeField] private GameObject _waitForAttackIndicator;
        [SerializeField] private GameObject _availabiltyIndicator;
        [SerializeField] private TMPro.TextMeshProUGUI _availableInText;

        [SerializeField] private GameObject _watchVideoButton;
        [SerializeField] private GameObject _watchVideoDisabledButton;
        [SerializeField] private GameObject _powerupNotAvailable;
        
        [SerializeField] private GameObject _icon;

        public event Action OnWatchButtonClick;
        
        public GameObject Icon => _icon;

        public void WatchVideoButtonClicked()
        {
            OnWatchButtonClick.SafeInvoke();
        }


        private DoubleHitPowerup _data;

        public void SetPowerup(DoubleHitPowerup data)
        {
            // Removing before adding leaves exactly one Deactivated handler, even though
            // ResetPowerupView calls back into this method for the same powerup.
            _data = data;
            data.Deactivated -= ResetPowerupView;
            data.Deactivated += ResetPowerupView;
            _waitForAttackIndicator.SetActive(data.IsActive);

            // This is cleared first so that a later call can undo MakePowerupUnavailable once
            // videos are available again.
            _powerupNotAvailable.SetActive(false);

            // There are three cases: active shows only the wait indicator; inactive with 30
            // seconds left shows the disabled button, the availability indicator and the
            // countdown; inactive with 0 left shows the watch button.
            var isSomeTimeLeft = _data.RemainingSeconds > 0 && !data.IsActive;
            var watchButtonEnabled = !data.IsActive && !isSomeTimeLeft;

            
            _watchVideoButton.SetActive(watchButtonEnabled);
            _watchVideoDisabledButton.SetActive(isSomeTimeLeft);
            _availabiltyIndicator.SetActive(isSomeTimeLeft);

            if (isSomeTimeLeft)
            {
                // The same remove-then-add pattern keeps repeated SetPowerup calls from ticking
                // twice per second.
                JellyServiceLocator.CoroutineService.EachSecond -= OnEachSecond;
                JellyServiceLocator.CoroutineService.EachSecond += OnEachSecond;
            }

            if (!_data.IsActive)
            {
                CheckIfVideoAvailable();
            }
        }

        public void ResetPowerupView()
        {
            SetPowerup(_data);
        }

        private void MakePowerupUnavailable()
        {
            _watchVideoButton.SetActive(false);
            _availabiltyIndicator.SetActive(false);
            _powerupNotAvailable.SetActive(true);
            _watchVideoDisabledButton.SetActive(true);
        }

        private void CheckIfVideoAvailable()
        {
            var isVideoAvailable = JellyServiceLocator.IncentiveManager.IsVideosAvailable;
			
            if (!isVideoAvailable)
            {
                MakePowerupUnavailable();
            }
        }

        private void OnEachSecond()
        {
            // Reaching zero switches the view to the ready layout, rechecks video availability and
            // stops the ticks. Any positive value only refreshes the countdown text.
            if (_data.RemainingSeconds <= 0)
            {
                _availabiltyIndicator.SetActive(false);
                _watchVideoButton.gameObject.SetActive(true);
                _watchVideoButton.SetActive(true);
                _watchVideoDisabledButton.SetActive(false);
                CheckIfVideoAvailable();

                JellyServiceLocator.CoroutineService.EachSecond -= OnEachSecond;
            }
            else
            {
                _availableInText.text = TimersTimeDefaultFormatHelper.GetFormatedTime(_data.RemainingSeconds);
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Unsubscribing from both sources stops a disabled view from being updated. SetPowerup
            // must run again to resume.
            JellyServiceLocator.CoroutineService.EachSecond -= OnEachSecond;
            if (_data != null)
            {
                _data.Deactivated -= ResetPowerupView;
            }
        }
    }
}
