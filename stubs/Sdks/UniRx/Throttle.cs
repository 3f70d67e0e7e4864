// Stand-in for the UniRx library's time operators (not the library): Throttle, timed on the engine stand-in's frames (Time.time).
using System;
using StandIn.Sdks;
using UnityEngine;

namespace UniRx
{
    public static class Observable
    {
        public static IObservable<T> Throttle<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return new ThrottleObservable<T>(source, (float)dueTime.TotalSeconds);
        }

        private class ThrottleObservable<T> : IObservable<T>
        {
            private readonly IObservable<T> _source;
            private readonly float _dueTime;

            public ThrottleObservable(IObservable<T> source, float dueTime)
            {
                _source = source;
                _dueTime = dueTime;
            }

            public IDisposable Subscribe(IObserver<T> observer)
            {
                var latest = default(T);
                var id = 0;
                var disposed = false;
                // Source completion is not passed on and does not flush a pending value, as Rx's
                // Throttle does, and an error is thrown instead of forwarded.
                var inner = _source.Subscribe(new ActionObserver<T>(value =>
                {
                    latest = value;
                    var myId = ++id;
                    var due = Time.time + _dueTime;
                    SdkFrames.Add(() =>
                    {
                        if (disposed || myId != id)
                        {
                            return true;
                        }
                        if (Time.time < due)
                        {
                            return false;
                        }
                        observer.OnNext(latest);
                        return true;
                    });
                }));
                return Disposable.Create(() =>
                {
                    disposed = true;
                    inner.Dispose();
                });
            }
        }
    }
}
