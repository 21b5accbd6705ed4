/*
 * Stores, reads, updates and deletes rows of the SYS_BU_MAIN table over an ODBC connection
 * supplied by the caller, with HEFT_ID as the key of each row. Create and Delete first count the
 * rows for the HEFT_ID, so Create refuses a HEFT_ID that already exists and Delete refuses one
 * that does not. Create also runs IsValid on the filled object before it inserts. GetByHeftId
 * loads one row into a SysBuMainInfo and can attach the split rows read by SysBuSplit. Update
 * reads the stored row through GetByHeftId, collects only the columns that differ, writes them
 * through CDbFunctions.InsertOrUpdateTable and, when asked, replaces the split rows for the
 * HEFT_ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UAManagement.Helpers;
using System.Data.Odbc;
using System.Data;


namespace UAManagement.Fibu
{
    /// <summary>
    /// A class with static methods and no fields of its own. Each method opens the caller's
    /// connection when it is not open, and none of them closes it, so the caller owns the
    /// connection's lifetime.
    /// </summary>
    public class SysBuMain
    {
        #region CREATE/DELETE

        /// <summary>
        /// Builds a SysBuMainInfo from the 39 column values, checks that the HEFT_ID is not stored
        /// yet, checks string lengths with IsValid and inserts one row. Failures are reported
        /// through the Error property of the returned object instead of being thrown.
        /// </summary>
        public static SysBuMainInfo Create(string sHEFT_ID, string sWKZ, double dBRUTTO, double dNETTO, string sSH,
            string sBELEGFELD1, DateTime zBELEGDATUM, int nKONTO, string sUST_ID, DateTime zFAELLIGKEIT, string sSL_BU,
            int nGKONTO, string sBUTEXT, string sKOST1, string sKOST2, string sKOSTMENGE, string sBELEGFELD2,
            double dMWST, int nBELEGART, int nSA, int nBKZ, DateTime zEING_DATUM, int nMW1, double dMWST_BETRAG_1,
            int nMW2, double dMWST_BETRAG_2, string sKST, string sKTR, int nZKZ, int nN_T, double dSK_PERCENT,
            double dSK_SKONTOABZUG, int nSK_T, int nRA, string sBLZ, string sBANKKONTO, string sVERWENDUNGSZWECK,
            DateTime zSK_FRIST, string sAUFTR_NR_, OdbcConnection con)
        {
            // The text of every error this method builds starts with this sentence, followed by
            // the HEFT_ID or by the exception text.
            var sErrorMessage = "Das Objekt SysBuMainInfo konnte nicht erzeugt werden.";
            var smi = new SysBuMainInfo();
            // A null or empty HEFT_ID returns before the connection is touched, and the returned
            // object has only Error set.
            if (string.IsNullOrEmpty(sHEFT_ID))
            {
                smi.Error = new CManageError("Der Parameter sHEFT_ID ist ugültig.");
                return smi;
            }

            // ODBC binds the ? placeholders by position. This is why every AddWithValue call in
            // this class passes an empty name, and only the order of the calls decides which value
            // goes where.
            var sSql = "select count(*) from SYS_BU_MAIN where HEFT_ID = ? ";
            try
            {
                // The connection is opened on demand and is still open when the method returns.
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                int countedIdInDb = 0; //Es soll auf eindeutikeit derr HEFT_ID in DB geprüft werden!
                using (var myCommand = new OdbcCommand(sSql, con))
                {
                    myCommand.Parameters.AddWithValue("", sHEFT_ID);
                    // ExecuteScalar returns the count as a driver-specific object. Converting it
                    // through ToString and int.TryParse accepts any integer type the driver
                    // yields. A null result, or text that is not an integer, is treated as a
                    // failure.
                    var countHeftIdObj = myCommand.ExecuteScalar();
                    if (countHeftIdObj == null || !int.TryParse(countHeftIdObj.ToString(), out countedIdInDb))
                    {
                        smi.Error = new CManageError(string.Format("{0} HeftId: [{1}].", sErrorMessage, sHEFT_ID));
                        return smi;
                    }
                    // For example, a HEFT_ID that is already stored once gives a count of 1, and
                    // the call ends here with the "existiert schon" error without inserting
                    // anything.
                    if (countedIdInDb > 0)
                    {
                        smi.Error = new CManageError(string.Format("Das SysBuMain mit HeftId: [{0}] existiert schon.", sHEFT_ID));
                        return smi;
                    }
                }

                // The returns above leave only a count of zero or below at this point, so this
                // branch is the normal path.
                if (countedIdInDb <= 0)
                {
                    // Each argument is copied unchanged, so IsValid and the insert see exactly the
                    // values the caller passed.
                    smi.HEFT_ID = sHEFT_ID;
                    smi.WKZ = sWKZ;
                    smi.BRUTTO = dBRUTTO;
                    smi.NETTO = dNETTO;
                smi.SH = sSH;
                smi.BELEGFELD1 = sBELEGFELD1;
                smi.BELEGDATUM = zBELEGDATUM;
                smi.KONTO = nKONTO;
                smi.UST_ID = sUST_ID;
                smi.FAELLIGKEIT = zFAELLIGKEIT;
                smi.SL_BU = sSL_BU;
                smi.GKONTO = nGKONTO;
                smi.BUTEXT = sBUTEXT;
                smi.KOST1 = sKOST1;
                smi.KOST2 = sKOST2;
                smi.KOSTMENGE = sKOSTMENGE;
                smi.BELEGFELD2 = sBELEGFELD2;
                smi.MWST = dMWST;
                smi.BELEGART = nBELEGART;
                smi.SA = nSA;
                smi.BKZ = nBKZ;
                smi.EING_DATUM = zEING_DATUM;
                smi.MW1 = nMW1;
                smi.MWST_BETRAG_1 = dMWST_BETRAG_1;
                smi.MW2 = nMW2;
                smi.MWST_BETRAG_2 = dMWST_BETRAG_2;
                smi.KST = sKST;
                smi.KTR = sKTR;
                smi.ZKZ = nZKZ;
                smi.N_T = nN_T;
                smi.SK_PERCENT = dSK_PERCENT;
                smi.SK_SKONTOABZUG = dSK_SKONTOABZUG;
                smi.SK_T = nSK_T;
                smi.RA = nRA;
                smi.BLZ = sBLZ;
                smi.BANKKONTO = sBANKKONTO;
                smi.VERWENDUNGSZWECK = sVERWENDUNGSZWECK;
                smi.SK_FRIST = zSK_FRIST;
                smi.AUFTR_NR_ = sAUFTR_NR_;

                    // IsValid puts the message of the first failing check into smiCheckMessage.
                    // Throwing it here sends the message to the catch below, which adds it to the
                    // base error text.
                    var smiCheckMessage = "";
                    if (!IsValid(smi, ref smiCheckMessage))
                {
                    throw new Exception(smiCheckMessage);
                }

                    // The column order here must match the order of the AddWithValue calls below,
                    // because the values are bound by position and not by name.
                    sSql = @"insert into SYS_BU_MAIN (
HEFT_ID, WKZ,BRUTTO,NETTO,SH,BELEGFELD1,BELEGDATUM,KONTO,UST_ID,FAELLIGKEIT,
SL_BU,GKONTO,BUTEXT,KOST1,KOST2,KOSTMENGE,BELEGFELD2,MWST,BELEGART,SA,
BKZ,EING_DATUM,MW1,MWST_BETRAG_1,MW2,MWST_BETRAG_2,KST,KTR,ZKZ,N_T	           
,SK_PERCENT,SK_SKONTOABZUG,SK_T,RA,BLZ,BANKKONTO,VERWENDUNGSZWECK,SK_FRIST,AUFTR_NR_)
values (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)
";
                    // The values are read back from smi, not from the arguments. They are the same
                    // values that IsValid has just checked.
                    using (var myCommand = new OdbcCommand(sSql, con))
                    {
                        myCommand.Parameters.AddWithValue("", smi.HEFT_ID);
                        myCommand.Parameters.AddWithValue("", smi.WKZ);
                        myCommand.Parameters.AddWithValue("", smi.BRUTTO);
                        myCommand.Parameters.AddWithValue("", smi.NETTO);
                        myCommand.Parameters.AddWithValue("", smi.SH);
                        myCommand.Parameters.AddWithValue("", smi.BELEGFELD1);
                        myCommand.Parameters.AddWithValue("", smi.BELEGDATUM);
                        myCommand.Parameters.AddWithValue("", smi.KONTO);
                        myCommand.Parameters.AddWithValue("", smi.UST_ID);
                        myCommand.Parameters.AddWithValue("", smi.FAELLIGKEIT);
                        myCommand.Parameters.AddWithValue("", smi.SL_BU);
                        myCommand.Parameters.AddWithValue("", smi.GKONTO);
                        myCommand.Parameters.AddWithValue("", smi.BUTEXT);
                        myCommand.Parameters.AddWithValue("", smi.KOST1);
                        myCommand.Parameters.AddWithValue("", smi.KOST2);
                        myCommand.Parameters.AddWithValue("", smi.KOSTMENGE);
                        myCommand.Parameters.AddWithValue("", smi.BELEGFELD2);
                        myCommand.Parameters.AddWithValue("", smi.MWST);
                        myCommand.Parameters.AddWithValue("", smi.BELEGART);
                        myCommand.Parameters.AddWithValue("", smi.SA);
                        myCommand.Parameters.AddWithValue("", smi.BKZ);
                        myCommand.Parameters.AddWithValue("", smi.EING_DATUM);
                        myCommand.Parameters.AddWithValue("", smi.MW1);
                        myCommand.Parameters.AddWithValue("", smi.MWST_BETRAG_1);
                        myCommand.Parameters.AddWithValue("", smi.MW2);
                        myCommand.Parameters.AddWithValue("", smi.MWST_BETRAG_2);
                        myCommand.Parameters.AddWithValue("", smi.KST);
                        myCommand.Parameters.AddWithValue("", smi.KTR);
                        myCommand.Parameters.AddWithValue("", smi.ZKZ);
                        myCommand.Parameters.AddWithValue("", smi.N_T);
                        myCommand.Parameters.AddWithValue("", smi.SK_PERCENT);
                        myCommand.Parameters.AddWithValue("", smi.SK_SKONTOABZUG);
                        myCommand.Parameters.AddWithValue("", smi.SK_T);
                        myCommand.Parameters.AddWithValue("", smi.RA);
                        myCommand.Parameters.AddWithValue("", smi.BLZ);
                        myCommand.Parameters.AddWithValue("", smi.BANKKONTO);
                        myCommand.Parameters.AddWithValue("", smi.VERWENDUNGSZWECK);
                        myCommand.Parameters.AddWithValue("", smi.SK_FRIST);
                        myCommand.Parameters.AddWithValue("", smi.AUFTR_NR_);

                        // The row counts as inserted when this call returns without an exception.
                        // The number of affected rows that it returns is not used.
                        myCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception exc)
            {
                // A fresh object replaces smi. On any failure the caller gets no field values
                // back, only Error: the base message, a line break and the exception text.
                smi = new SysBuMainInfo();
                smi.Error = new CManageError(string.Format("{0}{1}{2}", sErrorMessage, Environment.NewLine, exc.Message)); ;
                return smi;
            }
            // On success the caller gets back the same object that was filled and inserted.
            return smi;
        }

        /// <summary>
        /// Removes the SYS_BU_MAIN rows with the given HEFT_ID. Returns null on success, or a
        /// CManageError that explains why nothing was deleted. This method sends no statement to
        /// the split table itself.
        /// </summary>
        public static CManageError Delete(string sHeft_ID, OdbcConnection con)
        {
            CManageError error = null;
            var sErrorMessage = "SysBuMain DB-Eintrag kann nicht gelöscht werden.";
            // This check runs before the try block, so a null or empty id returns without opening
            // the connection.
            if (string.IsNullOrEmpty(sHeft_ID))
            {
                return new CManageError("Der Parameter Heft_ID ist ungültig.");
            }
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                var sSql = "select count(*) from SYS_BU_MAIN where HEFT_ID = ? ";
                using (var myCommand = new OdbcCommand(sSql, con))
                {
                    myCommand.Parameters.AddWithValue("", sHeft_ID);
                    var countHeftIdObj= myCommand.ExecuteScalar();
                    int countOfHeftIdInDb = 0;
                    // A null scalar, or text that is not an integer, gives only the base message
                    // with no detail.
                    if (countHeftIdObj == null || !int.TryParse(countHeftIdObj.ToString(), out countOfHeftIdInDb))
                    {
                        error = new CManageError(sErrorMessage);
                        return error;
                    }

                    // Zero matching rows is reported as an error and not treated as a successful
                    // no-op, so a caller can tell that the HEFT_ID was missing.
                    if (countOfHeftIdInDb == 0)
                    {
                        error = new CManageError(string.Format("{0}{1}{2}", sErrorMessage, Environment.NewLine, "Es existiert kein zugehöriger Eintrag in DB."));
                        return error;
                    }
                }
                // The delete runs as its own command after the count has succeeded, and it removes
                // every row that has this HEFT_ID.
                sSql = "delete from SYS_BU_MAIN where HEFT_ID = ?";
                using (var myCommand = new OdbcCommand(sSql, con))
                {
                    myCommand.Parameters.AddWithValue("", sHeft_ID);
                    myCommand.ExecuteNonQuery();
                }
            }
            catch(Exception exc)
            {
                // Exceptions from opening the connection or from either command come back as an
                // error, with the exception text after a line break.
                return new CManageError(string.Format("{0}{1}{2}", sErrorMessage, Environment.NewLine, exc.Message));
            }
            // Every failure returned earlier, so error is still null here, which the caller reads
            // as success.
            return error;
        }

        #endregion

        #region UPDATE/DELETE

        /// <summary>
        /// Loads the row for sHeft_ID into a new SysBuMainInfo. The result is null when no row
        /// matches. It is an object with Error set when the count, the read or the split fetch
        /// fails, and otherwise the filled object. Update uses the difference between null and an
        /// object to decide whether it writes only the changed columns or all of them.
        /// </summary>
        public static SysBuMainInfo GetByHeftId(string sHeft_ID, OdbcConnection con, bool bWhithSplits)
        {
            var sbm = new SysBuMainInfo();

            if (string.IsNullOrEmpty(sHeft_ID))
            {
                sbm.Error = new CManageError("Der Parameter sHeft_ID ist ungültig.");
                return sbm;
            }
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }

                // Counting first lets a missing row be told apart from a failed read before any
                // columns are parsed.
                string sSql = "select count(*) from SYS_BU_MAIN where HEFT_ID = ?";
                using (var myCommand = new OdbcCommand(sSql, con))
                {
                    myCommand.Parameters.AddWithValue("", sHeft_ID);
                    var countObj = myCommand.ExecuteScalar();
                    // The value -1 stays when the scalar is null, because the null test stops the
                    // condition before TryParse runs. int.TryParse sets its out value to 0 when
                    // parsing fails. So a non-null scalar that is not an integer ends with count 0
                    // and takes the null return, the same as a missing row.
                    var count = -1;
                    if (countObj == null || !int.TryParse(countObj.ToString(), out count) || count == 0)
                    {
                        // For a count of 0 this error object is dropped and null is returned. For
                        // -1 the message is filled in, and the check on Error below skips the row
                        // read.
                        sbm.Error = new CManageError();
                        if (count == 0)
                        {
                            return null;
                        }
                        else
                        {
                            sbm.Error.ErrorMsg = "SysBuMainInfo kann nicht erstellt werden.";
                        }
                    }
                }

                if (sbm.Error == null)
                {
                    // The columns are listed in the same order as in the insert in Create, but the
                    // reader below takes each one by name, so this order does not matter for
                    // reading.
                    sSql = @"select HEFT_ID, WKZ, BRUTTO, NETTO, SH
,BELEGFELD1,BELEGDATUM,KONTO,UST_ID,FAELLIGKEIT,
SL_BU,GKONTO,BUTEXT,KOST1,KOST2,
KOSTMENGE,BELEGFELD2,MWST,BELEGART,SA,
BKZ,EING_DATUM,MW1,MWST_BETRAG_1,MW2,
MWST_BETRAG_2,KST,KTR,ZKZ,N_T,
SK_PERCENT,SK_SKONTOABZUG,SK_T,RA,BLZ,
BANKKONTO,VERWENDUNGSZWECK,SK_FRIST,AUFTR_NR_
from SYS_BU_MAIN where HEFT_ID = ? 
";
                    using (var myCommand = new OdbcCommand(sSql, con))
                    {
                        myCommand.Parameters.AddWithValue("", sHeft_ID);
                        using (var myReader = myCommand.ExecuteReader())
                        {
                            // Only the first row is read, and any further rows with the same
                            // HEFT_ID are ignored. If Read returns false, sbm comes back with no
                            // fields set and no Error.
                            if (myReader.Read())
                            {
                                // HEFT_ID is read without a DBNull check. DBNull.ToString returns
                                // an empty string, so a NULL key would become "".
                                sbm.HEFT_ID = myReader["HEFT_ID"].ToString();
                                // A string column is copied only when it is not DBNull, so a NULL
                                // column leaves the property at the value SysBuMainInfo starts
                                // with.
                                if (!myReader.IsDBNull(myReader.GetOrdinal("WKZ")))
                                {
                                    sbm.WKZ = myReader["WKZ"].ToString();
                                }
                                // Numeric columns go through ToString and TryParse. A NULL column
                                // gives empty text, parsing fails, and the property keeps its
                                // starting value. doubleObj and intObj are reused for every
                                // column, which works because each assignment happens only after a
                                // successful parse.
                                double doubleObj = 0.0;
                                if (double.TryParse(myReader["BRUTTO"].ToString(), out doubleObj))
                                {
                                    sbm.BRUTTO = doubleObj;
                                }
                                if (double.TryParse(myReader["NETTO"].ToString(), out doubleObj))
                                {
                                    sbm.NETTO = doubleObj;
                                }
                                if (!myReader.IsDBNull(myReader.GetOrdinal("SH")))
                                {
                                    sbm.SH = myReader["SH"].ToString();
                                }
                                if (!myReader.IsDBNull(myReader.GetOrdinal("BELEGFELD1")))
                                {
                                    sbm.BELEGFELD1 = myReader["BELEGFELD1"].ToString();
                                }
                                DateTime doubleDate;
                                // A date is assigned only when the column is not NULL and its text
                                // parses. ToString and DateTime.TryParse both use the current
                                // culture, so the driver's text form of the date must be readable
                                // in that culture.
                                if (!myReader.IsDBNull(myReader.GetOrdinal("BELEGDATUM")) && DateTime.TryParse(myReader["BELEGDATUM"].ToString(), out doubleDate))
                                {
                                    sbm.BELEGDATUM = doubleDate;
                                }
                                var intObj = 0;
                                // int.TryParse with its default style accepts only whole numbers.
                                // Text such as "12.0", or a value beyond the Int32 range, fails
                                // and leaves KONTO unchanged. The same holds for every int column
                                // below.
                                if (int.TryParse(myReader["KONTO"].ToString(), out intObj))
                                {
                                    sbm.KONTO = intObj;
                                }
                                if (!myReader.IsDBNull(myReader.GetOrdinal("UST_ID")))
                                {
                                    sbm.UST_ID = myReader["UST_ID"].ToString();
                                }
                                if (!myReader.IsDBNull(myReader.GetOrdinal("FAELLIGKEIT")) && DateTime.TryParse(myReader["FAELLIGKEIT"].ToString(), out doubleDate))
                                {
                                    sbm.FAELLIGKEIT = doubleDate;
                                }
                                if (!myReader.IsDBNull(myReader.GetOrdinal("SL_BU")))
                                {
                                    sbm.SL_BU = myReader["SL_BU"].ToString();
                                }
                                if (int.TryParse(myReader["GKONTO"].ToString(), out intObj))
                                {
                                    sbm.GKONTO = intObj;
                                }
                                if (!myReader.IsDBNull(myReader.GetOrdinal("BUTEXT")))
                                {
                                    sbm.BUTEXT = myReader["BUTEXT"].ToString();
                                }
                                if (!myReader.IsDBNull(myReader.GetOrdinal("KOST1")))
                                {
                                    sbm.KOST1 = myReader["KOST1"].ToString();
                                }
                                if (!myReader.IsDBNull(myReader.GetOrdinal("KOST2")))
                                {
                                    sbm.KOST2 = myReader["KOST2"].ToString();
                                }
                                if (!myReader.IsDBNull(myReader.GetOrdinal("KOSTMENGE")))
                                {
                                    sbm.KOSTMENGE = myReader["KOSTMENGE"].ToString();
                                }
                                if (!myReader.IsDBNull(myReader.GetOrdinal("BELEGFELD2")))
                                {
                                    sbm.BELEGFELD2 = myReader["BELEGFELD2"].ToString();
                                }
                                // MWST uses the same double parse as BRUTTO and NETTO. Both the
                                // ToString of the driver value and the parse run in the current
                                // culture, so a value such as 19.5 converts as long as the culture
                                // stays the same between them.
                                if (double.TryParse(myReader["MWST"].ToString(), out doubleObj))
                                {
                                    sbm.MWST = doubleObj;
                                }
                                if (int.TryParse(myReader["BELEGART"].ToString(), out intObj))
                                {
                                    sbm.BELEGART = intObj;
                                }
                                if (int.TryParse(myReader["SA"].ToString(), out intObj))
                                {
                                    sbm.SA = intObj;
                                }
                                if (int.TryParse(myReader["BKZ"].ToString(), out intObj))
                                {
                                    sbm.BKZ = intObj;
                                }
                                if (!myReader.IsDBNull(myReader.GetOrdinal("EING_DATUM")) && DateTime.TryParse(myReader["EING_DATUM"].ToString(), out doubleDate))
                                {
                                    sbm.EING_DATUM = doubleDate;
                                }
                                if (int.TryParse(myReader["MW1"].ToString(), out intObj))
                                {
                                    sbm.MW1 = intObj;
                                }
                                if (double.TryParse(myReader["MWST_BETRAG_1"].ToString(), out doubleObj))
                                {
                                    sbm.MWST_BETRAG_1 = doubleObj;
                                }
                                if (int.TryParse(myReader["MW2"].ToString(), out intObj))
                                {
                                    sbm.MW2 = intObj;
                                }
                                if (double.TryParse(myReader["MWST_BETRAG_2"].ToString(), out doubleObj))
                                {
                                    sbm.MWST_BETRAG_2 = doubleObj;
                                }
                                if (!myReader.IsDBNull(myReader.GetOrdinal("KST")))
                                {
                                    sbm.KST = myReader["KST"].ToString();
                                }
                                if (!myReader.IsDBNull(myReader.GetOrdinal("KTR")))
                                {
                                    sbm.KTR = myReader["KTR"].ToString();
                                }
                                if (int.TryParse(myReader["ZKZ"].ToString(), out intObj))
                                {
                                    sbm.ZKZ = intObj;
                                }
                                if (int.TryParse(myReader["N_T"].ToString(), out intObj))
                                {
                                    sbm.N_T = intObj;
                                }
                                if (double.TryParse(myReader["SK_PERCENT"].ToString(), out doubleObj))
                                {
                                    sbm.SK_PERCENT = doubleObj;
                                }
                                if (double.TryParse(myReader["SK_SKONTOABZUG"].ToString(), out doubleObj))
                                {
                                    sbm.SK_SKONTOABZUG = doubleObj;
                                }
                                if (int.TryParse(myReader["SK_T"].ToString(), out intObj))
                                {
                                    sbm.SK_T = intObj;
                                }
                                if (int.TryParse(myReader["RA"].ToString(), out intObj))
                                {
                                    sbm.RA = intObj;
                                }
                                if (!myReader.IsDBNull(myReader.GetOrdinal("BLZ")))
                                {
                                    sbm.BLZ = myReader["BLZ"].ToString();
                                }
                                if (!myReader.IsDBNull(myReader.GetOrdinal("BANKKONTO")))
                                {
                                    sbm.BANKKONTO = myReader["BANKKONTO"].ToString();
                                }
                                if (!myReader.IsDBNull(myReader.GetOrdinal("VERWENDUNGSZWECK")))
                                {
                                    sbm.VERWENDUNGSZWECK = myReader["VERWENDUNGSZWECK"].ToString();
                                }
                                if (!myReader.IsDBNull(myReader.GetOrdinal("SK_FRIST")) && DateTime.TryParse(myReader["SK_FRIST"].ToString(), out doubleDate))
                                {
                                    sbm.SK_FRIST = doubleDate;
                                }
                                if (!myReader.IsDBNull(myReader.GetOrdinal("AUFTR_NR_")))
                                {
                                    sbm.AUFTR_NR_ = myReader["AUFTR_NR_"].ToString();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Unlike Create, this path returns the same object, so fields read before the
                // exception stay set next to the error.
                sbm.Error = new CManageError();
                sbm.Error.ErrorMsg = string.Format("SysBuMainInfo kann nicht erstellt werden.{0}{1}", Environment.NewLine, exc.Message);
                return sbm;
            }
            #region SysBusplits ziehen
            // Splits are fetched only after the main row was read without error. This block is
            // outside the try, so an exception thrown by SysBuSplit.GetByHeftId reaches the caller
            // instead of being turned into Error.
            if (sbm.Error == null)
            {
                if (bWhithSplits)
                {
                    var sbsInfos = SysBuSplit.GetByHeftId(sHeft_ID, con);
                    if (sbsInfos.Error == null)
                    {
                        // An empty result leaves Splts as it was. The array is assigned only when
                        // at least one split exists.
                        if (sbsInfos.Result.Length > 0)
                        {
                            sbm.Splts = sbsInfos.Result;
                        }
                    }
                    else
                    { 
                        // A failed split read puts an error on sbm while the main fields already
                        // read stay set. Update treats any Error on this object as a failure.
                        sbm.Error = new CManageError(string.Format("Fehler beim Ziehen der Aufteilungsdaten: {0}{1}", Environment.NewLine, sbsInfos.Error.ErrorMsg));
                    }
                }
            }
            #endregion
            return sbm;
        }

        /// <summary>
        /// Prüft die verfügbaren Felder auf Länge
        /// </summary>
        public static bool IsValid(SysBuMainInfo sbmi,  ref string sMessageByNotValid)
        {
            // The result stays true unless a check throws. Each check throws its own message, so
            // the catch records only the first field that is too long, and the fields after it are
            // not checked. A null string property makes Length throw, and the same catch turns
            // that into false with the runtime's message. Non-string fields are not checked.
            var result = true;
            try
            {
                // The limit is inclusive: 64 characters passes, 65 fails. HEFT_ID and SL_BU allow
                // 64, WKZ and SH allow 10, and the other strings allow 255.
                if (sbmi.HEFT_ID.Length > 64)
                {
                    throw new Exception("HEFT_ID ist länger als 64 Zeichen");
                }

                if (sbmi.WKZ.Length > 10)
                {
                    throw new Exception("WKZ ist länger als 10 Zeichen");
                }

                if (sbmi.SH.Length > 10)
                {
                    throw new Exception("SH ist länger als 10 Zeichen");
                }
                if (sbmi.BELEGFELD1.Length > 255)
                {
                    throw new Exception("BELEGFELD1 ist länger als 255 Zeichen");
                }

                if (sbmi.UST_ID.Length > 255)
                {
                    throw new Exception("UST_ID ist länger als 255 Zeichen");
                }

                if (sbmi.SL_BU.Length > 64)
                {
                    throw new Exception("SL_BU ist länger als 64 Zeichen");
                }

                if (sbmi.BUTEXT.Length > 255)
                {
                    throw new Exception("BUTEXT ist länger als 255 Zeichen");
                }

                if (sbmi.KOST1.Length > 255)
                {
                    throw new Exception("KOST1 ist länger als 255 Zeichen");
                }

                if (sbmi.KOST2.Length > 255)
                {
                    throw new Exception("KOST2 ist länger als 255 Zeichen");
                }

                if (sbmi.KOSTMENGE.Length > 255)
                {
                    throw new Exception("KOSTMENGE ist länger als 255 Zeichen");
                }

                if (sbmi.BELEGFELD2.Length > 255)
                {
                    throw new Exception("BELEGFELD2 ist länger als 255 Zeichen");
                }

                if (sbmi.KST.Length > 255)
                {
                    throw new Exception("KST ist länger als 255 Zeichen");
                }

                if (sbmi.KTR.Length > 255)
                {
                    throw new Exception("KTR ist länger als 255 Zeichen");
                }

                if (sbmi.BLZ.Length > 255)
                {
                    throw new Exception("BLZ ist länger als 255 Zeichen");
                }

                if (sbmi.BANKKONTO.Length > 255)
                {
                    throw new Exception("BANKKONTO ist länger als 255 Zeichen");
                }

                if (sbmi.VERWENDUNGSZWECK.Length > 255)
                {
                    throw new Exception("VERWENDUNGSZWECK ist länger als 255 Zeichen");
                }

                if (sbmi.AUFTR_NR_.Length > 255)
                {
                    throw new Exception("AUFTR_NR_ ist länger als 255 Zeichen");
                }
            }
            catch (Exception exc)
            {
                // On success sMessageByNotValid is never written, so the caller's own value of the
                // ref argument stays as it was.
                result = false;
                sMessageByNotValid = exc.Message;
            }
            
            return result;
        }

        /// <summary>
        /// Writes sbmi to SYS_BU_MAIN and can replace its split rows. Failures come back with
        /// Result false and Error set. When the row exists, nothing differs and splits are not
        /// requested, the method returns Result true without writing.
        /// </summary>
        public static BoolResult Update(SysBuMainInfo sbmi, OdbcConnection con, bool bWhithSplits)
        {
            // The result object is created before the try block, so both the catch and the early
            // return fill the same object.
            BoolResult result = new BoolResult();
            try
            {
                #region Hauptteil
                // The flag is passed on here, so with bWhithSplits true a failing split read also
                // aborts the update through the throw below. A null result means no row with this
                // HEFT_ID is stored.
                var sbmiInDb = GetByHeftId(sbmi.HEFT_ID, con, bWhithSplits);
                if (sbmiInDb != null && sbmiInDb.Error != null)
                {
                    // Only an object that carries an Error throws. A null result goes on to the
                    // branch that writes every column.
                    throw new Exception(string.Format("SysBuMain.GetByHeftId gibt Fehler zurück. {0}{1}", Environment.NewLine, sbmiInDb.Error));
                }
                // sbmiPara holds the key column that identifies the row for
                // CDbFunctions.InsertOrUpdateTable.
                var sbmiPara = new List<CDbFunctions.SQL_PARA>();
                #region Def Primary-Key-Einträge
                sbmiPara.Add(new CDbFunctions.SQL_PARA("HEFT_ID", sbmi.HEFT_ID));
                #endregion
                // The new list is built from a copy of the array, so adding values to sbmiValue
                // leaves sbmiPara at one entry. The count comparisons below rely on that.
                var sbmiValue = new List<CDbFunctions.SQL_PARA>(sbmiPara.ToArray());
                
                // For a stored row, each column is added only if it differs. Strings compare by
                // value, doubles by exact equality and DateTime by ticks. For example, if only WKZ
                // and BRUTTO differ, sbmiValue holds HEFT_ID, WKZ and BRUTTO, a count of 3.
                if (sbmiInDb != null) 
                {
                #region Case: sbmi existiert schon in DB ERR_DATA_ERSTELLT
                // The stored side comes from GetByHeftId, so a NULL column there keeps the
                // starting value of SysBuMainInfo. A caller value equal to that starting value
                // counts as unchanged.
                if (sbmiInDb.WKZ != sbmi.WKZ)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("WKZ", sbmi.WKZ));
                }
                if (sbmiInDb.BRUTTO != sbmi.BRUTTO)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("BRUTTO", sbmi.BRUTTO));
                }
                if (sbmiInDb.NETTO != sbmi.NETTO)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("NETTO", sbmi.NETTO));
                }
                if (sbmiInDb.SH != sbmi.SH)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("SH", sbmi.SH));
                }
                if (sbmiInDb.BELEGFELD1 != sbmi.BELEGFELD1)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("BELEGFELD1", sbmi.BELEGFELD1));
                }
                if (sbmiInDb.BELEGDATUM != sbmi.BELEGDATUM)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("BELEGDATUM", sbmi.BELEGDATUM));
                }
                if (sbmiInDb.KONTO != sbmi.KONTO)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("KONTO", sbmi.KONTO));
                }
                if (sbmiInDb.UST_ID != sbmi.UST_ID)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("UST_ID", sbmi.UST_ID));
                }
                if (sbmiInDb.FAELLIGKEIT != sbmi.FAELLIGKEIT)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("FAELLIGKEIT", sbmi.FAELLIGKEIT));
                }
                if (sbmiInDb.SL_BU != sbmi.SL_BU)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("SL_BU", sbmi.SL_BU));
                }
                if (sbmiInDb.GKONTO != sbmi.GKONTO)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("GKONTO", sbmi.GKONTO));
                }
                if (sbmiInDb.BUTEXT != sbmi.BUTEXT)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("BUTEXT", sbmi.BUTEXT));
                }
                if (sbmiInDb.KOST1 != sbmi.KOST1)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("KOST1", sbmi.KOST1));
                }
                if (sbmiInDb.KOST2 != sbmi.KOST2)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("KOST2", sbmi.KOST2));
                }
                if (sbmiInDb.KOSTMENGE != sbmi.KOSTMENGE)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("KOSTMENGE", sbmi.KOSTMENGE));
                }
                if (sbmiInDb.BELEGFELD2 != sbmi.BELEGFELD2)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("BELEGFELD2", sbmi.BELEGFELD2));
                }
                if (sbmiInDb.MWST != sbmi.MWST)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("MWST", sbmi.MWST));
                }
                if (sbmiInDb.BELEGART != sbmi.BELEGART)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("BELEGART", sbmi.BELEGART));
                }
                if (sbmiInDb.SA != sbmi.SA)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("SA", sbmi.SA));
                }
                if (sbmiInDb.BKZ != sbmi.BKZ)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("BKZ", sbmi.BKZ));
                }
                if (sbmiInDb.EING_DATUM != sbmi.EING_DATUM)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("EING_DATUM", sbmi.EING_DATUM));
                }
                if (sbmiInDb.MW1 != sbmi.MW1)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("MW1", sbmi.MW1));
                }
                if (sbmiInDb.MWST_BETRAG_1 != sbmi.MWST_BETRAG_1)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("MWST_BETRAG_1", sbmi.MWST_BETRAG_1));
                }
                if (sbmiInDb.MW2 != sbmi.MW2)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("MW2", sbmi.MW2));
                }
                if (sbmiInDb.MWST_BETRAG_2 != sbmi.MWST_BETRAG_2)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("MWST_BETRAG_2", sbmi.MWST_BETRAG_2));
                }
                if (sbmiInDb.KST != sbmi.KST)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("KST", sbmi.KST));
                }
                if (sbmiInDb.KTR != sbmi.KTR)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("KTR", sbmi.KTR));
                }
                if (sbmiInDb.ZKZ != sbmi.ZKZ)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("ZKZ", sbmi.ZKZ));
                }
                if (sbmiInDb.N_T != sbmi.N_T)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("N_T", sbmi.N_T));
                }
                if (sbmiInDb.SK_PERCENT != sbmi.SK_PERCENT)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("SK_PERCENT", sbmi.SK_PERCENT));
                }
                if (sbmiInDb.SK_SKONTOABZUG != sbmi.SK_SKONTOABZUG)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("SK_SKONTOABZUG", sbmi.SK_SKONTOABZUG));
                }
                if (sbmiInDb.SK_T != sbmi.SK_T)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("SK_T", sbmi.SK_T));
                }
                if (sbmiInDb.RA != sbmi.RA)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("RA", sbmi.RA));
                }
                if (sbmiInDb.BLZ != sbmi.BLZ)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("BLZ", sbmi.BLZ));
                }
                if (sbmiInDb.BANKKONTO != sbmi.BANKKONTO)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("BANKKONTO", sbmi.BANKKONTO));
                }
                if (sbmiInDb.VERWENDUNGSZWECK != sbmi.VERWENDUNGSZWECK)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("VERWENDUNGSZWECK", sbmi.VERWENDUNGSZWECK));
                }
                if (sbmiInDb.SK_FRIST != sbmi.SK_FRIST)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("SK_FRIST", sbmi.SK_FRIST));
                }
                if (sbmiInDb.AUFTR_NR_ != sbmi.AUFTR_NR_)
                {
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("AUFTR_NR_", sbmi.AUFTR_NR_));
                }
                #endregion
            }
                else
                {
                    // With no stored row, all 38 non-key columns are passed, so the count is 39
                    // and the write below always runs.
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("WKZ", sbmi.WKZ));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("BRUTTO", sbmi.BRUTTO));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("NETTO", sbmi.NETTO));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("SH", sbmi.SH));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("BELEGFELD1", sbmi.BELEGFELD1));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("BELEGDATUM", sbmi.BELEGDATUM));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("KONTO", sbmi.KONTO));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("UST_ID", sbmi.UST_ID));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("FAELLIGKEIT", sbmi.FAELLIGKEIT));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("SL_BU", sbmi.SL_BU));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("GKONTO", sbmi.GKONTO));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("BUTEXT", sbmi.BUTEXT));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("KOST1", sbmi.KOST1));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("KOST2", sbmi.KOST2));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("KOSTMENGE", sbmi.KOSTMENGE));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("BELEGFELD2", sbmi.BELEGFELD2));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("MWST", sbmi.MWST));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("BELEGART", sbmi.BELEGART));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("SA", sbmi.SA));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("BKZ", sbmi.BKZ));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("EING_DATUM", sbmi.EING_DATUM));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("MW1", sbmi.MW1));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("MWST_BETRAG_1", sbmi.MWST_BETRAG_1));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("MW2", sbmi.MW2));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("MWST_BETRAG_2", sbmi.MWST_BETRAG_2));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("KST", sbmi.KST));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("KTR", sbmi.KTR));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("ZKZ", sbmi.ZKZ));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("N_T", sbmi.N_T));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("SK_PERCENT", sbmi.SK_PERCENT));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("SK_SKONTOABZUG", sbmi.SK_SKONTOABZUG));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("SK_T", sbmi.SK_T));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("RA", sbmi.RA));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("BLZ", sbmi.BLZ));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("BANKKONTO", sbmi.BANKKONTO));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("VERWENDUNGSZWECK", sbmi.VERWENDUNGSZWECK));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("SK_FRIST", sbmi.SK_FRIST));
                    sbmiValue.Add(new CDbFunctions.SQL_PARA("AUFTR_NR_", sbmi.AUFTR_NR_));
                }

                if (sbmiInDb != null)
                {
                    // The value list always starts with the key column, so a count equal to the
                    // key list means no column differs from the stored row. In that case nothing
                    // is written, unless bWhithSplits asks for the splits to be replaced.
                    if (sbmiValue.Count <= sbmiPara.Count && !bWhithSplits)
                    {
                        // Nothing differs and splits are not requested, so the method reports
                        // success without any database write.
                        result.Result = true;
                        return result;
                    }
                }

    
                // The write runs only when at least one non-key column is present, and a false
                // return becomes an exception. For a stored row with no differences but
                // bWhithSplits true, the write is skipped and only the splits are replaced.
                if (sbmiValue.Count > sbmiPara.Count && !CDbFunctions.InsertOrUpdateTable("SYS_BU_MAIN", sbmiPara.ToArray(), sbmiValue.ToArray(), con, false))
                {
                    throw new Exception("Fehler beim Ausführen einer Datenbankoperation!");
                }
                #endregion
                #region Splits
                // The splits are replaced only on request. Without the flag, stored split rows are
                // left as they are.
                if (bWhithSplits)
                {
                    // der einfachste Weg ist es erst mal alles in DB löschen.
                    // Und dann Aufteilung im DB neu zu erstellen.
                    var deleteSplitError = SysBuSplit.DeleteByHeftId(sbmi.HEFT_ID, con);
                    // A delete error aborts before any split is added. The write to the main row
                    // above has already been sent by then.
                    if (deleteSplitError != null)
                    {
                        throw new Exception(string.Format("Fehlerhaftes Löschen SYS_BU_SPLIT DB-Eintägen: {0}{1}", Environment.NewLine, deleteSplitError.ErrorMsg));
                    }
                    // When Splts is null or empty, the delete above still runs, so the HEFT_ID
                    // ends up with no split rows at all.
                    if (sbmi.Splts != null && sbmi.Splts.Length > 0)
                    {
                        foreach (var split in sbmi.Splts)
                        {
                            // Each split is stored under its own HEFT_ID field, while the delete
                            // used sbmi.HEFT_ID. The caller must set the two to the same value for
                            // the new splits to belong to this row.
                            SysBuSplit.Add(split.HEFT_ID, split.SL_BU, split.GKONTO, split.BUTEXT, split.KOST1, split.KOST2, split.KOSTMENGE, split.BELEGFELD2, split.BRUTTO, split.NETTO, split.MWST, split.BUCHFLAG, split.KST, split.KTR, con);
                        }
                    }
                }
                #endregion
            }
            catch (Exception exc)
            {
                // Any exception from the read, the write or the split steps ends here. Changes
                // sent before the exception stay in the database.
                result.Result = false;
                result.Error = new CManageError(string.Format("SysBuMainInfo konnte nicht aktualisiert werden. {0}{1}", Environment.NewLine, exc.Message));
            }
            return result;
        }

        #endregion
    }
}
