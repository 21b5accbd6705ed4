/*
 * Reads and writes person accounts in the LIEFERANTEN table over ODBC, keyed by MANDNR, KANZLEI,
 * FIBU, BETRIEBNR, NR and SA, plus the suggestion data each row links through VORSCHLAG_UID.
 * Create checks the key with a count query and then inserts. The Get methods build SQL and hand it
 * to one of three reader helpers. These map rows through SetObjectFromReader, can load the linked
 * suggestions by UID, then look up a workflow id per row. Update and UpdateNewGen reload the
 * stored row, settle the linked suggestion first and then write the changed columns. Errors mostly
 * come back in an Error object, though some paths return null or throw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using UAManagement.Helpers;

namespace UAManagement.Fibu
{
    /// <summary>
    /// Static data access with no instance state; the only shared state is the pair of message
    /// fields, whose text also serves as a marker passed from the reader helpers to the update
    /// methods through a row's Error.
    /// </summary>
    public class PersonenKonto
    {
        /// <summary>
        /// Prefix of the per-row error that GetByQuery, GetByQueryKI_Cmd and GetByQueryNG set when
        /// a linked suggestion cannot be loaded. Update and UpdateNewGen test ErrorMsg.StartsWith
        /// against this text to tell such a partial failure from a missing account, so rewording it
        /// or putting other text in front of it in the format calls changes how those updates
        /// react.
        /// </summary>
        private static string sErrorMsgByLoadKontenvorschlag   = "Fehler beim Laden aus der Tabelle SYS_BU_VORSCHLAG.";
        private static string sErrorMsgByLoadKontenvorschlagAuft  = "Fehler beim Laden aus der Tabelle SYS_BU_VORSCHLAG.";

        /// <summary>
        /// Legt ein neues Personenkonto mit Standardwerten in der Datenbank an.
        /// </summary>
        public static PersonenKontoInfo Create(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, long nNr, int nSA, string sBezeichnung, OdbcConnection con)
        {
            // Three outcomes: the filled info on success, the same info with Error set when
            // validation or the existence check fails, and null when the insert itself throws.
            // Callers therefore have to test for null before reading Error.
            var result = new PersonenKontoInfo();
            const string sErrorMsg = "Das Objekt PersonenKontoInfo konnte nicht erzeugt werden.";
            // Key text used in messages, built by GetPSMsgString; for example (1, 2, 3, 4, 70001,
            // 0) gives 'Mandantnummer: 1, Kanzlei: 2, Fibu: 3, Betriebnummer: 4,
            // Personenkontonummer: 70001, SA-Flag: 0'.
            var sPKInfoMsgString = GetPSMsgString(nMandNr, nKanzlei, nFibu, nBetriebNr, nNr, nSA);

            // Checks run in this order and the first failing one returns at once, so invalid input
            // never reaches the database and the connection is not even opened.
            if (con == null)
            {
                result.Error = new CManageError(string.Format("{0} Der Parameter con ist null.", sErrorMsg));
                return result;
            }

            // Null or empty names pass this check; only a length above 255 is rejected, so a
            // 255-character name is accepted and a 256-character one fails.
            if (!string.IsNullOrEmpty(sBezeichnung) && sBezeichnung.Length > 255)
            {
                result.Error = new CManageError(string.Format("{0} Der Parameter sBezeichnung ist ungültig.", sErrorMsg));
                return result;
            }

            // SA must be 0, 1 or 2. The value -1, which the list methods take as 'all SA values',
            // is rejected here because a stored row needs a concrete SA.
            if (nSA < 0 || nSA > 2)
            {
                result.Error = new CManageError(string.Format("{0} Der Parameter nSA ist ungültig.", sErrorMsg));
                return result;
            }

            result.MANDNR = nMandNr;
            result.KANZLEI = nKanzlei;
            result.FIBU = nFibu;
            result.BETRIEBNR = nBetriebNr;
            // The name stored on the result and sent with the insert is the text after
            // RemoveInvalidChars, not the raw argument.
            result.BEZEICHNUNG = CHelpFunctions.RemoveInvalidChars(sBezeichnung);
            result.NR = nNr;
            result.SA = nSA;
            // This short overload always stores 1 here and the fixed defaults in the insert below;
            // the extended overload is the one that lets the caller set those columns.
            result.ASK_USER_IF_EMPTY_VORSCHLAG = 1;

            #region prüfen, ob das Personenkonto schon exisitert
            // The markers are positional, so the six AddWithValue calls must follow the WHERE
            // clause order MANDNR, KANZLEI, FIBU, BETRIEBNR, NR, SA; the parameter names given are
            // empty and play no part.
            string sSqlcmd = "select count(MANDNR) from LIEFERANTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? and  SA=?";
            try
            {
                // Opens only when closed and never closes it again, so the caller keeps ownership
                // of the connection and may reuse it after this call.
                if (con.State != ConnectionState.Open)
                    con.Open();
                var sqlCmd = new OdbcCommand(sSqlcmd, con);
                sqlCmd.Parameters.AddWithValue("", result.MANDNR);
                sqlCmd.Parameters.AddWithValue("", result.KANZLEI);
                sqlCmd.Parameters.AddWithValue("", result.FIBU);
                sqlCmd.Parameters.AddWithValue("", result.BETRIEBNR);
                sqlCmd.Parameters.AddWithValue("", result.NR);
                sqlCmd.Parameters.AddWithValue("", result.SA);

                object scalar = sqlCmd.ExecuteScalar();
                int nCount = -1;
                // Three cases end in an error: no scalar, a value that does not parse as Int32, or
                // a count of 1, meaning the full key exists. Count 0 passes. A null scalar leaves
                // nCount at -1 and an unparsable one sets it to 0 through TryParse, and both get
                // the generic message rather than 'existiert schon'.
                if (scalar == null || !Int32.TryParse(scalar.ToString(), out nCount) || nCount == 1)
                {
                    result.Error = new CManageError();
                    if (nCount == 1)
                    {
                        result.Error.ErrorMsg = string.Format("Das Personenkonto [{0}] existiert schon.", sPKInfoMsgString);
                    }
                    else
                    {
                        result.Error.ErrorMsg = sErrorMsg;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failing check query is reported, not thrown; the message is the generic text,
                // a newline and the exception message, and because Error is now set the insert
                // below is skipped.
                result.Error = new CManageError(string.Format("{0}{1}{2}", sErrorMsg, Environment.NewLine, ex.Message));
            }
            #endregion

            // The insert runs only when the existence check left no error, so an existing key or a
            // failed check never writes a row.
            if (result.Error == null)
            {
                try
                {
                    // Lists 28 columns; every ? is filled by position from the AddWithValue calls
                    // below, so adding or removing a column means adding or removing its value at
                    // the same place in that sequence, or the values shift into the wrong columns.
                    sSqlcmd = @"insert into LIEFERANTEN (MANDNR, KANZLEI, FIBU, BETRIEBNR, NR, SA,BEZEICHNUNG,KUNDENNR
,KONTO,NZT,ZKZ,ST,MKZ,PLZ,MND_PLZ,MND_13B,MND_EU,PROBLEMFLAG,UKNR,ASK_USER_IF_EMPTY_VORSCHLAG, ENABLE_WFNOTES, SEPA,ALT_BU_KONTO, LKZ, MND_LKZ, KI_ENABLED, MINUS_GUTSCHRIFT, W_IDNR) values (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
                    var sqlCmd = new OdbcCommand(sSqlcmd, con);
                    sqlCmd.Parameters.AddWithValue("", result.MANDNR);
                    sqlCmd.Parameters.AddWithValue("", result.KANZLEI);
                    sqlCmd.Parameters.AddWithValue("", result.FIBU);
                    sqlCmd.Parameters.AddWithValue("", result.BETRIEBNR);
                    sqlCmd.Parameters.AddWithValue("", result.NR);
                    sqlCmd.Parameters.AddWithValue("", result.SA);
                    sqlCmd.Parameters.AddWithValue("", result.BEZEICHNUNG);
                    // KUNDENNR
                    sqlCmd.Parameters.AddWithValue("", "");
                    // KONTO, NZT, ZKZ, ST, MKZ, PLZ
                    sqlCmd.Parameters.AddWithValue("", 0);
                    sqlCmd.Parameters.AddWithValue("", 0);
                    sqlCmd.Parameters.AddWithValue("", 0);
                    sqlCmd.Parameters.AddWithValue("", 0);
                    sqlCmd.Parameters.AddWithValue("", 0);
                    sqlCmd.Parameters.AddWithValue("", 0);
                    // MND_PLZ
                    sqlCmd.Parameters.AddWithValue("", "");
                    // MND_13B, MND_EU, PROBLEMFLAG, UKNR
                    sqlCmd.Parameters.AddWithValue("", 0);
                    sqlCmd.Parameters.AddWithValue("", 0);
                    sqlCmd.Parameters.AddWithValue("", 0);
                    sqlCmd.Parameters.AddWithValue("", 0);
                    // ASK_USER_IF_EMPTY_VORSCHLAG takes the value set on result earlier, which
                    // this overload always sets to 1.
                    sqlCmd.Parameters.AddWithValue("", result.ASK_USER_IF_EMPTY_VORSCHLAG);
                    // ENABLE_WFNOTES, SEPA, ALT_BU_KONTO
                    sqlCmd.Parameters.AddWithValue("", 0);
                    sqlCmd.Parameters.AddWithValue("", 0);
                    sqlCmd.Parameters.AddWithValue("", 0);
                    // LKZ, MND_LKZ
                    sqlCmd.Parameters.AddWithValue("", "");
                    sqlCmd.Parameters.AddWithValue("", "");
                    // KI_ENABLED
                    sqlCmd.Parameters.AddWithValue("", "1");
                    // MINUS_GUTSCHRIFT
                    sqlCmd.Parameters.AddWithValue("", 0);
                    // W_IDNR
                    sqlCmd.Parameters.AddWithValue("", "");
                    // No VORSCHLAG_UID column is part of this insert, so the new row starts
                    // without a linked suggestion and SetObjectFromReader will create no
                    // suggestion placeholder for it.
                    sqlCmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    // Any insert failure yields null and the exception text is dropped, unlike the
                    // check above, whose failures come back as an Error on the result.
                    return null;
                }
            }

            return result;
        }

        /// <summary>
        /// Legt ein neues Personenkonto in der Datenbank an.
        /// Bitte benutzen Sie die erweiterte Funktion 'Create' mit den Parameter 'sW_IDNR'.
        /// </summary>
        #region public static PersonenKontoInfo Create(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr,long nNr ,int nSA, string sBezeichnung, string sFORMULAR, string sU_ST_ID,string sSTEUERNR, string sKOST_WERT, int nNZT, int nZKZ,string sSP,int nST,int nMKZ, string sBANKKONTO, string sBLZ, string sBANKKONTO2, string sBLZ2, string sIBAN, string sIBAN2, string sSTRASSE, string sPLZ, string sORT, string sPOSTFACH, string sLAND, string sTEL1, string sTEL2, string sFAX, string sEMAIL, string sKUNDENNR ,string sFIRMENBEZ ,string sMND_NAME ,string sMND_STRASSE ,string sMND_PLZ ,string sMND_ORT ,string sMND_POSTFACH ,int nMND_13B, string sMND_RNR_MUSTER, int nMND_EU ,int nPROBLEMFLAG ,int nUKNR, SysBuVorschlagInfos buchungVorschlagInfos, Sys_Konten_VorschlagInfo kontenVorschlagInfo , int nASK_USER_IF_EMPTY_VORSCHLAG, string sBIC1, string sBIC2, string sWorkflowId, string sWorkflowName, int nEnableWFNotes, int nSEPA, long nALT_BU_KONTO, string sLKZ, string sMND_LKZ, OdbcConnection con)
        [Obsolete("Bitte benutzen Sie die erweiterte Funktion mit dem Parameter sW_IDNR (Wirtschafts-Identifikationsnummer)")]
        public static PersonenKontoInfo Create(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, long nNr, int nSA, string sBezeichnung, string sFORMULAR, string sU_ST_ID, string sSTEUERNR, string sKOST_WERT, int nNZT, int nZKZ, string sSP, int nST, int nMKZ, string sBANKKONTO, string sBLZ, string sBANKKONTO2, string sBLZ2, string sIBAN, string sIBAN2, string sSTRASSE, string sPLZ, string sORT, string sPOSTFACH, string sLAND, string sTEL1, string sTEL2, string sFAX, string sEMAIL, string sKUNDENNR, string sFIRMENBEZ, string sMND_NAME, string sMND_STRASSE, string sMND_PLZ, string sMND_ORT, string sMND_POSTFACH, int nMND_13B, string sMND_RNR_MUSTER, int nMND_EU, int nPROBLEMFLAG, int nUKNR, SysBuVorschlagInfos buchungVorschlagInfos, Sys_Konten_VorschlagInfo kontenVorschlagInfo, int nASK_USER_IF_EMPTY_VORSCHLAG, string sBIC1, string sBIC2, string sWorkflowId, string sWorkflowName, int nEnableWFNotes, int nSEPA, long nALT_BU_KONTO, string sLKZ, string sMND_LKZ, OdbcConnection con)
        {
            // Forwards every argument unchanged and adds an empty sW_IDNR. The extended overload
            // turns null into an empty string as well, so W_IDNR ends up stored as an empty string
            // either way.
            return PersonenKonto.Create(nMandNr, nKanzlei, nFibu, nBetriebNr, nNr, nSA, sBezeichnung, sFORMULAR, sU_ST_ID, sSTEUERNR, sKOST_WERT, nNZT, nZKZ, sSP, nST, nMKZ, sBANKKONTO, sBLZ, sBANKKONTO2, sBLZ2, sIBAN, sIBAN2, sSTRASSE, sPLZ, sORT, sPOSTFACH, sLAND, sTEL1, sTEL2, sFAX, sEMAIL, sKUNDENNR, sFIRMENBEZ, sMND_NAME, sMND_STRASSE, sMND_PLZ, sMND_ORT, sMND_POSTFACH, nMND_13B, sMND_RNR_MUSTER, nMND_EU, nPROBLEMFLAG, nUKNR, buchungVorschlagInfos, kontenVorschlagInfo, nASK_USER_IF_EMPTY_VORSCHLAG, sBIC1, sBIC2, sWorkflowId, sWorkflowName, nEnableWFNotes, nSEPA, nALT_BU_KONTO, sLKZ, sMND_LKZ, "", con);
        }
     
      
      #endregion
      
      /// <summary>
        /// Legt ein neues Personenkonto in der Datenbank an.
        /// </summary>
        #region public static PersonenKontoInfo Create(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr,long nNr ,int nSA, string sBezeichnung, string sFORMULAR, string sU_ST_ID,string sSTEUERNR, string sKOST_WERT, int nNZT, int nZKZ,string sSP,int nST,int nMKZ, string sBANKKONTO, string sBLZ, string sBANKKONTO2, string sBLZ2, string sIBAN, string sIBAN2, string sSTRASSE, string sPLZ, string sORT, string sPOSTFACH, string sLAND, string sTEL1, string sTEL2, string sFAX, string sEMAIL, string sKUNDENNR ,string sFIRMENBEZ ,string sMND_NAME ,string sMND_STRASSE ,string sMND_PLZ ,string sMND_ORT ,string sMND_POSTFACH ,int nMND_13B, string sMND_RNR_MUSTER, int nMND_EU ,int nPROBLEMFLAG ,int nUKNR, SysBuVorschlagInfos buchungVorschlagInfos, Sys_Konten_VorschlagInfo kontenVorschlagInfo , int nASK_USER_IF_EMPTY_VORSCHLAG, string sBIC1, string sBIC2, string sWorkflowId, string sWorkflowName, int nEnableWFNotes, int nSEPA, long nALT_BU_KONTO, string sLKZ, string sMND_LKZ, string sW_IDNR, OdbcConnection con)
        public static PersonenKontoInfo Create(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, long nNr, int nSA, string sBezeichnung, string sFORMULAR, string sU_ST_ID, string sSTEUERNR, string sKOST_WERT, int nNZT, int nZKZ, string sSP, int nST, int nMKZ, string sBANKKONTO, string sBLZ, string sBANKKONTO2, string sBLZ2, string sIBAN, string sIBAN2, string sSTRASSE, string sPLZ, string sORT, string sPOSTFACH, string sLAND, string sTEL1, string sTEL2, string sFAX, string sEMAIL, string sKUNDENNR, string sFIRMENBEZ, string sMND_NAME, string sMND_STRASSE, string sMND_PLZ, string sMND_ORT, string sMND_POSTFACH, int nMND_13B, string sMND_RNR_MUSTER, int nMND_EU, int nPROBLEMFLAG, int nUKNR, SysBuVorschlagInfos buchungVorschlagInfos, Sys_Konten_VorschlagInfo kontenVorschlagInfo, int nASK_USER_IF_EMPTY_VORSCHLAG, string sBIC1, string sBIC2, string sWorkflowId, string sWorkflowName, int nEnableWFNotes, int nSEPA, long nALT_BU_KONTO, string sLKZ, string sMND_LKZ, string sW_IDNR, OdbcConnection con)
            {
            // Same contract as the short Create: the info on success, the info with Error for bad
            // input or an existing key, and null when the insert or a later suggestion step fails.
            var result = new PersonenKontoInfo();
            const string sErrorMsg = "Das Objekt PersonenKontoInfo konnte nicht erzeugt werden.";
            var sPKInfoMsgString = GetPSMsgString(nMandNr, nKanzlei, nFibu, nBetriebNr, nNr, nSA);

            // Validation matches the short overload: connection present, name at most 255
            // characters, SA within 0 to 2; nothing below runs when one of them fails.
            if (con == null)
            {
                result.Error = new CManageError(string.Format("{0} Der Parameter con ist null.", sErrorMsg));
                return result;
            }

            if (!string.IsNullOrEmpty(sBezeichnung) && sBezeichnung.Length > 255)
            {
                result.Error = new CManageError(string.Format("{0} Der Parameter sBezeichnung ist ungültig.", sErrorMsg));
                return result;
            }

            if (nSA < 0 || nSA > 2)
            {
                result.Error = new CManageError(string.Format("{0} Der Parameter nSA ist ungültig.", sErrorMsg));
                return result;
            }

            // Collects column name and value pairs; the insert statement is generated from this
            // list later, so a column is written only if it is added here, and the list order
            // fixes both the column order and the value order.
            var paras = new List<CDbFunctions.SQL_PARA>();

            result.MANDNR = nMandNr;
            paras.Add(new CDbFunctions.SQL_PARA("MANDNR", nMandNr, false));
            result.KANZLEI = nKanzlei;
            paras.Add(new CDbFunctions.SQL_PARA("KANZLEI", nKanzlei, false));
            result.FIBU = nFibu;
            paras.Add(new CDbFunctions.SQL_PARA("FIBU", nFibu, false));
            result.BETRIEBNR = nBetriebNr;
            paras.Add(new CDbFunctions.SQL_PARA("BETRIEBNR", nBetriebNr, false));
            result.NR = nNr;
            paras.Add(new CDbFunctions.SQL_PARA("NR", nNr, false));
            result.SA = nSA;
            paras.Add(new CDbFunctions.SQL_PARA("SA", nSA, false));
            result.BEZEICHNUNG = CHelpFunctions.RemoveInvalidChars(sBezeichnung);
            // String columns whose argument is null are left out of the insert, while integer
            // columns are always added; the result object still receives the null value, so result
            // and stored row can differ for those columns.
            if (sBezeichnung != null)
                paras.Add(new CDbFunctions.SQL_PARA("BEZEICHNUNG", sBezeichnung, false));
            result.FORMULAR = sFORMULAR;
            if (sFORMULAR != null)
                paras.Add(new CDbFunctions.SQL_PARA("FORMULAR", sFORMULAR, false));
            result.U_ST_ID = sU_ST_ID;
            if (sU_ST_ID != null)
                paras.Add(new CDbFunctions.SQL_PARA("U_ST_ID", sU_ST_ID, false));
            result.STEUERNR = sSTEUERNR;
            if (sSTEUERNR != null)
                paras.Add(new CDbFunctions.SQL_PARA("STEUERNR", sSTEUERNR, false));
            result.KOST_WERT = sKOST_WERT;
            if (sKOST_WERT != null)
                paras.Add(new CDbFunctions.SQL_PARA("KOST_WERT", sKOST_WERT, false));
            result.NZT = nNZT;
            paras.Add(new CDbFunctions.SQL_PARA("NZT", nNZT, false));
            result.ZKZ = nZKZ;
            paras.Add(new CDbFunctions.SQL_PARA("ZKZ", nZKZ, false));
            result.SP = sSP;
            if (sSP != null)
                paras.Add(new CDbFunctions.SQL_PARA("SP", sSP, false));
            result.ST = nST;
            paras.Add(new CDbFunctions.SQL_PARA("ST", nST, false));
            result.MKZ = nMKZ;
            paras.Add(new CDbFunctions.SQL_PARA("MKZ", nMKZ, false));
            result.BANKKONTO = sBANKKONTO;
            if (sBANKKONTO != null)
                paras.Add(new CDbFunctions.SQL_PARA("BANKKONTO", sBANKKONTO, false));
            result.BLZ = sBLZ;
            if (sBLZ != null)
                paras.Add(new CDbFunctions.SQL_PARA("BLZ", sBLZ, false));
            result.BANKKONTO2 = sBANKKONTO2;
            if (sBANKKONTO2 != null)
                paras.Add(new CDbFunctions.SQL_PARA("BANKKONTO2", sBANKKONTO2, false));
            result.BLZ2 = sBLZ2;
            if (sBLZ2 != null)
                paras.Add(new CDbFunctions.SQL_PARA("BLZ2", sBLZ2, false));
            result.IBAN = sIBAN;
            if (sIBAN != null)
                paras.Add(new CDbFunctions.SQL_PARA("IBAN", sIBAN, false));
            result.IBAN2 = sIBAN2;
            if (sIBAN2 != null)
                paras.Add(new CDbFunctions.SQL_PARA("IBAN2", sIBAN2, false));
            result.STRASSE = sSTRASSE;
            if (sSTRASSE != null)
                paras.Add(new CDbFunctions.SQL_PARA("STRASSE", sSTRASSE, false));
            #region plz wird auf '0' gesetzt wenn die plz nicht angegeben wurde.
            // Null, empty or whitespace PLZ is stored as '0', e.g. '  ' becomes '0'; unlike the
            // other string columns PLZ is therefore always part of the insert.
            if (string.IsNullOrWhiteSpace(sPLZ))
                sPLZ = "0";
            result.PLZ = sPLZ;
            paras.Add(new CDbFunctions.SQL_PARA("PLZ", sPLZ, false));
            #endregion

            // Wenn LKZ nicht angegeben wurde, dann eben auf leerstring gesetzt
            if (string.IsNullOrWhiteSpace(sLKZ))
                sLKZ = "";
            // LKZ is always in the insert after the replacement above, so a null argument stores
            // an empty string instead of leaving the column out.
            result.LKZ = sLKZ;
            paras.Add(new CDbFunctions.SQL_PARA("LKZ", sLKZ, false));

            #region Wenn MNDLKZ nicht angegeben wurde, dann eben auf leerstring gesetzt
            if (string.IsNullOrWhiteSpace(sMND_LKZ))
                sMND_LKZ = "";
            result.MND_LKZ = sMND_LKZ;
            paras.Add(new CDbFunctions.SQL_PARA("MND_LKZ", sMND_LKZ, false));
            #endregion

            result.ORT = sORT;
            if (sORT != null)
                paras.Add(new CDbFunctions.SQL_PARA("ORT", sORT, false));
            result.POSTFACH = sPOSTFACH;
            if (sPOSTFACH != null)
                paras.Add(new CDbFunctions.SQL_PARA("POSTFACH", sPOSTFACH, false));
            result.LAND = sLAND;

            if (sLAND != null)
                paras.Add(new CDbFunctions.SQL_PARA("LAND", sLAND, false));
            result.TEL1 = sTEL1;
            if (sTEL1 != null)
                paras.Add(new CDbFunctions.SQL_PARA("TEL1", sTEL1, false));
            result.TEL2 = sTEL2;
            if (sTEL2 != null)
                paras.Add(new CDbFunctions.SQL_PARA("TEL2", sTEL2, false));
            result.FAX = sFAX;
            if (sFAX != null)
                paras.Add(new CDbFunctions.SQL_PARA("FAX", sFAX, false));
            result.EMAIL = sEMAIL;
            if (sEMAIL != null)
                paras.Add(new CDbFunctions.SQL_PARA("EMAIL", sEMAIL, false));
            result.KUNDENNR = sKUNDENNR;
            if (sKUNDENNR != null)
                paras.Add(new CDbFunctions.SQL_PARA("KUNDENNR", sKUNDENNR, false));
            result.FIRMENBEZ = sFIRMENBEZ;
            if (sFIRMENBEZ != null)
                paras.Add(new CDbFunctions.SQL_PARA("FIRMENBEZ", sFIRMENBEZ, false));
            result.MND_NAME = sMND_NAME;
            if (sMND_NAME != null)
                paras.Add(new CDbFunctions.SQL_PARA("MND_NAME", sMND_NAME, false));
            result.MND_STRASSE = sMND_STRASSE;
            if (sMND_STRASSE != null)
                paras.Add(new CDbFunctions.SQL_PARA("MND_STRASSE", sMND_STRASSE, false));
            result.MND_PLZ = sMND_PLZ;
            // Like the optional columns above, MND_PLZ is skipped when it is null.
            if (sMND_PLZ != null)
                paras.Add(new CDbFunctions.SQL_PARA("MND_PLZ", sMND_PLZ, false));
            result.MND_ORT = sMND_ORT;
            if (sMND_ORT != null)
                paras.Add(new CDbFunctions.SQL_PARA("MND_ORT", sMND_ORT, false));
            result.MND_POSTFACH = sMND_POSTFACH;
            if (sMND_POSTFACH != null)
                paras.Add(new CDbFunctions.SQL_PARA("MND_POSTFACH", sMND_POSTFACH, false));
            result.MND_13B = nMND_13B;
            paras.Add(new CDbFunctions.SQL_PARA("MND_13B", nMND_13B, false));
            result.MND_RNR_MUSTER = sMND_RNR_MUSTER;
            if (sMND_RNR_MUSTER != null)
                paras.Add(new CDbFunctions.SQL_PARA("MND_RNR_MUSTER", sMND_RNR_MUSTER, false));
            result.MND_EU = nMND_EU;
            paras.Add(new CDbFunctions.SQL_PARA("MND_EU", nMND_EU, false));
            result.PROBLEMFLAG = nPROBLEMFLAG;
            paras.Add(new CDbFunctions.SQL_PARA("PROBLEMFLAG", nPROBLEMFLAG, false));
            result.UKNR = nUKNR;
            paras.Add(new CDbFunctions.SQL_PARA("UKNR", nUKNR, false));
            result.BIC1 = sBIC1;
            if (sBIC1 != null)
                paras.Add(new CDbFunctions.SQL_PARA("BIC1", sBIC1, false));
            result.BIC2 = sBIC2;
            if (sBIC2 != null)
                paras.Add(new CDbFunctions.SQL_PARA("BIC2", sBIC2, false));
            // The workflow id is kept on the result only; the insert writes just the name to the
            // WORKFLOW column, and the reader helpers later derive the id again from that name.
            result.WORKFLOWId = sWorkflowId;
            result.WORKFLOWNAME = sWorkflowName;
            if (sWorkflowName != null)
                paras.Add(new CDbFunctions.SQL_PARA("WORKFLOW", sWorkflowName, false));
            result.ENABLE_WFNOTES = nEnableWFNotes;
            paras.Add(new CDbFunctions.SQL_PARA("ENABLE_WFNOTES", nEnableWFNotes, false));
            result.SEPA = nSEPA;
            paras.Add(new CDbFunctions.SQL_PARA("SEPA", nSEPA, false));
            result.ALT_BU_KONTO = nALT_BU_KONTO;
            paras.Add(new CDbFunctions.SQL_PARA("ALT_BU_KONTO", nALT_BU_KONTO, false));


            // One UID links the row to both kinds of suggestion. The account suggestion's UID
            // wins; the booking list's UID is used only when the first is missing or empty.
            // Example: kontenVorschlagInfo.UID 'A' with buchungVorschlagInfos.UID 'B' stores 'A';
            // a null account suggestion with 'B' stores 'B'; neither leaves VORSCHLAG_UID out of
            // the insert.
            string uid = "";

            if (kontenVorschlagInfo != null)
            {
                result.KontenVorschlag = kontenVorschlagInfo;
                uid = kontenVorschlagInfo.UID;
            }

            if (buchungVorschlagInfos != null)
            {
                result.KontenVorschlaege = buchungVorschlagInfos;
                if (string.IsNullOrEmpty(uid))
                {
                    uid = buchungVorschlagInfos.UID;
                }
            }

            if (!string.IsNullOrEmpty(uid))
            {
                paras.Add(new CDbFunctions.SQL_PARA("VORSCHLAG_UID", uid, false));
            }

            // The caller's value is stored as given here, unlike the short overload, which always
            // writes 1.
            result.ASK_USER_IF_EMPTY_VORSCHLAG = nASK_USER_IF_EMPTY_VORSCHLAG;
            paras.Add(new CDbFunctions.SQL_PARA("ASK_USER_IF_EMPTY_VORSCHLAG", nASK_USER_IF_EMPTY_VORSCHLAG, false));

            // KI_ENABLED is written as 1 and MINUS_GUTSCHRIFT as 0 on every insert through this
            // overload; the caller has no argument for either.
            result.KI_ENABLED = true;
            paras.Add(new CDbFunctions.SQL_PARA("KI_ENABLED", 1, false));
            
            result.MINUS_GUTSCHRIFT = 0;
            paras.Add(new CDbFunctions.SQL_PARA("MINUS_GUTSCHRIFT", result.MINUS_GUTSCHRIFT, false));
            // Null W_IDNR becomes an empty string before it is stored, so result and row both hold
            // an empty string rather than null.
            result.W_IDNR = sW_IDNR ?? "";
            paras.Add(new CDbFunctions.SQL_PARA("W_IDNR", result.W_IDNR, false));

            #region prüfen, ob das Personenkonto schon exisitert
            // The same duplicate check as the short Create runs only after the parameter list is
            // built; a count of 1 stops the insert and returns the 'existiert schon' message.
            OdbcCommand sqlCmd = null;
            string sSqlcmd = "select count(MANDNR) from LIEFERANTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? and  SA=?";
            try
            {
                if (con.State != ConnectionState.Open)
                    con.Open();
                sqlCmd = new OdbcCommand(sSqlcmd, con);
                sqlCmd.Parameters.AddWithValue("", result.MANDNR);
                sqlCmd.Parameters.AddWithValue("", result.KANZLEI);
                sqlCmd.Parameters.AddWithValue("", result.FIBU);
                sqlCmd.Parameters.AddWithValue("", result.BETRIEBNR);
                sqlCmd.Parameters.AddWithValue("", result.NR);
                sqlCmd.Parameters.AddWithValue("", result.SA);

                object scalar = sqlCmd.ExecuteScalar();
                int nCount = -1;
                if (scalar == null || !Int32.TryParse(scalar.ToString(), out nCount) || nCount == 1)
                {
                    result.Error = new CManageError();
                    if (nCount == 1)
                    {
                        result.Error.ErrorMsg = string.Format("Das Personenkonto [{0}] existiert schon.", sPKInfoMsgString);
                    }
                    else
                    {
                        result.Error.ErrorMsg = sErrorMsg;
                    }
                }
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(string.Format("{0}{1}{2}", sErrorMsg, Environment.NewLine, ex.Message));
            }
            #endregion

            // Everything below runs only when the key was free and the check query worked.
            if (result.Error == null)
            {
                try
                {
                    // The statement is built from the list: names joined by ', ' and one ? per
                    // entry. Example: entries MANDNR, KANZLEI, NR give 'insert into LIEFERANTEN
                    // (MANDNR, KANZLEI, NR) values (?, ?, ?)'. The values are then added in the
                    // same list order, which keeps each marker aligned with its column.
                    string paraNamen = string.Join(", ", paras.Select(f => f.Name).ToArray());
                    string paraStrings = string.Join(", ", Enumerable.Repeat('?', paras.Count).ToArray());
                    sSqlcmd = string.Format("insert into LIEFERANTEN ({0}) values ({1})", paraNamen, paraStrings);
                    sqlCmd = new OdbcCommand(sSqlcmd, con);

                    foreach (var f in paras)
                    {
                        sqlCmd.Parameters.AddWithValue("", f.Wert);
                    }

                    // The account row is written first; both suggestion steps below depend on it
                    // already being there.
                    sqlCmd.ExecuteNonQuery();

                    // The booking list goes to SysBuVorschlag.Update after the row exists, and the
                    // result of that call is not checked.
                    if (buchungVorschlagInfos != null)
                    {
                        SysBuVorschlag.Update(buchungVorschlagInfos, con);
                    }

                    if (kontenVorschlagInfo != null)
                    {
                        // Creating the account suggestion returns an info; a null return or one
                        // carrying an Error counts as failure and triggers the removal of the row
                        // just inserted.
                        Sys_Konten_VorschlagInfo kvInfo = Sys_Konten_Vorschlag.Create(kontenVorschlagInfo, con);
                        if (kvInfo == null || kvInfo.Error != null)
                        {
                            // The account row would point to a suggestion that does not exist.
                            sqlCmd = new OdbcCommand("delete from LIEFERANTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? and  SA=?", con);
                            sqlCmd.Parameters.AddWithValue("", result.MANDNR);
                            sqlCmd.Parameters.AddWithValue("", result.KANZLEI);
                            sqlCmd.Parameters.AddWithValue("", result.FIBU);
                            sqlCmd.Parameters.AddWithValue("", result.BETRIEBNR);
                            sqlCmd.Parameters.AddWithValue("", result.NR);
                            sqlCmd.Parameters.AddWithValue("", result.SA);
                            sqlCmd.ExecuteNonQuery();
                            // Returning null after the delete gives callers the same outcome as a
                            // failed insert.
                            return null;
                        }
                    }
                }
                catch (Exception)
                {
                    // Exceptions from the insert, the booking-list update, the suggestion create
                    // or the compensating delete all end here as null; when a later step throws,
                    // the inserted row stays in the table.
                    return null;
                }
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Speichert die Personenkontoinformationen entsprechend des Parameters <paramref name="nSA"/>
        /// </summary>
        /// <param name="nSA">
        ///     <para>Fällt die Auswahl auf <see cref=" -1"/> dann werden die Debitoren- und Kreditorenkonten gesucht.</para>
        ///     <para>Fällt die Auswahl auf <see cref="0"/> dann werden die Kreditorenkonten gesucht.</para>
        ///     <para>Fällt die Auswahl auf <see cref="1"/> dann werden die Debitorikonten gesucht.</para>
        ///     <para>Fällt die Auswahl auf <see cref="2"/> dann werden die Auftragskonten gesucht.</para>
        /// </param>
        /// <param name="bWithKontoVorschlag"></param>
        /// <param name="sFilter">Ein Filter für die Abfrage.</param>
        /// <param name="odbcCon"></param>
        /// <returns></returns>
        public static PersonenKontoKI_Bulk GetByMandantWithSAandKIInfo(int nMandNr, int nFibu, int nKanzlei, int nBetriebNr, int nSA, bool bWithKontovorschlag, string sFilter, OdbcConnection odbcCon)
        {
            // Returns the bulk result from GetByQueryKI_Cmd unchanged on success; with no matching
            // rows both Result and Error stay null, so callers must handle a null Result without
            // an error.
            var result = new PersonenKontoKI_Bulk();

            if (odbcCon == null)
            {
                result.Error = new CManageError("Der Parameter 'odbcCon' darf nicht null sein.");
                return result;
            }
            try
            {
                // Opens the caller's connection when needed; the connection stays open after the
                // call.
                if (odbcCon.State != ConnectionState.Open) odbcCon.Open();
                #region Filter String
                string sFilterAdditionSQL = "";
                var filterParas = new List<object>();
                // The filter always matches BEZEICHNUNG through a LIKE parameter with % on both
                // sides, and also matches NR when the text parses as Int32. Example: '123' gives '
                // and ( BEZEICHNUNG like(?)   or NR like('%123%') )' with parameter '%123%';
                // 'Meier' gives only the BEZEICHNUNG part.
                if (!string.IsNullOrEmpty(sFilter))
                {
                    string sFilterNrAddition = "";
                    int nNr;
                    // The NR part is written into the SQL text itself, not bound as a parameter,
                    // and is added only for text that Int32.TryParse accepts.
                    if (Int32.TryParse(sFilter, out nNr))
                    {
                        // With nSA 2 the query joins a subquery that also has an NR column, so NR
                        // must be prefixed with the alias l or the database cannot tell which NR
                        // is meant.
                        if (nSA == 2)
                        {
                            sFilterNrAddition = string.Format(" or l.NR like('%{0}%')", sFilter);
                        }
                        else
                        {
                            sFilterNrAddition = string.Format(" or NR like('%{0}%')", sFilter);
                        }
                    }

                    sFilterAdditionSQL = string.Format(" and ( BEZEICHNUNG like(?)  {0} )", sFilterNrAddition);
                    filterParas.Add(string.Format("%{0}%", sFilter));
                }
                #endregion
                // -1 leaves SA unrestricted and returns all account kinds; any other value is
                // written into the text, e.g. 1 gives 'and SA = 1'.
                string sAdditionSql = nSA != -1 ? string.Format("and SA = {0}", nSA) : "";
                // Key values are formatted straight into the SQL text; only the filter pattern
                // travels as a parameter. Rows come sorted by SA and then NR.
                var sSqlcmd = string.Format(@"select 
MANDNR,KANZLEI,FIBU,BETRIEBNR,
NR,SA,BEZEICHNUNG,KONTO,FORMULAR,U_ST_ID,STEUERNR
,KOST_1,KOST_2,KOST_WERT,NZT,ZKZ,SP,ST,MKZ,BANKKONTO
,BLZ,BANKKONTO2,BLZ2,IBAN,IBAN2,STRASSE,PLZ,ORT,POSTFACH
,LAND,TEL1,TEL2,FAX,EMAIL,KUNDENNR,FIRMENBEZ,MND_NAME,MND_STRASSE
,MND_PLZ,MND_ORT,MND_POSTFACH,MND_13B,MND_RNR_MUSTER,MND_EU,PROBLEMFLAG,UKNR, VORSCHLAG_UID, ASK_USER_IF_EMPTY_VORSCHLAG, BIC1, BIC2, WORKFLOW, ENABLE_WFNOTES, SEPA,ALT_BU_KONTO, LKZ, MND_LKZ, KI_ENABLED, MINUS_GUTSCHRIFT, W_IDNR
 from LIEFERANTEN where MANDNR={0} and FIBU={1} and KANZLEI={2} and BETRIEBNR={3} {4} {5}
order by SA, NR
", nMandNr, nFibu, nKanzlei, nBetriebNr, sAdditionSql, sFilterAdditionSQL);

                // For order accounts the query is replaced: all LIEFERANTEN columns plus
                // HAS_LEARNINGDATA, which is 1 when SYS_KI_TAGS holds the account's NR for the
                // given MANDNR, BETRIEBNR, KANZLEI and FIBU and 0 otherwise. The subquery is
                // distinct on NR, so the left join adds no duplicate account rows.
                if (nSA == 2)
                {
                    string hasLearningInfoSql = "(case when(skit.NR is not null) THEN 1 else 0 end) as HAS_LEARNINGDATA";
                    // Placeholders {1} to {4} fill the subquery in the order MANDNR, BETRIEBNR,
                    // KANZLEI, FIBU, matching the argument order nMandNr, nBetriebNr, nKanzlei,
                    // nFibu; {5} to {8} fill the outer WHERE in the order MANDNR, KANZLEI, FIBU,
                    // BETRIEBNR.
                    sSqlcmd = string.Format(@"select l.*, {0}
from LIEFERANTEN l
left join (select distinct NR
            from SYS_KI_TAGS
            where  MANDNR = {1} and BETRIEBNR = {2} and KANZLEI = {3} and FIBU = {4}) 
            as skit
on(l.NR = skit.NR)
where l.MANDNR = {5} and l.KANZLEI = {6} and l.FIBU = {7} and l.BETRIEBNR = {8} {9} {10}
order by l.SA, l.NR",
                    hasLearningInfoSql, nMandNr						
						, nBetriebNr						
						, nKanzlei
                        , nFibu
                        , nMandNr
						, nKanzlei
						, nFibu
						, nBetriebNr						
						, sAdditionSql, sFilterAdditionSQL);
                }
                // The filter pattern, when present, is the only ODBC parameter, matching the
                // single ? in the filter part; without a filter the array is empty.
                var data = GetByQueryKI_Cmd(odbcCon, sSqlcmd, bWithKontovorschlag, filterParas.ToArray());
                // Entweder ist das Array nicht null oder der Fehler muss behandelt werden
                if (data != null)
                {
                    if (data.Error == null)
                    {
                        return data;
                    }
                    // A helper error is wrapped into this method's own empty result, with the
                    // helper's message after a newline.
                    result.Error = new CManageError(string.Format("PersonenKontoInfo konnte nicht erstellt werden. {0}{1}", Environment.NewLine, data.Error.ErrorMsg));
                    return result;
                }
                result.Error = null;
                result.Result = null;
            }
            catch (Exception ex)
            {
                // Exceptions thrown while building the query or from the workflow lookup in the
                // helper, which runs outside the helper's try, are reported here instead of
                // propagating.
                result.Error = new CManageError(string.Format("PersonenKontoInfo kann nicht erstellt werden. {0}{1}", Environment.NewLine, ex.Message));
            }

            return result;
        }
        /// <summary>
        /// Speichert die Personenkontoinformationen.
        /// </summary>
        /// <param name="sSqlcmd"></param>
        /// <param name="bWithLief_Konten"></param>
        /// <returns></returns>
        private static PersonenKontoKI_Bulk GetByQueryKI_Cmd(OdbcConnection con, string sSqlcmd, bool bWithLief_Konten, params object[] sqlParas)
        {
            // Runs the query, maps each row through SetObjectFromReader, optionally replaces each
            // row's booking-list placeholder with the stored list, then sets WORKFLOWId per row. A
            // failed list load marks only that row; other failures come back in Error with Result
            // left unset.
            var result = new PersonenKontoKI_Bulk();

            if (con == null)
            {
                result.Error = new CManageError("Der Parameter con ist null.");
            }
            OdbcDataReader dr = null;
            try
            {
                if (con.State != ConnectionState.Open) con.Open();
                var sqlCmd = new OdbcCommand(sSqlcmd, con);
                // The values are bound in array order to the ? markers of the statement, so
                // callers must pass them in the order the markers appear.
                if (sqlParas != null)
                {
                    foreach (var para in sqlParas)
                    {
                        sqlCmd.Parameters.AddWithValue("", para);
                    }
                }
                dr = sqlCmd.ExecuteReader();
                var dtDaten = new List<PersonenKontoKI>();
                // The column names of this result set decide which properties SetObjectFromReader
                // fills, so the same mapper serves the explicit column lists and the l.* query
                // with HAS_LEARNINGDATA.
                var columnsDict = new Dictionary<string, int>();
                for (int i = 0; i < dr.VisibleFieldCount; i++)
                {
                    columnsDict.Add(dr.GetName(i), i);
                }
                while (dr.Read())
                {
                    PersonenKontoKI obj = SetObjectFromReader(dr, columnsDict);
                    dtDaten.Add(obj);
                }
                // The reader is closed here, before the follow-up lookups below, which run further
                // commands on the same connection.
                dr.Close();

                if (dtDaten.Count > 0)
                {
                    if (bWithLief_Konten)
                    {
                        foreach (var tmpPersKonto in dtDaten)
                        {
                            if (tmpPersKonto != null)
                            {
                                // SetObjectFromReader leaves a placeholder holding only the UID;
                                // here the stored booking list, loaded by that UID, takes its
                                // place.
                                if (!string.IsNullOrEmpty(tmpPersKonto.KontenVorschlaege.UID))
                                {
                                    SysBuVorschlagInfos tmpKontenVorschlag = SysBuVorschlag.GetByID(tmpPersKonto.KontenVorschlaege.UID, con, out CManageError errorKontenVorschlag);
                                    if (tmpKontenVorschlag != null && errorKontenVorschlag == null)
                                    {
                                        tmpPersKonto.KontenVorschlaege = tmpKontenVorschlag;
                                    }
                                    else
                                    {
                                        // On failure the row keeps its placeholder and gets an
                                        // Error that starts with sErrorMsgByLoadKontenvorschlag;
                                        // the remaining rows are processed and returned as usual.
                                        var sErrMsg = errorKontenVorschlag.ErrorMsg;
                                        // Da ist im Array Kontenvorschläge ein Fehler aufgetreten und muss behandelt werden!!!
                                        string sTmpMsg = string.Format("{0} {1}{2}", sErrorMsgByLoadKontenvorschlag, Environment.NewLine, sErrMsg);
                                        tmpPersKonto.Error = new CManageError(sTmpMsg);
                                    }
                                }
                            }
                        }
                    }

                    // Result is set only when at least one row was read, so a query with no rows
                    // leaves it null and Error null.
                    result.Result = dtDaten.ToArray();
                }
            }
            catch (Exception ex)
            {
                // Any failure discards the rows read so far and returns before the workflow
                // lookup; the finally block still closes the reader if it was left open.
                result.Error = new CManageError(string.Format("PersonenKontoInfos konnte nicht erstellt werden.{0}{1}", Environment.NewLine, ex.Message));
                return result;
            }
            finally
            {
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }
            }
            // Workflowsymbolik
            if (result != null && result.Result != null)
            {
                foreach (var tmpKont in result.Result)
                {
                    tmpKont.WORKFLOWId = GetLastRevisionIdFromName(tmpKont.WORKFLOWNAME, con);
                }
            }
            return result;
        }
        /// <summary>
        /// Speichert die Personenkontoinformationen (entspricht LIEFERANTEN
        /// Tabelle in UAM Mandantendatenbank: 
        ///     - nSA == null Alle Personenkonten
        ///     - nSA == 0 Kreditorenkonten
        ///     - nSA == 1 Debitoren
        ///     - nSA == 2 Auftragskonten
        /// </summary>
        /// <param name="bWithKontoVorschlag"></param>
        /// <param name="sFilter"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static PersonenKontoInfos GetByMandantWithSA(int nMandNr, int nFibu, int nKanzlei, int nBetriebNr, int nSA, bool bWithKontovorschlag, string sFilter ,OdbcConnection odbcCon)
        {
            // Same query building as GetByMandantWithSAandKIInfo, but the rows go through
            // GetByQuery into PersonenKontoInfos, which can also load account suggestions and
            // booking lists when bWithKontovorschlag is set.
            var result = new PersonenKontoInfos();

            if (odbcCon == null)
            {
                result.Error = new CManageError("Der Parameter 'odbcCon' darf nicht null sein.");
                return result;
            }
            try
            {
                if (odbcCon.State != ConnectionState.Open) odbcCon.Open();
                #region Filter String
                string sFilterAdditionSQL = "";
                var filterParas = new List<object>();
                if (!string.IsNullOrEmpty(sFilter))
                {
                    string sFilterNrAddition = "";
                    int nNr;
                    if (Int32.TryParse(sFilter, out nNr))
                    {
                        // As in the KI variant, the alias is needed only when nSA 2 switches to
                        // the joined query below.
                        if (nSA == 2)
                        {
                            sFilterNrAddition = string.Format(" or l.NR like('%{0}%')", sFilter);
                        }
                        else
                        {
                            sFilterNrAddition = string.Format(" or NR like('%{0}%')", sFilter);
                        }
                    }

                    sFilterAdditionSQL = string.Format(" and ( BEZEICHNUNG like(?)  {0} )", sFilterNrAddition);
                    filterParas.Add(string.Format("%{0}%", sFilter));
                }
                #endregion
                // -1 means all SA values; 0, 1 and 2 restrict the list to one account kind.
                string sAdditionSql = nSA != -1 ? string.Format("and SA = {0}", nSA) : "";
                var sSqlcmd = string.Format(@"select 
MANDNR,KANZLEI,FIBU,BETRIEBNR,
NR,SA,BEZEICHNUNG,KONTO,FORMULAR,U_ST_ID,STEUERNR
,KOST_1,KOST_2,KOST_WERT,NZT,ZKZ,SP,ST,MKZ,BANKKONTO
,BLZ,BANKKONTO2,BLZ2,IBAN,IBAN2,STRASSE,PLZ,ORT,POSTFACH
,LAND,TEL1,TEL2,FAX,EMAIL,KUNDENNR,FIRMENBEZ,MND_NAME,MND_STRASSE
,MND_PLZ,MND_ORT,MND_POSTFACH,MND_13B,MND_RNR_MUSTER,MND_EU,PROBLEMFLAG,UKNR, VORSCHLAG_UID, ASK_USER_IF_EMPTY_VORSCHLAG, BIC1, BIC2, WORKFLOW, ENABLE_WFNOTES, SEPA,ALT_BU_KONTO, LKZ, MND_LKZ, KI_ENABLED, MINUS_GUTSCHRIFT, W_IDNR
 from LIEFERANTEN where MANDNR={0} and FIBU={1} and KANZLEI={2} and BETRIEBNR={3} {4} {5}
order by SA, NR
", nMandNr, nFibu, nKanzlei, nBetriebNr, sAdditionSql, sFilterAdditionSQL);

                if (nSA == 2)
                {
                    // Here the join matches all five key columns. The subquery is distinct per
                    // account, so an account with several tagged documents appears only once.
                    string hasLearningInfoSql = "(case when(skit.NR is not null) THEN 1 else 0 end) as HAS_LEARNINGDATA";
                    sSqlcmd = string.Format(@"select l.*, {0}  
from LIEFERANTEN l
left  join (select distinct MANDNR, KANZLEI, FIBU, BETRIEBNR, NR 
            from SYS_KI_TAGS 
            where  MANDNR = {1} and KANZLEI = {2} and FIBU = {3} and BETRIEBNR = {4} ) 
            as skit
on (l.MANDNR = skit.MANDNR and l.KANZLEI = skit.KANZLEI and l.FIBU = skit.FIBU and l.BETRIEBNR = skit.BETRIEBNR and l.NR = skit.NR)
where l.MANDNR = {5} and l.KANZLEI = {6} and l.FIBU = {7} and l.BETRIEBNR = {8} {9} {10}
order by l.SA, l.NR",
                    hasLearningInfoSql
						, nMandNr						
						, nKanzlei
						, nFibu
						, nBetriebNr
						, nMandNr						
						, nKanzlei
						, nFibu
						, nBetriebNr
						, sAdditionSql						
						, sFilterAdditionSQL);
                }
                // bWithKontovorschlag becomes GetByQuery's bWithLief_Konten switch; the filter
                // pattern is the only bound parameter.
                var data = GetByQuery(odbcCon, sSqlcmd, bWithKontovorschlag, filterParas.ToArray());
                // Entweder ist das Array nicht null oder der Fehler muss behandelt werden
                if (data != null)
                {
                    if (data.Error == null)
                    {
                        return data;
                    }
                    result.Error = new CManageError(string.Format("PersonenKontoInfo konnte nicht erstellt werden. {0}{1}", Environment.NewLine, data.Error.ErrorMsg));
                    return result;
                }
                // Reached only when GetByQuery returns null; both fields are set to null
                // explicitly.
                result.Error = null;
                result.Result = null;
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(string.Format("PersonenKontoInfo kann nicht erstellt werden. {0}{1}", Environment.NewLine, ex.Message));
            }

            return result;
        }
        /// <summary>
        /// Speichert die Personenkontoinformationen (entspricht LIEFERANTEN
        /// Tabelle in UAM Mandantendatenbank) - Kreditorenkonten = 0, Debitoren = 1
        /// </summary>
        /// <param name="bWithKontoVorschlag"></param>
        /// <param name="sFilter"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static PersonenKontoInfos GetByMandant(int nMandNr, int nFibu, OdbcConnection con, bool bWithKontoVorschlag)
        {
            // An empty filter adds no BEZEICHNUNG or NR restriction, so every row of the mandant
            // and FIBU is returned.
            return GetByMandant(nMandNr, nFibu, con, bWithKontoVorschlag, "");
        }

        public static PersonenKontoInfos GetByMandant(int nMandNr, int nFibu, OdbcConnection con, bool bWithKontoVorschlag, string sFilter)
        {
            // The scope is MANDNR and FIBU only, so rows of every KANZLEI, BETRIEBNR and SA come
            // back, in no defined order. Returns null when no row exists and an Error on failure.
            var result = new PersonenKontoInfos();

            if (con == null)
            {
                result.Error = new CManageError("Der Parameter con ist null.");
                return result;
            }
            try
            {
                if (con.State != ConnectionState.Open) con.Open();
                // The count query runs first so that an empty mandant returns null without
                // building and running the full select.
                var sSqlcmd = "select count(MANDNR) from LIEFERANTEN where MANDNR =?  and FIBU =?";
                var sqlCmd = new OdbcCommand(sSqlcmd, con);
                sqlCmd.Parameters.AddWithValue("", nMandNr);
                sqlCmd.Parameters.AddWithValue("", nFibu);

                object scalar = sqlCmd.ExecuteScalar();
                int nCount = -1;
                if (scalar == null || !Int32.TryParse(scalar.ToString(), out nCount) || nCount == 0)
                {
                    result.Error = new CManageError();
                    if (nCount == 0)
                    {
                        // Zero rows returns null rather than an empty container, so callers must
                        // check for null before reading Error or Result.
                        return null;
                    }
                    else
                    {
                        result.Error.ErrorMsg = "PersonenKontoInfo kann nicht erstellt werden.";
                    }
                }

                if (result.Error == null)
                {
                    #region Filter String
                    string sFilterAddition = "";
                    var filterParas = new List<object>();
                    if (!string.IsNullOrEmpty(sFilter))
                    {
                        string sFilterNrAddition = "";
                        int nNr;
                        // The query below has no join, so NR needs no alias here, unlike the nSA 2
                        // case in the methods above.
                        if (Int32.TryParse(sFilter, out nNr))
                        {
                            sFilterNrAddition = string.Format(" or NR like('%{0}%')", sFilter);
                        }

                        sFilterAddition = string.Format(" and ( BEZEICHNUNG like(?)  {0} )", sFilterNrAddition);
                        filterParas.Add(string.Format("%{0}%", sFilter));
                    }
                    #endregion
                    sSqlcmd = string.Format(@"select 
    MANDNR,KANZLEI,FIBU,BETRIEBNR,
    NR,SA,BEZEICHNUNG,KONTO,FORMULAR,U_ST_ID,STEUERNR
    ,KOST_1,KOST_2,KOST_WERT,NZT,ZKZ,SP,ST,MKZ,BANKKONTO
    ,BLZ,BANKKONTO2,BLZ2,IBAN,IBAN2,STRASSE,PLZ,ORT,POSTFACH
    ,LAND,TEL1,TEL2,FAX,EMAIL,KUNDENNR,FIRMENBEZ,MND_NAME,MND_STRASSE
    ,MND_PLZ,MND_ORT,MND_POSTFACH,MND_13B,MND_RNR_MUSTER,MND_EU,PROBLEMFLAG,UKNR, VORSCHLAG_UID, ASK_USER_IF_EMPTY_VORSCHLAG, BIC1, BIC2, WORKFLOW, ENABLE_WFNOTES, SEPA,ALT_BU_KONTO, LKZ, MND_LKZ, KI_ENABLED, MINUS_GUTSCHRIFT, W_IDNR
from LIEFERANTEN where MANDNR ={0} and FIBU ={1} {2}", nMandNr, nFibu, sFilterAddition);

                    // GetByQuery returns a result object on every path, so Error can be read
                    // directly here.
                    var data = GetByQuery(con, sSqlcmd, bWithKontoVorschlag, filterParas.ToArray());
                    // Entweder ist das Array nicht null oder der Fehler muss behandelt werden
                    if (data.Error == null)
                    {
                        return data;
                    }
                    result.Error = new CManageError(string.Format("PersonenKontoInfo konnte nicht erstellt werden. {0}{1}", Environment.NewLine, data.Error.ErrorMsg));
                    return result;
                }
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(string.Format("PersonenKontoInfo kann nicht erstellt werden. {0}{1}", Environment.NewLine, ex.Message));
            }

            return result;
        }

        /// <summary>
        /// Speichert die Personenkontoinformationen
        /// </summary>
        /// <param name="nMandNr"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="nFibu"></param>
        /// <param name="nBetriebNr"></param>
        /// <param name="nNr"></param>
        /// <param name="odbcCon"></param>
        /// <returns></returns>
        public static PersonenKontoInfo GetByPrimary(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, long nNr, OdbcConnection odbcCon)
        {
            // Looks up by five key parts without SA, using SELECT *, so every column of
            // LIEFERANTEN reaches SetObjectFromReader. Suggestions are not loaded. With rows for
            // the same NR under several SA values, the first row returned wins, since the query
            // has no order by.
            var res = new PersonenKontoInfo();
            try
            {
                if (odbcCon.State != ConnectionState.Open) odbcCon.Open();
                var sqlCmd = string.Format(@"SELECT * FROM LIEFERANTEN WHERE MANDNR={0} AND KANZLEI={1} AND FIBU={2} AND BETRIEBNR={3} AND NR={4}", nMandNr, nKanzlei, nFibu, nBetriebNr, nNr);
                var lstPersKonten = GetByQuery(odbcCon, sqlCmd, false);
                if (lstPersKonten.Error == null)
                {
                    // The first mapped row becomes the result; SA can differ from what the caller
                    // expects because it is not part of the lookup.
                    res = lstPersKonten.Result[0];
                }
                else
                {
                    res.Error = new CManageError(string.Format("PersonenKontoInfo konnte nicht erstellt werden. {0}{1}", Environment.NewLine, lstPersKonten.Error.ErrorMsg));
                    return res;
                }
            }
            catch (Exception ex)
            {
                // Unlike the other methods, the message carries ex.ToString(), so the exception
                // type and stack trace are included.
                res.Error = new CManageError(string.Format("PersonenKontoInfo konnte nicht erstellt werden. {0}{1}", Environment.NewLine, ex.ToString()));
                return res;
            }
            return res;
        }
        /// <summary>
        /// Speichert eine Personenkontoinformationen
        /// </summary>
        /// <param name="nMandNr"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="nFibu"></param>
        /// <param name="nBetriebNr"></param>
        /// <param name="nNr"></param>
        /// <param name="nSA"></param>
        /// <param name="con"></param>
        /// <param name="bWithKontoVorschlag"></param>
        /// <returns></returns>
        public static PersonenKontoInfo GetById(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, long nNr, int nSA, OdbcConnection con, bool bWithKontoVorschlag)
        {
            // Returns null when the key does not exist, an info with Error when the check or the
            // read fails, otherwise the single matching row. Update, UpdateNewGen, Delete and
            // GetKontoBez rely on that null to mean 'not found'.
            var result = new PersonenKontoInfo();

            if (con == null)
            {
                result.Error = new CManageError("Der Parameter con ist null.");
                return result;
            }
            try
            {
                if (con.State != ConnectionState.Open) con.Open();

                string sSqlcmd = "select count(MANDNR) from LIEFERANTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? and  SA=?";
                var sqlCmd = new OdbcCommand(sSqlcmd, con);
                sqlCmd.Parameters.AddWithValue("", nMandNr);
                sqlCmd.Parameters.AddWithValue("", nKanzlei);
                sqlCmd.Parameters.AddWithValue("", nFibu);
                sqlCmd.Parameters.AddWithValue("", nBetriebNr);
                sqlCmd.Parameters.AddWithValue("", nNr);
                sqlCmd.Parameters.AddWithValue("", nSA);

                object scalar = sqlCmd.ExecuteScalar();
                int nCount = -1;
                // Count 0 returns null; a missing or unparsable count becomes an error. Any count
                // of at least 1 goes on to the read.
                if (scalar == null || !Int32.TryParse(scalar.ToString(), out nCount) || nCount == 0)
                {
                    result.Error = new CManageError();
                    if (nCount == 0)
                    {
                        return null;
                    }
                    else
                    {
                        result.Error.ErrorMsg = "PersonenKontoInfo kann nicht erstellt werden.";
                    }
                }

                if (result.Error == null)
                {
                    sSqlcmd = string.Format(@"select 
    MANDNR,KANZLEI,FIBU,BETRIEBNR,
    NR,SA,BEZEICHNUNG,KONTO,FORMULAR,U_ST_ID,STEUERNR
    ,KOST_1,KOST_2,KOST_WERT,NZT,ZKZ,SP,ST,MKZ,BANKKONTO
    ,BLZ,BANKKONTO2,BLZ2,IBAN,IBAN2,STRASSE,PLZ,ORT,POSTFACH
    ,LAND,TEL1,TEL2,FAX,EMAIL,KUNDENNR,FIRMENBEZ,MND_NAME,MND_STRASSE
    ,MND_PLZ,MND_ORT,MND_POSTFACH,MND_13B,MND_RNR_MUSTER,MND_EU,PROBLEMFLAG,UKNR, VORSCHLAG_UID, ASK_USER_IF_EMPTY_VORSCHLAG,BIC1,BIC2,WORKFLOW,ENABLE_WFNOTES,SEPA,ALT_BU_KONTO, LKZ, MND_LKZ, KI_ENABLED, MINUS_GUTSCHRIFT, W_IDNR
from LIEFERANTEN where MANDNR ={0} and KANZLEI ={1} and FIBU ={2} and BETRIEBNR ={3} and NR = {4} and SA={5}", nMandNr, nKanzlei, nFibu, nBetriebNr, nNr, nSA);

                    // With bWithKontoVorschlag true the row comes back with both suggestion
                    // objects loaded. A suggestion that fails to load sets the row's Error, not
                    // data.Error, so the row is still returned here and Update sees the error on
                    // it.
                    var data = GetByQuery(con, sSqlcmd, bWithKontoVorschlag);
                    // Hier wird im Falle der Existenz auch der Wert '0' über die Variable 'nCount' ermittelt
                    if (data.Error == null)
                    {
                        // The key is complete, so at most one row is expected and the first one is
                        // taken.
                        return data.Result[0];
                    }
                    result.Error = new CManageError(string.Format("PersonenKontoInfo konnte nicht erstellt werden. {0}{1}", Environment.NewLine, data.Error.ErrorMsg));
                    return result;
                }

            }

            catch (Exception ex)
            {
                result.Error = new CManageError(string.Format("PersonenKontoInfo kann nicht erstellt werden. {0}{1}", Environment.NewLine, ex.Message));
            }

            return result;
        }
        /// <summary>
        /// Gibt die Kontobezeichnung zu der Kontonummer
        /// </summary>
        /// <param name="lNumber"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static string GetKontoBez(int nMandNr, int nKanzlei, int nBetriebNr, int fibu, long Nr, OdbcConnection con)
        {
            // Tries SA 2 first, then SA 1, and returns the BEZEICHNUNG of the first account found;
            // SA 0 is never tried, and an account missing under both gives an empty string.
            string sBez = "";
            // This method takes nBetriebNr before fibu while GetById takes FIBU before BETRIEBNR;
            // the call passes them in GetById's order.
            PersonenKontoInfo pi = PersonenKonto.GetById(nMandNr, nKanzlei, fibu, nBetriebNr, Nr, 2, con, false);
            if (pi != null)
            {
                sBez = pi.BEZEICHNUNG;
            }
            else
            {
                pi = PersonenKonto.GetById(nMandNr, nKanzlei, fibu, nBetriebNr, Nr, 1, con, false);
                if (pi != null)
                {
                    sBez = pi.BEZEICHNUNG;
                }
            }

            return sBez;
        }

        public static PersonenKontoInfos GetAll(OdbcConnection con, bool bWithKontoVorschlag)
        {
            // Reads every row of LIEFERANTEN with no key restriction; an empty table returns null
            // rather than an empty container.
            var result = new PersonenKontoInfos();

            if (con == null)
            {
                result.Error = new CManageError("Der Parameter con ist null.");
                return result;
            }
            try
            {
                string sSqlcmd;
                sSqlcmd = "select count(MANDNR) from LIEFERANTEN";

                if (con.State != ConnectionState.Open) con.Open();
                var sqlCmd = new OdbcCommand(sSqlcmd, con);
                object scalar = sqlCmd.ExecuteScalar();
                int nCount = -1;
                if (scalar == null || !Int32.TryParse(scalar.ToString(), out nCount) || nCount == 0)
                {
                    result.Error = new CManageError();
                    if (nCount == 0)
                    {
                        return null;
                    }
                    else
                    {
                        result.Error.ErrorMsg = "PersonenKontoInfo kann nicht erstellt werden.";
                    }
                }

                if (result.Error == null)
                {
                    sSqlcmd = string.Format(@"select 
    MANDNR,KANZLEI,FIBU,BETRIEBNR,
    NR,SA,BEZEICHNUNG,KONTO,FORMULAR,U_ST_ID,STEUERNR
    ,KOST_1,KOST_2,KOST_WERT,NZT,ZKZ,SP,ST,MKZ,BANKKONTO
    ,BLZ,BANKKONTO2,BLZ2,IBAN,IBAN2,STRASSE,PLZ,ORT,POSTFACH
    ,LAND,TEL1,TEL2,FAX,EMAIL,KUNDENNR,FIRMENBEZ,MND_NAME,MND_STRASSE
    ,MND_PLZ,MND_ORT,MND_POSTFACH,MND_13B,MND_RNR_MUSTER,MND_EU,PROBLEMFLAG,UKNR, VORSCHLAG_UID, ASK_USER_IF_EMPTY_VORSCHLAG,BIC1,BIC2,WORKFLOW,ENABLE_WFNOTES,SEPA,ALT_BU_KONTO, LKZ, MND_LKZ, KI_ENABLED, MINUS_GUTSCHRIFT, W_IDNR
from LIEFERANTEN");
                    // With bWithKontoVorschlag true this loads suggestions for every account in
                    // the table, one or two lookups per row with a UID, plus one workflow query
                    // per row.
                    var data = GetByQuery(con, sSqlcmd, bWithKontoVorschlag);
                    // Hier wird im Falle der Existenz auch der Wert '0' über die Variable 'nCount' ermittelt
                    if (data.Error == null)
                    {
                        return data;
                    }
                    result.Error = new CManageError(string.Format("PersonenKontoInfo konnte nicht erstellt werden. {0}{1}", Environment.NewLine, data.Error.ErrorMsg));
                    return result;
                }

            }

            catch (Exception ex)
            {
                result.Error = new CManageError(string.Format("PersonenKontoInfo kann nicht erstellt werden. {0}{1}", Environment.NewLine, ex.Message));
            }

            return result;
        }

        private static PersonenKontoInfos GetByQuery(OdbcConnection con, string sSqlcmd, bool bWithLief_Konten, params object[] sqlParas)
        {
            // Core reader for PersonenKontoInfos: maps rows, then, when asked, loads for each row
            // with a UID the account suggestion through Sys_Konten_Vorschlag.GetByID and the
            // booking list through SysBuVorschlag.GetByID, and finally derives WORKFLOWId per row.
            var result = new PersonenKontoInfos();

            if (con == null)
            {
                result.Error = new CManageError("Der Parameter con ist null.");
            }
            OdbcDataReader dr = null;
            try
            {
                if (con.State != ConnectionState.Open) con.Open();
                var sqlCmd = new OdbcCommand(sSqlcmd, con);
                if (sqlParas != null)
                {
                    foreach (var para in sqlParas)
                    {
                        sqlCmd.Parameters.AddWithValue("", para);
                    }
                }
                dr = sqlCmd.ExecuteReader();
                var dtDaten = new List<PersonenKontoInfo>();
                var columnsDict = new Dictionary<string, int>();
                // Each column name is stored with its ordinal; the mapper only checks the keys to
                // decide which properties to fill.
                for (int i = 0; i < dr.VisibleFieldCount; i++)
                {
                    columnsDict.Add(dr.GetName(i), i);
                }
                while (dr.Read())
                {
                    // The mapper builds a PersonenKontoKI; the cast stores it as PersonenKontoInfo
                    // in the list.
                    PersonenKontoInfo obj = (PersonenKontoInfo)SetObjectFromReader(dr, columnsDict);
                    dtDaten.Add(obj);
                }

                // The reader is closed before the suggestion lookups below, which run further
                // commands on the same connection.
                dr.Close();
                if (dtDaten.Count > 0)
                {
                    if (bWithLief_Konten)
                    {
                        foreach (var tmpPersKonto in dtDaten)
                        {
                            // Rows without a VORSCHLAG_UID have no placeholder and are skipped,
                            // keeping both suggestion properties null.
                            if (tmpPersKonto != null && tmpPersKonto.KontenVorschlag != null)
                            {
                                if (!string.IsNullOrEmpty(tmpPersKonto.KontenVorschlag.UID))
                                {
                                    Sys_Konten_VorschlagInfo tmpKontenVorschlag = Sys_Konten_Vorschlag.GetByID(tmpPersKonto.KontenVorschlag.UID, con);

                                    
                                    if (tmpKontenVorschlag != null && tmpKontenVorschlag.Error == null)
                                    {
                                        tmpPersKonto.KontenVorschlag = tmpKontenVorschlag;
                                    }
                                    else
                                    {
                                        // An account suggestion that cannot be loaded leaves the
                                        // placeholder and marks the row with the prefix that
                                        // Update looks for; the booking list is still requested
                                        // below.
                                        var sErrMsg = "";
                                        if (tmpKontenVorschlag != null)
                                            sErrMsg = tmpKontenVorschlag.Error.ErrorMsg;
                                        // Da ist im Array Kontenvorschläge ein Fehler aufgetreten und muss behandelt werden!!!
                                        string sTmpMsg = string.Format("{0} {1}{2}", sErrorMsgByLoadKontenvorschlag, Environment.NewLine, sErrMsg);
                                        tmpPersKonto.Error = new CManageError(sTmpMsg);
                                    }

                                    // Both loads use the same UID, because a single VORSCHLAG_UID
                                    // column links both kinds of suggestion.
                                    var KontenvorschlagUidPersKonto = SysBuVorschlag.GetByID(tmpPersKonto.KontenVorschlag.UID, con, out CManageError errKontenVorschlag );
                                    // A booking-list error is merged into the Error of the loaded
                                    // account suggestion object, not into the row's Error; without
                                    // an error, a non-null list replaces the booking-list
                                    // placeholder.
                                    if (errKontenVorschlag != null)
                                    {
                                        if (tmpKontenVorschlag.Error != null)
                                        {
                                            tmpKontenVorschlag.Error.ErrorMsg = tmpKontenVorschlag.Error.ErrorMsg  + Environment.NewLine  + errKontenVorschlag.ErrorMsg;
                                        }
                                        else
                                        {
                                            tmpKontenVorschlag.Error = errKontenVorschlag;
                                        }
                                    }
                                    else
                                    {
                                        if (KontenvorschlagUidPersKonto != null)
                                        {
                                            tmpPersKonto.KontenVorschlaege = KontenvorschlagUidPersKonto;
                                        }
                                    }

                                }
                            }
                        }
                    }

                    // Result stays null for an empty result set, and Error stays null as well.
                    result.Result = dtDaten.ToArray();
                }

            }
            catch (Exception ex)
            {
                // Any exception discards the rows and returns before the workflow lookup; the
                // finally block closes the reader if it is still open.
                result.Error = new CManageError(string.Format("PersonenKontoInfos konnte nicht erstellt werden.{0}{1}", Environment.NewLine, ex.Message));
                return result;
            }
            finally
            {
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }
            }


            // Workflowsymbolik
            if (result != null && result.Result != null)
            {
                foreach (var tmpKont in result.Result)
                {
                    // WORKFLOWId is never read from the table; it is always derived here from
                    // WORKFLOWNAME, one query per row.
                    tmpKont.WORKFLOWId = GetLastRevisionIdFromName(tmpKont.WORKFLOWNAME, con);
                }
            }


            return result;
        }

        private static PersonenKontoInfos GetByQueryNG(OdbcConnection con, string sSqlcmd, bool bWithLief_Konten)
        {
            // Variant of GetByQuery without parameters that loads only booking lists through
            // SysBuVorschlag; a failed load marks the row with the same message prefix.
            var result = new PersonenKontoInfos();

            if (con == null)
            {
                result.Error = new CManageError("Der Parameter con ist null.");
            }
            OdbcDataReader dr = null;
            try
            {
                if (con.State != ConnectionState.Open) con.Open();
                var sqlCmd = new OdbcCommand(sSqlcmd, con);
                dr = sqlCmd.ExecuteReader();
                var dtDaten = new List<PersonenKontoInfo>();
                var columnsDict = new Dictionary<string, int>();
                for (int i = 0; i < dr.VisibleFieldCount; i++)
                {
                    columnsDict.Add(dr.GetName(i), i);
                }
                while (dr.Read())
                {
                    PersonenKontoInfo obj = SetObjectFromReader(dr, columnsDict);
                    dtDaten.Add(obj);
                }

                dr.Close();
                if (dtDaten.Count > 0)
                {
                    if (bWithLief_Konten)
                    {
                        foreach (var tmpPersKonto in dtDaten)
                        {
                            // A row needs a placeholder with a non-empty UID, which
                            // SetObjectFromReader creates only when VORSCHLAG_UID is non-empty.
                            if (tmpPersKonto != null && tmpPersKonto.KontenVorschlaege != null && !string.IsNullOrEmpty(tmpPersKonto.KontenVorschlaege.UID))
                            {
                                SysBuVorschlagInfos tmpKontenVorschlaege = SysBuVorschlag.GetByID(tmpPersKonto.KontenVorschlaege.UID, con, out CManageError errKontenVorschlag);
                                if (errKontenVorschlag == null)
                                {
                                    // Without an error the loaded list replaces the placeholder,
                                    // even when GetByID returned null.
                                    tmpPersKonto.KontenVorschlaege = tmpKontenVorschlaege;
                                }
                                else
                                {
                                    var sErrMsg = "";
                                    // The loader's message is added only when it also returned an
                                    // object; otherwise the row's Error holds the prefix and an
                                    // empty tail.
                                    if (tmpKontenVorschlaege != null)
                                        sErrMsg = errKontenVorschlag.ErrorMsg;
                                    // Da ist im Array Kontenvorschläge ein Fehler aufgetreten und muss behandelt werden!!!
                                    string sTmpMsg = string.Format("{0} {1}{2}", sErrorMsgByLoadKontenvorschlag, Environment.NewLine, sErrMsg);
                                    tmpPersKonto.Error = new CManageError(sTmpMsg);
                                }
                            }
                        }
                    }

                    result.Result = dtDaten.ToArray();
                }
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(string.Format("PersonenKontoInfos konnte nicht erstellt werden.{0}{1}", Environment.NewLine, ex.Message));
                return result;
            }
            finally
            {
                if (dr != null && !dr.IsClosed)
                {
                    dr.Close();
                }
            }

            // Workflowsymbolik
            if (result != null && result.Result != null)
            {
                foreach (var tmpKont in result.Result)
                {
                    tmpKont.WORKFLOWId = GetLastRevisionIdFromName(tmpKont.WORKFLOWNAME, con);
                }
            }

            return result;
        }

        /// <summary>
        /// Gibt einen aktualisierten Kontenvorschlag zurück
        /// </summary>
        /// <param name="newPK"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static BoolResult Update(PersonenKontoInfo newPK, OdbcConnection con)
        {
            // Writes the changed columns of newPK to the row with the same six-part key and keeps
            // the linked suggestion in step. A null connection or an unreadable account gives a
            // false BoolResult with Error; failures in the suggestion steps throw instead.
            var result = new BoolResult();

            if (con == null)
            {
                result.Result = false;
                result.Error = new CManageError("Der Parameter con ist null.");
                return result;
            }

            // Reads the stored row with suggestions loaded, so the comparison below and the
            // suggestion decision see what the database currently holds.
            var currentPK = GetById(newPK.MANDNR, newPK.KANZLEI, newPK.FIBU, newPK.BETRIEBNR, newPK.NR, newPK.SA, con, true);
            if (currentPK == null || currentPK.Error != null)
            {
                // An Error starting with sErrorMsgByLoadKontenvorschlag means only the account
                // suggestion failed to load while the row itself was read, so the update goes on
                // without the old account suggestion. Any other error, or null for a missing
                // account, stops here.
                if (currentPK != null && currentPK.Error.ErrorMsg.StartsWith(sErrorMsgByLoadKontenvorschlag))
                {
                    currentPK.KontenVorschlag = null;
                    currentPK.Error = null;
                }
                else
                {
                    result.Result = false;
                    result.Error = new CManageError("Das Personenkonto konnte nicht aktualisiert werden.");
                    return result;
                }
            }

            var paras = new List<CDbFunctions.SQL_PARA>();

            // Each column is written only when its value differs from the stored one; a changed
            // TEL1 alone adds just TEL1. The name is compared as given but written after
            // RemoveInvalidChars, and the stored name was already cleaned when it was read.
            if (currentPK.BEZEICHNUNG != newPK.BEZEICHNUNG)
                paras.Add(new CDbFunctions.SQL_PARA("BEZEICHNUNG", CHelpFunctions.RemoveInvalidChars(newPK.BEZEICHNUNG), false));
            if (currentPK.KONTO != newPK.KONTO)
                paras.Add(new CDbFunctions.SQL_PARA("KONTO", newPK.KONTO, false));
            if (currentPK.FORMULAR != newPK.FORMULAR)
                paras.Add(new CDbFunctions.SQL_PARA("FORMULAR", newPK.FORMULAR, false));
            if (currentPK.U_ST_ID != newPK.U_ST_ID)
                paras.Add(new CDbFunctions.SQL_PARA("U_ST_ID", newPK.U_ST_ID, false));
            if (currentPK.STEUERNR != newPK.STEUERNR)
                paras.Add(new CDbFunctions.SQL_PARA("STEUERNR", newPK.STEUERNR, false));
            if (currentPK.KOST_WERT != newPK.KOST_WERT)
                paras.Add(new CDbFunctions.SQL_PARA("KOST_WERT", newPK.KOST_WERT, false));
            if (currentPK.NZT != newPK.NZT)
                paras.Add(new CDbFunctions.SQL_PARA("NZT", newPK.NZT, false));
            if (currentPK.ZKZ != newPK.ZKZ)
                paras.Add(new CDbFunctions.SQL_PARA("ZKZ", newPK.ZKZ, false));
            if (currentPK.SP != newPK.SP)
                paras.Add(new CDbFunctions.SQL_PARA("SP", newPK.SP, false));
            if (currentPK.ST != newPK.ST)
                paras.Add(new CDbFunctions.SQL_PARA("ST", newPK.ST, false));
            if (currentPK.MKZ != newPK.MKZ)
                paras.Add(new CDbFunctions.SQL_PARA("MKZ", newPK.MKZ, false));
            if (currentPK.BANKKONTO != newPK.BANKKONTO)
                paras.Add(new CDbFunctions.SQL_PARA("BANKKONTO", newPK.BANKKONTO, false));
            if (currentPK.BLZ != newPK.BLZ)
                paras.Add(new CDbFunctions.SQL_PARA("BLZ", newPK.BLZ, false));
            if (currentPK.BANKKONTO2 != newPK.BANKKONTO2)
                paras.Add(new CDbFunctions.SQL_PARA("BANKKONTO2", newPK.BANKKONTO2, false));
            if (currentPK.BLZ2 != newPK.BLZ2)
                paras.Add(new CDbFunctions.SQL_PARA("BLZ2", newPK.BLZ2, false));
            if (currentPK.IBAN != newPK.IBAN)
                paras.Add(new CDbFunctions.SQL_PARA("IBAN", newPK.IBAN, false));
            if (currentPK.IBAN2 != newPK.IBAN2)
                paras.Add(new CDbFunctions.SQL_PARA("IBAN2", newPK.IBAN2, false));
            if (currentPK.STRASSE != newPK.STRASSE)
                paras.Add(new CDbFunctions.SQL_PARA("STRASSE", newPK.STRASSE, false));
            if (currentPK.PLZ != newPK.PLZ)
                paras.Add(new CDbFunctions.SQL_PARA("PLZ", newPK.PLZ, false));
            if (currentPK.ORT != newPK.ORT)
                paras.Add(new CDbFunctions.SQL_PARA("ORT", newPK.ORT, false));
            if (currentPK.POSTFACH != newPK.POSTFACH)
                paras.Add(new CDbFunctions.SQL_PARA("POSTFACH", newPK.POSTFACH, false));
            if (currentPK.LAND != newPK.LAND)
                paras.Add(new CDbFunctions.SQL_PARA("LAND", newPK.LAND, false));
            if (currentPK.TEL1 != newPK.TEL1)
                paras.Add(new CDbFunctions.SQL_PARA("TEL1", newPK.TEL1, false));
            if (currentPK.TEL2 != newPK.TEL2)
                paras.Add(new CDbFunctions.SQL_PARA("TEL2", newPK.TEL2, false));
            if (currentPK.FAX != newPK.FAX)
                paras.Add(new CDbFunctions.SQL_PARA("FAX", newPK.FAX, false));
            if (currentPK.EMAIL != newPK.EMAIL)
                paras.Add(new CDbFunctions.SQL_PARA("EMAIL", newPK.EMAIL, false));
            if (currentPK.KUNDENNR != newPK.KUNDENNR)
                paras.Add(new CDbFunctions.SQL_PARA("KUNDENNR", newPK.KUNDENNR, false));
            if (currentPK.FIRMENBEZ != newPK.FIRMENBEZ)
                paras.Add(new CDbFunctions.SQL_PARA("FIRMENBEZ", newPK.FIRMENBEZ, false));
            if (currentPK.MND_NAME != newPK.MND_NAME)
                paras.Add(new CDbFunctions.SQL_PARA("MND_NAME", newPK.MND_NAME, false));
            if (currentPK.MND_STRASSE != newPK.MND_STRASSE)
                paras.Add(new CDbFunctions.SQL_PARA("MND_STRASSE", newPK.MND_STRASSE, false));
            if (currentPK.MND_PLZ != newPK.MND_PLZ)
                paras.Add(new CDbFunctions.SQL_PARA("MND_PLZ", newPK.MND_PLZ, false));
            if (currentPK.MND_ORT != newPK.MND_ORT)
                paras.Add(new CDbFunctions.SQL_PARA("MND_ORT", newPK.MND_ORT, false));
            if (currentPK.MND_POSTFACH != newPK.MND_POSTFACH)
                paras.Add(new CDbFunctions.SQL_PARA("MND_POSTFACH", newPK.MND_POSTFACH, false));
            if (currentPK.MND_13B != newPK.MND_13B)
                paras.Add(new CDbFunctions.SQL_PARA("MND_13B", newPK.MND_13B, false));
            if (currentPK.MND_RNR_MUSTER != newPK.MND_RNR_MUSTER)
                paras.Add(new CDbFunctions.SQL_PARA("MND_RNR_MUSTER", newPK.MND_RNR_MUSTER, false));
            if (currentPK.MND_EU != newPK.MND_EU)
                paras.Add(new CDbFunctions.SQL_PARA("MND_EU", newPK.MND_EU, false));
            if (currentPK.PROBLEMFLAG != newPK.PROBLEMFLAG)
                paras.Add(new CDbFunctions.SQL_PARA("PROBLEMFLAG", newPK.PROBLEMFLAG, false));
            if (currentPK.UKNR != newPK.UKNR)
                paras.Add(new CDbFunctions.SQL_PARA("UKNR", newPK.UKNR, false));
            if (currentPK.ASK_USER_IF_EMPTY_VORSCHLAG != newPK.ASK_USER_IF_EMPTY_VORSCHLAG)
                paras.Add(new CDbFunctions.SQL_PARA("ASK_USER_IF_EMPTY_VORSCHLAG", newPK.ASK_USER_IF_EMPTY_VORSCHLAG, false));

            if (currentPK.BIC1 != newPK.BIC1)
                paras.Add(new CDbFunctions.SQL_PARA("BIC1", newPK.BIC1, false));
            if (currentPK.BIC2 != newPK.BIC2)
                paras.Add(new CDbFunctions.SQL_PARA("BIC2", newPK.BIC2, false));

            if (currentPK.WORKFLOWNAME != newPK.WORKFLOWNAME)
                paras.Add(new CDbFunctions.SQL_PARA("WORKFLOW", newPK.WORKFLOWNAME, false));
            if (currentPK.ENABLE_WFNOTES != newPK.ENABLE_WFNOTES)
                paras.Add(new CDbFunctions.SQL_PARA("ENABLE_WFNOTES", newPK.ENABLE_WFNOTES, false));
            if (currentPK.SEPA != newPK.SEPA)
                paras.Add(new CDbFunctions.SQL_PARA("SEPA", newPK.SEPA, false));
            if (currentPK.ALT_BU_KONTO != newPK.ALT_BU_KONTO)
                paras.Add(new CDbFunctions.SQL_PARA("ALT_BU_KONTO", newPK.ALT_BU_KONTO, false));
            if (currentPK.LKZ != newPK.LKZ)
                paras.Add(new CDbFunctions.SQL_PARA("LKZ", newPK.LKZ, false));
            if (currentPK.MND_LKZ != newPK.MND_LKZ)
                paras.Add(new CDbFunctions.SQL_PARA("MND_LKZ", newPK.MND_LKZ, false));
            // KI_ENABLED and MINUS_GUTSCHRIFT are added on every call, changed or not, so the list
            // always holds at least these two; KI_ENABLED goes in as the text '1' or '0'.
            paras.Add(new CDbFunctions.SQL_PARA("KI_ENABLED", newPK.KI_ENABLED ? "1" : "0", false));
            paras.Add(new CDbFunctions.SQL_PARA("MINUS_GUTSCHRIFT", newPK.MINUS_GUTSCHRIFT, false));
            if (currentPK.W_IDNR != newPK.W_IDNR)
                paras.Add(new CDbFunctions.SQL_PARA("W_IDNR", newPK.W_IDNR, false));

            // KI-Verfahren
            bool bCreateKV = false;
            bool bDeleteKV = false;
            bool bUpdateKV = false;
            // neuer Kontenvorschlag hat Inhalt
            bool bNewKontoVorschlag = newPK.KontenVorschlag != null && !string.IsNullOrEmpty(newPK.KontenVorschlag.UID) &&
                                newPK.KontenVorschlag.IsEmpty() == false;
            // alter Kontenvorschlag hat Inhalt
            bool bOldKontoVorschlag = currentPK.KontenVorschlag != null && !string.IsNullOrEmpty(currentPK.KontenVorschlag.UID) &&
                                currentPK.KontenVorschlag.IsEmpty() == false;
            // Buchungvorschlag (Buchungsliste) - da kann noch Inhalt drin sein!!!
            bool bNewBuVorschlaege = newPK.KontenVorschlaege?.Items?.Length > 0;
            // A booking list counts only with at least one item; a null list or null Items gives
            // null through the null-conditional chain, and null > 0 is false.
            bool bOldBuVorschlaege = currentPK.KontenVorschlaege?.Items?.Length > 0;
            // A side has a suggestion when either its account suggestion has content or its
            // booking list has items.
            bool bNewKVExist = bNewKontoVorschlag || bNewBuVorschlaege;
            bool bOldKVExist = bOldKontoVorschlag || bOldBuVorschlaege;
            // The UID compared is the account suggestion's when it has content, otherwise the
            // booking list's. Example: a new account suggestion 'A' with content gives 'A'; an
            // empty one beside two booking items under 'B' gives 'B'.
            var newKVUID =  bNewKVExist ? 
                                (bNewKontoVorschlag ? newPK.KontenVorschlag.UID : newPK.KontenVorschlaege.UID) : "";

            var oldKVUID =  bOldKVExist ? 
                                (bOldKontoVorschlag ? currentPK.KontenVorschlag.UID : currentPK.KontenVorschlaege.UID) : "";
            

            // Outcomes: new only means create; both with different UIDs means delete old and
            // create new; both with the same UID means update; old only means delete; neither
            // means nothing. Example: old 'B', new 'A' sets delete and create, and VORSCHLAG_UID
            // later becomes 'A'.
            if (bNewKVExist)
            {
                // es gibt einen neuen Kontenvorschlag
                if (!bOldKVExist)
                {
                    // es  gibt vorher keinen Kontenvorschlag
                    bCreateKV = true;
                }
                else if (newKVUID != oldKVUID )
                {
                    // alten Kontenvorschlag löschen, neuen erstellen
                    bDeleteKV = true;
                    bCreateKV = true;
                }
                else
                {
                    // Kontenvorschläge stimmen überein, update durchführen
                    bUpdateKV = true;
                }
            }
            else
            {   
                if (bOldKVExist )
                {
                    // Alten Kontenvorschlag löschen
                    bDeleteKV = true;
                }
            }

            // Delete runs before create, and all suggestion steps run before LIEFERANTEN is
            // written, so an exception here leaves the account row unchanged. The UID deleted is
            // taken from currentPK.KontenVorschlag.
            if (bDeleteKV)
            {
                // CSysVorschlag.Delete removes the suggestion by UID; its result counts as failed
                // only when Result is false and Error is set, and then an exception leaves the
                // method.
                var resultDeleteKV = CSysVorschlag.Delete(currentPK.KontenVorschlag.UID, con);
                // Löschen des alten Kontenvorschlages fehlgeschlagen
                if (!resultDeleteKV.Result && resultDeleteKV.Error != null)
                {
                    throw new Exception("Fehler beim Löschen des Kontenvorschlags");
                }
            }
            else if (bUpdateKV)
            {
                // The update writes both parts under the shared suggestion UID. The booking
                // items are cloned so that the stored object does not share item instances with
                // newPK.
                SysVorschlagInfo kontovorschlag = new SysVorschlagInfo();
                kontovorschlag.UID = newKVUID;
                if (bNewBuVorschlaege)
                {
                    kontovorschlag.Buchungsvorschlaege = newPK.KontenVorschlaege.Items.Select(info => info.Clone()).ToArray();
                }
                kontovorschlag.KontoVorschlag = newPK.KontenVorschlag;
                // The update result is judged like the delete: failure needs both a false Result
                // and an Error.
                var resultUpdateKV = CSysVorschlag.Update(kontovorschlag, con);
                // Update des Kontenvorschlags nicht erfolgreich
                if (!resultUpdateKV.Result && resultUpdateKV.Error != null)
                {
                    throw new Exception("Fehler beim Update des Kontenvorschlags");
                }
            }

            if (bCreateKV)
            {
                SysVorschlagInfo kontovorschlag = new SysVorschlagInfo();
                // Create also takes the shared suggestion UID, so a booking list without an
                // account suggestion object is created under its own UID.
                kontovorschlag.UID = newKVUID;
                if (bNewBuVorschlaege)
                {
                    kontovorschlag.Buchungsvorschlaege = newPK.KontenVorschlaege.Items.Select(info => info.Clone()).ToArray();
                }
                kontovorschlag.KontoVorschlag = newPK.KontenVorschlag;
                // For create, any Error counts as failure regardless of Result.
                var resultCreateKV = CSysVorschlag.Create(kontovorschlag, con);
                // Erstellen des Kontenvorschlages nicht erfolgreich
                if (resultCreateKV.Error != null)
                {
                    throw new Exception("Fehler beim Erstellen des Kontenvorschlags");
                }
            }

            // A create points VORSCHLAG_UID at the new UID, also in the delete-and-create case; a
            // pure delete sets it to DBNull. An update keeps the UID, so the column is left as it
            // is.
            if (bCreateKV)
            {
                paras.Add(new CDbFunctions.SQL_PARA("VORSCHLAG_UID", newKVUID, false));
            }
            else if (bDeleteKV)
            {
                paras.Add(new CDbFunctions.SQL_PARA("VORSCHLAG_UID", System.DBNull.Value, false));
            }

            var parasNew = paras.ToArray();
            if (parasNew.Length > 0)
            {
                // The row key comes from newPK; GetById found a row with exactly these six values
                // above, so the write targets that row.
                var whereParas = new[]
                {
                    new CDbFunctions.SQL_PARA("MANDNR", newPK.MANDNR, false),
                    new CDbFunctions.SQL_PARA("KANZLEI", newPK.KANZLEI, false),
                    new CDbFunctions.SQL_PARA("FIBU", newPK.FIBU, false),
                    new CDbFunctions.SQL_PARA("BETRIEBNR", newPK.BETRIEBNR, false),
                    new CDbFunctions.SQL_PARA("NR", newPK.NR, false),
                    new CDbFunctions.SQL_PARA("SA", newPK.SA, false)
                };
                // The boolean result is whatever CDbFunctions.InsertOrUpdateTable returns for
                // LIEFERANTEN with this key and the collected columns.
                result.Result = CDbFunctions.InsertOrUpdateTable("LIEFERANTEN", whereParas, parasNew, con);
            }
            else
            {
                // Nothing to write, so the method reports true once past the suggestion steps.
                result.Result = true;
            }
            return result;
        }

        /// <summary>
        /// Gibt einen aktualisierten Kontenvorschlag zurück.
        /// </summary>
        /// <param name="newPK"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static BoolResult UpdateNewGen(PersonenKontoInfo newPK, OdbcConnection con)
        {
            // Same column comparison as Update, but suggestions are handled only as booking lists
            // through SysBuVorschlag, keyed by KontenVorschlaege.UID; the account suggestion
            // object plays no part.
            var result = new BoolResult();

            if (con == null)
            {
                result.Result = false;
                result.Error = new CManageError("Der Parameter con ist null.");
                return result;
            }

            var currentPK = GetById(newPK.MANDNR, newPK.KANZLEI, newPK.FIBU, newPK.BETRIEBNR, newPK.NR, newPK.SA, con, true);
            if (currentPK == null || currentPK.Error != null)
            {
                // Tolerates the suggestion-load prefix like Update but drops the old booking list
                // instead; the old side then counts as having no suggestion, so a new list is
                // created rather than updated.
                if (currentPK != null && currentPK.Error.ErrorMsg.StartsWith(sErrorMsgByLoadKontenvorschlag))
                {
                    currentPK.KontenVorschlaege = null;
                    currentPK.Error = null;
                }
                else
                {
                    result.Result = false;
                    result.Error = new CManageError("Das Personenkonto konnte nicht aktualisiert werden.");
                    return result;
                }
            }

            var paras = new List<CDbFunctions.SQL_PARA>();

            if (currentPK.BEZEICHNUNG != newPK.BEZEICHNUNG)
                paras.Add(new CDbFunctions.SQL_PARA("BEZEICHNUNG", CHelpFunctions.RemoveInvalidChars(newPK.BEZEICHNUNG), false));
            if (currentPK.KONTO != newPK.KONTO)
                paras.Add(new CDbFunctions.SQL_PARA("KONTO", newPK.KONTO, false));
            if (currentPK.FORMULAR != newPK.FORMULAR)
                paras.Add(new CDbFunctions.SQL_PARA("FORMULAR", newPK.FORMULAR, false));
            if (currentPK.U_ST_ID != newPK.U_ST_ID)
                paras.Add(new CDbFunctions.SQL_PARA("U_ST_ID", newPK.U_ST_ID, false));
            if (currentPK.STEUERNR != newPK.STEUERNR)
                paras.Add(new CDbFunctions.SQL_PARA("STEUERNR", newPK.STEUERNR, false));
            if (currentPK.KOST_WERT != newPK.KOST_WERT)
                paras.Add(new CDbFunctions.SQL_PARA("KOST_WERT", newPK.KOST_WERT, false));
            if (currentPK.NZT != newPK.NZT)
                paras.Add(new CDbFunctions.SQL_PARA("NZT", newPK.NZT, false));
            if (currentPK.ZKZ != newPK.ZKZ)
                paras.Add(new CDbFunctions.SQL_PARA("ZKZ", newPK.ZKZ, false));
            if (currentPK.SP != newPK.SP)
                paras.Add(new CDbFunctions.SQL_PARA("SP", newPK.SP, false));
            if (currentPK.ST != newPK.ST)
                paras.Add(new CDbFunctions.SQL_PARA("ST", newPK.ST, false));
            if (currentPK.MKZ != newPK.MKZ)
                paras.Add(new CDbFunctions.SQL_PARA("MKZ", newPK.MKZ, false));
            if (currentPK.BANKKONTO != newPK.BANKKONTO)
                paras.Add(new CDbFunctions.SQL_PARA("BANKKONTO", newPK.BANKKONTO, false));
            if (currentPK.BLZ != newPK.BLZ)
                paras.Add(new CDbFunctions.SQL_PARA("BLZ", newPK.BLZ, false));
            if (currentPK.BANKKONTO2 != newPK.BANKKONTO2)
                paras.Add(new CDbFunctions.SQL_PARA("BANKKONTO2", newPK.BANKKONTO2, false));
            if (currentPK.BLZ2 != newPK.BLZ2)
                paras.Add(new CDbFunctions.SQL_PARA("BLZ2", newPK.BLZ2, false));
            if (currentPK.IBAN != newPK.IBAN)
                paras.Add(new CDbFunctions.SQL_PARA("IBAN", newPK.IBAN, false));
            if (currentPK.IBAN2 != newPK.IBAN2)
                paras.Add(new CDbFunctions.SQL_PARA("IBAN2", newPK.IBAN2, false));
            if (currentPK.STRASSE != newPK.STRASSE)
                paras.Add(new CDbFunctions.SQL_PARA("STRASSE", newPK.STRASSE, false));
            if (currentPK.PLZ != newPK.PLZ)
                paras.Add(new CDbFunctions.SQL_PARA("PLZ", newPK.PLZ, false));
            if (currentPK.ORT != newPK.ORT)
                paras.Add(new CDbFunctions.SQL_PARA("ORT", newPK.ORT, false));
            if (currentPK.POSTFACH != newPK.POSTFACH)
                paras.Add(new CDbFunctions.SQL_PARA("POSTFACH", newPK.POSTFACH, false));
            if (currentPK.LAND != newPK.LAND)
                paras.Add(new CDbFunctions.SQL_PARA("LAND", newPK.LAND, false));
            if (currentPK.TEL1 != newPK.TEL1)
                paras.Add(new CDbFunctions.SQL_PARA("TEL1", newPK.TEL1, false));
            if (currentPK.TEL2 != newPK.TEL2)
                paras.Add(new CDbFunctions.SQL_PARA("TEL2", newPK.TEL2, false));
            if (currentPK.FAX != newPK.FAX)
                paras.Add(new CDbFunctions.SQL_PARA("FAX", newPK.FAX, false));
            if (currentPK.EMAIL != newPK.EMAIL)
                paras.Add(new CDbFunctions.SQL_PARA("EMAIL", newPK.EMAIL, false));
            if (currentPK.KUNDENNR != newPK.KUNDENNR)
                paras.Add(new CDbFunctions.SQL_PARA("KUNDENNR", newPK.KUNDENNR, false));
            if (currentPK.FIRMENBEZ != newPK.FIRMENBEZ)
                paras.Add(new CDbFunctions.SQL_PARA("FIRMENBEZ", newPK.FIRMENBEZ, false));
            if (currentPK.MND_NAME != newPK.MND_NAME)
                paras.Add(new CDbFunctions.SQL_PARA("MND_NAME", newPK.MND_NAME, false));
            if (currentPK.MND_STRASSE != newPK.MND_STRASSE)
                paras.Add(new CDbFunctions.SQL_PARA("MND_STRASSE", newPK.MND_STRASSE, false));
            if (currentPK.MND_PLZ != newPK.MND_PLZ)
                paras.Add(new CDbFunctions.SQL_PARA("MND_PLZ", newPK.MND_PLZ, false));
            if (currentPK.MND_ORT != newPK.MND_ORT)
                paras.Add(new CDbFunctions.SQL_PARA("MND_ORT", newPK.MND_ORT, false));
            if (currentPK.MND_POSTFACH != newPK.MND_POSTFACH)
                paras.Add(new CDbFunctions.SQL_PARA("MND_POSTFACH", newPK.MND_POSTFACH, false));
            if (currentPK.MND_13B != newPK.MND_13B)
                paras.Add(new CDbFunctions.SQL_PARA("MND_13B", newPK.MND_13B, false));
            if (currentPK.MND_RNR_MUSTER != newPK.MND_RNR_MUSTER)
                paras.Add(new CDbFunctions.SQL_PARA("MND_RNR_MUSTER", newPK.MND_RNR_MUSTER, false));
            if (currentPK.MND_EU != newPK.MND_EU)
                paras.Add(new CDbFunctions.SQL_PARA("MND_EU", newPK.MND_EU, false));
            if (currentPK.PROBLEMFLAG != newPK.PROBLEMFLAG)
                paras.Add(new CDbFunctions.SQL_PARA("PROBLEMFLAG", newPK.PROBLEMFLAG, false));
            if (currentPK.UKNR != newPK.UKNR)
                paras.Add(new CDbFunctions.SQL_PARA("UKNR", newPK.UKNR, false));
            if (currentPK.ASK_USER_IF_EMPTY_VORSCHLAG != newPK.ASK_USER_IF_EMPTY_VORSCHLAG)
                paras.Add(new CDbFunctions.SQL_PARA("ASK_USER_IF_EMPTY_VORSCHLAG", newPK.ASK_USER_IF_EMPTY_VORSCHLAG, false));

            if (currentPK.BIC1 != newPK.BIC1)
                paras.Add(new CDbFunctions.SQL_PARA("BIC1", newPK.BIC1, false));
            if (currentPK.BIC2 != newPK.BIC2)
                paras.Add(new CDbFunctions.SQL_PARA("BIC2", newPK.BIC2, false));

            if (currentPK.WORKFLOWNAME != newPK.WORKFLOWNAME)
                paras.Add(new CDbFunctions.SQL_PARA("WORKFLOW", newPK.WORKFLOWNAME, false));
            if (currentPK.ENABLE_WFNOTES != newPK.ENABLE_WFNOTES)
                paras.Add(new CDbFunctions.SQL_PARA("ENABLE_WFNOTES", newPK.ENABLE_WFNOTES, false));
            if (currentPK.SEPA != newPK.SEPA)
                paras.Add(new CDbFunctions.SQL_PARA("SEPA", newPK.SEPA, false));
            if (currentPK.ALT_BU_KONTO != newPK.ALT_BU_KONTO)
                paras.Add(new CDbFunctions.SQL_PARA("ALT_BU_KONTO", newPK.ALT_BU_KONTO, false));
            if (currentPK.LKZ != newPK.LKZ)
                paras.Add(new CDbFunctions.SQL_PARA("LKZ", newPK.LKZ, false));
            if (currentPK.MND_LKZ != newPK.MND_LKZ)
                paras.Add(new CDbFunctions.SQL_PARA("MND_LKZ", newPK.MND_LKZ, false));
            // As in Update, these two columns are written on every call.
            paras.Add(new CDbFunctions.SQL_PARA("KI_ENABLED", newPK.KI_ENABLED ? "1" : "0", false));
            paras.Add(new CDbFunctions.SQL_PARA("MINUS_GUTSCHRIFT", newPK.MINUS_GUTSCHRIFT, false));
            if (currentPK.W_IDNR != newPK.W_IDNR)
                paras.Add(new CDbFunctions.SQL_PARA("W_IDNR", newPK.W_IDNR, false));

            // KI-Verfahren
            bool bCreateKV = false;
            bool bDeleteKV = false;
            bool bUpdateKV = false;
            // A side has a suggestion when its booking list has a non-empty UID and at least one
            // item.
            bool bNewKVExist = (newPK.KontenVorschlaege != null && !string.IsNullOrEmpty(newPK.KontenVorschlaege.UID) &&
                                // neuer Kontenvorschlag hat Inhalt
                                (newPK.KontenVorschlaege.Items.Length > 0));
            bool bOldKVExist = (currentPK.KontenVorschlaege != null && !string.IsNullOrEmpty(currentPK.KontenVorschlaege.UID) &&
                                // alter Kontenvorschlag hat Inhalt
                                (currentPK.KontenVorschlaege.Items.Length > 0));

            // Same decision table as Update, decided here by comparing the KontenVorschlaege.UID
            // values of both sides.
            if (bNewKVExist)
            {
                // es gibt einen neuen Kontenvorschlag
                if (!bOldKVExist)
                {
                    // es  gibt vorher keinen Kontenvorschlag
                    bCreateKV = true;
                }
                else if (newPK.KontenVorschlaege.UID != currentPK.KontenVorschlaege.UID)
                {
                    // alten Kontenvorschlag löschen, neuen erstellen
                    bDeleteKV = true;
                    bCreateKV = true;
                }
                else
                {
                    // Kontenvorschläge stimmen überein, update durchführen
                    bUpdateKV = true;
                }
            }
            else
            {
                if (bOldKVExist)
                {
                    // Alten Kontenvorschlag löschen
                    bDeleteKV = true;
                }
            }

            if (bDeleteKV)
            {
                // The old list is removed through SysBuVorschlag.Delete before any create, with
                // the same failure test as Update: a false Result together with an Error.
                var resultDeleteKV = SysBuVorschlag.Delete(currentPK.KontenVorschlaege.UID, con);
                // Löschen des alten Kontenvorschlages fehlgeschlagen
                if (!resultDeleteKV.Result && resultDeleteKV.Error != null)
                {
                    throw new Exception("Fehler beim Löschen des Kontenvorschlags");
                }
            }
            else if (bUpdateKV)
            {
                // BoolResult.ToBool turns the update result into a plain bool; false throws before
                // the account row is touched.
                bool bUpdateResult = BoolResult.ToBool(SysBuVorschlag.Update(newPK.KontenVorschlaege, con));
                if (!bUpdateResult)
                {
                    throw new Exception("Fehler beim Update des Kontenvorschlags");
                }
            }

            // Create signals failure by returning null; the new UID goes into the row only after
            // the create succeeded.
            if (bCreateKV && SysBuVorschlag.Create(newPK.KontenVorschlaege, con) == null)
            {
                throw new Exception("Fehler beim Erstellen des Kontenvorschlags");
            }

            if (bCreateKV)
            {
                paras.Add(new CDbFunctions.SQL_PARA("VORSCHLAG_UID", newPK.KontenVorschlaege.UID, false));
            }
            else if (bDeleteKV)
            {
                // A removal writes an empty string here, not DBNull; SetObjectFromReader treats an
                // empty VORSCHLAG_UID like a missing one, so both read back as no suggestion.
                paras.Add(new CDbFunctions.SQL_PARA("VORSCHLAG_UID", "", false));
            }

            var parasNew = paras.ToArray();
            if (parasNew.Length > 0)
            {
                var whereParas = new[]
                {
                    new CDbFunctions.SQL_PARA("MANDNR", newPK.MANDNR, false),
                    new CDbFunctions.SQL_PARA("KANZLEI", newPK.KANZLEI, false),
                    new CDbFunctions.SQL_PARA("FIBU", newPK.FIBU, false),
                    new CDbFunctions.SQL_PARA("BETRIEBNR", newPK.BETRIEBNR, false),
                    new CDbFunctions.SQL_PARA("NR", newPK.NR, false),
                    new CDbFunctions.SQL_PARA("SA", newPK.SA, false)
                };
                result.Result = CDbFunctions.InsertOrUpdateTable("LIEFERANTEN", whereParas, parasNew, con);
            }
            else
            {
                // As in Update, with nothing to write the result is true once the suggestion steps pass.
                result.Result = true;
            }
            return result;
        }

        /// <summary>
        /// Maps the current reader row to a PersonenKontoKI, filling only properties whose column
        /// is in dicColumns, so a narrower select leaves the rest at their defaults. Integer
        /// columns fall back to 0 for NULL or unparsable text; text columns read NULL as an empty
        /// string.
        /// </summary>
        private static PersonenKontoKI SetObjectFromReader(OdbcDataReader dr, Dictionary<string, int> dicColumns)
        {
            // Shared out targets for every TryParse below; a failed parse sets them to 0 anyway.
            int nOut = 0;
            long lngOut = 0;

            var res = new PersonenKontoKI();
            // Lese die Columns falls sie vorhanden sind

            if (dicColumns.ContainsKey("MANDNR"))
            {
                // The expression gives 0 both for NULL and for text that does not parse as Int32,
                // e.g. '12a' becomes 0.
                res.MANDNR = !dr.IsDBNull(dr.GetOrdinal("MANDNR")) && Int32.TryParse(dr["MANDNR"].ToString(), out nOut) ? nOut : 0;
            }

            if (dicColumns.ContainsKey("KANZLEI"))
            {
                res.KANZLEI = !dr.IsDBNull(dr.GetOrdinal("KANZLEI")) && Int32.TryParse(dr["KANZLEI"].ToString(), out nOut) ? nOut : 0;
            }

            if (dicColumns.ContainsKey("FIBU"))
            {
                res.FIBU = !dr.IsDBNull(dr.GetOrdinal("FIBU")) && Int32.TryParse(dr["FIBU"].ToString(), out nOut) ? nOut : 0;
            }

            if (dicColumns.ContainsKey("BETRIEBNR"))
            {
                res.BETRIEBNR = !dr.IsDBNull(dr.GetOrdinal("BETRIEBNR")) && Int32.TryParse(dr["BETRIEBNR"].ToString(), out nOut) ? nOut : 0;
            }

            if (dicColumns.ContainsKey("NR"))
            {
                // NR, KONTO and ALT_BU_KONTO parse as Int64 and fall back to 0L the same way.
                res.NR = !dr.IsDBNull(dr.GetOrdinal("NR")) && Int64.TryParse(dr["NR"].ToString(), out lngOut) ? lngOut : 0L;
            }

            if (dicColumns.ContainsKey("SA"))
            {
                res.SA = !dr.IsDBNull(dr.GetOrdinal("SA")) && Int32.TryParse(dr["SA"].ToString(), out nOut) ? nOut : 0;
            }

            // The name is cleaned on every read, so the value Update compares against is already
            // the cleaned text.
            if (dicColumns.ContainsKey("BEZEICHNUNG"))
                res.BEZEICHNUNG = CHelpFunctions.RemoveInvalidChars(dr["BEZEICHNUNG"].ToString());

            if (dicColumns.ContainsKey("KONTO"))
            {
                res.KONTO = !dr.IsDBNull(dr.GetOrdinal("KONTO")) && Int64.TryParse(dr["KONTO"].ToString(), out lngOut) ? lngOut : 0L;
            }

            // Text columns use ToString on the raw value; DBNull.ToString returns an empty string,
            // so a stored NULL and an empty string read the same.
            if (dicColumns.ContainsKey("FORMULAR"))
                res.FORMULAR = dr["FORMULAR"].ToString();

            if (dicColumns.ContainsKey("U_ST_ID"))
                res.U_ST_ID = dr["U_ST_ID"].ToString();

            if (dicColumns.ContainsKey("STEUERNR"))
                res.STEUERNR = dr["STEUERNR"].ToString();

            if (dicColumns.ContainsKey("KOST_WERT"))
                res.KOST_WERT = dr["KOST_WERT"].ToString();

            if (dicColumns.ContainsKey("NZT"))
            {
                res.NZT = !dr.IsDBNull(dr.GetOrdinal("NZT")) && Int32.TryParse(dr["NZT"].ToString(), out nOut) ? nOut : 0;
            }

            if (dicColumns.ContainsKey("ZKZ"))
            {
                res.ZKZ = !dr.IsDBNull(dr.GetOrdinal("ZKZ")) && Int32.TryParse(dr["ZKZ"].ToString(), out nOut) ? nOut : 0;
            }

            if (dicColumns.ContainsKey("SP"))
                res.SP = dr["SP"].ToString();

            if (dicColumns.ContainsKey("ST"))
            {
                res.ST = !dr.IsDBNull(dr.GetOrdinal("ST")) && Int32.TryParse(dr["ST"].ToString(), out nOut) ? nOut : 0;
            }

            if (dicColumns.ContainsKey("MKZ"))
            {
                res.MKZ = !dr.IsDBNull(dr.GetOrdinal("MKZ")) && Int32.TryParse(dr["MKZ"].ToString(), out nOut) ? nOut : 0;
            }

            if (dicColumns.ContainsKey("BANKKONTO"))
                res.BANKKONTO = dr["BANKKONTO"].ToString();

            if (dicColumns.ContainsKey("BLZ"))
                res.BLZ = dr["BLZ"].ToString();

            if (dicColumns.ContainsKey("BANKKONTO2"))
                res.BANKKONTO2 = dr["BANKKONTO2"].ToString();

            if (dicColumns.ContainsKey("BLZ2"))
                res.BLZ2 = dr["BLZ2"].ToString();

            if (dicColumns.ContainsKey("IBAN"))
                res.IBAN = dr["IBAN"].ToString();

            if (dicColumns.ContainsKey("IBAN2"))
                res.IBAN2 = dr["IBAN2"].ToString();

            if (dicColumns.ContainsKey("STRASSE"))
                res.STRASSE = dr["STRASSE"].ToString();

            if (dicColumns.ContainsKey("PLZ"))
                res.PLZ = dr["PLZ"].ToString();

            if (dicColumns.ContainsKey("ORT"))
                res.ORT = dr["ORT"].ToString();

            if (dicColumns.ContainsKey("POSTFACH"))
                res.POSTFACH = dr["POSTFACH"].ToString();

            if (dicColumns.ContainsKey("LAND"))
                res.LAND = dr["LAND"].ToString();

            if (dicColumns.ContainsKey("TEL1"))
                res.TEL1 = dr["TEL1"].ToString();

            if (dicColumns.ContainsKey("TEL2"))
                res.TEL2 = dr["TEL2"].ToString();

            if (dicColumns.ContainsKey("FAX"))
                res.FAX = dr["FAX"].ToString();

            if (dicColumns.ContainsKey("EMAIL"))
                res.EMAIL = dr["EMAIL"].ToString();

            if (dicColumns.ContainsKey("KUNDENNR"))
                res.KUNDENNR = dr["KUNDENNR"].ToString();

            if (dicColumns.ContainsKey("FIRMENBEZ"))
                res.FIRMENBEZ = dr["FIRMENBEZ"].ToString();

            if (dicColumns.ContainsKey("MND_NAME"))
                res.MND_NAME = dr["MND_NAME"].ToString();

            if (dicColumns.ContainsKey("MND_STRASSE"))
                res.MND_STRASSE = dr["MND_STRASSE"].ToString();

            if (dicColumns.ContainsKey("MND_PLZ"))
                res.MND_PLZ = dr["MND_PLZ"].ToString();

            if (dicColumns.ContainsKey("MND_ORT"))
                res.MND_ORT = dr["MND_ORT"].ToString();

            if (dicColumns.ContainsKey("MND_POSTFACH"))
                res.MND_POSTFACH = dr["MND_POSTFACH"].ToString();

            if (dicColumns.ContainsKey("MND_13B"))
            {
                res.MND_13B = !dr.IsDBNull(dr.GetOrdinal("MND_13B")) && Int32.TryParse(dr["MND_13B"].ToString(), out nOut) ? nOut : 0;
            }

            if (dicColumns.ContainsKey("MND_RNR_MUSTER"))
                res.MND_RNR_MUSTER = dr["MND_RNR_MUSTER"].ToString();

            if (dicColumns.ContainsKey("MND_EU"))
            {
                res.MND_EU = !dr.IsDBNull(dr.GetOrdinal("MND_EU")) && Int32.TryParse(dr["MND_EU"].ToString(), out nOut) ? nOut : 0;
            }

            if (dicColumns.ContainsKey("PROBLEMFLAG"))
            {
                res.PROBLEMFLAG = !dr.IsDBNull(dr.GetOrdinal("PROBLEMFLAG")) && Int32.TryParse(dr["PROBLEMFLAG"].ToString(), out nOut) ? nOut : 0;
            }

            if (dicColumns.ContainsKey("UKNR"))
            {
                res.UKNR = !dr.IsDBNull(dr.GetOrdinal("UKNR")) && Int32.TryParse(dr["UKNR"].ToString(), out nOut) ? nOut : 0;
            }

            if (dicColumns.ContainsKey("BIC1"))
                res.BIC1 = dr["BIC1"].ToString();

            if (dicColumns.ContainsKey("BIC2"))
                res.BIC2 = dr["BIC2"].ToString();

            // The WORKFLOW column fills WORKFLOWNAME; WORKFLOWId is set afterwards by the reader
            // helpers from this name.
            if (dicColumns.ContainsKey("WORKFLOW"))
                res.WORKFLOWNAME = dr["WORKFLOW"].ToString();

            if (dicColumns.ContainsKey("ENABLE_WFNOTES"))
            {
                res.ENABLE_WFNOTES = !dr.IsDBNull(dr.GetOrdinal("ENABLE_WFNOTES")) && Int32.TryParse(dr["ENABLE_WFNOTES"].ToString(), out nOut) ? nOut : 0;
            }

            // Prüfe ob die Columns vorhanden sind
            if (dicColumns.ContainsKey("VORSCHLAG_UID") && !string.IsNullOrEmpty(dr["VORSCHLAG_UID"].ToString()))
            {
                // Both suggestion objects are placeholders holding only the UID; the helpers
                // replace them with loaded data when asked to. An empty or NULL VORSCHLAG_UID
                // leaves both null.
                res.KontenVorschlaege = new SysBuVorschlagInfos();
                res.KontenVorschlaege.UID = dr["VORSCHLAG_UID"].ToString();

                res.KontenVorschlag = new Sys_Konten_VorschlagInfo();
                res.KontenVorschlag.UID = dr["VORSCHLAG_UID"].ToString();
            }

            if (dicColumns.ContainsKey("ASK_USER_IF_EMPTY_VORSCHLAG"))
            {
                res.ASK_USER_IF_EMPTY_VORSCHLAG = !dr.IsDBNull(dr.GetOrdinal("ASK_USER_IF_EMPTY_VORSCHLAG")) && Int32.TryParse(dr["ASK_USER_IF_EMPTY_VORSCHLAG"].ToString(), out nOut) ? nOut : 0;
            }

            if (dicColumns.ContainsKey("SEPA"))
            {
                res.SEPA = !dr.IsDBNull(dr.GetOrdinal("SEPA")) && Int32.TryParse(dr["SEPA"].ToString(), out nOut) ? nOut : 0;
            }

            if (dicColumns.ContainsKey("ALT_BU_KONTO"))
            {
                res.ALT_BU_KONTO = !dr.IsDBNull(dr.GetOrdinal("ALT_BU_KONTO")) && Int64.TryParse(dr["ALT_BU_KONTO"].ToString(), out lngOut) ? lngOut : 0L;
            }

            if (dicColumns.ContainsKey("LKZ"))
            {
                res.LKZ = dr["LKZ"].ToString();
            }

            if (dicColumns.ContainsKey("MND_LKZ"))
            {
                res.MND_LKZ = dr["MND_LKZ"].ToString();
            }

            if (dicColumns.ContainsKey("KI_ENABLED"))
            {
                // NULL counts as enabled; otherwise only the text '1' is true, so '0' or '2' give
                // false.
                if (dr.IsDBNull(dr.GetOrdinal("KI_ENABLED")))
                {
                    res.KI_ENABLED = true;
                }
                else
                {
                    res.KI_ENABLED = dr["KI_ENABLED"].ToString() == "1";
                }
            }
            // The column exists only in the nSA 2 queries with the SYS_KI_TAGS join; elsewhere
            // HAS_LEARNINGDATA keeps its default.
            if (dicColumns.ContainsKey("HAS_LEARNINGDATA"))
            {
                res.HAS_LEARNINGDATA = dr["HAS_LEARNINGDATA"].ToString() == "1" ? true : false;
            }

            if (dicColumns.ContainsKey("MINUS_GUTSCHRIFT"))
            {
                res.MINUS_GUTSCHRIFT = !dr.IsDBNull(dr.GetOrdinal("MINUS_GUTSCHRIFT")) && Int32.TryParse(dr["MINUS_GUTSCHRIFT"].ToString(), out nOut) ? nOut : 0;
            }

            if (dicColumns.ContainsKey("W_IDNR"))
                res.W_IDNR = dr["W_IDNR"].ToString();

            return res;
        }

        /// <summary>
        /// Returns the SYS_ID of the WFPOOL row with the highest REVISION for the given name, or an
        /// empty string when no row has that name. Example: name 'X' with revisions 1, 2 and 3
        /// returns the SYS_ID of revision 3.
        /// </summary>
        private static string GetLastRevisionIdFromName(string sWFName, OdbcConnection con)
        {
            string result = string.Empty;
            if (con.State != ConnectionState.Open) con.Open();

            // The subquery finds MAX(REVISION) per NAME and the join keeps only the rows at that
            // revision; if two rows share the top revision, only the first one read is used.
            string sqlCmd = @"select WFPOOL.SYS_ID, WFPOOL.BASE_ID, WFPOOL.TEMPLATE_ID, WFPOOL.NAME, WFPOOL.XAML, WFPOOL.INACTIV, WFPOOL.SYSTEM_WORKFLOW, WFPOOL.REVISION
from
WFPOOL 
inner join
(
select NAME, MAX(REVISION) as REVISION from WFPOOL 
group by NAME
) as WF_LAST_VERSION
on (WFPOOL.NAME=WF_LAST_VERSION.NAME and WFPOOL.REVISION=WF_LAST_VERSION.REVISION)
where WFPOOL.NAME=?
order by WFPOOL.NAME";

            var odbcCmd = new OdbcCommand("", con);
            odbcCmd.CommandText = sqlCmd;
            odbcCmd.Parameters.AddWithValue("", sWFName);

            // The reader is disposed here, so the helpers' loop can run the next query on the same
            // connection.
            using (var drowWF = odbcCmd.ExecuteReader())
            {
                if (drowWF.Read())
                {
                    result = drowWF["SYS_ID"].ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// Löscht ein Personenkonto aus der Datenbank.
        /// </summary>
        /// <param name="PKInfo"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static CManageError Delete(int nMandNr, int nKanzlei, int nFibu,
                                            int nBetriebNr, long nNr, int nSA, OdbcConnection con)
        {
            // Returns null on success and a CManageError otherwise; a missing account is an error
            // here, unlike GetById, which returns null for it.
            CManageError result = null;
            var sPKInfoMsgString = GetPSMsgString(nMandNr, nKanzlei, nFibu, nBetriebNr, nNr, nSA);
            var sErrorMsg = string.Format("Das Personenkonto [{0}] konnte nicht gelöscht werden.", sPKInfoMsgString);
            if (con == null)
            {
                result = new CManageError(string.Format("{0} Der Parameter con ist null.", sErrorMsg));
                return result;
            }
            try
            {
                string sSqlcmd = "select count(MANDNR) from LIEFERANTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? and  SA=?";
                var sqlCmd = new OdbcCommand(sSqlcmd, con);
                sqlCmd.Parameters.AddWithValue("", nMandNr);
                sqlCmd.Parameters.AddWithValue("", nKanzlei);
                sqlCmd.Parameters.AddWithValue("", nFibu);
                sqlCmd.Parameters.AddWithValue("", nBetriebNr);
                sqlCmd.Parameters.AddWithValue("", nNr);
                sqlCmd.Parameters.AddWithValue("", nSA);
                
                // The command is prepared before the connection is opened; opening only has to
                // come before ExecuteScalar.
                if (con.State != ConnectionState.Open) con.Open();
                object scalar = sqlCmd.ExecuteScalar();

                int nCount = -1;
                if (scalar == null || !Int32.TryParse(scalar.ToString(), out nCount) || nCount == 0)
                {
                    result = new CManageError();
                    if (nCount == 0)
                    {
                        result.ErrorMsg = string.Format("Das Personenkonto [{0}] existiert nicht.", sPKInfoMsgString);
                    }
                    else
                    {
                        result.ErrorMsg = sErrorMsg;
                    }
                }
                if (result == null)
                {
                    // The row is read with its suggestions before it is deleted, because the
                    // VORSCHLAG_UID needed below is gone once the row is removed.
                    var tmpPers = GetById(nMandNr, nKanzlei, nFibu, nBetriebNr, nNr, nSA, con, true);

                    // The same command object is reused with cleared parameters; the delete uses
                    // the same six-part key in the same order.
                    sqlCmd.Parameters.Clear();
                    sqlCmd.CommandText = "delete from LIEFERANTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? and  SA=?";
                    sqlCmd.Parameters.AddWithValue("", nMandNr);
                    sqlCmd.Parameters.AddWithValue("", nKanzlei);
                    sqlCmd.Parameters.AddWithValue("", nFibu);
                    sqlCmd.Parameters.AddWithValue("", nBetriebNr);
                    sqlCmd.Parameters.AddWithValue("", nNr);
                    sqlCmd.Parameters.AddWithValue("", nSA);
                    sqlCmd.ExecuteNonQuery();

                    // The account suggestion's UID is used first and the booking list's second;
                    // both come from the same VORSCHLAG_UID in the reader.
                    var uid = tmpPers.KontenVorschlag?.UID;               
                    if (string.IsNullOrEmpty(uid))
                    { 
                        uid = tmpPers.KontenVorschlaege?.UID;
                    }

                    if (!string.IsNullOrEmpty(uid))
                    {
                        // Löschen des Kontenvorschlagsarrays
                        var resultDeleteKV = CSysVorschlag.Delete(uid , con);
                        // Löschen des alten Kontenvorschlages fehlgeschlagen
                        if (!resultDeleteKV.Result && resultDeleteKV.Error != null)
                        {
                            // By this point the LIEFERANTEN row is already deleted, so this error
                            // concerns only the linked suggestion.
                            result = new CManageError(string.Format("Fehler beim Löschen des Kontenvorschlags : {0}", uid));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is the key text, a period, a newline and the exception message, e.g.
                // 'Mandantnummer: 1, …, SA-Flag: 0.' followed by the message on the next line.
                result = new CManageError(string.Format("{2}.{0}{1}", Environment.NewLine, ex.Message, sPKInfoMsgString, sErrorMsg));
            }
            return result;
        }

        /// <summary>
        /// Builds the key description used in the existence and delete messages from the six key
        /// values.
        /// </summary>
        private static string GetPSMsgString(int nMandNr, int nKanzlei, int nFibu,
                                                int nBetriebNr, long nNr, int nSA)
        {
            return string.Format("Mandantnummer: {0}, Kanzlei: {1}, Fibu: {2}, Betriebnummer: {3}, Personenkontonummer: {4}, SA-Flag: {5}", nMandNr, nKanzlei, nFibu, nBetriebNr, nNr,nSA);
        }

        /// <summary>
        /// Overload reading the key from an info object; pk must not be null.
        /// </summary>
        private static string GetPSMsgString(PersonenKontoInfo pk)
        {
            return GetPSMsgString(pk.MANDNR, pk.KANZLEI, pk.FIBU, pk.BETRIEBNR, pk.NR, pk.SA);
        }

        /// <summary>
        /// Vergleichen der Personenkonteninformationen
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="arg2"></param>
        /// <returns></returns>
        public static bool Compare(PersonenKontoInfo arg1, PersonenKontoInfo arg2)
        {
            // Field-by-field equality with == on each value; strings compare by content, and null
            // differs from an empty string. WORKFLOWNAME, WORKFLOWId and the suggestion objects
            // take no part, so accounts differing only there compare equal. Both arguments must be
            // non-null.
            return
                arg1.MANDNR == arg2.MANDNR &&
                arg1.KANZLEI == arg2.KANZLEI &&
                arg1.FIBU == arg2.FIBU &&
                arg1.BETRIEBNR == arg2.BETRIEBNR &&
                arg1.NR == arg2.NR &&
                arg1.SA == arg2.SA &&
                arg1.BEZEICHNUNG == arg2.BEZEICHNUNG &&
                arg1.KONTO == arg2.KONTO &&
                arg1.FORMULAR == arg2.FORMULAR &&
                arg1.U_ST_ID == arg2.U_ST_ID &&
                arg1.STEUERNR == arg2.STEUERNR &&
                arg1.KOST_WERT == arg2.KOST_WERT &&
                arg1.NZT == arg2.NZT &&
                arg1.ZKZ == arg2.ZKZ &&
                arg1.SP == arg2.SP &&
                arg1.ST == arg2.ST &&
                arg1.MKZ == arg2.MKZ &&
                arg1.BANKKONTO == arg2.BANKKONTO &&
                arg1.BLZ == arg2.BLZ &&
                arg1.IBAN == arg2.IBAN &&
                arg1.BANKKONTO2 == arg2.BANKKONTO2 &&
                arg1.BLZ2 == arg2.BLZ2 &&
                arg1.IBAN2 == arg2.IBAN2 &&
                arg1.STRASSE == arg2.STRASSE &&
                arg1.PLZ == arg2.PLZ &&
                arg1.ORT == arg2.ORT &&
                arg1.POSTFACH == arg2.POSTFACH &&
                arg1.LAND == arg2.LAND &&
                arg1.TEL1 == arg2.TEL1 &&
                arg1.TEL2 == arg2.TEL2 &&
                arg1.FAX == arg2.FAX &&
                arg1.EMAIL == arg2.EMAIL &&
                arg1.KUNDENNR == arg2.KUNDENNR &&
                arg1.FIRMENBEZ == arg2.FIRMENBEZ &&
                arg1.MND_NAME == arg2.MND_NAME &&
                arg1.MND_STRASSE == arg2.MND_STRASSE &&
                arg1.MND_PLZ == arg2.MND_PLZ &&
                arg1.MND_ORT == arg2.MND_ORT &&
                arg1.MND_POSTFACH == arg2.MND_POSTFACH &&
                arg1.MND_13B == arg2.MND_13B &&
                arg1.MND_RNR_MUSTER == arg2.MND_RNR_MUSTER &&
                arg1.MND_EU == arg2.MND_EU &&
                arg1.PROBLEMFLAG == arg2.PROBLEMFLAG &&
                arg1.UKNR == arg2.UKNR &&
                arg1.BIC1 == arg2.BIC1 &&
                arg1.BIC2 == arg2.BIC2 &&
                arg1.ASK_USER_IF_EMPTY_VORSCHLAG == arg2.ASK_USER_IF_EMPTY_VORSCHLAG &&
                arg1.ENABLE_WFNOTES == arg2.ENABLE_WFNOTES &&
                arg1.SEPA == arg2.SEPA &&
                arg1.ALT_BU_KONTO == arg2.ALT_BU_KONTO &&
                arg1.LKZ == arg2.LKZ &&
                arg1.MND_LKZ == arg2.MND_LKZ &&
                arg1.KI_ENABLED == arg2.KI_ENABLED &&
                arg1.MINUS_GUTSCHRIFT == arg2.MINUS_GUTSCHRIFT &&
                arg1.W_IDNR == arg2.W_IDNR;
        }
        /// <summary>
        /// Prüft ob die Kontonr im Konto Stamm vorhanden ist
        /// 
        /// </summary>
        /// <param name="nMandNr"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="nFibu"></param>
        /// <param name="nBetriebNr"></param>
        /// <param name="nStartNumber"></param>
        /// <param name="con"></param>
        /// <param name="bFillGap">Wenn true füllt die Funktion Lückent auf, wenn bFill false, überschreibt der return Wert nStartNumber gegebenenfalls</param>
        /// <returns></returns>
        public static long GetNextFreeNumber(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, long nStartNumber, int nSA, bool bFillGap, OdbcConnection con)
        {
            // -1 signals failure: a query exception, or a MAX(NR) scalar that is not a long, such
            // as DBNull for no matching rows.
            long result = -1;
            try
            {
                if (con.State != ConnectionState.Open) con.Open();


                OdbcCommand sqlCmd = new OdbcCommand("SELECT MAX(NR) AS MAX_NR FROM LIEFERANTEN  where MANDNR = ? and KANZLEI = ? and FIBU = ? and BETRIEBNR = ? and SA = ?", con);
                sqlCmd.Parameters.AddWithValue("", nMandNr);
                sqlCmd.Parameters.AddWithValue("", nKanzlei);
                sqlCmd.Parameters.AddWithValue("", nFibu);
                sqlCmd.Parameters.AddWithValue("", nBetriebNr);
                sqlCmd.Parameters.AddWithValue("", nSA);
                object scalar = sqlCmd.ExecuteScalar();
                // The type test needs the driver to return MAX(NR) as long; any other type leaves
                // result at -1. Example: a maximum of 70012 gives 70013.
                if (scalar != null && scalar is long)
                {
                    result = (long)scalar + 1;
                }
            }
            catch
            {
                return -1;
            }

            // Without bFillGap the method returns MAX(NR)+1 and nStartNumber plays no part.
            if (bFillGap)
            {
                OdbcDataReader dr = null;
                try
                {


                    // nStartNumber is written into the text; the NR values above it come back in
                    // ascending order for the gap scan.
                    OdbcCommand sqlCmd2 = new OdbcCommand(string.Format("select NR from LIEFERANTEN where MANDNR = ? and KANZLEI = ? and FIBU = ? and BETRIEBNR = ? and SA = ? and NR > {0} order by NR ASC", nStartNumber), con);
                    sqlCmd2.Parameters.AddWithValue("", nMandNr);
                    sqlCmd2.Parameters.AddWithValue("", nKanzlei);
                    sqlCmd2.Parameters.AddWithValue("", nFibu);
                    sqlCmd2.Parameters.AddWithValue("", nBetriebNr);
                    sqlCmd2.Parameters.AddWithValue("", nSA);

                    dr = sqlCmd2.ExecuteReader();
                    // The scan starts from nStartNumber, so a gap right above it is found as well.
                    long lTMP = nStartNumber;
                    while (dr.Read())
                    {
                        long lCurrent = 0;

                        if (Int64.TryParse(dr["NR"].ToString(), out lCurrent))
                        {
                            // The first gap above the running value wins. Example: start 100 with
                            // rows 101, 102, 105: lTMP moves 100, 101, 102, then 103 < 105 gives
                            // 103. Without a gap, result stays MAX(NR)+1.
                            if (lTMP + 1 < lCurrent)
                            {
                                result = lTMP + 1;
                                break;
                            }
                            else
                            {
                                // Rows whose NR does not parse as Int64 are skipped without moving
                                // lTMP.
                                lTMP = lCurrent;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure during the gap scan returns -1 even though MAX(NR)+1 was already
                    // found.
                    return -1;
                }
                finally
                {
                    if (dr != null && !dr.IsClosed)
                    {
                        dr.Close();
                    }
                }
            }
            else
            {
                return result;
            }
            // Max keeps the result at or above nStartNumber; start 200 with MAX(NR) 102 and no
            // rows above 200 gives max(103, 200) = 200. A found gap is at least nStartNumber + 1,
            // so nStartNumber itself comes back only through this Max.
            return Math.Max(result, nStartNumber);
        }
        /// <summary>
        /// Returned Dictionary<Personenkontonummer, ALT_Bu_KontoNummer> - Key ist die Personenkontonummer, Value ist die
        /// ALT_BU_KONTONUMMER
        /// </summary>
        /// <param name="nMandNr"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="nFibu"></param>
        /// <param name="nBetriebNr"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static Dictionary<long, long> GetAltBuKontoDicFromMandant(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, OdbcConnection con)
        {
            // A null connection or any exception returns null; no matching rows return an empty
            // dictionary.
            Dictionary<long, long> dicResult = null;

            if (con != null)
            {
                // Only rows with ALT_BU_KONTO above 0 are read; SA is not part of the filter, so
                // one NR under two SA values gives two rows.
                string sqlCmd = "select l.NR , l.ALT_BU_KONTO from LIEFERANTEN l where l.MANDNR = ? and l.KANZLEI = ? and l.FIBU = ? and l.BETRIEBNR = ? and l.ALT_BU_KONTO >0";

                try
                {
                    // The connection is not opened here; the caller must pass an open one,
                    // otherwise ExecuteReader throws and the result is null.
                    using (var odbcCmd = new OdbcCommand(sqlCmd, con))
                    {
                        dicResult = new Dictionary<long, long>();
                        odbcCmd.Parameters.AddWithValue("", nMandNr);
                        odbcCmd.Parameters.AddWithValue("", nKanzlei);
                        odbcCmd.Parameters.AddWithValue("", nFibu);
                        odbcCmd.Parameters.AddWithValue("", nBetriebNr);
                        using (OdbcDataReader drow2 = odbcCmd.ExecuteReader())
                        {
                            while (drow2.Read())
                            {
                                long lNr = 0;
                                if (long.TryParse(drow2["NR"].ToString(), out lNr))
                                {
                                    long lBuKonto = 0;
                                    if (long.TryParse(drow2["ALT_BU_KONTO"].ToString(), out lBuKonto))
                                    {
                                        // Dictionary.Add throws on a repeated NR, and the catch
                                        // turns that into a null result for the whole call.
                                        dicResult.Add(lNr, lBuKonto);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    dicResult = null;
                }
            }
            return dicResult;
        }

        /// <summary>
        /// Sets KI_ENABLED to 1 or 0 on the row matching the six-part key and KUNDENNR; returns
        /// true only when at least one row changed, false when none matched or the statement
        /// failed.
        /// </summary>
        public static bool Update_KI_Enabled(int nMandNr, int nKanzlei, int nFIBU, int nBetriebNr, long lNR, int nSA, string sKundenNr, bool bNewValue, OdbcConnection con)
        {
            // The command takes the caller's connection; opening happens inside the try, so a
            // failure to open also returns false.
            var sqlCmd = new OdbcCommand("", con);
            sqlCmd.CommandText = "update LIEFERANTEN set KI_ENABLED = ?" +
                " where MANDNR = ?" +
                " and KANZLEI = ? and FIBU = ?" +
                " and BETRIEBNR = ? and NR = ? and SA = ? and KUNDENNR =?";

            // Markers are positional: the new value first, then the WHERE values in clause order,
            // ending with KUNDENNR.
            sqlCmd.Parameters.AddWithValue("", bNewValue ? 1 : 0);

            sqlCmd.Parameters.AddWithValue("", nMandNr);
            sqlCmd.Parameters.AddWithValue("", nKanzlei);
            sqlCmd.Parameters.AddWithValue("", nFIBU);
            sqlCmd.Parameters.AddWithValue("", nBetriebNr);
            sqlCmd.Parameters.AddWithValue("", lNR);
            sqlCmd.Parameters.AddWithValue("", nSA);
            sqlCmd.Parameters.AddWithValue("", sKundenNr);

            try
            {
                if (con.State != ConnectionState.Open) con.Open();
                
                return sqlCmd.ExecuteNonQuery() > 0;

            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Löscht die gelernten Daten in 
        /// - SYS_MASKEN
        /// - SYS_REGELN
        /// - und SYS_KI_TAGS
        /// </summary>
        /// <param name="nMandantNr"></param>
        /// <param name="nKanzleiNr"></param>
        /// <param name="nFibu"></param>
        /// <param name="nBetriebNr"></param>
        /// <param name="lNr"></param>
        /// <param name="nSA"></param>
        /// <param name="sKundenNr"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static bool Delete_KI_LearnData(int nMandantNr, int nKanzleiNr, int nFibu, int nBetriebNr, long lNr, int nSA, string sKundenNr, OdbcConnection con)
        {
            // A null connection is not rejected here; the first command then fails inside the try
            // and the method returns false.
            if (con != null)
            {
                if (con.State != ConnectionState.Open) con.Open();
            }

            // The mask name is the mandant number padded to eight digits, the account number and
            // '_KI'; mandant 42 with NR 70001 gives '00000042_70001_KI'.
            string sMaskenName = string.Format("{0}_{1}_KI", nMandantNr.ToString("00000000"), lNr.ToString());


            // The mask is found by name, KANZLEI and FIBU; BETRIEBNR does not enter this lookup,
            // only the later SYS_KI_TAGS delete.
            string sqlCmd = "select MASK_ID from SYS_MASKEN where MASK_NAME = ? and KANZLEI=? and FIBU=?";

            // Ist ein Ganzzahlwert!
            int nMaskId = -1;
            try
            {
                using (var odbcCmd = new OdbcCommand(sqlCmd, con))
                {
                    odbcCmd.Parameters.AddWithValue("", sMaskenName);
                    odbcCmd.Parameters.AddWithValue("", nKanzleiNr);
                    odbcCmd.Parameters.AddWithValue("", nFibu);
                    using (OdbcDataReader drow2 = odbcCmd.ExecuteReader())
                    {
                        if (drow2.Read())
                        {
                            // The cast expects MASK_ID as Int32; another type throws, which
                            // returns false before anything is deleted.
                            nMaskId = (int)drow2["MASK_ID"];
                        }
                    }

                    // lösche die Maskendefintion aus sys_masken/sys_regeln
                    if (nMaskId != -1)
                    {
                        // With a mask found, its SYS_MASKEN row and then its SYS_REGELN rows are
                        // deleted by MASK_ID.
                        odbcCmd.Parameters.Clear();
                        odbcCmd.CommandText = "delete from SYS_MASKEN where MASK_ID = ?";
                        odbcCmd.Parameters.AddWithValue("", nMaskId);
                        odbcCmd.ExecuteNonQuery();

                        odbcCmd.Parameters.Clear();
                        odbcCmd.CommandText = "delete from SYS_REGELN where MASK_ID = ?";
                        odbcCmd.Parameters.AddWithValue("", nMaskId);
                        odbcCmd.ExecuteNonQuery();
                    }

                    // SYS_KI_TAGS rows for the account are deleted whether or not a mask existed;
                    // this is the table behind HAS_LEARNINGDATA in the nSA 2 queries.
                    odbcCmd.Parameters.Clear();
                    odbcCmd.CommandText = "delete from SYS_KI_TAGS where MANDNR = ? and KANZLEI = ? and FIBU = ? and BETRIEBNR = ? and NR= ? ";
                    odbcCmd.Parameters.AddWithValue("", nMandantNr);
                    odbcCmd.Parameters.AddWithValue("", nKanzleiNr);
                    odbcCmd.Parameters.AddWithValue("", nFibu);
                    odbcCmd.Parameters.AddWithValue("", nBetriebNr);
                    odbcCmd.Parameters.AddWithValue("", lNr);
                    odbcCmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The deletes are separate statements, so a failure partway leaves the earlier
                // deletes in place while the method reports false.
                return false;
            }
            return true;
        }
    }
}
