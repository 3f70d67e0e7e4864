// Stand-in for the Fabric Crashlytics and Answers SDKs (not the SDKs): each call is written to the log; Crash() does not end the program.
using System.Collections.Generic;
using StandIn.Sdks;

namespace Fabric.Crashlytics
{
    public static class Crashlytics
    {
        public static void Crash()
        {
            SdkLog.Analytics("Crashlytics", "crash requested (ignored by the stand-in)");
        }

        public static void Log(string message)
        {
            SdkLog.Analytics("Crashlytics", "log " + message);
        }

        public static void SetUserIdentifier(string identifier)
        {
            SdkLog.Analytics("Crashlytics", "user " + identifier);
        }

        public static void SetKeyValue(string key, string value)
        {
            SdkLog.Analytics("Crashlytics", "key " + key + "=" + value);
        }

        /// <summary>
        /// Ignores stackTrace and only logs name and reason, whereas Crashlytics records the
        /// exception as a non-fatal report.
        /// </summary>
        public static void RecordCustomException(string name, string reason, string stackTrace)
        {
            SdkLog.Analytics("Crashlytics", "exception " + name + ": " + reason);
        }
    }
}

namespace Fabric.Answers
{
    public static class Answers
    {
        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes = null)
        {
            SdkLog.Analytics("Answers", "custom " + eventName + " " + SdkLog.Format(customAttributes));
        }

        /// <summary>
        /// Only logs item id, price, currency and success; itemName, itemType and customAttributes
        /// are dropped, whereas Answers sends them all.
        /// </summary>
        public static void LogPurchase(decimal? price = null, string currency = null, bool? success = null, string itemName = null, string itemType = null, string itemId = null, Dictionary<string, object> customAttributes = null)
        {
            SdkLog.Analytics("Answers", "purchase " + itemId + " " + price + " " + currency + " success " + success);
        }

        public static void LogLevelStart(string level = null, Dictionary<string, object> customAttributes = null)
        {
            SdkLog.Analytics("Answers", "level start " + level);
        }

        public static void LogLevelEnd(string level = null, double? score = null, bool? success = null, Dictionary<string, object> customAttributes = null)
        {
            SdkLog.Analytics("Answers", "level end " + level + " score " + score + " success " + success);
        }
    }
}
