using System.Collections.Generic;

namespace PirateKings.Assets.Scripts.Framework.Services
{
    /// <summary>
    /// Actions waiting for a screen, run in the order queued and one at a time: Trigger hands over to
    /// TriggerInternal only while actions wait and none is running; the handler dequeues one, runs it
    /// and reports it done, which triggers the next.
    /// </summary>
    public abstract class BaseScreenActionsQueue<T> : IScreenActionsQueue<T>
    {
        private readonly List<T> _actions = new List<T>();
        private readonly HashSet<T> _doneActions = new HashSet<T>();
        private bool _isActionRunning;

        public int ActionsCount
        {
            get { return _actions.Count; }
        }

        public void Trigger()
        {
            if (_isActionRunning || _actions.Count == 0)
            {
                return;
            }

            TriggerInternal();
        }

        public T DequeueAction()
        {
            if (_actions.Count == 0)
            {
                return default(T);
            }

            T action = _actions[0];
            _actions.RemoveAt(0);
            _isActionRunning = true;
            return action;
        }

        public bool QueueAction(T action)
        {
            if (_actions.Contains(action))
            {
                return false;
            }

            _actions.Add(action);
            return true;
        }

        public bool IsActionOnceDone(T action)
        {
            return _doneActions.Contains(action);
        }

        public void ForgetActionDone(T action)
        {
            _doneActions.Remove(action);
        }

        public bool RemoveFromQueue(T action)
        {
            return _actions.Remove(action);
        }

        public bool HasAction(T action)
        {
            return _actions.Contains(action);
        }

        public void ReportActionDone(T action)
        {
            _doneActions.Add(action);
            _isActionRunning = false;
            Trigger();
        }

        public T[] GetActions()
        {
            return _actions.ToArray();
        }

        protected abstract void TriggerInternal();
    }
}
