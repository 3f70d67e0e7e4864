// Stand-in for the RSG promise library's shared promise core (not the library): state, waiting callbacks, rejection hand-on.
using System;
using System.Collections.Generic;

namespace RSG
{
    public abstract class PromiseBase
    {
        private List<Action> _waiters;
        private Exception _error;
        private bool _errorHandled;

        public PromiseState CurState { get; private set; }

        public void Reject(Exception ex)
        {
            RejectWith(ex ?? new Exception("The promise was rejected."), false);
        }

        internal void RejectWith(Exception ex, bool handled)
        {
            _errorHandled = handled;
            Settle(PromiseState.Rejected, ex);
        }

        protected void Settle(PromiseState state, Exception error)
        {
            if (CurState != PromiseState.Pending)
            {
                // Settling twice throws InvalidOperationException here, whereas the RSG library
                // throws its own PromiseStateException.
                throw new InvalidOperationException("The promise is already " + CurState + ".");
            }
            _error = error;
            CurState = state;
            var waiters = _waiters;
            _waiters = null;
            if (waiters != null)
            {
                foreach (var waiter in waiters)
                {
                    waiter();
                }
            }
        }

        internal void OnSettled(Action resolved, Action<Exception, bool> rejected)
        {
            Action run = () =>
            {
                if (CurState == PromiseState.Resolved)
                {
                    resolved();
                }
                else
                {
                    rejected(_error, _errorHandled);
                }
            };
            if (CurState == PromiseState.Pending)
            {
                (_waiters ??= new List<Action>()).Add(run);
            }
            else
            {
                run();
            }
        }

        protected TResult Next<TResult>(TResult result, Action resolvedStep, Action<Exception> onRejected) where TResult : PromiseBase
        {
            OnSettled(() => Run(result, resolvedStep), (ex, handled) => Run(result, () =>
            {
                onRejected?.Invoke(ex);
                result.RejectWith(ex, handled || onRejected != null);
            }));
            return result;
        }

        protected void Finish(Action resolved, Action<Exception> onRejected)
        {
            OnSettled(() => Guard(resolved), (ex, handled) =>
            {
                if (onRejected != null)
                {
                    Guard(() => onRejected(ex));
                }
                else if (!handled)
                {
                    ReportUnhandled(ex);
                }
            });
        }

        internal static void LinkTo(object source, PromiseBase target, Action resolve)
        {
            ((PromiseBase)source).OnSettled(resolve, target.RejectWith);
        }

        private static void Run(PromiseBase result, Action step)
        {
            try
            {
                step();
            }
            catch (Exception ex)
            {
                if (result.CurState == PromiseState.Pending)
                {
                    result.Reject(ex);
                }
                else
                {
                    ReportUnhandled(ex);
                }
            }
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                ReportUnhandled(ex);
            }
        }

        /// <summary>
        /// Only writes to the Unity error log, whereas the RSG library raises its static
        /// Promise.UnhandledException event, which game code can subscribe to; no such event exists
        /// here.
        /// </summary>
        private static void ReportUnhandled(Exception ex)
        {
            UnityEngine.Debug.LogError("Unhandled promise rejection: " + ex);
        }
    }
}
