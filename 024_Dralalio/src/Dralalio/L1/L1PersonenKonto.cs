/*
 * Maps rows of the LIEFERANTEN table to L1PersonenKontoInfo objects over a caller-supplied ODBC
 * connection, and creates, reads, updates and deletes those rows; each row is identified by the
 * six key columns MANDNR, KANZLEI, FIBU, BETRIEBNR, NR and SA. The methods that touch the database
 * open the connection when it is not already open and leave it open, and most run a count query on
 * the key before acting. Problems come back in one of three ways: as an L1CManageError on the
 * returned object, as a null return, or (in two places in Update) as a thrown exception. GetById
 * and GetAll build a select statement and pass it to GetByQuery, which fills the objects and can
 * load the linked account suggestion through L1Sys_Konten_Vorschlag. Create, Update and Delete
 * keep the suggestion row in step with the VORSCHLAG_UID column, and GetNextFreeNumber searches
 * upward for the first unused NR.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Windows.Forms;
using UAManagement.Helpers;

namespace Dralalio.L1
{
    /// <summary>
    /// Static helpers only, with no instance state. The OdbcConnection passed to each method is
    /// shared by every command it runs, including the calls into L1Sys_Konten_Vorschlag and
    /// CDbFunctions. The caller owns the connection and must close it.
    /// </summary>
    public class L1PersonenKonto

    {
        /// <summary>
        /// Short form of Create. It writes the key, the description and fixed defaults for the
        /// other numeric columns. The method returns a result carrying an Error when validation or
        /// the existence check fails, returns null when the insert throws, and otherwise returns
        /// the filled result with Error null. Callers therefore have to test for both null and
        /// Error.
        /// </summary>
        public static L1PersonenKontoInfo Create(
            int nMandNr,
            int nKanzlei,
            int nFibu,
            int nBetriebNr,
            int nNr,
            int nSA,
            string sBezeichnung,
            OdbcConnection con)
        {
            var result = new L1PersonenKontoInfo();

            // Base text shared by every error this overload sets, so each message starts with the
            // same failure sentence.
            string msg = "Das Objekt PersonenKontoInfo konnte nicht erzeugt werden.";
            // Readable summary of the six key values. Here it is used only in the "already exists"
            // message.
            string psMsg = GetPSMsgString(nMandNr, nKanzlei, nFibu, nBetriebNr, nNr, nSA);

            if (con == null)
            {
                result.Error = new L1CManageError($"{msg} Der Parameter con ist null.");
                return result;
            }

            // A null or empty description passes. Only a length above 255 is rejected, so 255
            // characters pass and 256 return an error before any database access.
            if (!string.IsNullOrEmpty(sBezeichnung) && sBezeichnung.Length > 255)
            {
                result.Error = new L1CManageError($"{msg} Der Parameter sBezeichnung ist ungültig.");
                return result;
            }

            // Only 0, 1 and 2 pass. For example, -1 or 3 returns an error without opening the
            // connection.
            if (nSA < 0 || nSA > 2)
            {
                result.Error = new L1CManageError($"{msg} Der Parameter nSA ist ungültig.");
                return result;
            }

            result.MANDNR = nMandNr;
            result.KANZLEI = nKanzlei;
            result.FIBU = nFibu;
            result.BETRIEBNR = nBetriebNr;
            result.BEZEICHNUNG = sBezeichnung;
            result.NR = nNr;
            result.SA = nSA;
            // This overload always stores 1 in this flag. The long overload stores whatever the
            // caller passes.
            result.ASK_USER_IF_EMPTY_VORSCHLAG = 1;

            // Counts the rows with the full six-part key. A result of 0 means the key is free and
            // the insert may go ahead.
            string quabetroSqlCmd =
                "select count(MANDNR) from LIEFERANTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? and  SA=?";




            try
            {
                // Opens the connection only when needed and never closes it here, so the caller's
                // connection stays open after the method returns.
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                // ODBC binds ? placeholders by position and ignores the empty names, so the six
                // values must be added in the same order as the ? marks in the where clause.
                OdbcCommand cmdCheckExists = new OdbcCommand(quabetroSqlCmd, con);
                cmdCheckExists.Parameters.AddWithValue("", result.MANDNR);
                cmdCheckExists.Parameters.AddWithValue("", result.KANZLEI);
                cmdCheckExists.Parameters.AddWithValue("", result.FIBU);
                cmdCheckExists.Parameters.AddWithValue("", result.BETRIEBNR);
                cmdCheckExists.Parameters.AddWithValue("", result.NR);
                cmdCheckExists.Parameters.AddWithValue("", result.SA);

                object checkObj = cmdCheckExists.ExecuteScalar();
                int exists = -1;
                // On a failed TryParse the out value becomes 0, so only a null scalar keeps exists
                // at -1. Traced cases: "0" gives no error and the insert runs; "1" gives the
                // "already exists" message; null or non-numeric text gives the generic msg.
                if (checkObj == null || !Int32.TryParse(checkObj.ToString(), out exists) || exists == 1)
                {
                    result.Error = new L1CManageError();
                    if (exists == 1)
                    {
                        result.Error.ErrorMsg = $"Das Personenkonto [{psMsg}] existiert schon.";
                    }
                    else
                    {
                        result.Error.ErrorMsg = msg;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from opening or counting replaces the error with msg followed by
                // the exception text on a new line. The insert below is then skipped.
                result.Error = new L1CManageError($"{msg}{Environment.NewLine}{ex.Message}");
            }

            // The insert runs only when no validation, count or exception error was recorded.
            if (result.Error == null)
            {

                try
                {
                    // Nineteen columns against nineteen placeholders. The line break inside the
                    // string is only whitespace in the SQL. The eleven columns from KONTO through
                    // UKNR are bound to 0 below.
                    quabetroSqlCmd =
                    "insert into LIEFERANTEN (MANDNR, KANZLEI, FIBU, BETRIEBNR, NR, SA,BEZEICHNUNG\r\n" +
                    ",KONTO,NZT,ZKZ,ST,MKZ,PLZ,MND_PLZ,MND_13B,MND_EU,PROBLEMFLAG,UKNR,ASK_USER_IF_EMPTY_VORSCHLAG) " +
                    "values (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";

                    OdbcCommand cmdCreate = new OdbcCommand(quabetroSqlCmd, con);
                    cmdCreate.Parameters.AddWithValue("", result.MANDNR);
                    cmdCreate.Parameters.AddWithValue("", result.KANZLEI);
                    cmdCreate.Parameters.AddWithValue("", result.FIBU);
                    cmdCreate.Parameters.AddWithValue("", result.BETRIEBNR);
                    cmdCreate.Parameters.AddWithValue("", result.NR);
                    cmdCreate.Parameters.AddWithValue("", result.SA);
                    // The description goes in as passed, including a null or empty value, because
                    // the short overload does not skip null strings the way the long one does.
                    cmdCreate.Parameters.AddWithValue("", result.BEZEICHNUNG);
                    // These eleven zeros fill KONTO, NZT, ZKZ, ST, MKZ, PLZ, MND_PLZ, MND_13B,
                    // MND_EU, PROBLEMFLAG and UKNR, in the column order of the insert.
                    cmdCreate.Parameters.AddWithValue("", 0);
                    cmdCreate.Parameters.AddWithValue("", 0);
                    cmdCreate.Parameters.AddWithValue("", 0);
                    cmdCreate.Parameters.AddWithValue("", 0);
                    cmdCreate.Parameters.AddWithValue("", 0);
                    cmdCreate.Parameters.AddWithValue("", 0);
                    cmdCreate.Parameters.AddWithValue("", 0);
                    cmdCreate.Parameters.AddWithValue("", 0);
                    cmdCreate.Parameters.AddWithValue("", 0);
                    cmdCreate.Parameters.AddWithValue("", 0);
                    cmdCreate.Parameters.AddWithValue("", 0);
                    cmdCreate.Parameters.AddWithValue("", result.ASK_USER_IF_EMPTY_VORSCHLAG);
                    cmdCreate.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    // A failed insert yields null rather than a result with an Error, so there is
                    // no message to show for this case.
                    return null;
                }
            }


            return result;
        }

        /// <summary>
        /// Long form of Create. Every argument is copied onto the result. In parallel, each value
        /// is added to a name/value list that later becomes both the column list and the parameter
        /// list of the insert. Integer fields are always listed; string fields are listed only when
        /// not null; the suggestion reference is listed only when a suggestion is given. The return
        /// rules match the short overload, plus null when creating the suggestion fails.
        /// </summary>
        public static L1PersonenKontoInfo Create(
            int nMandNr,
            int nKanzlei,
            int nFibu,
            int nBetriebNr,
            int nNr,
            int nSA,
            string sBezeichnung,
            string sFORMULAR,
            string sU_ST_ID,
            string sSTEUERNR,
            string sKOST_WERT,
            int nNZT,
            int nZKZ,
            string sSP,
            int nST,
            int nMKZ,
            string sBANKKONTO,
            string sBLZ,
            string sBANKKONTO2,
            string sBLZ2,
            string sIBAN,
            string sIBAN2,
            string sSTRASSE,
            int nPLZ,
            string sORT,
            string sPOSTFACH,
            string sLAND,
            string sTEL1,
            string sTEL2,
            string sFAX,
            string sEMAIL,
            string sKUNDENNR,
            string sFIRMENBEZ,
            string sMND_NAME,
            string sMND_STRASSE,
            int nMND_PLZ,
            string sMND_ORT,
            string sMND_POSTFACH,
            int nMND_13B,
            string sMND_RNR_MUSTER,
            int nMND_EU,
            int nPROBLEMFLAG,
            int nUKNR,
            L1Sys_Konten_VorschlagInfo kontenVorschlagInfo,
            int nASK_USER_IF_EMPTY_VORSCHLAG,
            OdbcConnection con)
        {
            var result = new L1PersonenKontoInfo();

            string msg = "Das Objekt PersonenKontoInfo konnte nicht erzeugt werden.";
            string psMsg = GetPSMsgString(nMandNr, nKanzlei, nFibu, nBetriebNr, nNr, nSA);

            // The same three guards as the short overload run first, so an invalid call writes
            // nothing and touches no suggestion row.
            if (con == null)
            {
                result.Error = new L1CManageError($"{msg} Der Parameter con ist null.");
                return result;
            }

            if (!string.IsNullOrEmpty(sBezeichnung) && sBezeichnung.Length > 255)
            {
                result.Error = new L1CManageError($"{msg} Der Parameter sBezeichnung ist ungültig.");
                return result;
            }




            if (nSA < 0 || nSA > 2)
            {
                result.Error = new L1CManageError($"{msg} Der Parameter nSA ist ungültig.");
                return result;
            }

            // The order of this list decides both the column order and the parameter order of the
            // insert. The two stay aligned because both are produced from this single list further
            // down.
            List<CDbFunctions.SQL_PARA> lstParaCreate = new List<CDbFunctions.SQL_PARA>();
            result.MANDNR = nMandNr;
            lstParaCreate.Add(new CDbFunctions.SQL_PARA("MANDNR", nMandNr));

            result.KANZLEI = nKanzlei;
            lstParaCreate.Add(new CDbFunctions.SQL_PARA("KANZLEI", nKanzlei));
            result.FIBU = nFibu;
            lstParaCreate.Add(new CDbFunctions.SQL_PARA("FIBU", nFibu));
            result.BETRIEBNR = nBetriebNr;
            lstParaCreate.Add(new CDbFunctions.SQL_PARA("BETRIEBNR", nBetriebNr));
            result.NR = nNr;
            lstParaCreate.Add(new CDbFunctions.SQL_PARA("NR", nNr));
            result.SA = nSA;
            lstParaCreate.Add(new CDbFunctions.SQL_PARA("SA", nSA));
            result.BEZEICHNUNG = sBezeichnung;
            // A null string leaves the column out of the insert, while an empty string is written
            // as an empty value. For example, sFORMULAR null names no FORMULAR column, but "" sets
            // FORMULAR to an empty string.
            if (sBezeichnung != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("BEZEICHNUNG", sBezeichnung));
            }

            result.FORMULAR = sFORMULAR;
            if (sFORMULAR != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("FORMULAR", sFORMULAR));
            }

            result.U_ST_ID = sU_ST_ID;
            if (sU_ST_ID != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("U_ST_ID", sU_ST_ID));
            }

            result.STEUERNR = sSTEUERNR;
            if (sSTEUERNR != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("STEUERNR", sSTEUERNR));
            }


            result.KOST_WERT = sKOST_WERT;
            if (sKOST_WERT != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("KOST_WERT", sKOST_WERT));
            }

            // Integer values are always listed, including 0, so these columns are always written.
            result.NZT = nNZT;
            lstParaCreate.Add(new CDbFunctions.SQL_PARA("NZT", nNZT));
            result.ZKZ = nZKZ;
            lstParaCreate.Add(new CDbFunctions.SQL_PARA("ZKZ", nZKZ));
            result.SP = sSP;
            if (sSP != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("SP", sSP));
            }

            result.ST = nST;
            lstParaCreate.Add(new CDbFunctions.SQL_PARA("ST", nST));
            result.MKZ = nMKZ;
            lstParaCreate.Add(new CDbFunctions.SQL_PARA("MKZ", nMKZ));
            result.BANKKONTO = sBANKKONTO;
            if (sBANKKONTO != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("BANKKONTO", sBANKKONTO));
            }

            result.BLZ = sBLZ;
            if (sBLZ != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("BLZ", sBLZ));
            }

            result.BANKKONTO2 = sBANKKONTO2;
            if (sBANKKONTO2 != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("BANKKONTO2", sBANKKONTO2));
            }

            result.BLZ2 = sBLZ2;
            if (sBLZ2 != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("BLZ2", sBLZ2));
            }

            result.IBAN = sIBAN;
            if (sIBAN != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("IBAN", sIBAN));
            }

            result.IBAN2 = sIBAN2;
            if (sIBAN2 != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("IBAN2", sIBAN2));
            }

            result.STRASSE = sSTRASSE;
            if (sSTRASSE != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("STRASSE", sSTRASSE));
            }

            result.PLZ = nPLZ;
            lstParaCreate.Add(new CDbFunctions.SQL_PARA("PLZ", nPLZ));
            result.ORT = sORT;
            if (sORT != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("ORT", sORT));
            }

            result.POSTFACH = sPOSTFACH;
            if (sPOSTFACH != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("POSTFACH", sPOSTFACH));
            }

            result.LAND = sLAND;
            if (sLAND != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("LAND", sLAND));
            }

            result.TEL1 = sTEL1;
            if (sTEL1 != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("TEL1", sTEL1));
            }

            result.TEL2 = sTEL2;
            if (sTEL2 != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("TEL2", sTEL2));
            }

            result.FAX = sFAX;
            if (sFAX != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("FAX", sFAX));
            }

            result.EMAIL = sEMAIL;
            if (sEMAIL != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("EMAIL", sEMAIL));
            }

            result.KUNDENNR = sKUNDENNR;
            if (sKUNDENNR != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("KUNDENNR", sKUNDENNR));
            }

            result.FIRMENBEZ = sFIRMENBEZ;
            if (sFIRMENBEZ != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("FIRMENBEZ", sFIRMENBEZ));
            }

            result.MND_NAME = sMND_NAME;
            if (sMND_NAME != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("MND_NAME", sMND_NAME));
            }

            result.MND_STRASSE = sMND_STRASSE;
            if (sMND_STRASSE != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("MND_STRASSE", sMND_STRASSE));
            }

            result.MND_PLZ = nMND_PLZ;
            lstParaCreate.Add(new CDbFunctions.SQL_PARA("MND_PLZ", nMND_PLZ));
            result.MND_ORT = sMND_ORT;
            if (sMND_ORT != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("MND_ORT", sMND_ORT));
            }

            result.MND_POSTFACH = sMND_POSTFACH;
            if (sMND_POSTFACH != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("MND_POSTFACH", sMND_POSTFACH));
            }

            result.MND_13B = nMND_13B;
            lstParaCreate.Add(new CDbFunctions.SQL_PARA("MND_13B", nMND_13B));
            result.MND_RNR_MUSTER = sMND_RNR_MUSTER;
            if (sMND_RNR_MUSTER != null)
            {
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("MND_RNR_MUSTER", sMND_RNR_MUSTER));
            }

            result.MND_EU = nMND_EU;
            lstParaCreate.Add(new CDbFunctions.SQL_PARA("MND_EU", nMND_EU));
            result.PROBLEMFLAG = nPROBLEMFLAG;
            lstParaCreate.Add(new CDbFunctions.SQL_PARA("PROBLEMFLAG", nPROBLEMFLAG));
            result.UKNR = nUKNR;
            lstParaCreate.Add(new CDbFunctions.SQL_PARA("UKNR", nUKNR));

            // The reference column is written only when a suggestion is given. The suggestion row
            // itself is created before the account insert.
            if (kontenVorschlagInfo != null)
            {
                result.KontenVorschlag = kontenVorschlagInfo;
                lstParaCreate.Add(new CDbFunctions.SQL_PARA("VORSCHLAG_UID", kontenVorschlagInfo.UID));
            }

            // Unlike the short overload, the stored flag here is the caller's value, for example 0
            // instead of the fixed 1.
            result.ASK_USER_IF_EMPTY_VORSCHLAG = nASK_USER_IF_EMPTY_VORSCHLAG;
            lstParaCreate.Add(new CDbFunctions.SQL_PARA("ASK_USER_IF_EMPTY_VORSCHLAG", nASK_USER_IF_EMPTY_VORSCHLAG));

            // The single command variable is used first for the existence check and then replaced
            // by the insert command.
            OdbcCommand cmd = null;

            string quabetroSqlCmd =
                "select count(MANDNR) from LIEFERANTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? and  SA=?";


            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                cmd = new OdbcCommand(quabetroSqlCmd, con);
                cmd.Parameters.AddWithValue("", result.MANDNR);
                cmd.Parameters.AddWithValue("", result.KANZLEI);
                cmd.Parameters.AddWithValue("", result.FIBU);
                cmd.Parameters.AddWithValue("", result.BETRIEBNR);
                cmd.Parameters.AddWithValue("", result.NR);
                cmd.Parameters.AddWithValue("", result.SA);

                object checkObj = cmd.ExecuteScalar();
                int exists = -1;
                // Same decision as in the short overload: only a count of 0 lets the insert go
                // ahead, a count of 1 reports an existing account, and anything unreadable reports
                // the generic message.
                if (checkObj == null || !Int32.TryParse(checkObj.ToString(), out exists) || exists == 1)
                {
                    result.Error = new L1CManageError();
                    if (exists == 1)
                    {
                        result.Error.ErrorMsg = $"Das Personenkonto [{psMsg}] existiert schon.";
                    }
                    else
                    {
                        result.Error.ErrorMsg = msg;
                    }
                }
            }
            catch (Exception ex)
            {
                result.Error = new L1CManageError($"{msg}{Environment.NewLine}{ex.Message}");
            }

            if (result.Error == null)
            {

                try
                {
                    // Column names joined with ", ". With every optional string null and no
                    // suggestion, the list has 17 names: the six key columns, NZT, ZKZ, ST, MKZ,
                    // PLZ, MND_PLZ, MND_13B, MND_EU, PROBLEMFLAG, UKNR and
                    // ASK_USER_IF_EMPTY_VORSCHLAG.
                    string txtKeyFields =
                        string.Join(", ", lstParaCreate.Select(f => f.Name).ToArray());

                    // One ? per list entry, so the placeholder count always equals the column
                    // count. In the 17-column case above, that is 17 placeholders.
                    var placeHolders = Enumerable.Repeat('?', lstParaCreate.Count);
                    string txtValues = string.Join(", ", placeHolders.ToArray());

                    quabetroSqlCmd = $"insert into LIEFERANTEN ({txtKeyFields}) values ({txtValues})";

                    cmd = new OdbcCommand(quabetroSqlCmd, con);

                    // Values are bound in list order, which pairs each ? with the column at the
                    // same position in txtKeyFields.
                    foreach (var sql_para in lstParaCreate)
                    {
                        cmd.Parameters.AddWithValue("", sql_para.Wert);
                    }

                    // The suggestion is created after the insert command is prepared but before it
                    // runs, and inside the same try. An exception from creating the suggestion
                    // therefore also ends in the null return below.
                    if (kontenVorschlagInfo != null)
                    {
                        // A failed suggestion Create returns null before the account row is
                        // written, the same as the exception path.
                        if (L1Sys_Konten_Vorschlag.Create(kontenVorschlagInfo, con) == null)
                        {
                            return null;
                        }
                    }

                    // The account row is written only when there is no suggestion or its creation
                    // returned a non-null result.
                    cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    return null;
                }
            }

            return result;
        }

        /// <summary>
        /// Loads one account by its six-part key. The method returns null when no row matches. It
        /// returns an object whose Error is set when the count is unreadable, the select fails or
        /// the connection is missing. Otherwise it returns the first row built by GetByQuery. When
        /// bWithKontoVorschlag is true, the full suggestion is also loaded.
        /// </summary>
        public static L1PersonenKontoInfo GetById(
            int nMandNr,
            int nKanzlei,
            int nFibu,
            int nBetriebNr,
            int nNr,
            int nSA,
            OdbcConnection con,
            bool bWithKontoVorschlag)
        {
            var result = new L1PersonenKontoInfo();

            // Unlike Create, this message has no prefix sentence.
            if (con == null)
            {
                result.Error = new L1CManageError("Der Parameter con ist null.");
                return result;
            }

            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                string quabetroSqlCmd =
                    "select count(MANDNR) from LIEFERANTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? and  SA=?";

                OdbcCommand cmd = new OdbcCommand(quabetroSqlCmd, con);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nFibu);
                cmd.Parameters.AddWithValue("", nBetriebNr);
                cmd.Parameters.AddWithValue("", nNr);
                cmd.Parameters.AddWithValue("", nSA);

                object checkObj = cmd.ExecuteScalar();
                int exists = -1;
                // Here a count of 0 means "not found". The error object just created is dropped,
                // and the method returns null. Update and Delete depend on this null to detect a
                // missing account.
                if (checkObj == null || !Int32.TryParse(checkObj.ToString(), out exists) || exists == 0)
                {
                    result.Error = new L1CManageError();
                    if (exists == 0)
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
                    // Unlike the count query, the key values are formatted straight into the SQL
                    // text. Because they are int, the text holds only digits and signs; for
                    // example, the keys 1,2,3,4,5,0 become "MANDNR =1 and KANZLEI =2 ... and
                    // SA=0".
                    quabetroSqlCmd = string.Format(@"select 
    MANDNR,KANZLEI,FIBU,BETRIEBNR,
    NR,SA,BEZEICHNUNG,KONTO,FORMULAR,U_ST_ID,STEUERNR
    ,KOST_1,KOST_2,KOST_WERT,NZT,ZKZ,SP,ST,MKZ,BANKKONTO
    ,BLZ,BANKKONTO2,BLZ2,IBAN,IBAN2,STRASSE,PLZ,ORT,POSTFACH
    ,LAND,TEL1,TEL2,FAX,EMAIL,KUNDENNR,FIRMENBEZ,MND_NAME,MND_STRASSE
    ,MND_PLZ,MND_ORT,MND_POSTFACH,MND_13B,MND_RNR_MUSTER,MND_EU,PROBLEMFLAG,UKNR, VORSCHLAG_UID, ASK_USER_IF_EMPTY_VORSCHLAG
from LIEFERANTEN where MANDNR ={0} and KANZLEI ={1} and FIBU ={2} and BETRIEBNR ={3} and NR = {4} and SA={5}",
    nMandNr, nKanzlei, nFibu, nBetriebNr, nNr, nSA);

                    // The suggestion flag is passed on unchanged, so loading of the linked
                    // suggestion is decided here by the caller of GetById.
                    L1PersonenKontoInfos fiInfos = GetByQuery(con, quabetroSqlCmd, bWithKontoVorschlag);

                    if (fiInfos.Error == null)
                    {
                        // The count check above found at least one row, so element 0 is the
                        // matching account. A row-level Error set by GetByQuery, such as a failed
                        // suggestion load, is carried on that element.
                        return fiInfos.Result[0];
                    }
                    else
                    {
                        // The message from GetByQuery is appended on a new line after this
                        // method's own failure sentence.
                        result.Error = new L1CManageError($"PersonenKontoInfo konnte nicht erstellt werden. {Environment.NewLine}{fiInfos.Error.ErrorMsg}");
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from opening the connection, counting or selecting are turned into an
                // error object rather than rethrown.
                result.Error = new L1CManageError($"PersonenKontoInfo kann nicht erstellt werden. {Environment.NewLine}{ex.Message}");
            }

            return result;
        }

        /// <summary>
        /// Loads every row of LIEFERANTEN regardless of key. The method returns null for an empty
        /// table, not an empty collection. It returns an object with Error set when the count or
        /// the select fails, and otherwise returns the collection built by GetByQuery.
        /// </summary>
        public static L1PersonenKontoInfos GetAll(OdbcConnection con, bool bWithKontoVorschlag)
        {
            var result = new L1PersonenKontoInfos();

            if (con == null)
            {
                result.Error = new L1CManageError("Der Parameter con ist null.");
                return result;
            }

            try
            {
                string quabetroSqlCmd =
                    "select count(MANDNR) from LIEFERANTEN";

                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                OdbcCommand cmdGetAll = new OdbcCommand(quabetroSqlCmd, con);

                object checkObj = cmdGetAll.ExecuteScalar();
                int exists = -1;
                // A count of 0 returns null, so callers cannot tell an empty table from a
                // missing-account style result without checking for null.
                if (checkObj == null || !Int32.TryParse(checkObj.ToString(), out exists) || exists == 0)
                {
                    result.Error = new L1CManageError();
                    if (exists == 0)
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
                    // The same column list as in GetById but with no where clause. The format
                    // string has no placeholders, so string.Format returns it unchanged.
                    quabetroSqlCmd = string.Format(@"select 
    MANDNR,KANZLEI,FIBU,BETRIEBNR,
    NR,SA,BEZEICHNUNG,KONTO,FORMULAR,U_ST_ID,STEUERNR
    ,KOST_1,KOST_2,KOST_WERT,NZT,ZKZ,SP,ST,MKZ,BANKKONTO
    ,BLZ,BANKKONTO2,BLZ2,IBAN,IBAN2,STRASSE,PLZ,ORT,POSTFACH
    ,LAND,TEL1,TEL2,FAX,EMAIL,KUNDENNR,FIRMENBEZ,MND_NAME,MND_STRASSE
    ,MND_PLZ,MND_ORT,MND_POSTFACH,MND_13B,MND_RNR_MUSTER,MND_EU,PROBLEMFLAG,UKNR, VORSCHLAG_UID, ASK_USER_IF_EMPTY_VORSCHLAG
from LIEFERANTEN");

                    L1PersonenKontoInfos fiInfos = GetByQuery(con, quabetroSqlCmd, bWithKontoVorschlag);

                    if (fiInfos.Error == null)
                    {
                        // The collection from GetByQuery is returned as is. Individual rows may
                        // still carry their own Error from a failed suggestion load.
                        return fiInfos;
                    }
                    else
                    {
                        result.Error = new L1CManageError($"PersonenKontoInfo konnte nicht erstellt werden. {Environment.NewLine}{fiInfos.Error.ErrorMsg}");
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                result.Error = new L1CManageError($"PersonenKontoInfo kann nicht erstellt werden. {Environment.NewLine}{ex.Message}");
            }

            return result;
        }


        /// <summary>
        /// Runs any select statement and builds one info object per row. Each field is read only
        /// when its column exists in the result set, so a query that selects fewer columns leaves
        /// the remaining fields at their defaults. When bWithLief_Konten is true, each row with a
        /// suggestion UID gets its suggestion loaded by a separate lookup after the reader is
        /// closed.
        /// </summary>
        private static L1PersonenKontoInfos GetByQuery(OdbcConnection con, string sSqlcmd, bool bWithLief_Konten)
        {
            var result = new L1PersonenKontoInfos();
            if (con == null)
            {
                result.Error = new L1CManageError("Der Parameter con ist null.");
            }

            // Declared outside the try so the finally block can close a reader left open by an
            // exception.
            OdbcDataReader fiRootReader = null;
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                OdbcCommand cmdGetAll = new OdbcCommand(sSqlcmd, con);

                fiRootReader = cmdGetAll.ExecuteReader();

                List<L1PersonenKontoInfo> lstInfos = new List<L1PersonenKontoInfo>();

                // Maps each result column name to its position. The map is used only to test
                // whether a column is present; values are then read by name. A duplicate column
                // name makes Add throw, which the catch turns into an error result.
                Dictionary<string, int> dicOrdinals = new Dictionary<string, int>();
                for (int nCnt = 0; nCnt < fiRootReader.VisibleFieldCount; nCnt++)
                {
                    dicOrdinals.Add(fiRootReader.GetName(nCnt), nCnt);
                }

                while (fiRootReader.Read())
                {
                    L1PersonenKontoInfo info = new L1PersonenKontoInfo();

                    int nVal;
                    // Pattern used for every integer field: NULL or text that does not parse as an
                    // int gives 0. For example, "42" gives 42, NULL gives 0, and "12.5" gives 0.
                    if (dicOrdinals.ContainsKey("MANDNR"))
                        info.MANDNR = (!fiRootReader.IsDBNull(fiRootReader.GetOrdinal("MANDNR")) && Int32.TryParse(fiRootReader["MANDNR"].ToString(), out nVal)) ? nVal : 0;
                    if (dicOrdinals.ContainsKey("KANZLEI"))
                        info.KANZLEI = (!fiRootReader.IsDBNull(fiRootReader.GetOrdinal("KANZLEI")) && Int32.TryParse(fiRootReader["KANZLEI"].ToString(), out nVal)) ? nVal : 0;
                    if (dicOrdinals.ContainsKey("FIBU"))
                        info.FIBU = (!fiRootReader.IsDBNull(fiRootReader.GetOrdinal("FIBU")) && Int32.TryParse(fiRootReader["FIBU"].ToString(), out nVal)) ? nVal : 0;
                    if (dicOrdinals.ContainsKey("BETRIEBNR"))
                        info.BETRIEBNR = (!fiRootReader.IsDBNull(fiRootReader.GetOrdinal("BETRIEBNR")) && Int32.TryParse(fiRootReader["BETRIEBNR"].ToString(), out nVal)) ? nVal : 0;
                    if (dicOrdinals.ContainsKey("NR"))
                        info.NR = (!fiRootReader.IsDBNull(fiRootReader.GetOrdinal("NR")) && Int32.TryParse(fiRootReader["NR"].ToString(), out nVal)) ? nVal : 0;
                    if (dicOrdinals.ContainsKey("SA"))
                        info.SA = (!fiRootReader.IsDBNull(fiRootReader.GetOrdinal("SA")) && Int32.TryParse(fiRootReader["SA"].ToString(), out nVal)) ? nVal : 0;
                    // Pattern used for every string field: ToString on a database NULL gives an
                    // empty string, so NULL columns come back as "" and never as null.
                    if (dicOrdinals.ContainsKey("BEZEICHNUNG"))
                        info.BEZEICHNUNG = fiRootReader["BEZEICHNUNG"].ToString();
                    if (dicOrdinals.ContainsKey("KONTO"))
                        info.KONTO = (!fiRootReader.IsDBNull(fiRootReader.GetOrdinal("KONTO")) && Int32.TryParse(fiRootReader["KONTO"].ToString(), out nVal)) ? nVal : 0;
                    if (dicOrdinals.ContainsKey("FORMULAR"))
                        info.FORMULAR = fiRootReader["FORMULAR"].ToString();
                    if (dicOrdinals.ContainsKey("U_ST_ID"))
                        info.U_ST_ID = fiRootReader["U_ST_ID"].ToString();
                    if (dicOrdinals.ContainsKey("STEUERNR"))
                        info.STEUERNR = fiRootReader["STEUERNR"].ToString();
                    if (dicOrdinals.ContainsKey("KOST_WERT"))
                        info.KOST_WERT = fiRootReader["KOST_WERT"].ToString();
                    if (dicOrdinals.ContainsKey("NZT"))
                        info.NZT = (!fiRootReader.IsDBNull(fiRootReader.GetOrdinal("NZT")) && Int32.TryParse(fiRootReader["NZT"].ToString(), out nVal)) ? nVal : 0;
                    if (dicOrdinals.ContainsKey("ZKZ"))
                        info.ZKZ = (!fiRootReader.IsDBNull(fiRootReader.GetOrdinal("ZKZ")) && Int32.TryParse(fiRootReader["ZKZ"].ToString(), out nVal)) ? nVal : 0;
                    if (dicOrdinals.ContainsKey("SP"))
                        info.SP = fiRootReader["SP"].ToString();
                    if (dicOrdinals.ContainsKey("ST"))
                        info.ST = (!fiRootReader.IsDBNull(fiRootReader.GetOrdinal("ST")) && Int32.TryParse(fiRootReader["ST"].ToString(), out nVal)) ? nVal : 0;
                    if (dicOrdinals.ContainsKey("MKZ"))
                        info.MKZ = (!fiRootReader.IsDBNull(fiRootReader.GetOrdinal("MKZ")) && Int32.TryParse(fiRootReader["MKZ"].ToString(), out nVal)) ? nVal : 0;
                    if (dicOrdinals.ContainsKey("BANKKONTO"))
                        info.BANKKONTO = fiRootReader["BANKKONTO"].ToString();
                    if (dicOrdinals.ContainsKey("BLZ"))
                        info.BLZ = fiRootReader["BLZ"].ToString();
                    if (dicOrdinals.ContainsKey("BANKKONTO2"))
                        info.BANKKONTO2 = fiRootReader["BANKKONTO2"].ToString();
                    if (dicOrdinals.ContainsKey("BLZ2"))
                        info.BLZ2 = fiRootReader["BLZ2"].ToString();
                    if (dicOrdinals.ContainsKey("IBAN"))
                        info.IBAN = fiRootReader["IBAN"].ToString();
                    if (dicOrdinals.ContainsKey("IBAN2"))
                        info.IBAN2 = fiRootReader["IBAN2"].ToString();
                    if (dicOrdinals.ContainsKey("STRASSE"))
                        info.STRASSE = fiRootReader["STRASSE"].ToString();
                    if (dicOrdinals.ContainsKey("PLZ"))
                        info.PLZ = (!fiRootReader.IsDBNull(fiRootReader.GetOrdinal("PLZ")) && Int32.TryParse(fiRootReader["PLZ"].ToString(), out nVal)) ? nVal : 0;
                    if (dicOrdinals.ContainsKey("ORT"))
                        info.ORT = fiRootReader["ORT"].ToString();
                    if (dicOrdinals.ContainsKey("POSTFACH"))
                        info.POSTFACH = fiRootReader["POSTFACH"].ToString();
                    if (dicOrdinals.ContainsKey("LAND"))
                        info.LAND = fiRootReader["LAND"].ToString();
                    if (dicOrdinals.ContainsKey("TEL1"))
                        info.TEL1 = fiRootReader["TEL1"].ToString();
                    if (dicOrdinals.ContainsKey("TEL2"))
                        info.TEL2 = fiRootReader["TEL2"].ToString();
                    if (dicOrdinals.ContainsKey("FAX"))
                        info.FAX = fiRootReader["FAX"].ToString();
                    if (dicOrdinals.ContainsKey("EMAIL"))
                        info.EMAIL = fiRootReader["EMAIL"].ToString();
                    if (dicOrdinals.ContainsKey("KUNDENNR"))
                        info.KUNDENNR = fiRootReader["KUNDENNR"].ToString();
                    if (dicOrdinals.ContainsKey("FIRMENBEZ"))
                        info.FIRMENBEZ = fiRootReader["FIRMENBEZ"].ToString();
                    if (dicOrdinals.ContainsKey("MND_NAME"))
                        info.MND_NAME = fiRootReader["MND_NAME"].ToString();
                    if (dicOrdinals.ContainsKey("MND_STRASSE"))
                        info.MND_STRASSE = fiRootReader["MND_STRASSE"].ToString();
                    if (dicOrdinals.ContainsKey("MND_PLZ"))
                        info.MND_PLZ = (!fiRootReader.IsDBNull(fiRootReader.GetOrdinal("MND_PLZ")) && Int32.TryParse(fiRootReader["MND_PLZ"].ToString(), out nVal)) ? nVal : 0;
                    if (dicOrdinals.ContainsKey("MND_ORT"))
                        info.MND_ORT = fiRootReader["MND_ORT"].ToString();
                    if (dicOrdinals.ContainsKey("MND_POSTFACH"))
                        info.MND_POSTFACH = fiRootReader["MND_POSTFACH"].ToString();
                    if (dicOrdinals.ContainsKey("MND_13B"))
                        info.MND_13B = (!fiRootReader.IsDBNull(fiRootReader.GetOrdinal("MND_13B")) && Int32.TryParse(fiRootReader["MND_13B"].ToString(), out nVal)) ? nVal : 0;
                    if (dicOrdinals.ContainsKey("MND_RNR_MUSTER"))
                        info.MND_RNR_MUSTER = fiRootReader["MND_RNR_MUSTER"].ToString();
                    if (dicOrdinals.ContainsKey("MND_EU"))
                        info.MND_EU = (!fiRootReader.IsDBNull(fiRootReader.GetOrdinal("MND_EU")) && Int32.TryParse(fiRootReader["MND_EU"].ToString(), out nVal)) ? nVal : 0;
                    if (dicOrdinals.ContainsKey("PROBLEMFLAG"))
                        info.PROBLEMFLAG = (!fiRootReader.IsDBNull(fiRootReader.GetOrdinal("PROBLEMFLAG")) && Int32.TryParse(fiRootReader["PROBLEMFLAG"].ToString(), out nVal)) ? nVal : 0;
                    if (dicOrdinals.ContainsKey("UKNR"))
                        info.UKNR = (!fiRootReader.IsDBNull(fiRootReader.GetOrdinal("UKNR")) && Int32.TryParse(fiRootReader["UKNR"].ToString(), out nVal)) ? nVal : 0;

                    // Whenever the column is present, a suggestion object is created holding only
                    // the UID, which is "" when the column is NULL. Objects built here therefore
                    // always have a non-null KontenVorschlag, and the loop below depends on that
                    // when it reads .UID.
                    if (dicOrdinals.ContainsKey("VORSCHLAG_UID"))
                    {
                        info.KontenVorschlag = new L1Sys_Konten_VorschlagInfo();
                        info.KontenVorschlag.UID = fiRootReader["VORSCHLAG_UID"].ToString();
                    }


                    if (dicOrdinals.ContainsKey("ASK_USER_IF_EMPTY_VORSCHLAG"))
                        info.ASK_USER_IF_EMPTY_VORSCHLAG = (!fiRootReader.IsDBNull(fiRootReader.GetOrdinal("ASK_USER_IF_EMPTY_VORSCHLAG")) && Int32.TryParse(fiRootReader["ASK_USER_IF_EMPTY_VORSCHLAG"].ToString(), out nVal)) ? nVal : 0;


                    lstInfos.Add(info);
                }

                // The reader is closed before the suggestion lookups, because those lookups run
                // further commands on the same connection.
                fiRootReader.Close();

                // With no rows, Result stays unset and Error stays null.
                if (lstInfos.Count > 0)
                {
                    if (bWithLief_Konten)
                    {
                        foreach (L1PersonenKontoInfo pInfo in lstInfos)
                        {
                            // Rows with an empty UID keep the placeholder suggestion created
                            // during mapping.
                            if (!string.IsNullOrEmpty(pInfo.KontenVorschlag.UID))
                            {
                                L1Sys_Konten_VorschlagInfo kvInfo = L1Sys_Konten_Vorschlag.GetByID(pInfo.KontenVorschlag.UID, con);

                                // On success, the full suggestion replaces the placeholder. On
                                // failure, only that row gets an Error, while the collection's
                                // Error stays null, so the other rows are still returned.
                                if (kvInfo != null && kvInfo.Error == null)
                                {
                                    pInfo.KontenVorschlag = kvInfo;
                                }
                                else
                                {
                                    // A null lookup result has no error text of its own, so the
                                    // message ends after the fixed prefix.
                                    string msg = "";
                                    if(kvInfo != null)
                                    {
                                        msg = kvInfo.Error.ErrorMsg;
                                    }
                                    var msgReal = $"Fehler beim Laden SYS_KONTEN_VORSCHLAG. {Environment.NewLine}{msg}";
                                    pInfo.Error = new L1CManageError(msgReal);
                                }
                            }
                        }
                    }



                    result.Result = lstInfos.ToArray();
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading or mapping discards the rows collected so far and
                // returns only the error.
                result.Error = new L1CManageError($"PersonenKontoInfos konnte nicht erstellt werden.{Environment.NewLine}{ex.Message}");

                return result;
            }
            finally
            {
                // Closes the reader if an exception left it open. After a normal run it was
                // already closed above.
                if (fiRootReader != null && !fiRootReader.IsClosed)
                {
                    fiRootReader.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Writes the changes in newPK to the stored row with the same six-part key. The key fields
        /// themselves are never compared or changed. The method loads the stored row including its
        /// suggestion, then lists only the columns whose values differ. Before the row update it
        /// creates or updates the suggestion as needed, and after it deletes an old suggestion that
        /// was replaced or removed. The result is true when nothing changed or the table update
        /// succeeded. Two suggestion failures throw instead of returning false.
        /// </summary>
        public static L1BoolResult Update(L1PersonenKontoInfo newPK, OdbcConnection con)
        {
            L1BoolResult result = new L1BoolResult();

            if (con == null)
            {
                result.Result = false;
                result.Error = new L1CManageError($"Der Parameter con ist null.");
                return result;
            }

            // Loaded with the suggestion so the old UID and content are known when deciding what
            // to do with the suggestion.
            L1PersonenKontoInfo oldPkInfo = GetById(newPK.MANDNR, newPK.KANZLEI, newPK.FIBU, newPK.BETRIEBNR, newPK.NR, newPK.SA, con, true);

            // A missing row (null) and a load error both end here with the same general message,
            // and nothing is written.
            if (oldPkInfo == null || oldPkInfo.Error != null)
            {
                result.Result = false;
                result.Error = new L1CManageError($"Das Personenkonto konnte nicht aktualisiert werden.");
                return result;
            }

            // Only columns whose values differ are added, so an unchanged account produces an
            // empty list and no UPDATE statement.
            var lstParaChange = new List<CDbFunctions.SQL_PARA>();

            // Strings are compared by value. Because GetByQuery turns NULL into "", a null in
            // newPK against a stored NULL still counts as a change and is written out.
            if (oldPkInfo.BEZEICHNUNG != newPK.BEZEICHNUNG)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("BEZEICHNUNG", newPK.BEZEICHNUNG));
            }
            if (oldPkInfo.KONTO != newPK.KONTO)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("KONTO", newPK.KONTO));
            }
            if (oldPkInfo.FORMULAR != newPK.FORMULAR)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("FORMULAR", newPK.FORMULAR));
            }
            if (oldPkInfo.U_ST_ID != newPK.U_ST_ID)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("U_ST_ID", newPK.U_ST_ID));
            }
            if (oldPkInfo.STEUERNR != newPK.STEUERNR)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("STEUERNR", newPK.STEUERNR));
            }
            if (oldPkInfo.KOST_WERT != newPK.KOST_WERT)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("KOST_WERT", newPK.KOST_WERT));
            }
            if (oldPkInfo.NZT != newPK.NZT)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("NZT", newPK.NZT));
            }
            if (oldPkInfo.ZKZ != newPK.ZKZ)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("ZKZ", newPK.ZKZ));
            }
            if (oldPkInfo.SP != newPK.SP)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("SP", newPK.SP));
            }
            if (oldPkInfo.ST != newPK.ST)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("ST", newPK.ST));
            }
            if (oldPkInfo.MKZ != newPK.MKZ)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("MKZ", newPK.MKZ));
            }
            if (oldPkInfo.BANKKONTO != newPK.BANKKONTO)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("BANKKONTO", newPK.BANKKONTO));
            }
            if (oldPkInfo.BLZ != newPK.BLZ)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("BLZ", newPK.BLZ));
            }
            if (oldPkInfo.BANKKONTO2 != newPK.BANKKONTO2)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("BANKKONTO2", newPK.BANKKONTO2));
            }
            if (oldPkInfo.BLZ2 != newPK.BLZ2)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("BLZ2", newPK.BLZ2));
            }
            if (oldPkInfo.IBAN != newPK.IBAN)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("IBAN", newPK.IBAN));
            }
            if (oldPkInfo.IBAN2 != newPK.IBAN2)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("IBAN2", newPK.IBAN2));
            }
            if (oldPkInfo.STRASSE != newPK.STRASSE)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("STRASSE", newPK.STRASSE));
            }
            if (oldPkInfo.PLZ != newPK.PLZ)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("PLZ", newPK.PLZ));
            }
            if (oldPkInfo.ORT != newPK.ORT)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("ORT", newPK.ORT));
            }
            if (oldPkInfo.POSTFACH != newPK.POSTFACH)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("POSTFACH", newPK.POSTFACH));
            }
            if (oldPkInfo.LAND != newPK.LAND)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("LAND", newPK.LAND));
            }
            if (oldPkInfo.TEL1 != newPK.TEL1)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("TEL1", newPK.TEL1));
            }
            if (oldPkInfo.TEL2 != newPK.TEL2)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("TEL2", newPK.TEL2));
            }
            if (oldPkInfo.FAX != newPK.FAX)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("FAX", newPK.FAX));
            }
            if (oldPkInfo.EMAIL != newPK.EMAIL)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("EMAIL", newPK.EMAIL));
            }
            if (oldPkInfo.KUNDENNR != newPK.KUNDENNR)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("KUNDENNR", newPK.KUNDENNR));
            }
            if (oldPkInfo.FIRMENBEZ != newPK.FIRMENBEZ)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("FIRMENBEZ", newPK.FIRMENBEZ));
            }
            if (oldPkInfo.MND_NAME != newPK.MND_NAME)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("MND_NAME", newPK.MND_NAME));
            }
            if (oldPkInfo.MND_STRASSE != newPK.MND_STRASSE)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("MND_STRASSE", newPK.MND_STRASSE));
            }
            if (oldPkInfo.MND_PLZ != newPK.MND_PLZ)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("MND_PLZ", newPK.MND_PLZ));
            }
            if (oldPkInfo.MND_ORT != newPK.MND_ORT)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("MND_ORT", newPK.MND_ORT));
            }
            if (oldPkInfo.MND_POSTFACH != newPK.MND_POSTFACH)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("MND_POSTFACH", newPK.MND_POSTFACH));
            }
            if (oldPkInfo.MND_13B != newPK.MND_13B)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("MND_13B", newPK.MND_13B));
            }
            if (oldPkInfo.MND_RNR_MUSTER != newPK.MND_RNR_MUSTER)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("MND_RNR_MUSTER", newPK.MND_RNR_MUSTER));
            }
            if (oldPkInfo.MND_EU != newPK.MND_EU)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("MND_EU", newPK.MND_EU));
            }
            if (oldPkInfo.PROBLEMFLAG != newPK.PROBLEMFLAG)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("PROBLEMFLAG", newPK.PROBLEMFLAG));
            }
            if (oldPkInfo.UKNR != newPK.UKNR)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("UKNR", newPK.UKNR));
            }

            if (oldPkInfo.ASK_USER_IF_EMPTY_VORSCHLAG != newPK.ASK_USER_IF_EMPTY_VORSCHLAG)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("ASK_USER_IF_EMPTY_VORSCHLAG", newPK.ASK_USER_IF_EMPTY_VORSCHLAG));
            }

            bool bNewVorschlag = false;
            bool bDeleteVorschlagAndUpdateRef = false;
            bool bUpdateVorschlag = false;
            // A suggestion counts only when it exists, has a non-empty UID and is not empty by its
            // own IsEmpty check. A placeholder with an empty UID counts as no suggestion.
            bool newPkHasVorschlag = (newPK.KontenVorschlag != null && !string.IsNullOrEmpty(newPK.KontenVorschlag.UID) && !newPK.KontenVorschlag.IsEmpty());
            bool oldPkHasVorschlag = (oldPkInfo.KontenVorschlag != null && !string.IsNullOrEmpty(oldPkInfo.KontenVorschlag.UID) && !oldPkInfo.KontenVorschlag.IsEmpty());

            // Decision table: new present and old absent creates one; both present with the same
            // UID updates in place; both present with different UIDs creates the new one and later
            // deletes the old one; new absent and old present deletes the old one and clears the
            // reference; both absent does nothing.
            if (newPkHasVorschlag)
            {
                if (!oldPkHasVorschlag)
                {
                    bNewVorschlag = true;
                }
                else
                {
                    if (newPK.KontenVorschlag.UID != oldPkInfo.KontenVorschlag.UID)
                    {
                        bDeleteVorschlagAndUpdateRef = true;
                        bNewVorschlag = true;
                    }
                    else
                    {
                        bUpdateVorschlag = true;
                    }
                }
            }
            else
            {
                if (oldPkHasVorschlag)
                {
                    bDeleteVorschlagAndUpdateRef = true;
                }
            }

            // The in-place update changes only the suggestion row. Its integer result throws only
            // on -2, and any other value continues with the account update.
            if (bUpdateVorschlag)
            {
                var boolResult = L1Sys_Konten_Vorschlag.Update(newPK.KontenVorschlag, con);
                if (boolResult.Result == -2)
                {
                    throw new Exception($"Fehler beim Update des Kontenvorschlags");
                }
            }

            // The new suggestion is created before the account row is changed, so the reference
            // written below points to a row that already exists.
            if (bNewVorschlag)
            {
                var kvInfo = L1Sys_Konten_Vorschlag.Create(newPK.KontenVorschlag, con);

                // When creation fails, the method returns false before any account column is
                // written and before the old suggestion is deleted.
                if (kvInfo == null)
                {
                    result.Result = false;
                    result.Error = new L1CManageError("Fehler beim Erstellen des Kontenvorschlags");
                    return result;
                }
            }

            // When the UID changed, both flags are true, and this first branch wins, writing the
            // new UID rather than clearing the reference.
            if (bNewVorschlag)
            {
                lstParaChange.Add(new CDbFunctions.SQL_PARA("VORSCHLAG_UID", newPK.KontenVorschlag.UID));
            }
            else if (bDeleteVorschlagAndUpdateRef)
            {
                // Removing a suggestion clears the reference to an empty string rather than NULL.
                lstParaChange.Add(new CDbFunctions.SQL_PARA("VORSCHLAG_UID", ""));
            }


            var lstChanges = lstParaChange.ToArray();
            // Defaults to true, so an update with no changed columns reports success without
            // touching the table.
            result.Result = true;

            if (lstChanges.Length > 0)
            {


                // The key values come from newPK; the row located is the same one that GetById
                // loaded above.
                var lstKeyCriteria = new CDbFunctions.SQL_PARA[]
                {
                    new CDbFunctions.SQL_PARA("MANDNR", newPK.MANDNR),
                    new CDbFunctions.SQL_PARA("KANZLEI", newPK.KANZLEI),
                    new CDbFunctions.SQL_PARA("FIBU", newPK.FIBU),
                    new CDbFunctions.SQL_PARA("BETRIEBNR", newPK.BETRIEBNR),
                    new CDbFunctions.SQL_PARA("NR", newPK.NR),
                    new CDbFunctions.SQL_PARA("SA", newPK.SA)
                };

                result.Result = CDbFunctions.InsertOrUpdateTable("LIEFERANTEN", lstKeyCriteria, lstChanges, con);
            }

            // The old suggestion is deleted only after the account row has been updated, whenever
            // its UID changed or the new account has none. A delete failure throws.
            if (bDeleteVorschlagAndUpdateRef && result.Result)
            {
                var boolResult = L1Sys_Konten_Vorschlag.Delete(oldPkInfo.KontenVorschlag.UID, con);

                // Only a false result that carries an Error throws. A false result without an
                // Error passes, and Update still returns the table update's result.
                if (!boolResult.Result && boolResult.Error != null)
                {
                    throw new Exception($"Fehler beim Löschen des Kontenvorschlags");
                }
            }

            return result;
        }


        /// <summary>
        /// Deletes the account with the given key and then its linked suggestion. It returns null
        /// on success. It returns an error when the connection is missing, the account does not
        /// exist, the count is unreadable, any step throws, or the suggestion delete reports an
        /// error.
        /// </summary>
        public static L1CManageError Delete(
            int nMandNr,
            int nKanzlei,
            int nFibu,
            int nBetriebNr,
            int nNr,
            int nSA,
            OdbcConnection con)
        {
            L1CManageError error = null;

            string psMsg = GetPSMsgString(nMandNr, nKanzlei, nFibu, nBetriebNr, nNr, nSA);
            // Base message naming the key. It is used when the count cannot be read and as the
            // prefix for a missing connection.
            string msg = $"Das Personenkonto [{psMsg}] konnte nicht gelöscht werden.";

            if (con == null)
            {
                error = new L1CManageError($"{msg} Der Parameter con ist null.");
                return error;
            }

            try
            {
                string quabetroSqlCmd =
                    "select count(MANDNR) from LIEFERANTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? and  SA=?";

                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                OdbcCommand cmd = new OdbcCommand(quabetroSqlCmd, con);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nFibu);
                cmd.Parameters.AddWithValue("", nBetriebNr);
                cmd.Parameters.AddWithValue("", nNr);
                cmd.Parameters.AddWithValue("", nSA);

                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                object checkObj = cmd.ExecuteScalar();
                int exists = -1;
                // A count of 0 reports that the account does not exist. A null or non-numeric
                // count reports the general message, and nothing is deleted in either case.
                if (checkObj == null || !Int32.TryParse(checkObj.ToString(), out exists) || exists == 0)
                {
                    error = new L1CManageError();
                    if (exists == 0)
                    {
                        error.ErrorMsg = $"Das Personenkonto [{psMsg}] existiert nicht.";

                    }
                    else
                    {
                        error.ErrorMsg = msg;
                    }
                }

                if (error == null)
                {
                    // The stored row is loaded before the delete so its suggestion UID is still
                    // available after the account row is gone.
                    L1PersonenKontoInfo pkInfo = GetById(nMandNr, nKanzlei, nFibu, nBetriebNr, nNr, nSA, con, true);


                    // Reuses the count command with new text. The old six parameters are cleared
                    // first so that the delete gets exactly six positional values again.
                    cmd.CommandText = "delete from LIEFERANTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? and  SA=?";
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", nFibu);
                    cmd.Parameters.AddWithValue("", nBetriebNr);
                    cmd.Parameters.AddWithValue("", nNr);
                    cmd.Parameters.AddWithValue("", nSA);
                    cmd.ExecuteNonQuery();

                    // Rows loaded through GetByQuery always carry a suggestion object, so the UID
                    // test decides whether there is a linked row to remove.
                    if (pkInfo.KontenVorschlag != null && !string.IsNullOrEmpty(pkInfo.KontenVorschlag.UID))
                    {

                        var boolResult = L1Sys_Konten_Vorschlag.Delete(pkInfo.KontenVorschlag.UID, con);

                        // A failed suggestion delete is reported as an error even though the
                        // account row has already been deleted.
                        if (!boolResult.Result && boolResult.Error != null)
                        {
                            error = new L1CManageError($"Fehler beim Löschen des Kontenvorschlags : {pkInfo.KontenVorschlag.UID}");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // In this path the message starts with the key summary rather than the failure
                // sentence, followed by the exception text on a new line.
                error = new L1CManageError($"{psMsg}.{Environment.NewLine}{ex.Message}");
            }

            return error;
        }

        /// <summary>
        /// Builds the key summary used in messages. For example, (1, 2, 3, 4, 5, 0) gives
        /// "Mandantnummer: 1, Kanzlei: 2, Fibu: 3, Betriebnummer: 4, Personenkontonummer: 5,
        /// SA-Flag: 0".
        /// </summary>
        private static string GetPSMsgString(
            int nMandNr,
            int nKanzlei,
            int nFibu,
            int nBetriebNr,
            int nNr,
            int nSA)
        {
            return $"Mandantnummer: {nMandNr}, Kanzlei: {nKanzlei}, Fibu: {nFibu}, " +
                $"Betriebnummer: {nBetriebNr}, Personenkontonummer: {nNr}, SA-Flag: {nSA}";


        }

        /// <summary>
        /// Overload that reads the six key values from an info object. The object must not be null.
        /// </summary>
        private static string GetPSMsgString(L1PersonenKontoInfo pk)
        {
            return GetPSMsgString(pk.MANDNR, pk.KANZLEI, pk.FIBU, pk.BETRIEBNR, pk.NR, pk.SA);
        }

        /// <summary>
        /// True when the key fields and all data fields from BEZEICHNUNG through UKNR are equal.
        /// The suggestion and ASK_USER_IF_EMPTY_VORSCHLAG are not compared. Strings are compared by
        /// value, so null and "" differ. Both arguments must be non-null.
        /// </summary>
        public static bool Compare(L1PersonenKontoInfo arg1, L1PersonenKontoInfo arg2)
        {
            var b = arg1.MANDNR == arg2.MANDNR && arg1.KANZLEI == arg2.KANZLEI && arg1.FIBU == arg2.FIBU && arg1.BETRIEBNR == arg2.BETRIEBNR && arg1.NR == arg2.NR && arg1.SA == arg2.SA && arg1.BEZEICHNUNG == arg2.BEZEICHNUNG && arg1.KONTO == arg2.KONTO && arg1.FORMULAR == arg2.FORMULAR && arg1.U_ST_ID == arg2.U_ST_ID && arg1.STEUERNR == arg2.STEUERNR && arg1.KOST_WERT == arg2.KOST_WERT && arg1.NZT == arg2.NZT && arg1.ZKZ == arg2.ZKZ && arg1.SP == arg2.SP && arg1.ST == arg2.ST && arg1.MKZ == arg2.MKZ && arg1.BANKKONTO == arg2.BANKKONTO && arg1.BLZ == arg2.BLZ && arg1.IBAN == arg2.IBAN && arg1.BANKKONTO2 == arg2.BANKKONTO2 && arg1.BLZ2 == arg2.BLZ2 && arg1.IBAN2 == arg2.IBAN2 && arg1.STRASSE == arg2.STRASSE && arg1.PLZ == arg2.PLZ && arg1.ORT == arg2.ORT && arg1.POSTFACH == arg2.POSTFACH && arg1.LAND == arg2.LAND && arg1.TEL1 == arg2.TEL1 && arg1.TEL2 == arg2.TEL2 && arg1.FAX == arg2.FAX && arg1.EMAIL == arg2.EMAIL && arg1.KUNDENNR == arg2.KUNDENNR && arg1.FIRMENBEZ == arg2.FIRMENBEZ && arg1.MND_NAME == arg2.MND_NAME && arg1.MND_STRASSE == arg2.MND_STRASSE && arg1.MND_PLZ == arg2.MND_PLZ && arg1.MND_ORT == arg2.MND_ORT && arg1.MND_POSTFACH == arg2.MND_POSTFACH && arg1.MND_13B == arg2.MND_13B && arg1.MND_RNR_MUSTER == arg2.MND_RNR_MUSTER && arg1.MND_EU == arg2.MND_EU && arg1.PROBLEMFLAG == arg2.PROBLEMFLAG && arg1.UKNR == arg2.UKNR;
            return b;
        }


        /// <returns>-1 if no free number exist.</returns>
        public static int GetNextFreeNumber(
            int nMandNr,
            int nKanzlei,
            int nFibu,
            int nBetriebNr,
            int nBusyNumber,
            int nSA,
            OdbcConnection con)
        {
            // -1 is both the "not found yet" marker that keeps the loop going and the final answer
            // when no number is found.
            int result = -1;
            // Number of rows read per query. It is also how far the lower bound moves after a
            // block without a gap.
            int nStepSize = 1000;

            // Fetches up to 1000 numbers strictly above the current lower bound, in ascending
            // order, for the same four-part scope and SA; NR itself is the value being searched.
            // The step size is inserted into the text, while the other values are bound as ?
            // parameters in the order MANDNR, KANZLEI, FIBU, BETRIEBNR, SA, NR.
            string quabetroSqlCmd = $@"
select top {nStepSize} NR 
from LIEFERANTEN 
where MANDNR = ? and KANZLEI = ? and FIBU = ? and BETRIEBNR = ? and SA = ? and NR > ?
order by NR ASC";

            // Lower bound of the current block. Numbers above it are expected to continue without
            // gaps until the first free one is found.
            int nBusy = nBusyNumber;
            // The connection is used directly here, with no null guard as in the other methods.
            if (con.State != ConnectionState.Open)
            {
                con.Open();
            }

            while (result < 0)
            {
                OdbcDataReader reader = null;
                try
                {
                    OdbcCommand cmdGetAll = new OdbcCommand(quabetroSqlCmd, con);
                    cmdGetAll.Parameters.AddWithValue("", nMandNr);
                    cmdGetAll.Parameters.AddWithValue("", nKanzlei);
                    cmdGetAll.Parameters.AddWithValue("", nFibu);
                    cmdGetAll.Parameters.AddWithValue("", nBetriebNr);
                    cmdGetAll.Parameters.AddWithValue("", nSA);
                    cmdGetAll.Parameters.AddWithValue("", nBusy);


                    reader = cmdGetAll.ExecuteReader();

                    // Counts the rows read. With no gap, the i-th row holds nBusy + i, so the
                    // first row with a larger value marks a free number.
                    int i = 0;

                    // Example: nBusy 100 and rows 101, 102, 105. i=1 compares 101 with 101, i=2
                    // compares 102 with 102, and i=3 finds 105 > 103, so the result is 103. An
                    // unparsable NR reads as 0 and never marks a gap.
                    if (reader.Read())
                    {
                        i++;
                        int nTmp;
                        Int32.TryParse(reader["NR"].ToString(), out nTmp);
                        int j = nBusy + i;
                        if (nTmp > j)
                        {
                            result = j;
                        }

                        if (result < 0)
                        {
                            // The remaining rows of the block are scanned with the same check,
                            // stopping at the first gap found.
                            while (reader.Read())
                            {
                                i++;
                                Int32.TryParse(reader["NR"].ToString(), out nTmp);
                                j = nBusy + i;
                                if (nTmp > j)
                                {
                                    result = j;
                                    break;
                                }
                            }
                        }
                    }

                    // A short block with no gap means the numbers stop after the last row read, so
                    // the next number after that row is free. Example: nBusy 100 with rows 101 and
                    // 102 gives 103; no rows at all gives 101. The guard keeps nBusy + i + 1
                    // within the int range.
                    if (result < 0 && i < nStepSize && nBusy + i < int.MaxValue)
                    {
                        result = nBusy + i + 1;
                    }
                }
                catch(Exception)
                {
                    // Any database or reader error ends the search and returns -1.
                    break;
                }
                finally
                {
                    if (reader != null && !reader.IsClosed)
                    {
                        reader.Close();
                    }
                }

                // Stops before nBusy + 1000 would overflow, so a search that reaches the top of
                // the int range returns -1.
                if (nBusy > int.MaxValue - nStepSize)
                {
                    break;
                }
                // A full block of 1000 rows without a gap moves the bound to the last number in
                // it. For example, rows 101 through 1100 after 100 make the next query start above
                // 1100.
                nBusy += nStepSize;
            }



            return result;
        }

    }

}
