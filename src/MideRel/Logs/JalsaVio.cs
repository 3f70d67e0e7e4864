namespace MideRel.Logs
{
    /// <summary>
    /// Writes a finished message to the log at the given level.
    /// </summary>
    public static class JalsaVio
    {
        public static void Log(string message, LogLevelType logLevel)
        {
            JellyLog.Log("{0}", logLevel, message);
        }
    }
}
