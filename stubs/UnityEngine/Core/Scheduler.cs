// Stand-in for the Unity engine's coroutine and Invoke runner (not the engine): steps coroutines and timed calls on the stand-in's frames.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    internal static class Scheduler
    {
        private sealed class Timed
        {
            internal MonoBehaviour Owner;
            internal string Method;
            internal double At;
            internal float Rate;
        }

        private static readonly List<Coroutine> _routines = new List<Coroutine>();
        private static readonly List<Timed> _invokes = new List<Timed>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner || !owner._gameObject.activeInHierarchy)
            {
                // Unity reports a coroutine started on an inactive object as an error, but this
                // stub logs only a warning.
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner?.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { _owner = owner, _root = routine, _methodName = methodName };
            co._stack.Push(routine);
            _routines.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(MonoBehaviour owner, object which)
        {
            foreach (Coroutine co in _routines.ToArray())
            {
                if (co._owner == (object)owner && (which == null || which == co || which == co._root || (which is string s && s == co._methodName)))
                {
                    co._done = true;
                    _routines.Remove(co);
                }
            }
        }

        private static void Advance(Coroutine co)
        {
            try
            {
                while (!co._done)
                {
                    IEnumerator top = co._stack.Peek();
                    if (!top.MoveNext())
                    {
                        co._stack.Pop();
                        if (co._stack.Count == 0)
                        {
                            co._done = true;
                        }
                        continue;
                    }
                    object current = top.Current;
                    if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                    {
                        co._stack.Push(nested);
                        continue;
                    }
                    co._wait = current;
                    co._yieldFrame = Time.frameCount;
                    if (current is WaitForSeconds w)
                    {
                        co._resumeAt = Time.timeAsDouble + w._seconds;
                    }
                    return;
                }
            }
            catch (System.Exception e)
            {
                co._done = true;
                Debug.LogException(e);
            }
            _routines.Remove(co);
        }

        private static bool Ready(Coroutine co)
        {
            switch (co._wait)
            {
                case WaitForSeconds _:
                    return Time.timeAsDouble >= co._resumeAt;
                case WaitForEndOfFrame _:
                    return false;
                case CustomYieldInstruction custom:
                    return !custom.keepWaiting;
                case AsyncOperation op:
                    return op.isDone;
                case Coroutine other:
                    return other._done;
                default:
                    return co._yieldFrame < Time.frameCount;
            }
        }

        internal static void RunRoutines(bool endOfFrame)
        {
            foreach (Coroutine co in _routines.ToArray())
            {
                if (co._done)
                {
                    continue;
                }
                if (!co._owner || !co._owner._gameObject.activeInHierarchy)
                {
                    Stop(co._owner, co);
                    continue;
                }
                if (endOfFrame ? co._wait is WaitForEndOfFrame : Ready(co))
                {
                    co._wait = null;
                    Advance(co);
                }
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float rate)
        {
            _invokes.Add(new Timed { Owner = owner, Method = method, At = Time.timeAsDouble + time, Rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            _invokes.RemoveAll(t => t.Owner == (object)owner && (method == null || t.Method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return _invokes.Exists(t => t.Owner == (object)owner && (method == null || t.Method == method));
        }

        internal static void RunInvokes()
        {
            foreach (Timed t in _invokes.ToArray())
            {
                if (!t.Owner)
                {
                    _invokes.Remove(t);
                }
                else if (t.At <= Time.timeAsDouble && _invokes.Contains(t))
                {
                    if (t.Rate > 0f)
                    {
                        t.At += t.Rate;
                    }
                    else
                    {
                        _invokes.Remove(t);
                    }
                    Lifecycle.Call(t.Owner, t.Method);
                }
            }
        }

        internal static void Reset()
        {
            _routines.Clear();
            _invokes.Clear();
        }
    }
}
