/*
 * Builds prefixed text and hands it to Debugger.Log. Log writes a plain line. The other methods
 * write errors whose parts are joined with " | ". All of them except LogFail also pass a log
 * category: AppsFlyer, Collections or Billing. Every billing method funnels into LogBilling with
 * its own fixed reason string, so all billing lines share one shape.
 */
using PirateKings.Assets.Scripts.Utils;

namespace PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs
{
    /// <summary>
    /// Breadcrumbs and non-fatal reports for the crash reporter, written to the game log with a
    /// "Crashlytics" tag: plain logs, and failures named by area, reason and message.
    /// </summary>
    public static class CrashlyticsCustomLogsManager
    {
        /// <summary>
        /// Every line starts with this prefix, trailing space included.
        /// </summary>
        private const string TAG = "[Crashlytics] ";

        /// <summary>
        /// Only the text is passed, so the level and category are whatever Debugger.Log uses when
        /// they are left out.
        /// </summary>
        public static void Log(string message)
        {
            Debugger.Log(TAG + message);
        }

        /// <summary>
        /// The enum is concatenated by its member name: Missions, "timeout", "x" gives
        /// "[Crashlytics] Missions | timeout | x". No log category is passed here.
        /// </summary>
        public static void LogFail(CrashlyticsCustomExceptionType exceptionType, string reason, string message)
        {
            Debugger.Log(TAG + exceptionType + " | " + reason + " | " + message, Debugger.LogLevelType.Error);
        }

        public static void LogAppsFlyerInitializeFailure(string message)
        {
            Debugger.Log(TAG + "AppsFlyerInitializeFailure | " + message, Debugger.LogLevelType.Error, LogEntryCategory.AppsFlyer);
        }

        /// <summary>
        /// Unlike LogFail, no area name is written into the text; the Collections category carries
        /// it instead.
        /// </summary>
        public static void LogCollectionsError(string reason, string message)
        {
            Debugger.Log(TAG + reason + " | " + message, Debugger.LogLevelType.Error, LogEntryCategory.Collections);
        }

        public static void LogBillingVerificationFailedResponseCodeNotValid(string state, string message)
        {
            LogBilling("VerificationFailedResponseCodeNotValid", state, message);
        }

        public static void LogBillingVerificationFailedResponseNotValid(string state, string message)
        {
            LogBilling("VerificationFailedResponseNotValid", state, message);
        }

        public static void LogBillingVerificationErrorResponseNull(string state, string message)
        {
            LogBilling("VerificationErrorResponseNull", state, message);
        }

        public static void LogBillingVerificationErrorTimeOut(string state, string message)
        {
            LogBilling("VerificationErrorTimeOut", state, message);
        }

        public static void LogBillingVerificationErrorPremiumItemNotFound(string state, string message)
        {
            LogBilling("VerificationErrorPremiumItemNotFound", state, message);
        }

        /// <summary>
        /// The fixed reason comes first, then the caller's state and message, all under the Billing
        /// category.
        /// </summary>
        private static void LogBilling(string reason, string state, string message)
        {
            Debugger.Log(TAG + reason + " | " + state + " | " + message, Debugger.LogLevelType.Error, LogEntryCategory.Billing);
        }
    }
}
