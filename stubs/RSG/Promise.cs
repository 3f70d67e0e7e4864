// Stand-in for the RSG promise library's Promise (not the library): a working replacement written from the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace RSG
{
    public class Promise : PromiseBase, IPromise
    {
        public void Resolve()
        {
            Settle(PromiseState.Resolved, null);
        }

        public IPromise Then(Action onResolved)
        {
            var result = new Promise();
            return Next(result, () => { onResolved(); result.Resolve(); }, null);
        }

        public IPromise Then(Func<IPromise> onResolved)
        {
            var result = new Promise();
            return Next(result, () => LinkTo(onResolved(), result, result.Resolve), null);
        }

        public IPromise<U> Then<U>(Func<IPromise<U>> onResolved)
        {
            var result = new Promise<U>();
            return Next(result, () => Promise<U>.Link(onResolved(), result), null);
        }

        public IPromise ThenAll(Func<IEnumerable<IPromise>> chain)
        {
            return Then(() => All(chain()));
        }

        public IPromise Catch(Action<Exception> onRejected)
        {
            var result = new Promise();
            return Next(result, result.Resolve, onRejected);
        }

        public void Done(Action onResolved, Action<Exception> onRejected)
        {
            Finish(onResolved, onRejected);
        }

        public void Done(Action onResolved)
        {
            Finish(onResolved, null);
        }

        public void Done()
        {
            Finish(() => { }, null);
        }

        public static IPromise Resolved()
        {
            var promise = new Promise();
            promise.Resolve();
            return promise;
        }

        public static IPromise Rejected(Exception ex)
        {
            var promise = new Promise();
            promise.Reject(ex);
            return promise;
        }

        public static IPromise All(params IPromise[] promises)
        {
            return All((IEnumerable<IPromise>)promises);
        }

        public static IPromise All(IEnumerable<IPromise> promises)
        {
            var list = promises.ToList();
            var result = new Promise();
            var remaining = list.Count;
            if (remaining == 0)
            {
                result.Resolve();
            }
            // Each input must derive from PromiseBase, so any other IPromise implementation throws
            // InvalidCastException here, whereas the RSG library accepts any IPromise.
            foreach (var promise in list)
            {
                ((PromiseBase)promise).OnSettled(() =>
                {
                    if (--remaining == 0 && result.CurState == PromiseState.Pending)
                    {
                        result.Resolve();
                    }
                }, (ex, handled) =>
                {
                    if (result.CurState == PromiseState.Pending)
                    {
                        result.RejectWith(ex, handled);
                    }
                });
            }
            return result;
        }

        /// <summary>
        /// An empty input leaves the result pending forever here, unlike the RSG library, which
        /// throws InvalidOperationException when Race gets no promises.
        /// </summary>
        public static IPromise Race(params IPromise[] promises)
        {
            var result = new Promise();
            foreach (var promise in promises)
            {
                ((PromiseBase)promise).OnSettled(() =>
                {
                    if (result.CurState == PromiseState.Pending)
                    {
                        result.Resolve();
                    }
                }, (ex, handled) =>
                {
                    if (result.CurState == PromiseState.Pending)
                    {
                        result.RejectWith(ex, handled);
                    }
                });
            }
            return result;
        }
    }
}
