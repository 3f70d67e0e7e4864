/*
 * Base for popups that close on the back button. Start subscribes Close to the back-button
 * service, Close destroys the object, and OnDestroy unsubscribes and raises OnDestroyed with true.
 */
using MideRel;
using MideRel.Extensions;
using System;
using UnityEngine;

namespace PirateKings.GUI.Popups.Base
{
    public abstract class AbstractPopup : MonoBehaviour
    {
        public event Action<bool> OnDestroyed;

        public abstract void Show(object data);

        public virtual void Start()
        {
            RegisterToOnBackClicked();
        }

        protected virtual bool Close()
        {
            Destroy(gameObject);
            return true;
        }

        protected virtual void OnDestroy()
        {
            UnRegisterFromOnBackClicked();
            InvokeOnDestroyed(true);
        }

        protected void InvokeOnDestroyed(bool closeUguiDarkBackground)
        {
            OnDestroyed.SafeInvoke(closeUguiDarkBackground);
        }

        /// <summary>
        /// Subclasses that override Start must call base.Start or register here themselves;
        /// otherwise the back button won't close them.
        /// </summary>
        protected void RegisterToOnBackClicked()
        {
            AndroidInput.OnClosePopup += Close;
        }

        protected void UnRegisterFromOnBackClicked()
        {
            AndroidInput.OnClosePopup -= Close;
        }

        private AndroidInputManager AndroidInput
        {
            get { return JellyServiceLocator.AndroidInput; }
        }
    }
}
