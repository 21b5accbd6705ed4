// Part of UAManagement.FENSAREX.User for callers in common_cs and Dralalio: creating the internal
// user of an external (Windows/AutoSync) account and the per-user folder views <code>_ORDNER and
// V_<code>_ORDNER_EXT (as Dralalio.L1.L1User builds them for the update steps).
using System;
using System.Data;
using System.Data.Odbc;
using System.Text.RegularExpressions;
using Dralalio.Context;
using UAManagement.Helpers;

namespace UAManagement.FENSAREX
{
    public static partial class User
    {
        /// <summary>
        /// Creates an internal user for an external account: the first free two-character code,
        /// NAME and WIN_KTO_NAME the account name, WIN_KTO_PASSWD the MD5 of its password and as
        /// internal password that MD5 followed by "1" (what the login then uses), encrypted like
        /// every BENUTZER.PASSWORT. Returns the new user, or a UserInfo with Error set.
        /// </summary>
        public static UserInfo CreateExtUser(string sExtUserName, string sPasswdMd5, OdbcConnection con)
        {
            UserInfo result = new UserInfo();
            try
            {
                Open(con);
                string sKuerzel = null;
                const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
                using (OdbcCommand cmd = new OdbcCommand("SELECT COUNT(*) FROM BENUTZER WHERE KUERZEL = ?", con))
                {
                    cmd.Parameters.AddWithValue("", "");
                    for (int i = 0; i < chars.Length * chars.Length && sKuerzel == null; i++)
                    {
                        string s = "" + chars[i / chars.Length] + chars[i % chars.Length];
                        cmd.Parameters[0].Value = s;
                        if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                        {
                            sKuerzel = s;
                        }
                    }
                }
                if (sKuerzel == null)
                {
                    result.Error = new CManageError("Es ist kein freies Benutzerkürzel mehr vorhanden.");
                    return result;
                }

                string sCryptPwd = new Blowfish("BLOWFISH_KEY_PLACEHOLDER").EncryptStr(sKuerzel, sPasswdMd5 + "1");
                using (OdbcCommand cmd = new OdbcCommand("INSERT INTO BENUTZER (KUERZEL, NAME, PASSWORT, WIN_KTO_NAME, WIN_KTO_PASSWD) VALUES (?, ?, ?, ?, ?)", con))
                {
                    cmd.Parameters.AddWithValue("", sKuerzel);
                    cmd.Parameters.AddWithValue("", sExtUserName ?? "");
                    cmd.Parameters.AddWithValue("", sCryptPwd);
                    cmd.Parameters.AddWithValue("", sExtUserName ?? "");
                    cmd.Parameters.AddWithValue("", sPasswdMd5 ?? "");
                    cmd.ExecuteNonQuery();
                }
                return GetById(sKuerzel, con);
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(string.Format("Fehler beim Anlegen des Benutzers zum Konto '{0}': {1}", sExtUserName, ex.Message));
                return result;
            }
        }

        /// <summary>
        /// Creates the views <code>_ORDNER and V_<code>_ORDNER_EXT, where they are not there yet,
        /// with the folders the user may read (V_BENUTZERRECHTE.LESEN = 'J'), outside the SYSTEM
        /// archive. Null or the error.
        /// </summary>
        public static CManageError CreateUserOrdnerView(string sKuerzel, OdbcConnection con, DBType dbType)
        {
            CManageError err = CheckViewArgs(sKuerzel, con);
            if (err != null)
            {
                return err;
            }
            bool bMsSql = IsMsSqlDialect(dbType);
            // The code is checked to be word characters only; a view definition takes no parameters.
            string sFmt = (bMsSql ? "create or alter view" : "create view if not exists") + " {0} as select o.ARO, o.ONAME, o.RNAME, o.ANAME, o.BESCHR, o.PATH, o.ANZFELDER, o.FARBE," +
                " o.ANZDOK, o.GESP, o.BITMAP, o.REPL, o.BENACHR, " +
                (bMsSql ? "(arc.BESCHR+':'+reg.BESCHR+':'+o.BESCHR)" : "concat(arc.BESCHR,':',reg.BESCHR,':',o.BESCHR)") + " as AROEXT" +
                " from ORDNER o" +
                " inner join V_BENUTZERRECHTE on (o.ARO=V_BENUTZERRECHTE.ARO)" +
                " inner join REGALE reg on (reg.RNAME = o.RNAME and reg.ANAME = o.ANAME)" +
                " inner join ARCHIVE arc on (arc.ANAME = o.ANAME)" +
                " where V_BENUTZERRECHTE.KUERZEL='{1}' and V_BENUTZERRECHTE.LESEN='J' AND o.ANAME <> 'SYSTEM'";
            try
            {
                Open(con);
                using (OdbcCommand cmd = new OdbcCommand(string.Format(sFmt, ViewName(sKuerzel, false, bMsSql), sKuerzel), con))
                {
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = string.Format(sFmt, ViewName(sKuerzel, true, bMsSql), sKuerzel);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                return new CManageError(string.Format("Fehler in CreateUserOrdnerView: {0}", ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Drops the views <code>_ORDNER and V_<code>_ORDNER_EXT when they exist. Null or the error.
        /// </summary>
        public static CManageError DeleteUserOrdnerView(string sKuerzel, OdbcConnection con, DBType dbType)
        {
            CManageError err = CheckViewArgs(sKuerzel, con);
            if (err != null)
            {
                return err;
            }
            bool bMsSql = IsMsSqlDialect(dbType);
            string sFmt = bMsSql
                ? "if exists (select * from sysobjects where name='{0}' and xtype='V') exec(' drop view [{0}] ')"
                : "drop view if exists {0}";
            try
            {
                Open(con);
                using (OdbcCommand cmd = new OdbcCommand(string.Format(sFmt, sKuerzel + "_ORDNER"), con))
                {
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = string.Format(sFmt, "V_" + sKuerzel + "_ORDNER_EXT");
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                return new CManageError(string.Format("Fehler in DeleteUserOrdnerView: {0}", ex.Message));
            }
            return null;
        }

        private static CManageError CheckViewArgs(string sKuerzel, OdbcConnection con)
        {
            if (con == null)
            {
                return new CManageError("Der Parameter con ist null.");
            }
            if (string.IsNullOrEmpty(sKuerzel) || !Regex.IsMatch(sKuerzel, @"^\w+$"))
            {
                return new CManageError("Der Parameter sKuerzel ist ungültig.");
            }
            return null;
        }

        private static bool IsMsSqlDialect(DBType dbType)
        {
            return dbType == DBType.MSSQL || dbType == DBType.SQLSERVER11 || dbType == DBType.OLEDB;
        }

        private static string ViewName(string sKuerzel, bool bExt, bool bMsSql)
        {
            string s = bExt ? "V_" + sKuerzel + "_ORDNER_EXT" : sKuerzel + "_ORDNER";
            return bMsSql ? "[" + s + "]" : s;
        }
    }
}
