/*
 * Creates and drops two per-user database views over ORDNER that list the folders a user may read,
 * and validates user Kuerzel. The views join ORDNER with V_BENUTZERRECHTE, REGALE and ARCHIVE,
 * keep rows where the user's LESEN is 'J', and leave out the SYSTEM archive. The SQL depends on
 * DBType: OLEDB uses a bracketed name, '+' concatenation and a sysobjects check, while other types
 * use concat() and "drop view if exists". The Kuerzel is formatted into names and SQL text, so
 * IsSafeKuerzel limits it to word characters before any statement is built.
 */
using System;
using Dralalio.Context;
using System.Data.Odbc;
using UAManagement;
using System.Data;
using System.Text.RegularExpressions;

namespace Dralalio.L1
{
    #region L1User
    public class L1User
    {

        /// <summary>
        /// Jeder Benutzer kann nur die R-Objekten in
        /// der View ${benutzer}_ORDNER sehen.
        /// </summary>
        /// <param name="m_strKuerzel">Benutzerkuerzel</param>
        static public L1CManageError CreateUserOrdnerView(string m_strKuerzel, OdbcConnection con)
        {
            DBType dbType;
            try
            {
                // Init is called with two null arguments; any status other than OK becomes an
                // exception, which the catch below returns as an L1CManageError.
                CConnectionContext m_ctx = new CConnectionContext();
                UAManagement.Status Res = m_ctx.Init(null, null);

                if (Res != UAManagement.Status.OK)
                {
                    throw new Exception(string.Format("CConnectionContext konnte nicht initialisiert werden. {0}",
                        Res.ToString()));
                }

                dbType = m_ctx.DbType;
            }
            catch (Exception ex)
            {
                return new L1CManageError(string.Format("Fehler in CreateUserOrdnerView: {0}", ex.Message));
            }
            // Reached only after the database type has been read; the overload below does the
            // actual work.
            return CreateUserOrdnerView(m_strKuerzel, con, dbType);
        }
        
