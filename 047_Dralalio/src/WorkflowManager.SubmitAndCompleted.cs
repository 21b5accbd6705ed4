/*
 * Moves the folder of a workflow job out of SYS_DMS_JOBS into a stack in SYS_MAPPEN, lists
 * finished jobs for a user, and forwards submit, abort and build requests to the approve service.
 * InsertInDefaultStack finds the user's archive stack that matches the job's client keys and hands
 * it to InsertToStack. InsertToStack reads the job row, appends the folder after the stack's last
 * position, fills index defaults through CompleteIndexFieldsWithDefaults and then deletes the job
 * row. WriteDmsHistoryEntry finds its folder through that job row, so it has to run before the
 * delete. GetCompletedWorkflows collects the matching job IDs first and then builds each record
 * with GetCompletedWorkflow on the same open connection. The service wrappers get a proxy through
 * GetApproveService, call one service method, disconnect, and mostly report failures as a result
 * error or a negative code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using Dralalio.Context;
using UAManagement;
using UAManagement.FENSAREX;
using common_cs;
using System.IO;

namespace Dralalio
{
    public partial class WorkflowManager
    {        
        /// <summary>
        /// Moves the folder of job sWfInstanceId into stack sStackId and ends the job; Result is
        /// true only after the folder update and the job delete both ran without an exception.
        /// sKuerzel is the fetching user, used for the history text and for archiving. con is
        /// closed only on the success path, so a caller that keeps using con after a true result
        /// must reopen it, while after an early return it is still open.
        /// </summary>
        public BoolResult InsertToStack(string sWfInstanceId, string sStackId, string sKuerzel, OdbcConnection con)
        {
            // Opening here lets callers pass a closed connection; every statement below runs on
            // this one connection through the one reused cmd.
            if (con.State == ConnectionState.Closed)
                con.Open();

            BoolResult result = new BoolResult();
            OdbcCommand cmd = new OdbcCommand("", con);
            OdbcDataReader reader = null;
            string foldernId = string.Empty;
            // This initial value matters only when a job row exists without changing it; if no row
            // is found, foldernId stays empty and the method returns before the server type is
            // checked.
            var WfServerType = UAManagement.Server.WCFServerType.WCFApproveServer;
            #region Ohne Transaktion einfügen


            // Only FOLDERID and SERVERTYP are used from this row. SERVERTYP is unboxed straight to
            // the enum, so the column must hold a value of the enum's underlying type or the cast
            // throws out of the method.
            cmd.CommandText = "select * from SYS_DMS_JOBS where ID=?";
            // ODBC binds ? placeholders by position, so the empty names do not matter and the
            // order of the AddWithValue calls must match the order of the placeholders.
            cmd.Parameters.AddWithValue("", sWfInstanceId);
            reader = cmd.ExecuteReader();
            if (reader.Read())
            {
                foldernId = reader["FOLDERID"].ToString();
                WfServerType = (UAManagement.Server.WCFServerType)reader["SERVERTYP"];
            }
            // The reader has to be closed before cmd runs its next statement on the same
            // connection.
            if (reader != null && !reader.IsClosed)
                reader.Close();

            // Without a folder there is nothing to move: the method fails with a message before
            // touching SYS_MAPPEN or SYS_DMS_JOBS.
            if (string.IsNullOrEmpty(foldernId))
            {
                result.Result = false;
                result.Error = new CManageError("MappenId des Workflows konnte nicht ermittelt werden.");
                return result;
            }
            //HISTORY Eintrag muss den Operator enthalten-deshalb funktion ganz am Schluss



            cmd.CommandText = "SELECT MAX(POS) AS LASTPOS FROM SYS_MAPPEN WHERE STAPEL_ID = ?";
            // Clear is needed because cmd is reused; the previous job ID would otherwise stay
            // bound as an extra positional parameter.
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("", sStackId);
            reader = cmd.ExecuteReader();
            // The new position is one past the highest POS in the target stack, e.g. a stack whose
            // last folder sits at 7 gives 8. On an empty stack MAX returns NULL, the cast from
            // DBNull throws, and the catch falls back to 1; a column type other than int takes the
            // same fallback.
            int nLastPos = 1;
            if (reader.Read())
            {
                try
                {
                    nLastPos = ((int)reader["LASTPOS"]) + 1;
                }
                catch (Exception)
                {
                    nLastPos = 1;
                }
            }
            if (reader != null && !reader.IsClosed)
                reader.Close();


            // Only WCFApproveServer jobs get the fetch history entry and the Archivieren call
            // here. Both run before the DELETE further down because WriteDmsHistoryEntry finds the
            // folder through the SYS_DMS_JOBS row; once that row is gone it writes no entry.
            if (WfServerType == UAManagement.Server.WCFServerType.WCFApproveServer)
            {
                //BECUASE WF SERVER DOESHAT AUF WF INSTANCE LÖCKEN (DMS_JOBS)
                //Wir höhlen hier die Mappen ab und sind somit der TransaktionsOwner und Workflow greift nicht ein und vice versa
                //AddApproveServer wird direkt in der Taskdispatcherengine aufgerufen
                CWFInstanceInfo wfInfo = null;
                BoolResult boolRes2;
                try
                {
                    //history eintrag für abholung einfügen

                    string sBenutzerVollname = sKuerzel;
                    // The lookup only improves the text of the history entry; if it returns null
                    // or an error, the short code sKuerzel is used in the message.
                    var userInfo = User.GetById(sKuerzel, con);
                    if (userInfo != null && userInfo.Error == null)
                        sBenutzerVollname = userInfo.CombinedUserString;

                    // Any exception from the lookup or the history write is swallowed by the catch
                    // below, so a missing history entry never stops the fetch.
                    WorkflowManager.WriteDmsHistoryEntry(sWfInstanceId, string.Format("Workflow wurde von Benutzer {0} abgeholt", sBenutzerVollname), sKuerzel, WorkflowProcessType.WFFetched, con);
                }
                catch (Exception)
                {

                }

                wfInfo = null;
                // Without the instance info the workflow cannot be archived, so the fetch ends
                // before the folder is moved or the job row deleted.
                wfInfo = GetWFInstanceInfo(sWfInstanceId, con);
                if (wfInfo == null)
                {
                    result.Result = false;
                    result.Error = new CManageError("Workflow-Informationen konnten nicht ermittelt werden.");
                    return result;
                }
                // Archiving runs with the fetching user on the same connection. A result carrying
                // an Error is returned as it stands, so the folder is not moved and the job row
                // stays.
                boolRes2 = wfInfo.Archivieren(sKuerzel, con, true);
                // Only Error is checked here; a false Result without an Error lets the move go on.
                if (boolRes2.Error != null)
                    return boolRes2;
            }

            


            // The folder changes stacks by rewriting its STAPEL_ID and POS; nLastPos puts it
            // behind every folder already in the target stack.
            cmd.Parameters.Clear();
            cmd.CommandText = "UPDATE SYS_MAPPEN SET STAPEL_ID = ?, POS = ? WHERE ID = ?";
            cmd.Parameters.AddWithValue("", sStackId);
            cmd.Parameters.AddWithValue("", nLastPos);
            cmd.Parameters.AddWithValue("", foldernId);

            int rowsUpdated = 0;

            // A failing update returns false without an error object and before the delete, so the
            // job row remains; for an approve server job, archiving has already run at this point.
            try
            {
                rowsUpdated = cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                result.Result = false;
                return result;
            }

            //Indexfelder mit Standardvorgaben auffüllen
            try
            {
                // This must come after the update because the module lookup joins the folder to
                // SYS_STAPEL through its current STAPEL_ID, which only now is the target stack.
                CompleteIndexFieldsWithDefaults(foldernId, con);
            }
            catch (Exception)
            {
                //hier wird abgeschluckt, weil Standardvorgaben sind ein Zusatzservice, falls etwas nicht funktioniert dann wird Indexierung weitergeführt und funktioniert wie immer
            }


            cmd.Parameters.Clear();
            // A failure here returns false although the folder has already been moved and its
            // index defaults written.
            cmd.CommandText = "DELETE FROM SYS_DMS_JOBS WHERE ID = ?";
            cmd.Parameters.AddWithValue("", sWfInstanceId);
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                result.Result = false;
                return result;
            }
            // Only the success path closes the connection; InsertInDefaultStack relies on this and
            // closes con itself only if it is still open.
            if (con.State == ConnectionState.Open)
                con.Close();


            result.Result = true;
            #endregion
            return result;
        }

        /// <summary>
        /// Fills default index values for the documents of folder sFolderID. It reads the MODUL of
        /// the stack the folder sits in, picks a field description list for that module, and saves
        /// an index collection only when CompleteIndexWithDefaultValues returns true. For a module
        /// other than the two handled ones it skips every row and writes nothing. Exceptions inside
        /// the row loop are swallowed, but the module query is outside that try, so its exceptions
        /// reach the caller; InsertToStack ignores them too.
        /// </summary>
        private void CompleteIndexFieldsWithDefaults(string sFolderID, OdbcConnection con)
        {
            string sArchiveObject = string.Empty;
            int nAROModul = 0;

            OdbcCommand cmd = new OdbcCommand("", con);


            cmd.CommandText = @"select MODUL from SYS_STAPEL
join SYS_MAPPEN on SYS_MAPPEN.STAPEL_ID = SYS_STAPEL.ID
where SYS_MAPPEN.ID=?";

            cmd.Parameters.AddWithValue("", sFolderID);
            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    // A MODUL value that does not parse as an integer becomes 9, while a folder
                    // with no stack row keeps 0, which matches neither handled module, so the loop
                    // below skips every row.
                    if (!int.TryParse(reader["MODUL"].ToString(), out nAROModul))
                        nAROModul = 9;      //" " ist nicht gewollt, aber meist notwendig
                }
            }

            cmd.Parameters.Clear();
            // Each row joins a SYS_DMS_HEFT entry of the folder to the document of its first page
            // with ART 0; an entry without such a document yields no row and gets no defaults.
            cmd.CommandText = @"select ID, SYS_DMS_DOC.ERSTELLT, SYS_DMS_HEFT.ZIELARO from SYS_DMS_HEFT
join SYS_DMS_PAGES on SYS_DMS_HEFT.ID = SYS_DMS_PAGES.HEFT_ID
join SYS_DMS_DOC on SYS_DMS_DOC.PAGE_ID = SYS_DMS_PAGES.SYS_ID
where MAPPEN_ID=? and SYS_DMS_PAGES.POS=1 and SYS_DMS_DOC.ART=0";

            cmd.Parameters.AddWithValue("", sFolderID);


            try
            {
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                      

                        // A fresh collection is built for each row from the row's ID and the base
                        // system context, with only the flagged index parts requested.
                        UACommon.ExtendedDocIndex.CapIndexCollection indexCollection = new UACommon.ExtendedDocIndex.CapIndexCollection(_sysContext.Data.GetBaseSystemContext(), reader["ID"].ToString(), false, false,
                                            false,
                                            false,
                                            false,
                                            true,   //vordefinierte Indizies laden if any!!!
                                            true,  //TxtIndex laden
                                            true, //exclusivetxtindex laden
                                            false, //searchindex laden
                                            false, //logischelöschung laden
                                            false, //capindexcollection only         
                                            false,
                                            false,
                                            false);

                        // Load has to run before the defaults are applied, because
                        // CompleteIndexWithDefaultValues works on the loaded collection and Save
                        // writes it back.
                        indexCollection.Load();

                        // ZIELARO is read per row, so each row uses its own target archive object;
                        // the value is overwritten on every iteration.
                        sArchiveObject = reader["ZIELARO"].ToString();

                        List<UAManagement.Archiv.Feldbeschreibung> fieldsDescriptionsAll = null;
                        // The module picks the field list: AROMODUL_STEUERAKTEN uses the sorted
                        // list with its default options, AROMODUL_KAOA passes false and
                        // FSTDocument, and any other module moves on to the next row.
                        if (nAROModul == (short)UAManagement.Archiv.AROFieldFunction.CAROFieldHelpers.AroModul.AROMODUL_STEUERAKTEN)
                        {
                            fieldsDescriptionsAll = UAManagement.Archiv.AROFieldFunction.CAROFieldHelpers.GetFildsDescriptionListSorted(sArchiveObject, _sysContext.Data.DBContext.ConnStrUD);

                        }
                        else if (nAROModul == (short)UAManagement.Archiv.AROFieldFunction.CAROFieldHelpers.AroModul.AROMODUL_KAOA)
                        {
                            fieldsDescriptionsAll = UAManagement.Archiv.AROFieldFunction.CAROFieldHelpers.GetFildsDescriptionListSorted(sArchiveObject,
                            _sysContext.Data.DBContext.ConnStrUD, false, UAManagement.Archiv.AROFieldFunction.CAROFieldHelpers.FieldSelectType.FSTDocument);
                        }
                        else
                        {
                            continue;       //mit nächstem Datensatz weitermachen
                        }

                        // ERSTELLT is parsed from its string form; a NULL or unparsable value
                        // falls back to the same fixed date set above, so a creation date is
                        // always passed on.
                        DateTime erstellungsdat = new DateTime(1900, 1, 1);
                        if (!DateTime.TryParse(reader["ERSTELLT"].ToString(), out erstellungsdat))
                            erstellungsdat = new DateTime(1900, 1, 1);

                        // Rows with an empty or blank target archive object are left as they are;
                        // otherwise the collection is saved only when the completion call returns
                        // true.
                        if (string.IsNullOrWhiteSpace(sArchiveObject))
                        {
                            //nichts tun
                        }
                        else
                            if (Dralalio.UACommonUD.CCapUDDocument.CompleteIndexWithDefaultValues(sArchiveObject,
                                                                                new DateTime?(erstellungsdat),
                                                                                indexCollection,
                                                                                (int)_sysContext.Data.Fibu,
                                                                                fieldsDescriptionsAll.ToArray(),
                                                                                _sysContext.Data.DBContext.ConnStrUD, _sysContext.Data.GetStaticCustomMaskConfig()))
                            indexCollection.Save();
                    }
                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Appends a workflow entry to SYS_DMS_HISTORY for the folder of job sWFInstanceId; con
        /// must already be open, as nothing here opens it. The folder comes from SYS_DMS_JOBS and
        /// the entry's DOC_ID from SYS_DMS_HEFT; if either lookup finds nothing, sDocHeftID stays
        /// empty and no entry is written. Errors in the two lookups propagate, while an insert
        /// error is swallowed, so a caller cannot tell whether the entry exists.
        /// </summary>
        public static void WriteDmsHistoryEntry(string sWFInstanceId, string sText, string sUser, WorkflowProcessType processType, OdbcConnection con)
        {
            OdbcDataReader reader = null;
            OdbcCommand cmd = new OdbcCommand("", con);


            // Only FOLDERID is used from this row; with no row the next query runs with an empty
            // folder ID and finds nothing.
            cmd.CommandText = "select USERID, FOLDERID, SOURCEMODUL from SYS_DMS_JOBS where ID=?";
            cmd.Parameters.AddWithValue("", sWFInstanceId);
            reader = cmd.ExecuteReader();
            string sFolderID = string.Empty;
            if (reader.Read())
            {
                sFolderID = reader["FOLDERID"].ToString();

            }
            if (reader != null && !reader.IsClosed)
                reader.Close();

            string sDocHeftID = string.Empty;
            cmd.Parameters.Clear();
            // When several rows belong to the folder, only the first one returned is used.
            cmd.CommandText = "select ID from SYS_DMS_HEFT where MAPPEN_ID = ?";
            cmd.Parameters.AddWithValue("", sFolderID);
            reader = cmd.ExecuteReader();
            if (reader.Read())
                sDocHeftID = reader["ID"].ToString();
            if (reader != null && !reader.IsClosed)
                reader.Close();



            string sBenutzerVollname = string.Empty;
            // USERINFO receives the display name and KUERZEL the short code; without a usable
            // lookup both columns get sUser.
            var userInfo = User.GetById(sUser, con);
            if (userInfo != null && userInfo.Error == null)
            {
                sBenutzerVollname = userInfo.CombinedUserString;
            }
            else
                sBenutzerVollname = sUser;


            if (!string.IsNullOrEmpty(sDocHeftID))
            {
                // The context only supplies the database type, which selects the database's own
                // current-time function. That function is spliced into the SQL text rather than
                // bound, so TIME_STEMP comes from the database clock.
                var connectionContext = new CConnectionContext();
                connectionContext.Init(null, null);

                //history eintrag für nächsten operator einfügen

                cmd.Parameters.Clear();

                cmd.CommandText = "INSERT SYS_DMS_HISTORY(GUID,WF_ID,DOC_ID,KUERZEL,TIME_STEMP,ANMERKUNG,ENTRYTYPE,USERINFO, WF_PROCESSTYPE) VALUES(?,?,?,?," +
                       UAManagement.Helpers.CDbFunctions.GetDBTimeFunctionAsString(connectionContext.DbType) +
                    ",?,?,?,?)";

                // The eight parameters follow the eight placeholders: GUID, WF_ID, DOC_ID,
                // KUERZEL, then after the time function ANMERKUNG, ENTRYTYPE, USERINFO and
                // WF_PROCESSTYPE.
                cmd.Parameters.AddWithValue("", Guid.NewGuid().ToString());
                cmd.Parameters.AddWithValue("", sWFInstanceId.ToString());
                cmd.Parameters.AddWithValue("", sDocHeftID);
                cmd.Parameters.AddWithValue("", sUser);
                cmd.Parameters.AddWithValue("", sText);
                cmd.Parameters.AddWithValue("", (int)DMSHistoryEntryType.TypeWorkflow);   //entrytype
                cmd.Parameters.AddWithValue("", sBenutzerVollname);
                cmd.Parameters.AddWithValue("", (int)processType);

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Completes job sWF_ID by moving its folder into user sKuerzel's archive stack of module
        /// nModul, on a connection opened here from the system context. The stack is matched on the
        /// job's MANDNR, KANZLEI and BETRIEBNR, except for Steueraktenarchiv, which matches the
        /// fixed keys -1, 0 and 0. Returns false when the connection cannot be opened or no
        /// matching stack exists, otherwise InsertToStack's Result.
        /// </summary>
        public bool InsertInDefaultStack(string sKuerzel, string sWF_ID, int nModul)
        {
            OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (System.Exception)
            {
                return false;
            }

            OdbcCommand cmd = new OdbcCommand("", con);
            OdbcDataReader reader = null;
            string foldernId = string.Empty;
            int nMandnr = -1;
            int nKanzlei = 0;
            int nBetriebnr = 0;

            // The three key columns are unboxed as Int32, so a NULL or differently typed column
            // throws out of the method. A missing job row leaves -1, 0 and 0, the same keys the
            // Steueraktenarchiv branch binds.
            cmd.CommandText = "select * from SYS_DMS_JOBS where ID=?";
            cmd.Parameters.AddWithValue("", sWF_ID);
            reader = cmd.ExecuteReader();
            if (reader.Read())
            {
                foldernId = reader["FOLDERID"].ToString();
                nMandnr = (Int32)reader["MANDNR"];
                nKanzlei = (Int32)reader["KANZLEI"];
                nBetriebnr = (Int32)reader["BETRIEBNR"];
            }
            if (reader != null && !reader.IsClosed)
                reader.Close();


            string strSql = "SELECT ID from SYS_STAPEL WHERE USER_ID = ? AND ART = ? AND MANDNR = ? AND KANZLEI = ? AND BETRIEBNR = ? AND MODUL = ?";
            cmd = new OdbcCommand(strSql, con);

            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("", sKuerzel);
            cmd.Parameters.AddWithValue("", (int)UAManagement.DMS.StapelTyp.StapelTypArchivieren);

            Console.WriteLine("Insert Standard-Stack : {0}", (UniarchModul)nModul);
            // The parameter order follows the placeholders: user, stack type, MANDNR, KANZLEI,
            // BETRIEBNR, MODUL.
            if (nModul == (int)UniarchModul.Steueraktenarchiv)
            {
                cmd.Parameters.AddWithValue("", -1);
                cmd.Parameters.AddWithValue("", 0);
                cmd.Parameters.AddWithValue("", 0);
            }
            else
            {
                cmd.Parameters.AddWithValue("", nMandnr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nBetriebnr);
            }

            cmd.Parameters.AddWithValue("", nModul);

            reader = cmd.ExecuteReader();

            string strUID = null;
            // If several stacks match, only the first row returned is used.
            if (reader.Read())
            {

                
                Console.WriteLine("StapelUID des Empfängers : " + reader["ID"].ToString());
                strUID = reader["ID"].ToString();
            }
            if (string.IsNullOrEmpty(strUID))
            {
                reader.Close();
                con.Close();
                return false;
            }
            if (!reader.IsClosed)
                reader.Close();

            //Mappe verschieben um Job abzuschliessen und History Eintrag für nächsten Operator zu erstellen
            var result = InsertToStack(sWF_ID, strUID, sKuerzel, con);

            // InsertToStack already closes con on success, so this check only matters after one of
            // its early returns.
            if (con.State == ConnectionState.Open)
                con.Close();
            return result.Result;

        }

        /// <summary>
        /// Asks the approve service to abort instance sInstanceId with sTerminateReason and returns
        /// the service's BoolResult. A non-empty error text from GetApproveService is returned at
        /// once. An exception from getting the proxy or from the call is replaced by a fixed
        /// message, which the outer catch puts into hr.Error with Result false; in that case
        /// Disconnect is not reached.
        /// </summary>
        public BoolResult AbortInstance(string sInstanceId, string sTerminateReason)
        {
            ApproveService.IApproveService Server = null;


            BoolResult hr = new BoolResult();
            hr.Result = false;

            try
            {
                #region Server über Remoting holen
                try
                {
                    string Error;
                    Server = GetApproveService(out Error);
                    if (!string.IsNullOrWhiteSpace(Error))
                    {
                        hr.Result = false;
                        hr.Error = new CManageError(Error);
                        return hr;
                    }
                }
                catch (Exception)
                {
                    throw new Exception("Workflow-Service ist nicht erreichbar.");
                }

                #endregion

                #region Versuch den Workflow im Server vorzubereiten
                try
                {
                    hr = Server.AbortInstance(sInstanceId, sTerminateReason);
                    Disconnect(Server);
                }
                catch (Exception)
                {
                    throw new Exception("Workflow-Service ist nicht erreichbar.");
                }
                #endregion
            }
            catch (System.Exception ex)
            {
                hr.Result = false;
                hr.Error = new CManageError(ex.Message);
            }

            return hr;
        }

        /// <summary>
        /// Submits wfSubmit as a system job through the approve service. A first proxy from the
        /// parameterless GetApproveService is disconnected straight away, and any failure there
        /// ends the method with the text given at the throw as the error. Only then is a second
        /// proxy fetched through the error-reporting overload and used for the call, whose
        /// BoolResult is returned when it succeeds.
        /// </summary>
        public BoolResult SubmitSystemJob(ApproveService.WFSubmit wfSubmit)
        {
            ApproveService.IApproveService Server = null;
           

            BoolResult hr = new BoolResult();
            hr.Result = false;

            try
            {
                #region Server über Remoting holen
                try
                {
                    Server = GetApproveService();                        
                    Disconnect(Server);
                }
                catch 
                {
                    throw new Exception("Workflow-Service ");
                }
                try
                {
                    string Error;
                    Server = GetApproveService(out Error);
                    if (!string.IsNullOrWhiteSpace(Error))
                    {
                        hr.Result = false;
                        hr.Error = new CManageError(Error);
                        return hr;
                    }
                }
                catch (Exception)
                {
                    throw new Exception("Workflow-Service ist nicht erreichbar.");
                }


            
                #endregion

                #region Versuch den Workflow im Server vorzubereiten
                try
                {
                    hr = Server.SubmitSystemJob(wfSubmit);
                    Disconnect(Server);
                }
                catch (Exception)
                {
                    throw new Exception("Workflow-Service ist nicht erreichbar.");
                }
                #endregion
            }
            catch (Exception ex)
            {
                hr.Result = false;
                hr.Error = new CManageError(ex.Message);
            }
            return hr;
        }

        /// <summary>
        /// Follows the same sequence as SubmitSystemJob, first a parameterless proxy fetch and
        /// disconnect, then a second proxy, but calls SubmitApprovalExt and passes its BoolResult
        /// through.
        /// </summary>
        public BoolResult SubmitApproval(ApproveService.WFSubmit wfSubmit)
        {
            ApproveService.IApproveService Server = null;
           

            BoolResult hr = new BoolResult();
            hr.Result = false;

            try
            {
                #region Server über Remoting holen
                try
                {
                     Server = GetApproveService();
                     Disconnect(Server);
                        
                }
                catch 
                {
                    throw new Exception("Workflow-Service ");
                }
                try
                {
                    string Error;
                    Server = GetApproveService(out Error);
                    if (!string.IsNullOrWhiteSpace(Error))
                    {
                        hr.Result = false;
                        hr.Error = new CManageError(Error);
                        return hr;
                    }
                }
                catch (Exception)
                {
                    throw new Exception("Workflow-Service ist nicht erreichbar.");
                }
                #endregion

                #region Versuch den Workflow im Server vorzubereiten
                try
                {
                    hr = Server.SubmitApprovalExt(wfSubmit);
 
                    Disconnect(Server);
                }
                catch (Exception)
                {
                    throw new Exception("Workflow-Service ist nicht erreichbar.");
                }
                #endregion
            }
            catch (System.Exception ex)
            {
                hr.Result = false;
                hr.Error = new CManageError(ex.Message);
            }
            return hr;
        }


        /// <summary>
        /// Forwards the build request to the service and returns its IntResult unchanged on
        /// success. The failure codes are set here: -51 when no proxy is available, with the
        /// service's error text or a fixed message, and -50 without an error object when the call
        /// itself throws.
        /// </summary>
        public IntResult BuildWFExt(ApproveService.UAMember[] Member, string sName, string sApprovedReceiver, string sUnApprovedUser, string sModul, int nType, bool bGenerateSplit)
        {
            var result = new IntResult();
            ApproveService.IApproveService Server = null;

            #region Server über Remoting holen
            try
            {
                string Error;
                Server = GetApproveService(out Error);
                if (!string.IsNullOrWhiteSpace(Error))
                {
                    result.Result = -51;
                    result.Error = new CManageError(Error);
                    return result;
                }
            }
            catch
            {
                result.Result = -51;
                result.Error = new CManageError("Der Workflow-Service steht nicht zur Verfügung.");
                return result;
            }
          
            #endregion

            #region Versuch den Workflow im Server vorzubereiten
            try
            {
                result = Server.BuildWFExt(Member, sName, sApprovedReceiver, sUnApprovedUser, sModul, nType, bGenerateSplit);


                Disconnect(Server);
                return result;
            }
            catch (Exception)
            {
                result.Result = -50;
                return result;
            }
            #endregion
        }

        /// <summary>
        /// Returns the service's integer result, or -50 both when the proxy cannot be fetched and
        /// when the call throws, so the two failures look alike to the caller.
        /// </summary>
        public int BuildApproveWF(string[] Users, string sName, string sApprovedReceiver, string sUnApprovedUser, string sModul, int nType, bool bGenerateSplit)
        {
            int iRetVal = 0;
            ApproveService.IApproveService Server = null;

            #region Server über Remoting holen
            try
            {
                Server = GetApproveService();
            }
            catch
            {
                return -50;
            }
         
            #endregion

            #region Versuch den Workflow im Server vorzubereiten
            try
            {
                iRetVal = Server.BuildApproveWF(Users, sName, sApprovedReceiver, sUnApprovedUser, sModul, nType, bGenerateSplit);
                Disconnect(Server);
            }
            catch (Exception)
            {
                return -50;
            }
            #endregion

            return iRetVal;
        }

        /// <summary>
        /// Opens its own connection and delegates to the overload below. Any exception from opening
        /// or from the overload yields a new, empty CWFCompletedInfo instead of a filled one.
        /// </summary>
        public CWFCompletedInfo GetCompletedWorkflow(string sWFID)
        {
            OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            CWFCompletedInfo info = null;
            try
            {
                conn.Open();
                info = GetCompletedWorkflow(sWFID, conn);
            }
            catch
            {
                return new CWFCompletedInfo();
            }
            conn.Close();
            return info;
        }

        /// <summary>
        /// Fills the info for job sWFID from its SYS_DMS_JOBS row on an already open connection.
        /// The workflow name is the WFPOOL name when the job has a WF_ID, otherwise NEXTWORKFLOW
        /// reduced to its file name. Query and cast errors in the try are swallowed, keeping the
        /// fields set so far; a missing row leaves every field at the value a new CWFCompletedInfo
        /// holds.
        /// </summary>
        public CWFCompletedInfo GetCompletedWorkflow(string sWFID, OdbcConnection conn)
        {
            OdbcCommand cmd = new OdbcCommand("SELECT * FROM SYS_DMS_JOBS WHERE ID=?", conn);
            cmd.Parameters.AddWithValue("", sWFID);

            OdbcDataReader reader = null;
            CWFCompletedInfo info = new CWFCompletedInfo();

            try
            {
                reader = cmd.ExecuteReader();
               
                if (reader.Read())
                {
                    info.WF_ID = reader["ID"].ToString();
                    info.WFPOOL_ID = reader["WF_ID"].ToString();
                    if (!string.IsNullOrEmpty(reader["NEXTWORKFLOW"].ToString()))
                    {
                        info.Workflowname = reader["NEXTWORKFLOW"].ToString();
                        // Only the bare file name is kept, e.g. a NEXTWORKFLOW value of
                        // folder\Review.wfx becomes Review.
                        info.Workflowname = Path.GetFileNameWithoutExtension(info.Workflowname);
                    }
                    info.AN = reader["AN"].ToString();
                    // These direct casts to int and DateTime throw on NULL; the exception stops
                    // filling at that field and is swallowed below.
                    info.EmpfaengerArt = (int)reader["EmpfaengerArt"];
                    info.FolderID = reader["FOLDERID"].ToString();
                    info.MandNr = (int)reader["MANDNR"];
                    info.Kanzlei = (int)reader["KANZLEI"];
                    info.BetriebNr = (int)reader["BETRIEBNR"];
                    info.Modul = (int)reader["WFMODUL"]; ;
                    info.Absender = reader["USERID"].ToString();
                    info.ServerTyp = (UAManagement.Server.WCFServerType)reader["SERVERTYP"];
                    info.AblageStatus = reader["WFCOMPLETEDSTATUS"].ToString();
                    info.Erstellt = (DateTime)reader["Erstellt"];
                }
                if (reader != null)
                    reader.Close();

                // A WFPOOL name that is found overrides the name taken from NEXTWORKFLOW; without
                // a pool row the earlier name stays.
                if (!string.IsNullOrEmpty(info.WFPOOL_ID))
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "select NAME from WFPOOL where SYS_ID = ?";
                    cmd.Parameters.AddWithValue("", info.WFPOOL_ID);
                    reader = cmd.ExecuteReader();
                    if (reader.Read())
                        info.Workflowname = reader["NAME"].ToString();
                }
            }
            catch
            {

            }
            // Closes the reader of the WFPOOL query, and also the reader left open when an
            // exception cut the try short.
            if (reader != null && !reader.IsClosed)
                reader.Close();
            //Info Felder ermitteln
            if (info.EmpfaengerArt == 0)
            {
                // Only recipient type 0 gets a full name, and only when AN is set; a lookup that
                // returns an error, or an empty AN, leaves Fullname empty.
                if (!string.IsNullOrEmpty(info.AN))
                {
                    UserInfo userInfo = User.GetById(info.AN, conn);
                    if (userInfo.Error == null)
                        info.Fullname = userInfo.CombinedUserString;
                    else
                        info.Fullname = "";
                }
                else
                    info.Fullname = "";
            }
            return info;
        }

        /// <summary>
        /// Lists jobs in STATUS 4 or 32 that are addressed to sKuerzel in module nModul, either
        /// directly, through a group, or through a deputy whose period covers the current date. For
        /// Fibu the module filter is the literal 0 and jobs are also limited to clients the user
        /// holds rights for in MANDANTENRECHTE. Returns an empty array if the connection cannot be
        /// opened, and a query error also leaves the list empty.
        /// </summary>
        public CWFCompletedInfo[] GetCompletedWorkflows(string sKuerzel, int nModul)
        {
            List<CWFCompletedInfo> list = new List<CWFCompletedInfo>();

            OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                conn.Open();
            }
            catch (Exception)
            {
                return list.ToArray();
            }
  



            OdbcCommand cmd = null;
            // distinct is needed because the left joins over groups and deputies can produce one
            // row per matching member or deputy for the same job. A deputy match counts only while
            // GETDATE() lies between that deputy row's BEGINDATE and ENDDATE.
            if (nModul == (int)UniarchModul.Fibu)
            {
                cmd = new OdbcCommand(@"

SELECT  distinct  SYS_DMS_JOBS.ID, SYS_DMS_JOBS.MandNr, SYS_DMS_JOBS.Kanzlei, SYS_DMS_JOBS.BetriebNr,
SYS_DMS_JOBS.FolderID, SYS_DMS_JOBS.CompanyId, SYS_DMS_JOBS.WfModul, SYS_DMS_JOBS.ZielARO, SYS_DMS_JOBS.Status,
Info, SYS_DMS_JOBS.UserId, SYS_DMS_JOBS.An, SYS_DMS_JOBS.EmpfaengerArt, SYS_DMS_JOBS.Erstellt, SYS_DMS_JOBS.Betreff, 
SYS_DMS_JOBS.SECURITYTOKEN,SYS_DMS_JOBS.NEXTWORKFLOW, SYS_DMS_JOBS.SERVERTYP, SYS_DMS_JOBS.WFCOMPLETEDSTATUS, SYS_DMS_JOBS.WF_ID, SYS_DMS_JOBS.SOURCEMODUL


FROM SYS_DMS_JOBS 

INNER JOIN MANDANTENRECHTE 
ON (SYS_DMS_JOBS.MandNr = MANDANTENRECHTE.MANDANT and SYS_DMS_JOBS.KANZLEI=MANDANTENRECHTE.KANZLEI)

left JOIN SYS_BENUTZER_STELLVERTRETER as STELLVERTRETER_BENUTZER
ON (STELLVERTRETER_BENUTZER.KUERZEL = SYS_DMS_JOBS.An )

left join GRPBEN as STELLVERTRETER_GRUPPE
on (STELLVERTRETER_GRUPPE.GRPNAME=STELLVERTRETER_BENUTZER.NAME)

left join GRPBEN as GRUPPE_DIREKT
on (GRUPPE_DIREKT.GRPNAME=SYS_DMS_JOBS.An) 


left join SYS_BENUTZER_STELLVERTRETER as GRUPPE_DIREKT_STELLVERTRETER
ON (GRUPPE_DIREKT_STELLVERTRETER.KUERZEL = GRUPPE_DIREKT.BENKUERZEL)

left join GRPBEN as GRUPPE_DIREKT_STELLVERTRETER_GRUPPE
on (GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.GRPNAME=GRUPPE_DIREKT_STELLVERTRETER.NAME)



where MANDANTENRECHTE.KUERZEL =? and SYS_DMS_JOBS.WfModul=0 and  (STATUS=4  OR STATUS=32)
and
(
-- Fall 1 : Benutzer direkt eingeladen --
SYS_DMS_JOBS.An=?
-- Fall 1 ENDE
or 
-- Fall 2 : Benutzer ist direkt in der eingeladenen Gruppe --
GRUPPE_DIREKT.BENKUERZEL=?
-- Fall 2 ENDE
or  
-- Fall Vertretung von Benutzern
(
(
-- Fall 3 : Eingeladen durch Benutzerstellvertretung 
STELLVERTRETER_BENUTZER.NAME=?
-- Fall 3 ENDE
or
-- Fall 4 : Eingeladen durch Gruppenvertretung 
STELLVERTRETER_GRUPPE.BENKUERZEL=?
-- Fall 4 ENDE
)
-- Fall 3 oder 4 ENDE
and
-- Stellvertreterzeitraum für Fall 3 oder 4
(STELLVERTRETER_BENUTZER.BEGINDATE <= GETDATE() and STELLVERTRETER_BENUTZER.ENDDATE >= GETDATE())
-- Stellvertreterzeitraum für Fall 3 oder 4 ENDE
)
or
-- Fall 5 Vertretung von Benutzern der Zielgruppe
(
(
      GRUPPE_DIREKT_STELLVERTRETER.NAME=?
      or
      GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.BENKUERZEL=?
      
    )  
      and 
      -- Stellvertreterzeitraum für Fall 5
      (GRUPPE_DIREKT_STELLVERTRETER.BEGINDATE <= GETDATE() and GRUPPE_DIREKT_STELLVERTRETER.ENDDATE >= GETDATE())
)
-- Fall 5 ENDE
)
", conn);
                // Seven placeholders, all bound to sKuerzel: the MANDANTENRECHTE user, then cases
                // 1, 2, 3 and 4, then the two checks of case 5, in that order.
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);

            }
            else
            {
                cmd = new OdbcCommand(@"
SELECT  distinct  SYS_DMS_JOBS.ID, SYS_DMS_JOBS.MandNr, SYS_DMS_JOBS.Kanzlei, SYS_DMS_JOBS.BetriebNr,
SYS_DMS_JOBS.FolderID, SYS_DMS_JOBS.CompanyId, SYS_DMS_JOBS.WfModul, SYS_DMS_JOBS.ZielARO, SYS_DMS_JOBS.Status,
Info, SYS_DMS_JOBS.UserId, SYS_DMS_JOBS.An, SYS_DMS_JOBS.EmpfaengerArt, SYS_DMS_JOBS.Erstellt, SYS_DMS_JOBS.Betreff, 
SYS_DMS_JOBS.SECURITYTOKEN,SYS_DMS_JOBS.NEXTWORKFLOW, SYS_DMS_JOBS.SERVERTYP, SYS_DMS_JOBS.WFCOMPLETEDSTATUS, SYS_DMS_JOBS.WF_ID, SYS_DMS_JOBS.SOURCEMODUL


FROM SYS_DMS_JOBS 




left JOIN SYS_BENUTZER_STELLVERTRETER as STELLVERTRETER_BENUTZER
ON (STELLVERTRETER_BENUTZER.KUERZEL = SYS_DMS_JOBS.An )

left join GRPBEN as STELLVERTRETER_GRUPPE
on (STELLVERTRETER_GRUPPE.GRPNAME=STELLVERTRETER_BENUTZER.NAME)

left join GRPBEN as GRUPPE_DIREKT
on (GRUPPE_DIREKT.GRPNAME=SYS_DMS_JOBS.An) 

left join SYS_BENUTZER_STELLVERTRETER as GRUPPE_DIREKT_STELLVERTRETER
ON (GRUPPE_DIREKT_STELLVERTRETER.KUERZEL = GRUPPE_DIREKT.BENKUERZEL)

left join GRPBEN as GRUPPE_DIREKT_STELLVERTRETER_GRUPPE
on (GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.GRPNAME=GRUPPE_DIREKT_STELLVERTRETER.NAME)



where SYS_DMS_JOBS.WfModul=? and  (STATUS=4  OR STATUS=32)
and
(
-- Fall 1 : Benutzer direkt eingeladen --
SYS_DMS_JOBS.An=?
-- Fall 1 ENDE
or 
-- Fall 2 : Benutzer ist direkt in der eingeladenen Gruppe --
GRUPPE_DIREKT.BENKUERZEL=?
-- Fall 2 ENDE
or  
-- Fall Vertretung von Benutzern
(
(
-- Fall 3 : Eingeladen durch Benutzerstellvertretung 
STELLVERTRETER_BENUTZER.NAME=?
-- Fall 3 ENDE
or
-- Fall 4 : Eingeladen durch Gruppenvertretung 
STELLVERTRETER_GRUPPE.BENKUERZEL=?
-- Fall 4 ENDE
)
-- Fall 3 oder 4 ENDE
and
-- Stellvertreterzeitraum für Fall 3 oder 4
(STELLVERTRETER_BENUTZER.BEGINDATE <= GETDATE() and STELLVERTRETER_BENUTZER.ENDDATE >= GETDATE())
-- Stellvertreterzeitraum für Fall 3 oder 4 ENDE
)
or
-- Fall 5 Vertretung von Benutzern der Zielgruppe
(
(
      GRUPPE_DIREKT_STELLVERTRETER.NAME=?
      or
      GRUPPE_DIREKT_STELLVERTRETER_GRUPPE.BENKUERZEL=?
      
    )  
      and 
      -- Stellvertreterzeitraum für Fall 5
      (GRUPPE_DIREKT_STELLVERTRETER.BEGINDATE <= GETDATE() and GRUPPE_DIREKT_STELLVERTRETER.ENDDATE >= GETDATE())
)
-- Fall 5 ENDE
)", conn);
                // Here the first placeholder is WfModul and takes nModul, followed by six sKuerzel
                // values for cases 1 to 5.
                cmd.Parameters.AddWithValue("", nModul);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
                cmd.Parameters.AddWithValue("", sKuerzel);
            }
            List<string> lstIDs = new List<string>();
            try
            {
                // Errors from the query are swallowed, leaving an empty or partial ID list rather
                // than failing the whole call.
                OdbcDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                    lstIDs.Add(reader["ID"].ToString());
                if (reader != null && !reader.IsClosed)
                    reader.Close();
            }
            catch
            {
            }

            // The reader is closed before this loop, so GetCompletedWorkflow can run its own
            // queries on conn, one or more for each ID.
            foreach (string id in lstIDs)
                list.Add(GetCompletedWorkflow(id, conn));

          
            conn.Close();
            return list.ToArray();
        }

        /// <summary>
        /// Returns the service's job infos for the IDs in sID and user sKuerzel, or an empty array
        /// when the service reports an error or the call throws. The proxy fetch is not inside a
        /// try, so an exception from GetApproveService reaches the caller.
        /// </summary>
        public ApproveService.CJobInfo[] GetInvitedJobInfo(string[] sID, string sKuerzel)
        {
            List<ApproveService.CJobInfo> list = new List<ApproveService.CJobInfo>();

            ApproveService.IApproveService Server;
            string Error;
            Server = GetApproveService(out Error);
            if (!string.IsNullOrWhiteSpace(Error))
            {
                return list.ToArray();
            }


            try
            {
                list.AddRange(Server.GetInvitedJobInfo(sID, sKuerzel));
                Disconnect(Server);
            }
            catch (Exception)
            {
                return list.ToArray();
            }
            return list.ToArray();
        }

        /// <summary>
        /// Same pattern as GetInvitedJobInfo, but for the service's post-back variant; an error
        /// text or a failing call gives an empty array, and an exception from the proxy fetch
        /// reaches the caller.
        /// </summary>
        public ApproveService.CJobInfo[] GetInvitedPostBackJobInfo(string[] sID, string sKuerzel)
        {
            List<ApproveService.CJobInfo> list = new List<ApproveService.CJobInfo>();

            ApproveService.IApproveService Server;
            string Error;
            Server = GetApproveService(out Error);
            if (!string.IsNullOrWhiteSpace(Error))
            {
                return list.ToArray();
            }


            try
            {
                list.AddRange(Server.GetInvitedPostBackJobInfo(sID, sKuerzel));
                Disconnect(Server);
            }
            catch (Exception)
            {
                return list.ToArray();
            }
            return list.ToArray();

        }      
    }
}
