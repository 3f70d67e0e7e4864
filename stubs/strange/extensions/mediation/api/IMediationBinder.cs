// Stand-in for StrangeIoC's IMediationBinder (not the library): binds view types to mediators and reacts to views' life events.
using System;

namespace strange.extensions.mediation.api
{
    public interface IMediationBinder
    {
        IMediationBinding Bind<T>();

        IMediationBinding Bind(Type viewType);

        void Trigger(MediationEvent evt, IView view);
    }
}
