/*
 * Appends log text to a file named Log in the given directory, opening and closing the file on
 * each call, and echoes it for interactive runs. Any failure is swallowed, so logging never throws
 * to the caller.
 */
using System;
using System.IO;
using System.Text;
using UAManagement.Helpers;

namespace UAJCService
{
    class LogWriter
    {
        public static void Write(string sDir, string sMessage)
        {
            try
            {
                // FileMode.Append creates the file if it is missing and writes at its end.
                using (FileStream stream = new FileStream(Path.Combine(sDir, "Log"), FileMode.Append, FileAccess.Write))
                {
                    using (StreamWriter sw = new StreamWriter(stream, Encoding.Default))
                    {
                        // No newline is added, so successive Write calls continue the same line.
                        sw.Write(sMessage);
                    }
                }
                CHelpFunctions.LogIfNotRunAsService(sMessage, ConsoleColor.Gray);
            }
            catch (Exception)
            {
            }
        }

        public static void WriteLine(string sDir, string sMessage)
        {
            try
            {
                using (FileStream stream = new FileStream(Path.Combine(sDir, "Log"), FileMode.Append, FileAccess.Write))
                {
                    using (StreamWriter sw = new StreamWriter(stream, Encoding.Default))
                    {
                        sw.WriteLine(sMessage);
                    }
                }
                // Unlike Write, the console echo here depends directly on
                // Environment.UserInteractive.
                if (Environment.UserInteractive)
                {
                    Console.WriteLine(sMessage);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
