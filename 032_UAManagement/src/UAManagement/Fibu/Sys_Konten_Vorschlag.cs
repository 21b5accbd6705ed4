/*
 * Reads, inserts, updates and deletes rows of the SYS_KONTEN_VORSCHLAG table over an ODBC
 * connection supplied by the caller, and builds composite Fibu key strings. GetByID is the hub:
 * Create, Update and the Mandant-filtered GetDescriptionByID call it first to test whether a UID
 * exists. A null result means no row was found, while a returned object with Error set means the
 * lookup itself failed. GetByID, Create and Delete open the connection when it is not open and
 * never close it, so the caller owns its lifetime; Update relies on its own GetByID call having
 * opened it.
 */
using System;
using System.Linq;
using System.Data.Odbc;
using System.ServiceModel;

namespace UAManagement.Fibu
{
    public class Sys_Konten_Vorschlag
    {
        /// <summary>
        /// Prefix für eine Fehlermeldung beim Erzeugen eines Kontenvorschlages
        /// </summary>
        private static string CREATE_MSG_ERR_PREFIX = "Das Objekt Sys_Konten_VorschlagInfo konnte nicht erzeugt werden.";

        /// <summary>
        /// Copies each argument into a new info object and hands it to the object overload of
        /// Create, so the duplicate check and the insert happen there.
        /// </summary>
        public static Sys_Konten_VorschlagInfo Create(string sUID, long nKonto, int nBU, string sKost1, string sKost2, int nBetragTyp, int nSteuersatz, int nMinusGutschrift, int nUKNR, string sText, System.Data.Odbc.OdbcConnection con)
        {
            Sys_Konten_VorschlagInfo kvInfo = new Sys_Konten_VorschlagInfo();
            kvInfo.UID = sUID;
            kvInfo.KONTO = nKonto;
            kvInfo.BU = nBU;
            kvInfo.KOST1 = sKost1;
            kvInfo.KOST2 = sKost2;
            kvInfo.BETRAG_TYP = nBetragTyp;
            kvInfo.STEUER_SATZ = nSteuersatz;
            kvInfo.MINUS_GUTSCHRIFT = nMinusGutschrift;
            kvInfo.UKNR = nUKNR;
            kvInfo.TEXT = sText;
            
            return Create(kvInfo, con);                   
        }


        public static Sys_Konten_VorschlagInfo Create(long nKonto, int nBU, string sKost1, string sKost2, int nBetragTyp, int nSteuersatz, int nMinusGutschrift, int UKNR,string sText, System.Data.Odbc.OdbcConnection con)
        {
            // Generates the UID from a new Guid with its dashes removed and letters upper-cased,
            // which gives 32 hex characters, then delegates to the overload that takes an explicit
            // UID.
            return Create(Guid.NewGuid().ToString().Replace("-", "").ToUpper(), nKonto, nBU, sKost1, sKost2, nBetragTyp, nSteuersatz, nMinusGutschrift, UKNR, sText, con);
        }

