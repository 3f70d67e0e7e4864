// Stand-in for StrangeIoC's IContext (not the library): a context starts (maps its bindings), launches, takes views and is removed.
namespace strange.extensions.context.api
{
    public interface IContext
    {
        IContext Start();

        void Launch();

        void AddView(object view);

        void OnRemove();
    }
}
