/*
 * Manages workflow group rights, lists the latest revision of each workflow along with which
 * modules its XAML file refers to, and pulls a running workflow instance back to a user or a
 * group. Each public method opens its own ODBC connection from
 * `_sysContext.Data.DBContext.ConnStrUD` and releases it before returning, so calls share no open
 * database state. `GetBackToSender` reads the instance's `USERID` and hands it to `GetBackTo`.
 * `GetBackTo` and `GetBackToGroup` run the same sequence under the shared `Lock` object: read the
 * job row, check it, update it, terminate the persisted instance, delete its steps and invited
 * users, reset external-user links, and write a history entry. Both workflow listings create
 * `_serverConfig` on first use and resolve each XAML path against its `WorkflowDir`.
 */
using ApproveService;
using Microsoft.Win32;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.DurableInstancing;
using System.ServiceModel.Channels;
using System.Threading;
using UAManagement;
using UAManagement.FENSAREX;
using UAManagement.Fibu;
using UAManagement.Helpers;
using UAManagement.Server;
using Dralalio;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.Database;
using Dralalio.DB.Helpers;
using Dralalio.Types;
using Unidesk.REQUEST;
using Unides.UnidesServicesDS;

using common_cs;
using System.Activities;
using Types;
using System.ServiceModel;
using System.ServiceModel.Activation;
using WELTADOR.ServiceBase;
using FENSAREX = UAManagement.FENSAREX;
using UAManagement.UAReadOnly;
using ApproveService.Recommended;
using ApproveService.Admin;
using common_helpers;
namespace ApproveService
{
    public partial class ApproveService : IApproveService, IUniarchServiceBase, IDisposable
    {
        /// <summary>
        /// Grants one group the rights to one workflow through `GRP_WF.Create` and wraps the
        /// boolean outcome in a `BoolResult`; a false from `Create` becomes a failed result with a
        /// fixed message, while exceptions from opening the connection or from `Create` propagate
        /// to the caller.
        /// </summary>
        public BoolResult CreateGroupRightsForWorkflow(string sWorkflowName, string sGroupName)
        {
            // Passes the current stack trace and an empty argument list to `PrintInfo`, the same
            // call pattern the other public methods here use.
            PrintInfo(new StackTrace(), Array.Empty<string>());
            // The using block disposes the connection on every exit, including the early return of
            // the failure result.
            using (var con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                // `Create` takes the workflow name first and the group name second, the reverse of
                // the order `GRP_WF.Delete` expects below.
                if (!GRP_WF.Create(sWorkflowName, sGroupName, con))
                    return new BoolResult(false, "Fehler beim Aktualisieren der Workflow Gruppenrechte.");
            }

            return new BoolResult(true);
        }

        /// <summary>
        /// Grants one group rights to several workflows over a single connection; an empty array
        /// opens and closes the connection and returns success.
        /// </summary>
        public BoolResult CreateGroupRightsForWorkflows(string[] sWorkflowName, string sGroupName)
        {
            PrintInfo(new StackTrace(), Array.Empty<string>());
            using (var con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();

                // Stops at the first workflow whose `Create` returns false; rights created for
                // earlier names in the array are left in place because no transaction surrounds
                // the loop.
                foreach (var wName in sWorkflowName)
                {
                    if (!GRP_WF.Create(wName, sGroupName, con))
                        return new BoolResult(false, "Fehler beim Aktualisieren der Workflow Gruppenrechte.");
                }          
            }
            return new BoolResult(true);
        }

        /// <summary>
        /// Removes one group's right to one workflow; this mirrors `CreateGroupRightsForWorkflow`,
        /// with the same failure message.
        /// </summary>
        public BoolResult DeleteGroupRightsForWorkflow(string sWorkflowName, string sGroupName)
        {
            PrintInfo(new StackTrace(), Array.Empty<string>());
            using (var con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                // `Delete` takes the group name first and the workflow name second, so the
                // arguments are swapped compared to the method's own parameters.
                if (!GRP_WF.Delete(sGroupName, sWorkflowName, con))
                    return new BoolResult(false, "Fehler beim Aktualisieren der Workflow Gruppenrechte.");
            }

            return new BoolResult(true);
        }

        /// <summary>
        /// Removes one group's rights to several workflows over one connection, with the same
        /// stop-at-first-failure behaviour as the create loop.
        /// </summary>
        public BoolResult DeleteGroupRightsForWorkflows(string[] sWorkflowName, string sGroupName)
        {
            PrintInfo(new StackTrace(), Array.Empty<string>());
            using (var con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();

                foreach (var wName in sWorkflowName)
                {
                    // For example, with names {A, B, C} and a false result on B, A has already
                    // been removed, C is never attempted, and the caller gets the error result.
                    if (!GRP_WF.Delete(sGroupName, wName, con))
                        return new BoolResult(false, "Fehler beim Aktualisieren der Workflow Gruppenrechte.");
                }
            }
            return new BoolResult(true);
        }

