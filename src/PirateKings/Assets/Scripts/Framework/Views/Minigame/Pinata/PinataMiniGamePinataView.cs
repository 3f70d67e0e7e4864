/*
 * Drives one pinata: it forwards throttled taps as Clicked with the screen position, plays click,
 * show, hide and break animations through Animator triggers, and recolours its body and feather
 * meshes. Break and hide return promises that the matching OnBreakAnimationEnded or OnPinataHidden
 * callback resolves, or that resolve at once when the trigger cannot be set. LateUpdate and
 * OnClick share a frame counter and a flag that limit how often taps are accepted.
 */
using System;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.Pinata;
using PirateKings.Assets.Scripts.MiniGames.Pinata;
using PirateKings.Utils;
using RSG;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PirateKings.Assets.Scripts.Framework.Views.Minigame.Pinata
{
    public class PinataMiniGamePinataView : MonoBehaviour
    {
        #region Classes
        [Serializable]
        private class PinataMaterials
        {
            public Material BodyMaterial;
            public Material FeatherMaterial;
            public PinataColor Color;
        }
        #endregion

        #region Parameters
        #region Triggers
        private const string TRIGGER_DIE = "Die";
        private const string TRIGGER_CLICK = "Click";
        private const string TRIGGER_SHOW = "Show";
        private const string TRIGGER_HIDE = "Hide";
        #endregion

        private const int NUMBER_OF_CLICK_ANIMATIONS = 5;
        /// <summary>
        /// Taps are re-enabled once every 7 frames, so at 60 fps at most about 8 taps per second
        /// reach Clicked.
        /// </summary>
        private const int MINIMUM_FRAMES_PER_TAP = 7;
        #endregion
        
        #region Public api
        public event Action<Vector2> Clicked;
        #endregion
        
        #region Public members
        /// <summary>
        /// The index of the last chosen material set, cast straight to the enum.
        /// </summary>
        public PinataColor PinataColor => (PinataColor)_lastPinataColor;
        #endregion
        
        #region Private members
        [SerializeField] private Animator _animator;
        [SerializeField] private int _maxTapsCount;
        [SerializeField] private string _animationValueName = "ActionIndex";
        [SerializeField] private FxItemData _aToBData;

        [SerializeField] private PinataMaterials[] _pinataMaterials;
        [SerializeField] private MeshRenderer[] _pinataBodyRenderers;
        [SerializeField] private MeshRenderer[] _pinataFeatherRenderers;

        private Promise _pinataHiddenPromise;
        private Promise _breakAnimationEnded;
        private int _lastPinataColor;
        
        private bool _canTouchThisFrame = true;
        private int _frameCounter;
        #endregion

        #region Unity And CodeSugar
        /// <summary>
        /// The counter runs whether or not a tap came, so the wait after an accepted tap is 1 to 7
        /// frames, depending on where the counter stood.
        /// </summary>
        private void LateUpdate()
        {
            _frameCounter++;
            if (_frameCounter >= MINIMUM_FRAMES_PER_TAP)
            {
                _frameCounter = 0;
                _canTouchThisFrame = true;
            }
        }
        #endregion

        #region Public api
        public void OnClick(BaseEventData data)
        {
            BaseInput input = data.currentInputModule.input;
            // Taps inside the same 7-frame window after an accepted one are dropped.
            if (!_canTouchThisFrame)
            {
                return;
            }
            _canTouchThisFrame = false;
            Clicked.SafeInvoke(input.mousePosition);
        }

        public void PlayClickedAnimation()
        {
            _animator.TrySetTrigger(TRIGGER_CLICK);
            // The int Range excludes its upper bound, so this picks one of click animations 0 to
            // 4.
            _animator.TrySetInt(_animationValueName, UnityEngine.Random.Range(0, NUMBER_OF_CLICK_ANIMATIONS));
        }

        public Promise PlayBreakAnimation()
        {
            _breakAnimationEnded = new Promise();
            if (!_animator.TrySetTrigger(TRIGGER_DIE))
            {
                _breakAnimationEnded.SafeResolve();
            }
            return _breakAnimationEnded;
        }
        
        public void OnBreakAnimationEnded()
        {
            // Guarded because resolving an RSG promise that is no longer pending throws, so a
            // repeated end callback becomes a no-op. Must follow PlayBreakAnimation, which creates
            // the promise.
            if (_breakAnimationEnded.IsPending())
            {
                _breakAnimationEnded.Resolve();
            }
        }

        public void PlayShowAnimation()
        {
            _animator.TrySetTrigger(TRIGGER_SHOW);
        }

        public IPromise PlayHideAnimation()
        {
            _pinataHiddenPromise = new Promise();
            if (!_animator.TrySetTrigger(TRIGGER_HIDE))
            {
                _pinataHiddenPromise.SafeResolve();
            }
            return _pinataHiddenPromise;
        }

        public void SwitchPinataColor()
        {
            int colorNumber = _lastPinataColor;

            // With one material set the current index is kept; with more, the roll repeats until
            // the index differs. Example with 3 sets and last index 1: rolls continue until 0 or 2
            // comes up.
            if (_pinataMaterials.Length > 1)
            {
                while (colorNumber == _lastPinataColor)
                {
                    colorNumber = UnityEngine.Random.Range(0, _pinataMaterials.Length);
                }
            }

            _lastPinataColor = colorNumber;

            // Every body renderer gets the body material of the chosen set, and every feather
            // renderer gets its feather material.
            foreach (MeshRenderer meshRenderer in _pinataBodyRenderers)
            {
                meshRenderer.material = _pinataMaterials[colorNumber].BodyMaterial;
            }

            foreach (MeshRenderer meshRenderer in _pinataFeatherRenderers)
            {
                meshRenderer.material = _pinataMaterials[colorNumber].FeatherMaterial;
            }
        }

        public void OnPinataHidden()
        {
            // Same guard as OnBreakAnimationEnded; must follow PlayHideAnimation.
            if (_pinataHiddenPromise.IsPending())
            {
                _pinataHiddenPromise.Resolve();
            }
        }
        #endregion
    }
}
