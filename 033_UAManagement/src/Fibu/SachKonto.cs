/*
 * Creates, reads, updates and deletes rows of the KONTEN table over ODBC, each row keyed by
 * MANDNR, KANZLEI, FIBU, BETRIEBNR and NR, and finds the next unused NR for a key prefix. Failures
 * are mostly reported through a CManageError on the returned SachKontoInfo, SachKontoInfos or
 * BoolResult, though Create and GetById can also return null. Methods that take a connection open
 * it if it is not open and leave it open. Create and Delete first count matching rows to decide
 * whether to go on. GetById and GetByMandant send their selects through GetByQuery, which maps
 * reader rows to SachKontoInfo, and Update uses GetById to compare against the stored row before
 * writing only the changed columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using UAManagement.Helpers;

namespace UAManagement.Fibu
{
    public class SachKonto
    {
        /// <summary>
        /// Validates lengths, copies the inputs into a new SachKontoInfo, checks with a count query
        /// that no row has the same five key values, then inserts it. The returned object carries
        /// the inputs plus an Error when validation, the existence check or the count query fails,
        /// and no Error on success. If the insert itself throws, the method returns null instead,
        /// so callers must test for null as well as for Error.
        /// </summary>
        public static SachKontoInfo Create(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, 
            int nNr, string sBezeichnung, string sKST, string sKTR, OdbcConnection con)
        {
            SachKontoInfo oSK = new SachKontoInfo();

            string sCreatingbjectFailed = "Das Objekt SachKontoInfo konnte nicht erzeugt werden.";
            // Key description that is built into the "already exists" message below.
            string sPSMsgStr = GetPSMsgString(nMandNr, nKanzlei, nFibu, nBetriebNr, nNr);

            if (con == null)
            {
                oSK.Error = new CManageError(
                    String.Format("{0} Der Parameter con ist null.",
                            sCreatingbjectFailed));
                return oSK;
            }

            // A null or empty description passes; only lengths above 255 are rejected, so 255
            // characters pass and 256 fail.
            if (!String.IsNullOrEmpty(sBezeichnung)
                && sBezeichnung.Length > 255)
            {
                oSK.Error = new CManageError(
                    String.Format("{0} Der Parameter sBezeichnung ist ungültig.",
                            sCreatingbjectFailed));
                return oSK;
            }

            // An empty KST is treated like null: it is neither set on the object nor part of the
            // insert, so the column gets whatever the table supplies. Values longer than 8
            // characters are rejected.
            bool bWithKst = !String.IsNullOrEmpty(sKST);

            if (bWithKst
                && sKST.Length > 8)
            {
                oSK.Error = new CManageError(
                    String.Format("{0} Der Parameter sKST ist ungültig.",
                            sCreatingbjectFailed));
                return oSK;
            }

            // Same rule for KTR, with a limit of 19 characters.
            bool bWithKtr = !String.IsNullOrEmpty(sKTR);

            if (bWithKtr
                && sKTR.Length > 19)
            {
                oSK.Error = new CManageError(
                    String.Format("{0} Der Parameter sKTR ist ungültig.",
                            sCreatingbjectFailed));
                return oSK;
            }

            // The fields are filled before any database access, so a result that carries an
            // existence or query Error still holds the requested key values.
            oSK.MANDNR = nMandNr;
            oSK.KANZLEI = nKanzlei;
            oSK.FIBU = nFibu;
            oSK.BETRIEBNR = nBetriebNr;

            oSK.BEZEICHNUNG = sBezeichnung;

            oSK.NR = nNr;

            if (bWithKst)
            {
                oSK.KST = sKST;
            }

            if (bWithKtr)
            {
                oSK.KTR = sKTR;
            }

            OdbcCommand cmd = null;
            // ODBC binds the ? placeholders by position, so the five AddWithValue calls below must
            // follow the column order of the where clause; the empty parameter names play no part
            // in binding.
            string sqlcmd = "select count(MANDNR) from KONTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ?";
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                cmd = new OdbcCommand(sqlcmd, con);
                cmd.Parameters.AddWithValue(string.Empty, oSK.MANDNR);
                cmd.Parameters.AddWithValue(string.Empty, oSK.KANZLEI);
                cmd.Parameters.AddWithValue(string.Empty, oSK.FIBU);
                cmd.Parameters.AddWithValue(string.Empty, oSK.BETRIEBNR);
                cmd.Parameters.AddWithValue(string.Empty, oSK.NR);

                object result = cmd.ExecuteScalar();

                int nCount  = -1;
                
                // A null or non-numeric scalar leaves nCount at -1 and selects the generic
                // message; a count of exactly 1 means the account already exists and selects the
                // specific message.
                if (result == null 
                    || !Int32.TryParse(result.ToString(), out nCount )
                    || nCount  == 1)
                {
                    // Satz existiert schon:
                    oSK.Error = new CManageError();

                    if (nCount  == 1)
                        oSK.Error.ErrorMsg = String.Format(
                            "Das Sachkonto [{0}] existiert schon.", 
                            sPSMsgStr);
                    else
                        oSK.Error.ErrorMsg = sCreatingbjectFailed;
                }
                    
            }
            catch (Exception ex)
            {
                // Connection or query exceptions become an Error whose text is the generic
                // message, a line break and the exception text.
                oSK.Error = new CManageError(
                    String.Format("{0}{1}{2}",
                            sCreatingbjectFailed,
                            Environment.NewLine,
                            ex.Message));
            }

            // The insert runs only when validation and the existence check left no Error.
            if (oSK.Error == null)
            {
                try
                {
                    // The column list and the placeholder list grow together. With only KST set
                    // the statement ends in "BESCHREIBUNG, KST) values (?,?,?,?,?,?,?)", and the
                    // parameters below are appended in that same order.
                    sqlcmd = String.Format("insert into KONTEN (MANDNR, KANZLEI, FIBU, BETRIEBNR, NR, BESCHREIBUNG{0}{1}) values (?,?,?,?,?,?{2}{3})",
                                        bWithKst ? ", KST" : String.Empty,
                                        bWithKtr ? ", KTR" : String.Empty,
                                        bWithKst ? ",?" : String.Empty,
                                        bWithKtr ? ",?" : String.Empty);

                    cmd = new OdbcCommand(sqlcmd, con);
                    cmd.Parameters.AddWithValue(string.Empty, oSK.MANDNR);
                    cmd.Parameters.AddWithValue(string.Empty, oSK.KANZLEI);
                    cmd.Parameters.AddWithValue(string.Empty, oSK.FIBU);
                    cmd.Parameters.AddWithValue(string.Empty, oSK.BETRIEBNR);
                    cmd.Parameters.AddWithValue(string.Empty, oSK.NR);
                    // The BEZEICHNUNG value is stored in the BESCHREIBUNG column.
                    cmd.Parameters.AddWithValue(string.Empty, oSK.BEZEICHNUNG);
                    if (bWithKst)
                    {
                        cmd.Parameters.AddWithValue(string.Empty, oSK.KST);
                    }
                    if (bWithKtr)
                    {
                        cmd.Parameters.AddWithValue(string.Empty, oSK.KTR);
                    }


                    cmd.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return oSK;
        }

        /// <summary>
        /// Deletes the KONTEN row with the given key after a count query confirms that it exists.
        /// Returns null on success; otherwise it returns a CManageError that says the account does
        /// not exist (count 0), gives the generic failure text (unreadable count) or carries the
        /// exception text.
        /// </summary>
        public static CManageError Delete(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr,
            int nNr, OdbcConnection con)
        {
            CManageError oError = null;
            string sPSMsgStr = GetPSMsgString(nMandNr, nKanzlei, nFibu, nBetriebNr, nNr);
            string sDeletingObjectFailed = String.Format("Das Sachkonto [{0}] konnte nicht gelöscht werden.",
                sPSMsgStr);

            if (con == null)
            {
                oError = new CManageError(String.Format("{0} Der Parameter con ist null.",
                    sDeletingObjectFailed));
                return oError;
            }
            try
            {
                string sqlcmd = "select count(MANDNR) from KONTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ?";

                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                OdbcCommand cmd = new OdbcCommand(sqlcmd, con);
                cmd.Parameters.AddWithValue(string.Empty, nMandNr);
                cmd.Parameters.AddWithValue(string.Empty, nKanzlei);
                cmd.Parameters.AddWithValue(string.Empty, nFibu);
                cmd.Parameters.AddWithValue(string.Empty, nBetriebNr);
                cmd.Parameters.AddWithValue(string.Empty, nNr);

                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                object result = cmd.ExecuteScalar();

                int nCount = -1;

                // Only a count of 0 gets the "does not exist" message; a null or unparsable scalar
                // leaves nCount at -1 and uses sDeletingObjectFailed.
                if (result == null
                    || !Int32.TryParse(result.ToString(), out nCount)
                    || nCount == 0)
                {
                    oError = new CManageError();

                    if (nCount == 0)
                        oError.ErrorMsg = String.Format("Das Sachkonto [{0}] existiert nicht.", sPSMsgStr); 
                    else
                        oError.ErrorMsg = sDeletingObjectFailed;
                }

                if (oError == null)
                {
                    // The count command is reused for the delete, so its parameters must be
                    // cleared before the same five keys are added again in where-clause order.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "delete from KONTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? ";

                    cmd.Parameters.AddWithValue(string.Empty, nMandNr);
                    cmd.Parameters.AddWithValue(string.Empty, nKanzlei);
                    cmd.Parameters.AddWithValue(string.Empty, nFibu);
                    cmd.Parameters.AddWithValue(string.Empty, nBetriebNr);
                    cmd.Parameters.AddWithValue(string.Empty, nNr);

                    cmd.ExecuteNonQuery();
                }
                    
            }
            catch (Exception ex)
            {
                // The message is built from the key description, a period, a line break and the
                // exception text.
                oError = new CManageError(
                    String.Format("{2}.{0}{1}",
                            Environment.NewLine,
                            ex.Message,
                            sPSMsgStr,
                            sDeletingObjectFailed));
            }
            return oError;
        }

        /// <summary>
        /// Returns the stored account for the five key values. It returns null when the count query
        /// finds no such row, and a SachKontoInfo with Error on failure. The count runs first, so
        /// the select in GetByQuery is reached only for a key that counted at least one row, and
        /// the first row it reads is returned.
        /// </summary>
        public static SachKontoInfo GetById(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr,
            int nNr, OdbcConnection con)
        {
            SachKontoInfo oSK = new SachKontoInfo();

            if (con == null)
            {
                oSK.Error = new CManageError("Der Parameter con ist null.");
                return oSK;
            }

            try
            {
                string sqlcmd = "select count(MANDNR) from KONTEN where MANDNR =? and KANZLEI =? and FIBU =? and BETRIEBNR =? and NR = ? ";

                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                OdbcCommand cmd = new OdbcCommand(sqlcmd, con);
                cmd.Parameters.AddWithValue(String.Empty, nMandNr);
                cmd.Parameters.AddWithValue(String.Empty, nKanzlei);
                cmd.Parameters.AddWithValue(String.Empty, nFibu);
                cmd.Parameters.AddWithValue(String.Empty, nBetriebNr);
                cmd.Parameters.AddWithValue(String.Empty, nNr);

                object result = cmd.ExecuteScalar();

                Int32 nCount = -1;

                if (result == null
                    || !Int32.TryParse(result.ToString(), out nCount)
                    || nCount == 0)
                {
                    oSK.Error = new CManageError();

                    // For a count of 0 the Error just created is dropped by returning null. Update
                    // treats that null as a failed update.
                    if (nCount == 0)
                        return null;
                    oSK.Error.ErrorMsg = "Das Sachkonto kann nicht erstellt werden.";
                }
                    
                if (oSK.Error == null)
                {
                    // The key values are formatted into the SQL text instead of being bound. They
                    // are ints, so they appear as plain numbers, for example "MANDNR =5".
                    sqlcmd = String.Format(@"select 
    MANDNR,KANZLEI,FIBU,BETRIEBNR,
    NR,BESCHREIBUNG,KST,KTR
from KONTEN where MANDNR ={0} and KANZLEI ={1} and FIBU ={2} and BETRIEBNR ={3} and NR = {4} ",
                                            nMandNr, nKanzlei, nFibu, nBetriebNr, nNr);
                    SachKontoInfos oSKInfos = GetByQuery(con, sqlcmd);

                    if (oSKInfos.Error == null)
                    {
                        // GetByQuery sets Result only when it has read at least one row. The
                        // preceding count makes a row expected here, and only the first row is
                        // used.
                        return oSKInfos.Result[0];
                    }

                    oSK.Error = new CManageError(
                        String.Format("SachKontoInfo kann nicht erstellt werden. {0}{1}",
                                        Environment.NewLine, oSKInfos.Error.ErrorMsg));
                    return oSK;
                }
            }
            catch (Exception ex)
            {
                oSK.Error = new CManageError(
                    String.Format("PersonenKontoInfo kann nicht erstellt werden. {0}{1}",
                                    Environment.NewLine, ex.Message));
            }
            return oSK;
        }

        /// <summary>
        /// Lists all accounts under one MANDNR, KANZLEI, FIBU and BETRIEBNR prefix. On success the
        /// GetByQuery result is returned as it is, so Result is left unassigned when no row
        /// matches. On failure a new SachKontoInfos wraps the inner message.
        /// </summary>
        public static SachKontoInfos GetByMandant(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr,
            OdbcConnection con)
        {
            var oSKInfos = new SachKontoInfos();

            if (con == null)
            {
                oSKInfos.Error = new CManageError("Der Parameter con ist null.");
                return oSKInfos;
            }

            string sqlcmd = String.Format(@"select 
    MANDNR,KANZLEI,FIBU,BETRIEBNR,
    NR,BESCHREIBUNG,KST,KTR
from KONTEN where MANDNR ={0} and KANZLEI ={1} and FIBU ={2} and BETRIEBNR ={3} ",
                nMandNr, nKanzlei, nFibu, nBetriebNr);
            var oRtnSKIfos = GetByQuery(con, sqlcmd);

            if (oRtnSKIfos.Error == null)
            {
                return oRtnSKIfos;
            }

            oSKInfos.Error = new CManageError(
                String.Format("Das Objekt SachKontoInfos kann nicht erstellt werden. {0}{1}",
                                Environment.NewLine, oRtnSKIfos.Error.ErrorMsg));
            return oSKInfos;
        }

        /// <summary>
        /// Runs a complete select given by the caller and turns each reader row into a
        /// SachKontoInfo. Only fields whose column appears in the result are filled, so the
        /// caller's column list decides what is mapped.
        /// </summary>
        private static SachKontoInfos GetByQuery(OdbcConnection con,
            String sSqlcmd)
        {
            SachKontoInfos oSKInfos = new SachKontoInfos();

            if (con == null)
            {
                oSKInfos.Error = new CManageError("Der Parameter con ist null.");
            }

            OdbcDataReader rdr = null;

            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                OdbcCommand cmd = new OdbcCommand(sSqlcmd, con);

                rdr = cmd.ExecuteReader();

                var SkInfoList = new List<SachKontoInfo>();
                // Maps each column name of the result to its ordinal. It is used only for
                // ContainsKey checks; the reads below look the values up by name through the
                // reader.
                var SkInfoResult = new Dictionary<String, Int32>();
                for (Int32 i = 0; i < rdr.VisibleFieldCount; i++)
                {
                    SkInfoResult.Add(rdr.GetName(i), i);
                }

                // Shared out variable for the integer parses; each assignment uses it only when
                // TryParse succeeded.
                Int32 nTmp = 0;

                while (rdr.Read())
                {
                    SachKontoInfo oSkInfo = new SachKontoInfo();

                    if (SkInfoResult.ContainsKey("MANDNR"))
                    {
                        // Numeric columns go through ToString and TryParse, so a DB NULL or an
                        // unparsable value becomes 0; for example, a NULL BETRIEBNR reads back as
                        // 0.
                        oSkInfo.MANDNR = !rdr.IsDBNull(rdr.GetOrdinal("MANDNR"))
                            && Int32.TryParse(rdr["MANDNR"].ToString(), out nTmp) ? nTmp : 0;
                    }

                    if (SkInfoResult.ContainsKey("KANZLEI"))
                    {
                        oSkInfo.KANZLEI = !rdr.IsDBNull(rdr.GetOrdinal("KANZLEI"))
                            && Int32.TryParse(rdr["KANZLEI"].ToString(), out nTmp) ? nTmp : 0;
                    }

                    if (SkInfoResult.ContainsKey("FIBU"))
                    {
                        oSkInfo.FIBU = !rdr.IsDBNull(rdr.GetOrdinal("FIBU"))
                            && Int32.TryParse(rdr["FIBU"].ToString(), out nTmp) ? nTmp : 0;
                    }

                    if (SkInfoResult.ContainsKey("BETRIEBNR"))
                    {
                        oSkInfo.BETRIEBNR = !rdr.IsDBNull(rdr.GetOrdinal("BETRIEBNR"))
                            && Int32.TryParse(rdr["BETRIEBNR"].ToString(), out nTmp) ? nTmp : 0;
                    }

                    if (SkInfoResult.ContainsKey("NR"))
                    {
                        oSkInfo.NR = !rdr.IsDBNull(rdr.GetOrdinal("NR"))
                            && Int32.TryParse(rdr["NR"].ToString(), out nTmp) ? nTmp : 0;
                    }

                    if (SkInfoResult.ContainsKey("BESCHREIBUNG"))
                    {
                        // String columns use ToString with no null check. A DB NULL arrives as
                        // DBNull, whose ToString is empty, so NULL in BESCHREIBUNG, KST or KTR
                        // reads back as an empty string, not null.
                        oSkInfo.BEZEICHNUNG = rdr["BESCHREIBUNG"].ToString();
                    }

                    if (SkInfoResult.ContainsKey("KST"))
                    {
                        oSkInfo.KST = rdr["KST"].ToString();
                    }

                    if (SkInfoResult.ContainsKey("KTR"))
                    {
                        oSkInfo.KTR = rdr["KTR"].ToString();
                    }

                    SkInfoList.Add(oSkInfo);
                }
                // Closes the reader on the normal path; the finally block closes it only when an
                // exception left it open.
                rdr.Close();
                if (SkInfoList.Count > 0)
                {
                    // When no row is read, Result is not assigned at all.
                    oSKInfos.Result = SkInfoList.ToArray();
                }
            }
            catch (Exception ex)
            {
                oSKInfos.Error = new CManageError(
                    String.Format("Das Objekt SachKontoInfos konnte nicht erstellt werden.{0}{1}",
                                    Environment.NewLine, ex.Message));
                return oSKInfos;
            }
            finally
            {
                if (rdr != null && !rdr.IsClosed)
                {
                    rdr.Close();
                }
            }
            return oSKInfos;
        }

        /// <summary>
        /// Writes only the columns BESCHREIBUNG, KST and KTR that differ from the stored row; the
        /// five key values of newSK select the row and cannot be changed here. Result is true
        /// without any write when nothing differs, and otherwise it is the return value of
        /// CDbFunctions.InsertOrUpdateTable. newSK must not be null.
        /// </summary>
        public static BoolResult Update(SachKontoInfo newSK, OdbcConnection con)
        {
            BoolResult oResult = null;

            if (con == null)
            {
                oResult = new BoolResult { Result = false,
                    Error = new CManageError("Der Parameter con ist null.") };

                return oResult;
            }

            SachKontoInfo dbSK =
                SachKonto.GetById(newSK.MANDNR, newSK.KANZLEI, newSK.FIBU, newSK.BETRIEBNR, newSK.NR, con);

            var values = new List<CDbFunctions.SQL_PARA>();
            // GetById returns null for a missing row, so a missing account and a failed lookup
            // both give Result false with the same message.
            if (dbSK == null || dbSK.Error != null)
            {
                oResult = new BoolResult
                {
                    Result = false,
                    Error = new CManageError("Das Sachkonto konnte nicht aktualisiert werden."),
                };
                return oResult;
            }

            if (dbSK.BEZEICHNUNG != newSK.BEZEICHNUNG)
                values.Add(new CDbFunctions.SQL_PARA("BESCHREIBUNG", newSK.BEZEICHNUNG, false));

            // Stored NULLs come back from GetByQuery as empty strings. A null KST or KTR on newSK
            // therefore differs from a NULL column and is included in the write.
            if (dbSK.KST != newSK.KST)
                values.Add(new CDbFunctions.SQL_PARA("KST", newSK.KST, false));

            if (dbSK.KTR != newSK.KTR)
                values.Add(new CDbFunctions.SQL_PARA("KTR", newSK.KTR, false));

            CDbFunctions.SQL_PARA[] valArray = values.ToArray();
            if (valArray.Length == 0)
            {
                oResult = new BoolResult { Result = true };
                return oResult;
            }

            // The key columns form the where part and identify the single row to change.
            CDbFunctions.SQL_PARA[] where = new CDbFunctions.SQL_PARA[]{
                            new CDbFunctions.SQL_PARA("MANDNR", newSK.MANDNR, false),
                            new CDbFunctions.SQL_PARA("KANZLEI", newSK.KANZLEI, false),
                            new CDbFunctions.SQL_PARA("FIBU", newSK.FIBU, false),
                            new CDbFunctions.SQL_PARA("BETRIEBNR", newSK.BETRIEBNR, false),
                            new CDbFunctions.SQL_PARA("NR", newSK.NR, false)
                        };
            oResult = new BoolResult
            {
                Result = CDbFunctions.InsertOrUpdateTable("KONTEN", where, valArray, con)
            };
            return oResult;
        }

        /// <summary>
        /// Key description used in the error messages of Create and Delete.
        /// </summary>
        private static string GetPSMsgString(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr,
            int nNr)
        {
            return String.Format("Mandantnummer: {0}, Kanzlei: {1}, Fibu: {2}, Betriebnummer: {3}, Sachkontonummer: {4}",
                nMandNr, nKanzlei, nFibu, nBetriebNr, nNr);
        }

        private static string GetPSMsgString(SachKontoInfo sk)
        {
            return GetPSMsgString(sk.MANDNR, sk.KANZLEI, sk.FIBU, sk.BETRIEBNR, sk.NR);
        }

        /// <summary>
        /// Compares all eight fields for equality. Strings compare by content, so null and empty
        /// count as different. Neither argument may be null.
        /// </summary>
        public static bool Compare(SachKontoInfo arg1, SachKontoInfo arg2)
        {
            bool bRes = 
                (arg1.BEZEICHNUNG == arg2.BEZEICHNUNG
                && arg1.MANDNR == arg2.MANDNR
                && arg1.KANZLEI == arg2.KANZLEI
                && arg1.FIBU == arg2.FIBU
                && arg1.BETRIEBNR == arg2.BETRIEBNR
                && arg1.NR == arg2.NR
                && arg1.KST == arg2.KST
                && arg1.KTR == arg2.KTR);

            return bRes;
        }

        /// <summary>
        /// Ermittelt die nächste freie Nummer für das Sachkonto
        /// </summary>
        /// <param name="nMandNr">Mandant</param>
        /// <param name="nFibu">Nummer des Fibusystems (1..99)</param>
        /// <param name="nKanzlei">Nummer der Kanzlei (1..99999)</param>
        /// <param name="nBetriebNr">Betriebsnummer (0-999)</param>
        /// <param name="nBusyNumber">höchsten benutzte Nummer</param>
        /// <param name="con">Eine OdbcCommection</param>
        /// <returns>Die nächste freie Nummer. Sonst -1</returns>
        public static Int32 GetNextFreeNumber(Int32 nMandNr, Int32 nFibu, Int32 nKanzlei, Int32 nBetriebNr,
            Int32 nBusyNumber, OdbcConnection con)
        {
            // Stays -1 when the loop ends without a result, which happens on a query exception or
            // when nStart gets near Int32.MaxValue.
            Int32 nFreeNumber = -1;
            Int32 nStepBase = 1000; //Anzahl Sätze der Query
            // ermittlt die erste freie nummer für das Sachkonto
            string sqlcmd = String.Format(
                @"
select top {0} NR 
from KONTEN 
where MANDNR = ? and KANZLEI = ? and FIBU = ? and BETRIEBNR = ? and NR > ?
order by NR ASC", nStepBase);

            // Numbers are checked upward from nBusyNumber + 1 in batches of up to nStepBase rows;
            // nStart is the number just below the current batch.
            Int32 nStart = nBusyNumber;
            // con must not be null: State is read outside any try block, so a null connection
            // throws out of the method.
            if (con.State != ConnectionState.Open)
                con.Open();

            do
            {
                OdbcDataReader rdr = null;

                try
                {
                    OdbcCommand cmd = new OdbcCommand(sqlcmd, con);
                    // The positional parameters follow the where clause order MANDNR, KANZLEI,
                    // FIBU, BETRIEBNR, NR, even though the signature lists nFibu before nKanzlei.
                    cmd.Parameters.AddWithValue(String.Empty, nMandNr);
                    cmd.Parameters.AddWithValue(String.Empty, nKanzlei);
                    cmd.Parameters.AddWithValue(String.Empty, nFibu);
                    cmd.Parameters.AddWithValue(String.Empty, nBetriebNr);
                    cmd.Parameters.AddWithValue(String.Empty, nStart);

                    rdr = cmd.ExecuteReader();

                    var i = 0;
                    // gibt es ein Hole -> freies Sachkonto

                    if (rdr.Read())
                    {
                        // Row i, counted from 1, should hold nStart + i if the numbers have no
                        // gap. The first row with a larger NR marks a gap, and nStart + i is free.
                        // Example: nBusyNumber 100 with rows 101, 102, 105 checks 101 = 101, then
                        // 102 = 102, then 105 > 103, which gives 103.
                        i++;
                        Int32 nNrT;
                        Int32.TryParse(rdr["NR"].ToString(), out nNrT);

                        Int32 nNrA = nStart + i;
                        if (nNrT > nNrA)
                            nFreeNumber = nNrA;

                        if (nFreeNumber < 0)
                        {
                            // Reached only when the first row had no gap; the break stops at the
                            // first gap, so later rows are not read.
                            while (rdr.Read())
                            {
                                i++;
                                Int32.TryParse(rdr["NR"].ToString(), out nNrT);
                                nNrA = nStart + i;
                                if (nNrT > nNrA)
                                {
                                    nFreeNumber = nNrA;
                                    break;
                                }
                            }
                        }
                        // A batch shorter than nStepBase without a gap ends the used numbers, so
                        // the number after its last row is free.
                        if (nFreeNumber < 0 && i < nStepBase)
                            nFreeNumber = nStart + i + 1;
                    }
                    else // kann keine freie Nummer ermittelt werden
                    {
                        // With no row above nStart, the result is nStart + 1.
                        nFreeNumber = nStart + 1;
                    }
                }
                catch (Exception)
                {
                    // Any query or read error ends the search, and the method returns nFreeNumber,
                    // normally still -1.
                    break;
                }
                finally
                {
                    if (rdr != null && !rdr.IsClosed)
                    {
                        rdr.Close();
                    }
                }

                // Stops before nStart + nStepBase could overflow Int32; if no number has been
                // found by then, the method returns -1.
                if (nStart > (Int32.MaxValue - nStepBase))
                    break;

                // A full batch of 1000 rows with no gap ends at nStart + 1000, so the next query
                // goes on just above it. Example: rows 101 to 1100 after nBusyNumber 100 move
                // nStart to 1100.
                nStart += nStepBase;
            }
            while (nFreeNumber < 0);

            return nFreeNumber;
        }
    }
}
