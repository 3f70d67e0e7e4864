/*
 * GetResult checks in a fixed order: missing response, then connection failure, then the desync
 * error code, and only then validity. A connection failure is therefore reported as such even when
 * the response is also invalid. LogInvalidServerResponse builds its message from that result and
 * the error code and hands it to LogFailure. LogFailure always writes an error log and adds a
 * crash report entry unless told not to.
 */
using PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs;
using PirateKings.Assets.Scripts.Utils;

namespace PirateKings.Utils
{
    /// <summary>
    /// Sorts a server reply into a result and writes the failures to the log and the crash reporter.
    /// </summary>
    public static class ServerResponseHandler
    {
        public static ServerResponseResult GetResult(BaseServerResponse response)
        {
            if (response == null)
            {
                return ServerResponseResult.InvalidResponse;
            }
            if (response.IsConnectionFailure)
            {
                return ServerResponseResult.ConnectionFailure;
            }
            // Checked before validity, so a response with this code is never Success, even if it
            // is marked valid.
            if (response.ErrorCode == ErrorCodeType.DesyncedTargetIslandState)
            {
                return ServerResponseResult.Desync;
            }
            return response.IsValid ? ServerResponseResult.Success : ServerResponseResult.InvalidResponse;
        }

        /// <summary>
        /// Returns the logged message, e.g. "GetActiveMission failed: InvalidResponse (SessionExpired)".
        /// </summary>
        public static string LogInvalidServerResponse(string requestName, BaseServerResponse response, LogEntryCategory category, CrashlyticsCustomExceptionType exceptionType, bool logToCrashlytics = true)
        {
            // A null response is described plainly, since it has no error code to read.
            string error = response == null ? "null response" : GetResult(response) + " (" + response.ErrorCode + ")";
            string message = requestName + " failed: " + error;
            // The request name doubles as the crash report's reason.
            LogFailure(category, exceptionType, requestName, message, logToCrashlytics);
            return message;
        }

        public static void LogFailure(LogEntryCategory category, CrashlyticsCustomExceptionType exceptionType, string reason, string message, bool logToCrashlytics)
        {
            Debugger.Log(message, Debugger.LogLevelType.Error, category);
            if (logToCrashlytics)
            {
                CrashlyticsCustomLogsManager.LogFail(exceptionType, reason, message);
            }
        }
    }
}
