/*
 * Static data-access helpers for the SYS_KONTEN_VORSCHLAG table, all working on a connection
 * passed in by the caller. Every Create overload ends in the Info-object overload, which looks the
 * UID up through GetByID and inserts only when no row comes back; Update also checks existence
 * through GetByID before it writes. GetByID, Create and Delete open the connection when it is not
 * open, while the description queries use it as they find it. Most failures come back as an Error
 * object on the returned value; Delete rethrows after recording its error, and the description
 * queries catch nothing. GetFibuUID builds a fixed-width composite key string.
 */
using System;
using System.Data.Odbc;

namespace Dralalio.L1
{
    /// <summary>
    /// Klasse enthält Methoden um mit der Tabelle SYS_KONTEN_VORSCHLAG zu arbeiten
    /// </summary>
    public class L1Sys_Konten_Vorschlag
    {
        /// <summary>
        /// Shared message prefix used by Create and also by GetByID, so GetByID's error texts begin
        /// with the creation-failure wording.
        /// </summary>
        static string CREATE_MSG_ERR_PREFIX = "Das Objekt Sys_Konten_VorschlagInfo konnte nicht erzeugt werden.";
        /// <summary>
        /// Packs the separate values into an Info object and delegates to the Info overload; the
        /// UID is used as given, so an existing UID yields the "existiert schon" error and nothing
        /// is inserted.
        /// </summary>
        public static L1Sys_Konten_VorschlagInfo Create(string sUID, int nKonto, int nBU, string sKost1, string sKost2, int nBetragTyp, int nSteuersatz, int nMinusGutschrift, OdbcConnection con)
        {
            return Create(new L1Sys_Konten_VorschlagInfo { UID = sUID, KONTO = nKonto, BU = nBU, KOST1 = sKost1, KOST2 = sKost2, BETRAG_TYP = nBetragTyp, STEUER_SATZ = nSteuersatz, MINUS_GUTSCHRIFT = nMinusGutschrift }, con);
        }

        /// <summary>
        /// Methode zum erstellen eines neuen Eintrages
        /// </summary>
        /// <param name="nKonto"></param>
        /// <param name="nBU"></param>
        /// <param name="sKost1"></param>
        /// <param name="sKost2"></param>
        /// <param name="nBetragTyp"></param>
        /// <param name="nSteuersatz"></param>
        /// <param name="nMinusGutschrift"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static L1Sys_Konten_VorschlagInfo Create(int nKonto, int nBU, string sKost1, string sKost2, int nBetragTyp, int nSteuersatz, int nMinusGutschrift, OdbcConnection con)
        {
            // The new UID is a GUID with its hyphens removed and upper-cased, giving 32 upper-case
            // hex characters.
            return Create(System.Guid.NewGuid().ToString().Replace("-", "").ToUpper(), nKonto, nBU, sKost1, sKost2, nBetragTyp, nSteuersatz, nMinusGutschrift, con);
        }
        /// <summary>
        /// Returns -1 when GetByID yields null (no row), -2 when the update command throws, and 0
        /// otherwise. A lookup result carrying an Error, for example for an empty UID, is non-null
        /// and therefore passes the existence check.
        /// </summary>
        public static L1IntResult Update(L1Sys_Konten_VorschlagInfo kvInfo, OdbcConnection con)
        {
            L1IntResult result = new L1IntResult();
            // GetByID also opens the connection if it is closed, so the update below runs on an
            // open connection.
            if (GetByID(kvInfo.UID, con) == null)
            {
                result.Result = -1;
                result.Error = new L1CManageError(string.Format("Kontenvorschlag {0} existiert nicht", kvInfo.UID));
                return result;
            }
            using (OdbcCommand cmdUpdate = new OdbcCommand("", con))
            {
            // ODBC binds the ? markers by position, so the parameters must be added in exactly
            // this order, with the UID last for the where clause.
            cmdUpdate.CommandText = "update SYS_KONTEN_VORSCHLAG set KONTO=?, BU=?,KOST1=?,KOST2=?,BETRAG_TYP=?,STEUER_SATZ=?,MINUS_GUTSCHRIFT=? where UID=?";
            cmdUpdate.Parameters.AddWithValue("", kvInfo.KONTO);
            cmdUpdate.Parameters.AddWithValue("", kvInfo.BU);
            // Null or empty cost-centre values are written as an empty string here, whereas Create
            // stores DBNull for the same input.
            if (String.IsNullOrEmpty(kvInfo.KOST1))
            {
                cmdUpdate.Parameters.AddWithValue("", "");
            }
            else
            {
                cmdUpdate.Parameters.AddWithValue("", kvInfo.KOST1);
            }
            if (String.IsNullOrEmpty(kvInfo.KOST2))
            {
                cmdUpdate.Parameters.AddWithValue("", "");
            }
            else
            {
                cmdUpdate.Parameters.AddWithValue("", kvInfo.KOST2);
            }
            
            cmdUpdate.Parameters.AddWithValue("", kvInfo.BETRAG_TYP);
           cmdUpdate.Parameters.AddWithValue("", kvInfo.STEUER_SATZ);
           cmdUpdate.Parameters.AddWithValue("", kvInfo.MINUS_GUTSCHRIFT);
           cmdUpdate.Parameters.AddWithValue("", kvInfo.UID);
                try
            {
                cmdUpdate.ExecuteNonQuery();
                // Zero is reported whatever the number of affected rows; the earlier lookup is
                // what distinguishes a missing record.
                result.Result = 0;
            }
                catch (Exception)
            {
                result.Result = -2;
                result.Error = new L1CManageError(string.Format("Fehler beim aktualisieren des Kontenvorschlag {0}",kvInfo.UID));
            }
            }
            return result;
        }

