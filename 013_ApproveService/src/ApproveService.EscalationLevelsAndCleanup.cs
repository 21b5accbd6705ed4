/*
 * Provides service operations on the ApproveService class. Nearly every method opens its own ODBC
 * connection from the `_sysContext` connection strings, does one database task, and writes a
 * fixed-width progress line to the console. The escalation methods create and update notify
 * actions through `NotifyEscalationAction` and `EscalationActionCollection`, and read or change
 * escalation levels through an `EscalationLevelCollection`. For Edit and Delete, that collection
 * is first loaded with the workflow's levels. Other methods read SMTP settings and user display
 * strings, write workflow history entries, read a job's completeness-check flag, delete tracking
 * records and DMS job data for a client and office, resolve an external invitee's job from a
 * deep-link ID, and delete a document page. None of these methods writes a field, and only
 * `DeleteByMandant` keeps working after it returns, on a background task.
 */
using Types;
using Types.Escalation;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using System.ServiceModel;
using Ionic.Zip;
using System.Diagnostics;
using UAManagement.FENSAREX;
using UAManagement.Fibu;
using UAManagement.Logging;
using Dralalio;
using Dralalio.Context;
using Dralalio.UACommonUD;
using UAManagement;
using Dralalio.ControlRoom;
using common_cs;
using UAManagement.Server;


namespace ApproveService
{
    public partial class ApproveService : IApproveService
    {
        /// <summary>
        ///     Erstellt ein <see cref="NotifyEscalationAction"/>.
        /// </summary>
        /// <param name="sBeschreibung">Beschreibung.</param>
        /// <param name="data"><see cref="NotifyEscalationData"/> für die neue <see cref="NotifyEscalationAction"/>.</param>
        /// <returns>Neue <see cref="NotifyEscalationAction"/> oder NULL.</returns>
        public NotifyEscalationAction WFD_EscalationNotify_Create(string sBeschreibung, NotifyEscalationData data)
        {
            // Logs the call with every field of `data`. Because `data` is dereferenced here, a
            // null `data` throws `NullReferenceException` before any connection is opened.
            PrintInfo(new StackTrace(), "\n\tBeschreibung : " + sBeschreibung, "\n\tFrom : " + data.From, "\n\tFromSendType : " + data.FromReceiveTyp, "\n\tTO : " + data.To, "\n\tToSendType : " + data.ToReceiveTyp,
                 "\n\tCC : " + data.CC, "\n\tCCSendType : " + data.CCReceiveTyp, "\n\tIncludeWfData : " + Convert.ToString(data.IncludeWFData), "\n\tStandard SMTP : " + Convert.ToString(data.UseStandardSMTP),
                 "\n\tSubject : " + data.Subject, "\n\tMessage : " + data.Message
                 );

            // The typed null cast lets `var` infer `NotifyEscalationAction`. The variable stays
            // null only when Create returns null.
            var NewNotifyAction = (NotifyEscalationAction)null;

            var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            // Create receives this open connection for its database work, and the method closes
            // the connection after Create returns.
            conn.Open();

            // The `{0, -30}` format left-aligns the step name in 30 columns, and the following
            // WriteLine right-aligns the status in 5 columns on the same line. For example,
            // "Create NotifyEscalationAction" has 29 characters, so the line reads the name, one
            // pad space, then "   OK".
            Console.Write("{0, -30}", "Create NotifyEscalationAction");

            // The second argument is fixed to true here. `CreateEx` fills the same position from
            // `bIncludePostBackWF`, which the update methods store as `IncludePostBackWorkflows`.
            NewNotifyAction = NotifyEscalationAction.Create(sBeschreibung, true, false, false, data, conn);

            // A null result means Create produced no action. The console shows Failed and the
            // caller receives null without any error text.
            if (NewNotifyAction != null)
            {
                Console.WriteLine("{0, 5}", "OK");
            }
            else
            {
                Console.WriteLine("{0, 5}", "Failed");
            }

            conn.Close();

            return NewNotifyAction;
        }

        /// <summary>
        ///     Erstelle ein <see cref="NotifyEscalationAction"/>.
        /// </summary>
        /// <param name="sBeschreibung">Beschreibung.</param>
        /// <param name="data"><see cref="NotifyEscalationData"/> für die neue <see cref="NotifyEscalationAction"/>.</param>
        /// <returns>Neue <see cref="NotifyEscalationAction"/>.</returns>
        public NotifyEscalationAction WFD_EscalationNotify_CreateEx(string sBeschreibung, bool bIncludePostBackWF, NotifyEscalationData data)
        {
            // Logs the same fields as `WFD_EscalationNotify_Create`. The `bIncludePostBackWF` flag
            // is not part of the log line.
            PrintInfo(new StackTrace(), "\n\tBeschreibung : " + sBeschreibung, "\n\tFrom : " + data.From, "\n\tFromSendType : " + data.FromReceiveTyp, "\n\tTO : " + data.To, "\n\tToSendType : " + data.ToReceiveTyp,
                 "\n\tCC : " + data.CC, "\n\tCCSendType : " + data.CCReceiveTyp, "\n\tIncludeWfData : " + Convert.ToString(data.IncludeWFData), "\n\tStandard SMTP : " + Convert.ToString(data.UseStandardSMTP),
                 "\n\tSubject : " + data.Subject, "\n\tMessage : " + data.Message
                 );

            var NewNotifyAction = (NotifyEscalationAction)null;

            var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            conn.Open();

            Console.Write("{0, -30}", "Create NotifyEscalationAction");

            // Differs from `WFD_EscalationNotify_Create` only in passing the caller's
            // `bIncludePostBackWF` instead of the fixed true.
            NewNotifyAction = NotifyEscalationAction.Create(sBeschreibung, bIncludePostBackWF, false, false, data, conn);

            if (NewNotifyAction != null)
            {
                Console.WriteLine("{0, 5}", "OK");
            }
            else
            {
                Console.WriteLine("{0, 5}", "Failed");
            }

            conn.Close();

            return NewNotifyAction;
        }