        /// <summary>
        /// Returns the workflow-right rows that `GRP_WF.GetByGRP_NAME` yields for a group, copied
        /// into an array; unlike the listing methods, exceptions from opening the connection or
        /// from the query reach the caller.
        /// </summary>
        public GRP_WFInfo[] GetWorkflowRightsByGroup(string sGroupName)
        {
            PrintInfo(new StackTrace(), Array.Empty<string>());
            var list = new List<GRP_WFInfo>();
            using (var con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();

                var wfs = GRP_WF.GetByGRP_NAME(sGroupName, con);
                list.AddRange(wfs);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Returns the latest revision of every workflow that any group of the given user has
        /// rights to, then scans each workflow's XAML file to set the `ContainsUnides`,
        /// `ContainsUnicapture` and `ContainsREB` flags.
        /// </summary>
        public CWFInfo[] GetAllWorkflowsByUserGroups(string sKuerzel)
        {
            PrintInfo(new StackTrace(), Array.Empty<string>());
            List<CWFInfo> list = new List<CWFInfo>();

            // The connection is not in a using block; the finally clause below closes it on every
            // path after a successful `Open`.
            OdbcConnection connection = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                connection.Open();
            }
            catch (Exception)
            {
                // If the connection cannot be opened, the caller gets an empty array instead of an
                // exception, so an empty result can mean either no rights or no database.
                return list.ToArray();
            }

            OdbcDataReader reader = null;
            try
            {
                

                // The derived table picks `MAX(REVISION)` per `NAME`, and the inner join keeps
                // only that row of each workflow. The joins through `GRP_WF` and `GRPBEN` limit
                // the result to workflows granted to the user's groups. `DISTINCT` matters because
                // a user in two groups that both hold rights to workflow X would otherwise produce
                // X twice.
                OdbcCommand command = new OdbcCommand()
                {
                    CommandText = "select DISTINCT WFPOOL.SYS_ID, WFPOOL.BASE_ID, WFPOOL.TEMPLATE_ID, WFPOOL.NAME, WFPOOL.XAML, WFPOOL.INACTIV, WFPOOL.SYSTEM_WORKFLOW, WFPOOL.REVISION, WFPOOL.HAS_EXTERNUSER,WFPOOL.WE_PRUEFUNG,\r\n" +
                                  "WFTEMPLATE.NAME as TEMPLATENAME\r\n" +
                                  "from\r\n" +
                                  "WFPOOL \r\n" +
                                  "inner join\r\n" +
                                  "(\r\n" +
                                  "select NAME, MAX(REVISION) as REVISION from WFPOOL \r\n" +
                                  "group by NAME\r\n" +
                                  ") as WF_LAST_VERSION\r\n" +
                                  "on (WFPOOL.NAME=WF_LAST_VERSION.NAME and WFPOOL.REVISION=WF_LAST_VERSION.REVISION)\r\n" +
                                  "left join WFTEMPLATE on WFTEMPLATE.SYS_ID = WFPOOL.TEMPLATE_ID\r\n" +
                                  "INNER JOIN GRP_WF ON GRP_WF.WF_NAME = WFPOOL.NAME\r\n" +
                                  "INNER JOIN GRPBEN ON GRPBEN.GRPNAME = GRP_WF.GRP_NAME\r\n" +
                                  "WHERE GRPBEN.BENKUERZEL = ?\r\n" +
                                  "order by WFPOOL.NAME",
                    Connection = connection,

                };
                // ODBC binds parameters by the position of each `?`, so the empty parameter name
                // is not used; this value fills the `BENKUERZEL` placeholder.
                command.Parameters.AddWithValue("", sKuerzel);
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Each flag is true only when the column holds exactly 1; a stored 0 or 2 both
                    // give false. A value that is DBNull or not a boxed `int` makes the cast
                    // throw.
                    list.Add(new CWFInfo
                    {
                        WF_ID = reader["SYS_ID"].ToString(),
                        Name = reader["NAME"].ToString(),
                        XAMLName = reader["XAML"].ToString(),
                        Inactiv = ((int)reader["INACTIV"] == 1) ? true : false,
                        SystemWorkflow = ((int)reader["SYSTEM_WORKFLOW"] == 1) ? true : false,
                        WEPruefung = ((int)reader["WE_PRUEFUNG"] == 1) ? true : false,
                        ContainsExternUser = ((int)reader["HAS_EXTERNUSER"] == 1) ? true : false,
                    }); ;
                }
            }
            catch (Exception)
            {
                // Any failure while reading returns the rows collected so far and skips the XAML
                // scan entirely, so those entries keep their default `Contains*` flags.
                return list.ToArray();
            }
            finally
            {
                // Runs on success and on the early return above, closing the reader before the
                // connection that it depends on.
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
                if (connection.State == System.Data.ConnectionState.Open)
                {
                    connection.Close();
                }
            }

            var workflowFile = string.Empty;
            // `_serverConfig` is an instance field that is created on first use here and reused
            // afterwards, including by `GetBackTo` and `GetBackToGroup` when they build the XAML
            // path.
            if (this._serverConfig == null)
                this._serverConfig = new DBWCFJobServerData(WCFServerType.WCFApproveServer);

            // Collects the XAML names whose file was not found; only its count and contents feed
            // the log lines after the loop.
            var notFoundedWorkflow = new ConcurrentBag<string>();

            CHelpFunctions.LogIfNotRunAsService($"Prüfe XAML ", ConsoleColor.Yellow);

            foreach (var workflow in list)
            {
                // `Path.Combine` returns `XAMLName` unchanged when it is an absolute path. An
                // empty `XAMLName` yields the directory itself, which `File.Exists` reports as
                // missing.
                workflowFile = Path.Combine(_serverConfig.WorkflowDir, workflow.XAMLName);
                if (System.IO.File.Exists(workflowFile))
                {
                    // The whole XAML text is read once and each check below searches that same
                    // string.
                    var Workflowfile = System.IO.File.ReadAllText(workflowFile);

                    //UniDes - BenutzerAblage
                    var pattern = @"((<).(:BenutzerAblage).*(Modul=""Unides""))";
                    // The pattern given to `ContainsAblage` looks for `<`, any one character,
                    // `:BenutzerAblage`, and later `Modul="Unides"`. The user-storage form is
                    // tried first.
                    workflow.ContainsUnides = ContainsAblage(pattern, Workflowfile);


                    //UniDes - GruppenAblage
                    if (!workflow.ContainsUnides)
                    {
                        // The group-storage form is tried only when the user-storage form did not
                        // match, so a match on either one leaves the flag true.
                        pattern = @"((<).(:GruppenAblage).*(Modul=""Unides""))";
                        workflow.ContainsUnides = ContainsAblage(pattern, Workflowfile);
                    }

                    //UniCapture - BenutzerAblage
                    pattern = @"((<).(:BenutzerAblage).*(Modul=""Unicapture""))";
                    // The Unicapture flag is computed independently of the Unides result, so one
                    // workflow can have both flags set.
                    workflow.ContainsUnicapture = ContainsAblage(pattern, Workflowfile);

                    //UniCapture - GruppenAblage
                    if (!workflow.ContainsUnicapture)
                    {
                        pattern = @"((<).(:GruppenAblage).*(Modul=""Unicapture""))";
                        workflow.ContainsUnicapture = ContainsAblage(pattern, Workflowfile);
                    }

                    //REB - BenutzerAblage
                    pattern = @"((<).(:BenutzerAblage).*(Modul=""Rechnungseingangsbuch""))";
                    // `ContainsREB` is decided only by the two storage patterns; unlike the other
                    // two flags, it has no StartJob fallback.
                    workflow.ContainsREB = ContainsAblage(pattern, Workflowfile);

                    //REB - GruppenAblage
                    if (!workflow.ContainsREB)
                    {
                        pattern = @"((<).(:GruppenAblage).*(Modul=""Rechnungseingangsbuch""))";
                        workflow.ContainsREB = ContainsAblage(pattern, Workflowfile);
                    }


                    //UniDes - Storno/StornoExtern
                    if (!workflow.ContainsUnides)
                    {
                        // If no storage element named Unides, a `StartJob` element with
                        // `Modul="0"` also sets `ContainsUnides`. Here `.*` replaces the single
                        // character before the colon that the storage patterns use.
                        pattern = @"((<).*(:StartJob).*(Modul=""0""))";
                        workflow.ContainsUnides = ContainsAblage(pattern, Workflowfile);

                        if (!workflow.ContainsUnides)
                        {
                            // Last fallback for Unides: the external variant `StartExternJob` with
                            // the same module value `"0"`.
                            pattern = @"((<).*(:StartExternJob).*(Modul=""0""))";
                            workflow.ContainsUnides = ContainsAblage(pattern, Workflowfile);

                        }
                    }

                    //UniCapture - Storno/StornoExtern
                    if (!workflow.ContainsUnicapture)
                    {
                        // The same two-step fallback for Unicapture uses module value `"1"`. For
                        // example, a file whose only match is `StartExternJob … Modul="1"` ends
                        // with `ContainsUnicapture` true and the other two flags false.
                        pattern = @"((<).*(:StartJob).*(Modul=""1""))";
                        workflow.ContainsUnicapture = ContainsAblage(pattern, Workflowfile);

                        if (!workflow.ContainsUnicapture)
                        {
                            pattern = @"((<).*(:StartExternJob).*(Modul=""1""))";
                            workflow.ContainsUnicapture = ContainsAblage(pattern, Workflowfile);
                        }
                    }

                }
                else
                {
                    // A workflow whose file is missing stays in the result with its default flags;
                    // it is only recorded here for the log.
                    notFoundedWorkflow.Add(workflow.XAMLName);
                }
            }

            // Logs the total number of listed workflows and how many of them had no XAML file.
            CHelpFunctions.LogIfNotRunAsService($"\t{list.Count} Processed - {notFoundedWorkflow.Count} Errors", ConsoleColor.Yellow);

            if (notFoundedWorkflow.Count > 0)
            {
                CHelpFunctions.LogIfNotRunAsService(string.Format("", string.Join("    \n", notFoundedWorkflow.ToArray())), ConsoleColor.Yellow);
            }

            // The database order, `WFPOOL.NAME`, is preserved, because the scan loop only changes
            // flags on existing entries.
            return list.ToArray();
        }

