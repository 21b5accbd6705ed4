/*
 * Reads and writes booking rows of the SYS_BU_MAIN table and its archive twin SYS_BU_MAIN_ARC,
 * each keyed by HEFT_ID, over an ODBC connection that the caller passes in and keeps owning.
 * Create only builds an unsaved SysBuMainInfo, and only when no row exists yet. SaveToDB and
 * SaveToArc replace a row by deleting and inserting inside one transaction, GetByHeftID and
 * GetFromArc map a row back into a SysBuMainInfoBase, and DeleteByHeftID removes rows. The class
 * holds no fields and all six methods are static, so the passed connection is the only state they
 * share. SaveToDB turns null strings into "" and null dates into 01.01.1900 before writing, so
 * GetByHeftID later sees those values rather than nulls, while GetFromArc replaces DBNull with
 * defaults itself.
 */
using System;
using System.Data.Odbc;

namespace UAManagement.Fibu
{
    /// <summary>
    /// Callers use the methods without creating an instance. Every query and delete filters on
    /// HEFT_ID through one positional ? placeholder.
    /// </summary>
    public class SysBuMain
    {
        /// <summary>
        /// Builds an in-memory SysBuMainInfo for a batch and writes nothing to the database. The
        /// returned object is filled only when the existence check below finds no row for the
        /// batch; otherwise the method returns null. Callers must handle null.
        /// </summary>
        public static SysBuMainInfo Create(
            string sHEFT_ID,
            string sWKZ,
            Double dBRUTTO,
            Double dNETTO,
            string sSH,
            string sBELEGFELD1,
            DateTime dtBELEGDATUM,
            Int64 lnKONTO,
            string sUST_ID,
            DateTime dtFAELLIGKEIT,
            string sSL_BU,
            Int64 lnGKONTO,
            string sBUTEXT,
            string sKOST1,
            string sKOST2,
            string sKOSTMENGE,
            string sBELEGFELD2,
            Double dMWST,
            int iBELEGART,
            int iSA,
            int iBKZ,
            DateTime dtEING_DATUM,
            int iMW1,
            Double dMWST_BETRAG_1,
            int iMW2,
            Double dMWST_BETRAG_2,
            string sKST,
            string sKTR,
            int iZKZ,
            int iN_T,
            Double dSK_PERCENT,
            Double dSK_SKONTOABZUG,
            int iSK_T,
            int iRA,
            string sBLZ,
            string sBANKKONTO,
            string sVERWENDUNGSZWECK,
            DateTime dtSK_FRIST,
            string sAUFTR_NR_,
            string sKONTO_BEZ_,
            string sGKONTO_BEZ_,
            string sKOST_1_BEZ_,
            string sKOST_2_BEZ_,

            int iUKNR,
            int nRG_ART,

            OdbcConnection _OdbcCon,

            string sSYS_STRING_01 = "",
            string sSYS_STRING_02 = "",
            string sSYS_STRING_03 = "",
            string sSYS_STRING_04 = "",
            string sSYS_STRING_05 = "",
            string sSYS_STRING_06 = "",
            string sSYS_STRING_07 = "",
            string sSYS_STRING_08 = "",
            string sSYS_STRING_09 = "",
            string sSYS_STRING_10 = "",
            DateTime? dtSYS_DATUM_01 = null,
            DateTime? dtSYS_DATUM_02 = null,
            DateTime? dtSYS_DATUM_03 = null,
            DateTime? dtSYS_DATUM_04 = null,
            DateTime? dtSYS_DATUM_05 = null,
            DateTime? dtLeistungsdatum = null)
        {
            SysBuMainInfo oReturn = null;

            // ExecuteScalar reads only the first column of the first matching row. The method only
            // needs to know whether any row matched, so the column list of SELECT * does not
            // change the outcome.
            OdbcCommand oSqlCommand = new OdbcCommand("SELECT * FROM SYS_BU_MAIN WHERE HEFT_ID=?", _OdbcCon);
            // OdbcCommand binds ? placeholders by position, not by the name given to AddWithValue,
            // so this single parameter fills the single ? in the query.
            oSqlCommand.Parameters.AddWithValue("HEFT_ID", sHEFT_ID);

            // Opens the connection only when its state is not Open and leaves it open afterwards.
            // Closing it stays with the caller, and the same pattern repeats in the other methods
            // that open it.
            if (_OdbcCon.State != System.Data.ConnectionState.Open)
                _OdbcCon.Open();

            // The object is built only when this call finds no row. Any matching row yields a
            // non-null value (DBNull at least) and takes the else branch, which returns null, so
            // the result of this SELECT decides whether a caller gets an entry at all.
            if (oSqlCommand.ExecuteScalar() == null)
            {
                // The catch only rethrows, so an exception from any property setter reaches the
                // caller unchanged and no partly filled object is returned.
                try
                {
                    oReturn = new SysBuMainInfo();
                    // HEFT_ID is set on the object here, but SaveToDB and SaveToArc bind their
                    // separate sHEFT_ID argument as the key, not a property of the object they
                    // receive.
                    oReturn.HEFT_ID = sHEFT_ID;
                    oReturn.WKZ = sWKZ;
                    oReturn.BRUTTO = dBRUTTO;
                    oReturn.NETTO = dNETTO;
                    // SH is copied as given. SaveToDB does not use it and writes a value derived
                    // from the sign of BRUTTO instead, while SaveToArc writes the object's SH
                    // unchanged.
                    oReturn.SH = sSH;
                    oReturn.BELEGFELD1 = sBELEGFELD1;
                    // BELEGDATUM, FAELLIGKEIT, EING_DATUM and SK_FRIST arrive as non-nullable
                    // DateTime, so a freshly built object always has a value for them and
                    // SaveToDB's 01.01.1900 fallback does not come into play for these four.
                    oReturn.BELEGDATUM = dtBELEGDATUM;
                    // KONTO and GKONTO are 64-bit here, and GetByHeftID and GetFromArc unbox them
                    // as Int64, so the column must come back from the driver as a 64-bit integer
                    // for a reload to work.
                    oReturn.KONTO = lnKONTO;
                    oReturn.UST_ID = sUST_ID;
                    oReturn.FAELLIGKEIT = dtFAELLIGKEIT;
                    oReturn.SL_BU = sSL_BU;
                    oReturn.GKONTO = lnGKONTO;
                    oReturn.BUTEXT = sBUTEXT;
                    oReturn.KOST1 = sKOST1;
                    oReturn.KOST2 = sKOST2;
                    oReturn.KOSTMENGE = sKOSTMENGE;
                    oReturn.BELEGFELD2 = sBELEGFELD2;
                    oReturn.MWST = dMWST;
                    oReturn.BELEGART = iBELEGART;
                    oReturn.SA = iSA;
                    oReturn.BKZ = iBKZ;
                    oReturn.EING_DATUM = dtEING_DATUM;
                    oReturn.MW1 = iMW1;
                    oReturn.MWST_BETRAG_1 = dMWST_BETRAG_1;
                    oReturn.MW2 = iMW2;
                    oReturn.MWST_BETRAG_2 = dMWST_BETRAG_2;
                    oReturn.KST = sKST;
                    oReturn.KTR = sKTR;
                    oReturn.ZKZ = iZKZ;
                    oReturn.N_T = iN_T;
                    oReturn.SK_PERCENT = dSK_PERCENT;
                    oReturn.SK_SKONTOABZUG = dSK_SKONTOABZUG;
                    oReturn.SK_T = iSK_T;
                    oReturn.RA = iRA;
                    oReturn.BLZ = sBLZ;
                    oReturn.BANKKONTO = sBANKKONTO;
                    oReturn.VERWENDUNGSZWECK = sVERWENDUNGSZWECK;
                    oReturn.SK_FRIST = dtSK_FRIST;
                    oReturn.AUFTR_NR_ = sAUFTR_NR_;
                    oReturn.KONTO_BEZ_ = sKONTO_BEZ_;
                    oReturn.GKONTO_BEZ_ = sGKONTO_BEZ_;
                    oReturn.KOST_1_BEZ_ = sKOST_1_BEZ_;
                    oReturn.KOST_2_BEZ_ = sKOST_2_BEZ_;
                    // UKNR is stored as given, including 0. Only SaveToDB maps 0 to -1 when
                    // writing, so the object itself still shows 0.
                    oReturn.UKNR = iUKNR;
                    // The ten string extras default to "" and the five date extras to null when
                    // the caller omits them. SaveToDB later writes each null SYS_DATUM as
                    // 01.01.1900.
                    oReturn.SYS_STRING_01 = sSYS_STRING_01;
                    oReturn.SYS_STRING_02 = sSYS_STRING_02;
                    oReturn.SYS_STRING_03 = sSYS_STRING_03;
                    oReturn.SYS_STRING_04 = sSYS_STRING_04;
                    oReturn.SYS_STRING_05 = sSYS_STRING_05;
                    oReturn.SYS_STRING_06 = sSYS_STRING_06;
                    oReturn.SYS_STRING_07 = sSYS_STRING_07;
                    oReturn.SYS_STRING_08 = sSYS_STRING_08;
                    oReturn.SYS_STRING_09 = sSYS_STRING_09;
                    oReturn.SYS_STRING_10 = sSYS_STRING_10;
                    oReturn.SYS_DATUM_01 = dtSYS_DATUM_01;
                    oReturn.SYS_DATUM_02 = dtSYS_DATUM_02;
                    oReturn.SYS_DATUM_03 = dtSYS_DATUM_03;
                    oReturn.SYS_DATUM_04 = dtSYS_DATUM_04;
                    oReturn.SYS_DATUM_05 = dtSYS_DATUM_05;
                    // A null LEISTUNGSDATUM stays null on the object. Both save methods write it
                    // as 01.01.1900.
                    oReturn.LEISTUNGSDATUM = dtLeistungsdatum;
                    // nRG_ART is a plain int, so Create never leaves RG_ART without a value. Only
                    // the read methods can produce an object whose RG_ART is null.
                    oReturn.RG_ART = nRG_ART;

                } catch
                {
                    // A bare throw keeps the original stack trace.
                    throw;
                }
                // Nothing has been written at this point. Rows reach the tables only through
                // SaveToDB or SaveToArc.
                return oReturn;
            }
            else
            {
                return oReturn;
            }
        }

