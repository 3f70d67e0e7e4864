/*
 * Calls registered callbacks on every frame in which any key or mouse button is held. The first
 * registration hooks the helper object's per-frame event, and removing the last callback unhooks
 * it, so no per-frame work runs while nothing is registered.
 */
using System;
using System.Collections.Generic;
using MideRel.Extensions;
using static MideRel.Utils.JBMonoHelper;
using UnityEngine;

namespace PirateKings.Framework.Services
{
    public class InputService : IInputService
    {
        private readonly IList<Action> _anyTouchListeners = new List<Action>();

        public InputService()
        {
        }

        #region Listeners and subs

        private void SubscribeForUpdate()
        {
            HelperGameObject.OnUpdateFrame -= OnUpdateFrame;
            HelperGameObject.OnUpdateFrame += OnUpdateFrame;
        }

        private void UnsubscribeFromUpdate()
        {
            HelperGameObject.OnUpdateFrame -= OnUpdateFrame;
        }

        #endregion

        #region Update

        /// <summary>
        /// Input.anyKey stays true while input is held, so callbacks run on each frame of a hold,
        /// not once per press.
        /// </summary>
        private void OnUpdateFrame()
        {
            if (_anyTouchListeners == null || _anyTouchListeners.Count <= 0)
            {
                return;
            }

            if (!UnityEngine.Input.anyKey)
            {
                return;
            }

            for (var i = 0; i < _anyTouchListeners.Count; i++)
            {
                var listener = _anyTouchListeners[i];
                listener.SafeInvoke();
            }
        }

        #endregion

        #region Public funcs

        /// <summary>
        /// The same callback added twice is stored twice and runs twice per frame; the removal
        /// before adding in SubscribeForUpdate keeps the frame handler itself attached once.
        /// </summary>
        public void BeginListenForAnyTouch(Action callback)
        {
            if(callback == null)
            {
                return;
            }

            _anyTouchListeners.Add(callback);
            SubscribeForUpdate();
        }

        /// <summary>
        /// Remove takes out one occurrence, so a callback added twice needs two calls before the
        /// frame handler is unhooked.
        /// </summary>
        public void StopListenForAnyTouch(Action callback)
        {
            if(callback == null)
            {
                return;
            }

            if(_anyTouchListeners.Contains(callback))
            {
                _anyTouchListeners.Remove(callback);
            }

            if(_anyTouchListeners.Count <= 0)
            {
                UnsubscribeFromUpdate();
            }
        }

        #endregion
    }
}