        /// <summary>
        /// Returns 0 on success, -1 when GetByID reports no row for the UID, and -2 when the UPDATE
        /// throws; in the last two cases Error carries the message.
        /// </summary>
        public static IntResult Update(Sys_Konten_VorschlagInfo kvInfo, System.Data.Odbc.OdbcConnection con)
        {
            IntResult intRes = new IntResult();
            // Only a null result stops here; if GetByID returns an object with Error set, the
            // update still goes ahead.
            if (GetByID(kvInfo.UID, con) == null)
            {
                intRes.Result = -1;
                intRes.Error = new CManageError(string.Format("Kontenvorschlag {0} existiert nicht", kvInfo.UID));
                return intRes;
            }

            using (System.Data.Odbc.OdbcCommand cmd = new OdbcCommand("", con))
            {
                // The ODBC placeholders are positional, so the parameters below must be added in
                // exactly the order of the question marks, ending with UID for the WHERE clause.
                cmd.CommandText = "update SYS_KONTEN_VORSCHLAG set KONTO=?, BU=?,KOST1=?,KOST2=?,BETRAG_TYP=?,STEUER_SATZ=?,MINUS_GUTSCHRIFT=?, UKNR = ?, TEXT = ? where UID=?";
                cmd.Parameters.AddWithValue("", kvInfo.KONTO);
                cmd.Parameters.AddWithValue("", kvInfo.BU);

                // Empty or null cost centers are written as empty strings here, whereas Create
                // stores them as NULL.
                if (string.IsNullOrEmpty(kvInfo.KOST1))
                    cmd.Parameters.AddWithValue("", "");
                else
                    cmd.Parameters.AddWithValue("", kvInfo.KOST1);

                if (string.IsNullOrEmpty(kvInfo.KOST2))
                    cmd.Parameters.AddWithValue("", "");
                else
                    cmd.Parameters.AddWithValue("", kvInfo.KOST2);

                cmd.Parameters.AddWithValue("", kvInfo.BETRAG_TYP);
                cmd.Parameters.AddWithValue("", kvInfo.STEUER_SATZ);
                cmd.Parameters.AddWithValue("", kvInfo.MINUS_GUTSCHRIFT);
                cmd.Parameters.AddWithValue("", kvInfo.UKNR);
                // Only a null TEXT becomes NULL; an empty string is stored as an empty string,
                // whereas Create stores it as NULL.
                if (kvInfo.TEXT == null)
                    cmd.Parameters.AddWithValue("", DBNull.Value);
                else
                    cmd.Parameters.AddWithValue("", kvInfo.TEXT);

                cmd.Parameters.AddWithValue("", kvInfo.UID);

                try
                {
                    cmd.ExecuteNonQuery();
                    intRes.Result = 0;
                }
                catch (Exception)
                {
                    // The exception is swallowed, and only the UID goes into the message, not the
                    // driver text.
                    intRes.Result = -2;
                    intRes.Error = new CManageError(string.Format("Fehler beim aktualisieren des Kontenvorschlag {0}", kvInfo.UID));
                }
            }
            return intRes;
        }
       
        /// <summary>
        /// Erstellt aus einem Objekt Sys_Konten_Vorschlag einen Eintrag in Sys_Konten_Vorschlag des UAMW und gibt den Eintrag als Objekt zurück.
        /// </summary>
        /// <param name="con">Datenbankverbindung auf die Datenbank des UAMW.</param>
        /// <returns>Objekt Sys_Konten_VorschlagInfo</returns>
        public static Sys_Konten_VorschlagInfo Create(Sys_Konten_VorschlagInfo sysKontenVorschlagInfo, System.Data.Odbc.OdbcConnection con)
        {
            string sErrMsg = CREATE_MSG_ERR_PREFIX;

            // A null argument does not give null back; the caller gets a fresh info object whose
            // Error names the bad parameter.
            if (sysKontenVorschlagInfo == null)
            {
                string sErr = string.Format("{0} Der Parameter sysKontenVorschlagInfo ist ungültig.", sErrMsg);
                return new Sys_Konten_VorschlagInfo() { Error = new CManageError(sErr) };
            }

            Sys_Konten_VorschlagInfo kvInfoRet = null;
            
            try
            {
                // The existence check runs before the insert. If this lookup failed, kvInfoRet
                // already carries that Error, and it is returned unchanged because neither branch
                // below runs.
                kvInfoRet = Sys_Konten_Vorschlag.GetByID(sysKontenVorschlagInfo.UID, con);
                if (kvInfoRet == null)
                {
                    // GetByID normally has opened the connection already; this check keeps the
                    // insert working if it was closed in between.
                    if (con.State != System.Data.ConnectionState.Open)
                        con.Open();

                    // The ten placeholders map in order to UID, KONTO, BU, KOST1, KOST2,
                    // BETRAG_TYP, STEUER_SATZ, MINUS_GUTSCHRIFT, UKNR and TEXT.
                    System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand("insert into SYS_KONTEN_VORSCHLAG (UID,KONTO,BU, KOST1,KOST2,BETRAG_TYP,STEUER_SATZ,MINUS_GUTSCHRIFT,UKNR,TEXT) values (?,?,?,?,?,?,?,?,?,?)", con);

                    cmd.Parameters.AddWithValue("", sysKontenVorschlagInfo.UID);
                    cmd.Parameters.AddWithValue("", sysKontenVorschlagInfo.KONTO);
                    cmd.Parameters.AddWithValue("", sysKontenVorschlagInfo.BU);

                    // Null or empty cost-center and text values are stored as database NULL.
                    if (string.IsNullOrEmpty(sysKontenVorschlagInfo.KOST1))
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", sysKontenVorschlagInfo.KOST1);

                    if (string.IsNullOrEmpty(sysKontenVorschlagInfo.KOST2))
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", sysKontenVorschlagInfo.KOST2);

                    cmd.Parameters.AddWithValue("", sysKontenVorschlagInfo.BETRAG_TYP);
                    cmd.Parameters.AddWithValue("", sysKontenVorschlagInfo.STEUER_SATZ);
                    cmd.Parameters.AddWithValue("", sysKontenVorschlagInfo.MINUS_GUTSCHRIFT);
                    cmd.Parameters.AddWithValue("", sysKontenVorschlagInfo.UKNR);
                    if (string.IsNullOrEmpty(sysKontenVorschlagInfo.TEXT))
                        cmd.Parameters.AddWithValue("", DBNull.Value);
                    else
                        cmd.Parameters.AddWithValue("", sysKontenVorschlagInfo.TEXT);
                    cmd.ExecuteNonQuery();

                    // On success the caller's own instance is returned, not a re-read copy, so its
                    // Error stays whatever it was on input.
                    kvInfoRet = sysKontenVorschlagInfo;
                }
                else if (kvInfoRet.Error == null) //Eintrag existiert bereits.
                {
                    // For a duplicate UID, the row already stored is returned with an Error
                    // attached, so callers must check Error and not just test for null.
                    kvInfoRet.Error = new CManageError(string.Format("{0} Der Kontenvorschlag mit Id: '{1}' existiert schon", sErrMsg, sysKontenVorschlagInfo.UID));
                }
            }
            catch (Exception ex)
            {
                // Any failure in the lookup or the insert replaces the result with an empty object
                // whose Error includes the exception message.
                kvInfoRet = new Sys_Konten_VorschlagInfo();
                kvInfoRet.Error = new CManageError(string.Format("{0}{1}Create_Exception: {2}", sErrMsg, System.Environment.NewLine, ex.Message));
            }

            return kvInfoRet;
        }


