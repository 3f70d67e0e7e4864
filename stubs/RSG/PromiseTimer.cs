// Stand-in for the RSG promise library's PromiseTimer (not the library): promises settled by the owner's Update(deltaTime) calls.
using System;
using System.Collections.Generic;

namespace RSG
{
    public struct TimeData
    {
        public float elapsedTime;
        public float deltaTime;
        public int elapsedUpdates;
    }

    /// <summary>
    /// Has no Cancel method, so a wait stays in the list until its predicate returns true or
    /// throws; the RSG PromiseTimer can cancel a pending wait.
    /// </summary>
    public class PromiseTimer
    {
        private readonly List<Wait> _waits = new List<Wait>();
        private float _now;

        private class Wait
        {
            public Func<TimeData, bool> Predicate;
            public float StartTime;
            public int Updates;
            public Promise Promise;
        }

        public IPromise WaitFor(float seconds)
        {
            return WaitUntil(t => t.elapsedTime >= seconds);
        }

        public IPromise WaitWhile(Func<TimeData, bool> predicate)
        {
            return WaitUntil(t => !predicate(t));
        }

        public IPromise WaitUntil(Func<TimeData, bool> predicate)
        {
            var wait = new Wait { Predicate = predicate, StartTime = _now, Promise = new Promise() };
            _waits.Add(wait);
            return wait.Promise;
        }

        public void Update(float deltaTime)
        {
            _now += deltaTime;
            foreach (var wait in _waits.ToArray())
            {
                var data = new TimeData { elapsedTime = _now - wait.StartTime, deltaTime = deltaTime, elapsedUpdates = ++wait.Updates };
                bool done;
                try
                {
                    done = wait.Predicate(data);
                }
                catch (Exception ex)
                {
                    _waits.Remove(wait);
                    wait.Promise.Reject(ex);
                    continue;
                }
                if (done)
                {
                    _waits.Remove(wait);
                    wait.Promise.Resolve();
                }
            }
        }
    }
}
