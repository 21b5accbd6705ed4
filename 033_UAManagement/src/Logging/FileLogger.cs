/*
 * Appends log entries as text blocks to a per-product file in a TORDALIO folder under the common
 * application data folder. The constructor creates that folder if needed and deletes any existing
 * file, so each new FileLogger starts with an empty log.
 */
using System;
using System.IO;

namespace UAManagement.Logging
{
    public class FileLogger: ILogger
    {
        private string _sLogfile = string.Empty;
        
        public FileLogger(string sProductName)
        {
            string sPath = System.IO.Path.Combine(System.Environment.GetFolderPath(
                System.Environment.SpecialFolder.CommonApplicationData), "TORDALIO");

            if (!System.IO.Directory.Exists(sPath)) { System.IO.Directory.CreateDirectory(sPath); }

            // The path becomes <CommonApplicationData>\TORDALIO\<product>_Logfile.txt.
            _sLogfile = string.Format("{0}\\{1}{2}", System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\TORDALIO", sProductName + "_Logfile", ".txt");
            // A second FileLogger created for the same product during a run wipes what the first
            // one wrote.
            DeleteFile();
        }

        private void DeleteFile()
        {
            if (File.Exists(_sLogfile)) { File.Delete(_sLogfile); }
        }

        public void WriteLogEntry(LogEntry le)
        {
            // Writes through one instance are serialized; each write opens and closes the file, so
            // no handle is held between entries.
            lock (this)
            {
                FileStream fs = new FileStream(_sLogfile, FileMode.Append, FileAccess.Write, FileShare.Write);
                StreamWriter sw = new StreamWriter(fs);
                sw.WriteLine("======================================================================");
                sw.WriteLine(@"Datum : {0}", le.LoggingTime);
                sw.WriteLine(@"LogTyp : {0}", le.LogType);
                // A bare \n becomes the platform newline; on Windows, a \r\n already in the
                // message becomes \r\r\n.
                sw.Write(le.Message.Replace("\n", Environment.NewLine) + Environment.NewLine);
                sw.Flush();
                sw.Close();
            }
        }
        
    }
}
