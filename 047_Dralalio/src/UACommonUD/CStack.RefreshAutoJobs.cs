/*
 * Reconciles automatic jobs on the job server with the capture tables in the ODBC database, and
 * starts such jobs for items held in this stack. RefreshWorkingAutoJobs asks the job server about
 * each given job. For a finished job it moves the result documents, or the contents of the job's
 * working folder, back to where the job's placeholder sits. It then removes the temporary rows,
 * completes index defaults, optionally checks mandatory fields and deletes the job, returning
 * result pairs and folder-changed events. StartAutoJobFunktion finds the target document or folder
 * in ItemCollection, starts the job and records it in _ListWorkingAutoJobsFunc with the node type
 * and job ID that the refresh reads back. GetSqlJobParamNameByAutoJobType maps a job type and
 * module to a fixed name string, and GetJobNameBySystemContextParameter reads the CHAR_WERT of a
 * named SYSPARA_ row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using Dralalio;
using UAManagement;
using UAManagement.Context;
using UAManagement.Capture;
using UAManagement.Server;
using UAManagement.Jobs;
using Dralalio.UAServiceLib;
using Dralalio.Common;
using Dralalio.UACommon;
using Dralalio.UACommonUD;
using Dralalio.Context;
using common_cs;

using ExtendedDocIndex = Dralalio.UACommon.ExtendedDocIndex;
namespace Dralalio.UACommonUD
{
    public partial class CStack : IStackItem
    {
        /// <summary>
        /// Returns one or more key/value pairs per processed job: on success (resulting document or
        /// folder ID, job ID); on failure ("FEHLER", message) or ("JOB_NOT_FOUND", job ID). Jobs
        /// that are still running add no entry and are left as they are, so they can be handled by
        /// a later call. The out array carries the folder-changed events built along the way. Every
        /// database step for the jobs runs on one shared connection opened inside the method.
        /// </summary>
        public static KeyValuePair<string, string>[] RefreshWorkingAutoJobs(AutoJobInfo[] autoJobInfos, UniarchModul modul, UAManagement.Context.CBaseSystemContext baseSystemContext, out FolderChangedEventArgs[] outFolderChangedEvents)
        {
            // Entries are appended in the order of autoJobInfos, so a caller can read the pairs
            // back job by job.
            List<KeyValuePair<string, string>> listJobResults = new List<KeyValuePair<string, string>>();
            // Collected events are copied into outFolderChangedEvents on each normal return path,
            // including the early returns below.
            List<FolderChangedEventArgs> fcea = new List<FolderChangedEventArgs>();
            try
            {
                // The job server address comes from the UD database connection, so the database
                // must be reachable before the job server is contacted.
                ServerInfo serverInfo = UAWCF.GetServerInfo(baseSystemContext.ConContext.ConnStrUD, WCFServerType.WCFJobServer, baseSystemContext.ConContext.DbType);
                JobManager jobManager = new JobManager(serverInfo);
                // Defaults to true, so mandatory-field checks run unless the SYSPARA_ row 'SBA'
                // explicitly holds INT_WERT 1; a missing row or a non-integer value keeps it true.
                bool noAddfilesJob = true;
                {
                    // A separate short-lived connection is used only for this one setting and is
                    // disposed before the job loop opens its own.
                    using (OdbcConnection connection = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
                    {
                        connection.Open();
                        using (OdbcCommand cmd = new OdbcCommand("select INT_WERT from SYSPARA_ where NAME = 'SBA'", connection))
                        {
                            using (OdbcDataReader Reader = cmd.ExecuteReader())
                            {
                                int iResult;
                                // Example: INT_WERT "1" gives iResult 1, so noAddfilesJob becomes
                                // false; "0" or "2" leave it true.
                                if (Reader.Read() && int.TryParse(Reader["INT_WERT"].ToString(), out iResult))
                                    noAddfilesJob = !(iResult == 1);
                            }
                        }
                    }
                }
                // An unreachable job server ends the call before any job is touched, with a single
                // FEHLER entry and an empty event array.
                if (!jobManager.IsAlive)
                {
                    listJobResults.Add(new KeyValuePair<string, string>("FEHLER", "NO_JOB_SERVER_CONNECTION"));
                    outFolderChangedEvents = fcea.ToArray();
                    return listJobResults.ToArray();
                }
                // A shut-down server yields exactly the same entry as an unreachable one, so
                // callers cannot tell the two cases apart from the result.
                if (jobManager.IsShutDown)
                {
                    listJobResults.Add(new KeyValuePair<string, string>("FEHLER", "NO_JOB_SERVER_CONNECTION"));
                    outFolderChangedEvents = fcea.ToArray();
                    return listJobResults.ToArray();
                }

                // This connection is passed to every Document, Page, Folder, DocState and
                // JobArchiv call below, so all of a job's changes go through it.
                using (OdbcConnection connection = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
                {
                    connection.Open();
                    foreach (UAManagement.Jobs.AutoJobInfo autoJobInfo in autoJobInfos)
                    {
                        // The job instance supplies the status, the working folder ID (FolderID)
                        // and the client numbers used for the mandatory-field check.
                        JobInstanceInfo jobInstanceInfo = jobManager.GetJobInstanceInfo(autoJobInfo.WORKING_JOB_ID);
                        // Only the combination of both IDs null and an error set counts as "not
                        // found"; any other combination falls through to the status check.
                        if (jobInstanceInfo.InstanceID == null && jobInstanceInfo.FolderID == null && jobInstanceInfo.Error != null)
                        {
                            listJobResults.Add(new KeyValuePair<string, string>("JOB_NOT_FOUND", autoJobInfo.WORKING_JOB_ID));
                            continue;
                        }
                        // Only terminal states are reconciled; Interupted and Error are processed
                        // like Completed but mark the target with ERROR_FLAG.
                        if (jobInstanceInfo.Status == JobStatus.Completed || jobInstanceInfo.Status == JobStatus.Interupted || jobInstanceInfo.Status == JobStatus.Error)
                        {
                            // Node types other than HEFTUNG and MAPPE fall to the default branch
                            // and produce no result entry.
                            switch (autoJobInfo.NODE_TYPE)
                            {
                                case NodeType.HEFTUNG:
                                    #region ISNODETYPE==Document
                                    // These are the documents that carry this job ID (the thumb
                                    // working documents); their MAPPEN_ID and POS give the place
                                    // the job's result document takes over.
                                    UAManagement.Capture.CDocumentData[] workingDocDatas = UAManagement.Capture.Document.GetByWorkingJobId(autoJobInfo.WORKING_JOB_ID, connection);
                                    if (workingDocDatas != null)
                                    {
                                        // Exactly one working document means everything in the job
                                        // folder is merged into one document; more than one means
                                        // each job-folder document is paired with a working
                                        // document through DUPL_ID.
                                        if (workingDocDatas.Length == 1)
                                        {
                                            // The working folder ID comes from the job server, not
                                            // from the working document row.
                                            string htWkFolderId = jobInstanceInfo.FolderID;
                                            List<DocChangedEventArgs> docChangedEventArgsList = new List<DocChangedEventArgs>();
                                            UAManagement.Capture.CDocumentData[] jobFolderDocs = UAManagement.Capture.Document.GetAllByFolderID(htWkFolderId, connection);
                                            // An empty or missing job folder adds a FEHLER entry
                                            // and leaves the job undeleted.
                                            if (jobFolderDocs != null && jobFolderDocs.Length > 0)
                                            {
                                                UAManagement.Capture.CDocumentData theDriveHeftDocData = null;

                                                // With several documents one becomes the target: the
                                                // one whose WORKING_JOB_ID is "JOBADDFILESORG",
                                                // otherwise the first returned; all other documents'
                                                // pages are appended to it.
                                                if (jobFolderDocs.Length > 1)
                                                {
                                                    theDriveHeftDocData = jobFolderDocs.Where(singleInfo => singleInfo.WORKING_JOB_ID == "JOBADDFILESORG").FirstOrDefault();
                                                    if (theDriveHeftDocData != null)
                                                    {
                                                        // The marker is cleared and saved before the merge
                                                        // so the target no longer carries the job tag.
                                                        theDriveHeftDocData.WORKING_JOB_ID = "";
                                                        UAManagement.Capture.Document.Modify(theDriveHeftDocData, connection);
                                                    }
                                                    else
                                                    {
                                                        theDriveHeftDocData = jobFolderDocs[0];
                                                    }
                                                    // The loop skips the target by ID and moves every
                                                    // page of each other document into it, then deletes
                                                    // that document.
                                                    foreach (UAManagement.Capture.CDocumentData jobFolderDoc in jobFolderDocs)
                                                    {
                                                        if (jobFolderDoc.ID == theDriveHeftDocData.ID)
                                                            continue;
                                                        UAManagement.Capture.PageInfo[] jobFolderDocPageInfos = UAManagement.Capture.Page.GetAllByHeftID(jobFolderDoc.ID, connection);
                                                        // The target's page count is read again for each
                                                        // source document so numbering continues after pages
                                                        // moved in earlier; example: target with 3 pages
                                                        // plus a 2-page document gives POS 4 and 5.
                                                        int? maxPages = UAManagement.Capture.Page.GetAllByHeftID(theDriveHeftDocData.ID, connection)?.Length;
                                                        foreach (UAManagement.Capture.PageInfo thePageInfo in jobFolderDocPageInfos)
                                                        {
                                                            // Incrementing before assigning makes positions
                                                            // start one past the current count rather than
                                                            // reusing the last position.
                                                            maxPages = maxPages + 1;
                                                            thePageInfo.HEFT_ID = theDriveHeftDocData.ID;
                                                            thePageInfo.POS = maxPages.Value;
                                                            UAManagement.Capture.Page.Modify(thePageInfo, connection);
                                                        }
                                                        // The source document row is removed only after all
                                                        // its pages point at the target.
                                                        UAManagement.Capture.Document.Delete(jobFolderDoc, connection);
                                                    }
                                                }
                                                else
                                                {
                                                    theDriveHeftDocData = jobFolderDocs[0];
                                                }

                                                // Error and Interupted both set ERROR_FLAG to 1;
                                                // Completed leaves the flag as the target already
                                                // had it.
                                                if (jobInstanceInfo.Status == JobStatus.Error)
                                                {
                                                    theDriveHeftDocData.ERROR_FLAG = 1;
                                                }
                                                else if (jobInstanceInfo.Status == JobStatus.Interupted)
                                                {
                                                    theDriveHeftDocData.ERROR_FLAG = 1;
                                                }
                                                // One statement moves the target out of the working
                                                // folder into the working document's folder and
                                                // position; the MAPPEN_ID condition limits it to a
                                                // document still inside the working folder. ODBC
                                                // parameters are positional, so the AddWithValue
                                                // order below must match the ? markers.
                                                string sqlUpdateThumbDoc = "UPDATE SYS_DMS_HEFT SET MAPPEN_ID=?, POS=?, ERROR_FLAG = ? WHERE MAPPEN_ID=? AND ID=?";
                                                using (OdbcCommand sqlCommand = new OdbcCommand(sqlUpdateThumbDoc, connection))
                                                {
                                                    sqlCommand.Parameters.AddWithValue("", workingDocDatas[0].MAPPEN_ID);
                                                    sqlCommand.Parameters.AddWithValue("", workingDocDatas[0].POS);
                                                    sqlCommand.Parameters.AddWithValue("", theDriveHeftDocData.ERROR_FLAG);
                                                    sqlCommand.Parameters.AddWithValue("", htWkFolderId);
                                                    sqlCommand.Parameters.AddWithValue("", theDriveHeftDocData.ID);
                                                    sqlCommand.ExecuteNonQuery();
                                                }
                                                // The DROP event for the target is sent together
                                                // with the DELETED event for the working document
                                                // once the job is deleted.
                                                docChangedEventArgsList.Add(new DocChangedEventArgs(CONTAINER_ACTION.DROP, theDriveHeftDocData.ID));//Dokument auf htWkFolderId ist Dokument Drüber "WorkingDocDatas[0].ID"

                                                // The working folder row is removed after its
                                                // document has been moved out.
                                                string sqlDeleteTmpFolder = "DELETE FROM SYS_MAPPEN WHERE ID=?";
                                                using (OdbcCommand sqlCommand = new OdbcCommand(sqlDeleteTmpFolder, connection))
                                                {
                                                    sqlCommand.Parameters.AddWithValue("", htWkFolderId);
                                                    sqlCommand.ExecuteNonQuery();
                                                }

                                                // The working document is deleted because the target
                                                // now occupies its folder and position.
                                                string sqlDeleteTmpFolderDocument = "DELETE FROM SYS_DMS_HEFT WHERE ID = ?";
                                                using (OdbcCommand sqlCommand = new OdbcCommand(sqlDeleteTmpFolderDocument, connection))
                                                {
                                                    sqlCommand.Parameters.AddWithValue("", workingDocDatas[0].ID);
                                                    sqlCommand.ExecuteNonQuery();
                                                }
                                                //Berechnen der Thumb-Document IndexerFields
                                                CCapUDDocument.CompleteIndexFieldsWithDefaults(theDriveHeftDocData.ID, baseSystemContext, UniarchModul.UD_CAPTURE);

                                                // Mandatory fields are checked and the resulting
                                                // state stored only when the 'SBA' setting is not 1;
                                                // the client numbers come from the job instance.
                                                if (noAddfilesJob)
                                                {
                                                    //Prüfen der Pflichtfelder auf Vorhandensein
                                                    DocState targetPflichtfelder;
                                                    ExtendedDocIndex.CapIndexCollection.PruefePflichtfelderUD(theDriveHeftDocData.ID, baseSystemContext, jobInstanceInfo.MandNr, jobInstanceInfo.Kanzlei, jobInstanceInfo.BetriebNr, out targetPflichtfelder);
                                                    DocState.SaveDocState2DB(targetPflichtfelder, theDriveHeftDocData.ID, connection);
                                                }

                                                // If deleting the job fails, the database changes
                                                // made above remain but no event or success pair is
                                                // produced for this document. On success the DELETED
                                                // event for the working document and one
                                                // CONTENT_CHANGED event for its folder are emitted,
                                                // followed by the pair (target ID, job ID).
                                                if (!jobManager.JobDelete(autoJobInfo.WORKING_JOB_ID).Result)
                                                {
                                                    listJobResults.Add(new KeyValuePair<string, string>("FEHLER", "Der Job mit der ID '" + autoJobInfo.WORKING_JOB_ID + "' konnte nicht gelöscht werden!"));
                                                }
                                                else
                                                {
                                                    // Meldung thumb-Document wurde ersetzt
                                                    docChangedEventArgsList.Add(new DocChangedEventArgs(CONTAINER_ACTION.DELETED, workingDocDatas[0].ID));//ThumbWorkingDoc

                                                    // Meldung Folder is changed
                                                    fcea.Add(new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, workingDocDatas[0].MAPPEN_ID, docChangedEventArgsList.ToArray()));

                                                    // CHECK RESULT
                                                    listJobResults.Add(new KeyValuePair<string, string>(theDriveHeftDocData.ID, autoJobInfo.WORKING_JOB_ID));
                                                }
                                            }
                                            else
                                            {
                                                listJobResults.Add(new KeyValuePair<string, string>("FEHLER", "Der Job mit der ID '" + autoJobInfo.WORKING_JOB_ID + "' enthält keine Heftungen!"));
                                            }
                                        }
                                        else if (workingDocDatas.Length > 1)
                                        {
                                            // Several working documents: each document in the job
                                            // folder is handled separately and gets its own folder
                                            // event and result pair.
                                            string htWkFolderId = jobInstanceInfo.FolderID;
                                            List<DocChangedEventArgs> docChangedEventArgsList = new List<DocChangedEventArgs>();

                                            UAManagement.Capture.CDocumentData[] jobFolderDocs = UAManagement.Capture.Document.GetAllByFolderID(htWkFolderId, connection);
                                            if (jobFolderDocs != null && jobFolderDocs.Length > 0)
                                            {
                                                // Job-folder documents without a matching working
                                                // document are left where they are.
                                                foreach (UAManagement.Capture.CDocumentData singleJobDoc in jobFolderDocs)
                                                {
                                                    // Example: job folder holds A and B, working
                                                    // documents W1 (DUPL_ID A) and W2 (DUPL_ID B); A
                                                    // takes W1's folder and position and W1 is deleted,
                                                    // then the same happens for B and W2.
                                                    UAManagement.Capture.CDocumentData theDriveHeftDocData = workingDocDatas.Where(singleInfo => singleJobDoc.ID == singleInfo.DUPL_ID).FirstOrDefault();
                                                    if (theDriveHeftDocData != null)
                                                    {
                                                        // Unlike the single-document case, this update does
                                                        // not write ERROR_FLAG, so the job's final status is
                                                        // not stored on these documents.
                                                        string sqlUpdateThumbDoc = "UPDATE SYS_DMS_HEFT SET MAPPEN_ID=?, POS=? WHERE MAPPEN_ID=? AND ID=?";
                                                        using (OdbcCommand sqlCommand = new OdbcCommand(sqlUpdateThumbDoc, connection))
                                                        {
                                                            sqlCommand.Parameters.AddWithValue("", theDriveHeftDocData.MAPPEN_ID);
                                                            sqlCommand.Parameters.AddWithValue("", theDriveHeftDocData.POS);
                                                            sqlCommand.Parameters.AddWithValue("", htWkFolderId);
                                                            sqlCommand.Parameters.AddWithValue("", singleJobDoc.ID);
                                                            sqlCommand.ExecuteNonQuery();
                                                        }
                                                        docChangedEventArgsList.Add(new DocChangedEventArgs(CONTAINER_ACTION.DROP, singleJobDoc.ID));//Dokument auf htWkFolderId ist Dokument Drüber "WorkingDocDatas[0].ID"

                                                        // This delete is issued again for every matched
                                                        // document; later runs find the working folder row
                                                        // already removed.
                                                        string sqlDeleteTmpFolder = "DELETE FROM SYS_MAPPEN WHERE ID=?";
                                                        using (OdbcCommand sqlCommand = new OdbcCommand(sqlDeleteTmpFolder, connection))
                                                        {
                                                            sqlCommand.Parameters.AddWithValue("", htWkFolderId);
                                                            sqlCommand.ExecuteNonQuery();
                                                        }

                                                        string sqlDeleteTmpFolderDocument = "DELETE FROM SYS_DMS_HEFT WHERE ID = ?";
                                                        using (OdbcCommand sqlCommand = new OdbcCommand(sqlDeleteTmpFolderDocument, connection))
                                                        {
                                                            sqlCommand.Parameters.AddWithValue("", theDriveHeftDocData.ID);
                                                            sqlCommand.ExecuteNonQuery();
                                                        }
                                                        //Berechnen der Thumb-Document IndexerFields
                                                        CCapUDDocument.CompleteIndexFieldsWithDefaults(singleJobDoc.ID, baseSystemContext, UniarchModul.UD_CAPTURE);

                                                        // Same SBA-dependent mandatory-field check as in the
                                                        // single-document case, applied per moved document.
                                                        if (noAddfilesJob)
                                                        {
                                                            //Prüfen der Pflichtfelder auf Vorhandensein
                                                            DocState targetPflichtfelder;
                                                            ExtendedDocIndex.CapIndexCollection.PruefePflichtfelderUD(singleJobDoc.ID, baseSystemContext, jobInstanceInfo.MandNr, jobInstanceInfo.Kanzlei, jobInstanceInfo.BetriebNr, out targetPflichtfelder);
                                                            DocState.SaveDocState2DB(targetPflichtfelder, singleJobDoc.ID, connection);
                                                        }

                                                        // The event for the deleted working document is
                                                        // added before the folder event is built, so each
                                                        // event holds both the DROP and DELETED entries of
                                                        // one pair.
                                                        docChangedEventArgsList.Add(new DocChangedEventArgs(CONTAINER_ACTION.DELETED, theDriveHeftDocData.ID));//ThumbWorkingDoc

                                                        // Meldung Folder is changed
                                                        fcea.Add(new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, theDriveHeftDocData.MAPPEN_ID, docChangedEventArgsList.ToArray()));
                                                        // ToArray has already copied the entries into the
                                                        // event, so clearing the list only prepares it for
                                                        // the next pair.
                                                        docChangedEventArgsList.Clear();

                                                        // CHECK RESULT
                                                        listJobResults.Add(new KeyValuePair<string, string>(singleJobDoc.ID, autoJobInfo.WORKING_JOB_ID));
                                                    }
                                                }
                                                // The job is deleted once after all pairs; on
                                                // success the job archive is updated with status 512
                                                // and a pickup message.
                                                if (!jobManager.JobDelete(autoJobInfo.WORKING_JOB_ID).Result)
                                                {
                                                    listJobResults.Add(new KeyValuePair<string, string>("FEHLER", "Der Job mit der ID '" + autoJobInfo.WORKING_JOB_ID + "' konnte nicht gelöscht werden!"));
                                                }
                                                else
                                                {
                                                    // DateTime.Now.ToString uses the current culture's
                                                    // date format.
                                                    string infoTxtUpdate = $"Automatisch abgeholt am {System.DateTime.Now.ToString()}";
                                                    UAManagement.Jobs.JobArchiv.SetSysJobStatusAndMessage(autoJobInfo.WORKING_JOB_ID, 512, infoTxtUpdate, connection);
                                                }

                                            }
                                            else
                                            {
                                                listJobResults.Add(new KeyValuePair<string, string>("FEHLER", "Der Job mit der ID '" + autoJobInfo.WORKING_JOB_ID + "' enthält keine Heftungen!"));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // No working document for the job ID means there is
                                        // nothing to replace, so only a FEHLER entry is added.
                                        listJobResults.Add(new KeyValuePair<string, string>("FEHLER", $"Das Dokument mit der Working-Job-ID: '{autoJobInfo.WORKING_JOB_ID}' existiert nicht."));
                                    }
                                    #endregion
                                    break;
                                case NodeType.MAPPE:
                                    #region ISNODETYPE==Folder
                                    // Folder jobs work on the original folder tagged with the job
                                    // ID; its documents were processed in the job's working folder
                                    // and are moved back into it.
                                    UAManagement.Capture.FolderInfo workingFolderInfo = UAManagement.Capture.Folder.GetByWorkingJobId(autoJobInfo.WORKING_JOB_ID, connection);
                                    if (workingFolderInfo != null)
                                    {
                                        string htWkFolderId = jobInstanceInfo.FolderID;
                                        List<string> jobFolderDocIds = new List<string>();
                                        // Ordering by POS keeps the collected IDs and the DROP
                                        // events in document order.
                                        string sqlSELECT_Doc = "select ID from SYS_DMS_HEFT where MAPPEN_ID = ? order by POS";
                                        List<DocChangedEventArgs> docChangedEventArgsList = new List<DocChangedEventArgs>();

                                        using (OdbcCommand sqlCommand = new OdbcCommand(sqlSELECT_Doc, connection))
                                        {
                                            sqlCommand.Parameters.AddWithValue("", htWkFolderId);
                                            using (OdbcDataReader Reader = sqlCommand.ExecuteReader())
                                            {
                                                while (Reader.Read())
                                                {
                                                    string docId = Reader["ID"].ToString();
                                                    jobFolderDocIds.Add(docId);
                                                    docChangedEventArgsList.Add(new DocChangedEventArgs(CONTAINER_ACTION.DRAG, docId));
                                                }
                                            }
                                            // The reader has been disposed by its using block, and
                                            // the old parameter is cleared before the command is
                                            // reused with new text and parameters.
                                            sqlCommand.Parameters.Clear();
                                            // All documents move back in one statement, keeping
                                            // their POS values from the working folder.
                                            sqlCommand.CommandText = "update SYS_DMS_HEFT set MAPPEN_ID = ? where MAPPEN_ID = ?";
                                            sqlCommand.Parameters.AddWithValue("", workingFolderInfo.ID);
                                            sqlCommand.Parameters.AddWithValue("", htWkFolderId);
                                            sqlCommand.ExecuteNonQuery();

                                            // Meldung docs are changed
                                            List<DocChangedEventArgs> docChangedEventArgsList2 = new List<DocChangedEventArgs>();
                                            // One DROP event per moved document is bundled into a
                                            // single CONTENT_CHANGED event for the original
                                            // folder.
                                            for (int i = 0; i < jobFolderDocIds.Count; i++)
                                            {
                                                docChangedEventArgsList2.Add(new DocChangedEventArgs(CONTAINER_ACTION.DROP, jobFolderDocIds[i]));
                                            }
                                            fcea.Add(new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, workingFolderInfo.ID, docChangedEventArgsList2.ToArray()));
                                        }

                                        // The folder loses its job tag and is set to FolderType 1;
                                        // Error keeps the existing INFO when the job supplies
                                        // none, Interupted always writes a fixed cancel message.
                                        workingFolderInfo.WORKING_JOB_ID = "";
                                        workingFolderInfo.FolderType = 1;
                                        if (jobInstanceInfo.Status == JobStatus.Error)
                                        {
                                            workingFolderInfo.ERROR_FLAG = 1;
                                            if (!string.IsNullOrEmpty(jobInstanceInfo.Info))
                                                workingFolderInfo.INFO = jobInstanceInfo.Info;
                                        }
                                        else if (jobInstanceInfo.Status == JobStatus.Interupted)
                                        {
                                            workingFolderInfo.ERROR_FLAG = 1;
                                            workingFolderInfo.INFO = "Job-Vorgang wurde abgebrochen.";
                                        }
                                        // The folder is saved before its index defaults are
                                        // completed.
                                        UAManagement.Capture.Folder.Modify(workingFolderInfo, connection);
                                        CCapUDDocument.CompleteIndexFieldsWithDefaults(workingFolderInfo.ID, baseSystemContext, UniarchModul.UD_CAPTURE);

                                        // Mandatory-field checks run only when the 'SBA' setting
                                        // is not 1; module UC uses the UC check without client
                                        // numbers, every other module the UD check with the job's
                                        // client numbers.
                                        foreach (string docId in jobFolderDocIds)
                                        {
                                            // Prüfen der Pflichtfelder auf Vorhandensein
                                            if (noAddfilesJob)
                                            {
                                                if (modul == UniarchModul.UC)
                                                {
                                                    DocState targetPflichtfelder;
                                                    ExtendedDocIndex.CapIndexCollection.PruefePflichtfelderUC(docId, baseSystemContext, out targetPflichtfelder);
                                                    DocState.SaveDocState2DB(targetPflichtfelder, docId, connection);
                                                }
                                                else
                                                {
                                                    DocState targetPflichtfelder;
                                                    ExtendedDocIndex.CapIndexCollection.PruefePflichtfelderUD(docId, baseSystemContext, jobInstanceInfo.MandNr, jobInstanceInfo.Kanzlei, jobInstanceInfo.BetriebNr, out targetPflichtfelder);
                                                    DocState.SaveDocState2DB(targetPflichtfelder, docId, connection);
                                                }
                                            }
                                        }
                                        // The working folder is deleted before the job itself, so
                                        // it is gone even when the job deletion below fails.
                                        string sqlDeleteTmpFolder = "DELETE FROM SYS_MAPPEN WHERE ID=?";
                                        using (OdbcCommand sqlCommand = new OdbcCommand(sqlDeleteTmpFolder, connection))
                                        {
                                            sqlCommand.Parameters.AddWithValue("", htWkFolderId);
                                            sqlCommand.ExecuteNonQuery();
                                        }
                                        // On success the pair is (original folder ID, job ID), and
                                        // the archive update also receives the folder ID.
                                        if (jobManager.JobDelete(autoJobInfo.WORKING_JOB_ID).Result)
                                        {
                                            // CHECK RESULT
                                            listJobResults.Add(new KeyValuePair<string, string>(workingFolderInfo.ID, autoJobInfo.WORKING_JOB_ID));
                                            string infoTxtUpdate = $"Automatisch abgeholt am {System.DateTime.Now.ToString()}";
                                            UAManagement.Jobs.JobArchiv.SetSysJobStatusAndMessage(autoJobInfo.WORKING_JOB_ID, 512, infoTxtUpdate, workingFolderInfo.ID, connection);
                                        }
                                        else
                                        {
                                            listJobResults.Add(new KeyValuePair<string, string>("FEHLER", "Der Job mit der ID '" + autoJobInfo.WORKING_JOB_ID + "' konnte nicht gelöscht werden!"));
                                        }


                                    }
                                    else
                                    {
                                        listJobResults.Add(new KeyValuePair<string, string>("FEHLER", $"Die Mappe mit der Working-Job-ID: '{autoJobInfo.WORKING_JOB_ID}' existiert nicht."));
                                    }
                                    #endregion
                                    break;

                                // Other node types add no result entry.
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Exceptions propagate unchanged; results collected so far are not returned.
                throw;
            }
            outFolderChangedEvents = fcea.ToArray();
            return listJobResults.ToArray();
        }

        /// <summary>
        /// Maps a job type and module to a fixed name string, for example ANALYSE in UD gives
        /// "THUMB_JobName_Analyse_UD". No_AutoJob sets an error with a null result. defaultValue is
        /// non-null only for SAVE_AS in UD. Module/type combinations without a case return the
        /// freshly constructed StringResult untouched.
        /// </summary>
        private static UAManagement.StringResult GetSqlJobParamNameByAutoJobType(AutoJobType autoJobType, UniarchModul modul, out string defaultValue)
        {
            UAManagement.StringResult result = new UAManagement.StringResult();
            // Initialized first so it is assigned on every path, including unmatched modules and
            // types.
            defaultValue = null;
            switch (modul)
            {
                case UniarchModul.UD:
                    switch (autoJobType)
                    {
                        case AutoJobType.No_AutoJob:
                            result.Error = new UAManagement.CManageError("Es wurde kein gültiger AutoJobType angegeben!");
                            result.Result = null;
                            break;
                        case AutoJobType.ANALYSE:
                            result.Error = null;
                            result.Result = "THUMB_JobName_Analyse_UD";
                            break;
                        case AutoJobType.OCR:
                            result.Error = null;
                            result.Result = "THUMB_JobName_OCR_UD";
                            break;
                        case AutoJobType.ARCHIVIEREN:
                            result.Error = null;
                            result.Result = "THUMB_JobName_Archiving_UD";
                            break;
                        case AutoJobType.DATEN_EXTRAKTION:
                            result.Error = null;
                            result.Result = "THUMB_JobName_Datenextraktion_UD";
                            break;
                        case AutoJobType.ADD_PAGES:
                            result.Error = null;
                            result.Result = "THUMB_JobName_AddFiles_UD";
                            break;
                        case AutoJobType.CREATE_XML_EXPORT:
                            result.Error = null;
                            result.Result = "THUMB_JobName_XML_Export_UD";
                            break;
                        case AutoJobType.SAVE_AS:
                            result.Error = null;
                            result.Result = "THUMB_JobName_Save_As_UD";
                            // Only the UD SAVE_AS mapping supplies a default value; the UC SAVE_AS
                            // case leaves it null.
                            defaultValue = "SystemJobWithoutDelete";
                            break;
                    }
                    break;
                // The UC cases mirror UD with the suffix "_UC".
                case UniarchModul.UC:
                    switch (autoJobType)
                    {
                        case AutoJobType.No_AutoJob:
                            result.Error = new UAManagement.CManageError("Es wurde kein gültiger AutoJobType angegeben!");
                            result.Result = null;
                            break;
                        case AutoJobType.ANALYSE:
                            result.Error = null;
                            result.Result = "THUMB_JobName_Analyse_UC";
                            break;
                        case AutoJobType.OCR:
                            result.Error = null;
                            result.Result = "THUMB_JobName_OCR_UC";
                            break;
                        case AutoJobType.ARCHIVIEREN:
                            result.Error = null;
                            result.Result = "THUMB_JobName_Archiving_UC";
                            break;
                        case AutoJobType.DATEN_EXTRAKTION:
                            result.Error = null;
                            result.Result = "THUMB_JobName_Datenextraktion_UC";
                            break;
                        case AutoJobType.ADD_PAGES:
                            result.Error = null;
                            result.Result = "THUMB_JobName_AddFiles_UC";
                            break;
                        case AutoJobType.CREATE_XML_EXPORT:
                            result.Error = null;
                            result.Result = "THUMB_JobName_XML_Export_UC";
                            break;
                        case AutoJobType.SAVE_AS:
                            result.Error = null;
                            result.Result = "THUMB_JobName_Save_As_UC";
                            break;
                    }
                    break;
            }
            return result;
        }
        #region IStackItem-Schnittstelle
        /// <summary>
        /// Starts an automatic job for one document or folder of this stack and returns (NEW_ID,
        /// JOB_ID) on success or ("FEHLER", message) on failure. Folders cannot be archived, and
        /// SEITE or STAPEL targets are never searched, so they always end in the not-found message.
        /// </summary>
        public KeyValuePair<string, string> StartAutoJobFunktion(string sAffectedID, NodeType nodeType, AutoJobType jobType)
        {
            // This combination is rejected before any search or state change.
            if (nodeType == NodeType.MAPPE && jobType == AutoJobType.ARCHIVIEREN)
                return new KeyValuePair<string, string>("FEHLER", $"Nicht unterstützte NodeType:{nodeType.ToString()} zu übergebenen JobType : 'AutoJobType.ARCHIVIEREN' ");

            #region GetObject

            CFolder subCapFolder = null;
            CCapUDDocument subCapDoc = null;       
            bool bObjectFound = false;
            // The search sets subCapFolder, subCapDoc and bObjectFound; the later steps rely on
            // them being set together.
            switch (nodeType)
            {
                case NodeType.SEITE:
                    break;
                case NodeType.HEFTUNG:
                    // The break leaves only the inner loop, so the outer loop keeps scanning the
                    // remaining folders after a match.
                    foreach (CFolder tmpSingleFolderInfo in ItemCollection)
                    {
                        foreach (CCapUDDocument tmpSingleDoc in tmpSingleFolderInfo.ItemCollection)
                        {
                            if (tmpSingleDoc.Guid == sAffectedID)
                            {
                                subCapFolder = tmpSingleFolderInfo;
                                subCapDoc = tmpSingleDoc;
                                bObjectFound = true;
                                // If the document is the active one, both active IDs are cleared
                                // so the stack manager no longer points at an item about to be
                                // replaced.
                                if (this.StackManager.ActiveDocumentUid == sAffectedID)
                                {
                                    this.StackManager.ActiveFolderUid = "";
                                    this.StackManager.ActiveDocumentUid = "";
                                }
                                break;
                            }
                        }
                    }
                    break;
                case NodeType.MAPPE:
                    // Folder matching compares the folder's own Guid; the folder's documents are
                    // not searched.
                    foreach (CFolder singleFolderInfo in ItemCollection)
                    {
                        if (singleFolderInfo.Guid == sAffectedID)
                        {
                            subCapFolder = singleFolderInfo;
                            bObjectFound = true;
                            // Clearing the active folder also clears the active document, since
                            // that document may lie in this folder.
                            if (this.StackManager.ActiveFolderUid == sAffectedID)
                            {
                                this.StackManager.ActiveFolderUid = "";
                                this.StackManager.ActiveDocumentUid = "";
                            }
                            break;
                        }
                    }
                    break;
                case NodeType.STAPEL:
                    break;
            }
            #endregion

            if (bObjectFound)
            {

                FolderChangedEventArgs[] childFolderChangedEvents = new FolderChangedEventArgs[] { };
                // The stack's own Guid, user short name, client number and module are passed along
                // with the target; childFolderChangedEvents receives the events from StartAutoJob
                // through the out parameter.
                CStartAutoJobResult startAutoJobResult = StartAutoJob(
                    this.Guid,
                    this.UserContext.Data.StrKuerzel
                    , this.MandantContext.Data.MandantNr
                    ,this.Modul
                    , sAffectedID
                    , nodeType
                    , jobType
                    , this.SystemContext.Data.GetBaseSystemContext(),
                    out childFolderChangedEvents 
                    ,null
                    ,null

                );
                // A started job is recorded with the node type and job ID, the two fields
                // RefreshWorkingAutoJobs reads from each AutoJobInfo.
                if (startAutoJobResult.Error == null)
                {

                    _ListWorkingAutoJobsFunc.Add(new UAManagement.Jobs.AutoJobInfo
                    {
                        NODE_TYPE = nodeType,
                        WORKING_JOB_ID = startAutoJobResult.JOB_ID
                    });
                    KeyValuePair<string, string> tmpRes;
                    switch (nodeType)
                    {
                        // The document is swapped for a job dummy carrying NEW_ID and JOB_ID.
                        // While the stack is updating, the events are queued under a lock instead
                        // of raised; SuspressMessage suppresses them in both cases.
                        case NodeType.HEFTUNG:
                            //Das Dok im Temp-Folder mit DOC-Info ersetzen


                            subCapFolder.ChangeDocToJobDocDummy(subCapDoc, startAutoJobResult.NEW_ID, startAutoJobResult.JOB_ID);

                            // Meldung Folder is changed
                            tmpRes = new KeyValuePair<string, string>(startAutoJobResult.NEW_ID, startAutoJobResult.JOB_ID);
                            if (!this.Updating)
                            {
                                //Meldung dass ein folder bearbeitet wurde
                                if (!this.SuspressMessage)
                                    this.OnStackModified(new StackChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, this.Guid, childFolderChangedEvents));
                            }
                            else
                            {
                                //Save-Vorgang laüft noch
                                if(!this.SuspressMessage)
                                    this.AddFolderChangedEventArgsWithLock(childFolderChangedEvents);
                            }
                            break;
                        // The folder is switched to its job-working state and no event is raised
                        // for it here.
                        case NodeType.MAPPE:
                            //Die Folder mit JOB-Info ersetzen
                            subCapFolder.ChengeToJobWorkingType(startAutoJobResult.JOB_ID);

                            // Meldung rufe ich dort nicht auf 
                            tmpRes = new KeyValuePair<string, string>(startAutoJobResult.NEW_ID, startAutoJobResult.JOB_ID);
                            break;
                        // SEITE and STAPEL never reach this switch, because bObjectFound stays false
                        // for them.
                        case NodeType.SEITE:
                        case NodeType.STAPEL:
                        default:
                            tmpRes = new KeyValuePair<string, string>("FEHLER", string.Format("Nicht unterstützte NodeType:{0}", nodeType.ToString()));
                            break;
                    }

                    return tmpRes;
                }
                else
                {
                    // A failed start records nothing in _ListWorkingAutoJobsFunc and changes no
                    // item; the job's error text is returned.
                    return new KeyValuePair<string, string>("FEHLER", startAutoJobResult.Error.ErrorMsg);
                }
            }
            else
            {
                // "Das Object" remains the name for STAPEL and any other type.
                string sNodeName = @"Das Object";
                // Picks the noun for the not-found message from the node type.
                switch (nodeType)
                {
                    case NodeType.SEITE:
                        sNodeName = @"Die Seite";
                        break;
                    case NodeType.HEFTUNG:
                        sNodeName = @"Das Dokument";
                        break;
                    case NodeType.MAPPE:
                        sNodeName = @"Die Mappe";
                        break;
                    case NodeType.STAPEL:
                        break;
                }
                // The message names the stack by Name and Guid so the missing ID can be located.
                return new KeyValuePair<string, string>("FEHLER", string.Format("{0} mit GUID:{1} existiert nicht in Stappel '{2}({3})'. ", sNodeName, sAffectedID, this.Name, this.Guid));
            }
        }

        /// <summary>
        /// Returns the CHAR_WERT of the SYSPARA_ row with the given NAME, or "" when no row exists;
        /// each call opens and disposes its own connection.
        /// </summary>
        private static string GetJobNameBySystemContextParameter(UAManagement.Context.CBaseSystemContext baseSystemContext, string sSQL_ParamName)
        {
            string sName = "";
            using (OdbcConnection conn = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
            {
                conn.Open();
                using (OdbcCommand cmd = new OdbcCommand("select CHAR_WERT from  SYSPARA_ where NAME =?", conn))
                {
                    // The name is bound as a positional ODBC parameter rather than concatenated
                    // into the SQL text.
                    cmd.Parameters.AddWithValue("", sSQL_ParamName);
                    using (OdbcDataReader Reader = cmd.ExecuteReader())
                    {
                        // Only the first matching row is read; further rows with the same NAME are
                        // ignored.
                        if (Reader.Read())
                        {
                            sName = Reader["CHAR_WERT"].ToString();
                        }
                    }
                }
            }
            return sName;
        }

        #endregion
    }
}
