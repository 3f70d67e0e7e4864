// Stand-in for the Firebase Analytics SDK (not the SDK): each call is written to the log, nothing is sent.
using System.Linq;
using StandIn.Sdks;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public Parameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// Numbers are kept only as their text, so long and double parameters read back as strings;
        /// the real SDK sends them as numeric values.
        /// </summary>
        public Parameter(string name, long value) : this(name, value.ToString())
        {
        }

        public Parameter(string name, double value) : this(name, value.ToString())
        {
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    public static class FirebaseAnalytics
    {
        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            SdkLog.Analytics("Firebase", "collection enabled " + enabled);
        }

        public static void SetUserId(string userId)
        {
            SdkLog.Analytics("Firebase", "user id " + userId);
        }

        public static void SetUserProperty(string name, string value)
        {
            SdkLog.Analytics("Firebase", "user property " + name + "=" + value);
        }

        public static void LogEvent(string name)
        {
            SdkLog.Analytics("Firebase", "event " + name);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            SdkLog.Analytics("Firebase", "event " + name + " {" + parameterName + "=" + parameterValue + "}");
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            SdkLog.Analytics("Firebase", "event " + name + " {" + string.Join(", ", parameters.Select(p => p.Name + "=" + p.Value)) + "}");
        }
    }
}
