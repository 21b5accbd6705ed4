/*
 * Starts add-files auto jobs on the job server for an existing document, an existing folder, or a
 * new folder on a stack, and lists the running auto jobs of a stack. Each of the three start
 * methods picks a workflow from the module number, checks that the job server is reachable and not
 * shutting down, opens an ODBC connection, prepares folder and document rows, then creates and
 * starts a job instance. If a job instance id comes back, it is stored on the container and the
 * pair (container id, job id) is returned. Otherwise the database changes made before the start
 * are reversed and ("FEHLER", message) is returned. Because rows are written before the job
 * starts, each rollback branch must mirror exactly the writes its method made.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;

using common_cs;

using UAManagement;
using UAManagement.Capture;
using UAManagement.Context;
using UAManagement.Jobs;
using UAManagement.Server;

using Dralalio.UAServiceLib;

namespace Dralalio.UACommonUD
{

	public partial class CStack
    {
        #region Queue

        #region Standard-Stapel
        /// <summary>
        /// Duplicates the document so a copy stays in its original folder, tagged with the new job
        /// id. The original row moves into a fresh folder on the module's system stack, and the job
        /// works on that folder.
        /// </summary>
        public static KeyValuePair<string, string> StartAddFileAutoForDocument(StapelInfo stapelInfo, string sHeftID, int nMandNr,
            string sUserKuerzel, int nModul, string[] sArrFiles, string sJobName, long? removeBlankPagesSmallerThan,
            CBaseSystemContext baseSystemContext)
        {
            UniarchModul nModulEnum;
            if (!Enum.TryParse<UniarchModul>(nModul.ToString(), out nModulEnum))
            {
                nModulEnum = UniarchModul.capture;
            }
            // Only ZeAkte runs on the ZA workflow; every other module value, including the capture
            // fallback, uses the capture workflow.
            WF_MODUL modul = (nModulEnum == UniarchModul.ZeAkte) ? WF_MODUL.ZAWorkflow : WF_MODUL.CaptureWorkflow;
            KeyValuePair<string, string> back = new KeyValuePair<string, string>();
            try
            {
                // Looked up before any database write; the new folder is moved onto this system
                // stack after the duplicate is made.
                string stackGuid = CSystemStackManager.GetSystemStackGuid(baseSystemContext, nModulEnum);

                // The job server's address is resolved from the same database the ODBC connection
                // below uses.
                ServerInfo jobServerInfo = UAWCF.GetServerInfo(baseSystemContext.ConContext.ConnStrUD, WCFServerType.WCFJobServer, baseSystemContext.ConContext.DbType);
                JobManager jobManager = new JobManager(jobServerInfo);

                // Both server checks throw before the connection opens, so an unreachable or
                // stopping server leaves no rows behind.
                if (!jobManager.IsAlive)
                {
                    throw new Exception("Der Job-Server ist nicht erreichbar!");
                }
                if (jobManager.IsShutDown)
                {
                    throw new Exception("Der JobServer wird momentan heruntergefahren, bitte versuchen Sie es zu einem späteren Zeitpunkt erneut.");
                }

                UA_Adressat userAdr = new UA_Adressat
                {
                    Art = ADRESSAT_ART.Person,
                    strName = sUserKuerzel
                };

                // Remembered so the document can be put back on failure, and so the duplicate can
                // be placed in the document's original folder on success.
                string oldFolderId = "";
                using (OdbcConnection odbcCon = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
                {
                    odbcCon.Open();
                    // get document
                    CDocumentData docData = UAManagement.Capture.Document.GetById(sHeftID, odbcCon);
                    if (docData == null)
                    {
                        throw new Exception(string.Format("Heftung mit ID:{0} existiert nicht.", sHeftID));
                    }
                    oldFolderId = docData.MAPPEN_ID;
                    // A document returned with an Error is rejected only after its folder id was
                    // read; nothing has been written yet, so throwing here needs no cleanup.
                    if (docData.Error != null)
                    {
                        throw new Exception(string.Format("{0} (HeftungsID:{1})", docData.Error.ErrorMsg, sHeftID));
                    }

                    // create folder
                    string sFolderGuid = System.Guid.NewGuid().ToString("N").ToUpper();
                    // The folder name is the job name directly followed by the document name, with
                    // no separator; for example "Import" and "Invoice" give "ImportInvoice". The
                    // id is a 32-digit hex Guid without hyphens, upper-cased here.
                    FolderInfo folderData = UAManagement.Capture.Folder.Create(sFolderGuid, sJobName + docData.NAME, sUserKuerzel,
                        FolderTypes.NORMAL, "", stapelInfo.ID, "", "", odbcCon, "");

                    if (folderData.Error != null)
                    {
                        throw new Exception(string.Format("{0} (MappenID:{1})", folderData.Error.ErrorMsg, sFolderGuid));
                    }

                    // The duplicate is created while the original still points at its old folder.
                    // It becomes the visible placeholder that carries the running job id.
                    CDocumentData docDataOrg = UAManagement.Capture.Document.CreateDuplicateDB(sHeftID, odbcCon);

                    // The folder was created on the caller's stack and is then reassigned to the
                    // system stack id fetched above.
                    folderData.STAPEL_ID = stackGuid;
                    UAManagement.Capture.Folder.Modify(folderData, odbcCon);

                    // modify Document
                    docData.WORKING_JOB_ID = "JOBADDFILESORG";
                    docData.MAPPEN_ID = sFolderGuid;
                    UAManagement.Capture.Document.Modify(docData, odbcCon);

                    // create JobInstance
                    JobInstanceData instanceData = new JobInstanceData(nMandNr, sUserKuerzel, userAdr, docData.NAME, sArrFiles, nModulEnum);
                    // The XRechnung flag is set only when the stack's ART equals the XRechnung
                    // stack kind.
                    instanceData.Data.ContainsXRechnung = (stapelInfo.ART == (int)STACKENTRY_ART.XRECHNUNG_STAPEL) ? true: false;
                    instanceData.Data.RemoveBlankPagesSmallerThan = removeBlankPagesSmallerThan;
                    // The job is pointed at the new folder, which now holds the moved original
                    // document.
                    instanceData.Data.StrFolderGuid = folderData.ID;
                    instanceData.Data.AutoJobOption = new AutoJobOptions()
                                                            {
                                                                AutoJobType = (int)UAServiceLib.JobType.jtUAXmlInsertAutoJob,
                                                                AutoJobContainerType = (int)UAServiceLib.AutoJobContainerType.acStandardFolder
                                                            };

                    // If no instance is created, workingJobId stays empty and the rollback branch
                    // below runs; a start result whose id is null or whitespace leads there too.
                    JobInstance jobInstance = jobManager.CreateJobInstance(modul, sJobName, instanceData);
                    string workingJobId = "";
                    StartJobResult startJobResult = null;
                    if (jobInstance != null)
                    {
                        startJobResult = jobManager.StartJobInstance(jobInstance);
                        workingJobId = startJobResult.JobInstanceId;
                    }

                    // Rollback order: restore the original document's marker and folder, delete
                    // the duplicate, then delete the new folder.
                    if (string.IsNullOrWhiteSpace(workingJobId))
                    {
                        // destroy jobstuf
                        // modify Document
                        docData.WORKING_JOB_ID = "";
                        docData.MAPPEN_ID = oldFolderId;
                        UAManagement.Capture.Document.Modify(docData, odbcCon);
                        // destroy document
                        UAManagement.Capture.Document.Delete(docDataOrg, odbcCon);
                        //destroy Folder
                        UAManagement.Capture.Folder.Delete(folderData, odbcCon, true);

                        // The server's error text is appended on a new line only when a result
                        // exists and its message is not blank; otherwise the message ends after
                        // the sentence.
                        string sErrorMsg = (startJobResult != null && startJobResult.Error != null && !string.IsNullOrWhiteSpace(startJobResult.Error.ErrorMsg)) ? Environment.NewLine + startJobResult.Error.ErrorMsg : "";
                        // Callers tell failure from success by the "FEHLER" key; on success the
                        // key is an entity id instead.
                        return new KeyValuePair<string, string>("FEHLER", "Der Job für '" + docData.NAME + "' konnte nicht gestartet werden." + sErrorMsg);
                    }
                    else
                    {
                        // create organ Document with JobId
                        docDataOrg.WORKING_JOB_ID = workingJobId;
                        docDataOrg.MAPPEN_ID = oldFolderId;
                        // The duplicate is written back to the old folder together with the job
                        // id, so it shows the running job where the user left the document.
                        UAManagement.Capture.Document.Modify(docDataOrg, odbcCon);

                        back = new KeyValuePair<string, string>(docDataOrg.ID, workingJobId);
                    }
                }
            }
            catch (Exception) { throw; }

            // Reached only on success, where back holds (duplicate id, job id); failure returns
            // early and exceptions propagate unchanged.
            return back;
        }

        /// <summary>
        /// Moves every document of an existing folder into a new folder on the system stack, runs
        /// the job on that new folder, and marks the original, now empty, folder as a working
        /// container holding the job id.
        /// </summary>
        public static KeyValuePair<string, string> StartAddFileAutoForFolder(StapelInfo stapelInfo, string sFolderID, int nMandNr,
            string sUserKuerzel, int nModul, string[] sArrFiles, string sJobName, long? removeBlankPagesSmallerThan,
            CBaseSystemContext baseSystemContext)
        {
            UniarchModul nModulEnum;
            if (!Enum.TryParse<UniarchModul>(nModul.ToString(), out nModulEnum))
            {
                nModulEnum = UniarchModul.capture;
            }
            WF_MODUL modul = (nModulEnum == UniarchModul.ZeAkte) ? WF_MODUL.ZAWorkflow : WF_MODUL.CaptureWorkflow;
            KeyValuePair<string, string> back = new KeyValuePair<string, string>();
            try
            {
                string stackGuid = CSystemStackManager.GetSystemStackGuid(baseSystemContext, nModulEnum);

                ServerInfo jobServerInfo = UAWCF.GetServerInfo(baseSystemContext.ConContext.ConnStrUD, WCFServerType.WCFJobServer, baseSystemContext.ConContext.DbType);
                JobManager jobManager = new JobManager(jobServerInfo);

                if (!jobManager.IsAlive)
                {
                    throw new Exception("Der Job-Server ist nicht erreichbar!");
                }
                if (jobManager.IsShutDown)
                {
                    throw new Exception("Der JobServer wird momentan heruntergefahren, bitte versuchen Sie es zu einem späteren Zeitpunkt erneut.");
                }

                UA_Adressat userAdr = new UA_Adressat
                {
                    Art = ADRESSAT_ART.Person,
                    strName = sUserKuerzel
                };
                using (OdbcConnection odbcCon = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
                {
                    odbcCon.Open();
                    // Both a missing folder and a folder returned with an Error throw before any
                    // write.
                    FolderInfo folderOrg = UAManagement.Capture.Folder.GetById(sFolderID, odbcCon);
                    if (folderOrg == null)
                    {
                        throw new Exception(string.Format("Mappe mit ID:{0} existiert nicht.", sFolderID));
                    }
                    if (folderOrg.Error != null)
                    {
                        throw new Exception(string.Format("{0} (MappenID:{1})", folderOrg.Error.ErrorMsg, sFolderID));
                    }

                    // Unlike the document variant, this Guid is not upper-cased, so the same "N"
                    // format appears here in lower case.
                    string sNewFolderGuid = System.Guid.NewGuid().ToString("N");

                    FolderInfo newFolder = UAManagement.Capture.Folder.Create(sNewFolderGuid, sJobName + folderOrg.NAME, sUserKuerzel,
            FolderTypes.NORMAL, "", stapelInfo.ID, "", "", odbcCon, "");
                    if (newFolder.Error != null)
                    {
                        throw new Exception(string.Format("{0} (MappenID:{1})", newFolder.Error.ErrorMsg, sNewFolderGuid));
                    }

                    // change docs
                    string sqlStmnt = "update SYS_DMS_HEFT set MAPPEN_ID = ? where MAPPEN_ID = ?";
                    // ODBC binds "?" markers by position, so parameter names are ignored and the
                    // order matters: first the new folder id for SET, then the old id for WHERE.
                    OdbcCommand cmd = new OdbcCommand(sqlStmnt, odbcCon);
                    cmd.Parameters.AddWithValue("", sNewFolderGuid);
                    cmd.Parameters.AddWithValue("", sFolderID);
                    // Every document row whose folder is the original folder moves, whatever its
                    // count, including none.
                    cmd.ExecuteNonQuery();

                    // The stack id is changed only after the documents have moved into the new
                    // folder.
                    newFolder.STAPEL_ID = stackGuid;
                    UAManagement.Capture.Folder.Modify(newFolder, odbcCon);

                    // create JobInstance
                    JobInstanceData instanceData = new JobInstanceData(nMandNr, sUserKuerzel, userAdr, folderOrg.NAME, sArrFiles, nModulEnum);
                    instanceData.Data.ContainsXRechnung = (stapelInfo.ART == (int)STACKENTRY_ART.XRECHNUNG_STAPEL) ? true : false;
                    instanceData.Data.RemoveBlankPagesSmallerThan = removeBlankPagesSmallerThan;
                    instanceData.Data.StrFolderGuid = newFolder.ID;
                    // Same options as the document variant, except the container type tells the
                    // job it is working on a whole folder.
                    instanceData.Data.AutoJobOption = new AutoJobOptions()
                    {
                        AutoJobType = (int)UAServiceLib.JobType.jtUAXmlInsertAutoJob,
                        AutoJobContainerType = (int)UAServiceLib.AutoJobContainerType.acFolder
                    };

                    JobInstance jobInstance = jobManager.CreateJobInstance(modul, sJobName, instanceData);
                    string workingJobId = "";
                    StartJobResult startJobResult = null;
                    if (jobInstance != null)
                    {
                        startJobResult = jobManager.StartJobInstance(jobInstance);
                        workingJobId = startJobResult.JobInstanceId;
                    }

                    // If no job id comes back, the documents are moved back first, while the new
                    // folder still exists, and then the folder is deleted.
                    if (string.IsNullOrWhiteSpace(workingJobId))
                    {
                        // destroy jobstuf
                        string sqlStmntReset = "update SYS_DMS_HEFT set MAPPEN_ID = ? where MAPPEN_ID = ?";
                        OdbcCommand cmdReset = new OdbcCommand(sqlStmntReset, odbcCon);
                        // Same statement as above with the parameters swapped, so the rows whose
                        // folder is the new id return to the original folder.
                        cmdReset.Parameters.AddWithValue("", sFolderID);
                        cmdReset.Parameters.AddWithValue("", sNewFolderGuid);
                        cmdReset.ExecuteNonQuery();
                        //destroy Folder
                        UAManagement.Capture.Folder.Delete(newFolder, odbcCon, true);

                        string sErrorMsg = (startJobResult != null && startJobResult.Error != null && !string.IsNullOrWhiteSpace(startJobResult.Error.ErrorMsg)) ? Environment.NewLine + startJobResult.Error.ErrorMsg : "";
                        return new KeyValuePair<string, string>("FEHLER", "Der Job für '" + folderOrg.NAME + "' konnte nicht gestartet werden." + sErrorMsg);
                    }
                    else
                    {
                        // Success leaves the documents in the new folder; the original folder
                        // keeps its name and id and only gets the job id and the new type.
                        folderOrg.WORKING_JOB_ID = workingJobId;
                        // After the job starts, the original folder is changed to JOB_WORKING.
                        // Together with the job ID this shows it as a running auto job.
                        folderOrg.FolderType = (byte)FolderTypes.JOB_WORKING;
                        UAManagement.Capture.Folder.Modify(folderOrg, odbcCon);

                        back = new KeyValuePair<string, string>(folderOrg.ID, workingJobId);
                    }
                }
            }
            catch (Exception) { throw; }

            return back;
        }
        #endregion Standard-Stapel

        #region Auto-Stapel
        /// <summary>
        /// Used when there is no existing container: a new folder is created directly on the given
        /// stack as JOB_WORKING. Unlike the two methods above, it is neither moved to a system
        /// stack nor passed to the job as StrFolderGuid.
        /// </summary>
        public static KeyValuePair<string, string> StartAddFileAutoForStack(StapelInfo stapelInfo, int nMandNr,
            string sUserKuerzel, int nModul, string[] sArrFiles, string sJobName, long? removeBlankPagesSmallerThan,
            CBaseSystemContext baseSystemContext)
        {
            UniarchModul nModulEnum;
            if (!Enum.TryParse<UniarchModul>(nModul.ToString(), out nModulEnum))
            {
                nModulEnum = UniarchModul.capture;
            }
            WF_MODUL modul = (nModulEnum == UniarchModul.ZeAkte) ? WF_MODUL.ZAWorkflow : WF_MODUL.CaptureWorkflow;
            KeyValuePair<string, string> back = new KeyValuePair<string, string>();
            try
            {
                ServerInfo jobServerInfo = UAWCF.GetServerInfo(baseSystemContext.ConContext.ConnStrUD, WCFServerType.WCFJobServer, baseSystemContext.ConContext.DbType);
                JobManager jobManager = new JobManager(jobServerInfo);

                if (!jobManager.IsAlive)
                {
                    throw new Exception("Der Job-Server ist nicht erreichbar!");
                }
                if (jobManager.IsShutDown)
                {
                    throw new Exception("Der JobServer wird momentan heruntergefahren, bitte versuchen Sie es zu einem späteren Zeitpunkt erneut.");
                }

                // create folder
                string sFolderGuidAuto = System.Guid.NewGuid().ToString("N");

                UA_Adressat userAdr = new UA_Adressat
                {
                    Art = ADRESSAT_ART.Person,
                    strName = sUserKuerzel
                };
                using (OdbcConnection odbcCon = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
                {
                    odbcCon.Open();
                    // The name uses the current culture's month-day pattern; in en-US a run on 5
                    // March gives "Mappe March 5".
                    FolderInfo folderAutoData = UAManagement.Capture.Folder.Create(sFolderGuidAuto, string.Format("Mappe {0}", DateTime.Now.ToString("M")), sUserKuerzel
                        , FolderTypes.JOB_WORKING, "", stapelInfo.ID, "", "", odbcCon, "");
                    if (folderAutoData.Error != null)
                    {
                        throw new Exception(string.Format("{0} (MappenID:{1})", folderAutoData.Error.ErrorMsg, sFolderGuidAuto));
                    }

                    // create JobInstance
                    JobInstanceData instanceData = new JobInstanceData(nMandNr, sUserKuerzel, userAdr,
                          folderAutoData.NAME, sArrFiles, nModulEnum);
                    instanceData.Data.ContainsXRechnung = (stapelInfo.ART == (int)STACKENTRY_ART.XRECHNUNG_STAPEL) ? true : false;
                    instanceData.Data.RemoveBlankPagesSmallerThan = removeBlankPagesSmallerThan;
                    // Column container type: the job gets no folder guid, only the stack context
                    // carried by the instance data.
                    instanceData.Data.AutoJobOption = new AutoJobOptions()
                                                            {
                                                                AutoJobType = (int)UAServiceLib.JobType.jtUAXmlInsertAutoJob,
                                                                AutoJobContainerType = (int)UAServiceLib.AutoJobContainerType.acColumn
                                                            };

                    JobInstance jobInstance = jobManager.CreateJobInstance(modul, sJobName, instanceData);
                    string workingJobId = "";
                    StartJobResult startJobResult = null;
                    if (jobInstance != null)
                    {
                        startJobResult = jobManager.StartJobInstance(jobInstance);
                        workingJobId = startJobResult.JobInstanceId;
                    }

                    // Only one row was written before the start, so deleting the folder is the
                    // whole rollback.
                    if (string.IsNullOrWhiteSpace(workingJobId))
                    {
                        //destroy Folder
                        UAManagement.Capture.Folder.Delete(folderAutoData, odbcCon, true);

                        string sErrorMsg = (startJobResult != null && startJobResult.Error != null && !string.IsNullOrWhiteSpace(startJobResult.Error.ErrorMsg)) ? Environment.NewLine + startJobResult.Error.ErrorMsg : "";
                        return new KeyValuePair<string, string>("FEHLER", "Der Job für '" + folderAutoData.NAME + "' konnte nicht gestartet werden." + sErrorMsg);
                    }
                    else
                    {
                        // The folder was already JOB_WORKING at creation, so only the job id needs
                        // to be stored.
                        folderAutoData.WORKING_JOB_ID = workingJobId;
                        UAManagement.Capture.Folder.Modify(folderAutoData, odbcCon);

                        back = new KeyValuePair<string, string>(folderAutoData.ID, workingJobId);
                    }
                }
            }
            catch (Exception) { throw; }

            return back;
        }
        #endregion Auto-Stapel

        #region RefreshAutoJobs
        /// <summary>
        /// Gets the autojobs for the given stack.
        /// </summary>
        /// <param name="sStackID">The stack id.</param>
        /// <param name="odbcCon">The odbc conn.</param>
        public static AutoJobInfo[] GetWorkingAutoJobsForStack(string sStackID, OdbcConnection odbcCon)
        {
            // Documents are listed first and folders second, so every HEFTUNG entry comes before
            // every MAPPE entry.
            List<AutoJobInfo> autoJobInfoList = new List<AutoJobInfo>();

            // A null result from either lookup is skipped; with both null or empty, an empty array
            // is returned.
            CDocumentData[] docEntries = UAManagement.Capture.Document.GetWorkingEntries(sStackID, odbcCon);
            if (docEntries != null)
            {
                foreach (CDocumentData docData in docEntries)
                {
                    // Only the node kind and job id are copied; the entries carry no document or
                    // folder id.
                    autoJobInfoList.Add(new AutoJobInfo
                                    {
                                        NODE_TYPE = NodeType.HEFTUNG,
                                        WORKING_JOB_ID = docData.WORKING_JOB_ID
                                    });
                }
            }

            // Folder entries are added whatever their WORKING_JOB_ID holds, with no filtering
            // here.
            FolderInfo[] folderEntries = UAManagement.Capture.Folder.GetWorkingEntries(sStackID, odbcCon);
            if (folderEntries != null)
            {
                foreach (FolderInfo folderData in folderEntries)
                {
                    autoJobInfoList.Add(new AutoJobInfo
                                    {
                                        NODE_TYPE = NodeType.MAPPE,
                                        WORKING_JOB_ID = folderData.WORKING_JOB_ID
                                    });
                }
            }

            return autoJobInfoList.ToArray();
        }

        /// <summary>
        /// Refresh(es) the working auto jobs.
        /// </summary>
        /// <param name="autoJobInfos">The auto job informations.</param>
        /// <param name="modul">The modul.</param>
        /// <param name="baseSystemContext">The base system context.</param>
        public static KeyValuePair<string, string>[] RefreshWorkingAutoJobs(AutoJobInfo[] autoJobInfos, UniarchModul modul,
            CBaseSystemContext baseSystemContext)
        {
            FolderChangedEventArgs[] modifiedUpFolders;
            // Delegates to the overload with an out parameter and drops the changed-folder list it
            // reports, returning only its pairs.
            return RefreshWorkingAutoJobs(autoJobInfos, modul, baseSystemContext, out modifiedUpFolders);
        }

        #endregion RefreshAutoJobs
        #endregion Queue
    }
}