        /// <summary>
        /// Builds the CREATE VIEW text for the given database type and runs it twice: first for the
        /// ordner view, then for V_{Kuerzel}_ORDNER_EXT with the same select. Returns null on
        /// success.
        /// </summary>
        public static L1CManageError CreateUserOrdnerView(string sKuerzel, OdbcConnection con, DBType dbType)
        {
            L1CManageError ccmError = null;
            if (con == null)
            {
                ccmError = new L1CManageError("Der Parameter con ist null.");
                return ccmError;
            }

            // The Kuerzel goes into the view names and the where clause as text, not as a
            // parameter, so only word characters are accepted here.
            if (!IsSafeKuerzel(sKuerzel))
            {
                ccmError = new L1CManageError("Der Parameter sKuerzel ist ungültig.");
                return ccmError;
            }

            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                string strSql = string.Empty;
                // For Kuerzel "AB" this gives "[AB_ORDNER]"; the brackets are kept only in the
                // OLEDB branch.
                string strViewNameOrdner = string.Format("[{0}_ORDNER]", sKuerzel);

                string strfmtSql = string.Empty;
                if (dbType == DBType.OLEDB)
                {
                    strfmtSql = "create view {0} as\r\n select  \r\n" +
                        "\to.ARO\r\n" +
                        "\t,o.ONAME\r\n" +
                        "\t,o.RNAME\r\n" +
                        "\t,o.ANAME\r\n" +
                        "\t,o.BESCHR\r\n" +
                        "\t,o.PATH\r\n" +
                        "\t,o.ANZFELDER\r\n" +
                        "\t,o.FARBE\r\n" +
                        "\t,o.ANZDOK\r\n" +
                        "\t,o.GESP\r\n" +
                        "\t,o.BITMAP\r\n" +
                        "\t,o.REPL\r\n" +
                        "\t,o.BENACHR\r\n" +
                        "\t--,concat( concat(concat(concat(arc.BESCHR,':'),reg.BESCHR),':'),o.BESCHR) as AROEXT\r\n" +
                        "\t, (arc.BESCHR+':'+reg.BESCHR+':'+o.BESCHR) as AROEXT\r\n" +
                        " \r\n from ORDNER o \r\n" +
                        " inner join V_BENUTZERRECHTE on (o.ARO=V_BENUTZERRECHTE.ARO)\r\n" +
                        " inner join  REGALE reg on (reg.RNAME = o.RNAME and reg.ANAME = o.ANAME)\r\n" +
                        " inner join ARCHIVE arc on (arc.ANAME = o.ANAME)\r\n" +
                        " where V_BENUTZERRECHTE.KUERZEL='{1}' and V_BENUTZERRECHTE.LESEN='J' AND o.ANAME <> 'SYSTEM'";
                    strSql = string.Format(strfmtSql, strViewNameOrdner, sKuerzel);
                }
                else
                {
                    // Non-OLEDB databases get the unbracketed name, for example "AB_ORDNER".
                    strViewNameOrdner = string.Format("{0}_ORDNER", sKuerzel);
                    strfmtSql = "create view {0} as\r\n select  \r\n" +
                        "\to.ARO\r\n" +
                        "\t,o.ONAME\r\n" +
                        "\t,o.RNAME\r\n" +
                        "\t,o.ANAME\r\n" +
                        "\t,o.BESCHR\r\n" +
                        "\t,o.PATH\r\n" +
                        "\t,o.ANZFELDER\r\n" +
                        "\t,o.FARBE\r\n" +
                        "\t,o.ANZDOK\r\n" +
                        "\t,o.GESP\r\n" +
                        "\t,o.BITMAP\r\n" +
                        "\t,o.REPL\r\n" +
                        "\t,o.BENACHR\r\n" +
                        "\t,concat( arc.BESCHR,':',reg.BESCHR,':',o.BESCHR) as AROEXT\r\n" +
                        " from ORDNER o \r\n" +
                        " inner join V_BENUTZERRECHTE on (o.ARO=V_BENUTZERRECHTE.ARO)\r\n" +
                        " inner join  REGALE reg on (reg.RNAME = o.RNAME and reg.ANAME = o.ANAME)\r\n" +
                        " inner join ARCHIVE arc on (arc.ANAME = o.ANAME)\r\n" +
                        " where V_BENUTZERRECHTE.KUERZEL='{1}' and V_BENUTZERRECHTE.LESEN='J' AND o.ANAME <>  'SYSTEM'";
                    strSql = string.Format(strfmtSql, strViewNameOrdner, sKuerzel);
                }
                OdbcCommand odbcCmd = new OdbcCommand(strSql, con);
                odbcCmd.ExecuteNonQuery();

                // View für Ordner_EXT
              

                string strViewNameOrdnerEXT = string.Format("V_{0}_EXT", string.Format("{0}_ORDNER", sKuerzel));
                
                // Reuses the chosen branch's template with the name "V_AB_ORDNER_EXT" for Kuerzel
                // "AB"; this name is never bracketed. If the first view was created and this
                // statement fails, the first view stays and the error is returned.
                odbcCmd.CommandText = string.Format(strfmtSql, strViewNameOrdnerEXT, sKuerzel);
                odbcCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ccmError = new L1CManageError(string.Format("Fehler in CreateUserOrdnerView: {0}", ex.Message));
                return ccmError;
            }

            return ccmError;
        }


