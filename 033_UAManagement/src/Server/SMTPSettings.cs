/*
 * Keeps one set of SMTP settings as name/value rows in the SYSPARA_ table, where each SMTP row
 * holds either text in CHAR_WERT or a number in INT_WERT. Create inserts the six rows once and
 * refuses when GetInfo already finds a host row. Update writes each row through
 * UpdateValueSysPara, which inserts or updates as needed, and GetInfo reads the rows back into an
 * SMTPSettingsInfo. The password is Blowfish-encrypted before it is stored and decrypted when
 * read. Each public method opens the shared connection if it is closed and leaves it open, and
 * GetMdD5 turns a settings object into an MD5 fingerprint string.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Odbc;
using UAManagement.Helpers;
using System.ComponentModel;
using System.Security.Cryptography;

namespace UAManagement.Server
{
    public class SMTPSettings
    {
        public static SMTPSettingsInfo Create(string sSMTPHost, int nPort, string sUsername, string sPasswd, AUTH_TYPE authType, bool bSSLEnabled, OdbcConnection con)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();

            //check wether an entry exists
            SMTPSettingsInfo info = GetInfo(con);
            // GetInfo returns null only when no SMTPHOST row exists, so any existing host row
            // blocks a second insert, and the found settings come back with an error attached
            // instead.
            if (info != null)
            {
                info.Error = new CManageError("Eintrag ist schon vorhanden.");
                return info;
            }

            OdbcCommand cmd = null;

            info = new SMTPSettingsInfo();
            info.SMTPHOST = sSMTPHost;
            // The returned object keeps the plain password because it is assigned before sPasswd
            // is overwritten with the ciphertext that goes into the SMTPPASSWD row below.
            info.SMTPPASSWD = sPasswd;
            Blowfish algorithm = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
            sPasswd = algorithm.Encrypt(sPasswd);
            info.SMTPPORT = nPort;
            info.SMTPUSERNAME = sUsername;
            info.AuthType = authType;
            info.SSLEnabled = bSSLEnabled;
            //save data
            cmd = new OdbcCommand("", con);
            // ODBC binds ? placeholders by position, so parameter names stay empty and the name
            // parameter must be added before the value.
            cmd.CommandText = "insert into SYSPARA_(NAME, CHAR_WERT) values (?,?)";
            cmd.Parameters.AddWithValue("", "SMTPHOST");
            cmd.Parameters.AddWithValue("", info.SMTPHOST);
            SetValueSysPara(cmd);

            cmd = new OdbcCommand("", con);
            cmd.CommandText = "insert into SYSPARA_(NAME, INT_WERT) values (?,?)";
            cmd.Parameters.AddWithValue("", "SMTPPORT");
            cmd.Parameters.AddWithValue("", info.SMTPPORT);
            SetValueSysPara(cmd);

            cmd = new OdbcCommand("", con);
            cmd.CommandText = "insert into SYSPARA_(NAME, CHAR_WERT) values (?,?)";
            cmd.Parameters.AddWithValue("", "SMTPUSERNAME");
            cmd.Parameters.AddWithValue("", info.SMTPUSERNAME);
            SetValueSysPara(cmd);

            cmd = new OdbcCommand("", con);
            cmd.CommandText = "insert into SYSPARA_(NAME, INT_WERT) values (?,?)";
            cmd.Parameters.AddWithValue("", "SMTPAuthType");
            // Enums and booleans are stored as integers in INT_WERT: the enum's numeric value, and
            // 1 for true or 0 for false, which GetInfo maps back.
            cmd.Parameters.AddWithValue("", (int)info.AuthType);
            SetValueSysPara(cmd);

            cmd = new OdbcCommand("", con);
            cmd.CommandText = "insert into SYSPARA_(NAME, INT_WERT) values (?,?)";
            cmd.Parameters.AddWithValue("", "SMTPSSLEnabled");
            cmd.Parameters.AddWithValue("", info.SSLEnabled ? 1 : 0);
            SetValueSysPara(cmd);

            cmd = new OdbcCommand("", con);
            cmd.CommandText = "insert into SYSPARA_(NAME, CHAR_WERT) values (?,?)";
            cmd.Parameters.AddWithValue("", "SMTPPASSWD");
            cmd.Parameters.AddWithValue("", sPasswd);
            SetValueSysPara(cmd);

            return info;
        }

        public static SMTPSettingsInfo Update(string sSMTPHost, int nPort, string sUsername, string sPasswd, AUTH_TYPE authType, bool bSSLEnabled, OdbcConnection con)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();

            SMTPSettingsInfo info = new SMTPSettingsInfo();
            // Any exception from encryption or a database write is caught and reported through
            // info.Error; rows written before the failure are not rolled back by this method.
            try
            {

                info.SMTPHOST = sSMTPHost;
                info.SMTPPASSWD = sPasswd;
                info.SMTPPORT = nPort;
                info.SMTPUSERNAME = sUsername;
                info.AuthType = authType;
                info.SSLEnabled = bSSLEnabled;

                Blowfish algorithm = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                sPasswd = algorithm.Encrypt(sPasswd);

                // Each call inserts the row when it is missing, so Update also works on a table
                // that has no SMTP rows yet.
                UpdateValueSysPara("SMTPHOST", sSMTPHost, con);
                UpdateValueSysPara("SMTPPASSWD", sPasswd, con);
                UpdateValueSysPara("SMTPPORT", nPort, con);
                UpdateValueSysPara("SMTPUSERNAME", sUsername, con);
                UpdateValueSysPara("SMTPAuthType", (int)authType, con);
                UpdateValueSysPara("SMTPSSLEnabled", bSSLEnabled ? 1 : 0, con);

            }
            catch (Exception)
            {
                info.Error = new CManageError("Fehler beim Update des Datensatzes.");
            }

            return info;
        }

        public static SMTPSettingsInfo GetInfo(OdbcConnection con)
        {
            if (con.State == ConnectionState.Closed)
                con.Open();

            object obj = null;

            SMTPSettingsInfo info = new SMTPSettingsInfo();
            // A missing SMTPHOST row means no settings exist at all, so null is returned and the
            // remaining rows are not read.
            obj = GetValueCHARValueSysPara("SMTPHOST", con);
            if (obj != null)
                info.SMTPHOST = obj.ToString();
            else
                return null;

            obj = GetValueINTValueSysPara("SMTPPORT", con);
            if (obj != null)
                info.SMTPPORT = (int)obj;

            obj = GetValueCHARValueSysPara("SMTPUSERNAME", con);
            if (obj != null)
                info.SMTPUSERNAME = obj.ToString();

            obj = GetValueCHARValueSysPara("SMTPPASSWD", con);
            if (obj != null)
            {
                Blowfish algorithm = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                // Stored ciphertext is turned back into the plain password with the same key that
                // Create and Update use to encrypt it.
                info.SMTPPASSWD = algorithm.Decrypt(obj.ToString());
            }

            obj = GetValueINTValueSysPara("SMTPSSLEnabled", con);
            // Only the stored value 1 counts as enabled; any other number reads as false.
            if (obj != null)
                info.SSLEnabled = (((int)obj) == 1);

            obj = GetValueINTValueSysPara("SMTPAuthType", con);
            if (obj != null)
                info.AuthType = (AUTH_TYPE)obj;

            return info;
        }

        public static string GetMdD5(SMTPSettingsInfo smtpInfo)
        {
            if (smtpInfo == null)
                return string.Empty;

            MD5 md5 = new MD5CryptoServiceProvider();
            StringBuilder strNeu = new StringBuilder();
            // Fields are appended without separators in a fixed order, so port 25 followed by user
            // "ab" contributes "25ab", and the boolean appends True or False.
            strNeu.Append(smtpInfo.AuthType.ToString());
            strNeu.Append(smtpInfo.SMTPHOST);
            strNeu.Append(smtpInfo.SMTPPASSWD);
            strNeu.Append(smtpInfo.SMTPPORT);
            strNeu.Append(smtpInfo.SMTPUSERNAME);
            strNeu.Append(smtpInfo.SSLEnabled);
            ASCIIEncoding enc = new System.Text.ASCIIEncoding();
            // ASCII encoding replaces any character outside 0–127 with '?' before hashing.
            byte[] originStr = enc.GetBytes(strNeu.ToString());
            byte[] hash = md5.ComputeHash(originStr);
            // BitConverter renders the 16 hash bytes as uppercase hex pairs joined by hyphens, a
            // 47-character string shaped like "AB-01-…".
            string md5Str = BitConverter.ToString(hash);
            return md5Str;

        }

        /// <summary>
		/// Garrantiert nur int oder chr eintrag
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
        private static int GetValueINTValueSysPara(string sName, OdbcConnection con)
        {
            // -1 marks that no row exists for the name; the cast below expects INT_WERT to hold a
            // non-null integer.
            int nRetValue = -1;
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select INT_WERT from SYSPARA_ where NAME=?";
            cmd.Parameters.AddWithValue("", sName);
            OdbcDataReader reader = cmd.ExecuteReader();
            if (reader.Read())
            {
                nRetValue = (int)reader["INT_WERT"];
            }
            else
            {
                nRetValue = -1;
            }

            // Closing the reader frees the connection so the next command issued on it can run, as
            // GetInfo runs several queries in a row.
            if (reader != null && !reader.IsClosed)
            {
                reader.Close();
            }
            return nRetValue;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        private static bool SetValueSysPara(OdbcCommand cmd)
        {
            // Reports success only when exactly one row was inserted; Create does not look at the
            // result.
            if (cmd.ExecuteNonQuery() == 1)
                return true;
            return false;
        }

        /// <summary>
        /// Garrantiert nur int oder chr eintrag
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private static string GetValueCHARValueSysPara(string sName, OdbcConnection con)
        {
            // Returns null only when no row matches; a row whose CHAR_WERT is NULL gives an empty
            // string, because DBNull.ToString() returns empty.
            string sRetValue = null;
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select CHAR_WERT from SYSPARA_ where NAME=?";
            cmd.Parameters.AddWithValue("", sName);
            OdbcDataReader reader = cmd.ExecuteReader();
            if (reader.Read())
            {
                sRetValue = reader["CHAR_WERT"].ToString();
            }
            else
            {
                sRetValue = null;
            }

            if (reader != null && !reader.IsClosed)
            {
                reader.Close();
            }
            return sRetValue;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static bool UpdateValueSysPara(string sName, object value, OdbcConnection con)
        {
            // The value's runtime type picks the column: a boxed int goes to INT_WERT and a string
            // goes to CHAR_WERT.
            string sWert = string.Empty;
            if (value is int)
                sWert = "INT_WERT";
            else if (value is string)
                sWert = "CHAR_WERT";

            OdbcCommand cmd = new OdbcCommand("select * from SYSPARA_ where NAME = ? ", con);
            cmd.Parameters.AddWithValue("", sName);
            // ExecuteScalar returns null when no row has this name, which selects the insert
            // branch; otherwise the existing row is updated.
            object existing = cmd.ExecuteScalar();
            if (existing == null)
            {
                // The command object is reused, so old parameters are cleared; because binding is
                // by position, the insert binds name then value while the update binds value then
                // name, matching each statement.
                cmd.Parameters.Clear();
                cmd.CommandText = string.Format("insert into SYSPARA_(NAME, {0}) values (?,?)", sWert);
                cmd.Parameters.AddWithValue("", sName);
                cmd.Parameters.AddWithValue("", value);
            }
            else
            {
                cmd.Parameters.Clear();
                cmd.CommandText = string.Format("Update SYSPARA_ set {0}=? where NAME=?", sWert);
                cmd.Parameters.AddWithValue("", value);
                cmd.Parameters.AddWithValue("", sName);
            }
            // Returns false when no row was affected; Update does not check this value.
            if (cmd.ExecuteNonQuery() == 0)
                return false;
            else
                return true;
        }
    }
}
