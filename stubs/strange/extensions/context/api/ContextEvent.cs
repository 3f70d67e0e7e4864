// Stand-in for StrangeIoC's ContextEvent (not the library): events a context dispatches; START on Launch.
namespace strange.extensions.context.api
{
    public enum ContextEvent
    {
        START
    }
}