        /// <summary>
        /// Same as `GetAllWorkflowsByUserGroups` without the rights joins: it returns the latest
        /// revision of every workflow, and its query, error handling and XAML scan follow the same
        /// steps.
        /// </summary>
        public CWFInfo[] GetAllWorkflows()
        {
            List<CWFInfo> list = new List<CWFInfo>();

            OdbcConnection connection = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                connection.Open();
            }
            catch (Exception)
            {
                return list.ToArray();
            }

            OdbcDataReader reader = null;
            try
            {
                // Without the `GRP_WF`/`GRPBEN` joins, each name yields one row per matching
                // latest revision, so `DISTINCT` is not used here.
                OdbcCommand command = new OdbcCommand()
                {
                    CommandText = "select WFPOOL.SYS_ID, WFPOOL.BASE_ID, WFPOOL.TEMPLATE_ID, WFPOOL.NAME, WFPOOL.XAML, WFPOOL.INACTIV, WFPOOL.SYSTEM_WORKFLOW, WFPOOL.REVISION, WFPOOL.HAS_EXTERNUSER,WFPOOL.WE_PRUEFUNG,\r\n" +
                                  "WFTEMPLATE.NAME as TEMPLATENAME\r\n" +
                                  "from\r\n" +
                                  "WFPOOL \r\n" +
                                  "inner join\r\n" +
                                  "(\r\n" +
                                  "select NAME, MAX(REVISION) as REVISION from WFPOOL \r\n" +
                                  "group by NAME\r\n" +
                                  ") as WF_LAST_VERSION\r\n" +
                                  "on (WFPOOL.NAME=WF_LAST_VERSION.NAME and WFPOOL.REVISION=WF_LAST_VERSION.REVISION)\r\n" +
                                  "left join WFTEMPLATE on WFTEMPLATE.SYS_ID = WFPOOL.TEMPLATE_ID\r\n" +
                                  "order by WFPOOL.NAME",
                    Connection = connection,

                };

                // No parameters are bound because the query has no placeholders.
                reader = command.ExecuteReader();
                while (reader.Read())
                {
                    list.Add(new CWFInfo
                    {
                        WF_ID = reader["SYS_ID"].ToString(),
                        Name = reader["NAME"].ToString(),
                        XAMLName = reader["XAML"].ToString(),
                        Inactiv = ((int)reader["INACTIV"] == 1) ? true : false,
                        SystemWorkflow = ((int)reader["SYSTEM_WORKFLOW"] == 1) ? true : false,
                        WEPruefung = ((int)reader["WE_PRUEFUNG"] == 1) ? true : false,
                        ContainsExternUser = ((int)reader["HAS_EXTERNUSER"] == 1) ? true : false,
                    }); ;
                }
            }
            catch (Exception)
            {
                // As in the user-filtered variant, a read failure returns the rows read so far and
                // skips the XAML scan.
                return list.ToArray();
            }
            finally
            {
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
                if (connection.State == System.Data.ConnectionState.Open)
                {
                    connection.Close();
                }
            }

