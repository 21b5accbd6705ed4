// Added for the build: sending one plain-text mail with the system's SMTP settings
// (UAManagement.Email.StandardSMTPMail), not in the snapshot. Written from its callers (CSammelEMail,
// Logger, the services): the settings come from SYSPARA_ (SMTPSettings.GetInfo) or are passed in,
// the sender is SMTPEMAILFROM unless given, and UASmtpClient does the sending for every AUTH_TYPE.
// The overloads with a trailing bool: the callers pass true for the job-server notices and false
// elsewhere, and no caller shows what the flag selects, so it does not change the sending.
using System;
using System.Data.Odbc;
using UAManagement.Server;

namespace UAManagement.Email
{
    public static class StandardSMTPMail
    {
        public static BoolResult Send(string sTo, string sSubject, string sBody, OdbcConnection con)
        {
            SMTPSettingsInfo info;
            try
            {
                info = SMTPSettings.GetInfo(con);
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "Die SMTP-Einstellungen konnten nicht gelesen werden: " + ex.Message);
            }
            if (info.Error != null)
            {
                return new BoolResult { Result = false, Error = info.Error };
            }
            return Send(sTo, sSubject, sBody, info, info.SMTPEMAILFROM);
        }

        public static BoolResult Send(string sTo, string sSubject, string sBody, string sConn)
        {
            using (OdbcConnection con = new OdbcConnection(sConn))
            {
                return Send(sTo, sSubject, sBody, con);
            }
        }

        public static BoolResult Send(string sTo, string sSubject, string sBody, string sConn, bool bFlag)
        {
            return Send(sTo, sSubject, sBody, sConn);
        }

        /// <summary>As Send(sTo, sSubject, sBody, con) with the given files attached (null for none).</summary>
        public static BoolResult Send(string sTo, string sSubject, string sBody, OdbcConnection con, string[] attachments, bool bFlag)
        {
            SMTPSettingsInfo info;
            try
            {
                info = SMTPSettings.GetInfo(con);
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "Die SMTP-Einstellungen konnten nicht gelesen werden: " + ex.Message);
            }
            if (info.Error != null)
            {
                return new BoolResult { Result = false, Error = info.Error };
            }
            return Send(sTo, sSubject, sBody, info, info.SMTPEMAILFROM, attachments);
        }

        public static BoolResult Send(string sTo, string sSubject, string sBody, SMTPSettingsInfo info, string sEmailFrom)
        {
            return Send(sTo, sSubject, sBody, info, sEmailFrom, null);
        }

        private static BoolResult Send(string sTo, string sSubject, string sBody, SMTPSettingsInfo info, string sEmailFrom, string[] attachments)
        {
            if (string.IsNullOrWhiteSpace(sTo))
            {
                return new BoolResult(false, "Es wurde kein Empfänger angegeben.");
            }
            try
            {
                using (UASmtpClient client = new UASmtpClient())
                {
                    client.Init(info, sEmailFrom);
                    client.AddTo(new[] { sTo });
                    client.AddSubject(sSubject);
                    client.AddBody(sBody);
                    if (attachments != null && attachments.Length > 0)
                    {
                        client.AddAttachments(attachments);
                    }
                    client.Send();
                }
                return new BoolResult(true);
            }
            catch (Exception ex)
            {
                return new BoolResult(false, string.Format("Die E-Mail an {0} konnte nicht gesendet werden: {1}", sTo, ex.Message));
            }
        }
    }
}