        /// <summary>
        /// Removes every SYS_BU_MAIN row with this HEFT_ID, without a transaction, and matching no
        /// row still counts as success. The connection is opened before the try, so a failing Open
        /// is thrown to the caller instead of coming back as a false BoolResult.
        /// </summary>
        public static BoolResult DeleteByHeftID(string sHeftID, OdbcConnection _OdbcCon)
        {
            if (_OdbcCon.State != System.Data.ConnectionState.Open)
                _OdbcCon.Open();

            // Starts as success with an empty message. Only the catch below turns it to false.
            BoolResult oReturn = new BoolResult(true, string.Empty);
            try
            {
                OdbcCommand oSqlCommand = new OdbcCommand("DELETE FROM SYS_BU_MAIN WHERE HEFT_ID=?", _OdbcCon);
                oSqlCommand.Parameters.AddWithValue("HEFT_ID", sHeftID);
                // The affected-row count is discarded, so deleting zero rows and deleting several
                // look the same to the caller.
                oSqlCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The full exception text from ToString, including the stack trace, goes into the
                // error object, and the exception is not rethrown.
                oReturn.Error = new CManageError(ex.ToString());
                oReturn.Result = false;
            }
            return oReturn;
        }

        /// <summary>
        /// Reads the live row for one HEFT_ID into a SysBuMainInfoBase, or returns null when none
        /// matches. Unlike the other methods it does not open the connection, so the caller must
        /// pass one that is already open; ExecuteReader throws InvalidOperationException on a
        /// closed connection.
        /// </summary>
        public static SysBuMainInfoBase GetByHeftID(string sHeftID, OdbcConnection odbcCon)
        {
            // Stays null when the reader yields no row.
            SysBuMainInfoBase oReturn = null;

            // The column list leaves out HEFT_ID, so the returned object gets no HEFT_ID from this
            // method; the caller already holds the key it asked for.
            OdbcCommand oSqlCommand = new OdbcCommand("SELECT\r\n" +
"                    WKZ,\r\n" +
"                    BRUTTO, \r\n" +
"                    NETTO, \r\n" +
"                    SH, \r\n" +
"                    BELEGFELD1, \r\n" +
"                    BELEGDATUM, \r\n" +
"                    KONTO, \r\n" +
"                    UST_ID, \r\n" +
"                    FAELLIGKEIT, \r\n" +
"                    SL_BU, \r\n" +
"                    GKONTO, \r\n" +
"                    BUTEXT, \r\n" +
"                    KOST1, \r\n" +
"                    KOST2, \r\n" +
"                    KOSTMENGE, \r\n" +
"                    BELEGFELD2, \r\n" +
"                    MWST, \r\n" +
"                    BELEGART, \r\n" +
"                    SA, \r\n" +
"                    BKZ, \r\n" +
"                    EING_DATUM, \r\n" +
"                    MW1, \r\n" +
"                    MWST_BETRAG_1, \r\n" +
"                    MW2, \r\n" +
"                    MWST_BETRAG_2, \r\n" +
"                    KST, \r\n" +
"                    KTR, \r\n" +
"                    ZKZ, \r\n" +
"                    N_T, \r\n" +
"                    SK_PERCENT, \r\n" +
"                    SK_SKONTOABZUG, \r\n" +
"                    SK_T, \r\n" +
"                    RA, \r\n" +
"                    BLZ, \r\n" +
"                    BANKKONTO, \r\n" +
"                    VERWENDUNGSZWECK,\r\n" +
"                    SK_FRIST, \r\n" +
"                    AUFTR_NR_, \r\n" +
"                    KONTO_BEZ_, \r\n" +
"                    GKONTO_BEZ_, \r\n" +
"                    KOST_1_BEZ_, \r\n" +
"                    KOST_2_BEZ_, \r\n" +
"                    UKNR, \r\n" +
"                    SYS_STRING_01, \r\n" +
"                    SYS_STRING_02, \r\n" +
"                    SYS_STRING_03, \r\n" +
"                    SYS_STRING_04, \r\n" +
"                    SYS_STRING_05, \r\n" +
"                    SYS_STRING_06, \r\n" +
"                    SYS_STRING_07, \r\n" +
"                    SYS_STRING_08, \r\n" +
"                    SYS_STRING_09, \r\n" +
"                    SYS_STRING_10, \r\n" +
"                    SYS_DATUM_01, \r\n" +
"                    SYS_DATUM_02, \r\n" +
"                    SYS_DATUM_03, \r\n" +
"                    SYS_DATUM_04, \r\n" +
"                    SYS_DATUM_05,\r\n" +
"                    LEISTUNGSDATUM,\r\n" +
"                    RG_ART\r\n" +
"                    FROM SYS_BU_MAIN WHERE HEFT_ID=?", odbcCon);
            // One positional value for the one ? in the WHERE clause.
            oSqlCommand.Parameters.AddWithValue("HEFT_ID", sHeftID);

            try
            {
                // The using block disposes the reader even when one of the casts below throws.
                using (OdbcDataReader reader = oSqlCommand.ExecuteReader())
                {
                    // Each row builds a fresh object and overwrites oReturn, so with several rows
                    // for the same HEFT_ID the last row read wins. Rows written through SaveToDB
                    // stay at one per HEFT_ID because it deletes before inserting.
                    while (reader.Read())
                    {

                        oReturn = new SysBuMainInfoBase();

                        // Text columns go through ToString, and DBNull.ToString returns an empty
                        // string, so a NULL text column reads as "" rather than null.
                        oReturn.WKZ = reader["WKZ"].ToString();
                        // Numeric columns are unboxed with a direct cast, which needs the boxed
                        // value to be exactly double, or Int64 or int further down. It throws
                        // InvalidCastException on DBNull or on any other numeric type. SaveToDB
                        // binds a non-null value for each of these columns, so rows it wrote hold
                        // no DBNull here.
                        oReturn.BRUTTO = (double)reader["BRUTTO"];
                        oReturn.NETTO = (double)reader["NETTO"];
                        oReturn.SH = reader["SH"].ToString();
                        oReturn.BELEGFELD1 = reader["BELEGFELD1"].ToString();
                        // The four business dates are tested with IsDBNull, so NULL becomes null.
                        // A row SaveToDB wrote for a null date holds 01.01.1900 instead of NULL
                        // and comes back as that date, not as null.
                        oReturn.BELEGDATUM = !reader.IsDBNull(reader.GetOrdinal("BELEGDATUM")) ? (DateTime?)reader["BELEGDATUM"] : null;
                        // KONTO and GKONTO must be returned as 64-bit integers; a 32-bit column
                        // type would make this unboxing throw.
                        oReturn.KONTO = (Int64)reader["KONTO"];
                        oReturn.UST_ID = reader["UST_ID"].ToString();
                        oReturn.FAELLIGKEIT = !reader.IsDBNull(reader.GetOrdinal("FAELLIGKEIT")) ? (DateTime?)reader["FAELLIGKEIT"] : null;
                        oReturn.SL_BU = reader["SL_BU"].ToString();
                        oReturn.GKONTO = (Int64)reader["GKONTO"];
                        oReturn.BUTEXT = reader["BUTEXT"].ToString();
                        oReturn.KOST1 = reader["KOST1"].ToString();
                        oReturn.KOST2 = reader["KOST2"].ToString();
                        oReturn.KOSTMENGE = reader["KOSTMENGE"].ToString();
                        oReturn.BELEGFELD2 = reader["BELEGFELD2"].ToString();
                        oReturn.MWST = (double)reader["MWST"];
                        oReturn.BELEGART = (int)reader["BELEGART"];
                        oReturn.SA = (int)reader["SA"];
                        oReturn.BKZ = (int)reader["BKZ"];
                        oReturn.EING_DATUM = !reader.IsDBNull(reader.GetOrdinal("EING_DATUM")) ? (DateTime?)reader["EING_DATUM"] : null;
                        oReturn.MW1 = (int)reader["MW1"];
                        oReturn.MWST_BETRAG_1 = (double)reader["MWST_BETRAG_1"];
                        oReturn.MW2 = (int)reader["MW2"];
                        oReturn.MWST_BETRAG_2 = (Double)reader["MWST_BETRAG_2"];
                        oReturn.KST = reader["KST"].ToString();
                        oReturn.KTR = reader["KTR"].ToString();
                        oReturn.ZKZ = (int)reader["ZKZ"];
                        oReturn.N_T = (int)reader["N_T"];
                        oReturn.SK_PERCENT = (Double)reader["SK_PERCENT"];
                        oReturn.SK_SKONTOABZUG = (Double)reader["SK_SKONTOABZUG"];
                        oReturn.SK_T = (int)reader["SK_T"];
                        oReturn.RA = (int)reader["RA"];
                        oReturn.BLZ = reader["BLZ"].ToString();
                        oReturn.BANKKONTO = reader["BANKKONTO"].ToString();
                        oReturn.VERWENDUNGSZWECK = reader["VERWENDUNGSZWECK"].ToString();
                        oReturn.SK_FRIST = !reader.IsDBNull(reader.GetOrdinal("SK_FRIST")) ? (DateTime?)reader["SK_FRIST"] : null;
                        oReturn.AUFTR_NR_ = reader["AUFTR_NR_"].ToString();
                        oReturn.KONTO_BEZ_ = reader["KONTO_BEZ_"].ToString();
                        oReturn.GKONTO_BEZ_ = reader["GKONTO_BEZ_"].ToString();
                        oReturn.KOST_1_BEZ_ = reader["KOST_1_BEZ_"].ToString();
                        oReturn.KOST_2_BEZ_ = reader["KOST_2_BEZ_"].ToString();
                        // UKNR is read as stored. A row that SaveToDB wrote for an object with
                        // UKNR 0 comes back as -1, not 0.
                        oReturn.UKNR = (int)reader["UKNR"];
                        oReturn.SYS_STRING_01 = reader["SYS_STRING_01"].ToString();
                        oReturn.SYS_STRING_02 = reader["SYS_STRING_02"].ToString();
                        oReturn.SYS_STRING_03 = reader["SYS_STRING_03"].ToString();
                        oReturn.SYS_STRING_04 = reader["SYS_STRING_04"].ToString();
                        oReturn.SYS_STRING_05 = reader["SYS_STRING_05"].ToString();
                        oReturn.SYS_STRING_06 = reader["SYS_STRING_06"].ToString();
                        oReturn.SYS_STRING_07 = reader["SYS_STRING_07"].ToString();
                        oReturn.SYS_STRING_08 = reader["SYS_STRING_08"].ToString();
                        oReturn.SYS_STRING_09 = reader["SYS_STRING_09"].ToString();
                        oReturn.SYS_STRING_10 = reader["SYS_STRING_10"].ToString();
                        // These dates compare against DBNull.Value with object.Equals instead of
                        // IsDBNull. Both tests give null for a NULL column, and each line reads
                        // the column twice.
                        oReturn.SYS_DATUM_01 = object.Equals(reader["SYS_DATUM_01"], DBNull.Value) ? null : (DateTime?)reader["SYS_DATUM_01"];
                        oReturn.SYS_DATUM_02 = object.Equals(reader["SYS_DATUM_02"], DBNull.Value) ? null : (DateTime?)reader["SYS_DATUM_02"];
                        oReturn.SYS_DATUM_03 = object.Equals(reader["SYS_DATUM_03"], DBNull.Value) ? null : (DateTime?)reader["SYS_DATUM_03"];
                        oReturn.SYS_DATUM_04 = object.Equals(reader["SYS_DATUM_04"], DBNull.Value) ? null : (DateTime?)reader["SYS_DATUM_04"];
                        oReturn.SYS_DATUM_05 = object.Equals(reader["SYS_DATUM_05"], DBNull.Value) ? null : (DateTime?)reader["SYS_DATUM_05"];
                        oReturn.LEISTUNGSDATUM = object.Equals(reader["LEISTUNGSDATUM"], DBNull.Value) ? null : (DateTime?)reader["LEISTUNGSDATUM"];
                        // RG_ART is the only column SaveToDB can write as NULL, and that NULL
                        // becomes a null int? here again. A missing RG_ART therefore survives a
                        // save and reload.
                        oReturn.RG_ART = object.Equals(reader["RG_ART"], DBNull.Value) ? null : (int?)reader["RG_ART"];
                    }
                }

                // Null when no row matched.
                return oReturn;
            }
            catch
            {
                // The catch only rethrows, so read errors surface as exceptions. The save and
                // delete methods report theirs in a BoolResult instead.
                throw;
            }
        }