        /// <summary>
        /// Returns the caller's own object after a successful insert. For a duplicate UID it
        /// returns the stored record with an Error attached. For null input or an exception it
        /// returns a fresh object carrying only an Error. Callers must test Error, not null.
        /// </summary>
        public static L1Sys_Konten_VorschlagInfo Create(L1Sys_Konten_VorschlagInfo sysKontenVorschlagInfo, OdbcConnection con) 
        {
            string sMsgErrPrefix = CREATE_MSG_ERR_PREFIX;

            L1Sys_Konten_VorschlagInfo ret;
            if (sysKontenVorschlagInfo == null)
            {
                string sMsg = String.Format("{0} Der Parameter sysKontenVorschlagInfo ist ungültig.", sMsgErrPrefix);
                return new L1Sys_Konten_VorschlagInfo { Error = new L1CManageError(sMsg) };
            }
            ret = null;
            try
            {
                // GetByID returns null only when no row exists. An Error-bearing object, from a
                // null connection, an empty UID or a failed query, goes to the else branch, so no
                // insert happens.
                ret = L1Sys_Konten_Vorschlag.GetByID(sysKontenVorschlagInfo.UID, con)  ;
                if (ret  == null)
                { 
                    ///existiert noch nicht -> erstellen
                    if (con.State != System.Data.ConnectionState.Open)
                        con.Open();
                    // The column list and the eight ? markers line up positionally with the
                    // parameter order below.
                    OdbcCommand oCmdInsert = new OdbcCommand("insert into SYS_KONTEN_VORSCHLAG (UID,KONTO,BU, KOST1,KOST2,BETRAG_TYP,STEUER_SATZ,MINUS_GUTSCHRIFT) values (?,?,?,?,?,?,?,?)", con);
                    oCmdInsert.Parameters.AddWithValue("", sysKontenVorschlagInfo.UID);
                    oCmdInsert.Parameters.AddWithValue("", sysKontenVorschlagInfo.KONTO);
                    oCmdInsert.Parameters.AddWithValue("", sysKontenVorschlagInfo.BU);
                    // Null or empty cost centres are stored as database NULL; GetByID then leaves
                    // the field unset when reading the record back.
                    if (String.IsNullOrEmpty(sysKontenVorschlagInfo.KOST1))
                        oCmdInsert.Parameters.AddWithValue("", DBNull.Value);
                    else
                        oCmdInsert.Parameters.AddWithValue("", sysKontenVorschlagInfo.KOST1);
                    if (String.IsNullOrEmpty(sysKontenVorschlagInfo.KOST2))
                        oCmdInsert.Parameters.AddWithValue("", DBNull.Value);
                    else
                        oCmdInsert.Parameters.AddWithValue("", sysKontenVorschlagInfo.KOST2);
                    oCmdInsert.Parameters.AddWithValue("", sysKontenVorschlagInfo.BETRAG_TYP);
                    oCmdInsert.Parameters.AddWithValue("", sysKontenVorschlagInfo.STEUER_SATZ);
                    oCmdInsert.Parameters.AddWithValue("", sysKontenVorschlagInfo.MINUS_GUTSCHRIFT);
                    oCmdInsert.ExecuteNonQuery();
                    // The caller's own instance becomes the result, so any later changes to it
                    // also affect the returned value.
                    ret = sysKontenVorschlagInfo;
                }
                else
                {
                    // Keeps GetByID's own error message when the lookup failed, and adds the
                    // duplicate message only for a genuinely existing record.
                    if (ret.Error == null)
                        ret.Error = new L1CManageError(string.Format("{0} Der Kontenvorschlag mit Id: '{1}' existiert schon", sMsgErrPrefix, sysKontenVorschlagInfo.UID));
                }
            }
            catch (Exception exc)
            {
                // Any partial result is discarded; the exception text follows the prefix on a new
                // line.
                ret = new L1Sys_Konten_VorschlagInfo();
                ret.Error = new L1CManageError(string.Format("{0}{1}Create_Exception: {2}", sMsgErrPrefix, Environment.NewLine, exc.Message));
            }
            return ret;
        }

