namespace MideRel.Logs
{
	/// <summary>
	/// Provides some extensions and utils on top of the ILogger interface.
	/// </summary>
	public static class LoggerUtils
	{
		/// <summary>
		/// Safe logging that does not crash if the ILogger is null.
		/// Extension method to IJellyLogger, to simplify code.
		/// </summary>
		/// <param name="target"> The log target.</param>
		/// <param name="message">The message to log.</param>
		/// <param name="logLevel">The log level.</param>
		/// <param name="parameters">The parameters to apply to the message.</param>
		public static void SafeLog(this IJellyLogger target, string message, LogLevelType logLevel = LogLevelType.Log, params object[] parameters)
		{
			// A null target drops the message silently, so callers can log without checking
			// whether a logger was set.
			if (target == null)
			{
				return;
			}

			target.Log(message, logLevel, parameters);
		}
	}
}
