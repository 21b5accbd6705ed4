/*
 * Fetches a set of jobs, given as job ID to folder ID pairs, into capture stacks and then makes
 * the stack that took the first routed job the active one. A first pass over one ODBC connection
 * reads each job's info and places the job into a bucket, which pairs a target stack with the jobs
 * meant for it. Folder and document jobs are handled differently: they are deleted on the job
 * server right away, and their SYS_DMS_HEFT and SYS_MAPPEN rows are rewired. A second pass calls
 * FetchJobEntry once per filled bucket and updates the dirty counts of stacks the user is not
 * viewing. Routing depends on the server type, the job markers, the module's WorkflowStorageOption
 * and XRHelper.ContainsXRechnung, and every failure is reported in a message box.
 */
using Infragistics.Win.UltraWinStatusBar;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;

using System.Drawing.Printing;
using System.Data.Common;
using CefSharp.DevTools.FedCm;
using common_cs;
using common_cs.Workflow;
using common_cs.WFJobManagment;
using CapInstance;
using SLPlugins;
using Dralalio.Common;
using Dralalio.Common.Extensions;
using Dralalio.DocumentServices;
using Dralalio.DocumentServices.XML;
using Dralalio.FTS2.FTSClient;
using Dralalio.UACommon;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.Extensions;