        /// <summary>
        ///     Aktualisiere ein <see cref="NotifyEscalationAction"/>.
        /// </summary>
        /// <param name="sEscalationId">Id von <see cref="NotifyEscalationAction"/>, welche aktualisiert werden soll.</param>
        /// <param name="sBeschreibung">Beschreibung.</param>
        /// <param name="data"><see cref="NotifyEscalationData"/> der <see cref="NotifyEscalationAction"/>, welche aktualisiert werden soll.</param>
        /// <returns>Aktualisierte <see cref="NotifyEscalationAction"/> oder NULL.</returns>
        public Types.Escalation.NotifyEscalationAction WFD_EscalationNotify_UpdateEx(string sEscalationId, string sBeschreibung, bool bIncludePostBackWF, Types.Escalation.NotifyEscalationData data)
        {
            // Only the id and description are logged, not the new notify data.
            PrintInfo(new StackTrace(), "\n\tEscalationId : " + sEscalationId, "\n\tDescription : " + sBeschreibung);

            var ExistingNotifyEscalationAction = (NotifyEscalationAction)null;

            var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            conn.Open();

            Console.Write("{0, -30}", "EscalationAction GetById");

            // GetById returns the base `EscalationAction` type. When it returns null, the method
            // prints Failed, saves nothing and returns null.
            var EscalationAction = EscalationActionCollection.GetById(sEscalationId, conn);

            if (EscalationAction != null)
            {
                Console.WriteLine("{0, 5}", "OK");

                // The `as` cast yields null when the action with this id is not a
                // `NotifyEscalationAction`, and the property assignments below then throw. Callers
                // must therefore pass the id of a notify action.
                ExistingNotifyEscalationAction = EscalationAction as NotifyEscalationAction;

                Console.Write("{0, -30}", "Update EscalationAction");

                // All three properties are replaced on the loaded object before Save writes it.
                // The same object is returned even when Save fails, so a non-null return does not
                // prove the change was stored.
                ExistingNotifyEscalationAction.Data = data;
                ExistingNotifyEscalationAction.Description = sBeschreibung;
                ExistingNotifyEscalationAction.IncludePostBackWorkflows = bIncludePostBackWF;

                // Save returns a `BoolResult`, and only its Result flag picks the console text.
                // Its error detail is not passed on to the caller.
                if (ExistingNotifyEscalationAction.Save(conn).Result)
                {
                    Console.WriteLine("{0, 5}", "OK");
                }
                else
                {
                    Console.WriteLine("{0, 5}", "Failed");
                }
            }
            else
            {
                Console.WriteLine("{0, 5}", "Failed");
            }

            conn.Close();

            return ExistingNotifyEscalationAction;
        }

        /// <summary>
        ///     Aktualisiere ein <see cref="NotifyEscalationAction"/>.
        /// </summary>
        /// <param name="sEscalationId">Id von <see cref="NotifyEscalationAction"/>, welche aktualisiert werden soll.</param>
        /// <param name="sBeschreibung">Beschreibung.</param>
        /// <param name="data"><see cref="NotifyEscalationData"/> der <see cref="NotifyEscalationAction"/>, welche aktualisiert werden soll.</param>
        /// <returns>Aktualisierte <see cref="NotifyEscalationAction"/> oder NULL.</returns>
        public Types.Escalation.NotifyEscalationAction WFD_EscalationNotify_Update(string sEscalationId, string sBeschreibung, Types.Escalation.NotifyEscalationData data)
        {
            // Same flow as `WFD_EscalationNotify_UpdateEx`, but it does not touch
            // `IncludePostBackWorkflows`.
            PrintInfo(new StackTrace(), "\n\tEscalationId : " + sEscalationId, "\n\tDescription : " + sBeschreibung);

            var ExistingNotifyEscalationAction = (NotifyEscalationAction)null;

            var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            conn.Open();

            Console.Write("{0, -30}", "EscalationAction GetById");

            var EscalationAction = EscalationActionCollection.GetById(sEscalationId, conn);

            if (EscalationAction != null)
            {
                Console.WriteLine("{0, 5}", "OK");

                ExistingNotifyEscalationAction = EscalationAction as NotifyEscalationAction;

                Console.Write("{0, -30}", "Update EscalationAction");

                ExistingNotifyEscalationAction.Data = data;
                // `IncludePostBackWorkflows` keeps the value GetById loaded, so the flag is saved
                // back unchanged.
                ExistingNotifyEscalationAction.Description = sBeschreibung;

                if (ExistingNotifyEscalationAction.Save(conn).Result)
                {
                    Console.WriteLine("{0, 5}", "OK");
                }
                else
                {
                    Console.WriteLine("{0, 5}", "Failed");
                }
            }
            else
            {
                Console.WriteLine("{0, 5}", "Failed");
            }

            conn.Close();

            return ExistingNotifyEscalationAction;
        }

