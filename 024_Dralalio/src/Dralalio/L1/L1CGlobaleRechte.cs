/*
 * Global rights are stored as strings of flag characters, where a '1' at a given index grants the
 * right assigned to that index. UpdateDefautGlobRechteAtPosition reads every BENUTZER row and
 * every GRUPPE row except AUTO_ANLAGE. For each row it rewrites the chosen indices through
 * GetDestinationRechte and writes the string back. GetStringFromObject and GetObjectFromString
 * convert between such a string and GlobaleRechteInfo, using L1RechtePosition values as indices.
 * IsValidGlobaleRechte guards the parse, and GetDefaultGlobaleRechteStr supplies the all-'0'
 * starting string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Odbc;
using System.Data;
using System.Linq;
using UAManagement;

namespace Dralalio.L1
{
    #region L1CGlobaleRechte
    /// <summary>
    /// All members are static, so the class holds no per-instance state; the only shared value is
    /// the public L1_GRP_RECHTE_DB_MAX_LEN field.
    /// </summary>
    public class L1CGlobaleRechte
    {
        /// <summary>
        /// Gruppen und Benutzerrechte im Default-Wert durch die nArrPositions angegeben 
        /// werden in den Bereich anzeigen.
        /// </summary>
        /// <param name="nArrPositions">
        /// nArrPositions können aus der Enumeration L1RechtePosition geholt werden. 
        /// L1RechtePosition.FlagPosSendAsEMail, L1RechtePosition.FlagPosPrint etc.
        /// </param>
        /// <param name="bWert">der true oder false wert an der durch neArrPositions angegeben Position
        /// kann true oder false sein</param>
        static public L1CManageError UpdateDefautGlobRechteAtPosition(int[] nArrPositions, bool bWert, OdbcConnection con)
        {
            // A null result means success; every failure path returns an L1CManageError carrying a
            // message instead of throwing.
            L1CManageError cError = null;

            if (con == null)
            {
                cError = new L1CManageError(string.Format("Der Parameter con ist null.")); 
                return cError;
            }

            if (nArrPositions == null || nArrPositions.Length == 0)
            {
                cError = new L1CManageError(string.Format("Der Parameter nPositions ist null oder leer.")); 
                return cError;
            }

            foreach (int p in nArrPositions)
            {
                // The bound is inclusive, so 0 through 255 pass. The check uses
                // L1_GRP_RECHTE_DB_MAX_LEN, not the length of the stored strings, so a passing
                // position can still lie past the end of a row's value.
                if (p < 0 || p > L1_GRP_RECHTE_DB_MAX_LEN)
                {
                    cError = new L1CManageError(string.Format("Der Parameter nPositions ist ungültig. Erlaubte Werte sind zwischen 0 und {0} ",
                       L1_GRP_RECHTE_DB_MAX_LEN));
                    return cError;
                }
            }

            string strSql = "select KUERZEL, RECHTE from BENUTZER";
            OdbcCommand odbcCmd = null;
            try
            {
                // An already open connection is reused as is, and one opened here is not closed,
                // so the caller keeps ownership of its lifetime.
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                // One command object serves both selects and all updates; its text and parameters
                // are replaced before each use.
                odbcCmd = new OdbcCommand(strSql, con);
                Dictionary<string, string> dicBenRechte = new Dictionary<string, string>();
                using (OdbcDataReader odbcReader = odbcCmd.ExecuteReader())
                {
                    while (odbcReader.Read())
                    {
                        // Dictionary.Add throws on a repeated KUERZEL, which the catch below turns
                        // into an error result before any update has run.
                        dicBenRechte.Add(odbcReader["KUERZEL"].ToString(), odbcReader["RECHTE"].ToString());
                    }
                }

                // All new rights strings for the users are computed before the first update, so an
                // index failure in GetDestinationRechte stops the method before any user row is
                // written.
                Dictionary<string, string> dicResultBenRechte = GetDestinationRechte(nArrPositions, bWert, dicBenRechte);
                foreach (KeyValuePair<string, string> kvpBen in dicResultBenRechte)
                {
                    // The placeholders are positional '?' markers bound in order, so the parameter
                    // names are empty. The RECHTE value must be added before the key, and the
                    // parameters left over from the previous row must be cleared first.
                    odbcCmd.Parameters.Clear();
                    odbcCmd.CommandText = string.Format("update BENUTZER set RECHTE = ? where KUERZEL = ?");
                    odbcCmd.Parameters.AddWithValue("", kvpBen.Value);
                    odbcCmd.Parameters.AddWithValue("", kvpBen.Key);
                    odbcCmd.ExecuteNonQuery();
                }

                // Parameters from the last user update are removed so the group select runs
                // without stray bindings.
                odbcCmd.Parameters.Clear();
                strSql = "select NAME, RECHTE from GRUPPE";
                odbcCmd.CommandText = strSql;
                dicBenRechte = new Dictionary<string, string>();
                using (OdbcDataReader odbcReader = odbcCmd.ExecuteReader())
                {
                    while (odbcReader.Read())
                    {
                        // The name is upper-cased before comparing, so any spelling of AUTO_ANLAGE
                        // is left out of the group update.
                        if (
                            odbcReader["NAME"].ToString().ToUpper() != "AUTO_ANLAGE") //Diese Gruppe darf da nicht bearbeitet werden
                        {
                            dicBenRechte.Add(odbcReader["NAME"].ToString(), odbcReader["RECHTE"].ToString());
                        }
                    }
                }

                // By this point the user rows have already been written, so an error in the group
                // part returns an error even though the user changes were issued.
                dicResultBenRechte = GetDestinationRechte(nArrPositions, bWert, dicBenRechte);
                foreach (KeyValuePair<string, string> kvpBen in dicResultBenRechte)
                {
                    odbcCmd.Parameters.Clear();
                    odbcCmd.CommandText = "update GRUPPE set RECHTE = ? where NAME = ?";
                    odbcCmd.Parameters.AddWithValue("", kvpBen.Value);
                    odbcCmd.Parameters.AddWithValue("", kvpBen.Key);
                    odbcCmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is kept; the stack and exception type are dropped.
                cError = new L1CManageError(ex.Message.ToString());
                return cError;
            }

            return cError;
        }
        /// <summary>
        /// Each source value is copied into a StringBuilder, every listed index is overwritten with
        /// '1' or '0', and the result is stored under the same key. For example, "0000000000" with
        /// positions {6, 7} and bWert true becomes "0000001100". A position at or past a value's
        /// length makes the indexer throw. Repeated positions simply write the same character
        /// twice.
        /// </summary>
        private static Dictionary<string, string> GetDestinationRechte(int[] nArrPositions, bool bWert,
            Dictionary<string, string> dicSourceRechte)
        {
            Dictionary<string, string> dicResult = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> kvp in dicSourceRechte)
            {
                StringBuilder sb = new StringBuilder(kvp.Value);

                for (int i = 0; i < nArrPositions.Length; i++)
                {
                    sb[nArrPositions[i]] = bWert ? '1' : '0';
                }

                dicResult.Add(kvp.Key, sb.ToString());
            }

            return dicResult;
        }
        /// <summary>
        /// This field is public, static and writable, so any code can change the bound used by the
        /// range check. It is separate from L1CDefines.GRP_RECHTE_DB_MAX_LEN, which sets the
        /// default length.
        /// </summary>
        public static int L1_GRP_RECHTE_DB_MAX_LEN = 255;
        static public string GetDefaultGlobaleRechteStr()
        {
            return new string(GetDefaultGlobaleRechte());
        }
        private static char[] GetDefaultGlobaleRechte()
        {
            // The default has L1CDefines.GRP_RECHTE_DB_MAX_LEN characters, all '0', meaning no
            // right is granted.
            return Enumerable.Repeat('0', L1CDefines.GRP_RECHTE_DB_MAX_LEN).ToArray();
        }

        /// <summary>
        /// Members after FlagPosDmsExport take implicit values, so FlagPosSendAsEMail is 10 and
        /// FlagPosStartWebWorkflow is 15. The values match L1RechtePosition, but this file indexes
        /// only with L1RechtePosition.
        /// </summary>
        public enum RechtePosition
        {
            FlagPosStartUnides = 0,
            FlagPosStartUnicaptute = 1,
            FlagPosStartUniView = 2,
            FlagPosStartArchivManager = 3,
            FlagPosStartBenutzerManager = 4,
            FlagPosExport = 5,
            FlagPosPrint = 6,
            FlagPosEdit = 7,
            FlagPosImportDorrinex = 8,
            FlagPosDmsExport = 9,
            FlagPosSendAsEMail,
            FlagPosStartWebUnides,
            FlagPosStartWebUnicature,
            FlagPosStartWebUniView,
            FlagPosStartWebVerwaltung,
            FlagPosStartWebWorkflow
        }
        /// <summary>
        /// These values are the string indices used by both conversion methods, running from 0 to
        /// 15; inserting a member before the implicit ones would shift every later index.
        /// </summary>
        public enum L1RechtePosition
        {
            FlagPosStartUnides = 0,
            FlagPosStartUnicaptute = 1,
            FlagPosStartUniView = 2,
            FlagPosStartArchivManager = 3,
            FlagPosStartBenutzerManager = 4,
            FlagPosExport = 5,
            FlagPosPrint = 6,
            FlagPosEdit = 7,
            FlagPosImportDorrinex = 8,
            FlagPosDmsExport = 9,
            FlagPosSendAsEMail,
            FlagPosStartWebUnides,
            FlagPosStartWebUnicature,
            FlagPosStartWebUniView,
            FlagPosStartWebVerwaltung,
            FlagPosStartWebWorkflow
        }
        /// <summary>
        /// A null input returns null rather than an error object.
        /// </summary>
        static public string GetStringFromObject(GlobaleRechteInfo glbRI)
        {
            if (glbRI == null)
            {
                return null;
            }

            // The method starts from the all-'0' default and only ever writes '1', so false flags
            // stay '0'. It relies on the default length being larger than 15. If only CanPrint and
            // CanEdit are set, indices 6 and 7 become '1' and every other index stays '0'.
            StringBuilder sb = new StringBuilder(GetDefaultGlobaleRechteStr());

            if (glbRI.CanStartUnides)
            {
                sb[(int)L1RechtePosition.FlagPosStartUnides] = '1';
            }

            if (glbRI.CanStartUnicapture)
            {
                sb[(int)L1RechtePosition.FlagPosStartUnicaptute] = '1';
            }

            if (glbRI.CanStartUniView)
            {
                sb[(int)L1RechtePosition.FlagPosStartUniView] = '1';
            }

            if (glbRI.CanStartArchivManager)
            {
                sb[(int)L1RechtePosition.FlagPosStartArchivManager] = '1';
            }

            if (glbRI.CanStartBenutzerManager)
            {
                sb[(int)L1RechtePosition.FlagPosStartBenutzerManager] = '1';
            }

            if (glbRI.CanExport)
            {
                sb[(int)L1RechtePosition.FlagPosExport] = '1';
            }

            if (glbRI.CanPrint)
            {
                sb[(int)L1RechtePosition.FlagPosPrint] = '1';
            }


            if (glbRI.CanEdit)
            {
                sb[(int)L1RechtePosition.FlagPosEdit] = '1';
            }

            if (glbRI.CanImportDorrinex)
            {
                sb[(int)L1RechtePosition.FlagPosImportDorrinex] = '1';
            }

            if (glbRI.CanDmsExport)
            {
                sb[(int)L1RechtePosition.FlagPosDmsExport] = '1';
            }

            if (glbRI.CanSendAsEMail)
            {
                sb[(int)L1RechtePosition.FlagPosSendAsEMail] = '1';
            }

            if (glbRI.CanStartWebUnides)
            {
                sb[(int)L1RechtePosition.FlagPosStartWebUnides] = '1';
            }

            if (glbRI.CanStartWebUnicapture)
            {
                sb[(int)L1RechtePosition.FlagPosStartWebUnicature] = '1';
            }

            if (glbRI.CanStartWebUniView)
            {
                sb[(int)L1RechtePosition.FlagPosStartWebUniView] = '1';
            }

            if (glbRI.CanStartWebVerwaltung)
            {
                sb[(int)L1RechtePosition.FlagPosStartWebVerwaltung] = '1';
            }

            if (glbRI.CanStartWebWorkflow)
            {
                sb[(int)L1RechtePosition.FlagPosStartWebWorkflow] = '1';
            }

            return sb.ToString();
        }

        /// <summary>
        /// Positions up to 15 are read, but IsValidGlobaleRechte requires only 10 characters. A
        /// shorter valid string is read as if padded with '0', so its missing positions are false.
        /// </summary>
        static public GlobaleRechteInfo GetObjectFromString(string sGlobRechte)
        {
            // An object is always returned; failure is reported through its Error property, not by
            // returning null.
            GlobaleRechteInfo glbRI = new GlobaleRechteInfo();
            if (!IsValidGlobaleRechte(sGlobRechte))
            {
                glbRI.Error = new L1CManageError(string.Format("Das GlobaleRechteInfo-Object konnte nicht erstellt werden. Rechtezechenkette ist ungültig."));
                return glbRI;
            }
            // Padding to FlagPosStartWebWorkflow + 1, which is 16 characters, makes every index
            // below safe to read. "1000000001" becomes "1000000001000000", so only CanStartUnides
            // and CanDmsExport are true.
            sGlobRechte = sGlobRechte.PadRight((int)L1RechtePosition.FlagPosStartWebWorkflow + 1, '0');

            // Only the character '1' grants a right; '0' or any other character reads as false.
            glbRI.CanStartUnides = (sGlobRechte[(int)L1RechtePosition.FlagPosStartUnides] == '1') ? true : false;
            glbRI.CanStartUnicapture = (sGlobRechte[(int)L1RechtePosition.FlagPosStartUnicaptute] == '1') ? true : false;
            glbRI.CanStartUniView = (sGlobRechte[(int)L1RechtePosition.FlagPosStartUniView] == '1') ? true : false;
            glbRI.CanStartArchivManager = (sGlobRechte[(int)L1RechtePosition.FlagPosStartArchivManager] == '1') ? true : false;
            glbRI.CanStartBenutzerManager = (sGlobRechte[(int)L1RechtePosition.FlagPosStartBenutzerManager] == '1') ? true : false;
            glbRI.CanExport = (sGlobRechte[(int)L1RechtePosition.FlagPosExport] == '1') ? true : false;
            glbRI.CanPrint = (sGlobRechte[(int)L1RechtePosition.FlagPosPrint] == '1') ? true : false;
            glbRI.CanEdit = (sGlobRechte[(int)L1RechtePosition.FlagPosEdit] == '1') ? true : false;
            glbRI.CanImportDorrinex = (sGlobRechte[(int)L1RechtePosition.FlagPosImportDorrinex] == '1') ? true : false;
            glbRI.CanDmsExport = (sGlobRechte[(int)L1RechtePosition.FlagPosDmsExport] == '1') ? true : false;
            glbRI.CanSendAsEMail = (sGlobRechte[(int)L1RechtePosition.FlagPosSendAsEMail] == '1') ? true : false;
            glbRI.CanStartWebUnides = (sGlobRechte[(int)L1RechtePosition.FlagPosStartWebUnides] == '1') ? true : false;
            glbRI.CanStartWebUnicapture = (sGlobRechte[(int)L1RechtePosition.FlagPosStartWebUnicature] == '1') ? true : false;
            glbRI.CanStartWebUniView = (sGlobRechte[(int)L1RechtePosition.FlagPosStartWebUniView] == '1') ? true : false;
            glbRI.CanStartWebVerwaltung = (sGlobRechte[(int)L1RechtePosition.FlagPosStartWebVerwaltung] == '1') ? true : false;
            glbRI.CanStartWebWorkflow = (sGlobRechte[(int)L1RechtePosition.FlagPosStartWebWorkflow] == '1') ? true : false;

            return glbRI;
        }

        /// <summary>
        /// Only the length is checked, not the content, so "abcdefghij" passes and parses to all
        /// flags false.
        /// </summary>
        static public bool IsValidGlobaleRechte(string sGlobRechte)
        {
            if (string.IsNullOrEmpty(sGlobRechte))
            {
                return false;
            }

            // A string of exactly 10 characters is accepted, covering indices 0 through 9. The
            // remaining indices are left for GetObjectFromString to pad with '0'.
            if (sGlobRechte.Length < 10)
            {
                return false;
            }

            return true;
        }
    }
    #endregion //end of L1CGlobaleRechte

    #region GlobaleRechteInfo
    /// <summary>
    /// Holds one boolean per L1RechtePosition entry. Error stays null unless GetObjectFromString
    /// was given a string that failed IsValidGlobaleRechte.
    /// </summary>
    public class GlobaleRechteInfo : L1IManageInfo
    {
        public bool CanStartUnides { get; set; }
        public bool CanStartUnicapture { get; set; }
        public bool CanStartUniView { get; set; }
        public bool CanStartArchivManager { get; set; }
        public bool CanStartBenutzerManager { get; set; }
        public bool CanExport { get; set; }
        public bool CanPrint { get; set; }
        public bool CanEdit { get; set; }
        public bool CanImportDorrinex { get; set; }
        public bool CanDmsExport { get; set; }
        public bool CanSendAsEMail { get; set; }
        public bool CanStartWebUnides { get; set; }
        public bool CanStartWebUnicapture { get; set; }
        public bool CanStartWebUniView { get; set; }
        public bool CanStartWebVerwaltung { get; set; }
        public bool CanStartWebWorkflow { get; set; }
        public L1CManageError Error { get; set; }
    }
    #endregion
}
