// Stand-in for the GameAnalytics SDK (not the SDK): each call is written to the log, nothing is sent.
using StandIn.Sdks;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus
    {
        Undefined,
        Start,
        Complete,
        Fail
    }

    public enum GAResourceFlowType
    {
        Undefined,
        Source,
        Sink
    }

    public enum GAErrorSeverity
    {
        Undefined,
        Debug,
        Info,
        Warning,
        Error,
        Critical
    }

    public static class GameAnalytics
    {
        public static void Initialize()
        {
            SdkLog.Analytics("GameAnalytics", "initialize");
        }

        /// <summary>
        /// Event ids are not checked in this stub, while the real SDK validates them and drops an
        /// invalid event with a warning.
        /// </summary>
        public static void NewDesignEvent(string eventName)
        {
            SdkLog.Analytics("GameAnalytics", "design " + eventName);
        }

        public static void NewDesignEvent(string eventName, float value)
        {
            SdkLog.Analytics("GameAnalytics", "design " + eventName + " " + value);
        }

        public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
        {
            SdkLog.Analytics("GameAnalytics", "business " + currency + " " + amount + " " + itemType + "/" + itemId + " " + cartType);
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02 = null, string progression03 = null)
        {
            SdkLog.Analytics("GameAnalytics", "progression " + status + " " + progression01 + " " + progression02 + " " + progression03);
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            SdkLog.Analytics("GameAnalytics", "resource " + flowType + " " + currency + " " + amount + " " + itemType + "/" + itemId);
        }

        public static void NewErrorEvent(GAErrorSeverity severity, string message)
        {
            SdkLog.Analytics("GameAnalytics", "error " + severity + " " + message);
        }

        public static void SetCustomDimension01(string dimension)
        {
            SdkLog.Analytics("GameAnalytics", "dimension01 " + dimension);
        }
    }
}