        /// <summary>
        ///     Lade alle <see cref="Escalationlevel"/>.
        /// </summary>
        /// <param name="sWorkflowId">WorkflowId des <see cref="Escalationlevel"/>.</param>
        /// <returns><see cref="EscalationLevelCollection"/> mit allen <see cref="Escalationlevel"/>.</returns>
        public EscalationLevelCollection WFD_EscalationLevelCollection_Get(string sWorkflowId)
        {
            PrintInfo(new StackTrace(), "\n\tWorkflowId : " + sWorkflowId);


            var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            conn.Open();

            // Starts empty and is filled by Load for the given workflow id.
            var EscalationLevels = new EscalationLevelCollection();

            Console.Write("{0, -30}", "Load EscalationLevelCollection");

            // Load's success only chooses the console text. The collection is returned either way,
            // so the return value carries no success flag for the caller.
            if (EscalationLevels.Load(sWorkflowId, conn).Result)
            {
                Console.WriteLine("{0, 5}", "OK");
            }
            else
            {
                Console.WriteLine("{0, 5}", "Failed");
            }

            conn.Close();

            return EscalationLevels;
        }

        /// <summary>
        ///     Füge einen neuen <see cref="Escalationlevel"/> in die Datenbank ein und gebe diesen zurück.
        /// </summary>
        /// <param name="data"><see cref="EscalationlevelData"/> der neuen <see cref="Escalationlevel"/>.</param>
        /// <param name="es">Array aller <see cref="EscalationAction"/> der neuen <see cref="Escalationlevel"/>.</param>
        /// <returns>Neuer <see cref="Escalationlevel"/>.</returns>
        public Escalationlevel WFD_EscalationLevel_Add(EscalationlevelData data, EscalationAction[] es)
        {
            // Logs the level's workflow id, level number, description and tick count before the
            // insert.
            PrintInfo(new StackTrace(), "\n\tWorkflowId : " + data.WFID, "\n\tEscalationLevel : " + data.ESCALATIONLEVEL, "\n\tDescription : " + data.DESCRIPTION, "\n\tEscalationTicks : " + data.ESCALATIONTICKS);

            // The using block disposes the connection on every path, including the early return of
            // the new level inside the block.
            using (var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();

                var EscalationLevels = new EscalationLevelCollection();

                Console.Write("{0, -30}", "EscalationLevel.AddNew");

                // AddNew receives the level data, its actions and the open connection, and returns
                // the created `Escalationlevel` or null. The collection is not loaded first here,
                // whereas Edit and Delete load the workflow's levels before acting.
                var result = EscalationLevels.AddNew(data, es, conn);

                if (result != null)
                {
                    Console.WriteLine("{0, 5}", "OK");
                    return result;
                }
                
                Console.WriteLine("{0, 5}", "Failed");
            }

            // Reached only when AddNew returned null. The connection has already been disposed by
            // the using block.
            return null;
        }

        /// <summary>
        ///     Bearbeite einen bereits bestehenden <see cref="Escalationlevel"/>.
        /// </summary>
        /// <param name="data"><see cref="EscalationlevelData"/> des zu bearbeitenden <see cref="Escalationlevel"/>.</param>
        /// <param name="es">Array der zu bearbeitenden <see cref="EscalationAction"/> des <see cref="Escalationlevel"/>.</param>
        /// <returns>Ist das Bearbeiten erfolgreich abgeschlossen.</returns>
        public BoolResult WFD_EscalationLevel_Edit(EscalationlevelData data, EscalationAction[] es)
        {
            PrintInfo(new StackTrace(), "\n\tWorkflowId : " + data.WFID, "\n\tEscalationLevel : " + data.ESCALATIONLEVEL, "\n\tDescription : " + data.DESCRIPTION, "\n\tEscalationTicks : " + data.ESCALATIONTICKS);
            
            var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            conn.Open();

            var EscalationLevels = new EscalationLevelCollection();

            // Fills the collection with the levels stored for `data.WFID`, and Edit then works on
            // this loaded collection. Load's `BoolResult` is discarded, so a failed load shows
            // only through Edit's result.
            EscalationLevels.Load(data.WFID, conn);

            Console.Write("{0, -30}", "EscalationLevel.Edit");

            // Edit's `BoolResult` is returned unchanged, so the caller gets its Result flag and
            // any Error it carries.
            var result = EscalationLevels.Edit(data, es, conn);

            if (result.Result)
            {
                Console.WriteLine("{0, 5}", "OK");
            }
            else
            {
                Console.WriteLine("{0, 5}", "Failed");
            }

            conn.Close();

            return result;
        }

        /// <summary>
        ///     Lösche eine <see cref="Escalationlevel"/>.
        /// </summary>
        /// <param name="data"><see cref="EscalationlevelData"/> der zu löschenden <see cref="Escalationlevel"/>.</param>
        /// <returns>Ist das Löschen der <see cref="Escalationlevel"/> erfolgreich ausgeführt worden.</returns>
        public BoolResult WFD_EscalationLevel_Delete(EscalationlevelData data)
        {
            PrintInfo(new StackTrace(), "\n\tEscalationLevelId : " + data.ID, "\n\tWorkflowId : " + data.ESCALATIONLEVEL, "\n\tDescription : " + data.DESCRIPTION);

            var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            conn.Open();

            var EscalationLevels = new EscalationLevelCollection();

            Console.Write("{0, -30}", "Get EscalationLevel FromId");

            // Loads every level of `data.WFID` so the one to delete can be picked by ID. This load
            // result in `b` is overwritten by Delete's result below.
            BoolResult b = EscalationLevels.Load(data.WFID, conn);

            // Matches the level by `data.ID` among the loaded levels only. FirstOrDefault gives
            // null when no loaded level has that ID, for example when `data.WFID` names a
            // different workflow than the one the level belongs to.
            var escalationLevelToDelete = EscalationLevels.Escalationlevels.Where(c => c.Data.ID.Equals(data.ID)).FirstOrDefault();

            // A missing level is only reported on the console. The method still goes on to call
            // Delete with the null value, and the outcome then rests on Delete.
            if (escalationLevelToDelete != null)
            {
                Console.WriteLine("{0, 5}", "OK");
            }
            else
            {
                Console.WriteLine("{0, 5}", "Failed");
            }

            Console.Write("{0, -30}", "Delete EscalationLevel");

            b = EscalationLevels.Delete(escalationLevelToDelete, conn);

            // Prints the Boolean itself rather than OK or Failed. Right-aligned in 5 columns, that
            // gives " True" or "False".
            Console.WriteLine("{0, 5}", b.Result);

            conn.Close();

            return b;
        }

