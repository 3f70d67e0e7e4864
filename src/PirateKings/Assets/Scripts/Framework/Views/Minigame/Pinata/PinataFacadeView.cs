/*
 * Opens and closes a facade through Animator triggers and reports completion with promises.
 * ShowFacade and HideFacade each make a fresh promise, which OnFacadeOpen or OnFacadeClose resolve
 * when called later. Those callbacks must not run before the matching Show or Hide call, since the
 * property is still null until then.
 */
using RSG;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Utils;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views.Minigame.Pinata
{
    public class PinataFacadeView : View
    {
        #region Triggers
        private const string FACADE_OPEN_TRIGGER = "Open";
        private const string FACADE_Close_TRIGGER = "Close";
        #endregion
        
        public Promise FacadeOpenPromise { get; private set; }
        public Promise FacadeClosePromise { get; private set; }
        
        private Animator _animator;
        
        protected override void Awake()
        {
            base.Awake();
            _animator = GetComponent<Animator>();
        }

        public IPromise ShowFacade()
        {
            FacadeOpenPromise = new Promise();
            // If the trigger cannot be set, the promise resolves at once, so callers chaining on
            // it are not left waiting.
            if (!_animator.TrySetTrigger(FACADE_OPEN_TRIGGER))
            {
                FacadeOpenPromise.SafeResolve();
            }
            return FacadeOpenPromise;
        }
        
        public IPromise HideFacade()
        {
            FacadeClosePromise = new Promise();
            if (!_animator.TrySetTrigger(FACADE_Close_TRIGGER))
            {
                FacadeClosePromise.SafeResolve();
            }
            return FacadeClosePromise;
        }

        public void OnFacadeOpen()
        {
            FacadeOpenPromise.SafeResolve();
        }
        
        public void OnFacadeClose()
        {
            FacadeClosePromise.SafeResolve();
        }
    }
}
