/*
 * Writes a single message of the given entry type to the Windows event log under the given source,
 * then closes the log handle.
 */
using System;
using System.Diagnostics;

namespace common_cs.EventLog
{
    public static class EventLogWriter
    {
        public static void WriteEventlogMessage(string source, String message, EventLogEntryType type)
        {
            System.Diagnostics.EventLog myLog = new System.Diagnostics.EventLog();
            myLog.Source = source;
            myLog.WriteEntry(message, type);
            myLog.Close();
        }
    }
}
