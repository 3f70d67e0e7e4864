// Stand-in for StrangeIoC's EventCallback delegate (not the library): an event listener that takes the event.
namespace strange.extensions.dispatcher.eventdispatcher.api
{
    public delegate void EventCallback(IEvent evt);
}