using UAAnnotationViewerCtrl;
using UAAnoConverter;
using UAApi;
using UACAP.ImageCapture2020;
using UADataUICtrl;
using UADataUICtrlHelpers;
using UADMArch;
using UAInstanceCommon;
using UAInstanceServer.ManagementDocManager;
using UAJournalApp;
using UAManagement;
using UAManagement.Capture;
using static UAManagement.Capture.Stapel;
using UAManagement.Jobs;
using UAManagement.Progress;
using UAManagement.Searching;
using UASearchMask;
using UASearchMask.EasySearch;
using UASearchMask.FieldData;
using UASearchMask.Template;
using UAUMInfoProvider;
using UADralaLioUD;
using UADralaLioUDV2020HelperCtrl;
using UAUtils.Patterns;
using UCCommonGuiModule.Account.Structs;
using UCCommonGuiModule.CodeView;
using UCCommonGuiModule.UserSettingsManager;
using UCCommonGuiModule.UserSettingsManager.Structs;
using UDInstance;
using DralaLio.QRCode.Wrapper;
using UABackgroundServices.ServiceContracts.WinForm;
using DAO;
using DocumentViewer;
using static UAUMInfoProvider.UserManager;
using UAManagement.Enums;
using Dralalio.DB.REFITEMS;
using Dralalio.Common.Cap;
using UAApi.views.helpers;
using Dralalio.UACommonUD.CapSearchMaskIdx;
using UAApi.UAManagementHelpers.DB.Extensions;
using static UAManagement.Jobs.IFBStapel;
using UAManagement2025.ImageCapture;
using UABackgroundServices.UI.Dialogs;
using UADataUICtrl.UADataUICtrlHelpers.WinForm;
using UABackgroundServices.ServiceContracts.TaskAssignments;
using Dralalio.DralalioXmlFiles.XML;
using UAUMAppServerCenterUI.AppServer;
using UAUMAppServerCenterUI;
using UCCommonGuiModule.UserSettingsManager.Type4.Master;
using UCCommonGuiModule.UserSettingsManager.ViewSet;
using UASearchMaskCtrl;
using UASearchMask.SearchViewer;
using UASearchMask.Print;
using Dralalio.DB;
using Dralalio.DB.Extensions;
using Dralalio.DB.Generics;
using UASearchMask.SearchData;
using UASearch.HistoryHandling;
using UAManagement.Api_Management;
using UAManagement.Api_Management.Structs;
using UAManagement.Api_Management.Providers.Datev;
using Dralalio.Common.Components.Settings;
namespace Dralalio
{
    public partial class UDInstance
    {
        /// <summary>
        /// Keys of e.DicJobFolderID are job IDs passed to GetJobInfo, JobDelete and the
        /// WORKING_JOB_ID queries, and values are used as folder IDs. e.CollectingFolder is
        /// forwarded to every FetchJobEntry call and, when not blank, also becomes the folder made
        /// active at the end. The return value is the stack that received the first routed job. It
        /// is null when no job was routed, when a stack could not be created, or when FetchJobEntry
        /// returned -1, -2 or -3. After a caught exception it is whatever had been set before the
        /// exception.
        /// </summary>
        private Dralalio.UACommonUD.CStack HandleFetchJobEntrys(Dralalio.Common.CJobFetchEntryEventArgs e)
        {
            // Set only together with firstFolderId, at the first moment a job lands in a bucket
            // whose stack is known. It stays null when every job was a folder or document job, was
            // skipped, or was rejected by the separate-stack check.
            Dralalio.UACommonUD.CStack fetchJobEntryStack = null;
            // Collects one German text per job that the separate-stack check refuses. The list is
            // shown after the try block, so it appears even when an exception ended the loop
            // early. It is not shown when one of the return null paths leaves the method first.
            List<string> errorList = new List<string>();

            try
            {
                // The storage option is picked by module. Any Modul other than UD or UC leaves it
                // null, and then every approve-server job is skipped further down.
                WorkflowStorageOption workflowStorageOption = null;
                switch (Modul)
                {
                    case UniarchModul.UD: workflowStorageOption = UserContext.Data.WorkflowStorageOptionTypUD; break;
                    case UniarchModul.UC: workflowStorageOption = UserContext.Data.WorkflowStorageOptionTypUC; break;
                }

                // Six fixed buckets. Approved, rejected, interrupted and error are filled only by
                // the WorkflowStorageTypeMultiEx branch, one per completion state. jobExist holds
                // jobs for the current mandant's standard stack. current holds jobs for the stack
                // that is current when the job is read. Every job in a bucket reaches its stack in
                // a single FetchJobEntry call in the second pass.
                JobEventArgsToStack approvedJobEventArgsToStack = new JobEventArgsToStack();
                JobEventArgsToStack rejectedJobEventArgsToStack = new JobEventArgsToStack();
                JobEventArgsToStack errorJobEventArgsToStack = new JobEventArgsToStack();
                JobEventArgsToStack interuptedJobEventArgsToStack = new JobEventArgsToStack();
                JobEventArgsToStack jobExistEventArgsToStack = new JobEventArgsToStack();
                JobEventArgsToStack currentEventArgsToStack = new JobEventArgsToStack();

                // Only XRApprovedContainerName is checked. When it is blank, all four
                // separate-stack container names are set to the same literal "E-Rechnung", so
                // separate-stack jobs of every status resolve to one container name unless the
                // option already names its own containers.
                if (workflowStorageOption != null && string.IsNullOrWhiteSpace(workflowStorageOption.XRApprovedContainerName))
                {
                    workflowStorageOption.XRApprovedContainerName = "E-Rechnung";
                    workflowStorageOption.XRRejectedContainerName = "E-Rechnung";
                    workflowStorageOption.XRInteruptedContainerName = "E-Rechnung";
                    workflowStorageOption.XRErrorContainerName = "E-Rechnung";
                }

                // Holds one bucket per container name for separate-stack jobs. A bucket is found
                // again by its stack's name, so jobs of the same status share one bucket and one
                // FetchJobEntry call, while different statuses add new entries.
                List<JobEventArgsToStack> jobEventArgsToStackList = new List<JobEventArgsToStack>();

                // Job info is read through the open connection handed to each GetJobInfo call, not
                // through a connection of its own.
                DBJobStore jobStore = new DBJobStore(_SystemContext);

                // init job arguments
                approvedJobEventArgsToStack.JobArgs = new Dictionary<string, string>();
                rejectedJobEventArgsToStack.JobArgs = new Dictionary<string, string>();
                jobExistEventArgsToStack.JobArgs = new Dictionary<string, string>();
                interuptedJobEventArgsToStack.JobArgs = new Dictionary<string, string>();
                errorJobEventArgsToStack.JobArgs = new Dictionary<string, string>();
                currentEventArgsToStack.JobArgs = new Dictionary<string, string>();

                // An empty string marks that no job has been routed yet. Every routing branch
                // tests it with IsNullOrWhiteSpace and, on the first hit, stores the job's folder
                // ID and sets fetchJobEntryStack. As a result, the first routed job in dictionary
                // order decides which stack and folder become active.
                string firstFolderId = string.Empty;
                // This connection is used for classification, the job-server row updates and
                // automatic stack creation. It is disposed before the second pass opens its own
                // connection for the document counts.
                using (OdbcConnection odbcConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    odbcConnection.Open();

                    foreach (KeyValuePair<string, string> dicJob in e.DicJobFolderID)
                    {
                        #region check job anonymus type ...

                        // The job info decides the route. Workflow-server jobs go through the
                        // workflow storage options. All other jobs are either original capture
                        // jobs or folder and document jobs.
                        JSJobInfo jOBInfo = jobStore.GetJobInfo(dicJob.Key, odbcConnection);

                        // Jobs from any server type other than the approve server count either as
                        // original capture jobs or as folder and document jobs, and do not depend
                        // on the workflow storage option.
                        if (jOBInfo.SERVERTYP != UAManagement.Server.WCFServerType.WCFApproveServer)
                        {
                            // This check uses the FolderID stored in the job info. The
                            // approve-server branch below checks the dictionary value instead.
                            bool isXR = XRHelper.ContainsXRechnung(dicJob.Key, jOBInfo.FolderID, odbcConnection, _SystemContext.Data.DBContext.DbType);

                            // original job ...
                            if (!jOBInfo.Info.Contains(AutoJobTypHelper.CAP_JOB_INFO_MARKER) && jOBInfo.AUTO_JOB_TYPE == 0)
                            {
                                // The current stack is read again for every original job, and the
                                // bucket keeps whichever stack was assigned last.
                                currentEventArgsToStack.Stack = _StapelManager.GetCurrentStack();
                                // With separate stacks enabled, a job flagged by ContainsXRechnung
                                // needs a current stack of type StackTypes.XR, and an unflagged
                                // job needs a current stack of any other type. On a mismatch, a
                                // message naming the job (the NEXTWORKFLOW file name without
                                // extension) and its sender is added, and continue drops the job.
                                // A dropped job is neither fetched nor counted as the first job.
                                // For example, a flagged job arriving while a standard stack is
                                // current gets the "kann nur in einen E-Rechnung Stapel abgeholt
                                // werden" text.
                                if (_UserContext.Data.XRechnungInSeperateStack)
                                {
                                    if (isXR && currentEventArgsToStack.Stack.StackType != StackTypes.XR)
                                    {
                                        errorList.Add($"Job: { Path.GetFileNameWithoutExtension(jOBInfo.NEXTWORKFLOW)}\r\nAbsender: {jOBInfo.UserId}\r\nGrund: Job beinhaltet E-Rechnungen und kann nur in einen E-Rechnung Stapel abgeholt werden.");
                                        isXR = true;
                                        continue;
                                    }
                                    else if (!isXR && currentEventArgsToStack.Stack.StackType == StackTypes.XR)
                                    {
                                        errorList.Add($"Job: { Path.GetFileNameWithoutExtension(jOBInfo.NEXTWORKFLOW)}\r\nAbsender: {jOBInfo.UserId}\r\nGrund: Job beinhaltet keine E-Rechnungen und kann nicht in einen E-Rechnung Stapel abgeholt werden.");
                                        continue;
                                    }
                                    else
                                        currentEventArgsToStack.JobArgs.Add(dicJob.Key, dicJob.Value);
                                }
                                else
                                    currentEventArgsToStack.JobArgs.Add(dicJob.Key, dicJob.Value);

                                // The first original job that was accepted makes the current stack
                                // and its folder the candidates for activation at the end.
                                if (string.IsNullOrWhiteSpace(firstFolderId))
                                {
                                    firstFolderId = dicJob.Value;
                                    fetchJobEntryStack = currentEventArgsToStack.Stack;
                                }
                            }
                            else
                            {
                                #region Mappenjob, Job bzw. AutoJobs for all ...

                                // Jobdaten und zugehöriges Dokument in einem Rutsch löschen
                                UAManagement.Server.ServerInfo serverInfo = Dralalio.UACommonUD.UAWCF.GetServerInfo(_SystemContext.Data.DBContext.ConnStrUD, UAManagement.Server.WCFServerType.WCFJobServer, _SystemContext.Data.DBContext.DbType);
                                // The job server's connection data is looked up in the UD
                                // database, and a UAWCF client is built from it to check that the
                                // server is reachable.
                                Dralalio.UACommonUD.UAWCF uaWCF = new Dralalio.UACommonUD.UAWCF(serverInfo);

                                // Both throws are caught by the outer catch. This ends the whole
                                // fetch: jobs already placed in buckets are never handed to
                                // FetchJobEntry, and jobs already deleted on the server stay
                                // deleted.
                                if (!uaWCF.IsAlive)
                                    throw new Exception("Es ist ein Problem beim Zugriff auf den Server aufgetreten.");
                                if (uaWCF.IsShutDown)
                                    throw new Exception("Der JobServer wird momentan heruntergefahren, bitte versuchen Sie es zu einem späteren Zeitpunkt erneut.");
                                // All deletions in this branch go through this manager, which is
                                // built from the same job-server info.
                                JobManager uniarchJobManager = new JobManager(serverInfo);

                                string strSql = "";
                                bool folderJob = false;

                                // A job counts as a folder job when its info carries the folder
                                // marker, or when it is an auto job whose container type is
                                // Folder. Every other job in this branch is treated as a document
                                // job, and its working row is looked up in SYS_DMS_HEFT instead of
                                // SYS_MAPPEN.
                                if (jOBInfo.Info.Contains(AutoJobTypHelper.CAP_JOB_INFO_MARKER_FOLDER) || (jOBInfo.AUTO_JOB_TYPE != 0 && jOBInfo.AUTO_JOB_CONTAINER_TYPE == JobContainerTyp.Folder))
                                {
                                    strSql = "select ID from SYS_MAPPEN where WORKING_JOB_ID = ?";
                                    folderJob = true;
                                }
                                else
                                {
                                    strSql = "select ID from SYS_DMS_HEFT where WORKING_JOB_ID = ?";
                                }

                                // One command is reused for the lookup and, for folder jobs, for
                                // both updates. ODBC binds positional ? placeholders in the order
                                // parameters are added, which is why the names are empty and the
                                // Clear calls come before each new statement.
                                using (OdbcCommand command = new OdbcCommand(strSql, odbcConnection))
                                {
                                    command.Parameters.Clear();
                                    command.Parameters.AddWithValue("", dicJob.Key);

                                    string id = "";
                                    using (OdbcDataReader reader = command.ExecuteReader())
                                    {
                                        // Only the first matching row is read. If no row carries
                                        // this WORKING_JOB_ID, id stays empty, and the updates
                                        // below then target MAPPEN_ID and ID values of "".
                                        if (reader.Read())
                                        {
                                            id = reader["ID"].ToString();
                                        }
                                    }

                                    if (folderJob)
                                    {
                                        // .Result blocks the calling thread until the server
                                        // answers. The database is changed only when the deletion
                                        // reports true; when it reports false, the rows are left
                                        // as they are and no message is shown.
                                        if (uniarchJobManager.JobDelete(dicJob.Key).Result)
                                        {
                                            command.Parameters.Clear();

                                            // Moves every document of the dictionary folder into
                                            // the working folder found above. Example: if the
                                            // lookup gave id "M2" and dicJob.Value is "M1", every
                                            // SYS_DMS_HEFT row with MAPPEN_ID "M1" is changed to
                                            // "M2".
                                            command.CommandText = "update SYS_DMS_HEFT set MAPPEN_ID = ? where MAPPEN_ID = ?";

                                            command.Parameters.AddWithValue("", id);
                                            command.Parameters.AddWithValue("", dicJob.Value);
                                            command.ExecuteNonQuery();

                                            //Mappe freigeben
                                            command.Parameters.Clear();
                                            // Releases the folder. Clearing WORKING_JOB_ID and
                                            // setting the folder type to NORMAL makes it free
                                            // again for the next workflow.
                                            command.CommandText = "update SYS_MAPPEN set WORKING_JOB_ID = '', FOLDERTYPE = ?  where ID = ?";
                                            // The enum is passed as its int value because the
                                            // command binds the folder type as a plain number.
                                            command.Parameters.AddWithValue("", (int)FolderTypes.NORMAL);
                                            command.Parameters.AddWithValue("", id);
                                            command.ExecuteNonQuery();
                                        }
                                    }
                                    else
                                    {
                                        // The document rows whose working job is this job. A null
                                        // result skips the deletion and every row change for this
                                        // job.
                                        UAManagement.Capture.CDocumentData[] docData = UAManagement.Capture.Document.GetByWorkingJobId(dicJob.Key, odbcConnection);
                                        if (docData != null)
                                        {
                                            string folderId = dicJob.Value;
                                            // As in the folder case, rows are changed only after
                                            // the server confirms the job was deleted.
                                            if (uniarchJobManager.JobDelete(dicJob.Key).Result)
                                            {
                                                // Documents currently in the dictionary folder. Only
                                                // the first element is used, so when the folder
                                                // holds several documents, the rest are left where
                                                // they are.
                                                UAManagement.Capture.CDocumentData[] currentDocId = UAManagement.Capture.Document.GetAllByFolderID(folderId, odbcConnection);
                                                if (currentDocId != null && currentDocId.Length > 0)
                                                {
                                                    UAManagement.Capture.CDocumentData dbDocumentData = currentDocId[0];

                                                    #region update SYS_DMS_HEFT with new SYS_MAPPEN.ID
                                                    // Re-points that first document to the folder of the
                                                    // working document. The extra MAPPEN_ID=? condition
                                                    // makes the update touch the row only while it still
                                                    // sits in folderId. Example: working document in
                                                    // "M7", folderId "M1", first document "D3" gives
                                                    // D3.MAPPEN_ID = "M7".
                                                    using (OdbcCommand command2 = new OdbcCommand("UPDATE SYS_DMS_HEFT SET MAPPEN_ID=? WHERE MAPPEN_ID=? AND ID=?", odbcConnection))
                                                    {
                                                        command2.Parameters.AddWithValue("", docData[0].MAPPEN_ID);
                                                        command2.Parameters.AddWithValue("", folderId);
                                                        command2.Parameters.AddWithValue("", dbDocumentData.ID);
                                                        command2.ExecuteNonQuery();
                                                    }

                                                    #endregion

                                                    #region delete account entries ...

                                                    // Removes the working document row itself,
                                                    // docData[0].ID. Jobs handled in this branch never
                                                    // enter a bucket, so they do not set firstFolderId
                                                    // or fetchJobEntryStack.
                                                    using (OdbcCommand command3 = new OdbcCommand("DELETE FROM SYS_DMS_HEFT WHERE ID = ?", odbcConnection))
                                                    {
                                                        command3.Parameters.AddWithValue("", docData[0].ID);
                                                        command3.ExecuteNonQuery();
                                                    }
                                                    #endregion
                                                }
                                            }
                                        }
                                    }
                                }

                                #endregion

                            }
                        }
                        else
                        {
                            // Approve-server jobs need a storage option to pick a destination.
                            // Without one, the job is neither fetched nor reported.
                            if (workflowStorageOption == null)
                                continue;

                            // Storage types other than the three cases below leave the job
                            // unrouted.
                            switch (workflowStorageOption.WorkflowStorageType)
                            {
                                case WorkflowStorageOption.WorkflowStorageTypes.WorkflowStorageTypeSingle:

                                    #region WorkflowStorageTypeSingle

                                    // Here the flag is computed with the dictionary's folder ID
                                    // rather than the job info's FolderID.
                                    bool isSingleXR = XRHelper.ContainsXRechnung(dicJob.Key, dicJob.Value, odbcConnection, _SystemContext.Data.DBContext.DbType);
                                    // The separate-stack setting is read through the stack
                                    // manager's user context here, while the container name call
                                    // below reads it from _UserContext.
                                    if (isSingleXR && _StapelManager.UserContext.Data.XRechnungInSeperateStack)
                                    {
                                        // The container name is derived from the job status, the
                                        // workflow completion status, the storage option and the
                                        // flag. The bucket for that name is reused when one
                                        // exists.
                                        string sStackNameToFindSingle = WorkflowStorageContainer.GetWorkflowContainer((common_cs.JobStatus)jOBInfo.Status, jOBInfo.WFCOMPLETEDSTATUS, workflowStorageOption, isSingleXR, _UserContext.Data.XRechnungInSeperateStack);
                                        JobEventArgsToStack singleStaktToStackXR = null;
                                        // Buckets are matched by the name of their stack. A bucket
                                        // added for a name with no existing stack gets its stack
                                        // assigned by the creation step below in the same
                                        // iteration.
                                        var singleStakIndex = jobEventArgsToStackList.FindIndex(s => s.Stack.Name == sStackNameToFindSingle);
                                        if (singleStakIndex == -1)
                                        {
                                            singleStaktToStackXR = new JobEventArgsToStack();
                                            singleStaktToStackXR.AllowCount4DirtyFlag = false;
                                            singleStaktToStackXR.JobArgs = new Dictionary<string, string>();
                                            // Linear search of all loaded stacks, stopping at the
                                            // first name match. The first-job marking happens here
                                            // only when the stack already exists.
                                            foreach (CStack item in _StapelManager.ItemCollection)
                                            {
                                                if (item.Name == sStackNameToFindSingle)
                                                {
                                                    singleStaktToStackXR.Stack = item;
                                                    if (!string.IsNullOrWhiteSpace(firstFolderId))
                                                        break;
                                                    else
                                                    {
                                                        firstFolderId = dicJob.Value;
                                                        fetchJobEntryStack = singleStaktToStackXR.Stack;
                                                        break;
                                                    }
                                                }
                                            }
                                            // The bucket is added even when no stack with that
                                            // name exists yet, so the following Add and creation
                                            // steps work on the listed instance.
                                            jobEventArgsToStackList.Add(singleStaktToStackXR);
                                        }
                                        else singleStaktToStackXR = jobEventArgsToStackList[singleStakIndex];

                                        singleStaktToStackXR.JobArgs.Add(dicJob.Key, dicJob.Value);
                                        // Creates a stack of type StackTypes.XR with the container
                                        // name, using the user's short name, the module and the
                                        // mandant data, only when no existing stack matched. A
                                        // null result shows a message and returns null. Nothing is
                                        // fetched in that case, but job-server deletions made for
                                        // earlier jobs remain.
                                        if (singleStaktToStackXR.Stack == null && singleStaktToStackXR.JobArgs.Count > 0)
                                        {

                                            var singleStack = WorkflowStorageContainer.CreateStackWorkflowStorageOption(workflowStorageOption, sStackNameToFindSingle, _UserContext.Data.StrKuerzel, (int)_StapelManager.Modul, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr, _StapelManager, odbcConnection, StackTypes.XR);

                                            if (singleStack == null)
                                            {
                                                MessageBox.Show(string.Format("Fehler beim automatischem Erstellen des Stapels : {0}", workflowStorageOption.InteruptedContainerName), "Stapel erstellen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                return null;
                                            }
                                            singleStaktToStackXR.Stack = singleStack;

                                            if (string.IsNullOrWhiteSpace(firstFolderId))
                                            {
                                                firstFolderId = dicJob.Value;
                                                fetchJobEntryStack = singleStaktToStackXR.Stack;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // In the Single type, jobs without the flag normally go
                                        // into the current stack, and AllowCount4DirtyFlag is
                                        // cleared for the current bucket.
                                        var tmpStack = _StapelManager.GetCurrentStack();
                                        currentEventArgsToStack.AllowCount4DirtyFlag = false;
                                        // When the current stack is of type StackTypes.XR, an
                                        // unflagged job is redirected to the current mandant's
                                        // standard stack through the jobExist bucket. This way it
                                        // never lands in a separate-stack container.
                                        if (tmpStack.StackType == StackTypes.XR)
                                        {
                                            var tmpStackName = WorkflowStorageContainer.GetWorkflowContainer((common_cs.JobStatus)jOBInfo.Status, jOBInfo.WFCOMPLETEDSTATUS, workflowStorageOption, isSingleXR, _UserContext.Data.XRechnungInSeperateStack);
                                            jobExistEventArgsToStack.AllowCount4DirtyFlag = false;
                                            jobExistEventArgsToStack.Stack = _StapelManager.GetStandardStackFromCurrentMandant();
                                            jobExistEventArgsToStack.JobArgs.Add(dicJob.Key, dicJob.Value);
                                            if (string.IsNullOrWhiteSpace(firstFolderId))
                                            {
                                                firstFolderId = dicJob.Value;
                                                fetchJobEntryStack = jobExistEventArgsToStack.Stack;
                                            }
                                        }
                                        else
                                        {
                                            currentEventArgsToStack.Stack = tmpStack;

                                            currentEventArgsToStack.JobArgs.Add(dicJob.Key, dicJob.Value);
                                        }
                                    }

                                    // Covers a first job routed into the current bucket, which has
                                    // no marking of its own.
                                    if (string.IsNullOrWhiteSpace(firstFolderId))
                                    {
                                        firstFolderId = dicJob.Value;
                                        fetchJobEntryStack = currentEventArgsToStack.Stack;
                                    }

                                    #endregion

                                    break;

                                case WorkflowStorageOption.WorkflowStorageTypes.WorkflowStorageTypeMulti:


                                    #region WorkflowStorageTypeMulti

                                    // The Multi type handles flagged jobs the same way as Single.
                                    // Every other job goes to the current mandant's standard
                                    // stack, whatever the current stack is.
                                    bool isMultiXR = XRHelper.ContainsXRechnung(dicJob.Key, dicJob.Value, odbcConnection, _SystemContext.Data.DBContext.DbType);

                                    if (isMultiXR && _StapelManager.UserContext.Data.XRechnungInSeperateStack)
                                    {
                                        string sStackNameToFindSingle = WorkflowStorageContainer.GetWorkflowContainer((common_cs.JobStatus)jOBInfo.Status, jOBInfo.WFCOMPLETEDSTATUS, workflowStorageOption, isMultiXR, _UserContext.Data.XRechnungInSeperateStack);
                                        JobEventArgsToStack singleStaktToStack = null;
                                        var singleStakIndex = jobEventArgsToStackList.FindIndex(s => s.Stack.Name == sStackNameToFindSingle);
                                        if (singleStakIndex == -1)
                                        {
                                            singleStaktToStack = new JobEventArgsToStack();
                                            singleStaktToStack.AllowCount4DirtyFlag = false;
                                            singleStaktToStack.JobArgs = new Dictionary<string, string>();

                                            foreach (CStack item in _StapelManager.ItemCollection)
                                            {
                                                if (item.Name == sStackNameToFindSingle)
                                                {
                                                    singleStaktToStack.Stack = item;
                                                    if (!string.IsNullOrWhiteSpace(firstFolderId))
                                                        break;
                                                    else
                                                    {
                                                        firstFolderId = dicJob.Value;
                                                        fetchJobEntryStack = singleStaktToStack.Stack;
                                                        break;
                                                    }
                                                }
                                            }
                                            jobEventArgsToStackList.Add(singleStaktToStack);
                                        }
                                        else singleStaktToStack = jobEventArgsToStackList[singleStakIndex];

                                        singleStaktToStack.JobArgs.Add(dicJob.Key, dicJob.Value);
                                        if (singleStaktToStack.Stack == null && singleStaktToStack.JobArgs.Count > 0)
                                        {
                                            var singleStack = WorkflowStorageContainer.CreateStackWorkflowStorageOption(workflowStorageOption, sStackNameToFindSingle, _UserContext.Data.StrKuerzel, (int)_StapelManager.Modul, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr, _StapelManager, odbcConnection, StackTypes.XR);

                                            if (singleStack == null)
                                            {
                                                MessageBox.Show(string.Format("Fehler beim Automatischem Erstellen des Stapels : {0}", workflowStorageOption.InteruptedContainerName), "Stapel erstellen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                return null;
                                            }

                                            singleStaktToStack.Stack = singleStack;

                                            if (string.IsNullOrWhiteSpace(firstFolderId))
                                            {
                                                firstFolderId = dicJob.Value;
                                                fetchJobEntryStack = singleStaktToStack.Stack;
                                            }

                                        }
                                    }
                                    else
                                    {
                                        jobExistEventArgsToStack.AllowCount4DirtyFlag = false;
                                        jobExistEventArgsToStack.Stack = _StapelManager.GetStandardStackFromCurrentMandant();
                                        jobExistEventArgsToStack.JobArgs.Add(dicJob.Key, dicJob.Value);
                                    }

                                    if (string.IsNullOrWhiteSpace(firstFolderId))
                                    {
                                        firstFolderId = dicJob.Value;
                                        fetchJobEntryStack = jobExistEventArgsToStack.Stack;
                                    }

                                    // Unlike the other types, Multi switches the active stack
                                    // inside the loop, before anything is fetched. The block after
                                    // the second pass sets the active stack and folder once more.
                                    if (fetchJobEntryStack.Guid != _StapelManager.ActiveStackUid)
                                    {
                                        _StapelManager.ActiveStackUid = fetchJobEntryStack.Guid;
                                    }

                                    #endregion

                                    break;


                                case WorkflowStorageOption.WorkflowStorageTypes.WorkflowStorageTypeMultiEx:

                                    #region WorkflowStorageTypeMultiEx

                                    bool isMultiExXR = XRHelper.ContainsXRechnung(dicJob.Key, dicJob.Value, odbcConnection, _SystemContext.Data.DBContext.DbType);

                                    if (isMultiExXR && _StapelManager.UserContext.Data.XRechnungInSeperateStack)
                                    {
                                        string sStackNameToFindSingle = WorkflowStorageContainer.GetWorkflowContainer((common_cs.JobStatus)jOBInfo.Status, jOBInfo.WFCOMPLETEDSTATUS, workflowStorageOption, isMultiExXR, _UserContext.Data.XRechnungInSeperateStack);
                                        JobEventArgsToStack singleStaktToStack = null;
                                        var singleStakIndex = jobEventArgsToStackList.FindIndex(s => s.Stack.Name == sStackNameToFindSingle);
                                        if (singleStakIndex == -1)
                                        {
                                            singleStaktToStack = new JobEventArgsToStack();
                                            singleStaktToStack.AllowCount4DirtyFlag = false;
                                            singleStaktToStack.JobArgs = new Dictionary<string, string>();

                                            foreach (CStack item in _StapelManager.ItemCollection)
                                            {
                                                if (item.Name == sStackNameToFindSingle)
                                                {
                                                    singleStaktToStack.Stack = item;
                                                    if (!string.IsNullOrWhiteSpace(firstFolderId))
                                                        break;
                                                    else
                                                    {
                                                        firstFolderId = dicJob.Value;
                                                        fetchJobEntryStack = singleStaktToStack.Stack;
                                                        break;
                                                    }
                                                }
                                            }
                                            jobEventArgsToStackList.Add(singleStaktToStack);
                                        }
                                        else singleStaktToStack = jobEventArgsToStackList[singleStakIndex];

                                        singleStaktToStack.JobArgs.Add(dicJob.Key, dicJob.Value);
                                        if (singleStaktToStack.Stack == null && singleStaktToStack.JobArgs.Count > 0)
                                        {

                                            var singleStack = WorkflowStorageContainer.CreateStackWorkflowStorageOption(workflowStorageOption, sStackNameToFindSingle, _UserContext.Data.StrKuerzel, (int)_StapelManager.Modul, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr, _StapelManager, odbcConnection, StackTypes.XR);

                                            if (singleStack == null)
                                            {
                                                MessageBox.Show(string.Format("Fehler beim Automatischem Erstellen des Stapels : {0}", workflowStorageOption.InteruptedContainerName), "Stapel erstellen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                return null;
                                            }

                                            singleStaktToStack.Stack = singleStack;

                                            if (string.IsNullOrWhiteSpace(firstFolderId))
                                            {
                                                firstFolderId = dicJob.Value;
                                                fetchJobEntryStack = singleStaktToStack.Stack;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // MultiEx routes unflagged jobs by state. Completion
                                        // status "Genehmigt" goes to approved and "Abgelehnt" to
                                        // rejected, each only when Status is neither Interupted
                                        // nor Error. Status Interupted goes to interrupted and
                                        // Status Error to error, whatever the completion status
                                        // says. A job matching none of these joins no bucket and
                                        // is not fetched.
                                        if (jOBInfo.WFCOMPLETEDSTATUS == "Genehmigt"
                                            && jOBInfo.Status != (int)common_cs.JobStatus.Interupted
                                            && jOBInfo.Status != (int)common_cs.JobStatus.Error)
                                        {
                                            approvedJobEventArgsToStack.JobArgs.Add(dicJob.Key, dicJob.Value);
                                            approvedJobEventArgsToStack.AllowCount4DirtyFlag = false;
                                            // The container stack is looked up by name only while
                                            // the bucket has no stack, so the search runs at most
                                            // once per bucket after a match.
                                            if (approvedJobEventArgsToStack.Stack == null)
                                            {
                                                foreach (CStack item in _StapelManager.ItemCollection)
                                                {
                                                    if (item.Name == workflowStorageOption.ApprovedContainerName)
                                                    {
                                                        approvedJobEventArgsToStack.Stack = item;
                                                        if (!string.IsNullOrWhiteSpace(firstFolderId))
                                                            break;
                                                        else
                                                        {
                                                            firstFolderId = dicJob.Value;
                                                            fetchJobEntryStack = approvedJobEventArgsToStack.Stack;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (jOBInfo.WFCOMPLETEDSTATUS == "Abgelehnt"
                                            && jOBInfo.Status != (int)common_cs.JobStatus.Interupted
                                            && jOBInfo.Status != (int)common_cs.JobStatus.Error)
                                        {
                                            // Same pattern as the approved bucket, using
                                            // RejectedContainerName.
                                            rejectedJobEventArgsToStack.JobArgs.Add(dicJob.Key, dicJob.Value);
                                            rejectedJobEventArgsToStack.AllowCount4DirtyFlag = false;

                                            if (rejectedJobEventArgsToStack.Stack == null)
                                            {
                                                foreach (CStack item in _StapelManager.ItemCollection)
                                                {
                                                    if (item.Name == workflowStorageOption.RejectedContainerName)
                                                    {
                                                        rejectedJobEventArgsToStack.Stack = item;
                                                        if (!string.IsNullOrWhiteSpace(firstFolderId))
                                                            break;
                                                        else
                                                        {
                                                            firstFolderId = dicJob.Value;
                                                            fetchJobEntryStack = rejectedJobEventArgsToStack.Stack;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (jOBInfo.Status == (int)common_cs.JobStatus.Interupted)
                                        {
                                            // Same pattern, using InteruptedContainerName.
                                            interuptedJobEventArgsToStack.JobArgs.Add(dicJob.Key, dicJob.Value);
                                            interuptedJobEventArgsToStack.AllowCount4DirtyFlag = false;
                                            if (interuptedJobEventArgsToStack.Stack == null)
                                            {
                                                foreach (CStack item in _StapelManager.ItemCollection)
                                                {
                                                    if (item.Name == workflowStorageOption.InteruptedContainerName)
                                                    {
                                                        interuptedJobEventArgsToStack.Stack = item;
                                                        if (!string.IsNullOrWhiteSpace(firstFolderId))
                                                            break;
                                                        else
                                                        {
                                                            firstFolderId = dicJob.Value;
                                                            fetchJobEntryStack = interuptedJobEventArgsToStack.Stack;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (jOBInfo.Status == (int)common_cs.JobStatus.Error)
                                        {
                                            // Same pattern, using ErrorContainerName.
                                            errorJobEventArgsToStack.JobArgs.Add(dicJob.Key, dicJob.Value);
                                            errorJobEventArgsToStack.AllowCount4DirtyFlag = false;
                                            if (errorJobEventArgsToStack.Stack == null)
                                            {
                                                foreach (CStack item in _StapelManager.ItemCollection)
                                                {
                                                    if (item.Name == workflowStorageOption.ErrorContainerName)
                                                    {
                                                        errorJobEventArgsToStack.Stack = item;
                                                        if (!string.IsNullOrWhiteSpace(firstFolderId))
                                                            break;
                                                        else
                                                        {
                                                            firstFolderId = dicJob.Value;
                                                            fetchJobEntryStack = errorJobEventArgsToStack.Stack;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // This creation step and the three after it run on every
                                        // MultiEx iteration. Each one creates a stack only for a
                                        // bucket that has jobs but no stack, so each container is
                                        // created at most once per call. They run in the order
                                        // interrupted, approved, rejected, error. They pass no
                                        // stack type, unlike the separate-stack creation, and any
                                        // failure returns null before the second pass.
                                        if (interuptedJobEventArgsToStack.Stack == null            // Become Stack object from JobEventArgs
                                            && interuptedJobEventArgsToStack.JobArgs.Count > 0)    // Jobs available
                                        {
                                            var stack = WorkflowStorageContainer.CreateStackWorkflowStorageOption(workflowStorageOption, workflowStorageOption.InteruptedContainerName, _UserContext.Data.StrKuerzel, (int)_StapelManager.Modul, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr, _StapelManager, odbcConnection);

                                            if (stack == null)
                                            {
                                                MessageBox.Show(string.Format("Fehler beim Automatischem Erstellen des Stapels : {0}", workflowStorageOption.InteruptedContainerName), "Stapel erstellen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                return null;
                                            }

                                            interuptedJobEventArgsToStack.Stack = stack;

                                            if (string.IsNullOrWhiteSpace(firstFolderId))
                                            {
                                                firstFolderId = dicJob.Value;
                                                fetchJobEntryStack = interuptedJobEventArgsToStack.Stack;
                                            }
                                        }

                                        if (approvedJobEventArgsToStack.Stack == null            // Become Stack object from JobEventArgs
                                            && approvedJobEventArgsToStack.JobArgs.Count > 0)    // Jobs available
                                        {
                                            var stack = WorkflowStorageContainer.CreateStackWorkflowStorageOption(workflowStorageOption, workflowStorageOption.ApprovedContainerName, _UserContext.Data.StrKuerzel, (int)_StapelManager.Modul, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr, _StapelManager, odbcConnection);

                                            if (stack == null)
                                            {
                                                MessageBox.Show(string.Format("Fehler beim Automatischem Erstellen des Stapels : {0}", workflowStorageOption.ApprovedContainerName), "Stapel erstellen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                return null;
                                            }

                                            approvedJobEventArgsToStack.Stack = stack;

                                            if (string.IsNullOrWhiteSpace(firstFolderId))
                                            {
                                                firstFolderId = dicJob.Value;
                                                fetchJobEntryStack = approvedJobEventArgsToStack.Stack;
                                            }
                                        }

                                        if (rejectedJobEventArgsToStack.Stack == null            // Become Stack object from JobEventArgs
                                            && rejectedJobEventArgsToStack.JobArgs.Count > 0)    // Jobs available
                                        {
                                            var stack = WorkflowStorageContainer.CreateStackWorkflowStorageOption(workflowStorageOption, workflowStorageOption.RejectedContainerName, _UserContext.Data.StrKuerzel, (int)_StapelManager.Modul, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr, _StapelManager, odbcConnection);

                                            if (stack == null)
                                            {
                                                MessageBox.Show(string.Format("Fehler beim Automatischem Erstellen des Stapels : {0}", workflowStorageOption.RejectedContainerName), "Stapel erstellen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                return null;
                                            }

                                            rejectedJobEventArgsToStack.Stack = stack;

                                            if (string.IsNullOrWhiteSpace(firstFolderId))
                                            {
                                                firstFolderId = dicJob.Value;
                                                fetchJobEntryStack = rejectedJobEventArgsToStack.Stack;
                                            }
                                        }

                                        if (errorJobEventArgsToStack.Stack == null            // Become Stack object from JobEventArgs
                                            && errorJobEventArgsToStack.JobArgs.Count > 0)    // Jobs available
                                        { 
                                            var stack = WorkflowStorageContainer.CreateStackWorkflowStorageOption(workflowStorageOption, workflowStorageOption.ErrorContainerName, _UserContext.Data.StrKuerzel, (int)_StapelManager.Modul, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr, _StapelManager, odbcConnection);

                                            if (stack == null)
                                            {
                                                MessageBox.Show(string.Format("Fehler beim Automatischem Erstellen des Stapels : {0}", workflowStorageOption.ErrorContainerName), "Stapel erstellen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                return null;
                                            }

                                            errorJobEventArgsToStack.Stack = stack;

                                            if (string.IsNullOrWhiteSpace(firstFolderId))
                                            {
                                                firstFolderId = dicJob.Value;
                                                fetchJobEntryStack = errorJobEventArgsToStack.Stack;
                                            }                                            
                                        }
                                    }

                                    #endregion

                                    break;
                            }
                        }
                        #endregion
                    }
                }

                // Holds the result of the last FetchJobEntry call. Only the values -1, -2 and -3
                // are treated as errors below.
                int JobEntryResult = 0;

                // When the approved and rejected containers resolve to the same stack, the
                // rejected jobs are moved into the approved bucket. That stack then gets one
                // FetchJobEntry call, and the emptied rejected bucket is skipped in the second
                // pass. A job ID present in both buckets would make Add throw, and the outer catch
                // would report it.
                if (approvedJobEventArgsToStack.Stack != null && rejectedJobEventArgsToStack.Stack != null
                    && approvedJobEventArgsToStack.Stack.Guid == rejectedJobEventArgsToStack.Stack.Guid)
                {
                    foreach (KeyValuePair<string, string> rejectedJob in rejectedJobEventArgsToStack.JobArgs)
                        approvedJobEventArgsToStack.JobArgs.Add(rejectedJob.Key, rejectedJob.Value);

                    rejectedJobEventArgsToStack.JobArgs.Clear();
                }

                // Used only for the document counts around each fetch. FetchJobEntry receives the
                // job dictionary, not this connection.
                using (OdbcConnection odbcConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    odbcConnection.Open();

                    #region reserved jobs freigeben

                    // The buckets are fetched in a fixed order: approved, interrupted, rejected,
                    // error, current, jobExist, then the separate-stack list. An error return in
                    // one bucket leaves every later bucket unfetched.
                    if (approvedJobEventArgsToStack.Stack != null
                         && approvedJobEventArgsToStack.JobArgs.Count > 0)
                    {
                        // Performance @2014-04-03, die Gesamtanzahl der Dokumente/Aufträge im aktuellen Stapel sollte nur ermittelt werden, wenn sich der zugedachte Stapel geändert hat ...
                        var stackChanged = ((fetchJobEntryStack != null) && (approvedJobEventArgsToStack.Stack.Guid != fetchJobEntryStack.Guid) || fetchJobEntryStack == null) && approvedJobEventArgsToStack.AllowCount4DirtyFlag;
                        // Because && binds tighter than ||, the condition above reads as (target
                        // differs from the returned stack, or nothing will be returned) and the
                        // bucket allows counting. Every workflow bucket clears
                        // AllowCount4DirtyFlag, so for those buckets this count is skipped and
                        // oldDocCount stays 0.
                        int oldDocCount = stackChanged ? Stapel.GetDocCountFromDB(approvedJobEventArgsToStack.Stack.Guid, odbcConnection) : 0;
                        // FetchJobEntry runs between BeginUpdate and EndUpdate on the same stack.
                        // Module UD is passed for every bucket.
                        approvedJobEventArgsToStack.Stack.BeginUpdate();
                        JobEntryResult = approvedJobEventArgsToStack.Stack.FetchJobEntry(approvedJobEventArgsToStack.JobArgs, UniarchModul.UD, e.CollectingFolder);
                        approvedJobEventArgsToStack.Stack.EndUpdate();
                        // The dirty count grows by the number of documents this fetch added, and
                        // only for a stack that is not active. Example: 10 documents before and 13
                        // after gives SetDirty_FlagByStackGuid(guid, 3).
                        if (stackChanged && JobEntryResult > -1)
                        {
                            int docCount = UAManagement.Capture.Stapel.GetDocCountFromDB(approvedJobEventArgsToStack.Stack.Guid, odbcConnection);

                            if (approvedJobEventArgsToStack.Stack.Guid != _StapelManager.ActiveStackUid)
                                _StapelManager.SetDirty_FlagByStackGuid(approvedJobEventArgsToStack.Stack.Guid, (docCount - oldDocCount));
                        }

                        // -1 and -2 report a problem reaching the server, -2 adding that the job
                        // could not be deleted, and -3 reports that the job could not be put into
                        // the stack. Each returns null at once, so the remaining buckets, the
                        // errorList message, the active stack update and RefreshEntrys are all
                        // skipped, while buckets fetched earlier stay fetched.
                        switch (JobEntryResult)
                        {
                            case -1:
                                MessageBox.Show("Fehler beim Zugriff auf den WCF Server.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return null;

                            case -2:
                                MessageBox.Show("Fehler beim Zugriff auf den WCF Server.\nJob konnte nicht gelöscht werden.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return null;

                            case -3:
                                MessageBox.Show("Fehler beim eingliedern des Jobs in den Stapel.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return null;
                        }
                    }

                    // Interrupted jobs are fetched second, with the same counting and error
                    // handling as the approved bucket.
                    if (interuptedJobEventArgsToStack.Stack != null
                         && interuptedJobEventArgsToStack.JobArgs.Count > 0)
                    {
                        // Performance @2014-04-03, die Gesamtanzahl der Dokumente/Aufträge im aktuellen Stapel sollte nur ermittelt werden, wenn sich der zugedachte Stapel geändert hat ...
                        var stackChanged = ((fetchJobEntryStack != null) && (interuptedJobEventArgsToStack.Stack.Guid != fetchJobEntryStack.Guid) || fetchJobEntryStack == null) && interuptedJobEventArgsToStack.AllowCount4DirtyFlag;
                        int oldDocCount = stackChanged ? Stapel.GetDocCountFromDB(interuptedJobEventArgsToStack.Stack.Guid, odbcConnection) : 0;
                        interuptedJobEventArgsToStack.Stack.BeginUpdate();
                        JobEntryResult = interuptedJobEventArgsToStack.Stack.FetchJobEntry(interuptedJobEventArgsToStack.JobArgs, UniarchModul.UD, e.CollectingFolder);
                        interuptedJobEventArgsToStack.Stack.EndUpdate();
                        if (stackChanged && JobEntryResult > -1)
                        {
                            int docCount = UAManagement.Capture.Stapel.GetDocCountFromDB(interuptedJobEventArgsToStack.Stack.Guid, odbcConnection);

                            if (interuptedJobEventArgsToStack.Stack.Guid != _StapelManager.ActiveStackUid)
                                _StapelManager.SetDirty_FlagByStackGuid(interuptedJobEventArgsToStack.Stack.Guid, (docCount - oldDocCount));
                        }

                        switch (JobEntryResult)
                        {
                            case -1:
                                MessageBox.Show("Fehler beim Zugriff auf den WCF Server.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return null;

                            case -2:
                                MessageBox.Show("Fehler beim Zugriff auf den WCF Server.\nJob konnte nicht gelöscht werden.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return null;

                            case -3:
                                MessageBox.Show("Fehler beim Eingliedern des Jobs in den Stapel.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return null;
                        }
                    }
                    // After the merge above, this bucket is empty whenever it shared its stack
                    // with the approved bucket.
                    if (rejectedJobEventArgsToStack.Stack != null
                         && rejectedJobEventArgsToStack.JobArgs.Count > 0)
                    {
                        // Performance @2014-04-03, die Gesamtanzahl der Dokumente/Aufträge im aktuellen Stapel sollte nur ermittelt werden, wenn sich der zugedachte Stapel geändert hat ...
                        var stackChanged = ((fetchJobEntryStack != null) && (rejectedJobEventArgsToStack.Stack.Guid != fetchJobEntryStack.Guid) || fetchJobEntryStack == null) && rejectedJobEventArgsToStack.AllowCount4DirtyFlag;
                        int oldDocCount = stackChanged ? Stapel.GetDocCountFromDB(rejectedJobEventArgsToStack.Stack.Guid, odbcConnection) : 0;
                        rejectedJobEventArgsToStack.Stack.BeginUpdate();
                        // Error codes from this call are handled the same way as for the approved
                        // bucket.
                        JobEntryResult = rejectedJobEventArgsToStack.Stack.FetchJobEntry(rejectedJobEventArgsToStack.JobArgs, UniarchModul.UD, e.CollectingFolder);
                        rejectedJobEventArgsToStack.Stack.EndUpdate();
                        if (stackChanged && JobEntryResult > -1)
                        {
                            int docCount = UAManagement.Capture.Stapel.GetDocCountFromDB(rejectedJobEventArgsToStack.Stack.Guid, odbcConnection);

                            if (rejectedJobEventArgsToStack.Stack.Guid != _StapelManager.ActiveStackUid)
                                _StapelManager.SetDirty_FlagByStackGuid(rejectedJobEventArgsToStack.Stack.Guid, (docCount - oldDocCount));
                        }

                        switch (JobEntryResult)
                        {
                            case -1:
                                MessageBox.Show("Fehler beim Zugriff auf den WCF Server.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return null;

                            case -2:
                                MessageBox.Show("Fehler beim Zugriff auf den WCF Server.\nJob konnte nicht gelöscht werden.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return null;

                            case -3:
                                MessageBox.Show("Fehler beim Eingliedern des Jobs in den Stapel.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return null;
                        }
                    }
                    // Error-status jobs are fetched fourth, again with the same counting and error
                    // codes.
                    if (errorJobEventArgsToStack.Stack != null
                         && errorJobEventArgsToStack.JobArgs.Count > 0)
                    {
                        // Performance @2014-04-03, die Gesamtanzahl der Dokumente/Aufträge im aktuellen Stapel sollte nur ermittelt werden, wenn sich der zugedachte Stapel geändert hat ...
                        var stackChanged = ((fetchJobEntryStack != null) && (errorJobEventArgsToStack.Stack.Guid != fetchJobEntryStack.Guid) || fetchJobEntryStack == null) && errorJobEventArgsToStack.AllowCount4DirtyFlag;
                        int oldDocCount = stackChanged ? Stapel.GetDocCountFromDB(errorJobEventArgsToStack.Stack.Guid, odbcConnection) : 0;
                        errorJobEventArgsToStack.Stack.BeginUpdate();
                        JobEntryResult = errorJobEventArgsToStack.Stack.FetchJobEntry(errorJobEventArgsToStack.JobArgs, UniarchModul.UD, e.CollectingFolder);
                        errorJobEventArgsToStack.Stack.EndUpdate();
                        if (stackChanged && JobEntryResult > -1)
                        {
                            int docCount = UAManagement.Capture.Stapel.GetDocCountFromDB(errorJobEventArgsToStack.Stack.Guid, odbcConnection);

                            if (errorJobEventArgsToStack.Stack.Guid != _StapelManager.ActiveStackUid)
                                _StapelManager.SetDirty_FlagByStackGuid(errorJobEventArgsToStack.Stack.Guid, (docCount - oldDocCount));
                        }

                        switch (JobEntryResult)
                        {
                            case -1:
                                MessageBox.Show("Fehler beim Zugriff auf den WCF Server.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return null;

                            case -2:
                                MessageBox.Show("Fehler beim Zugriff auf den WCF Server.\nJob konnte nicht gelöscht werden.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return null;

                            case -3:
                                MessageBox.Show("Fehler beim eingliedern des Jobs in den Stapel.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return null;
                        }
                    }
                    // Original capture jobs and single-storage jobs go into the current stack.
                    if (currentEventArgsToStack.Stack != null
                          && currentEventArgsToStack.JobArgs.Count > 0)
                    {
                        // Performance @2014-04-03, die Gesamtanzahl der Dokumente/Aufträge im aktuellen Stapel sollte nur ermittelt werden, wenn sich der zugedachte Stapel geändert hat ...
                        var stackChanged = ((fetchJobEntryStack != null) && (currentEventArgsToStack.Stack.Guid != fetchJobEntryStack.Guid) || fetchJobEntryStack == null) && currentEventArgsToStack.AllowCount4DirtyFlag;
                        // This bucket can keep its AllowCount4DirtyFlag, because only the Single
                        // branch clears it. So original capture jobs fetched into a stack other
                        // than the returned one are the case that updates dirty counts.
                        int oldDocCount = stackChanged ? Stapel.GetDocCountFromDB(currentEventArgsToStack.Stack.Guid, odbcConnection) : 0;
                        currentEventArgsToStack.Stack.BeginUpdate();
                        JobEntryResult = currentEventArgsToStack.Stack.FetchJobEntry(currentEventArgsToStack.JobArgs, UniarchModul.UD, e.CollectingFolder);
                        currentEventArgsToStack.Stack.EndUpdate();
                        if (stackChanged && JobEntryResult > -1)
                        {
                            int docCount = UAManagement.Capture.Stapel.GetDocCountFromDB(currentEventArgsToStack.Stack.Guid, odbcConnection);

                            if (currentEventArgsToStack.Stack.Guid != _StapelManager.ActiveStackUid)
                                _StapelManager.SetDirty_FlagByStackGuid(currentEventArgsToStack.Stack.Guid, (docCount - oldDocCount));
                        }

                        switch (JobEntryResult)
                        {
                            case -1:
                                MessageBox.Show("Fehler beim Zugriff auf den WCF Server.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return null;

                            case -2:
                                MessageBox.Show("Fehler beim Zugriff auf den WCF Server.\nJob konnte nicht gelöscht werden.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return null;

                            case -3:
                                MessageBox.Show("Fehler beim Eingliedern des Jobs in den Stapel.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return null;
                        }
                    }

                    // Standard-stack bucket, filled by the Multi storage type and the Single fallback.
                    if (jobExistEventArgsToStack.Stack != null
                        && jobExistEventArgsToStack.JobArgs.Count > 0)
                    {
                        // Standard-stack jobs from Multi and from the Single redirect always have
                        // AllowCount4DirtyFlag cleared, so this bucket does no counting.
                        bool stackChanged = ((fetchJobEntryStack != null) && (jobExistEventArgsToStack.Stack.Guid != fetchJobEntryStack.Guid) || fetchJobEntryStack == null) && jobExistEventArgsToStack.AllowCount4DirtyFlag;
                        int oldDocCount = stackChanged ? Stapel.GetDocCountFromDB(jobExistEventArgsToStack.Stack.Guid, odbcConnection) : 0;
                        jobExistEventArgsToStack.Stack.BeginUpdate();
                        JobEntryResult = jobExistEventArgsToStack.Stack.FetchJobEntry(jobExistEventArgsToStack.JobArgs, UniarchModul.UD, e.CollectingFolder);
                        jobExistEventArgsToStack.Stack.EndUpdate();
                        if (stackChanged && JobEntryResult > -1)
                        {
                            int docCount = UAManagement.Capture.Stapel.GetDocCountFromDB(jobExistEventArgsToStack.Stack.Guid, odbcConnection);

                            if (jobExistEventArgsToStack.Stack.Guid != _StapelManager.ActiveStackUid)
                                _StapelManager.SetDirty_FlagByStackGuid(jobExistEventArgsToStack.Stack.Guid, (docCount - oldDocCount));
                        }

                        switch (JobEntryResult)
                        {
                            case -1:
                                MessageBox.Show("Fehler beim Zugriff auf den WCF Server.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return null;

                            case -2:
                                MessageBox.Show("Fehler beim Zugriff auf den WCF Server.\nJob konnte nicht gelöscht werden.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return null;

                            case -3:
                                MessageBox.Show("Fehler beim Eingliedern des Jobs in den Stapel.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return null;
                        }
                    }

                    // One FetchJobEntry call per separate-stack container, in the order the
                    // containers were first met in the loop.
                    foreach (var jobEventArgs in jobEventArgsToStackList)
                    {
                        if (jobEventArgs.Stack != null
                              && jobEventArgs.JobArgs.Count > 0)
                        {
                            // Performance @2014-04-03, die Gesamtanzahl der Dokumente/Aufträge im aktuellen Stapel sollte nur ermittelt werden, wenn sich der zugedachte Stapel geändert hat ...
                            bool stackChanged = ((fetchJobEntryStack != null) && (jobEventArgs.Stack.Guid != fetchJobEntryStack.Guid) || fetchJobEntryStack == null) && jobEventArgs.AllowCount4DirtyFlag;
                            int oldDocCount = stackChanged ? Stapel.GetDocCountFromDB(jobEventArgs.Stack.Guid, odbcConnection) : 0;
                            jobEventArgs.Stack.BeginUpdate();
                            JobEntryResult = jobEventArgs.Stack.FetchJobEntry(jobEventArgs.JobArgs, UniarchModul.UD, e.CollectingFolder);
                            jobEventArgs.Stack.EndUpdate();
                            if (stackChanged && JobEntryResult > -1)
                            {
                                int docCount = UAManagement.Capture.Stapel.GetDocCountFromDB(jobEventArgs.Stack.Guid, odbcConnection);

                                if (jobEventArgs.Stack.Guid != _StapelManager.ActiveStackUid)
                                    _StapelManager.SetDirty_FlagByStackGuid(jobEventArgs.Stack.Guid, (docCount - oldDocCount));
                            }

                            switch (JobEntryResult)
                            {
                                case -1:
                                    MessageBox.Show("Fehler beim Zugriff auf den WCF Server.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return null;

                                case -2:
                                    MessageBox.Show("Fehler beim Zugriff auf den WCF Server.\nJob konnte nicht gelöscht werden.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return null;

                                case -3:
                                    MessageBox.Show("Fehler beim Eingliedern des Jobs in den Stapel.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return null;
                            }

                        }
                    }

                    #endregion
                }

                // A collecting folder passed by the caller overrides the folder of the first
                // routed job when the active folder is set below.
                if (!string.IsNullOrWhiteSpace(e.CollectingFolder))
                    firstFolderId = e.CollectingFolder;

                // The active stack and folder are written only when one of them differs, so an
                // unchanged selection is left untouched.
                if (fetchJobEntryStack != null)
                {
                    if (_StapelManager.ActiveStackUid != fetchJobEntryStack.Guid 
                        || _StapelManager.ActiveFolderUid != firstFolderId)
                    {
                        _StapelManager.ActiveStackUid = fetchJobEntryStack.Guid;
                        _StapelManager.ActiveFolderUid = firstFolderId;
                    }
                }
                else
                {
                    // With no routed stack, only the folder is set. It becomes the collecting
                    // folder, or the empty string when nothing was routed.
                    _StapelManager.ActiveFolderUid = firstFolderId;
                }
            }
            catch (Exception exp)
            {
                // The message includes exp.ToString(), with type and stack trace. Buckets not
                // fetched yet are dropped for this call, and processing continues with the
                // errorList message and the refresh below.
                MessageBox.Show(string.Format("Es ist ein Problem beim Abholen der Jobs/Workflows aufgetreten.\n\nDetails : {0}", exp.ToString()), "Jobs/Workflows", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            if (errorList.Count > 0)
            {
                // Rejected jobs are listed with a blank line between entries, each entry giving
                // the job name, sender and reason.
                MessageBox.Show($"Es ist ein Problem beim Abholen der Jobs aufgetreten.\n\nDetails : \n{string.Join("\n\n", errorList)}", "Jobs", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Refreshes the job list so jobs that were fetched or deleted above are shown in their
            // new state. The early return null paths skip this refresh.
            if (_UAJob != null)
                _UAJob.RefreshEntrys();

            // Returns the stack of the first routed job, which may be null as described at the
            // method.
            return fetchJobEntryStack;

        }
    }
}