        /// <summary>
        /// The account is looked up for the given Mandant, Kanzlei, Betrieb and Fibu. An empty
        /// string means no row was found or the lookup failed.
        /// </summary>
        public static string GetDescriptionByID(string sUID, int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, System.Data.Odbc.OdbcConnection con)
        {
            string sKontoDesc = string.Empty;
            // A missing proposal or a failed lookup both give back the empty string without
            // querying KONTEN.
            Sys_Konten_VorschlagInfo kvInfo = GetByID(sUID, con);
            if (kvInfo == null || kvInfo.Error != null)
                return sKontoDesc;
            using (System.Data.Odbc.OdbcCommand cmd = new OdbcCommand("", con))
            {
                // Joins the proposal to LIEFERANTEN through VORSCHLAG_UID and to KONTEN through
                // the account number and the supplier's Fibu, Mandant, Kanzlei and Betrieb; the
                // last four placeholders then restrict KONTEN to the requested Mandant.
                cmd.CommandText = "select KONTEN.BESCHREIBUNG from KONTEN, LIEFERANTEN, SYS_KONTEN_VORSCHLAG\r\n where SYS_KONTEN_VORSCHLAG.UID=? and LIEFERANTEN.VORSCHLAG_UID=SYS_KONTEN_VORSCHLAG.UID \r\nand (KONTEN.NR=SYS_KONTEN_VORSCHLAG.KONTO and LIEFERANTEN.FIBU=KONTEN.FIBU and KONTEN.MANDNR=LIEFERANTEN.MANDNR and KONTEN.KANZLEI=LIEFERANTEN.KANZLEI and \r\nKONTEN.BETRIEBNR=LIEFERANTEN.BETRIEBNR) and KONTEN.MANDNR=? and KONTEN.KANZLEI=? and KONTEN.BETRIEBNR=? and KONTEN.FIBU=?";
                cmd.Parameters.AddWithValue("", kvInfo.UID);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nBetriebNr);
                cmd.Parameters.AddWithValue("", nFibu);
                using (System.Data.Odbc.OdbcDataReader rd = cmd.ExecuteReader())
                {
                    // Only the first matching row is used; when several suppliers reference the
                    // same proposal, which description wins depends on the database's row order.
                    if (rd.Read())
                    {
                        sKontoDesc = rd["BESCHREIBUNG"].ToString();
                    }
                }
            }
            return sKontoDesc;
        }


