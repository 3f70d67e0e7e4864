/*
 * Raises EventHandler delegates only when they are not null. The non-generic form passes
 * EventArgs.Empty and the generic form passes the given arguments.
 */
using System;

namespace MideRel.Extensions
{
    public static class EventHandlerExtensions
    {
        public static void SafeInvoke(this EventHandler eventHandler, object sender)
        {
            if (eventHandler == null)
                return;

            eventHandler(sender, EventArgs.Empty);
        }

        /// <summary>
        /// T must derive from EventArgs, so BundleDownloadedEventArgs and
        /// DownloadProgressEventArgs, which do not, cannot be passed here.
        /// </summary>
        public static void SafeInvoke<T>(this EventHandler<T> eventHandler, object sender, T eventArgs)
            where T : EventArgs
        {
            if (eventHandler == null)
                return;

            eventHandler(sender, eventArgs);
        }
    }
}
