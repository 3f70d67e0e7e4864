namespace MideRel.Logs
{
    /// <summary>
    /// Formats the message with its parameters and writes it through the engine log at the given level.
    /// </summary>
    public static class JellyLog
    {
        public static void Log(string format, LogLevelType logLevel = LogLevelType.Log, params object[] parameters)
        {
            string text = parameters == null || parameters.Length == 0 ? format : string.Format(format, parameters);

            switch (logLevel)
            {
                case LogLevelType.Warn:
                    UnityEngine.Debug.LogWarning(text);
                    break;
                case LogLevelType.Error:
                    UnityEngine.Debug.LogError(text);
                    break;
                default:
                    UnityEngine.Debug.Log(text);
                    break;
            }
        }
    }
}
