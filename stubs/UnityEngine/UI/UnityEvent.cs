// Stand-in for the Unity engine's UnityEngine.Events (not the engine): events whose Invoke runs the added listeners in order;
// an instantiated copy gets the persistent listeners (those a scene builder wired), calling the copy's components where a
// listener was a method of the original's; listeners the game's code added at run time stay with the original.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    [Serializable]
    public abstract class UnityEventBase<TAction> : IListenerHolder where TAction : Delegate
    {
        private readonly List<TAction> _listeners = new List<TAction>();
        private readonly List<TAction> _persistent = new List<TAction>();

        object IListenerHolder.Copy(Func<object, object> remap)
        {
            UnityEventBase<TAction> copy = (UnityEventBase<TAction>)Activator.CreateInstance(GetType());
            foreach (TAction listener in _listeners.FindAll(_persistent.Contains))
            {
                object target = listener.Target == null ? null : remap(listener.Target);
                copy.AddPersistent(target != null && target != listener.Target ? (TAction)Delegate.CreateDelegate(typeof(TAction), target, listener.Method) : listener);
            }
            return copy;
        }

        internal void AddPersistent(TAction call)
        {
            _listeners.Add(call);
            _persistent.Add(call);
        }

        public void AddListener(TAction call) { _listeners.Add(call); }
        public void RemoveListener(TAction call) { _listeners.Remove(call); }
        public void RemoveAllListeners() { _listeners.Clear(); }
        public int GetListenerCount() { return _listeners.Count; }

        protected void InvokeAll(Action<TAction> call)
        {
            foreach (TAction listener in _listeners.ToArray())
            {
                call(listener);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke() { InvokeAll(a => a()); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0) { InvokeAll(a => a(arg0)); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase<UnityAction<T0, T1>>
    {
        public void Invoke(T0 arg0, T1 arg1) { InvokeAll(a => a(arg0, arg1)); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase<UnityAction<T0, T1, T2>>
    {
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { InvokeAll(a => a(arg0, arg1, arg2)); }
    }
}
