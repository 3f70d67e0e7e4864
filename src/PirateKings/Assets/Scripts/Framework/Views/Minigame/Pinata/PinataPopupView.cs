/*
 * Drives the pinata popup through Animator triggers: show, hide, times-up, and a click trigger
 * that starts the count-down. The count-down start and finish promises are made once in Awake, so
 * each resolves only on its first callback for the life of the view. Hide and times-up get a fresh
 * promise per call, resolved by their end callbacks or at once when the trigger cannot be set. The
 * ready button plays a click sound and dispatches the injected ready signal.
 */
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.Framework.Signals.MiniGames;
using PirateKings.Utils;
using RSG;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Minigame.Pinata
{
    public class PinataPopupView : View
    {
        #region Parameters
        private const string TIMES_UP_TRIGGER = "TimesUp";
        private const string SHOW_TRIGGER = "Show";
        private const string HIDE_TRIGGER = "Hide";
        private const string CLICK_TRIGGER = "Click";
        #endregion
        
        #region Public members
        public Promise CountDownFinished { get; private set; }
        public Promise CountDownStarted { get; private set; }

        /// <summary>
        /// Set by injection; OnReadyButtonClicked dispatches it with no payload.
        /// </summary>
        [Inject] public PinataReadyButtonPressedSignal ButtonPressedSignal { get; set; }
        #endregion
        
        #region Private members
        private Animator _animator;
        public Promise _timesUpAnimationEnded;
        public Promise _hideAnimationEnded;
        #endregion
        
        #region Unity And CodeSugar
        protected override void Awake()
        {
            base.Awake();
            // Made here rather than per count-down, so listeners attached any time after Awake see
            // the same promise.
            CountDownFinished = new Promise();
            CountDownStarted = new Promise();
            _animator = GetComponent<Animator>();
        }
        #endregion

        #region Public api
        public void OnCountDownFinished()
        {
            // The pending check turns later calls into no-ops, since an RSG promise throws if
            // resolved twice.
            if (CountDownFinished.IsPending())
            {
                CountDownFinished.Resolve();
            }
        }
        
        /// <summary>
        /// Only sets the trigger; CountDownStarted resolves when OnCountDownStarted is called.
        /// </summary>
        public void StartCountDown()
        {
            _animator.TrySetTrigger(CLICK_TRIGGER);
        }

        public void OnCountDownStarted()
        {
            if (CountDownStarted.IsPending())
            {
                CountDownStarted.Resolve();
            }
        }

        public void PlayShowPopupAnimation()
        {
            _animator.TrySetTrigger(SHOW_TRIGGER);
        }

        public IPromise PlayHidePopupAnimation()
        {
            _hideAnimationEnded = new Promise();
            if (!_animator.TrySetTrigger(HIDE_TRIGGER))
            {
                _hideAnimationEnded.SafeResolve();
            }
            return _hideAnimationEnded;
        }

        public IPromise PlayTimesUpAnimation()
        {
            _timesUpAnimationEnded = new Promise();
            if (!_animator.TrySetTrigger(TIMES_UP_TRIGGER))
            {
                _timesUpAnimationEnded.SafeResolve();
            }
            return _timesUpAnimationEnded;
        }

        public void OnTimesUpAnimationEnded()
        {
            // Must follow PlayTimesUpAnimation, which creates this promise; the same holds for
            // OnHideAnimationEnded and PlayHidePopupAnimation.
            if (_timesUpAnimationEnded.IsPending())
            {
                _timesUpAnimationEnded.Resolve();
            }
        }

        public void OnHideAnimationEnded()
        {
            if (_hideAnimationEnded.IsPending())
            {
                _hideAnimationEnded.Resolve();
            }
        }

        public void OnPopupClose()
        {
            AnalyticsManager.LogPopupClosed(MessagePopup.PopupType.Pinata);
        }

        public void OnReadyButtonClicked()
        {
            MideRel.JellyServiceLocator.AudioManager.PlayFX(AudioManager.SoundFXType.UIClick);
            ButtonPressedSignal.Dispatch();
        }
        #endregion
    }
}