        /// <summary>
        /// Writes the object as the single SYS_BU_MAIN row for sHEFT_ID and reports the outcome in
        /// a BoolResult instead of throwing. Before writing it normalises values: null strings
        /// become "", null dates become 01.01.1900, SH follows the sign of BRUTTO, UKNR 0 becomes
        /// -1, and a null RG_ART is written as NULL. A null _SysBuMainInfo fails inside the try
        /// after the delete has run, so the delete is rolled back and false is returned.
        /// </summary>
        public static BoolResult SaveToDB(SysBuMainInfoBase _SysBuMainInfo, string sHEFT_ID, OdbcConnection _OdbcCon)
        {
            // Opened outside the try, so a failing Open is thrown rather than returned as a false
            // result.
            if (_OdbcCon.State != System.Data.ConnectionState.Open)
                _OdbcCon.Open();

            BoolResult oReturn = new BoolResult(true, string.Empty);
            // Stays null until BeginTransaction succeeds, so the catch can tell whether there is
            // anything to roll back. If BeginTransaction itself throws, no rollback is attempted.
            OdbcTransaction trans = null;
            try
            {

                // The delete runs first so that a repeated save leaves a single row per HEFT_ID.
                // The delete and the insert share one transaction. If the insert then throws, the
                // delete is rolled back, the old row is kept, and the method returns false.
                trans = _OdbcCon.BeginTransaction();
                // Passing trans to the constructor puts the delete inside the transaction from the
                // start.
                OdbcCommand oSqlCommand1 = new OdbcCommand("DELETE FROM SYS_BU_MAIN WHERE HEFT_ID=?", _OdbcCon, trans);
                oSqlCommand1.Parameters.AddWithValue("HEFT_ID", sHEFT_ID);
                oSqlCommand1.ExecuteNonQuery();

                // This command is built without the transaction, which is attached just before it
                // runs further down. The 61 column names, the 61 ? placeholders and the
                // AddWithValue calls below must stay in the same order, because binding is by
                // position.
                OdbcCommand oSqlCommand = new OdbcCommand("INSERT INTO SYS_BU_MAIN (\r\n" +
"                    HEFT_ID, \r\n" +
"                    WKZ,\r\n" +
"                    BRUTTO, \r\n" +
"                    NETTO, \r\n" +
"                    SH, \r\n" +
"                    BELEGFELD1, \r\n" +
"                    BELEGDATUM, \r\n" +
"                    KONTO, \r\n" +
"                    UST_ID, \r\n" +
"                    FAELLIGKEIT, \r\n" +
"                    SL_BU, \r\n" +
"                    GKONTO, \r\n" +
"                    BUTEXT, \r\n" +
"                    KOST1, \r\n" +
"                    KOST2, \r\n" +
"                    KOSTMENGE, \r\n" +
"                    BELEGFELD2, \r\n" +
"                    MWST, \r\n" +
"                    BELEGART, \r\n" +
"                    SA, \r\n" +
"                    BKZ, \r\n" +
"                    EING_DATUM, \r\n" +
"                    MW1, \r\n" +
"                    MWST_BETRAG_1, \r\n" +
"                    MW2, \r\n" +
"                    MWST_BETRAG_2, \r\n" +
"                    KST, \r\n" +
"                    KTR, \r\n" +
"                    ZKZ, \r\n" +
"                    N_T, \r\n" +
"                    SK_PERCENT, \r\n" +
"                    SK_SKONTOABZUG, \r\n" +
"                    SK_T, \r\n" +
"                    RA, \r\n" +
"                    BLZ, \r\n" +
"                    BANKKONTO, \r\n" +
"                    VERWENDUNGSZWECK,\r\n" +
"                    SK_FRIST, \r\n" +
"                    AUFTR_NR_, \r\n" +
"                    KONTO_BEZ_, \r\n" +
"                    GKONTO_BEZ_, \r\n" +
"                    KOST_1_BEZ_, \r\n" +
"                    KOST_2_BEZ_, \r\n" +
"                    UKNR, \r\n" +
"                    SYS_STRING_01, \r\n" +
"                    SYS_STRING_02, \r\n" +
"                    SYS_STRING_03, \r\n" +
"                    SYS_STRING_04, \r\n" +
"                    SYS_STRING_05, \r\n" +
"                    SYS_STRING_06, \r\n" +
"                    SYS_STRING_07, \r\n" +
"                    SYS_STRING_08, \r\n" +
"                    SYS_STRING_09, \r\n" +
"                    SYS_STRING_10, \r\n" +
"                    SYS_DATUM_01, \r\n" +
"                    SYS_DATUM_02, \r\n" +
"                    SYS_DATUM_03, \r\n" +
"                    SYS_DATUM_04, \r\n" +
"                    SYS_DATUM_05,\r\n" +
"                    LEISTUNGSDATUM,\r\n" +
"                    RG_ART\r\n" +
"                    ) VALUES (" +
            "?," +      //  HEFT_ID,
            "?," +      //  WKZ,
            "?," +      //  BRUTTO,
            "?," +       //  NETTO,
            "?," +      //  SH,
            "?," +      //  BELEGFELD1,
            "?," +      //  BELEGDATUM,
            "?," +      //  KONTO,
            "?," +      //  UST_ID,
            "?," +      //  FAELLIGKEIT,
            "?," +      //  SL_BU,
            "?," +      //  GKONTO,
            "?," +      //  BUTEXT,
            "?," +      //  KOST1,
            "?," +      //  KOST2,
            "?," +      //  KOSTMENGE,
            "?," +      //  BELEGFELD2,
            "?," +      //  MWST,
            "?," +      //  BELEGART,
            "?," +      //  SA,
            "?," +      //  BKZ,
            "?," +      //  EING_DATUM,
            "?," +      //  MW1,
            "?," +      //  MWST_BETRAG_1,
            "?," +      //  MW2,
            "?," +      //  MWST_BETRAG_2,
            "?," +      //  KST,
            "?," +      //  KTR,
            "?," +      //  ZKZ,
            "?," +      //  N_T,
            "?," +      //  SK_PERCENT,
            "?," +      //  SK_SKONTOABZUG,
            "?," +      //  SK_T,
            "?," +      //  RA,
            "?," +      //  BLZ,
            "?," +      //  BANKKONTO,
            "?," +      //  VERWENDUNGSZWECK,
            "?," +      //  SK_FRIST,
            "?," +      //  AUFTR_NR_,
            "?," +      //  KONTO_BEZ_,
            "?," +      //  GKONTO_BEZ_,
            "?," +      //  KOST_1_BEZ_,
            "?," +      //  KOST_2_BEZ_,
            "?," +      //  UKNR,
            "?," +
            "?," +      //  SYS_STRING_02,
            "?," +      //  SYS_STRING_03,
            "?," +      //  SYS_STRING_04,
            "?," +      //  SYS_STRING_05,
            "?," +      //  SYS_STRING_06,
            "?," +      //  SYS_STRING_07,
            "?," +      //  SYS_STRING_08,
            "?," +      //  SYS_STRING_09,
            "?," +      //  SYS_STRING_10,
            "?," +      //  SYS_DATUM_01,
            "?," +      //  SYS_DATUM_02,
            "?," +      //  SYS_DATUM_03,
            "?," +      //  SYS_DATUM_04,
            "?," +      //  SYS_DATUM_05,
            "?," +
            "?" +
        ")", _OdbcCon);



                // The key comes from the separate sHEFT_ID argument, so the object's contents
                // cannot change which row is replaced.
                oSqlCommand.Parameters.AddWithValue("HEFT_ID", sHEFT_ID);



                // Each nullable text value falls back to "", so the inserted row holds an empty
                // string rather than NULL, and GetByHeftID reads it back as "".
                oSqlCommand.Parameters.AddWithValue("WKZ", _SysBuMainInfo.WKZ ?? "");
                oSqlCommand.Parameters.AddWithValue("BRUTTO", _SysBuMainInfo.BRUTTO);
                oSqlCommand.Parameters.AddWithValue("NETTO", _SysBuMainInfo.NETTO);
                // SH is computed here, not taken from the object. For example, BRUTTO 119.00 gives
                // "S", while 0 and -50.00 both give "H".
                oSqlCommand.Parameters.AddWithValue("SH", (_SysBuMainInfo.BRUTTO <= 0) ? "H" : "S");
                oSqlCommand.Parameters.AddWithValue("BELEGFELD1", _SysBuMainInfo.BELEGFELD1 ?? "");

                // A missing date is written as the date parsed from "01.01.1900" instead of NULL,
                // and GetByHeftID returns that date rather than null. Convert.ToDateTime parses
                // the string with the current culture.
                oSqlCommand.Parameters.AddWithValue("BELEGDATUM", _SysBuMainInfo.BELEGDATUM ?? Convert.ToDateTime("01.01.1900"));


                // KONTO, the amounts and the int codes are value types that cannot be null, so
                // they are bound as they are, without any fallback.
                oSqlCommand.Parameters.AddWithValue("KONTO", _SysBuMainInfo.KONTO);
                oSqlCommand.Parameters.AddWithValue("UST_ID", _SysBuMainInfo.UST_ID ?? "");

                oSqlCommand.Parameters.AddWithValue("FAELLIGKEIT", _SysBuMainInfo.FAELLIGKEIT ?? Convert.ToDateTime("01.01.1900"));


                oSqlCommand.Parameters.AddWithValue("SL_BU", _SysBuMainInfo.SL_BU ?? "");
                oSqlCommand.Parameters.AddWithValue("GKONTO", _SysBuMainInfo.GKONTO);
                oSqlCommand.Parameters.AddWithValue("BUTEXT", _SysBuMainInfo.BUTEXT ?? "");
                oSqlCommand.Parameters.AddWithValue("KOST1", _SysBuMainInfo.KOST1 ?? "");
                oSqlCommand.Parameters.AddWithValue("KOST2", _SysBuMainInfo.KOST2 ?? "");
                oSqlCommand.Parameters.AddWithValue("KOSTMENGE", _SysBuMainInfo.KOSTMENGE ?? "");
                oSqlCommand.Parameters.AddWithValue("BELEGFELD2", _SysBuMainInfo.BELEGFELD2 ?? "");
                oSqlCommand.Parameters.AddWithValue("MWST", _SysBuMainInfo.MWST);
                oSqlCommand.Parameters.AddWithValue("BELEGART", _SysBuMainInfo.BELEGART);
                oSqlCommand.Parameters.AddWithValue("SA", _SysBuMainInfo.SA);
                oSqlCommand.Parameters.AddWithValue("BKZ", _SysBuMainInfo.BKZ);

                oSqlCommand.Parameters.AddWithValue("EING_DATUM", _SysBuMainInfo.EING_DATUM ?? Convert.ToDateTime("01.01.1900"));

                oSqlCommand.Parameters.AddWithValue("MW1", _SysBuMainInfo.MW1);
                oSqlCommand.Parameters.AddWithValue("MWST_BETRAG_1", _SysBuMainInfo.MWST_BETRAG_1);
                oSqlCommand.Parameters.AddWithValue("MW2", _SysBuMainInfo.MW2);
                oSqlCommand.Parameters.AddWithValue("MWST_BETRAG_2", _SysBuMainInfo.MWST_BETRAG_2);
                oSqlCommand.Parameters.AddWithValue("KST", _SysBuMainInfo.KST ?? "");
                oSqlCommand.Parameters.AddWithValue("KTR", _SysBuMainInfo.KTR ?? "");
                oSqlCommand.Parameters.AddWithValue("ZKZ", _SysBuMainInfo.ZKZ);
                oSqlCommand.Parameters.AddWithValue("N_T", _SysBuMainInfo.N_T);
                oSqlCommand.Parameters.AddWithValue("SK_PERCENT", _SysBuMainInfo.SK_PERCENT);
                oSqlCommand.Parameters.AddWithValue("SK_SKONTOABZUG", _SysBuMainInfo.SK_SKONTOABZUG);
                oSqlCommand.Parameters.AddWithValue("SK_T", _SysBuMainInfo.SK_T);
                oSqlCommand.Parameters.AddWithValue("RA", _SysBuMainInfo.RA);
                oSqlCommand.Parameters.AddWithValue("BLZ", _SysBuMainInfo.BLZ ?? "");
                oSqlCommand.Parameters.AddWithValue("BANKKONTO", _SysBuMainInfo.BANKKONTO ?? "");
                oSqlCommand.Parameters.AddWithValue("VERWENDUNGSZWECK", _SysBuMainInfo.VERWENDUNGSZWECK ?? "");


                oSqlCommand.Parameters.AddWithValue("SK_FRIST", _SysBuMainInfo.SK_FRIST ?? Convert.ToDateTime("01.01.1900"));

                oSqlCommand.Parameters.AddWithValue("AUFTR_NR_", _SysBuMainInfo.AUFTR_NR_ ?? "");
                oSqlCommand.Parameters.AddWithValue("KONTO_BEZ_", _SysBuMainInfo.KONTO_BEZ_ ?? "");
                oSqlCommand.Parameters.AddWithValue("GKONTO_BEZ_", _SysBuMainInfo.GKONTO_BEZ_ ?? "");
                oSqlCommand.Parameters.AddWithValue("KOST_1_BEZ_", _SysBuMainInfo.KOST_1_BEZ_ ?? "");
                oSqlCommand.Parameters.AddWithValue("KOST_2_BEZ_", _SysBuMainInfo.KOST_2_BEZ_ ?? "");
                // UKNR 0 is stored as -1, so reloading through GetByHeftID returns -1 for an
                // object saved with 0. Every other value, negatives included, passes through
                // unchanged.
                oSqlCommand.Parameters.AddWithValue("UKNR", (_SysBuMainInfo.UKNR == 0) ? -1 : _SysBuMainInfo.UKNR);
                oSqlCommand.Parameters.AddWithValue("SYS_STRING_01", _SysBuMainInfo.SYS_STRING_01 ?? "");
                oSqlCommand.Parameters.AddWithValue("SYS_STRING_02", _SysBuMainInfo.SYS_STRING_02 ?? "");
                oSqlCommand.Parameters.AddWithValue("SYS_STRING_03", _SysBuMainInfo.SYS_STRING_03 ?? "");
                oSqlCommand.Parameters.AddWithValue("SYS_STRING_04", _SysBuMainInfo.SYS_STRING_04 ?? "");
                oSqlCommand.Parameters.AddWithValue("SYS_STRING_05", _SysBuMainInfo.SYS_STRING_05 ?? "");
                oSqlCommand.Parameters.AddWithValue("SYS_STRING_06", _SysBuMainInfo.SYS_STRING_06 ?? "");
                oSqlCommand.Parameters.AddWithValue("SYS_STRING_07", _SysBuMainInfo.SYS_STRING_07 ?? "");
                oSqlCommand.Parameters.AddWithValue("SYS_STRING_08", _SysBuMainInfo.SYS_STRING_08 ?? "");
                oSqlCommand.Parameters.AddWithValue("SYS_STRING_09", _SysBuMainInfo.SYS_STRING_09 ?? "");
                oSqlCommand.Parameters.AddWithValue("SYS_STRING_10", _SysBuMainInfo.SYS_STRING_10 ?? "");

                // The five SYS_DATUM values get the same 01.01.1900 fallback as the business
                // dates.
                oSqlCommand.Parameters.AddWithValue("SYS_DATUM_01", _SysBuMainInfo.SYS_DATUM_01 ?? Convert.ToDateTime("01.01.1900"));
                oSqlCommand.Parameters.AddWithValue("SYS_DATUM_02", _SysBuMainInfo.SYS_DATUM_02 ?? Convert.ToDateTime("01.01.1900"));
                oSqlCommand.Parameters.AddWithValue("SYS_DATUM_03", _SysBuMainInfo.SYS_DATUM_03 ?? Convert.ToDateTime("01.01.1900"));
                oSqlCommand.Parameters.AddWithValue("SYS_DATUM_04", _SysBuMainInfo.SYS_DATUM_04 ?? Convert.ToDateTime("01.01.1900"));
                oSqlCommand.Parameters.AddWithValue("SYS_DATUM_05", _SysBuMainInfo.SYS_DATUM_05 ?? Convert.ToDateTime("01.01.1900"));

                // LEISTUNGSDATUM gets the same fallback, so a null service date also comes back
                // from GetByHeftID as 01.01.1900.
                oSqlCommand.Parameters.AddWithValue("LEISTUNGSDATUM", _SysBuMainInfo.LEISTUNGSDATUM ?? Convert.ToDateTime("01.01.1900"));

                // RG_ART is the only value that can reach the table as NULL. With no value,
                // DBNull.Value is bound; otherwise the number is bound.
                if (_SysBuMainInfo.RG_ART.HasValue)
                {
                    oSqlCommand.Parameters.AddWithValue("RG_ART", _SysBuMainInfo.RG_ART.Value);
                }
                else
                {
                    oSqlCommand.Parameters.AddWithValue("RG_ART", System.DBNull.Value);
                }
                // The insert has to join the transaction before it runs. An OdbcCommand on a
                // connection with a pending local transaction throws InvalidOperationException on
                // execution unless its Transaction is set, and without this line the insert would
                // not be covered by the same rollback as the delete.
                oSqlCommand.Transaction = trans;
                oSqlCommand.ExecuteNonQuery();
                // Commit makes the delete and the insert take effect together; until then neither
                // is committed.
                trans.Commit();
            }
            catch (Exception ex)
            {
                // trans is non-null whenever BeginTransaction returned, so any failure after that
                // point leads to a rollback, whether it comes from reading a value, the delete or
                // the insert.
                if (trans != null)
                {
                    // A failure during Rollback is swallowed, so the error reported is the one
                    // that caused the rollback.
                    try { trans.Rollback(); } catch (Exception) { }
                }
                // The message is the ToString of the first exception, with its stack trace.
                oReturn.Error = new CManageError(ex.ToString());
                oReturn.Result = false;
            }
            // True with an empty message on success, or false with Error set.
            return oReturn;
        }


