// Stand-in for StrangeIoC's signal listener lists (not the library): typed listeners, once-listeners, add/remove.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public abstract class ListenerSignal<TListener> : BaseSignal
        where TListener : Delegate
    {
        private readonly List<TListener> _listeners = new List<TListener>();
        private readonly List<TListener> _onceListeners = new List<TListener>();

        public void AddListener(TListener listener)
        {
            if (!_listeners.Contains(listener))
            {
                _listeners.Add(listener);
            }
        }

        public void AddOnce(TListener listener)
        {
            if (!_onceListeners.Contains(listener))
            {
                _onceListeners.Add(listener);
            }
        }

        public void RemoveListener(TListener listener)
        {
            _listeners.Remove(listener);
            _onceListeners.Remove(listener);
        }

        public void RemoveAllListeners()
        {
            _listeners.Clear();
            _onceListeners.Clear();
        }

        protected List<TListener> TakeListeners()
        {
            List<TListener> listeners = new List<TListener>(_listeners);
            listeners.AddRange(_onceListeners);
            // Once-listeners are cleared before any listener runs, so one added during this
            // dispatch waits for the next; StrangeIoC reads its once-listeners after the regular
            // ones have run, so it would run now.
            _onceListeners.Clear();
            return listeners;
        }
    }
}
