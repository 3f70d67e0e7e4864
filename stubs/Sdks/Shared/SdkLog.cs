// Stand-in helper shared by the SDK stand-ins (no SDK of its own): writes what a stand-in SDK call did to the log.
using System.Collections.Generic;
using System.Linq;

namespace StandIn.Sdks
{
    internal static class SdkLog
    {
        public static void Analytics(string sdk, string message)
        {
            Write("[Analytics stand-in] " + sdk + ": " + message);
        }

        public static void Call(string sdk, string message)
        {
            Write("[" + sdk + " stand-in] " + message);
        }

        public static string Format<TValue>(IEnumerable<KeyValuePair<string, TValue>> values)
        {
            return values == null ? "{}" : "{" + string.Join(", ", values.Select(p => p.Key + "=" + p.Value)) + "}";
        }

        private static void Write(string line)
        {
            UnityEngine.Debug.Log(line);
        }
    }
}