        /// <summary>
        /// Reads the archived row for one HEFT_ID from SYS_BU_MAIN_ARC, or returns null when there
        /// is none. Unlike GetByHeftID it opens the connection when needed and tests every column
        /// for DBNull, so a NULL in the archive never makes a cast throw.
        /// </summary>
        public static SysBuMainInfoBase GetFromArc(string sHeftID, OdbcConnection _OdbcCon)
        {
            if (_OdbcCon.State != System.Data.ConnectionState.Open)
                _OdbcCon.Open();

            // Same column list as GetByHeftID, again without HEFT_ID, so the returned object
            // carries no HEFT_ID from this method.
            OdbcCommand oSqlCommand = new OdbcCommand("SELECT\r\n" +
"                    WKZ,\r\n" +
"                    BRUTTO, \r\n" +
"                    NETTO, \r\n" +
"                    SH, \r\n" +
"                    BELEGFELD1, \r\n" +
"                    BELEGDATUM, \r\n" +
"                    KONTO, \r\n" +
"                    UST_ID, \r\n" +
"                    FAELLIGKEIT, \r\n" +
"                    SL_BU, \r\n" +
"                    GKONTO, \r\n" +
"                    BUTEXT, \r\n" +
"                    KOST1, \r\n" +
"                    KOST2, \r\n" +
"                    KOSTMENGE, \r\n" +
"                    BELEGFELD2, \r\n" +
"                    MWST, \r\n" +
"                    BELEGART, \r\n" +
"                    SA, \r\n" +
"                    BKZ, \r\n" +
"                    EING_DATUM, \r\n" +
"                    MW1, \r\n" +
"                    MWST_BETRAG_1, \r\n" +
"                    MW2, \r\n" +
"                    MWST_BETRAG_2, \r\n" +
"                    KST, \r\n" +
"                    KTR, \r\n" +
"                    ZKZ, \r\n" +
"                    N_T, \r\n" +
"                    SK_PERCENT, \r\n" +
"                    SK_SKONTOABZUG, \r\n" +
"                    SK_T, \r\n" +
"                    RA, \r\n" +
"                    BLZ, \r\n" +
"                    BANKKONTO, \r\n" +
"                    VERWENDUNGSZWECK,\r\n" +
"                    SK_FRIST, \r\n" +
"                    AUFTR_NR_, \r\n" +
"                    KONTO_BEZ_, \r\n" +
"                    GKONTO_BEZ_, \r\n" +
"                    KOST_1_BEZ_, \r\n" +
"                    KOST_2_BEZ_, \r\n" +
"                    UKNR, \r\n" +
"                    SYS_STRING_01, \r\n" +
"                    SYS_STRING_02, \r\n" +
"                    SYS_STRING_03, \r\n" +
"                    SYS_STRING_04, \r\n" +
"                    SYS_STRING_05, \r\n" +
"                    SYS_STRING_06, \r\n" +
"                    SYS_STRING_07, \r\n" +
"                    SYS_STRING_08, \r\n" +
"                    SYS_STRING_09, \r\n" +
"                    SYS_STRING_10, \r\n" +
"                    SYS_DATUM_01, \r\n" +
"                    SYS_DATUM_02, \r\n" +
"                    SYS_DATUM_03, \r\n" +
"                    SYS_DATUM_04, \r\n" +
"                    SYS_DATUM_05,\r\n" +
"                    LEISTUNGSDATUM,\r\n" +
"                    RG_ART\r\n" +
"                    FROM SYS_BU_MAIN_ARC WHERE HEFT_ID=?", _OdbcCon);
            // One positional value for the one ? in the WHERE clause.
            oSqlCommand.Parameters.AddWithValue("HEFT_ID", sHeftID);
            // Stays null until a row is read.
            SysBuMainInfoBase oRet = null;

            try
            {
                // The using block disposes the reader even when a cast below throws.
                using (OdbcDataReader reader = oSqlCommand.ExecuteReader())
                {
                    // Uses if rather than while, so only the first row the reader returns is
                    // mapped and any further rows for the same HEFT_ID are skipped. With no row,
                    // oRet stays null.
                    if (reader.Read())
                    {
                        oRet = new SysBuMainInfoBase();
                        // Every text column falls back to "" on DBNull. This gives the same value
                        // ToString would produce, so strings read the same way in both read
                        // methods.
                        oRet.WKZ = reader["WKZ"] != DBNull.Value ? reader["WKZ"].ToString() : "";
                        // Numbers fall back to 0 on DBNull. A non-null value still has to be boxed
                        // as exactly the cast type, double, Int64 or int, or the unboxing throws.
                        oRet.BRUTTO = reader["BRUTTO"] != DBNull.Value ? (double)reader["BRUTTO"] : 0.00;
                        oRet.NETTO = reader["NETTO"] != DBNull.Value ? (double)reader["NETTO"] : 0.00;
                        oRet.SH = reader["SH"] != DBNull.Value ? reader["SH"].ToString() : "";
                        oRet.BELEGFELD1 = reader["BELEGFELD1"] != DBNull.Value ? reader["BELEGFELD1"].ToString() : "";
                        // Dates become null on DBNull rather than taking a default value. A stored
                        // 01.01.1900 is returned as that date.
                        oRet.BELEGDATUM = reader["BELEGDATUM"] == DBNull.Value ? default(DateTime?) : (DateTime?)reader["BELEGDATUM"];
                        oRet.KONTO = reader["KONTO"] != DBNull.Value ? (Int64)reader["KONTO"] : 0;
                        oRet.UST_ID = reader["UST_ID"] != DBNull.Value ? reader["UST_ID"].ToString() : "";
                        oRet.FAELLIGKEIT = reader["FAELLIGKEIT"] == DBNull.Value ? default(DateTime?) : (DateTime?)reader["FAELLIGKEIT"];
                        oRet.SL_BU = reader["SL_BU"] != DBNull.Value ? reader["SL_BU"].ToString() : "";
                        oRet.GKONTO = reader["GKONTO"] != DBNull.Value ? (Int64)reader["GKONTO"] : 0;
                        oRet.BUTEXT = reader["BUTEXT"] != DBNull.Value ? reader["BUTEXT"].ToString() : "";
                        oRet.KOST1 = reader["KOST1"] != DBNull.Value ? reader["KOST1"].ToString() : "";
                        oRet.KOST2 = reader["KOST2"] != DBNull.Value ? reader["KOST2"].ToString() : "";
                        oRet.KOSTMENGE = reader["KOSTMENGE"] != DBNull.Value ? reader["KOSTMENGE"].ToString() : "";
                        oRet.BELEGFELD2 = reader["BELEGFELD2"] != DBNull.Value ? reader["BELEGFELD2"].ToString() : "";
                        oRet.MWST = reader["MWST"] != DBNull.Value ? (double)reader["MWST"] : 0.00;
                        oRet.BELEGART = reader["BELEGART"] != DBNull.Value ? (int)reader["BELEGART"] : 0;
                        oRet.SA = reader["SA"] != DBNull.Value ? (int)reader["SA"] : 0;
                        oRet.BKZ = reader["BKZ"] != DBNull.Value ? (int)reader["BKZ"] : 0;
                        oRet.EING_DATUM = reader["EING_DATUM"] == DBNull.Value ? default(DateTime?) : (DateTime?)reader["EING_DATUM"];
                        oRet.MW1 = reader["MW1"] != DBNull.Value ? (int)reader["MW1"] : 0;
                        oRet.MWST_BETRAG_1 = reader["MWST_BETRAG_1"] != DBNull.Value ? (double)reader["MWST_BETRAG_1"] : 0.00;
                        oRet.MW2 = reader["MW2"] != DBNull.Value ? (int)reader["MW2"] : 0;
                        oRet.MWST_BETRAG_2 = reader["MWST_BETRAG_2"] != DBNull.Value ? (double)reader["MWST_BETRAG_2"] : 0.00;
                        oRet.KST = reader["KST"] != DBNull.Value ? reader["KST"].ToString() : "";
                        oRet.KTR = reader["KTR"] != DBNull.Value ? reader["KTR"].ToString() : "";
                        oRet.ZKZ = reader["ZKZ"] != DBNull.Value ? (int)reader["ZKZ"] : 0;
                        oRet.N_T = reader["N_T"] != DBNull.Value ? (int)reader["N_T"] : 0;
                        oRet.SK_PERCENT = reader["SK_PERCENT"] != DBNull.Value ? (double)reader["SK_PERCENT"] : 0.00;
                        oRet.SK_SKONTOABZUG = reader["SK_SKONTOABZUG"] != DBNull.Value ? (double)reader["SK_SKONTOABZUG"] : 0.00;
                        oRet.SK_T = reader["SK_T"] != DBNull.Value ? (int)reader["SK_T"] : 0;
                        oRet.RA = reader["RA"] != DBNull.Value ? (int)reader["RA"] : 0;
                        oRet.BLZ = reader["BLZ"] != DBNull.Value ? reader["BLZ"].ToString() : "";
                        oRet.BANKKONTO = reader["BANKKONTO"] != DBNull.Value ? reader["BANKKONTO"].ToString() : "";
                        oRet.VERWENDUNGSZWECK = reader["VERWENDUNGSZWECK"] != DBNull.Value ? reader["VERWENDUNGSZWECK"].ToString() : "";
                        oRet.SK_FRIST = reader["SK_FRIST"] == DBNull.Value ? default(DateTime?) : (DateTime?)reader["SK_FRIST"];
                        oRet.AUFTR_NR_ = reader["AUFTR_NR_"] != DBNull.Value ? reader["AUFTR_NR_"].ToString() : "";
                        oRet.KONTO_BEZ_ = reader["KONTO_BEZ_"] != DBNull.Value ? reader["KONTO_BEZ_"].ToString() : "";
                        oRet.GKONTO_BEZ_ = reader["GKONTO_BEZ_"] != DBNull.Value ? reader["GKONTO_BEZ_"].ToString() : "";
                        oRet.KOST_1_BEZ_ = reader["KOST_1_BEZ_"] != DBNull.Value ? reader["KOST_1_BEZ_"].ToString() : "";
                        oRet.KOST_2_BEZ_ = reader["KOST_2_BEZ_"] != DBNull.Value ? reader["KOST_2_BEZ_"].ToString() : "";
                        // UKNR falls back to 0 on DBNull. SaveToArc writes UKNR unchanged, so an
                        // archived 0 reads back as 0, whereas SaveToDB would have stored -1 in the
                        // live table for the same object.
                        oRet.UKNR = reader["UKNR"] != DBNull.Value ? (int)reader["UKNR"] : 0;
                        oRet.SYS_STRING_01 = reader["SYS_STRING_01"] != DBNull.Value ? reader["SYS_STRING_01"].ToString() : "";
                        oRet.SYS_STRING_02 = reader["SYS_STRING_02"] != DBNull.Value ? reader["SYS_STRING_02"].ToString() : "";
                        oRet.SYS_STRING_03 = reader["SYS_STRING_03"] != DBNull.Value ? reader["SYS_STRING_03"].ToString() : "";
                        oRet.SYS_STRING_04 = reader["SYS_STRING_04"] != DBNull.Value ? reader["SYS_STRING_04"].ToString() : "";
                        oRet.SYS_STRING_05 = reader["SYS_STRING_05"] != DBNull.Value ? reader["SYS_STRING_05"].ToString() : "";
                        oRet.SYS_STRING_06 = reader["SYS_STRING_06"] != DBNull.Value ? reader["SYS_STRING_06"].ToString() : "";
                        oRet.SYS_STRING_07 = reader["SYS_STRING_07"] != DBNull.Value ? reader["SYS_STRING_07"].ToString() : "";
                        oRet.SYS_STRING_08 = reader["SYS_STRING_08"] != DBNull.Value ? reader["SYS_STRING_08"].ToString() : "";
                        oRet.SYS_STRING_09 = reader["SYS_STRING_09"] != DBNull.Value ? reader["SYS_STRING_09"].ToString() : "";
                        oRet.SYS_STRING_10 = reader["SYS_STRING_10"] != DBNull.Value ? reader["SYS_STRING_10"].ToString() : "";
                        oRet.SYS_DATUM_01 = reader["SYS_DATUM_01"] == DBNull.Value ? default(DateTime?) : (DateTime?)reader["SYS_DATUM_01"];
                        oRet.SYS_DATUM_02 = reader["SYS_DATUM_02"] == DBNull.Value ? default(DateTime?) : (DateTime?)reader["SYS_DATUM_02"];
                        oRet.SYS_DATUM_03 = reader["SYS_DATUM_03"] == DBNull.Value ? default(DateTime?) : (DateTime?)reader["SYS_DATUM_03"];
                        oRet.SYS_DATUM_04 = reader["SYS_DATUM_04"] == DBNull.Value ? default(DateTime?) : (DateTime?)reader["SYS_DATUM_04"];
                        oRet.SYS_DATUM_05 = reader["SYS_DATUM_05"] == DBNull.Value ? default(DateTime?) : (DateTime?)reader["SYS_DATUM_05"];
                        oRet.LEISTUNGSDATUM = reader["LEISTUNGSDATUM"] == DBNull.Value ? default(DateTime?) : (DateTime?)reader["LEISTUNGSDATUM"];
                        // RG_ART becomes a null int? on DBNull, matching GetByHeftID.
                        oRet.RG_ART = reader["RG_ART"] == DBNull.Value ? default(int?) : (int?)reader["RG_ART"];
                    }
                }
                // Null when no archive row exists for this HEFT_ID.
                return oRet;
            }
            catch (Exception)
            {
                // The catch only rethrows, so archive read errors surface as exceptions, unlike
                // SaveToArc, which reports them in a BoolResult.
                throw;
            }

        }

