/*
 * Severity of a log message: plain log, warning or error.
 */
namespace MideRel.Logs
{
    public enum LogLevelType
    {
        Log,
        Warn,
        Error
    }
}
