/*
 * Wraps calls to a remote approval and workflow service, plus one direct ODBC lookup. Most public
 * methods follow one pattern: get a service proxy from GetApproveService, probe it with IsAlive,
 * forward the request, then call Disconnect. Failures never reach the caller as exceptions.
 * Instead they become an empty array, null, or a result object whose Error (and sometimes Result)
 * is set, and each method picks its own form. Starting a workflow by name first resolves the
 * newest revision id, then hands off to a by-id overload. Where a page-count threshold is
 * configured, the by-id overloads prepare fulltext for large documents over an ODBC connection
 * taken from _sysContext before the service call. The extern-user path prepares extern user info
 * in the database, then passes it to the overload that chooses between a plain start and an
 * extern-user start.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using System.Data.Odbc;
using System.Net.Sockets;
using System.Management;
using System.Text.RegularExpressions;

using Dralalio;
using UAManagement.Logging;
using UAManagement.Fibu;
using Dralalio.Context;

namespace Dralalio
{
    public partial class WorkflowManager
    {
        /// <summary>
        /// Returns the service's workflows that match the given Mandant, Kanzlei, FiBu, Betrieb and
        /// name, copied into local CWFInfo objects. Inactiv and WFTYPE are not copied here, unlike
        /// in GetAllWorkflows. Every failure path returns an array (usually empty) instead of
        /// throwing, so callers cannot tell "no matches" from "service unreachable".
        /// </summary>
        public CWFInfo[] GetStdWorkflowByMandantAndName(int nMandNr, int nKanzlei, int nFiBu, int nBetriebNr, string sWF_Name, bool bIgnoreFlags = false)
        {
            List<CWFInfo> lResult = new List<CWFInfo>();
            Dralalio.ApproveService.IApproveService approveService = null;
            List<Dralalio.ApproveService.ArchivUser> archivUser = new List<ApproveService.ArchivUser>();

            try
            {
                // Es ist noetig, dass man alle Workflows ausgeben kann, unabhaengig von ihren Flags
                
                string errorMessage;
                // A non-blank errorMessage means no usable proxy, so the method returns the empty
                // list at once. The finally block still runs Disconnect on whatever approveService
                // holds.
                approveService = this.GetApproveService(out errorMessage);

                if(!String.IsNullOrWhiteSpace(errorMessage)) return lResult.ToArray();
                try
                {
                    // The probe's failure is rethrown with a German message, but the outer catch
                    // below turns it into an empty result, so the message never reaches the
                    // caller.
                    approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                List<ApproveService.CWFInfo> lWorkflowInfos = new List<ApproveService.CWFInfo>();
                // The service's array is copied into a list first, so the filter loop below works
                // on a local collection.
                lWorkflowInfos.AddRange(approveService.GetStdWorkflowByMandantAndName(nMandNr, nKanzlei, nFiBu, nBetriebNr, sWF_Name));

                foreach (ApproveService.CWFInfo wf in lWorkflowInfos)
                {
                    // With bIgnoreFlags false, only active non-system workflows pass. For example,
                    // a workflow with Inactiv=false and SystemWorkflow=true is skipped here but
                    // included when bIgnoreFlags is true.
                    if (!bIgnoreFlags)
                    {
                        if (!wf.Inactiv && !wf.SystemWorkflow)
                            lResult.Add(new CWFInfo { Name = wf.Name, ContainsUnides=wf.ContainsUnides, ContainsUnicapture=wf.ContainsUnicapture, ContainsREB=wf.ContainsREB , WF_ID=wf.WF_ID, XAMLName=wf.XAMLName, ContainsExternUser=wf.ContainsExternUser });
                    }
                    else
                        lResult.Add(new CWFInfo { Name = wf.Name, ContainsUnides = wf.ContainsUnides, ContainsUnicapture = wf.ContainsUnicapture, ContainsREB = wf.ContainsREB, WF_ID = wf.WF_ID, XAMLName = wf.XAMLName, ContainsExternUser = wf.ContainsExternUser });
                }
                
            }
            catch (Exception)
            {
                // Returns whatever entries were collected before the exception, which is normally
                // none because the failures happen before the loop.
                return lResult.ToArray();
            }
            finally
            {
                // Runs on every exit path, including the early return on an error message and the
                // return from the catch block.
                Disconnect(approveService);
            }

            return lResult.ToArray();
        }

        /// <summary>
        /// Looks up the SYS_DMS_HEFT row whose MAPPEN_ID equals the FolderID of the SYS_DMS_JOBS
        /// row with the given ID, and returns that row's ID as a string. It returns "" when no row
        /// matches.
        /// </summary>
        public string GetFirstHeftIdFromWorkflowInstanzId(string instanceId, OdbcConnection con)
        {
            // The connection is opened only if needed and is not closed here, so the caller keeps
            // ownership of it and must close it.
            if (con.State != ConnectionState.Open) con.Open();

            OdbcCommand cmd = new OdbcCommand("",con);

            cmd.CommandText = "select * from SYS_DMS_HEFT\r\n" +
                              "left join SYS_DMS_JOBS on SYS_DMS_JOBS.FolderID = sys_dms_heft.MAPPEN_ID\r\n" +
                              "where sys_dms_jobs.ID = ? ";

            // ODBC binds parameters by position to the "?" markers, so the name is left empty. Any
            // further marker would need its parameter added in the same order.
            cmd.Parameters.AddWithValue("", instanceId);

            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                // Only the first row is read. The query has no ORDER BY, so if several rows match,
                // which one comes first is up to the database.
                if (reader.Read())
                    return reader["ID"].ToString();
            }
            // An empty string, not null, signals that no row was found.
            return "";
        }

        /// <summary>
        /// Lists all workflows known to the service. Unlike the filtered lookup, this copies
        /// Inactiv and WFTYPE as well. Any exception, including one from GetApproveService, is
        /// swallowed, and the entries collected so far are returned.
        /// </summary>
        public CWFInfo[] GetAllWorkflows(bool bIgnoreFlags = false)
        {
            List<CWFInfo> lResult = new List<CWFInfo>();
            Dralalio.ApproveService.IApproveService approveService = null;
            List<Dralalio.ApproveService.ArchivUser> archivUser = new List<ApproveService.ArchivUser>();

            try
            {
                // This overload has no error-message output, so any problem getting the proxy can
                // only show up as an exception, which the outer catch absorbs.
                approveService = this.GetApproveService();
                try
                {
                    approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                List<ApproveService.CWFInfo> lWorkflowInfos = new List<ApproveService.CWFInfo>();
                lWorkflowInfos.AddRange(approveService.GetAllWorkflows());

                foreach (ApproveService.CWFInfo wf in lWorkflowInfos)
                {
                    if (!bIgnoreFlags)
                    {
                        // In this filtered branch, every copied entry has Inactiv false, because
                        // inactive ones are excluded by the condition.
                        if (!wf.Inactiv && !wf.SystemWorkflow)
                            lResult.Add(new CWFInfo { Name = wf.Name, ContainsUnides = wf.ContainsUnides, ContainsUnicapture = wf.ContainsUnicapture, ContainsREB = wf.ContainsREB, WF_ID = wf.WF_ID, XAMLName = wf.XAMLName, ContainsExternUser = wf.ContainsExternUser,Inactiv = wf.Inactiv,WFTYPE = wf.WFTYPE});
                    }
                    else
                        lResult.Add(new CWFInfo { Name = wf.Name, ContainsUnides = wf.ContainsUnides, ContainsUnicapture = wf.ContainsUnicapture, ContainsREB = wf.ContainsREB, WF_ID = wf.WF_ID, XAMLName = wf.XAMLName, ContainsExternUser = wf.ContainsExternUser,Inactiv = wf.Inactiv,WFTYPE = wf.WFTYPE});
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                // Disconnect runs even when approveService was never assigned because
                // GetApproveService threw.
                Disconnect(approveService);
            }

            return lResult.ToArray();
        }


        /// <summary>
        /// Forwards the document UID to the service and returns its StringResult unchanged. Any
        /// failure, including a dead service, yields null rather than a StringResult with Error
        /// set, so callers must check for null.
        /// </summary>
        public UAManagement.StringResult GetWorkflowInstanceIdFromDocId(String docUID)
        {
            Dralalio.ApproveService.IApproveService approveService = null;

            try
            {
                approveService = this.GetApproveService();
                try
                {
                    approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                // Returning from inside the try still runs the finally block, so the proxy is
                // disconnected after the service call completes.
                return approveService.GetWorkflowInstanceIdFromDocId(docUID);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                Disconnect(approveService);
            }

        }
       
        /// <summary>
        /// Fetches one workflow by id and maps it to the local CWFInfo. A dead service, an
        /// exception, or a null reply from the service all end in the catch and return null. A null
        /// reply fails on _wfi.Name.
        /// </summary>
        public CWFInfo GetWorkflow(string sWF_ID)
        {
            CWFInfo wfi = null;
            Dralalio.ApproveService.IApproveService approveService = null;

            try
            {
                approveService = this.GetApproveService();
                try
                {
                    approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                ApproveService.CWFInfo _wfi = approveService.GetWorkflow(sWF_ID);

                // The mapping copies the same nine fields as GetAllWorkflows, including Inactiv
                // and WFTYPE.
                wfi = new CWFInfo()
                {
                    Name = _wfi.Name, 
                    ContainsUnides = _wfi.ContainsUnides,
                    ContainsUnicapture = _wfi.ContainsUnicapture,
                    ContainsREB = _wfi.ContainsREB, 
                    WF_ID = _wfi.WF_ID, 
                    XAMLName = _wfi.XAMLName, 
                    ContainsExternUser = _wfi.ContainsExternUser,
                    Inactiv = _wfi.Inactiv,
                    WFTYPE = _wfi.WFTYPE
                };
                
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                Disconnect(approveService);
            }
            return wfi;
        }

        /// <summary>
        /// Returns the service's IntResult for the workflow name. The local default is Result -1
        /// with no error, and it is only returned unchanged when GetApproveService reports an error
        /// message, in which case Error carries that message.
        /// </summary>
        public UAManagement.IntResult GetKontoAssignments(string sWFName)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            // -1 serves as the "no result" value on the error-message path and in the catch path,
            // unless the service had already replaced res.
            UAManagement.IntResult res = new UAManagement.IntResult(-1, (string)null);

            try
            {
                string errorMessage;
                approveService = this.GetApproveService(out errorMessage);
                if(!String.IsNullOrWhiteSpace(errorMessage))
                {
                    res.Error = new UAManagement.CManageError(errorMessage);
                    return res;
                }

                // A failed probe only records an error and does not return. The service call on
                // the next line still runs and, if it succeeds, replaces res along with that
                // error. If it throws, the catch overwrites Error with its own text.
                try
                {
                    approveService.IsAlive();
                }
                catch (Exception)
                {
                    res.Error = new UAManagement.CManageError("Workflow-Service steht nicht zur Verfügung.");
                }

                res = approveService.GetKontoAssignments(sWFName);
                // Disconnect is reached only when the service call returns normally, because the
                // finally block below is empty.
                Disconnect(approveService);
            }
            catch (Exception)
            {
                // Sets Error on whatever res holds at this point. This is the -1 default, unless
                // the service call had already succeeded and Disconnect threw.
                res.Error = new UAManagement.CManageError("Fehler beim Verarbeiten der Aktion: GetKontoAssignments");
            }
            finally
            {

            }

            return res;
        }

        /// <summary>
        /// Asks the service whether a Kreditor exists for the instance and document. It returns
        /// null when the probe fails or anything throws, and otherwise returns the service's result
        /// object.
        /// </summary>
        public Dralalio.ApproveService.HasKreditorResult HasKreditor(string sWFInstanceId, string sDocId)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            Dralalio.ApproveService.HasKreditorResult res = new ApproveService.HasKreditorResult();
            // The pre-filled WFInstanceId only matters if this object is returned, and on success
            // it is replaced by the service's own result.
            res.WFInstanceId = sWFInstanceId;

            try
            {
                approveService = this.GetApproveService();
                try
                {
                    approveService.IsAlive();
                }
                catch (Exception)
                {
                    // Returns null without calling Disconnect, because the finally block is empty.
                    return null;
                }

                res = approveService.HasKreditor(sWFInstanceId, sDocId);
                Disconnect(approveService);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {

            }

            return res;
        }

        /// <summary>
        /// Result defaults to true and is forced to false only by an error message from
        /// GetApproveService or by an exception. A failed probe sets Error but keeps going, and the
        /// service's answer then replaces res entirely.
        /// </summary>
        public UAManagement.BoolResult IsWorkflowMarkedAsGroupBasedFromDocId(String sDocId)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            UAManagement.BoolResult res = new UAManagement.BoolResult(true, (string)null);

            try
            {
                string errorMessage;
                approveService = this.GetApproveService(out errorMessage);
                
                if(!String.IsNullOrWhiteSpace(errorMessage))
                {
                    // Setting Result to false here makes the error-message path distinct from the
                    // true default.
                    res.Result = false;
                    res.Error = new UAManagement.CManageError(errorMessage);
                    return res;
                }

                try
                {
                    approveService.IsAlive();
                }
                catch (Exception)
                {
                    res.Error = new UAManagement.CManageError("WorkflowServer steht nicht zur Verfügung");
                }
                // The whole BoolResult comes from the service, so any Error set by a failed probe
                // above is discarded once this call succeeds.
                res = approveService.IsWorkflowMarkedAsGroupBasedFromDocId(sDocId);
                // On success, Disconnect runs here and then once more in the finally block.
                Disconnect(approveService);
            }
            catch (Exception)
            {
                // Overwrites Error with a generic action message. The exception's own text is not
                // kept.
                res.Error = new UAManagement.CManageError("Fehler beim Verarbeiten der Aktion: IsWorkflowMarkedAsGroupBasedFromDocId");
                res.Result = false;
            }
            finally
            {
                Disconnect(approveService);
            }

            return res;
        }

        /// <summary>
        /// Same flow as IsWorkflowMarkedAsGroupBasedFromDocId, but keyed by workflow instance id.
        /// Disconnect runs only in the finally block, once on every path.
        /// </summary>
        public UAManagement.BoolResult IsWorkflowMarkedAsGroupBased(String sWFInstanceId)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            UAManagement.BoolResult res = new UAManagement.BoolResult(true, (string)null);

            try
            {
                string errorMessage;
                approveService = this.GetApproveService(out errorMessage);
                
                if(!String.IsNullOrWhiteSpace(errorMessage))
                {
                    res.Result = false;
                    res.Error = new UAManagement.CManageError(errorMessage);
                    return res;
                }

                try
                {
                    approveService.IsAlive();
                }
                catch (Exception)
                {
                    res.Error = new UAManagement.CManageError("WorkflowServer steht nicht zur Verfügung");
                }
                // Replaces res with the service's result, so the true default and any probe error
                // are both discarded on success.
                res = approveService.IsWorkflowMarkedAsGroupBased(sWFInstanceId);
            }
            catch (Exception)
            {
                // Result is forced to false so that a failure is never reported as the true
                // default.
                res.Error = new UAManagement.CManageError("Fehler beim Verarbeiten der Aktion: IsWorkflowMarkedAsGroupBased");
                res.Result = false;
            }
            finally
            {
                Disconnect(approveService);
            }

            return res;
        }

        /// <summary>
        /// Same flow as the other IsWorkflowMarkedAs methods, here keyed by workflow name. The
        /// default true survives only if the service's reply is never assigned, and every path that
        /// skips the assignment sets Result to false.
        /// </summary>
        public UAManagement.BoolResult IsWorkflowMarkedAsStandard(String sWFName)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            UAManagement.BoolResult res = new UAManagement.BoolResult(true, (string)null);

            try
            {
                string errorMessage;
                approveService = this.GetApproveService(out errorMessage);
                
                if(!String.IsNullOrWhiteSpace(errorMessage))
                {
                    res.Result = false;
                    res.Error = new UAManagement.CManageError(errorMessage);
                    return res;
                }

                try
                {
                    approveService.IsAlive();
                }
                catch (Exception)
                {
                    res.Error = new UAManagement.CManageError("WorkflowServer steht nicht zur Verfügung");
                }
                res = approveService.IsWorkflowMarkedAsStandard(sWFName);
            }
            catch (Exception)
            {
                res.Error = new UAManagement.CManageError("Fehler beim Verarbeiten der Aktion: IsWorkflowMarkedAsStandard");
                res.Result = false;

            }
            finally
            {
                Disconnect(approveService);
            }

            return res;
        }


        /// <summary>
        /// Resolves the newest revision id for a workflow name through the service. On failure
        /// Result stays "" and Error explains why.
        /// </summary>
        public UAManagement.StringResult GetLastRevisionIdFromName(String sWFName)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            UAManagement.StringResult res = new UAManagement.StringResult("", (string)null);

            try
            {
                string errorMessage;
                approveService = this.GetApproveService(out errorMessage);
                if(!String.IsNullOrWhiteSpace(errorMessage))
                {
                    res.Error = new UAManagement.CManageError(errorMessage);
                    return res;
                }

                try
                {
                    approveService.IsAlive();
                }
                catch (Exception)
                {
                    res.Error = new UAManagement.CManageError("Workflow-Service steht nicht zur Verfügung.");
                }
                // Unlike the BoolResult methods, this keeps the local res object and only assigns
                // Result. An error recorded by a failed probe therefore stays next to a successful
                // Result.
                res.Result = approveService.GetLastRevisionIdFromName(sWFName);
                // Disconnect is skipped when the service call throws, because the finally block is
                // empty.
                Disconnect(approveService);
            }
            catch (Exception)
            {
                res.Error = new UAManagement.CManageError("Fehler beim Verarbeiten der Aktion: GetLastRevisionIdFromName");
            }
            finally
            {

            }

            return res;
        }

        /// <summary>
        /// Asks the service to delete the page identified by sPageID from the workflow, for the
        /// given Kuerzel. Result starts false, and on success the service's BoolResult replaces the
        /// local one.
        /// </summary>
        public UAManagement.BoolResult DeleteFile(string sKuerzel, string sWorkflowId, string sPageID)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            UAManagement.BoolResult res = new UAManagement.BoolResult(false,"");

            try
            {
                string errorMessage;
                approveService = this.GetApproveService(out errorMessage);
                if(!String.IsNullOrWhiteSpace(errorMessage))
                {
                    res.Result = false;
                    res.Error = new UAManagement.CManageError(errorMessage);
                    return res;
                }

                try
                {
                    approveService.IsAlive();
                }
                catch (Exception)
                {
                    res.Error = new UAManagement.CManageError("Workflow-Service steht nicht zur Verfügung.");
                }
                // A probe error set just above is lost here if the service call succeeds, because
                // res is replaced.
                res = approveService.DeleteFile(sKuerzel, sWorkflowId, sPageID);
                Disconnect(approveService);
            }
            catch (Exception)
            {
                // Keeps Result at its current value (false unless the service already answered)
                // and only sets Error.
                res.Error = new UAManagement.CManageError("Fehler beim Verarbeiten der Aktion: DeleteFile");
            }
            finally
            {

            }

            return res;
        }

        /// <summary>
        /// Uploads the described file into a workflow through the service. It returns the service's
        /// UploadResult, or null when the probe fails or anything throws.
        /// </summary>
        public Dralalio.ApproveService.UploadResult AddFile2Workflow(Dralalio.ApproveService.UploadFileInfo fileInfo)
        {
            Dralalio.ApproveService.UploadResult res = null;
            Dralalio.ApproveService.IApproveService approveService = null;
            List<Dralalio.ApproveService.ArchivUser> archivUser = new List<ApproveService.ArchivUser>();

            try
            {
                approveService = this.GetApproveService();
                try
                {
                    approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                res = approveService.AddFile2Workflow(fileInfo);
                // Reached only on success; the exception path returns without calling Disconnect.
                Disconnect(approveService);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {

            }

            return res;
        }

        /// <summary>
        /// Returns the service's archive groups as an array. Any failure is swallowed and yields an
        /// empty array, so an empty result does not mean the service has no groups.
        /// </summary>
        public Dralalio.ApproveService.ArchivGroup[] GetArchivGroups()
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            List<Dralalio.ApproveService.ArchivGroup> lResult = new List<ApproveService.ArchivGroup>();

            try
            {
                approveService = this.GetApproveService();
                try
                {
                    approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                // If the service returns null, AddRange throws and the catch leaves the list
                // empty.
                lResult.AddRange(approveService.GetArchivGroups());
                Disconnect(approveService);
            }
            catch (Exception)
            {
            }
            finally
            {

            }

            return lResult.ToArray();
        }

        /// <summary>
        /// Same pattern as GetArchivGroups, for archive users: an empty array on any failure.
        /// </summary>
        public Dralalio.ApproveService.ArchivUser[] GetArchivUser()
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            List<Dralalio.ApproveService.ArchivUser> lResult = new List<ApproveService.ArchivUser>();

            try
            {
                approveService = this.GetApproveService();
                try
                {
                    approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                lResult.AddRange(approveService.GetArchivUser());
                Disconnect(approveService);
            }
            catch (Exception)
            {
            }
            finally
            {

            }

            return lResult.ToArray();
        }

        
        /// <summary>
        /// Sends the workflow instance back to its sender as an escalation, with a description,
        /// through the service's Ext variant. Result starts true and is set false on an error
        /// message or any exception.
        /// </summary>
        public UAManagement.BoolResult GetBackToSenderByEscalation(string sWFInstanceID, string sEscalationDescription)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            UAManagement.BoolResult res = new UAManagement.BoolResult();
            res.Result = true;
            try
            {
                string errorMessage;
                approveService = this.GetApproveService(out errorMessage);
                if(!String.IsNullOrWhiteSpace(errorMessage))
                {
                    res.Result = false;
                    res.Error = new UAManagement.CManageError(errorMessage);
                    return res;
                }

                try
                {
                    approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                // On success, the service's BoolResult replaces the local one entirely.
                res = approveService.GetBackToSenderExt(sWFInstanceID, true, sEscalationDescription);
                Disconnect(approveService);
            }
            catch (Exception ex)
            {
                res.Result = false;
                // ex.ToString() includes the exception type, message, stack trace and any inner
                // exception. A dead service therefore reports both the German wrapper text and the
                // original cause.
                res.Error = new UAManagement.CManageError(ex.ToString());
            }
            finally
            {

            }

            return res;
        }

        /// <summary>
        /// Plain variant of the send-back-to-sender call without escalation data, with the same
        /// result handling as GetBackToSenderByEscalation.
        /// </summary>
        public UAManagement.BoolResult GetBackToSender(string sWFInstanceID)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            UAManagement.BoolResult res = new UAManagement.BoolResult();
            res.Result = true;
            try
            {
                string errorMessage;
                approveService = this.GetApproveService(out errorMessage);
                if(!String.IsNullOrWhiteSpace(errorMessage))
                {
                    res.Result = false;
                    res.Error = new UAManagement.CManageError(errorMessage);
                    return res;
                }

                try
                {
                    approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                // Disconnect below runs only when this call returns, because the finally block is
                // empty.
                res = approveService.GetBackToSender(sWFInstanceID);
                Disconnect(approveService);
            }
            catch (Exception ex)
            {
                res.Result = false;
                res.Error = new UAManagement.CManageError(ex.ToString());
            }
            finally
            {

            }

            return res;
        }

        /// <summary>
        /// Sends the instance back to the named group as an escalation, through the Ext variant
        /// with the description. Error and Result handling match GetBackToSenderByEscalation.
        /// </summary>
        public UAManagement.BoolResult GetBackToGroupByEscalation(string sWFInstanceID, string sGroupName, string sEscalationDescription)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            UAManagement.BoolResult res = new UAManagement.BoolResult();
            res.Result = true;
            try
            {
                string errorMessage;
                approveService = this.GetApproveService(out errorMessage);
                if(!String.IsNullOrWhiteSpace(errorMessage))
                {
                    res.Result = false;
                    res.Error = new UAManagement.CManageError(errorMessage);
                    return res;
                }

                try
                {
                    approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                res = approveService.GetBackToGroupExt(sWFInstanceID, sGroupName, true, sEscalationDescription);
                Disconnect(approveService);
            }
            catch (Exception ex)
            {
                res.Result = false;
                res.Error = new UAManagement.CManageError(ex.ToString());
            }
            finally
            {

            }

            return res;
        }

        /// <summary>
        /// Plain variant of the send-back-to-group call, with the same result handling as the other
        /// GetBack methods.
        /// </summary>
        public UAManagement.BoolResult GetBackToGroup(string sWFInstanceID, string sGroupName)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            UAManagement.BoolResult res = new UAManagement.BoolResult();
            res.Result = true;
            try
            {
                string errorMessage;
                approveService = this.GetApproveService(out errorMessage);
                if(!String.IsNullOrWhiteSpace(errorMessage))
                {
                    res.Result = false;
                    res.Error = new UAManagement.CManageError(errorMessage);
                    return res;
                }

                try
                {
                    approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }

                res = approveService.GetBackToGroup(sWFInstanceID, sGroupName);
                Disconnect(approveService);
            }
            catch (Exception ex)
            {
                res.Result = false;
                res.Error = new UAManagement.CManageError(ex.ToString());
            }
            finally
            {

            }

            return res;
        }

        /// <summary>
        /// Asks the service whether the approval in wfSubmit may be submitted to its instance.
        /// Unlike the GetBack methods, Result starts false, so a failure and a negative answer look
        /// the same apart from Error.
        /// </summary>
        public UAManagement.BoolResult CanSubmitApprovalToInstanceGuid(Dralalio.ApproveService.WFSubmit wfSubmit)
        {
            Dralalio.ApproveService.IApproveService approveService = null;
            UAManagement.BoolResult res = new UAManagement.BoolResult();
            res.Result = false;
            try
            {
                string errorMessage;
                approveService = this.GetApproveService(out errorMessage);
                if(!String.IsNullOrWhiteSpace(errorMessage))
                {
                    res.Result = false;
                    res.Error = new UAManagement.CManageError(errorMessage);
                    return res;
                }

                try
                {
                    approveService.IsAlive();
                }
                catch (Exception ex)
                {
                    throw new Exception("Workflow-Service steht nicht zur Verfügung.", ex);
                }


                res = approveService.CanSubmitApprovalToInstanceGuid(wfSubmit);
                Disconnect(approveService);
            }
            catch (Exception ex)
            {
                res.Result = false;
                // Only ex.Message is kept, so a dead service reports just the German wrapper text
                // without the inner exception's details.
                res.Error = new UAManagement.CManageError(ex.Message);
            }
            finally
            {

            }

            return res;
        }

        /// <summary>
        /// Standardmäßiges starten neuer Workflows.
        /// Erwartet wird der Name des Workflows und man bekommt die - im System - aktuellste Revision.
        /// </summary>
        public Dralalio.ApproveService.StartWorkflowResult StartWorkflowFromName(int nMandNr, int nKanzlei, int nBetriebNr, int nSourceModul, string sAbsender, string sAbsenderEmail, string sDocId, string sWorkflowName, string sAnmerkung, string sGroupRole)
        {
            // An empty or whitespace revision id yields WORKFLOW_NOT_ASSIGNED with DocId left
            // unset. Otherwise the resolved id goes to the StartWorkflowFromId overload that takes
            // sGroupRole.
            string sWFId = common_cs.CHelpers.GetLastRevisionIdFromWorkflowName(sWorkflowName, this._sysContext);
            if (String.IsNullOrWhiteSpace(sWFId))
                return new Dralalio.ApproveService.StartWorkflowResult() { Error = Dralalio.ApproveService.StartWorkflowResult.WorkflowError.WORKFLOW_NOT_ASSIGNED };
            else
                return StartWorkflowFromId(nMandNr, nKanzlei, nBetriebNr, nSourceModul, sAbsender, sAbsenderEmail, sDocId, sWFId, sAnmerkung, sGroupRole);
        }

        /// <summary>
        /// Standardmäßiges starten neuer Workflows.
        /// Erwartet wird die ID des Workflows.
        /// </summary>
        public Dralalio.ApproveService.StartWorkflowResult StartWorkflowFromId(int nMandNr, int nKanzlei, int nBetriebNr, int nSourceModul, string sAbsender, string sAbsenderEmail, string sDocId, string sWorkflowID, string sAnmerkung, string sGroupRole)
        {
            Guid guidResult = Guid.Empty;
            Dralalio.ApproveService.StartWorkflowResult res = null;
            Dralalio.ApproveService.IApproveService approveService = null;

            string errorMessage = String.Empty;
            // The connection is opened outside any try, so a database failure here propagates to
            // the caller instead of becoming a StartWorkflowResult error.
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();

                // -1 turns fulltext preparation off. Otherwise it runs only when the page count
                // exceeds the threshold. With a threshold of 5, a document with 6 pages is
                // prepared and one with 5 is not.
                if (this._sysContext.Data.WF_PREPARE_FULLTEXT_COUNT != -1)
                {
                    // Hole die Anzahl der pages
                    string[] PageIDs = UAManagement.Capture.Document.GetPageIDs(sDocId, con);
                    if (PageIDs.Length > this._sysContext.Data.WF_PREPARE_FULLTEXT_COUNT)
                    {
                        // The returned BoolResult is not inspected, so the workflow start goes
                        // ahead even if preparation fails.
                        UAManagement.BoolResult res2 = this.PrepareFulltextForWFRecherche(sDocId, con);
                    }
                }
            }


            try
            {
                // Any non-blank message is reported as CLIENT_SERVER_VERSION_MISMATCH, whatever
                // the message says.
                approveService = this.GetApproveService(out errorMessage);
                if(!String.IsNullOrWhiteSpace(errorMessage))
                {
                    res = new Dralalio.ApproveService.StartWorkflowResult();
                    res.DocId = sDocId;
                    res.Error = Dralalio.ApproveService.StartWorkflowResult.WorkflowError.CLIENT_SERVER_VERSION_MISMATCH;
                    return res;
                }
            }
            catch
            {
                // The start failed before the call, reported like the later catch.
                res = new Dralalio.ApproveService.StartWorkflowResult();
                res.Error = Dralalio.ApproveService.StartWorkflowResult.WorkflowError.UNKNOWN_ERROR;
                res.DocId = sDocId;
                return res;
            }

            try
            {
                // The last argument is passed as an empty string. Unlike the overloads above, no
                // IsAlive probe comes first, so an unreachable service surfaces as an exception
                // from this call.
                res = approveService.StartWorkflowFromId(nMandNr, nKanzlei, nBetriebNr, nSourceModul, sAbsender, sAbsenderEmail, sDocId, sWorkflowID, sAnmerkung, sGroupRole, "");
                // Disconnect runs only after a successful start, because this method has no
                // finally block.
                Disconnect(approveService);
            }
            catch (Exception ex)
            {
                res = new Dralalio.ApproveService.StartWorkflowResult();
                // The "is" check also matches subclasses of TimeoutException, and every other
                // exception type maps to UNKNOWN_ERROR.
                if (ex is TimeoutException)
                    res.Error = Dralalio.ApproveService.StartWorkflowResult.WorkflowError.SERVICE_TIMEOUT_EXCEPTION;
                else
                    res.Error = Dralalio.ApproveService.StartWorkflowResult.WorkflowError.UNKNOWN_ERROR;
                res.DocId = sDocId;
                return res;
            }

            return res;
        }

        /// <summary>
        /// Standardmäßiges starten neuer Workflows.
        /// Erwartet wird der Name des Workflows und man bekommt die - im System - aktuellste Revision.
        /// </summary>
        public Dralalio.ApproveService.StartWorkflowResult StartWorkflowFromName(int nMandNr, int nKanzlei, int nBetriebNr, int nSourceModul, string sAbsender, string sAbsenderEmail, string sDocId, string sWorkflowName, string sAnmerkung, string sExternUserName, string sExternUserEmail, SCOPE_TYPE scopeTyp)
        {
            // Extern-user variant of the by-name start. It resolves the newest revision id the
            // same way, then passes the extern user name, email and scope to the private overload.
            string sWFId = common_cs.CHelpers.GetLastRevisionIdFromWorkflowName(sWorkflowName, this._sysContext);
            if (String.IsNullOrWhiteSpace(sWFId))
                return new Dralalio.ApproveService.StartWorkflowResult() { Error = Dralalio.ApproveService.StartWorkflowResult.WorkflowError.WORKFLOW_NOT_ASSIGNED };
            else
                return StartWorkflowFromId(nMandNr, nKanzlei, nBetriebNr, nSourceModul, sAbsender, sAbsenderEmail, sDocId, sWFId, sAnmerkung, sExternUserName, sExternUserEmail, scopeTyp);
        }

        /// <summary>
        /// Methode wird nur intern verwendet.
        /// </summary>
        /// <param name="nMandNr"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="nBetriebNr"></param>
        /// <param name="nSourceModul"></param>
        /// <param name="sAbsender"></param>
        /// <param name="sAbsenderEmail"></param>
        /// <param name="sDocId"></param>
        /// <param name="sWorkflowID"></param>
        /// <param name="sAnmerkung"></param>
        /// <param name="sExternUserName"></param>
        /// <param name="sExternUserEmail"></param>
        /// <returns></returns>
        private Dralalio.ApproveService.StartWorkflowResult StartWorkflowFromId(int nMandNr, int nKanzlei, int nBetriebNr, int nSourceModul, string sAbsender, string sAbsenderEmail, string sDocId, string sWorkflowID, string sAnmerkung, string sExternUserName, string sExternUserEmail, SCOPE_TYPE scopeTyp)
        {
            // Filled by PrepareExternWorkflowUser and handed to the public overload, which decides
            // from it whether to use the extern-user start.
            UAManagement.Fibu.WorkflowExternUserInfo extUserInfo = null;

            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    con.Open();
                }
                catch (Exception)
                {
                    // A failed open is reported as DB_OPEN instead of being thrown, unlike the
                    // unguarded opens in the other start overloads.
                    return new Dralalio.ApproveService.StartWorkflowResult() { Error = Dralalio.ApproveService.StartWorkflowResult.WorkflowError.DB_OPEN };
                }

                try
                {
                    int nRes = UAManagement.Helpers.CHelpFunctions.PrepareExternWorkflowUser(nMandNr, nKanzlei, nBetriebNr, (int)_sysContext.Data.Fibu, sAbsender, sExternUserName, sExternUserEmail, scopeTyp, out extUserInfo, con);

                    // Return codes -1 and -2 both map to EXTERN_USER_ARGUMENT. With no default
                    // branch, 0 and any other code fall through and the start continues.
                    switch (nRes)
                    {
                        case -1:
                            return new Dralalio.ApproveService.StartWorkflowResult() { Error = Dralalio.ApproveService.StartWorkflowResult.WorkflowError.EXTERN_USER_ARGUMENT };
                        case -2:
                            return new Dralalio.ApproveService.StartWorkflowResult() { Error = Dralalio.ApproveService.StartWorkflowResult.WorkflowError.EXTERN_USER_ARGUMENT };
                        case 0: break;
                    }
                }
                catch (Exception)
                {
                    // Exceptions from the preparation become UNKNOWN_ERROR, and DocId is not set
                    // on this result.
                    return new Dralalio.ApproveService.StartWorkflowResult() { Error = Dralalio.ApproveService.StartWorkflowResult.WorkflowError.UNKNOWN_ERROR };
                }

                // No group role is passed, so the default "" applies. This connection stays open
                // until the nested start returns, while that call opens its own second connection.
                return StartWorkflowFromId(nMandNr, nKanzlei, nBetriebNr, nSourceModul, sAbsender, sAbsenderEmail, sDocId, sWorkflowID, sAnmerkung, extUserInfo);
            }
        }
     

        /// <summary>
        /// Für den Versand von Workflows mit externen Mitarbeitern
        /// </summary>
        /// <param name="nMandNr"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="nBetriebNr"></param>
        /// <param name="nSourceModul"></param>
        /// <param name="sAbsender"></param>
        /// <param name="sAbsenderEmail"></param>
        /// <param name="sDocId"></param>
        /// <param name="sWorkflowID"></param>
        /// <param name="sAnmerkung"></param>
        /// <param name="extUserInfo"></param>
        /// <param name="sGroupRole">Group oder Role, Object[0] == WAS; die Stellen vom Object[0] sind auch fuer Object[1]</param>
        /// <returns></returns>
        public Dralalio.ApproveService.StartWorkflowResult StartWorkflowFromId(int nMandNr, int nKanzlei, int nBetriebNr, int nSourceModul, 
                                                                                string sAbsender, string sAbsenderEmail, string sDocId, string sWorkflowID, string sAnmerkung,
                                                                                WorkflowExternUserInfo extUserInfo, string sGroupRole = "")
        {
            // The proxy is requested before the fulltext step. There is no IsAlive probe, and the
            // empty catch leaves approveService null on failure.
            Guid guidResult = Guid.Empty; // Result as Guid
            Dralalio.ApproveService.StartWorkflowResult res = null;
            Dralalio.ApproveService.IApproveService approveService = null;

            try
            {
                approveService = this.GetApproveService();
            }
            catch{}

            // As in the other by-id overload, con.Open() is unguarded, so database errors escape
            // to the caller.
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();

                // Same threshold rule as the other overload: -1 disables it, otherwise it prepares
                // only when the page count exceeds the configured value. The preparation result is
                // ignored.
                if (this._sysContext.Data.WF_PREPARE_FULLTEXT_COUNT != -1)
                {
                    // Hole die Anzahl der pages
                    string[] PageIDs = UAManagement.Capture.Document.GetPageIDs(sDocId, con);
                    if (PageIDs.Length > this._sysContext.Data.WF_PREPARE_FULLTEXT_COUNT)
                    {
                        UAManagement.BoolResult res2 = this.PrepareFulltextForWFRecherche(sDocId, con);
                    }
                }
            }


            try
            {
                // With no extern user info, this is the plain start. If approveService is null
                // because GetApproveService failed above, this call throws and the catch reports
                // UNKNOWN_ERROR.
                if (extUserInfo == null)
                    res = approveService.StartWorkflowFromId(nMandNr, nKanzlei, nBetriebNr, nSourceModul, sAbsender, sAbsenderEmail, sDocId, sWorkflowID, sAnmerkung, sGroupRole, "");
                else
                {
                    // The workflow definition is fetched to check that it supports extern users
                    // before starting it with one.
                    ApproveService.CWFInfo wfInfo = approveService.GetWorkflow(sWorkflowID);

                    // Returns EXTERN_USER_NOT_DEFINED with an empty WFID from inside the try, so
                    // Disconnect is not reached on this path.
                    if (!wfInfo.ContainsExternUser)
                    {
                        Dralalio.ApproveService.StartWorkflowResult swr = new Dralalio.ApproveService.StartWorkflowResult();
                        swr.DocId = sDocId;
                        swr.WFID = Guid.Empty;
                        swr.Error = Dralalio.ApproveService.StartWorkflowResult.WorkflowError.EXTERN_USER_NOT_DEFINED;
                        return swr;
                    }
                    // Passes the extern user's ID, name and email as prepared by
                    // PrepareExternWorkflowUser, along with the group role.
                    res = approveService.StartWorkflowFromIdWithExternUser(nMandNr, nKanzlei, nBetriebNr, nSourceModul, sAbsender, sAbsenderEmail, sDocId, sWorkflowID, sAnmerkung, extUserInfo.ID, extUserInfo.EXT_USERNAME, extUserInfo.EXT_EMAIL, sGroupRole);
                }
                Disconnect(approveService);
            }
            catch (Exception ex)
            {
                // Only this overload logs the failure. The full exception text goes to the
                // DralaLioWorkflow log before the error is mapped.
                UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.DralaLioWorkflow, "").WriteLogEntry(LogEntryType.Error, ex.ToString(), null);

                res = new Dralalio.ApproveService.StartWorkflowResult();
                // Timeouts, including subclasses of TimeoutException, become
                // SERVICE_TIMEOUT_EXCEPTION. Everything else becomes UNKNOWN_ERROR, and DocId is
                // set so the caller can tell which document failed.
                if (ex is TimeoutException)
                    res.Error = Dralalio.ApproveService.StartWorkflowResult.WorkflowError.SERVICE_TIMEOUT_EXCEPTION;
                else
                    res.Error = Dralalio.ApproveService.StartWorkflowResult.WorkflowError.UNKNOWN_ERROR;
                res.DocId = sDocId;
                return res;
            }

            return res;
        }
    }
}
