/*
 * Encodes global permissions as a string of '0'/'1' characters, one character per RechtePosition
 * index, padded with '0' to GLOBRECHTELEN. GetObjectFromString and GetStringFromObject convert
 * between that string and a GlobaleRechteInfo object. Each group stores its own string in
 * GRUPPE.RECHTE. A user's string in BENUTZER.RECHTE is rebuilt by CalcAndSafeGlobaleBenRechte as
 * the OR of all active groups the active user belongs to. UpdateGlobaleRechte writes a group
 * string and then recomputes every member. UpdateDefautGlobRechteAtPosition forces chosen
 * positions to one value in every user row and most group rows.
 */
#region "Imports"

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Text;

#endregion

namespace UAManagement.FENSAREX
{
    public class CGlobaleRechte
    {
        /// <summary>
        /// Each value is the zero-based index of that flag's character in the rights string, so it
        /// can index the string directly.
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
            FlagPosSendAsEMail = 10,
            FlagPosStartWebUnides = 11,
            FlagPosStartWebUnicature = 12,
            FlagPosStartWebUniView = 13,
            FlagPosStartWebVerwaltung = 14,
            FlagPosStartWebWorkflow = 15
        }

        /// <summary>
        /// Combines several rights strings by character-wise OR into one string of GLOBRECHTELEN
        /// characters. Only the first 20 characters of each input are examined, and only '1'
        /// changes the result; any other character leaves '0'. An empty list yields all '0'.
        /// Example: "1100" and "0110" give "1110" followed by 251 zeros.
        /// </summary>
        internal static string MakeSumGlobRechte(List<string> strlRechte)
        {
            char[] cDefault = GetDefaultGlobaleRechte();

            int i;
            foreach (var item in strlRechte)
            {
                // Stops at the shorter of 20 and the item's length, so short strings are read
                // without running past their end.
                for (i = 0; i < 20 && i < item.Length; i++)
                {
                    if (item[i] == '1')
                    {
                        cDefault[i] = '1';
                    }
                }
            }

            string sRetVal = new string(cDefault);
            return sRetVal;
        }

        /// <summary>
        /// Returns a fresh array on each call, so callers may modify it without affecting one
        /// another.
        /// </summary>
        private static char[] GetDefaultGlobaleRechte()
        {
            char[] cRetval = Enumerable.Repeat('0', GLOBRECHTELEN).ToArray();
            return cRetval;
        }

        /// <summary>
        /// Accepts any non-empty string of at least 10 characters; it does not check which
        /// characters it contains.
        /// </summary>
        public static bool IsValidGlobaleRechte(string sGlobRechte)
        {
            return !(string.IsNullOrEmpty(sGlobRechte)) && !(sGlobRechte.Length < 10);
        }

        /// <summary>
        /// Gives GLOBRECHTELEN '0' characters; GetStringFromObject uses it as the base before
        /// setting flags.
        /// </summary>
        public static string GetDefaultGlobaleRechteStr()
        {
            return new string(GetDefaultGlobaleRechte());
        }

        /// <summary>
        /// Length of every string built here. Position checks in UpdateDefautGlobRechteAtPosition
        /// are bounded by this value.
        /// </summary>
        public const int GLOBRECHTELEN = 255;