            var workflowFile = string.Empty;
            if (this._serverConfig == null)
                this._serverConfig = new DBWCFJobServerData(WCFServerType.WCFApproveServer);

            var notFoundedWorkflow = new ConcurrentBag<string>();

            CHelpFunctions.LogIfNotRunAsService($"Prüfe XAML ", ConsoleColor.Yellow);

            // Applies the same pattern order as the user-filtered method: storage forms first,
            // then the StartJob and StartExternJob fallbacks for Unides and Unicapture.
            foreach (var workflow in list)
            {
                workflowFile = Path.Combine(_serverConfig.WorkflowDir, workflow.XAMLName);
                if (System.IO.File.Exists(workflowFile))
                {
                    var Workflowfile = System.IO.File.ReadAllText(workflowFile);

                    //UniDes - BenutzerAblage
                    var pattern = @"((<).(:BenutzerAblage).*(Modul=""Unides""))";
                    workflow.ContainsUnides = ContainsAblage(pattern, Workflowfile);


                    //UniDes - GruppenAblage
                    if (!workflow.ContainsUnides)
                    {
                        pattern = @"((<).(:GruppenAblage).*(Modul=""Unides""))";
                        workflow.ContainsUnides = ContainsAblage(pattern, Workflowfile);
                    }

                    //UniCapture - BenutzerAblage
                    pattern = @"((<).(:BenutzerAblage).*(Modul=""Unicapture""))";
                    workflow.ContainsUnicapture = ContainsAblage(pattern, Workflowfile);

                    //UniCapture - GruppenAblage
                    if (!workflow.ContainsUnicapture)
                    {
                        pattern = @"((<).(:GruppenAblage).*(Modul=""Unicapture""))";
                        workflow.ContainsUnicapture = ContainsAblage(pattern, Workflowfile);
                    }

                    //REB - BenutzerAblage
                    pattern = @"((<).(:BenutzerAblage).*(Modul=""Rechnungseingangsbuch""))";
                    workflow.ContainsREB = ContainsAblage(pattern, Workflowfile);

                    //REB - GruppenAblage
                    if (!workflow.ContainsREB)
                    {
                        pattern = @"((<).(:GruppenAblage).*(Modul=""Rechnungseingangsbuch""))";
                        workflow.ContainsREB = ContainsAblage(pattern, Workflowfile);
                    }


                    //UniDes - Storno/StornoExtern
                    if (!workflow.ContainsUnides)
                    {
                        pattern = @"((<).*(:StartJob).*(Modul=""0""))";
                        workflow.ContainsUnides = ContainsAblage(pattern, Workflowfile);

                        if (!workflow.ContainsUnides)
                        {
                            pattern = @"((<).*(:StartExternJob).*(Modul=""0""))";
                            workflow.ContainsUnides = ContainsAblage(pattern, Workflowfile);

                        }
                    }

                    //UniCapture - Storno/StornoExtern
                    if (!workflow.ContainsUnicapture)
                    {
                        pattern = @"((<).*(:StartJob).*(Modul=""1""))";
                        workflow.ContainsUnicapture = ContainsAblage(pattern, Workflowfile);

                        if (!workflow.ContainsUnicapture)
                        {
                            pattern = @"((<).*(:StartExternJob).*(Modul=""1""))";
                            workflow.ContainsUnicapture = ContainsAblage(pattern, Workflowfile);
                        }
                    }

                }
                else
                {
                    notFoundedWorkflow.Add(workflow.XAMLName);
                }
            }

