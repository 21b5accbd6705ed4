/*
 * Submits approval decisions into persisted workflow instances and cleans up after an instance
 * completes. SubmitApprovalExt and CanSubmitApprovalToInstanceGuid both split the comma-separated
 * VendorId into submitters and resolve each through CWFInvitedAlias. They load the instance with
 * LoadInstance, using the XAML name found by GetXAMLFromInstanceId, and then resume or look for a
 * bookmark named "approveWaitFor_" plus the user id. SubmitApprovalExt also records the decision
 * through SysWfDecisions, removes the invited-user row and checks the job status at the end.
 * OnWorkflowCompleted sorts the termination exception into job-server, extern-job, user-cancel or
 * other error cases, clears WFINVITEDUSER and WFSTEPS rows and writes the final job record. Both
 * public submit methods first take a ticket from _shutDownCriticalSections and refuse the call
 * when none is granted.
 */
using System;
using System.Activities;
using System.Activities.Hosting;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Runtime.DurableInstancing;
using Dralalio;
using UAManagement;
using UAManagement.Logging;
using UAManagement.SystemClasses;
using UAManagement.WorkflowManagment;
using UAManagement.Jobs;
using WELTADOR.ServiceBase;
using common_cs;
using common_cs.TORDALIO_Exceptions;
using common_cs.WFJobManagment;
using Dralalio.Context;
using Types;
using System.Runtime.CompilerServices;
using Dralalio.UACommonUD;
using UAManagement.Helpers;

namespace ApproveService
{
    public partial class ApproveService : IApproveService, IUniarchServiceBase
    {
        #region Interface IApproveService


