/*
 * Controls one bomb-strike target's health bar: its fill, its show, hide, enable, disable and
 * pressed animator triggers, and a button that reports the stored item id through ButtonPressed.
 * Hiding and the health bounce each return a promise, and a repeat call made while that promise is
 * pending returns it unchanged. The bounce runs as a coroutine on the shared coroutine service. It
 * first overshoots past the new value and then settles back onto it. OnDestroy stops that
 * coroutine because it does not run on this component.
 */
using System;
using System.Collections;
using MideRel;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Utils;
using RSG;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Framework.Views.Minigame.Bombstrike
{
    public class BsTargetHealthBarView : MonoBehaviour
    {
        private const string HIDE_TRIGGER = "Hide";
        private const string SHOW_TRIGGER = "Show";
        private const string DISABLED_TRIGGER = "Disabled";
        private const string ENABLED_TRIGGER = "Enabled";
        private const string PRESSED_TRIGGER = "Pressed";

        public event Action<string> ButtonPressed;

        [SerializeField]
        private Image _fillImage;

        [SerializeField]
        private Animator _animator;

        [SerializeField]
        private Button _button;

        // yeah I'm aware about the _whateverCamelCase 
        // Serialize Field variables, and yeah I know it looks weird like this.
        // But serializing them allows us to check on the prefabs if things are correct without
        // need to start running the game

        [SerializeField]
        [Range(0f, 1f)]
        private float _healthBarBounceRecoilDuration = 0.4f;

        [SerializeField]
        [Range(0f, 1f)]
        private float _healthBarBounceDuration = 0.20f;

        [SerializeField]
        [Range(0f, 1f)]
        private float _healthBarBounceSizePercentage = 0.10f;

        /// <summary>
        /// Passed unchanged to ButtonPressed listeners so they can tell which item's bar was
        /// pressed.
        /// </summary>
        private string _healthBarItemID;
        private Promise _healthBarHiddenPromise;
        private Promise _healthBarValueChangedPromise;
        private Coroutine _updateHealthCoruCoroutine;

        public void SetHealthBarItemID(string itemid)
        {
            _healthBarItemID = itemid;
        }

        public void SetFillHealthBar(float itemHealth)
        {
            _fillImage.fillAmount = itemHealth;
        }

        public void SetButtonInteractableState(bool activeState)
        {
            _button.interactable = activeState;
        }

        public IPromise HideHealthBar()
        {
            if (_healthBarHiddenPromise.IsPending())
            {
                return _healthBarHiddenPromise;
            }

            // The button is made non-interactable first, and any queued Show trigger is cleared so
            // it cannot fire after Hide.
            SetButtonInteractableState(false);
            _healthBarHiddenPromise = new Promise();
            _animator.ResetTrigger(SHOW_TRIGGER);

            if (!_animator.TrySetTrigger(HIDE_TRIGGER))
            {
                _healthBarHiddenPromise.SafeResolve();
            }

            return _healthBarHiddenPromise;
        }

        public void EnableHealthBar()
        {
            SetButtonInteractableState(true);
            _animator.TrySetTrigger(ENABLED_TRIGGER);
        }

        public void SetHealthBarDisabled()
        {
            _animator.TrySetTrigger(DISABLED_TRIGGER);
        }

        /// <summary>
        /// Plays the health bar item bounce effect
        /// </summary>
        public Promise PlayUpdateHealthAnimation(float itemHealth)
        {
            // A call made during a running bounce returns the current promise and ignores the new
            // health value.
            if (_healthBarValueChangedPromise.IsPending())
            {
                return _healthBarValueChangedPromise;
            }

            _healthBarValueChangedPromise = new Promise();

            // Stops any coroutine still referenced before starting the new one, so two never write
            // the fill at the same time.
            if (_updateHealthCoruCoroutine != null)
            {
                JellyServiceLocator.CoroutineService.StopCoroutine(_updateHealthCoruCoroutine);
            }

            _updateHealthCoruCoroutine = JellyServiceLocator
                .CoroutineService
                .StartCoroutine(ChangeHealthBarValueWithBounce(itemHealth));

            return _healthBarValueChangedPromise;
        }

        public void OnButtonPressed()
        {
            // Without an animator the press is ignored entirely: no sound, no trigger and no
            // event.
            if (_animator == null)
            {
                return;
            }
            JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.BombStrikeBombCounterLocked, false, 0f, 1f);

            _animator.TrySetTrigger(PRESSED_TRIGGER);
            ButtonPressed.SafeInvoke(_healthBarItemID);
        }

        public void OnHealthBarHidden()
        {
            _healthBarHiddenPromise.SafeResolve();
        }

        private void OnDestroy()
        {
            if (_updateHealthCoruCoroutine == null)
            {
                return;
            }

            JellyServiceLocator.CoroutineService.StopCoroutine(_updateHealthCoruCoroutine);
        }

        private IEnumerator ChangeHealthBarValueWithBounce(float itemNormalizedHealth)
        {
            var initalAmount = _fillImage.fillAmount;
            // The overshoot is the drop times the bounce percentage, placed past the target: going
            // from 0.8 to 0.5 with 0.10 gives 0.5 - 0.3 * 0.10 = 0.47.
            var itemHealthWithBounce = itemNormalizedHealth - (initalAmount - itemNormalizedHealth) * _healthBarBounceSizePercentage;

            var initalTime = Time.time;
            var timefactor = 0f;

            // The first phase moves from the current fill to the overshoot over the recoil
            // duration, for example 0.8 to 0.47 in 0.4 s; the second phase moves from 0.47 back to
            // 0.5 in 0.2 s.
            do
            {
                timefactor = UpdateFillAmount(itemHealthWithBounce, initalAmount, initalTime, _healthBarBounceRecoilDuration);
                // Each pass waits one frame, and the loop ends once elapsed time exceeds the
                // duration. Mathf.Lerp clamps its factor, so the last write is exactly the phase's
                // end value.
                yield return null;
            } while (timefactor <= 1);

            initalTime = Time.time;
            do
            {
                timefactor = UpdateFillAmount(itemNormalizedHealth, itemHealthWithBounce, initalTime, _healthBarBounceDuration);
                yield return null;
            } while (timefactor <= 1);

            _healthBarValueChangedPromise.SafeResolve();
        }

        private float UpdateFillAmount(float itemHealth, float initalHealth, float initalTime, float duration)
        {
            // Left unclamped on return so the caller's loop can see when the factor passes 1.
            var timefactor = (Time.time - initalTime) / duration;
            var newFillbarValue = Mathf.Lerp(initalHealth, itemHealth, timefactor);
            _fillImage.fillAmount = newFillbarValue;
            return timefactor;
        }
    }
}
