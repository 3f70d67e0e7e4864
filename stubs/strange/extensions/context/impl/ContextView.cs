// Stand-in for StrangeIoC's ContextView (not the library): the component holding a context; destroying it removes the context.
using strange.extensions.context.api;
using UnityEngine;

namespace strange.extensions.context.impl
{
    public class ContextView : MonoBehaviour
    {
        public IContext context;

        protected virtual void OnDestroy()
        {
            if (context != null)
            {
                context.OnRemove();
            }
        }
    }
}
