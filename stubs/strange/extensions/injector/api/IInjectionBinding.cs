// Stand-in for StrangeIoC's IInjectionBinding (not the library): one key (type and optional name) and what it gives.
using System;

namespace strange.extensions.injector.api
{
    public interface IInjectionBinding
    {
        Type key { get; }

        object name { get; }

        IInjectionBinding To<T>();

        IInjectionBinding To(Type type);

        IInjectionBinding ToValue(object value);

        IInjectionBinding ToSingleton();

        IInjectionBinding ToName(object name);

        IInjectionBinding CrossContext();
    }
}