        /// <summary>
        /// Recomputes one user's rights from their groups and writes the result to BENUTZER.RECHTE.
        /// Returns null on success and a CManageError otherwise. With bMitParamPreufung false, the
        /// null and abbreviation checks and the existence query are skipped; UpdateGlobaleRechte
        /// uses it that way for abbreviations it has just read from GRPBEN.
        /// </summary>
        public static CManageError CalcAndSafeGlobaleBenRechte(string sBenKuerzel, OdbcConnection con, bool bMitParamPreufung)
        {
            CManageError mngError = null;
            if (bMitParamPreufung)
            {
                if (con == null)
                {
                    mngError = new CManageError(string.Format("Der Parameter con ist null."));
                    return mngError;
                }
                if (!User.KurzelIsValid(sBenKuerzel))
                {
                    mngError = new CManageError(string.Format("Der Parameter sBenKuerzel ist ungültig."));
                    return mngError;
                }
            }
            OdbcCommand cmd = new OdbcCommand();
            cmd.Connection = con;

            OdbcDataReader rdr = null;
            try
            {
                // Opens the connection if needed, so callers may pass a closed one; it is left
                // open afterwards.
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                int nResult = -1;
                object oResult = null;
                if (bMitParamPreufung && mngError == null)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "select count(*) from BENUTZER where KUERZEL = ?";
                    cmd.Parameters.AddWithValue("", sBenKuerzel);
                    nResult = -1;
                    oResult = cmd.ExecuteScalar();
                    // Only a count that parses as exactly 0 counts as "user missing"; a null or
                    // unparseable result lets the update go ahead.
                    if (oResult != null && int.TryParse(oResult.ToString(), out nResult) && nResult == 0)
                    {
                        mngError = new CManageError(string.Format("Der Benutzer mit dem Kuerzel '{0}' existiert nicht.", sBenKuerzel));
                    }
                }

                List<string> lstdb = new List<string>();

                // Runs only when no error is recorded; a missing user therefore returns the error
                // without touching the database.
                if (mngError == null)
                {
                    cmd.Parameters.Clear();
                    // The joins drop inactive groups and inactive users. For an inactive user no
                    // rows come back, so the summed string is all '0' and that is what gets
                    // written.
                    cmd.CommandText = "select GRUPPE.RECHTE from GRUPPE " + Environment.NewLine
                                        + "inner join GRPBEN on(GRPBEN.GRPNAME = GRUPPE.NAME) " + Environment.NewLine
                                        + "inner join BENUTZER on (BENUTZER.KUERZEL =GRPBEN.BENKUERZEL and BENUTZER.INAKTIV = 0 )" + Environment.NewLine
                                        + "where  GRUPPE.INAKTIV = 0 and BENKUERZEL = ?";
                    cmd.Parameters.AddWithValue("", sBenKuerzel);
                    rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        // NULL rights in a group are skipped rather than treated as all-zero text.
                        if (!rdr.IsDBNull(rdr.GetOrdinal("RECHTE")))
                        {
                            lstdb.Add(rdr["RECHTE"].ToString());
                        }
                    }
                    // The reader is closed before the update because the same command and
                    // connection are reused for the next statement.
                    rdr.Close();
                    rdr = null;
                    string newSum = MakeSumGlobRechte(lstdb);

                    cmd.Parameters.Clear();
                    cmd.CommandText = "update BENUTZER SET RECHTE = ? where KUERZEL = ?";
                    cmd.Parameters.AddWithValue("", newSum);
                    cmd.Parameters.AddWithValue("", sBenKuerzel);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                mngError = new CManageError(string.Format("Die Rechte für Benutzer '{0}' konnten nicht gesetzt werden. {1}{2}",
                                                            sBenKuerzel, Environment.NewLine, ex.Message));
                return mngError;
            }
            finally
            {
                if (rdr != null)
                {
                    if (!rdr.IsClosed)
                    {
                        rdr.Close();
                    }
                    rdr = null;
                }
            }
            return mngError;
        }

        /// <summary>
        /// Loads a group's rights string and parses it. On a failed parameter check or an
        /// exception, the returned object carries Error. When no group with that name exists, the
        /// method returns null instead. The connection is not opened here and must already be open.
        /// </summary>
        public static GlobaleRechteInfo GetByGroup(string sGruppenName, OdbcConnection con, bool bMitParamPreufung)
        {
            GlobaleRechteInfo glbRechteInfo = new GlobaleRechteInfo();
            if (bMitParamPreufung)
            {
                if (con == null)
                {
                    glbRechteInfo.Error = new CManageError(string.Format("Der Parameter con ist null."));
                    return glbRechteInfo;
                }
                if (!Gruppe.IsValidName(sGruppenName))
                {
                    glbRechteInfo.Error = new CManageError(string.Format("Der Parameter sGruppenName ist ungültig."));
                    return glbRechteInfo;
                }
            }

            string sql = "select RECHTE from GRUPPE where NAME =?";
            OdbcCommand cmd = null;
            OdbcDataReader rdr = null;

            try
            {
                cmd = new OdbcCommand(sql, con);
                cmd.Parameters.AddWithValue("", sGruppenName);
                rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    // Replaces the pre-created object, so a parse error from GetObjectFromString
                    // is reported through the new object's Error.
                    glbRechteInfo = GetObjectFromString(rdr["RECHTE"].ToString());
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                glbRechteInfo.Error = new CManageError(string.Format("Das GlobaleRechteInfo-Object konnte nicht erstellt werden.{0}{1}", Environment.NewLine, ex.Message));
            }
            finally
            {
                if (rdr != null)
                {
                    if (!rdr.IsClosed)
                    {
                        rdr.Close();
                    }
                }
            }
            return glbRechteInfo;
        }

        /// <summary>
        /// Maps characters 0 through 15 to the matching Can... properties; a flag is true only for
        /// the character '1'. Characters from position 16 onward are not read.
        /// </summary>
        public static GlobaleRechteInfo GetObjectFromString(string sGlobRechte)
        {
            GlobaleRechteInfo tmpRet = new GlobaleRechteInfo();

            if (!IsValidGlobaleRechte(sGlobRechte))
            {
                tmpRet.Error = new CManageError(string.Format("Das GlobaleRechteInfo-Object konnte nicht erstellt werden. " +
                                                              "Rechtezechenkette ist ungültig."));
                return tmpRet;
            }

            tmpRet.CanStartUnides = (sGlobRechte[0] == '1');
            tmpRet.CanStartUnicapture = (sGlobRechte[1] == '1');
            tmpRet.CanStartUniView = (sGlobRechte[2] == '1');
            tmpRet.CanStartArchivManager = (sGlobRechte[3] == '1');
            tmpRet.CanStartBenutzerManager = (sGlobRechte[4] == '1');
            tmpRet.CanExport = (sGlobRechte[5] == '1');
            tmpRet.CanPrint = (sGlobRechte[6] == '1');
            tmpRet.CanEdit = (sGlobRechte[7] == '1');
            tmpRet.CanImportDorrinex = (sGlobRechte[8] == '1');
            tmpRet.CanDmsExport = (sGlobRechte[9] == '1');
            tmpRet.CanSendAsEMail = (sGlobRechte[10] == '1');
            tmpRet.CanStartWebUnides = (sGlobRechte[11] == '1');
            tmpRet.CanStartWebUnicapture = (sGlobRechte[12] == '1');
            tmpRet.CanStartWebUniView = (sGlobRechte[13] == '1');
            tmpRet.CanStartWebVerwaltung = (sGlobRechte[14] == '1');
            tmpRet.CanStartWebWorkflow = (sGlobRechte[15] == '1');

            return tmpRet;
        }

        /// <summary>
        /// Inverse of GetObjectFromString: starts from GLOBRECHTELEN zeros and sets '1' at each
        /// index whose flag is true. Null input returns null. Example: only CanPrint and CanEdit
        /// true gives "0000001100" followed by zeros.
        /// </summary>
        public static string GetStringFromObject(GlobaleRechteInfo glbRI)
        {
            if (glbRI == null)
            {
                return null;
            }
            StringBuilder sbGlobRechte = new StringBuilder(GetDefaultGlobaleRechteStr());

            if (glbRI.CanStartUnides)
            {
                sbGlobRechte[0] = '1';
            }
            if (glbRI.CanStartUnicapture)
            {
                sbGlobRechte[1] = '1';
            }
            if (glbRI.CanStartUniView)
            {
                sbGlobRechte[2] = '1';
            }
            if (glbRI.CanStartArchivManager)
            {
                sbGlobRechte[3] = '1';
            }
            if (glbRI.CanStartBenutzerManager)
            {
                sbGlobRechte[4] = '1';
            }
            if (glbRI.CanExport)
            {
                sbGlobRechte[5] = '1';
            }
            if (glbRI.CanPrint)
            {
                sbGlobRechte[6] = '1';
            }
            if (glbRI.CanEdit)
            {
                sbGlobRechte[7] = '1';
            }
            if (glbRI.CanImportDorrinex)
            {
                sbGlobRechte[8] = '1';
            }
            if (glbRI.CanDmsExport)
            {
                sbGlobRechte[9] = '1';
            }
            if (glbRI.CanSendAsEMail)
            {
                sbGlobRechte[10] = '1';
            }
            if (glbRI.CanStartWebUnides)
            {
                sbGlobRechte[11] = '1';
            }
            if (glbRI.CanStartWebUnicapture)
            {
                sbGlobRechte[12] = '1';
            }
            if (glbRI.CanStartWebUniView)
            {
                sbGlobRechte[13] = '1';
            }
            if (glbRI.CanStartWebVerwaltung)
            {
                sbGlobRechte[14] = '1';
            }
            if (glbRI.CanStartWebWorkflow)
            {
                sbGlobRechte[15] = '1';
            }

            return sbGlobRechte.ToString();
        }

        /// <summary>
        /// Serializes the object and hands it to the string overload, which validates and stores
        /// it.
        /// </summary>
        public static CManageError UpdateGlobaleRechte(string sGruppenName, GlobaleRechteInfo glbRI, OdbcConnection con)
        {
            string sGruppenRechte = GetStringFromObject(glbRI);
            return UpdateGlobaleRechte(sGruppenName, sGruppenRechte.ToString(), con);
        }

        /// <summary>
        /// Stores a group's rights string and then recomputes the stored rights of every member of
        /// that group. Returns null on success. The connection must already be open for the first
        /// update; only the nested recalculation opens it.
        /// </summary>
        public static CManageError UpdateGlobaleRechte(string sGruppenName, string sGlobRechte, OdbcConnection con)
        {
            CManageError mngError = null;
            if (con == null)
            {
                mngError = new CManageError(string.Format("Der Parameter con ist null."));
                return mngError;
            }
            if (!Gruppe.IsValidName(sGruppenName))
            {
                mngError = new CManageError(string.Format("Der Parameter sGruppenName ist ungültig."));
                return mngError;
            }
            if (!IsValidGlobaleRechte(sGlobRechte))
            {
                mngError = new CManageError(string.Format("Der Parameter sGlobRechte ist ungültig."));
                return mngError;
            }
            string sql = "update GRUPPE set RECHTE = ? where NAME =?";
            OdbcCommand cmd = new OdbcCommand(sql, con);
            cmd.Parameters.AddWithValue("", sGlobRechte);
            cmd.Parameters.AddWithValue("", sGruppenName);
            OdbcDataReader rdr = null;
            try
            {
                cmd.ExecuteNonQuery();

                // Benutzer auslesen um Rechte neu zu setzen
                cmd.Parameters.Clear();
                // Member abbreviations are collected fully and the reader closed before
                // recalculating. Each recalculation runs its own commands on the same connection,
                // which cannot happen while this reader is still open.
                cmd.CommandText = "select BENKUERZEL FROM GRPBEN where GRPNAME =?";
                cmd.Parameters.AddWithValue("", sGruppenName);
                rdr = cmd.ExecuteReader();
                var lstBen = new List<string>();

                while (rdr.Read())
                {
                    lstBen.Add(rdr["BENKUERZEL"].ToString());
                }
                rdr.Close();
                foreach (var item in lstBen)
                {
                    // Passes false because the abbreviations come straight from GRPBEN and the
                    // connection is known to be non-null.
                    var res = CGlobaleRechte.CalcAndSafeGlobaleBenRechte(item, con, false);
                    if (res != null)
                    {
                        // The first member that fails ends the loop; members handled before it
                        // keep their recalculated rights, and the group update also stays in
                        // place.
                        throw new Exception(string.Format("Die Methode CalcAndSafeGlobaleBenRechte schlug beim Benutzer '{0}' fehl.", item),
                                                    new Exception(res.ErrorMsg));
                    }
                }
            }
            catch (Exception ex)
            {
                mngError = new CManageError(string.Format("Die Methode UpdateGlobaleRechte schlug fehl. {0}{1}",
                                                                Environment.NewLine, ex.Message));
            }
            finally
            {
                if (rdr != null)
                {
                    if (!rdr.IsClosed)
                    {
                        rdr.Close();
                    }
                    rdr = null;
                }
            }

            return mngError;
        }

        /// <summary>
        /// Sets the given character positions to '1' or '0' (bWert) in every user's rights, then in
        /// every group's rights. Each row is updated separately. Returns null on success or the
        /// first exception's message.
        /// </summary>
        public static CManageError UpdateDefautGlobRechteAtPosition(int[] nArrPositions, bool bWert, OdbcConnection con)
        {
            CManageError mngError = null;
            //Precondition checks
            if (con == null)
            {
                mngError = new CManageError(string.Format("Der Parameter con ist null."));
                return mngError;
            }
            if (nArrPositions == null || nArrPositions.Length == 0)
            {
                mngError = new CManageError(string.Format("Der Parameter nPositions ist null oder leer."));
                return mngError;
            }

            foreach (var item in nArrPositions)
            {
                // Rejects negative positions and positions above GLOBRECHTELEN before any database
                // work begins.
                if (item < 0 || item > GLOBRECHTELEN || item > GLOBRECHTELEN)
                {
                    int nMaxLen = Math.Min(GLOBRECHTELEN, GLOBRECHTELEN);
                    mngError = new CManageError(string.Format("Der Parameter nPositions ist ungültig. " +
                        "Erlaubte Werte sind zwischen 0 und {0} ", nMaxLen));
                    return mngError;
                }
            }

            string sqlSelectBen = "select KUERZEL, RECHTE from BENUTZER";
            OdbcCommand cmd = null;

            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                cmd = new OdbcCommand(sqlSelectBen, con);

                var dicBenutzer = new Dictionary<string, string>();

                using (OdbcDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        // Dictionary.Add throws on a repeated KUERZEL, which ends the method
                        // through the catch before any row is written.
                        dicBenutzer.Add(rdr["KUERZEL"].ToString(), rdr["RECHTE"].ToString());
                    }
                }
                // Building all new strings before the update loop means the reader is closed and
                // no update has run if a position is past the end of some stored string.
                var dicDestRechte = GetDestinationRechte(nArrPositions, bWert, dicBenutzer);

                foreach (KeyValuePair<string, string> pair in dicDestRechte)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "update BENUTZER set RECHTE = ? where KUERZEL = ?";
                    cmd.Parameters.AddWithValue("", pair.Value);
                    cmd.Parameters.AddWithValue("", pair.Key);
                    cmd.ExecuteNonQuery();
                }

                cmd.Parameters.Clear();
                cmd.CommandText = "select NAME, RECHTE from GRUPPE";
                // The dictionary variable is reused here for group names mapped to their rights.
                dicBenutzer = new Dictionary<string, string>();
                using (OdbcDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        // Skips the group named AUTO_ANLAGE in any letter case, and groups whose
                        // rights are NULL, so neither is rewritten.
                        if (rdr["NAME"].ToString().ToUpper() == "AUTO_ANLAGE" || rdr.IsDBNull(rdr.GetOrdinal("RECHTE")))
                        {
                            continue;
                        }
                        dicBenutzer.Add(rdr["NAME"].ToString(), rdr["RECHTE"].ToString());
                    }
                }
                dicDestRechte = GetDestinationRechte(nArrPositions, bWert, dicBenutzer);

                // User rows are already written at this point, so an exception during the group
                // pass leaves those user changes in place.
                foreach (KeyValuePair<string, string> pair in dicDestRechte)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "update GRUPPE set RECHTE = ? where NAME = ?";
                    cmd.Parameters.AddWithValue("", pair.Value);
                    cmd.Parameters.AddWithValue("", pair.Key);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                mngError = new CManageError(ex.Message);
                return mngError;
            }
            return mngError;
        }

        /// <summary>
        /// Copies each source string and overwrites the listed positions. Example: "0000" with
        /// positions {1, 3} and bWert true becomes "0101". A position at or beyond a string's
        /// length makes the StringBuilder indexer throw, and the exception propagates to the
        /// caller.
        /// </summary>
        private static Dictionary<string, string> GetDestinationRechte(int[] nArrPositions, bool bWert, Dictionary<string, string> dicSourceRechte)
        {
            var dicRetValRechte = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> item in dicSourceRechte)
            {
                StringBuilder sb = new StringBuilder(item.Value);
                for (int i = 0; i < nArrPositions.Length; i++)
                {
                    sb[nArrPositions[i]] = (bWert ? '1' : '0');
                }
                dicRetValRechte.Add(item.Key, sb.ToString());
            }
            return dicRetValRechte;
        }
    }
}
