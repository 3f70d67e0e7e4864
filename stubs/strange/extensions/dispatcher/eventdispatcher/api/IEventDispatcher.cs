// Stand-in for StrangeIoC's IEventDispatcher (not the library): listeners by event key, Dispatch calls them.
using System;

namespace strange.extensions.dispatcher.eventdispatcher.api
{
    public interface IEventDispatcher
    {
        void AddListener(object evt, EventCallback callback);

        void AddListener(object evt, Action callback);

        void RemoveListener(object evt, EventCallback callback);

        void RemoveListener(object evt, Action callback);

        bool HasListener(object evt, Delegate callback);

        void Dispatch(object evt, object data = null);
    }
}
