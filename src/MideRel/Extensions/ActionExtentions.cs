/*
 * Extension methods that call an Action with zero to three arguments only when the delegate is not
 * null, so optional callbacks can be fired without a null check.
 */
using System;

namespace MideRel.Extensions
{
    public static class ActionExtentions
    {
        /// <summary>
        /// Extension calls compile to static calls, so this check runs even when the delegate
        /// variable is null, instead of the call throwing.
        /// </summary>
        public static void SafeInvoke(this Action action)
        {
            if (action == null)
                return;

            // Exceptions thrown by the callback are not caught and reach the caller.
            action();
        }

        public static void SafeInvoke<T>(this Action<T> action, T args)
        {
            if (action == null)
                return;

            action(args);
        }

        public static void SafeInvoke<T, TK>(this Action<T, TK> action, T args, TK args2)
        {
            if (action == null)
                return;

            action(args, args2);
        }

        public static void SafeInvoke<T, TK, TKK>(this Action<T, TK, TKK> action, T args, TK args2, TKK args3)
        {
            if (action == null)
                return;

            action(args, args2, args3);
        }
    }
}