        /// <summary>
        /// Writes the object as the single SYS_BU_MAIN_ARC row for sHEFT_ID, with the same
        /// transaction and BoolResult handling as SaveToDB. Unlike SaveToDB, most values go in as
        /// the object holds them: SH is copied rather than derived from BRUTTO, UKNR 0 stays 0, and
        /// text fields and the four business dates get no fallback. Only the five SYS_DATUM values
        /// and LEISTUNGSDATUM fall back to 01.01.1900, and a null RG_ART is bound as DBNull.
        /// </summary>
        public static BoolResult SaveToArc(SysBuMainInfoBase _SysBuMainInfo, string sHEFT_ID, OdbcConnection _OdbcCon)
        {
            // Opened outside the try, so a failing Open is thrown to the caller rather than
            // returned as a false result.
            if (_OdbcCon.State != System.Data.ConnectionState.Open)
                _OdbcCon.Open();

            BoolResult oReturn = new BoolResult(true, string.Empty);
            OdbcTransaction trans = null;
            try
            {

                // Deleting first keeps one archive row per HEFT_ID. The delete and the insert share
                // one transaction, so a failing insert keeps the old archive row and gives a false
                // result.
                trans = _OdbcCon.BeginTransaction();
                // Passing trans here puts the archive delete inside the transaction.
                OdbcCommand oSqlCommand1 = new OdbcCommand("DELETE FROM SYS_BU_MAIN_ARC WHERE HEFT_ID=?", _OdbcCon, trans);
                oSqlCommand1.Parameters.AddWithValue("HEFT_ID", sHEFT_ID);
                oSqlCommand1.ExecuteNonQuery();

                // Same 61 columns in the same order as the SaveToDB insert. The ? placeholders and
                // the AddWithValue calls below must stay aligned by position.
                OdbcCommand oSqlCommand = new OdbcCommand("INSERT INTO SYS_BU_MAIN_ARC (\r\n" +
"                    HEFT_ID, \r\n" +
"                    WKZ,\r\n" +
"                    BRUTTO, \r\n" +
"                    NETTO, \r\n" +
"                    SH, \r\n" +
"                    BELEGFELD1, \r\n" +
"                    BELEGDATUM, \r\n" +
"                    KONTO, \r\n" +
"                    UST_ID, \r\n" +
"                    FAELLIGKEIT, \r\n" +
"                    SL_BU, \r\n" +
"                    GKONTO, \r\n" +
"                    BUTEXT, \r\n" +
"                    KOST1, \r\n" +
"                    KOST2, \r\n" +
"                    KOSTMENGE, \r\n" +
"                    BELEGFELD2, \r\n" +
"                    MWST, \r\n" +
"                    BELEGART, \r\n" +
"                    SA, \r\n" +
"                    BKZ, \r\n" +
"                    EING_DATUM, \r\n" +
"                    MW1, \r\n" +
"                    MWST_BETRAG_1, \r\n" +
"                    MW2, \r\n" +
"                    MWST_BETRAG_2, \r\n" +
"                    KST, \r\n" +
"                    KTR, \r\n" +
"                    ZKZ, \r\n" +
"                    N_T, \r\n" +
"                    SK_PERCENT, \r\n" +
"                    SK_SKONTOABZUG, \r\n" +
"                    SK_T, \r\n" +
"                    RA, \r\n" +
"                    BLZ, \r\n" +
"                    BANKKONTO, \r\n" +
"                    VERWENDUNGSZWECK,\r\n" +
"                    SK_FRIST, \r\n" +
"                    AUFTR_NR_, \r\n" +
"                    KONTO_BEZ_, \r\n" +
"                    GKONTO_BEZ_, \r\n" +
"                    KOST_1_BEZ_, \r\n" +
"                    KOST_2_BEZ_, \r\n" +
"                    UKNR, \r\n" +
"                    SYS_STRING_01, \r\n" +
"                    SYS_STRING_02, \r\n" +
"                    SYS_STRING_03, \r\n" +
"                    SYS_STRING_04, \r\n" +
"                    SYS_STRING_05, \r\n" +
"                    SYS_STRING_06, \r\n" +
"                    SYS_STRING_07, \r\n" +
"                    SYS_STRING_08, \r\n" +
"                    SYS_STRING_09, \r\n" +
"                    SYS_STRING_10,\r\n" +
"                    SYS_DATUM_01,\r\n" +
"                    SYS_DATUM_02,\r\n" +
"                    SYS_DATUM_03,\r\n" +
"                    SYS_DATUM_04,\r\n" +
"                    SYS_DATUM_05,\r\n" +
"                    LEISTUNGSDATUM,\r\n" +
"                    RG_ART\r\n" +
"                    ) VALUES (" +
            "?," +      //  HEFT_ID,
            "?," +      //  WKZ,
            "?," +      //  BRUTTO,
            "?," +       //  NETTO,
            "?," +      //  SH,
            "?," +      //  BELEGFELD1,
            "?," +      //  BELEGDATUM,
            "?," +      //  KONTO,
            "?," +      //  UST_ID,
            "?," +      //  FAELLIGKEIT,
            "?," +      //  SL_BU,
            "?," +      //  GKONTO,
            "?," +      //  BUTEXT,
            "?," +      //  KOST1,
            "?," +      //  KOST2,
            "?," +      //  KOSTMENGE,
            "?," +      //  BELEGFELD2,
            "?," +      //  MWST,
            "?," +      //  BELEGART,
            "?," +      //  SA,
            "?," +      //  BKZ,
            "?," +      //  EING_DATUM,
            "?," +      //  MW1,
            "?," +      //  MWST_BETRAG_1,
            "?," +      //  MW2,
            "?," +      //  MWST_BETRAG_2,
            "?," +      //  KST,
            "?," +      //  KTR,
            "?," +      //  ZKZ,
            "?," +      //  N_T,
            "?," +      //  SK_PERCENT,
            "?," +      //  SK_SKONTOABZUG,
            "?," +      //  SK_T,
            "?," +      //  RA,
            "?," +      //  BLZ,
            "?," +      //  BANKKONTO,
            "?," +      //  VERWENDUNGSZWECK,
            "?," +      //  SK_FRIST,
            "?," +      //  AUFTR_NR_,
            "?," +      //  KONTO_BEZ_,
            "?," +      //  GKONTO_BEZ_,
            "?," +      //  KOST_1_BEZ_,
            "?," +      //  KOST_2_BEZ_,
            "?," +      //  UKNR,
            "?," +
            "?," +      //  SYS_STRING_02,
            "?," +      //  SYS_STRING_03,
            "?," +      //  SYS_STRING_04,
            "?," +      //  SYS_STRING_05,
            "?," +      //  SYS_STRING_06,
            "?," +      //  SYS_STRING_07,
            "?," +      //  SYS_STRING_08,
            "?," +      //  SYS_STRING_09,
            "?," +      //  SYS_STRING_10,
            "?," +      // SYS_DATUM_01,
            "?," +      // SYS_DATUM_02,
            "?," +      // SYS_DATUM_03,
            "?," +      // SYS_DATUM_04,
            "?," +
            "?," +
            "?" +
        ")", _OdbcCon);
                // The key comes from sHEFT_ID, not from the object.
                oSqlCommand.Parameters.AddWithValue("HEFT_ID", sHEFT_ID);
                // Text values are bound exactly as the object holds them, without the "" fallback
                // SaveToDB applies.
                oSqlCommand.Parameters.AddWithValue("WKZ", _SysBuMainInfo.WKZ);
                oSqlCommand.Parameters.AddWithValue("BRUTTO", _SysBuMainInfo.BRUTTO);
                oSqlCommand.Parameters.AddWithValue("NETTO", _SysBuMainInfo.NETTO);
                // SH is copied as the object holds it, not recomputed from BRUTTO. An object read
                // back from a row that SaveToDB wrote therefore keeps the "S" or "H" derived
                // there.
                oSqlCommand.Parameters.AddWithValue("SH", _SysBuMainInfo.SH);
                oSqlCommand.Parameters.AddWithValue("BELEGFELD1", _SysBuMainInfo.BELEGFELD1);
                // The four business dates are bound as the nullable values they are, without the
                // 01.01.1900 fallback SaveToDB applies to them.
                oSqlCommand.Parameters.AddWithValue("BELEGDATUM", _SysBuMainInfo.BELEGDATUM);
                oSqlCommand.Parameters.AddWithValue("KONTO", _SysBuMainInfo.KONTO);
                oSqlCommand.Parameters.AddWithValue("UST_ID", _SysBuMainInfo.UST_ID);
                oSqlCommand.Parameters.AddWithValue("FAELLIGKEIT", _SysBuMainInfo.FAELLIGKEIT);
                oSqlCommand.Parameters.AddWithValue("SL_BU", _SysBuMainInfo.SL_BU);
                oSqlCommand.Parameters.AddWithValue("GKONTO", _SysBuMainInfo.GKONTO);
                oSqlCommand.Parameters.AddWithValue("BUTEXT", _SysBuMainInfo.BUTEXT);
                oSqlCommand.Parameters.AddWithValue("KOST1", _SysBuMainInfo.KOST1);
                oSqlCommand.Parameters.AddWithValue("KOST2", _SysBuMainInfo.KOST2);
                oSqlCommand.Parameters.AddWithValue("KOSTMENGE", _SysBuMainInfo.KOSTMENGE);
                oSqlCommand.Parameters.AddWithValue("BELEGFELD2", _SysBuMainInfo.BELEGFELD2);
                oSqlCommand.Parameters.AddWithValue("MWST", _SysBuMainInfo.MWST);
                oSqlCommand.Parameters.AddWithValue("BELEGART", _SysBuMainInfo.BELEGART);
                oSqlCommand.Parameters.AddWithValue("SA", _SysBuMainInfo.SA);
                oSqlCommand.Parameters.AddWithValue("BKZ", _SysBuMainInfo.BKZ);
                oSqlCommand.Parameters.AddWithValue("EING_DATUM", _SysBuMainInfo.EING_DATUM);
                oSqlCommand.Parameters.AddWithValue("MW1", _SysBuMainInfo.MW1);
                oSqlCommand.Parameters.AddWithValue("MWST_BETRAG_1", _SysBuMainInfo.MWST_BETRAG_1);
                oSqlCommand.Parameters.AddWithValue("MW2", _SysBuMainInfo.MW2);
                oSqlCommand.Parameters.AddWithValue("MWST_BETRAG_2", _SysBuMainInfo.MWST_BETRAG_2);
                oSqlCommand.Parameters.AddWithValue("KST", _SysBuMainInfo.KST);
                oSqlCommand.Parameters.AddWithValue("KTR", _SysBuMainInfo.KTR);
                oSqlCommand.Parameters.AddWithValue("ZKZ", _SysBuMainInfo.ZKZ);
                oSqlCommand.Parameters.AddWithValue("N_T", _SysBuMainInfo.N_T);
                oSqlCommand.Parameters.AddWithValue("SK_PERCENT", _SysBuMainInfo.SK_PERCENT);
                oSqlCommand.Parameters.AddWithValue("SK_SKONTOABZUG", _SysBuMainInfo.SK_SKONTOABZUG);
                oSqlCommand.Parameters.AddWithValue("SK_T", _SysBuMainInfo.SK_T);
                oSqlCommand.Parameters.AddWithValue("RA", _SysBuMainInfo.RA);
                oSqlCommand.Parameters.AddWithValue("BLZ", _SysBuMainInfo.BLZ);
                oSqlCommand.Parameters.AddWithValue("BANKKONTO", _SysBuMainInfo.BANKKONTO);
                oSqlCommand.Parameters.AddWithValue("VERWENDUNGSZWECK", _SysBuMainInfo.VERWENDUNGSZWECK);
                oSqlCommand.Parameters.AddWithValue("SK_FRIST", _SysBuMainInfo.SK_FRIST);
                oSqlCommand.Parameters.AddWithValue("AUFTR_NR_", _SysBuMainInfo.AUFTR_NR_);
                oSqlCommand.Parameters.AddWithValue("KONTO_BEZ_", _SysBuMainInfo.KONTO_BEZ_);
                oSqlCommand.Parameters.AddWithValue("GKONTO_BEZ_", _SysBuMainInfo.GKONTO_BEZ_);
                oSqlCommand.Parameters.AddWithValue("KOST_1_BEZ_", _SysBuMainInfo.KOST_1_BEZ_);
                oSqlCommand.Parameters.AddWithValue("KOST_2_BEZ_", _SysBuMainInfo.KOST_2_BEZ_);
                // UKNR is bound unchanged; the 0 to -1 mapping of SaveToDB does not happen here.
                oSqlCommand.Parameters.AddWithValue("UKNR", _SysBuMainInfo.UKNR);
                oSqlCommand.Parameters.AddWithValue("SYS_STRING_01", _SysBuMainInfo.SYS_STRING_01);
                oSqlCommand.Parameters.AddWithValue("SYS_STRING_02", _SysBuMainInfo.SYS_STRING_02);
                oSqlCommand.Parameters.AddWithValue("SYS_STRING_03", _SysBuMainInfo.SYS_STRING_03);
                oSqlCommand.Parameters.AddWithValue("SYS_STRING_04", _SysBuMainInfo.SYS_STRING_04);
                oSqlCommand.Parameters.AddWithValue("SYS_STRING_05", _SysBuMainInfo.SYS_STRING_05);
                oSqlCommand.Parameters.AddWithValue("SYS_STRING_06", _SysBuMainInfo.SYS_STRING_06);
                oSqlCommand.Parameters.AddWithValue("SYS_STRING_07", _SysBuMainInfo.SYS_STRING_07);
                oSqlCommand.Parameters.AddWithValue("SYS_STRING_08", _SysBuMainInfo.SYS_STRING_08);
                oSqlCommand.Parameters.AddWithValue("SYS_STRING_09", _SysBuMainInfo.SYS_STRING_09);
                oSqlCommand.Parameters.AddWithValue("SYS_STRING_10", _SysBuMainInfo.SYS_STRING_10);
                // Only these six dates get the 01.01.1900 fallback in this method.
                oSqlCommand.Parameters.AddWithValue("SYS_DATUM_01", _SysBuMainInfo.SYS_DATUM_01 ?? Convert.ToDateTime("01.01.1900"));
                oSqlCommand.Parameters.AddWithValue("SYS_DATUM_02", _SysBuMainInfo.SYS_DATUM_02 ?? Convert.ToDateTime("01.01.1900"));
                oSqlCommand.Parameters.AddWithValue("SYS_DATUM_03", _SysBuMainInfo.SYS_DATUM_03 ?? Convert.ToDateTime("01.01.1900"));
                oSqlCommand.Parameters.AddWithValue("SYS_DATUM_04", _SysBuMainInfo.SYS_DATUM_04 ?? Convert.ToDateTime("01.01.1900"));
                oSqlCommand.Parameters.AddWithValue("SYS_DATUM_05", _SysBuMainInfo.SYS_DATUM_05 ?? Convert.ToDateTime("01.01.1900"));
                oSqlCommand.Parameters.AddWithValue("LEISTUNGSDATUM", _SysBuMainInfo.LEISTUNGSDATUM ?? Convert.ToDateTime("01.01.1900"));
                // A missing RG_ART is bound as DBNull, the same as in SaveToDB.
                if (_SysBuMainInfo.RG_ART.HasValue)
                {
                    oSqlCommand.Parameters.AddWithValue("RG_ART", _SysBuMainInfo.RG_ART.Value);
                }
                else
                {
                    oSqlCommand.Parameters.AddWithValue("RG_ART", System.DBNull.Value);
                }
                // Attaches the insert to the pending transaction before it executes, for the same
                // reason as in SaveToDB.
                oSqlCommand.Transaction = trans;
                oSqlCommand.ExecuteNonQuery();
                // Commit makes the archive delete and insert take effect together.
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Any failure after BeginTransaction returned leads to a rollback, so the previous
                // archive row is kept.
                if (trans != null)
                {
                    // A failure during Rollback is swallowed, so the reported error stays the one
                    // that caused it.
                    try { trans.Rollback(); } catch (Exception) { }
                }
                // The message is the ToString of the first exception, with its stack trace.
                oReturn.Error = new CManageError(ex.ToString());
                oReturn.Result = false;
            }
            // True with an empty message on success, or false with Error set.
            return oReturn;
        }
    }
}
