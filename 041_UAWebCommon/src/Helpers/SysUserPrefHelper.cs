/*
 * Reads and writes one XML_SETTINGS string per KUERZEL and SCHLUESSEL pair in SYS_USER_PREF, using
 * a connection the caller has already opened.
 */
using System.Data.Odbc;
using System.Linq;

namespace UAWebCommon.Helpers
{
    public class SysUserPrefHelper
    {
        /// <summary>
        /// Returns the value from the first matching row, or an empty string when no row matches.
        /// </summary>
        public static string GetXML_WERTFromKey(string sKuerzel, string sKey, OdbcConnection con)
        {
            string sVal = "";

            OdbcCommand odbcCmd = new OdbcCommand("", con);
            odbcCmd.CommandText = "select XML_SETTINGS from SYS_USER_PREF where SCHLUESSEL= ? and KUERZEL=?";
            odbcCmd.Parameters.AddWithValue("", sKey);
            odbcCmd.Parameters.AddWithValue("", sKuerzel);

            using (OdbcDataReader dataRead = odbcCmd.ExecuteReader())
            {
                if (dataRead.Read())
                {
                    sVal = dataRead["XML_SETTINGS"].ToString();
                }
            }

            return sVal;
        }

        public static bool SetXML_WERTFromKey(string sKuerzel, string sKey, string value, OdbcConnection con)
        {           
            // The delete runs first so that, once the insert succeeds, only one row remains for
            // this KUERZEL and SCHLUESSEL. The method returns true only when the insert reports
            // exactly one affected row.
            OdbcCommand odbcCmdDelete = new OdbcCommand("", con);
            odbcCmdDelete.CommandText = "delete from SYS_USER_PREF where KUERZEL=? and SCHLUESSEL= ?";
            odbcCmdDelete.Parameters.AddWithValue("", sKuerzel);
            odbcCmdDelete.Parameters.AddWithValue("", sKey);
            odbcCmdDelete.ExecuteNonQuery();

            OdbcCommand odbcCmd = new OdbcCommand("", con);
            odbcCmd.CommandText = "insert into SYS_USER_PREF(KUERZEL, SCHLUESSEL, XML_SETTINGS) values (?,?,?)";
            odbcCmd.Parameters.AddWithValue("", sKuerzel);
            odbcCmd.Parameters.AddWithValue("", sKey);
            odbcCmd.Parameters.AddWithValue("", value);

            if (odbcCmd.ExecuteNonQuery() == 1)
            {
                return true;
            }
            return false;
        }
    }
}
