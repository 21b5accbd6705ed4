/*
 * Turns a print-job ini file (sections Info and TIF) into a job record saved as an XML index file
 * under the print root's jobs folder. It copies the listed documents into a per-job folder and can
 * split them over external .imp descriptor files. A job lives in one of three subfolders named
 * after JobProcessDic, and ChangeProcessDic moves it between them by saving a new index, moving
 * the docs folder and deleting the old index. Access to the INCOMING and FAILED folders is
 * serialized with mutexes from CreateStdMutex. CommitPrintJob builds a job in INCOMING, connects
 * to the print server's message queue (starting prnserver.exe if needed) and sends the job UID.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Security.Principal;
using System.Threading;

namespace common_cs
{
    public class UAInpPrnJob : UAInpPrnData
    {
        /// <summary>
        /// Root of all job folders, UA_PRINT_ROOT plus "\jobs". The static path helpers build from
        /// UA_PRINT_ROOT directly, so changing RootFolderPath only affects the instance path
        /// properties.
        /// </summary>
        private string _sRootFolder;
        /// <summary>
        /// Folder the job currently lives in; JobFolderPath, JobDocsFolderPath and JobIndexFilePath
        /// all derive from it. It has no public property, so BuildFromJobFile assigns it after
        /// loading.
        /// </summary>
        private JobProcessDic _ProcessDestination;
        private string _sJobUID;
        private string _DocName;
        private string _sJobCaptionFull;
        private Settings _PrnSettings;
        private List<UAPrnDescripter> _Descriptors = new List<UAPrnDescripter>();

        /// <summary>
        /// Maps INCOMING and FAILED to their exclusive mutex kinds and returns null for any other
        /// destination such as COMPLETED. Callers that call WaitOne on the result therefore need
        /// INCOMING or FAILED.
        /// </summary>
        public static Mutex CreateStdMutex(string sUser, JobProcessDic procDestination)
        {
            PrnStdMutex mt = PrnStdMutex.NONE;
            switch (procDestination)
            {
                case JobProcessDic.INCOMING: mt = PrnStdMutex.EXCLUSIVE_INCOMMING_ACCESS; break;
                case JobProcessDic.FAILED: mt = PrnStdMutex.EXCLUSIVE_FAILED_ACCESS; break;
            }
            if (mt == PrnStdMutex.NONE) return null;
            return CreateStdMutex(sUser, mt);
        }

        /// <summary>
        /// Makes sure the jobs folder and its INCOMING, FAILED and COMPLETED subfolders exist,
        /// swallowing any error so construction itself never fails. _ProcessDestination keeps its
        /// default value, INCOMING.
        /// </summary>
        public UAInpPrnJob()
        {
            try
            {
                _sRootFolder = UA_PRINT_ROOT + "\\jobs";
                if (!Directory.Exists(_sRootFolder))
                    Directory.CreateDirectory(_sRootFolder);

                string newJobPath = this.RootFolderPath + "\\" + JobProcessDic.INCOMING.ToString();
                if (!Directory.Exists(newJobPath))
                    Directory.CreateDirectory(newJobPath);

                string failedJobPath = this.RootFolderPath + "\\" + JobProcessDic.FAILED.ToString();
                if (!Directory.Exists(failedJobPath))
                    Directory.CreateDirectory(failedJobPath);

                string compFolder = this.RootFolderPath + "\\" + JobProcessDic.COMPLETED.ToString();
                if (!Directory.Exists(compFolder))
                    Directory.CreateDirectory(compFolder);
            }
            catch { }
        }

        /// <summary>
        /// Creates no folders; used by BuildJobsFromArcMascFile, where the UID is the ini file name
        /// without extension.
        /// </summary>
        private UAInpPrnJob(string sJobUID, JobProcessDic jobDestination, Settings settings)
        {
            _ProcessDestination = jobDestination;
            _sJobUID = sJobUID;
            _PrnSettings = settings;
            _sRootFolder = UA_PRINT_ROOT + "\\jobs";
        }

        #region "Properties"

        /// <summary>
        /// Kept out of the serialized index so the root path is not stored in the job file.
        /// </summary>
        [XmlIgnore]
        public string RootFolderPath
        {
            get { return _sRootFolder; }
            set { _sRootFolder = value; }
        }


        private JobProcessDic ProcessDic
        {
            get { return _ProcessDestination; }
        }

        public string JobFolderPath
        {
            // For example, with destination FAILED this gives <root>\jobs\FAILED.
            get { return RootFolderPath + "\\" + ProcessDic.ToString(); }
        }
        public string JobDocsFolderPath
        {
            // The docs folder sits beside the index file and has the UID as its name, which is
            // what Delete(string, string[]) relies on when it derives the folder from the index
            // file name.
            get { return JobFolderPath + "\\" + JobUID; }
        }
        public string JobIndexFilePath
        {
            get { return GetJobIndexFilePath(JobUID, ProcessDic); }
        }

        public static string GetJobIndexFilePath(string sJobUID, JobProcessDic jobDestination)
        {
            // For example, UID A1 in INCOMING gives UA_PRINT_ROOT\jobs\INCOMING\A1.xml.
            return GetJobProcessDic(jobDestination) + "\\" + sJobUID + ".xml";
        }

        public static string GetJobProcessDic(JobProcessDic jobDestination)
        {
            return UA_PRINT_ROOT + "\\jobs\\" + jobDestination.ToString();
        }

        public string JobIndexFileName
        {
            get { return JobUID + ".xml"; }
        }

        public string JobUID
        {
            get { return _sJobUID; }
            set { _sJobUID = value; }
        }
        public string DocName
        {
            get { return _DocName; }
            set { _DocName = value; }
        }
        public string JobCaptionShort
        {
            // Cuts the caption to at most 63 characters: a 100-character caption becomes 63, a
            // 20-character one stays whole. Throws if JobCaptionFull was never set.
            get { return _sJobCaptionFull.Substring(0, Math.Min(_sJobCaptionFull.Length, 63)); }
        }
        public string JobCaptionFull
        {
            get { return _sJobCaptionFull; }
            set { _sJobCaptionFull = value; }
        }
        public Settings PrnSettings
        {
            get { return _PrnSettings; }
            set { _PrnSettings = value; }
        }
        public List<UAPrnDescripter> Descriptors
        {
            get { return _Descriptors; }
            set { _Descriptors = value; }
        }

        #endregion

        #region "Statics_Members"

        public static UAInpPrnJob BuildFromJobFile(string sJobUID, JobProcessDic jobDestination)
        {
            // The loaded object does not carry its folder, so the folder it was read from is
            // assigned afterwards.
            UAInpPrnJob pj = (UAInpPrnJob)LoadData(typeof(UAInpPrnJob), GetJobIndexFilePath(sJobUID, jobDestination));
            pj._ProcessDestination = jobDestination;
            return pj;
        }

        /// <summary>
        /// Returns full paths of all index files in the given folder while holding that folder's
        /// mutex. WaitOne blocks with no time limit.
        /// </summary>
        public static string[] GetJobs(JobProcessDic procDic)
        {
            string[] Files = null;
            Mutex mtPrnNotify = null;
            try
            {
                mtPrnNotify = CreateStdMutex(Environment.UserName, procDic);
                mtPrnNotify.WaitOne();
                Files = Directory.GetFiles(GetJobProcessDic(procDic), "*.xml");
            }
            finally
            {
                ReleaseStdMutex(mtPrnNotify);
            }
            return Files;
        }

        /// <summary>
        /// Records the document file names and, when a descriptor path is given, reads its ZIEL,
        /// VOLLTEXT and FELDER sections. It then copies documents and text files into the job docs
        /// folder and finally deletes the descriptor and its text files. The source documents are
        /// not deleted here; the caller does that.
        /// </summary>
        private static UAPrnDescripter BuildJobDescripter(string sJobDocsFolderPath, string[] srcDocFiles, string sExternJobDescriptionFilePath)
        {
            UAPrnDescripter uapRet = new UAPrnDescripter();

            for (int i = 0; i < srcDocFiles.Length; i++)
            {
                // Only bare file names are kept, and copies use the same names, so two sources
                // with equal names in different folders end up as one file.
                uapRet.DocFiles.Add(Path.GetFileName(srcDocFiles[i]));
            }

            if (!Directory.Exists(sJobDocsFolderPath))
                Directory.CreateDirectory(sJobDocsFolderPath);

            string[] srcTxtFiles = null;
            if (!string.IsNullOrEmpty(sExternJobDescriptionFilePath))
            {
                // One 255-character buffer is reused for every read; longer values are cut off.
                StringBuilder sb = new StringBuilder(255);
                // Index auf den Pfad lesen (externe Archivierungs-Script verwenden den Pfad als Orderwert) (z.B.:154875/0002
                CHelpers.GetPrivateProfileString("ZIEL", "ORDNER", "", sb, 255, sExternJobDescriptionFilePath);
                uapRet.ZielARO = sb.ToString();

                CHelpers.GetPrivateProfileString("ZIEL", "ANZAHL", "", sb, 255, sExternJobDescriptionFilePath);
                int iAnzFields = 0;
                if (!int.TryParse(sb.ToString(), out iAnzFields))
                    iAnzFields = 0;

                // ANZAHL sets how many VOLLTEXT entries are read; a missing or non-numeric value
                // gives zero text files.
                srcTxtFiles = new string[iAnzFields];
                for (int i = 0; i < iAnzFields; i++)
                {
                    // Keys are eight-digit zero-padded indices, e.g. i = 3 reads key 00000003.
                    CHelpers.GetPrivateProfileString("VOLLTEXT", i.ToString("00000000"), "", sb, 255, sExternJobDescriptionFilePath);
                    if (!string.IsNullOrEmpty(sb.ToString()))
                    {
                        // Only the file name of the entry is used, resolved against the descriptor
                        // file's own folder.
                        srcTxtFiles[i] = Path.GetDirectoryName(sExternJobDescriptionFilePath) + "\\" + Path.GetFileName(sb.ToString());
                        uapRet.TxtFiles.Add(Path.GetFileName(srcTxtFiles[i]));
                    }
                    else
                    {
                        // Empty placeholders keep TxtFiles and srcTxtFiles aligned by index for
                        // the copy loop below.
                        srcTxtFiles[i] = "";
                        uapRet.TxtFiles.Add("");
                    }
                }
                // The buffer starts filled with spaces. A null key makes GetPrivateProfileString
                // list every key of FELDER, each ended by NUL, with one extra NUL after the last.
                byte[] bAllKeys = Encoding.Default.GetBytes(new string(' ', 32000));
                CHelpers.GetPrivateProfileString("FELDER", null, "", bAllKeys, 32000, sExternJobDescriptionFilePath);
                string sAllKeys = Encoding.Default.GetString(bAllKeys);
                List<string> keys = new List<string>(sAllKeys.Split(new[] { '\0' }));
                // For keys A and B the buffer holds A, NUL, B, NUL, NUL, then the leftover spaces,
                // so the split gives A, B, an empty entry and the spaces. Dropping the last two
                // leaves just the key names.
                keys.RemoveRange(keys.Count - 2, 2);
                foreach (string s in keys)
                {
                    CHelpers.GetPrivateProfileString("FELDER", s, "", sb, 255, sExternJobDescriptionFilePath);
                    uapRet.IndexFieldNames.Add(s);
                    // Names and trimmed values go into parallel lists at the same index.
                    uapRet.IndexFieldValues.Add(sb.ToString().Trim());
                }

                //Volltext-Dateien umbenannt kopieren
                for (int i = 0; i < srcTxtFiles.Length; i++)
                {
                    if (!string.IsNullOrEmpty(srcTxtFiles[i]) && !string.IsNullOrEmpty(uapRet.TxtFiles[i]))
                        File.Copy(srcTxtFiles[i], sJobDocsFolderPath + "\\" + uapRet.TxtFiles[i], true);
                }
            }
            for (int i = 0; i < srcDocFiles.Length; i++)
            {
                // Existing files are overwritten, so rebuilding the same UID replaces earlier
                // copies.
                File.Copy(srcDocFiles[i], sJobDocsFolderPath + "\\" + uapRet.DocFiles[i], true);
            }
            // Runs only after every copy succeeded. Delete also removes a .bmp sibling of each
            // text file and a folder beside the descriptor named after it, if present.
            if (!string.IsNullOrEmpty(sExternJobDescriptionFilePath))
                Delete(sExternJobDescriptionFilePath, srcTxtFiles);

            return uapRet;
        }

        /// <summary>
        /// Builds and saves one job from the ini file while holding the target folder's mutex, so a
        /// GetJobs call on the same folder waits until the job is complete. On failure it tries to
        /// move the job to FAILED and rethrows with caption, index path and document list.
        /// </summary>
        public static UAInpPrnJob BuildJobsFromArcMascFile(string sArcMascFile, JobProcessDic procDic, Settings settings)
        {
            UAInpPrnJob pj = null;
            Mutex mtPrnNotify = null;
            string[] srcDocFiles = null;
            try
            {
                mtPrnNotify = CreateStdMutex(Environment.UserName, procDic);
                mtPrnNotify.WaitOne();

                pj = new UAInpPrnJob(Path.GetFileNameWithoutExtension(sArcMascFile), procDic, settings);

                StringBuilder sb = new StringBuilder(255);
                CHelpers.GetPrivateProfileString("Info", "DocumentName", "", sb, 255, sArcMascFile);

                pj.DocName = sb.ToString();
                // Any character other than ASCII letters, digits, German umlauts, ß or space
                // becomes an underscore. For example, DocName "Bericht 3.pdf" with UID A1 gives
                // "Druck: Bericht 3_pdf - (A1)".
                pj.JobCaptionFull = string.Format("Druck: {0} - ({1})", Regex.Replace(pj.DocName, "[^A-Za-z0-9öäüßÜÖÄ ]", "_"), pj.JobUID);
                // Documents are listed as File0 to File{n-1}. A count of 0 yields a job with no
                // documents.
                int cFiles = CHelpers.GetPrivateProfileInt("TIF", "FileCount", 0, sArcMascFile);
                srcDocFiles = new string[cFiles];
                for (int i = 0; i < cFiles; i++)
                {
                    CHelpers.GetPrivateProfileString("TIF", "File" + i.ToString(), "", sb, 255, sArcMascFile);
                    srcDocFiles[i] = sb.ToString();
                }

                bool bUseDefI = true;
                if (settings.UseExternDescriptor)
                {
                    // Suche nach Datei die auf den geprinteten Dateinamen passt
                    string sDesciptorFile = settings.DescriptorPath;
                    string[] DesctiptorFiles;
                    try
                    {
                        // Descriptors are the .imp files whose names start with DocName. Any
                        // error, such as a missing folder, counts as no descriptors and falls back
                        // to one default descriptor.
                        DesctiptorFiles = Directory.GetFiles(sDesciptorFile, pj.DocName + "*.imp");
                    }
                    catch (Exception)
                    {
                        DesctiptorFiles = null;
                    }

                    if (DesctiptorFiles != null && DesctiptorFiles.Length > 0)
                    {
                        bUseDefI = false;
                        int iUseDocs = 0;
                        // Descriptors take consecutive slices of the documents in the order
                        // Directory.GetFiles returns them. With 5 documents and ANZAHL values 2
                        // and 3, the first gets documents 0–1 and the second 2–4. If the counts
                        // exceed the documents, Array.Copy throws into the catch below. The same
                        // ANZAHL also sets the VOLLTEXT count inside BuildJobDescripter.
                        for (int i = 0; i < DesctiptorFiles.Length; i++)
                        {
                            CHelpers.GetPrivateProfileString("ZIEL", "ANZAHL", "", sb, 255, DesctiptorFiles[i]);
                            int iNumberFiles = 0;
                            if (!int.TryParse(sb.ToString(), out iNumberFiles))
                                iNumberFiles = 0;
                            string[] specDocFiles = new string[iNumberFiles];
                            Array.Copy(srcDocFiles, iUseDocs, specDocFiles, 0, iNumberFiles);
                            pj.Descriptors.Add(BuildJobDescripter(pj.JobDocsFolderPath, specDocFiles,
                                                                                        DesctiptorFiles[i]));
                            iUseDocs += iNumberFiles;
                        }
                    }
                }
                if (bUseDefI)
                {
                    pj.Descriptors.Add(BuildJobDescripter(pj.JobDocsFolderPath, srcDocFiles, null));
                }
                // The index is written only after all copies, and the ini file and source
                // documents are deleted last.
                pj.SaveData();
                Delete(sArcMascFile, srcDocFiles);
            }
            catch (Exception exc)
            {
                // ChangeProcessDic takes the FAILED mutex while this method still holds the
                // INCOMING one. A failure there is only logged, so the original error is still
                // rethrown.
                if (pj != null && pj.ProcessDic != JobProcessDic.FAILED)
                {
                    try
                    {
                        pj.ChangeProcessDic(JobProcessDic.FAILED);
                    }
                    catch (Exception eFail)
                    {
                        LogException(string.Format("Die Druckauftragsdatei konnte nicht gesichert werden.", 0), eFail);
                    }
                }

                string sDocs = "";
                if (srcDocFiles != null)
                {
                    foreach (string sName in srcDocFiles)
                    {
                        sDocs += sName + Environment.NewLine;
                    }
                }
                string sJobCaption = "";
                string sIndexPath = "";
                if (pj != null)
                {
                    sIndexPath = pj.JobIndexFilePath;
                    sJobCaption = pj.JobCaptionFull;
                }
                // Unless the failure came from the final deletion, the ini file and source
                // documents are left in place.
                throw new Exception(string.Format("Fehler beim Erstellen der Druckauftragsdatei!\nDruckauftrag:\n{0}\n\nPrnJobIndex-Datei:\n{1}\n\nDokumente:\n{2}", sJobCaption, sIndexPath, sDocs), exc);
            }
            finally
            {
                // Released on success and on failure alike.
                ReleaseStdMutex(mtPrnNotify);
            }
            return pj;
        }

        #endregion

        #region "Instance_Members"

        /// <summary>
        /// COMPLETED deletes the index and docs folder instead of moving them. Otherwise it saves
        /// the index under the new folder, moves the docs folder, then deletes the old index. It
        /// returns true on success and throws otherwise.
        /// </summary>
        public bool ChangeProcessDic(JobProcessDic newJobDestination)
        {
            if (newJobDestination == JobProcessDic.COMPLETED)
            {
                Delete(this);
                return true;
            }

            Mutex mtPrnNotify = null;
            try
            {
                // Locks the target folder, not the one the job is leaving.
                mtPrnNotify = CreateStdMutex(Environment.UserName, newJobDestination);
                mtPrnNotify.WaitOne();

                // Old paths are captured before the destination changes, since every path property
                // derives from it.
                string oldPath = this.JobIndexFilePath;
                string oldDocsPath = this.JobDocsFolderPath;
                JobProcessDic oldDestination = this._ProcessDestination;
                _ProcessDestination = newJobDestination;
                this.SaveData();
                try
                {
                    Directory.Move(oldDocsPath, this.JobDocsFolderPath);
                }
                catch (Exception exc)
                {
                    // Restores the in-memory destination so the object again points at the folder
                    // still holding its documents.
                    this._ProcessDestination = oldDestination;
                    throw new Exception(string.Format("Fehler beim Verschieben der Druckauftrag-Dateien '{0}'!", this.JobIndexFilePath), exc);
                }
                // Deleting the old index last means a failed save or move leaves the old index in
                // place.
                Delete(oldPath);
            }
            finally
            {
                UAInpPrnData.ReleaseStdMutex(mtPrnNotify);
            }
            return true;
        }

        public static void Delete(string sIndexFilePath)
        {
            Delete(sIndexFilePath, null);
        }
        /// <summary>
        /// Deletes the index file, each listed file with its .bmp sibling, then a folder beside the
        /// index with the same base name, e.g. INCOMING\A1.xml removes folder INCOMING\A1. Errors
        /// from the folder step are ignored; file errors are wrapped with the index path.
        /// </summary>
        public static void Delete(string sIndexFilePath, string[] files)
        {
            try
            {
                File.Delete(sIndexFilePath);
                if (files != null)
                {
                    foreach (string filename in files)
                    {
                        if (!string.IsNullOrEmpty(filename))
                        {
                            File.Delete(filename);
                            File.Delete(Path.ChangeExtension(filename, ".bmp"));
                        }
                    }
                }
                try
                {
                    string sDir = Path.GetDirectoryName(sIndexFilePath) + "\\" + Path.GetFileNameWithoutExtension(sIndexFilePath);
                    if (Directory.Exists(sDir))
                        Directory.Delete(sDir, true);
                }
                catch
                {
                }
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("Fehler beim Löschen der Dateien '{0}'!", sIndexFilePath), exc);
            }
        }

        /// <summary>
        /// Uses the job's current folder to locate its index and docs folder.
        /// </summary>
        public static void Delete(UAInpPrnJob pj)
        {
            Delete(pj.JobIndexFilePath);
        }

        /// <summary>
        /// Writes the index into the folder given by the current destination.
        /// </summary>
        public bool SaveData()
        {
            return SaveData(JobIndexFilePath);
        }

        #endregion

        #region "Commit and Connection"
        /// <summary>
        /// Builds the job in INCOMING, then notifies the print server under the exclusive commit
        /// mutex. All errors are logged and shown in a message box instead of reaching the caller.
        /// </summary>
        public static void CommitPrintJob(string sArcMaskFile, Settings settings)
        {
            try
            {
                UAInpPrnJob job = null;
                try
                {
                    job = BuildJobsFromArcMascFile(sArcMaskFile, UAInpPrnJob.JobProcessDic.INCOMING, settings);
                }
                catch (Exception exc)
                {
                    throw new Exception("Es wurde ein Problem beim Erstellen der Druckauftragsdatei festgestellt!\nDer Druckvorgang wird abgebrochen!", exc);
                }

                Mutex exMutex = null;
                try
                {
                    exMutex = UAInpPrnData.CreateStdMutex(Environment.UserName, UAInpPrnData.PrnStdMutex.EXCLUSIVE_COMMIT);
                    // Waits at most 60 seconds; a timeout throws and is reported as the service
                    // being unreachable.
                    if (exMutex.WaitOne(60000, false) == true)
                    {
                        bool bPrnServerWasRunning = false;
                        // Allows one server start. The UID is sent only when the server was
                        // already running; otherwise no message is sent and the job stays in
                        // INCOMING.
                        System.Messaging.MessageQueue mq = UAInpPrnJob.ConnectToPrnSrv(2, out bPrnServerWasRunning);
                        if (bPrnServerWasRunning)
                            mq.Send(job.JobUID);
                    }
                    else
                        throw new Exception("Zeitlimit für den EXCLUSIVE_COMMIT-Vorgang abgelaufen!");
                }
                catch (Exception exc)
                {
                    // Any failure in this block, including the timeout, gets this message; the job
                    // file was already saved in INCOMING before it.
                    throw new Exception("Der Dralalio-Drucker-Dienst ist derzeit nicht erreichbar.\n\n"
                                        + "Sobald der Dienst zur Verfügung steht, wird Druckauftrag automatisch zur weiteren Verarbeitung aufgenommen!", exc);
                }
                finally
                {
                    UAInpPrnData.ReleaseStdMutex(exMutex);
                }
            }
            catch (Exception exc)
            {
                UAInpPrnData.LogException("Druckvorgang fehlgeschlagen!", exc);
                MessageBox.Show(exc.Message + "\n\nDetaillierte Problembeschreibungen entnehmen Sie bitte dem Drucker-Dienst-Protokoll!",
                    "UA-Druck", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The server counts as reachable when its instance mutex is held and its queue exists.
        /// Otherwise prnserver.exe is started from the application folder, its init event is
        /// awaited and the method retries with one try fewer. Example: count 2 with the server down
        /// starts it and retries with 1; if that succeeds the flag ends false. A retry at count 0
        /// that fails throws "TryCounts expired".
        /// </summary>
        public static System.Messaging.MessageQueue ConnectToPrnSrv(int iConnTryCount, out bool bPrnServerWasRunning)
        {
            string sMQName = UAInpPrnData.CreateMQName();
            bPrnServerWasRunning = true;
            System.Messaging.MessageQueue myQueue = null;
            try
            {
                bool binstanceExists = false;
                string sPrnServerName = string.Format("UAPrnServer_{0}", Environment.UserDomainName + "_" + Environment.UserName);
                using (Mutex mtInstanceServer = new Mutex(false, sPrnServerName))
                {
                    // An immediate WaitOne that fails means another owner holds the mutex, taken
                    // here as a running server instance.
                    binstanceExists = !mtInstanceServer.WaitOne(0, false);
                }

                if (!System.Messaging.MessageQueue.Exists(sMQName) || !binstanceExists)
                    throw new Exception("Die MessageQueue von UAPrnServer wurde nicht gefunden!");

                myQueue = new System.Messaging.MessageQueue(sMQName, System.Messaging.QueueAccessMode.Send);
            }
            catch (Exception eFirstConnect)
            {
                UAInpPrnData.LogException("Connection failed (MessageQueue-Name:" + sMQName + ")", eFirstConnect);
                if (iConnTryCount < 1)
                    throw new Exception("TryCounts expired");
                {
                    string sInitSrv = UAInpPrnData.CreateServerID() + "_" + UAInpPrnData.PrnStdMutex.SRV_INITIALIZED.ToString();
                    // Creating the named event before starting the server lets a signal set after
                    // the start stay pending for the WaitOne below.
                    EventWaitHandle srvInit = new EventWaitHandle(false, EventResetMode.AutoReset, sInitSrv);

                    string sExeFile = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\prnserver.exe";

                    if (!File.Exists(sExeFile))
                        throw new Exception("Die Drucker-Dienst-Applikation wurde nicht gefunden!");

                    CHelpers.StartProcess(sExeFile);

                    if (srvInit.WaitOne(60000, false) == true)
                    {
                        //wait for the second try
                        myQueue = ConnectToPrnSrv(iConnTryCount - 1, out bPrnServerWasRunning);
                        // Overrides the nested call's result: a server that had to be started did
                        // not count as running.
                        bPrnServerWasRunning = false;
                    }
                    else
                        throw new Exception("Zeitlimit für den SRV_INITIALIZED-Vorgang abgelaufen!");
                }
            }
            return myQueue;
        }
        #endregion

        #region "Enums"

        /// <summary>
        /// Member names are used as folder names on disk, so renaming one changes where jobs are
        /// stored and looked up.
        /// </summary>
        public enum JobProcessDic
        {
            INCOMING,
            COMPLETED,
            FAILED
        };

        #endregion
    }
}