        /// <summary>
        /// Runs the same join as the overload above but without the Mandant filter and without
        /// checking first that the proposal exists, so the first match from any Mandant is
        /// returned, or the empty string when nothing matches.
        /// </summary>
        public static string GetDescriptionByID(Sys_Konten_VorschlagInfo kvInfo, System.Data.Odbc.OdbcConnection con)
        {
            string sKontoDesc = string.Empty;
            using (System.Data.Odbc.OdbcCommand cmd = new OdbcCommand("", con))
            {
                cmd.CommandText = "select KONTEN.BESCHREIBUNG from KONTEN, LIEFERANTEN, SYS_KONTEN_VORSCHLAG\r\n where SYS_KONTEN_VORSCHLAG.UID=? and LIEFERANTEN.VORSCHLAG_UID=SYS_KONTEN_VORSCHLAG.UID \r\nand (KONTEN.NR=SYS_KONTEN_VORSCHLAG.KONTO and LIEFERANTEN.FIBU=KONTEN.FIBU and KONTEN.MANDNR=LIEFERANTEN.MANDNR and KONTEN.KANZLEI=LIEFERANTEN.KANZLEI and \r\nKONTEN.BETRIEBNR=LIEFERANTEN.BETRIEBNR)";
                cmd.Parameters.AddWithValue("", kvInfo.UID);


                using (System.Data.Odbc.OdbcDataReader rd = cmd.ExecuteReader())
                {
                    if (rd.Read())
                    {
                        sKontoDesc = rd["BESCHREIBUNG"].ToString();
                    }
                }
            }
            return sKontoDesc;
        }

        /// <summary>
        /// Ermittelt einen Kontenvorschlag im SYS_KONTEN_VORSCHLAG anhand seiner eindeutigen ID.
        /// </summary>
        /// <param name="sUID">Die eindeutige ID des Kontenvorschlages.</param>
        /// <param name="con"></param>
        /// <returns>Das gefundene Objekt vom Typ Sys_Konten_VorschlagInfo oder null wenn ein Fehler auftritt abe ein Objekt vom Typ Sys_Konten_VorschlagInfo mit einer Fehlermeldung.</returns>
        public static Sys_Konten_VorschlagInfo GetByID(string sUID, System.Data.Odbc.OdbcConnection con)
        {
            // Bad arguments give back an object with Error set rather than null, so null is kept
            // for the case where no row exists.
            if (con == null)
                return new Sys_Konten_VorschlagInfo { Error = new CManageError(string.Format("{0} Der Parameter con ist ungültig.", CREATE_MSG_ERR_PREFIX)) };

            if (string.IsNullOrEmpty(sUID))
                return new Sys_Konten_VorschlagInfo { Error = new CManageError(string.Format("{0} Der Parameter UID ist ungültig.", CREATE_MSG_ERR_PREFIX)) };

            Sys_Konten_VorschlagInfo kvInfoRet = null;
            System.Data.Odbc.OdbcDataReader rd = null;
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();

                System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand("select KONTO, BU, KOST1, KOST2, BETRAG_TYP,STEUER_SATZ,MINUS_GUTSCHRIFT,UKNR, TEXT FROM SYS_KONTEN_VORSCHLAG where UID = ?", con);
                cmd.Parameters.AddWithValue("", sUID);

                rd = cmd.ExecuteReader();
                // When Read finds no row, kvInfoRet stays null, which Create and Update treat as
                // the UID being free or unknown.
                if (rd.Read())
                {
                    kvInfoRet = new Sys_Konten_VorschlagInfo();

                    kvInfoRet.UID = sUID;

                    int nVal;
                    long nVal1;

                    // KONTO and BU go through ToString and TryParse, so any numeric column type is
                    // accepted; a value that does not parse leaves the field at its default.
                    if (!rd.IsDBNull(rd.GetOrdinal("KONTO")))
                    {
                        if (long.TryParse(rd["KONTO"].ToString(), out nVal1))
                            kvInfoRet.KONTO = nVal1;
                    }


                    if (!rd.IsDBNull(rd.GetOrdinal("BU")))
                    {
                        if (int.TryParse(rd["BU"].ToString(), out nVal))
                            kvInfoRet.BU = nVal;
                    }

                    if (!rd.IsDBNull(rd.GetOrdinal("KOST1")))
                        kvInfoRet.KOST1 = rd["KOST1"].ToString();

                    if (!rd.IsDBNull(rd.GetOrdinal("KOST2")))
                        kvInfoRet.KOST2 = rd["KOST2"].ToString();

                    // These four columns are cast directly, so a NULL or non-int value throws
                    // InvalidCastException, which the catch below turns into an Error object.
                    kvInfoRet.BETRAG_TYP = (int)rd["BETRAG_TYP"];
                    kvInfoRet.STEUER_SATZ = (int)rd["STEUER_SATZ"];
                    kvInfoRet.MINUS_GUTSCHRIFT = (int)rd["MINUS_GUTSCHRIFT"];
                    kvInfoRet.UKNR = (int)rd["UKNR"];
                    // A NULL TEXT becomes an empty string here, because DBNull.ToString returns an
                    // empty string.
                    kvInfoRet.TEXT = rd["TEXT"].ToString();

                }
            }
            catch (Exception ex)
            {
                kvInfoRet = new Sys_Konten_VorschlagInfo() { Error = new CManageError(string.Format("{0}{1}GetById_Exception: {2}", CREATE_MSG_ERR_PREFIX, System.Environment.NewLine, ex.Message)) };
            }
            finally
            {
                // The reader is closed in finally so the connection is free for the next command
                // even after an exception; the command object is not disposed.
                if (rd != null && rd.IsClosed == false)
                {
                    rd.Close();
                    rd = null;
                }
            }

