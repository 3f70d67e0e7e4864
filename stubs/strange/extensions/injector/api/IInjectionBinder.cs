// Stand-in for StrangeIoC's IInjectionBinder (not the library): binds types to types or values and builds injected instances.
using System;

namespace strange.extensions.injector.api
{
    public interface IInjectionBinder
    {
        IInjectionBinding Bind<T>();

        IInjectionBinding Bind(Type key);

        void Unbind<T>();

        void Unbind(Type key, object name = null);

        IInjectionBinding GetBinding<T>();

        IInjectionBinding GetBinding(Type key, object name = null);

        T GetInstance<T>();

        T GetInstance<T>(object name);

        object GetInstance(Type key, object name = null);

        void Inject(object target);
    }
}
