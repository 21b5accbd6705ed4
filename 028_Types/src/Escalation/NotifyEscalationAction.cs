/*
 * Defines an escalation action that sends notification e-mails for a workflow instance and stores
 * its settings in the WFNOTIFY_ESCALATION table. Create builds an action from a
 * NotifyEscalationData, lets the base class assign the common fields, and persists it through
 * Save. Load reads the base record first, then the notify row, and decrypts a stored SMTP
 * password. Execute resolves the To, CC and sender addresses from user, group or external
 * settings, configures an SmtpClient, and then sends one message per To address or queues it as a
 * Sammel entry. Each delivered address gets a history entry on the instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using UAHelper;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.Serialization;
using System.Net.Mail;

using Dralalio;
using UAManagement.Server;
using UAManagement;
using UAManagement.WorkflowManagment;
using UAManagement.Helpers;
using UAManagement.Jobs;
using UAManagement.FENSAREX;

namespace Types.Escalation
{
    /// <summary>
    /// Escalation action of type NOTIFY. All notify-specific settings live in the single _data
    /// object, which Load, Save and Execute share.
    /// </summary>
    [DataContract]
    public class NotifyEscalationAction : EscalationAction
    {
        #region Attributes

        /// <summary>
        /// Blowfish key that Save uses to encrypt and Load uses to decrypt the SMTP password. Both
        /// must use the same key, so changing it makes passwords already in the table unreadable.
        /// </summary>
        private const string BlowfishKey = "BLOWFISH_KEY_PLACEHOLDER";

        /// <summary>
        /// Notify settings for this action. The Data setter and Load are the only places that
        /// assign it.
        /// </summary>
        private NotifyEscalationData _data;

        #endregion


        #region Properties

        /// <summary>
        /// Serialized settings. Reading returns the live instance, so changes made through it
        /// affect later Save and Execute calls directly.
        /// </summary>
        [DataMember]
        public NotifyEscalationData Data
        {
            get
            {
                return _data;
            }

            // Copies each field of value into the existing _data instead of replacing the
            // reference, so holders of the old instance see the new values. value must not be
            // null, because every line reads a member from it.
            set
            {
                // On first assignment there is no instance yet to copy into.
                if(_data == null)
                {
                    //create new datas
                    _data = new NotifyEscalationData();
                }

                _data.Subject = value.Subject;
                _data.Message = value.Message;
                _data.CCReceiveTyp = value.CCReceiveTyp;
                _data.CC = value.CC;
                _data.FromReceiveTyp = value.FromReceiveTyp;
                _data.From = value.From;
                _data.ToReceiveTyp = value.ToReceiveTyp;
                _data.To = value.To;
                _data.UseStandardSMTP = value.UseStandardSMTP;
                _data.SMTPSettingInfo = value.SMTPSettingInfo;
                _data.IncludeWFData = value.IncludeWFData;
                _data.TO_AdressingType = value.TO_AdressingType;
                _data.ExecuteAsSammelMail = value.ExecuteAsSammelMail;
                
                // Raised once after all fields are copied, so listeners never see a half-updated
                // object.
                OnPropertyChanged(this, new PropertyChangedEventArgs("Data"));
            }
        }

        #endregion

        #region Constructors

        public NotifyEscalationAction()
        {
        }

        #endregion

        #region Methods

        #region public

        /// <summary>
        /// Builds and saves a new notify action in one step. It returns null if Save reports
        /// failure, so callers get either a persisted action or nothing. Note that
        /// bExecuteAsSammelMail is not read here; that flag comes from data.ExecuteAsSammelMail
        /// through the Data setter.
        /// </summary>
        public static NotifyEscalationAction Create(string sBeschreibung, bool bIncludePostBackWF, bool bExecuteOnFinished, bool bExecuteAsSammelMail, NotifyEscalationData data, OdbcConnection con)
        {
            NotifyEscalationAction eAction = new NotifyEscalationAction();
            eAction.Data = data;
            // Keeps an ID already present in data so that its existing row is updated. Otherwise
            // it generates a 32-character hex GUID without dashes, which the "N" format produces.
            eAction.ID = (String.IsNullOrEmpty(data.ID)) ? System.Guid.NewGuid().ToString("N") : data.ID;
            eAction.Description = sBeschreibung;
            eAction.EscalationType = EscalationTypes.NOTIFY;
            eAction.IncludePostBackWorkflows = bIncludePostBackWF;
            // A new action starts out unused.
            eAction.IsUsed = false;
            eAction.ExecuteOnFinishedState = bExecuteOnFinished;
            // Save writes the base record first and then the WFNOTIFY_ESCALATION row, using this
            // ID as the key.
            if (!eAction.Save(con).Result)
            {
                return null;
            }
            return eAction;
        }

        /// <summary>
        /// Fills this object from the database and returns it. It returns null if the base record
        /// is not of type NOTIFY or if any step throws.
        /// </summary>
        public override EscalationAction Load(string sEscalationGuid, OdbcConnection con)
        {
            // base.Load must run first because it sets m_type, which the next check reads.
            base.Load(sEscalationGuid, con);


            // Guards against loading a notify row for an escalation of another type.
            if (m_type != EscalationTypes.NOTIFY)
                return null;

            NotifyEscalationData data = new NotifyEscalationData();

            // ODBC uses positional "?" markers, so the parameter name is left empty and only the
            // order of Add calls matters.
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from WFNOTIFY_ESCALATION where ESCALATIONID=?";

            cmd.Parameters.AddWithValue("", sEscalationGuid);

            OdbcDataReader reader = null;

            try
            {
                reader = cmd.ExecuteReader();

                // If several rows match, the last one wins. If none match, data keeps its defaults
                // and data.ID stays unset.
                while (reader.Read())
                {
                    data.ID = reader["ESCALATIONID"].ToString();
                    data.Subject = reader["SUBJECT"].ToString();
                    data.Message = reader["MESSAGE"].ToString();
                    // The integer flag columns are unboxed straight to int. A different column
                    // type throws InvalidCastException, which the catch below turns into a null
                    // result.
                    data.UseStandardSMTP = ((int)reader["USESTANDARDSMTP"] == 1);
                    // Custom SMTP settings are only read when the standard server is not used.
                    // Otherwise they are filled from the shared settings after the loop.
                    if (!data.UseStandardSMTP)
                    {

                        data.SMTPSettingInfo = new SMTPSettingsInfo();
                        data.SMTPSettingInfo.SMTPHOST = reader["SMTPHOST"].ToString();
                        data.SMTPSettingInfo.SMTPPORT = (int)reader["SMTPPORT"];

                        // The stored integer is cast to the AUTH_TYPE enum, the reverse of the
                        // enum value Save writes to SMTP_AUTHTYPE.
                        data.SMTPSettingInfo.AuthType = (AUTH_TYPE)((int)(reader["SMTP_AUTHTYPE"]));
                        data.SMTPSettingInfo.SSLEnabled = (reader["USESSL"].ToString() == "1");
                        // User and password columns are only meaningful for login authentication,
                        // which mirrors what Save writes.
                        if (data.SMTPSettingInfo.AuthType == AUTH_TYPE.AUTH_LOGIN)
                        {
                            data.SMTPSettingInfo.SMTPUSERNAME = reader["SMTPUSER"].ToString();

                            Blowfish myFish = new Blowfish(BlowfishKey);
                            // The password is stored encrypted with BlowfishKey and is decrypted
                            // here, so the in-memory settings hold plain text.
                            string sPass = myFish.Decrypt(reader["SMTPPASSWD"].ToString());
                            data.SMTPSettingInfo.SMTPPASSWD = sPass;

                        }
                    }
                    data.FromReceiveTyp = (ReceiverTypeSimple)((int)reader["MAIL_FROMTYPE"]);
                    data.From = reader["MAIL_FROM"].ToString();
                    data.ToReceiveTyp = (ReceiverType)((int)reader["MAIL_TOTYPE"]);
                    data.To = reader["MAIL_TO"].ToString();

                    // CC is optional. When MAIL_CCTYPE is DBNull, CCReceiveTyp and CC keep their
                    // defaults.
                    if (reader["MAIL_CCTYPE"] != DBNull.Value)
                    {
                        data.CCReceiveTyp = (ReceiverType)((int)reader["MAIL_CCTYPE"]);
                        data.CC = reader["MAIL_CC"].ToString();
                    }

                    data.IncludeWFData = ((int)reader["INCLUDE_WF_DATA"] == 1);
                    data.ExecuteAsSammelMail = ((int)reader["EXECUTE_AS_SAMMELMAIL"] == 1);
                    // The boxed column value is unboxed directly to the enum, so the column must
                    // come back as a value with the enum's underlying integer type.
                    data.TO_AdressingType = (EmailAdressingFormat.AdressingTypes)reader["MAIL_TO_ADRESSINGTYPE"];
                }

                // The reader is closed before SMTPSettings.GetInfo issues another command on the
                // same connection.
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }

                // For standard SMTP, host, port and credentials come from the shared settings
                // rather than from this row.
                if (data.UseStandardSMTP)
                {
                    data.SMTPSettingInfo = SMTPSettings.GetInfo(con);
                    if (data.SMTPSettingInfo == null)
                    {
                        if (data.SMTPSettingInfo.Error != null)
                        {
                        }
                    }
                }

                // Assigns the field directly instead of using the Data setter, so no
                // PropertyChanged event is raised by a load.
                _data = data;
                return this;
            }
            catch (Exception ex)
            {
                // Every failure, including cast errors and a missing column, leads to the same
                // null result without further detail.
                return null;
            }
            finally
            {
                // Covers the case where an exception was thrown before the reader could be closed
                // in the try block.
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Sends or queues the notification for one workflow instance. The result starts as success
        /// and becomes false only if an exception reaches the outer catch in the sending section.
        /// Address resolution runs outside that try.
        /// </summary>
        public override BoolResult Execute(string sWFInstanceId, OdbcConnection con)
        {
            // With no To addresses, the loop below never runs and this initial true is returned
            // unchanged.
            BoolResult bResult = new BoolResult(true, null);

            #region destinations

            // Each entry carries an address plus an addressing type and a subject extension, so
            // one user can produce several entries.
            List<EmailAdressingFormat> toEmails = new List<EmailAdressingFormat>();
            List<string> ccEmails = new List<string>();
            // Set when the To list starts with the all-invited-users tag. It lets an empty
            // recipient list count as success further down.
            bool bAllInvitedUsers = false;
            //alle zu empfänger abholen
            
            switch (_data.ToReceiveTyp)
            {
                // To holds semicolon-separated tags. Each tag is a user id or one of the special
                // tags handled in GetUserInfosFromTag.
                case ReceiverType.User:
                    //empfängeremail
                    // split: :k1;k2;k3 etc.
                    string[] toSplit = _data.To.Split(';');
                    // CHECK FOR ALL USERS
                    if (toSplit.Length > 0 && toSplit[0] == "BETEILIGTE_PERSONEN")
                    {
                        bAllInvitedUsers = true;
                    }
                    // Each tag can expand to zero, one or many users, depending on
                    // GetUserInfosFromTag.
                    foreach (String kuerzel in toSplit)
                    {
                        //alle einladenen Personen einer Instanz
                        foreach(UserInfo user in GetUserInfosFromTag(kuerzel, sWFInstanceId, con))
                        {
                            if (user.Error == null)
                            {
                                // In Redirected mode the user's own address is left out, and only
                                // what GetEmailAdressingFormat returns is added. In every other
                                // mode the user's own address is always added first.
                                if(_data.TO_AdressingType != EmailAdressingFormat.AdressingTypes.Redirected)
                                {
                                    toEmails.Add(new EmailAdressingFormat() { Email = user.EMAIL, AdressingType = EmailAdressingFormat.AdressingTypes.Normal });
                                }
                                

                                //check accounts for redirecteds
                                EmailAdressingFormat emailFormat = EmailAdressingFormat.GetEmailAdressingFormat(user, _data.TO_AdressingType == EmailAdressingFormat.AdressingTypes.Redirected, _data.TO_AdressingType == EmailAdressingFormat.AdressingTypes.Copy, con);


                                // A result with no address is not sent. Instead it is logged to
                                // the instance history below, so the gap is visible there.
                                if(emailFormat != null && !String.IsNullOrEmpty(emailFormat.Email))
                                {
                                    toEmails.Add(emailFormat);
                                }
                                else if(emailFormat != null)
                                {
                                    string userFullname = string.Empty;
                                    // Names the redirect destination if one is known, and
                                    // otherwise falls back to the source user. An empty
                                    // DestinationFullname selects the source.
                                    if(emailFormat.RedirectInfo.DestinationFullname == "")
                                    {
                                        userFullname = emailFormat.RedirectInfo.SourceFullname;
                                    }
                                    else
                                    {
                                        userFullname = emailFormat.RedirectInfo.DestinationFullname;
                                    }

                                    string msg = "Eskalationsstufe ";
                                    msg += ": " + String.Format("Eskalation : {0} für den Workflow ausgeführt. Der Benutzer {1} hat keine E-Mail Adresse hinterlegt", Description, userFullname);
                                    // Written to the workflow history as a system entry, so each
                                    // user without an address produces one entry per run.
                                    CWFDataHelper.WriteDmsHistoryEntry(sWFInstanceId, msg, WFHistoryEntryType.System, WorkflowProcessType.None, con);
                                }
                            }
                        }
                    }
                    break;
                // Each group name is expanded into a semicolon-separated list of member addresses.
                // Empty parts are filtered later by the IsNullOrEmpty check in the send loop.
                case ReceiverType.Group:
                    //die empfängergruppe abholen
                    String[] toEmailGroupSplit = _data.To.Split(';');
                    foreach (string sToMailGroup in toEmailGroupSplit)
                    {
                        string[] combUserEmails = common_cs.CHelpers.GetCombinedUserEmailsFromGroup(sToMailGroup, con).Split(';');
                        foreach (string userEmail in combUserEmails)
                        {
                            toEmails.Add(new EmailAdressingFormat() { Email = userEmail, AdressingType = EmailAdressingFormat.AdressingTypes.Normal }); 
                        }
                    }
                    break;
                // External addresses are taken as typed, with no lookup. "a@x;b@y" gives two
                // entries, and a trailing ';' gives an empty one that is skipped when sending.
                case ReceiverType.ExternalUser:
                    //freier empfänger
                    //dann hat der benutzer einen externen empfänger in das feld geschrieben
                    string[] toMailExtSplit = _data.To.Split(';');
                    foreach (string sToMailExt in toMailExtSplit)
                    {
                        toEmails.Add(new EmailAdressingFormat() { Email = sToMailExt, AdressingType = EmailAdressingFormat.AdressingTypes.Normal });
                    }
                    break;
            }

            // CC is resolved with the same three kinds, but each kind is guarded against a null CC
            // because CC is optional.
            switch (_data.CCReceiveTyp)
            {
                case ReceiverType.User:
                    //empfängeremail
                    // split: :k1;k2;k3 etc.
                    if (_data.CC != null)
                    {
                        String[] ccSplit = _data.CC.Split(';');
                        foreach (String kuerzel in ccSplit)
                        {
                            // GetUserInfosFromTag only returns users whose Error is null, so no
                            // Error check is needed here. Redirect handling is not applied to CC.
                            foreach (UserInfo user in GetUserInfosFromTag(kuerzel, sWFInstanceId, con))
                            {
                                ccEmails.Add(user.EMAIL);
                            }
                        }
                    }
                    break;
                case ReceiverType.Group:
                    //die empfängergruppe abholen
                    if (_data.CC != null)
                    {
                        String[] toEmailGroupSplit = _data.CC.Split(';');
                        foreach (string sToMailGroup in toEmailGroupSplit)
                        {
                            string combUserEmails = common_cs.CHelpers.GetCombinedUserEmailsFromGroup(sToMailGroup, con);
                            ccEmails.AddRange(combUserEmails.Split(';'));
                        }
                    }
                    break;
                case ReceiverType.ExternalUser:
                    //freier empfänger
                    //dann hat der benutzer einen externen empfänger in das feld geschrieben
                    if (_data.CC != null)
                    {
                        ccEmails.AddRange(_data.CC.Split(';'));
                    }
                    break;
            }

            //absender der emails
            string sFromMail = string.Empty;

            // The sender is a user id to look up or a literal address. If the lookup fails, or for
            // any other type, sFromMail stays empty.
            switch (_data.FromReceiveTyp)
            {
                case ReceiverTypeSimple.User:

                    // For the User kind, From is treated as a user id.
                    UserInfo absuser = User.GetById(_data.From, con);
                    if (absuser.Error == null)
                    {
                        sFromMail = absuser.EMAIL;
                    }
                    break;
                case ReceiverTypeSimple.ExternalUser:
                    sFromMail = _data.From;
                    break;
            }

            #endregion



            #region content

            // Any exception from here on, including the one rethrown after a failed send, is
            // turned into a false result with the exception message as the error.
            try
            {
                // The client is disposed when the block ends, including on the early return and on
                // exceptions.
                using (SmtpClient smtpClient = new SmtpClient())
                {
                    // Standard SMTP reads the shared settings freshly from the database at send
                    // time, instead of using what Load stored in _data.
                    if (_data.UseStandardSMTP)
                    {
                        //open a connection buffer
                        if (con.State == ConnectionState.Closed)
                        {
                            con.Open();
                        }

                        SMTPSettingsInfo info = SMTPSettings.GetInfo(con);

                        // Credentials are only set for login authentication. Otherwise the
                        // SmtpClient keeps its default credentials.
                        if (info.AuthType.Equals(AUTH_TYPE.AUTH_LOGIN))
                        {
                            System.Net.NetworkCredential credentails = new System.Net.NetworkCredential();
                            credentails.UserName = info.SMTPUSERNAME;
                            credentails.Password = info.SMTPPASSWD;

                            smtpClient.Credentials = credentails;
                        }
                        smtpClient.EnableSsl = info.SSLEnabled;

                        smtpClient.Host = info.SMTPHOST;
                        smtpClient.Port = info.SMTPPORT;
                    }
                    else
                    {
                        // This uses the custom settings that Load read from the notify row, so
                        // SMTPSettingInfo must be filled for a non-standard action.
                        if (_data.SMTPSettingInfo.AuthType.Equals(AUTH_TYPE.AUTH_LOGIN))
                        {
                            System.Net.NetworkCredential credentails = new System.Net.NetworkCredential();
                            credentails.UserName = _data.SMTPSettingInfo.SMTPUSERNAME;
                            credentails.Password = _data.SMTPSettingInfo.SMTPPASSWD;

                            smtpClient.Credentials = credentails;
                        }
                        smtpClient.EnableSsl = _data.SMTPSettingInfo.SSLEnabled;

                        smtpClient.Host = _data.SMTPSettingInfo.SMTPHOST;
                        smtpClient.Port = _data.SMTPSettingInfo.SMTPPORT;
                    }

                    // if the option all invitedusers is selected and no toEmails is selected - it is a successfull event
                    if (toEmails.Count == 0 & bAllInvitedUsers)
                    {
                        bResult.Result = true;
                        bResult.Error = null;
                        return bResult;
                    }

                    // Builds one message per To entry. Every message carries the full CC list, so
                    // with 3 To entries and 2 CC addresses, each CC recipient receives 3 copies.
                    foreach (EmailAdressingFormat adressFormat in toEmails)
                    {
                        // Entries with empty addresses, such as from empty group results or
                        // trailing separators, are skipped without logging.
                        if (!String.IsNullOrEmpty(adressFormat.Email))
                        {
                            //mail format
                            Console.WriteLine("Email : " + adressFormat.Email);
                            MailMessage mailMessage = new MailMessage();
                            // MailAddress throws on an empty string, so an unresolved sender ends
                            // the whole run through the outer catch with a false result.
                            mailMessage.From = new MailAddress(sFromMail);
                            mailMessage.To.Add(adressFormat.Email);

                            // CC addresses are only attached when the configured CC text is
                            // non-empty, whatever ccEmails holds.
                            if (!String.IsNullOrEmpty(_data.CC))
                            {
                                foreach (string sCCMail in ccEmails)
                                {
                                    if (!String.IsNullOrEmpty(sCCMail))
                                    {
                                        mailMessage.CC.Add(sCCMail);
                                    }
                                }
                            }

                            if (!String.IsNullOrEmpty(_data.Subject))
                            {
                                // The entry's SubjectExtension is appended directly to the subject
                                // without a separator.
                                mailMessage.Subject = _data.Subject + adressFormat.SubjectExtension;
                            }

                            if (!String.IsNullOrEmpty(_data.Message))
                            {
                                mailMessage.Body = _data.Message;
                            }

                            // Instance details are needed for the workflow table and for the
                            // Sammel file name. A failed lookup only records an Error and sending
                            // continues without them.
                            CWFInstanceInfo info = null;
                            try
                            {
                                Dralalio.WorkflowManager wfMgr = new Dralalio.WorkflowManager(new Dralalio.Context.CSystemContext(false));
                                info = wfMgr.GetWFInstanceInfo(sWFInstanceId);
                            }
                            catch (Exception ex)
                            {
                                Error = new CManageError("Fehler beim ermitteln der WorkflowInstanz-Informationen");
                            }

                            //write all wf data
                            // write only if we get all information
                            if (_data.IncludeWFData && info != null)
                            {
                                // Falls back to the raw creator id when the user cannot be
                                // resolved.
                                UserInfo user = User.GetById(info.Ersteller, con);
                                string username = info.Ersteller;
                                if (user != null && user.Error == null)
                                {
                                    username = user.CombinedUserString;
                                }

                                // Turns the plain-text line breaks into HTML breaks before
                                // switching the body to HTML, so the original message keeps its
                                // layout.
                                mailMessage.Body = mailMessage.Body.Replace("\r\n", "<br></br>");
                                mailMessage.IsBodyHtml = true;
                                mailMessage.BodyEncoding = System.Text.Encoding.UTF8;
                                mailMessage.Body += "<br></br><br></br><table width=\"100%\" border=\"1\"><th colspan=\"2\" bgcolor=\"#E6E3E3\">Workflowdaten</th>";
                                mailMessage.Body += "<tr>";
                                // Every value from the database goes through HtmlText, so names
                                // containing < or & cannot break the generated table.
                                mailMessage.Body += "<td><b>Workflowname</b></td><td>" + HtmlText(info.WFInfo.Name) + "</td>";
                                mailMessage.Body += "</tr>";
                                mailMessage.Body += "<td><b>Ersteller</b></td><td>" + HtmlText(username) + "</td>";
                                mailMessage.Body += "<tr>";
                                mailMessage.Body += "<td><b>Erstellt</b></td><td>" + HtmlText(info.Erstellt.ToString()) + "</td>";
                                mailMessage.Body += "<tr width=\"250\" valign=\"top\"><td ><b>Eingeladene Benutzer</b></td><td>";
                                // The nested table is only opened and closed when there are
                                // invited users, so an empty list leaves the cell blank.
                                if (info.InvitedUsers.Length > 0)
                                {
                                    mailMessage.Body += "<table width=\"100%\" border=\"0\"  cellpadding=\"0\" cellspacing=\"2\"><tr>";
                                }
                                foreach (CWFInvitedUser user2 in info.InvitedUsers)
                                {
                                    mailMessage.Body += "<tr><td>" + HtmlText(user2.Invite_Date.ToString()) + "</td><td align=\"right\" nowrap width=\"50%\">" + HtmlText(user2.Fullname) + "</td></tr>";
                                }
                                if (info.InvitedUsers.Length > 0)
                                {
                                    mailMessage.Body += "</tr></table>";
                                }
                                mailMessage.Body += "</tr></td>";

                                mailMessage.Body += "<tr><td valign=\"top\"><b>Info</b></td><td>";
                                // The Info1 entries are rendered as key/value rows using the same
                                // conditional nested-table pattern as the invited users.
                                if (info.Info1.Count > 0)
                                {
                                    mailMessage.Body += "<table width=\"100%\" border=\"0\"  cellpadding=\"0\" cellspacing=\"2\"><tr>";
                                }
                                
                                foreach (var infoEntry in info.Info1)
                                {
                                    mailMessage.Body += "<tr><td>" + HtmlText(infoEntry.Key) + "</td><td align=\"right\" nowrap width=\"50%\">" + HtmlText(infoEntry.Value) + "</td></tr>";
                                }
                                if (info.Info1.Count > 0)
                                {
                                    mailMessage.Body += "</tr></table>";
                                }
                                mailMessage.Body += "</td></tr>";
                                mailMessage.Body += "</table>";
                            }

                            // send the email
                            try
                            {
                                // Without the Sammel flag the message is sent at once. With it,
                                // the message is stored as Sammel entries and nothing is sent over
                                // SMTP here.
                                if (!this.Data.ExecuteAsSammelMail)
                                {
                                    smtpClient.Send(mailMessage);
                                }
                                else
                                {
                                    // The job info supplies the user id and the workflow id for
                                    // the Sammel entry. Without it, both texts keep their
                                    // "Unbekannt" defaults.
                                    JSJobInfo actJobInfo = common_cs.WFJobManagment.DBJobStore.GetJobInfoObject(sWFInstanceId, con);

                                    string sFileName = "Unbekannt (JobInfo nicht gesetzt)";
                                    string sUserName = "Unbekannt (JobInfo nicht gesetzt)";
                                    if (actJobInfo != null)
                                    {
                                        // The display name falls back to the raw user id when the
                                        // lookup fails or returns an error.
                                        UserInfo jobUser = User.GetById(actJobInfo.UserId, con);
                                        // um den Benutzernamen zu ermittlen.

                                        sUserName = actJobInfo.UserId;
                                        if (jobUser != null)
                                        {
                                            if (jobUser.Error == null)
                                            {
                                                sUserName = jobUser.CombinedUserString;
                                            }
                                        }
                                    }

                                    // um den Workflownamen zu ermittlen
                                    if (info != null)
                                    {
                                        sFileName = info.WFInfo.Name;
                                    }
                                    else
                                    {
                                        if (actJobInfo != null)
                                        {
                                            OdbcCommand wfTemplateCmd = new OdbcCommand("", con);

                                            wfTemplateCmd.CommandText = "select * from WFPOOL where SYS_ID=?";
                                            wfTemplateCmd.Parameters.AddWithValue("", actJobInfo.WF_ID);

                                            // The using block closes the reader before the Sammel
                                            // inserts reuse the connection.
                                            using (OdbcDataReader reader = wfTemplateCmd.ExecuteReader())
                                            {
                                                if (reader.Read())
                                                {
                                                    sFileName = reader["NAME"].ToString();
                                                }
                                            }
                                        }
                                    }


                                    // Creates one Sammel entry per address, To and CC alike, each
                                    // with the full subject and body. CC recipients therefore get
                                    // one entry per To recipient, as they would with direct
                                    // sending.
                                    foreach (MailAddress receiver in mailMessage.To)
                                    {

                                        UAManagement.WorkflowManagment.CSammelEMail.CreateSammelEmailEintrag(
                                            sWFInstanceId,
                                            sFileName,
                                            receiver.Address,
                                            mailMessage.Subject,
                                            mailMessage.Body,
                                            0,
                                            DateTime.Now,
                                            sUserName,
                                            false,
                                            true,
                                            con);
                                    }

                                    foreach (MailAddress receiver in mailMessage.CC)
                                    {

                                        UAManagement.WorkflowManagment.CSammelEMail.CreateSammelEmailEintrag(
                                            sWFInstanceId,
                                            sFileName,
                                            receiver.Address,
                                            mailMessage.Subject,
                                            mailMessage.Body,
                                            0,
                                            DateTime.Now,
                                            sUserName,
                                            false,
                                            true,
                                            con);
                                    }

                                }
                            }
                            catch (Exception ex)
                            {
                                // Records the sender, recipient and host in Error, and prefers the
                                // inner exception message because SmtpException often wraps the
                                // real cause.
                                string userError = String.Format("Fehler beim senden der Nachricht.\nVon : {0}\nAn : {1}\nVerwendeter SMTP-Host : {2}", sFromMail, adressFormat.Email, smtpClient.Host);

                                string error = ex.Message;

                                if (ex.InnerException != null)
                                {
                                    error = ex.InnerException.Message;
                                }


                                Error = new CManageError(String.Format("{0}\n\nFehlermeldung im Detail : {1}", userError, error));
                                // Rethrowing stops the loop, so the remaining recipients get
                                // nothing. The outer catch then sets the result error to this
                                // generic text, while the detail stays in Error.
                                throw new Exception("Fehler beim senden der Nachricht.");
                            }

                            // Everthing is done
                            bResult.Result = true;

                            string msg = "Eskalationsstufe ";
                            // Logs one history entry per recipient, naming the address and its
                            // subject extension.
                            msg += ": " + String.Format("Eskalation : {0} für den Workflow ausgeführt. (Empfänger : {1} {2})", Description, adressFormat.Email, adressFormat.SubjectExtension);

                            // Marks in the history that the message was only queued.
                            if (Data.ExecuteAsSammelMail)
                            {
                                msg += " Nachricht wird als Sammel-EMail versendet.";
                            }

                            CWFDataHelper.WriteDmsHistoryEntry(sWFInstanceId, msg, WFHistoryEntryType.System, WorkflowProcessType.None, con);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Clears the success flag that was set to true at the start or by an earlier
                // recipient. Messages already sent before the failure are not undone.
                bResult.Result = false;
                bResult.Error = new CManageError(ex.Message);
            }


            #endregion
            
            return bResult;
        }


        /// <summary>
        /// Resolves one tag from a To or CC list into user records. It returns an empty array when
        /// nothing matches, and it does not return users whose lookup reported an Error.
        /// </summary>
        private UserInfo[] GetUserInfosFromTag(String kuerzel, String sWFInstanceId, OdbcConnection con)
        {
            List<UserInfo> retval = new List<UserInfo>();

            // ABSENDER resolves to the user stored in SYS_DMS_JOBS for this instance id.
            if (kuerzel.Equals("ABSENDER"))
            {
                OdbcCommand cmd = new OdbcCommand("", con);
                cmd.CommandText = "select USERID from SYS_DMS_JOBS where ID=?";
                cmd.Parameters.AddWithValue("", sWFInstanceId);

                String sUserkuerzel = String.Empty;
                OdbcDataReader reader = cmd.ExecuteReader();
                // At most the first row is used. With no row, the id stays empty and nothing is
                // returned.
                if (reader.Read())
                {
                    sUserkuerzel = reader["USERID"].ToString();
                }
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }



                // ist der ersteller vorhanden
                if (!String.IsNullOrEmpty(sUserkuerzel))
                {
                    UserInfo userinfo = User.GetById(sUserkuerzel, con);

                    // kuerzel gibt es
                    if (userinfo.Error == null)
                    {
                        // Only INAKTIV equal to 0 passes here. Elsewhere in this method any value
                        // other than 1 passes.
                        if (userinfo.INAKTIV == 0 && userinfo.INAKTIV != 1)
                        {
                            // dann sende an ihn eine nachricht
                            retval.Add(userinfo);
                        }
                    }
                }
            }
            else if (kuerzel.Equals("BETEILIGTE_PERSONEN"))
            {
                #region get all invited users
                // get all invited users of the specific instance
                OdbcCommand cmd = new OdbcCommand("", con);
                cmd.CommandText = "select KUERZEL from WFINVITEDUSER where WF_INSTANCEID=?";
                cmd.Parameters.AddWithValue("", sWFInstanceId);

                List<String> invitedUsers = new List<string>();

                // All ids are read and the reader is closed before the per-user lookups run on the
                // same connection.
                OdbcDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    invitedUsers.Add(reader["KUERZEL"].ToString());
                }
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
                #endregion
                #region parse invited user string
                foreach (String invited in invitedUsers)
                {
                    // fall eine gruppe ist
                    if (invited.StartsWith("G:"))
                    {
                        UserInfos infos = UAManagement.FENSAREX.User.GetInGroup(invited.Replace("G:", ""), con);
                        if (infos.Error == null)
                        {
                            foreach (UserInfo info in infos.Result)
                            {
                                // Members of a group whose lookup failed are skipped entirely.
                                // Otherwise only members with INAKTIV equal to 1 are left out.
                                if (info.INAKTIV != 1)
                                {
                                    retval.Add(info);
                                }
                            }
                        }
                    }
                    else
                    {
                        // dann sende dem benutzer eine nachricht
                        UserInfo infos = UAManagement.FENSAREX.User.GetById(invited, con);
                        // Inactive users and failed lookups are skipped silently, so invited users
                        // without an account simply get no mail.
                        if (infos.Error == null && infos.INAKTIV != 1)
                        {
                            retval.Add(infos);
                        }
                    }
                }
                #endregion
            }
            else
            {
                // ist es ein normaler benutzer
                UserInfo userinfo = User.GetById(kuerzel, con);

                // dann sende dem benutzer eine nachricht
                if (userinfo.Error == null && userinfo.INAKTIV != 1)
                {
                    retval.Add(userinfo);
                }
            }

            return retval.ToArray();

        }

        /// <summary>
        /// Convert.ToString turns null into an empty string, and HtmlEncode escapes characters such
        /// as &lt;, &gt;, &amp; and quotes for safe insertion into the body.
        /// </summary>
        private static string HtmlText(object value)
        {
            return System.Net.WebUtility.HtmlEncode(Convert.ToString(value));
        }

        /// <summary>
        /// Writes the base record first and then inserts or updates the notify row keyed by ID. It
        /// returns the first failure it meets.
        /// </summary>
        public override BoolResult Save(OdbcConnection con)
        {
            BoolResult result = new BoolResult();

            // If the base save fails, the notify row is not touched, so no notify row is written
            // without its base record.
            result = base.Save(con);
            if (!result.Result)
            {
                return result;
            }

            // The key column tells InsertOrUpdateTable which row to match. ESCALATIONID is also
            // repeated in paras so that an insert sets it.
            CDbFunctions.SQL_PARA[] keys = new CDbFunctions.SQL_PARA[]
                {
                    new CDbFunctions.SQL_PARA("ESCALATIONID", ID)
                };

            List<CDbFunctions.SQL_PARA> paras = new List<CDbFunctions.SQL_PARA>();

            paras.Add(new CDbFunctions.SQL_PARA("ESCALATIONID", ID));
            paras.Add(new CDbFunctions.SQL_PARA("SUBJECT", _data.Subject));
            paras.Add(new CDbFunctions.SQL_PARA("MESSAGE", _data.Message));

            paras.Add(new CDbFunctions.SQL_PARA("USESTANDARDSMTP", _data.UseStandardSMTP ? 1 : 0));

            // SMTP columns are only supplied for custom SMTP. In that case the user and encrypted
            // password are only written for login authentication, matching what Load reads.
            if (!_data.UseStandardSMTP)
            {
                paras.Add(new CDbFunctions.SQL_PARA("USESSL", _data.SMTPSettingInfo.SSLEnabled ? 1 : 0));
                paras.Add(new CDbFunctions.SQL_PARA("SMTPHOST", _data.SMTPSettingInfo.SMTPHOST));
                paras.Add(new CDbFunctions.SQL_PARA("SMTPPORT", _data.SMTPSettingInfo.SMTPPORT));
                if (_data.SMTPSettingInfo.AuthType == AUTH_TYPE.AUTH_LOGIN)
                {
                    paras.Add(new CDbFunctions.SQL_PARA("SMTPUSER", _data.SMTPSettingInfo.SMTPUSERNAME));

                    Blowfish myFish = new Blowfish(BlowfishKey);
                    // The password is encrypted with the same BlowfishKey that Load decrypts with.
                    string encryptPass = myFish.Encrypt(_data.SMTPSettingInfo.SMTPPASSWD);
                    paras.Add(new CDbFunctions.SQL_PARA("SMTPPASSWD", encryptPass));
                }
                paras.Add(new CDbFunctions.SQL_PARA("SMTP_AUTHTYPE", _data.SMTPSettingInfo.AuthType));
            }


            paras.Add(new CDbFunctions.SQL_PARA("MAIL_FROMTYPE", (int)_data.FromReceiveTyp));
            paras.Add(new CDbFunctions.SQL_PARA("MAIL_FROM", _data.From));
            paras.Add(new CDbFunctions.SQL_PARA("MAIL_TOTYPE", (int)_data.ToReceiveTyp));
            paras.Add(new CDbFunctions.SQL_PARA("MAIL_TO", _data.To));

            // The CC type and value are always written, even when CC is null.
            paras.Add(new CDbFunctions.SQL_PARA("MAIL_CCTYPE", (int)_data.CCReceiveTyp));
            paras.Add(new CDbFunctions.SQL_PARA("MAIL_CC", _data.CC));

            paras.Add(new CDbFunctions.SQL_PARA("INCLUDE_WF_DATA", _data.IncludeWFData ? 1 : 0));
            paras.Add(new CDbFunctions.SQL_PARA("MAIL_TO_ADRESSINGTYPE", (int)_data.TO_AdressingType));
            paras.Add(new CDbFunctions.SQL_PARA("EXECUTE_AS_SAMMELMAIL", _data.ExecuteAsSammelMail ? 1 : 0));
            
            // InsertOrUpdateTable decides between insert and update. Only its boolean result is
            // kept, with a fixed error message on failure.
            result.Result = CDbFunctions.InsertOrUpdateTable("WFNOTIFY_ESCALATION", keys, paras.ToArray(), con);
            if (!result.Result)
            {
                result.Error = new CManageError("Problem beim aktualisieren des Datensatzes der Eskalationsregel.");
            }
           
            return result;
        }

        /// <summary>
        /// Deletes the escalation-rule- record
        /// </summary>
        /// <param name="con">the database connection</param>
        public override BoolResult Delete(OdbcConnection con)
        {
            // The base record is deleted first. If that reports an error, the notify row is left
            // in place.
            BoolResult res = base.Delete(con);

            // entering the base delete failed
            if (res.Error != null)
            {
                return res;
            }

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "delete from WFNOTIFY_ESCALATION where ESCALATIONID=?";

            // m_sID is the base class field holding this action's ID, the same key that Save
            // writes.
            cmd.Parameters.AddWithValue("", m_sID);

            // Deleting zero rows counts as failure, so calling Delete for an action without a
            // notify row reports an error even if the base delete succeeded.
            if (cmd.ExecuteNonQuery() > 0)
            {
                res.Result = true;
            }
            else
            {
                res.Result = false;
                res.Error = new CManageError("Fehler beim Löschen des Eskalationsdatensatzes.");
            }

            return res;
        }
        #endregion


        #endregion
    }
}