            return kvInfoRet;
        }

        /// <summary>
        /// Löscht einen Kontenvorschlag im SYS_KONTEN_VORSCHLAG anhand seiner eindeutigen ID.
        /// </summary>
        /// <param name="sUID">Die eindeutige ID des Kontenvorschlages.</param>
        /// <param name="con"></param>
        /// <returns>Das Objekt vom Typ BoolResult mit dem Ergebnis des Vorgangs.</returns>
        public static BoolResult Delete(string sUID, System.Data.Odbc.OdbcConnection con)
        {
            string errMsg = "Der Eintrag in SYS_KONTEN_VORSCHLAG konnte nicht gelöscht werden.";
            if (con == null)
            {
                string sErr = string.Format("{0} Der Parameter con ist ungültig.", errMsg);
                return new BoolResult() { Error = new CManageError(sErr) };
            }
            if (string.IsNullOrEmpty(sUID))
            {
                return new BoolResult { Error = new CManageError(string.Format("{0} Der Parameter UID ist ungültig.", errMsg)) };
            }

            BoolResult bRetRes = new BoolResult();
            bRetRes.Result = true;
            try
            {
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();

                // Counts the rows for the UID before deleting so a missing entry can be reported
                // through Error.
                System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand("select count(*) from SYS_KONTEN_VORSCHLAG where UID = ? ", con);
                cmd.Parameters.AddWithValue("", sUID);
                object o = cmd.ExecuteScalar();
                int noOfRows = -1;
                // If ExecuteScalar returns null, noOfRows stays -1 and the generic message is
                // used; if the value does not parse, TryParse sets noOfRows to 0 and the not-found
                // message is used.
                if (o == null || !int.TryParse(o.ToString(), out noOfRows) || noOfRows == 0)
                {
                    bRetRes.Error = new CManageError();
                    if (noOfRows == 0)
                        bRetRes.Error.ErrorMsg = "Der Eintrag in SYS_KONTEN_VORSCHLAG existiert nicht";
                    else
                        bRetRes.Error.ErrorMsg = errMsg;
                }

                // The DELETE runs whatever the count was, and Result stays true, so callers must
                // inspect Error to detect a missing entry.
                cmd.CommandText = "delete from SYS_KONTEN_VORSCHLAG where UID = ?";
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                bRetRes.Result = false;
                bRetRes.Error = new CManageError(string.Format("{0}{1}Delete_Exception: {2}", errMsg, System.Environment.NewLine, ex.Message));
                // The exception is rethrown after the error object is filled, so callers receive
                // the exception and never see this BoolResult.
                throw;
            }
            return bRetRes;
        }

        /// <summary>
        /// Builds a key from zero-padded fields joined by underscores; only its format is defined
        /// here.
        /// </summary>
        public static string GetFibuUID(int MandNr, int nFibu, int nKanzlei, int nBetriebNr, long nPersonenKontoNr, long nAusgRechVariante)
        {
            // For example, MandNr 12, Fibu 1, Kanzlei 345, BetriebNr 2, account 10000 and variant
            // 3 give "00000012_01_00000345_02_000010000_03"; a value wider than its pattern keeps
            // all its digits, so the fields then lose their fixed width.
            return string.Format("{0}_{1}_{2}_{3}_{4}_{5}", MandNr.ToString("00000000"), nFibu.ToString("00"), nKanzlei.ToString("00000000"), nBetriebNr.ToString("00"), nPersonenKontoNr.ToString("000000000"), nAusgRechVariante.ToString("00"));
        }
    }
}
