// Stand-in for the Unity engine's Debug (not the engine): writes each message to the console with its level.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild
        {
            // Always true in this stub; Unity gives false in a non-development player build.
            get { return true; }
        }

        private static void Write(string level, object message)
        {
            Console.WriteLine("[" + level + "] " + message);
        }

        public static void Log(object message)
        {
            Write("Log", message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write("Log", string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Write("Warning", message);
        }

        public static void LogError(object message)
        {
            Write("Error", message);
        }

        public static void LogException(Exception exception)
        {
            StandIn.Engine.AddException(exception);
            Write("Exception", exception);
        }
    }
}

namespace UnityEngine.Assertions
{
    /// <summary>
    /// Empty in this stub, unlike Unity's Assert, which has methods such as IsTrue and AreEqual.
    /// </summary>
    public static class Assert
    {
    }
}

namespace UnityEngine.Internal
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class ExcludeFromDocsAttribute : Attribute
    {
    }
}
