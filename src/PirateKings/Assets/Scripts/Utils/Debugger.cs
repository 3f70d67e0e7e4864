namespace PirateKings.Assets.Scripts.Utils
{
    /// <summary>
    /// Game log front: writes through the engine log, tagging the message with its category.
    /// </summary>
    public static class Debugger
    {
        public enum LogLevelType
        {
            Log,
            Warn,
            Error
        }

        public static void Log(string message, LogLevelType logLevel = LogLevelType.Log, LogEntryCategory category = LogEntryCategory.None)
        {
            string text = category == LogEntryCategory.None ? message : "[" + category + "] " + message;

            MideRel.Logs.JellyLog.Log(text, (MideRel.Logs.LogLevelType)logLevel);
        }
    }
}
