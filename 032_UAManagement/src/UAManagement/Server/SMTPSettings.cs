/*
 * Stores one set of mail-server settings as name/value rows in the SYSPARA_ table and reads them
 * back into an SMTPSettingsInfo. Create inserts each key once and returns an error when GetInfo
 * already finds an SMTPHOST row. Update writes each key with an existence check, Delete removes
 * each key, and GetInfo rebuilds the object, returning null when SMTPHOST is missing. Integers,
 * text and the token go to the INT_WERT, CHAR_WERT and XML_SETTINGS columns, and every read must
 * use the matching column. The password is Blowfish-encrypted both in the table and inside the
 * info object, and GetMdD5 folds all values into an MD5 fingerprint.
 */
using System;
using System.ComponentModel;
using System.Data.Odbc;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using System.Text;
using UAManagement.Helpers;

namespace UAManagement.Server
{
	/// <summary>
	/// Holds one set of settings as read or written by SMTPSettings. Error is filled in, instead of
	/// an exception being thrown, when Create finds existing rows or Update fails.
	/// </summary>
	public class SMTPSettingsInfo : IManageInfo
	{
		/// <summary>
		/// Holds the encrypted form of the password: SMTPPASSWD decrypts it on read, while
		/// GetPasswd returns it unchanged.
		/// </summary>
		string _sPasswd = string.Empty;

		/// <summary>
		/// Only the SMTP redirect URI and the SMTP scope get defaults here. OAUTH_REDIRECT_URI and
		/// OAUTH_MAIL_SCOPE stay null until they are set, and AuthType starts at NONE.
		/// </summary>
		public SMTPSettingsInfo()
		{
			OAUTH_SMTP_MAIL_SCOPE = "https://outlook.office.com/SMTP.Send";
			OAUTH_SMTP_REDIRECT_URI = "https://login.microsoftonline.com/common/oauth2/nativeclient";
			AuthType = AUTH_TYPE.NONE;
		}

        public string SMTPHOST
        {
            get; set;
        }

        public Int32 SMTPPORT
        {
            get; set;
        }

        public string SMTPUSERNAME
        {
            get; set;
        }

        public string SMTPEMAILFROM
        {
            get; set;
        }

        /// <summary>
        /// Returns the stored ciphertext, not the password; callers who need plain text must use
        /// SMTPPASSWD.
        /// </summary>
        public string GetPasswd()
        {
            return _sPasswd;
        }

        /// <summary>
        /// Each write encrypts the value into _sPasswd and each read decrypts it, so outside code
        /// sees plain text while the object keeps only ciphertext.
        /// </summary>
        public string SMTPPASSWD
        {
            get
            {
                Blowfish fish = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                // An empty stored value returns an empty string at once, so a fresh object never
                // passes an empty string to Decrypt.
                if (string.IsNullOrEmpty(_sPasswd))
                    return string.Empty;

                return fish.Decrypt(_sPasswd);
            }
            set
            {
                Blowfish fish = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                _sPasswd = fish.Encrypt(value);
            }
        }

        public bool SSLEnabled
        {
            get;set;
        }

        public AUTH_TYPE AuthType
        {
            get; set;
        }

        public CManageError Error
        {
            get;set;
        }

        public string OAUTH_SMTP_CLIENT_ID
        {
            get; set;
        }

        public string OAUTH_SMTP_TENANT_ID
        {
            get; set;
        }

        public string OAUTH_SMTP_MSALV3_TOKEN
        {
            get; set;
        }

        public string OAUTH_SMTP_REDIRECT_URI
        {
            get; set;
        }

        public string OAUTH_SMTP_MAIL_SCOPE
        {
            get; set;
        }


        public string OAUTH_REDIRECT_URI
        {
            get; set;
        }

        public string OAUTH_MAIL_SCOPE
        {
            get; set;
        }
    }

