// Stand-in for the RSG promise library's interfaces (not the library): own replacement written from the game's calls.
using System;
using System.Collections.Generic;

namespace RSG
{
    public enum PromiseState
    {
        Pending,
        Rejected,
        Resolved
    }

    public interface IPromise
    {
        PromiseState CurState { get; }
        /// <summary>
        /// Declares fewer overloads than the RSG library's IPromise; the Then forms that also take
        /// a rejection handler are not offered here.
        /// </summary>
        IPromise Then(Action onResolved);
        IPromise Then(Func<IPromise> onResolved);
        IPromise<U> Then<U>(Func<IPromise<U>> onResolved);
        IPromise ThenAll(Func<IEnumerable<IPromise>> chain);
        IPromise Catch(Action<Exception> onRejected);
        void Done(Action onResolved, Action<Exception> onRejected);
        void Done(Action onResolved);
        void Done();
    }

    public interface IPromise<T>
    {
        PromiseState CurState { get; }
        IPromise<T> Then(Action<T> onResolved);
        IPromise Then(Func<T, IPromise> onResolved);
        IPromise<U> Then<U>(Func<T, IPromise<U>> onResolved);
        IPromise<U> Then<U>(Func<T, U> transform);
        IPromise<T> Catch(Action<Exception> onRejected);
        void Done(Action<T> onResolved, Action<Exception> onRejected);
        void Done(Action<T> onResolved);
        void Done();
    }
}
