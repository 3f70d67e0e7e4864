// Stand-in for StrangeIoC's BaseSignal (not the library): listeners that take the arguments as object[], and the argument types.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public class BaseSignal
    {
        private readonly List<Action<object[]>> _baseListeners = new List<Action<object[]>>();

        public void AddListener(Action<object[]> listener)
        {
            if (!_baseListeners.Contains(listener))
            {
                _baseListeners.Add(listener);
            }
        }

        public void RemoveListener(Action<object[]> listener)
        {
            _baseListeners.Remove(listener);
        }

        public virtual List<Type> GetTypes()
        {
            return new List<Type>();
        }

        public void Dispatch(object[] args)
        {
            foreach (Action<object[]> listener in _baseListeners.ToArray())
            {
                listener(args);
            }
        }
    }
}
