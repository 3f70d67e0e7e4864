/*
 * Wraps the iterator from GetCoroutineFunction and forwards each step, turning its end or an
 * exception into a StateChanged call. Subclasses only supply the iterator, and they can watch
 * yielded values through OnYielded.
 */
using System;
using System.Collections;
using MideRel.Coroutines.Interfaces;

namespace MideRel.Coroutines.Yields
{
    /// <summary>
    /// A coroutine wrapper that reports its state: Running once started, Finished when the routine
    /// ends, CaughtException when it throws. Unity can run it too, as a plain IEnumerator.
    /// </summary>
    public abstract class JBYieldInstruction : IEnumerator, IJellyYieldInstruction
    {
        public enum YieldStateType
        {
            Running,
            Paused,
            Finished,
            Stopped,
            CaughtException
        }

        private IEnumerator _routine;

        public event Action<JBYieldInstruction, YieldStateType> StateChanged;

        public object Current { get; protected set; }

        public IEnumerator Coroutine { get; protected set; }

        protected abstract IEnumerator GetCoroutineFunction();

        public void Start()
        {
            // Start raises Running. MoveNext without Start builds the iterator lazily and raises
            // no Running event.
            _routine = GetCoroutineFunction();
            SetState(YieldStateType.Running);
        }

        public bool MoveNext()
        {
            if (_routine == null)
            {
                _routine = GetCoroutineFunction();
            }

            bool hasNext;
            try
            {
                hasNext = _routine.MoveNext();
            }
            catch (Exception exception)
            {
                // The exception is logged and swallowed: the runner only sees the iteration end,
                // and listeners get CaughtException.
                UnityEngine.Debug.LogException(exception);
                SetState(YieldStateType.CaughtException);
                return false;
            }

            if (!hasNext)
            {
                SetState(YieldStateType.Finished);
                return false;
            }

            // Set before OnYielded, so the hook and the runner see the same value.
            Current = _routine.Current;
            OnYielded(Current);
            return true;
        }

        public void Reset()
        {
            // The next MoveNext starts a fresh iterator; no state event is raised.
            _routine = null;
        }

        protected virtual void OnYielded(object value)
        {
        }

        private void SetState(YieldStateType state)
        {
            // Copied to a local so an unsubscribe between the check and the call cannot cause a
            // null call.
            var handler = StateChanged;
            if (handler != null)
            {
                handler(this, state);
            }
        }
    }
}