            CHelpFunctions.LogIfNotRunAsService($"\t{list.Count} Processed - {notFoundedWorkflow.Count} Errors", ConsoleColor.Yellow);

            if (notFoundedWorkflow.Count > 0)
            {
                CHelpFunctions.LogIfNotRunAsService(string.Format("", string.Join("    \n", notFoundedWorkflow.ToArray())), ConsoleColor.Yellow);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Returns true unconditionally and touches no state, so a successful call only shows that
        /// the service answered.
        /// </summary>
        public bool IsAlive()
        {
            return true;
        }

        /// <summary>
        /// Sends a workflow instance back to the user who started it by reading `USERID` from
        /// `SYS_DMS_JOBS` for the instance and passing that value to `GetBackTo`.
        /// </summary>
        public BoolResult GetBackToSender(string sWFInstanceID)
        {
            PrintInfo(new StackTrace(), new[] { $"ID: {sWFInstanceID}" });
            BoolResult result = new BoolResult() { Result = true };
            OdbcDataReader dr = null;
            OdbcConnection connection = null;

            try
            {
                connection = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    // Wraps the connection failure with a fixed message; the outer catch turns it
                    // into a failed `BoolResult` that contains the full exception text.
                    throw new Exception("Fehler bei der Verbindung zur Datenbank.", ex);
                }

                OdbcCommand command = new OdbcCommand()
                {
                    CommandText = "select USERID from SYS_DMS_JOBS where ID=?",
                    Connection = connection,
                };

                // The instance ID is bound to the single `?` in the `SYS_DMS_JOBS` lookup.
                command.Parameters.AddWithValue("", sWFInstanceID);
                dr = command.ExecuteReader();
                string sKuerzel = string.Empty;
                if (dr.Read())
                {
                    sKuerzel = dr["USERID"].ToString();
                }
                else
                {
                    // If no job row exists, `GetBackTo` is never called and the caller gets a
                    // failed result with this message.
                    throw new Exception("Absender konnte nicht ermittelt werden.");
                }

                // The reader and connection are released before delegating, because `GetBackTo`
                // opens its own connection and takes the shared lock.
                if (dr != null && dr.IsClosed == false)
                {
                    dr.Close();
                }
                if (connection.State == ConnectionState.Open)
                    connection.Close();

                // `GetBackTo` replaces the whole result object, so its success flag and error are
                // what the caller receives.
                result = GetBackTo(sWFInstanceID, sKuerzel);
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Error = new CManageError(ex.ToString());
            }
            finally
            {
                // Only matters when an exception skipped the early close above; the repeated
                // checks avoid closing twice.
                if (dr != null && dr.IsClosed == false)
                {
                    dr.Close();
                }
                if (connection != null && connection.State == ConnectionState.Open)
                    connection.Close();
            }

            return result;
        }

