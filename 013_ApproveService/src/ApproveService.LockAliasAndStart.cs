/*
 * Manages edit locks on workflow instances, forwards a workflow to another user or group, and
 * starts workflows by name, all through ODBC queries on the ConnStrUD connection string. Lock
 * checks and lock writes read LOCKED, EDITOR and LOCKEDTIMESTAMP from WFINVITEDUSER for each
 * comma-separated code, inside a lock on the Lock object, so threads locking that object cannot
 * interleave a check with an update. Forwarding needs a WFINVITEDUSER row whose EDITOR is the
 * forwarding code, as SetLockedState with bState true leaves it. It then clears that lock,
 * rewrites the codes in WFINVITEDUSER and WFSTEPS, records the alias in WFINVITED_ALIASES that
 * GetAlias later reads, and sends notification mails. Starting by name looks up the SYS_ID of the
 * highest WFPOOL revision and hands it to the start-by-id overloads.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Data.Odbc;
using System.Diagnostics;
using System.Activities;
using System.Activities.XamlIntegration;
using Ionic.Zip;
using System.Collections.Generic;

using Dralalio;
using Dralalio.Context;
using common_cs;
using System.IO;
using UAManagement;
using UAManagement.Logging;
using UAManagement.FENSAREX;
using UAManagement.Email;
using UAManagement.Constants;
using UAManagement.Helpers;
using UAManagement.WorkflowManagment;

using Types;
using Types.Helpers;
using System.Threading.Tasks;
using WELTADOR.Common;
using ActivityLib;
using Dralalio.Types;
using Dralalio.Helpers.Search;

namespace ApproveService
{
    public partial class ApproveService : IApproveService, WELTADOR.ServiceBase.IUniarchServiceBase, IDisposable
    {
        #region Workflow Lock Related Methods

        /// <summary>
        /// Reports whether sEditor may edit the instance for every code in sKennung, without
        /// writing anything. The call succeeds only if each code has a WFINVITEDUSER row that is
        /// either unlocked or locked by sEditor itself. Every failure, including a failed open, is
        /// caught and returned in result.Error rather than thrown. LockState is set to OK only when
        /// the whole loop finishes.
        /// </summary>
        public LockedResult GetLockedState(string sWFInstanceID, string sKennung, string sHeader, string sEditor)
        {
            this.PrintInfo(new StackTrace(), new string[] { "ID: " + sWFInstanceID, "Editor: " + sEditor });

            LockedResult result = new LockedResult(sWFInstanceID, sHeader, null);
            // The connection is not wrapped in using; the finally block below is what closes it on
            // every path.
            OdbcConnection uadbConn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            OdbcDataReader reader = null;

            try
            {
                try
                {
                    uadbConn.Open();
                }
                catch (Exception ex)
                {
                    // The original exception is replaced, so callers see only this fixed message
                    // in result.Error and LockState keeps its initial value.
                    throw new Exception("Fehler beim öffnen der Datenbank.");
                }

                // One command object is reused for every code; the parameters are cleared and
                // re-added on each pass.
                OdbcCommand command = new OdbcCommand("", uadbConn);

                List<string> liste = new List<string>();
                // Codes are split on commas with no trimming, so "AB,CD" yields AB and CD, while
                // "AB, CD" yields " CD", which must then match KUERZEL exactly. A null sKennung
                // throws here and ends up in result.Error.
                liste.AddRange(sKennung.Split(','));

                bool bRead = false;

                // The whole check loop runs under the lock, so a concurrent SetLockedState that
                // locks the same object cannot change a row between two checks of this call.
                lock (Lock)
                {
                    foreach (string kennung in liste)
                    {
                        // bRead is reset on every pass; otherwise a row found for an earlier code
                        // would hide a missing row for a later one.
                        bRead = false;
                        command.Parameters.Clear();
                        command.CommandText = "select LOCKED, EDITOR, LOCKEDTIMESTAMP from WFINVITEDUSER where WF_INSTANCEID=? and KUERZEL=?";
                        // ODBC binds the ? markers by position, so the parameter names are empty
                        // and the order of AddWithValue calls must match the order of the markers.
                        command.Parameters.AddWithValue(string.Empty, sWFInstanceID);
                        command.Parameters.AddWithValue(string.Empty, kennung);
                        reader = command.ExecuteReader();
                        string sCheckoutUser = string.Empty;
                        bool bCheckedOut = false;
                        // This initial value only shows up in the lock message when
                        // LOCKEDTIMESTAMP is NULL on a locked row.
                        DateTime? dLockTimeStamp = new DateTime(1900, 1, 1);
                        if (reader.Read())
                        {
                            sCheckoutUser = reader["EDITOR"].ToString();
                            // The unboxing cast needs LOCKED to come back as an int; any other
                            // type throws InvalidCastException, which is caught below and reported
                            // as the error.
                            bCheckedOut = ((int)reader["LOCKED"] == 1);
                            if (reader["LOCKEDTIMESTAMP"] != DBNull.Value)
                                dLockTimeStamp = (DateTime)reader["LOCKEDTIMESTAMP"];
                            bRead = true;
                        }
                        // The reader has to be closed before the same command runs again for the
                        // next code or User.GetById reuses the connection.
                        if (reader != null && !reader.IsClosed)
                            reader.Close();

                        // A missing row for any code means the caller's view of the invited users
                        // is out of date; the loop stops at the first such code.
                        if (!bRead)
                        {
                            result.LockState = LockedResult.LockStates.DATA_MISMATCH;
                            throw new Exception("Workflowdaten nicht mehr aktuell.");
                        }

                        // A lock held by the same editor does not block, so a user who already has
                        // the instance can check again. The comparison is ordinal and
                        // case-sensitive.
                        if (bCheckedOut && !sCheckoutUser.Equals(sEditor))
                        {
                            // A failed lookup falls back to the raw editor code as the display
                            // name in the message.
                            UserInfo uInfo = User.GetById(sCheckoutUser, uadbConn);
                            string sDisplayName = sCheckoutUser;
                            if (uInfo.Error == null)
                                sDisplayName = uInfo.CombinedUserString;
                            result.LockState = LockedResult.LockStates.ALLREADYLOCKED;
                            throw new Exception(string.Format("Der Workflow ist seit {0:dd.MM.yyyy H:mm:ss} von {1} in Bearbeitung.", dLockTimeStamp, sDisplayName));
                        }
                    }

                    result.LockState = LockedResult.LockStates.OK;
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept; LockState stays at whatever was set before the throw,
                // for example ALLREADYLOCKED.
                result.Error = new UAManagement.CManageError(ex.Message);
            }
            finally
            {
                if (reader != null && !reader.IsClosed)
                    reader.Close();
                if (uadbConn.State == System.Data.ConnectionState.Open)
                    uadbConn.Close();
            }

            return result;
        }

        /// <summary>
        /// Sets or clears the edit lock for every code in sKennung in two passes: it first checks
        /// all codes with the same rules as GetLockedState, then updates them. A missing row or a
        /// lock held by another editor stops the call before any row is written. Unlocking goes
        /// through the same check, so only the holder or an unlocked row can be released. Errors
        /// are returned in result.Error; LockState is assigned only on the mismatch and
        /// already-locked paths.
        /// </summary>
        public LockedResult SetLockedState(string sWFInstanceID, string sKennung, string sHeader, string sEditor, bool bState)
        {
            this.PrintInfo(new StackTrace(), new string[] { "ID: " + sWFInstanceID, "Editor: " + sEditor });

            LockedResult result = new LockedResult(sWFInstanceID, sHeader, null);

            OdbcConnection uadbConn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            OdbcDataReader reader = null;

            try
            {
                try
                {
                    uadbConn.Open();
                }
                catch (Exception ex)
                {
                    throw new Exception("Fehler beim öffnen der Datenbank.");
                }

                // Maps the flag onto the LOCKED column value: true gives 1 and false gives 0. The
                // -1 is always overwritten.
                int nLocked = -1;
                if (bState)
                    nLocked = 1;
                else
                    nLocked = 0;
                OdbcCommand command = new OdbcCommand("", uadbConn);

                List<string> liste = new List<string>();
                liste.AddRange(sKennung.Split(','));

                bool bRead = false;

                // Holding the lock across both the check loop and the update loop keeps another
                // caller that locks the same object from taking the lock between them.
                lock (Lock)
                {
                    foreach (string kennung in liste)
                    {
                        bRead = false;
                        command.Parameters.Clear();
                        command.CommandText = "select LOCKED, EDITOR, LOCKEDTIMESTAMP from WFINVITEDUSER where WF_INSTANCEID=? and KUERZEL=?";
                        command.Parameters.AddWithValue(string.Empty, sWFInstanceID);
                        command.Parameters.AddWithValue(string.Empty, kennung);
                        reader = command.ExecuteReader();
                        string sCheckoutUser = string.Empty;
                        bool bCheckedOut = false;
                        DateTime? dLockTimeStamp = new DateTime(1900, 1, 1);
                        if (reader.Read())
                        {
                            sCheckoutUser = reader["EDITOR"].ToString();
                            bCheckedOut = ((int)reader["LOCKED"] == 1);
                            if (reader["LOCKEDTIMESTAMP"] != DBNull.Value)
                                dLockTimeStamp = (DateTime)reader["LOCKEDTIMESTAMP"];
                            bRead = true;
                        }
                        if (reader != null && !reader.IsClosed)
                            reader.Close();

                        // Throwing here ends the method before the update loop, so no code in the
                        // list has been written yet.
                        if (!bRead)
                        {
                            result.LockState = LockedResult.LockStates.DATA_MISMATCH;
                            throw new Exception("Workflowdaten nicht mehr aktuell.");
                        }

                        if (bCheckedOut && !sCheckoutUser.Equals(sEditor))
                        {
                            UserInfo uInfo = User.GetById(sCheckoutUser, uadbConn);
                            string sDisplayName = sCheckoutUser;
                            if (uInfo.Error == null)
                                sDisplayName = uInfo.CombinedUserString;
                            result.LockState = LockedResult.LockStates.ALLREADYLOCKED;
                            throw new Exception(string.Format("Der Workflow ist seit {0:dd.MM.yyyy H:mm:ss} von {1} in Bearbeitung.", dLockTimeStamp, sDisplayName));
                        }
                    }

                    // On release the EDITOR column is written as an empty string, not NULL.
                    // CreateInvitedUserAlias clears EDITOR the same way.
                    if (!bState)
                    {
                        sEditor = "";
                    }

                    foreach (string kennung in liste)
                    {
                        command.Parameters.Clear();
                        // For example, with bState true, editor E and codes AB,CD, both rows get
                        // LOCKED=1, EDITOR=E and the current local time. With bState false, both
                        // get LOCKED=0, EDITOR empty and LOCKEDTIMESTAMP NULL.
                        command.CommandText = "update WFINVITEDUSER set LOCKED=?, EDITOR=?, LOCKEDTIMESTAMP=? where WF_INSTANCEID=? AND KUERZEL=?";
                        command.Parameters.AddWithValue(string.Empty, nLocked);
                        command.Parameters.AddWithValue(string.Empty, sEditor);
                        if (bState)
                            command.Parameters.AddWithValue(string.Empty, DateTime.Now);
                        else
                            command.Parameters.AddWithValue(string.Empty, DBNull.Value);
                        command.Parameters.AddWithValue(string.Empty, sWFInstanceID);
                        command.Parameters.AddWithValue(string.Empty, kennung);
                        // Zero affected rows means the row vanished after the check pass; the loop
                        // stops at that code.
                        if (command.ExecuteNonQuery() == 0)
                        {
                            throw new Exception("Workflow auschecken : Der Datensatz konnte nicht aktualisiert werden.");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                result.Error = new UAManagement.CManageError(e.Message);
            }
            finally
            {
                if (reader != null && !reader.IsClosed)
                    reader.Close();
                if (uadbConn.State == System.Data.ConnectionState.Open)
                    uadbConn.Close();
            }

            return result;
        }

        #endregion

        #region Alias Related Methods

        /// <summary>
        /// Returns the member that a submitter's work was forwarded to in this instance, or null if
        /// there is no alias row. SUBMITTER_ID is matched both as given and with a "G:" prefix, so
        /// a user code and the matching group code are both found. Only the first matching row is
        /// used. A failed open or query is not caught and reaches the caller.
        /// </summary>
        public UAMember GetAlias(string sSubmitter, string sWFInstanceID)
        {
            this.PrintInfo(new StackTrace(), new string[] { "Submitter : " + sSubmitter, "WFInstanceID : " + sWFInstanceID });

            UAMember result = null;

            using (OdbcConnection uadbConn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                uadbConn.Open();

                OdbcCommand command = new OdbcCommand("", uadbConn);
                command.CommandText = "select * from WFINVITED_ALIASES where WF_INSTANCEID=? and (SUBMITTER_ID=? or SUBMITTER_ID=?)";
                command.Parameters.AddWithValue(string.Empty, sWFInstanceID);
                command.Parameters.AddWithValue(string.Empty, sSubmitter);
                command.Parameters.AddWithValue(string.Empty, "G:" + sSubmitter);

                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // Only the exact text "0" gives a user. Any other value, including a NULL
                        // that ToString turns into an empty string, gives a group.
                        if (reader["ISGROUP"].ToString() == "0")
                        {
                            result = new ArchivUser();
                            result.IconType = default(UAMember.ICON_TYPE);
                            result.Identity = reader["ALIAS"].ToString();
                            // A user starts with an empty name that is filled in below. A group's
                            // Name is never set here.
                            result.Name = "";
                        }
                        else
                        {
                            result = new ArchivGroup();
                            result.IconType = default(UAMember.ICON_TYPE);
                            result.Identity = reader["ALIAS"].ToString();
                        }
                    }
                }

                #region Retreive Alias Name

                // The lookup runs after the reader's using block has closed it, so the connection
                // is free for User.GetById.
                if (result != null && result is ArchivUser)
                {
                    UserInfo uInfo = User.GetById(result.Identity, uadbConn);
                    // If the lookup fails the user keeps the empty name set above rather than
                    // causing an error.
                    if (uInfo != null && uInfo.Error == null)
                    {
                        result.Name = uInfo.NAME;
                    }
                }

                #endregion
            }

            return result;
        }
        /// <summary>
        /// Forwards the instance from the editor sKuerzel to selectedMember and returns a status
        /// code. The codes are 0 for success, -1 if the connection cannot be opened, -2 if no
        /// WFINVITEDUSER row has EDITOR equal to sKuerzel, -3 if that row is not updated, and -4 or
        /// -5 if the alias update or insert changes nothing. History, decision records and mails
        /// run after the data changes, and their failures are logged or ignored, so they never
        /// change the 0 result.
        /// </summary>
        public int CreateInvitedUserAlias(CJobInfo jobInfo, string sKuerzel, UAMember selectedMember)
        {
            this.PrintInfo(new StackTrace(), new string[] { "InstanzId: " + jobInfo.WF_INSTANCEID, "Kuerzel: " + sKuerzel, "UAMember : " + selectedMember.Identity });

            using (OdbcConnection uadbConn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    uadbConn.Open();
                }
                catch
                {
                    return -1;
                }

                #region Überprüfen, ob der Kürzel in der WFINVITEDUSER vorhanden ist

                OdbcCommand command = new OdbcCommand("", uadbConn);
                // The row is found by EDITOR, not KUERZEL, so sKuerzel must currently hold the
                // edit lock, for example after SetLockedState with bState true. An unlocked row
                // has an empty EDITOR and gives -2.
                command.CommandText = "select * from  WFINVITEDUSER where WF_INSTANCEID=? and EDITOR=?";
                command.Parameters.AddWithValue(string.Empty, jobInfo.WF_INSTANCEID);
                command.Parameters.AddWithValue(string.Empty, sKuerzel);

                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                    {
                        return -2;
                    }
                }

                #endregion

                #region WFINVITEDUSER aktualisieren

                command = new OdbcCommand("", uadbConn);
                // Releases the lock and reassigns the row in one statement. Groups are stored in
                // KUERZEL with a "G:" prefix and users without one. For example, group X becomes
                // "G:X" and user Y stays "Y".
                command.CommandText = "update WFINVITEDUSER set EDITOR=?, LOCKED=0, LOCKEDTIMESTAMP=?, KUERZEL=? where WF_INSTANCEID=? and EDITOR=?";
                command.Parameters.AddWithValue(string.Empty, "");
                command.Parameters.AddWithValue(string.Empty, DBNull.Value);
                command.Parameters.AddWithValue(string.Empty, selectedMember is ArchivUser ? selectedMember.Identity : "G:" + selectedMember.Identity);
                command.Parameters.AddWithValue(string.Empty, jobInfo.WF_INSTANCEID);
                command.Parameters.AddWithValue(string.Empty, sKuerzel);

                if (command.ExecuteNonQuery() == 0)
                    return -3;

                #endregion

                #region WFSTEPS Aktualisieren

                OdbcCommand uCommand = new OdbcCommand("", uadbConn);
                // The steps are matched on jobInfo.Kuerzel, not sKuerzel, and the affected-row
                // count is not checked, so an instance without matching steps still continues.
                uCommand.CommandText = "update WFSTEPS set KUERZEL=? where WF_ID=? and KUERZEL=?";
                uCommand.Parameters.AddWithValue(string.Empty, selectedMember is ArchivUser ? selectedMember.Identity : "G:" + selectedMember.Identity);
                uCommand.Parameters.AddWithValue(string.Empty, jobInfo.WF_INSTANCEID);
                uCommand.Parameters.AddWithValue(string.Empty, jobInfo.Kuerzel);
                uCommand.ExecuteNonQuery();

                #endregion

                #region Überprüfen, ob die Einträge WFINVITED_ALIASES bereits vorhanden sind

                string submitter_id = jobInfo.Kuerzel;
                // Replace removes every "G:" in the code. For example, a jobInfo.Kuerzel of "G:X"
                // gives an alias key of "X" and a submitter id of "G:X", matching how ALIAS is
                // stored without the prefix.
                string sAlias = jobInfo.Kuerzel.Replace("G:", "");

                OdbcCommand cCommand = new OdbcCommand("", uadbConn);
                cCommand.CommandText = "select * from WFINVITED_ALIASES where WF_INSTANCEID=? and ALIAS=?";
                cCommand.Parameters.AddWithValue(string.Empty, jobInfo.WF_INSTANCEID);
                cCommand.Parameters.AddWithValue(string.Empty, sAlias);

                using (OdbcDataReader aReader = cCommand.ExecuteReader())
                {
                    // If an alias row already names the current code, it is repointed to the new
                    // member instead of a second row being added. Repeated forwarding therefore
                    // keeps one row whose SUBMITTER_ID stays the first submitter and whose ALIAS
                    // follows the latest holder.
                    if (aReader.Read())
                    {
                        string strID = aReader["ID"].ToString();
                        //--> Reader muss für die Funktion 'ExecuteNonQuery' vorher geschlossen sein.
                        aReader.Close();

                        uCommand = new OdbcCommand("", uadbConn);
                        uCommand.CommandText = "update WFINVITED_ALIASES set ALIAS=?, ISGROUP=? where ID=?";
                        uCommand.Parameters.AddWithValue(string.Empty, selectedMember.Identity);
                        uCommand.Parameters.AddWithValue(string.Empty, selectedMember is ArchivUser ? 0 : 1);
                        uCommand.Parameters.AddWithValue(string.Empty, strID);

                        if (uCommand.ExecuteNonQuery() == 0)
                            return -4;
                    }
                    else
                    {
                        // A new GUID with its dashes removed gives a 32-character hexadecimal ID.
                        string id = Guid.NewGuid().ToString().Replace("-", "");

                        uCommand = new OdbcCommand("", uadbConn);
                        uCommand.CommandText = "insert into WFINVITED_ALIASES(ID, WF_INSTANCEID, SUBMITTER_ID, ALIAS,  ISGROUP) values (?,?,?,?,?)";
                        uCommand.Parameters.AddWithValue(string.Empty, id);
                        uCommand.Parameters.AddWithValue(string.Empty, jobInfo.WF_INSTANCEID);
                        // The submitter id keeps its "G:" prefix, which is the form GetAlias
                        // searches for when passed the plain code.
                        uCommand.Parameters.AddWithValue(string.Empty, submitter_id);
                        uCommand.Parameters.AddWithValue(string.Empty, selectedMember.Identity);
                        uCommand.Parameters.AddWithValue(string.Empty, selectedMember is ArchivUser ? 0 : 1);

                        if (uCommand.ExecuteNonQuery() == 0)
                            return -5;
                    }
                }
                #endregion

                #region CreateHistory

                // Any exception in the history and decision block is swallowed, so a failure here
                // leaves the data changes above in place and the method still returns 0.
                try
                {
                    string nameToOut = sKuerzel;
                    UserInfo u = User.GetById(sKuerzel, uadbConn);
                    // If the lookup fails, the history text falls back to the raw code.
                    if (u.Error == null)
                    {
                        nameToOut = u.CombinedUserString;
                    }

                    CWFDataHelper.WriteDmsHistoryEntry(jobInfo.WF_INSTANCEID, string.Format("Workflow wurde von {0} an {1} weitergeleitet.", nameToOut, selectedMember.Fullname), sKuerzel, WFHistoryEntryType.WorkflowInfo, uadbConn);

                    #region SYS_WF_DECISTION Eintrag erstellen

                    var err = SysWfDecisions.Create(sKuerzel, jobInfo.WF_INSTANCEID, SysWfDecisions.WFDecisionAction.FORWARDED, "", -1, uadbConn);
                    // A non-null return from SysWfDecisions.Create is treated as the error and
                    // only logged.
                    if (err != null)
                    {
                        UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.ApproveService).WriteLogEntry(LogEntryType.ERROR_MESSAGE, string.Format("Fehler beim Erstellen der SYS_WF_DECISION : {0} für den Benutzer : {1}\nDetails : {2}", jobInfo.WF_INSTANCEID, sKuerzel, err.ErrorMsg));
                    }

                    #endregion
                }
                catch (Exception) { }

                #endregion

                // Builds one plain-text mail for all recipients: the subject ends with the
                // workflow name when GetWorkflow finds it, and the body lists Header, Time_Stamp
                // and each Info1 pair on its own line.
                try
                {
                    List<Task> tasks = new List<Task>();

                    string sMessage = "";
                    string sSubject = "Eingegangener Workflow (Weiterleitung) : ";
                    CWFInfo wfinfo = this.GetWorkflow(jobInfo.WF_ID);
                    if (wfinfo != null)
                        sSubject = sSubject + wfinfo.Name;
                    else
                        sSubject = (sSubject != null ? sSubject : "");
                    sMessage += string.Format("Typ : {0}\n", jobInfo.Header);
                    sMessage += string.Format("Erstellt : {0}\n\n", jobInfo.Time_Stamp);
                    if (jobInfo.Info1 != null)
                    {
                        foreach (KeyValuePair<string, string> kvp in jobInfo.Info1)
                        {
                            sMessage += string.Format("{0} : {1}\n", kvp.Key, kvp.Value);
                        }
                    }

                    // A single user gets the mail synchronously, and only if User.EmailOnRedirect
                    // reports true with no error for that user.
                    if (selectedMember is ArchivUser)
                    {
                        BoolResult emailres = User.EmailOnRedirect(selectedMember.Identity, uadbConn);
                        if (emailres.Result && emailres.Error == null)
                        {
                            UserInfo sUser = User.GetById(selectedMember.Identity, uadbConn);
                            if (sUser != null && sUser.Error == null)
                            {
                                if (String.IsNullOrWhiteSpace(sUser.EMAIL))
                                    UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.ApproveService).WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR_MESSAGE, string.Format("Fehler beim senden der EMail Benachrichtigung (Weitergeleitet) an : {0} für den Workflow : {1}\nDetails dem Benutzer ist keine EMail Adresse zugeordnet", sUser.CombinedUserString, wfinfo != null ? wfinfo.Name : ""));

                                var rsp = StandardSMTPMail.Send(sUser.EMAIL, sSubject, sMessage, _sysContext.Data.DBContext.ConnStrUD);
                                Console.Write("{0, -30}", string.Format("Weiterleitung : EMail wird an ({0}){1} gesendet", sUser.KUERZEL, sUser.EMAIL));
                                if (!rsp.Result)
                                {
                                    Console.WriteLine("{0, 5}", String.Concat("Failure", rsp.Error) != null ? rsp.Error.ErrorMsg : "Not Set");
                                    UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.ApproveService).WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR_MESSAGE, string.Format("Fehler beim senden der EMail Benachrichtigung (Weitergeleitet) an : {0} für den Workflow : {1}\nDetails : {2}", sUser.EMAIL, wfinfo != null ? wfinfo.Name : "", rsp.Error != null ? rsp.Error.ErrorMsg : ""));
                                }
                                else
                                {
                                    Console.WriteLine("{0, 5}", "OK");
                                }
                            }
                        }
                    }
                    else if (selectedMember is ArchivGroup)
                    {
                        // Each group member who has EmailOnRedirect set and a non-blank EMAIL gets
                        // a separate send task, so mails to members go out in parallel.
                        foreach (var usrInfo in User.GetInGroup(selectedMember.Identity, uadbConn).Result)
                        {
                            BoolResult emailres = User.EmailOnRedirect(usrInfo.KUERZEL, uadbConn);
                            if (emailres.Result && emailres.Error == null)
                            {
                                if (String.IsNullOrWhiteSpace(usrInfo.EMAIL))
                                    UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.ApproveService).WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR_MESSAGE, string.Format("Fehler beim senden der EMail Benachrichtigung (Weitergeleitet) an : {0} für den Workflow : {1}\nDetails dem Benutzer ist keine EMail Adresse zugeordnet", usrInfo.CombinedUserString, wfinfo != null ? wfinfo.Name : ""));
                                else if (usrInfo != null && usrInfo.Error == null)
                                {
                                    tasks.Add(
                                        Task.Factory.StartNew(() => { return StandardSMTPMail.Send(usrInfo.EMAIL, sSubject, sMessage, _sysContext.Data.DBContext.ConnStrUD); })
                                        .ContinueWith((t) =>
                                        {
                                            Console.Write("{0, -30}", string.Format("Weiterleitung : EMail wird an ({0}){1} gesendet", usrInfo.KUERZEL, usrInfo.EMAIL));
                                            // If the send task faulted, reading Result rethrows
                                            // inside this continuation. Task.WaitAll then raises
                                            // an AggregateException, which the catch below logs.
                                            var rsp = t.Result;
                                            if (!rsp.Result)
                                            {
                                                Console.WriteLine("{0, 5}", String.Concat("Failure", rsp.Error) != null ? rsp.Error.ErrorMsg : "Not Set");
                                                UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.ApproveService).WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR_MESSAGE, string.Format("Fehler beim senden der EMail Benachrichtigung (Weitergeleitet) an : {0} für den Workflow : {1}\nDetails : {2}", usrInfo.EMAIL, wfinfo != null ? wfinfo.Name : "", rsp.Error != null ? rsp.Error.ErrorMsg : ""));
                                            }
                                            else
                                            {
                                                Console.WriteLine("{0, 5}", "OK");
                                            }
                                        })
                                    );
                                }
                            }
                        }
                    }

                    // The tasks in the list are the continuations, so waiting covers both the send
                    // and its console and log output. After 30 seconds the method stops waiting
                    // and returns while any unfinished sends keep running.
                    Task.WaitAll(tasks.ToArray(), new TimeSpan(0, 0, 30));
                }
                catch(Exception x)
                {
                    UAManagement.Logging.LogPool.Get(UAManagement.Logging.ProductName.ApproveService).WriteLogEntry(UAManagement.Logging.LogEntryType.ERROR_MESSAGE, string.Format("Fehler beim verarbeiten der EMail Benachrichtigungen (Weitergeleitet) WorkflowID : {0}\nDetails : {1}", jobInfo.WF_ID, x.ToString()));
                }
            }

            // Reaching this point means every data change succeeded, whatever happened to the
            // history, decision records and mails.
            return 0;
        }

        #endregion

        #region Other Workflow Methods

        #region Start Workflow From Workflowname

        /// <summary>
        /// Returns the SYS_ID of the highest REVISION stored under sWFName, or an empty string if
        /// the name is unknown. For example, with revisions 1, 2 and 3 the inner query keeps 3 and
        /// the join returns that row. If two rows share the top revision, the first one read wins.
        /// A failed open or query is not caught here.
        /// </summary>
        public string GetLastRevisionIdFromName(string sWFName)
        {
            string result = string.Empty;
            using (OdbcConnection uadbConn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                uadbConn.Open();
                OdbcCommand command = new OdbcCommand("", uadbConn);
                // The line starting with -- is an SQL comment, and the CRLF after it ends the
                // comment before the where clause. The single ? is bound to the name below.
                command.CommandText = string.Format("select WFPOOL.SYS_ID, WFPOOL.BASE_ID, WFPOOL.TEMPLATE_ID, WFPOOL.NAME, WFPOOL.XAML, WFPOOL.INACTIV, WFPOOL.SYSTEM_WORKFLOW, WFPOOL.REVISION\r\nfrom\r\nWFPOOL \r\ninner join\r\n(\r\nselect NAME, MAX(REVISION) as REVISION from WFPOOL \r\ngroup by NAME\r\n) as WF_LAST_VERSION\r\non (WFPOOL.NAME=WF_LAST_VERSION.NAME and WFPOOL.REVISION=WF_LAST_VERSION.REVISION)\r\n--GROUP by WFPOOL.SYS_ID,WFPOOL.NAME ,WFPOOL.TEMPLATE_ID,WFPOOL.XAML, WFPOOL.INACTIV, WFPOOL.SYSTEM_WORKFLOW, WFTEMPLATE.NAME,WFPOOL.BASE_ID,WFPOOL.REVISION\r\nwhere WFPOOL.NAME=?\r\norder by WFPOOL.NAME");

                command.Parameters.AddWithValue(string.Empty, sWFName);
                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        result = reader["SYS_ID"].ToString();
                    }
                }
            }

            return result;
        }

        public StartWorkflowResult StartWorkflowFromName(int nMandNr, int nKanzlei, int nBetriebNr, int nSourceModul, string sAbsender, string sAbsenderEmail, string sDocId, string sWorkflowName, string sAnmerkung)
        {
            this.PrintInfo(new StackTrace(), new string[] { "MandNr: " + nMandNr, "Kanzlei: " + nKanzlei, "BetriebNr: " + nBetriebNr, "WorkflowName : " + sWorkflowName });

            #region Ermitteln der aktuellen Workflowrevision

            // The start is always bound to the newest revision at call time, not to a revision the
            // caller chose.
            string sWorkflowID = GetLastRevisionIdFromName(sWorkflowName);

            CHelpFunctions.LogIfNotRunAsService(string.Format("WorkflowID : {0}", sWorkflowID), ConsoleColor.Yellow);

            // An unknown name returns WORKFLOW_NOT_ASSIGNED without starting anything.
            if (string.IsNullOrWhiteSpace(sWorkflowID))
            {
                return new StartWorkflowResult() { Error = StartWorkflowResult.WorkflowError.WORKFLOW_NOT_ASSIGNED };
            }

            #endregion

            #region Starten Des Workflows des Akuellsten REvision

            // Every other argument is passed unchanged to the id-based start.
            return StartWorkflowFromId(nMandNr, nKanzlei, nBetriebNr, nSourceModul, sAbsender, sAbsenderEmail, sDocId, sWorkflowID, sAnmerkung);

            #endregion
        }

        #endregion

        #region Start Workflow From Workflow ID

        /// <summary>
        /// Starts a workflow with no external user by passing null for the three external-user
        /// arguments of the twelve-parameter overload.
        /// </summary>
        public StartWorkflowResult StartWorkflowFromId(int nMandNr, int nKanzlei, int nBetriebNr, int nSourceModul, string sAbsender, string sAbsenderEmail, string sDocId, string sWorkflowID, string sAnmerkung)
        {
            return StartWorkflowFromId(nMandNr, nKanzlei, nBetriebNr, nSourceModul, sAbsender, sAbsenderEmail, sDocId, sWorkflowID, sAnmerkung, null, null, null);
        }

        /// <summary>
        /// Same as StartWorkflowFromId, but the external user's id, name and mail address are
        /// passed through to the twelve-parameter overload.
        /// </summary>
        public StartWorkflowResult StartWorkflowFromIdWithExternUser(int nMandNr, int nKanzlei, int nBetriebNr, int nSourceModul, string sAbsender, string sAbsenderEmail, string sDocId, string sWorkflowID, string sAnmerkung, string sExternUserID, string sExternUsername, string sExternEMail)
        {
            return StartWorkflowFromId(nMandNr, nKanzlei, nBetriebNr, nSourceModul, sAbsender, sAbsenderEmail, sDocId, sWorkflowID, sAnmerkung, sExternUserID, sExternUsername, sExternEMail);
        }

        #endregion

        #endregion
    }
}
