/*
 * Holds one mail account record keyed by CPop3AccKey.ID as public fields for IDBRecord. It covers
 * incoming access over POP3 or IMAP, IMAP folders for moving processed mail, SMTP settings with
 * forwarding addresses, and separate OAuth blocks for the incoming side and the SMTP side.
 */
using UAManagement;

using System.Data.Odbc;

namespace UAManagement.Email
{
    #region POP3Access

    public class CPop3AccKey : IDBRecordKey
    {
        public string ID;
    }
    public class CPop3AccInfo : IDBRecord<CPop3AccKey>
    {

        public string BESCHREIBUNG;
        public string NAME;

        public int PORT;
        public int SSL;

        public string USER_NAME;
        public string USER_PASSWD;

        /// <summary>
        /// Switches such as SSL, IS_IMAP and SMTP_IS_SSL are stored as int, unlike the bool OAuth
        /// switches.
        /// </summary>
        public int IS_IMAP;
        public string IMAP_FOLDER;
        public int IMAP_FOLDER_MOVING_ACTIVE;
        public string IMAP_FOLDER_OK;
        public string IMAP_FOLDER_ERROR;


        public string SMTP_HOST;
        public int SMTP_PORT;
        public int SMTP_IS_SSL;
        public string SMTP_USER_NAME;
        public string SMTP_USER_PASSWD;
        public string SMTP_EMAIL_FROM;
        public string SMTP_EMAIL_TO_OK;
        public string SMTP_EMAIL_TO_ERROR;
        public int SMTP_DEL_AFTER_FORWARD;

        //oauth

        public string OAUTH_CLIENT_ID;
        public string OAUTH_TENANT_ID;
        public string OAUTH_REDIRECT_URI;
        public string OAUTH_MAIL_SCOPE;
        public string OAUTH_MSALV3_TOKEN;
        public bool OAUTH_ENABLED;

        public string OAUTH_SMTP_CLIENT_ID;
        public string OAUTH_SMTP_TENANT_ID;
        public string OAUTH_SMTP_REDIRECT_URI;
        public string OAUTH_SMTP_MAIL_SCOPE;
        public string OAUTH_SMTP_MSALV3_TOKEN;
        public bool OAUTH_SMTP_ENABLED;

    }





    #endregion
}
