// Stand-in for StrangeIoC's Mediator (not the library): a component added beside a view; the binder injects it (view included) and calls its hooks.
using UnityEngine;

namespace strange.extensions.mediation.impl
{
    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }

        public virtual void OnEnabled()
        {
        }

        public virtual void OnDisabled()
        {
        }
    }
}
