// Added for the build: the static user access of the FENSAREX user management
// (UAManagement.FENSAREX.User), which the snapshot lacks. Written from its callers in UAManagement
// (CStellvertreter, Gruppe, Rechte, MandFolderSync, Stapel, Document): a user by KUERZEL, the users
// with rights on a client (MANDANTENRECHTE), and the check of a user code. Rows come from BENUTZER;
// RECHTE is parsed with CGlobaleRechte.GetObjectFromString, the code rule is the one of L1User.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Text.RegularExpressions;
using UAManagement.Fibu;

namespace UAManagement.FENSAREX
{
    public static partial class User
    {
        /// <summary>
        /// True when the code is not empty, not longer than the BENUTZER column and made of
        /// KUERZEL_MIN_LEN..KUERZEL_MAX_LEN letters or digits.
        /// </summary>
        public static bool KurzelIsValid(string sUserKuerzel)
        {
            if (string.IsNullOrEmpty(sUserKuerzel) || sUserKuerzel.Length > CDefines.BEN_KUERZEL_DB_MAX_LEN)
            {
                return false;
            }
            string strPattern = "^[A-ZÖÜÄa-zöüä0-9]{" + CDefines.KUERZEL_MIN_LEN + "," + CDefines.KUERZEL_MAX_LEN + "}$";
            return Regex.IsMatch(sUserKuerzel, strPattern);
        }

        /// <summary>
        /// Reads one user. Never returns null: an unknown code or a failure gives a UserInfo whose
        /// Error is set.
        /// </summary>
        public static UserInfo GetById(string sKuerzel, OdbcConnection con)
        {
            UserInfo result = new UserInfo();
            if (con == null || string.IsNullOrEmpty(sKuerzel))
            {
                result.Error = new CManageError("Ungültige Parameter in User.GetById.");
                return result;
            }
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                using (OdbcCommand cmd = new OdbcCommand("SELECT * FROM BENUTZER WHERE KUERZEL=?", con))
                {
                    cmd.Parameters.AddWithValue("", sKuerzel);
                    using (OdbcDataReader rd = cmd.ExecuteReader())
                    {
                        if (rd.Read())
                        {
                            return FromReader(rd);
                        }
                    }
                }
                result.Error = new CManageError(string.Format("Der Benutzer '{0}' wurde nicht gefunden.", sKuerzel));
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(string.Format("Fehler beim Lesen des Benutzers '{0}': {1}", sKuerzel, ex.Message));
            }
            return result;
        }

        /// <summary>
        /// The users that hold rights on the given client (MANDANTENRECHTE with the client's
        /// MANDANTENNR, KANZLEI and FIBU).
        /// </summary>
        public static UserInfos GetByMandant(MandantInfo mandant, OdbcConnection con)
        {
            UserInfos result = new UserInfos();
            if (con == null || mandant == null)
            {
                result.Error = new CManageError("Ungültige Parameter in User.GetByMandant.");
                return result;
            }
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                List<UserInfo> list = new List<UserInfo>();
                using (OdbcCommand cmd = new OdbcCommand(
                    "SELECT B.* FROM BENUTZER B INNER JOIN MANDANTENRECHTE M ON M.KUERZEL = B.KUERZEL " +
                    "WHERE M.MANDANT=? AND M.KANZLEI=? AND M.FIBU=?", con))
                {
                    cmd.Parameters.AddWithValue("", mandant.MANDANTENNR);
                    cmd.Parameters.AddWithValue("", mandant.KANZLEI);
                    cmd.Parameters.AddWithValue("", mandant.FIBU);
                    using (OdbcDataReader rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            list.Add(FromReader(rd));
                        }
                    }
                }
                result.Result = list.ToArray();
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(string.Format("Fehler beim Lesen der Benutzer des Mandanten {0}: {1}", mandant.MANDANTENNR, ex.Message));
            }
            return result;
        }

        private static UserInfo FromReader(IDataRecord rd)
        {
            UserInfo u = new UserInfo();
            u.KUERZEL = Str(rd, "KUERZEL");
            u.NAME = Str(rd, "NAME");
            u.BERATERNR = Int(rd, "BERATERNR");
            u.PASSWORT = Str(rd, "PASSWORT");
            string sRechte = Str(rd, "RECHTE");
            u.RECHTE = string.IsNullOrEmpty(sRechte) ? null : CGlobaleRechte.GetObjectFromString(sRechte);
            u.WIN_KTO_NAME = Str(rd, "WIN_KTO_NAME");
            u.USE_WIN_ACC = Int(rd, "USE_WIN_ACC");
            u.REQUEST_PASS = Int(rd, "REQUEST_PASS");
            u.EMAIL = Str(rd, "EMAIL");
            u.DMS_EMAIL_BENACHR = Int(rd, "DMS_EMAIL_BENACHR");
            u.DMS_ONLY_PRIVATE = Int(rd, "DMS_ONLY_PRIVATE");
            u.FIBUUSER = Str(rd, "FIBUUSER");
            u.FIBUPWD = Str(rd, "FIBUPWD");
            u.WIN_KTO_PASSWD = Str(rd, "WIN_KTO_PASSWD");
            u.INAKTIV = Int(rd, "INAKTIV");
            u.MBF = Int(rd, "MBF");
            u.CAN_RECEIVE_REDIRECT = Int(rd, "CAN_RECEIVE_REDIRECT");
            u.CAN_RECEIVE_INQUIRY = Int(rd, "CAN_RECEIVE_INQUIRY");
            u.CAN_WORK_AS_DEPUTY = Int(rd, "CAN_WORK_AS_DEPUTY");
            u.GMI_API_KEY = Str(rd, "GMI_API_KEY");
            u.LOGIN_TRY_COUNT = Int(rd, "LOGIN_TRY_COUNT");
            object o = Value(rd, "LAST_LOGIN_TIME");
            if (o is DateTime)
            {
                u.LAST_LOGIN_TIME = (DateTime)o;
            }
            return u;
        }

        // Columns a database of an older version lacks read as null.
        private static object Value(IDataRecord rd, string column)
        {
            for (int i = 0; i < rd.FieldCount; i++)
            {
                if (string.Equals(rd.GetName(i), column, StringComparison.OrdinalIgnoreCase))
                {
                    return rd.IsDBNull(i) ? null : rd.GetValue(i);
                }
            }
            return null;
        }

        private static string Str(IDataRecord rd, string column)
        {
            object o = Value(rd, column);
            return o == null ? "" : o.ToString();
        }

        private static int Int(IDataRecord rd, string column)
        {
            object o = Value(rd, column);
            return o == null ? 0 : Convert.ToInt32(o);
        }
    }
}
