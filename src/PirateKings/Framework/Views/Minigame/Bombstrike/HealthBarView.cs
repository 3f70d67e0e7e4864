/*
 * Drives a bomb-strike health bar placed over a world object. It handles the fill amount, the
 * show/hide and enabled/disabled animator states, an optional timer text and a button. Health
 * updates either set the fill directly or animate it with a coroutine that overshoots the target
 * and settles back. Hiding returns a promise that resolves at once if the Hide trigger cannot be
 * set, and otherwise when OnHealthBarHidden is called. Pressing the button plays a locked sound,
 * sets the Pressed trigger and raises ButtonPressed.
 */
using System;
using System.Collections;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Framework.Helpers;
using PirateKings.Utils;
using RSG;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Framework.Views.Minigame.Bombstrike
{
    public class HealthBarView : MonoBehaviour
    {
        private const float TIME_DURATION_FOR_HEALTHBAR_TO_GO_DOWN = 0.4f;
        private const float TIME_DURATION_FOR_HEALTHBAR_BOUNCE = 0.2f;
        private const float HEALTHBAR_BOUNCE_SIZE_PERCENTAGE = 0.1f;
        private const string HIDE_TRIGGER = "Hide";
        private const string SHOW_TRIGGER = "Show";
        private const int MAX_HOURS_TO_DISPLAY = 24;
        private const string DISABLED_TRIGGER = "Disabled";
        private const string ENABLED_TRIGGER = "Enabled";
        private const string PRESSED_TRIGGER = "Pressed";

        [SerializeField]
        private Image                 _fillImage;
        [SerializeField]
        private Animator              _animator;
        [SerializeField]
        private Button                _button;
        [SerializeField]
        private TMPro.TextMeshProUGUI _text;
        [SerializeField]
        private GameObject            _timer;

        private Promise        _healthBarHiddenPromise;

        public event Action ButtonPressed;

        public void SetFillHealthBar(float itemHealth)
        {
            // Unity clamps fillAmount to 0–1, so health is expected as a normalised value.
            _fillImage.fillAmount = itemHealth;
        }
        public void SetButtonInteractableState(bool activeState)
        {
            _button.interactable = activeState;
        }
        public void SetUpTargetToFollow(Transform target, Camera sceneCamera)
        {
            SetPosition(target, sceneCamera);
        }

        public IPromise HideHealthBar()
        {
            // The button is made non-interactable before hiding starts, and ShowHealthBar turns it
            // back on.
            SetButtonInteractableState(activeState: false);
            _healthBarHiddenPromise = new Promise();

            if (!_animator.TrySetTrigger(HIDE_TRIGGER))
            {
                _healthBarHiddenPromise.SafeResolve();
            }
            
            return _healthBarHiddenPromise;
        }
        public void OnHealthBarHidden()
        {
            // Calls Resolve directly, so it must follow a HideHealthBar call whose trigger was
            // set.
            _healthBarHiddenPromise.Resolve();
        }
        public void ShowHealthBar()
        {
            SetButtonInteractableState(activeState: true);
            _animator.TrySetTrigger(SHOW_TRIGGER);
        }
        public void SetHealthBarDisabled()
        {
            _animator.TrySetTrigger(DISABLED_TRIGGER);
        }
        public void SetHealthBarEnabled()
        {
            _animator.TrySetTrigger(ENABLED_TRIGGER);
        }
        public void ShowTimer()
        {
            _timer.SetActive(true);
        }
        public void HideTimer()
        {
            _timer.SetActive(false);
            
        }
        public void PlayUpdateHealthAnimation(float itemHealth)
        {
            // Each call starts a new coroutine without stopping one that is already running.
            StartCoroutine(ChangeHealthBarValueWithBounce(itemHealth));
        }
        public void UpdateTimer(int remainingSeconds)
        {
            _text.text = TimersTimeDefaultFormatHelper.GetFormatedTime(remainingSeconds, MAX_HOURS_TO_DISPLAY);
        }
        private void SetPosition(Transform worldPosition, Camera sceneCamera)
        {
            if (worldPosition == null || sceneCamera == null)
                return;
            
            // Setting both anchors to the viewport point places the bar at the target's screen
            // position within its parent. The z depth is dropped, and the position is set once
            // rather than tracked every frame.
            RectTransform rectTransform = GetComponent<RectTransform>();
            Vector3 viewportPosition    = sceneCamera.WorldToViewportPoint(worldPosition.position);

            rectTransform.anchorMin     = viewportPosition;
            rectTransform.anchorMax     = viewportPosition;
        }
        private IEnumerator ChangeHealthBarValueWithBounce(float itemHealth)
        {
            float initalHealth         = _fillImage.fillAmount;
            // Overshoots by 10% of the change. For example, from 0.8 to 0.5 the bar dips to 0.5 -
            // 0.3 * 0.1 = 0.47 over 0.4 s, then rises to 0.5 over 0.2 s. Rising health overshoots
            // upward in the same way.
            float itemHealthWithBounce = itemHealth - (initalHealth - itemHealth) * HEALTHBAR_BOUNCE_SIZE_PERCENTAGE; 
            float initalTime           = Time.time;
            float timefactor           = 0f;
            
            // Each loop runs until the factor passes 1. Because Lerp clamps, the last frame writes
            // the exact end value.
            do
            {
                timefactor = UpdateFillAmount(itemHealthWithBounce, initalHealth, initalTime, TIME_DURATION_FOR_HEALTHBAR_TO_GO_DOWN);
                yield return null;
            } while (timefactor <= 1f);

            initalTime      = Time.time;
            
            do
            {
                timefactor = UpdateFillAmount(itemHealth, itemHealthWithBounce, initalTime, TIME_DURATION_FOR_HEALTHBAR_BOUNCE);
                yield return null;
            } while (timefactor <= 1f);
        }
        private float UpdateFillAmount(float itemHealth, float initalHealth, float initalTime, float duration)
        {
            // The returned factor is unclamped and can exceed 1 by up to one frame's time.
            float timefactor = (Time.time - initalTime) / duration;
            float newHealth  = Mathf.Lerp(initalHealth, itemHealth, timefactor);

            _fillImage.fillAmount = newHealth;
            
            return timefactor;
        }

        public void OnButtonPressed()
        {
            // The locked counter sound plays on every press, before the trigger is set and the
            // event is raised.
            JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.BombStrikeBombCounterLocked);
            _animator.TrySetTrigger(PRESSED_TRIGGER);
            ButtonPressed.SafeInvoke();
        }
    }
}
