/*
 * Trace log that takes entries and reads them back as lines or text.
 */
namespace TraceUtils
{
    public interface ITraceLog
    {
        void WriteEntry(string data);
        string[] ExtractFullLog();
        string ExtractLogAsClearText();
        void DeletePreviousLog(int newLogSize);
    }
}