        /// <summary>
        ///     Lade die nächste Eskalationsstufe.
        /// </summary>
        /// <param name="sWorkflowId">WorkflowId der letzten <see cref="Escalationlevel"/>.</param>
        /// <returns>Nächste Eskalations-Stufe.</returns>
        public int WFD_EscalationLevel_GetNextEscalationLevel(string sWorkflowId)
        {
            PrintInfo(new StackTrace());

            var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            conn.Open();

            Console.Write("{0, -30}", "GetNextEscalationLevel");

            // The static helper gets the workflow id and the open connection. Its number is
            // printed and returned unchanged, and this method has no error path of its own.
            var nextEscalationLevel = Escalationlevel.GetNextEscalationLevel(sWorkflowId, conn);

            Console.WriteLine("{0, 5}", nextEscalationLevel);

            conn.Close();

            return nextEscalationLevel;
        }

        /// <summary>
        ///     Lade die <see cref="SMTPSettingsInfo"/> aus der Datenbank.
        /// </summary>
        /// <returns>Geladene <see cref="SMTPSettingsInfo"/>.</returns>
        public SMTPSettingsInfo GetSMTPSettingsInfo()
        {
            PrintInfo(new StackTrace());

            var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            conn.Open();

            Console.Write("{0, -30}", "Get SMTPSettingsInfo");

            // GetInfo can return null, which is printed as "Not Exists" and passed to the caller
            // as null.
            var info = SMTPSettings.GetInfo(conn);

            if (info == null)
            {
                Console.WriteLine("{0, 5}", "Not Exists");
            }
            else
            {
                Console.WriteLine("{0, 5}", "Exists");
            }

            conn.Close();

            return info;
        }

        /// <summary>
        /// Lade die kombinierten Benutzerdaten aus der Datenbank.
        /// </summary>
        /// <param name="sKuerzel">Kürzel des Benutzers.</param>
        /// <returns>Kombinierte Benutzerdaten.</returns>
        public string GetCombinedUserString(string sKuerzel)
        {
            PrintInfo(new StackTrace());

            // Starts as an empty string so that any failed lookup or exception returns "" instead
            // of null.
            string sUserCombined = string.Empty;
            var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            try
            {
                conn.Open();

                var actUser = User.GetById(sKuerzel, conn);
                // An Error of null marks a successful lookup. For an unknown abbreviation or a
                // failed lookup, the empty string is returned, so the two cases look the same to
                // the caller.
                if (actUser.Error == null)
                {
                    // Appending to the empty start string is the same as assigning
                    // `CombinedUserString`.
                    sUserCombined += actUser.CombinedUserString;
                }
            }
            catch (Exception)
            {
                
            }
            finally
            {
                // Runs whether Open, GetById or the property access threw. Exceptions inside the
                // try block are discarded, so the caller only ever sees the string.
                conn.Close();
            }

            return sUserCombined;
        }

        /// <summary>
        /// Den das History Entry für einen Eintrag
        /// </summary>
        public StringResult AddHistoryEntry(string sWFInstanceId, string sKuerzel, string sText)
        {
            // Only the instance id and abbreviation are logged, not the history text.
            PrintInfo(new StackTrace(), "WFInstanceId : " + sWFInstanceId, "Kuerzel : " + sKuerzel);
            // Creating the entry is left entirely to `WorkflowHistory.Create`, which gets the
            // shared `_sysContext`. Its `StringResult` is passed straight through.
            return WorkflowHistory.Create(sWFInstanceId, sKuerzel, sText, _sysContext);
        }


        /// <summary>
        /// Kritische Fehler in den Eventlog schreiben.
        /// </summary>
        /// <param name="sError">Fehlertext</param>
        private void ReportCriticalError(string sError)
        {
            try
            {
                // Wraps the text in a new Exception because `ToEventLog` takes an exception, and
                // writes it to the event log as an Error entry under `EventLogSource`.
                CHelpers.ToEventLog(EventLogSource, new Exception(sError), EventLogEntryType.Error);
            }
            catch (Exception setex)
            {
                // If writing the event log throws, both the original text and the event-log
                // exception go to the `WorkflowServer` log instead. This catch keeps the method
                // from throwing, which matters because `DeleteByMandant` calls it from a task
                // continuation.
                LogPool.Get(ProductName.WorkflowServer).WriteLogEntry(LogEntryType.Error, $"Fehler beim Report des Fehlers {sError} in den Eventlog. \nDetails : {setex}");
            }
        }

