// Stand-in for StrangeIoC's IEvent (not the library): what an event listener receives.
namespace strange.extensions.dispatcher.eventdispatcher.api
{
    public interface IEvent
    {
        object type { get; }

        object data { get; }
    }
}
