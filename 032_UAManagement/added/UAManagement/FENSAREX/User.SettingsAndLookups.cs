// Added for the build: further static members of UAManagement.FENSAREX.User, written from their
// callers in the other projects: user settings in SYS_USER_PREF (KUERZEL, SCHLUESSEL, WERT,
// XML_SETTINGS), group members from GRPBEN, client rights in MANDANTENRECHTE and the password in
// BENUTZER.PASSWORT.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

namespace UAManagement.FENSAREX
{
    public static partial class User
    {
        // The key under which GetStartModul/SetStartModul keep the start module in SYS_USER_PREF.
        private const string START_MODUL_KEY = "START_MODUL";

        /// <summary>
        /// Reads one user setting: sValue is WERT, textValue is XML_SETTINGS; both are empty when
        /// the user has no such setting.
        /// </summary>
        public static void LoadUserSetting(string sKuerzel, string sKey, out string sValue, out string textValue, OdbcConnection con)
        {
            sValue = string.Empty;
            textValue = string.Empty;
            Open(con);
            using (OdbcCommand cmd = new OdbcCommand("SELECT WERT, XML_SETTINGS FROM SYS_USER_PREF WHERE KUERZEL = ? AND SCHLUESSEL = ?", con))
            {
                cmd.Parameters.AddWithValue("", sKuerzel ?? "");
                cmd.Parameters.AddWithValue("", sKey ?? "");
                using (OdbcDataReader rd = cmd.ExecuteReader())
                {
                    if (rd.Read())
                    {
                        sValue = rd.IsDBNull(0) ? string.Empty : rd.GetValue(0).ToString();
                        textValue = rd.IsDBNull(1) ? string.Empty : rd.GetValue(1).ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Writes WERT and XML_SETTINGS of one user setting, inserting the row when it is missing.
        /// False when the write failed.
        /// </summary>
        public static bool SaveUserSettingExt(string sKuerzel, string sKey, string sValue, string textValue, OdbcConnection con)
        {
            try
            {
                Open(con);
                int n;
                using (OdbcCommand cmd = new OdbcCommand("UPDATE SYS_USER_PREF SET WERT = ?, XML_SETTINGS = ? WHERE KUERZEL = ? AND SCHLUESSEL = ?", con))
                {
                    cmd.Parameters.AddWithValue("", (object)sValue ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("", (object)textValue ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("", sKuerzel ?? "");
                    cmd.Parameters.AddWithValue("", sKey ?? "");
                    n = cmd.ExecuteNonQuery();
                }
                if (n == 0)
                {
                    using (OdbcCommand cmd = new OdbcCommand("INSERT INTO SYS_USER_PREF (KUERZEL, SCHLUESSEL, WERT, XML_SETTINGS) VALUES (?, ?, ?, ?)", con))
                    {
                        cmd.Parameters.AddWithValue("", sKuerzel ?? "");
                        cmd.Parameters.AddWithValue("", sKey ?? "");
                        cmd.Parameters.AddWithValue("", (object)sValue ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("", (object)textValue ?? DBNull.Value);
                        cmd.ExecuteNonQuery();
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>All users, ordered by code.</summary>
        public static UserInfos GetAll(OdbcConnection con)
        {
            return Query("SELECT * FROM BENUTZER ORDER BY KUERZEL", null, con, "Fehler beim Lesen der Benutzer");
        }

        /// <summary>The members of a group (GRPBEN).</summary>
        public static UserInfos GetInGroup(string sGroupName, OdbcConnection con)
        {
            return Query("SELECT B.* FROM BENUTZER B INNER JOIN GRPBEN G ON G.BENKUERZEL = B.KUERZEL WHERE G.GRPNAME = ? ORDER BY B.KUERZEL",
                sGroupName ?? "", con, string.Format("Fehler beim Lesen der Mitglieder der Gruppe '{0}'", sGroupName));
        }

        /// <summary>Code and name of every user.</summary>
        public static UserBasicInfo[] GetAllBasicInfos(OdbcConnection con)
        {
            List<UserBasicInfo> list = new List<UserBasicInfo>();
            Open(con);
            using (OdbcCommand cmd = new OdbcCommand("SELECT KUERZEL, NAME FROM BENUTZER ORDER BY KUERZEL", con))
            using (OdbcDataReader rd = cmd.ExecuteReader())
            {
                while (rd.Read())
                {
                    UserBasicInfo info = new UserBasicInfo();
                    info.KUERZEL = rd.IsDBNull(0) ? "" : rd.GetValue(0).ToString();
                    info.NAME = rd.IsDBNull(1) ? "" : rd.GetValue(1).ToString();
                    list.Add(info);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// The user whose Windows/external account name (WIN_KTO_NAME) is given. Never null: when
        /// no user has that name, Error is set.
        /// </summary>
        public static UserInfo GetByExternUser(string sExternUserName, OdbcConnection con)
        {
            UserInfos infos = Query("SELECT * FROM BENUTZER WHERE WIN_KTO_NAME = ?", sExternUserName ?? "", con,
                string.Format("Fehler beim Lesen des Benutzers zum Konto '{0}'", sExternUserName));
            if (infos.Error == null && infos.Result != null && infos.Result.Length > 0)
            {
                return infos.Result[0];
            }
            UserInfo result = new UserInfo();
            result.Error = infos.Error ?? new CManageError(string.Format("Zum Konto '{0}' wurde kein Benutzer gefunden.", sExternUserName));
            return result;
        }

        /// <summary>
        /// Gives the user rights on a client (a MANDANTENRECHTE row); true also when the row
        /// exists already.
        /// </summary>
        public static BoolResult AddMandant(string sKuerzel, int nMandNr, int nKanzlei, int nFibu, OdbcConnection con)
        {
            try
            {
                Open(con);
                using (OdbcCommand cmd = new OdbcCommand("SELECT COUNT(*) FROM MANDANTENRECHTE WHERE KUERZEL=? AND MANDANT=? AND KANZLEI=? AND FIBU=?", con))
                {
                    cmd.Parameters.AddWithValue("", sKuerzel ?? "");
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", nFibu);
                    if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                    {
                        return new BoolResult(true);
                    }
                }
                using (OdbcCommand cmd = new OdbcCommand("INSERT INTO MANDANTENRECHTE (KUERZEL, MANDANT, FIBU, KANZLEI) VALUES (?, ?, ?, ?)", con))
                {
                    cmd.Parameters.AddWithValue("", sKuerzel ?? "");
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nFibu);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.ExecuteNonQuery();
                }
                return new BoolResult(true);
            }
            catch (Exception ex)
            {
                return new BoolResult(false, string.Format("Fehler beim Zuordnen des Mandanten {0} zum Benutzer '{1}': {2}", nMandNr, sKuerzel, ex.Message));
            }
        }

        /// <summary>False when the password holds ' or €, the characters a password may not contain.</summary>
        public static bool IsPwdCharsValid(string sPassword)
        {
            return sPassword != null && sPassword.IndexOf('\'') < 0 && sPassword.IndexOf('€') < 0;
        }

        /// <summary>Stores the already encrypted password of a user; false when no row was changed.</summary>
        public static bool UpdatePwd(string sKuerzel, string sCryptPwd, OdbcConnection con)
        {
            try
            {
                Open(con);
                using (OdbcCommand cmd = new OdbcCommand("UPDATE BENUTZER SET PASSWORT = ? WHERE KUERZEL = ?", con))
                {
                    cmd.Parameters.AddWithValue("", sCryptPwd ?? "");
                    cmd.Parameters.AddWithValue("", sKuerzel ?? "");
                    return cmd.ExecuteNonQuery() > 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>As UpdatePwd(sKuerzel, sCryptPwd, con); the statement is the same for every database type.</summary>
        public static bool UpdatePwd(string sKuerzel, string sCryptPwd, OdbcConnection con, Dralalio.Context.DBType dbType)
        {
            return UpdatePwd(sKuerzel, sCryptPwd, con);
        }

        /// <summary>The user's start module (user setting START_MODUL); 0 when none is stored.</summary>
        public static int GetStartModul(string sKuerzel, OdbcConnection con)
        {
            string sValue, sText;
            LoadUserSetting(sKuerzel, START_MODUL_KEY, out sValue, out sText, con);
            int n;
            return int.TryParse(sValue, out n) ? n : 0;
        }

        /// <summary>Stores the user's start module (user setting START_MODUL).</summary>
        public static bool SetStartModul(string sKuerzel, int nStartModul, OdbcConnection con)
        {
            return SaveUserSettingExt(sKuerzel, START_MODUL_KEY, nStartModul.ToString(), "", con);
        }

        /// <summary>True when the user has the Unides project field switched on (user setting UD_SHOW_PROJECT_FIELD = "1").</summary>
        public static BoolResult GetUnidesShowProject(string sKuerzel, OdbcConnection con)
        {
            try
            {
                string sValue, sText;
                LoadUserSetting(sKuerzel, "UD_SHOW_PROJECT_FIELD", out sValue, out sText, con);
                return new BoolResult(sValue == "1");
            }
            catch (Exception ex)
            {
                return new BoolResult(false, ex.Message);
            }
        }

        /// <summary>
        /// True when the user wants an e-mail when a workflow is redirected to him: the DMS e-mail
        /// notification (BENUTZER.DMS_EMAIL_BENACHR) is on.
        /// </summary>
        public static BoolResult EmailOnRedirect(string sKuerzel, OdbcConnection con)
        {
            UserInfo info = GetById(sKuerzel, con);
            if (info.Error != null)
            {
                BoolResult res = new BoolResult(false);
                res.Error = info.Error;
                return res;
            }
            return new BoolResult(info.DMS_EMAIL_BENACHR != 0);
        }

        private static void Open(OdbcConnection con)
        {
            if (con.State != ConnectionState.Open)
            {
                con.Open();
            }
        }

        private static UserInfos Query(string sql, string param, OdbcConnection con, string sErrorText)
        {
            UserInfos result = new UserInfos();
            try
            {
                Open(con);
                List<UserInfo> list = new List<UserInfo>();
                using (OdbcCommand cmd = new OdbcCommand(sql, con))
                {
                    if (param != null)
                    {
                        cmd.Parameters.AddWithValue("", param);
                    }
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
                result.Error = new CManageError(sErrorText + ": " + ex.Message);
            }
            return result;
        }
    }
}
