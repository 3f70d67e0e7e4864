/*
 * Writes one message at a level, with extra parameters.
 */
namespace MideRel.Logs
{
    public interface IJellyLogger
    {
        void Log(string message, LogLevelType logLevel, params object[] parameters);
    }
}
