/*
 * Starts a new dedicated thread with its priority and background flag set before Start. It passes
 * param to body and returns the thread so the caller can Join it.
 */
using System.Threading;

namespace MideRel
{
    /// <summary>
    /// Runs work off the main thread.
    /// </summary>
    public static class Loom
    {
        public static Thread StartSingleThread(ParameterizedThreadStart body, object param, ThreadPriority priority, bool isBackground)
        {
            var thread = new Thread(body) { Priority = priority, IsBackground = isBackground };
            thread.Start(param);
            return thread;
        }
    }
}