    public class SMTPSettings
    {
        /// <summary>
        /// Writes a first set of settings. The caller's connection is opened if it is closed and is
        /// left open afterwards. Each key is a separate plain insert whose SetValueSysPara result
        /// is ignored, so a database error throws partway through and leaves the earlier rows in
        /// place. The returned info gets host, password, port, user name, auth type and SSL flag;
        /// the OAuth values and sender address go only to the table.
        /// </summary>
        public static SMTPSettingsInfo Create(string sSMTPHost, int nPort, string sUsername, string sPasswd, string sOAUTH_SMTP_CLIENT_ID,
            string sOAUTH_SMTP_TENANT_ID, string sOAUTH_SMTP_MSALV3_TOKEN, string sOAUTH_SMTP_REDIRECT_URI, string sOAUTH_SMTP_MAIL_SCOPE,
            string sOAUTH_REDIRECT_URI, string sOAUTH_MAIL_SCOPE, 
            string sSMTPEMAILFROM, AUTH_TYPE authType, bool bSSLEnabled, OdbcConnection con)
        {
			if (con.State == System.Data.ConnectionState.Closed)
				con.Open();

            //alle leeren werten mit Standard werten ersetzen!
            sOAUTH_SMTP_REDIRECT_URI = string.IsNullOrEmpty(sOAUTH_SMTP_REDIRECT_URI) == false ? sOAUTH_SMTP_REDIRECT_URI : "https://login.microsoftonline.com/common/oauth2/nativeclient";
            // IsNullOrEmpty treats null and "" alike, but a string of blanks counts as a value and
            // is kept as given.
            sOAUTH_SMTP_MAIL_SCOPE = string.IsNullOrEmpty(sOAUTH_SMTP_MAIL_SCOPE) == false ? sOAUTH_SMTP_MAIL_SCOPE : "https://outlook.office.com/SMTP.Send";
            sOAUTH_REDIRECT_URI = string.IsNullOrEmpty(sOAUTH_REDIRECT_URI) == false ? sOAUTH_REDIRECT_URI : "https://login.microsoftonline.com/common/oauth2/nativeclient";
            // This scope default differs from the SMTP scope default two lines up, so the two
            // scope keys are kept apart.
            sOAUTH_MAIL_SCOPE = string.IsNullOrEmpty(sOAUTH_MAIL_SCOPE) == false ? sOAUTH_MAIL_SCOPE : "https://outlook.office.com/IMAP.AccessAsUser.All";

            //vorhande informationen abrufen 
            SMTPSettingsInfo info = GetInfo(con);
            // GetInfo returns null only when no SMTPHOST row exists, so that one key decides.
            // Existing settings come back with Error set, and nothing is written.
            if(info != null)
            {
                info.Error = new CManageError("Eintrag ist schon vorhanden.");
                return info;
            }


            info = new SMTPSettingsInfo();

            info.SMTPHOST = sSMTPHost;
			// The setter encrypts into the object, and the next lines encrypt again separately for
			// the table row.
			info.SMTPPASSWD = sPasswd; 

			//sollte vorher sein, aber ich muss ein var haben für die db ins das schreiben
			Blowfish fish = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
			sPasswd = fish.Encrypt(sPasswd);

			info.SMTPPORT = nPort;
            info.SMTPUSERNAME = sUsername;
			info.AuthType = authType; 

			info.SSLEnabled = bSSLEnabled;

			//informationen in die SYSPARA schreiben
			OdbcCommand cmdSMTPHOST = new OdbcCommand("", con);
			// The value column follows the type: text keys use CHAR_WERT, numeric and flag keys
			// use INT_WERT, and the token uses XML_SETTINGS. GetInfo reads each key from the same
			// column.
			cmdSMTPHOST.CommandText = "insert into SYSPARA_(NAME, CHAR_WERT) values (?,?)";      
            cmdSMTPHOST.Parameters.AddWithValue("", "SMTPHOST");
            cmdSMTPHOST.Parameters.AddWithValue("", info.SMTPHOST);
            SetValueSysPara(cmdSMTPHOST);

			OdbcCommand cmdSMTPPORT = new OdbcCommand("", con);
			cmdSMTPPORT.CommandText = "insert into SYSPARA_(NAME, INT_WERT) values (?,?)";      
            cmdSMTPPORT.Parameters.AddWithValue("", "SMTPPORT");
            cmdSMTPPORT.Parameters.AddWithValue("", info.SMTPPORT);
            SetValueSysPara(cmdSMTPPORT);

			OdbcCommand cmdUserName = new OdbcCommand("", con);
			cmdUserName.CommandText = "insert into SYSPARA_(NAME, CHAR_WERT) values (?,?)";      
            cmdUserName.Parameters.AddWithValue("", "SMTPUSERNAME");
            cmdUserName.Parameters.AddWithValue("", info.SMTPUSERNAME);
            SetValueSysPara(cmdUserName);	

			OdbcCommand cmdSMTPAuthType = new OdbcCommand("", con);
			cmdSMTPAuthType.CommandText = "insert into SYSPARA_(NAME, INT_WERT) values (?,?)";      
            cmdSMTPAuthType.Parameters.AddWithValue("", "SMTPAuthType");
            cmdSMTPAuthType.Parameters.AddWithValue("", (int)info.AuthType);
            SetValueSysPara(cmdSMTPAuthType);

			OdbcCommand cmdSSLEnabled = new OdbcCommand("", con);
			cmdSSLEnabled.CommandText = "insert into SYSPARA_(NAME, INT_WERT) values (?,?)";      
            cmdSSLEnabled.Parameters.AddWithValue("", "SMTPSSLEnabled");
            // Stored as 1 or 0, because GetInfo treats only 1 as enabled.
            cmdSSLEnabled.Parameters.AddWithValue("", info.SSLEnabled ? 1 : 0);
            SetValueSysPara(cmdSSLEnabled);

			OdbcCommand cmdPasswd = new OdbcCommand("", con);
			cmdPasswd.CommandText = "insert into SYSPARA_(NAME, CHAR_WERT) values (?,?)";      
            cmdPasswd.Parameters.AddWithValue("", "SMTPPASSWD");
            // By this point sPasswd holds the ciphertext, not the caller's plain password.
            cmdPasswd.Parameters.AddWithValue("", sPasswd);            
            SetValueSysPara(cmdPasswd);

			OdbcCommand cmdOAUTH_SMTP_CLIENT_ID = new OdbcCommand("", con);
			cmdOAUTH_SMTP_CLIENT_ID.CommandText = "insert into SYSPARA_(NAME, CHAR_WERT) values (?,?)";      
            cmdOAUTH_SMTP_CLIENT_ID.Parameters.AddWithValue("", "SMTPOAUTH_SMTP_CLIENT_ID");
            cmdOAUTH_SMTP_CLIENT_ID.Parameters.AddWithValue("", sOAUTH_SMTP_CLIENT_ID);            
            SetValueSysPara(cmdOAUTH_SMTP_CLIENT_ID);

			OdbcCommand cmdOAUTH_SMTP_TENANT_ID = new OdbcCommand("", con);
			cmdOAUTH_SMTP_TENANT_ID.CommandText = "insert into SYSPARA_(NAME, CHAR_WERT) values (?,?)";      
            cmdOAUTH_SMTP_TENANT_ID.Parameters.AddWithValue("", "SMTPOAUTH_SMTP_TENANT_ID");
            cmdOAUTH_SMTP_TENANT_ID.Parameters.AddWithValue("", sOAUTH_SMTP_TENANT_ID);            
            SetValueSysPara(cmdOAUTH_SMTP_TENANT_ID);

			OdbcCommand cmdOAUTH_SMTP_MSALV3_TOKEN = new OdbcCommand("", con);
			// The token is the only key written to XML_SETTINGS, matching the column GetInfo reads
			// it from.
			cmdOAUTH_SMTP_MSALV3_TOKEN.CommandText = "insert into SYSPARA_(NAME, XML_SETTINGS) values (?,?)";      
            cmdOAUTH_SMTP_MSALV3_TOKEN.Parameters.AddWithValue("", "SMTPOAUTH_SMTP_MSALV3_TOKEN");
            cmdOAUTH_SMTP_MSALV3_TOKEN.Parameters.AddWithValue("", sOAUTH_SMTP_MSALV3_TOKEN);            
            SetValueSysPara(cmdOAUTH_SMTP_MSALV3_TOKEN);

			OdbcCommand cmdOAUTH_SMTP_REDIRECT_URI = new OdbcCommand("", con);
			cmdOAUTH_SMTP_REDIRECT_URI.CommandText = "insert into SYSPARA_(NAME, CHAR_WERT) values (?,?)";      
            cmdOAUTH_SMTP_REDIRECT_URI.Parameters.AddWithValue("", "SMTPOAUTH_SMTP_REDIRECT_URI");
            cmdOAUTH_SMTP_REDIRECT_URI.Parameters.AddWithValue("", sOAUTH_SMTP_REDIRECT_URI);            
            SetValueSysPara(cmdOAUTH_SMTP_REDIRECT_URI);

            OdbcCommand cmdOAUTH_SMTP_MAIL_SCOPE = new OdbcCommand("", con);
            cmdOAUTH_SMTP_MAIL_SCOPE.CommandText = "insert into SYSPARA_(NAME, CHAR_WERT) values (?,?)";      
            cmdOAUTH_SMTP_MAIL_SCOPE.Parameters.AddWithValue("", "SMTPOAUTH_SMTP_MAIL_SCOPE");
            cmdOAUTH_SMTP_MAIL_SCOPE.Parameters.AddWithValue("", sOAUTH_SMTP_MAIL_SCOPE);  
            SetValueSysPara(cmdOAUTH_SMTP_MAIL_SCOPE);

            OdbcCommand cmdOAUTH_REDIRECT_URI = new OdbcCommand("", con);
            cmdOAUTH_REDIRECT_URI.CommandText = "insert into SYSPARA_(NAME, CHAR_WERT) values (?,?)";      
            cmdOAUTH_REDIRECT_URI.Parameters.AddWithValue("", "SMTPOAUTH_REDIRECT_URI");
            cmdOAUTH_REDIRECT_URI.Parameters.AddWithValue("", sOAUTH_REDIRECT_URI);            
            SetValueSysPara(cmdOAUTH_REDIRECT_URI);

			OdbcCommand cmdOAUTH_MAIL_SCOPE = new OdbcCommand("", con);
			cmdOAUTH_MAIL_SCOPE.CommandText = "insert into SYSPARA_(NAME, CHAR_WERT) values (?,?)";      
            cmdOAUTH_MAIL_SCOPE.Parameters.AddWithValue("", "SMTPOAUTH_MAIL_SCOPE");
            cmdOAUTH_MAIL_SCOPE.Parameters.AddWithValue("", sOAUTH_MAIL_SCOPE);            
            SetValueSysPara(cmdOAUTH_MAIL_SCOPE);

            OdbcCommand cmdSMTPEMAILFROM = new OdbcCommand("", con);
            cmdSMTPEMAILFROM.CommandText = "insert into SYSPARA_(NAME, CHAR_WERT) values (?,?)";
            cmdSMTPEMAILFROM.Parameters.AddWithValue("", "SMTPEMAILFROM");
            cmdSMTPEMAILFROM.Parameters.AddWithValue("", sSMTPEMAILFROM);
            SetValueSysPara(cmdSMTPEMAILFROM);

            return info;
		}		
		/// <summary>
		/// Writes each key through UpdateValueSysPara, which inserts or updates depending on
		/// whether the row exists, so it works with or without earlier rows. Any exception is
		/// caught and reported as Error on the returned info. Keys written before the failure stay
		/// changed, since nothing is rolled back.
		/// </summary>
		public  static SMTPSettingsInfo Update(string sSMTPHost, int nPort, string sUsername, string sPasswd, string sOAUTH_SMTP_CLIENT_ID,
            string sOAUTH_SMTP_TENANT_ID, string sOAUTH_SMTP_MSALV3_TOKEN, string sOAUTH_SMTP_REDIRECT_URI, string sOAUTH_SMTP_MAIL_SCOPE,
            string sOAUTH_REDIRECT_URI, string sOAUTH_MAIL_SCOPE,
            string sSMTPEMAILFROM, AUTH_TYPE authType, bool bSSLEnabled, OdbcConnection con)
        {
			if (con.State == System.Data.ConnectionState.Closed)
				con.Open();
			
			// Built before the try block so that the catch block can attach the error to it.
			SMTPSettingsInfo info = new SMTPSettingsInfo();
			try
			{
				info.SMTPHOST = sSMTPHost;
				info.SMTPPASSWD = sPasswd; 

				info.SMTPPORT = nPort;
				info.SMTPUSERNAME = sUsername;
				info.AuthType = authType; 

				info.SSLEnabled = bSSLEnabled;

				//smtp Passwort verschlüsseln
				Blowfish fish = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
				// This ciphertext is for the table; the info object already encrypted its own copy
				// through the SMTPPASSWD setter.
				sPasswd = fish.Encrypt(sPasswd);

				//informationen in die SYSPARA schreiben
				UpdateValueSysPara("SMTPHOST", sSMTPHost, con);
				UpdateValueSysPara("SMTPPASSWD", sPasswd, con);
				// The port and the cast enum arrive as boxed ints, which sends them to INT_WERT.
				// The strings go to CHAR_WERT.
				UpdateValueSysPara("SMTPPORT", nPort, con);
				// A null string would match neither type test in UpdateValueSysPara, so each text
				// value is replaced by "" first.
				UpdateValueSysPara("SMTPUSERNAME", sUsername != null ? sUsername : "", con);
				UpdateValueSysPara("SMTPAuthType", (int)authType, con);
				UpdateValueSysPara("SMTPSSLEnabled", bSSLEnabled ? 1 : 0, con);
				UpdateValueSysPara("SMTPOAUTH_SMTP_CLIENT_ID", sOAUTH_SMTP_CLIENT_ID != null ? sOAUTH_SMTP_CLIENT_ID : "", con);
				UpdateValueSysPara("SMTPOAUTH_SMTP_TENANT_ID", sOAUTH_SMTP_TENANT_ID != null ? sOAUTH_SMTP_TENANT_ID : "", con);
				// Goes through the XML variant so the token lands in XML_SETTINGS whatever its
				// type.
				UpdateValueSysParaXMLSetting("SMTPOAUTH_SMTP_MSALV3_TOKEN", sOAUTH_SMTP_MSALV3_TOKEN != null ? sOAUTH_SMTP_MSALV3_TOKEN : "", con);
				UpdateValueSysPara("SMTPOAUTH_SMTP_REDIRECT_URI", sOAUTH_SMTP_REDIRECT_URI != null ? sOAUTH_SMTP_REDIRECT_URI : "", con);
                UpdateValueSysPara("SMTPOAUTH_SMTP_MAIL_SCOPE", sOAUTH_SMTP_MAIL_SCOPE != null ? sOAUTH_SMTP_MAIL_SCOPE : "", con);
                UpdateValueSysPara("SMTPOAUTH_REDIRECT_URI", sOAUTH_REDIRECT_URI != null ? sOAUTH_REDIRECT_URI : "", con);
                UpdateValueSysPara("SMTPOAUTH_MAIL_SCOPE", sOAUTH_MAIL_SCOPE != null ? sOAUTH_MAIL_SCOPE : "", con);
                UpdateValueSysPara("SMTPEMAILFROM", sSMTPEMAILFROM != null ? sSMTPEMAILFROM : "", con);
            }
			catch (Exception exp)
			{
				info.Error = new CManageError("Fehler beim Update des Datensatzes.");
			}

            return info;
        }
		/// <summary>
		/// Removes each key by name on the caller's connection, which is not opened here and must
		/// already be open. Returns false only when a command throws. A key with no row deletes
		/// zero rows, and the resulting false from SetValueSysPara is ignored.
		/// </summary>
		public  static Boolean Delete(OdbcConnection con)
		{
			try
			{
				//informationen in die SYSPARA schreiben
				OdbcCommand cmdSMTPHOST = new OdbcCommand("", con);
				cmdSMTPHOST.CommandText = "delete from  SYSPARA_ where NAME=?";      
				cmdSMTPHOST.Parameters.AddWithValue("", "SMTPHOST");
				SetValueSysPara(cmdSMTPHOST);

				OdbcCommand cmdSMTPPORT = new OdbcCommand("", con);
				cmdSMTPPORT.CommandText = "delete from  SYSPARA_ where NAME=?";      
				cmdSMTPPORT.Parameters.AddWithValue("", "SMTPPORT");				
				SetValueSysPara(cmdSMTPPORT);

				OdbcCommand cmdUserName = new OdbcCommand("", con);
				cmdUserName.CommandText = "delete from  SYSPARA_ where NAME=?";      
				cmdUserName.Parameters.AddWithValue("", "SMTPUSERNAME");
				SetValueSysPara(cmdUserName);	

				OdbcCommand cmdSMTPAuthType = new OdbcCommand("", con);
				cmdSMTPAuthType.CommandText = "delete from  SYSPARA_ where NAME=?";      
				cmdSMTPAuthType.Parameters.AddWithValue("", "SMTPAuthType");
				SetValueSysPara(cmdSMTPAuthType);

				OdbcCommand cmdSSLEnabled = new OdbcCommand("", con);
				cmdSSLEnabled.CommandText = "delete from  SYSPARA_ where NAME=?";      
				cmdSSLEnabled.Parameters.AddWithValue("", "SMTPSSLEnabled");  
				SetValueSysPara(cmdSSLEnabled);

				OdbcCommand cmdPasswd = new OdbcCommand("", con);
				cmdPasswd.CommandText = "delete from  SYSPARA_ where NAME=?";      
				cmdPasswd.Parameters.AddWithValue("", "SMTPPASSWD");
				SetValueSysPara(cmdPasswd);

				OdbcCommand cmdOAUTH_SMTP_CLIENT_ID = new OdbcCommand("", con);
				cmdOAUTH_SMTP_CLIENT_ID.CommandText = "delete from  SYSPARA_ where NAME=?";      
				cmdOAUTH_SMTP_CLIENT_ID.Parameters.AddWithValue("", "SMTPOAUTH_SMTP_CLIENT_ID");
				SetValueSysPara(cmdOAUTH_SMTP_CLIENT_ID);

				OdbcCommand cmdOAUTH_SMTP_TENANT_ID = new OdbcCommand("", con);
				cmdOAUTH_SMTP_TENANT_ID.CommandText = "delete from  SYSPARA_ where NAME=?";      
				cmdOAUTH_SMTP_TENANT_ID.Parameters.AddWithValue("", "SMTPOAUTH_SMTP_TENANT_ID");
				SetValueSysPara(cmdOAUTH_SMTP_TENANT_ID);

				OdbcCommand cmdOAUTH_SMTP_MSALV3_TOKEN = new OdbcCommand("", con);
				cmdOAUTH_SMTP_MSALV3_TOKEN.CommandText = "delete from  SYSPARA_ where NAME=?";      
				cmdOAUTH_SMTP_MSALV3_TOKEN.Parameters.AddWithValue("", "SMTPOAUTH_SMTP_MSALV3_TOKEN");
				SetValueSysPara(cmdOAUTH_SMTP_MSALV3_TOKEN);

				OdbcCommand cmdOAUTH_SMTP_REDIRECT_URI = new OdbcCommand("", con);
				cmdOAUTH_SMTP_REDIRECT_URI.CommandText = "delete from  SYSPARA_ where NAME=?";      
				cmdOAUTH_SMTP_REDIRECT_URI.Parameters.AddWithValue("", "SMTPOAUTH_SMTP_REDIRECT_URI");
				SetValueSysPara(cmdOAUTH_SMTP_REDIRECT_URI);

                OdbcCommand cmdOAUTH_SMTP_MAIL_SCOPE = new OdbcCommand("", con);
                cmdOAUTH_SMTP_MAIL_SCOPE.CommandText = "delete from  SYSPARA_ where NAME=?";      
                cmdOAUTH_SMTP_MAIL_SCOPE.Parameters.AddWithValue("", "SMTPOAUTH_SMTP_MAIL_SCOPE");
                SetValueSysPara(cmdOAUTH_SMTP_MAIL_SCOPE);

                OdbcCommand cmdOAUTH_REDIRECT_URI = new OdbcCommand("", con);
                cmdOAUTH_REDIRECT_URI.CommandText = "delete from  SYSPARA_ where NAME=?";      
                cmdOAUTH_REDIRECT_URI.Parameters.AddWithValue("", "SMTPOAUTH_REDIRECT_URI");
                SetValueSysPara(cmdOAUTH_REDIRECT_URI);

				OdbcCommand cmdOAUTH_MAIL_SCOPE = new OdbcCommand("", con);
				cmdOAUTH_MAIL_SCOPE.CommandText = "delete from  SYSPARA_ where NAME=?";      
				cmdOAUTH_MAIL_SCOPE.Parameters.AddWithValue("", "SMTPOAUTH_MAIL_SCOPE");
				SetValueSysPara(cmdOAUTH_MAIL_SCOPE);

                OdbcCommand cmdSMTPEMAILFROM = new OdbcCommand("", con);
                cmdSMTPEMAILFROM.CommandText = "delete from  SYSPARA_ where NAME=?";
                cmdSMTPEMAILFROM.Parameters.AddWithValue("", "SMTPEMAILFROM");
                SetValueSysPara(cmdSMTPEMAILFROM);

            }
            catch(Exception exp)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns null when no SMTPHOST row exists, which is how Create detects existing settings.
		/// For the other text keys, a missing row leaves the property at its constructor value. The
		/// connection is opened if it is closed.
		/// </summary>
		public  static SMTPSettingsInfo GetInfo(OdbcConnection con)
        {
			if (con.State == System.Data.ConnectionState.Closed)
				con.Open();

			object value = null;
			SMTPSettingsInfo info = new SMTPSettingsInfo();


			value = GetValueCHARValueSysPara("SMTPHOST", con);
			if (value != null)
			{
				info.SMTPHOST = value.ToString();
			}
			else
				return null;

			// GetValueINTValueSysPara gives -1 for a missing row, so a missing port is read as -1
			// here.
			value = GetValueINTValueSysPara("SMTPPORT", con);
			if (value != null)
			{
				info.SMTPPORT = (int)value;
			}

			value = GetValueCHARValueSysPara("SMTPUSERNAME", con);
			if (value != null)
			{
				info.SMTPUSERNAME = value.ToString();
			}

			value = GetValueCHARValueSysPara("SMTPPASSWD", con);
			if (value != null)
			{
				Blowfish fish = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
				// The table holds ciphertext. Decrypting it and assigning the result lets the
				// setter encrypt it again, so SMTPPASSWD returns the plain password while _sPasswd
				// stays encrypted.
				info.SMTPPASSWD = fish.Decrypt(value.ToString());
			}
			

			value = GetValueINTValueSysPara("SMTPSSLEnabled", con);
			if (value != null)
			{
				// Only 1 counts as enabled; 0, the -1 of a missing row, or any other number give
				// false.
				info.SSLEnabled = ((int)value == 1 ? true : false);
			}

			value = GetValueINTValueSysPara("SMTPAuthType", con);
			if (value != null)
			{
				// The boxed int is unboxed straight into the enum. The stored number is the one
				// written as (int)authType by Create or Update.
				info.AuthType = (AUTH_TYPE)value; 
			}

			value = GetValueCHARValueSysPara("SMTPOAUTH_SMTP_CLIENT_ID", con);
			if (value != null)
			{
				info.OAUTH_SMTP_CLIENT_ID = value.ToString();
			}

			value = GetValueCHARValueSysPara("SMTPOAUTH_SMTP_TENANT_ID", con);
			if (value != null)
			{
				info.OAUTH_SMTP_TENANT_ID = value.ToString();
			}

			// The token is read from XML_SETTINGS, the column Create and Update write it to.
			value = GetValueXML_SETTINGSValueSysPara("SMTPOAUTH_SMTP_MSALV3_TOKEN", con);
			if (value != null)
			{
				info.OAUTH_SMTP_MSALV3_TOKEN = value.ToString();
			}

			value = GetValueCHARValueSysPara("SMTPOAUTH_SMTP_REDIRECT_URI", con);
			if (value != null)
			{
				info.OAUTH_SMTP_REDIRECT_URI = value.ToString();
			}

			value = GetValueCHARValueSysPara("SMTPOAUTH_SMTP_MAIL_SCOPE", con);
			if (value != null)
			{
				info.OAUTH_SMTP_MAIL_SCOPE = value.ToString();
			}

			value = GetValueCHARValueSysPara("SMTPOAUTH_REDIRECT_URI", con);
			if (value != null)
			{
				info.OAUTH_REDIRECT_URI = value.ToString();
			}

			value = GetValueCHARValueSysPara("SMTPOAUTH_MAIL_SCOPE", con);
			if (value != null)
			{
				info.OAUTH_MAIL_SCOPE = value.ToString();
			}

            value = GetValueCHARValueSysPara("SMTPEMAILFROM", con);
            if (value != null)
            {
                info.SMTPEMAILFROM = value.ToString();
            }

            return info;
        }

		/// <summary>
		/// Builds a fingerprint of the whole settings object; two objects with equal values give
		/// equal strings. Values are appended in a fixed order with no separator: AuthType appends
		/// its enum name, SSLEnabled appends "True" or "False", and SMTPPASSWD appends the
		/// decrypted password. Changing the order of the appends changes every fingerprint. A null
		/// object gives an empty string.
		/// </summary>
		public static String GetMdD5(SMTPSettingsInfo smtpInfo)
		{
            if (smtpInfo == null)
				return string.Empty;

            MD5CryptoServiceProvider md5Obj = new MD5CryptoServiceProvider();

            StringBuilder strToHash = new StringBuilder();
            strToHash.Append(smtpInfo.AuthType.ToString());
            strToHash.Append(smtpInfo.SMTPHOST);
            strToHash.Append(smtpInfo.SMTPPASSWD);
            strToHash.Append(smtpInfo.SMTPPORT);
            strToHash.Append(smtpInfo.SMTPUSERNAME);
            strToHash.Append(smtpInfo.SSLEnabled);
            strToHash.Append(smtpInfo.OAUTH_SMTP_CLIENT_ID);
            strToHash.Append(smtpInfo.OAUTH_SMTP_TENANT_ID);
            strToHash.Append(smtpInfo.OAUTH_SMTP_MSALV3_TOKEN);
            strToHash.Append(smtpInfo.OAUTH_SMTP_REDIRECT_URI);
            strToHash.Append(smtpInfo.OAUTH_SMTP_MAIL_SCOPE);
            strToHash.Append(smtpInfo.OAUTH_REDIRECT_URI);
            strToHash.Append(smtpInfo.OAUTH_MAIL_SCOPE);                       
            strToHash.Append(smtpInfo.SMTPEMAILFROM);

            //Encode your data
            byte[] encBuffer = (new ASCIIEncoding()).GetBytes(strToHash.ToString());

            // BitConverter.ToString turns the 16-byte digest into 47 characters: 16 upper-case hex
            // pairs joined by hyphens, in the form "XX-XX-…-XX".
            return BitConverter.ToString(md5Obj.ComputeHash(encBuffer));
		}

		#region interne ValueMethoden

		/// <summary>
		/// Reads INT_WERT from the first row named sName and returns -1 when no row matches. The
		/// direct cast needs a non-null integer, so a row whose INT_WERT is NULL throws instead of
		/// returning -1.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		static int GetValueINTValueSysPara(string sName, OdbcConnection con)
		{
			int nResult = -1;
			OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select INT_WERT from SYSPARA_ where NAME=?"; 
			cmd.Parameters.AddWithValue("", sName);
            OdbcDataReader dr = cmd.ExecuteReader();	
            if (dr.Read())
                nResult = (int)dr["INT_WERT"];
            else
                nResult = -1;		

			
            // The reader is closed before returning because ADO.NET will not run another command
            // on a connection that still has an open reader.
            if (dr != null && !dr.IsClosed)
                dr.Close();

            return nResult;
		}
		/// <summary>
		/// Runs any non-query command and returns true only when exactly one row was affected. A
		/// delete that finds no row, for example, gives false.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
        static bool SetValueSysPara(OdbcCommand cmd)
        {
            if (cmd.ExecuteNonQuery() != 1)
                return false;

            return true;
        }
        /// <summary>
        /// Returns null only when no row matches. A row whose CHAR_WERT is NULL gives DBNull, whose
        /// ToString is "", so callers get an empty string instead of null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        static String GetValueCHARValueSysPara(string sName, OdbcConnection con)
        {
            string sResult = null;
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select CHAR_WERT from SYSPARA_ where NAME=?";
            cmd.Parameters.AddWithValue("", sName);
            OdbcDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
                sResult = dr["CHAR_WERT"].ToString();
            else
                sResult = null;


            if (dr != null && !dr.IsClosed)
                dr.Close();

            return sResult;
        }
        /// <summary>
        /// Works like the CHAR_WERT reader but reads XML_SETTINGS: null for no row, and "" for a
        /// NULL column value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
		static String GetValueXML_SETTINGSValueSysPara(string sName, OdbcConnection con)
        {
            string sResult = null;
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select XML_SETTINGS from SYSPARA_ where NAME=?";
            cmd.Parameters.AddWithValue("", sName);
            OdbcDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
                sResult = dr["XML_SETTINGS"].ToString();
            else
                sResult = null;


            if (dr != null && !dr.IsClosed)
                dr.Close();

            return sResult;
        }
        /// <summary>
        /// Picks the column from the runtime type of value: a boxed int goes to INT_WERT and a
        /// string to CHAR_WERT. It then inserts when the row is missing and updates it otherwise.
        /// For example, UpdateValueSysPara("SMTPPORT", 587, con) with no SMTPPORT row inserts NAME
        /// 'SMTPPORT' with INT_WERT 587. Returns false when no row was affected.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        static bool UpdateValueSysPara(string sName, object value, OdbcConnection con)
        {
            string sFieldName = string.Empty;
            if (value is int)
            {
                sFieldName = "INT_WERT";
            }
            else if (value is string)
            {
                sFieldName = "CHAR_WERT";
            }

            OdbcCommand cmdExist = new OdbcCommand("select * from SYSPARA_ where NAME = ? ", con);
            cmdExist.Parameters.AddWithValue("", sName);
            // ExecuteScalar returns null only when the select finds no row. A matching row with a
            // NULL first column returns DBNull and still counts as existing.
            if (cmdExist.ExecuteScalar() == null)
            {
                //wenn zeile noch nicht vorhanden, dann hier anlegen
                cmdExist.Parameters.Clear();
                // The same command object is reused for the write, so its select parameter is
                // cleared before the new ones are added.
                cmdExist.CommandText = string.Format("insert into SYSPARA_(NAME, {0}) values (?,?)", sFieldName);
                cmdExist.Parameters.AddWithValue("", sName);
                cmdExist.Parameters.AddWithValue("", value);
            }
            else
            {
                cmdExist.Parameters.Clear();
                cmdExist.CommandText = string.Format("Update SYSPARA_ set {0}=? where NAME=?", sFieldName);
                // ODBC binds '?' markers by position, not by name, so the value is added before
                // the name to match "set {0}=? where NAME=?".
                cmdExist.Parameters.AddWithValue("", value);
                cmdExist.Parameters.AddWithValue("", sName);
            }

            if (cmdExist.ExecuteNonQuery() == 0)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Performs the same insert-or-update as UpdateValueSysPara but always targets
        /// XML_SETTINGS, whatever the type of value. Parameter order follows the same positional
        /// binding.
        /// </summary>
        static bool UpdateValueSysParaXMLSetting(string sName, object value, OdbcConnection con)
        {
            string sFieldName = string.Empty;
            sFieldName = "XML_SETTINGS";

            OdbcCommand cmdExist = new OdbcCommand("select * from SYSPARA_ where NAME = ? ", con);
            cmdExist.Parameters.AddWithValue("", sName);
            if (cmdExist.ExecuteScalar() == null)
            {
                //wenn zeile noch nicht vorhanden, dann hier anlegen
                cmdExist.Parameters.Clear();
                cmdExist.CommandText = string.Format("insert into SYSPARA_(NAME, {0}) values (?,?)", sFieldName);
                cmdExist.Parameters.AddWithValue("", sName);
                cmdExist.Parameters.AddWithValue("", value);
            }
            else
            {
                cmdExist.Parameters.Clear();
                cmdExist.CommandText = string.Format("Update SYSPARA_ set {0}=? where NAME=?", sFieldName);
                cmdExist.Parameters.AddWithValue("", value);
                cmdExist.Parameters.AddWithValue("", sName);
            }

            if (cmdExist.ExecuteNonQuery() == 0)
            {
                return false;
            }

            return true;
        }
		#endregion
	}
}
