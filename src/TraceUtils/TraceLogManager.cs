/*
 * Keeps a list of timestamped strings for each log name, creating a list the first time its name
 * is used. Each write appends to its list and trims that list to its newest 1000 entries. The read
 * and delete members work on the Main list and use the same lookup.
 */
using System;
using System.Collections.Generic;

namespace TraceUtils
{
    /// <summary>
    /// Named trace logs for bug reports: each entry is kept with its time, "Main" unless another
    /// log is named. The ITraceLog members work on the Main log.
    /// </summary>
    public class TraceLogManager : ITraceLog
    {
        private const string MAIN_LOG = "Main";
        private const int MAX_ENTRIES = 1000;

        private readonly Dictionary<string, List<string>> _logs = new Dictionary<string, List<string>>();

        public void WriteEntry(string data)
        {
            WriteEntry(data, MAIN_LOG);
        }

        public void WriteEntry(string data, string logName)
        {
            List<string> log = GetLog(logName);
            // The prefix is the UTC time of day to the millisecond and carries no date.
            log.Add(DateTime.UtcNow.ToString("HH:mm:ss.fff") + " " + data);
            if (log.Count > MAX_ENTRIES)
            {
                // Drops the oldest entries from the front: at 1001 entries, RemoveRange(0, 1)
                // leaves the newest 1000.
                log.RemoveRange(0, log.Count - MAX_ENTRIES);
            }
        }

        public string[] ExtractFullLog()
        {
            return GetLog(MAIN_LOG).ToArray();
        }

        public string ExtractLogAsClearText()
        {
            return string.Join(Environment.NewLine, GetLog(MAIN_LOG));
        }

        public void DeletePreviousLog(int newLogSize)
        {
            List<string> log = GetLog(MAIN_LOG);
            // A negative size counts as 0, which empties the Main log; a size at or above the
            // count leaves the log unchanged.
            int keep = Math.Max(0, newLogSize);
            if (log.Count > keep)
            {
                log.RemoveRange(0, log.Count - keep);
            }
        }

        private List<string> GetLog(string logName)
        {
            List<string> log;
            // A null name falls back to Main, so it reads and writes the same list as the
            // one-argument members.
            if (!_logs.TryGetValue(logName ?? MAIN_LOG, out log))
            {
                log = new List<string>();
                _logs[logName ?? MAIN_LOG] = log;
            }

            return log;
        }
    }
}
