// Stand-in for the UniRx library's subjects and reactive properties (not the library): a working replacement of the members the game calls.
using System;
using System.Collections.Generic;

namespace UniRx
{
    public class Subject<T> : IObservable<T>, IObserver<T>
    {
        private readonly List<IObserver<T>> _observers = new List<IObserver<T>>();
        private bool _stopped;

        public void OnNext(T value)
        {
            if (!_stopped)
            {
                foreach (var observer in _observers.ToArray())
                {
                    observer.OnNext(value);
                }
            }
        }

        public void OnError(Exception error)
        {
            Stop(o => o.OnError(error));
        }

        public void OnCompleted()
        {
            Stop(o => o.OnCompleted());
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            // A subscriber added after OnError or OnCompleted never receives anything, while a
            // real subject immediately passes it the terminal notification.
            _observers.Add(observer);
            return Disposable.Create(() => _observers.Remove(observer));
        }

        private void Stop(Action<IObserver<T>> notify)
        {
            if (_stopped)
            {
                return;
            }
            _stopped = true;
            var observers = _observers.ToArray();
            _observers.Clear();
            foreach (var observer in observers)
            {
                notify(observer);
            }
        }
    }

    public class ReactiveProperty<T> : IObservable<T>, IDisposable
    {
        private readonly Subject<T> _changes = new Subject<T>();
        private T _value;

        public ReactiveProperty()
        {
        }

        public ReactiveProperty(T initialValue)
        {
            _value = initialValue;
            HasValue = true;
        }

        public bool HasValue { get; private set; }

        public T Value
        {
            get { return _value; }
            set
            {
                if (HasValue && EqualityComparer<T>.Default.Equals(_value, value))
                {
                    return;
                }
                _value = value;
                HasValue = true;
                _changes.OnNext(value);
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            if (HasValue)
            {
                observer.OnNext(_value);
            }
            return _changes.Subscribe(observer);
        }

        public void Dispose()
        {
            _changes.OnCompleted();
        }

    }

    internal static class Disposable
    {
        public static IDisposable Create(Action dispose)
        {
            return new ActionDisposable(dispose);
        }

        private class ActionDisposable : IDisposable
        {
            private Action _dispose;

            public ActionDisposable(Action dispose)
            {
                _dispose = dispose;
            }

            public void Dispose()
            {
                var dispose = _dispose;
                _dispose = null;
                dispose?.Invoke();
            }
        }
    }

    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new ActionObserver<T>(onNext));
        }
    }

    internal class ActionObserver<T> : IObserver<T>
    {
        private readonly Action<T> _onNext;

        public ActionObserver(Action<T> onNext)
        {
            _onNext = onNext;
        }

        public void OnNext(T value)
        {
            _onNext(value);
        }

        public void OnError(Exception error)
        {
            throw error;
        }

        public void OnCompleted()
        {
        }
    }
}
