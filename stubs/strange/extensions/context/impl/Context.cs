// Stand-in for StrangeIoC's Context (not the library): the start sequence run once, and the root (first) context.
using strange.extensions.context.api;
using strange.framework.api;

namespace strange.extensions.context.impl
{
    public class Context : IContext, IBinder
    {
        public static IContext firstContext;

        private bool _started;

        public Context()
        {
            if (firstContext == null)
            {
                firstContext = this;
            }
        }

        public virtual IContext Start()
        {
            if (_started)
            {
                return this;
            }
            _started = true;
            addCoreComponents();
            instantiateCoreComponents();
            mapBindings();
            // The real Context.Start writes no log line; this stub logs the context's type name
            // once mapBindings has run.
            UnityEngine.Debug.Log("[strange stand-in] " + GetType().Name + " mapped its bindings");
            postBindings();
            return this;
        }

        public virtual void Launch()
        {
        }

        public virtual void AddView(object view)
        {
        }

        public virtual void OnRemove()
        {
            if (firstContext == this)
            {
                firstContext = null;
            }
        }

        protected virtual void addCoreComponents()
        {
        }

        protected virtual void instantiateCoreComponents()
        {
        }

        protected virtual void mapBindings()
        {
        }

        protected virtual void postBindings()
        {
        }
    }
}
