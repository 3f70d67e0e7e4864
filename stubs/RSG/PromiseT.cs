// Stand-in for the RSG promise library's Promise<T> (not the library): a working replacement written from the game's calls.
using System;

namespace RSG
{
    public class Promise<T> : PromiseBase, IPromise<T>
    {
        private T _value;

        public void Resolve(T value)
        {
            _value = value;
            Settle(PromiseState.Resolved, null);
        }

        public IPromise<T> Then(Action<T> onResolved)
        {
            var result = new Promise<T>();
            return Next(result, () => { onResolved(_value); result.Resolve(_value); }, null);
        }

        public IPromise Then(Func<T, IPromise> onResolved)
        {
            var result = new Promise();
            return Next(result, () => LinkTo(onResolved(_value), result, result.Resolve), null);
        }

        public IPromise<U> Then<U>(Func<T, IPromise<U>> onResolved)
        {
            var result = new Promise<U>();
            return Next(result, () => Promise<U>.Link(onResolved(_value), result), null);
        }

        public IPromise<U> Then<U>(Func<T, U> transform)
        {
            var result = new Promise<U>();
            return Next(result, () => result.Resolve(transform(_value)), null);
        }

        public IPromise<T> Catch(Action<Exception> onRejected)
        {
            var result = new Promise<T>();
            return Next(result, () => result.Resolve(_value), onRejected);
        }

        public void Done(Action<T> onResolved, Action<Exception> onRejected)
        {
            Finish(() => onResolved(_value), onRejected);
        }

        public void Done(Action<T> onResolved)
        {
            Finish(() => onResolved(_value), null);
        }

        public void Done()
        {
            Finish(() => { }, null);
        }

        internal static void Link(IPromise<T> source, Promise<T> target)
        {
            // Source must be a Promise<T> from this code; any other IPromise<T> implementation
            // throws InvalidCastException, unlike the RSG library.
            var promise = (Promise<T>)source;
            LinkTo(promise, target, () => target.Resolve(promise._value));
        }

        public static IPromise<T> Resolved(T value)
        {
            var promise = new Promise<T>();
            promise.Resolve(value);
            return promise;
        }

        public static IPromise<T> Rejected(Exception ex)
        {
            var promise = new Promise<T>();
            promise.Reject(ex);
            return promise;
        }
    }
}
