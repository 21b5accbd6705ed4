/*
 * Base for print data that is persisted as XML: a per-user root folder, per-user named mutexes for
 * locking across processes, error logging to a text file, and generic XmlSerializer save and load.
 * Mutex names combine the user's domain and name with a PrnStdMutex kind, so all processes of one
 * user that want the same kind share one lock. Callers create a mutex, wait on it, do their file
 * work, and pass it to ReleaseStdMutex in a finally block.
 */
using System;
using System.Text;

using System.Xml.Serialization;
using System.IO;
using System.Threading;
using System.Windows.Forms;


namespace common_cs
{
    /// <summary>
    /// Wird unter &lt;user&gt;\Local Settings\User Data\ des jeweiligen Benutzers gespeichert
    /// </summary>
    public class UAInpPrnData
    {
        /// <summary>
        /// Per-user local application data folder. The settings file, the job folders and Error.log
        /// all live beneath it.
        /// </summary>
        protected static string UA_PRINT_ROOT = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\TORDALIO\UA-Druck";
        
        public enum PrnStdMutex
        {NONE, EXCLUSIVE_COMMIT, EXCLUSIVE_LOG, EXCLUSIVE_INCOMMING_ACCESS, EXCLUSIVE_FAILED_ACCESS, SRV_INITIALIZED, EXCLUSIVE_SETTINGS}

        public static Mutex CreateStdMutex(string sUser, PrnStdMutex mutexType)
        {
            // The name comes only from the server ID and the kind; for domain DOMAIN and user
            // user1 with EXCLUSIVE_LOG this gives UAPrnServer_DOMAIN_user1_EXCLUSIVE_LOG.
            string sCreatedServerId = string.Format("{0}_{1}", CreateServerID(), mutexType.ToString());
            return new Mutex(false, sCreatedServerId);
        }

        public static string CreateServerID()
        {
            return string.Format("UAPrnServer_{0}_{1}", Environment.UserDomainName, Environment.UserName); ;
        }
        public static string CreateMQName()
        {
            // Private message queue path on the local machine, for example
            // .\Private$\UAPrnServer_DOMAIN_user1.
            return ".\\Private$\\" + CreateServerID();
        }

        #region "Helpers"

        public static void ReleaseStdMutex(Mutex mutex)
        {
            try
            {
                // Null is ignored, and exceptions from ReleaseMutex are logged and not rethrown,
                // so cleanup in finally blocks does not replace the original error.
                if (mutex != null) mutex.ReleaseMutex();
            }
            catch (Exception exc)
            {
                LogException("Warnung: ReleaseStdMutex!", exc);
            }
        }

        /// <summary>
        /// Appends an entry to Error.log while holding the EXCLUSIVE_LOG mutex. Any failure while
        /// logging is swallowed, so callers inside catch blocks are not disturbed.
        /// </summary>
        public static void LogException(string sStepText, Exception exc)
        {
            Mutex mtPrnNotify = null;
            try
            {
                mtPrnNotify = CreateStdMutex(Environment.UserName, PrnStdMutex.EXCLUSIVE_LOG);
                mtPrnNotify.WaitOne();
                
                string sLogPath = UA_PRINT_ROOT;
                if (!Directory.Exists(sLogPath)) Directory.CreateDirectory(sLogPath);
                System.IO.StreamWriter logFile = new System.IO.StreamWriter(sLogPath + "\\Error.log", true, System.Text.Encoding.Default);
                string excText = "";
                if (exc != null) excText = exc.ToString();
                string entry = string.Format("-------\n[Error]\n-------\n{0}\n\n[Date]\n{1} {2}\n\n[Details]\n{3}\n\n",
                    sStepText, DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), excText);
                // The template is written with \n and converted to the platform newline just
                // before writing.
                logFile.Write(entry.Replace("\n", Environment.NewLine));
                logFile.Flush();
                logFile.Close();
            }
            catch (Exception )
            {
            }
            finally
            {
                ReleaseStdMutex(mtPrnNotify);
            }
        }
        #endregion

        #region "DataPersistence"

        /// <summary>
        /// Serializes the runtime type rather than UAInpPrnData, so the properties of derived
        /// classes are written. On failure the writer is closed and the error is rethrown with the
        /// path in its message.
        /// </summary>
        public virtual bool SaveData(string sPath)
        {
            string saveDir = Path.GetDirectoryName(sPath);
            if (!Directory.Exists(saveDir)) Directory.CreateDirectory(saveDir);
            StreamWriter jobWriter = null;
            XmlSerializer xmls = new XmlSerializer(this.GetType());

            try
            {
                jobWriter = new StreamWriter(sPath);
                xmls.Serialize(jobWriter, this);
                jobWriter.Flush();
            }
            catch (Exception exc)
            {
                if (jobWriter != null) jobWriter.Close();
                throw new Exception(string.Format("Die Daten '{0}' konnten nicht gespeichert werden!",sPath), exc);
            }

            jobWriter.Close();
            return true;
        }

        /// <summary>
        /// Callers cast the result to the type they passed in. Every error, including a missing
        /// file, is wrapped in a new exception after the reader is closed.
        /// </summary>
        protected static UAInpPrnData LoadData(Type type, string sPath)
        {
            UAInpPrnData uaData = null;
            StreamReader stReader = null;
            try
            {
                stReader = new StreamReader(sPath);

                XmlSerializer xmlSer = new XmlSerializer(type);

                uaData = (UAInpPrnData)(xmlSer.Deserialize(stReader));
            }
            catch (Exception exc)
            {
                if (stReader != null) stReader.Close();
                throw new Exception("Die Daten konnten nicht geladen werden!", exc);
            }
            stReader.Close();

            return uaData;
        }
        
        #endregion
    }
}
