using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Results;
using System.Data;
using System.Data.Odbc;
using Dralalio;
using UAManagement;
using UAWebCommon.Helpers;
using UAWebCommon.IndexAccess;
using System.Text;
using System.IO;
using System.Net.Http.Headers;
using UAWebCommon;
using UAWebCommon.Models;
using UAWebCommon.Models.RequestInfos;
using UAWebCommon.Jobs;
using UAWebCommon.Sachkonten;
using UAWebCommon.Personenkonten;
using UAWebCommon.DocAccess;
using common_cs;
using UAManagement.Jobs;
using UAManagement.Capture;
using UAManagement.FENSAREX;
using UAManagement.Context;
using UAManagement.Fibu;
using UAManagement.Server;
using UAManagement.Helpers;
using Dralalio.ApproveService;
using CWFCompletedInfo = Dralalio.ApproveService.CWFCompletedInfo;
using Dralalio.Context;
using UAServiceDS;
using UAWebWorkflowService.JSObjects;
using System.Runtime.CompilerServices;
using System.Data.SqlClient;

namespace UAWebWorkflowService.Controller
{
    #region Controller
    /// <summary>
    /// Every action needs an authenticated caller in the "members" role. User.Identity.Name then
    /// serves as the caller's Kuerzel for preference rows, service calls, locks and stack lookups,
    /// so a changed identity format changes which rows and jobs are matched.
    /// </summary>
    [RoutePrefix("api/wf/workflows")]
    [Authorize(Roles = "members")]
    public class WorkflowServiceController : ApiController
    {
        #region Helper Methods
        /// <summary>
        /// Wraps a message into an HttpResponseException that carries status 500 and the text as
        /// plain string content. The exception is only returned, so a caller has to throw it for
        /// the response to take effect.
        /// </summary>
        private HttpResponseException BuildHttpResponseException(string sMessage)
        {
            HttpResponseMessage msg = new HttpResponseMessage(System.Net.HttpStatusCode.InternalServerError);
            msg.Content = new StringContent(sMessage);
            return new HttpResponseException(msg);
        }
        /// <summary>
        /// Writes the calling member's name in square brackets to the console as a simple trace.
        /// The workflow actions pass their own name explicitly; when the argument is left out,
        /// CallerMemberName fills in the name of the calling method.
        /// </summary>
        private void PrintInfo([CallerMemberName] string sCallerMember = "")
        {
            Console.WriteLine("[" + sCallerMember + "]");
        }
        #endregion

        #region Endpoints

        #region Workflow-Monitor
        /// <summary>
        /// Passes the workflow id and the caller's name to WorkflowManagerBase.GetBackTo and
        /// returns its BoolResult unchanged, so success and failure both arrive as HTTP 200 and the
        /// client has to read the BoolResult to tell them apart.
        /// </summary>
        [HttpGet]
        [Route("getBackTo")]
        public IHttpActionResult GetBackTo(string WFID)
        {
            BoolResult result = new WorkflowManagerBase(MachineSettings.GetGlobalSettings().BaseSystemContext).GetBackTo(WFID, User.Identity.Name);
            return Ok(result);
        }

        /// <summary>
        /// Reports whether a workflow id is known, as a BoolResult from WorkflowManagerBase, with
        /// no user check and no error wrapping in this action.
        /// </summary>
        [HttpGet]
        [Route("checkWorkflowIdExists")]
        public IHttpActionResult CheckWorkflowIdExists(string WFID)
        {
            BoolResult result = new WorkflowManagerBase(MachineSettings.GetGlobalSettings().BaseSystemContext).CheckWorkflowIdExists(WFID);
            return Ok(result);
        }

        /// <summary>
        /// Same existence check as checkWorkflowIdExists, but keyed by a document id;
        /// WorkflowManagerBase resolves the document to its workflow.
        /// </summary>
        [HttpGet]
        [Route("checkWorkflowIdExistsFromDocID")]
        public IHttpActionResult CheckWorkflowIdExistsFromDocID(string docId)
        {
            BoolResult result = new WorkflowManagerBase(MachineSettings.GetGlobalSettings().BaseSystemContext).CheckWorkflowIdExistsFromDocId(docId);
            return Ok(result);
        }

        /// <summary>
        /// Runs the workflow-monitor search for the caller. The web search model is copied into the
        /// service's own FullTextSearchQueryParams, the type and date range from the query are
        /// passed alongside, and the found items are returned in ResultObject.
        /// </summary>
        [HttpPost]
        [Route("WFMonitorSearch")]
        public IHttpActionResult WFMonitorSearch(WFMonitorSearchQuery query)
        {
            MachineSettings settings = MachineSettings.GetGlobalSettings();
            WorkflowManagerBase manager = new WorkflowManagerBase(settings.BaseSystemContext);
            ObservableResult<Dralalio.ApproveService.FulltextSearchResult[]> result = new ObservableResult<Dralalio.ApproveService.FulltextSearchResult[]>(true);
            // Only a real full-text search gets its term trimmed and rewritten by
            // CHelpers.PrepareForFulltextSearch for the configured database type; for a field
            // search the string is passed on exactly as the client sent it.
            if (query.SearchParams.IsFulltextSearch)
            {
                query.SearchParams.FullTextSearchString = CHelpers.PrepareForFulltextSearch(query.SearchParams.FullTextSearchString.Trim(), settings.BaseSystemContext.ConContext.DbType);
            }
            // The service expects its own parameter classes, so the web model cannot be handed
            // over directly and each value is copied across.
            Dralalio.ApproveService.FullTextSearchQueryParams searchParams = new Dralalio.ApproveService.FullTextSearchQueryParams();
            searchParams.FullTextSearchString = query.SearchParams.FullTextSearchString;
            searchParams.IsFulltextSearch = query.SearchParams.IsFulltextSearch;
            List<Dralalio.ApproveService.FullTextSearchParam> paramList = new List<Dralalio.ApproveService.FullTextSearchParam>();
            // Each web parameter becomes one service parameter with the same IndexField,
            // IndexFieldValue and IndexFieldArt, keeping the client's order; an empty list
            // produces an empty array.
            foreach (UAWebCommon.Models.FullTextSearchParam webParam in query.SearchParams.FullTextSearchParams)
            {
                Dralalio.ApproveService.FullTextSearchParam serviceParam = new Dralalio.ApproveService.FullTextSearchParam();
                serviceParam.IndexField = webParam.IndexField;
                serviceParam.IndexFieldValue = webParam.IndexFieldValue;
                serviceParam.IndexFieldArt = webParam.IndexFieldArt;
                paramList.Add(serviceParam);
            }
            searchParams.FullTextSearchParams = paramList.ToArray();
            // A failing search does not change the HTTP status: the exception message is put into
            // result.Error and the response is still 200 with ResultObject left unset.
            try
            {
                result.ResultObject = manager.SearchFulltextExt(searchParams, User.Identity.Name, query.type, query.dtFrom, query.dtTo);
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.Message);
                Ok(result);
            }
            return Ok(result);
        }

