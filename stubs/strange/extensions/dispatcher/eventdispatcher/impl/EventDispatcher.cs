// Stand-in for StrangeIoC's EventDispatcher (not the library): listeners by event key; Dispatch calls them in the order they were added.
using System;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace strange.extensions.dispatcher.eventdispatcher.impl
{
    public class EventDispatcher : IEventDispatcher
    {
        private readonly Dictionary<object, List<Delegate>> _listeners = new Dictionary<object, List<Delegate>>();

        public void AddListener(object evt, EventCallback callback)
        {
            Add(evt, callback);
        }

        public void AddListener(object evt, Action callback)
        {
            Add(evt, callback);
        }

        public void RemoveListener(object evt, EventCallback callback)
        {
            Remove(evt, callback);
        }

        public void RemoveListener(object evt, Action callback)
        {
            Remove(evt, callback);
        }

        public bool HasListener(object evt, Delegate callback)
        {
            List<Delegate> listeners;
            return _listeners.TryGetValue(evt, out listeners) && listeners.Contains(callback);
        }

        public void Dispatch(object evt, object data = null)
        {
            if (evt is ContextEvent)
            {
                // The real EventDispatcher logs nothing when it dispatches; this stub logs every
                // ContextEvent it is given, even when no listener is registered for it.
                UnityEngine.Debug.Log("[strange stand-in] ContextEvent." + evt);
            }
            List<Delegate> listeners;
            if (!_listeners.TryGetValue(evt, out listeners))
            {
                return;
            }
            DispatchedEvent dispatched = new DispatchedEvent(evt, data);
            foreach (Delegate listener in listeners.ToArray())
            {
                EventCallback withEvent = listener as EventCallback;
                if (withEvent != null)
                {
                    withEvent(dispatched);
                }
                else
                {
                    ((Action)listener)();
                }
            }
        }

        private void Add(object evt, Delegate callback)
        {
            List<Delegate> listeners;
            if (!_listeners.TryGetValue(evt, out listeners))
            {
                listeners = new List<Delegate>();
                _listeners[evt] = listeners;
            }
            if (!listeners.Contains(callback))
            {
                listeners.Add(callback);
            }
        }

        private void Remove(object evt, Delegate callback)
        {
            List<Delegate> listeners;
            if (_listeners.TryGetValue(evt, out listeners))
            {
                listeners.Remove(callback);
            }
        }

        private class DispatchedEvent : IEvent
        {
            public DispatchedEvent(object type, object data)
            {
                this.type = type;
                this.data = data;
            }

            public object type { get; }

            public object data { get; }
        }
    }
}
