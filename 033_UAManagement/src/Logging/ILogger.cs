/*
 * Declares one method that accepts a LogEntry to be written.
 */
namespace UAManagement.Logging
{
    public interface ILogger
    {
        void WriteLogEntry(LogEntry le);
    }
}