        /// <summary>
        /// Ermittle aus den Jobs, ob die Prüfung der Vollständigkeit aktiviert wurde. Findet die Prüfung statt, wenn der Workflow erstellt wird.
        /// </summary>
        /// <param name="sWFInstanceID">InstanzID des Workflows</param>
        /// <returns>True / False - Prüfung der Vollständigkeit</returns>
        public BoolResult IsWEPruefungActivated(string sWFInstanceID)
        {
            // The flag is found in two steps: the job ID gives `WF_ID` in `SYS_DMS_JOBS`, and that
            // `WF_ID` is looked up as `SYS_ID` in `WFPOOL` to read `WE_PRUEFUNG`.
            string sWF_ID = string.Empty;
            bool bReferenceCheckEnabled = false;

            try
            {
                using (var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();

                    // ODBC binds `?` placeholders by position, so the empty parameter name does
                    // not matter and the order of AddWithValue calls does.
                    OdbcCommand odbcCiommand = new OdbcCommand("select WF_ID from SYS_DMS_JOBS where ID = ?", conn);
                    odbcCiommand.Parameters.AddWithValue("", sWFInstanceID);

                    using (OdbcDataReader dr = odbcCiommand.ExecuteReader())
                    {
                        // If several rows match, the last one wins. If none match, `sWF_ID` stays
                        // empty and the second query runs with an empty id.
                        while (dr.Read())
                        {
                            sWF_ID = dr["WF_ID"].ToString();
                        }
                    }



                    OdbcCommand odbcCiommand2 = new OdbcCommand("select WE_PRUEFUNG from WFPOOL where SYS_ID = ?", conn);
                    odbcCiommand2.Parameters.AddWithValue("", sWF_ID);

                    using (OdbcDataReader drRRR = odbcCiommand2.ExecuteReader())
                    {
                        while (drRRR.Read())
                        {
                            // The cast requires the column to arrive as a 32-bit integer. A DBNull
                            // or another type throws `InvalidCastException`, which the catch below
                            // turns into false. A value of 1 gives true and any other integer
                            // gives false.
                            bReferenceCheckEnabled = (int)drRRR["WE_PRUEFUNG"] == 1 ? true : false;
                        }
                    }
                }
                // Also reached when `WFPOOL` has no matching row, giving false with no error text.
                return new BoolResult(bReferenceCheckEnabled);
            }
            catch (Exception exc)
            {
                // Any exception gives Result false plus the exception text. Callers must therefore
                // check Error to tell "check disabled" from "lookup failed".
                return new BoolResult(false, exc.ToString());
            }

        }

        /// <summary>
        /// Die InternalServerVersion für den WorkflowServer zurückgeben
        /// </summary>
        /// <returns>Version des WorkflowServer</returns>
        public Version GetInternalVersion()
        {
            // Returns the static `WorkflowServerVersion` without database access or logging.
            return InternalServerVersions.WorkflowServerVersion;
        }

        /// <summary>
        /// Removes workflow tracking data for one client and office. The instance ids of archived
        /// workflows are read from `SYS_WF_ARC` on the UD database, and their rows are then deleted
        /// from four tracking tables on the UADMS database.
        /// </summary>
        public BoolResult DeleteTrackingRecords(int nMandNr, int nKanzlei)
        {
            PrintInfo(new StackTrace(), "  MandNr: " + nMandNr, "- Kanzlei: " + nKanzlei);

            // Starts as success, and only the catch block sets it to false. A client with no
            // archived workflows therefore also returns true.
            var result = new BoolResult(true);
            var lstWFInstanceIds = new List<string>();

            try
            {
                string sIds;
                // This first connection is disposed before the delete connection is opened, so the
                // two databases are never held open at the same time.
                using (var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();

                    // select all Workflows with nMandNr and nKanzlei
                    var cmd = new OdbcCommand("select WF_INSTANCEID from SYS_WF_ARC where MANDNR = ? and KANZLEI = ? ", conn);
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);

                    using (OdbcDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            lstWFInstanceIds.Add(dr["WF_INSTANCEID"].ToString());
                        }
                    }
                }
                // Builds a quoted, comma-separated id list with single quotes doubled. For
                // example, ids A1 and B'2 become "'A1','B''2',", which becomes "'A1','B''2'" after
                // trimming.
                sIds = string.Empty;
                foreach (string s in lstWFInstanceIds)
                {
                    sIds += "'" + s.Replace("'", "''") + "',";
                }

                // With no ids, the method returns true before the UADMS database is touched. The
                // check comes after the loop, which then ran zero times.
                if (lstWFInstanceIds.Count == 0)
                    return result; //nothing to do

                // Removes only the trailing comma left by the loop.
                sIds = sIds.TrimEnd(',');

