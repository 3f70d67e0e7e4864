// Stand-in for StrangeIoC's ICrossContextInjectionBinder (not the library): a binder that falls back to the shared cross-context binder.
namespace strange.extensions.injector.api
{
    public interface ICrossContextInjectionBinder : IInjectionBinder
    {
        IInjectionBinder CrossContextBinder { get; set; }
    }
}