        /// <summary>
        /// Liefert den vollständigen Kontenvorschlag-Text (von konten.beschreibung)
        /// </summary>
        /// <param name="sUID"></param>
        /// <param name="nMandNr"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="nBetriebNr"></param>
        /// <param name="nFibu"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static string GetDescriptionByID(string sUID, int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, OdbcConnection con)
        {
            // Returns an empty string when the lookup fails, the UID is unknown, or no joined row
            // matches.
            string ret = String.Empty;
            L1Sys_Konten_VorschlagInfo kvInfo = GetByID(sUID, con);
            if (kvInfo == null || kvInfo.Error != null)
                return ret;
            using (OdbcCommand com = new OdbcCommand("", con))
            {
                // Links the proposal to LIEFERANTEN rows that reference it, and its KONTO to
                // KONTEN.NR within the supplier's MANDNR, KANZLEI, BETRIEBNR and FIBU. It then
                // restricts the result to the four values from the caller. Only the first row is
                // read.
                com.CommandText = @"select KONTEN.BESCHREIBUNG from KONTEN, LIEFERANTEN, SYS_KONTEN_VORSCHLAG
 where SYS_KONTEN_VORSCHLAG.UID=? and LIEFERANTEN.VORSCHLAG_UID=SYS_KONTEN_VORSCHLAG.UID 
and (KONTEN.NR=SYS_KONTEN_VORSCHLAG.KONTO and LIEFERANTEN.FIBU=KONTEN.FIBU and KONTEN.MANDNR=LIEFERANTEN.MANDNR and KONTEN.KANZLEI=LIEFERANTEN.KANZLEI and 
KONTEN.BETRIEBNR=LIEFERANTEN.BETRIEBNR) and KONTEN.MANDNR=? and KONTEN.KANZLEI=? and KONTEN.BETRIEBNR=? and KONTEN.FIBU=?";
                com.Parameters.AddWithValue("", kvInfo.UID);
                // The order after the UID, MANDNR, KANZLEI, BETRIEBNR and then FIBU, follows the ?
                // markers and differs from the order of the method's parameters.
                com.Parameters.AddWithValue("", nMandNr);
                com.Parameters.AddWithValue("", nKanzlei);
                com.Parameters.AddWithValue("", nBetriebNr);
                com.Parameters.AddWithValue("", nFibu);
                using (OdbcDataReader dr = com.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        ret = dr["BESCHREIBUNG"].ToString();
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Same join without the existence check and without the four client filters, so the first
        /// matching row from any client decides. kvInfo must be non-null.
        /// </summary>
        public static string GetDescriptionByID(L1Sys_Konten_VorschlagInfo kvInfo, OdbcConnection con)
        {
            string ret = String.Empty;

            using (OdbcCommand com = new OdbcCommand("", con))
            {
                com.CommandText = @"select KONTEN.BESCHREIBUNG from KONTEN, LIEFERANTEN, SYS_KONTEN_VORSCHLAG
 where SYS_KONTEN_VORSCHLAG.UID=? and LIEFERANTEN.VORSCHLAG_UID=SYS_KONTEN_VORSCHLAG.UID 
and (KONTEN.NR=SYS_KONTEN_VORSCHLAG.KONTO and LIEFERANTEN.FIBU=KONTEN.FIBU and KONTEN.MANDNR=LIEFERANTEN.MANDNR and KONTEN.KANZLEI=LIEFERANTEN.KANZLEI and 
KONTEN.BETRIEBNR=LIEFERANTEN.BETRIEBNR)";
                com.Parameters.AddWithValue("", kvInfo.UID);
                using (OdbcDataReader dr = com.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        ret = dr["BESCHREIBUNG"].ToString();
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Liefert den Kontenvorschlag pro UID
        /// </summary>
        /// <param name="sUID"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static L1Sys_Konten_VorschlagInfo GetByID(string sUID, OdbcConnection con)
        {
            
            // Contract: null when no row matches; an object with only an Error set for a null
            // connection, an empty UID or an exception; otherwise a filled object whose UID is the
            // one passed in.
            if (con == null)
            {
                return new L1Sys_Konten_VorschlagInfo { Error = new L1CManageError(String.Format("{0} Der Parameter con ist ungültig.", CREATE_MSG_ERR_PREFIX)) };
            }
            if (String.IsNullOrEmpty(sUID))
            {
                return new L1Sys_Konten_VorschlagInfo { Error = new L1CManageError(String.Format("{0} Der Parameter UID ist ungültig.", CREATE_MSG_ERR_PREFIX)) };
            }
            L1Sys_Konten_VorschlagInfo ret = null;
            OdbcDataReader dr = null;
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();
                OdbcCommand oCmdSelect = new OdbcCommand("select KONTO, BU, KOST1, KOST2, BETRAG_TYP,STEUER_SATZ,MINUS_GUTSCHRIFT FROM SYS_KONTEN_VORSCHLAG where UID = ?", con);
                oCmdSelect.Parameters.AddWithValue("", sUID);
                dr = oCmdSelect.ExecuteReader();
                if (dr.Read())
                {
                    ret = new L1Sys_Konten_VorschlagInfo { UID = sUID };
                    #region Lesen aller Felder

                    int n = 0;
                    // KONTO and BU are parsed from their text form, so any numeric column type
                    // works. NULL or unparsable values leave the default of zero.
                    if (!dr.IsDBNull(dr.GetOrdinal("KONTO")) && int.TryParse(dr["KONTO"].ToString(), out n))
                        ret.KONTO = n;
                    if (!dr.IsDBNull(dr.GetOrdinal("BU")) && int.TryParse(dr["BU"].ToString(), out n))
                        ret.BU = n;
                    if (!dr.IsDBNull(dr.GetOrdinal("KOST1")))
                        ret.KOST1 = dr["KOST1"].ToString();
                    if (!dr.IsDBNull(dr.GetOrdinal("KOST2")))
                        ret.KOST2 = dr["KOST2"].ToString();
                   
                    // These three columns are cast directly, so NULL or a non-Int32 column type
                    // throws InvalidCastException. The catch below turns it into an Error result.
                    ret.BETRAG_TYP = (int)dr["BETRAG_TYP"];
                    ret.STEUER_SATZ = (int)dr["STEUER_SATZ"];
                    ret.MINUS_GUTSCHRIFT = (int)dr["MINUS_GUTSCHRIFT"];
                }
                else
                {
                    // Returning inside try still runs the finally block, so the reader is closed
                    // on the no-row path too.
                    return ret;
                }
                    #endregion
            }
            catch (Exception exc)
            {
                ret = new L1Sys_Konten_VorschlagInfo { Error = new L1CManageError(String.Format("{0}{1}GetById_Exception: {2}", CREATE_MSG_ERR_PREFIX, Environment.NewLine, exc.Message)) };
            }
            finally
            {
                if (dr != null && !  dr.IsClosed)
                {
                    dr.Close();
                    dr = null;
                }
            }
            return  ret;
        }

        /// <summary>
        /// Methode zum löschen des Kontenvorschlages im Mandantenprogramm
        /// </summary>
        /// <param name="sUID"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static L1BoolResult Delete(string sUID, OdbcConnection con)
        {

            // Delete returns Result true with Error set when the row is missing. It returns an
            // Error with Result left false for a null connection or empty UID, and rethrows any
            // database exception.
            string sMsgDeleteError = "Der Eintrag in SYS_KONTEN_VORSCHLAG konnte nicht gelöscht werden.";
            if (con == null)
            {
                string sMsg = String.Format("{0} Der Parameter con ist ungültig.", sMsgDeleteError);
                return new L1BoolResult { Error = new L1CManageError(sMsg) };
            }
            if (String.IsNullOrEmpty(sUID))
            {
                return new L1BoolResult { Error = new L1CManageError(String.Format("{0} Der Parameter UID ist ungültig.", sMsgDeleteError)) };
            }
         
            L1BoolResult ret = new L1BoolResult();
            ret.Result = true;
            try
            {

                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();
                // The count only decides which message is recorded. hcount stays -1 when the
                // scalar is null or unparsable, which selects the generic message.
                OdbcCommand oCmdSelect = new OdbcCommand("select count(*) from SYS_KONTEN_VORSCHLAG where UID = ? ", con);
                oCmdSelect.Parameters.AddWithValue("", sUID);
                object oCountKontenVorschlag = oCmdSelect.ExecuteScalar();
                int hcount = -1;
                // Recording the error does not stop execution: the delete still runs and Result
                // stays true, so callers must inspect Error as well.
                if (oCountKontenVorschlag == null || !int.TryParse(oCountKontenVorschlag.ToString(), out hcount) || hcount == 0)
                {
                    ret.Error = new L1CManageError();
                    if (hcount == 0 )
                        ret.Error.ErrorMsg = "Der Eintrag in SYS_KONTEN_VORSCHLAG existiert nicht";
                    else
                        ret.Error.ErrorMsg = sMsgDeleteError;
                }
                #region DELETE

                // The same command is reused, so the UID parameter added above stays bound to the
                // single ? marker.
                oCmdSelect.CommandText = "delete from SYS_KONTEN_VORSCHLAG where UID = ?";
                oCmdSelect.ExecuteNonQuery();
                #endregion
            }
            catch (Exception exc)
            {
                ret.Result = false;
                ret.Error = new L1CManageError(String.Format("{0}{1}Delete_Exception: {2}", sMsgDeleteError, Environment.NewLine, exc.Message));
                // The error written to ret is never seen, because the exception propagates and ret
                // is not returned on this path.
                throw;
            }
            return ret;
        }

        /// <summary>
        /// Joins zero-padded fields with underscores. For example, MandNr 12, Fibu 1, Kanzlei 345,
        /// BetriebNr 2, PersonenKontoNr 70001 and Variante 3 give
        /// "00000012_01_00000345_02_000070001_03". Wider values are not truncated, and a negative
        /// number keeps its minus sign, as -5 gives "-05".
        /// </summary>
        public static string GetFibuUID(int MandNr, int nFibu, int nKanzlei, int nBetriebNr, int nPersonenKontoNr, int nAusgRechVariante)
        {
            return String.Format("{0}_{1}_{2}_{3}_{4}_{5}", MandNr.ToString("00000000"),
                                nFibu.ToString("00"),
                                nKanzlei.ToString("00000000"),
                                nBetriebNr.ToString("00"),
                                nPersonenKontoNr.ToString("000000000"),
                                nAusgRechVariante.ToString("00"));
        }
    }
}
