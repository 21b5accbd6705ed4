/*
 * Manages workflow pool entries: an upload writes a workflow file into the configured workflow
 * directory and then inserts a WFPOOL row, and other methods list, update, flag, count supplier
 * assignments for, or delete those entries. Every database method opens its own ODBC connection
 * from _sysContext's UD connection string, and every file path is built from
 * _serverConfig.WorkflowDir plus only the file name of the item's XAML value. Deletion removes the
 * WFPOOL row, its escalation levels and the file; only when the version count is 1 does it also
 * clear group rights, supplier assignments and standard workflow settings. A separate chunk
 * protocol lets a caller get a GUID id from BeginChunk, append byte blocks with TransferChunk into
 * a temp file named by that id, and remove them with DeleteChunk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.IO;
using System.Diagnostics;
using UAManagement;
using Dralalio;
using Dralalio.DB;
using WELTADOR.FENSAREX;
using Dralalio.ApproveService;
using Dralalio.Context;
using UAServiceDS;
using System.Data;
using common_cs;
using Dralalio.Memory.TransferObjects;
using WELTADOR;
using UAManagement.Logging;

namespace ApproveService
{
    public partial class ApproveService : IApproveService, WELTADOR.ServiceBase.IUniarchServiceBase, IDisposable
    {
        
        #region Implementation for IUniarchServiceBase

        /// <summary>
        /// Result codes are 0 for success, -1 when a file of that name already exists, -2 when
        /// writing the file throws, -3 when the connection can't be opened and -4 when the insert
        /// affects no rows. The file is written before the database row, so a failed insert leaves
        /// the file behind and a retry then returns -1.
        /// </summary>
        public WorkflowUploadResultExt WFD_UploadWorkflow470(WorkflowFileInfoExt workflowfileInfo)
        {
            PrintInfo(new StackTrace(), "\n\tworkflowfileInfo.Filename  :  " + workflowfileInfo.PoolItem.WFNAME);
            WorkflowUploadResultExt result = new WorkflowUploadResultExt();
            result.ResultValue = 0;
            try
            {
                // Path.Combine with a single argument returns it unchanged, so this is simply the
                // workflow directory.
                string sDirPath = Path.Combine( _serverConfig.WorkflowDir);
                if (!Directory.Exists(sDirPath))
                {
                    Directory.CreateDirectory(sDirPath);
                }

                // Path.GetFileName drops any directory part the client sent, so the file always
                // lands directly in the workflow directory.
                string sDestPath = Path.Combine(sDirPath, Path.GetFileName(workflowfileInfo.PoolItem.XAML));

                // An existing file is never overwritten; the upload stops here before anything is
                // read from the stream.
                if (File.Exists(sDestPath))
                {
                    result.ResultValue = -1;
                    return result;
                }

                Stream serviceStream = workflowfileInfo.FileByteStream;
                Console.Write("{0, -30}", "Creating/Writing Stream");
                using (FileStream writeStream = File.Create(sDestPath))
                {
                    // Buffer of 61440 bytes; the loop copies until Read returns 0, which marks the
                    // end of the incoming stream, and each write uses bytesRead because a read can
                    // return fewer bytes than the buffer holds.
                    int Length = 1024 * 60;
                    Byte[] buffer = new Byte[Length];
                    int bytesRead = serviceStream.Read(buffer, 0, Length);
                    while (bytesRead != 0)
                    {
                        writeStream.Write(buffer, 0, bytesRead);
                        bytesRead = serviceStream.Read(buffer, 0, Length);
                    }
                }
                Console.WriteLine("{0, 5}", "OK");
            }
            catch (Exception e)
            {
                // Any exception while creating the directory, creating the file or copying the
                // stream ends up here, possibly after the file was partly written.
                result.ResultValue = -2;
                return result;
            }

            Console.Write("{0, -30}", "Insert DatabaseEntry");
            using (OdbcConnection _conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                try 
                {
                    _conn.Open();
                }
                catch (Exception e)
                {
                    result.ResultValue = -3;
                    return result;
                }
                // Whatever the branch below takes, this value of 1 is what gets bound to the
                // INACTIV column, because it is the sixth parameter of the insert.
                int iStartRevision = 1;

                int iLastRevisionValue = 0;
                // When an earlier entry with this name exists, the new row gets its REVISION plus
                // one and inherits its SYSTEM_WORKFLOW flag; for example, a last revision of 2
                // gives REVISION 3. A name seen for the first time gets REVISION 0 and
                // SYSTEM_WORKFLOW 0.
                var tmpWFPooItem = GetLastRevisionsFromName(workflowfileInfo.PoolItem.WFNAME);
                int iSystemWorkflow = 0;
                if (tmpWFPooItem != null)
                {
                    iLastRevisionValue = tmpWFPooItem.REVISION + 1;
                    iStartRevision = 1;
                    iSystemWorkflow = tmpWFPooItem.SYSTEM_WORKFLOW ? 1 : 0; 
                }
                else
                {
                    iLastRevisionValue = 0;
                    iSystemWorkflow = 0;
                }

                // Reads back the file just written, so HAS_EXTERNUSER reflects the stored content
                // rather than anything the client claims.
                string sWFAssemblyCode = File.ReadAllText(
                   Path.Combine(_serverConfig.WorkflowDir,
                           Path.GetFileName(workflowfileInfo.PoolItem.XAML)));

                // Matches a line holding an element whose tag contains ":ExternUser" and that
                // later has "Body=" on the same line, since "." does not cross line breaks.
                const string REGEX_EXTERNUSER_ACTIVITY_PATTERN = @"((<).*(:ExternUser).*(Body=))";
                bool hasExternUser = ContainsAblage(REGEX_EXTERNUSER_ACTIVITY_PATTERN, sWFAssemblyCode);


                OdbcCommand olecmd = new OdbcCommand("", _conn);
                // ODBC binds "?" placeholders by position, so the AddWithValue calls below must
                // stay in exactly the column order of this statement; the empty parameter names
                // are ignored.
                olecmd.CommandText = "INSERT INTO WFPOOL(SYS_ID, TEMPLATE_ID, BASE_ID, NAME, XAML, INACTIV, SYSTEM_WORKFLOW, REVISION, HAS_EXTERNUSER) VALUES (?,?,?,?,?,?,?,?,?)";
                olecmd.Parameters.AddWithValue("", workflowfileInfo.PoolItem.SYS_ID);
                olecmd.Parameters.AddWithValue("", workflowfileInfo.PoolItem.TEMPLATE_ID);
                olecmd.Parameters.AddWithValue("", workflowfileInfo.PoolItem.BASE_ID);
                olecmd.Parameters.AddWithValue("", workflowfileInfo.PoolItem.WFNAME);
                // The XAML column stores only the file name, matching the name the file was saved
                // under.
                olecmd.Parameters.AddWithValue("", Path.GetFileName(workflowfileInfo.PoolItem.XAML));
                olecmd.Parameters.AddWithValue("", iStartRevision);
                olecmd.Parameters.AddWithValue("", iSystemWorkflow);
                olecmd.Parameters.AddWithValue("", iLastRevisionValue);
                olecmd.Parameters.AddWithValue("", hasExternUser ? 1 : 0);

                if (olecmd.ExecuteNonQuery() > 0)
                {
                    Console.WriteLine("{0, 5}", "OK");
                    result.ResultValue = 0;
                    return result;
                }
                Console.WriteLine("{0, 5}", "Failed");
                result.ResultValue = -4;
                return result;

            }

        }

        /// <summary>
        /// GetAllRevisions supplies every revision of the named workflow; the result is true when
        /// at least one of them reports more than zero running instances, and false for a name with
        /// no revisions.
        /// </summary>
        public BoolResult HasWorkflowRunningRevisions(string sWFName)
        {
            
            BoolResult result = new BoolResult(false, null);
            if (GetAllRevisions(sWFName).Where(c => c.RUNNING_INSTANCES > 0).ToArray().Count() > 0)
            {
                result.Result = true;
            }
            else
            {
                result.Result = false;
            }


                return result;
        }


        /// <summary>
        /// Returns one WFPoolItemInfo per WFPOOL row, ordered by name, together with its template
        /// name and the number of SYS_DMS_JOBS rows that reference it.
        /// </summary>
        public Dralalio.WFPoolItemInfo[] WFD_GetAllWorkflows()
        {
            PrintInfo(new StackTrace());
            
            // An exception from Open is swallowed here, so a connection failure surfaces only when
            // ExecuteReader runs on the closed connection.
            OdbcConnection _conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                _conn.Open();
            }
            catch (Exception e)
            {
            }
            
            OdbcCommand cmd = new OdbcCommand("", _conn);
            // Both joins are LEFT JOINs so pool entries without a template or without jobs still
            // appear; COUNT on SYS_DMS_JOBS.WF_ID counts only non-null values, which gives 0 for
            // an entry with no jobs. The GROUP BY has to list every selected non-aggregated
            // column.
            cmd.CommandText = @"SELECT WFPOOL.SYS_ID,WFPOOL.NAME as WFNAME,WFPOOL.TEMPLATE_ID,WFPOOL.XAML, WFPOOL.INACTIV,  WFPOOL.SYSTEM_WORKFLOW, WFPOOL.WE_PRUEFUNG ,WFTEMPLATE.NAME as TEMPLATENAME, COUNT(SYS_DMS_JOBS.WF_ID) as RunningInstances FROM WFPOOL
LEFT JOIN WFTEMPLATE
ON WFPOOL.TEMPLATE_ID = WFTEMPLATE.SYS_ID
left JOIN SYS_DMS_JOBS
ON WFPOOL.SYS_ID = SYS_DMS_JOBS.WF_ID
GROUP by WFPOOL.SYS_ID,WFPOOL.NAME ,WFPOOL.TEMPLATE_ID,WFPOOL.XAML, WFPOOL.INACTIV, WFPOOL.SYSTEM_WORKFLOW, WFTEMPLATE.NAME, WFPOOL.WE_PRUEFUNG
order by WFPOOL.NAME";

            OdbcDataReader data = cmd.ExecuteReader();

            List<Dralalio.WFPoolItemInfo> result = new List<Dralalio.WFPoolItemInfo>();
            while(data.Read())
            {
                result.Add(new Dralalio.WFPoolItemInfo
                { 
                    SYS_ID = data["SYS_ID"].ToString(),
                    TEMPLATE_ID = data["TEMPLATE_ID"].ToString(),
                    WFNAME = data["WFNAME"].ToString(),
                    XAML = data["XAML"].ToString(),
                    INACTIV = ((int)data["INACTIV"]) == 1  ? true : false,
                    SYSTEM_WORKFLOW = ((int)data["SYSTEM_WORKFLOW"]) == 1  ? true : false,
                    WEPruefung = ((int)data["WE_PRUEFUNG"]) == 1  ? true : false,
                    TEMPLATE_NAME = data["TEMPLATENAME"].ToString(),
                    RUNNING_INSTANCES = (int)data["RunningInstances"],
                });
            }

            if (data != null && !data.IsClosed)
            {
                data.Close();
            }
            if(_conn.State == ConnectionState.Open)
            {
                _conn.Close();
            }

            return result.ToArray();
        }

        /// <summary>
        /// Result stays true even when no row matched; callers must check Error, which is set only
        /// when the update affects zero rows, for example for an unknown SYS_ID.
        /// </summary>
        private BoolResult WFD_WorkflowPoolItem_IsSystemWorkflow(string sWF_ID, bool bIsSystemWorkflow)
        {
            PrintInfo(new StackTrace(), "\n\tWFPool.ID : " + sWF_ID, "\n\tSystemWorkflow : " + bIsSystemWorkflow.ToString());

            BoolResult result = new BoolResult(true, "");

            OdbcConnection _conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            _conn.Open();
            // Open is called a second time only if the first call returned without leaving the
            // connection open.
            if (_conn.State != ConnectionState.Open)
            {
                _conn.Open();
            }
            Console.Write("{0, -30}", "Update WFPOOL Item SYSTEM_WORKFLOW  ");
            OdbcCommand cmd = new OdbcCommand("", _conn);
            cmd.CommandText = "update WFPOOL set SYSTEM_WORKFLOW=? where SYS_ID=?";
            // The bool is bound directly, unlike the other methods, which convert flags to 1 or 0
            // before binding.
            cmd.Parameters.AddWithValue("", bIsSystemWorkflow);
            cmd.Parameters.AddWithValue("", sWF_ID);

            if (cmd.ExecuteNonQuery() == 0)
            {
                Console.WriteLine("{0, 5}", "Failed");
                result.Error = new CManageError("Fehler beim aktualisieren des Datensatzes");
            }
            else
            {
                Console.WriteLine("{0, 5}", "OK");
            }
            return result;
        }
        

        /// <summary>
        /// Writes every editable column of the given item back to its WFPOOL row and returns the
        /// same object, with Error set when no row was updated.
        /// </summary>
        public Dralalio.WFPoolItemInfo WFD_WorkflowPoolItem_Update(Dralalio.WFPoolItemInfo poolItem)
        {
            PrintInfo(new StackTrace(), "\n\tWFPool.ID : " + poolItem.SYS_ID, "\n\tWFName : " + poolItem.WFNAME);
            OdbcConnection _conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            _conn.Open();
            if (_conn.State != ConnectionState.Open)
            {
                _conn.Open();
            }
            Console.Write("{0, -30}", "Update WFPOOL Item ");
            
            // HAS_EXTERNUSER is recomputed from the file on disk, using the same pattern as the
            // upload; ReadAllText throws if the file is missing, and in that case no update is
            // attempted.
            string sWFCodePath = Path.Combine(_serverConfig.WorkflowDir, Path.GetFileName(poolItem.XAML));
            const string REGEX_EXTERNUSER_ACTIVITY_PATTERN = @"((<).*(:ExternUser).*(Body=))";
            string sWFAssemblyCode = File.ReadAllText(sWFCodePath);
            bool hasExternUser = ContainsAblage(REGEX_EXTERNUSER_ACTIVITY_PATTERN, sWFAssemblyCode);

            OdbcCommand olecmd = new OdbcCommand("", _conn);
            olecmd.CommandText = "update WFPOOL set TEMPLATE_ID=?, NAME=?,XAML=?,INACTIV=?, SYSTEM_WORKFLOW=?, HAS_EXTERNUSER=?, WE_PRUEFUNG=? where SYS_ID=?";
            olecmd.Parameters.AddWithValue("", poolItem.TEMPLATE_ID);
            olecmd.Parameters.AddWithValue("", poolItem.WFNAME);
            // Unlike the upload, the XAML column receives poolItem.XAML exactly as passed, while
            // the path read above uses only its file name.
            olecmd.Parameters.AddWithValue("", poolItem.XAML);
            olecmd.Parameters.AddWithValue("", poolItem.INACTIV ? 1 : 0);
            olecmd.Parameters.AddWithValue("", poolItem.SYSTEM_WORKFLOW ? 1 : 0);
            olecmd.Parameters.AddWithValue("", hasExternUser ? 1 : 0);
            olecmd.Parameters.AddWithValue("", poolItem.WEPruefung ? 1 : 0);
            olecmd.Parameters.AddWithValue("", poolItem.SYS_ID);

            if (olecmd.ExecuteNonQuery() == 0)
            {
                Console.WriteLine("{0, 5}", "Failed");
                poolItem.Error = new CManageError("Fehler beim aktualisieren des Datensatzes");
            }
            else
            {
                Console.WriteLine("{0, 5}", "OK");

            }
            if(_conn.State == ConnectionState.Open)
            {
                _conn.Close();
            }
            return poolItem;
        }

        /// <summary>
        /// Counts the LIEFERANTEN rows whose WORKFLOW column equals the given name; a null name is
        /// searched as an empty string. Any exception leaves Result at 0 and sets Error.
        /// </summary>
        public IntResult GetKontoAssignments(string sWFName)
        {
            PrintInfo(new StackTrace(), "WorkflowName : " + sWFName);

            IntResult result = new IntResult();
            result.Result = 0;
            try
            {
                using (OdbcConnection _conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    _conn.Open();
                    OdbcCommand cmd = new OdbcCommand("", _conn);
                    cmd.CommandText = "select COUNT(*) as anzahl from LIEFERANTEN where WORKFLOW =?";
                    cmd.Parameters.AddWithValue("", sWFName ?? string.Empty);

                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            // The cast requires COUNT(*) to be returned as an int by the driver.
                            result.Result = (int)reader["anzahl"];
                        }
                    }

                }
            }
            catch(Exception e)
            {
                result.Error = new CManageError("Fehler bei der Datenbank Abfrage.");
            }
            return result;
        }

        /// <summary>
        /// Wraps GetKontoAssignments with console output for the pool item's name; the assignment
        /// on the next call replaces the IntResult created above.
        /// </summary>
        public IntResult WFD_WorkflowPoolItem_GetKontoAssignments(Dralalio.WFPoolItemInfo poolItem)
        {
            IntResult result = new IntResult();
            result.Result = 0;
            PrintInfo(new StackTrace(), "\n\tWFPool.ID : " + poolItem.SYS_ID, "\n\tWFName : " + poolItem.WFNAME);
            Console.Write("{0, -30}", "(Lieferanten Zuordnung) GetKontoAssignments  ");
            result = GetKontoAssignments(poolItem.WFNAME);
            
            Console.WriteLine("{0, 5}", result.Result);
            return result;
        }


        /// <summary>
        /// sWinuser appears only in the audit log text. A missing XAML file sets Error and Result
        /// to false but does not stop the database deletion, and a successful row delete later sets
        /// Result back to true while leaving that Error in place.
        /// </summary>
        public BoolResult WFD_WorkflowPoolItem_Delete(string sWinuser, Dralalio.WFPoolItemInfo poolItem)
        {
            BoolResult result = new BoolResult();

            string sWFAssemblyFilePath = Path.Combine(_serverConfig.WorkflowDir, Path.GetFileName(poolItem.XAML));
            PrintInfo(new StackTrace(),
                "\n\tWFPool.ID : " + poolItem.SYS_ID,
                "\n\tWFName : " + poolItem.WFNAME,
                "\n\tWFFullName :" + sWFAssemblyFilePath
                );
            Console.Write("{0, -30}", ("Check XAML File "));
            if (!File.Exists(sWFAssemblyFilePath))
            {
                Console.WriteLine("{0, 5}", "NOT EXIST");

                result.Result = false;
                result.Error = new CManageError("Workflow auf Dateiebene nicht vorhanden");
            }
            else
            {
                Console.WriteLine("{0, 5}", "Exist");
            }

            // Open is called only when the new connection is not already open.
            OdbcConnection _conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            if (_conn.State != ConnectionState.Open)
            {
                _conn.Open();
            }
            // Taken before the WFPOOL row is deleted; only a result of exactly 1 with no error
            // selects the full cleanup branch further down.
            IntResult VersionCount = this.WFD_GetVersionCount(poolItem.WFNAME);
            
            Console.Write("{0, -30}", "Delete WFPOOL Item ");
            OdbcCommand olecmd = new OdbcCommand("", _conn);

            /// Delete WFPOOL Entity
            olecmd.CommandText = "delete from WFPOOL  where SYS_ID=?";
            olecmd.Parameters.AddWithValue("", poolItem.SYS_ID);

            // Zero affected rows, for example an unknown SYS_ID, skips every later step:
            // escalation levels, file deletion and logging.
            if (olecmd.ExecuteNonQuery() == 0)
            {
                Console.WriteLine("{0, 5}", "Failed");
                result.Result = false;
                result.Error = new CManageError("Fehler beim Löschen des Datensatzes");
            }
            else
            {
                Console.WriteLine("{0, 5}", "OK");
                Console.Write("{0, -30}", ("Delete WFESCALATIONLEVELS "));
                olecmd.Parameters.Clear();
                // Escalation ids are collected first and the reader is closed before the loop
                // below reuses olecmd on the same connection.
                olecmd.CommandText = "select ID from WFESCALATIONLEVELS where WFID=?";
                olecmd.Parameters.AddWithValue("", poolItem.SYS_ID);
                List<string> lstWFEscalationIDs = new List<string>();

                OdbcDataReader dr = null;
                dr = olecmd.ExecuteReader();
                while (dr.Read())
                {
                    lstWFEscalationIDs.Add(dr["ID"].ToString());
                }
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }
                try
                {
                    // For each level, the level row and the WFUSED_ESCALATIONS rows that point to
                    // it are deleted. An exception stops the loop, so later ids stay in place, but
                    // the method still continues with the file deletion.
                    foreach (string sESCLevelID in lstWFEscalationIDs)
                    {
                        olecmd.Parameters.Clear();
                        olecmd.CommandText = "delete from WFESCALATIONLEVELS where ID=?";
                        olecmd.Parameters.AddWithValue("", sESCLevelID);
                        olecmd.ExecuteNonQuery();

                        olecmd.Parameters.Clear();
                        olecmd.CommandText = "delete from WFUSED_ESCALATIONS where ESCALATIONLEVELID=?";
                        olecmd.Parameters.AddWithValue("", sESCLevelID);
                        olecmd.ExecuteNonQuery();
                    }
                    Console.WriteLine("{0, 5}", "OK");
                }
                catch (Exception ex)
                {
                    Console.WriteLine("{0, 5}", "Failed");
                }


                result.Result = true;

                // A failure to delete the file is only reported on the console and does not change
                // Result.
                try
                {
                    Console.Write("{0, -30}", ("Delete XAML File "));
                    File.Delete(sWFAssemblyFilePath);
                    Console.WriteLine("{0, 5}", "OK");
                }
                catch (Exception e)
                {
                    Console.WriteLine("{0, 5}", "Failed");
                }

                Console.Write("{0, -30}", ("Check Version "));
                if (VersionCount.Result == 1 && VersionCount.Error == null)
                {
                    // Only if VERSION = 1
                    ///delete GRP Workflows'
                    if(!UAManagement.FENSAREX.GRP_WF.Delete(poolItem.WFNAME, _conn))
                    {
                        result.Result = false;
                        result.Error = new CManageError("Fehler beim Löschen der Workflow-Gruppen-Berechtigungszuordnung.");
                    }

                    Console.WriteLine("{0, 5}", "V0");

                    /// Clear LIEFERANTEN.WORKFLOW for WFNAME
                    Console.Write("{0, -30}", ("Clear Konto assignments "));
                    
                    // The assignment count is read before the assignments are cleared, so the log
                    // text below reports how many accounts were attached.
                    IntResult intResult =  WFD_WorkflowPoolItem_GetKontoAssignments(poolItem);

                    // The guard tests SYS_ID, while the update itself matches on the workflow
                    // name; every supplier pointing to that name gets an empty WORKFLOW value.
                    if(!string.IsNullOrWhiteSpace(poolItem.SYS_ID))
                    {
                        olecmd.Parameters.Clear();
                        olecmd.CommandText = "update LIEFERANTEN set WORKFLOW='' where WORKFLOW =?";
                        olecmd.Parameters.AddWithValue("", poolItem.WFNAME ?? string.Empty);
                        olecmd.ExecuteNonQuery();


                        Console.WriteLine("{0, 5}", "OK");
                    }

                    /// Clear Standardworkflow
                    Console.Write("{0, -30}", ("Clear StdWorkflow Entry "));
                    string sExtraMessage = "";
                    // The SYSPARA_ entry for a standard workflow is deleted only when the
                    // in-memory setting names this workflow; the same check follows for the UC
                    // variant, and either success adds the extra text to the log message.
                    if (_sysContext.Data.StdWorkflowUD != null)
                    {
                        if (_sysContext.Data.StdWorkflowUD.WorkflowName == poolItem.WFNAME)
                        {
                            olecmd.Parameters.Clear();
                            olecmd.CommandText = string.Format("delete from  SYSPARA_ where NAME='STD_WORKFLOW_UD'");
                            if (olecmd.ExecuteNonQuery() > 0)
                            {
                                Console.WriteLine("{0, 5}", "OK");
                                sExtraMessage = " - StandardWorkflow Eintrag";
                            }
                            else
                            {
                                Console.WriteLine("{0, 5}", "Failed");
                            }
                        }

                    }

                    if (_sysContext.Data.StdWorkflowUC != null)
                    {
                        if (_sysContext.Data.StdWorkflowUC.WorkflowName == poolItem.WFNAME)
                        {
                           
                            olecmd.Parameters.Clear();
                            olecmd.CommandText = string.Format("delete from  SYSPARA_ where NAME='STD_WORKFLOW_UC'");
                            if(olecmd.ExecuteNonQuery() > 0)
                            {
                                Console.WriteLine("{0, 5}", "OK");
                                sExtraMessage = " - StandardWorkflow Eintrag";
                            }
                            else
                            {
                                Console.WriteLine("{0, 5}", "Failed");
                            }
                        }
                    }
                    // The database logger is set up right before the entry is written; a failure
                    // to write the entry is recorded in the service log and does not change
                    // Result.
                    CLogger.SetDbLogger(new CDBEventLogger(_sysContext.Data.DBContext.ConnStrUD));
                    string sLogText = String.Format("Der Workflow {0} wurde von {1} gelöscht. Zugeordnete Konten : {2}{3}",
                        poolItem.WFNAME, sWinuser, intResult.Result, sExtraMessage);
                    try
                    {
                        CLogger.WriteDBLogEntry(LogEntryType.Ok,
                      UniarchModulInternal.SU_Config,
                      "SU",
                      "Admin",
                      PROT_ART.EVENT_WF_DELETE, sLogText, null);
                    }
                    catch(Exception ex)
                    {
                        LogPool.Get(ProductName.SERVICE_LIB).WriteLogEntry(LogEntryType.Failed, String.Format("Event protokolierung von : \"{0}\" schlug fehl." +
                            "\nDetails : {1}", sLogText, ex.Message));
                    }
        
                }
                else
                {
                    // Other version counts, or a count that came back with an error, only log the
                    // deletion; group rights, supplier assignments and standard workflow entries
                    // are left untouched.
                    Console.WriteLine("{0, 5}", "V" + VersionCount.Result);

                    CLogger.SetDbLogger(new CDBEventLogger(_sysContext.Data.DBContext.ConnStrUD));
                    string sLogText = String.Format("Der Workflow {0} wurde von {1} gelöscht. ",
                        poolItem.WFNAME,  sWinuser);
                    try
                    {
                        CLogger.WriteDBLogEntry(LogEntryType.Ok,
                      UniarchModulInternal.SU_Config,
                      "SU",
                      "Admin",
                      PROT_ART.EVENT_WF_DELETE, sLogText, null);
                    }
                    catch (Exception ex)
                    {
                        LogPool.Get(ProductName.SERVICE_LIB).WriteLogEntry(LogEntryType.Failed, String.Format("Event protokolierung von : \"{0}\" schlug fehl." +
                            "\nDetails : {1}", sLogText, ex.Message));
                    }
                }
            }
            if (_conn.State == ConnectionState.Open)
            {
                _conn.Close();
            }
           
            return result;
        }

        

        /// <summary>
        /// Returns true when both templates have the same number of fields and every field of
        /// template1 has a match in template2 with equal ArcField, FieldArt, FieldLabel, Name and
        /// Typ. Two empty templates compare as equal.
        /// </summary>
        public BoolResult CompareTemplates(WorkflowDataTemplate template1, WorkflowDataTemplate template2)
        {
            BoolResult result = new BoolResult(true, null);

            if(template1.DataFields.Length != template2.DataFields.Length)
            {
                result.Result = false;
                return result;
            }

            foreach(WorkflowDataField field_t1 in template1.DataFields)
            {
                // Matches are not paired one to one: template1 with fields [A, A] and template2
                // with [A, B] gives true, because both A fields find the same A.
                var erg = template2.DataFields.Where(c => c.ArcField == field_t1.ArcField 
                                                            && c.FieldArt == field_t1.FieldArt 
                                                            && c.FieldLabel == field_t1.FieldLabel 
                                                            && c.Name == field_t1.Name 
                                                            && c.Typ == field_t1.Typ).FirstOrDefault();
                if(erg == null)
                {
                    result.Result = false;
                    break;
                }

            }

            return result;
        }

        /// <summary>
        /// Issues a new transfer id as a GUID in "N" format, 32 hex digits without hyphens; the MD5
        /// value is only stored on the chunk and is not checked anywhere in these methods.
        /// </summary>
        public Chunk BeginChunk(string sMD5)
        {
            Chunk result = new Chunk()
            {
                ID = Guid.NewGuid().ToString("N"),
                MD5 = sMD5
            };
            return result;
        }


        /// <summary>
        /// Appends each call's bytes to &lt;temp&gt;/&lt;id&gt;/&lt;id&gt;.tmp, so blocks must be
        /// sent in order and a repeated block is appended twice. Returns false for an invalid id or
        /// for any I/O exception.
        /// </summary>
        public bool TransferChunk(Chunk chunk, Byte[] Bytes )
        {
            bool result = true;

            // Rejecting ids that are not plain GUIDs keeps the path inside the temp directory,
            // since such an id can't contain separators or "..".
            if (!IsChunkId(chunk.ID))
            {
                return false;
            }

            string sFilename = Path.Combine(Path.GetTempPath(), chunk.ID);
            try
            {
                if(!Directory.Exists(sFilename))
                {
                    Directory.CreateDirectory(sFilename );
                }

                // FileMode.Append creates the file on the first call and positions at its end on
                // later calls.
                using (FileStream destStream = new FileStream(Path.Combine(sFilename, chunk.ID + ".tmp"), FileMode.Append))
                {
                    destStream.Write(Bytes, 0, Bytes.Length);
                }
                result = true;
            }
            catch(Exception exc)
            {
                result = false;
            }

            return result;
        }


        /// <summary>
        /// True only for exactly 32 hexadecimal digits, the format BeginChunk produces.
        /// </summary>
        private static bool IsChunkId(string sId)
        {
            Guid id;
            return Guid.TryParseExact(sId, "N", out id);
        }


        /// <summary>
        /// Removes the whole directory of a transfer, including the temp file. A directory that
        /// does not exist counts as success, so repeated calls return true, while an invalid id or
        /// a failed delete returns false.
        /// </summary>
        public bool DeleteChunk(Chunk chunk)
        {
            bool result = false;

            if (!IsChunkId(chunk.ID))
            {
                return false;
            }

            string sFilename = Path.Combine(Path.GetTempPath(), chunk.ID);
            if(Directory.Exists(sFilename))
            {
                try
                {
                    Directory.Delete(sFilename,true);
                     result = true;
                }
                catch(Exception exc )
                {
                    result = false;
                }
               
            }
            else
                result = true;

            return result;
        }




        #endregion
        
    }
}