        /// <summary>
        /// Löscht den View ${Kuerzel}_ORDNER
        /// </summary>
        static public L1CManageError DeleteUserOrdnerView(string sKuerzel, OdbcConnection con,
            DBType dbType)
        {
            // Drops both views made by CreateUserOrdnerView, the ordner view and
            // V_{Kuerzel}_ORDNER_EXT, and returns null on success.
            L1CManageError ccmError = null;
            if (con == null)
            {
                ccmError = new L1CManageError("Der Parameter con ist null.");
                return ccmError;
            }

            if (!IsSafeKuerzel(sKuerzel))
            {
                ccmError = new L1CManageError("Der Parameter sKuerzel ist ungültig.");
                return ccmError;
            }

            
            string strSql = string.Empty;
            string strfmtSql = string.Empty;
            string strViewRB = string.Empty;
            string strViewNameOrdner = string.Empty;
            string strViewNameOrdnerEXT = string.Empty;
            if (dbType == DBType.OLEDB)
            {
                strViewNameOrdner = string.Format("{0}_ORDNER", sKuerzel);
                // On OLEDB the drop runs only when sysobjects holds a view (xtype 'V') with that
                // name, so a missing view is not an error.
                strfmtSql = "if exists (select * from sysobjects where name='{0}' and xtype='V') exec(' drop view [{0}] ')";
                strSql = string.Format(strfmtSql, strViewNameOrdner);

                strViewNameOrdnerEXT = string.Format("V_{0}_EXT", string.Format("{0}_ORDNER", sKuerzel));
                
            }
            else
            {
                strViewNameOrdner = string.Format("{0}_ORDNER", sKuerzel);
                // Other databases use "drop view if exists", which also treats a missing view as
                // no error.
                strfmtSql = "drop view if exists {0}";
                strSql = string.Format(strfmtSql, strViewNameOrdner);
                strViewNameOrdnerEXT = string.Format("V_{0}_EXT", string.Format("{0}_ORDNER", sKuerzel));
            }


            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                OdbcCommand odbcCmd = new OdbcCommand(strSql, con);
                odbcCmd.ExecuteNonQuery();
                // The same template is applied to the EXT name; if the first drop throws, this one
                // does not run.
                odbcCmd.CommandText = string.Format(strfmtSql, string.Format("V_{0}_EXT", string.Format("{0}_ORDNER", sKuerzel)));
                odbcCmd.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                ccmError = new L1CManageError(string.Format("Fehler in DeleteUserOrdnerView: {0}", ex.Message));
            }
            return ccmError;
        }

        private static bool IsSafeKuerzel(string sKuerzel)
        {
            // In .NET, \w matches Unicode letters, digits and underscore, so "AB_1" passes while
            // names with spaces, quotes or brackets fail.
            return !string.IsNullOrEmpty(sKuerzel) && Regex.IsMatch(sKuerzel, @"^\w+$");
        }

        /// <summary>
        /// Liefert true wenn der Benutzerkuerzel gültig ist.
        /// </summary>
        static public bool KurzelIsValid(string sUserKuerzel)
        {
            // Two checks run in turn: at most BEN_KUERZEL_DB_MAX_LEN (12) characters, then the
            // pattern. Because KUERZEL_MIN_LEN and KUERZEL_MAX_LEN are both 2, the pattern becomes
            // ^[A-ZÖÜÄa-zöüä0-9]{2,2}$, so "AB" and "ä1" pass while "A", "ABC" and "A_" fail.
            if (string.IsNullOrEmpty(sUserKuerzel))
            {
                return false;
            }

            if (sUserKuerzel.Length > L1CDefines.BEN_KUERZEL_DB_MAX_LEN)
            {
                return false;
            }
            string strPattern = "^[A-ZÖÜÄa-zöüä0-9]{" + L1CDefines.KUERZEL_MIN_LEN.ToString() + "," +
                L1CDefines.KUERZEL_MAX_LEN.ToString() + "}$";
            return Regex.IsMatch(sUserKuerzel, strPattern);
        }
    }
    #endregion //End of L1User


    #region L1UserInfo
    /// <summary>
    /// Holds a user's data with Rechte as the raw rights string, unlike L1GruppenInfo, which keeps
    /// a parsed GlobaleRechteInfo.
    /// </summary>
    public class L1UserInfo
    {
        public string Kuerzel { get; set; }
        public string Beschreibung { get; set; }
        public string Rechte { get; set; }
        public int Inaktiv { get; set; }
    }
    #endregion //End of L1UserInfo
}
