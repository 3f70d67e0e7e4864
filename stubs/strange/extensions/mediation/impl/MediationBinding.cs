// Stand-in for StrangeIoC's MediationBinding (not the library): the mediator types added to a view of one type.
using System;
using System.Collections.Generic;
using strange.extensions.mediation.api;

namespace strange.extensions.mediation.impl
{
    public class MediationBinding : IMediationBinding
    {
        internal readonly List<Type> Mediators = new List<Type>();

        public IMediationBinding To<T>()
        {
            return To(typeof(T));
        }

        public IMediationBinding To(Type mediatorType)
        {
            if (!Mediators.Contains(mediatorType))
            {
                Mediators.Add(mediatorType);
            }
            return this;
        }
    }
}
