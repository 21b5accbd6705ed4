/*
 * Defines a workflow activity that sends one email per resolved recipient, either directly over
 * SMTP or by storing grouped-mail entries in the database. CacheMetadata checks the configured To,
 * From, CC, host and body at design time. At run time Execute opens a single ODBC connection from
 * the workflow's system data and uses it for every lookup. It resolves To, CC and From according
 * to their receiver-type settings into addressing entries, a CC list and a sender address, using
 * HandleEmailAdressing for redirect or copy targets and GetEmailFromUser for stored user
 * addresses. The body is then extended with job info and a document deep link on request before it
 * is stored or sent.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Data.Odbc;
using System.Net.Mail;
using System.Text.RegularExpressions;
using ActivityLib.Allgemein;
using common_cs;
using UAManagement;
using UAManagement.Attributes.DesignerUI;
using UAManagement.Capture;
using UAManagement.Email;
using UAManagement.FENSAREX;
using UAManagement.Helpers;
using UAManagement.WorkflowManagment;
using UAManagement.Server;
using UAManagement.Viewer;
using Types;
using Dralalio;
using Dralalio.Context;


namespace ActivityLib
{
    using UAManagement.Exceptions;
    using UAManagement.WorkflowManagment;

    /// <summary>
    /// Only Subject is an InArgument evaluated from the workflow context; To, From, CC and all SMTP
    /// settings are plain properties, so they hold the same values for every run of a given
    /// activity instance.
    /// </summary>
    [ToolboxBitmap(typeof(SendMail), "ua30w_klein.bmp")]
    [Designer(typeof(EmailDesignerExt))]
    public sealed class SendMailExt : NativeActivity
    {
        #region user data
        /// <summary>
        /// Gets or sets the Receivers name. Requiered
        /// </summary>
        [Browsable(false)]
        [RequiredArgument]
        public string To { get; set; }
        /// <summary>
        /// Gets or sets the Sender´s name.Requiered
        /// </summary>
        [Browsable(false)]
        [RequiredArgument]
        public string From { get; set; }
        /// <summary>
        /// Gets or sets the mail´s subject.Requiered
        /// </summary>
        [Browsable(false)]
        [RequiredArgument]
        public InArgument<string> Subject { get; set; }
        /// <summary>
        /// Starts empty, so CacheMetadata reports an error until a host is set, even when
        /// EnableStandardSMTPHost makes Execute take the host from the database instead.
        /// </summary>
        private string _sSmtpHost = "";
        /// <summary>
        /// Used only when EnableStandardSMTPHost is false; otherwise the port comes from the stored
        /// SMTP settings.
        /// </summary>
        private int _nPort = 25;
        private string _sBody = "";
        private string _sUsername = "";
        /// <summary>
        /// Holds the password in encrypted form; Execute decrypts it with Blowfish just before
        /// building the credentials, and only when the value is non-empty.
        /// </summary>
        private string _sPasswd = "";
        private bool _bEnableSSL = false;
        /// <summary>
        /// Passed to HandleEmailAdressing; when true the user's own address is not added and only
        /// the redirect target from GetEmailAdressingFormat can receive the mail.
        /// </summary>
        private bool _bRedirect = false;
        private bool _bSVCpoy = false;
        private bool _bEnableInfoFields = false;
        /// <summary>
        /// When true, Execute sends nothing over SMTP and writes one CSammelEMail entry per
        /// recipient and per CC address instead.
        /// </summary>
        private bool _bEMailGrouped = false;
        /// <summary>
        /// Defaults to true, so the SMTP host, port, SSL and login come from SMTPSettings in the
        /// database unless the activity's own values are chosen explicitly.
        /// </summary>
        private bool _bEnableStandardSMTPHost = true;
        /// <summary>
        /// Consulted only on the activity's own SMTP path; only AUTH_LOGIN attaches credentials,
        /// and any other value leaves the client without explicit credentials.
        /// </summary>
        private AUTH_TYPE _Authentifizierung = AUTH_TYPE.NONE;
        private ReceiverType _ReceiverTyp = ReceiverType.Receiver_User;
        private ReceiverType _ReceiverTypCC = ReceiverType.Receiver_User;
        private ReceiverTypeSimple _ReceiverTypFrom = ReceiverTypeSimple.Receiver_User;

        /// <summary>
        /// Gets or sets the mail´s CC.
        /// </summary>
        [Browsable(false)]
        public string CC { get; set; }
        /// <summary>
        /// Gets or sets the smtp host address.Default Value: empty string
        /// </summary>
        [DefaultValue("")]
        [Browsable(false)]
        public string SmtpHost
        {
            get { return _sSmtpHost; }
            set { _sSmtpHost = value; }
        }
        /// <summary>
        /// Gets or sets the smtp host port.Default Value: 25
        /// </summary>
        [DefaultValue(25)]
        [Browsable(false)]
        public int Port
        {
            get { return _nPort; }
            set { _nPort = value; }
        }
        /// <summary>
        /// Gets or sets the Mail´s body content.Default Value: empty string
        /// </summary>
        [DefaultValue("")]
        [Browsable(false)]
        public string Body
        {
            get { return _sBody; }
            set { _sBody = value; }
        }
        /// <summary>
        /// Gets or sets the username (it is used for authentication).Default value: empty string
        /// </summary>
        [DefaultValue("")]
        [Browsable(false)]
        public string Username
        {
            get { return _sUsername; }
            set { _sUsername = value; }
        }
        /// <summary>
        /// Gets or sets the password (it is used for authentication).Default value: empty string
        /// </summary>
        [DefaultValue("")]
        [Browsable(false)]
        public string Passwd
        {
            get { return _sPasswd; }
            set { _sPasswd = value; }
        }
        /// <summary>
        /// Gets or sets the value if it is ssl enabled.Default value: false
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool EnableSSL
        {
            get { return _bEnableSSL; }
            set { _bEnableSSL = value; }
        }

        /// <summary>
        /// Controls whether user recipients get their mail redirected instead of delivered to their
        /// own address; it only affects recipients resolved through HandleEmailAdressing, which are
        /// the user-type To entries.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool Redirect
        {
            get { return _bRedirect; }
            set { _bRedirect = value; }
        }

        /// <summary>
        /// Passed with Redirect to EmailAdressingFormat.GetEmailAdressingFormat; together they
        /// decide whether a missing copy or redirect address is written to the history.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool SVCopy
        {
            get { return _bSVCpoy; }
            set { _bSVCpoy = value; }
        }
        /// <summary>
        /// When true, the job info key/value pairs are appended to the body before sending or
        /// storing.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool EnableInfoFields
        {
            get { return _bEnableInfoFields; }
            set { _bEnableInfoFields = value; }
        }

        /// <summary>
        /// Selects the grouped storage path in Execute instead of the direct SMTP send.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        public bool EMailGrouped
        {
            get { return _bEMailGrouped; }
            set { _bEMailGrouped = value; }
        }

        /// <summary>
        /// Chooses between the database SMTP settings and the activity's SmtpHost, Port, EnableSSL,
        /// Username and Passwd.
        /// </summary>
        [DefaultValue(true)]
        [Browsable(false)]
        public bool EnableStandardSMTPHost
        {
            get { return _bEnableStandardSMTPHost; }
            set { _bEnableStandardSMTPHost = value; }
        }

        [Browsable(false)]
        [RequiredArgument]
        [DefaultValue(AUTH_TYPE.NONE)]
        public AUTH_TYPE Authentifizierung { get { return _Authentifizierung; } set { _Authentifizierung = value; } }

        /// <summary>
        /// Decides how To is read: as ';'-separated user ids, as group ids expanded to addresses,
        /// or as literal addresses. Only the literal-address form is format-checked in
        /// CacheMetadata.
        /// </summary>
        [RequiredArgument]
        [DefaultValue(ReceiverType.Receiver_User)]
        [Browsable(false)]
        public ReceiverType ReceiverTyp { get { return _ReceiverTyp; } set { _ReceiverTyp = value; } }

        /// <summary>
        /// Same three interpretations as ReceiverTyp, applied to CC.
        /// </summary>
        [RequiredArgument]
        [DefaultValue(ReceiverType.Receiver_User)]
        [Browsable(false)]
        public ReceiverType ReceiverTypCC { get { return _ReceiverTypCC; } set { _ReceiverTypCC = value; } }

        /// <summary>
        /// Decides whether From is a user id (or the submitter token) that must be resolved to an
        /// address, or a literal address.
        /// </summary>
        [RequiredArgument]
        [DefaultValue(ReceiverType.Receiver_User)]
        [Browsable(false)]
        public ReceiverTypeSimple ReceiverTypFrom { get { return _ReceiverTypFrom; } set { _ReceiverTypFrom = value; } }

        #endregion

        public SendMailExt()
        {
            // DisplayName prefixes every validation message from CacheMetadata, so renaming the
            // activity changes those messages too.
            DisplayName = "Email versenden";
        }

        #region activity implementation
        /// <summary>
        /// Adds validation errors instead of throwing, so the designer can list all problems at
        /// once. Format checks run only for the fields set to the email receiver type.
        /// </summary>
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);

            if (string.IsNullOrEmpty(To))
                metadata.AddValidationError(string.Format("{0} : {1}", DisplayName, "Empfänger muss festgelegt sein."));
            else if (ReceiverTyp == ReceiverType.Receiver_Email)
            {
                EmailHelper eHelp = new EmailHelper();
                foreach (string s in To.Split(new char[] { ';' }))
                {
                    if (string.IsNullOrEmpty(s))
                        continue;
                    if (!eHelp.IsValidEmail(s))
                        metadata.AddValidationError(string.Format("{0} : Die eingegebene Email im Empfänger Feld ({1}) ist kein gültiges E-Mail-Format.", DisplayName, s));
                }
            }
            // From is checked as one address and is not split on ';'.
            if (string.IsNullOrEmpty(From))
                metadata.AddValidationError(string.Format("{0} : {1}", DisplayName, "Absender muss festgelegt sein."));
            else if (ReceiverTypFrom == ReceiverTypeSimple.Receiver_Email)
            {
                if (!new EmailHelper().IsValidEmail(From))
                    metadata.AddValidationError(string.Format("{0} : Die eingegebene Email im Absender Feld ({1}) ist kein gültiges E-Mail-Format.", DisplayName, From));
            }
            if (!string.IsNullOrEmpty(CC))
                if (ReceiverTypCC == ReceiverType.Receiver_Email)
                {
                    EmailHelper eHelp = new EmailHelper();
                    // Every segment goes through IsValidEmail, including an empty one produced by
                    // a trailing ';'.
                    foreach (string s in CC.Split(new char[] { ';' }))
                    {
                        if (!eHelp.IsValidEmail(s))
                            metadata.AddValidationError(string.Format("{0} : Die eingegebene Email im CC Feld ({1}) ist kein gültiges E-Mail-Format.", DisplayName, s));
                    }
                }
            if (string.IsNullOrEmpty(SmtpHost))
                metadata.AddValidationError(string.Format("{0} : {1}", DisplayName, "SmtpHost muss festgelegt werden."));
            // Body is required, so a mail with only a subject fails validation.
            if (string.IsNullOrEmpty(Body))
                metadata.AddValidationError(string.Format("{0} : {1}", DisplayName, "Nachricht muss festgelegt werden."));
        }

        /// <summary>
        /// Resolves recipients, CC and sender against the database, builds the final body, then
        /// either stores grouped entries or sends mails. The connection opened here is closed at
        /// the end of whichever branch runs.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
            string varTo = To;
            string varFrom = From;
            // Subject is the only value read from the workflow context; the other values are
            // copied from the properties.
            string varSubject = Subject.Get(context);
            string varCC = CC;
            string varSmtpHost = SmtpHost;
            int varPort = Port;
            List<EmailAdressingFormat> lstEmailFormat = new List<EmailAdressingFormat>();
            List<string> lstCC = new List<string>();
            // The system data supplies the connection string, the document GUID used for the deep
            // link and the submitter data used on the send-error and grouped paths.
            CWFData varSData = CWFDataHelper.GetSystemVar(context);
            OdbcConnection conUnides = new OdbcConnection(varSData.UnidesConnStr);
            // If Open fails, the exception is discarded and execution continues with a closed
            // connection. Only the standard-host SMTP path reopens it later.
            try
            {
                conUnides.Open();
            }
            catch (Exception exOpenConnection)
            {
            }
            #region giving inputvariables their right check
            // Fills lstEmailFormat. Each entry carries the address, an addressing type and an
            // optional subject extension that is appended to the subject per recipient.
            switch (ReceiverTyp)
            {
                case ReceiverType.Receiver_User:
                    foreach (string sKuerzel in varTo.Split(';'))
                    {
                        // "ABSENDER" is an exact, case-sensitive token that stands for the user
                        // who submitted this workflow job.
                        if (sKuerzel.Equals("ABSENDER"))
                        {
                            OdbcCommand cmdGetSubmitter = new OdbcCommand("", conUnides);
                            // The job row is keyed by the workflow instance id, so this returns
                            // the USERID of the job that started this workflow.
                            cmdGetSubmitter.CommandText = "select USERID from SYS_DMS_JOBS where ID=?";
                            cmdGetSubmitter.Parameters.AddWithValue("", context.WorkflowInstanceId.ToString());
                            string SubmitterID = string.Empty;
                            OdbcDataReader sanitizerSubmitter = cmdGetSubmitter.ExecuteReader();
                            if (sanitizerSubmitter.Read())
                                SubmitterID = sanitizerSubmitter["USERID"].ToString();

                            // The reader is closed before the next command runs on the same
                            // connection.
                            if (sanitizerSubmitter != null && !sanitizerSubmitter.IsClosed)
                                sanitizerSubmitter.Close();

                            // If no job row or user id is found, the token adds no recipient and
                            // nothing is logged.
                            if (!string.IsNullOrEmpty(SubmitterID))
                            {
                                var usrInfo = User.GetById(SubmitterID, conUnides);
                                // HandleEmailAdressing can return zero, one or two entries for one
                                // user, depending on Redirect, SVCopy and which addresses exist.
                                lstEmailFormat.AddRange(HandleEmailAdressing(usrInfo, context.WorkflowInstanceId.ToString(), conUnides));
                            }
                        }
                        else
                        {
                            // Every other segment, including an empty one, is treated as a user
                            // id.
                            var usrInfo = User.GetById(sKuerzel, conUnides);
                            lstEmailFormat.AddRange(HandleEmailAdressing(usrInfo, context.WorkflowInstanceId.ToString(), conUnides));
                        }
                    }
                    break;
                case ReceiverType.Receiver_Group:
                    // The split array is built before the loop, so overwriting varTo inside does
                    // not change the iteration. After the loop varTo holds the last group's
                    // expansion, and that is what the console log later prints as To.
                    foreach (string sGroupKuerzel in varTo.Split(';'))
                    {
                        varTo = CHelpers.GetCombinedUserEmailsFromGroup(sGroupKuerzel, conUnides);
                        foreach (string s in varTo.Split(';'))
                        {
                            // An empty RedirectInfo is attached so that later code reading
                            // RedirectInfo.Source does not hit a null RedirectInfo.
                            lstEmailFormat.Add(new EmailAdressingFormat() { Email = s, AdressingType = EmailAdressingFormat.AdressingTypes.Normal, RedirectInfo = new RedirectInfos() });
                        }
                    }
                    break;
                case ReceiverType.Receiver_Email:
                    // Segments are taken as they are. The direct-send loop skips empty ones, but
                    // the grouped path stores them.
                    foreach (string s in varTo.Split(';'))
                        lstEmailFormat.Add(new EmailAdressingFormat() { Email = s, AdressingType = EmailAdressingFormat.AdressingTypes.Normal });
                    break;
            }
            // Fills lstCC with plain addresses. CC recipients never go through redirect handling.
            switch (ReceiverTypCC)
            {
                case ReceiverType.Receiver_User:
                    // CC is optional, so a null value adds no CC for any receiver type.
                    if (varCC != null)
                        foreach (string sKuerzel in varCC.Split(';'))
                        {
                            if (sKuerzel.Equals("ABSENDER"))
                            {
                                OdbcCommand cmdGetSubmitter = new OdbcCommand("", conUnides);
                                cmdGetSubmitter.CommandText = "select USERID from SYS_DMS_JOBS where ID=?";
                                cmdGetSubmitter.Parameters.AddWithValue("", context.WorkflowInstanceId.ToString());
                                string SubmitterID = string.Empty;
                                OdbcDataReader sanitizerSubmitter = cmdGetSubmitter.ExecuteReader();
                                if (sanitizerSubmitter.Read())
                                    SubmitterID = sanitizerSubmitter["USERID"].ToString();

                                if (sanitizerSubmitter != null && !sanitizerSubmitter.IsClosed)
                                    sanitizerSubmitter.Close();
                                if (!string.IsNullOrEmpty(SubmitterID))
                                {
                                    var usrInfo = User.GetById(SubmitterID, conUnides);
                                    // A lookup error skips the submitter without a history note. A
                                    // user without an address gets a history note marked "(CC)".
                                    if (usrInfo.Error == null)
                                    {
                                        if (!string.IsNullOrWhiteSpace(usrInfo.EMAIL))
                                            lstCC.Add(usrInfo.EMAIL);
                                        else
                                            CWFDataHelper.WriteDmsHistoryEntry(context.WorkflowInstanceId.ToString(), string.Format("Der Benutzer {0} hat keine E-Mail hinterlegt. (CC)", usrInfo.CombinedUserString), WFHistoryEntryType.System, conUnides);
                                    }
                                }
                            }
                            else
                            {
                                // Blank segments are skipped here, unlike in the To user branch.
                                if (string.IsNullOrWhiteSpace(sKuerzel)) 
                                    continue;
                                // The address comes straight from the BENUTZER table. User.GetById
                                // is called only to get a readable name for the history note when
                                // no address is found.
                                string sEmail = GetEmailFromUser(sKuerzel, conUnides);
                                if (string.IsNullOrEmpty(sEmail))
                                {
                                    var usrInfo = User.GetById(sKuerzel, conUnides);
                                    if (usrInfo.Error == null)
                                        CWFDataHelper.WriteDmsHistoryEntry(context.WorkflowInstanceId.ToString(), string.Format("Der Benutzer {0} hat keine E-Mail hinterlegt.", usrInfo.CombinedUserString), WFHistoryEntryType.System, conUnides);
                                    else
                                        CWFDataHelper.WriteDmsHistoryEntry(context.WorkflowInstanceId.ToString(), string.Format("Der Benutzer {0} hat keine E-Mail hinterlegt.", sKuerzel), WFHistoryEntryType.System, conUnides);
                                }
                                else
                                    lstCC.Add(sEmail);
                            }
                        }
                    break;
                case ReceiverType.Receiver_Group:
                    if (varCC != null)
                        foreach (string sGroupKuerzel in varCC.Split(';'))
                        {
                            // varCC is replaced by each group's expansion, so after the loop it
                            // holds only the last group's result. The direct-send path later tests
                            // varCC to decide whether to attach CCs.
                            varCC = CHelpers.GetCombinedUserEmailsFromGroup(sGroupKuerzel, conUnides);
                            lstCC.AddRange(varCC.Split(';'));
                        }
                    break;
                case ReceiverType.Receiver_Email:
                    if (varCC != null)
                        lstCC.AddRange(varCC.Split(';'));
                    break;
            }
            // Remains empty if the sender cannot be resolved. In the direct-send path the
            // MailAddress constructor then throws, and the finally block still disposes the client
            // and closes the connection.
            string sSenderEmail = string.Empty;
            #region give sendermail the right value
            switch (ReceiverTypFrom)
            {
                case ReceiverTypeSimple.Receiver_User:
                    // The submitter token for From is "SYSTEMVAR.ABSENDER", not the "ABSENDER"
                    // used in To and CC. Any other value is looked up as a user id through
                    // GetEmailFromUser.
                    if (From.Equals("SYSTEMVAR.ABSENDER"))
                    {
                        OdbcCommand cmdGetSubmitter = new OdbcCommand("", conUnides);
                        cmdGetSubmitter.CommandText = "select USERID from SYS_DMS_JOBS where ID=?";
                        cmdGetSubmitter.Parameters.AddWithValue("", context.WorkflowInstanceId.ToString());
                        string SubmitterID = string.Empty;
                        OdbcDataReader sanitizerSubmitter = cmdGetSubmitter.ExecuteReader();
                        if (sanitizerSubmitter.Read())
                            SubmitterID = sanitizerSubmitter["USERID"].ToString();

                        if (sanitizerSubmitter != null && !sanitizerSubmitter.IsClosed)
                            sanitizerSubmitter.Close();

                        if (!string.IsNullOrEmpty(SubmitterID))
                        {
                            UserInfo info = User.GetById(SubmitterID, conUnides);
                            if (info.Error == null)
                            {
                                if (!string.IsNullOrWhiteSpace(info.EMAIL))
                                    sSenderEmail = info.EMAIL;
                                else
                                    CWFDataHelper.WriteDmsHistoryEntry(context.WorkflowInstanceId.ToString(), string.Format("Der Benutzer {0} hat keine E-Mail hinterlegt. ", info.CombinedUserString), WFHistoryEntryType.System, conUnides);
                            }
                        }
                    }
                    else
                        sSenderEmail = GetEmailFromUser(From, conUnides);
                    break;
                case ReceiverTypeSimple.Receiver_Email:
                    // A literal From address is used as it is; CacheMetadata has already checked
                    // its format.
                    sSenderEmail = From;
                    break;
            }
            #endregion
            #endregion
            #region final check and mail sending(s)

            // Works on a local copy, so the appended info fields and link replacement never change
            // the Body property.
            string sBody = _sBody;
            // Adds a "\n\n" separator and then one "\nkey : value" line per entry. For example,
            // body "Hallo" with {Status: Offen} becomes "Hallo\n\n\nStatus : Offen". A null
            // dictionary leaves only the separator.
            if (EnableInfoFields)
            {
                Dictionary<string, string> dict = WorkflowManager.GetJobInfo(context.WorkflowInstanceId.ToString(), new CSystemContext(false), conUnides);
                sBody += "\n\n";
                if (dict != null)
                    foreach (KeyValuePair<string, string> KVP in dict)
                    {
                        sBody = sBody + "\n" + KVP.Key + " : " + KVP.Value;
                    }
            }
            // The dollar signs are escaped, so the pattern matches the literal token $LINK$.
            // Replace later substitutes every occurrence with the same link.
            Regex RegExLink = new Regex(@"\$LINK\$");
            if (RegExLink.Match(sBody).Success)
            {
                CSystemContext psc = new CSystemContext(false);
                CWFData wfdata = CWFDataHelper.GetSystemVar(context);
                CDocumentData ddata = Document.GetById(varSData.DocumentGuid, conUnides);
                // A link is created only when the document has an archive id and a web host is
                // configured; otherwise the $LINK$ token stays in the body unchanged.
                if (!string.IsNullOrEmpty(ddata.ARCHIVID) && !string.IsNullOrEmpty(psc.Data.UAWebHostUri))
                {
                    // create a deeplink for the document
                    var dpdata = new UAManagement.Viewer.DeepLinkInfo();
                    dpdata.Hostname = psc.Data.UAWebHostUri;
                    dpdata.IssuedFrom = wfdata.Absender;
                    dpdata.IssuedTo = "";
                    dpdata.ValidFrom = DateTime.Now;
                    dpdata.DocUID = ddata.ARCHIVID;
                    // "N" gives 32 hex digits without dashes, uppercased here. This id forms the
                    // PID query value of the link.
                    dpdata.PublishUID = Guid.NewGuid().ToString("N").ToUpper();
                    dpdata.Source = UAManagement.Viewer.DL_DOC_SOURCE.ARCHIVE;
                    dpdata.IssueType = UAManagement.Viewer.ISSUE_TYPE.DOCUMENT_VIEW;
                    // create dplink with the values above and save it to db
                    UAManagement.Viewer.DeepLinkMng.SavePublishDeepLinkToDB(dpdata, conUnides);
                    // replace string with the created deeplink
                    string sPublishDL = dpdata.Hostname + "/PDV?PID=" + dpdata.PublishUID;
                    sBody = RegExLink.Replace(sBody, sPublishDL);
                }
            }
            // Nothing is sent over SMTP on this path. sSenderEmail appears only in the log, and
            // each stored entry carries the workflow name, the submitter's full name and the
            // numeric addressing type.
            if (_bEMailGrouped)
            {
                CWFData wfdata = CWFDataHelper.GetSystemVar(context);
                CHelpFunctions.LogIfNotRunAsService("Email-Grouped", ConsoleColor.Gray);
                CHelpFunctions.LogIfNotRunAsService(string.Format("Email from : {0} - {1}", sSenderEmail, varFrom), ConsoleColor.Gray);
                foreach (EmailAdressingFormat emaf in lstEmailFormat)
                {
                    // The extended log line is used only for non-group recipients whose redirect
                    // info names a source. Group entries always carry an empty RedirectInfo.
                    if (emaf.RedirectInfo != null && emaf.RedirectInfo.Source != null && ReceiverTyp != ReceiverType.Receiver_Group)
                        CHelpFunctions.LogIfNotRunAsService(string.Format("Subject : {0}\nAdressingType : {1}\nTO Email : {2}\nSourceFullname : {3}\nDestinationFullname : {4}", varSubject + emaf.SubjectExtension, emaf.AdressingType.ToString(), emaf.Email, emaf.RedirectInfo.SourceFullname, emaf.RedirectInfo.DestinationFullname), ConsoleColor.Yellow);
                    else
                        CHelpFunctions.LogIfNotRunAsService(string.Format("Subject : {0}\nAdressingType : {1}\nTO Email : {2}", varSubject + emaf.SubjectExtension, emaf.AdressingType.ToString(), emaf.Email), ConsoleColor.Gray);
                    CHelpFunctions.LogIfNotRunAsService(string.Format("WF_ID : {0}\nAN : {1}\nSUBJECT : {2}\nBODY+INFO : {3}\nADRESSTYPE : {4}", context.WorkflowInstanceId.ToString(), emaf.Email, varSubject + emaf.SubjectExtension, sBody, (int)emaf.AdressingType), ConsoleColor.Gray);
                    // One entry is stored per addressing entry, including entries whose address is
                    // empty.
                    CSammelEMail.CreateSammelEmailEintrag(context.WorkflowInstanceId.ToString(), wfdata.Workflowname, emaf.Email, varSubject + emaf.SubjectExtension, sBody, (int)(emaf.AdressingType), DateTime.Now, wfdata.AbsenderFullname, false, false, conUnides);
                }
                // All CC entries share the subject of the first TO entry: varSubject plus that
                // entry's extension. With no TO entries the CC subject is empty.
                string sActSubject = "";
                if(lstEmailFormat.Count > 0)
                    sActSubject = varSubject + lstEmailFormat[0].SubjectExtension;
                foreach (var s in lstCC)
                {
                    CHelpFunctions.LogIfNotRunAsService(string.Format("CC Email : {0}", s), ConsoleColor.Gray);
                    CHelpFunctions.LogIfNotRunAsService(string.Format("CC WF_ID : {0}\nAN : {1}\nSUBJECT : {2}\nBODY+INFO : {3}\nADRESSTYPE : {4}", context.WorkflowInstanceId.ToString(), s, sActSubject, sBody, (int)EmailAdressingFormat.AdressingTypes.Normal), ConsoleColor.Gray);
                    CSammelEMail.CreateSammelEmailEintrag(context.WorkflowInstanceId.ToString(), wfdata.Workflowname, s, sActSubject, sBody, (int)EmailAdressingFormat.AdressingTypes.Normal, DateTime.Now, wfdata.AbsenderFullname, false, false, conUnides);
                }
                // This branch closes the connection itself because it lies outside the try/finally
                // of the SMTP branch.
                if (conUnides.State == ConnectionState.Open)
                    conUnides.Close();
            }
            else
            {
                CHelpFunctions.LogIfNotRunAsService("Email not grouped", ConsoleColor.Gray);
                // Disposed in the finally block, even if configuration or sending throws.
                SmtpClient client = new SmtpClient();
                try
                {
                    if (EnableStandardSMTPHost)
                    {
                        // Reopens the connection in case the earlier Open failed, because the SMTP
                        // settings must be read from the database.
                        if (conUnides.State == ConnectionState.Closed)
                            conUnides.Open();
                        SMTPSettingsInfo stInfo = UAManagement.Server.SMTPSettings.GetInfo(conUnides);
                        // Credentials are set only for AUTH_LOGIN. Any other type leaves
                        // Credentials unset on the client.
                        if (stInfo.AuthType.Equals(AUTH_TYPE.AUTH_LOGIN))
                        {
                            System.Net.NetworkCredential networkCred = new System.Net.NetworkCredential();
                            networkCred.UserName = stInfo.SMTPUSERNAME;
                            networkCred.Password = stInfo.SMTPPASSWD;
                            client.Credentials = networkCred;
                        }
                        client.EnableSsl = stInfo.SSLEnabled;
                        client.Host = stInfo.SMTPHOST;
                        client.Port = stInfo.SMTPPORT;
                    }
                    else
                    {
                        if (Authentifizierung.Equals(AUTH_TYPE.AUTH_LOGIN))
                        {
                            System.Net.NetworkCredential networkCred = new System.Net.NetworkCredential();
                            string sPasswd = string.Empty;
                            // The stored Passwd is decrypted with a fixed key; an empty Passwd
                            // skips decryption and logs in with an empty password.
                            Blowfish bf = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                            if (!string.IsNullOrEmpty(Passwd))
                                sPasswd = bf.Decrypt(Passwd);
                            networkCred.UserName = Username;
                            networkCred.Password = sPasswd;
                            client.Credentials = networkCred;
                        }
                        client.EnableSsl = EnableSSL;
                        client.Host = SmtpHost;
                        client.Port = Port;
                    }
                    #region logs
                    Console.WriteLine("=========-Params-=========");
                    Console.WriteLine("From : {0}\nTo: {1}\nSubject : {2}\nCC : {3}\nSmtpHost : {4}\nPort : {5}",
                        varFrom,
                        varTo,
                        varSubject,
                        varCC,
                        client.Host,
                        client.Port
                    );
                    Console.WriteLine("==========================");
                    Console.WriteLine("EmpfangsArt : {0}", ReceiverTyp.ToString());
                    #endregion
                    // at the end of the adressing we have to send a email per TO Adress
                    MailAddress fromAdress = new MailAddress(sSenderEmail);
                    // One message is sent per TO entry so that each can have its own subject
                    // extension. The full CC list is attached to every message, so with 3 TO
                    // entries and 2 CC addresses each CC address receives 3 mails.
                    foreach (EmailAdressingFormat emaf in lstEmailFormat)
                    {
                        // Skips empty addresses, such as those from a trailing ';' in a literal To
                        // list.
                        if (string.IsNullOrEmpty(emaf.Email))
                            continue;
                        Console.WriteLine("Email : " + emaf.Email);
                        MailMessage msg = new MailMessage();
                        msg.From = fromAdress;
                        msg.To.Add(emaf.Email);
                        // CCs are attached only while varCC is non-empty, which after a group
                        // expansion depends on the last group's result.
                        if (!string.IsNullOrEmpty(varCC))
                        {
                            foreach (string cc in lstCC)
                            {
                                if (string.IsNullOrWhiteSpace(cc))
                                    continue;
                                msg.CC.Add(cc);
                            }
                        }
                        // With an empty subject the per-recipient extension is dropped as well,
                        // and the message keeps its default subject.
                        if (!string.IsNullOrEmpty(varSubject))
                        {
                            msg.Subject = varSubject + emaf.SubjectExtension;
                            if (emaf.AdressingType == EmailAdressingFormat.AdressingTypes.Normal)
                                Console.WriteLine("Normal : \n\tSubject : {0}\n\tEmail : {1}", msg.Subject, emaf.Email);
                            else if (emaf.AdressingType == EmailAdressingFormat.AdressingTypes.Redirected)
                                Console.WriteLine("Redirected : \n\tSubject : {0}\n\tRedirected-Email : {1}\n\tSourceKuerzel : {2}\n\tDestinationKuerzel : {3}", msg.Subject, emaf.Email, emaf.RedirectInfo.Source, emaf.RedirectInfo.Destination);
                            else if (emaf.AdressingType == EmailAdressingFormat.AdressingTypes.Copy)
                                Console.WriteLine("Copy : \n\tSubject : {0}\n\tKopie-To-Email : {1}\n\tSourceKuerzel : {2}\n\tDestinationKuerzel : {3}", msg.Subject, emaf.Email, emaf.RedirectInfo.Source, emaf.RedirectInfo.Destination);

                        }
                        if (!string.IsNullOrEmpty(sBody))
                        {
                            msg.Body = sBody;
                        }
                        // A failed send is recorded in the workflow history and the loop continues
                        // with the next recipient.
                        try
                        {
                            client.Send(msg);
                        }
                        catch (Exception ex)
                        {
                            string sSubmitter = From;
                            // From is treated as a user id to get a readable name. When it is a
                            // literal address or an unknown id, the raw From text is used.
                            var usrInfo = User.GetById(From, conUnides);
                            if (usrInfo.Error == null)
                                sSubmitter = usrInfo.CombinedUserString;
                            string InnerExceptionMessage = string.Empty;
                            // Only the inner exception message is added to the history text; the
                            // outer message is not recorded.
                            if (ex.InnerException != null && ex.InnerException.Message != null)
                                InnerExceptionMessage = "\nFehlermeldung : " + ex.InnerException.Message.ToString();
                            string sMsg = string.Format("Fehler beim Senden der Email an {0} von {1}{2}", emaf.Email, sSubmitter, InnerExceptionMessage);
                            try
                            {
                                // Any failure while writing the history entry is discarded, so one
                                // bad send cannot stop the remaining sends.
                                CWFDataHelper.WriteDmsHistoryEntry(context.WorkflowInstanceId.ToString(), sMsg, varSData.Absender, WFHistoryEntryType.System, conUnides);
                            }
                            catch (Exception exx)
                            {
                            }
                        }
                    }
                    #endregion
                }
                finally
                {
                    client.Dispose();
                    if (conUnides.State == ConnectionState.Open)
                        conUnides.Close();
                }
            }
        }


        /// <summary>
        /// Builds the TO entries for one user. Without Redirect, the user's own address is added,
        /// or a history note is written when the user has none. GetEmailAdressingFormat may then
        /// add a redirect or copy entry: with Redirect false and both addresses present the result
        /// has two entries, and with Redirect true it has at most one.
        /// </summary>
        private EmailAdressingFormat[] HandleEmailAdressing(UserInfo usrInfo, string sWfInstanceId, OdbcConnection con)
        {
            List<EmailAdressingFormat> EmailFormats = new List<EmailAdressingFormat>();
            if (!Redirect)
            {
                var email = new EmailAdressingFormat();
                email.Email = usrInfo.EMAIL;
                email.AdressingType = EmailAdressingFormat.AdressingTypes.Normal;
                if (string.IsNullOrEmpty(usrInfo.EMAIL))
                {
                    string sMessageText = "Email-Activity ";
                    sMessageText += ": " + string.Format("Der Benutzer {0} hat keine E-Mail Adresse hinterlegt", usrInfo.CombinedUserString);
                    CWFDataHelper.WriteDmsHistoryEntry(sWfInstanceId, sMessageText, WFHistoryEntryType.System, con);
                }
                else
                    EmailFormats.Add(email);
            }
            var redirectedCopy = EmailAdressingFormat.GetEmailAdressingFormat(usrInfo, Redirect, SVCopy, con);
            // A returned entry with an empty address adds nothing; a history note is written only
            // when Redirect or SVCopy is on.
            if (redirectedCopy != null && !string.IsNullOrEmpty(redirectedCopy.Email))
                EmailFormats.Add(redirectedCopy);
            else if (redirectedCopy != null)
            {
                if (_bRedirect || SVCopy)
                {
                    string sDestinationfullname = "";
                    // Falls back to the source user's name when no destination name is set, so the
                    // note still names a person.
                    if (redirectedCopy.RedirectInfo.DestinationFullname == "")
                        sDestinationfullname = redirectedCopy.RedirectInfo.SourceFullname;
                    else
                        sDestinationfullname = redirectedCopy.RedirectInfo.DestinationFullname;
                    Console.WriteLine("AdressingType  {0}: \n\tEmpfänger : {1} hat keine E-Mail Adresse hinterlegt", redirectedCopy.AdressingType.ToString(), sDestinationfullname);
                    string sMessageText = "Email-Activity ";
                    sMessageText += ": " + string.Format("Der Benutzer {0} hat keine E-Mail Adresse hinterlegt", sDestinationfullname);
                    CWFDataHelper.WriteDmsHistoryEntry(sWfInstanceId, sMessageText, WFHistoryEntryType.System, con);
                }
            }
            return EmailFormats.ToArray();
        }

        private void SetSMTPValuesToCLient(ref SmtpClient client)
        {
        }

        /// <summary>
        /// Runs a parameterized query on BENUTZER by KUERZEL and returns the EMAIL column of the
        /// first row. It returns an empty string when no row matches or the query throws.
        /// </summary>
        private string GetEmailFromUser(string kuerzel, OdbcConnection con)
        {
            OdbcCommand UserCommand = new OdbcCommand("SELECT * FROM BENUTZER WHERE KUERZEL=? ", con);
            UserCommand.Parameters.AddWithValue("", kuerzel);
            OdbcDataReader UserReader = null;
            string result = string.Empty;
            try
            {
                try
                {
                    // A failing query leaves UserReader null, so the read below is skipped and the
                    // result stays empty.
                    UserReader = UserCommand.ExecuteReader();
                }
                catch (Exception exnewRow)
                { }
                if (UserReader != null && UserReader.Read())
                    result = UserReader["EMAIL"].ToString();
            }
            finally
            {
                // Closes the reader so the shared connection can run the next command.
                if (UserReader != null && !UserReader.IsClosed)
                    UserReader.Close();
            }
            return result;
        }
        #endregion
    }
}