        /// <summary>
        /// Returns completion info for the given workflow ids of workflows the caller sent. The id
        /// array comes from the request body; service errors are reported in result.Error with
        /// status 200.
        /// </summary>
        [HttpPost]
        [Route("getSendedWorkflowInfoFromIds")]
        public IHttpActionResult GetSendedWorkflowInfoFromIds(string[] workflowIds)
        {
            WorkflowManagerBase manager = new WorkflowManagerBase(MachineSettings.GetGlobalSettings().BaseSystemContext);
            ObservableResult<CWFCompletedInfo[]> result = new ObservableResult<CWFCompletedInfo[]>(true);
            try
            {
                result.ResultObject = manager.GetSendedWorkflowInfoFromIds(workflowIds);
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.Message);
                Ok(result);
            }
            return Ok(result);
        }

        /// <summary>
        /// Same pattern as getSendedWorkflowInfoFromIds, asking WorkflowManagerBase for workflows
        /// in the waiting-for-action state.
        /// </summary>
        [HttpPost]
        [Route("getWaitForActionWorkflowInfoFromIds")]
        public IHttpActionResult GetWaitForActionWorkflowInfoFromIds(string[] workflowIds)
        {
            WorkflowManagerBase manager = new WorkflowManagerBase(MachineSettings.GetGlobalSettings().BaseSystemContext);
            ObservableResult<CWFCompletedInfo[]> result = new ObservableResult<CWFCompletedInfo[]>(true);
            try
            {
                result.ResultObject = manager.GetWaitForActionWorkflowInfoFromIds(workflowIds);
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.Message);
                Ok(result);
            }
            return Ok(result);
        }

        /// <summary>
        /// Same pattern, for workflows that wait to be picked up; the result type is
        /// CWFCompletedInfo like the other running-workflow queries.
        /// </summary>
        [HttpPost]
        [Route("getWaitForPickUpWorkflowInfoFromIds")]
        public IHttpActionResult GetWaitForPickUpWorkflowInfoFromIds(string[] workflowIds)
        {
            WorkflowManagerBase manager = new WorkflowManagerBase(MachineSettings.GetGlobalSettings().BaseSystemContext);
            ObservableResult<CWFCompletedInfo[]> result = new ObservableResult<CWFCompletedInfo[]>(true);
            try
            {
                result.ResultObject = manager.GetWaitForPickUpWorkflowInfoFromIds(workflowIds);
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.Message);
                Ok(result);
            }
            return Ok(result);
        }

        /// <summary>
        /// Archived counterpart of getSendedWorkflowInfoFromIds; archived lookups return
        /// CWFArchivInstanceInfo items instead of CWFCompletedInfo.
        /// </summary>
        [HttpPost]
        [Route("getSendedArchivedWorkflowInfoFromIds")]
        public IHttpActionResult GetSendedArchivedWorkflowInfoFromIds(string[] workflowIds)
        {
            WorkflowManagerBase manager = new WorkflowManagerBase(MachineSettings.GetGlobalSettings().BaseSystemContext);
            ObservableResult<CWFArchivInstanceInfo[]> result = new ObservableResult<CWFArchivInstanceInfo[]>(true);
            try
            {
                result.ResultObject = manager.GetSendedArchivedWorkflowInfoFromIds(workflowIds);
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.Message);
                Ok(result);
            }
            return Ok(result);
        }

        /// <summary>
        /// Archived counterpart of the waiting-for-action query, returning CWFArchivInstanceInfo
        /// items.
        /// </summary>
        [HttpPost]
        [Route("getWaitForActionArchivedWorkflowInfoFromIds")]
        public IHttpActionResult GetWaitForActionArchivedWorkflowInfoFromIds(string[] workflowIds)
        {
            WorkflowManagerBase manager = new WorkflowManagerBase(MachineSettings.GetGlobalSettings().BaseSystemContext);
            ObservableResult<CWFArchivInstanceInfo[]> result = new ObservableResult<CWFArchivInstanceInfo[]>(true);
            try
            {
                result.ResultObject = manager.GetWaitForActionArchivedWorkflowInfoFromIds(workflowIds);
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.Message);
                Ok(result);
            }
            return Ok(result);
        }

        /// <summary>
        /// Archived counterpart of the waiting-for-pick-up query, returning CWFArchivInstanceInfo
        /// items.
        /// </summary>
        [HttpPost]
        [Route("getWaitForPickUpArchivedWorkflowInfoFromIds")]
        public IHttpActionResult GetWaitForPickUpArchivedWorkflowInfoFromIds(string[] workflowIds)
        {
            WorkflowManagerBase manager = new WorkflowManagerBase(MachineSettings.GetGlobalSettings().BaseSystemContext);
            ObservableResult<CWFArchivInstanceInfo[]> result = new ObservableResult<CWFArchivInstanceInfo[]>(true);
            try
            {
                result.ResultObject = manager.GetWaitForPickUpArchivedWorkflowInfoFromIds(workflowIds);
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.Message);
                Ok(result);
            }
            return Ok(result);
        }

        /// <summary>
        /// Returns completion info for the listed workflow ids without a state filter chosen in
        /// this action; the filtering is done by
        /// WorkflowManagerBase.GetCompletedWorkflowInfoFromIds.
        /// </summary>
        [HttpPost]
        [Route("getCompletedWorkflowInfoFromIds")]
        public IHttpActionResult GetCompletedWorkflowInfoFromIds(string[] workflowIds)
        {
            WorkflowManagerBase manager = new WorkflowManagerBase(MachineSettings.GetGlobalSettings().BaseSystemContext);
            ObservableResult<CWFCompletedInfo[]> result = new ObservableResult<CWFCompletedInfo[]>(true);
            try
            {
                result.ResultObject = manager.GetCompletedWorkflowInfoFromIds(workflowIds);
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.Message);
                Ok(result);
            }
            return Ok(result);
        }

        /// <summary>
        /// Returns archive info for the listed workflow ids through
        /// WorkflowManagerBase.GetArchivedWorkflowInfoFromIds, with errors in result.Error and
        /// status 200.
        /// </summary>
        [HttpPost]
        [Route("getArchivedWorkflowInfoFromIds")]
        public IHttpActionResult GetArchivedWorkflowInfoFromIds(string[] workflowIds)
        {
            WorkflowManagerBase manager = new WorkflowManagerBase(MachineSettings.GetGlobalSettings().BaseSystemContext);
            ObservableResult<CWFArchivInstanceInfo[]> result = new ObservableResult<CWFArchivInstanceInfo[]>(true);
            try
            {
                result.ResultObject = manager.GetArchivedWorkflowInfoFromIds(workflowIds);
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.Message);
                Ok(result);
            }
            return Ok(result);
        }

        /// <summary>
        /// Loads one workflow instance and wraps it in CWFInstanceInfoWeb for the client.
        /// </summary>
        [HttpGet]
        [Route("getwfinstanceinfo")]
        public IHttpActionResult GetWFInstanceInfo(string WFID)
        {
            WorkflowManagerBase manager = new WorkflowManagerBase(MachineSettings.GetGlobalSettings().BaseSystemContext);
            ObservableResult<CWFInstanceInfoWeb> result = new ObservableResult<CWFInstanceInfoWeb>(true);
            CWFInstanceInfo instanceInfo = null;
            try
            {
                instanceInfo = manager.GetWFInstanceInfo(WFID);
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.Message);
                Ok(result);
            }
            // This runs after the try block even when the lookup threw, so CWFInstanceInfoWeb is
            // then built from a null instance while result.Error carries the message.
            result.ResultObject = new CWFInstanceInfoWeb(instanceInfo);
            return Ok(result);
        }

        /// <summary>
        /// Stores a grid's column order as a per-user preference in SYS_USER_PREF, keyed by the
        /// caller's name and a fixed key for the grid. The row is updated when it exists and
        /// inserted otherwise, so repeated saves keep a single row per user and grid.
        /// </summary>
        [HttpPost]
        [Route("savewfcolumnorder")]
        public IHttpActionResult SaveWFColumnOrder(int nGridType, string sColOrder)
        {
            ObservableResult<bool> result = new ObservableResult<bool>(true);
            CBaseSystemContext context = MachineSettings.GetGlobalSettings().BaseSystemContext;
            try
            {
                using (OdbcConnection con = new OdbcConnection(context.ConContext.ConnStrUD))
                {
                    con.Open();
                    string sKey;
                    // Maps the grid number to its preference key: 1 is the running-workflow search
                    // grid, 2 the archived search grid, 3 the workflow monitor. Any other number
                    // returns 500 before anything is read or written.
                    if (nGridType == 1)
                    {
                        sKey = "WEB_WFRECHERCHE_RUNNIGS_COLUMN_ORDER";
                    }
                    else if (nGridType == 2)
                    {
                        sKey = "WEB_WFRECHERCHE_ARCHIVED_COLUMN_ORDER";
                    }
                    else if (nGridType == 3)
                    {
                        sKey = "WEB_WFMONITOR_COLUMN_ORDER";
                    }
                    else
                    {
                        return InternalServerError(new Exception("Es wurde kein gültiger GridType übergeben"));
                    }
                    // ODBC parameters are positional, so the two AddWithValue calls must stay in
                    // the order of the question marks: user name first, then key.
                    OdbcCommand selectCmd = new OdbcCommand("SELECT WERT FROM SYS_USER_PREF WHERE KUERZEL=? AND SCHLUESSEL=?", con);
                    selectCmd.Parameters.AddWithValue("", User.Identity.Name);
                    selectCmd.Parameters.AddWithValue("", sKey);
                    // A non-null scalar means a row for this user and key exists. Example:
                    // nGridType 3 with sColOrder "Status;Betreff" either overwrites WERT of the
                    // existing WEB_WFMONITOR_COLUMN_ORDER row or creates it.
                    if (selectCmd.ExecuteScalar() != null)
                    {
                        OdbcCommand updateCmd = new OdbcCommand("UPDATE SYS_USER_PREF SET WERT=? WHERE KUERZEL=? AND SCHLUESSEL=?", con);
                        updateCmd.Parameters.AddWithValue("", sColOrder);
                        updateCmd.Parameters.AddWithValue("", User.Identity.Name);
                        updateCmd.Parameters.AddWithValue("", sKey);
                        updateCmd.ExecuteNonQuery();
                    }
                    else
                    {
                        // The insert lists no column names, so the four values follow the table's
                        // column order: user, key, column order, and an empty string for the
                        // fourth column.
                        OdbcCommand insertCmd = new OdbcCommand("INSERT INTO SYS_USER_PREF VALUES (?,?,?,?)", con);
                        insertCmd.Parameters.AddWithValue("", User.Identity.Name);
                        insertCmd.Parameters.AddWithValue("", sKey);
                        insertCmd.Parameters.AddWithValue("", sColOrder);
                        insertCmd.Parameters.AddWithValue("", "");
                        insertCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            return Ok(result);
        }

        /// <summary>
        /// Reads the column order saved by savewfcolumnorder for one grid and returns it as an
        /// array of column names in ResultObjectCollection. The same grid numbers 1 to 3 apply; any
        /// other number returns 500.
        /// </summary>
        [HttpGet]
        [Route("getwfcolumnorder")]
        public IHttpActionResult GetWFColumnOrder(int nGridType)
        {
            ObservableResult<string> result = new ObservableResult<string>(false);
            CBaseSystemContext context = MachineSettings.GetGlobalSettings().BaseSystemContext;
            try
            {
                using (OdbcConnection con = new OdbcConnection(context.ConContext.ConnStrUD))
                {
                    con.Open();
                    string sKey;
                    if (nGridType == 1)
                    {
                        sKey = "WEB_WFRECHERCHE_RUNNIGS_COLUMN_ORDER";
                    }
                    else if (nGridType == 2)
                    {
                        sKey = "WEB_WFRECHERCHE_ARCHIVED_COLUMN_ORDER";
                    }
                    else if (nGridType == 3)
                    {
                        sKey = "WEB_WFMONITOR_COLUMN_ORDER";
                    }
                    else
                    {
                        return InternalServerError(new Exception("Es wurde kein gültiger GridType übergeben"));
                    }
                    OdbcCommand selectCmd = new OdbcCommand("SELECT WERT FROM SYS_USER_PREF WHERE KUERZEL=? AND SCHLUESSEL=?", con);
                    selectCmd.Parameters.AddWithValue("", User.Identity.Name);
                    selectCmd.Parameters.AddWithValue("", sKey);
                    // ExecuteScalar returns null only when no row matches. A row whose WERT is SQL
                    // NULL comes back as DBNull, whose ToString is an empty string, and is split
                    // below.
                    object value = selectCmd.ExecuteScalar();
                    if (value != null)
                    {
                        // The stored value is split on semicolons without dropping empties.
                        // Example: "Status;Betreff;Datum" yields three names, while an empty value
                        // yields one empty name.
                        string[] parts = value.ToString().Split(new char[] { ';' });
                        List<string> columns = new List<string>();
                        foreach (string column in parts)
                        {
                            columns.Add(column);
                        }
                        result.ResultObjectCollection = columns.ToArray();
                        result.Error = null;
                    }
                    else
                    {
                        // A user who never saved an order gets a null collection with no error,
                        // which lets the client fall back to its default order.
                        result.ResultObjectCollection = null;
                        result.Error = null;
                    }
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            return Ok(result);
        }

        /// <summary>
        /// Saves the running-workflow monitor's extra columns for the caller under
        /// WEB_WFMONITOR_EXTRA_COLUMNS. The string is stored as sent once decoded;
        /// getrunningworkflowExtraColumns expects it as comma-separated "key:art" pairs.
        /// </summary>
        [HttpPost]
        [Route("setrunningworkflowExtraColumns")]
        public IHttpActionResult SetRunningWorkflowsExtraColumns(string extracolumnstring)
        {
            MachineSettings settings = MachineSettings.GetGlobalSettings();
            ObservableResult<bool> result = new ObservableResult<bool>(true);
            try
            {
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    // A null parameter is stored as an empty string after
                    // UriHelper.decodeQueryParamValue; ResultObject mirrors whether
                    // SysUserPrefHelper reported success, and an exception only sets result.Error.
                    if (SysUserPrefHelper.SetXML_WERTFromKey(User.Identity.Name, "WEB_WFMONITOR_EXTRA_COLUMNS", UriHelper.decodeQueryParamValue(extracolumnstring ?? ""), con))
                    {
                        result.ResultObject = true;
                    }
                    else
                    {
                        result.ResultObject = false;
                    }
                }
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.Message.ToString());
            }
            return Ok(result);
        }

        /// <summary>
        /// Reads the extra-column preference and parses it into ExtraColumnDefinition items. A
        /// blank or missing value leaves ResultObject unset; parse failures end up in result.Error
        /// with status 200.
        /// </summary>
        [HttpGet]
        [Route("getrunningworkflowExtraColumns")]
        public IHttpActionResult GetRunningWorkflowsExtraColumns()
        {
            MachineSettings settings = MachineSettings.GetGlobalSettings();
            List<ExtraColumnDefinition> columns = new List<ExtraColumnDefinition>();
            ObservableResult<ExtraColumnDefinition[]> result = new ObservableResult<ExtraColumnDefinition[]>(true);
            try
            {
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    // Read through SysUserPrefHelper.GetXML_WERTFromKey, the counterpart of the
                    // setter used by setrunningworkflowExtraColumns.
                    string sValue = SysUserPrefHelper.GetXML_WERTFromKey(User.Identity.Name, "WEB_WFMONITOR_EXTRA_COLUMNS", con);
                    if (!string.IsNullOrWhiteSpace(sValue))
                    {
                        // Entries are separated by commas and empty entries are skipped. Example:
                        // "Status:1,Betreff:2" gives two definitions with keys "Status" and
                        // "Betreff" and ext_art 1 and 2.
                        foreach (string entry in sValue.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            // Each entry must have a second part after the colon; an entry like
                            // "Status" leaves parts with one element, parts[1] throws, and the
                            // whole call reports that exception in result.Error.
                            string[] parts = entry.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                            ExtraColumnDefinition column = new ExtraColumnDefinition();
                            column.key = parts[0].Trim();
                            int nArt;
                            // The TryParse return value is not checked, so a non-numeric art such
                            // as "x" gives ext_art 0 instead of an error.
                            int.TryParse(parts[1].Trim(), out nArt);
                            column.ext_art = nArt;
                            columns.Add(column);
                        }
                        result.ResultObject = columns.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.Message.ToString());
            }
            return Ok(result);
        }

        /// <summary>
        /// Returns the workflows currently running for the caller as computed by
        /// WorkflowManagerBase.GetRunningWorkflows; a failure sets result.Error and still answers
        /// 200.
        /// </summary>
        [HttpGet]
        [Route("getrunningworkflows")]
        public IHttpActionResult GetRunningWorkflows()
        {
            WorkflowManagerBase manager = new WorkflowManagerBase(MachineSettings.GetGlobalSettings().BaseSystemContext);
            CWFCompletedInfo[] workflows = null;
            ObservableResult<CWFCompletedInfo[]> result = new ObservableResult<CWFCompletedInfo[]>(true);
            try
            {
                workflows = manager.GetRunningWorkflows(User.Identity.Name);
                result.ResultObject = workflows;
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.Message.ToString());
            }
            return Ok(result);
        }
        #endregion

        #region Buildworkflow
        /// <summary>
        /// Lists the users the workflow server knows, for building workflows. With bWithAbsender
        /// set, a pseudo entry with Kuerzel "*" and the name "[Absender]" is put at position 0,
        /// ahead of the real users.
        /// </summary>
        [HttpGet]
        [Route("getarchivuser/{bWithAbsender}")]
        public IHttpActionResult GetArchivUser(bool bWithAbsender)
        {
            ObservableResult<ArchivUser> result = new ObservableResult<ArchivUser>(false);
            string sError = string.Empty;
            try
            {
                // These Buildworkflow actions open the connection from the "ODBC_CONNECTION"
                // machine setting rather than from the context's ConnStrUD used in most other
                // actions.
                using (OdbcConnection con = new OdbcConnection(MachineSettings.GetValue<string>("ODBC_CONNECTION")))
                {
                    List<ArchivUser> users = new List<ArchivUser>();
                    con.Open();
                    // GetApproveService returns null when no client could be created; the text in
                    // sError is not used by this action.
                    IApproveService approveService = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError);
                    if (approveService != null)
                    {
                        users.AddRange(approveService.GetArchivUser());
                        // The pseudo entry is inserted after the real users are loaded, so it is
                        // always first; its Checked flag starts as false.
                        if (bWithAbsender)
                        {
                            ArchivUser sender = new ArchivUser();
                            sender.Checked = false;
                            sender.Kuerzel = "*";
                            sender.Name = "[Absender]";
                            sender.Fullname = "[Absender] (*)";
                            users.Insert(0, sender);
                        }
                        result.ResultObjectCollection = users.ToArray();
                        return Ok(result);
                    }
                    // With no service client, the response is still 200 and carries a null
                    // collection plus an error message saying the workflow server is unavailable
                    // or has the wrong version.
                    result.ResultObjectCollection = null;
                    result.Error = new CManageError("Der Workflow-Server steht nicht zur Verfügung oder hat die falsche Version.");
                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Returns the field names the workflow server offers, as ResultObjectCollection. Any
        /// exception during connection, lookup or the remote call returns 500.
        /// </summary>
        [HttpGet]
        [Route("getarchivfields")]
        public IHttpActionResult GetArchivFields()
        {
            ObservableResult<string> result = new ObservableResult<string>(false);
            string sError = string.Empty;
            try
            {
                using (OdbcConnection con = new OdbcConnection(MachineSettings.GetValue<string>("ODBC_CONNECTION")))
                {
                    List<string> fields = new List<string>();
                    con.Open();
                    IApproveService approveService = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError);
                    fields.AddRange(approveService.GetFields());
                    result.ResultObjectCollection = fields.ToArray();
                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Returns the groups the workflow server knows. As in getarchivuser, a missing service
        /// client yields 200 with a null collection and an error message, while exceptions return
        /// 500.
        /// </summary>
        [HttpGet]
        [Route("getarchivgroups")]
        public IHttpActionResult GetArchivgroups()
        {
            ObservableResult<ArchivGroup> result = new ObservableResult<ArchivGroup>(false);
            string sError = string.Empty;
            try
            {
                using (OdbcConnection con = new OdbcConnection(MachineSettings.GetValue<string>("ODBC_CONNECTION")))
                {
                    List<ArchivGroup> groups = new List<ArchivGroup>();
                    con.Open();
                    IApproveService approveService = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError);
                    if (approveService != null)
                    {
                        groups.AddRange(approveService.GetArchivGroups());
                        result.ResultObjectCollection = groups.ToArray();
                        return Ok(result);
                    }
                    result.ResultObjectCollection = null;
                    result.Error = new CManageError("Der Workflow-Server steht nicht zur Verfügung oder hat die falsche Version.");
                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Creates a new approval workflow on the workflow server from the posted
        /// BuildApproveWFJSON. The numeric result of BuildWFExt is turned into true or false plus a
        /// readable error message in ResultObject and Error.
        /// </summary>
        [HttpPost]
        [Route("buildapprovewf")]
        public IHttpActionResult BuildApproveWF(BuildApproveWFJSON info)
        {
            ObservableResult<bool> result = new ObservableResult<bool>(true);
            CBaseSystemContext context = MachineSettings.GetGlobalSettings().BaseSystemContext;
            try
            {
                using (OdbcConnection con = new OdbcConnection(context.ConContext.ConnStrUD))
                {
                    con.Open();
                    string sError = "";
                    // A null client is reported as a failed connection in the result body; no
                    // remote call is made and the status stays 200.
                    IApproveService approveService = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError);
                    if (approveService == null)
                    {
                        result.ResultObject = false;
                        result.Error = new CManageError("Die Verbindung zum Workflow-Server ist fehlgeschlagen!");
                    }
                    else
                    {
                        // Groups go in before users into one UAMember array; both ArchivGroup and
                        // ArchivUser are accepted here as UAMember. Both arrays must be present,
                        // since AddRange throws on null and the action then returns 500.
                        List<Dralalio.ApproveService.UAMember> members = new List<Dralalio.ApproveService.UAMember>();
                        members.AddRange(info.Groups);
                        members.AddRange(info.Users);
                        // Name, Receiver, UnReceiver, Modul, Type and Split are passed through
                        // unchanged.
                        IntResult buildResult = approveService.BuildWFExt(members.ToArray(), info.Name, info.Receiver, info.UnReceiver, info.Modul, info.Type, info.Split);
                        // An Error from the service wins over the numeric code. Otherwise 0 is
                        // success, -1 means a workflow with that name exists, -50 means the
                        // approval service could not be reached, and every other value is reported
                        // as a generic build failure.
                        if (buildResult.Error != null)
                        {
                            result.Error = buildResult.Error;
                            result.ResultObject = false;
                        }
                        else if (buildResult.Result == 0)
                        {
                            result.Error = null;
                            result.ResultObject = true;
                        }
                        else if (buildResult.Result == -1)
                        {
                            result.Error = new CManageError("Ein Genehmigungs-Workflow mit diesem Namen existiert bereits.\n\nBitte wählen Sie einen anderen Namen und versuchen es erneut.");
                            result.ResultObject = false;
                        }
                        else if (buildResult.Result == -50)
                        {
                            result.Error = new CManageError("Der Genehmigungsdienst konnte nicht angesprochen werden.");
                            result.ResultObject = false;
                        }
                        else
                        {
                            result.Error = new CManageError("Fehler beim Generieren des Genehmigungs-Workflows.");
                            result.ResultObject = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            return Ok(result);
        }
        #endregion

        #region Fibudata
        /// <summary>
        /// Resolves the document id behind a workflow instance: the job row in SYS_DMS_JOBS gives
        /// its FolderID, which is matched to SYS_DMS_HEFT.MAPPEN_ID, and the ID of the first joined
        /// row is returned. An unknown instance, or a folder without entries, returns an empty
        /// string, which the callers pass to Authorize as is.
        /// </summary>
        private string GetDocIdFromWFInstanceId(string WFInstanceId, OdbcConnection con)
        {
            OdbcCommand cmd = new OdbcCommand("", con);
            // The query text contains CR/LF line breaks inside the string, which ODBC treats as
            // whitespace; only the first row read is used when the folder holds more than one
            // entry.
            cmd.CommandText = "select  SYS_DMS_HEFT.ID as DocId from SYS_DMS_JOBS\r\njoin SYS_DMS_HEFT on SYS_DMS_JOBS.FolderID = SYS_DMS_HEFT.MAPPEN_ID\r\nwhere sys_dms_jobs.ID = ?";
            cmd.Parameters.AddWithValue("", WFInstanceId);
            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    return reader["DocId"].ToString();
                }
            }
            // Reached when the reader returned no row; callers cannot tell an unknown instance
            // from a document with an empty id.
            return string.Empty;
        }

        /// <summary>
        /// Deletes one Sachkonto of the given Mandant after authorizing the caller for the
        /// workflow's document. The Fibu value of the system context is passed as an int next to
        /// the Mandant keys, and the outcome is a BoolResult inside ObservableResult.
        /// </summary>
        [HttpGet]
        [Route("sachkontodelete")]
        public IHttpActionResult DeleteSK(int mandNr, int kanzlei, int betriebNr, string WF_ID, long nr)
        {
            try
            {
                MachineSettings settings = MachineSettings.GetGlobalSettings();
                ObservableResult<BoolResult> result = new ObservableResult<BoolResult>(true);
                BoolResult boolResult = new BoolResult(true, null);
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                    // The document id is resolved first because access is granted per document,
                    // not per workflow id.
                    string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                    // A refused caller gets 401 built from an exception with an empty message, and
                    // nothing is deleted.
                    if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                    {
                        return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("")));
                    }
                    // SachKonto.Delete takes the Fibu value before betriebNr; the Unterkonto calls
                    // further down take them the other way round.
                    CManageError error = SachKonto.Delete(mandNr, kanzlei, (int)settings.BaseSystemContext.ConContext.Fibu, betriebNr, nr, con);
                    // A null CManageError means success and the prepared BoolResult(true, null) is
                    // returned; otherwise the error is copied into it and Result is set to false,
                    // still with status 200.
                    if (error == null)
                    {
                        result.ResultObject = boolResult;
                    }
                    else
                    {
                        boolResult.Error = error;
                        boolResult.Result = false;
                        result.ResultObject = boolResult;
                    }
                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Deletes several Kostenstellen in one call after one authorization check. Every entry is
        /// attempted even after a failure, and a single shared BoolResult collects the outcome.
        /// </summary>
        [HttpPost]
        [Route("deletekostenstellenmulti")]
        public IHttpActionResult DeleteMulti(int mandNr, int kanzlei, int betriebNr, string WF_ID, KostenStelleInfo[] kostenstellen)
        {
            try
            {
                MachineSettings settings = MachineSettings.GetGlobalSettings();
                ObservableResult<BoolResult> result = new ObservableResult<BoolResult>(true);
                BoolResult boolResult = new BoolResult(true, null);
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                    string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                    if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                    {
                        return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("")));
                    }
                    // Example: three entries where the second fails give Result false with the
                    // second's error; the third succeeding does not reset them, because later
                    // successes only reassign the same object. With an empty array ResultObject is
                    // never assigned.
                    foreach (KostenStelleInfo kostenstelle in kostenstellen)
                    {
                        CManageError error = CKostenStelle.Delete(mandNr, kanzlei, (int)settings.BaseSystemContext.ConContext.Fibu, betriebNr, kostenstelle.KOSTENSTELLE, kostenstelle.ART, con, true);
                        // Each delete uses the entry's KOSTENSTELLE and ART together with the
                        // Mandant keys and Fibu value; the final true argument is passed on
                        // unchanged to CKostenStelle.Delete.
                        if (error == null)
                        {
                            result.ResultObject = boolResult;
                        }
                        else
                        {
                            boolResult.Error = error;
                            boolResult.Result = false;
                            result.ResultObject = boolResult;
                        }
                    }
                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Changes the BEZEICHNUNG of an existing Kostenstelle. The record is loaded by its key,
        /// the trimmed description is applied and CKostenStelle.Update writes it back; the loaded
        /// record, with any error, is returned.
        /// </summary>
        [HttpGet]
        [Route("editkostenstelle")]
        public IHttpActionResult EditKostenstelle(int mandNr, int kanzlei, int betriebNr, string WF_ID, string nr, string description, int kostArt)
        {
            MachineSettings settings = MachineSettings.GetGlobalSettings();
            ObservableResult<KostenStelleInfo> result = new ObservableResult<KostenStelleInfo>(true);
            // Only a non-blank description is URI-decoded; a null description stays null here and
            // is turned into an empty string when applied below.
            if (!string.IsNullOrWhiteSpace(description))
            {
                description = UriHelper.decodeQueryParamValue(description);
            }
            using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();
                WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                {
                    return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("")));
                }
                // GetByPKey reports failure through the returned info's Error rather than by
                // returning null, so the code below reads the result object directly.
                result.ResultObject = CKostenStelle.GetByPKey(mandNr, kanzlei, (int)settings.BaseSystemContext.ConContext.Fibu, betriebNr, nr, kostArt, con, true);
                // On a load error the message is prefixed with a line saying an error happened
                // while editing, and no update is made.
                if (result.ResultObject.Error != null)
                {
                    result.ResultObject.Error.ErrorMsg = string.Format("Beim Bearbeiten ist ein Fehler aufgetreten.{0}{1}", Environment.NewLine, result.ResultObject.Error.ErrorMsg);
                }
                else
                {
                    // Example: " Neubau " is stored as "Neubau"; a null description becomes an
                    // empty BEZEICHNUNG.
                    result.ResultObject.BEZEICHNUNG = (description ?? "").Trim();
                    CKostenStelle.Update(result.ResultObject, con);
                }
            }
            return Ok(result);
        }

        /// <summary>
        /// Deletes Schlagwort rows by id once the caller is authorized for the workflow's document.
        /// Each id is checked against the Mandant before its delete, and processing stops at the
        /// first refusal or failure.
        /// </summary>
        [HttpPost]
        [Route("deleteschlagwortmulti")]
        public IHttpActionResult DeleteSchlagwortMulti(int mandNr, int kanzlei, int betriebNr, string WF_ID, string[] schlagwortId)
        {
            try
            {
                MachineSettings settings = MachineSettings.GetGlobalSettings();
                ObservableResult<BoolResult> result = new ObservableResult<BoolResult>(true);
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                    string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                    if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                    {
                        return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("")));
                    }
                    // One CSys_Schlagwort table object serves both the lookup and the delete for
                    // every id in the loop.
                    CSys_Schlagwort schlagwortTable = new CSys_Schlagwort();
                    foreach (string id in schlagwortId)
                    {
                        CDBRecordset<CSys_SchlagwortKey, CSys_SchlagwortInfo>.Result found = schlagwortTable.GetByKey(new CSys_SchlagwortKey() { ID = id }, con);
                        // A Schlagwort whose group belongs to another Mandant stops the loop.
                        // Example: ids a, b, c where b belongs to another Mandant delete only a; b
                        // and c stay, and the response carries the error with status 200. An id
                        // that is not found skips the check and goes straight to the delete.
                        if (found.Data.Length > 0 && CSys_Schlagwort.IsGroupOfOtherMandant(found.Data[0].ID_GRUPPE, mandNr, kanzlei, (int)settings.BaseSystemContext.ConContext.Fibu, betriebNr, con))
                        {
                            result.Error = new CManageError("Das Schlagwort gehört zu einem anderen Mandanten.");
                            break;
                        }
                        // Deletes run one by one on the same connection, so rows removed before a
                        // later failure stay removed.
                        CDBRecordset<CSys_SchlagwortKey, CSys_SchlagwortInfo>.Result deleteResult = schlagwortTable.Delete(new CSys_SchlagwortKey() { ID = id }, con);
                        if (deleteResult.Error)
                        {
                            result.Error = new CManageError(deleteResult.Message);
                            break;
                        }
                    }
                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Adds a Schlagwort to the group given by Id after authorizing the caller for the
        /// workflow's document, refusing groups that belong to another Mandant. The created record
        /// is returned so the client learns its new key.
        /// </summary>
        [HttpPost]
        [Route("addschlagwort")]
        public IHttpActionResult AddSchlagwort(int mandNr, int kanzlei, int betriebNr, string WF_ID, string Id, string schlagwort)
        {
            try
            {
                // The Schlagwort text arrives URI-encoded and is decoded unconditionally, unlike
                // the description parameters elsewhere that are decoded only when not blank.
                schlagwort = UriHelper.decodeQueryParamValue(schlagwort);
                MachineSettings settings = MachineSettings.GetGlobalSettings();
                ObservableResult<CSys_SchlagwortInfo> result = new ObservableResult<CSys_SchlagwortInfo>(true);
                CSys_Schlagwort schlagwortTable = new CSys_Schlagwort();
                CDBRecordset<CSys_SchlagwortKey, CSys_SchlagwortInfo>.Result createResult = null;
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                    string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                    if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                    {
                        return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("")));
                    }
                    // The group check runs before the insert, so a group of another Mandant gets
                    // an error result with status 200 and no row is created.
                    if (CSys_Schlagwort.IsGroupOfOtherMandant(Id, mandNr, kanzlei, (int)settings.BaseSystemContext.ConContext.Fibu, betriebNr, con))
                    {
                        result.Error = new CManageError("Die Gruppe gehört zu einem anderen Mandanten.");
                        return Ok(result);
                    }
                    // The new row only sets ID_GRUPPE and SCHLAGWORT; other fields come from
                    // CSys_SchlagwortInfo defaults or from Create.
                    createResult = schlagwortTable.Create(new CSys_SchlagwortInfo() { ID_GRUPPE = Id, SCHLAGWORT = schlagwort }, con);
                    result.ResultObject = createResult.Data[0];
                    if (createResult.Error)
                    {
                        result.Error = new CManageError(createResult.Message);
                    }
                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Creates a Kostenstelle with the given number, description and art after authorizing the
        /// caller. The result of CKostenStelle.Create is returned as ResultObject, its error
        /// message prefixed when creation failed.
        /// </summary>
        [HttpGet]
        [Route("addkostenstelle")]
        public IHttpActionResult AddKostenstelle(int mandNr, int kanzlei, int betriebNr, string WF_ID, string nr, string description, int kostArt)
        {
            MachineSettings settings = MachineSettings.GetGlobalSettings();
            ObservableResult<KostenStelleInfo> result = new ObservableResult<KostenStelleInfo>(true);
            // The description is decoded only when it has content; after decoding, a blank or null
            // value is reduced to an empty string so the Trim calls below never see null.
            if (!string.IsNullOrWhiteSpace(description))
            {
                description = UriHelper.decodeQueryParamValue(description);
            }
            // Example: a description of "   " is not decoded and becomes "", while "%20Lager"
            // decodes to " Lager" and is later trimmed to "Lager".
            if (string.IsNullOrWhiteSpace(description))
            {
                description = "";
            }
            using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
            {
                if (!string.IsNullOrWhiteSpace(description))
                {
                    description = description.Trim();
                }
                con.Open();
                WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                {
                    return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("")));
                }
                // The two trailing nulls are passed as typed nulls so the call matches the
                // intended overload of CKostenStelle.Create.
                result.ResultObject = CKostenStelle.Create(mandNr, kanzlei, (int)settings.BaseSystemContext.ConContext.Fibu, betriebNr, nr, description.Trim(), kostArt, con, (string)null, (string[])null);
                if (result.ResultObject.Error != null)
                {
                    result.ResultObject.Error.ErrorMsg = string.Format("Beim Hinzufügen ist ein Fehler aufgetreten.{0}{1}", Environment.NewLine, result.ResultObject.Error.ErrorMsg);
                }
            }
            return Ok(result);
        }

        /// <summary>
        /// Returns the Kostenstellen of one Mandant with the requested art, narrowed by an optional
        /// text filter. All Kostenstellen are loaded with CKostenStelle.GetByMandant and filtered
        /// in memory.
        /// </summary>
        [HttpGet]
        [Route("getkostenstellen")]
        public IHttpActionResult GetKostenstellen(int mandNr, int kanzlei, int betriebNr, string WF_ID, int kostArt, string filter)
        {
            // A null filter is left null, and only a non-null filter is decoded; a filter that is
            // blank after decoding means no text filtering.
            if (filter != null)
            {
                filter = UriHelper.decodeQueryParamValue(filter);
            }
            MachineSettings settings = MachineSettings.GetGlobalSettings();
            KostenStelleInfos result = new KostenStelleInfos();
            using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();
                WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                {
                    return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("")));
                }
                KostenStelleInfos allKostenstellen = CKostenStelle.GetByMandant(mandNr, kanzlei, (int)settings.BaseSystemContext.ConContext.Fibu, betriebNr, con);
                // When the system variable NoKontoKosStDescription equals 1, the description is
                // left out of the text match.
                bool bNoDescription = SystemContextVarHelper.GetINT_WERTFromKey("NoKontoKosStDescription", con) == 1;
                List<KostenStelleInfo> filtered = new List<KostenStelleInfo>();
                foreach (KostenStelleInfo kostenstelle in allKostenstellen.Result)
                {
                    // Entries of another art are dropped before any text is compared.
                    if (kostenstelle.ART == kostArt)
                    {
                        // Without a filter, every entry of the art is returned in the order
                        // GetByMandant delivered them.
                        if (string.IsNullOrWhiteSpace(filter))
                        {
                            filtered.Add(kostenstelle);
                        }
                        else
                        {
                            // Matching is a case-insensitive substring test done by upper-casing
                            // both sides, applied to each attached Schlagwort.
                            CSys_SchlagwortInfo[] matchingSchlagwoerter = kostenstelle.SCHLAGWOERTER.Where(s => s.SCHLAGWORT.ToUpper().Contains(filter.ToUpper())).ToArray();
                            // Example: filter "bau" matches a Kostenstelle "4711" described as
                            // "Neubau" only while the NoKontoKosStDescription flag is not 1; a
                            // matching number or Schlagwort counts in both modes.
                            if (!bNoDescription)
                            {
                                if (kostenstelle.KOSTENSTELLE.ToUpper().Contains(filter.ToUpper()) || kostenstelle.BEZEICHNUNG.ToUpper().Contains(filter.ToUpper()) || matchingSchlagwoerter.Length != 0)
                                {
                                    filtered.Add(kostenstelle);
                                }
                            }
                            else if (kostenstelle.KOSTENSTELLE.ToUpper().Contains(filter.ToUpper()) || matchingSchlagwoerter.Length != 0)
                            {
                                filtered.Add(kostenstelle);
                            }
                        }
                    }
                }
                result.Result = filtered.ToArray();
            }
            return Ok(result);
        }

        /// <summary>
        /// Sets or clears the V_ID link of a Sachkonto to a Schlagwort, after authorizing the
        /// caller for the workflow's document. The posted SachKontoInfo identifies the account.
        /// </summary>
        [HttpPost]
        [Route("setschlagwortv_id")]
        public IHttpActionResult SetSchlagwortV_ID(int mandNr, int kanzlei, string WF_ID, string id, SachKontoInfo skinfo)
        {
            MachineSettings settings = MachineSettings.GetGlobalSettings();
            ObservableResult<BoolResult> result = new ObservableResult<BoolResult>(true);
            using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();
                WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                {
                    return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("")));
                }
                BoolResult setResult = null;
                // A blank id is passed on as null instead of an empty string.
                if (string.IsNullOrWhiteSpace(id))
                {
                    id = null;
                }
                // Only the error of SachKonto.SetV_ID is copied into the response; its other
                // contents are not returned.
                setResult = SachKonto.SetV_ID(skinfo, id, con);
                if (setResult.Error != null)
                {
                    result.Error = setResult.Error;
                }
            }
            return Ok(result);
        }

        /// <summary>
        /// Creates an Unterkonto with the number uknr below Sachkonto nr after authorizing the
        /// caller. The decoded description is passed as is, so a blank value reaches UKNR.Create
        /// unchanged.
        /// </summary>
        [HttpGet]
        [Route("unterkontoadd")]
        public IHttpActionResult UnterkontoAdd(int mandNr, int kanzlei, int betriebNr, string WF_ID, long nr, int uknr, string beschreibung)
        {
            try
            {
                MachineSettings settings = MachineSettings.GetGlobalSettings();
                ObservableResult<UKNRInfo> result = new ObservableResult<UKNRInfo>(true);
                if (!string.IsNullOrWhiteSpace(beschreibung))
                {
                    beschreibung = UriHelper.decodeQueryParamValue(beschreibung);
                }
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                    string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                    if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                    {
                        return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("")));
                    }
                    // The UKNR methods take betriebNr before the Fibu value, the reverse of the
                    // SachKonto and CKostenStelle calls, so swapping these arguments would address
                    // a different key.
                    UKNRInfo unterkonto = UKNR.Create(mandNr, kanzlei, betriebNr, (int)settings.BaseSystemContext.ConContext.Fibu, nr, uknr, beschreibung, con);
                    result.ResultObject = unterkonto;
                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Replaces the description of an existing Unterkonto: the record is loaded by its full
        /// key, BEZEICHNUNG is set and UKNR.Update stores it. A missing Unterkonto returns 500 with
        /// a not-found message.
        /// </summary>
        [HttpGet]
        [Route("unterkontoedit")]
        public IHttpActionResult UnterkontoEdit(int mandNr, int kanzlei, int betriebNr, string WF_ID, long nr, long uknr, string beschreibung)
        {
            try
            {
                MachineSettings settings = MachineSettings.GetGlobalSettings();
                ObservableResult<UKNRInfo> result = new ObservableResult<UKNRInfo>(true);
                if (!string.IsNullOrWhiteSpace(beschreibung))
                {
                    beschreibung = UriHelper.decodeQueryParamValue(beschreibung);
                }
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                    string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                    if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                    {
                        return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("")));
                    }
                    // uknr is a long here, while unterkontoadd takes it as an int.
                    UKNRInfo unterkonto = UKNR.GetById(mandNr, kanzlei, betriebNr, (int)settings.BaseSystemContext.ConContext.Fibu, nr, uknr, con);
                    if (unterkonto == null)
                    {
                        return InternalServerError(new Exception("Unterkonto nicht vorhanden!"));
                    }
                    // The description is applied as received after the optional decoding, so a
                    // blank or null value replaces the old text.
                    unterkonto.BEZEICHNUNG = beschreibung;
                    UKNR.Update(unterkonto, con);
                    result.ResultObject = unterkonto;
                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Deletes one Unterkonto after authorizing the caller; a delete error is turned into 500
        /// with the error text, success returns the BoolResult.
        /// </summary>
        [HttpGet]
        [Route("unterkontodelete")]
        public IHttpActionResult UnterkontoDelete(int mandNr, int kanzlei, int betriebNr, string WF_ID, long nr, long uknr)
        {
            try
            {
                MachineSettings settings = MachineSettings.GetGlobalSettings();
                ObservableResult<BoolResult> result = new ObservableResult<BoolResult>(true);
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                    string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                    if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                    {
                        return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("")));
                    }
                    // The same argument order as UKNR.Create applies: betriebNr before the Fibu
                    // value.
                    BoolResult deleteResult = UKNR.Delete(mandNr, kanzlei, betriebNr, (int)settings.BaseSystemContext.ConContext.Fibu, nr, uknr, con);
                    if (deleteResult.Error != null)
                    {
                        return InternalServerError(new Exception(deleteResult.Error.ErrorMsg));
                    }
                    result.ResultObject = deleteResult;
                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Replaces the description of an existing Sachkonto and returns the updated record. A
        /// missing Sachkonto and a failed update both return 500, the latter with the update's
        /// error text appended.
        /// </summary>
        [HttpGet]
        [Route("sachkontoedit")]
        public IHttpActionResult EditSK(int mandNr, int kanzlei, int betriebNr, string WF_ID, long nr, string beschreibung)
        {
            try
            {
                MachineSettings settings = MachineSettings.GetGlobalSettings();
                ObservableResult<SachKontoInfo> result = new ObservableResult<SachKontoInfo>(true);
                if (!string.IsNullOrWhiteSpace(beschreibung))
                {
                    beschreibung = UriHelper.decodeQueryParamValue(beschreibung);
                }
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                    string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                    if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                    {
                        return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("")));
                    }
                    // The lookup key is Mandant, Kanzlei, Fibu value, betriebNr and account
                    // number; a null result is the only not-found signal used here.
                    SachKontoInfo sachKonto = SachKonto.GetById(mandNr, kanzlei, (int)settings.BaseSystemContext.ConContext.Fibu, betriebNr, nr, con);
                    if (sachKonto == null)
                    {
                        return InternalServerError(new Exception("Sachkonto nicht vorhanden!"));
                    }
                    // The description is applied as received after the optional decoding, so a
                    // blank value replaces the existing text.
                    sachKonto.BEZEICHNUNG = beschreibung;
                    BoolResult updateResult = SachKonto.Update(sachKonto, con);
                    if (updateResult.Error == null)
                    {
                        result.ResultObject = sachKonto;
                    }
                    else
                    {
                        return InternalServerError(new Exception("Fehler beim Aktualisieren des Sachkonto: " + updateResult.Error.ErrorMsg));
                    }
                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Creates a Sachkonto with number nr and the given description after authorizing the
        /// caller and returns the created record.
        /// </summary>
        [HttpGet]
        [Route("sachkontoadd")]
        public IHttpActionResult AddSK(int mandNr, int kanzlei, int betriebNr, string WF_ID, long nr, string beschreibung)
        {
            try
            {
                MachineSettings settings = MachineSettings.GetGlobalSettings();
                ObservableResult<SachKontoInfo> result = new ObservableResult<SachKontoInfo>(true);
                if (!string.IsNullOrWhiteSpace(beschreibung))
                {
                    beschreibung = UriHelper.decodeQueryParamValue(beschreibung);
                }
                // Blank descriptions are stored as an empty string rather than null.
                if (string.IsNullOrWhiteSpace(beschreibung))
                {
                    beschreibung = "";
                }
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                    string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                    if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                    {
                        return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("")));
                    }
                    // The two empty strings and the typed nulls for the Schlagwort ids and
                    // Unterkonten are passed unchanged to SachKonto.Create; the returned info is
                    // sent back without an error check in this action.
                    SachKontoInfo sachKonto = SachKonto.Create(mandNr, kanzlei, (int)settings.BaseSystemContext.ConContext.Fibu, betriebNr, nr, beschreibung, "", "", con, (string[])null, (UKNRInfo[])null);
                    result.ResultObject = sachKonto;
                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Returns the Sachkonten of one Mandant matching an optional filter, after authorizing the
        /// caller through the workflow's document. The filtering is done by
        /// SachkontenHelper.GetSachkonten, which is called without the connection opened here.
        /// </summary>
        [HttpGet]
        [Route("getsachkonten")]
        public IHttpActionResult GetSachkonten(int mandNr, int kanzlei, int betriebNr, string WF_ID, string filter)
        {
            if (filter != null)
            {
                filter = UriHelper.decodeQueryParamValue(filter);
            }
            MachineSettings settings = MachineSettings.GetGlobalSettings();
            SachKontoInfos sachKonten = new SachKontoInfos();
            ObservableResult<SachKontoInfo[]> result = new ObservableResult<SachKontoInfo[]>(true);
            try
            {
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                    string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                    if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                    {
                        return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("")));
                    }
                    // A null filter stays null and is handed to the helper, which decides what an
                    // empty filter means.
                    sachKonten = SachkontenHelper.GetSachkonten(mandNr, kanzlei, betriebNr, filter);
                    result.ResultObject = sachKonten.Result;
                }
            }
            catch (Exception ex)
            {
                // Here the full exception text, including its stack trace, goes into result.Error,
                // unlike other actions that keep only ex.Message; the status stays 200.
                result.Error = new CManageError(ex.ToString());
            }
            return Ok(result);
        }

        /// <summary>
        /// Deletes several Personenkonten, each by its NR and SA, after a single authorization
        /// check. Like the Kostenstellen variant, every entry is attempted and one shared
        /// BoolResult collects the outcome.
        /// </summary>
        [HttpPost]
        [Route("personenkontodeletemulti")]
        public IHttpActionResult DeleteMulti(int mandNr, int kanzlei, int betriebNr, string WF_ID, PersonenKontoInfo[] pks)
        {
            try
            {
                MachineSettings settings = MachineSettings.GetGlobalSettings();
                ObservableResult<BoolResult> result = new ObservableResult<BoolResult>(true);
                WebMandantAccess.GetKontoAccess(settings.BaseSystemContext);
                BoolResult boolResult = new BoolResult(true, null);
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                    string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                    if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                    {
                        return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("")));
                    }
                    // After a failure, later successes leave Result false and keep the last error;
                    // an empty array leaves ResultObject unassigned.
                    foreach (PersonenKontoInfo personenKonto in pks)
                    {
                        CManageError error = PersonenKonto.Delete(mandNr, kanzlei, (int)settings.BaseSystemContext.ConContext.Fibu, betriebNr, personenKonto.NR, personenKonto.SA, con);
                        if (error == null)
                        {
                            result.ResultObject = boolResult;
                        }
                        else
                        {
                            boolResult.Error = error;
                            boolResult.Result = false;
                            result.ResultObject = boolResult;
                        }
                    }
                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Replaces the description of an existing Personenkonto identified by nr and SA. A missing
        /// account and a failed update return 500; success returns the updated record.
        /// </summary>
        [HttpGet]
        [Route("personenkontoedit")]
        public IHttpActionResult Edit(int mandNr, int kanzlei, int betriebNr, string WF_ID, long nr, int SA, string beschreibung)
        {
            try
            {
                // Blank input is turned into an empty string here, so the stored description is
                // never null.
                if (!string.IsNullOrWhiteSpace(beschreibung))
                {
                    beschreibung = UriHelper.decodeQueryParamValue(beschreibung);
                }
                else
                {
                    beschreibung = "";
                }
                MachineSettings settings = MachineSettings.GetGlobalSettings();
                ObservableResult<PersonenKontoInfo> result = new ObservableResult<PersonenKontoInfo>(true);
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                    string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                    if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                    {
                        return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("")));
                    }
                    // The final true argument is passed on unchanged; the read-only lookups in
                    // getpersonenkonto pass false in the same position.
                    PersonenKontoInfo personenKonto = PersonenKonto.GetById(mandNr, kanzlei, (int)settings.BaseSystemContext.ConContext.Fibu, betriebNr, nr, SA, con, true);
                    if (personenKonto == null)
                    {
                        return InternalServerError(new Exception("Personenkonto nicht vorhanden!"));
                    }
                    personenKonto.BEZEICHNUNG = beschreibung;
                    BoolResult updateResult = PersonenKonto.Update(personenKonto, con);
                    if (updateResult.Error == null)
                    {
                        result.ResultObject = personenKonto;
                    }
                    else
                    {
                        return InternalServerError(new Exception("Fehler beim Aktualisieren des Personenkontos: " + updateResult.Error.ErrorMsg));
                    }
                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Creates a Personenkonto with number nr and SA after authorizing the caller, then writes
        /// its number into KUNDENNR in a second update.
        /// </summary>
        [HttpGet]
        [Route("personenkontoadd")]
        public IHttpActionResult Add(int mandNr, int kanzlei, int betriebNr, string WF_ID, long nr, int SA, string beschreibung)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(beschreibung))
                {
                    beschreibung = UriHelper.decodeQueryParamValue(beschreibung);
                }
                else
                {
                    beschreibung = "";
                }
                MachineSettings settings = MachineSettings.GetGlobalSettings();
                ObservableResult<PersonenKontoInfo> result = new ObservableResult<PersonenKontoInfo>(true);
                if (string.IsNullOrWhiteSpace(beschreibung))
                {
                    beschreibung = "";
                }
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                    string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                    if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                    {
                        return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("")));
                    }
                    // A null return from PersonenKonto.Create is sent back as a null ResultObject
                    // without an error.
                    PersonenKontoInfo personenKonto = PersonenKonto.Create(mandNr, kanzlei, (int)settings.BaseSystemContext.ConContext.Fibu, betriebNr, nr, SA, beschreibung, con);
                    if (personenKonto == null)
                    {
                        result.ResultObject = personenKonto;
                    }
                    else
                    {
                        // KUNDENNR is filled with the account number as text. Example: NR 70001
                        // gives KUNDENNR "70001". The result of this second update is not checked.
                        personenKonto.KUNDENNR = personenKonto.NR.ToString();
                        PersonenKonto.Update(personenKonto, con);
                        result.ResultObject = personenKonto;
                    }
                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Returns the Personenkonten of one Mandant matching an optional filter, after authorizing
        /// the caller. Filtering is done by PersonenkontenHelper.GetPersonenkonten; failures become
        /// result.Error holding the full exception text.
        /// </summary>
        [HttpGet]
        [Route("getpersonenkonten")]
        public IHttpActionResult GetPersonenkonten(int mandNr, int kanzlei, int betriebNr, string WF_ID, string filter)
        {
            if (filter != null)
            {
                filter = UriHelper.decodeQueryParamValue(filter);
            }
            MachineSettings settings = MachineSettings.GetGlobalSettings();
            ObservableResult<PersonenKontoInfo[]> result = new ObservableResult<PersonenKontoInfo[]>(true);
            PersonenKontoInfos personenKonten = new PersonenKontoInfos();
            try
            {
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                    string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                    if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                    {
                        return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("")));
                    }
                    personenKonten = PersonenkontenHelper.GetPersonenkonten(mandNr, kanzlei, betriebNr, filter);
                    result.ResultObject = personenKonten.Result;
                }
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.ToString());
            }
            return Ok(result);
        }

        /// <summary>
        /// Looks up one Personenkonto by number without knowing its SA and returns
        /// PersonenKontoInfo directly instead of an IHttpActionResult, so problems are reported in
        /// the model's Error field with status 200.
        /// </summary>
        [HttpGet]
        [Route("getpersonenkonto")]
        public PersonenKontoInfo GetPersonenkonto(string WF_ID, int mandNr, int kanzlei, int betriebNr, int nr)
        {
            MachineSettings settings = MachineSettings.GetGlobalSettings();
            PersonenKontoInfo result = new PersonenKontoInfo();
            try
            {
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                    string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                    // A refused caller gets a model whose error says the Mandant does not exist or
                    // the rights are insufficient, not a 401.
                    if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                    {
                        result.Error = new CManageError("Der Mandant existiert nicht oder die Zugriffsrechte sind unzureichend.");
                        return result;
                    }
                    try
                    {
                        // SA 2 is tried first and SA 1 only when nothing was found. Example:
                        // number 12345 existing only with SA 1 is found by the second call.
                        PersonenKontoInfo personenKonto = PersonenKonto.GetById(mandNr, kanzlei, (int)settings.BaseSystemContext.ConContext.Fibu, betriebNr, (long)nr, 2, con, false);
                        if (personenKonto == null)
                        {
                            personenKonto = PersonenKonto.GetById(mandNr, kanzlei, (int)settings.BaseSystemContext.ConContext.Fibu, betriebNr, (long)nr, 1, con, false);
                        }
                        // When neither lookup finds the account, personenKonto is null and the
                        // else branch assigns null, so the action returns a null body.
                        if (personenKonto != null && personenKonto.Error != null)
                        {
                            result.Error = new CManageError(personenKonto.Error.ErrorMsg);
                        }
                        else
                        {
                            result = personenKonto;
                        }
                    }
                    catch (Exception ex)
                    {
                        result.Error = new CManageError(ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// Looks up one Personenkonto by number and a given sa, with the same error handling as
        /// getpersonenkonto; a missing account also yields a null body.
        /// </summary>
        [HttpGet]
        [Route("getpersonenkontoinfo")]
        public PersonenKontoInfo GetPersonenkontoInfo(string WF_ID, int mandNr, int kanzlei, int betriebNr, int nr, int sa)
        {
            MachineSettings settings = MachineSettings.GetGlobalSettings();
            PersonenKontoInfo result = new PersonenKontoInfo();
            try
            {
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                    string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                    if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                    {
                        result.Error = new CManageError("Der Mandant existiert nicht oder die Zugriffsrechte sind unzureichend.");
                        return result;
                    }
                    try
                    {
                        PersonenKontoInfo personenKonto = PersonenKonto.GetById(mandNr, kanzlei, (int)settings.BaseSystemContext.ConContext.Fibu, betriebNr, (long)nr, sa, con, false);
                        if (personenKonto != null && personenKonto.Error != null)
                        {
                            result.Error = new CManageError(personenKonto.Error.ErrorMsg);
                        }
                        else
                        {
                            result = personenKonto;
                        }
                    }
                    catch (Exception ex)
                    {
                        result.Error = new CManageError(ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.ToString());
            }
            return result;
        }
        #endregion

        #region Workflow-Recherche
        /// <summary>
        /// Forwards the caller's approval decision to the workflow server through
        /// SubmitApprovalExt2, after checking access to the document given in the route. The
        /// service's BoolResult is wrapped unchanged in ObservableResult.
        /// </summary>
        [HttpPost]
        [Route("submit/{DocId}")]
        public IHttpActionResult SubmitApproval(WFSubmit submit, string DocId)
        {
            PrintInfo("SubmitApproval");
            try
            {
                ObservableResult<BoolResult> result = new ObservableResult<BoolResult>(true);
                string sError = string.Empty;
                MachineSettings settings = MachineSettings.GetGlobalSettings();
                // Authorization uses the route's DocId directly, so no database lookup happens
                // before the check; a refusal returns a plain 401.
                if (!WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext).Authorize(User, DocId, OAuthSettings.GetSecretIDBase64()))
                {
                    return Unauthorized();
                }
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    // The client is used in the same expression that creates it, so a null client
                    // surfaces as an exception and the action returns 500.
                    BoolResult submitResult = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError).SubmitApprovalExt2(submit);
                    result.ResultObject = submitResult;
                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Asks the workflow server whether the posted decision could be submitted, using
        /// CanSubmitApprovalToInstanceGuid, and returns its BoolResult without changing anything.
        /// </summary>
        [HttpPost]
        [Route("canSubmitApproval")]
        public IHttpActionResult CanSubmitApproval(WFSubmit submit)
        {
            PrintInfo("CanSubmitApproval");
            try
            {
                ObservableResult<BoolResult> result = new ObservableResult<BoolResult>(true);
                string sError = string.Empty;
                using (OdbcConnection con = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    BoolResult canSubmitResult = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError).CanSubmitApprovalToInstanceGuid(submit);
                    result.ResultObject = canSubmitResult;
                    return Ok(result);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Returns the description for an account string gkonto as a raw string.
        /// CHelpers.SplitGKonto splits it into an account number and an optional Unterkonto number,
        /// and the matching BEZEICHNUNG is picked.
        /// </summary>
        [HttpGet]
        [Route("getsachkontodescription")]
        public IHttpActionResult GetSachkontoDescription(string WF_ID, int mandNr, int kanzlei, int betriebNr, string gkonto)
        {
            MachineSettings settings = MachineSettings.GetGlobalSettings();
            string sDescription = "";
            try
            {
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    WebIndexAccess indexAccess = WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext);
                    string sDocId = GetDocIdFromWFInstanceId(WF_ID, con);
                    if (!indexAccess.Authorize(User, sDocId, OAuthSettings.GetSecretIDBase64()))
                    {
                        return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("")));
                    }
                    try
                    {
                        int nUKNr = -1;
                        long nKontoNr = -1L;
                        // Both outputs start at -1; a value of -1 for nUKNr after the split
                        // selects the Sachkonto's own description.
                        CHelpers.SplitGKonto(gkonto, out nKontoNr, out nUKNr);
                        SachKontoInfo sachKonto = SachKonto.GetById(mandNr, kanzlei, (int)settings.BaseSystemContext.ConContext.Fibu, betriebNr, nKontoNr, con);
                        // An unknown Sachkonto returns an empty string with status 200 instead of
                        // an error.
                        if (sachKonto == null)
                        {
                            sDescription = "";
                            return Ok(sDescription);
                        }
                        // Example: when SplitGKonto yields account 4400 and Unterkonto 2, the
                        // description of Unterkonto 2 is returned; when no Unterkonto has that
                        // number, FirstOrDefault yields null.
                        if (nUKNr != -1)
                        {
                            sDescription = sachKonto.Unterkonten.Where(u => u.UKNR == nUKNr).Select(u => u.BEZEICHNUNG).FirstOrDefault();
                        }
                        else
                        {
                            sDescription = sachKonto.BEZEICHNUNG;
                        }
                        // The Sachkonto's Error is checked only after the description was chosen;
                        // an error replaces that answer with 500 carrying the message.
                        if (sachKonto.Error != null)
                        {
                            return InternalServerError(new Exception(sachKonto.Error.ErrorMsg));
                        }
                        return Ok(sDescription);
                    }
                    catch (Exception ex)
                    {
                        return InternalServerError(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        /// <summary>
        /// Returns one page of the caller's invited jobs for a module, filtered by request.filter
        /// and limited to the range from..to, together with a count and checksum of the whole
        /// unfiltered list.
        /// </summary>
        [HttpPost]
        [Route("getrealchunk")]
        public IHttpActionResult RealWorkflowlist(GetChunkWorkflowRequest request)
        {
            PrintInfo("RealWorkflowlist");
            string sError = string.Empty;
            ObservableResult<UAWebCommon.Models.Result> result = new ObservableResult<UAWebCommon.Models.Result>(true);
            try
            {
                using (OdbcConnection con = new OdbcConnection(MachineSettings.GetValue<string>("ODBC_CONNECTION")))
                {
                    con.Open();
                    IApproveService approveService = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError);
                    if (approveService == null)
                    {
                        throw new Exception("Der WorkflowServer steht nicht zur Verfügung.");
                    }
                    try
                    {
                        UAWebCommon.Models.Result chunk = new UAWebCommon.Models.Result();
                        // The last argument of GetInvitedJobsWithFilterFromTo is passed as null.
                        Dralalio.ApproveService.CJobInfo_ANG2[] jobs = approveService.GetInvitedJobsWithFilterFromTo(User.Identity.Name, request.modul, request.filter, request.from, request.to, null);
                        // Count and CheckSum use an empty filter, so they describe all invited
                        // jobs of the module, not the filtered page. This lets the client notice a
                        // changed list even while a filter is active.
                        chunk.Count = approveService.GetInvitedJobsCountFromFilter(User.Identity.Name, request.modul, "");
                        chunk.CheckSum = approveService.GetInvitedJobsCountCheckSum(User.Identity.Name, request.modul, "");
                        chunk.Res = jobs;
                        result.ResultObject = chunk;
                        // The client is disconnected only after all calls succeeded; when a call
                        // throws, the catch below runs instead.
                        WorkflowManager.Disconnect(approveService);
                    }
                    catch (Exception)
                    {
                        // Any failure inside the remote calls is replaced by a generic
                        // workflow-server-unavailable message, which the outer catch returns as
                        // 500.
                        throw new Exception("Der WorkflowServer steht nicht zur Verfügung.");
                    }
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            return Ok(result);
        }

        /// <summary>
        /// Returns one page of the caller's postback jobs for a module, the same way getrealchunk
        /// does for invited jobs.
        /// </summary>
        [HttpPost]
        [Route("getrealpostbackchunk")]
        public IHttpActionResult RealPostBackWorkflowlist(GetChunkWorkflowRequest request)
        {
            PrintInfo("RealPostBackWorkflowlist");
            ObservableResult<UAWebCommon.Models.Result> result = new ObservableResult<UAWebCommon.Models.Result>(true);
            try
            {
                string sError = string.Empty;
                UAWebCommon.Models.Result chunk = new UAWebCommon.Models.Result();
                using (OdbcConnection con = new OdbcConnection(MachineSettings.GetValue<string>("ODBC_CONNECTION")))
                {
                    con.Open();
                    IApproveService approveService = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError);
                    if (approveService == null)
                    {
                        throw new Exception("Der WorkflowServer steht nicht zur Verfügung.");
                    }
                    Dralalio.ApproveService.CJobInfo_ANG2[] jobs = approveService.GetInvitedPostBackJobsWithFilterFromTo(User.Identity.Name, request.modul, request.filter, request.from, request.to);
                    chunk.Res = jobs;
                    // Count and CheckSum are computed over the unfiltered postback list, as in
                    // getrealchunk.
                    chunk.Count = approveService.GetInvitedPostBackJobsCountWithFilter(User.Identity.Name, request.modul, "");
                    chunk.CheckSum = approveService.GetInvitedPostBacksCountCheckSum(User.Identity.Name, request.modul, "");
                    WorkflowManager.Disconnect(approveService);
                    chunk.Res = jobs;
                    result.ResultObject = chunk;
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            return Ok(result);
        }

        /// <summary>
        /// Returns two counts of the caller's invited jobs for a module: FilteredCount with
        /// request.filter and Count with an empty filter.
        /// </summary>
        [HttpPost]
        [Route("getrealcount")]
        public IHttpActionResult RealWorkflowlistCount(GetChunkWorkflowRequest request)
        {
            PrintInfo("RealWorkflowlistCount");
            string sError = string.Empty;
            ObservableResult<WorkflowCountInfo> result = new ObservableResult<WorkflowCountInfo>(true);
            WorkflowCountInfo countInfo = new WorkflowCountInfo();
            try
            {
                using (OdbcConnection con = new OdbcConnection(MachineSettings.GetValue<string>("ODBC_CONNECTION")))
                {
                    con.Open();
                    IApproveService approveService = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError);
                    if (approveService == null)
                    {
                        throw new Exception("Der WorkflowServer steht nicht zur Verfügung.");
                    }
                    // Example: 120 invited jobs of which 15 match the filter give FilteredCount 15
                    // and Count 120.
                    countInfo.FilteredCount = approveService.GetInvitedJobsCountFromFilter(User.Identity.Name, request.modul, request.filter);
                    countInfo.Count = approveService.GetInvitedJobsCountFromFilter(User.Identity.Name, request.modul, "");
                    WorkflowManager.Disconnect(approveService);
                }
                result.ResultObject = countInfo;
            }
            catch (Exception ex)
            {
                // Failures, including a missing service client, are reported in the body with a
                // null ResultObject and status 200, unlike the chunk actions that answer 500.
                result.ResultObject = null;
                result.Error = new CManageError(ex.Message);
                return Ok(result);
            }
            return Ok(result);
        }

        /// <summary>
        /// Reads the lock state of a workflow instance for the given user and header, after
        /// checking the caller's access to docId.
        /// </summary>
        [HttpGet]
        [Route("getlockedstate")]
        public IHttpActionResult RealGetLockedState(string instanceid, string usr, string header, string docId)
        {
            PrintInfo("RealGetLockedState");
            string sError = string.Empty;
            ObservableResult<LockedResult> result = new ObservableResult<LockedResult>(true);
            LockedResult lockedResult = null;
            MachineSettings settings = MachineSettings.GetGlobalSettings();
            // The access check runs before any connection is opened; a refusal returns 401.
            if (!WebIndexAccess.GetWFIndexAccess(settings.BaseSystemContext).Authorize(User, docId, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized();
            }
            try
            {
                using (OdbcConnection con = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    IApproveService approveService = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError);
                    if (approveService == null)
                    {
                        throw new Exception("Der WorkflowServer steht nicht zur Verfügung.");
                    }
                    // The caller's name is passed upper-cased as the requesting user, separately
                    // from the usr parameter the client supplied.
                    lockedResult = approveService.GetLockedState(instanceid, usr, header, User.Identity.Name.ToUpper());
                    WorkflowManager.Disconnect(approveService);
                }
                result.ResultObject = lockedResult;
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            return Ok(result);
        }

        /// <summary>
        /// Asks the workflow server whether the instance has a Kreditor for the given document,
        /// after the caller's access to docId was checked.
        /// </summary>
        [HttpGet]
        [Route("hasKreditor")]
        public IHttpActionResult RealHasKreditor(string instanceid, string docId)
        {
            PrintInfo("RealHasKreditor");
            string sError = string.Empty;
            ObservableResult<HasKreditorResult> result = new ObservableResult<HasKreditorResult>(true);
            if (!WebIndexAccess.GetWFIndexAccess(MachineSettings.GetGlobalSettings().BaseSystemContext).Authorize(User, docId, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized();
            }
            HasKreditorResult kreditorResult = null;
            IApproveService approveService = null;
            try
            {
                using (OdbcConnection con = new OdbcConnection(MachineSettings.GetValue<string>("ODBC_CONNECTION")))
                {
                    con.Open();
                    approveService = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError);
                    if (approveService == null)
                    {
                        throw new Exception("Der WorkflowServer steht nicht zur Verfügung.");
                    }
                    kreditorResult = approveService.HasKreditor(instanceid, docId);
                }
                result.ResultObject = kreditorResult;
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            finally
            {
                // The finally block disconnects on every path after the access check, including
                // the throw on a null client, in which case Disconnect receives null.
                WorkflowManager.Disconnect(approveService);
            }
            return Ok(result);
        }

        /// <summary>
        /// Puts a workflow instance into postback for the caller with the type, time, reason and
        /// trigger from the posted PostBackDataRequest. An error in the returned StringResult is
        /// turned into a 500 response.
        /// </summary>
        [HttpPost]
        [Route("postback")]
        public IHttpActionResult RealPostBack(PostBackDataRequest request)
        {
            PrintInfo("RealPostBack");
            string sError = string.Empty;
            IApproveService approveService = null;
            ObservableResult<StringResult> result = new ObservableResult<StringResult>(true);
            // Pre-filled with the instance id so the variable is never null; the service call
            // below replaces it.
            StringResult postBackResult = new StringResult(request.InstanceId, null);
            try
            {
                using (OdbcConnection con = new OdbcConnection(MachineSettings.GetValue<string>("ODBC_CONNECTION")))
                {
                    con.Open();
                    approveService = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError);
                    if (approveService == null)
                    {
                        throw new Exception("Der WorkflowServer steht nicht zur Verfügung.");
                    }
                    // dtPostBackTime is converted with ToLocalTime, so a UTC time from the client
                    // reaches the service as the server's local time.
                    postBackResult = approveService.PostBackWorkflow(request.InstanceId, User.Identity.Name, request.postbackType, request.dtPostBackTime.ToLocalTime(), request.sReason, request.sTrigger);
                }
                // The check runs after the using block has closed the connection but before the
                // client is disconnected in finally.
                if (postBackResult.Error != null)
                {
                    throw new Exception(postBackResult.Error.ErrorMsg);
                }
                result.ResultObject = postBackResult;
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            finally
            {
                // Disconnects on success and on failure; when GetApproveService returned null,
                // Disconnect receives null.
                WorkflowManager.Disconnect(approveService);
            }
            return Ok(result);
        }

        /// <summary>
        /// Postback counterpart of getrealcount: FilteredCount uses request.filter, Count uses an
        /// empty filter, and failures go into the body with status 200.
        /// </summary>
        [HttpPost]
        [Route("getrealpostbackcount")]
        public IHttpActionResult RealPostBackWorkflowlistCount(GetChunkWorkflowRequest request)
        {
            PrintInfo("RealPostBackWorkflowlistCount");
            string sError = string.Empty;
            ObservableResult<WorkflowCountInfo> result = new ObservableResult<WorkflowCountInfo>(true);
            WorkflowCountInfo countInfo = new WorkflowCountInfo();
            try
            {
                using (OdbcConnection con = new OdbcConnection(MachineSettings.GetValue<string>("ODBC_CONNECTION")))
                {
                    con.Open();
                    IApproveService approveService = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError);
                    if (approveService == null)
                    {
                        throw new Exception("Der WorkflowServer steht nicht zur Verfügung.");
                    }
                    countInfo.FilteredCount = approveService.GetInvitedPostBackJobsCountWithFilter(User.Identity.Name, request.modul, request.filter);
                    countInfo.Count = approveService.GetInvitedPostBackJobsCountWithFilter(User.Identity.Name, request.modul, "");
                    WorkflowManager.Disconnect(approveService);
                }
                result.ResultObject = countInfo;
            }
            catch (Exception ex)
            {
                result.ResultObject = null;
                result.Error = new CManageError(ex.Message);
                return Ok(result);
            }
            return Ok(result);
        }

        /// <summary>
        /// Cancels the postback of a workflow instance for the caller. The reason text sent to the
        /// service names the caller by display name, and the trigger is WaWiTriggerType.User.
        /// </summary>
        [HttpDelete]
        [Route("deletepostback/{WF_ID}")]
        public IHttpActionResult DeletePostBack(string WF_ID)
        {
            PrintInfo("DeletePostBack");
            string sError = string.Empty;
            StringResult deleteResult = new StringResult("", "");
            ObservableResult<StringResult> result = new ObservableResult<StringResult>(true);
            try
            {
                using (OdbcConnection con = new OdbcConnection(MachineSettings.GetValue<string>("ODBC_CONNECTION")))
                {
                    con.Open();
                    IApproveService approveService = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError);
                    // The login name is the fallback; it is replaced by the user record's
                    // CombinedUserString when the user lookup succeeds without error.
                    string sUserName = User.Identity.Name;
                    UserInfo userInfo = UAManagement.FENSAREX.User.GetById(User.Identity.Name, con);
                    if (userInfo != null && userInfo.Error == null)
                    {
                        sUserName = userInfo.CombinedUserString;
                    }
                    // The workflow server also receives the login name as the acting user, while
                    // the display name appears only inside the reason sentence.
                    deleteResult = approveService.DeletePostBack(WF_ID, User.Identity.Name, string.Format("Die Rückstellung wurde vom Benutzer {0} aufgehoben", sUserName), WaWiTriggerType.User);
                    WorkflowManager.Disconnect(approveService);
                    result.ResultObject = deleteResult;
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            return Ok(result);
        }

        /// <summary>
        /// Toggles the lock of a job: the posted IsLocked is the current state and its inverse is
        /// sent to SetLockedState as the new state.
        /// </summary>
        [HttpPost]
        [Route("lockout")]
        public IHttpActionResult RequestLocked(Dralalio.CJobInfo_ANG2 info)
        {
            PrintInfo("RequestLocked");
            string sError = string.Empty;
            LockedResult lockedResult = null;
            ObservableResult<LockedResult> result = new ObservableResult<LockedResult>(true);
            // Access is checked against the posted job's DocID before any service call.
            if (!WebIndexAccess.GetWFIndexAccess(MachineSettings.GetGlobalSettings().BaseSystemContext).Authorize(User, info.DocID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized();
            }
            try
            {
                using (OdbcConnection con = new OdbcConnection(MachineSettings.GetValue<string>("ODBC_CONNECTION")))
                {
                    con.Open();
                    IApproveService approveService = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError);
                    // Example: a job posted with IsLocked true requests an unlock. The upper-cased
                    // caller name is the requesting user, and the two trailing false flags are
                    // passed unchanged.
                    lockedResult = approveService.SetLockedState(info.WF_INSTANCEID, info.Kuerzel, info.Header, User.Identity.Name.ToUpper(), !info.IsLocked, false, false);
                    WorkflowManager.Disconnect(approveService);
                }
                info.IsLocked = !info.IsLocked;
                result.ResultObject = lockedResult;
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            return Ok(result);
        }

        /// <summary>
        /// Forwards a job to another user or group by creating an invited-user alias on the
        /// workflow server. Identity and the optional remark arrive URI-encoded, and the service's
        /// integer code is returned together with a readable error text.
        /// </summary>
        [HttpPost]
        [Route("redirect")]
        public IHttpActionResult RequestRedirect(Dralalio.CJobInfo_ANG2 info, bool isGroup, string identity, string anmerkung)
        {
            PrintInfo("RequestRedirect");
            ObservableResult<int> result = new ObservableResult<int>(true);
            // identity is decoded unconditionally, while anmerkung is decoded only when it has
            // content, so a blank remark reaches the service unchanged.
            identity = UriHelper.decodeQueryParamValue(identity);
            if (!string.IsNullOrWhiteSpace(anmerkung))
            {
                anmerkung = UriHelper.decodeQueryParamValue(anmerkung);
            }
            string sError = "";
            if (!WebIndexAccess.GetWFIndexAccess(MachineSettings.GetGlobalSettings().BaseSystemContext).Authorize(User, info.DocID, OAuthSettings.GetSecretIDBase64()))
            {
                return Unauthorized();
            }
            using (OdbcConnection con = new OdbcConnection(MachineSettings.GetValue<string>("ODBC_CONNECTION")))
            {
                con.Open();
                IApproveService approveService = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError);
                Dralalio.ApproveService.UAMember member = null;
                // A group target fills Identity, Name and Fullname from the same identity string.
                if (isGroup)
                {
                    member = new ArchivGroup();
                    member.Identity = identity;
                    member.Name = identity;
                    member.Fullname = identity;
                }
                else
                {
                    // A user target sets Identity and Kuerzel to the identity; Fullname is filled
                    // from the user record only when that lookup returns no error.
                    ArchivUser archivUser = new ArchivUser();
                    archivUser.Identity = identity;
                    archivUser.Kuerzel = identity;
                    member = archivUser;
                    UserInfo userInfo = UAManagement.FENSAREX.User.GetById(member.Identity, con);
                    if (userInfo.Error == null)
                    {
                        member.Fullname = userInfo.CombinedUserString;
                    }
                }
                int nResult = 0;
                try
                {
                    nResult = approveService.CreateInvitedUserAliasFromId(info.WF_INSTANCEID, User.Identity.Name, member, anmerkung);
                    string sMessage = null;
                    // Zero means success. Each known negative code is mapped to a message and
                    // thrown, so the shared catch below turns it into result.Error.
                    if (nResult != 0)
                    {
                        switch (nResult)
                        {
                            case -1:
                                sMessage = "Fehler beim Öffnen der Datenbank.";
                                break;
                            case -2:
                                sMessage = "Fehler beim Lesen der eingeladenen Benutzer.";
                                break;
                            case -3:
                                // For -3 the message names the caller, with any "G:" in the name
                                // removed.
                                sMessage = "Es existiert schon eine Weiterleitung für " + User.Identity.Name.Replace("G:", "") + " für diesem Workflow.";
                                break;
                            case -5:
                            case -4:
                                sMessage = "Fehler beim Aktualisieren .";
                                break;
                            case -6:
                                sMessage = "Diese Gruppe oder dieser Benutzer sind nicht Berechtigt eine Weiterleitung zu empfangen.";
                                break;
                            default:
                                sMessage = "Ein unbekannter Fehler ist aufgetreten.";
                                break;
                        }
                        // Throwing here lets the unknown-code case and remote exceptions share the
                        // same error path.
                        throw new Exception(sMessage);
                    }
                }
                catch (Exception ex)
                {
                    result.Error = new CManageError(ex.Message);
                }
                finally
                {
                    WorkflowManager.Disconnect(approveService);
                }
                // The code is returned even on failure, so the client sees both the number and the
                // message; an exception from the remote call leaves it at 0.
                result.ResultObject = nResult;
            }
            return Ok(result);
        }
        #endregion

        #region Workflow-Ausführen
        /// <summary>
        /// Lists the workflows the caller may start for a module. Which workflows are considered
        /// first depends on the WORKFLOW_RIGHTS_MODE system parameter; the list is then narrowed by
        /// the module's flags on each CWFInfo.
        /// </summary>
        [HttpGet]
        [Route("getsendableworkflows")]
        public IHttpActionResult GetSendableWorkflows(int nMandNr, int nKanzlei, int nBetriebNr, int nModul, int nOEMType)
        {
            ObservableResult<Dralalio.ApproveService.CWFInfo> result = new ObservableResult<Dralalio.ApproveService.CWFInfo>(false);
            string sError = "";
            using (OdbcConnection con = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                try
                {
                    con.Open();
                    IApproveService approveService = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError);
                    Dralalio.ApproveService.CWFInfo[] allWorkflows = new Dralalio.ApproveService.CWFInfo[0];
                    // Any text in sError is reported in the body with status 200 before the null
                    // check on the client.
                    if (!string.IsNullOrWhiteSpace(sError))
                    {
                        result.Error = new CManageError(sError);
                        result.ResultObjectCollection = null;
                        return Ok(result);
                    }
                    if (approveService == null)
                    {
                        result.Error = new CManageError("Die Verbindung zum Workflow-Server konnte nicht hergestellt werden!");
                        result.ResultObjectCollection = null;
                        return Ok(result);
                    }
                    // NONE takes all workflows, GROUP_RIGHTS those of the caller's groups,
                    // MANDANT_RIGHTS those of the given Mandant. A mode outside these three cases
                    // leaves the list empty.
                    WF_RIGHTS_MODE rightsMode = (WF_RIGHTS_MODE)GetWfRightsMode(con);
                    switch (rightsMode)
                    {
                        case WF_RIGHTS_MODE.NONE:
                            allWorkflows = approveService.GetAllWorkflows();
                            break;
                        case WF_RIGHTS_MODE.GROUP_RIGHTS:
                            allWorkflows = approveService.GetAllWorkflowsByUserGroups(User.Identity.Name);
                            break;
                        case WF_RIGHTS_MODE.MANDANT_RIGHTS:
                            allWorkflows = approveService.GetAllWorkflowsByMandant(nMandNr, nKanzlei, (int)MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.Fibu, nBetriebNr);
                            break;
                    }
                    UniarchModul module = (UniarchModul)nModul;
                    OEM_TYPE oemType = (OEM_TYPE)nOEMType;
                    Dralalio.ApproveService.CWFInfo[] filtered;
                    List<Dralalio.ApproveService.CWFInfo> sendable = new List<Dralalio.ApproveService.CWFInfo>();
                    // Other module values add nothing, so the response holds an empty collection.
                    if (module == UniarchModul.Unicapture)
                    {
                        // Unicapture keeps workflows flagged Unicapture or Undefined, plus
                        // untagged ones that are active. The Inactiv test covers only the untagged
                        // branch, so an inactive workflow flagged Unicapture is still listed.
                        filtered = allWorkflows.Where(w => w.ContainsUnicapture || w.ContainsUndefined || (!w.ContainsREB && !w.ContainsUnicapture && !w.ContainsUnides && !w.Inactiv)).ToArray();
                        if (filtered != null)
                        {
                            sendable.AddRange(filtered);
                        }
                    }
                    else if (module == UniarchModul.Unides)
                    {
                        filtered = null;
                        // Unides keeps workflows flagged Unides or Undefined and untagged ones,
                        // dropping inactive ones and those with external users. With OEM type REB,
                        // workflows flagged REB are also included.
                        if (oemType == OEM_TYPE.REB)
                        {
                            // OrderBy on a bool puts false first, so non-REB workflows come before
                            // REB ones; the sort is stable, keeping the service's order within
                            // each group.
                            filtered = allWorkflows
                                .Where(w => (w.ContainsREB || w.ContainsUnides || w.ContainsUndefined || (!w.ContainsREB && !w.ContainsUnicapture && !w.ContainsUnides)) && !w.Inactiv && !w.ContainsExternUser)
                                .OrderBy(w => w.ContainsREB)
                                .ToArray();
                        }
                        else
                        {
                            filtered = allWorkflows
                                .Where(w => (w.ContainsUnides || w.ContainsUndefined || (!w.ContainsREB && !w.ContainsUnicapture && !w.ContainsUnides)) && !w.Inactiv && !w.ContainsExternUser)
                                .ToArray();
                        }
                        if (filtered != null)
                        {
                            sendable.AddRange(filtered);
                        }
                    }
                    else if (module == UniarchModul.Unidoc)
                    {
                        // Unidoc keeps every active workflow without external users, whatever its
                        // module flags.
                        filtered = allWorkflows.Where(w => !w.Inactiv && !w.ContainsExternUser).ToArray();
                        if (filtered != null)
                        {
                            sendable.AddRange(filtered);
                        }
                    }
                    // The collected list is returned in ResultObjectCollection with Error reset to
                    // null.
                    filtered = sendable.ToArray();
                    result.ResultObjectCollection = filtered;
                    result.Error = null;
                }
                catch (Exception ex)
                {
                    return InternalServerError(ex);
                }
            }
            return Ok(result);
        }

        /// <summary>
        /// Starts a workflow for each account check result that carries no error, using each
        /// result's own WF_ID and DOCID, and returns the ids of the documents whose workflow
        /// started.
        /// </summary>
        [HttpPost]
        [Route("sendktoworkflowmulti")]
        public IHttpActionResult SendWorkflow(int nMandNr, int nKanzlei, int nBetriebNr, int nModul, SendKtoWfRequestInfo sendKtoWfRequest)
        {
            ObservableResult<string> result = new ObservableResult<string>(false);
            CBaseSystemContext context = MachineSettings.GetGlobalSettings().BaseSystemContext;
            List<string> startedDocIds = new List<string>();
            string sError = "";
            using (OdbcConnection con = new OdbcConnection(context.ConContext.ConnStrUD))
            {
                try
                {
                    // The state check only matters for a reused connection; a newly created
                    // OdbcConnection is closed, so Open runs here.
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }
                    string sKuerzel = User.Identity.Name;
                    IApproveService approveService = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError);
                    if (!string.IsNullOrWhiteSpace(sError))
                    {
                        return InternalServerError(new Exception(sError));
                    }
                    if (approveService == null)
                    {
                        return InternalServerError(new Exception("Die Verbindung zum Workflow-Server konnte nicht hergestellt werden!"));
                    }
                    foreach (CheckKontoWorkflowResult ktoWfResult in sendKtoWfRequest.KTO_WF_RESULTS)
                    {
                        // Results that already carry an Error are skipped without a message, so
                        // their ids are missing from the returned list.
                        if (ktoWfResult.Error == null)
                        {
                            string sAnmerkung = "";
                            // The shared ANMERKUNG is attached only to workflows whose check
                            // result has HAS_ENABLE_WF_NOTES set; others get an empty remark.
                            if (ktoWfResult.HAS_ENABLE_WF_NOTES)
                            {
                                sAnmerkung = sendKtoWfRequest.ANMERKUNG;
                            }
                            // The document row is read before the start so its MAPPEN_ID and POS
                            // are known for the position update.
                            CDocumentData document = Document.GetById(ktoWfResult.DOCID, con);
                            if (approveService.StartWorkflowFromId(nMandNr, nKanzlei, nBetriebNr, nModul, sKuerzel, "", ktoWfResult.DOCID, ktoWfResult.WF_ID, sAnmerkung, "", "").Error == StartWorkflowResult.WorkflowError.NONE)
                            {
                                // After a successful start the document leaves its folder order,
                                // and every later entry in the same folder moves up by one.
                                // Example: entries at POS 1, 2, 3 with the started one at 2 leave
                                // the former 3 at position 2.
                                OdbcCommand updateCmd = new OdbcCommand("UPDATE SYS_DMS_HEFT SET POS=POS-1 WHERE MAPPEN_ID=? AND POS > ?", con);
                                updateCmd.Parameters.AddWithValue("", document.MAPPEN_ID);
                                updateCmd.Parameters.AddWithValue("", document.POS);
                                updateCmd.ExecuteNonQuery();
                                startedDocIds.Add(ktoWfResult.DOCID);
                            }
                        }
                    }
                    result.Error = null;
                    result.ResultObjectCollection = startedDocIds.ToArray();
                    return Ok(result);
                }
                catch (Exception ex)
                {
                    return InternalServerError(ex);
                }
            }
        }

        /// <summary>
        /// Starts the same workflow sWorkflowID for each listed document and returns one
        /// StartWorkflowWebResult per document, in input order, carrying its DOCID and any error.
        /// </summary>
        [HttpPost]
        [Route("sendworkflowmulti")]
        public IHttpActionResult SendWorkflowMulti(string sKuerzel, int nMandNr, int nKanzlei, int nBetriebNr, int nModul, string sAbsenderMail, string sWorkflowID, string sAnmerkung, string[] sArrDocID)
        {
            ObservableResult<StartWorkflowWebResult> result = new ObservableResult<StartWorkflowWebResult>(false);
            List<StartWorkflowWebResult> startResults = new List<StartWorkflowWebResult>();
            string sError = "";
            // The sKuerzel argument from the request is overwritten with the authenticated caller,
            // so workflows are always started in the caller's name.
            sKuerzel = User.Identity.Name;
            using (OdbcConnection con = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                try
                {
                    con.Open();
                    IApproveService approveService = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError);
                    if (!string.IsNullOrWhiteSpace(sError))
                    {
                        return InternalServerError(new Exception(sError));
                    }
                    if (approveService == null)
                    {
                        return InternalServerError(new Exception("Die Verbindung zum Workflow-Server konnte nicht hergestellt werden!"));
                    }
                    foreach (string sDocId in sArrDocID)
                    {
                        CDocumentData document = Document.GetById(sDocId, con);
                        StartWorkflowWebResult webResult = new StartWorkflowWebResult();
                        // Only documents found in the system are started; positions are shifted
                        // only after a successful start, as in sendktoworkflowmulti.
                        if (document != null)
                        {
                            StartWorkflowResult startResult = approveService.StartWorkflowFromId(nMandNr, nKanzlei, nBetriebNr, nModul, sKuerzel, sAbsenderMail, sDocId, sWorkflowID, sAnmerkung, "", "");
                            if (startResult.Error == StartWorkflowResult.WorkflowError.NONE)
                            {
                                webResult.DOCID = startResult.DocId;
                                webResult.Error = null;
                                // Closes the gap left in the document's folder: every entry in the
                                // same MAPPEN_ID with a higher POS moves down by one.
                                OdbcCommand updateCmd = new OdbcCommand("UPDATE SYS_DMS_HEFT SET POS=POS-1 WHERE MAPPEN_ID=? AND POS > ?", con);
                                updateCmd.Parameters.AddWithValue("", document.MAPPEN_ID);
                                updateCmd.Parameters.AddWithValue("", document.POS);
                                updateCmd.ExecuteNonQuery();
                            }
                            else
                            {
                                webResult.DOCID = startResult.DocId;
                                webResult.Error = new CManageError("Fehler beim Starten des Workflows! Fehlercode: " + startResult.Error.ToString());
                            }
                        }
                        else
                        {
                            // A missing document produces an entry with null DOCID and a not-found
                            // message, and the loop continues with the next id.
                            webResult.DOCID = null;
                            webResult.Error = new CManageError("Fehler beim Starten des Workflows! Fehlercode: Das betroffene Dokument konnte nicht im System gefunden werden!");
                        }
                        startResults.Add(webResult);
                    }
                    result.ResultObjectCollection = startResults.ToArray();
                    result.Error = null;
                }
                catch (Exception ex)
                {
                    return InternalServerError(ex);
                }
            }
            return Ok(result);
        }

        /// <summary>
        /// Adds one uploaded file to an existing workflow. The multipart body is saved to a fresh
        /// temporary folder, exactly one file is accepted, the caller's access to sDocID is
        /// checked, and the file is streamed to AddFile2WorkflowWithConvert together with its name,
        /// user, workflow id and source module.
        /// </summary>
        [HttpPost]
        [Route("addfile2workflow")]
        public async Task<IHttpActionResult> AddFile2Workflow(string sWfID, string sDocID, int sourceModul, string sFileName)
        {
            ObservableResult<bool> result = new ObservableResult<bool>(true);
            try
            {
                string sError = "";
                sFileName = UriHelper.decodeQueryParamValue(sFileName);
                using (OdbcConnection con = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    ServerInfo server = Server.GetByType(WCFServerType.WCFApproveServer, con);
                    if (server == null)
                    {
                        return InternalServerError(new Exception("Die Verbindung zum Workflow-Server konnte nicht hergestellt werden!"));
                    }
                    IApproveService approveService = WorkflowManager.GetApproveService(server, out sError);
                    if (!string.IsNullOrWhiteSpace(sError))
                    {
                        return InternalServerError(new Exception(sError));
                    }
                    if (approveService == null)
                    {
                        return InternalServerError(new Exception("Die Verbindung zum Workflow-Server konnte nicht hergestellt werden!"));
                    }
                    // A GUID sub-folder under FILE_TMP_FOLDER keeps concurrent uploads apart; the
                    // finally block below removes it with its contents.
                    string sTempFolder = MachineSettings.GetValue<string>("FILE_TMP_FOLDER");
                    string sTempPath = Path.Combine(sTempFolder, Guid.NewGuid().ToString());
                    try
                    {
                        // A request without multipart content skips the upload entirely and
                        // returns 200 with ResultObject not set to true.
                        if (Request.Content.IsMimeMultipartContent())
                        {
                            // The folder is checked again after creation because a missing folder
                            // would make the multipart provider fail later.
                            if (!Directory.Exists(sTempPath))
                            {
                                try
                                {
                                    Directory.CreateDirectory(sTempPath);
                                    if (!Directory.Exists(sTempPath))
                                    {
                                        return InternalServerError(new Exception("Der Temp-Pfad konnte nicht erzeugt werden!"));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    return InternalServerError(ex);
                                }
                            }
                            // ReadAsMultipartAsync writes each file part to disk in sTempPath;
                            // FileData then lists the stored local files.
                            CustomMultipartFormDataStreamProvider provider = new CustomMultipartFormDataStreamProvider(sTempPath);
                            await Request.Content.ReadAsMultipartAsync(provider);
                            List<FileInfo> files = new List<FileInfo>();
                            foreach (MultipartFileData fileData in provider.FileData)
                            {
                                files.Add(new FileInfo(fileData.LocalFileName));
                            }
                            // Zero files and more than one file are both rejected with 500, so
                            // exactly one file is processed.
                            if (files.Count <= 0)
                            {
                                return InternalServerError(new Exception("Fehler beim Übertragen der Datei!"));
                            }
                            if (files.Count > 1)
                            {
                                return InternalServerError(new Exception("Es wurden zu viele Dateien übertragen!\nEs darf maximal eine Datei übertragen werden!"));
                            }
                            FileInfo file = files[0];
                            List<string> filePaths = new List<string>();
                            filePaths.Add(file.FullName);
                            UploadModulFileInfo uploadInfo = new UploadModulFileInfo();
                            uploadInfo.DocId = sDocID;
                            if (!string.IsNullOrWhiteSpace(sFileName))
                            {
                                // After URI decoding, sFileName is Base64 of the name's bytes,
                                // read back with Encoding.Default, the system's default code page.
                                // Invalid Base64 throws, and the outer catch returns 500.
                                byte[] fileNameBytes = Convert.FromBase64String(sFileName);
                                sFileName = Encoding.Default.GetString(fileNameBytes);
                            }
                            uploadInfo.FileName = sFileName;
                            uploadInfo.Kuerzel = User.Identity.Name;
                            uploadInfo.WorkflowId = sWfID;
                            uploadInfo.SourceModul = sourceModul;
                            foreach (string sFilePath in filePaths)
                            {
                                using (FileStream stream = new FileStream(sFilePath, FileMode.Open, FileAccess.Read))
                                {
                                    uploadInfo.FileByteStream = stream;
                                    // The access check runs with the file already open, so a
                                    // refusal returns 401 and the using block closes the stream
                                    // before the temporary folder is removed.
                                    if (!WebDocAccess.GetWFWebDocAccess(User, sDocID, OAuthSettings.GetSecretIDBase64()).Authorize(User, sDocID, OAuthSettings.GetSecretIDBase64()))
                                    {
                                        return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.Unauthorized, new Exception("Unautorisierter Server-Zugriff")));
                                    }
                                    // A failed upload ends the action with 500 naming the local
                                    // temp file path and the server's error text.
                                    UploadBoolResult uploadResult = approveService.AddFile2WorkflowWithConvert(uploadInfo);
                                    if (!uploadResult.Res.Result)
                                    {
                                        return InternalServerError(new Exception("Fehler beim Hochladen der Datei '" + sFilePath + "' auf den Workflow-Server!\n\nFehler: " + uploadResult.Res.Error.ErrorMsg));
                                    }
                                }
                            }
                            result.Error = null;
                            result.ResultObject = true;
                        }
                    }
                    finally
                    {
                        // Runs on every exit from the inner try, including the early error returns
                        // and the 401, so no temporary upload stays behind.
                        if (Directory.Exists(sTempPath))
                        {
                            Directory.Delete(sTempPath, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            return Ok(result);
        }

        /// <summary>
        /// Lists the caller's jobs, including those of people the caller stands in for, for the
        /// storage types of the given module. The service returns XML, which is read into DsJobs
        /// and mapped row by row to JSJobInfo.
        /// </summary>
        [HttpGet]
        [Route("GetCompletedWorkflowsByUser")]
        public IHttpActionResult GetCompletedWorkflowsByUser(int nUniarchModul)
        {
            ObservableResult<JSJobInfo> result = new ObservableResult<JSJobInfo>(false);
            CBaseSystemContext context = MachineSettings.GetGlobalSettings().BaseSystemContext;
            try
            {
                using (OdbcConnection con = new OdbcConnection(context.ConContext.ConnStrUD))
                {
                    con.Open();
                    ServerInfo server = Server.GetByType(WCFServerType.WCFApproveServer, con);
                    if (server == null)
                    {
                        return InternalServerError(new Exception("Die Verbindung zum Workflow-Server konnte nicht hergestellt werden!"));
                    }
                    string sError = "";
                    IApproveService approveService = WorkflowManager.GetApproveService(server, out sError);
                    if (!string.IsNullOrWhiteSpace(sError))
                    {
                        return InternalServerError(new Exception(sError));
                    }
                    if (approveService == null)
                    {
                        return InternalServerError(new Exception("Die Verbindung zum Workflow-Server konnte nicht hergestellt werden!"));
                    }
                    List<AblageTyp> ablageTypes = new List<AblageTyp>();
                    bool bRebVisible;
                    UniarchModul module = (UniarchModul)nUniarchModul;
                    // Unides asks for its own storage type and, under conditions checked below,
                    // also Rechnungseingangsbuch; Unicapture asks for Unicapture; any other module
                    // sends an empty type list.
                    switch (module)
                    {
                        case UniarchModul.Unides:
                            ablageTypes.Add(AblageTyp.Unides);
                            bRebVisible = false;
                            // The Rechnungseingangsbuch is added only when the system's Fibu is
                            // REB and SYSTEM_JOBCONTROL_REB_VISIBILITY turns it on.
                            if (context.ConContext.Fibu == FIBU.REB)
                            {
                                string sValue = CHelpFunctions.GetValueFromSysPara("SYSTEM_JOBCONTROL_REB_VISIBILITY", CHelpFunctions.SysParaValueType.INT_WERT, con);
                                if (sValue != string.Empty)
                                {
                                    int nValue = 0;
                                    int.TryParse(sValue, out nValue);
                                    bRebVisible = Convert.ToBoolean(nValue);
                                }
                                // The CHAR_WERT reading runs second and overrides the INT_WERT
                                // result whenever it is not empty. Example: INT_WERT 1 with
                                // CHAR_WERT "0" ends with the type hidden; non-numeric text counts
                                // as 0.
                                sValue = CHelpFunctions.GetValueFromSysPara("SYSTEM_JOBCONTROL_REB_VISIBILITY", CHelpFunctions.SysParaValueType.CHAR_WERT, con);
                                if (sValue != string.Empty)
                                {
                                    int nValue = 0;
                                    int.TryParse(sValue, out nValue);
                                    bRebVisible = Convert.ToBoolean(nValue);
                                }
                                if (bRebVisible)
                                {
                                    ablageTypes.Add(AblageTyp.Rechnungseingangsbuch);
                                }
                            }
                            break;
                        case UniarchModul.Unicapture:
                            ablageTypes.Add(AblageTyp.Unicapture);
                            break;
                    }
                    DsJobs jobs = new DsJobs();
                    // An empty or null XML string leaves the table empty, so the response has an
                    // empty collection.
                    string sJobsXml = approveService.GetJobsListWithStellvertreter(User.Identity.Name, ablageTypes.ToArray(), context.ConContext.Fibu);
                    if (!string.IsNullOrEmpty(sJobsXml))
                    {
                        TextReader reader = new StringReader(sJobsXml);
                        jobs.SYS_DMS_JOBS.ReadXml(reader);
                    }
                    List<JSJobInfo> jobInfos = new List<JSJobInfo>();
                    // The rows are copied through a DataView into a new table before mapping; the
                    // view has no filter or sort set here, so the row order is kept.
                    DataView jobView = new DataView(jobs.SYS_DMS_JOBS);
                    foreach (DataRow row in jobView.ToTable().Rows)
                    {
                        JSJobInfo job = new JSJobInfo();
                        job.An = row["AN"] == DBNull.Value ? "" : row["AN"].ToString();
                        job.ID = row["ID"] == DBNull.Value ? "" : row["ID"].ToString();
                        job.Info = row["INFO"] == DBNull.Value ? "" : row["INFO"].ToString();
                        // Numeric columns are unboxed with a direct (int) cast, so a column of
                        // another numeric type throws and the action returns 500; null values
                        // become 0.
                        job.MandNr = row["MANDNR"] == DBNull.Value ? 0 : (int)row["MANDNR"];
                        job.Kanzlei = row["KANZLEI"] == DBNull.Value ? 0 : (int)row["KANZLEI"];
                        job.BetriebNr = row["BETRIEBNR"] == DBNull.Value ? 0 : (int)row["BETRIEBNR"];
                        job.FolderID = row["FOLDERID"] == DBNull.Value ? "" : row["FOLDERID"].ToString();
                        job.CompanyId = row["COMPANYID"] == DBNull.Value ? "" : row["COMPANYID"].ToString();
                        job.WfModul = row["WFMODUL"] == DBNull.Value ? 0 : (int)row["WFMODUL"];
                        job.ZielARO = row["ZIELARO"] == DBNull.Value ? "" : row["ZIELARO"].ToString();
                        job.Status = row["STATUS"] == DBNull.Value ? 0 : (int)row["STATUS"];
                        job.Info = row["INFO"] == DBNull.Value ? "" : row["INFO"].ToString();
                        job.UserId = row["USERID"] == DBNull.Value ? "" : row["USERID"].ToString();
                        job.EmpfaengerArt = row["EMPFAENGERART"] == DBNull.Value ? 0 : (int)row["EMPFAENGERART"];
                        // A missing or unparsable ERSTELLT is replaced by the fixed fallback date
                        // set in the code.
                        if (row["ERSTELLT"] == DBNull.Value)
                        {
                            job.Erstellt = new DateTime(1900, 1, 1);
                        }
                        else
                        {
                            DateTime dtErstellt;
                            if (DateTime.TryParse(row["ERSTELLT"].ToString(), out dtErstellt))
                            {
                                job.Erstellt = dtErstellt;
                            }
                            else
                            {
                                job.Erstellt = new DateTime(1900, 1, 1);
                            }
                        }
                        job.Betreff = row["BETREFF"] == DBNull.Value ? "" : row["BETREFF"].ToString();
                        job.SECURITYTOKEN = row["SECURITYTOKEN"] == DBNull.Value ? "" : row["SECURITYTOKEN"].ToString();
                        job.NEXTWORKFLOW = row["NEXTWORKFLOW"] == DBNull.Value ? "" : row["NEXTWORKFLOW"].ToString();
                        // A null SERVERTYP becomes enum value 0.
                        job.SERVERTYP = (WCFServerType)(row["SERVERTYP"] == DBNull.Value ? 0 : (int)row["SERVERTYP"]);
                        job.WFCOMPLETEDSTATUS = row["WFCOMPLETEDSTATUS"] == DBNull.Value ? "" : row["WFCOMPLETEDSTATUS"].ToString();
                        job.WF_ID = row["WF_ID"] == DBNull.Value ? "" : row["WF_ID"].ToString();
                        // SOURCEMODUL is parsed from its text form, so non-numeric content becomes
                        // 0 rather than an error.
                        if (row["SOURCEMODUL"] == DBNull.Value)
                        {
                            job.SOURCEMODUL = 0;
                        }
                        else
                        {
                            int nSourceModul;
                            if (int.TryParse(row["SOURCEMODUL"].ToString(), out nSourceModul))
                            {
                                job.SOURCEMODUL = nSourceModul;
                            }
                            else
                            {
                                job.SOURCEMODUL = 0;
                            }
                        }
                        job.SERVER_ID = row["SERVER_ID"] == DBNull.Value ? "" : row["SERVER_ID"].ToString();
                        jobInfos.Add(job);
                    }
                    result.Error = null;
                    result.ResultObjectCollection = jobInfos.ToArray();
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            return Ok(result);
        }

        /// <summary>
        /// Moves picked-up completed jobs into the caller's stacks according to the caller's
        /// WorkflowStorageOption. Per-job failures are collected and reported together, while
        /// STACK_ID and FOLDER_ID point the client at where the jobs landed.
        /// </summary>
        [HttpPost]
        [Route("pickUpWorkflows")]
        public IHttpActionResult PickUpWorkflows(int nMandNr, JSJobInfo[] jobInfos)
        {
            ObservableResult<PickUpJobResult> result = new ObservableResult<PickUpJobResult>(true);
            CBaseSystemContext context = MachineSettings.GetGlobalSettings().BaseSystemContext;
            try
            {
                PickUpJobResult pickUpResult = new PickUpJobResult();
                pickUpResult.MANDNR = nMandNr;
                using (OdbcConnection con = new OdbcConnection(context.ConContext.ConnStrUD))
                {
                    con.Open();
                    ServerInfo server = Server.GetByType(WCFServerType.WCFApproveServer, con);
                    if (server == null)
                    {
                        return InternalServerError(new Exception("Die Verbindung zum Workflow-Server konnte nicht hergestellt werden!"));
                    }
                    string sError = "";
                    IApproveService approveService = WorkflowManager.GetApproveService(server, out sError);
                    if (!string.IsNullOrWhiteSpace(sError))
                    {
                        return InternalServerError(new Exception(sError));
                    }
                    if (approveService == null)
                    {
                        return InternalServerError(new Exception("Die Verbindung zum Workflow-Server konnte nicht hergestellt werden!"));
                    }
                    // Without a stored option for this user and module nothing is moved, and the
                    // response is 200 with ResultObject unset.
                    WorkflowStorageOption storageOption = WorkflowStorageOption.LoadByUser(User.Identity.Name, UniarchModulInternal.UD, con);
                    if (storageOption != null)
                    {
                        WorkflowManagerBase manager = new WorkflowManagerBase(context);
                        StapelInfo stack = null;
                        StapelInfo approvedStack = null;
                        StapelInfo rejectedStack = null;
                        List<KeyValuePair<string, string>> errors = new List<KeyValuePair<string, string>>();
                        bool bApprovedSet = false;
                        // The three storage types differ in where jobs land: one stack keeping
                        // each job's folder, one stack with approved/rejected/interrupted folders,
                        // or separate approved and rejected stacks.
                        switch (storageOption.WorkflowStorageType)
                        {
                            case WorkflowStorageOption.WorkflowStorageTypes.Stack:
                                // The target stack is looked up with Kanzlei and BetriebNr of the
                                // first job, so jobInfos must hold at least one entry; an empty
                                // array makes jobInfos[0] throw and the action returns 500.
                                stack = Stapel.GetBy_User_Mandant_Modul_StackNameAndCo(User.Identity.Name, nMandNr, jobInfos[0].Kanzlei, jobInfos[0].BetriebNr, 0, null, null, 1, con).Result[0];
                                foreach (JSJobInfo job in jobInfos)
                                {
                                    BoolResult insertResult = manager.InsertToStack(job.ID, stack.ID, job.FolderID, User.Identity.Name, con);
                                    if (insertResult.Error != null)
                                    {
                                        errors.Add(new KeyValuePair<string, string>(job.Betreff, insertResult.Error.ErrorMsg));
                                    }
                                    // STACK_ID and FOLDER_ID end up pointing at the last job
                                    // processed, even when its insert failed.
                                    pickUpResult.FOLDER_ID = job.FolderID;
                                    pickUpResult.STACK_ID = stack.ID;
                                }
                                break;
                            case WorkflowStorageOption.WorkflowStorageTypes.StackWithFolders:
                                {
                                    stack = Stapel.GetBy_User_Mandant_Modul_StackNameAndCo(User.Identity.Name, nMandNr, jobInfos[0].Kanzlei, jobInfos[0].BetriebNr, 0, null, null, 1, con).Result[0];
                                    // The three folders are found or created under the stack by
                                    // the names stored in the option; a folder that could not be
                                    // made carries an Error and the jobs meant for it are reported
                                    // as failed.
                                    FolderInfo approvedFolder = Folder.CreateFolderIfNotExits(storageOption.ApprovedContainerName, User.Identity.Name, stack.ID, FolderTypes.APPROVE_REJECT, con);
                                    FolderInfo rejectedFolder = Folder.CreateFolderIfNotExits(storageOption.RejectedContainerName, User.Identity.Name, stack.ID, FolderTypes.APPROVE_REJECT, con);
                                    FolderInfo interruptedFolder = Folder.CreateFolderIfNotExits(storageOption.InteruptedContainerName, User.Identity.Name, stack.ID, FolderTypes.APPROVE_REJECT, con);
                                    foreach (JSJobInfo job in jobInfos)
                                    {
                                        string sStatus = job.WFCOMPLETEDSTATUS;
                                        // Routing compares WFCOMPLETEDSTATUS with the literal
                                        // texts "Genehmigt", "Abgelehnt" and "Abgebrochen"; any
                                        // other status leaves the job untouched without an error
                                        // entry.
                                        if (sStatus == "Genehmigt")
                                        {
                                            if (approvedFolder.Error != null)
                                            {
                                                errors.Add(new KeyValuePair<string, string>(job.Betreff, approvedFolder.Error.ErrorMsg));
                                                continue;
                                            }
                                            BoolResult insertResult = manager.InsertToStack(job.ID, stack.ID, approvedFolder.ID, User.Identity.Name, con);
                                            if (insertResult.Error != null)
                                            {
                                                errors.Add(new KeyValuePair<string, string>(job.Betreff, insertResult.Error.ErrorMsg));
                                            }
                                            pickUpResult.FOLDER_ID = approvedFolder.ID;
                                            pickUpResult.STACK_ID = stack.ID;
                                            bApprovedSet = true;
                                        }
                                        else if (sStatus == "Abgelehnt")
                                        {
                                            if (rejectedFolder.Error != null)
                                            {
                                                errors.Add(new KeyValuePair<string, string>(job.Betreff, rejectedFolder.Error.ErrorMsg));
                                                continue;
                                            }
                                            BoolResult insertResult = manager.InsertToStack(job.ID, stack.ID, rejectedFolder.ID, User.Identity.Name, con);
                                            if (insertResult.Error != null)
                                            {
                                                errors.Add(new KeyValuePair<string, string>(job.Betreff, insertResult.Error.ErrorMsg));
                                            }
                                            // An approved job takes precedence for the returned
                                            // location: once bApprovedSet is true, rejected and
                                            // interrupted jobs no longer overwrite FOLDER_ID and
                                            // STACK_ID.
                                            if (!bApprovedSet)
                                            {
                                                pickUpResult.FOLDER_ID = rejectedFolder.ID;
                                                pickUpResult.STACK_ID = stack.ID;
                                            }
                                        }
                                        else if (sStatus == "Abgebrochen")
                                        {
                                            if (interruptedFolder.Error != null)
                                            {
                                                errors.Add(new KeyValuePair<string, string>(job.Betreff, interruptedFolder.Error.ErrorMsg));
                                                continue;
                                            }
                                            BoolResult insertResult = manager.InsertToStack(job.ID, stack.ID, interruptedFolder.ID, User.Identity.Name, con);
                                            if (insertResult.Error != null)
                                            {
                                                errors.Add(new KeyValuePair<string, string>(job.Betreff, insertResult.Error.ErrorMsg));
                                            }
                                            if (!bApprovedSet)
                                            {
                                                pickUpResult.FOLDER_ID = interruptedFolder.ID;
                                                pickUpResult.STACK_ID = stack.ID;
                                            }
                                        }
                                    }
                                    break;
                                }
                            case WorkflowStorageOption.WorkflowStorageTypes.SeparateStacks:
                                stack = Stapel.GetBy_User_Mandant_Modul_StackNameAndCo(User.Identity.Name, nMandNr, jobInfos[0].Kanzlei, jobInfos[0].BetriebNr, 0, null, null, 1, con).Result[0];
                                // The approved and rejected stacks are found by the names stored
                                // in the option; FirstOrDefault gives null when none exists yet.
                                approvedStack = Stapel.GetBy_User_Mandant_Modul_StackNameAndCo(User.Identity.Name, nMandNr, jobInfos[0].Kanzlei, jobInfos[0].BetriebNr, 0, storageOption.ApprovedContainerName, null, null, con).Result.FirstOrDefault();
                                rejectedStack = Stapel.GetBy_User_Mandant_Modul_StackNameAndCo(User.Identity.Name, nMandNr, jobInfos[0].Kanzlei, jobInfos[0].BetriebNr, 0, storageOption.RejectedContainerName, null, null, con).Result.FirstOrDefault();
                                // A missing stack, or one found without a NAME, is created as a
                                // standard stack next to the base stack, inheriting its LO_ID,
                                // KANZLEI and BETRIEBNR.
                                if (approvedStack == null || string.IsNullOrWhiteSpace(approvedStack.NAME))
                                {
                                    // The period argument is the month followed by the year with
                                    // no padding and no separator, so January and October differ
                                    // in length.
                                    approvedStack = Stapel.Create(Guid.NewGuid().ToString("N"), User.Identity.Name, storageOption.ApprovedContainerName, "", 0, stack.LO_ID, nMandNr, Stapel.StackTypes.STANDARD, DateTime.Now.Month.ToString() + DateTime.Now.Year.ToString(), "", stack.KANZLEI, stack.BETRIEBNR, con.ConnectionString);
                                }
                                if (rejectedStack == null || string.IsNullOrWhiteSpace(rejectedStack.NAME))
                                {
                                    rejectedStack = Stapel.Create(Guid.NewGuid().ToString("N"), User.Identity.Name, storageOption.RejectedContainerName, "", 0, stack.LO_ID, nMandNr, Stapel.StackTypes.STANDARD, DateTime.Now.Month.ToString() + DateTime.Now.Year.ToString(), "", stack.KANZLEI, stack.BETRIEBNR, con.ConnectionString);
                                }
                                // In this mode only approved and rejected jobs are moved; jobs
                                // with any other status, including "Abgebrochen", are skipped
                                // without an error entry.
                                foreach (JSJobInfo job in jobInfos)
                                {
                                    if (job.WFCOMPLETEDSTATUS == "Genehmigt")
                                    {
                                        if (approvedStack.Error == null)
                                        {
                                            BoolResult insertResult = manager.InsertToStack(job.ID, approvedStack.ID, job.FolderID, User.Identity.Name, con);
                                            if (insertResult.Error != null)
                                            {
                                                errors.Add(new KeyValuePair<string, string>(job.Betreff, insertResult.Error.ErrorMsg));
                                            }
                                            pickUpResult.FOLDER_ID = job.FolderID;
                                            pickUpResult.STACK_ID = approvedStack.ID;
                                            bApprovedSet = true;
                                        }
                                        else
                                        {
                                            errors.Add(new KeyValuePair<string, string>(job.Betreff, approvedStack.Error.ErrorMsg));
                                        }
                                    }
                                    else if (job.WFCOMPLETEDSTATUS == "Abgelehnt")
                                    {
                                        if (rejectedStack.Error == null)
                                        {
                                            BoolResult insertResult = manager.InsertToStack(job.ID, rejectedStack.ID, job.FolderID, User.Identity.Name, con);
                                            if (insertResult.Error != null)
                                            {
                                                errors.Add(new KeyValuePair<string, string>(job.Betreff, insertResult.Error.ErrorMsg));
                                            }
                                            if (!bApprovedSet)
                                            {
                                                pickUpResult.FOLDER_ID = job.FolderID;
                                                pickUpResult.STACK_ID = rejectedStack.ID;
                                            }
                                        }
                                        else
                                        {
                                            errors.Add(new KeyValuePair<string, string>(job.Betreff, rejectedStack.Error.ErrorMsg));
                                        }
                                    }
                                }
                                break;
                        }
                        // Errors never flip RESULT to false. One failed job gives a single-job
                        // message; several give a header followed by one block per job with its
                        // Betreff and reason.
                        if (errors.Count == 1)
                        {
                            pickUpResult.ERROR = new CManageError("Folgender Job konnte nicht abgeholt werden:\n\nJob: " + errors[0].Key + " Grund: " + errors[0].Value);
                            pickUpResult.RESULT = true;
                        }
                        else if (errors.Count > 1)
                        {
                            string sMessage = "Folgende Jobs konnten nicht abgeholt werden:\n\n";
                            foreach (KeyValuePair<string, string> error in errors)
                            {
                                sMessage = sMessage + "Folgender Job konnte nicht abgeholt werden:\n\nJob: " + error.Key + " Grund: " + error.Value + "\n";
                            }
                            pickUpResult.ERROR = new CManageError(sMessage);
                            // RESULT stays true even when every job failed, so clients have to
                            // read ERROR to detect problems.
                            pickUpResult.RESULT = true;
                        }
                        else
                        {
                            pickUpResult.ERROR = null;
                            pickUpResult.RESULT = true;
                        }
                        result.ResultObject = pickUpResult;
                        result.Error = null;
                    }
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            return Ok(result);
        }

        /// <summary>
        /// Reads the WORKFLOW_RIGHTS_MODE system parameter and returns it as an int that
        /// GetSendableWorkflows casts back to WF_RIGHTS_MODE.
        /// </summary>
        private int GetWfRightsMode(OdbcConnection odbcCon)
        {
            int nMode = 0;
            // A missing row gives null and the method returns 0; the parameter name is part of the
            // SQL text and needs no ODBC parameter.
            object value = new OdbcCommand("SELECT INT_WERT FROM SYSPARA_ WHERE NAME = 'WORKFLOW_RIGHTS_MODE'", odbcCon).ExecuteScalar();
            if (value != null)
            {
                int nValue = 0;
                // Non-numeric content, including the empty text of a SQL NULL, is treated as 0
                // before the enum check.
                if (!int.TryParse(value.ToString(), out nValue))
                {
                    nValue = 0;
                }
                WF_RIGHTS_MODE mode = WF_RIGHTS_MODE.NONE;
                // Enum.TryParse accepts any numeric string, even one naming no member, so the
                // IsDefined check is what limits the result. Example: a stored 7 with no matching
                // member becomes NONE.
                if (Enum.TryParse<WF_RIGHTS_MODE>(nValue.ToString(), out mode))
                {
                    if (!Enum.IsDefined(typeof(WF_RIGHTS_MODE), mode))
                    {
                        mode = WF_RIGHTS_MODE.NONE;
                    }
                }
                else
                {
                    mode = WF_RIGHTS_MODE.NONE;
                }
                nMode = (int)mode;
            }
            else
            {
                nMode = 0;
            }
            return nMode;
        }
        #endregion
        #endregion

        /// <summary>
        /// Request body of buildapprovewf. Users and Groups are merged into the member list, with
        /// groups first; Name, Receiver, UnReceiver, Modul, Type and Split are passed unchanged to
        /// BuildWFExt. Both arrays must be present, or the merge throws and the action returns 500.
        /// </summary>
        public struct BuildApproveWFJSON
        {
            public ArchivUser[] Users { get; set; }
            public ArchivGroup[] Groups { get; set; }
            public string Name { get; set; }
            public string Receiver { get; set; }
            public string UnReceiver { get; set; }
            public string Modul { get; set; }
            public int Type { get; set; }
            public bool Split { get; set; }
        }

        /// <summary>
        /// Request body of the postback action. dtPostBackTime is converted to server local time
        /// before it is forwarded, and sReason and sTrigger are passed as text to PostBackWorkflow.
        /// </summary>
        public class PostBackDataRequest
        {
            public string InstanceId { get; set; }
            public WaWiPostBackType postbackType { get; set; }
            public DateTime dtPostBackTime { get; set; }
            public string sReason { get; set; }
            public string sTrigger { get; set; }
        }
    }
    #endregion
}
