/*
 * Stores, reads, sends and deletes collected workflow e-mail entries in SYS_SAMMEL_EMAIL over
 * ODBC. Entries are inserted one per workflow instance, recipient and creation time, and read back
 * ordered by recipient and time. Send merges the entries passed to it into one message, then
 * deletes them on success or sets ERROR_FLAG on them when sending throws. The same file keeps
 * custom post-back reasons in WF_CUSTOM_POSTBACK_REASONS and moves invited-user slots to an alias
 * across WFINVITEDUSER, WFSTEPS and WFINVITED_ALIASES. Several methods open a closed connection
 * themselves; the rest expect it to be open already.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Data.Odbc;
using UAManagement.Logging;
using UAManagement.Server;
using UAManagement.Helpers;

using UAManagement.Email;

namespace UAManagement.WorkflowManagment
{
    public class CSammelEMail
    {
        /// <summary>
        /// Returns the non-escalation entries (IS_ESCALATION_MAIL=0). Ordering by AN and then
        /// ERSTELLT puts each recipient's entries next to each other, oldest first.
        /// </summary>
        public static CSammelEMailInfo[] GetSammelEMailInfos(OdbcConnection con)
        {
            List<CSammelEMailInfo> infoList = new List<CSammelEMailInfo>();

            infoList.AddRange(GetSammelMailInfoFromQuery("select * from SYS_SAMMEL_EMAIL where IS_ESCALATION_MAIL=0 order by AN, ERSTELLT ", con));

            return infoList.ToArray();
        }

        /// <summary>
        /// Escalation counterpart of GetSammelEMailInfos: same ordering, but only rows with
        /// IS_ESCALATION_MAIL=1.
        /// </summary>
        public static CSammelEMailInfo[] GetSammelEscalationEMailInfos(OdbcConnection con)
        {
            List<CSammelEMailInfo> infoList = new List<CSammelEMailInfo>();

            infoList.AddRange(GetSammelMailInfoFromQuery("select * from SYS_SAMMEL_EMAIL  where IS_ESCALATION_MAIL=1 order by AN, ERSTELLT", con));
            
            return infoList.ToArray();
        }

        /// <summary>
        /// Runs the complete SQL text without parameters and maps every row to a CSammelEMailInfo;
        /// an empty result gives an empty array. ERSTELLT, ADRESSTYPE and ERROR_FLAG are unboxed
        /// directly, so a NULL in any of them, or an integer column that does not arrive as Int32,
        /// throws InvalidCastException. Only IS_NOTIFICATION_MAIL and IS_ESCALATION_MAIL turn NULL
        /// into 0.
        /// </summary>
        private static CSammelEMailInfo[] GetSammelMailInfoFromQuery(string sQuery, OdbcConnection con)
        {
            List<CSammelEMailInfo> infoList = new List<CSammelEMailInfo>();

            OdbcCommand odbcCommand = new OdbcCommand("", con);

            odbcCommand.CommandText = sQuery;
            using (OdbcDataReader odbcReader = odbcCommand.ExecuteReader())
            {
                while (odbcReader.Read())
                {
                    DateTime dt = (DateTime)odbcReader["ERSTELLT"];

                    infoList.Add(new CSammelEMailInfo()
                    {
                        WF_INSTANCEID = odbcReader["WF_INSTANCEID"].ToString(),
                        SUBJECT = odbcReader["SUBJECT"].ToString(),
                        AN = odbcReader["AN"].ToString(),
                        ERSTELLT = (DateTime)odbcReader["ERSTELLT"],
                        BODY = odbcReader["BODY"].ToString(),
                        ADRESSTYPE = (int)odbcReader["ADRESSTYPE"],
                        ABSENDER = odbcReader["ABSENDER"].ToString(),
                        WORKFLOWNAME = odbcReader["WORKFLOWNAME"].ToString(),
                        ERROR_FLAG = (int)odbcReader["ERROR_FLAG"],
                        IS_NOTIFICATION_MAIL = odbcReader["IS_NOTIFICATION_MAIL"] == System.DBNull.Value ? 0 : (int)odbcReader["IS_NOTIFICATION_MAIL"],
                        IS_ESCALATION_MAIL = odbcReader["IS_ESCALATION_MAIL"] == System.DBNull.Value ? 0 : (int)odbcReader["IS_ESCALATION_MAIL"]
                    });
                }
            }
            return infoList.ToArray();
        }

        /// <summary>
        /// Returns non-escalation entries that a failed Send marked with ERROR_FLAG=1. These
        /// entries stay in the table until a later Send succeeds for them.
        /// </summary>
        public static CSammelEMailInfo[] GetSammelEMailInfosWithErrorFlag(OdbcConnection con)
        {
            List<CSammelEMailInfo> infoList = new List<CSammelEMailInfo>();

            infoList.AddRange(GetSammelMailInfoFromQuery("select * from SYS_SAMMEL_EMAIL where ERROR_FLAG=1 AND IS_ESCALATION_MAIL=0 order by AN, ERSTELLT", con));

            return infoList.ToArray();
        }

        /// <summary>
        /// Escalation counterpart of GetSammelEMailInfosWithErrorFlag.
        /// </summary>
        public static CSammelEMailInfo[] GetEscalationSammelEMailInfosWithErrorFlag(OdbcConnection con)
        {
            List<CSammelEMailInfo> infoList = new List<CSammelEMailInfo>();

            infoList.AddRange(GetSammelMailInfoFromQuery("select * from SYS_SAMMEL_EMAIL where ERROR_FLAG=1 AND IS_ESCALATION_MAIL=1 order by AN, ERSTELLT", con));

            return infoList.ToArray();
        }

        /// <summary>
        /// Looks for a row with the same instance, recipient and creation timestamp. Together with
        /// the escalation flag, these columns are what the per-entry Delete matches on. If a row is
        /// found, it writes an ERROR log entry with the timestamp to the millisecond and returns
        /// true. The reader is disposed before either return.
        /// </summary>
        private static bool SammelEintragExists(string WF_INSTANCEID, string email, DateTime dt, OdbcConnection con)
        {
            OdbcCommand odbcCheckCommand = new OdbcCommand("", con);
            odbcCheckCommand.CommandText = "select * from SYS_SAMMEL_EMAIL where WF_INSTANCEID=? and AN=? and ERSTELLT=?";
            odbcCheckCommand.Parameters.AddWithValue("", WF_INSTANCEID);
            odbcCheckCommand.Parameters.AddWithValue("", email);
            odbcCheckCommand.Parameters.AddWithValue("", dt);
            using (OdbcDataReader odbcReader = odbcCheckCommand.ExecuteReader())
            {
                if (odbcReader.Read())
                {
                    LogPool.Get(ProductName.FIX_ArchivService).WriteLogEntry(LogEntryType.ERROR, 
                        string.Format("############################ ENTRY EXISTS ###################################\n" +
                            "INSTANCE: {0} - EMail: {1} - DateTime: {2}", WF_INSTANCEID, email, dt.ToString("MM/dd/yyyy hh:mm:ss.fff tt")));
                    
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Inserts one entry and returns ExecuteNonQuery's affected-row count. A new row always
        /// starts with ERROR_FLAG 0. The subject goes through CHelpFunctions.TruncateString with a
        /// limit of 254, and the body is stored as given.
        /// </summary>
        public static int CreateSammelEmailEintrag(string WF_INSTANCEID, string sWorkflowName, string email, string subject, string body, int type, DateTime dtErstellt, string sAbsenderFullname, bool bNotificationMail, bool bIsEcalationMail, OdbcConnection con)
        {
            // Keeps the instance/recipient/time triple unique. Example: a row for instance X to
            // a@b at 10:00:00.000 already exists, so dtErstellt becomes DateTime.Now and is
            // checked again. The loop repeats until a timestamp with no match is found.
            while (SammelEintragExists(WF_INSTANCEID, email, dtErstellt, con))
            {
                dtErstellt = System.DateTime.Now;
            }
            
            OdbcCommand odbcCommand = new OdbcCommand("", con);
            // ODBC binds ? markers by position and the parameter names are empty, so the
            // AddWithValue calls below must follow this column list exactly.
            odbcCommand.CommandText = "INSERT INTO SYS_SAMMEL_EMAIL (WF_INSTANCEID,AN,SUBJECT,BODY, ADRESSTYPE, ERSTELLT, ABSENDER, WORKFLOWNAME,ERROR_FLAG, IS_NOTIFICATION_MAIL, IS_ESCALATION_MAIL) " +
                "VALUES (?,?,?,?,?,?,?,?,?,?,?)";
            odbcCommand.Parameters.AddWithValue("", WF_INSTANCEID);
            odbcCommand.Parameters.AddWithValue("", email);
            odbcCommand.Parameters.AddWithValue("", CHelpFunctions.TruncateString(subject, 254));
            odbcCommand.Parameters.AddWithValue("", body);
            odbcCommand.Parameters.AddWithValue("", type);
            odbcCommand.Parameters.AddWithValue("", dtErstellt);
            odbcCommand.Parameters.AddWithValue("", sAbsenderFullname);
            odbcCommand.Parameters.AddWithValue("", sWorkflowName);
            odbcCommand.Parameters.AddWithValue("", 0);
            // Both booleans are stored as 1 or 0, the same integer values the readers map back.
            int iNotif = 0;
            if (bNotificationMail) iNotif = 1;
            odbcCommand.Parameters.AddWithValue("", iNotif);
            odbcCommand.Parameters.AddWithValue("", bIsEcalationMail ? 1 : 0);
            
            return odbcCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Flags every entry of this instance and recipient, including older ones. It returns true
        /// only when exactly one row changed, so with two matching entries the update still happens
        /// but the result is false.
        /// </summary>
        public static bool SetErrorFlag(string WF_INSTANCEID, string sAn, OdbcConnection con)
        {
            OdbcCommand odbcCommand = new OdbcCommand("", con);
            odbcCommand.CommandText = "update SYS_SAMMEL_EMAIL set ERROR_FLAG=1 where WF_INSTANCEID=? and AN=?";
            odbcCommand.Parameters.AddWithValue("", WF_INSTANCEID);
            odbcCommand.Parameters.AddWithValue("", sAn);
            
            return odbcCommand.ExecuteNonQuery() == 1;
        }

        /// <summary>
        /// Merges the entries into one message sent only to infos[0].AN, so callers pass entries
        /// that share one recipient. An empty array is only logged and returns Result=false with no
        /// Error. On success every entry is deleted. If any exception occurs, all entries are
        /// flagged and kept, and Result is false.
        /// </summary>
        public static BoolResult Send(CSammelEMailInfo[] infos, bool bIsEscalationEMail, OdbcConnection con)
        {
            BoolResult br = new BoolResult();

            if (infos.Count() == 0)
            {
                LogPool.Get(ProductName.ArchivService).WriteLogEntry(LogEntryType.ERROR, string.
                    Format("SammelMail keine übergebenen Informationen (CSammelEMailInfo[].Count == 0)."));
                br.Result = false;
                return br;
            }

            br.Result = true;

            try
            {
                string strBetreff = "";

                // SMTPSettings.GetInfo, SetErrorFlag and Delete all use this same connection later
                // in the method.
                if (con.State == System.Data.ConnectionState.Closed) con.Open();
                if (!bIsEscalationEMail)
                {
                    strBetreff = "Workflow-Sammelbericht";
                }
                else
                {
                    strBetreff = "Workflow-Sammelbericht (Eskalation)";
                }

                string sBodyRaw = "";
                string sBody = "";
                int ctr = 0;

                // Each entry gets four header lines (sender, workflow name, subject, creation
                // time) followed by its own BODY. The headers are written twice: once as HTML into
                // sBody and once as plain text into sBodyRaw.
                foreach (CSammelEMailInfo info in infos)
                {
                    sBody += "<br>";
                    sBody += String.Format("<b>Workflow-Absender :</b> {0}<br>", info.ABSENDER);
                    sBody += String.Format("<b>Workflowname :</b> {0}<br>", info.WORKFLOWNAME);
                    sBody += String.Format("<b>Betreff :</b> {0}<br>", info.SUBJECT);
                    sBody += String.Format("<b>Erstellt :</b> {0}<br><br>", info.ERSTELLT);
                    sBody += info.BODY;

                    sBodyRaw += "\n";
                    sBodyRaw += String.Format("Workflow-Absender : {0}\n\n", info.ABSENDER);
                    sBodyRaw += String.Format("Workflowname : {0}\n\n", info.WORKFLOWNAME);
                    sBodyRaw += String.Format("Betreff : {0}\n\n", info.SUBJECT);
                    sBodyRaw += String.Format("\nErstellt : {0}\n\n", info.ERSTELLT);
                    sBodyRaw += info.BODY;

                    // Adds a separator between entries but not after the last one. With 3 entries,
                    // ctr becomes 1 and 2, so separators follow the first and second entries;
                    // after the third, 3 < 3 is false.
                    ctr++;
                    if (ctr < infos.Count())
                    {
                        sBody += "<br><b>-------------------------------------------------------------------------------------------------------------------------</b><br>";
                        sBodyRaw += "\n-------------------------------------------------------------------------------------------------------------------------\n";
                    }
                }

                // Also turns newlines inside each entry's BODY into <br> for the HTML part. The
                // plain-text part keeps its newlines.
                sBody = sBody.Replace("\n", "<br>");

                // The configured authentication type selects the transport. OAuth2 goes through
                // StandardSMTPMail; every other type uses a locally configured SmtpClient.
                SMTPSettingsInfo p_Info = SMTPSettings.GetInfo(con);
                if (p_Info.AuthType == AUTH_TYPE.OAUTH2)
                {

                    // This path passes only the plain-text body; the HTML built above is not used
                    // here.
                    StandardSMTPMail.Send(infos[0].AN, strBetreff, sBodyRaw, con);
                }
                else
                {
                    using (SmtpClient smtp = new SmtpClient())
                    {
                        // Credentials are set only for AUTH_LOGIN. Other non-OAuth2 types send
                        // without credentials assigned here.
                        if (p_Info.AuthType.Equals(AUTH_TYPE.AUTH_LOGIN))
                        {
                            System.Net.NetworkCredential smtpCred = new System.Net.NetworkCredential();
                            smtpCred.UserName = p_Info.SMTPUSERNAME;
                            smtpCred.Password = p_Info.SMTPPASSWD;

                            smtp.Credentials = smtpCred;
                        }
                        smtp.EnableSsl = p_Info.SSLEnabled;
                        smtp.Host = p_Info.SMTPHOST;
                        smtp.Port = p_Info.SMTPPORT;

                        MailAddress fromAdr = new MailAddress(p_Info.SMTPEMAILFROM);

                        // The message uses sBodyRaw as Body and also adds an HTML view and a
                        // plain-text view. The receiving client chooses which of them to show.
                        MailMessage msgMessage = new MailMessage();
                        msgMessage.From = fromAdr;
                        if (!bIsEscalationEMail)
                        {
                            msgMessage.Subject = strBetreff;
                        }
                        else
                        {
                            msgMessage.Subject = strBetreff;
                        }
                        msgMessage.IsBodyHtml = true;
                        // Only the first entry's recipient is addressed; AN values of the other
                        // entries are ignored.
                        msgMessage.To.Add(infos[0].AN);

                        msgMessage.Body = sBodyRaw;

                        System.Net.Mail.AlternateView htmlView =
                           System.Net.Mail.AlternateView.CreateAlternateViewFromString(sBody, null, "text/html");

                        msgMessage.AlternateViews.Add(htmlView);

                        System.Net.Mail.AlternateView plainView =
                           System.Net.Mail.AlternateView.CreateAlternateViewFromString(sBodyRaw, null, "text/plain");

                        msgMessage.AlternateViews.Add(plainView);

                        smtp.Send(msgMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from reading the SMTP settings, flags every passed
                // entry. Because Result becomes false, the Delete step below is skipped and the
                // rows stay available to the error-flag queries.
                foreach (CSammelEMailInfo info in infos)
                {
                    SetErrorFlag(info.WF_INSTANCEID, info.AN, con);
                }
                br.Error = new CManageError(ex.ToString());
                br.Result = false;
            }

            if (br.Result)
            {
                // Delete returns how many entries it actually removed. Fewer than passed turns the
                // result into a failure, even though the mail was already sent.
                if (Delete(infos, con) < infos.Count())
                {
                    br.Error = new CManageError("Fehler beim Löschen der Sammel-E-Mails");
                    br.Result = false;
                }
            }

            return br;
        }
        
        /// <summary>
        /// Removes only the notification entries (IS_NOTIFICATION_MAIL=1) of one instance. Result
        /// stays true even when no row matched. Only errors during execution are caught and
        /// reported in Error.
        /// </summary>
        public static BoolResult DeleteNotificationEntries(string sInstanceID, OdbcConnection odbcCon)
        {
            BoolResult br = new BoolResult();
            br.Result = true;
            br.Error = null;

            if (odbcCon.State != System.Data.ConnectionState.Open)
                odbcCon.Open();

            // The command is built before the try block, so only ExecuteNonQuery failures turn
            // into an Error result.
            OdbcCommand odbcCmd = new OdbcCommand("DELETE FROM SYS_SAMMEL_EMAIL WHERE WF_INSTANCEID=? AND IS_NOTIFICATION_MAIL=1", odbcCon);

            odbcCmd.Parameters.AddWithValue("", sInstanceID);

            try
            {
                odbcCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                br.Error = new CManageError(String.Format("Fehler beim Löschen der Sammel E-Mail Einträge aus der Datenbank für die Instanz-Id : {0} - Details : {1}", sInstanceID, ex.ToString()));
                br.Result = false;
            }

            return br;
        }

        /// <summary>
        /// Removes every entry of the instance, regardless of its escalation, notification or error
        /// flags. Deleting zero rows still gives Result=true; an exception during execution gives
        /// false with the instance id in the message.
        /// </summary>
        public static BoolResult Delete(string sInstanceId, OdbcConnection con)
        {
            BoolResult br = new BoolResult(true, null);

            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(con))
            {
                br.Result = false;
                br.Error = new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
            }

            OdbcCommand odbcCommand = new OdbcCommand("", con);
            odbcCommand = new OdbcCommand("", con);
            odbcCommand.CommandText = "delete from SYS_SAMMEL_EMAIL where WF_INSTANCEID=?";
            odbcCommand.Parameters.AddWithValue("", sInstanceId);

            try
            {
                odbcCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                br.Result = false;
                br.Error = new CManageError(String.Format("Fehler beim Löschen der Sammel E-Mail Einträge aus der Datenbank für die Instanz-Id : {0} - Details : {1}", sInstanceId, ex.ToString()));
            }

            return br;
        }

        /// <summary>
        /// Deletes each entry by instance, recipient, escalation flag and creation time, and
        /// returns how many entries removed at least one row. Example: with 3 entries where one row
        /// is already gone, one failure is logged and 2 is returned, which makes Send report an
        /// error.
        /// </summary>
        static int Delete(CSammelEMailInfo[] infos, OdbcConnection con)
        {
            int ctr = 0;

            OdbcCommand odbcCommand = new OdbcCommand("", con);
            foreach (CSammelEMailInfo info in infos)
            {
                // One command object is reused for all entries. AddWithValue appends parameters,
                // so clearing them keeps exactly four positional values per execution.
                odbcCommand.Parameters.Clear();
                odbcCommand.CommandText = "delete from SYS_SAMMEL_EMAIL where WF_INSTANCEID=? and AN=? and IS_ESCALATION_MAIL=? and  ERSTELLT=?";
                odbcCommand.Parameters.AddWithValue("", info.WF_INSTANCEID);
                odbcCommand.Parameters.AddWithValue("", info.AN);
                odbcCommand.Parameters.AddWithValue("", info.IS_ESCALATION_MAIL);
                odbcCommand.Parameters.AddWithValue("", info.ERSTELLT);

                if (odbcCommand.ExecuteNonQuery() == 0)
                {
                    LogPool.Get(ProductName.ArchivService).WriteLogEntry(LogEntryType.ERROR,
                        string.Format("Es trat ein Fehler beim Löschen des SYS_SAMMEL_EMAIL-Eintrags auf. \nDetails : " +
                                    "\n\tWFInstanceId : {0}\n\tEmpfänger : {1}", info.WF_INSTANCEID, info.AN));
                }
                else
                {
                    ctr++;
                }
            }

            return ctr;
        }
    }

    /// <summary>
    /// Holds one SYS_SAMMEL_EMAIL row as read by GetSammelMailInfoFromQuery. The integer flag
    /// columns keep their 0/1 database values.
    /// </summary>
    public class CSammelEMailInfo : IManageInfo
    {
        private CManageError _Error;

        public string WF_INSTANCEID { get; set; }
        public string AN { get; set; }
        public string SUBJECT { get; set; }
        public string BODY { get; set; }
        public int ADRESSTYPE { get; set; }
        public DateTime ERSTELLT { get; set; }
        public string ABSENDER { get; set; }
        public string WORKFLOWNAME { get; set; }
        public int ERROR_FLAG { get; set; }
        public int IS_NOTIFICATION_MAIL { get; set; }
        public int IS_ESCALATION_MAIL{ get; set; }

        /// <summary>
        /// Error comes from IManageInfo and is backed by _Error; nothing in this file sets it.
        /// </summary>
        public CManageError Error
        {
            get { return this._Error; }
            set { this._Error = value; }
        }
    }
    /// <summary>
    /// Holds one WF_CUSTOM_POSTBACK_REASONS row. Error is set only when Add fails, and then Id and
    /// Reason are empty strings.
    /// </summary>
    public class CustomPostBackReason
    {
        public string Id { get; set; }
        public string Reason { get; set; }
        public WaWiPostBackType PostBackType { get; set; }
        public CManageError Error { get; set; }
    }

    public class CustomPostBackReasons
    {
        /// <summary>
        /// Uses a new GUID in "N" format (32 hex digits, no hyphens) as the ID. It returns the
        /// reason typed as Custom only when exactly one row was inserted. Otherwise, or on any
        /// exception, it returns an object with empty Id and Reason and a filled Error. Callers can
        /// tell failure by the empty Id or by Error.
        /// </summary>
        public static CustomPostBackReason Add(string sReason, OdbcConnection con)
        {
            if (con.State == System.Data.ConnectionState.Closed) con.Open();

            string sId = System.Guid.NewGuid().ToString("N");

            OdbcCommand odbcCommand = new OdbcCommand("", con);
            odbcCommand.CommandText = "insert into WF_CUSTOM_POSTBACK_REASONS(ID, REASON) values (?,?)";
            odbcCommand.Parameters.AddWithValue("", sId);
            odbcCommand.Parameters.AddWithValue("", sReason);

            try
            {
                if (odbcCommand.ExecuteNonQuery() == 1)
                {
                    return new CustomPostBackReason() { Id = sId, Reason = sReason, PostBackType = WaWiPostBackType.Custom };
                }
                else
                {
                    return new CustomPostBackReason() { Id = "", Reason = "", Error = new CManageError("Es ist ein Fehler beim Hinzufügen des Rückstellungsgrunds aufgetreten.") };
                }
            }
            catch (Exception ex)
            {
                return new CustomPostBackReason() { Id = "", Reason = "", Error = new CManageError("Es ist ein Fehler beim Hinzufügen des Rückstellungsgrunds aufgetreten. Details: " + ex.ToString()) };
            }
        }

        /// <summary>
        /// Returns success only when exactly one row was removed. Exceptions from ExecuteNonQuery
        /// are not caught and reach the caller.
        /// </summary>
        public static BoolResult Delete(string sId, OdbcConnection con)
        {
            if (con.State == System.Data.ConnectionState.Closed) con.Open();

            OdbcCommand odbcCommand = new OdbcCommand("", con);
            odbcCommand.CommandText = "delete from WF_CUSTOM_POSTBACK_REASONS where ID=?";
            odbcCommand.Parameters.AddWithValue("", sId);
            if (odbcCommand.ExecuteNonQuery() == 1)
            {
                return new BoolResult(true, null);
            }
            else
            {
                return new BoolResult(false, "Fehler beim Löschen des Datensatzes.");
            }
        }

        /// <summary>
        /// Returns every stored reason, each typed as Custom; an empty table gives an empty array.
        /// </summary>
        public static CustomPostBackReason[] Get(OdbcConnection con)
        {
            if (con.State == System.Data.ConnectionState.Closed) con.Open();

            List<CustomPostBackReason> reasons = new List<CustomPostBackReason>();

            OdbcCommand odbcCommand = new OdbcCommand("", con);
            odbcCommand.CommandText = "select * from WF_CUSTOM_POSTBACK_REASONS";

            using (OdbcDataReader odbcReader = odbcCommand.ExecuteReader())
            {
                while (odbcReader.Read())
                {
                    CustomPostBackReason reason = new CustomPostBackReason();
                    reason.Id = odbcReader["ID"].ToString();
                    reason.Reason = odbcReader["REASON"].ToString();
                    reason.PostBackType = WaWiPostBackType.Custom;
                    reasons.Add(reason);
                }
            }
            return reasons.ToArray();
        }
    }

    /// <summary>
    /// Holds one WFINVITED_ALIASES row. ISGROUP is stored as integer 1 or 0 and read back by
    /// comparing with 1.
    /// </summary>
    public class CWFInvitedAliasInfo
    {
        public string ID { get; set; }
        public string WF_INSTANCEID { get; set; }
        public string SUBMITTER_ID { get; set; }
        public string ALIAS { get; set; }
        public bool ISGROUP { get; set; }
    }

    public class CWFInvitedAlias
    {
        /// <summary>
        /// Moves an invited-user slot from editor sEditor to sAlias. Return codes: -2 if no
        /// WFINVITEDUSER row exists for the instance and editor, -3 if the update changed no row,
        /// -4 or -5 if writing the alias row fails, and 0 otherwise. No transaction is used, so
        /// changes made before a negative return remain in place.
        /// </summary>
        public static int Create(string sWFInstanceId, string sWFInvitedKuerzel, string sEditor, string sAlias, bool IsGroup, OdbcConnection con)
        {
            Console.WriteLine("InstanzId: {0} InvitedKuerzel : {1} Kuerzel: {2} UAMember : {3}", sWFInstanceId, sWFInvitedKuerzel, sEditor, sAlias);

            OdbcCommand odbcCommandSelect = new OdbcCommand("", con);

            odbcCommandSelect.CommandText = "select * from  WFINVITEDUSER where WF_INSTANCEID=? and EDITOR=?";
            odbcCommandSelect.Parameters.AddWithValue("", sWFInstanceId);
            odbcCommandSelect.Parameters.AddWithValue("", sEditor);


            using (OdbcDataReader odbcReader = odbcCommandSelect.ExecuteReader())
            {
                if (odbcReader.Read())
                {
                    odbcReader.Close();
                }
                else
                {
                    return -2;
                }
            }

            OdbcCommand odbcCommand = new OdbcCommand("", con);

            // Frees the slot: EDITOR becomes empty, LOCKED 0 and LOCKEDTIMESTAMP NULL, and KUERZEL
            // takes the alias.
            odbcCommand.CommandText = "update WFINVITEDUSER set EDITOR=?, LOCKED=0, LOCKEDTIMESTAMP=?, KUERZEL=? where WF_INSTANCEID=? and EDITOR=?";
            odbcCommand.Parameters.AddWithValue("", "");
            odbcCommand.Parameters.AddWithValue("", DBNull.Value);
            // Only WFINVITEDUSER marks group aliases with a "G:" prefix. WFSTEPS and
            // WFINVITED_ALIASES get the plain alias, and the group marker is kept in ISGROUP.
            odbcCommand.Parameters.AddWithValue("", IsGroup ? ("G:" + sAlias) : sAlias);
            odbcCommand.Parameters.AddWithValue("", sWFInstanceId);
            odbcCommand.Parameters.AddWithValue("", sEditor);

            if (odbcCommand.ExecuteNonQuery() == 0)
            {
                return -3;
            }
            else
            {
                OdbcCommand odbcCommandStep = new OdbcCommand("", con);
                // Renames the instance's steps from the old kuerzel to the alias. The number of
                // changed rows is not checked, so an instance without matching steps still
                // continues.
                odbcCommandStep.CommandText = "update WFSTEPS set KUERZEL=? where WF_ID=? and KUERZEL=?";
                odbcCommandStep.Parameters.AddWithValue("", sAlias);
                odbcCommandStep.Parameters.AddWithValue("", sWFInstanceId);
                odbcCommandStep.Parameters.AddWithValue("", sWFInvitedKuerzel);
                odbcCommandStep.ExecuteNonQuery();
            }


            string sInvitedUser = sWFInvitedKuerzel;

            sInvitedUser = sWFInvitedKuerzel;

            OdbcCommand odbcCommandSel = new OdbcCommand("", con);

            // Matching ALIAS against the old kuerzel finds a slot that was already redirected
            // once; in that case the existing row is re-pointed instead of a new one being added.
            odbcCommandSel.CommandText = "select * from WFINVITED_ALIASES where WF_INSTANCEID=? and ALIAS=?";
            odbcCommandSel.Parameters.AddWithValue("", sWFInstanceId);
            odbcCommandSel.Parameters.AddWithValue("", sInvitedUser);

            using (OdbcDataReader odbcReader = odbcCommandSel.ExecuteReader())
            {


                if (odbcReader.Read())
                {
                    string sRow_ID = odbcReader["ID"].ToString();
                    // The reader is closed before the update runs on the same connection, while
                    // still inside the using block.
                    odbcReader.Close();

                    OdbcCommand odbcCommandAlias = new OdbcCommand("", con);

                    // Only ALIAS changes, and SUBMITTER_ID keeps the first replaced kuerzel.
                    // Example: K→A inserts (SUBMITTER_ID K, ALIAS A); a later A→B updates the same
                    // row to ALIAS B, still with SUBMITTER_ID K.
                    odbcCommandAlias.CommandText = "update WFINVITED_ALIASES set ALIAS=? where ID=?";
                    odbcCommandAlias.Parameters.AddWithValue("", sAlias);
                    odbcCommandAlias.Parameters.AddWithValue("", sRow_ID);
                    if (odbcCommandAlias.ExecuteNonQuery() == 0)
                    {
                        return -4;
                    }
                    
                }
                else
                {
                    // On a first redirection, SUBMITTER_ID records the kuerzel being replaced, and
                    // ISGROUP stores the group choice as 1 or 0.
                    string sID = System.Guid.NewGuid().ToString("N");
                    OdbcCommand odbcCommandIns = new OdbcCommand("", con);

                    odbcCommandIns.CommandText = "insert into WFINVITED_ALIASES(ID, WF_INSTANCEID, SUBMITTER_ID, ALIAS,  ISGROUP) values (?,?,?,?,?)";
                    odbcCommandIns.Parameters.AddWithValue("", sID);
                    odbcCommandIns.Parameters.AddWithValue("", sWFInstanceId);
                    odbcCommandIns.Parameters.AddWithValue("", sInvitedUser);
                    odbcCommandIns.Parameters.AddWithValue("", sAlias);
                    odbcCommandIns.Parameters.AddWithValue("", IsGroup ? 1 : 0);
                    if (odbcCommandIns.ExecuteNonQuery() == 0)
                    {
                        return -5;
                    }
                }
            }

            return 0;
        }
        /// <summary>
        /// Returns the first alias row for this instance and submitter, or null when there is none.
        /// ISGROUP is unboxed as int, so a NULL there throws.
        /// </summary>
        public static CWFInvitedAliasInfo GetSelectedAliasInfoFromSubmitter(string sSubmitter, string sWFInstanceID, OdbcConnection con)
        {
            CWFInvitedAliasInfo cUserInfo = null;

            string sSQL = string.Empty;

            OdbcCommand odbcCommand = new OdbcCommand("", con);

            odbcCommand.CommandText = "select * from WFINVITED_ALIASES where WF_INSTANCEID=? and SUBMITTER_ID=?";
            odbcCommand.Parameters.AddWithValue("", sWFInstanceID);
            odbcCommand.Parameters.AddWithValue("", sSubmitter);

            using (OdbcDataReader odbcReader = odbcCommand.ExecuteReader())
            {


                if (odbcReader.Read())
                {
                    cUserInfo = new CWFInvitedAliasInfo();

                    cUserInfo.ID = odbcReader["ID"].ToString();
                    cUserInfo.WF_INSTANCEID = odbcReader["WF_INSTANCEID"].ToString();
                    cUserInfo.SUBMITTER_ID = odbcReader["SUBMITTER_ID"].ToString();
                    cUserInfo.ALIAS = odbcReader["ALIAS"].ToString();
                    cUserInfo.ISGROUP = (int)odbcReader["ISGROUP"] == 1 ? true : false;
                }
            }

            return cUserInfo;
        }

        /// <summary>
        /// Same as GetSelectedAliasInfoFromSubmitter, but looks the row up by ALIAS instead of
        /// SUBMITTER_ID.
        /// </summary>
        public static CWFInvitedAliasInfo GetSelectedAliasInfo(string sAlias, string sWFInstanceID, OdbcConnection con)
        {
            CWFInvitedAliasInfo cUserInfo = null;

            string sSQL = string.Empty;

            OdbcCommand odbcCommand = new OdbcCommand("", con);

            odbcCommand.CommandText = "select * from WFINVITED_ALIASES where WF_INSTANCEID=? and ALIAS=?";
            odbcCommand.Parameters.AddWithValue("", sWFInstanceID);
            odbcCommand.Parameters.AddWithValue("", sAlias);

            using (OdbcDataReader odbcReader = odbcCommand.ExecuteReader())
            {


                if (odbcReader.Read())
                {
                    cUserInfo = new CWFInvitedAliasInfo();

                    cUserInfo.ID = odbcReader["ID"].ToString();
                    cUserInfo.WF_INSTANCEID = odbcReader["WF_INSTANCEID"].ToString();
                    cUserInfo.SUBMITTER_ID = odbcReader["SUBMITTER_ID"].ToString();
                    cUserInfo.ALIAS = odbcReader["ALIAS"].ToString();
                    cUserInfo.ISGROUP = (int)odbcReader["ISGROUP"] == 1 ? true : false;
                }
            }

            return cUserInfo;
        }

        /// <summary>
        /// The sSubmitter argument is compared with the ALIAS column, and the row's SUBMITTER_ID is
        /// returned. This maps a current alias back to the kuerzel it replaced. An empty string is
        /// returned when no row matches.
        /// </summary>
        public static string GetSelectedAlias(string sSubmitter, string sWFInstanceID, OdbcConnection con)
        {
            string sAlias = string.Empty;

            OdbcCommand odbcCommand = new OdbcCommand("", con);

            odbcCommand.CommandText = "select * from WFINVITED_ALIASES where WF_INSTANCEID=? and ALIAS=?";
            odbcCommand.Parameters.AddWithValue("", sWFInstanceID);
            odbcCommand.Parameters.AddWithValue("", sSubmitter);

            using (OdbcDataReader odbcReader = odbcCommand.ExecuteReader())
            {


                if (odbcReader.Read())
                {
                    sAlias = odbcReader["SUBMITTER_ID"].ToString();
                }
            }

            return sAlias;
        }

        /// <summary>
        /// Deletes rows that match the instance, submitter and alias together. It returns true when
        /// at least one row was removed and false when none matched.
        /// </summary>
        public static bool DeleteAlias(string sSubmitter, string sAlias, string sWFInstanceID, OdbcConnection con)
        {
            bool bResult = true;

            OdbcCommand odbcCommand = new OdbcCommand("", con);

            odbcCommand.CommandText = "delete from WFINVITED_ALIASES where WF_INSTANCEID=? and SUBMITTER_ID=? and ALIAS=?";
            odbcCommand.Parameters.AddWithValue("", sWFInstanceID);
            odbcCommand.Parameters.AddWithValue("", sSubmitter);
            odbcCommand.Parameters.AddWithValue("", sAlias);

            if (odbcCommand.ExecuteNonQuery() == 0)
            {
                return false;
            }

            return bResult;
        }

        /// <summary>
        /// Removes every alias row of the instance. It returns false when the instance had no alias
        /// rows and true otherwise.
        /// </summary>
        public static bool CleanAliases(string sWFInstanceID, OdbcConnection con)
        {
            bool bResult = true;

            OdbcCommand odbcCommand = new OdbcCommand("", con);

            odbcCommand.CommandText = "delete from WFINVITED_ALIASES where WF_INSTANCEID=? ";
            odbcCommand.Parameters.AddWithValue("", sWFInstanceID);

            if (odbcCommand.ExecuteNonQuery() == 0)
            {
                return false;
            }
            return bResult;
        }
    }
}
