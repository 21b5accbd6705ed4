/*
 * Holds one text log entry: its message, its type, its source assembly and the time the entry
 * object was created.
 */
using System;
using System.Reflection;

namespace UAManagement.Logging
{
    public class LogEntry
    {
        /// <summary>
        /// Stays null until a caller sets Assembly.
        /// </summary>
        private Assembly _sAssembly;

        public Assembly Assembly
        {
            get { return _sAssembly; }
            set { _sAssembly = value; }
        }
        
        public LogEntryType LogType
        {
            get { return _logType; }
            set { _logType = value; }
        }
        
        /// <summary>
        /// Entries are NONE until LogType is set.
        /// </summary>
        private LogEntryType _logType = LogEntryType.NONE;

        public DateTime LoggingTime
        {
            get { return _dtLoggingTime; }
            set { _dtLoggingTime = value; }
        }
        
        /// <summary>
        /// Taken from local DateTime.Now when the object is constructed, not when it is written,
        /// unless the caller sets LoggingTime.
        /// </summary>
        private DateTime _dtLoggingTime = DateTime.Now;

        public string Message
        {
            get { return _sMessage; }
            set { _sMessage = value; }
        }
        
        private string _sMessage = string.Empty;

        public LogEntry(string sMessage) { _sMessage = sMessage; }

    }
}
