// Stand-in for StrangeIoC's Signal classes with 0 to 4 arguments (not the library): Dispatch calls every listener in order.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public class Signal : ListenerSignal<Action>
    {
        public void Dispatch()
        {
            foreach (Action listener in TakeListeners())
            {
                listener();
            }
            base.Dispatch(new object[0]);
        }
    }

    public class Signal<T> : ListenerSignal<Action<T>>
    {
        public override List<Type> GetTypes()
        {
            return new List<Type> { typeof(T) };
        }

        public void Dispatch(T a)
        {
            foreach (Action<T> listener in TakeListeners())
            {
                listener(a);
            }
            base.Dispatch(new object[] { a });
        }
    }

    public class Signal<T, U> : ListenerSignal<Action<T, U>>
    {
        public override List<Type> GetTypes()
        {
            return new List<Type> { typeof(T), typeof(U) };
        }

        public void Dispatch(T a, U b)
        {
            foreach (Action<T, U> listener in TakeListeners())
            {
                listener(a, b);
            }
            base.Dispatch(new object[] { a, b });
        }
    }

    public class Signal<T, U, V> : ListenerSignal<Action<T, U, V>>
    {
        public override List<Type> GetTypes()
        {
            return new List<Type> { typeof(T), typeof(U), typeof(V) };
        }

        public void Dispatch(T a, U b, V c)
        {
            foreach (Action<T, U, V> listener in TakeListeners())
            {
                listener(a, b, c);
            }
            base.Dispatch(new object[] { a, b, c });
        }
    }

    public class Signal<T, U, V, W> : ListenerSignal<Action<T, U, V, W>>
    {
        public override List<Type> GetTypes()
        {
            return new List<Type> { typeof(T), typeof(U), typeof(V), typeof(W) };
        }

        public void Dispatch(T a, U b, V c, W d)
        {
            foreach (Action<T, U, V, W> listener in TakeListeners())
            {
                listener(a, b, c, d);
            }
            base.Dispatch(new object[] { a, b, c, d });
        }
    }
}
