/*
 * Reads, creates, updates and deletes person-account rows of the LIEFERANTEN table through ODBC.
 * Each row is identified by six integers: MANDNR, KANZLEI, FIBU, BETRIEBNR, NR and SA. Most
 * methods open the connection if needed and run a count query on the key before reading or
 * writing. None of them closes the connection, so the caller keeps ownership of it. Failures
 * mostly come back as a CManageError inside the result, and some cases return null. Loaders send
 * their select to GetByQuery. Create, Update and Delete keep the linked Sys_Konten_Vorschlag
 * record in step with the VORSCHLAG_UID column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using System.Data;
using System.Data.Sql;
using UAManagement.Helpers;



namespace UAManagement.Fibu
{
    /// <summary>
    /// Holds only static methods and keeps no state of its own. All state lives in the connection
    /// passed in and in the info objects returned.
    /// </summary>
    public class PersonenKonto
    {
        /// <summary>
        /// Inserts a minimal row: the six key values, the description, zero for eleven numeric
        /// columns and 1 for ASK_USER_IF_EMPTY_VORSCHLAG. There are three outcomes. Bad input, a
        /// duplicate or a failed count returns an info with Error set. An exception during the
        /// insert returns null. Otherwise the filled info comes back with Error null. Callers must
        /// therefore check for null as well as for Error.
        /// </summary>
        public static PersonenKontoInfo Create(
            int nMandNr
            , int nKanzlei
            , int nFibu
            , int nBetriebNr
            , int nNr
            , int nSA
            , string sBezeichnung
            , OdbcConnection con)
        {
            // retVal is returned on every path except a failed insert, so validation problems
            // travel in its Error field and are not thrown.
            PersonenKontoInfo retVal = new PersonenKontoInfo();
            string baseMsg = "Das Objekt PersonenKontoInfo konnte nicht erzeugt werden.";
            string psMsgString = GetPSMsgString(nMandNr, nKanzlei, nFibu, nBetriebNr, nNr, nSA);
            if (con == null)
            {
                retVal.Error = new CManageError(String.Format("{0} Der Parameter con ist null.", baseMsg));
                return retVal;
            }

            // Null and empty descriptions pass. Only a string longer than 255 characters is
            // rejected, so 256 characters return an error before any database access.
            if (!string.IsNullOrEmpty(sBezeichnung) && sBezeichnung.Length > 255)
            {
                retVal.Error = new CManageError(String.Format("{0} Der Parameter sBezeichnung ist ungültig.", baseMsg));
                return retVal;
            }
            // SA accepts only 0, 1 or 2. Values such as -1 or 3 return an error at once.
            if (nSA < 0 || nSA > 2)
            {
                retVal.Error = new CManageError(String.Format("{0} Der Parameter nSA ist ungültig.", baseMsg));
                return retVal;
            }

            // The key values are copied into retVal first because both the count query and the
            // insert bind their parameters from these properties.
            retVal.MANDNR = nMandNr;
            retVal.KANZLEI = nKanzlei;
            retVal.FIBU = nFibu;
            retVal.BETRIEBNR = nBetriebNr;

            retVal.BEZEICHNUNG = sBezeichnung;
            retVal.NR = nNr;
            retVal.SA = nSA;

            // This overload has no parameter for the flag, so a row created here always stores 1.
            retVal.ASK_USER_IF_EMPTY_VORSCHLAG = 1;

            OdbcCommand cmd = null;

            // ODBC placeholders are positional, so the AddWithValue calls must follow the column
            // order of the WHERE clause. Parameter names are not used, which is why they are empty
            // strings.
            string sql = "select count(MANDNR) from LIEFERANTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? and  SA=?";

            try
            {
                // The connection is opened only when it is not already open, and it is not closed
                // afterwards.
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                cmd = new OdbcCommand(sql, con);
                cmd.Parameters.AddWithValue("", retVal.MANDNR);
                cmd.Parameters.AddWithValue("", retVal.KANZLEI);
                cmd.Parameters.AddWithValue("", retVal.FIBU);
                cmd.Parameters.AddWithValue("", retVal.BETRIEBNR);

                cmd.Parameters.AddWithValue("", retVal.NR);
                cmd.Parameters.AddWithValue("", retVal.SA);

                // The count comes back as one scalar. It is read through ToString and parsed, so
                // the exact numeric type the driver returns does not have to be Int32.
                object val = cmd.ExecuteScalar();
                Int32 nCount = -1;
                // There are three ways to fail here: a null scalar, text that does not parse as
                // Int32, or a count of exactly 1, which means the key is already used. A failed
                // TryParse sets nCount to 0 and a null scalar leaves it at -1. Neither equals 1,
                // so both produce the generic message, not the duplicate message.
                if (val == null || !Int32.TryParse(val.ToString(), out nCount) || nCount == 1)
                {
                    retVal.Error = new CManageError();
                    if (nCount == 1)
                    {
                        retVal.Error.ErrorMsg = String.Format("Das Personenkonto [{0}] existiert schon.", psMsgString);
                    }
                    else
                    {
                        retVal.Error.ErrorMsg = baseMsg;
                    }
                }
            }
            catch (Exception e)
            {
                // An exception from opening the connection or from the count is folded into Error,
                // with its message after a line break. The insert below is then skipped.
                retVal.Error = new CManageError(String.Format("{0}{1}{2}", baseMsg, Environment.NewLine, e.Message));
            }
            // The insert runs only when validation and the duplicate check both left Error null.
            if (retVal.Error == null)
            {
                try
                {
                    // The statement has 19 columns and 19 placeholders. The values below are bound
                    // in exactly this order: six keys, the description, eleven zeros and the flag.
                    // Adding a column means adding its name, a ? and a value at the matching
                    // position.
                    sql = "insert into LIEFERANTEN (MANDNR, KANZLEI, FIBU, BETRIEBNR, NR, SA,BEZEICHNUNG\r\n,KONTO,NZT,ZKZ,ST,MKZ,PLZ,MND_PLZ,MND_13B,MND_EU,PROBLEMFLAG,UKNR,ASK_USER_IF_EMPTY_VORSCHLAG) values (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
                    cmd = new OdbcCommand(sql, con);
                    cmd.Parameters.AddWithValue("", retVal.MANDNR);
                    cmd.Parameters.AddWithValue("", retVal.KANZLEI);
                    cmd.Parameters.AddWithValue("", retVal.FIBU);
                    cmd.Parameters.AddWithValue("", retVal.BETRIEBNR);

                    cmd.Parameters.AddWithValue("", retVal.NR);
                    cmd.Parameters.AddWithValue("", retVal.SA);
                    cmd.Parameters.AddWithValue("", retVal.BEZEICHNUNG);

                    // Zeros for KONTO, NZT, ZKZ and ST, in column order.
                    cmd.Parameters.AddWithValue("", 0);
                    cmd.Parameters.AddWithValue("", 0);
                    cmd.Parameters.AddWithValue("", 0);
                    cmd.Parameters.AddWithValue("", 0);

                    // Zero for MKZ.
                    cmd.Parameters.AddWithValue("", 0);

                    // Zeros for PLZ, MND_PLZ, MND_13B, MND_EU, PROBLEMFLAG and UKNR.
                    cmd.Parameters.AddWithValue("", 0);
                    cmd.Parameters.AddWithValue("", 0);
                    cmd.Parameters.AddWithValue("", 0);
                    cmd.Parameters.AddWithValue("", 0);
                    cmd.Parameters.AddWithValue("", 0);
                    cmd.Parameters.AddWithValue("", 0);

                    cmd.Parameters.AddWithValue("", retVal.ASK_USER_IF_EMPTY_VORSCHLAG);

                    cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    // A failed insert returns null, not an info carrying Error. The exception
                    // itself is not passed on to the caller.
                    return null;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Full insert. Each argument is copied into the returned info and, following the rules
        /// below, into a list of column/value pairs that drives a generated insert statement.
        /// Validation, the duplicate check and the result shapes match the short overload. When a
        /// proposal info is given, its UID is written to VORSCHLAG_UID and the proposal record is
        /// created after the row. If that creation fails, the new row is deleted again.
        /// </summary>
        public static PersonenKontoInfo Create(
            int nMandNr
            , int nKanzlei
            , int nFibu
            , int nBetriebNr
            , int nNr
            , int nSA
            , string sBezeichnung
            , string sFORMULAR
            , string sU_ST_ID
            , string sSTEUERNR
            , string sKOST_WERT
            , int nNZT
            , int nZKZ
            , string sSP
            , int nST
            , int nMKZ
            , string sBANKKONTO
            , string sBLZ
            , string sBANKKONTO2
            , string sBLZ2
            , string sIBAN
            , string sIBAN2
            , string sSTRASSE
            , int nPLZ
            , string sORT
            , string sPOSTFACH
            , string sLAND
            , string sTEL1
            , string sTEL2
            , string sFAX
            , string sEMAIL
            , string sKUNDENNR
            , string sFIRMENBEZ
            , string sMND_NAME
            , string sMND_STRASSE
            , int nMND_PLZ
            , string sMND_ORT
            , string sMND_POSTFACH
            , int nMND_13B
            , string sMND_RNR_MUSTER
            , int nMND_EU
            , int nPROBLEMFLAG
            , int nUKNR
            , Sys_Konten_VorschlagInfo kontenVorschlagInfo
            , int nASK_USER_IF_EMPTY_VORSCHLAG
            , string sBIC1
            , string sBIC2
            , OdbcConnection con)
        {
            PersonenKontoInfo retVal = new PersonenKontoInfo();
            string baseMsg = "Das Objekt PersonenKontoInfo konnte nicht erzeugt werden.";
            string psMsgString = GetPSMsgString(nMandNr, nKanzlei, nFibu, nBetriebNr, nNr, nSA);
            if (con == null)
            {
                retVal.Error = new CManageError(String.Format("{0} Der Parameter con ist null.", baseMsg));
                return retVal;
            }

            if (!string.IsNullOrEmpty(sBezeichnung) && sBezeichnung.Length > 255)
            {
                retVal.Error = new CManageError(String.Format("{0} Der Parameter sBezeichnung ist ungültig.", baseMsg));
                return retVal;
            }
            if (nSA < 0 || nSA > 2)
            {
                retVal.Error = new CManageError(String.Format("{0} Der Parameter nSA ist ungültig.", baseMsg));
                return retVal;
            }

            // Collects name/value pairs in insertion order. The same list later yields the column
            // list, the placeholders and the bound values, which keeps all three aligned.
            List<CDbFunctions.SQL_PARA> lst = new List<CDbFunctions.SQL_PARA>();

            retVal.MANDNR = nMandNr;
            lst.Add(new CDbFunctions.SQL_PARA("MANDNR", nMandNr));
            retVal.KANZLEI = nKanzlei;
            lst.Add(new CDbFunctions.SQL_PARA("KANZLEI", nKanzlei));
            retVal.FIBU = nFibu;
            lst.Add(new CDbFunctions.SQL_PARA("FIBU", nFibu));
            retVal.BETRIEBNR = nBetriebNr;
            lst.Add(new CDbFunctions.SQL_PARA("BETRIEBNR", nBetriebNr));

            retVal.NR = nNr;
            lst.Add(new CDbFunctions.SQL_PARA("NR", nNr));
            retVal.SA = nSA;
            lst.Add(new CDbFunctions.SQL_PARA("SA", nSA));
            retVal.BEZEICHNUNG = sBezeichnung;
            // A null string argument is stored on the info but left out of lst. The insert then
            // omits that column and the database supplies its own value. Integer arguments are
            // always added.
            if (sBezeichnung != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("BEZEICHNUNG", sBezeichnung));
            }

            retVal.FORMULAR = sFORMULAR;
            if (sFORMULAR != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("FORMULAR", sFORMULAR));
            }

            retVal.U_ST_ID = sU_ST_ID;
            if (sU_ST_ID != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("U_ST_ID", sU_ST_ID));
            }

            retVal.STEUERNR = sSTEUERNR;
            if (sSTEUERNR != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("STEUERNR", sSTEUERNR));
            }
            retVal.KOST_WERT = sKOST_WERT;
            if (sKOST_WERT != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("KOST_WERT", sKOST_WERT));
            }
            retVal.NZT = nNZT;
            lst.Add(new CDbFunctions.SQL_PARA("NZT", nNZT));
            retVal.ZKZ = nZKZ;
            lst.Add(new CDbFunctions.SQL_PARA("ZKZ", nZKZ));
            retVal.SP = sSP;
            if (sSP != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("SP", sSP));
            }
            retVal.ST = nST;
            lst.Add(new CDbFunctions.SQL_PARA("ST", nST));
            retVal.MKZ = nMKZ;
            lst.Add(new CDbFunctions.SQL_PARA("MKZ", nMKZ));

            retVal.BANKKONTO = sBANKKONTO;
            if (sBANKKONTO != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("BANKKONTO", sBANKKONTO));
            }
            retVal.BLZ = sBLZ;
            if (sBLZ != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("BLZ", sBLZ));
            }
            retVal.BANKKONTO2 = sBANKKONTO2;
            if (sBANKKONTO2 != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("BANKKONTO2", sBANKKONTO2));
            }
            retVal.BLZ2 = sBLZ2;
            if (sBLZ2 != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("BLZ2", sBLZ2));
            }
            retVal.IBAN = sIBAN;
            if (sIBAN != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("IBAN", sIBAN));
            }
            retVal.IBAN2 = sIBAN2;
            if (sIBAN2 != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("IBAN2", sIBAN2));
            }
            retVal.STRASSE = sSTRASSE;
            if (sSTRASSE != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("STRASSE", sSTRASSE));
            }

            retVal.PLZ = nPLZ;
            lst.Add(new CDbFunctions.SQL_PARA("PLZ", nPLZ));
            retVal.ORT = sORT;
            if (sORT != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("ORT", sORT));
            }
            retVal.POSTFACH = sPOSTFACH;
            if (sPOSTFACH != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("POSTFACH", sPOSTFACH));
            }
            retVal.LAND = sLAND;
            if (sLAND != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("LAND", sLAND));
            }
            retVal.TEL1 = sTEL1;
            if (sTEL1 != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("TEL1", sTEL1));
            }
            retVal.TEL2 = sTEL2;
            if (sTEL2 != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("TEL2", sTEL2));
            }
            retVal.FAX = sFAX;
            if (sFAX != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("FAX", sFAX));
            }
            retVal.EMAIL = sEMAIL;
            if (sEMAIL != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("EMAIL", sEMAIL));
            }
            retVal.KUNDENNR = sKUNDENNR;
            if (sKUNDENNR != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("KUNDENNR", sKUNDENNR));
            }
            retVal.FIRMENBEZ = sFIRMENBEZ;
            if (sFIRMENBEZ != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("FIRMENBEZ", sFIRMENBEZ));
            }
            retVal.MND_NAME = sMND_NAME;
            if (sMND_NAME != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("MND_NAME", sMND_NAME));
            }
            retVal.MND_STRASSE = sMND_STRASSE;
            if (sMND_STRASSE != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("MND_STRASSE", sMND_STRASSE));
            }

            retVal.MND_PLZ = nMND_PLZ;
            lst.Add(new CDbFunctions.SQL_PARA("MND_PLZ", nMND_PLZ));
            retVal.MND_ORT = sMND_ORT;
            if (sMND_ORT != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("MND_ORT", sMND_ORT));
            }
            retVal.MND_POSTFACH = sMND_POSTFACH;
            if (sMND_POSTFACH != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("MND_POSTFACH", sMND_POSTFACH));
            }

            retVal.MND_13B = nMND_13B;
            lst.Add(new CDbFunctions.SQL_PARA("MND_13B", nMND_13B));
            retVal.MND_RNR_MUSTER = sMND_RNR_MUSTER;
            if (sMND_RNR_MUSTER != null)
            {
                lst.Add(new CDbFunctions.SQL_PARA("MND_RNR_MUSTER", sMND_RNR_MUSTER));
            }
            retVal.MND_EU = nMND_EU;
            lst.Add(new CDbFunctions.SQL_PARA("MND_EU", nMND_EU));
            retVal.PROBLEMFLAG = nPROBLEMFLAG;
            lst.Add(new CDbFunctions.SQL_PARA("PROBLEMFLAG", nPROBLEMFLAG));
            retVal.UKNR = nUKNR;
            lst.Add(new CDbFunctions.SQL_PARA("UKNR", nUKNR));



            // BIC1 and BIC2 are added to the list without the null test that the other string
            // columns get.
            retVal.BIC1 = sBIC1;
            lst.Add(new CDbFunctions.SQL_PARA("BIC1", sBIC1));
            retVal.BIC2 = sBIC2;
            lst.Add(new CDbFunctions.SQL_PARA("BIC2", sBIC2));

            // Without a proposal info, VORSCHLAG_UID is not part of the insert and KontenVorschlag
            // stays unset on the result.
            if (kontenVorschlagInfo != null)
            {
                retVal.KontenVorschlag = kontenVorschlagInfo;
                lst.Add(new CDbFunctions.SQL_PARA("VORSCHLAG_UID", kontenVorschlagInfo.UID));
            }

            retVal.ASK_USER_IF_EMPTY_VORSCHLAG = nASK_USER_IF_EMPTY_VORSCHLAG;
            lst.Add(new CDbFunctions.SQL_PARA("ASK_USER_IF_EMPTY_VORSCHLAG", nASK_USER_IF_EMPTY_VORSCHLAG));


            OdbcCommand cmd = null;

            // This is the same duplicate check as in the short overload: a count of 1 stops the
            // insert with the "existiert schon" message.
            string sql = "select count(MANDNR) from LIEFERANTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? and  SA=?";

            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                cmd = new OdbcCommand(sql, con);
                cmd.Parameters.AddWithValue("", retVal.MANDNR);
                cmd.Parameters.AddWithValue("", retVal.KANZLEI);
                cmd.Parameters.AddWithValue("", retVal.FIBU);
                cmd.Parameters.AddWithValue("", retVal.BETRIEBNR);

                cmd.Parameters.AddWithValue("", retVal.NR);
                cmd.Parameters.AddWithValue("", retVal.SA);

                object val = cmd.ExecuteScalar();
                Int32 nCount = -1;
                if (val == null || !Int32.TryParse(val.ToString(), out nCount) || nCount == 1)
                {
                    retVal.Error = new CManageError();
                    if (nCount == 1)
                    {
                        retVal.Error.ErrorMsg = String.Format("Das Personenkonto [{0}] existiert schon.", psMsgString);
                    }
                    else
                    {
                        retVal.Error.ErrorMsg = baseMsg;
                    }
                }
            }
            catch (Exception e)
            {
                retVal.Error = new CManageError(String.Format("{0}{1}{2}", baseMsg, Environment.NewLine, e.Message));
            }
            if (retVal.Error == null)
            {
                try
                {
                    // For example, a list holding MANDNR, KANZLEI and NR gives "insert into
                    // LIEFERANTEN (MANDNR, KANZLEI, NR) values (?, ?, ?)". Repeat produces one ?
                    // per list entry, so the two counts always match.
                    string columns = string.Join(", ", lst.Select(f => f.Name).ToArray());
                    string marks = string.Join(", ", Enumerable.Repeat('?', lst.Count).ToArray());
                    sql = string.Format("insert into LIEFERANTEN ({0}) values ({1})", columns, marks);
                    cmd = new OdbcCommand(sql, con);
                    // Values are bound in list order, which is the order of the column names and ?
                    // positions built above.
                    foreach (CDbFunctions.SQL_PARA item in lst)
                    {
                        cmd.Parameters.AddWithValue("", item.Wert);
                    }
                    cmd.ExecuteNonQuery();
                    // The proposal record is written only after the row exists. If
                    // Sys_Konten_Vorschlag.Create returns null, a delete with the same six keys
                    // removes the new row and the method returns null.
                    if (kontenVorschlagInfo != null)
                    {
                        if (Sys_Konten_Vorschlag.Create(kontenVorschlagInfo, con) == null)
                        {
                            cmd = new OdbcCommand("delete from LIEFERANTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? and  SA=?", con);
                            cmd.Parameters.AddWithValue("", retVal.MANDNR);
                            cmd.Parameters.AddWithValue("", retVal.KANZLEI);
                            cmd.Parameters.AddWithValue("", retVal.FIBU);
                            cmd.Parameters.AddWithValue("", retVal.BETRIEBNR);
                            cmd.Parameters.AddWithValue("", retVal.NR);
                            cmd.Parameters.AddWithValue("", retVal.SA);
                            cmd.ExecuteNonQuery();
                            return null;
                        }
                    }
                }
                catch (Exception)
                {
                    // An exception in the insert, the proposal step or the undo delete returns
                    // null, with no error text.
                    return null;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Loads the accounts of one MANDNR and FIBU across all KANZLEI and BETRIEBNR values. When
        /// no row matches, it returns null rather than an empty collection. A null or unparsable
        /// count returns an info with Error. Otherwise the GetByQuery result is returned as is, or
        /// its error is wrapped in a new message.
        /// </summary>
        public static PersonenKontoInfos GetByMandant(int nMandNr, int nFibu, OdbcConnection con, bool bWithKontoVorschlag)
        {
            PersonenKontoInfos retVal = new PersonenKontoInfos();
            if (con == null)
            {
                retVal.Error = new CManageError("Der Parameter con ist null.");
                return retVal;
            }
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                // The count runs first so that "no rows" (null) and "query failed" (Error) are
                // told apart before the full select.
                string sql = "select count(MANDNR) from LIEFERANTEN where MANDNR =?  and FIBU =?";
                OdbcCommand cmd = new OdbcCommand(sql, con);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nFibu);

                object val = cmd.ExecuteScalar();
                Int32 nCount = -1;
                // Here the special case is a count of 0, whereas Create treats a count of 1
                // specially.
                if (val == null || !Int32.TryParse(val.ToString(), out nCount) || nCount == 0)
                {
                    retVal.Error = new CManageError();
                    if (nCount == 0)
                    {
                        // This returns null, not retVal, so the empty case carries no message.
                        // Callers must test for null before reading Error or Result.
                        return null;
                    }
                    else
                    {
                        retVal.Error.ErrorMsg = "PersonenKontoInfo kann nicht erstellt werden.";
                    }
                }
                if (retVal.Error == null)
                {
                    // The two integers are formatted into the text, not bound as parameters. The
                    // column list has no BIC1 or BIC2, so GetByQuery leaves those properties unset
                    // for these rows.
                    sql = String.Format(@"select 
    MANDNR,KANZLEI,FIBU,BETRIEBNR,
    NR,SA,BEZEICHNUNG,KONTO,FORMULAR,U_ST_ID,STEUERNR
    ,KOST_1,KOST_2,KOST_WERT,NZT,ZKZ,SP,ST,MKZ,BANKKONTO
    ,BLZ,BANKKONTO2,BLZ2,IBAN,IBAN2,STRASSE,PLZ,ORT,POSTFACH
    ,LAND,TEL1,TEL2,FAX,EMAIL,KUNDENNR,FIRMENBEZ,MND_NAME,MND_STRASSE
    ,MND_PLZ,MND_ORT,MND_POSTFACH,MND_13B,MND_RNR_MUSTER,MND_EU,PROBLEMFLAG,UKNR, VORSCHLAG_UID, ASK_USER_IF_EMPTY_VORSCHLAG
from LIEFERANTEN where MANDNR ={0} and FIBU ={1}"
                        , nMandNr
                        , nFibu);
                    PersonenKontoInfos pkinfos = GetByQuery(con, sql, bWithKontoVorschlag);
                    if (pkinfos.Error == null)
                    {
                        // On success the collection built by GetByQuery is returned directly, and
                        // the local retVal is not used.
                        return pkinfos;
                    }
                    else
                    {
                        retVal.Error = new CManageError(String.Format("PersonenKontoInfo konnte nicht erstellt werden. {0}{1}", Environment.NewLine, pkinfos.Error.ErrorMsg));
                        return retVal;
                    }
                }
            }
            catch (Exception e)
            {
                retVal.Error = new CManageError(String.Format("PersonenKontoInfo kann nicht erstellt werden. {0}{1}", Environment.NewLine, e.Message));
            }
            return retVal;
        }

        /// <summary>
        /// Loads one account by its full six-part key. It uses the same count-then-select pattern
        /// as GetByMandant, and a count of 0 again returns null. Unlike the other loaders, its
        /// select includes BIC1 and BIC2. Update and Delete call it with bWithKontoVorschlag true
        /// to read the stored proposal.
        /// </summary>
        public static PersonenKontoInfo GetById(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, int nNr, int nSA, OdbcConnection con, bool bWithKontoVorschlag)
        {
            PersonenKontoInfo retVal = new PersonenKontoInfo();
            if (con == null)
            {
                retVal.Error = new CManageError("Der Parameter con ist null.");
                return retVal;
            }
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                string sql = "select count(MANDNR) from LIEFERANTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? and  SA=?";
                OdbcCommand cmd = new OdbcCommand(sql, con);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nFibu);
                cmd.Parameters.AddWithValue("", nBetriebNr);
                cmd.Parameters.AddWithValue("", nNr);
                cmd.Parameters.AddWithValue("", nSA);

                object val = cmd.ExecuteScalar();
                Int32 nCount = -1;
                if (val == null || !Int32.TryParse(val.ToString(), out nCount) || nCount == 0)
                {
                    retVal.Error = new CManageError();
                    if (nCount == 0)
                    {
                        return null;
                    }
                    else
                    {
                        retVal.Error.ErrorMsg = "PersonenKontoInfo kann nicht erstellt werden.";
                    }
                }
                if (retVal.Error == null)
                {
                    // The object[] overload fills {0} to {5} with the key values, in the same
                    // order as the WHERE clause lists the columns.
                    sql = String.Format(@"select 
    MANDNR,KANZLEI,FIBU,BETRIEBNR,
    NR,SA,BEZEICHNUNG,KONTO,FORMULAR,U_ST_ID,STEUERNR
    ,KOST_1,KOST_2,KOST_WERT,NZT,ZKZ,SP,ST,MKZ,BANKKONTO
    ,BLZ,BANKKONTO2,BLZ2,IBAN,IBAN2,STRASSE,PLZ,ORT,POSTFACH
    ,LAND,TEL1,TEL2,FAX,EMAIL,KUNDENNR,FIRMENBEZ,MND_NAME,MND_STRASSE
    ,MND_PLZ,MND_ORT,MND_POSTFACH,MND_13B,MND_RNR_MUSTER,MND_EU,PROBLEMFLAG,UKNR, VORSCHLAG_UID, ASK_USER_IF_EMPTY_VORSCHLAG,BIC1,BIC2
from LIEFERANTEN where MANDNR ={0} and KANZLEI ={1} and FIBU ={2} and BETRIEBNR ={3} and NR = {4} and SA={5}"
                        , new object[] { nMandNr, nKanzlei, nFibu, nBetriebNr, nNr, nSA });
                    PersonenKontoInfos pkinfos = GetByQuery(con, sql, bWithKontoVorschlag);
                    if (pkinfos.Error == null)
                    {
                        // Only the first row is returned, and any further rows with the same key
                        // are ignored.
                        PersonenKontoInfo retInfo = pkinfos.Result[0];
                        return retInfo;
                    }
                    else
                    {
                        retVal.Error = new CManageError(String.Format("PersonenKontoInfo konnte nicht erstellt werden. {0}{1}", Environment.NewLine, pkinfos.Error.ErrorMsg));
                        return retVal;
                    }
                }
            }
            catch (Exception e)
            {
                retVal.Error = new CManageError(String.Format("PersonenKontoInfo kann nicht erstellt werden. {0}{1}", Environment.NewLine, e.Message));
            }
            return retVal;
        }

        /// <summary>
        /// Loads every row of the table using the same count-then-select shape. An empty table
        /// returns null. As in GetByMandant, no BIC columns are selected.
        /// </summary>
        public static PersonenKontoInfos GetAll(OdbcConnection con, bool bWithKontoVorschlag)
        {
            PersonenKontoInfos retVal = new PersonenKontoInfos();
            if (con == null)
            {
                retVal.Error = new CManageError("Der Parameter con ist null.");
                return retVal;
            }
            try
            {
                // With no WHERE clause, the count covers the whole table.
                string sql = "select count(MANDNR) from LIEFERANTEN";
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                OdbcCommand cmd = new OdbcCommand(sql, con);
                object val = cmd.ExecuteScalar();
                Int32 nCount = -1;
                if (val == null || !Int32.TryParse(val.ToString(), out nCount) || nCount == 0)
                {
                    retVal.Error = new CManageError();
                    if (nCount == 0)
                    {
                        // An empty table gives null rather than an empty collection.
                        return null;
                    }
                    else
                    {
                        retVal.Error.ErrorMsg = "PersonenKontoInfo kann nicht erstellt werden.";
                    }
                }
                if (retVal.Error == null)
                {
                    sql = String.Format(@"select 
    MANDNR,KANZLEI,FIBU,BETRIEBNR,
    NR,SA,BEZEICHNUNG,KONTO,FORMULAR,U_ST_ID,STEUERNR
    ,KOST_1,KOST_2,KOST_WERT,NZT,ZKZ,SP,ST,MKZ,BANKKONTO
    ,BLZ,BANKKONTO2,BLZ2,IBAN,IBAN2,STRASSE,PLZ,ORT,POSTFACH
    ,LAND,TEL1,TEL2,FAX,EMAIL,KUNDENNR,FIRMENBEZ,MND_NAME,MND_STRASSE
    ,MND_PLZ,MND_ORT,MND_POSTFACH,MND_13B,MND_RNR_MUSTER,MND_EU,PROBLEMFLAG,UKNR, VORSCHLAG_UID, ASK_USER_IF_EMPTY_VORSCHLAG
from LIEFERANTEN");
                    PersonenKontoInfos pkinfos = GetByQuery(con, sql, bWithKontoVorschlag);
                    if (pkinfos.Error == null)
                    {
                        return pkinfos;
                    }
                    else
                    {
                        retVal.Error = new CManageError(String.Format("PersonenKontoInfo konnte nicht erstellt werden. {0}{1}", Environment.NewLine, pkinfos.Error.ErrorMsg));
                        return retVal;
                    }
                }
            }
            catch (Exception e)
            {
                retVal.Error = new CManageError(String.Format("PersonenKontoInfo kann nicht erstellt werden. {0}{1}", Environment.NewLine, e.Message));
            }
            return retVal;
        }

        /// <summary>
        /// Runs the given select and turns each row into an info, matching columns by name. A
        /// select that names only some columns still works, and the properties it leaves out keep
        /// their defaults. With bWithLief_Konten true, a second pass after the reader closes loads
        /// the proposal for each row that has a non-empty VORSCHLAG_UID. A failed load sets Error
        /// on that one info, not on the collection. With zero rows, Result stays unset.
        /// </summary>
        private static PersonenKontoInfos GetByQuery(OdbcConnection con, string sSqlcmd, bool bWithLief_Konten)
        {
            PersonenKontoInfos retVal = new PersonenKontoInfos();
            if (con == null)
            {
                retVal.Error = new CManageError("Der Parameter con ist null.");
            }
            // The reader is declared outside the try so that finally can close it if an exception
            // leaves it open.
            OdbcDataReader r = null;
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                OdbcCommand cmd = new OdbcCommand(sSqlcmd, con);
                r = cmd.ExecuteReader();
                List<PersonenKontoInfo> pks = new List<PersonenKontoInfo>();

                // Built once from the result schema. Every field below checks it before reading,
                // which is what allows callers to select fewer columns. Dictionary.Add throws on a
                // repeated column name, and the catch turns that into an Error.
                Dictionary<string, int> dicColToIndex = new Dictionary<string, int>();
                for (int i = 0; i < r.VisibleFieldCount; i++)
                {
                    dicColToIndex.Add(r.GetName(i), i);
                }

                // Reused by every TryParse below. A failed parse always yields 0 through the
                // ternary, never the value of the previous column.
                int nNumber = 0;
                while (r.Read())
                {
                    PersonenKontoInfo pkInfo = new PersonenKontoInfo();

                    if (dicColToIndex.ContainsKey("MANDNR"))
                    {
                        // For integer columns, DBNull gives 0, and so does any value whose text is
                        // not an Int32, such as a number beyond the Int32 range.
                        pkInfo.MANDNR = !r.IsDBNull(r.GetOrdinal("MANDNR")) ? (Int32.TryParse(r["MANDNR"].ToString(), out nNumber) ? nNumber : 0) : 0;
                    }
                    if (dicColToIndex.ContainsKey("KANZLEI"))
                    {
                        pkInfo.KANZLEI = !r.IsDBNull(r.GetOrdinal("KANZLEI")) ? (Int32.TryParse(r["KANZLEI"].ToString(), out nNumber) ? nNumber : 0) : 0;
                    }
                    if (dicColToIndex.ContainsKey("FIBU"))
                    {
                        pkInfo.FIBU = !r.IsDBNull(r.GetOrdinal("FIBU")) ? (Int32.TryParse(r["FIBU"].ToString(), out nNumber) ? nNumber : 0) : 0;
                    }
                    if (dicColToIndex.ContainsKey("BETRIEBNR"))
                    {
                        pkInfo.BETRIEBNR = !r.IsDBNull(r.GetOrdinal("BETRIEBNR")) ? (Int32.TryParse(r["BETRIEBNR"].ToString(), out nNumber) ? nNumber : 0) : 0;
                    }

                    if (dicColToIndex.ContainsKey("NR"))
                    {
                        pkInfo.NR = !r.IsDBNull(r.GetOrdinal("NR")) ? (Int32.TryParse(r["NR"].ToString(), out nNumber) ? nNumber : 0) : 0;
                    }
                    if (dicColToIndex.ContainsKey("SA"))
                    {
                        pkInfo.SA = !r.IsDBNull(r.GetOrdinal("SA")) ? (Int32.TryParse(r["SA"].ToString(), out nNumber) ? nNumber : 0) : 0;
                    }
                    if (dicColToIndex.ContainsKey("BEZEICHNUNG"))
                    {
                        // String columns use ToString directly. DBNull.Value.ToString() returns an
                        // empty string, so a NULL column is read as "" and never as null. This
                        // matters in Update, where a caller's null and a loaded "" compare as
                        // different.
                        pkInfo.BEZEICHNUNG = r["BEZEICHNUNG"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("KONTO"))
                    {
                        pkInfo.KONTO = !r.IsDBNull(r.GetOrdinal("KONTO")) ? (Int32.TryParse(r["KONTO"].ToString(), out nNumber) ? nNumber : 0) : 0;
                    }
                    if (dicColToIndex.ContainsKey("FORMULAR"))
                    {
                        pkInfo.FORMULAR = r["FORMULAR"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("U_ST_ID"))
                    {
                        pkInfo.U_ST_ID = r["U_ST_ID"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("STEUERNR"))
                    {
                        pkInfo.STEUERNR = r["STEUERNR"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("KOST_WERT"))
                    {
                        pkInfo.KOST_WERT = r["KOST_WERT"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("NZT"))
                    {
                        pkInfo.NZT = !r.IsDBNull(r.GetOrdinal("NZT")) ? (Int32.TryParse(r["NZT"].ToString(), out nNumber) ? nNumber : 0) : 0;
                    }
                    if (dicColToIndex.ContainsKey("ZKZ"))
                    {
                        pkInfo.ZKZ = !r.IsDBNull(r.GetOrdinal("ZKZ")) ? (Int32.TryParse(r["ZKZ"].ToString(), out nNumber) ? nNumber : 0) : 0;
                    }
                    if (dicColToIndex.ContainsKey("SP"))
                    {
                        pkInfo.SP = r["SP"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("ST"))
                    {
                        pkInfo.ST = !r.IsDBNull(r.GetOrdinal("ST")) ? (Int32.TryParse(r["ST"].ToString(), out nNumber) ? nNumber : 0) : 0;
                    }
                    if (dicColToIndex.ContainsKey("MKZ"))
                    {
                        pkInfo.MKZ = !r.IsDBNull(r.GetOrdinal("MKZ")) ? (Int32.TryParse(r["MKZ"].ToString(), out nNumber) ? nNumber : 0) : 0;
                    }
                    if (dicColToIndex.ContainsKey("BANKKONTO"))
                    {
                        pkInfo.BANKKONTO = r["BANKKONTO"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("BLZ"))
                    {
                        pkInfo.BLZ = r["BLZ"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("BANKKONTO2"))
                    {
                        pkInfo.BANKKONTO2 = r["BANKKONTO2"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("BLZ2"))
                    {
                        pkInfo.BLZ2 = r["BLZ2"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("IBAN"))
                    {
                        pkInfo.IBAN = r["IBAN"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("IBAN2"))
                    {
                        pkInfo.IBAN2 = r["IBAN2"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("STRASSE"))
                    {
                        pkInfo.STRASSE = r["STRASSE"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("PLZ"))
                    {
                        pkInfo.PLZ = !r.IsDBNull(r.GetOrdinal("PLZ")) ? (Int32.TryParse(r["PLZ"].ToString(), out nNumber) ? nNumber : 0) : 0;
                    }
                    if (dicColToIndex.ContainsKey("ORT"))
                    {
                        pkInfo.ORT = r["ORT"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("POSTFACH"))
                    {
                        pkInfo.POSTFACH = r["POSTFACH"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("LAND"))
                    {
                        pkInfo.LAND = r["LAND"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("TEL1"))
                    {
                        pkInfo.TEL1 = r["TEL1"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("TEL2"))
                    {
                        pkInfo.TEL2 = r["TEL2"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("FAX"))
                    {
                        pkInfo.FAX = r["FAX"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("EMAIL"))
                    {
                        pkInfo.EMAIL = r["EMAIL"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("KUNDENNR"))
                    {
                        pkInfo.KUNDENNR = r["KUNDENNR"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("FIRMENBEZ"))
                    {
                        pkInfo.FIRMENBEZ = r["FIRMENBEZ"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("MND_NAME"))
                    {
                        pkInfo.MND_NAME = r["MND_NAME"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("MND_STRASSE"))
                    {
                        pkInfo.MND_STRASSE = r["MND_STRASSE"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("MND_PLZ"))
                    {
                        pkInfo.MND_PLZ = !r.IsDBNull(r.GetOrdinal("MND_PLZ")) ? (Int32.TryParse(r["MND_PLZ"].ToString(), out nNumber) ? nNumber : 0) : 0;
                    }
                    if (dicColToIndex.ContainsKey("MND_ORT"))
                    {
                        pkInfo.MND_ORT = r["MND_ORT"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("MND_POSTFACH"))
                    {
                        pkInfo.MND_POSTFACH = r["MND_POSTFACH"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("MND_13B"))
                    {
                        pkInfo.MND_13B = !r.IsDBNull(r.GetOrdinal("MND_13B")) ? (Int32.TryParse(r["MND_13B"].ToString(), out nNumber) ? nNumber : 0) : 0;
                    }
                    if (dicColToIndex.ContainsKey("MND_RNR_MUSTER"))
                    {
                        pkInfo.MND_RNR_MUSTER = r["MND_RNR_MUSTER"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("MND_EU"))
                    {
                        pkInfo.MND_EU = !r.IsDBNull(r.GetOrdinal("MND_EU")) ? (Int32.TryParse(r["MND_EU"].ToString(), out nNumber) ? nNumber : 0) : 0;
                    }
                    if (dicColToIndex.ContainsKey("PROBLEMFLAG"))
                    {
                        pkInfo.PROBLEMFLAG = !r.IsDBNull(r.GetOrdinal("PROBLEMFLAG")) ? (Int32.TryParse(r["PROBLEMFLAG"].ToString(), out nNumber) ? nNumber : 0) : 0;
                    }
                    if (dicColToIndex.ContainsKey("UKNR"))
                    {
                        pkInfo.UKNR = !r.IsDBNull(r.GetOrdinal("UKNR")) ? (Int32.TryParse(r["UKNR"].ToString(), out nNumber) ? nNumber : 0) : 0;
                    }

                    if (dicColToIndex.ContainsKey("BIC1"))
                    {
                        pkInfo.BIC1 = r["BIC1"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("BIC2"))
                    {
                        pkInfo.BIC2 = r["BIC2"].ToString();
                    }

                    // KontenVorschlag is created whenever the column is selected, even when the
                    // UID is NULL, which then reads as "". The second pass reads
                    // pkInf.KontenVorschlag.UID with no null test, so any select used with
                    // bWithLief_Konten true must include VORSCHLAG_UID.
                    if (dicColToIndex.ContainsKey("VORSCHLAG_UID"))
                    {
                        pkInfo.KontenVorschlag = new Sys_Konten_VorschlagInfo();
                        pkInfo.KontenVorschlag.UID = r["VORSCHLAG_UID"].ToString();
                    }
                    if (dicColToIndex.ContainsKey("ASK_USER_IF_EMPTY_VORSCHLAG"))
                    {
                        pkInfo.ASK_USER_IF_EMPTY_VORSCHLAG = !r.IsDBNull(r.GetOrdinal("ASK_USER_IF_EMPTY_VORSCHLAG")) ? (Int32.TryParse(r["ASK_USER_IF_EMPTY_VORSCHLAG"].ToString(), out nNumber) ? nNumber : 0) : 0;
                    }



                    pks.Add(pkInfo);

                }
                // The reader is closed before the proposal lookups below, which run their own
                // commands on the same connection.
                r.Close();
                // With zero rows, Result stays unset and Error stays null. The public loaders pass
                // this on as success.
                if (pks.Count > 0)
                {
                    if (bWithLief_Konten)
                    {
                        foreach (PersonenKontoInfo pkInf in pks)
                        {
                            // An empty UID, from either a NULL or an empty column, means the
                            // account has no proposal. The placeholder info with the empty UID is
                            // kept.
                            if (!string.IsNullOrEmpty(pkInf.KontenVorschlag.UID))
                            {
                                Sys_Konten_VorschlagInfo mvInfo = Sys_Konten_Vorschlag.GetByID(pkInf.KontenVorschlag.UID, con);
                                // Both a null return and an info with Error count as failure, but
                                // only the second has a message to pass on. The failure is stored
                                // on that account's info, so the collection's Error stays null and
                                // callers notice it only by checking each element.
                                if (mvInfo != null && mvInfo.Error == null)
                                {
                                    pkInf.KontenVorschlag = mvInfo;
                                }
                                else
                                {
                                    string strTemp = "";
                                    if (mvInfo != null)
                                    {
                                        strTemp = mvInfo.Error.ErrorMsg;
                                    }
                                    string strInfo = String.Format("Fehler beim Laden SYS_KONTEN_VORSCHLAG. {0}{1}", Environment.NewLine, strTemp);
                                    pkInf.Error = new CManageError(strInfo);

                                }
                            }
                        }
                    }
                    retVal.Result = pks.ToArray();
                }
            }
            catch (Exception e)
            {
                // Any exception, from the connection, the reader, a column lookup or a proposal
                // load, replaces the result with an error. Rows read before the exception are not
                // returned.
                retVal.Error = new CManageError(String.Format("PersonenKontoInfos konnte nicht erstellt werden.{0}{1}", Environment.NewLine, e.Message));
                return retVal;
            }
            finally
            {
                // Closes the reader only if the normal path did not already do so. The IsClosed
                // test prevents closing it twice.
                if (r != null && !r.IsClosed)
                {
                    r.Close();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Writes only the columns whose values differ from the stored row. It reloads the stored
        /// row with its proposal, lists the changed columns, brings the linked proposal record into
        /// line, and then updates by the six keys taken from newPK. The keys themselves are
        /// therefore never changed. Result is true when the write succeeds or nothing changed.
        /// Proposal failures are thrown as exceptions, not returned.
        /// </summary>
        public static BoolResult Update(PersonenKontoInfo newPK, OdbcConnection con)
        {
            BoolResult retVal = new BoolResult();
            if (con == null)
            {
                retVal.Result = false;
                retVal.Error = new CManageError("Der Parameter con ist null.");
                return retVal;
            }

            // The stored row is the baseline for the comparison. A missing row (null) or a load
            // error ends the update with Result false.
            PersonenKontoInfo old = GetById(newPK.MANDNR, newPK.KANZLEI, newPK.FIBU, newPK.BETRIEBNR, newPK.NR, newPK.SA, con, true);
            if (old == null || old.Error != null)
            {
                retVal.Result = false;
                retVal.Error = new CManageError("Das Personenkonto konnte nicht aktualisiert werden.");
                return retVal;
            }
            List<CDbFunctions.SQL_PARA> lstPara = new List<CDbFunctions.SQL_PARA>();

            // Strings are compared by content. null and "" count as different, and loaded strings
            // are never null, so a null in newPK always counts as a change.
            if (old.BEZEICHNUNG != newPK.BEZEICHNUNG)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("BEZEICHNUNG", newPK.BEZEICHNUNG));
            }
            // Integer fields are compared by value. For example, an old KONTO of 0 and a new one
            // of 4400 adds the pair ("KONTO", 4400).
            if (old.KONTO != newPK.KONTO)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("KONTO", newPK.KONTO));
            }
            if (old.FORMULAR != newPK.FORMULAR)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("FORMULAR", newPK.FORMULAR));
            }
            if (old.U_ST_ID != newPK.U_ST_ID)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("U_ST_ID", newPK.U_ST_ID));
            }
            if (old.STEUERNR != newPK.STEUERNR)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("STEUERNR", newPK.STEUERNR));
            }
            if (old.KOST_WERT != newPK.KOST_WERT)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("KOST_WERT", newPK.KOST_WERT));
            }
            if (old.NZT != newPK.NZT)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("NZT", newPK.NZT));
            }
            if (old.ZKZ != newPK.ZKZ)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("ZKZ", newPK.ZKZ));
            }
            if (old.SP != newPK.SP)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("SP", newPK.SP));
            }
            if (old.ST != newPK.ST)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("ST", newPK.ST));
            }
            if (old.MKZ != newPK.MKZ)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("MKZ", newPK.MKZ));
            }
            if (old.BANKKONTO != newPK.BANKKONTO)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("BANKKONTO", newPK.BANKKONTO));
            }
            if (old.BLZ != newPK.BLZ)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("BLZ", newPK.BLZ));
            }
            if (old.BANKKONTO2 != newPK.BANKKONTO2)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("BANKKONTO2", newPK.BANKKONTO2));
            }
            if (old.BLZ2 != newPK.BLZ2)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("BLZ2", newPK.BLZ2));
            }
            if (old.IBAN != newPK.IBAN)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("IBAN", newPK.IBAN));
            }
            if (old.IBAN2 != newPK.IBAN2)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("IBAN2", newPK.IBAN2));
            }
            if (old.STRASSE != newPK.STRASSE)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("STRASSE", newPK.STRASSE));
            }
            if (old.PLZ != newPK.PLZ)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("PLZ", newPK.PLZ));
            }
            if (old.ORT != newPK.ORT)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("ORT", newPK.ORT));
            }
            if (old.POSTFACH != newPK.POSTFACH)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("POSTFACH", newPK.POSTFACH));
            }
            if (old.LAND != newPK.LAND)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("LAND", newPK.LAND));
            }
            if (old.TEL1 != newPK.TEL1)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("TEL1", newPK.TEL1));
            }
            if (old.TEL2 != newPK.TEL2)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("TEL2", newPK.TEL2));
            }
            if (old.FAX != newPK.FAX)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("FAX", newPK.FAX));
            }
            if (old.EMAIL != newPK.EMAIL)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("EMAIL", newPK.EMAIL));
            }
            if (old.KUNDENNR != newPK.KUNDENNR)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("KUNDENNR", newPK.KUNDENNR));
            }
            if (old.FIRMENBEZ != newPK.FIRMENBEZ)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("FIRMENBEZ", newPK.FIRMENBEZ));
            }
            if (old.MND_NAME != newPK.MND_NAME)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("MND_NAME", newPK.MND_NAME));
            }
            if (old.MND_STRASSE != newPK.MND_STRASSE)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("MND_STRASSE", newPK.MND_STRASSE));
            }
            if (old.MND_PLZ != newPK.MND_PLZ)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("MND_PLZ", newPK.MND_PLZ));
            }
            if (old.MND_ORT != newPK.MND_ORT)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("MND_ORT", newPK.MND_ORT));
            }
            if (old.MND_POSTFACH != newPK.MND_POSTFACH)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("MND_POSTFACH", newPK.MND_POSTFACH));
            }
            if (old.MND_13B != newPK.MND_13B)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("MND_13B", newPK.MND_13B));
            }
            if (old.MND_RNR_MUSTER != newPK.MND_RNR_MUSTER)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("MND_RNR_MUSTER", newPK.MND_RNR_MUSTER));
            }
            if (old.MND_EU != newPK.MND_EU)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("MND_EU", newPK.MND_EU));
            }
            if (old.PROBLEMFLAG != newPK.PROBLEMFLAG)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("PROBLEMFLAG", newPK.PROBLEMFLAG));
            }
            if (old.UKNR != newPK.UKNR)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("UKNR", newPK.UKNR));
            }
            if (old.ASK_USER_IF_EMPTY_VORSCHLAG != newPK.ASK_USER_IF_EMPTY_VORSCHLAG)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("ASK_USER_IF_EMPTY_VORSCHLAG", newPK.ASK_USER_IF_EMPTY_VORSCHLAG));
            }

            if (old.BIC1 != newPK.BIC1)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("BIC1", newPK.BIC1));
            }
            if (old.BIC2 != newPK.BIC2)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("BIC2", newPK.BIC2));
            }
            //Vorschlag_UID
            bool needVorschlagCreate = false;
            bool needVorschlagDelete = false;
            bool needVorschlagUpdate = false;

            // A proposal counts as present only when the info exists, its UID is non-empty and
            // IsEmpty() returns false. An info with a UID but empty content is therefore treated
            // as no proposal.
            bool isNew = newPK.KontenVorschlag != null && !string.IsNullOrEmpty(newPK.KontenVorschlag.UID) && !newPK.KontenVorschlag.IsEmpty();
            bool isOld = old.KontenVorschlag != null && !string.IsNullOrEmpty(old.KontenVorschlag.UID) && !old.KontenVorschlag.IsEmpty();
            // Decision table: new present and old absent means create. Both present with different
            // UIDs means delete the old one, then create the new one. Both present with the same
            // UID means update in place. Only old present means delete. Neither present means
            // nothing happens.
            if (isNew)
            {
                if (!isOld)
                {
                    needVorschlagCreate = true;
                }
                else if (newPK.KontenVorschlag.UID != old.KontenVorschlag.UID)
                {
                    needVorschlagDelete = true;
                    needVorschlagCreate = true;
                }
                else
                {
                    needVorschlagUpdate = true;
                }
            }
            else if (isOld)
            {
                needVorschlagDelete = true;
            }

            // Delete and update exclude each other, while create may follow a delete. The old
            // record is removed before the new one is written.
            if (needVorschlagDelete)
            {
                BoolResult resUpdate = Sys_Konten_Vorschlag.Delete(old.KontenVorschlag.UID, con);
                // Only a false Result together with an Error counts as failure. The exception is
                // not caught in this method, so it reaches the caller and the LIEFERANTEN update
                // below does not run.
                if (!resUpdate.Result && resUpdate.Error != null)
                {
                    throw new Exception("Fehler beim Löschen des Kontenvorschlags");
                }
            }
            else if (needVorschlagUpdate)
            {
                IntResult resUpdate = Sys_Konten_Vorschlag.Update(newPK.KontenVorschlag, con);
                // Only -2 is treated as failure. Any other result continues with the row update.
                if (resUpdate.Result == -2)
                {
                    throw new Exception("Fehler beim Update des Kontenvorschlags");
                }
            }

            if (needVorschlagCreate)
            {
                Sys_Konten_VorschlagInfo resCreate = Sys_Konten_Vorschlag.Create(newPK.KontenVorschlag, con);
                // A null from Create stops the update with an exception. If a delete ran just
                // before, the old proposal is already gone at that point.
                if (resCreate == null)
                {
                    throw new Exception("Fehler beim Erstellen des Kontenvorschlags");
                }
            }

            // VORSCHLAG_UID is written only when the link itself changes. A create writes the new
            // UID, including in the delete-and-create case, because create is tested first. A
            // delete on its own writes an empty string. An in-place update leaves the column as it
            // is.
            if (needVorschlagCreate)
            {
                lstPara.Add(new CDbFunctions.SQL_PARA("VORSCHLAG_UID", newPK.KontenVorschlag.UID));
            }
            else if (needVorschlagDelete)
            {
                // An empty string rather than NULL marks the link as removed. GetByQuery reads
                // both as "", so both mean no proposal.
                lstPara.Add(new CDbFunctions.SQL_PARA("VORSCHLAG_UID", ""));
            }

            CDbFunctions.SQL_PARA[] arrSqlPara = lstPara.ToArray();
            // With no changed columns, no statement runs and Result stays false at this point. The
            // line after the update turns that into true.
            if (arrSqlPara.Length > 0)
            {
                // These six pairs identify the row for CDbFunctions.InsertOrUpdateTable. They
                // never appear in the changed list, so Update cannot alter them.
                CDbFunctions.SQL_PARA[] arrKeys = new CDbFunctions.SQL_PARA[]
                {
                    new CDbFunctions.SQL_PARA("MANDNR", newPK.MANDNR)
                    , new CDbFunctions.SQL_PARA("KANZLEI", newPK.KANZLEI)
                    , new CDbFunctions.SQL_PARA("FIBU", newPK.FIBU)
                    , new CDbFunctions.SQL_PARA("BETRIEBNR", newPK.BETRIEBNR)
                    , new CDbFunctions.SQL_PARA("NR", newPK.NR)
                    , new CDbFunctions.SQL_PARA("SA", newPK.SA)

                };

                retVal.Result = CDbFunctions.InsertOrUpdateTable("LIEFERANTEN", arrKeys, arrSqlPara, con);
            }
            // Result is true when nothing needed writing; otherwise it keeps the value the table
            // update returned.
            retVal.Result = retVal.Result || arrSqlPara.Length == 0;
            return retVal;
        }

        /// <summary>
        /// Removes one account and then its proposal record. It returns null on success and a
        /// CManageError for a null connection, a missing row, a failed count, an exception or a
        /// failed proposal delete. A failed proposal delete is reported after the row is already
        /// gone.
        /// </summary>
        public static CManageError Delete(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, int nNr, int nSA, OdbcConnection con)
        {
            CManageError retVal = null;
            string psMsgString = GetPSMsgString(nMandNr, nKanzlei, nFibu, nBetriebNr, nNr, nSA);
            string baseMsg = String.Format("Das Personenkonto [{0}] konnte nicht gelöscht werden.", psMsgString);
            if (con == null)
            {
                retVal = new CManageError(String.Format("{0} Der Parameter con ist null.", baseMsg));
                return retVal;
            }

            try
            {
                string sql = "select count(MANDNR) from LIEFERANTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? and  SA=?";

                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                OdbcCommand cmd = new OdbcCommand(sql, con);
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
                object val = cmd.ExecuteScalar();
                Int32 nCount = -1;
                // A count of 0 gives the "existiert nicht" message with the full key. A null or
                // unparsable count gives the generic message.
                if (val == null || !Int32.TryParse(val.ToString(), out nCount) || nCount == 0)
                {
                    retVal = new CManageError();
                    if (nCount == 0)
                    {
                        retVal.ErrorMsg = String.Format("Das Personenkonto [{0}] existiert nicht.", psMsgString);
                    }
                    else
                    {
                        retVal.ErrorMsg = baseMsg;
                    }
                }
                if (retVal == null)
                {
                    // The account is loaded before the delete, because afterwards GetById would
                    // find no row and the proposal UID could no longer be read.
                    PersonenKontoInfo oldPkInfo = GetById(nMandNr, nKanzlei, nFibu, nBetriebNr, nNr, nSA, con, true);

                    // The count command is reused: its parameters are cleared and rebound in the
                    // same key order for the delete statement.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "delete from LIEFERANTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? and  SA=?";
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", nFibu);
                    cmd.Parameters.AddWithValue("", nBetriebNr);
                    cmd.Parameters.AddWithValue("", nNr);
                    cmd.Parameters.AddWithValue("", nSA);
                    cmd.ExecuteNonQuery();

                    // Only a non-empty UID triggers the proposal delete. An empty one, read from a
                    // NULL or empty column, skips it.
                    if (oldPkInfo.KontenVorschlag != null && !string.IsNullOrEmpty(oldPkInfo.KontenVorschlag.UID))
                    {
                        BoolResult res = Sys_Konten_Vorschlag.Delete(oldPkInfo.KontenVorschlag.UID, con);
                        if (!res.Result && res.Error != null)
                        {
                            retVal = new CManageError(string.Format("Fehler beim löschen des Kontenvorschlags : {0}", oldPkInfo.KontenVorschlag.UID));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The message is the key text, a period, a line break and the exception message.
                retVal = new CManageError(String.Format("{2}.{0}{1}"
                    , Environment.NewLine, e.Message
                    , psMsgString, baseMsg));
                return retVal;
            }
            return retVal;
        }

        /// <summary>
        /// Joins the six key parts into one German label used inside error messages. For example,
        /// (1, 2, 3, 4, 70001, 0) gives "Mandantnummer: 1, Kanzlei: 2, Fibu: 3, Betriebnummer: 4,
        /// Personenkontonummer: 70001, SA-Flag: 0".
        /// </summary>
        private static string GetPSMsgString(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, int nNr, int nSA)
        {
            return String.Format("Mandantnummer: {0}, Kanzlei: {1}, Fibu: {2}, Betriebnummer: {3}, Personenkontonummer: {4}, SA-Flag: {5}"
                , nMandNr, nKanzlei, nFibu, nBetriebNr, nNr, nSA);
        }

        /// <summary>
        /// Builds the same label from the key fields of an info.
        /// </summary>
        private static string GetPSMsgString(PersonenKontoInfo pk)
        {
            return GetPSMsgString(pk.MANDNR, pk.KANZLEI, pk.FIBU, pk.BETRIEBNR, pk.NR, pk.SA);
        }

        /// <summary>
        /// Compares the two infos field by field, covering the keys and the stored columns, and the
        /// &amp;&amp; chain stops checking after the first difference. KontenVorschlag and Error
        /// are not compared, so two accounts with different proposals still compare equal. Strings
        /// are compared by content, so null and "" differ. Neither argument may be null, since both
        /// are dereferenced.
        /// </summary>
        public static bool Compare(PersonenKontoInfo arg1, PersonenKontoInfo arg2)
        {
            bool processed = true;
            processed = processed && arg1.MANDNR == arg2.MANDNR;
            processed = processed && arg1.KANZLEI == arg2.KANZLEI;
            processed = processed && arg1.FIBU == arg2.FIBU;
            processed = processed && arg1.BETRIEBNR == arg2.BETRIEBNR;
            processed = processed && arg1.NR == arg2.NR;
            processed = processed && arg1.SA == arg2.SA;
            processed = processed && arg1.BEZEICHNUNG == arg2.BEZEICHNUNG;
            processed = processed && arg1.KONTO == arg2.KONTO;
            processed = processed && arg1.FORMULAR == arg2.FORMULAR;
            processed = processed && arg1.U_ST_ID == arg2.U_ST_ID;
            processed = processed && arg1.STEUERNR == arg2.STEUERNR;
            processed = processed && arg1.KOST_WERT == arg2.KOST_WERT;
            processed = processed && arg1.NZT == arg2.NZT;
            processed = processed && arg1.ZKZ == arg2.ZKZ;
            processed = processed && arg1.SP == arg2.SP;
            processed = processed && arg1.ST == arg2.ST;
            processed = processed && arg1.MKZ == arg2.MKZ;
            processed = processed && arg1.BANKKONTO == arg2.BANKKONTO;
            processed = processed && arg1.BLZ == arg2.BLZ;
            processed = processed && arg1.IBAN == arg2.IBAN;
            processed = processed && arg1.BANKKONTO2 == arg2.BANKKONTO2;
            processed = processed && arg1.BLZ2 == arg2.BLZ2;
            processed = processed && arg1.IBAN2 == arg2.IBAN2;
            processed = processed && arg1.STRASSE == arg2.STRASSE;
            processed = processed && arg1.PLZ == arg2.PLZ;
            processed = processed && arg1.ORT == arg2.ORT;
            processed = processed && arg1.POSTFACH == arg2.POSTFACH;
            processed = processed && arg1.LAND == arg2.LAND;
            processed = processed && arg1.TEL1 == arg2.TEL1;
            processed = processed && arg1.TEL2 == arg2.TEL2;
            processed = processed && arg1.FAX == arg2.FAX;
            processed = processed && arg1.EMAIL == arg2.EMAIL;
            processed = processed && arg1.KUNDENNR == arg2.KUNDENNR;
            processed = processed && arg1.FIRMENBEZ == arg2.FIRMENBEZ;
            processed = processed && arg1.MND_NAME == arg2.MND_NAME;
            processed = processed && arg1.MND_STRASSE == arg2.MND_STRASSE;
            processed = processed && arg1.MND_PLZ == arg2.MND_PLZ;
            processed = processed && arg1.MND_ORT == arg2.MND_ORT;
            processed = processed && arg1.MND_POSTFACH == arg2.MND_POSTFACH;
            processed = processed && arg1.MND_13B == arg2.MND_13B;
            processed = processed && arg1.MND_RNR_MUSTER == arg2.MND_RNR_MUSTER;
            processed = processed && arg1.MND_EU == arg2.MND_EU;
            processed = processed && arg1.PROBLEMFLAG == arg2.PROBLEMFLAG;
            processed = processed && arg1.UKNR == arg2.UKNR;
            processed = processed && arg1.BIC1 == arg2.BIC1;
            processed = processed && arg1.BIC2 == arg2.BIC2;
            processed = processed && arg1.ASK_USER_IF_EMPTY_VORSCHLAG == arg2.ASK_USER_IF_EMPTY_VORSCHLAG;

            return processed;
        }

        /// <summary>
        /// Finds the lowest NR above nBusyNumber that is not used by any row with the same MANDNR,
        /// KANZLEI, FIBU, BETRIEBNR and SA. It reads NR values in ascending batches of 1000 and
        /// looks for the first gap. It returns -1 when a query throws or when the search would pass
        /// Int32.MaxValue. Numbers at or below nBusyNumber are never considered, and con must not
        /// be null.
        /// </summary>
        public static int GetNextFreeNumber(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, int nBusyNumber, int nSA, OdbcConnection con)
        {
            int retVal = -1;
            // The batch size. It is also the step by which nBusy advances when a whole batch
            // contains no gap.
            int NTERVAL = 1000;
            // "top {0}" limits each batch to NTERVAL rows. The ascending order means the k-th row
            // equals nBusy + k whenever no number has been skipped.
            string getNKey = string.Format(@"
select top {0} NR 
from LIEFERANTEN 
where MANDNR = ? and KANZLEI = ? and FIBU = ? and BETRIEBNR = ? and SA = ? and NR > ?
order by NR ASC", NTERVAL);
            Int32 nBusy = nBusyNumber;
            if (con.State != ConnectionState.Open)
            {
                con.Open();
            }
            while (retVal < 0)
            {
                OdbcDataReader r = null;
                try
                {
                    OdbcCommand cmd = new OdbcCommand(getNKey, con);
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.Parameters.AddWithValue("", nFibu);
                    cmd.Parameters.AddWithValue("", nBetriebNr);
                    cmd.Parameters.AddWithValue("", nSA);
                    cmd.Parameters.AddWithValue("", nBusy);

                    r = cmd.ExecuteReader();
                    int nCount = 0;
                    // nCount is the 1-based position of the current row, and nBusy + nCount is the
                    // number expected there. A row above that value means the expected number is
                    // free. For example, with nBusy 5 and rows 6, 7, 9, positions 1 and 2 match 6
                    // and 7. Position 3 expects 8, sees 9, and returns 8.
                    if (r.Read())
                    {
                        nCount++;
                        Int32 nNr = 0;
                        Int32.TryParse(r["NR"].ToString(), out nNr);
                        Int32 nNew = nBusy + nCount;
                        if (nNr > nNew)
                        {
                            retVal = nNew;
                        }
                        if (retVal < 0)
                        {
                            while (r.Read())
                            {
                                nCount++;
                                Int32.TryParse(r["NR"].ToString(), out nNr);
                                nNew = nBusy + nCount;
                                if (nNr > nNew)
                                {
                                    retVal = nNew;
                                    break;
                                }
                            }
                        }
                    }
                    // If a short batch has no gap, the used numbers have run out and the number
                    // after the last one is free. Rows 6, 7, 8 with nBusy 5 give 5 + 3 + 1 = 9,
                    // and no rows at all give nBusy + 1 = 6. A full batch of 1000 with no gap
                    // leaves retVal at -1 and the loop continues.
                    if (retVal < 0 && nCount < NTERVAL)
                    {
                        retVal = nBusy + nCount + 1;
                    }
                }
                catch (Exception)
                {
                    // Any exception ends the search, and -1 is returned.
                    break;
                }
                finally
                {
                    if (r != null && !r.IsClosed)
                    {
                        r.Close();
                    }
                }
                // Stops before nBusy + 1000 could overflow Int32, in which case the method returns
                // -1. This check also runs after a success, but the while condition ends the loop
                // in that case anyway.
                if (nBusy > (Int32.MaxValue - NTERVAL))
                {
                    break;
                }
                // The next batch starts after the 1000 numbers just confirmed to be in use. For
                // example, starting from 5, the next query asks for NR > 1005.
                nBusy += NTERVAL;
            }
            return retVal;
        }



    }
}
