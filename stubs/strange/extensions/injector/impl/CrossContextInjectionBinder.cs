// Stand-in for StrangeIoC's CrossContextInjectionBinder (not the library): a context's binder; what it lacks it takes from the shared cross-context binder.
using System;
using strange.extensions.injector.api;

namespace strange.extensions.injector.impl
{
    public class CrossContextInjectionBinder : InjectionBinder, ICrossContextInjectionBinder
    {
        public IInjectionBinder CrossContextBinder { get; set; }

        public override IInjectionBinding GetBinding(Type key, object name = null)
        {
            return base.GetBinding(key, name) ?? CrossContextBinder?.GetBinding(key, name);
        }

        public override void Unbind(Type key, object name = null)
        {
            base.Unbind(key, name);
            CrossContextBinder?.Unbind(key, name);
        }
    }
}
