// Stand-in for StrangeIoC's IView (not the library): a component that a context's mediation binder registers.
namespace strange.extensions.mediation.api
{
    public interface IView
    {
        bool registeredWithContext { get; }
    }
}