        /// <summary>
        /// Reassigns a workflow instance to a group: it sets the job's recipient to `sGroupName`
        /// with recipient kind 2, terminates the persisted instance, removes its steps, invited
        /// users and external-user links, and writes a cancellation history entry.
        /// </summary>
        public BoolResult GetBackToGroup(string sWFInstanceID, string sGroupName)
        {
            PrintInfo(new StackTrace(), new[] { $"ID: {sWFInstanceID}", $"Gruppenname: {sGroupName}" });
            BoolResult result = new BoolResult() { Result = true };
            OdbcDataReader dr = null;
            OdbcConnection connection = null;
            try
            {
                connection = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
                // `Lock` is shared with `GetBackTo`, so these two operations never run their
                // database and termination steps at the same time on one service instance.
                lock (Lock)
                {
                    try
                    {
                        connection.Open();
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Fehler bei der Verbindung zur Datenbank.", ex);
                    }

                    OdbcCommand command = new OdbcCommand("", connection);

                    // Reads the fields that the update and the later lookups need; `SERVERTYP` and
                    // `SOURCEMODUL` are cast directly, so a mismatching stored type throws into
                    // the outer catch.
                    command.CommandText = "select USERID, FOLDERID, SERVERTYP, SOURCEMODUL from SYS_DMS_JOBS where ID=?";
                    command.Parameters.AddWithValue("", sWFInstanceID);
                    dr = command.ExecuteReader();
                    string sKuerzel = string.Empty;
                    string sFolderID = string.Empty;
                    WCFServerType sType = WCFServerType.WCFApproveServer;
                    int iSOURCEMODUL = -1;

                    sKuerzel = "SU";

                    if (dr.Read())
                    {
                        sFolderID = dr["FOLDERID"].ToString();

                        sType = (WCFServerType)dr["SERVERTYP"];
                        iSOURCEMODUL = (int)dr["SOURCEMODUL"];
                    }
                    else
                    {
                        throw new Exception($"Es ist keine Workflow-Instanz mit der InstanzId : {sWFInstanceID} vorhanden.");
                    }

                    // Only instances belonging to the approve server may be reassigned; any other
                    // server type fails before anything is written.
                    if (!sType.Equals(WCFServerType.WCFApproveServer))
                    {
                        throw new Exception($"Der Workflow muss vom Typ {WCFServerType.WCFApproveServer.ToString()} sein. Aktueller Typ : {sType.ToString()}. ");
                    }

                    // A successful read always assigns `iSOURCEMODUL`, so this check fails only
                    // when the stored value itself is -1.
                    if (iSOURCEMODUL == -1)
                    {
                        throw new Exception($"Das Absende-Modul für die InstanzId : {sWFInstanceID} konnte nicht definiert werden.");
                    }

                    if (dr != null && dr.IsClosed == false)
                    {
                        dr.Close();
                    }
                    // Parameters must be cleared before reusing the command, because ODBC binds
                    // them by position and leftover values would shift every `?`.
                    command.Parameters.Clear();
                    // Sets the recipient to the group and `EmpfaengerArt` to 2, sets `STATUS` to
                    // 32, and moves `WFMODUL` back to the module the instance was sent from.
                    command.CommandText = "update SYS_DMS_JOBS set AN =?, EmpfaengerArt = ?, STATUS=32, WFMODUL=? where ID=?";
                    command.Parameters.AddWithValue("", sGroupName);
                    command.Parameters.AddWithValue("", 2);
                    command.Parameters.AddWithValue("", iSOURCEMODUL);
                    command.Parameters.AddWithValue("", sWFInstanceID);

                    // Zero affected rows raises an error; this check stops the method before the
                    // instance is terminated.
                    if (command.ExecuteNonQuery() == 0)
                    {
                        throw new Exception("Fehler beim aktualisieren von Status/Empfänger/Absende-Modul.");
                    }
                    // lets kill the workflow instance
                    var waitHandle = new AutoResetEvent(false);
                    // The wait handle is passed to `LoadInstance` for the loaded workflow
                    // application.
                    WorkflowApplication wfApp = null;


                    // Locks on the object that `GetDataForInstance` returns for this instance ID,
                    // so loading and terminating the instance happens under that object's monitor.
                    lock (GetDataForInstance(sWFInstanceID.ToString()))
                    {
                        // `new Guid` throws for an ID that is not in GUID format. By this point
                        // the job row has already been updated, and the outer catch reports the
                        // error without undoing that update.
                        Guid id = new Guid(sWFInstanceID);
                        var xamlName = GetXAMLFromInstanceId(id);
                        InstanceHandle handle;
                        // Loads the persisted instance with the XAML definition resolved from
                        // `_serverConfig.WorkflowDir`, the same directory the listing methods use.
                        wfApp = LoadInstance(id, Path.Combine(this._serverConfig.WorkflowDir, xamlName), waitHandle, out handle);
                        try
                        {
                            // A failed terminate marks the result as failed but does not stop the
                            // method; the step, invited-user and link cleanup below still runs.
                            wfApp.Terminate(new common_cs.TORDALIO_Exceptions.TORDALIOWorkflowCanceldByUserException("Abbruch durch Benutzer"));
                        }
                        catch (Exception exTerminate)
                        {
                            result.Result = false;
                            result.Error = new CManageError(exTerminate.ToString());
                        }
                    }

                    command.Parameters.Clear();
                    // Removes every step row of the instance, regardless of how many rows match.
                    command.CommandText = "delete from WFSTEPS where WF_ID=?";
                    command.Parameters.AddWithValue("", sWFInstanceID);
                    command.ExecuteNonQuery();

                    command.Parameters.Clear();
                    // Removes all users invited to this instance.
                    command.CommandText = "delete from WFINVITEDUSER where WF_INSTANCEID=?";
                    command.Parameters.AddWithValue("", sWFInstanceID);
                    command.ExecuteNonQuery();
                    string sHeftId = string.Empty;

                    command.Parameters.Clear();
                    // Looks up the `SYS_DMS_HEFT` entry for the job's folder; its presence decides
                    // below whether a history entry is written.
                    command.CommandText = "select ID from SYS_DMS_HEFT where MAPPEN_ID = ?";
                    command.Parameters.AddWithValue("", sFolderID);
                    dr = command.ExecuteReader();
                    if (dr.Read())
                    {
                        sHeftId = dr["ID"].ToString();
                    }

                    if (dr != null && dr.IsClosed == false)
                    {
                        dr.Close();
                    }

                    #region Reset workflow extern user(s)

                    // Any exception in this block is swallowed, so a failure in the external-user
                    // reset never changes the result.
                    try
                    {
                        if (WorkflowExternUser.IsInUseFromWorkflowId(sWFInstanceID, connection).Result)
                        {

                            // The deep-link IDs are read before archiving, and then each one's
                            // link row is deleted.
                            string[] deepLinkIds = WorkflowExternUser.GetDeepLinkIDsFromWorkflowId(sWFInstanceID, connection);

                            #region Archive DeepLinkId for this workflow

                            WorkflowExternUser.ArchiveDeepLinkData(sWFInstanceID, connection);

                            #endregion

                            #region Delete DeepLinkId in link table for this workflow

                            // Guards against `GetDeepLinkIDsFromWorkflowId` returning null; an
                            // empty array simply skips the loop.
                            if (deepLinkIds != null)
                            {
                                foreach (string deepLinkID in deepLinkIds)
                                {
                                    WorkflowExternUser.DeleteDeepLinkID2Workflow(deepLinkID, connection);
                                }
                            }

                            #endregion
                        }
                    }
                    catch (Exception)
                    {
                        //Ignore ERROR => Its only to Reset the WF Users
                    }

                    #endregion

                    // The cancellation history entry is written only when a `SYS_DMS_HEFT` row was
                    // found for the folder.
                    if (string.IsNullOrEmpty(sHeftId) == false)
                    {
                        var user = sKuerzel;
                        // If the user lookup reports an error, the message falls back to the bare
                        // short name instead of the combined user string.
                        var _user = UAManagement.FENSAREX.User.GetById(sKuerzel, connection);
                        if (_user.Error == null)
                        {
                            user = _user.CombinedUserString;
                        }
                        string message = "Abgebrochen";
                        message += ": " + String.Format("Workflow durch Benutzer  {0} abgebrochen.", user);
                        // The history entry is recorded as a `WorkflowInfo` type with the text
                        // "Abgebrochen: Workflow durch Benutzer … abgebrochen.".
                        Types.CWFDataHelper.WriteDmsHistoryEntry(sWFInstanceID, message, sKuerzel, WFHistoryEntryType.WorkflowInfo, connection);
                    }

                    if (connection != null && connection.State == ConnectionState.Open)
                        connection.Close();

                    connection = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUADMS);
                    try
                    {
                        connection.Open();
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Fehler bei der Verbindung zur Persistenz Datenbank.", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the steps above, including a failed lookup, type check or
                // update, becomes a failed result carrying the full exception text.
                result.Result = false;
                result.Error = new CManageError(ex.ToString());
            }
            finally
            {
                // Closes whatever reader or connection is still open when the method leaves the
                // try block, whether it succeeded or not.
                if (dr != null && dr.IsClosed == false)
                {
                    dr.Close();
                }
                if (connection != null && connection.State == ConnectionState.Open)
                    connection.Close();
            }

            return result;
        }

        /// <summary>
        /// Sends a workflow instance back to the given user. It follows the same steps as
        /// `GetBackToGroup`, except that `AN` is set to `sKuerzel`, `EmpfaengerArt` is not written,
        /// and the history entry names that user.
        /// </summary>
        public BoolResult GetBackTo(string sWFInstanceID, string sKuerzel)
        {
            PrintInfo(new StackTrace(), new[] { $"ID: {sWFInstanceID}", $"Kuerzel: {sKuerzel}" });
            BoolResult result = new BoolResult() { Result = true };
            OdbcDataReader dr = null;
            OdbcConnection connection = null;

            try
            {
                connection = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
                lock (Lock)
                {
                    try
                    {
                        connection.Open();
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Fehler bei der Verbindung zur Datenbank.", ex);
                    }

                    OdbcCommand command = new OdbcCommand("", connection);

                    command.CommandText = "select USERID, FOLDERID, SERVERTYP, SOURCEMODUL from SYS_DMS_JOBS where ID=?";
                    command.Parameters.AddWithValue("", sWFInstanceID);
                    dr = command.ExecuteReader();
                    string sKuerzelSender = string.Empty;
                    string sFolderID = string.Empty;
                    WCFServerType sType = WCFServerType.WCFApproveServer;
                    int iSOURCEMODUL = -1;

                    // The target user is both the new recipient and the name recorded in the
                    // history entry.
                    sKuerzelSender = sKuerzel;

                    if (dr.Read())
                    {
                        sFolderID = dr["FOLDERID"].ToString();

                        sType = (WCFServerType)dr["SERVERTYP"];
                        iSOURCEMODUL = (int)dr["SOURCEMODUL"];
                    }
                    else
                    {
                        throw new Exception($"Es ist keine Workflow-Instanz mit der InstanzId : {sWFInstanceID} vorhanden.");
                    }

                    if (!sType.Equals(WCFServerType.WCFApproveServer))
                    {
                        throw new Exception($"Der Workflow muss vom Typ {WCFServerType.WCFApproveServer.ToString()} sein. Aktueller Typ : {sType.ToString()}. ");
                    }

                    if (iSOURCEMODUL == -1)
                    {
                        throw new Exception($"Das Absende-Modul für die InstanzId : {sWFInstanceID} konnte nicht definiert werden.");
                    }

                    if (dr != null && dr.IsClosed == false)
                    {
                        dr.Close();
                    }
                    command.Parameters.Clear();
                    // Unlike the group variant, this update leaves `EmpfaengerArt` at its current
                    // value.
                    command.CommandText = "update SYS_DMS_JOBS set AN =?, STATUS=32, WFMODUL=? where ID=?";
                    command.Parameters.AddWithValue("", sKuerzelSender);
                    command.Parameters.AddWithValue("", iSOURCEMODUL);
                    command.Parameters.AddWithValue("", sWFInstanceID);

                    if (command.ExecuteNonQuery() == 0)
                    {
                        throw new Exception("Fehler beim aktualisieren von Status/Empfänger/Absende-Modul.");
                    }
                    // lets kill the workflow instance
                    var waitHandle = new AutoResetEvent(false);
                    WorkflowApplication wfApp = null;
                    // Serialised per instance in the same way as in `GetBackToGroup`, inside the
                    // shared `Lock`.
                    lock (GetDataForInstance(sWFInstanceID.ToString()))
                    {
                        Guid id = new Guid(sWFInstanceID);
                        var xamlName = GetXAMLFromInstanceId(id);
                        InstanceHandle handle;
                        wfApp = LoadInstance(id, Path.Combine(this._serverConfig.WorkflowDir, xamlName), waitHandle, out handle);
                        try
                        {
                            // Writes to the console before terminating, unlike the group variant.
                            Console.WriteLine("Terminate Workflow : Abbruch durch Benutzer");
                            wfApp.Terminate(new common_cs.TORDALIO_Exceptions.TORDALIOWorkflowCanceldByUserException("Abbruch durch Benutzer"));
                        }
                        catch (Exception exTerminate)
                        {
                            result.Result = false;
                            result.Error = new CManageError(exTerminate.ToString());
                        }
                    }


                    command.Parameters.Clear();
                    command.CommandText = "delete from WFSTEPS where WF_ID=?";
                    command.Parameters.AddWithValue("", sWFInstanceID);
                    command.ExecuteNonQuery();

                    command.Parameters.Clear();
                    command.CommandText = "delete from WFINVITEDUSER where WF_INSTANCEID=?";
                    command.Parameters.AddWithValue("", sWFInstanceID);
                    command.ExecuteNonQuery();
                    string sHeftId = string.Empty;

                    command.Parameters.Clear();
                    command.CommandText = "select ID from SYS_DMS_HEFT where MAPPEN_ID = ?";
                    command.Parameters.AddWithValue("", sFolderID);
                    dr = command.ExecuteReader();
                    if (dr.Read())
                    {
                        sHeftId = dr["ID"].ToString();
                    }

                    if (dr != null && dr.IsClosed == false)
                    {
                        dr.Close();
                    }

                    #region Reset workflow extern user(s)

                    try
                    {
                        // Resets external-user links in the same order as `GetBackToGroup`, and
                        // any error in this block is ignored.
                        if (WorkflowExternUser.IsInUseFromWorkflowId(sWFInstanceID, connection).Result)
                        {

                            string[] deepLinkIds = WorkflowExternUser.GetDeepLinkIDsFromWorkflowId(sWFInstanceID, connection);

                            #region Archive DeepLinkId for this workflow

                            WorkflowExternUser.ArchiveDeepLinkData(sWFInstanceID, connection);

                            #endregion

                            #region Delete DeepLinkId in link table for this workflow

                            if (deepLinkIds != null)
                            {
                                foreach (string deepLinkID in deepLinkIds)
                                {
                                    WorkflowExternUser.DeleteDeepLinkID2Workflow(deepLinkID, connection);
                                }
                            }

                            #endregion
                        }
                    }
                    catch (Exception)
                    {
                        //Ignore ERROR => Its only to Reset the WF Users
                    }

                    #endregion

                    if (string.IsNullOrEmpty(sHeftId) == false)
                    {
                        var user = sKuerzelSender;
                        // Resolves the target user's combined display string for the message,
                        // falling back to the short name on error.
                        var _user = UAManagement.FENSAREX.User.GetById(sKuerzelSender, connection);
                        if (_user.Error == null)
                        {
                            user = _user.CombinedUserString;
                        }
                        string message = "Abgebrochen";
                        message += ": " + String.Format("Workflow durch Benutzer  {0} abgebrochen.", user);
                        Types.CWFDataHelper.WriteDmsHistoryEntry(sWFInstanceID, message, sKuerzelSender, WFHistoryEntryType.WorkflowInfo, connection);
                    }

                    if (connection != null && connection.State == ConnectionState.Open)
                        connection.Close();

                    connection = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUADMS);
                    try
                    {
                        connection.Open();
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Fehler bei der Verbindung zur Persistenz Datenbank.", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Converts every failure into a failed result; a terminate error recorded earlier
                // can be overwritten here by a later exception.
                result.Result = false;
                result.Error = new CManageError(ex.ToString());
            }
            finally
            {
                if (dr != null && dr.IsClosed == false)
                {
                    dr.Close();
                }
                if (connection != null && connection.State == ConnectionState.Open)
                    connection.Close();
            }

            return result;
        }

        /// <summary>
        /// Writes an Error entry to the Application event log under the source "UAWFService",
        /// creating the source if it does not exist; `EventLog.CreateEventSource` requires
        /// administrative rights, and failures are not caught here.
        /// </summary>
        private void LogToEventLog(string sMessage)
        {
            string sSource = "UAWFService";

            if (!EventLog.SourceExists(sSource))
            {
                EventLog.CreateEventSource(sSource, "Application");
            }

            EventLog eventLog = new EventLog();
            eventLog.Source = sSource;
            // Every entry is prefixed with "Message : " and is always logged as an Error, whatever
            // it contains.
            string sMsg = "Message : " + sMessage;

            eventLog.WriteEntry(sMsg, EventLogEntryType.Error);
        }
    }
}
