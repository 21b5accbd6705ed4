/*
 * Prints each log entry as one console line with assembly name, message and time, in a colour
 * chosen by its LogEntryType.
 */
using System;

namespace UAManagement.Logging
{
    public class ConsoleLogger : ILogger
    {
        /// <summary>
        /// A per-instance lock keeps the colour change, the write and the colour reset together, so
        /// concurrent lines don't pick up each other's colour; separate instances don't share it.
        /// </summary>
        private readonly object _ConsoleLockObject = new object();

        public ConsoleLogger()
        {

        }

        public void WriteLogEntry(LogEntry le)
        {
            bool lockTaken = false;
            try
            {
                // Passing lockTaken lets finally release the lock only when it was actually
                // acquired.
                System.Threading.Monitor.Enter(_ConsoleLockObject, ref lockTaken);
                switch (le.LogType)
                {
                    case LogEntryType.SUCCESS: { Console.ForegroundColor = ConsoleColor.White; break; }
                    case LogEntryType.ERROR: { Console.ForegroundColor = ConsoleColor.Red; break; }
                    case LogEntryType.WARNING: { Console.ForegroundColor = ConsoleColor.Yellow; break; }
                    case LogEntryType.INFO: { Console.ForegroundColor = ConsoleColor.Gray; break; }
                    case LogEntryType.NONE: { Console.ForegroundColor = ConsoleColor.Gray; break; }
                    case LogEntryType.ERROR | LogEntryType.SUCCESS: { break; }
                };

                Console.WriteLine(string.Format("{0} - {1} - {2}", le.Assembly.FullName, le.Message, le.LoggingTime.ToString()));
                // The colour is reset to Gray after each line, the same colour that INFO and NONE
                // use.
                Console.ForegroundColor = ConsoleColor.Gray;
            }
            finally
            {
                if (lockTaken) { System.Threading.Monitor.Exit(_ConsoleLockObject); }
            }

        }
    }
}
