/*
 * Appends status messages to a text log file while the static bLogging flag is on. ReportStatus
 * records the message with the calling method's file, line and name and with the method that
 * called it. It then passes the same details to LogData, so each call appends two dash-framed
 * blocks to the same file. The file name comes from LogfileFullName, which falls back to a fixed
 * default when nothing has been set.
 */
#region System
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
#endregion

namespace common_cs.Reporter
{
    public static partial class CReport
    {

        private static String LogfileFullname = "";

        /// <summary>
        /// Only an empty backing value triggers the default, which the getter stores through the
        /// setter before returning it; a null set by a caller is returned as null.
        /// </summary>
        public static String LogfileFullName 
        {
            get 
            {
                if (LogfileFullname == String.Empty)
                {
                    LogfileFullName = "c:\\StatusReport.txt";
                    return LogfileFullName;
                }
                else
                {
                    return LogfileFullname;
                }
            }
            set { LogfileFullname = value; }
        }

        /// <summary>
        /// Opens the file in append mode, writes one block stamped with the "f" date format and the
        /// executing assembly's version, and closes it again on every call.
        /// </summary>
        static void LogData(String message, String data)
        {
            StreamWriter sw = new StreamWriter(LogfileFullName, true);

            DateTime currentTime = DateTime.Now;

            String strDate = currentTime.ToString("f");

            sw.WriteLine("---------------------------------------------------------------------------------------");
            sw.WriteLine(strDate + "\t" + "AssemblyVersion : <" + Assembly.GetExecutingAssembly().GetName().Version.ToString() + ">");
            sw.WriteLine("\t" + message);
            sw.WriteLine(data);
            sw.WriteLine("---------------------------------------------------------------------------------------");
            sw.Flush();
            sw.Close();
        }


        /// <summary>
        /// Off by default, and no file is touched until it is set to true.
        /// </summary>
        public static bool bLogging = false;

        /// <summary>
        /// Frame 1 is the method that called ReportStatus and frame 2 is its caller; file name and
        /// line number come back empty or zero when no debug symbols are available.
        /// </summary>
        public static void ReportStatus(String Message)
        {

            // Get Stack informations
            StackFrame sf = new StackFrame(1, true);
            StackFrame sf2 = new StackFrame(2, true);

            if (bLogging)
            {
                StreamWriter sw = new StreamWriter(LogfileFullName, true);

                DateTime currentTime = DateTime.Now;

                String strDate = currentTime.ToString("f");

                sw.WriteLine("---------------------------------------------------------------------------------------");
                sw.WriteLine(strDate + "\t" + "AssemblyVersion : <" + Assembly.GetExecutingAssembly().GetName().Version.ToString() + ">");
                sw.WriteLine("\t## " + Message);
                sw.WriteLine("\tFile: " + sf.GetFileName());
                sw.WriteLine("\tLine: " + sf.GetFileLineNumber().ToString() + " - "
                    + sf.GetMethod().ToString());
                sw.WriteLine("\tAufgerufen von : " + sf2.GetMethod().ToString());
                sw.WriteLine("---------------------------------------------------------------------------------------");
                sw.Flush();
                sw.Close();
                LogData("Status: " + Message, "\tFile: " + sf.GetFileName() + "\n\tLine: " + sf.GetFileLineNumber().ToString() + " - Aufgerufen von : " + sf2.GetMethod().ToString());
            }
        }

    }
}
