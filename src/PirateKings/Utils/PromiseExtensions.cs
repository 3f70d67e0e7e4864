/*
 * IsPending is the shared check, and it treats a null promise as not pending, so every Safe method
 * does nothing on null. Generic and non-generic versions sit side by side because RSG's Promise
 * and Promise<T> are separate types with separate interfaces.
 */
using System;
using RSG;

namespace PirateKings.Utils
{
    /// <summary>
    /// Settling helpers that do nothing once the promise is no longer pending, so a late or
    /// repeated callback cannot throw.
    /// </summary>
    public static class PromiseExtensions
    {
        public static bool IsPending(this IPromise promise)
        {
            // Both resolved and rejected count as settled here.
            return promise != null && promise.CurState == PromiseState.Pending;
        }

        public static bool IsPending<T>(this IPromise<T> promise)
        {
            return promise != null && promise.CurState == PromiseState.Pending;
        }

        public static void SafeResolve(this Promise promise)
        {
            if (promise.IsPending())
            {
                promise.Resolve();
            }
        }

        public static void SafeResolve<T>(this Promise<T> promise, T value)
        {
            if (promise.IsPending())
            {
                promise.Resolve(value);
            }
        }

        public static void SafeReject(this Promise promise, Exception exception)
        {
            if (promise.IsPending())
            {
                promise.Reject(exception);
            }
        }

        public static void SafeReject<T>(this Promise<T> promise, Exception exception)
        {
            if (promise.IsPending())
            {
                promise.Reject(exception);
            }
        }
    }
}
