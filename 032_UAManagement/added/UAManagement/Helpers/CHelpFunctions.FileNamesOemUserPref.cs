// Added for the build: members of UAManagement.Helpers.CHelpFunctions that callers in 011, 031,
// 037, 042 and 047 use but the snapshot lacks, written from those callers: file names made safe
// for the file system, the file-extension check after an open-file dialog, the edition (OEM) of an
// installation from SYSPARA_ (names SBA and OEM, as CSystemContextData reads them) and one user
// setting in SYS_USER_PREF (KUERZEL, SCHLUESSEL, WERT).
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;

namespace UAManagement.Helpers
{
    public partial class CHelpFunctions
    {
        /// <summary>
        /// The name with every character that a file name may not hold replaced by cReplace.
        /// Null gives an empty string.
        /// </summary>
        public static string ReplaceInvalidFileNameChars(string sName, char cReplace)
        {
            if (string.IsNullOrEmpty(sName))
                return string.Empty;
            char[] invalid = Path.GetInvalidFileNameChars();
            // Backslash, colon and the wildcard characters are invalid on Windows, where the
            // exported files end up, even when this runs on another system.
            char[] alsoInvalid = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
            char[] chars = sName.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (invalid.Contains(chars[i]) || alsoInvalid.Contains(chars[i]) || chars[i] < ' ')
                    chars[i] = cReplace;
            }
            return new string(chars);
        }

        /// <summary>
        /// The file name (without directory) made safe for storing: invalid characters become '_'
        /// and trailing dots and blanks, which Windows drops, are removed.
        /// </summary>
        public static string GetSafeFilename(string sFilename)
        {
            string sSafe = ReplaceInvalidFileNameChars(sFilename, '_').TrimEnd('.', ' ');
            return sSafe.Length == 0 ? "_" : sSafe;
        }

        /// <summary>
        /// True when the file's extension (without dot, case ignored) is one of sExtensions.
        /// </summary>
        public static bool HasFileValidExtension(string sFileName, string[] sExtensions)
        {
            if (string.IsNullOrEmpty(sFileName) || sExtensions == null)
                return false;
            string sExt = Path.GetExtension(sFileName).TrimStart('.');
            return sExtensions.Any(e => string.Equals((e ?? string.Empty).TrimStart('.'), sExt, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// True when every one of the files has one of the extensions; no files gives false.
        /// </summary>
        public static bool HasFileValidExtension(string[] sFileNames, string[] sExtensions)
        {
            if (sFileNames == null || sFileNames.Length == 0)
                return false;
            return sFileNames.All(f => HasFileValidExtension(f, sExtensions));
        }

        /// <summary>
        /// The edition of the installation behind the connection string: SBA when SYSPARA_ 'SBA'
        /// is set (INT_WERT or CHAR_WERT 1), otherwise the value of SYSPARA_ 'OEM' (CHAR_WERT as a
        /// name or number before INT_WERT), NONE when neither is stored.
        /// </summary>
        public static OEM_TYPE GetOEM(string sConnectionString)
        {
            using (OdbcConnection con = new OdbcConnection(sConnectionString))
            {
                con.Open();
                object[] sba = ReadSysPara("SBA", con);
                if (sba != null && (IsOne(sba[0]) || IsOne(sba[1])))
                    return OEM_TYPE.SBA;

                OEM_TYPE result = OEM_TYPE.NONE;
                object[] oem = ReadSysPara("OEM", con);
                if (oem != null)
                {
                    if (oem[0] != null && oem[0] != DBNull.Value)
                        result = (OEM_TYPE)Convert.ToInt32(oem[0]);
                    string sChar = oem[1] == null || oem[1] == DBNull.Value ? null : oem[1].ToString().Trim();
                    OEM_TYPE parsed;
                    if (!string.IsNullOrEmpty(sChar) && Enum.TryParse(sChar, true, out parsed))
                        result = parsed;
                }
                return result;
            }
        }

        // INT_WERT and CHAR_WERT of one SYSPARA_ entry, null when there is none.
        private static object[] ReadSysPara(string sName, OdbcConnection con)
        {
            using (OdbcCommand cmd = new OdbcCommand("SELECT INT_WERT, CHAR_WERT FROM SYSPARA_ WHERE NAME = ?", con))
            {
                cmd.Parameters.AddWithValue("", sName);
                using (OdbcDataReader rd = cmd.ExecuteReader())
                {
                    if (!rd.Read())
                        return null;
                    return new object[] { rd.GetValue(0), rd.GetValue(1) };
                }
            }
        }

        private static bool IsOne(object o)
        {
            return o != null && o != DBNull.Value && o.ToString().Trim() == "1";
        }

        /// <summary>
        /// WERT of the user's setting sKey; an empty Result when the user has none. A failed read
        /// sets Error.
        /// </summary>
        public static StringResult GetValueFromSysUserPref(string sKuerzel, string sKey, OdbcConnection con)
        {
            StringResult result = new StringResult();
            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();
                using (OdbcCommand cmd = new OdbcCommand("SELECT WERT FROM SYS_USER_PREF WHERE KUERZEL = ? AND SCHLUESSEL = ?", con))
                {
                    cmd.Parameters.AddWithValue("", sKuerzel ?? string.Empty);
                    cmd.Parameters.AddWithValue("", sKey ?? string.Empty);
                    object o = cmd.ExecuteScalar();
                    result.Result = o == null || o == DBNull.Value ? string.Empty : o.ToString();
                }
            }
            catch (Exception ex)
            {
                result.Result = string.Empty;
                result.Error = new CManageError("Fehler beim Lesen der Benutzereinstellung '" + sKey + "': " + ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// Stores sValue as WERT of the user's setting sKey, inserting the row when it is missing.
        /// Result is false and Error set when the write failed.
        /// </summary>
        public static BoolResult WriteValueToSysUserPref(string sKuerzel, string sKey, string sValue, OdbcConnection con)
        {
            BoolResult result = new BoolResult();
            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();
                int n;
                using (OdbcCommand cmd = new OdbcCommand("UPDATE SYS_USER_PREF SET WERT = ? WHERE KUERZEL = ? AND SCHLUESSEL = ?", con))
                {
                    cmd.Parameters.AddWithValue("", (object)sValue ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("", sKuerzel ?? string.Empty);
                    cmd.Parameters.AddWithValue("", sKey ?? string.Empty);
                    n = cmd.ExecuteNonQuery();
                }
                if (n == 0)
                {
                    using (OdbcCommand cmd = new OdbcCommand("INSERT INTO SYS_USER_PREF (KUERZEL, SCHLUESSEL, WERT) VALUES (?, ?, ?)", con))
                    {
                        cmd.Parameters.AddWithValue("", sKuerzel ?? string.Empty);
                        cmd.Parameters.AddWithValue("", sKey ?? string.Empty);
                        cmd.Parameters.AddWithValue("", (object)sValue ?? DBNull.Value);
                        cmd.ExecuteNonQuery();
                    }
                }
                result.Result = true;
            }
            catch (Exception ex)
            {
                result.Result = false;
                result.Error = new CManageError("Fehler beim Speichern der Benutzereinstellung '" + sKey + "': " + ex.Message, ex);
            }
            return result;
        }
    }
}