                // The deletes use `ConnStrUADMS`, a different connection string from the one used
                // for the id lookup.
                using (var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUADMS))
                {
                    conn.Open();

                    var cmd = new OdbcCommand("", conn);
                    // The four deletes run one after another without a transaction. If one throws,
                    // the earlier ones stay done, the later ones are skipped, and the catch
                    // returns false with the error.
                    cmd.CommandText = $"delete from SYS_TRACKING_RECORDS where WF_INSTANCE_ID in ({sIds})";
                    cmd.ExecuteNonQuery();

                    cmd = new OdbcCommand("", conn);
                    cmd.CommandText = $"delete from SYS_TRACKING_RECORD_VALUES where WF_INSTANCE_ID in ({sIds})";
                    cmd.ExecuteNonQuery();

                    cmd = new OdbcCommand("", conn);
                    cmd.CommandText = $"delete from SYS_ARC_TRACKING_RECORDS where WF_INSTANCE_ID in ({sIds})";
                    cmd.ExecuteNonQuery();

                    cmd = new OdbcCommand("", conn);
                    cmd.CommandText = $"delete from SYS_ARC_TRACKING_RECORD_VALUES where WF_INSTANCE_ID in ({sIds})";
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception exc)
            {
                // Changes the same result object created at the start, so the caller gets false
                // plus the error.
                result.Result = false;
                result.Error = new CManageError("Fehler beim Löschen der Workflow-Tracking-Records.\nDetails: " + exc);
            }
            return result;
        }

        /// <summary>
        /// Löschen der Workflows, des Scan-Ordners und der zugehörigen Dateien anhand der Mandantennummer
        /// </summary>
        /// <param name="nMandNr">Die Mandantennummer für welche die Daten gelöscht werden sollen.</param>
        /// <param name="nKanzlei">Die Kanzlei-ID für die die Daten gelöscht werden sollen .</param>
        public BoolResult DeleteByMandant(int nMandNr, int nKanzlei)
        {
            // Logs the client number and office before any database access. Exceptions from this
            // first synchronous query are not caught and reach the caller.
            PrintInfo(new StackTrace(), "  MandNr: " + nMandNr, "- Kanzlei: " + nKanzlei);
            var lstInstanceIds = new List<string>();

            using (var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                // Selects only completed DMS jobs of this client and office. Their IDs are the
                // instances passed to `KillRunningInstance` below.
                OdbcCommand odbcCommand = new OdbcCommand("select * FROM SYS_DMS_JOBS where MANDNR=? and KANZLEI=? and  SERVERTYP=? and STATUS=?", conn);
                odbcCommand.Parameters.AddWithValue("", nMandNr);
                odbcCommand.Parameters.AddWithValue("", nKanzlei);
                odbcCommand.Parameters.AddWithValue("", (int)UniarchModul.modDMS);
                odbcCommand.Parameters.AddWithValue("", (int)JobStatus.Completed);

                using (OdbcDataReader dr = odbcCommand.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        // Only the ID column of the selected rows is used.
                        lstInstanceIds.Add(dr["ID"].ToString());
                    }
                }
            }

            // The remaining work runs on a background task, and the method returns true right
            // after starting it. That true only means the job list was read, and any failure
            // inside the task is reported through `ReportCriticalError` by the OnlyOnFaulted
            // continuation.
            Task.Factory.StartNew(() =>
            {
                foreach (string instanceId in lstInstanceIds)
                {
                    try
                    {
                        // Each instance is handled on its own, and its exception is discarded so
                        // that one failing instance does not stop the others.
                        KillRunningInstance(instanceId, "SU");

                    }
                    catch (Exception) { }
                }

                // Maps each job's `FolderID` to its `SOURCEMODUL`. A duplicate `FolderID` makes
                // Dictionary.Add throw `ArgumentException`, which faults the task before any
                // folder is deleted and triggers the error report.
                var aFoldersWithId = new Dictionary<string, int>();

                using (var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();

                    // This query has no status filter, so folders of jobs in every status are
                    // collected, not just the completed ones killed above.
                    OdbcCommand odbcCommand = new OdbcCommand("select * FROM SYS_DMS_JOBS where MANDNR=? and KANZLEI=? and  SERVERTYP=?", conn);
                    odbcCommand.Parameters.AddWithValue("", nMandNr);
                    odbcCommand.Parameters.AddWithValue("", nKanzlei);
                    odbcCommand.Parameters.AddWithValue("", (int)UniarchModul.modDMS);

                    using (OdbcDataReader dr = odbcCommand.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            int iSourceModul = 0;
                            // TryParse leaves 0 when `SOURCEMODUL` is empty or not a number, so no
                            // row is skipped for a bad value.
                            int.TryParse(dr["SOURCEMODUL"].ToString(), out iSourceModul);
                            aFoldersWithId.Add(dr["FolderID"].ToString(), iSourceModul);
                        }
                    }

                    CSystemStackManager stackmanager = null;


                    foreach (KeyValuePair<string, int> kvp in aFoldersWithId)
                    {
                        // A new stack manager is built for every folder with the same fixed
                        // arguments and `modAutomaticProcess`, replacing the previous one.
                        stackmanager = new CSystemStackManager(_sysContext, "5973916284575656", UniarchModul.modAutomaticProcess);

                        // When no stack is returned, that folder is skipped. Its job row is still
                        // removed by the final delete, which is not limited to the processed
                        // folders.
                        var stack = stackmanager.GetWebSystemStack(_sysContext, "TORDALIO");
                        if (stack == null)
                        {
                            Console.WriteLine("{0, 5}", "Failed");
                            continue;
                        }

                        Console.WriteLine("{0, 5}", "OK");

                        // The stack is added, flagged as structure-loaded and made the active
                        // stack before the folder is reloaded through it.
                        stackmanager.Add(stack, true);
                        stack.IsStructLoaded = true;
                        stackmanager.ActiveStackUid = stack.Guid;

                        // A null folder means nothing is loaded for this `FolderID`, so nothing is
                        // deleted for it.
                        var folder = stack.ReloadFolderFromDB(kvp.Key);
                        if (folder != null)
                        {
                            // Each document in the folder has its read-only flag, lock state and
                            // fixed state cleared before the folder is deleted with the outer
                            // connection.
                            foreach (CCapUDDocument file in folder.ItemCollection)
                            {
                                file.ReadOnly = false;
                                file.GesperrtStatus = EditingState.UNLOCKED;
                                file.SetDocFix(false);
                            }

                            folder.Delete(conn);
                        }
                    }

                    // Runs after the folder loop has finished. It removes every DMS job row of
                    // this client and office on the same connection, including rows whose folder
                    // was skipped.
                    OdbcCommand odbcCommand2 = new OdbcCommand("delete FROM SYS_DMS_JOBS where MANDNR=? and KANZLEI=? and  SERVERTYP=? ", conn);
                    odbcCommand2.Parameters.AddWithValue("", nMandNr);
                    odbcCommand2.Parameters.AddWithValue("", nKanzlei);
                    odbcCommand2.Parameters.AddWithValue("", (int)UniarchModul.modDMS);

                    odbcCommand2.ExecuteNonQuery();
                }
            }).ContinueWith(t => ReportCriticalError($"Fehler beim Löschen der Daten für MandNr {nMandNr}, Kanzlei {nKanzlei}.\nDetails : {t.Exception}"), TaskContinuationOptions.OnlyOnFaulted);



            // Always returns true once the first query has succeeded, because the background
            // outcome is only reported through the event log.
            return new BoolResult(true);
        }

        /// <summary>
        /// Beim Workflow eingeladener Benutzer holt die Daten zum Workflow anhand der gegebenen DeepLinkId.
        /// </summary>
        /// <param name="sDeepLinkID">DeepLinkId</param>
        /// <returns><see cref="CJobInfo"/> - Informationen zum einzuladenen Job</returns>
        public CJobInfo GetInvitedJobInfoFromDeepLinkId(string sDeepLinkID)
        {
            PrintInfo(new StackTrace(), "  DeepLinkId: " + sDeepLinkID);

            using (var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();

                string sWorkflowId = string.Empty;
                string sKuerzel = string.Empty;

                OdbcCommand odbcCommand = new OdbcCommand("", conn);
                // The deep-link ID is matched against `PUBLISH_ID`, and the first matching row
                // gives the workflow instance id and the external user id. Without a row, both
                // stay empty and the next query runs with empty ids.
                odbcCommand.CommandText = "select WORKFLOW_ID, PUBLISH_ID, EXTERN_WORKFLOW_USER_ID from LINKED_EXTERN_USER_TO_WORKFLOW where PUBLISH_ID=?";
                odbcCommand.Parameters.AddWithValue("", sDeepLinkID);

                using (OdbcDataReader dr = odbcCommand.ExecuteReader())
                {
                    // Lade die Infos zum Workflow
                    if (dr.Read())
                    {
                        sWorkflowId = dr["WORKFLOW_ID"].ToString();
                        sKuerzel = dr["EXTERN_WORKFLOW_USER_ID"].ToString();
                    }
                }

                CJobInfo jobInfo = null;

                odbcCommand = new OdbcCommand("", conn);

                // The LEFT JOINs keep the invited-user row even without a matching job or pool
                // entry. A missing job makes `ERSTELLT` DBNull, the DateTime cast then throws, and
                // the catch below returns whatever `jobInfo` held before, null on the first row.
                odbcCommand.CommandText = "SELECT distinct WFINVITEDUSER.WF_INSTANCEID, WFINVITEDUSER.KUERZEL, WFINVITEDUSER.WF_ID, WFINVITEDUSER.TIME_STAMP, WFINVITEDUSER.MODUL, \r\n       WFPOOL.NAME, WFINVITEDUSER.VON, WFINVITEDUSER.DOCID,WFINVITEDUSER.HEADER , WFINVITEDUSER.LOCKED, WFINVITEDUSER.EDITOR, SYS_DMS_JOBS.Erstellt\r\nFROM WFINVITEDUSER\r\nLEFT JOIN SYS_DMS_JOBS ON SYS_DMS_JOBS.ID = WFINVITEDUSER.WF_INSTANCEID\r\nLEFT JOIN WFPOOL\r\nON WFINVITEDUSER.WF_ID = WFPOOL.SYS_ID\r\nwhere WFINVITEDUSER.WF_INSTANCEID=? and WFINVITEDUSER.KUERZEL=?";
                odbcCommand.Parameters.AddWithValue("", sWorkflowId);
                // External invitees are stored with an "E:" prefix on the abbreviation, so an
                // external id 42 is searched as "E:42".
                odbcCommand.Parameters.AddWithValue("", "E:" + sKuerzel);

                try
                {
                    // Lade die Infos zum Workflow
                    using (OdbcDataReader dr = odbcCommand.ExecuteReader())
                    {
                        // If several rows match, each one replaces `jobInfo`, so the last row read
                        // is kept.
                        while (dr.Read())
                        {
                            jobInfo = new CJobInfo
                            {
                                WF_INSTANCEID = dr["WF_INSTANCEID"].ToString(),
                                WF_ID = dr["WF_ID"].ToString(),
                                Kuerzel = dr["KUERZEL"].ToString(),
                                Modul = (int)dr["MODUL"],
                                Time_Stamp = (DateTime)dr["ERSTELLT"],
                                Name = dr["NAME"].ToString(),
                                ABSENDER = dr["VON"].ToString(),
                                DocID = dr["DOCID"].ToString(),
                                Header = dr["HEADER"].ToString(),
                                IsGruppe = dr["KUERZEL"].ToString().Contains("G:"),
                                IsLocked = ((int) dr["LOCKED"] != 0),
                                Bearbeiter = dr["EDITOR"].ToString()
                            };
                        }
                    }

                    // Returns null when no invited-user row matched. This return sits inside the
                    // try, but still leaves the using block, which disposes the connection.
                    if (jobInfo == null)
                        return null;

                    var wfmanager = new WorkflowManager(_sysContext);

                    UserInfo user = User.GetById(jobInfo.ABSENDER, conn);
                    // The first element of the returned array is taken as the external user's name
                    // and gets the suffix " (Ext. Benutzer)".
                    string[] ExternUserInfo = WorkflowExternUser.GetExternUserDataFromDeepLinkID(sDeepLinkID, conn);
                    jobInfo.Kuerzelname = ExternUserInfo[0] + " (Ext. Benutzer)";
                   
                    // A failed sender lookup gives the placeholder "Unbekannter Benutzer" instead
                    // of an error.
                    if (user.Error != null)
                    {
                        jobInfo.Absendername = "Unbekannter Benutzer";
                    }
                    else
                    {
                        jobInfo.Absendername = user.CombinedUserString;
                    }
                    // The editor name is only resolved when `EDITOR` is set. Otherwise
                    // `BearbeiterName` stays at whatever `CJobInfo` starts with.
                    if (!string.IsNullOrEmpty(jobInfo.Bearbeiter))
                    {
                        UserInfo tmpUser = User.GetById(jobInfo.Bearbeiter, conn);
                        if (tmpUser.Error != null)
                        {
                            jobInfo.BearbeiterName = "Unbekannter Benutzer";
                        }
                        else
                        {
                            jobInfo.BearbeiterName = tmpUser.CombinedUserString;
                        }
                    }


                    // Loads the workflow definition through this service's own GetWorkflow and
                    // copies only its `ContainsUnides` flag.
                    CWFInfo FormerLoadWorkflowSpecific = this.GetWorkflow(jobInfo.WF_ID);
                    jobInfo.ContainsUnides = FormerLoadWorkflowSpecific.ContainsUnides;


                    // The command object is reused, so the old two parameters are cleared first.
                    // Otherwise they would bind to the single `?` of the new query.
                    odbcCommand.Parameters.Clear();
                    odbcCommand.CommandText = "select MANDNR, KANZLEI, BETRIEBNR from SYS_DMS_JOBS where ID=?";
                    odbcCommand.Parameters.AddWithValue("", jobInfo.WF_INSTANCEID);

                    // A value of -1 stands for "no job row found", because real values are only
                    // read from a matching row.
                    int mandnr = -1;
                    int kanzlei = -1;
                    int betriebnr = -1;

                    using (OdbcDataReader dr = odbcCommand.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            mandnr = (int) dr["MANDNR"];
                            kanzlei = (int) dr["KANZLEI"];
                            betriebnr = (int) dr["BETRIEBNR"];
                        }
                    }
                    jobInfo.MandNr = mandnr;
                    jobInfo.Kanzlei = kanzlei;
                    jobInfo.BetriebNr = betriebnr;
                    // Info1 is computed only when a job row was found. Otherwise the office and
                    // company numbers are reset to 0 while `MandNr` stays -1.
                    if (mandnr != -1)
                    {
                        jobInfo.Info1 = wfmanager.GetJobInfo1(jobInfo, conn);
                    }
                    else
                    {
                        jobInfo.MandNr = -1;
                        jobInfo.Kanzlei = 0;
                        jobInfo.BetriebNr = 0;
                    }
                }
                catch (Exception)
                {

                }
                // An exception after `jobInfo` was built returns it partly filled, for example
                // without `MandNr` or Info1. An exception before that returns null.
                return jobInfo;
            }

        }

        /// <summary>
        /// Löschen eines Dokumentes innerhalb des Workflows
        /// </summary>
        /// <param name="sKuerzel">Kürzel des Benutzers</param>
        /// <param name="sWorkflowId">Workflow- oder Job-ID</param>
        /// <param name="sPageID">PageID des Dokumentes (bezieht sich auf CUniCapObj.ImageIndex)</param>
        /// <returns><see cref="BoolResult"/> - Rückgabeobjekt für Funktionen, die Boolean -Ergebnisse liefern.</returns>
        public BoolResult DeleteFile(string sKuerzel, string sWorkflowId, string sPageID)
        {
            // Logs the workflow id and page id, but not the user abbreviation.
            PrintInfo(new StackTrace(), "\n\tWorkflowId  :  " + sWorkflowId, "  PageId :"+ sPageID);
            // Starts as success, and only a page that cannot be found sets it to false.
            BoolResult br = new BoolResult(true, "");
            string sFileName = string.Empty;

            // Löschen der Seite
            CPage p = CPage.GetFromId(_sysContext.Data.GetBaseSystemContext(), sPageID);

            if (p != null)
            {
                // The file name is read before Delete so that it can still be used in the history
                // text afterwards.
                sFileName = p.DocFile.Data.DATEINAME;
                // Delete's outcome is not checked, and it is called outside any try block, so an
                // exception from it reaches the caller before the history entry is written.
                p.Delete();
            }
            else
            {
                br.Result = false;
                br.Error = new CManageError("Fehler beim ermitteln des Seiten-Containers");
            }

            // History-Entry schreiben
            try
            {
                using (var conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();

                    // Falls back to the raw abbreviation when the user lookup returns null or an
                    // error.
                    string sUserCombined = sKuerzel;
                    var actUser = User.GetById(sKuerzel, conn);
                    if (actUser != null && actUser.Error == null)
                    {
                        sUserCombined = actUser.CombinedUserString;
                    }

                    // For a missing page, `sFileName` is still empty, so the text starts with "
                    // wurde von". For file a.pdf and user XY, it reads "a.pdf wurde von XY
                    // gelöscht".
                    string sText = $"{sFileName} wurde von {sUserCombined} gelöscht";
                    // The entry is written to the workflow's DMS history with type System, even
                    // when the page was not found.
                    CWFDataHelper.WriteDmsHistoryEntry(sWorkflowId, sText, WFHistoryEntryType.System, conn);
                }
            }
            catch (Exception)
            {
            }

  
            // Errors while writing the history entry are discarded, so `br` reflects only whether
            // the page was found.
            return br;
        }
    }
}
