/*
 * Serves the approval service's job and workflow queries over ODBC. It lists jobs, including those
 * visible through Stellvertreter rules, as DataSet XML, and deletes or updates job rows through
 * DBJobStore. It also removes archived workflow history per Mandant and Kanzlei and reads workflow
 * definitions from WFPOOL. Methods that query directly open their own connection from
 * _sysContext's connection strings, except GetWorkflowInfo, which uses the caller's open
 * connection. Workflow definitions are completed from XAML files under _serverConfig.WorkflowDir,
 * which is created on first need, and regex scans of that text set the Contains flags.
 * KillRunningInstance terminates a persisted workflow under a per-instance lock, deletes its rows
 * in two databases, archives its folder's documents and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Activities;
using System.Activities.Hosting;
using System.Runtime.DurableInstancing;
using System.Activities.Tracking;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Data;
using System.Data.Odbc;
using common_cs;
using common_cs.WFInstancing;
using common_cs.TORDALIO_Exceptions;
using common_cs.DALHelper;
using common_cs.ProcessActivities;
using common_cs.WFJobManagment;
using UAManagement;
using UAManagement.Logging;
using UAManagement.FENSAREX;
using UAManagement.Helpers;
using UAManagement.Jobs;
using UAManagement.Server;
using UAManagement.Locking;
using WELTADOR.ServiceBase;
using Dralalio;
using Dralalio.Exceptions;
using Dralalio.UACommonUD;
using Dralalio.Context;
using Dralalio.Common;
using Dralalio.Search;
using Dralalio.Helper;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using ApproveService.Activities;


namespace ApproveService
{
    public partial class ApproveService : IApproveService, IUniarchServiceBase, IDisposable
    {
        #region GetJobsListWithStellvertreter

        /// <summary>
        /// Returns the jobs of UserKuerzel, including those visible through Stellvertreter entries,
        /// for each requested AblageTyp as the XML of one DsJobs set. For each type it fills the
        /// shared dsTmp table with the matching adapter query, keeps the rows with SERVERTYP=4 and
        /// merges them into ds, so the results of several types accumulate. An empty ablageTypen
        /// array yields the XML of an empty DsJobs.
        /// </summary>
        public string GetJobsListWithStellvertreter(string UserKuerzel, AblageTyp[] ablageTypen, FIBU fibu)
        {
            // This list only serves the readable trace line passed to PrintInfo.
            List<string> tmp = new List<string>();
            foreach (AblageTyp a in ablageTypen)
                tmp.Add(a.ToString());
            PrintInfo(new StackTrace(), "AblageTypen : " + string.Join(" | ", tmp.ToArray()), "Kuerzel : " + UserKuerzel, "FIBU : " + fibu.ToString());

            UAServiceDS.DsJobs dsTmp = new UAServiceDS.DsJobs();
            UAServiceDS.DsJobsTableAdapters.SYS_DMS_JOBSTableAdapter daTmp = new UAServiceDS.DsJobsTableAdapters.SYS_DMS_JOBSTableAdapter();


            // The adapter gets its own connection from ConnStrUD, and GetDBTime below reads the
            // time over that same connection.
            daTmp.Connection = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);

            UAServiceDS.DsJobs ds = new UAServiceDS.DsJobs();
            DataView dv = null;
            // The database time is read once and passed to every time parameter of every fill. All
            // date comparisons therefore use the server's clock at one instant, not the local
            // clock.
            var dBTimeTemp = CDbFunctions.GetDBTime(_sysContext.Data.DBContext.DbType, daTmp.Connection);

            foreach (var a in ablageTypen)
            {
                switch (a)
                {
                    case AblageTyp.Unides:
                        {
                            // ODBC parameters are positional, so the user short name and the time
                            // are passed once for each placeholder in the adapter's query. The
                            // order of these arguments must match the order of the '?' marks in
                            // its SQL.
                            daTmp.FillByStellvertreterResultModulUD(dsTmp.SYS_DMS_JOBS, (int)fibu, UserKuerzel,
                                UserKuerzel, (int)UniarchModul.UNIFLOW, UserKuerzel, UserKuerzel, UserKuerzel, UserKuerzel,
                                dBTimeTemp.Value, dBTimeTemp.Value, UserKuerzel, UserKuerzel, dBTimeTemp.Value,
                                dBTimeTemp.Value);

                            dv = new DataView(dsTmp.SYS_DMS_JOBS);
                            // The filter acts on the DataView only: dsTmp keeps every row the fill
                            // returned, and only dv.ToTable() copies out the filtered rows.
                            dv.RowFilter = "SERVERTYP=4";
                        }
                        break;

                    case AblageTyp.Unicapture:
                        {
                            // Unlike the Unides and Rechnungseingangsbuch queries, this one takes
                            // no FIBU argument.
                            daTmp.FillByStellvertreterModulUC(dsTmp.SYS_DMS_JOBS,
                                (int)UniarchModul.UNIFLOW, UserKuerzel, UserKuerzel, UserKuerzel, UserKuerzel, dBTimeTemp.Value, dBTimeTemp.Value, UserKuerzel, UserKuerzel, dBTimeTemp.Value, dBTimeTemp.Value);

                            dv = new DataView(dsTmp.SYS_DMS_JOBS);
                            dv.RowFilter = "SERVERTYP=4";
                        }
                        break;
                    case AblageTyp.Rechnungseingangsbuch:
                        {
                            daTmp.FillByStellvertreterModulREB(dsTmp.SYS_DMS_JOBS, (int)fibu, UserKuerzel, UserKuerzel,
                                (int)UniarchModul.UNIFLOW, UserKuerzel, UserKuerzel, UserKuerzel, UserKuerzel, dBTimeTemp.Value, dBTimeTemp.Value, UserKuerzel,
                                UserKuerzel, dBTimeTemp.Value, dBTimeTemp.Value);

                            dv = new DataView(dsTmp.SYS_DMS_JOBS);
                            dv.RowFilter = "SERVERTYP=4";
                        }
                        break;

                }
                // Merge adds the filtered copy into ds once per requested type.
                ds.Merge(dv.ToTable());
            }


            return ds.GetXml();
        }

        #endregion

        #region GetJobsListWithSV

        /// <summary>
        /// Single-module variant. UNIDES and UNICAPTURE run the same Stellvertreter queries as
        /// GetJobsListWithStellvertreter, and no other modul runs a query.
        /// </summary>
        public string GetJobsListWithSV(string UserKuerzel, UniarchModul modul, FIBU fibu)
        {
            PrintInfo(new StackTrace(), "Modul : " + modul.ToString(), "Kuerzel : " + UserKuerzel, "FIBU : " + fibu.ToString());

            UAServiceDS.DsJobs dsTmp = new UAServiceDS.DsJobs();
            UAServiceDS.DsJobsTableAdapters.SYS_DMS_JOBSTableAdapter daTmp = new UAServiceDS.DsJobsTableAdapters.SYS_DMS_JOBSTableAdapter();

            daTmp.Connection = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);

            DataView dv = null;
            var dBTimeTemp = CDbFunctions.GetDBTime(_sysContext.Data.DBContext.DbType, daTmp.Connection);

            if (modul == UniarchModul.UNIDES)
            {
                daTmp.FillByStellvertreterResultModulUD(dsTmp.SYS_DMS_JOBS, (int)fibu, UserKuerzel,
                    UserKuerzel, (int)UniarchModul.UNIFLOW, UserKuerzel, UserKuerzel, UserKuerzel, UserKuerzel,
                    dBTimeTemp.Value, dBTimeTemp.Value, UserKuerzel, UserKuerzel, dBTimeTemp.Value,
                    dBTimeTemp.Value);
            }
            else if (modul == UniarchModul.UNICAPTURE)
            {
                daTmp.FillByStellvertreterModulUC(dsTmp.SYS_DMS_JOBS,
                    (int)UniarchModul.UNIFLOW, UserKuerzel, UserKuerzel, UserKuerzel, UserKuerzel, dBTimeTemp.Value, dBTimeTemp.Value, UserKuerzel, UserKuerzel, dBTimeTemp.Value, dBTimeTemp.Value);
            }




            // The filter and copy run even when no query ran, so an unhandled modul returns the
            // XML of an empty SYS_DMS_JOBS table rather than failing.
            dv = new DataView(dsTmp.SYS_DMS_JOBS);
            dv.RowFilter = "SERVERTYP=4";

            // The filtered table goes into a plain DataSet, so the XML root carries that DataSet's
            // default name rather than the typed DsJobs name used by
            // GetJobsListWithStellvertreter.
            DataSet ds = new DataSet();
            DataTable dtTmp = dv.ToTable();
            ds.Tables.Add(dtTmp);

            return ds.GetXml();
        }

        #endregion

        #region JobDelete

        /// <summary>
        /// Returns true only when DBJobStore reports OK. Every other JobStoreResult becomes false,
        /// so the caller does not see which result it was.
        /// </summary>
        public bool JobDelete(string sJobID)
        {
            PrintInfo(new StackTrace(), "JobId : " + sJobID);
            JobStoreResult res = new DBJobStore(_sysContext).DeleteJob(sJobID);
            if (res == JobStoreResult.OK)
                return true;
            else
                return false;
        }

        #endregion

        #region JobExists

        /// <summary>
        /// A job counts as existing whenever GetJobInfo returns an object, even one whose Error is
        /// set. KillRunningInstance treats that same case as a failed lookup.
        /// </summary>
        public bool JobExists(string sJobID)
        {
            PrintInfo(new StackTrace(), "JobId : " + sJobID);
            if (new DBJobStore(_sysContext).GetJobInfo(sJobID) != null)
                return true;
            else
                return false;
        }

        #endregion

        #region JobDeleteMulti

        /// <summary>
        /// Deletes each id through DBJobStore and returns the JobStoreResult per id, keyed by the
        /// id as given.
        /// </summary>
        public Dictionary<string, JobStoreResult> JobDeleteMulti(string[] sJobIDs)
        {
            Dictionary<string, JobStoreResult> lRes = new Dictionary<string, JobStoreResult>();
            DBJobStore dbJobs = new DBJobStore(_sysContext);

            // One connection is opened once and passed to every DeleteJob call, instead of one
            // connection per id.
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                foreach (string sId in sJobIDs)
                {
                    PrintInfo(new StackTrace(), "JobId : " + sId);
                    // Dictionary.Add throws ArgumentException on a repeated id in sJobIDs after
                    // that id's delete has already run. The exception leaves the method, so the
                    // remaining ids are not processed.
                    lRes.Add(sId, dbJobs.DeleteJob(sId, con));
                }
            }

            return lRes;
        }

        #endregion

        /// <summary>
        /// Removes the archived workflow records of one Mandant and Kanzlei: first the
        /// SYS_WF_ARC_HISTORY rows that belong to them, then the SYS_WF_ARC rows. Any failure comes
        /// back as a false BoolResult with the exception text instead of being thrown.
        /// </summary>
        public UAManagement.BoolResult DeleteWorkflowHistoryByMandantFromArc(int nMandNr, int nKanzlei)
        {
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();

                // History rows are deleted first because this statement finds them through the
                // SYS_WF_ARC ids in the subquery. Deleting SYS_WF_ARC first would leave the
                // matching history rows out of its reach.
                string sSql = "delete from SYS_WF_ARC_HISTORY where SYS_WF_ARC_ID in\r\n" +
                    " (\r\n" +
                    "    select ID from SYS_WF_ARC where MANDNR = ? and KANZLEI = ? \r\n" +
                    " )";

                // The two statements run without a transaction, so if the second fails, the
                // history rows deleted by the first stay deleted.
                try
                {
                    var cmd = new OdbcCommand(sSql, con);
                    // Parameters bind by position to the '?' marks, so the empty names do not
                    // matter but the order MandNr, Kanzlei does.
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.ExecuteNonQuery();

                    var cmd2 = new OdbcCommand("delete from SYS_WF_ARC where MANDNR = ? and KANZLEI = ?", con);
                    cmd2.Parameters.AddWithValue("", nMandNr);
                    cmd2.Parameters.AddWithValue("", nKanzlei);
                    cmd2.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    return new UAManagement.BoolResult(false, "Fehler beim Löschen der Mandantenbezogenen Workflow-Historien-Einträge aus dem Archiv.\nDetails: " + ex.ToString());
                }

                return new UAManagement.BoolResult(true);

            }
        }
        /// <summary>
        /// Returns true as soon as one SYS_DMS_JOBS row of the Mandant and Kanzlei has SERVERTYP
        /// equal to the UNIFLOW module value. Only the first row is read.
        /// </summary>
        public bool HasWorkflows(int nMandNr, int nKanzlei)
        {
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                OdbcCommand cmd = new OdbcCommand("", con);

                cmd.CommandText = "select MandNr from SYS_DMS_JOBS where MandNr=? and Kanzlei=? and SERVERTYP=?";
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", (int)UniarchModul.UNIFLOW);
                using (OdbcDataReader sqlre = cmd.ExecuteReader())
                {
                    if (sqlre.Read()) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a new Regex from sSearchPattern on every call and reports whether it matches
        /// anywhere in sFileContent. The pattern is not anchored, and without
        /// RegexOptions.Singleline '.' does not cross line breaks.
        /// </summary>
        private bool ContainsAblage(string sSearchPattern, string sFileContent)
        {
            bool bRes = false;

            Regex regEx = new Regex(sSearchPattern);

            Match m = regEx.Match(sFileContent);
            if (m.Success)
                bRes = true;
            else
                bRes = false;

            return bRes;
        }

        #region GetWorkflow

        /// <summary>
        /// Resolves a job instance id to its workflow definition in two steps: it reads WF_ID from
        /// the SYS_DMS_JOBS row, then loads the definition through GetWorkflow. Returns null when
        /// the connection cannot be opened, when no job row exists, or when WF_ID is empty.
        /// </summary>
        public CWFInfo GetWorkflowFromInstanceId(string sInstanceID)
        {
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try { con.Open(); } catch (Exception) { return null; }
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select WF_ID from SYS_DMS_JOBS where ID=?";
            cmd.Parameters.AddWithValue("", sInstanceID);
            string sWorkflowId = string.Empty;
            using (OdbcDataReader sqlre = cmd.ExecuteReader())
            {
                if (sqlre.Read())
                {
                    // A DBNull WF_ID becomes an empty string here, which the check below treats
                    // like a missing row.
                    sWorkflowId = sqlre["WF_ID"].ToString();
                }
            }
            con.Close();

            if (sWorkflowId != string.Empty)
                return GetWorkflow(sWorkflowId);
            else
                return null;

        }

        /// <summary>
        /// Returns null when the connection fails to open. GetWorkflowInfoFromID does the same
        /// lookup but lets that exception propagate.
        /// </summary>
        public CWFInfo GetWorkflow(string sWF_ID)
        {
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                try { con.Open(); } catch (Exception) { return null; }
                return GetWorkflowInfo(sWF_ID, con);


            }
        }

        public CWFInfo GetWorkflowInfoFromID(string sWF_ID)
        {
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                return GetWorkflowInfo(sWF_ID, con);
            }
        }

        /// <summary>
        /// Reads one WFPOOL row with its template name over the caller's open connection, which it
        /// leaves open, then completes the flags from the workflow's XAML file. Returns null when
        /// the query or a column cast fails, or when the XAML file does not exist.
        /// </summary>
        public CWFInfo GetWorkflowInfo(string sWF_ID, OdbcConnection con)
        {
            CWFInfo tmpInfo = new CWFInfo();
            OdbcDataReader tmpRe = null;
            try
            {


                OdbcCommand cmd = new OdbcCommand("", con);
                cmd.CommandText = "SELECT WFPOOL.SYS_ID,WFPOOL.NAME,WFPOOL.TEMPLATE_ID,WFPOOL.XAML, WFPOOL.INACTIV, WFPOOL.HAS_EXTERNUSER, WFPOOL.SYSTEM_WORKFLOW,WFPOOL.WE_PRUEFUNG,WFTEMPLATE.NAME as TEMPLATENAME FROM WFPOOL\r\n" +
                                                "LEFT JOIN WFTEMPLATE\r\n" +
                                                "ON WFPOOL.TEMPLATE_ID = WFTEMPLATE.SYS_ID\r\n" +
                                                "where WFPOOL.SYS_ID=?";
                cmd.Parameters.AddWithValue("", sWF_ID);
                tmpRe = cmd.ExecuteReader();
                // If several rows come back, each one replaces the previous object, so the last
                // row read wins.
                while (tmpRe.Read())
                {
                    // The (int) casts require the flag columns to arrive as Int32. A DBNull or
                    // another numeric type throws InvalidCastException, which the catch turns into
                    // a null result; otherwise 1 becomes true and any other value false.
                    tmpInfo = new CWFInfo()
                    {
                        WF_ID = tmpRe["SYS_ID"].ToString(),
                        Name = tmpRe["NAME"].ToString(),


                        XAMLName = tmpRe["XAML"].ToString(),
                        Inactiv = (int)tmpRe["INACTIV"] == 1 ? true : false,
                        SystemWorkflow = (int)tmpRe["SYSTEM_WORKFLOW"] == 1 ? true : false,
                        WEPruefung = (int)tmpRe["WE_PRUEFUNG"] == 1 ? true : false,
                        ContainsExternUser = (int)tmpRe["HAS_EXTERNUSER"] == 1 ? true : false
                    };

                }
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (tmpRe != null)
                    if (!tmpRe.IsClosed)
                        tmpRe.Close();
            }

            string sXamlFilePath = string.Empty;
            // _serverConfig is created on first use and then shared by later calls. It supplies
            // WorkflowDir, where XAML files are looked up by the XAMLName stored in WFPOOL.
            if (_serverConfig == null)
                _serverConfig = new DBWCFJobServerData(WCFServerType.WCFApproveServer);

            // Path.Combine joins WorkflowDir and the file name. A rooted XAMLName replaces
            // WorkflowDir entirely.
            sXamlFilePath = Path.Combine(_serverConfig.WorkflowDir, tmpInfo.XAMLName);

            if (File.Exists(sXamlFilePath))
            {
                string sFileContent = System.IO.File.ReadAllText(sXamlFilePath);
                // The pattern needs '<', exactly one character, then ':BenutzerAblage', with
                // Modul="Unides" later on the same line. For example, <a:BenutzerAblage ...
                // Modul="Unides"> matches, while a two-character prefix or an attribute on the
                // next line does not.
                string sPattern = "((<).(:BenutzerAblage).*(Modul=\"Unides\"))";
                tmpInfo.ContainsUnides = ContainsAblage(sPattern, sFileContent);
                if (!tmpInfo.ContainsUnides) // Prüfe auf Gruppenablage
                {
                    sPattern = "((<).(:GruppenAblage).*(Modul=\"Unides\"))";
                    tmpInfo.ContainsUnides = ContainsAblage(sPattern, sFileContent);
                }

                // The same user-then-group check repeats for Unicapture and Rechnungseingangsbuch.
                // Each flag is set on its own, so one file can set several.
                sPattern = "((<).(:BenutzerAblage).*(Modul=\"Unicapture\"))";
                tmpInfo.ContainsUnicapture = ContainsAblage(sPattern, sFileContent);
                if (!tmpInfo.ContainsUnicapture) // Prüfe auf Gruppenablage
                {
                    sPattern = "((<).(:GruppenAblage).*(Modul=\"Unicapture\"))";
                    tmpInfo.ContainsUnicapture = ContainsAblage(sPattern, sFileContent);
                }

                sPattern = "((<).(:BenutzerAblage).*(Modul=\"Rechnungseingangsbuch\"))";
                tmpInfo.ContainsREB = ContainsAblage(sPattern, sFileContent);
                if (!tmpInfo.ContainsREB) // Prüfe auf Gruppenablage
                {
                    sPattern = "((<).(:GruppenAblage).*(Modul=\"Rechnungseingangsbuch\"))";
                    tmpInfo.ContainsREB = ContainsAblage(sPattern, sFileContent);
                }

                // This result replaces the HAS_EXTERNUSER value read from the database, so for a
                // workflow whose file exists the flag follows the XAML text. Any prefix length
                // before ':ExternUser' is accepted, and Body= must follow on the same line.
                sPattern = "((<).*(:ExternUser).*(Body=))";
                tmpInfo.ContainsExternUser = ContainsAblage(sPattern, sFileContent);
            }
            else
            {
                // A definition whose file is missing is not returned at all, even though its
                // database row was read.
                Console.WriteLine("\tAuf Dateiebene nicht vorhanden");
                return null;
            }

            return tmpInfo;
        }

        #endregion

        #region GetListWorkflow

        /// <summary>
        /// Lists the newest revision of the named workflow that the user reaches through group
        /// membership, with flags completed from the XAML files. An open failure returns an empty
        /// array, and a failure while reading returns the entries read so far without the XAML
        /// scan.
        /// </summary>
        public CWFInfo[] GetStdWorkflowByGroupAndName(string sKuerzel, string sWF_Name)
        {
            List<CWFInfo> tmpRe = new List<CWFInfo>();

            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try { con.Open(); } catch (Exception) { return tmpRe.ToArray(); }
            OdbcDataReader tmpRe1 = null;
            try
            {
                OdbcCommand cmd = new OdbcCommand("", con);
                // The derived table picks MAX(REVISION) per NAME, so only the newest revision of
                // each workflow joins in, and GRP_WF with GRPBEN limits the result to groups the
                // user belongs to. DISTINCT collapses the duplicates that come from several
                // groups. For example, a user in groups A and B, both linked to the same workflow
                // at revision 3, gets one row, not two.
                cmd.CommandText =
                    "select DISTINCT WFPOOL.SYS_ID, WFPOOL.BASE_ID, WFPOOL.TEMPLATE_ID, WFPOOL.NAME, WFPOOL.XAML, WFPOOL.INACTIV, WFPOOL.SYSTEM_WORKFLOW, WFPOOL.REVISION, WFPOOL.HAS_EXTERNUSER,WFPOOL.WE_PRUEFUNG,\r\n" +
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
                        "AND GRP_WF.WF_NAME = ?\r\n" +
                        "order by WFPOOL.NAME";

                // The first value fills GRPBEN.BENKUERZEL and the second GRP_WF.WF_NAME, by
                // position.
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sWF_Name);

                tmpRe1 = cmd.ExecuteReader();
                while (tmpRe1.Read())
                {
                    tmpRe.Add(new CWFInfo()
                    {
                        WF_ID = tmpRe1["SYS_ID"].ToString(),
                        Name = tmpRe1["NAME"].ToString(),

                        XAMLName = tmpRe1["XAML"].ToString(),
                        Inactiv = (int)tmpRe1["INACTIV"] == 1 ? true : false,
                        SystemWorkflow = (int)tmpRe1["SYSTEM_WORKFLOW"] == 1 ? true : false,
                        WEPruefung = (int)tmpRe1["WE_PRUEFUNG"] == 1 ? true : false,
                        ContainsExternUser = (int)tmpRe1["HAS_EXTERNUSER"] == 1 ? true : false
                    });
                }
            }
            catch (Exception)
            {
                return tmpRe.ToArray();
            }
            finally
            {
                if (tmpRe1 != null)
                    if (!tmpRe1.IsClosed)
                        tmpRe1.Close();
                // The connection is closed here, before the file scan, because the rest of the
                // method only reads files.
                if (con.State == System.Data.ConnectionState.Open)
                    con.Close();
            }

            string sXamlFilePath = string.Empty;
            if (_serverConfig == null)
                _serverConfig = new DBWCFJobServerData(WCFServerType.WCFApproveServer);

            // Collects the XAML names whose files are missing. Unlike in GetWorkflowInfo, those
            // entries stay in the result, but none of their Contains flags is set from a file.
            List<string> lRefs = new List<string>();

            CHelpFunctions.LogIfNotRunAsService(string.Format("Prüfe XAML "), ConsoleColor.Yellow);
            foreach (CWFInfo tmp in tmpRe)
            {
                sXamlFilePath = Path.Combine(_serverConfig.WorkflowDir, tmp.XAMLName);

                if (File.Exists(sXamlFilePath))
                {
                    string sFileContent = System.IO.File.ReadAllText(sXamlFilePath);
                    string sPattern = "((<).(:BenutzerAblage).*(Modul=\"Unides\"))";
                    tmp.ContainsUnides = ContainsAblage(sPattern, sFileContent);
                    if (!tmp.ContainsUnides) // Prüfe auf Gruppenablage
                    {
                        sPattern = "((<).(:GruppenAblage).*(Modul=\"Unides\"))";
                        tmp.ContainsUnides = ContainsAblage(sPattern, sFileContent);
                    }

                    sPattern = "((<).(:BenutzerAblage).*(Modul=\"Unicapture\"))";
                    tmp.ContainsUnicapture = ContainsAblage(sPattern, sFileContent);
                    if (!tmp.ContainsUnicapture) // Prüfe auf Gruppenablage
                    {
                        sPattern = "((<).(:GruppenAblage).*(Modul=\"Unicapture\"))";
                        tmp.ContainsUnicapture = ContainsAblage(sPattern, sFileContent);
                    }

                    sPattern = "((<).(:BenutzerAblage).*(Modul=\"Rechnungseingangsbuch\"))";
                    tmp.ContainsREB = ContainsAblage(sPattern, sFileContent);
                    if (!tmp.ContainsREB) // Prüfe auf Gruppenablage
                    {
                        sPattern = "((<).(:GruppenAblage).*(Modul=\"Rechnungseingangsbuch\"))";
                        tmp.ContainsREB = ContainsAblage(sPattern, sFileContent);
                    }

                    // Falls bis hierhin false geblieben, überprüfe auf StartJob
                    if (!tmp.ContainsUnides)
                    {
                        // A StartJob or StartExternJob element with Modul="0" also counts as
                        // Unides, and one with Modul="1" as Unicapture; these patterns accept any
                        // prefix length before the colon. ContainsREB has no such fallback.
                        // ContainsExternUser is not rescanned in this method, so it keeps the
                        // HAS_EXTERNUSER value from the database.
                        sPattern = "((<).*(:StartJob).*(Modul=\"0\"))";
                        tmp.ContainsUnides = ContainsAblage(sPattern, sFileContent);
                        if (!tmp.ContainsUnides)
                        {
                            sPattern = "((<).*(:StartExternJob).*(Modul=\"0\"))";
                            tmp.ContainsUnides = ContainsAblage(sPattern, sFileContent);
                        }
                    }
                    if (!tmp.ContainsUnicapture)
                    {
                        sPattern = "((<).*(:StartJob).*(Modul=\"1\"))";
                        tmp.ContainsUnicapture = ContainsAblage(sPattern, sFileContent);
                        if (!tmp.ContainsUnicapture)
                        {
                            sPattern = "((<).*(:StartExternJob).*(Modul=\"1\"))";
                            tmp.ContainsUnicapture = ContainsAblage(sPattern, sFileContent);
                        }
                    }
                }
                else
                {
                    lRefs.Add(tmp.XAMLName);
                }
            }

            // For example, five entries with two missing files log "5 Processed - 2 Errors".
            CHelpFunctions.LogIfNotRunAsService(string.Format("\t{0} Processed - {1} Errors", tmpRe.Count, lRefs.Count), ConsoleColor.Yellow);
            if (lRefs.Count > 0)
                CHelpFunctions.LogIfNotRunAsService(
                    string.Format("", string.Join("    \n", lRefs.ToArray()))
                    , ConsoleColor.Yellow);


            return tmpRe.ToArray();
        }

        #endregion

        #region UpdateWorkflow
        /// <summary>
        /// Updates the job row of sWorkflowId with the column values in dic through DBJobStore and
        /// maps the result to a code. QUERY_ERROR gives -1 and CONNECTION_ERROR gives -2, while OK
        /// and any other result leave the initial 0.
        /// </summary>
        public int UpdateJob(string sWorkflowId, Dictionary<string, object> dic)
        {
            int nRes = 0;

            DBJobStore dbjobstore = new DBJobStore(_sysContext);
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                switch (dbjobstore.UpdateJob(sWorkflowId, dic, con))
                {
                    case JobStoreResult.QUERY_ERROR: nRes = -1; break;
                    case JobStoreResult.CONNECTION_ERROR: nRes = -2; break;
                    case JobStoreResult.OK: nRes = 0; break;
                }
            }

            return nRes;
        }

        #endregion 

        #region KillRunningInstance

        /// <summary>
        /// Cancels a running approval workflow and removes its traces. After checking the job, it
        /// loads the persisted instance and terminates it under the lock for that instance. It then
        /// deletes related rows in the ConnStrUD and ConnStrUADMS databases and archives each
        /// document of the job's folder with target ARO SYSTEM:WORKFLOWS:KILLED, logging each one.
        /// Finally it deletes the folder. Early exits return a specific KillRunningInstanceResult,
        /// but exceptions from the delete statements are not caught here.
        /// </summary>
        public KillRunningInstanceResult KillRunningInstance(string sWF_ID, string sKuerzel)
        {

            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                try { con.Open(); }
                catch (Exception) { return KillRunningInstanceResult.OPEN_DB_ERROR; }

                JSJobInfo info = null;
                DBJobStore dbjobstore = new DBJobStore(_sysContext);
                info = dbjobstore.GetJobInfo(sWF_ID, con);
                // A job info that carries an Error means the lookup itself failed, and that case
                // is reported separately from a missing job.
                if (info != null && info.Error != null)
                    return KillRunningInstanceResult.GET_JOBINFO_ERROR;

                // Only jobs run by the approve server can be killed here. Any other SERVERTYP is
                // reported as NO_WORKFLOW_ID, just like an unknown id.
                if (info == null || info.SERVERTYP != WCFServerType.WCFApproveServer)
                {
                    return KillRunningInstanceResult.NO_WORKFLOW_ID;
                }

                AutoResetEvent resetEvent = new AutoResetEvent(false);
                WorkflowApplication wfapp = null;

                // Locking the object that GetDataForInstance returns for this id serializes the
                // load and terminate with any other code that locks the same object.
                lock (GetDataForInstance(sWF_ID.ToString()))
                {
                    // new Guid throws FormatException when sWF_ID is not a GUID string, and that
                    // exception is not caught here.
                    Guid wf_id = new Guid(sWF_ID);
                    string wf_xaml = GetXAMLFromInstanceId(wf_id);
                    InstanceHandle ihandle = null;
                    wfapp = LoadInstance(
                        wf_id,
                        Path.Combine(_serverConfig.WorkflowDir, wf_xaml),
                        resetEvent,
                        out ihandle);

                    try
                    {
                        // If Terminate throws, the method returns before any row has been deleted.
                        wfapp.Terminate(new TORDALIOWorkflowCanceldByUserException("Abbruch durch Benutzer"));
                    }
                    catch (Exception)
                    {
                        return KillRunningInstanceResult.ERROR_TERMINATE_INSTANCE;
                    }
                }

                // The deletes below run one after another on the connection opened above, without
                // a transaction.
                OdbcCommand cmdInvited = new OdbcCommand("");
                cmdInvited.Connection = con;
                cmdInvited.CommandText = "delete from WFINVITEDUSER where WF_INSTANCEID=?";
                cmdInvited.Parameters.AddWithValue("", sWF_ID);
                cmdInvited.ExecuteNonQuery();

                OdbcCommand cmdAliases = new OdbcCommand("");
                cmdAliases.Connection = con;
                cmdAliases.CommandText = "delete from WFINVITED_ALIASES where WF_INSTANCEID=?";
                cmdAliases.Parameters.AddWithValue("", sWF_ID);
                cmdAliases.ExecuteNonQuery();

                OdbcCommand cmdWFSTEPS = new OdbcCommand("");
                cmdWFSTEPS.Connection = con;
                cmdWFSTEPS.CommandText = "delete from WFSTEPS where WF_ID=?";
                cmdWFSTEPS.Parameters.AddWithValue("", sWF_ID);
                cmdWFSTEPS.ExecuteNonQuery();

                // The job row itself is removed through DBJobStore partway through the sequence,
                // and its result is not checked.
                dbjobstore.DeleteJob(sWF_ID, con);

                OdbcCommand cmdHIST = new OdbcCommand("");
                cmdHIST.Connection = con;
                cmdHIST.CommandText = "delete from SYS_DMS_HISTORY where WF_ID=?";
                cmdHIST.Parameters.AddWithValue("", sWF_ID);
                cmdHIST.ExecuteNonQuery();

                OdbcCommand cmdSAMMEL = new OdbcCommand("");
                cmdSAMMEL.Connection = con;
                cmdSAMMEL.CommandText = "delete from SYS_SAMMEL_EMAIL where WF_INSTANCEID=?";
                cmdSAMMEL.Parameters.AddWithValue("", sWF_ID);
                cmdSAMMEL.ExecuteNonQuery();


                // Tracking records live in the ConnStrUADMS database. If it cannot be opened, the
                // method returns OPEN_DB_ERROR with the rows in the first database already
                // deleted.
                using (OdbcConnection ucon = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUADMS))
                {
                    try { ucon.Open(); }
                    catch (Exception) { return KillRunningInstanceResult.OPEN_DB_ERROR; }

                    OdbcCommand cmdTraceRec = new OdbcCommand("");
                    cmdTraceRec.Connection = ucon;
                    cmdTraceRec.CommandText = "delete from SYS_TRACKING_RECORDS where WF_INSTANCE_ID=?";
                    cmdTraceRec.Parameters.AddWithValue("", sWF_ID);
                    cmdTraceRec.ExecuteNonQuery();

                    OdbcCommand cmdTraceRecVal = new OdbcCommand("");
                    cmdTraceRecVal.Connection = ucon;
                    cmdTraceRecVal.CommandText = "delete from SYS_TRACKING_RECORD_VALUES where WF_INSTANCE_ID=?";
                    cmdTraceRecVal.Parameters.AddWithValue("", sWF_ID);
                    cmdTraceRecVal.ExecuteNonQuery();
                }

                //
                // Folder in Inbox
                //
                string sSicherung_Doc_ID = "";
                string sSiDocID = "";

                // The system stack supplies the folder recorded in the job info as FolderID. If no
                // folder is found, the document step is skipped and the method still returns OK.
                CSystemStackManager ss = new CSystemStackManager(_sysContext, "5973916284575656", UniarchModul.SYSTEM);

                CFolder deletedwfFolder = ss.GetWebSystemStack(_sysContext, "TORDALIO").GetFolderFromID(info.FolderID);
                if (deletedwfFolder != null)
                {
                    foreach (CCapUDDocument docTmp in deletedwfFolder.ItemCollection)
                    {
                        UDDocIndex udDocIndex = new UDDocIndex(_sysContext);
                        udDocIndex.LoadFromDB(_sysContext, docTmp.Guid, con);
                        udDocIndex.IndexFields["SYS_ARO"] = "SYSTEM:WORKFLOWS:KILLED";

                        docTmp.ZielARO = "SYSTEM:WORKFLOWS:KILLED";
                        // Documents with ArchivStatus NONE are marked NOT_ARCHIVED before
                        // ArchiveNewDocument runs. Other states are kept.
                        if (docTmp.ArchivStatus == ArchivingState.NONE)
                            docTmp.ArchivStatus = ArchivingState.NOT_ARCHIVED;
                        Archive arc = new Archive(ss.UserContext);

                        UADocument doctmp2 = docTmp.GetAsUADocumentExt(true);
                        // The id recorded as the original is the UADocument's DocUID when the
                        // document already has an ArchivID, and its Guid otherwise.
                        if (!string.IsNullOrWhiteSpace(docTmp.ArchivID))
                            sSicherung_Doc_ID = doctmp2.GetDocIndex().DocUID;
                        else
                            sSicherung_Doc_ID = docTmp.Guid;

                        Archive.ArchiveNewDocumentResult archiveResult = arc.ArchiveNewDocument(doctmp2);
                        // sSiDocID is only assigned when archiving returns OK. For any other
                        // result it keeps the value it had before this document.
                        switch (archiveResult)
                        {
                            case Archive.ArchiveNewDocumentResult.OK:
                                sSiDocID = doctmp2.GetDocIndex().DocUID;
                                break;
                        }

                        // LogEntry mit Sicherungsdokumenten
                        string sActionUserName = string.Empty;
                        string sSiUserName = string.Empty;
                        // The user is looked up once per document. When the lookup fails, the log
                        // names the user by sKuerzel, with 'Unbekannt' as the name.
                        UserInfo usrinfo1 = User.GetById(sKuerzel, con);
                        if (usrinfo1 != null && usrinfo1.Error == null)
                        {
                            sActionUserName = usrinfo1.CombinedUserString;
                            sSiUserName = usrinfo1.NAME;
                        }
                        else
                        {
                            sSiUserName = "Unbekannt";
                            sActionUserName = sKuerzel;
                        }
                        string infoString = string.Format("Der laufende Workflow mit der InstanzId : {0} wurde vom Benutzer : \"{1}\" gelöscht. Id : {2} - Sicherung : {3}",
                            sWF_ID, sActionUserName, sSicherung_Doc_ID, sSiDocID);

                        try
                        {
                            UniarchModulInternal modulInternal = UniarchModulInternal.UD;
                            // SOURCEMODUL 0 logs under UD, and any other value logs under AM.
                            if (info.SOURCEMODUL == 0)
                                modulInternal = UniarchModulInternal.UD;
                            else
                                modulInternal = UniarchModulInternal.AM;
                            // The DB logger is set, written and closed for each entry. A failure
                            // in any of the three goes to ReportCriticalError together with the
                            // log text, and the loop goes on with the next document.
                            CLogger.SetDbLogger(new CDBEventLogger(_sysContext.Data.DBContext.ConnStrUD, sKuerzel, sSiUserName, modulInternal));
                            CLogger.WriteDBLogEntry(LogEntryType.INFORMATION, modulInternal, sKuerzel, sSiUserName, PROT_ART.UDMODULE, infoString);
                            CLogger.CloseDBLogger();
                        }
                        catch (Exception exDB)
                        {
                            ReportCriticalError(infoString + " - " + exDB.ToString());
                        }
                    }

                    // The folder is deleted once, after all its documents have been processed.
                    deletedwfFolder.Delete(con);
                }
            }

            return KillRunningInstanceResult.OK;
        }

        #endregion

        /// <summary>
        /// Returns the EMAIL of the user with id SU, or null when that user cannot be read, carries
        /// an Error, or has an empty address.
        /// </summary>
        public string GetSystemEmail()
        {
            string sRes = null;
            using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                UserInfo usr = User.GetById("SU", con);
                if (usr != null)
                    if (usr.Error == null)
                        sRes = usr.EMAIL;
            }

            if (sRes == "")
                return null;
            else return sRes;
        }
    }
}
