/*
 * A promise that carries no value. While pending, callbacks queue in two lists; settling runs one
 * list and empties both, so callbacks never run twice.
 */
using System;
using System.Collections.Generic;

namespace Nortaria.Promises
{
    /// <summary>
    /// Settles once: the first Succeed or Fail wins and later calls do nothing. A callback added
    /// after the promise settled runs at once when it matches the outcome.
    /// </summary>
    public class Promise : IPromise
    {
        private enum StateType
        {
            Pending,
            Succeeded,
            Failed
        }

        private readonly List<Action> _successCallbacks = new List<Action>();
        private readonly List<Action> _failCallbacks = new List<Action>();
        private StateType _state = StateType.Pending;

        public Promise()
        {
        }

        public void Succeed()
        {
            Settle(StateType.Succeeded, _successCallbacks);
        }

        public void Fail()
        {
            Settle(StateType.Failed, _failCallbacks);
        }

        public IPromise WhenSuccess(Action callbackAction)
        {
            return AddCallback(StateType.Succeeded, _successCallbacks, callbackAction);
        }

        public IPromise WhenFail(Action callbackAction)
        {
            return AddCallback(StateType.Failed, _failCallbacks, callbackAction);
        }

        /// <summary>
        /// Registers the callback on both lists. Only one list ever runs, so the callback runs
        /// once.
        /// </summary>
        public IPromise WhenAnyResult(Action callbackAction)
        {
            WhenSuccess(callbackAction);
            return WhenFail(callbackAction);
        }

        private IPromise AddCallback(StateType runsOn, List<Action> callbacks, Action callbackAction)
        {
            // A null callback is ignored, and the promise is still returned for chaining.
            if (callbackAction == null)
            {
                return this;
            }

            if (_state == StateType.Pending)
            {
                callbacks.Add(callbackAction);
            }
            else if (_state == runsOn)
            {
                // If the promise has already settled, the callback runs at once only when the
                // outcome matches and is dropped otherwise; for example, WhenSuccess after Fail
                // never runs.
                callbackAction();
            }

            return this;
        }

        private void Settle(StateType state, List<Action> callbacks)
        {
            if (_state != StateType.Pending)
            {
                return;
            }

            _state = state;
            // The snapshot and clearing happen before any callback runs. A callback that adds
            // another therefore sees the settled state and runs it at once, instead of changing
            // the list mid-loop. A callback that throws stops the ones after it, and because the
            // lists are already cleared, those never run.
            var toRun = callbacks.ToArray();
            _successCallbacks.Clear();
            _failCallbacks.Clear();
            foreach (var callback in toRun)
            {
                callback();
            }
        }
    }
}
