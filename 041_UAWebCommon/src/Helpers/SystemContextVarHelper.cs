/*
 * Reads single settings from the SYSPARA_ table by NAME over ODBC and replaces the XML_SETTINGS
 * value of one entry. Each overload that takes a connection string opens its own connection,
 * disposes it afterwards and delegates to the overload that takes a connection, which must already
 * be open. Readers use only the first row returned and fall back to a default when there is none:
 * false, -1 or an empty string.
 */
using System;
using System.Data.Odbc;
using System.Linq;

namespace UAWebCommon.Helpers
{
    public class SystemContextVarHelper
    {
        public static bool GetAppendedFieldsInMaskFlag(string sConnStr)
        {
            using (OdbcConnection con = new OdbcConnection(sConnStr))
            {
                con.Open();
                return GetAppendedFieldsInMaskFlag(con);
            }
        }

        public static bool GetAppendedFieldsInMaskFlag(OdbcConnection con)
        {
            bool bIsAppendedFieldInMask = false;

            OdbcCommand odbcCmd = new OdbcCommand("", con);
            odbcCmd.CommandText = "select INT_WERT from SYSPARA_ where NAME= 'ApendedFieldsInMask'";

            using (OdbcDataReader dataRead = odbcCmd.ExecuteReader())
            {
                // Only a stored value of exactly 1 sets the flag, so 0, 2 or a missing row all
                // give false; a DBNull value fails the Int32 unboxing with InvalidCastException.
                if (dataRead.Read() && (Int32)dataRead["INT_WERT"] == 1)
                {
                    bIsAppendedFieldInMask = true;
                }
            }
            return bIsAppendedFieldInMask;
        }

        public static int GetINT_WERTFromKey(string sKey, OdbcConnection con)
        {
            // The -1 default for a missing key cannot be told apart from a row that really stores
            // -1.
            int iVal = -1;

            OdbcCommand odbcCmd = new OdbcCommand("", con);
            odbcCmd.CommandText = "select INT_WERT from SYSPARA_ where NAME= ?";
            // ODBC binds ? markers by position and ignores the parameter name, so the order of
            // AddWithValue calls must match the order of the placeholders.
            odbcCmd.Parameters.AddWithValue("", sKey);

            using (OdbcDataReader dataRead = odbcCmd.ExecuteReader())
            {
                if (dataRead.Read())
                {
                    // Unboxing straight to Int32 throws if INT_WERT is DBNull, rather than falling
                    // back to -1.
                    iVal = (Int32)dataRead["INT_WERT"];
                }
            }

            return iVal;
        }

        public static int GetINT_WERTFromKey(string sKey, string sConnStr)
        {
            using (OdbcConnection con = new OdbcConnection(sConnStr))
            {
                con.Open();
                return GetINT_WERTFromKey(sKey, con);
            }
        }

        public static string GetCHAR_WERTFromKey(string sKey, string sConnStr)
        {
            using (OdbcConnection con = new OdbcConnection(sConnStr))
            {
                con.Open();
                return GetCHAR_WERTFromKey(sKey, con);
            }
        }


        public static string GetCHAR_WERTFromKey(string sKey, OdbcConnection con)
        {
            string sVal = "";

            OdbcCommand odbcCmd = new OdbcCommand("", con);
            odbcCmd.CommandText = "select CHAR_WERT from SYSPARA_ where NAME= ?";
            odbcCmd.Parameters.AddWithValue("", sKey);

            using (OdbcDataReader dataRead = odbcCmd.ExecuteReader())
            {
                if (dataRead.Read())
                {
                    // DBNull.ToString() returns an empty string, so a NULL CHAR_WERT and a missing
                    // row both give "".
                    sVal = dataRead["CHAR_WERT"].ToString();
                }
            }

            return sVal;
        }

        public static string GetXML_WERTFromKey(string sKey, OdbcConnection con)
        {
            string sVal = "";

            OdbcCommand odbcCmd = new OdbcCommand("", con);
            odbcCmd.CommandText = "select XML_SETTINGS from SYSPARA_ where NAME= ?";
            odbcCmd.Parameters.AddWithValue("", sKey);

            using (OdbcDataReader dataRead = odbcCmd.ExecuteReader())
            {
                if (dataRead.Read())
                {
                    // As with CHAR_WERT, a NULL XML_SETTINGS comes back as "", the same as an
                    // unknown key.
                    sVal = dataRead["XML_SETTINGS"].ToString();
                }
            }

            return sVal;
        }

        /// <summary>
        /// The delete and the insert match NAME, the key of SYSPARA_, so GetXML_WERTFromKey finds
        /// the row written here; SYSPARA_ has no user column, so sKuerzel is not stored. The steps
        /// are not in a transaction; if the insert fails, the old row is already gone. Returns true
        /// only when exactly one row is inserted.
        /// </summary>
        public static bool SetXML_WERTFromKey(string sKuerzel, string sKey, string value, OdbcConnection con)
        {
            OdbcCommand odbcCmdDelete = new OdbcCommand("", con);
            odbcCmdDelete.CommandText = "delete from SYSPARA_ where NAME= ?";
            odbcCmdDelete.Parameters.AddWithValue("", sKey);
            // The number of deleted rows is not checked, so a key with no existing row is simply
            // inserted as new.
            odbcCmdDelete.ExecuteNonQuery();

            OdbcCommand odbcCmd = new OdbcCommand("", con);
            odbcCmd.CommandText = "insert into SYSPARA_(NAME, XML_SETTINGS) values (?,?)";
            odbcCmd.Parameters.AddWithValue("", sKey);
            // Values are bound in the same order as the column list: NAME first, then
            // XML_SETTINGS.
            odbcCmd.Parameters.AddWithValue("", value);

            if (odbcCmd.ExecuteNonQuery() == 1)
            {
                return true;
            }
            return false;
        }
    }
}
