// Stand-in for StrangeIoC's View (not the library): registers with the context of the nearest ContextView above it (else the root context) in Awake or Start.
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.mediation.api;
using UnityEngine;

namespace strange.extensions.mediation.impl
{
    public class View : MonoBehaviour, IView
    {
        public bool registeredWithContext { get; private set; }

        internal IMediationBinder Binder { get; set; }

        internal bool IsEnabled { get; private set; }

        protected virtual void Awake()
        {
            IContext context = FindContext();
            if (context != null)
            {
                RegisterWith(context);
            }
        }

        protected virtual void Start()
        {
            if (!registeredWithContext)
            {
                IContext context = FindContext() ?? Context.firstContext;
                if (context != null)
                {
                    RegisterWith(context);
                }
            }
        }

        protected virtual void OnEnable()
        {
            IsEnabled = true;
            Binder?.Trigger(MediationEvent.ENABLED, this);
        }

        protected virtual void OnDisable()
        {
            IsEnabled = false;
            Binder?.Trigger(MediationEvent.DISABLED, this);
        }

        /// <summary>
        /// The stub only signals the binder and drops it. StrangeIoC's View also bubbles a removal
        /// to its context when destroyed, which this stub never does.
        /// </summary>
        protected virtual void OnDestroy()
        {
            Binder?.Trigger(MediationEvent.DESTROYED, this);
            Binder = null;
        }

        private IContext FindContext()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                ContextView contextView = t.GetComponent<ContextView>();
                if (contextView != null)
                {
                    return contextView.context;
                }
            }
            return null;
        }

        private void RegisterWith(IContext context)
        {
            registeredWithContext = true;
            context.AddView(this);
        }
    }
}