        /// <summary>
        /// Resumes the approval bookmark for each submitter in VendorId order and returns a
        /// BoolResult. A successful resume sets Result to true. A failed resume sets it back to
        /// false and stops the loop, so Result reflects the last submitter processed. A job status
        /// of Error or Interupted afterwards, or any exception, also turns it to false.
        /// </summary>
        public BoolResult SubmitApprovalExt(WFSubmit wfSubmit)
        {
            PrintInfo(new System.Diagnostics.StackTrace(), new string[] { "ID: " + wfSubmit.InstanceId.ToString(), "VendorId: " + wfSubmit.VendorId });

            BoolResult result = new BoolResult();
            // Result starts as false so that each early return below reports failure without
            // further assignment.
            result.Result = false;

            // The ticket is held for the whole call by the using block. A null ticket ends the
            // call with an error before any instance or row is touched.
            using( var ticket = _shutDownCriticalSections.TryEnter())
            {
                if( ticket == null)
                {
                    result.Error = new CManageError("Der WorkfowServer wird momentan Heruntergefahren.");
                    result.Result = false;
                    return result;
                }

                // Only instances that IsRunningInstance reports as running are processed. Any
                // other instance returns an error without a store check or load.
                if ( !IsRunningInstance( wfSubmit.InstanceId.ToString()))
                {
                    result.Error = new CManageError("Die Workflowinstanz ist nicht aktiv!");
                    result.Result = false;
                    return result;
                }


                Console.WriteLine("====> LOCK BEGIN " + wfSubmit.InstanceId.ToString());
                try
                {
                    // These validation failures are thrown into the catch at the end of the
                    // method, so they are logged and returned in result.Error instead of reaching
                    // the caller.
                    if (wfSubmit.InstanceId == Guid.Empty)
                    {
                        throw new Exception("InstanceId darf nicht Guid.Empty sein.");
                    }

                    if (string.IsNullOrEmpty(wfSubmit.VendorId))
                    {
                        throw new Exception("Kennung darf nicht null oder leer sein.");
                    }

                    // The XAML name comes from the WFPool row joined through WFInvitedUser. An
                    // empty value means there was no invited-user row, or no pool entry for it,
                    // and the call ends with an error.
                    string xaml = GetXAMLFromInstanceId(wfSubmit.InstanceId);
                    if (string.IsNullOrEmpty(xaml))
                    {
                        throw new Exception("Zugehörige Workflow-XAML konnte nicht geladen werden.");
                    }

                    // The same event is passed to LoadInstance for every submitter and waited on
                    // after each successful resume. Each later load in the loop therefore starts
                    // only after the previous wait has returned.
                    AutoResetEvent instanceUnloaded = new AutoResetEvent(false);
                    // GetSubmitter splits VendorId on commas. For example, "E:ab,E:cd" gives two
                    // submitters, handled in that order.
                    List<string> submitters = GetSubmitter(wfSubmit);

                    // The instance store is checked before any WFSTEPS row is changed. On failure
                    // nothing is written, and the log names the config file under
                    // CommonApplicationData that holds the persistence section.
                    if (!CWFDataHelper.CheckInstanceStoreConnectivity())
                    {
                        LogPool.Get(ProductName.UAManagementError).WriteLogEntry(
                            LogEntryType.Error,
                            string.Format("InstanzId : {0}\n\nFehler beim Zugriff auf den persistenten Speicher. \n\nDetails : \nBitte überprüfen Sie die {1} Datei auf Fehler im Abschnitt \"Persistence HostInstance\".",
                            wfSubmit.InstanceId.ToString(), Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TORDALIO\\ApproveService.config"));
                        result.Result = false;
                        result.Error = new CManageError(
                            string.Format("Fehler beim Zugriff auf die Persistenz-Datenbank.\nInstanzId : {0}\nBenutzer \"{1}\" konnte nicht eingeladen werden.",
                            wfSubmit.InstanceId.ToString(), wfSubmit.VendorId));
                        return result;
                    }

                    // One ODBC connection serves every submitter: alias lookups, WFSTEPS updates,
                    // the invited-user delete and decision recording.
                    using (OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                    {
                        conn.Open();

                        foreach (string _submiter in submitters)
                        {
                            string sUserID = string.Empty;
                            // The prefix stripped depends on IsGroup: "G:" for group requests and
                            // "E:" otherwise. The other prefix stays in place until the bookmark
                            // name is built below.
                            if (wfSubmit.IsGroup)
                            {
                                sUserID = _submiter.Replace("G:", "");
                            }
                            else
                            {
                                sUserID = _submiter.Replace("E:", "");
                            }

                            //Alias auflösen
                            sUserID = CWFInvitedAlias.GetSelectedAlias(sUserID, wfSubmit.InstanceId.ToString(), conn);

                            // AliasChanged tells the failure branch to write VendorId back over
                            // the alias in WFSTEPS.
                            bool AliasChanged = false;

                            // An empty alias result means no alias is selected, and the raw
                            // submitter string, prefix included, is used as the user id. Otherwise
                            // the alias becomes the user id.
                            if (string.IsNullOrEmpty(sUserID))
                            {
                                sUserID = _submiter;
                            }
                            else
                            {
                                AliasChanged = true;

                                //Bearbeiter im Workflowschritt überschreiben
                                OdbcCommand cmd = new OdbcCommand("", conn);
                                // Rows of this instance whose KUERZEL equals the whole VendorId
                                // string are rewritten to the alias id.
                                cmd.CommandText = "update WFSTEPS set KUERZEL=? where WF_ID=? and KUERZEL=?";
                                cmd.Parameters.AddWithValue("", sUserID);
                                cmd.Parameters.AddWithValue("", wfSubmit.InstanceId.ToString());
                                cmd.Parameters.AddWithValue("", wfSubmit.VendorId);

                                cmd.ExecuteNonQuery();
                            }

                            InstanceHandle outHandle;
                            // Each submitter loads the instance afresh from the store. The handle
                            // returned in outHandle is passed to FreeStore at the end of the
                            // iteration.
                            WorkflowApplication instance = LoadInstance(wfSubmit.InstanceId, Path.Combine(_serverConfig.WorkflowDir, xaml), instanceUnloaded, out outHandle);

                            // The bookmark name is "approveWaitFor_" plus the user id with both
                            // prefixes removed. For example, the submitter "G:Sales" yields
                            // "approveWaitFor_Sales". wfSubmit.Value is passed as the resume
                            // payload.
                            if (instance.ResumeBookmark("approveWaitFor_" + sUserID.Replace("G:", "").Replace("E:", ""), wfSubmit.Value) == BookmarkResumptionResult.Success)
                            {
                                //Alias löschen
                                if (!string.IsNullOrEmpty(sUserID))
                                {
                                    // The alias is deleted using the resolved id and the submitter
                                    // with "G:" removed, inside the same instance.
                                    CWFInvitedAlias.DeleteAlias(sUserID, _submiter.Replace("G:", ""), wfSubmit.InstanceId.ToString(), conn);
                                }

                                // LÖSCHEN Eingeladen User

                                OdbcCommand cmd = new OdbcCommand("", conn);
                                // The invited-user row is matched on the raw submitter string,
                                // prefix included. A failed delete is rethrown as a new exception
                                // that reaches the outer catch and ends the loop.
                                cmd.CommandText = "DELETE FROM WFINVITEDUSER WHERE WF_INSTANCEID = ? AND KUERZEL = ?";
                                cmd.Parameters.AddWithValue("", wfSubmit.InstanceId.ToString());
                                cmd.Parameters.AddWithValue("", _submiter);
                                try
                                {
                                    cmd.ExecuteNonQuery();
                                }
                                catch (Exception exc)
                                {
                                    throw new Exception("Fehler beim Löschen des eingeladenen Benutzers. (WFINVITEDUSER)");
                                }
                                
                                string kuerzel = string.Empty;
                                // Reading Kuerzel is wrapped so that any exception from the
                                // property gives an empty string for the decision record instead
                                // of stopping the submit.
                                try
                                {
                                    kuerzel = wfSubmit.Kuerzel;
                                }
                                catch (Exception exc)
                                {
                                    kuerzel = "";
                                }

                                // The addressee type is Gruppe only when the raw submitter starts
                                // with "G:". It is taken from the string, not from IsGroup.
                                ADRESSAT_ART artTyp = ADRESSAT_ART.Person;
                                if (_submiter.StartsWith("G:"))
                                {
                                    artTyp = ADRESSAT_ART.Gruppe;
                                }
                                // Action mapping: Value true with Genehmigung gives Approve, Value
                                // true with Kenntnisnahme gives Acnowledged, and Value false with
                                // Genehmigung gives Decline. Every other combination keeps the
                                // default Approve.
                                SysWfDecisions.WFDecisionAction action = SysWfDecisions.WFDecisionAction.Approve;

                                if (wfSubmit.Value)
                                {
                                    if (wfSubmit.WfDecisionTyp == WFDecisionType.Genehmigung)
                                    {
                                        action = SysWfDecisions.WFDecisionAction.Approve;
                                    } 
                                    else if( wfSubmit.WfDecisionTyp == WFDecisionType.Kenntnisnahme )
                                    {
                                        action = SysWfDecisions.WFDecisionAction.Acnowledged;
                                    }
                                }
                                else
                                {
                                    if (wfSubmit.WfDecisionTyp == WFDecisionType.Genehmigung)
                                    {
                                        action = SysWfDecisions.WFDecisionAction.Decline;
                                    }
                                }

                                CManageError err = SysWfDecisions.Create(kuerzel, wfSubmit.InstanceId.ToString(), 
                                        action, 
                                        _submiter.Replace("G:", ""), (int)artTyp, conn);

                                // A decision error is only logged. The submit still counts as
                                // successful below.
                                if (err != null)
                                {
                                    LogPool.Get(ProductName.UAManagementError).WriteLogEntry(
                                        LogEntryType.Error, 
                                        wfSubmit.InstanceId.ToString() + " " +  err.ErrorMsg );
                                }

                                result.Result = true;

                                // Blocks with no timeout until instanceUnloaded is signalled,
                                // before the store is freed and the next submitter is loaded.
                                instanceUnloaded.WaitOne();
                            }
                            else
                            {
                                // On a failed resume the step's ASK flag is reset to 0 for the
                                // resolved user. If an alias was substituted, KUERZEL is also set
                                // back from the alias to VendorId, reversing the update made
                                // before the resume.
                                LogPool.Get(ProductName.UAService).WriteLogEntry(
                                    LogEntryType.Warning,
                                    string.Format("ResumeBookmark : {0}  -  InstanzId : {1} failed", sUserID.Replace("G:", ""), wfSubmit.InstanceId.ToString()));

                                //Wenn ein Alias verwendet wurde, wieder Bearbeiter verwenden.
                                if (AliasChanged)
                                {
                                    OdbcCommand cmd = new OdbcCommand("", conn);
                                    cmd.CommandText = "update WFSTEPS set KUERZEL=?, ASK=0 where WF_ID=? and KUERZEL=?";
                                    cmd.Parameters.AddWithValue("", wfSubmit.VendorId);
                                    cmd.Parameters.AddWithValue("", wfSubmit.InstanceId.ToString());
                                    cmd.Parameters.AddWithValue("", sUserID);
                                    cmd.ExecuteNonQuery();
                                }
                                else
                                {
                                    OdbcCommand cmd = new OdbcCommand("", conn);
                                    cmd.CommandText = "update WFSTEPS set  ASK=0 where WF_ID=? and KUERZEL=?";
                                    cmd.Parameters.AddWithValue("", wfSubmit.InstanceId.ToString());
                                    cmd.Parameters.AddWithValue("", sUserID);
                                    cmd.ExecuteNonQuery();
                                }

                                // The error names the instance and VendorId. After the bounded
                                // wait, break ends the loop, so later submitters are not tried.
                                result.Result = false;
                                result.Error = new CManageError(
                                    string.Format("Fehler bei der Wiederaufnahme des Lesezeichens.\nInstanzId : {0}\nBenutzer \"{1}\" konnte nicht eingeladen werden.",
                                    instance.Id.ToString(), wfSubmit.VendorId));
                                //Wartezeit
                                Console.WriteLine("====> RESUME FAILED => Wait 55 Seconds  for " + wfSubmit.InstanceId.ToString());
                                // Unlike the success path, this wait is limited to 55 seconds.
                                instanceUnloaded.WaitOne(new TimeSpan(0, 0, 55));
                                break;
                            }

                            // Reached only after a successful resume, because the failure branch
                            // leaves the loop with break.
                            FreeStore(instance.InstanceStore, outHandle);
                        }
                    }


                    //Jobstatus für WF bei Fehlern setzen

                    JSJobInfo jobInfo = new common_cs.WFJobManagment.DBJobStore(_sysContext).GetJobInfo(wfSubmit.InstanceId.ToString());
                    // After the loop the job record is read. A status of Error or Interupted
                    // overrides a successful Result, so a workflow that ended in an error after
                    // resuming is reported as a failure.
                    if (jobInfo != null)
                    {
                        if (jobInfo.Status == (short)common_cs.JobStatus.Error ||
                            jobInfo.Status == (short)common_cs.JobStatus.Interupted)
                        {
                            result.Result = false;
                            result.Error = new CManageError(
                                string.Format("Fehler bei der Ausführung des Workflows (SubmitApproval).\nDer Workflow wurde abgebrochen.\nInstanzId : {0}\nBenutzer \"{1}\" konnte nicht eingeladen werden.",
                                wfSubmit.InstanceId.ToString(), wfSubmit.VendorId));

                            LogPool.Get(ProductName.UAService).WriteLogEntry(LogEntryType.Error,
                                result.Error.ErrorMsg);

                            Console.WriteLine(result.Error.ErrorMsg);

                        }

                    }


                }
                catch (Exception ex)
                {
                    // Any exception, including the validation throws above, is logged with its
                    // full text and returned in result.Error. The using block still disposes the
                    // ticket.
                    LogPool.Get(ProductName.UAService).WriteLogEntry(LogEntryType.Error, string.Format("Fehler bei der Instanz : {0}  (SubmitApproval) Beschreibung:{1} ", wfSubmit.InstanceId.ToString(), ex.ToString()));
                    result.Result = false;
                    result.Error = new CManageError(ex.ToString());

                }

                Console.WriteLine("====> LOCK END  " + wfSubmit.InstanceId.ToString());

                return result;
            }

        }

        #endregion
        #region Helper


        /// <summary>
        /// Opens its own connection and returns string.Empty when the connection cannot be opened
        /// or no row matches. A NULL XAML from the left join also gives an empty string, because
        /// DBNull converts to "". With several WFInvitedUser rows for the instance, only the first
        /// row read is used.
        /// </summary>
        string GetXAMLFromInstanceId(Guid instanceId)
        {
            PrintInfo(new StackTrace());
            string xaml = string.Empty;

            OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            
            
            try
            {
               conn.Open(); 
            }
            catch( Exception exc)
            {
                return string.Empty;
            }

            OdbcCommand cmd = new OdbcCommand("", conn);
            cmd.CommandText = "select WFPool.XAML FROM WFInvitedUser" +
                                " LEFT JOIN WFPool" +
                                " ON WFInvitedUser.WF_ID = WFPool.SYS_ID" +
                                " WHERE WFInvitedUser.WF_INSTANCEID = ?";
            cmd.Parameters.AddWithValue("", instanceId.ToString());

            try
            {
                // Query exceptions propagate to the caller, but the finally block still closes the
                // connection.
                OdbcDataReader dr = cmd.ExecuteReader();

                if (dr.Read())
                {
                    xaml = dr["XAML"].ToString();

                }
                if (!dr.IsClosed)
                {
                    dr.Close();
                }
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }

            return xaml;
        }
        /// <summary>
        /// Follows the same pattern as GetXAMLFromInstanceId, but reaches WFPool through the
        /// SYS_DMS_JOBS row whose ID equals the instance id instead of through invited users. It
        /// has the same empty-string results on a failed open or no match.
        /// </summary>
        string GetXAMLFromInstanceIdFromSysDmsJobs(Guid instanceId)
        {
            PrintInfo(new StackTrace());

            string xaml = string.Empty;

            OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);


            try
            {
                conn.Open();
            }
            catch (Exception exc)
            {
                return string.Empty;
            }

            OdbcCommand cmd = new OdbcCommand("", conn);
            cmd.CommandText = "select WFPool.XAML FROM SYS_DMS_JOBS" +
    "\nLEFT JOIN WFPool" +
    "\nON SYS_DMS_JOBS.WF_ID = WFPool.SYS_ID" +
    "\nWHERE SYS_DMS_JOBS.ID = ?";
            cmd.Parameters.AddWithValue("", instanceId.ToString());
            try
            {
                OdbcDataReader dr = cmd.ExecuteReader();

                if (dr.Read())
                {
                    xaml = dr["XAML"].ToString();

                }
                if (!dr.IsClosed)
                {
                    dr.Close();
                }
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }

            return xaml;
        }



        /// <summary>
        /// Takes no action on idle. Unloading is decided in OnIdleAndPersistable.
        /// </summary>
        public void OnIdle(WorkflowApplicationIdleEventArgs e)
        {
        }

        /// <summary>
        /// Returning Unload tells the workflow runtime to persist the instance and remove it from
        /// memory whenever it becomes idle at a persistable point.
        /// </summary>
        public PersistableIdleAction OnIdleAndPersistable(WorkflowApplicationIdleEventArgs e)
        {
            Console.WriteLine("Workflow Persisted : {0}", e.InstanceId);
            return PersistableIdleAction.Unload;
        }

        void OnUnloaded(WorkflowApplicationEventArgs obj)
        {
        }

        /// <summary>
        /// Runs only when ArchiveOnFetchWorkflow is set and instInfo is not null. It builds a
        /// system stack manager for the instance's source module, adds the system stack and makes
        /// it active, reloads the instance folder, gives it a mandant context built from the
        /// Endablage fields, and auto-archives the folder's first item under
        /// "SYSTEM:WORKFLOWS:UNGEBUNDEN".
        /// </summary>
        void ArchiveWorkflow(CWFInstanceInfo instInfo)
        {
            if (_sysContext.Data.ArchiveOnFetchWorkflow && instInfo != null)
            {
                UniarchModul dmsModul = (UniarchModul)instInfo.SourceModul;

                CSystemStackManager sysStackMngr = new CSystemStackManager(_sysContext, "5973916284575656", dmsModul);

                CStack sysStack = sysStackMngr.GetSystemStack(false);
                sysStack.IsStructLoaded = true;
                sysStackMngr.Add(sysStack, true);
                sysStackMngr.ActiveStackUid = sysStack.Guid;

                CFolder folder = sysStack.ReloadFolderFromDB(instInfo.FolderID);

                // A folder that cannot be reloaded ends the method without archiving or logging.
                if (folder != null)
                {
                    CMandantContext mandContext = new CMandantContext();
                    mandContext.BuildDataContext(_sysContext, sysStackMngr.UserContext, instInfo.Endablage.MandNr, instInfo.Endablage.Kanzlei, instInfo.Endablage.BetriebNr);
                    folder.MandantContext = mandContext;

                    Dralalio.UACommonUD.CCapUDDocument capDoc = null;

                    // Only the first item of the folder is archived. An empty folder leaves the
                    // method without any action.
                    if (folder.ItemCollection.Count > 0)
                    {
                        capDoc = folder.ItemCollection[0] as Dralalio.UACommonUD.CCapUDDocument;

                        Dralalio.UACommonUD.CCapUDDocument.ArchivierenInternResult result = Dralalio.UACommonUD.CCapUDDocument.ArchivierenInternResult.UNKNOWN_ERROR;

                        // The progress display is switched off for the archiving call and switched
                        // back on in finally, even when archiving throws and the exception is
                        // passed on.
                        sysStackMngr.SystemContext.Resources.ProgressInfo.ShowProgress = false;
                        try
                        {

                            result = capDoc.AutoArchiveIntern("SYSTEM:WORKFLOWS:UNGEBUNDEN");
                            // After archiving, the document's new ArchivID is copied into
                            // WF_END_ARCHIVID.
                            capDoc.WF_END_ARCHIVID = capDoc.ArchivID;
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                        finally
                        {
                            sysStackMngr.SystemContext.Resources.ProgressInfo.ShowProgress = true;
                        }

                        // Both OK and OK_KEINE_DMS_AKTION_GEWUENSCHT count as success. Any other
                        // result is logged, not thrown.
                        if (result != Dralalio.UACommonUD.CCapUDDocument.ArchivierenInternResult.OK && result != Dralalio.UACommonUD.CCapUDDocument.ArchivierenInternResult.OK_KEINE_DMS_AKTION_GEWUENSCHT)
                        {
                            LogPool.Get(ProductName.UAManagementError).WriteLogEntry(
                            LogEntryType.Error,
                            string.Format("InstanzId : {0} - Es ist ein Fehler beim automatischen Archivieren aufgetreten.\n\nDetails : {1}",
                                instInfo.InstanceID, result.ToString()));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Completion handler. Every exception inside it is caught and logged with its message
        /// only, so a cleanup failure does not propagate out of the handler.
        /// </summary>
        public void OnWorkflowCompleted(WorkflowApplicationCompletedEventArgs e)
        {

            try
            {

                // A termination by TORDALIOWorkflow2JobServerException deletes the job through
                // WorkflowManager.JobDelete. A false return is logged.
                if (e.TerminationException != null && e.TerminationException as TORDALIOWorkflow2JobServerException != null)
                {
                    if (!new WorkflowManager( _sysContext).JobDelete(e.InstanceId.ToString()))
                    {
                        LogPool.Get(ProductName.UAService).WriteLogEntry(
                            LogEntryType.Error, string.Format("Fehler beim Löschen des Workflows mit der ID : {0} ", e.InstanceId.ToString()));
                    }
                }

                // A termination by TORDALIOWorkflow2ExternJobException runs
                // HandleExternJobActions, which deletes the job and its folder. Failures come back
                // in the BoolResult and are logged.
                if (e.TerminationException != null && e.TerminationException as TORDALIOWorkflow2ExternJobException != null)
                {
                    //Hier wird die Aktion "HandleExternJobActions" ausgeführt.

                    BoolResult result = HandleExternJobActions(e.InstanceId.ToString());

                    if (result.Error != null && !result.Result)
                    {
                        LogPool.Get(ProductName.UAManagementError).WriteLogEntry(
                            LogEntryType.Error,
                            string.Format("InstanzId : {0} - {1}", e.InstanceId.ToString(), result.Error.ErrorMsg));
                    }
                }

                string endFolderID = string.Empty;

                // Any other termination exception, except user cancellation, is handled as an
                // error. ClearDbEntrysOnError marks the job and removes rows, and endFolderID
                // takes the exception text truncated by TruncateString to 255 characters. Normal
                // completion, cancellation and the two job exceptions instead only delete this
                // instance's WFINVITEDUSER and WFSTEPS rows.
                if (e.TerminationException != null
                    && e.TerminationException as TORDALIOWorkflowCanceldByUserException == null
                    && e.TerminationException as TORDALIOWorkflow2JobServerException == null && e.TerminationException as TORDALIOWorkflow2ExternJobException == null)
                {

                    ClearDbEntrysOnError(e.InstanceId.ToString(), e.TerminationException.Message.ToString());

                    endFolderID = " - Terminate Reason : " +
                        CHelpFunctions.TruncateString(e.TerminationException.ToString(), 255);

                    LogPool.Get(ProductName.UAManagementError).WriteLogEntry(
                        LogEntryType.Error,
                        string.Format("InstanzId : {0} - {1}", e.InstanceId.ToString(), e.TerminationException.ToString()));

                }
                else
                {
                    using (OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                    {
                        conn.Open();

                        OdbcCommand cmd = new OdbcCommand("", conn);
                        cmd.CommandText = "delete from WFINVITEDUSER where WF_INSTANCEID=?";
                        cmd.Parameters.AddWithValue("", e.InstanceId.ToString());
                        cmd.ExecuteNonQuery();

                        cmd.Parameters.Clear();
                        cmd.CommandText = "delete from WFSTEPS where WF_ID=?";
                        cmd.Parameters.AddWithValue("", e.InstanceId.ToString());
                        cmd.ExecuteNonQuery();
                    }
                }

                // Instance info is read after the cleanup above. Its ExecutionState decides
                // whether the job record still needs a final status.
                CWFInstanceInfo instInfo = new Dralalio.WorkflowManager(_sysContext).GetWFInstanceInfo(e.InstanceId.ToString());

                //Jobstatus für WF bei Fehlern setzen
                using (OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();

                    // Only a job still InProgess gets a final update. Status 4 is written for any
                    // termination exception other than user cancellation, and 32 otherwise. An
                    // receives the creator and WfModul the source module. Jobs in any other state
                    // have their aliases removed instead.
                    if (instInfo.ExecutionState == common_cs.JobStatus.InProgess)
                    {
                        common_cs.WFJobManagment.DBJobStore jobServer = new common_cs.WFJobManagment.DBJobStore(_sysContext);
                        Dictionary<string, object> values = new Dictionary<string, object>();

                        if (e.TerminationException != null &&
                            e.TerminationException as TORDALIOWorkflowCanceldByUserException == null)
                        {
                            values.Add("Status", 4);
                        }
                        else
                        {
                            values.Add("Status", 32);
                        }

                        values.Add("An", instInfo.Ersteller);
                        values.Add("WfModul", instInfo.SourceModul);

                        // endFolderID is set only on the error path. Every other path therefore
                        // writes the fixed Info text and a matching system history entry saying
                        // that no valid filing location was defined.
                        if (string.IsNullOrEmpty(endFolderID))
                        {
                            values.Add("Info", "Keine gültige Ablage definiert");
                        }
                        else
                        {
                            values.Add("Info", endFolderID);
                        }

                        if (string.IsNullOrEmpty(endFolderID))
                        {
                            CWFDataHelper.WriteDmsHistoryEntry(e.InstanceId.ToString(), "Es wurde keine gültige Ablage definiert",
                                WFHistoryEntryType.System, conn);
                        }

                        // The job update uses the connection opened above, so the history entry
                        // and the job update go through the same connection.
                        jobServer.UpdateJob(e.InstanceId.ToString(), values, conn);
                    }
                    else
                    {                           
                        //Alias löschen
                        CWFInvitedAlias.CleanAliases(e.InstanceId.ToString(), conn);
                    }
                   
                }

                Console.WriteLine("Workflow Completed : {0} {1}", e.InstanceId, endFolderID);

                // Called with the same instance id string that CanSubmitApprovalToInstanceGuid
                // passes to GetDataForInstance for its lock.
                FreeDataForInstance(e.InstanceId.ToString());

                lock (LockInstances)
                {
                }

            }
            catch (Exception ex)
            {
                UAManagement.Logging.LogPool.Get(ProductName.UAManagementError).WriteLogEntry(
                        LogEntryType.Error,
                        string.Format(" Fehler beim Ausführen der OnWorkflowCompleted-Methode. InstanzId : {0} - {1}", e.InstanceId, ex.Message));
            }

            
        }

        /// <summary>
        /// Reads the instance info on its own connection and deletes the job. Only when JobDelete
        /// succeeds does it load the system stack for the instance's source module and delete the
        /// instance folder. It returns false with a message when the system stack is null or any
        /// exception occurs. A failed job or folder delete is only logged and still returns true.
        /// </summary>
        private BoolResult HandleExternJobActions(string sWFInstanceId)
        {


            try
            {
                using (OdbcConnection cn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    cn.Open();

                    WorkflowManager wfManager = new WorkflowManager(_sysContext);
                    // The info is read before JobDelete and supplies FolderID and SourceModul for
                    // the folder deletion that follows it.
                    CWFInstanceInfo wfInfo = wfManager.GetWFInstanceInfo(sWFInstanceId, cn);

                    common_cs.WFJobManagment.DBJobStore jobServer = new common_cs.WFJobManagment.DBJobStore(_sysContext);
                    
                    if (!wfManager.JobDelete(sWFInstanceId))
                    {
                        LogPool.Get(ProductName.UAService).WriteLogEntry(
                            LogEntryType.Error, string.Format("Fehler beim Löschen des Workflows mit der ID : {0} ", sWFInstanceId));
                    }
                    else
                    {
                        CSystemStackManager sysStackMngr = new CSystemStackManager(_sysContext, "5973916284575656", (UniarchModul)wfInfo.SourceModul);
                        CStack sysStack = sysStackMngr.GetSystemStack(false);
                        if (sysStack == null)
                        {
                            return new BoolResult(false, "Systemstapel konnte nicht geladen werden.");
                        }

                        sysStack.IsStructLoaded = true;
                        sysStackMngr.Add(sysStack, true);
                        sysStackMngr.ActiveStackUid = sysStack.Guid;

                        CFolder folder = sysStack.ReloadFolderFromDB(wfInfo.FolderID);

                        // A folder that cannot be reloaded is skipped without logging.
                        if (folder != null)
                        {
                            if (!folder.Delete())
                            {
                                LogPool.Get(ProductName.UAService).WriteLogEntry(
                                    LogEntryType.Error, string.Format("Fehler beim Löschen des Mappe mit der ID : {0} ", folder.Guid));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return new BoolResult(false, ex.ToString());
            }

            return new BoolResult(true);
        }

        /// <summary>
        /// Runs the error cleanup in a fixed order on one connection. It removes the invited users,
        /// then sets the SYS_DMS_JOBS row to status 64 while copying SOURCEMODUL into WfModul and
        /// UserId into An. It then removes the WFSTEPS rows and follows the job's FOLDERID to a
        /// SYS_DMS_HEFT row. Any exception ends the method without reporting, and finally closes
        /// the reader and connection.
        /// </summary>
        private void ClearDbEntrysOnError(string sInstanceId, string sExceptionMessage)
        {

            OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            OdbcDataReader dr = null;

            try
            {
                conn.Open();

                OdbcCommand cmd = new OdbcCommand("", conn);
                cmd.CommandText = "delete from WFINVITEDUSER where WF_INSTANCEID=?";
                cmd.Parameters.AddWithValue("", sInstanceId);
                cmd.ExecuteNonQuery();

                // The one command object is reused for every statement, so its parameters are
                // cleared before each new text.
                cmd.Parameters.Clear();
                cmd.CommandText = "update SYS_DMS_JOBS set STATUS = ?,WfModul=SOURCEMODUL, An=UserId where ID=?";
                cmd.Parameters.AddWithValue("", 64);
                cmd.Parameters.AddWithValue("", sInstanceId);
                cmd.ExecuteNonQuery();

                cmd.Parameters.Clear();
                cmd.CommandText = "delete from WFSTEPS where WF_ID=?";
                cmd.Parameters.AddWithValue("", sInstanceId);
                cmd.ExecuteNonQuery();

                cmd.Parameters.Clear();

                cmd.CommandText = "select USERID, FOLDERID, SOURCEMODUL from SYS_DMS_JOBS where ID=?";
                cmd.Parameters.AddWithValue("", sInstanceId);
                dr = cmd.ExecuteReader();

                string folderId = string.Empty;

                if (dr.Read())
                {
                    folderId = dr["FOLDERID"].ToString();
                }
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }

                string dmsHeftId = string.Empty;

                cmd.Parameters.Clear();
                cmd.CommandText = "select ID from SYS_DMS_HEFT where MAPPEN_ID = ?";
                cmd.Parameters.AddWithValue("", folderId);
                dr = cmd.ExecuteReader();

                if (dr.Read())
                {
                    dmsHeftId = dr["ID"].ToString();
                }
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }

                // A history entry carrying the exception message, with "SU" as the user, is
                // written only when a SYS_DMS_HEFT row was found for the job's folder.
                if( !string.IsNullOrEmpty(dmsHeftId) )
                {
                    string msg = string.Format("Fehler bei der Ausführung : {0}", sExceptionMessage);
                    CWFDataHelper.WriteDmsHistoryEntry(sInstanceId, msg, "SU",
                         WFHistoryEntryType.System, conn);
                }
                

                return;

            }
            catch (Exception ex)
            {
                return;
            }
            finally
            {
                // The reader is closed here only if an exception left it open between
                // ExecuteReader and Close.
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Checks, without resuming, whether any submitter (after alias resolution) has a pending
        /// "approveWaitFor_" bookmark on the instance. It loads the instance under a lock on the
        /// object returned by GetDataForInstance, scans its bookmarks, then unloads it and frees
        /// the store. Result is true when any bookmark matches. On false, the error is replaced by
        /// a generic message before returning.
        /// </summary>
        public BoolResult CanSubmitApprovalToInstanceGuid(WFSubmit wfSubmit)
        {
            BoolResult result = new BoolResult();
            result.Result = false;

            using( var ticket = _shutDownCriticalSections.TryEnter())
            {
                if( ticket == null)
                {
                    result.Error = new CManageError("Der WorkfowServer wird momentan Heruntergefahren.");
                    result.Result = false;
                    return result;
                }


                if ( !IsRunningInstance( wfSubmit.InstanceId.ToString()))
                {
                    result.Error = new CManageError("Die Workflowinstanz ist nicht aktiv!");
                    result.Result = false;
                    return result;
                }



                PrintInfo(new System.Diagnostics.StackTrace(), new string[] { "ID: " + wfSubmit.InstanceId.ToString(), "VendorId: " + wfSubmit.VendorId });

                
                // Unlike SubmitApprovalExt, VendorId is split before any null check and outside
                // the try block, so a null VendorId throws out of the method.
                List<string> submitters = GetSubmitter(wfSubmit);

                Console.WriteLine("====> LOCK BEGIN  " + wfSubmit.InstanceId.ToString());
                Guid instanceId = wfSubmit.InstanceId;
                lock (GetDataForInstance(instanceId.ToString()))
                {                

                    try
                    {
                        string xaml = GetXAMLFromInstanceId(wfSubmit.InstanceId);
                        if (string.IsNullOrEmpty(xaml))
                        {
                            Console.WriteLine("XAML : Empty");
                       
                            throw new Exception("Der Workflow steht nicht mehr zur Verfügung.");
                        }

                        WorkflowApplication instance = null;

                        InstanceHandle outHandle;

                        AutoResetEvent waitForUnloaded = new AutoResetEvent(false);

                        // Any load failure is rethrown with a "no longer available" message plus
                        // the original text and handled by the catch below.
                        try
                        {
                            instance = LoadInstance(wfSubmit.InstanceId, Path.Combine(_serverConfig.WorkflowDir, xaml), waitForUnloaded, out outHandle);
                        }
                        catch (Exception ex)
                        {

                            Console.WriteLine("LoadInstance : Exception : {0}", ex.Message);
                    
                            throw new Exception("Der Workflow steht nicht mehr zur Verfügung. " + ex.Message);
                        }

                        if (instance == null)
                        {
                            Console.WriteLine("Instance ist null");
                        
                            throw new Exception("Instance ist null");
                        }


                        // With no bookmarks the instance cannot take input. It is unloaded, the
                        // unload is awaited and the store is freed, then the exception reports
                        // that no input is possible.
                        if (instance.GetBookmarks().Count == 0)
                        {
                            Console.WriteLine("instance.GetBookmarks().Count == 0");
                        
                            instance.Unload();
                            waitForUnloaded.WaitOne();
                            FreeStore(instance.InstanceStore, outHandle);
                            throw new Exception("Keine Benutzereingabe für diesen Workflow mehr möglich.");
                        }

                        string bookmark = string.Empty;





                        using (OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                        {
                            conn.Open();

                            foreach (string _submiter in submitters)
                            {

                                // Prefixes are stripped as in SubmitApprovalExt. An alias replaces
                                // the bookmark with only "G:" removed, so an "E:" prefix in an
                                // alias stays in the compared name.
                                if (wfSubmit.IsGroup)
                                {
                                    bookmark = _submiter.Replace("G:", "");
                                    Console.WriteLine("CanSubmitApproval : IsGruppe");
                                }
                                else
                                {
                                    bookmark = _submiter.Replace("E:", "");
                                    Console.WriteLine("CanSubmitApproval : !IsGruppe");
                                }

                                //Alias auflösen
                                string sAlias = CWFInvitedAlias.GetSelectedAlias(bookmark, wfSubmit.InstanceId.ToString(), conn);

                                if (!string.IsNullOrEmpty(sAlias))
                                {
                                    bookmark = sAlias.Replace("G:", "");
                                }
                        
                                // A match for any submitter sets Result to true. Later submitters
                                // that do not match never reset it.
                                foreach (BookmarkInfo info in instance.GetBookmarks())
                                {
                                    if (info.BookmarkName.Equals("approveWaitFor_" + bookmark))
                                    {
                                        result.Result = true;
                                    }
                                }
                            }
                        }

                        // Unloading is awaited before FreeStore, so the store is freed only after
                        // waitForUnloaded is signalled.
                        instance.Unload();
                        waitForUnloaded.WaitOne();
                        FreeStore(instance.InstanceStore, outHandle);


                        
                        
                    }
                    catch (Exception ex)
                    {
                        
                        // Errors set Result to false. The generic message below then overwrites
                        // this error in the returned result, so the detailed text remains only in
                        // the log.
                        Console.WriteLine("CanSubmitApprovalToInstanceGuid : Exception : {0}", ex.Message);
                    
                        result.Result = false;
                        result.Error = new CManageError(
                            string.Format("InstanzId : {0} -  Fehler : {1}",
                            wfSubmit.InstanceId, ex.Message));

                        LogPool.Get(ProductName.UAService).WriteLogEntry(
                            LogEntryType.Error,
                            string.Format("Fehler bei der Instanz : {0}  - IsGroup : {1} - User : {2} - Value : {3} - Details : {4}",
                                wfSubmit.InstanceId, wfSubmit.IsGroup, wfSubmit.VendorId, wfSubmit.Value, ex.ToString()));
                    }
                }

                Console.WriteLine("====> LOCK END  " + wfSubmit.InstanceId.ToString());
                
                // This also covers the case where no exception occurred and no bookmark matched.
                if (!result.Result)
                {
                    result.Error = new CManageError("Keine Eingabe für diesen Benutzer möglich.");
                }

                return result;
            }


        }

        #region Helper

        /// <summary>
        /// Splits VendorId on commas without trimming or removing empty entries. For example, "E:a,
        /// E:b" gives "E:a" and " E:b", and "E:a," gives "E:a" and "".
        /// </summary>
        private List<string> GetSubmitter(WFSubmit wfSubmit)
        {
            List<string> submitter = new List<string>();
            submitter.AddRange(wfSubmit.VendorId.Split(new char[] { ',' }));
            return submitter;
        }
        #endregion

        #endregion

        #region IDispose

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        #endregion
    }
}
