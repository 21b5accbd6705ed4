/*
 * Stores, reads, changes and deletes rows of the SYS_ZV table through ODBC; the error texts call
 * these rows Zahlungsvorschläge. Every method is static and works on the connection the caller
 * passes in; none of them closes it. Create and Modify write dates equal to DateTime.MinValue as
 * NULL, and GetByID and GetByStapel turn NULL or unreadable dates back into DateTime.MinValue, so
 * a missing date survives a read-then-write cycle. Failures mostly come back as a CManageError on
 * the returned object or BoolResult, but some database exceptions in the read and delete paths are
 * not caught and reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;

namespace UAManagement.Fibu
{
    public class ZV
    {
        /// <summary>
        /// Inserts one row built from info and returns the same object, or null if a row with that
        /// ID already exists or the duplicate check cannot be read. An ID is generated when info
        /// has none, so the caller can read the new key from the result. Any exception, including a
        /// failed Open, is swallowed and reported only through info.Error.
        /// </summary>
        public static ZVInfo Create(ZVInfo info, OdbcConnection con)
        {
            OdbcCommand cmd = null;
            string strSQL;

            try
            {
                //Datenbankverbindung öffnen
                if (con.State != ConnectionState.Open) { con.Open(); }

                //Falls es noch keine ID gibt, muss eine neu generiert werden
                if (string.IsNullOrWhiteSpace(info.ID)) info.ID = Guid.NewGuid().ToString("N").ToUpper();

                // prüfen ob ZV bereits vorhanden
                if (!string.IsNullOrEmpty(info.ID))
                {
                    // By this point ID has always been set by the line above, so the existence
                    // check runs on every call.
                    strSQL = "select COUNT(*) FROM SYS_ZV WHERE ID = ?";
                    cmd = new OdbcCommand(strSQL, con);
                    cmd.Parameters.AddWithValue("", info.ID);
                    var scalarResult = cmd.ExecuteScalar();
                    int count = -1;
                    // Example: a scalar of 0 lets the insert go ahead, a scalar of 1 returns null,
                    // and a null scalar or text that is not an integer also returns null. Only a
                    // count of exactly 1 stops the insert.
                    if (scalarResult == null || !int.TryParse(scalarResult.ToString(), out count) || count == 1)
                    {
                        return null;
                    }
                }

                // ODBC binds the ? placeholders by position and ignores the empty parameter names,
                // so the AddWithValue calls below must follow this column list exactly. Adding a
                // column means adding a placeholder and a parameter at the matching position.
                strSQL = @"INSERT INTO SYS_ZV (ID,
MANDNR,
KANZLEI,
BETRIEBNR,
FIBU,
HEFT_ID,
BEZAHLT_AM,
FAELLIGKEIT,
ZAHLBAR_AM,
KREDITOR_NR,
ZAHLER_STRASSE,
ZAHLER_ORT,
ZAHLER_IBAN,
ZAHLER_BIC,
BELEGDATUM,
BELEGNR1,
BELEGNR2,
RECHNUNGSBETRAG,
ZAHLUNGSBETRAG,
RESTBETRAG,
SKONTO_BETRAG,
SKONTO_PRZ,
SKONTO_BIS,
TEXT,
TEXT2,
ZAHLER_KONTOINHABER,
EMPFAENGER_NAME,
EMPFAENGER_BIC,
EMPFAENGER_IBAN,
ERR_MSG,
ERR_STATE
)
VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
                cmd = new OdbcCommand(strSQL, con);

                if (string.IsNullOrEmpty(info.ID))
                {
                    info.ID = Guid.NewGuid().ToString("N").ToUpper();
                }
                cmd.Parameters.AddWithValue("", info.ID);
                cmd.Parameters.AddWithValue("", info.MANDNR);
                cmd.Parameters.AddWithValue("", info.KANZLEI);
                cmd.Parameters.AddWithValue("", info.BETRIEBNR);
                cmd.Parameters.AddWithValue("", info.FIBU);
                cmd.Parameters.AddWithValue("", info.HEFT_ID);
                // DateTime.MinValue is the marker for "no date" and is written as NULL. GetByID
                // turns NULL back into MinValue, so an empty date keeps its meaning when a record
                // is read and saved again.
                if (info.BEZAHLT_AM != null && info.BEZAHLT_AM != null && info.BEZAHLT_AM != DateTime.MinValue)
                {
                    cmd.Parameters.AddWithValue("", info.BEZAHLT_AM);
                }
                else
                {
                    cmd.Parameters.AddWithValue("", DBNull.Value);
                }

                if (info.FAELLIGKEIT != null && info.FAELLIGKEIT != null && info.FAELLIGKEIT != DateTime.MinValue)
                {
                    cmd.Parameters.AddWithValue("", info.FAELLIGKEIT);
                }
                else
                {
                    cmd.Parameters.AddWithValue("", DBNull.Value);
                }
                if (info.ZAHLBAR_AM != null && info.ZAHLBAR_AM != null && info.ZAHLBAR_AM != DateTime.MinValue)
                {
                    cmd.Parameters.AddWithValue("", info.ZAHLBAR_AM);
                }
                else
                {
                    cmd.Parameters.AddWithValue("", DBNull.Value);
                }

                // A nullable long without a value goes in as DBNull; otherwise the number itself
                // is bound.
                if (info.KREDITOR_NR.HasValue)
                {
                    cmd.Parameters.AddWithValue("", info.KREDITOR_NR);
                }
                else
                {
                    cmd.Parameters.AddWithValue("", DBNull.Value);
                }

                cmd.Parameters.AddWithValue("", info.ZAHLER_STRASSE);
                cmd.Parameters.AddWithValue("", info.ZAHLER_ORT);

                cmd.Parameters.AddWithValue("", info.ZAHLER_IBAN);
                cmd.Parameters.AddWithValue("", info.ZAHLER_BIC);

                if (info.BELEGDATUM != null && info.BELEGDATUM != null && info.BELEGDATUM != DateTime.MinValue)
                {
                    cmd.Parameters.AddWithValue("", info.BELEGDATUM);
                }
                else
                {
                    cmd.Parameters.AddWithValue("", DBNull.Value);
                }

                cmd.Parameters.AddWithValue("", info.BELEGNR1);
                cmd.Parameters.AddWithValue("", info.BELEGNR2);

                // The amounts are passed as decimals, as in Modify, so no digits are lost.
                cmd.Parameters.AddWithValue("", info.RECHNUNGSBETRAG);

                cmd.Parameters.AddWithValue("", info.ZAHLUNGSBETRAG);

                cmd.Parameters.AddWithValue("", info.RESTBETRAG);

                cmd.Parameters.AddWithValue("", info.SKONTO_BETRAG);

                cmd.Parameters.AddWithValue("", info.SKONTO_PRZ);

                if (info.SKONTO_BIS != null && info.SKONTO_BIS != null && info.SKONTO_BIS != DateTime.MinValue)
                {
                    cmd.Parameters.AddWithValue("", info.SKONTO_BIS);
                }
                else
                {
                    cmd.Parameters.AddWithValue("", DBNull.Value);
                }

                cmd.Parameters.AddWithValue("", info.TEXT);
                cmd.Parameters.AddWithValue("", info.TEXT2);

                cmd.Parameters.AddWithValue("", info.ZAHLER_KONTOINHABER);

                cmd.Parameters.AddWithValue("", info.EMPFAENGER_NAME);
                cmd.Parameters.AddWithValue("", info.EMPFAENGER_BIC);
                cmd.Parameters.AddWithValue("", info.EMPFAENGER_IBAN);

                // Only ERR_MSG maps null explicitly to DBNull; the other text fields are passed
                // through as they are.
                if (info.ERR_MSG == null)
                {
                    cmd.Parameters.AddWithValue("", DBNull.Value);
                }
                else
                {
                    cmd.Parameters.AddWithValue("", info.ERR_MSG);
                }

                cmd.Parameters.AddWithValue("", info.ERR_STATE);

                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // The exception detail is dropped. info still carries the ID generated above even
                // though no row may have been written.
                info.Error = new CManageError("Fehler beim hinzufügen des Zahlungsvorschlags in die Datenbank.");
            }

            return info;
        }

        /// <summary>
        /// Despite the name, sId is compared with HEFT_ID and not with the row's ID. Returns null
        /// when no row matches, and a fresh ZVInfo carrying only Error when the connection cannot
        /// be opened. Exceptions from the query itself are not caught.
        /// </summary>
        public static ZVInfo GetByID(string sId, OdbcConnection con)
        {
            ZVInfo info = null;
            var cError = CheckCon(con);

            if (cError != null)
            {
                info = new ZVInfo();
                info.Error = cError;
                return info;
            }

            // The inner join means a SYS_ZV row whose HEFT_ID has no SYS_DMS_HEFT row is not
            // found. The join supplies SEPA_STATE.
            string strSQL = "select SYS_ZV.*, SYS_DMS_HEFT.SEPA_STATE from SYS_ZV\r\n" +
                                    "join SYS_DMS_HEFT on SYS_DMS_HEFT.ID = SYS_ZV.HEFT_ID\r\n" +
                                    "where HEFT_ID=?";
            OdbcCommand cmd = new OdbcCommand("", con);

            cmd.CommandText = strSQL;
            cmd.Parameters.AddWithValue("", sId);
            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                // Only the first matching row is read; any further rows for the same HEFT_ID are
                // ignored.
                if (reader.Read())
                {
                    info = new ZVInfo();
                    DateTime dt = new DateTime(1900, 1, 1);
                    // When TryParse fails, including on the empty string a NULL column gives, it
                    // sets dt to DateTime.MinValue and the 1900-01-01 start value is lost. The
                    // same dt is reused for the later dates, and each TryParse overwrites it.
                    DateTime.TryParse(reader["BELEGDATUM"].ToString(), out dt);
                    info.BELEGDATUM = dt;

                    info.BELEGNR1 = reader["BELEGNR1"].ToString();
                    info.BELEGNR2 = reader["BELEGNR2"].ToString();

                    DateTime.TryParse(reader["BEZAHLT_AM"].ToString(), out dt);
                    info.BEZAHLT_AM = dt;

                    info.EMPFAENGER_BIC = reader["EMPFAENGER_BIC"].ToString();

                    DateTime.TryParse(reader["FAELLIGKEIT"].ToString(), out dt);
                    info.FAELLIGKEIT = dt;

                    info.HEFT_ID = reader["HEFT_ID"].ToString();
                    info.EMPFAENGER_IBAN = reader["EMPFAENGER_IBAN"].ToString();

                    info.ID = reader["ID"].ToString();

                    info.ZAHLER_KONTOINHABER = reader["ZAHLER_KONTOINHABER"].ToString();
                    // The direct cast needs the driver to deliver this column as a long. Any other
                    // numeric type throws InvalidCastException.
                    if (reader["KREDITOR_NR"] != DBNull.Value)
                    {
                        info.KREDITOR_NR = (long)reader["KREDITOR_NR"];
                    }
                    else
                    {
                        info.KREDITOR_NR = null;
                    }

                    info.EMPFAENGER_NAME = reader["EMPFAENGER_NAME"].ToString();

                    info.ZAHLER_ORT = reader["ZAHLER_ORT"].ToString();

                    decimal decimalTmp = 0;

                    // ToString and TryParse both use the current culture, so a value such as 12.50
                    // reads back unchanged. A NULL or unreadable amount becomes 0.
                    decimal.TryParse(reader["RECHNUNGSBETRAG"].ToString(), out decimalTmp);
                    info.RECHNUNGSBETRAG = decimalTmp;

                    decimal.TryParse(reader["RESTBETRAG"].ToString(), out decimalTmp);
                    info.RESTBETRAG = decimalTmp;


                    decimal.TryParse(reader["SKONTO_BETRAG"].ToString(), out decimalTmp);
                    info.SKONTO_BETRAG = decimalTmp;

                    DateTime.TryParse(reader["SKONTO_BIS"].ToString(), out dt);
                    info.SKONTO_BIS = dt;

                    decimal.TryParse(reader["SKONTO_PRZ"].ToString(), out decimalTmp);
                    info.SKONTO_PRZ = decimalTmp;

                    info.ZAHLER_STRASSE = reader["ZAHLER_STRASSE"].ToString();

                    info.ZAHLER_IBAN = reader["ZAHLER_IBAN"].ToString();
                    info.ZAHLER_BIC = reader["ZAHLER_BIC"].ToString();

                    info.TEXT = reader["TEXT"].ToString();
                    info.TEXT2 = reader["TEXT2"].ToString();

                    DateTime.TryParse(reader["ZAHLBAR_AM"].ToString(), out dt);
                    info.ZAHLBAR_AM = dt;

                    decimal.TryParse(reader["ZAHLUNGSBETRAG"].ToString(), out decimalTmp);
                    info.ZAHLUNGSBETRAG = decimalTmp;

                    // NULL stays null here, which Create and Modify write back as NULL.
                    info.ERR_MSG = reader["ERR_MSG"] == DBNull.Value ? null : reader["ERR_MSG"].ToString();
                    int nErrState = 0;
                    int.TryParse(reader["ERR_STATE"].ToString(), out nErrState);
                    info.ERR_STATE = nErrState;

                    // These unboxing casts require non-NULL integer columns. A DBNull or a
                    // different numeric type throws, and the exception leaves the method.
                    info.SEPA_STATE = (int)reader["SEPA_STATE"];

                    info.MANDNR = (int)reader["MANDNR"];
                    info.KANZLEI = (int)reader["KANZLEI"];
                    info.BETRIEBNR = (int)reader["BETRIEBNR"];
                    info.FIBU = (int)reader["FIBU"];
                }
            }

            return info;
        }

        /// <summary>
        /// Updates the row whose ID equals zvInfo.ID and returns zvInfo in every case. MANDNR,
        /// KANZLEI, BETRIEBNR, FIBU and HEFT_ID are not in the update, so they keep the values from
        /// Create. A failure of the existence check's query is not caught.
        /// </summary>
        public static ZVInfo Modify(ZVInfo zvInfo, OdbcConnection con)
        {
            var cError = CheckCon(con);

            if (cError != null)
            {
                zvInfo.Error = cError;
                return zvInfo;
            }

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "select * from SYS_ZV where ID=?";
            cmd.Parameters.AddWithValue("", zvInfo.ID);

            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                // A missing row ends the method with only Error set; no update is tried.
                if (!reader.Read())
                {
                    zvInfo.Error = new CManageError("Keine Daten für diese ZVInfo.ID in der Datenbank vorhanden.");
                }
                else
                {
                    // The reader must be closed before the same command and connection can run the
                    // update. The using block's later Dispose of a closed reader does nothing
                    // more.
                    if ((reader != null) && (!reader.IsClosed)) reader.Close();

                    cmd.Parameters.Clear();

                    // The SET order fixes the order of the parameters that follow, with ID bound
                    // last for the WHERE clause.
                    cmd.CommandText = "update SYS_ZV set BEZAHLT_AM=?,\r\nFAELLIGKEIT=?,\r\nZAHLBAR_AM=?,\r\nKREDITOR_NR=?,\r\nZAHLER_STRASSE=?,\r\nZAHLER_ORT=?,\r\nZAHLER_IBAN=?,\r\nZAHLER_BIC=?,\r\nBELEGDATUM=?,\r\nBELEGNR1=?,\r\nBELEGNR2=?,\r\nRECHNUNGSBETRAG=?,\r\nZAHLUNGSBETRAG=?, \r\nRESTBETRAG=?,\r\nSKONTO_BETRAG=?,\r\nSKONTO_PRZ=?,\r\nSKONTO_BIS=?,\r\nTEXT=?,\r\nTEXT2=?,\r\nZAHLER_KONTOINHABER=?,\r\nEMPFAENGER_NAME=?,\r\nEMPFAENGER_BIC=?,\r\nEMPFAENGER_IBAN=?,\r\nERR_MSG=?,\r\nERR_STATE=?\r\nwhere ID=?";

                    if (zvInfo.BEZAHLT_AM != null && zvInfo.BEZAHLT_AM != null && zvInfo.BEZAHLT_AM != DateTime.MinValue)
                    {
                        cmd.Parameters.AddWithValue("", zvInfo.BEZAHLT_AM);
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    }

                    if (zvInfo.FAELLIGKEIT != null && zvInfo.FAELLIGKEIT != null && zvInfo.FAELLIGKEIT != DateTime.MinValue)
                    {
                        cmd.Parameters.AddWithValue("", zvInfo.FAELLIGKEIT);
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    }

                    if (zvInfo.ZAHLBAR_AM != null && zvInfo.ZAHLBAR_AM != null && zvInfo.ZAHLBAR_AM != DateTime.MinValue)
                    {
                        cmd.Parameters.AddWithValue("", zvInfo.ZAHLBAR_AM);
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    }

                    // Boxing a nullable long without a value yields null, so ?? substitutes
                    // DBNull, the same effect as the HasValue branch in Create.
                    cmd.Parameters.AddWithValue("", (object)zvInfo.KREDITOR_NR ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("", zvInfo.ZAHLER_STRASSE);
                    cmd.Parameters.AddWithValue("", zvInfo.ZAHLER_ORT);

                    cmd.Parameters.AddWithValue("", zvInfo.ZAHLER_IBAN);
                    cmd.Parameters.AddWithValue("", zvInfo.ZAHLER_BIC);

                    if (zvInfo.BELEGDATUM != null && zvInfo.BELEGDATUM != null && zvInfo.BELEGDATUM != DateTime.MinValue)
                    {
                        cmd.Parameters.AddWithValue("", zvInfo.BELEGDATUM);
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    }

                    cmd.Parameters.AddWithValue("", zvInfo.BELEGNR1);
                    cmd.Parameters.AddWithValue("", zvInfo.BELEGNR2);
                    // As in Create, the amounts are passed as decimals without going through a
                    // float.
                    cmd.Parameters.AddWithValue("", zvInfo.RECHNUNGSBETRAG);
                    cmd.Parameters.AddWithValue("", zvInfo.ZAHLUNGSBETRAG);
                    cmd.Parameters.AddWithValue("", zvInfo.RESTBETRAG);
                    cmd.Parameters.AddWithValue("", zvInfo.SKONTO_BETRAG);
                    cmd.Parameters.AddWithValue("", zvInfo.SKONTO_PRZ);

                    if (zvInfo.SKONTO_BIS != null && zvInfo.SKONTO_BIS != null && zvInfo.SKONTO_BIS != DateTime.MinValue)
                    {
                        cmd.Parameters.AddWithValue("", zvInfo.SKONTO_BIS);
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    }

                    cmd.Parameters.AddWithValue("", zvInfo.TEXT);
                    cmd.Parameters.AddWithValue("", zvInfo.TEXT2);

                    cmd.Parameters.AddWithValue("", zvInfo.ZAHLER_KONTOINHABER);

                    cmd.Parameters.AddWithValue("", zvInfo.EMPFAENGER_NAME);

                    cmd.Parameters.AddWithValue("", zvInfo.EMPFAENGER_BIC);
                    cmd.Parameters.AddWithValue("", zvInfo.EMPFAENGER_IBAN);

                    if (zvInfo.ERR_MSG == null)
                    {
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("", zvInfo.ERR_MSG);
                    }

                    cmd.Parameters.AddWithValue("", zvInfo.ERR_STATE);
                    // Binds the WHERE ID=? placeholder, which must stay the final parameter.
                    cmd.Parameters.AddWithValue("", zvInfo.ID);

                    try
                    {

                        // A failed update is reported through Error. Callers get
                        // the same object back in every case.
                        cmd.ExecuteNonQuery();

                    }
                    catch (Exception)
                    {
                        zvInfo.Error = new CManageError("Fehler beim Ändern des Zahlungsvorschlags in der Datenbank.");
                    }
                }

            }

            return zvInfo;

        }

        /// <summary>
        /// Removes every SYS_ZV row of one MANDNR and KANZLEI pair. Result stays true when no row
        /// matches, because the affected-row count is not checked.
        /// </summary>
        public static BoolResult DeleteByMandant(int nMandNr, int nKanzlei, OdbcConnection con)
        {
            BoolResult bRes = new BoolResult(true, null);

            var cError = CheckCon(con);
            // A connection that cannot be opened returns a failed result that carries the error
            // message.
            if (cError != null) return new BoolResult(false, cError.ErrorMsg);
            OdbcCommand cmd = new OdbcCommand("", con);

            cmd.CommandText = "delete from SYS_ZV where MANDNR=? and KANZLEI=? ";
            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", nKanzlei);

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                bRes.Result = false;
                // The full exception text, stack included, is appended to the message.
                bRes.Error = new CManageError("Fehler beim Löschen der Mandantenbezogenen Zahlungsvorschläge.\nDetails: " + e.ToString());
            }

            return bRes;
        }

        /// <summary>
        /// Same as DeleteByMandant, but on the archive table SYS_ZV_ARC. The two tables are cleared
        /// by separate calls, with no shared transaction.
        /// </summary>
        public static BoolResult DeleteByMandantFromArc(int nMandNr, int nKanzlei, OdbcConnection con)
        {
            BoolResult bRes = new BoolResult(true, null);

            var cError = CheckCon(con);
            if (cError != null) return new BoolResult(false, cError.ErrorMsg);
            OdbcCommand cmd = new OdbcCommand("", con);

            cmd.CommandText = "delete from SYS_ZV_ARC where MANDNR=? and KANZLEI=? ";
            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", nKanzlei);

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                bRes.Result = false;
                bRes.Error = new CManageError("Fehler beim Löschen der Mandantenbezogenen Zahlungsvorschläge aus dem Archiv.\nDetails: " + e.ToString());
            }

            return bRes;
        }

        /// <summary>
        /// Deletes by HEFT_ID, so all rows attached to one Heft go in a single call. Result is
        /// false when nothing was deleted, and Error stays null then.
        /// </summary>
        public static BoolResult Delete(string sDocId, OdbcConnection con)
        {
            BoolResult bRes = new BoolResult(true, null);
            var cError = CheckCon(con);
            if (cError != null) return new BoolResult(false, cError.ErrorMsg);

            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "delete from SYS_ZV where HEFT_ID=?";
            cmd.Parameters.AddWithValue("", sDocId);
            // Unlike the two Mandant deletes, a database exception here is not caught and reaches
            // the caller.
            if (cmd.ExecuteNonQuery() == 0) bRes.Result = false;

            return bRes;
        }

        /// <summary>
        /// True only for three exact instants: MinValue, 1900-01-01 and 1753-01-01, all at
        /// midnight. Example: 1900-01-01 10:00 returns false, because Equals compares full ticks.
        /// </summary>
        private static bool IsDefaultDate(DateTime dt)
        {
            if (dt == DateTime.MinValue || dt.Equals(new DateTime(1900, 1, 1)) || dt.Equals(new DateTime(1753, 1, 1))) return true;
            return false;
        }

        /// <summary>
        /// Returns all rows that belong to one Stapel, reached through Heft and Mappe. Invalid
        /// arguments throw, a failed Open returns null, and no match gives an empty array.
        /// </summary>
        public static ZVInfo[] GetByStapel(string sStapelId, OdbcConnection con)
        {
            List<ZVInfo> zvList = new List<ZVInfo>();
            #region EXCEPTION CHECK
            if (string.IsNullOrWhiteSpace(sStapelId)) { throw new ArgumentException("Parameter StapelId darf nicht null oder leer sein."); }
            if (con == null) { throw new ArgumentNullException("Parameter con darf nicht null sein."); }
            // null from here means the connection failed, which the caller can tell apart from an
            // empty array.
            if (con.State != ConnectionState.Open) { try { con.Open(); } catch (Exception e) { return null; } }
            #endregion

            OdbcCommand cmd = new OdbcCommand("", con);
            // The inner joins drop rows whose Heft, Mappe or Stapel link is missing. Sorting by
            // Mappe position, then Mappe ID, then Heft position gives a stable order even when two
            // Mappen share a POS.
            cmd.CommandText = "SELECT SYS_ZV.ID,\r\n       SYS_ZV.MANDNR,\r\n       SYS_ZV.KANZLEI,\r\n       SYS_ZV.BETRIEBNR,\r\n       SYS_ZV.FIBU,\r\n       HEFT_ID,\r\n\t   BEZAHLT_AM,\r\n\t   FAELLIGKEIT,\r\n\t   ZAHLBAR_AM, \r\n\t   KREDITOR_NR, \r\n\t   ZAHLER_STRASSE, \r\n\t   ZAHLER_ORT, \r\n       ZAHLER_IBAN, \r\n       ZAHLER_BIC, \r\n\t   BELEGDATUM, \r\n\t   BELEGNR1, \r\n\t   BELEGNR2, \r\n\t   RECHNUNGSBETRAG, \r\n\t   ZAHLUNGSBETRAG, \r\n\t   RESTBETRAG, \r\n\t   SKONTO_BETRAG, \r\n\t   SKONTO_PRZ, \r\n\t   SKONTO_BIS, \r\n\t   SYS_ZV.TEXT, \r\n\t   SYS_ZV.TEXT2, \r\n\t   ZAHLER_KONTOINHABER, \r\n\t   SYS_ZV.EMPFAENGER_NAME, \r\n\t   EMPFAENGER_BIC, \r\n\t   EMPFAENGER_IBAN,\r\n       ERR_MSG,\r\n       ERR_STATE,\r\n       SYS_DMS_HEFT.SEPA_STATE \r\nFROM SYS_ZV\r\njoin SYS_DMS_HEFT ON SYS_ZV.HEFT_ID = SYS_DMS_HEFT.ID\r\njoin SYS_MAPPEN ON SYS_DMS_HEFT.MAPPEN_ID = SYS_MAPPEN.ID\r\njoin SYS_STAPEL on SYS_MAPPEN.STAPEL_ID = SYS_STAPEL.ID\r\nwhere SYS_STAPEL.ID=?\r\norder by SYS_MAPPEN.POS, SYS_MAPPEN.ID ,SYS_DMS_HEFT.POS";
            cmd.Parameters.AddWithValue("", sStapelId);

            using (OdbcDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    {
                        #region DATE TRY PARSE
                        // As in GetByID, a failed TryParse leaves DateTime.MinValue, not the
                        // 1900-01-01 start value, so NULL dates arrive as MinValue.
                        DateTime _BELEGDATUM = new DateTime(1900, 1, 1);
                        DateTime.TryParse(reader["BELEGDATUM"].ToString(), out _BELEGDATUM);
                        DateTime _BEZAHLT_AM = new DateTime(1900, 1, 1);
                        DateTime.TryParse(reader["BEZAHLT_AM"].ToString(), out _BEZAHLT_AM);
                        DateTime _FAELLIGKEIT = new DateTime(1900, 1, 1);
                        DateTime.TryParse(reader["FAELLIGKEIT"].ToString(), out _FAELLIGKEIT);
                        long _KREDITOR_NR = 0;
                        // A NULL KREDITOR_NR parses to 0 here, whereas GetByID gives null. Code
                        // that saves these objects therefore writes 0 and not NULL.
                        long.TryParse(reader["KREDITOR_NR"].ToString(), out _KREDITOR_NR);
                        int nErrState = 0;
                        int.TryParse(reader["ERR_STATE"].ToString(), out nErrState);

                        decimal _RECHNUNGSBETRAG = 0;
                        decimal.TryParse(reader["RECHNUNGSBETRAG"].ToString(), out _RECHNUNGSBETRAG);
                        decimal _RESTBETRAG = 0;
                        decimal.TryParse(reader["RESTBETRAG"].ToString(), out _RESTBETRAG);
                        decimal _SKONTO_BETRAG = 0;
                        decimal.TryParse(reader["SKONTO_BETRAG"].ToString(), out _SKONTO_BETRAG);
                        DateTime _SKONTO_BIS = new DateTime(1900, 1, 1);
                        DateTime.TryParse(reader["SKONTO_BIS"].ToString(), out _SKONTO_BIS);
                        decimal _SKONTO_PRZ = 0;
                        decimal.TryParse(reader["SKONTO_PRZ"].ToString(), out _SKONTO_PRZ);
                        DateTime _ZAHLBAR_AM = new DateTime(1900, 1, 1);
                        DateTime.TryParse(reader["ZAHLBAR_AM"].ToString(), out _ZAHLBAR_AM);
                        decimal _ZAHLUNGSBETRAG = 0;
                        decimal.TryParse(reader["ZAHLUNGSBETRAG"].ToString(), out _ZAHLUNGSBETRAG);
                        #endregion

                        // ERR_MSG is taken with ToString, so NULL becomes an empty string here
                        // rather than null as in GetByID. Saving the result then stores an empty
                        // text and not NULL.
                        zvList.Add(new ZVInfo
                        {
                            ID = reader["ID"].ToString(),
                            MANDNR = (int)reader["MANDNR"],
                            KANZLEI = (int)reader["KANZLEI"],
                            BETRIEBNR = (int)reader["BETRIEBNR"],
                            FIBU = (int)reader["FIBU"],
                            HEFT_ID = reader["HEFT_ID"].ToString(),
                            BEZAHLT_AM = _BEZAHLT_AM,
                            FAELLIGKEIT = _FAELLIGKEIT,
                            ZAHLBAR_AM = _ZAHLBAR_AM,
                            KREDITOR_NR = _KREDITOR_NR,
                            ZAHLER_STRASSE = reader["ZAHLER_STRASSE"].ToString(),
                            ZAHLER_ORT = reader["ZAHLER_ORT"].ToString(),
                            ZAHLER_IBAN = reader["ZAHLER_IBAN"].ToString(),
                            ZAHLER_BIC = reader["ZAHLER_BIC"].ToString(),
                            BELEGDATUM = _BELEGDATUM,
                            BELEGNR1 = reader["BELEGNR1"].ToString(),
                            BELEGNR2 = reader["BELEGNR2"].ToString(),
                            RECHNUNGSBETRAG = _RECHNUNGSBETRAG,
                            ZAHLUNGSBETRAG = _ZAHLUNGSBETRAG,
                            RESTBETRAG = _RESTBETRAG,
                            SKONTO_BETRAG = _SKONTO_BETRAG,
                            SKONTO_PRZ = _SKONTO_PRZ,
                            SKONTO_BIS = _SKONTO_BIS,
                            TEXT = reader["TEXT"].ToString(),
                            TEXT2 = reader["TEXT2"].ToString(),
                            ZAHLER_KONTOINHABER = reader["ZAHLER_KONTOINHABER"].ToString(),
                            EMPFAENGER_NAME = reader["EMPFAENGER_NAME"].ToString(),
                            EMPFAENGER_BIC = reader["EMPFAENGER_BIC"].ToString(),
                            EMPFAENGER_IBAN = reader["EMPFAENGER_IBAN"].ToString(),
                            ERR_MSG = reader["ERR_MSG"].ToString(),
                            ERR_STATE = nErrState,
                            SEPA_STATE = (int)reader["SEPA_STATE"]
                        });
                    }
                }
            }

            // An empty list gives an empty array, never null, on this path.
            return zvList.ToArray();
        }

        /// <summary>
        /// Opens the connection if needed and returns null on success, or a CManageError whose
        /// message drops the exception detail.
        /// </summary>
        private static CManageError CheckCon(OdbcConnection con)
        {
            // Only the Closed state triggers Open. Any other state, such as Broken or Connecting,
            // returns null and leaves the connection as it is.
            if (con.State == ConnectionState.Closed)
            {
                try { con.Open(); }
                catch (Exception e) { return new CManageError("Fehler beim Öffnen der Datenbankverbindung."); }
            }
            return null;
        }
    }
}
