// Added for the build: CHelpers.GetSecureSystemModulUID, used by 047 (UAWCF: key of the signed job
// server connection; CUDD2: the system id written into exported documents). It is the id of the
// installation (SYSPARA_ SystemUID, see GetSystemUID) bound to a module name and hashed (SHA-256,
// hex), so each module gets its own stable id and the installation id itself is not given away.
// Empty when the installation has no id.
using System;
using System.Data;
using System.Data.Odbc;
using System.Security.Cryptography;
using System.Text;

namespace common_cs
{
    public partial class CHelpers
    {
        public static string GetSecureSystemModulUID(string sModul, string sConnectionString)
        {
            return SecureModulUID(sModul, GetSystemUID(sConnectionString));
        }

        public static string GetSecureSystemModulUID(string sModul, OdbcConnection con)
        {
            if (con.State != ConnectionState.Open)
                con.Open();
            using (OdbcCommand cmd = new OdbcCommand("SELECT CHAR_WERT FROM SYSPARA_ WHERE NAME = ?", con))
            {
                cmd.Parameters.AddWithValue("", "SystemUID");
                object o = cmd.ExecuteScalar();
                return SecureModulUID(sModul, o == null || o == DBNull.Value ? string.Empty : o.ToString().Trim());
            }
        }

        private static string SecureModulUID(string sModul, string sSystemUID)
        {
            if (string.IsNullOrEmpty(sSystemUID))
                return string.Empty;
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(sSystemUID + ":" + (sModul ?? string.Empty)));
                StringBuilder sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
