/*
 * Moves workflow booking records between two in-memory shapes and the WF_MAIN table over ODBC.
 * ConvertFrom and ConvertTo copy fields one by one between SysBuMainInfoBase, SysWebMainInfoBase
 * and SysBuMainInfo. Create builds a SysWebMainInfoBase from separate arguments, gives it a new ID
 * and hands it to SaveToDB. SaveToDB deletes and re-inserts the row in one transaction. GetById,
 * GetByDocId and DeleteById read or remove rows by ID or HEFT_ID. Every database method takes the
 * caller's OdbcConnection and opens it through CDbFunctions before running any command; none of
 * them closes it.
 */
using System;
using System.Linq;
using System.Data.Odbc;
using UAManagement.Fibu;
using UAManagement.Helpers;

namespace UAManagement.WorkflowManagment
{
    /// <summary>
    /// A stateless class with only static members, so callers share no fields and the only shared
    /// resource is the OdbcConnection each method is given. Values written by SaveToDB do not
    /// always come back unchanged from the readers. For example, a null date is stored as
    /// 01.01.1900, a null string as "", and UKNR 0 as -1, so GetById later returns that date, ""
    /// and -1 rather than null or 0.
    /// </summary>
    public class WFMain_OLD
    {

        /// <summary>
        /// Copies every field it names from the source into a new SysWebMainInfoBase. HEFT_ID is
        /// not in the list, so the result keeps the default HEFT_ID of SysWebMainInfoBase. A null
        /// argument throws NullReferenceException on the first property read.
        /// </summary>
        public static SysWebMainInfoBase ConvertFrom(SysBuMainInfoBase sysBuMainInfoBase)
        {
            // The ID is never taken from the source. A fresh Guid in "N" format (32 hex digits, no
            // hyphens) is created on every call, so converting the same source twice gives two
            // records with different IDs.
            return new SysWebMainInfoBase
            {
                ID = Guid.NewGuid().ToString("N"),
                AUFTR_NR_ = sysBuMainInfoBase.AUFTR_NR_,
                BANKKONTO = sysBuMainInfoBase.BANKKONTO,
                BELEGART = sysBuMainInfoBase.BELEGART,
                BELEGDATUM = sysBuMainInfoBase.BELEGDATUM,
                BELEGFELD1 = sysBuMainInfoBase.BELEGFELD1,
                BELEGFELD2 = sysBuMainInfoBase.BELEGFELD2,
                BKZ = sysBuMainInfoBase.BKZ,
                BLZ = sysBuMainInfoBase.BLZ,
                BRUTTO = sysBuMainInfoBase.BRUTTO,
                BUTEXT = sysBuMainInfoBase.BUTEXT,
                EING_DATUM = sysBuMainInfoBase.EING_DATUM,
                FAELLIGKEIT = sysBuMainInfoBase.FAELLIGKEIT,
                GKONTO = sysBuMainInfoBase.GKONTO,
                GKONTO_BEZ_ = sysBuMainInfoBase.GKONTO_BEZ_,
                KONTO = sysBuMainInfoBase.KONTO,
                KONTO_BEZ_ = sysBuMainInfoBase.KONTO_BEZ_,
                KOST1 = sysBuMainInfoBase.KOST1,
                KOST2 = sysBuMainInfoBase.KOST2,
                KOSTMENGE = sysBuMainInfoBase.KOSTMENGE,
                KOST_1_BEZ_ = sysBuMainInfoBase.KOST_1_BEZ_,
                KOST_2_BEZ_ = sysBuMainInfoBase.KOST_2_BEZ_,
                KST = sysBuMainInfoBase.KST,
                KTR = sysBuMainInfoBase.KTR,
                MW1 = sysBuMainInfoBase.MW1,
                MW2 = sysBuMainInfoBase.MW2,
                MWST = sysBuMainInfoBase.MWST,
                MWST_BETRAG_1 = sysBuMainInfoBase.MWST_BETRAG_1,
                MWST_BETRAG_2 = sysBuMainInfoBase.MWST_BETRAG_2,
                NETTO = sysBuMainInfoBase.NETTO,
                N_T = sysBuMainInfoBase.N_T,
                RA = sysBuMainInfoBase.RA,
                SA = sysBuMainInfoBase.SA,
                SH = sysBuMainInfoBase.SH,
                SK_FRIST = sysBuMainInfoBase.SK_FRIST,
                SK_PERCENT = sysBuMainInfoBase.SK_PERCENT,
                SK_SKONTOABZUG = sysBuMainInfoBase.SK_SKONTOABZUG,
                SK_T = sysBuMainInfoBase.SK_T,
                SL_BU = sysBuMainInfoBase.SL_BU,
                SYS_DATUM_01 = sysBuMainInfoBase.SYS_DATUM_01,
                SYS_DATUM_02 = sysBuMainInfoBase.SYS_DATUM_02,
                SYS_DATUM_03 = sysBuMainInfoBase.SYS_DATUM_03,
                SYS_DATUM_04 = sysBuMainInfoBase.SYS_DATUM_04,
                SYS_DATUM_05 = sysBuMainInfoBase.SYS_DATUM_05,
                SYS_STRING_01 = sysBuMainInfoBase.SYS_STRING_01,
                SYS_STRING_02 = sysBuMainInfoBase.SYS_STRING_02,
                SYS_STRING_03 = sysBuMainInfoBase.SYS_STRING_03,
                SYS_STRING_04 = sysBuMainInfoBase.SYS_STRING_04,
                SYS_STRING_05 = sysBuMainInfoBase.SYS_STRING_05,
                SYS_STRING_06 = sysBuMainInfoBase.SYS_STRING_06,
                SYS_STRING_07 = sysBuMainInfoBase.SYS_STRING_07,
                SYS_STRING_08 = sysBuMainInfoBase.SYS_STRING_08,
                SYS_STRING_09 = sysBuMainInfoBase.SYS_STRING_09,
                SYS_STRING_10 = sysBuMainInfoBase.SYS_STRING_10,
                UKNR = sysBuMainInfoBase.UKNR,
                UST_ID = sysBuMainInfoBase.UST_ID,
                VERWENDUNGSZWECK = sysBuMainInfoBase.VERWENDUNGSZWECK,
                WKZ = sysBuMainInfoBase.WKZ,
                ZKZ = sysBuMainInfoBase.ZKZ
            };


        }

        /// <summary>
        /// Maps the web record back to a SysBuMainInfo. HEFT_ID is copied here, while ID is not,
        /// because the initializer never sets an ID on the target. Any link to the WF_MAIN row is
        /// therefore lost in the result.
        /// </summary>
        public static SysBuMainInfo ConvertTo(SysWebMainInfoBase sysWebBuMainInfoBase)
        {
            // Each assignment copies the value as it is. Nullable dates stay null and strings are
            // not replaced with "", unlike the defaults SaveToDB applies when writing.
            return new SysBuMainInfo
            {
                HEFT_ID = sysWebBuMainInfoBase.HEFT_ID,
                AUFTR_NR_ = sysWebBuMainInfoBase.AUFTR_NR_,
                BANKKONTO = sysWebBuMainInfoBase.BANKKONTO,
                BELEGART = sysWebBuMainInfoBase.BELEGART,
                BELEGDATUM = sysWebBuMainInfoBase.BELEGDATUM,
                BELEGFELD1 = sysWebBuMainInfoBase.BELEGFELD1,
                BELEGFELD2 = sysWebBuMainInfoBase.BELEGFELD2,
                BKZ = sysWebBuMainInfoBase.BKZ,
                BLZ = sysWebBuMainInfoBase.BLZ,
                BRUTTO = sysWebBuMainInfoBase.BRUTTO,
                BUTEXT = sysWebBuMainInfoBase.BUTEXT,
                EING_DATUM = sysWebBuMainInfoBase.EING_DATUM,
                FAELLIGKEIT = sysWebBuMainInfoBase.FAELLIGKEIT,
                GKONTO = sysWebBuMainInfoBase.GKONTO,
                GKONTO_BEZ_ = sysWebBuMainInfoBase.GKONTO_BEZ_,
                KONTO = sysWebBuMainInfoBase.KONTO,
                KONTO_BEZ_ = sysWebBuMainInfoBase.KONTO_BEZ_,
                KOST1 = sysWebBuMainInfoBase.KOST1,
                KOST2 = sysWebBuMainInfoBase.KOST2,
                KOSTMENGE = sysWebBuMainInfoBase.KOSTMENGE,
                KOST_1_BEZ_ = sysWebBuMainInfoBase.KOST_1_BEZ_,
                KOST_2_BEZ_ = sysWebBuMainInfoBase.KOST_2_BEZ_,
                KST = sysWebBuMainInfoBase.KST,
                KTR = sysWebBuMainInfoBase.KTR,
                MW1 = sysWebBuMainInfoBase.MW1,
                MW2 = sysWebBuMainInfoBase.MW2,
                MWST = sysWebBuMainInfoBase.MWST,
                MWST_BETRAG_1 = sysWebBuMainInfoBase.MWST_BETRAG_1,
                MWST_BETRAG_2 = sysWebBuMainInfoBase.MWST_BETRAG_2,
                NETTO = sysWebBuMainInfoBase.NETTO,
                N_T = sysWebBuMainInfoBase.N_T,
                RA = sysWebBuMainInfoBase.RA,
                SA = sysWebBuMainInfoBase.SA,
                SH = sysWebBuMainInfoBase.SH,
                SK_FRIST = sysWebBuMainInfoBase.SK_FRIST,
                SK_PERCENT = sysWebBuMainInfoBase.SK_PERCENT,
                SK_SKONTOABZUG = sysWebBuMainInfoBase.SK_SKONTOABZUG,
                SK_T = sysWebBuMainInfoBase.SK_T,
                SL_BU = sysWebBuMainInfoBase.SL_BU,
                SYS_DATUM_01 = sysWebBuMainInfoBase.SYS_DATUM_01,
                SYS_DATUM_02 = sysWebBuMainInfoBase.SYS_DATUM_02,
                SYS_DATUM_03 = sysWebBuMainInfoBase.SYS_DATUM_03,
                SYS_DATUM_04 = sysWebBuMainInfoBase.SYS_DATUM_04,
                SYS_DATUM_05 = sysWebBuMainInfoBase.SYS_DATUM_05,
                SYS_STRING_01 = sysWebBuMainInfoBase.SYS_STRING_01,
                SYS_STRING_02 = sysWebBuMainInfoBase.SYS_STRING_02,
                SYS_STRING_03 = sysWebBuMainInfoBase.SYS_STRING_03,
                SYS_STRING_04 = sysWebBuMainInfoBase.SYS_STRING_04,
                SYS_STRING_05 = sysWebBuMainInfoBase.SYS_STRING_05,
                SYS_STRING_06 = sysWebBuMainInfoBase.SYS_STRING_06,
                SYS_STRING_07 = sysWebBuMainInfoBase.SYS_STRING_07,
                SYS_STRING_08 = sysWebBuMainInfoBase.SYS_STRING_08,
                SYS_STRING_09 = sysWebBuMainInfoBase.SYS_STRING_09,
                SYS_STRING_10 = sysWebBuMainInfoBase.SYS_STRING_10,
                UKNR = sysWebBuMainInfoBase.UKNR,
                UST_ID = sysWebBuMainInfoBase.UST_ID,
                VERWENDUNGSZWECK = sysWebBuMainInfoBase.VERWENDUNGSZWECK,
                WKZ = sysWebBuMainInfoBase.WKZ,
                ZKZ = sysWebBuMainInfoBase.ZKZ
            };


        }

        /// <summary>
        /// Builds a record from the arguments, saves it with SaveToDB under sHEFT_ID, and returns
        /// it only if the save left no error. Otherwise it returns null. The optional SYS_STRING
        /// values default to "" and the SYS_DATUM values default to null, so callers can leave out
        /// the trailing free fields. The OdbcConnection comes before them because optional
        /// parameters must follow the required ones.
        /// </summary>
        public static SysWebMainInfoBase Create(string sHEFT_ID, string sWKZ, double dBRUTTO, double dNETTO, string sSH, string sBELEGFELD1, DateTime dtBELEGDATUM,
long lnKONTO, string sUST_ID, DateTime dtFAELLIGKEIT, string sSL_BU, long lnGKONTO, string sBUTEXT, string sKOST1, string sKOST2, string sKOSTMENGE,
string sBELEGFELD2, double dMWST, int iBELEGART, int iSA, int iBKZ, DateTime dtEING_DATUM, int iMW1, double dMWST_BETRAG_1, int iMW2, double dMWST_BETRAG_2,
string sKST, string sKTR, int iZKZ, int iN_T, double dSK_PERCENT, double dSK_SKONTOABZUG, int iSK_T, int iRA, string sBLZ, string sBANKKONTO,
string sVERWENDUNGSZWECK, DateTime dtSK_FRIST, string sAUFTR_NR_, string sKONTO_BEZ_, string sGKONTO_BEZ_, string sKOST_1_BEZ_, string sKOST_2_BEZ_, int iUKNR,
 OdbcConnection _OdbcCon, string sSYS_STRING_01 = "", string sSYS_STRING_02 = "", string sSYS_STRING_03 = "", string sSYS_STRING_04 = "", string sSYS_STRING_05 = "",
                string sSYS_STRING_06 = "", string sSYS_STRING_07 = "", string sSYS_STRING_08 = "", string sSYS_STRING_09 = "", string sSYS_STRING_10 = "", DateTime? dtSYS_DATUM_01 = null,
                DateTime? dtSYS_DATUM_02 = null, DateTime? dtSYS_DATUM_03 = null, DateTime? dtSYS_DATUM_04 = null, DateTime? dtSYS_DATUM_05 = null)
        {
            // Kept null so that a failure path before or after assignment still returns null.
            SysWebMainInfoBase info = null;
            // This call sits outside the try, so an exception while opening the connection reaches
            // the caller instead of being turned into a null return.
            CDbFunctions.OpenDatabaseConnectionIfClosed(_OdbcCon);
            try
            {


                info = new SysWebMainInfoBase();
                // A new ID is generated for every call. The delete-before-insert in SaveToDB
                // therefore finds no row to remove, and each Create adds a new row.
                info.ID = Guid.NewGuid().ToString("N");
                // HEFT_ID is set on the object as well as passed to SaveToDB separately. SaveToDB
                // writes the separate argument, so both must agree for the returned object to
                // match the stored row.
                info.HEFT_ID = sHEFT_ID;
                info.WKZ = sWKZ;
                info.BRUTTO = dBRUTTO;
                info.NETTO = dNETTO;
                // This SH value stays on the returned object, but SaveToDB does not store it. The
                // stored SH is worked out from BRUTTO, so the returned object and the row can
                // differ in SH.
                info.SH = sSH;
                info.BELEGFELD1 = sBELEGFELD1;
                info.BELEGDATUM = dtBELEGDATUM;
                info.KONTO = lnKONTO;
                info.UST_ID = sUST_ID;
                info.FAELLIGKEIT = dtFAELLIGKEIT;
                info.SL_BU = sSL_BU;
                info.GKONTO = lnGKONTO;
                info.BUTEXT = sBUTEXT;
                info.KOST1 = sKOST1;
                info.KOST2 = sKOST2;
                info.KOSTMENGE = sKOSTMENGE;
                info.BELEGFELD2 = sBELEGFELD2;
                info.MWST = dMWST;
                info.BELEGART = iBELEGART;
                info.SA = iSA;
                info.BKZ = iBKZ;
                info.EING_DATUM = dtEING_DATUM;
                info.MW1 = iMW1;
                info.MWST_BETRAG_1 = dMWST_BETRAG_1;
                info.MW2 = iMW2;
                info.MWST_BETRAG_2 = dMWST_BETRAG_2;
                info.KST = sKST;
                info.KTR = sKTR;
                info.ZKZ = iZKZ;
                info.N_T = iN_T;
                info.SK_PERCENT = dSK_PERCENT;
                info.SK_SKONTOABZUG = dSK_SKONTOABZUG;
                info.SK_T = iSK_T;
                info.RA = iRA;
                info.BLZ = sBLZ;
                info.BANKKONTO = sBANKKONTO;
                info.VERWENDUNGSZWECK = sVERWENDUNGSZWECK;
                info.SK_FRIST = dtSK_FRIST;
                info.AUFTR_NR_ = sAUFTR_NR_;
                info.KONTO_BEZ_ = sKONTO_BEZ_;
                info.GKONTO_BEZ_ = sGKONTO_BEZ_;
                info.KOST_1_BEZ_ = sKOST_1_BEZ_;
                info.KOST_2_BEZ_ = sKOST_2_BEZ_;
                // The object keeps UKNR as passed. If it is 0, SaveToDB writes -1 to the table,
                // and the returned object then differs from the stored row.
                info.UKNR = iUKNR;

                // The defaults are "", so unless a caller passes them, these fields are empty
                // strings rather than null. SaveToDB writes them as "" either way.
                info.SYS_STRING_01 = sSYS_STRING_01;
                info.SYS_STRING_02 = sSYS_STRING_02;
                info.SYS_STRING_03 = sSYS_STRING_03;
                info.SYS_STRING_04 = sSYS_STRING_04;
                info.SYS_STRING_05 = sSYS_STRING_05;
                info.SYS_STRING_06 = sSYS_STRING_06;
                info.SYS_STRING_07 = sSYS_STRING_07;
                info.SYS_STRING_08 = sSYS_STRING_08;
                info.SYS_STRING_09 = sSYS_STRING_09;
                info.SYS_STRING_10 = sSYS_STRING_10;
                // The SYS_DATUM values stay null on the object when left out. In the table they
                // become 01.01.1900, because SaveToDB uses that date for null.
                info.SYS_DATUM_01 = dtSYS_DATUM_01;
                info.SYS_DATUM_02 = dtSYS_DATUM_02;
                info.SYS_DATUM_03 = dtSYS_DATUM_03;
                info.SYS_DATUM_04 = dtSYS_DATUM_04;
                info.SYS_DATUM_05 = dtSYS_DATUM_05;




                // The save uses the same connection and runs in its own transaction inside
                // SaveToDB. Create does not start a transaction of its own.
                BoolResult res = SaveToDB(info, sHEFT_ID, _OdbcCon);
                // Success is judged only by Error being null. SaveToDB sets Error only in its
                // catch block, so any exception during delete, insert or commit leads to a null
                // return here.
                if (res.Error == null)
                    return info;
                else
                    return null;
            }
            catch (Exception)
            {
                // Any exception thrown while building or saving is swallowed. The caller gets null
                // with no error detail, the same as for a save that reported an error.
                return null;

            }
        }
        /// <summary>
        /// Replaces the WF_MAIN row whose ID equals WFMainInfo.ID. The replacement is a delete
        /// followed by an insert, both in one transaction. Null strings and null dates are given
        /// defaults so that no column receives a null parameter. The result is a BoolResult: it
        /// stays as constructed on success, and on failure it gets Result false and an Error
        /// holding the full exception text.
        /// </summary>
        public static BoolResult SaveToDB(SysWebMainInfoBase WFMainInfo, string sHEFT_ID, OdbcConnection _OdbcCon)
        {
            // The connection must be open before BeginTransaction, which the ODBC provider refuses
            // on a closed connection.
            CDbFunctions.OpenDatabaseConnectionIfClosed(_OdbcCon);
            // This is the success value that is returned when nothing throws. Only the catch block
            // changes it.
            BoolResult res = new BoolResult(true, string.Empty) ;
            // Declared outside the try so the catch block can tell whether the transaction was
            // started before rolling back.
            OdbcTransaction tx = null;

            try
            {
                // Any command run on this connection while the transaction is open must be given
                // tx. That is why both commands below receive it.
                tx = _OdbcCon.BeginTransaction();
               


                // Deleting any row with the same ID before the insert makes this a replace rather
                // than a duplicate insert. For a freshly generated ID the delete simply matches no
                // rows. Both statements share one transaction, so if the insert fails the delete
                // is rolled back and the old row is kept.
                OdbcCommand upd = new OdbcCommand("DELETE FROM WF_MAIN WHERE ID=?", _OdbcCon, tx);
                // The name given to AddWithValue plays no part in the match: ODBC binds each ?
                // marker by its position. This command has exactly one marker.
                upd.Parameters.AddWithValue("ID", WFMainInfo.ID);
                upd.ExecuteNonQuery();
                OdbcCommand cmd = new OdbcCommand(
                @"INSERT INTO WF_MAIN (
                    ID,
                    HEFT_ID, 
                    WKZ,
                    BRUTTO, 
                    NETTO, 
                    SH, 
                    BELEGFELD1, 
                    BELEGDATUM, 
                    KONTO, 
                    UST_ID, 
                    FAELLIGKEIT, 
                    SL_BU, 
                    GKONTO, 
                    BUTEXT, 
                    KOST1, 
                    KOST2, 
                    KOSTMENGE, 
                    BELEGFELD2, 
                    MWST, 
                    BELEGART, 
                    SA, 
                    BKZ, 
                    EING_DATUM, 
                    MW1, 
                    MWST_BETRAG_1, 
                    MW2, 
                    MWST_BETRAG_2, 
                    KST, 
                    KTR, 
                    ZKZ, 
                    N_T, 
                    SK_PERCENT, 
                    SK_SKONTOABZUG, 
                    SK_T, 
                    RA, 
                    BLZ, 
                    BANKKONTO, 
                    VERWENDUNGSZWECK,
                    SK_FRIST, 
                    AUFTR_NR_, 
                    KONTO_BEZ_, 
                    GKONTO_BEZ_, 
                    KOST_1_BEZ_, 
                    KOST_2_BEZ_, 
                    UKNR, 
                    SYS_STRING_01, 
                    SYS_STRING_02, 
                    SYS_STRING_03, 
                    SYS_STRING_04, 
                    SYS_STRING_05, 
                    SYS_STRING_06, 
                    SYS_STRING_07, 
                    SYS_STRING_08, 
                    SYS_STRING_09, 
                    SYS_STRING_10, 
                    SYS_DATUM_01, 
                    SYS_DATUM_02, 
                    SYS_DATUM_03, 
                    SYS_DATUM_04, 
                    SYS_DATUM_05 
                    ) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", _OdbcCon);
                // Joins the insert to the transaction, so the earlier delete and this insert
                // commit or roll back together.
                cmd.Transaction = tx;
                // From here, parameters must be added in the same order as the column list above,
                // because ODBC fills the ? markers by position. Inserting, removing or reordering
                // a column means changing both the list and these calls in step, or values land in
                // the wrong columns.
                cmd.Parameters.AddWithValue("ID", WFMainInfo.ID);
                // The value for HEFT_ID comes from the sHEFT_ID argument, not from
                // WFMainInfo.HEFT_ID. A caller saving a loaded record must pass its HEFT_ID here.
                cmd.Parameters.AddWithValue("HEFT_ID", sHEFT_ID);
                // String columns get "" in place of null, so the table never receives a null from
                // these fields. When read back, these come back as "" rather than null.
                cmd.Parameters.AddWithValue("WKZ", WFMainInfo.WKZ ?? "");
                cmd.Parameters.AddWithValue("BRUTTO", WFMainInfo.BRUTTO);
                cmd.Parameters.AddWithValue("NETTO", WFMainInfo.NETTO);
                // SH is derived from the sign of BRUTTO, and WFMainInfo.SH is ignored. For
                // example, BRUTTO 119.00 stores "S", BRUTTO -119.00 stores "H", and BRUTTO 0 also
                // stores "H" because the test is less than or equal to zero.
                cmd.Parameters.AddWithValue("SH", WFMainInfo.BRUTTO <= 0 ? "H" : "S");
                cmd.Parameters.AddWithValue("BELEGFELD1", WFMainInfo.BELEGFELD1 ?? "");
                // A null date is written as the DateTime parsed from "01.01.1900". The same
                // default is used for FAELLIGKEIT, EING_DATUM, SK_FRIST and the five SYS_DATUM
                // columns. The parse goes through Convert.ToDateTime, which applies the current
                // culture's date rules.
                cmd.Parameters.AddWithValue("BELEGDATUM", WFMainInfo.BELEGDATUM ?? Convert.ToDateTime("01.01.1900"));
                cmd.Parameters.AddWithValue("KONTO", WFMainInfo.KONTO);

                cmd.Parameters.AddWithValue("UST_ID", WFMainInfo.UST_ID ?? "");
                cmd.Parameters.AddWithValue("FAELLIGKEIT", WFMainInfo.FAELLIGKEIT ?? Convert.ToDateTime("01.01.1900"));
                cmd.Parameters.AddWithValue("SL_BU", WFMainInfo.SL_BU ?? "");
                cmd.Parameters.AddWithValue("GKONTO", WFMainInfo.GKONTO);

                cmd.Parameters.AddWithValue("BUTEXT", WFMainInfo.BUTEXT ?? "");
                cmd.Parameters.AddWithValue("KOST1", WFMainInfo.KOST1 ?? "");
                cmd.Parameters.AddWithValue("KOST2", WFMainInfo.KOST2 ?? "");
                cmd.Parameters.AddWithValue("KOSTMENGE", WFMainInfo.KOSTMENGE ?? "");
                cmd.Parameters.AddWithValue("BELEGFELD2", WFMainInfo.BELEGFELD2 ?? "");
                cmd.Parameters.AddWithValue("MWST", WFMainInfo.MWST);
                cmd.Parameters.AddWithValue("BELEGART", WFMainInfo.BELEGART);
                cmd.Parameters.AddWithValue("SA", WFMainInfo.SA);
                cmd.Parameters.AddWithValue("BKZ", WFMainInfo.BKZ);
                cmd.Parameters.AddWithValue("EING_DATUM", WFMainInfo.EING_DATUM ?? Convert.ToDateTime("01.01.1900"));
                cmd.Parameters.AddWithValue("MW1", WFMainInfo.MW1);
                cmd.Parameters.AddWithValue("MWST_BETRAG_1", WFMainInfo.MWST_BETRAG_1);
                cmd.Parameters.AddWithValue("MW2", WFMainInfo.MW2);
                cmd.Parameters.AddWithValue("MWST_BETRAG_2", WFMainInfo.MWST_BETRAG_2);

                cmd.Parameters.AddWithValue("KST", WFMainInfo.KST ?? "");
                cmd.Parameters.AddWithValue("KTR", WFMainInfo.KTR ?? "");
                cmd.Parameters.AddWithValue("ZKZ", WFMainInfo.ZKZ);
                cmd.Parameters.AddWithValue("N_T", WFMainInfo.N_T);
                cmd.Parameters.AddWithValue("SK_PERCENT", WFMainInfo.SK_PERCENT);
                cmd.Parameters.AddWithValue("SK_SKONTOABZUG", WFMainInfo.SK_SKONTOABZUG);
                cmd.Parameters.AddWithValue("SK_T", WFMainInfo.SK_T);
                cmd.Parameters.AddWithValue("RA", WFMainInfo.RA);
                cmd.Parameters.AddWithValue("BLZ", WFMainInfo.BLZ ?? "");
                cmd.Parameters.AddWithValue("BANKKONTO", WFMainInfo.BANKKONTO ?? "");
                cmd.Parameters.AddWithValue("VERWENDUNGSZWECK", WFMainInfo.VERWENDUNGSZWECK ?? "");
                cmd.Parameters.AddWithValue("SK_FRIST", WFMainInfo.SK_FRIST ?? Convert.ToDateTime("01.01.1900"));
                cmd.Parameters.AddWithValue("AUFTR_NR_", WFMainInfo.AUFTR_NR_ ?? "");
                cmd.Parameters.AddWithValue("KONTO_BEZ_", WFMainInfo.KONTO_BEZ_ ?? "");
                cmd.Parameters.AddWithValue("GKONTO_BEZ_", WFMainInfo.GKONTO_BEZ_ ?? "");
                cmd.Parameters.AddWithValue("KOST_1_BEZ_", WFMainInfo.KOST_1_BEZ_ ?? "");
                cmd.Parameters.AddWithValue("KOST_2_BEZ_", WFMainInfo.KOST_2_BEZ_ ?? "");
                // Zero is written as -1 and any other value as it is. For example, UKNR 0 is
                // stored as -1, UKNR 42 as 42, and UKNR -1 also as -1, so after a save 0 and -1
                // can no longer be told apart.
                cmd.Parameters.AddWithValue("UKNR", WFMainInfo.UKNR == 0 ? -1 : WFMainInfo.UKNR);
                cmd.Parameters.AddWithValue("SYS_STRING_01", WFMainInfo.SYS_STRING_01 ?? "");
                cmd.Parameters.AddWithValue("SYS_STRING_02", WFMainInfo.SYS_STRING_02 ?? "");
                cmd.Parameters.AddWithValue("SYS_STRING_03", WFMainInfo.SYS_STRING_03 ?? "");
                cmd.Parameters.AddWithValue("SYS_STRING_04", WFMainInfo.SYS_STRING_04 ?? "");
                cmd.Parameters.AddWithValue("SYS_STRING_05", WFMainInfo.SYS_STRING_05 ?? "");
                cmd.Parameters.AddWithValue("SYS_STRING_06", WFMainInfo.SYS_STRING_06 ?? "");
                cmd.Parameters.AddWithValue("SYS_STRING_07", WFMainInfo.SYS_STRING_07 ?? "");
                cmd.Parameters.AddWithValue("SYS_STRING_08", WFMainInfo.SYS_STRING_08 ?? "");
                cmd.Parameters.AddWithValue("SYS_STRING_09", WFMainInfo.SYS_STRING_09 ?? "");
                cmd.Parameters.AddWithValue("SYS_STRING_10", WFMainInfo.SYS_STRING_10 ?? "");
                // SYS_DATUM values are also written with the 01.01.1900 default. As a result, a
                // record saved here never has DBNull in these columns, even though the readers
                // check for it.
                cmd.Parameters.AddWithValue("SYS_DATUM_01", WFMainInfo.SYS_DATUM_01 ?? Convert.ToDateTime("01.01.1900"));
                cmd.Parameters.AddWithValue("SYS_DATUM_02", WFMainInfo.SYS_DATUM_02 ?? Convert.ToDateTime("01.01.1900"));
                cmd.Parameters.AddWithValue("SYS_DATUM_03", WFMainInfo.SYS_DATUM_03 ?? Convert.ToDateTime("01.01.1900"));
                cmd.Parameters.AddWithValue("SYS_DATUM_04", WFMainInfo.SYS_DATUM_04 ?? Convert.ToDateTime("01.01.1900"));
                cmd.Parameters.AddWithValue("SYS_DATUM_05", WFMainInfo.SYS_DATUM_05 ?? Convert.ToDateTime("01.01.1900"));

                // If this insert throws, for example on a key or type conflict, control goes to
                // the catch block before Commit. The delete above is then rolled back with it.
                cmd.ExecuteNonQuery();
                // Both the delete and the insert take effect only at this point. Until then other
                // connections do not see the replacement, depending on the database's isolation
                // level.
                tx.Commit();

                

            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is kept in the error rather
                // than just the message.
                res.Error = new CManageError(ex.ToString());
                res.Result = false;
                if (tx != null)
                {
                    // The rollback is wrapped in its own try so that a failure while rolling back,
                    // for example on a broken connection, cannot replace the error already
                    // recorded.
                    try { tx.Rollback(); } catch (Exception) { }
                }
            }
            // Returned from both paths. The method itself never throws for failures inside the
            // try, though the earlier call that opens the connection can.
            return res;
        }
        /// <summary>
        /// Loads the WF_MAIN row with the given ID, or returns null if none matches. Exceptions
        /// from the query or from field conversion reach the caller.
        /// </summary>
        public static SysWebMainInfoBase GetById(string sWFMAin_ID, OdbcConnection con)
        {
            SysWebMainInfoBase info = null;
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            // HEFT_ID is not in this column list, so the returned object never has HEFT_ID set
            // from the table. Use GetByDocId when HEFT_ID is needed.
            OdbcCommand cmd = new OdbcCommand(@"SELECT
                    ID,
                    WKZ,
                    BRUTTO, 
                    NETTO, 
                    SH, 
                    BELEGFELD1, 
                    BELEGDATUM, 
                    KONTO, 
                    UST_ID, 
                    FAELLIGKEIT, 
                    SL_BU, 
                    GKONTO, 
                    BUTEXT, 
                    KOST1, 
                    KOST2, 
                    KOSTMENGE, 
                    BELEGFELD2, 
                    MWST, 
                    BELEGART, 
                    SA, 
                    BKZ, 
                    EING_DATUM, 
                    MW1, 
                    MWST_BETRAG_1, 
                    MW2, 
                    MWST_BETRAG_2, 
                    KST, 
                    KTR, 
                    ZKZ, 
                    N_T, 
                    SK_PERCENT, 
                    SK_SKONTOABZUG, 
                    SK_T, 
                    RA, 
                    BLZ, 
                    BANKKONTO, 
                    VERWENDUNGSZWECK,
                    SK_FRIST, 
                    AUFTR_NR_, 
                    KONTO_BEZ_, 
                    GKONTO_BEZ_, 
                    KOST_1_BEZ_, 
                    KOST_2_BEZ_, 
                    UKNR, 
                    SYS_STRING_01, 
                    SYS_STRING_02, 
                    SYS_STRING_03, 
                    SYS_STRING_04, 
                    SYS_STRING_05, 
                    SYS_STRING_06, 
                    SYS_STRING_07, 
                    SYS_STRING_08, 
                    SYS_STRING_09, 
                    SYS_STRING_10, 
                    SYS_DATUM_01, 
                    SYS_DATUM_02, 
                    SYS_DATUM_03, 
                    SYS_DATUM_04, 
                    SYS_DATUM_05 
                    FROM WF_MAIN WHERE ID=?", con);

            // The empty parameter name is enough, because ODBC binds the single ? by its position.
            cmd.Parameters.AddWithValue("", sWFMAin_ID);

            try
            {
                // The reader is disposed when the block ends, even if a cast inside throws, which
                // frees the connection for the next command.
                using (OdbcDataReader dr = cmd.ExecuteReader())
                {
                    // Each matching row creates a new object over the previous one. With no row
                    // the result stays null, and with several rows sharing an ID the last one read
                    // is returned.
                    while (dr.Read())
                    {
                        // The direct casts unbox the column values. They throw
                        // InvalidCastException if the provider returns DBNull or a different CLR
                        // type, for example decimal for a column cast to double, or int for one
                        // cast to long. Only the five SYS_DATUM fields are checked for DBNull. The
                        // other dates and all numbers must be non-null in the row.
                        info = new SysWebMainInfoBase
                        {
                            ID = dr["ID"].ToString(),
                            WKZ = dr["WKZ"].ToString(),
                            BRUTTO = (double)dr["BRUTTO"],
                            NETTO = (double)dr["NETTO"],
                            SH = dr["SH"].ToString(),
                            BELEGFELD1 = dr["BELEGFELD1"].ToString(),
                            BELEGDATUM = (DateTime?)dr["BELEGDATUM"],
                            KONTO = (long)dr["KONTO"],
                            UST_ID = dr["UST_ID"].ToString(),
                            FAELLIGKEIT = (DateTime?)dr["FAELLIGKEIT"],
                            SL_BU = dr["SL_BU"].ToString(),
                            GKONTO = (long)dr["GKONTO"],
                            BUTEXT = dr["BUTEXT"].ToString(),
                            KOST1 = dr["KOST1"].ToString(),
                            KOST2 = dr["KOST2"].ToString(),
                            KOSTMENGE = dr["KOSTMENGE"].ToString(),
                            BELEGFELD2 = dr["BELEGFELD2"].ToString(),
                            MWST = (double)dr["MWST"],
                            BELEGART = (int)dr["BELEGART"],
                            SA = (int)dr["SA"],
                            BKZ = (int)dr["BKZ"],
                            EING_DATUM = (DateTime?)dr["EING_DATUM"],
                            MW1 = (int)dr["MW1"],
                            MWST_BETRAG_1 = (double)dr["MWST_BETRAG_1"],
                            MW2 = (int)dr["MW2"],
                            MWST_BETRAG_2 = (double)dr["MWST_BETRAG_2"],
                            KST = dr["KST"].ToString(),
                            KTR = dr["KTR"].ToString(),
                            ZKZ = (int)dr["ZKZ"],
                            N_T = (int)dr["N_T"],
                            SK_PERCENT = (double)dr["SK_PERCENT"],
                            SK_SKONTOABZUG = (double)dr["SK_SKONTOABZUG"],
                            SK_T = (int)dr["SK_T"],
                            RA = (int)dr["RA"],
                            BLZ = dr["BLZ"].ToString(),
                            BANKKONTO = dr["BANKKONTO"].ToString(),
                            VERWENDUNGSZWECK = dr["VERWENDUNGSZWECK"].ToString(),
                            SK_FRIST = (DateTime?)dr["SK_FRIST"],
                            AUFTR_NR_ = dr["AUFTR_NR_"].ToString(),
                            KONTO_BEZ_ = dr["KONTO_BEZ_"].ToString(),
                            GKONTO_BEZ_ = dr["GKONTO_BEZ_"].ToString(),
                            KOST_1_BEZ_ = dr["KOST_1_BEZ_"].ToString(),
                            KOST_2_BEZ_ = dr["KOST_2_BEZ_"].ToString(),
                            UKNR = (int)dr["UKNR"],
                            SYS_STRING_01 = dr["SYS_STRING_01"].ToString(),
                            SYS_STRING_02 = dr["SYS_STRING_02"].ToString(),
                            SYS_STRING_03 = dr["SYS_STRING_03"].ToString(),
                            SYS_STRING_04 = dr["SYS_STRING_04"].ToString(),
                            SYS_STRING_05 = dr["SYS_STRING_05"].ToString(),
                            SYS_STRING_06 = dr["SYS_STRING_06"].ToString(),
                            SYS_STRING_07 = dr["SYS_STRING_07"].ToString(),
                            SYS_STRING_08 = dr["SYS_STRING_08"].ToString(),
                            SYS_STRING_09 = dr["SYS_STRING_09"].ToString(),
                            SYS_STRING_10 = dr["SYS_STRING_10"].ToString(),
                            SYS_DATUM_01 = Convert.IsDBNull(dr["SYS_DATUM_01"]) ? (DateTime?)null : (DateTime?)dr["SYS_DATUM_01"],
                            SYS_DATUM_02 = Convert.IsDBNull(dr["SYS_DATUM_02"]) ? (DateTime?)null : (DateTime?)dr["SYS_DATUM_02"],
                            SYS_DATUM_03 = Convert.IsDBNull(dr["SYS_DATUM_03"]) ? (DateTime?)null : (DateTime?)dr["SYS_DATUM_03"],
                            SYS_DATUM_04 = Convert.IsDBNull(dr["SYS_DATUM_04"]) ? (DateTime?)null : (DateTime?)dr["SYS_DATUM_04"],
                            SYS_DATUM_05 = Convert.IsDBNull(dr["SYS_DATUM_05"]) ? (DateTime?)null : (DateTime?)dr["SYS_DATUM_05"]
                        };
                        
                      
                    }


                }

                // null here means no row matched the ID.
                return info;
            }
            catch
            {
                // A bare throw rethrows the original exception with its stack trace, so the
                // try/catch passes errors on to the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Looks up the record by HEFT_ID instead of ID, and unlike GetById it also fills HEFT_ID.
        /// The table can hold several rows with the same HEFT_ID, since Create inserts a new ID
        /// each time, but this method returns only one of them.
        /// </summary>
        public static SysWebMainInfoBase GetByDocId(string sDocID, OdbcConnection con)
        {
            SysWebMainInfoBase info = null;
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            // The column list matches the insert in SaveToDB one for one, including HEFT_ID.
            OdbcCommand cmd = new OdbcCommand(@"SELECT
                    ID,
                    HEFT_ID,
                    WKZ,
                    BRUTTO, 
                    NETTO, 
                    SH, 
                    BELEGFELD1, 
                    BELEGDATUM, 
                    KONTO, 
                    UST_ID, 
                    FAELLIGKEIT, 
                    SL_BU, 
                    GKONTO, 
                    BUTEXT, 
                    KOST1, 
                    KOST2, 
                    KOSTMENGE, 
                    BELEGFELD2, 
                    MWST, 
                    BELEGART, 
                    SA, 
                    BKZ, 
                    EING_DATUM, 
                    MW1, 
                    MWST_BETRAG_1, 
                    MW2, 
                    MWST_BETRAG_2, 
                    KST, 
                    KTR, 
                    ZKZ, 
                    N_T, 
                    SK_PERCENT, 
                    SK_SKONTOABZUG, 
                    SK_T, 
                    RA, 
                    BLZ, 
                    BANKKONTO, 
                    VERWENDUNGSZWECK,
                    SK_FRIST, 
                    AUFTR_NR_, 
                    KONTO_BEZ_, 
                    GKONTO_BEZ_, 
                    KOST_1_BEZ_, 
                    KOST_2_BEZ_, 
                    UKNR, 
                    SYS_STRING_01, 
                    SYS_STRING_02, 
                    SYS_STRING_03, 
                    SYS_STRING_04, 
                    SYS_STRING_05, 
                    SYS_STRING_06, 
                    SYS_STRING_07, 
                    SYS_STRING_08, 
                    SYS_STRING_09, 
                    SYS_STRING_10, 
                    SYS_DATUM_01, 
                    SYS_DATUM_02, 
                    SYS_DATUM_03, 
                    SYS_DATUM_04, 
                    SYS_DATUM_05 
                    FROM WF_MAIN WHERE HEFT_ID=?", con);

            // Binds sDocID to the single HEFT_ID marker by position.
            cmd.Parameters.AddWithValue("", sDocID);

            try
            {
                using (OdbcDataReader dr = cmd.ExecuteReader())
                {
                    // When several rows share the HEFT_ID, the loop keeps overwriting info and
                    // returns the last row read. The query has no ORDER BY, so which row comes
                    // last depends on the database.
                    while (dr.Read())
                    {
                        // A fresh object per row, so no field from an earlier row carries over
                        // into the returned one.
                        info = new SysWebMainInfoBase();

                        info.ID = dr["ID"].ToString();
                        info.HEFT_ID = dr["HEFT_ID"].ToString();
                        info.WKZ = dr["WKZ"].ToString();
                        info.BRUTTO = (double)dr["BRUTTO"];
                        info.NETTO = (double)dr["NETTO"];
                        info.SH = dr["SH"].ToString();
                        info.BELEGFELD1 = dr["BELEGFELD1"].ToString();
                        // As in GetById, this unboxing throws InvalidCastException if BELEGDATUM
                        // is DBNull. Rows written by SaveToDB always have a date here, because of
                        // the 01.01.1900 default.
                        info.BELEGDATUM = (DateTime?)dr["BELEGDATUM"];
                        info.KONTO = (long)dr["KONTO"];
                        info.UST_ID = dr["UST_ID"].ToString();
                        info.FAELLIGKEIT = (DateTime?)dr["FAELLIGKEIT"];
                        info.SL_BU = dr["SL_BU"].ToString();
                        info.GKONTO = (long)dr["GKONTO"];
                        info.BUTEXT = dr["BUTEXT"].ToString();
                        info.KOST1 = dr["KOST1"].ToString();
                        info.KOST2 = dr["KOST2"].ToString();
                        info.KOSTMENGE = dr["KOSTMENGE"].ToString();
                        info.BELEGFELD2 = dr["BELEGFELD2"].ToString();
                        info.MWST = (double)dr["MWST"];
                        info.BELEGART = (int)dr["BELEGART"];
                        info.SA = (int)dr["SA"];
                        info.BKZ = (int)dr["BKZ"];
                        info.EING_DATUM = (DateTime?)dr["EING_DATUM"];
                        info.MW1 = (int)dr["MW1"];
                        info.MWST_BETRAG_1 = (double)dr["MWST_BETRAG_1"];
                        info.MW2 = (int)dr["MW2"];
                        info.MWST_BETRAG_2 = (double)dr["MWST_BETRAG_2"];
                        info.KST = dr["KST"].ToString();
                        info.KTR = dr["KTR"].ToString();
                        info.ZKZ = (int)dr["ZKZ"];
                        info.N_T = (int)dr["N_T"];
                        info.SK_PERCENT = (double)dr["SK_PERCENT"];
                        info.SK_SKONTOABZUG = (double)dr["SK_SKONTOABZUG"];
                        info.SK_T = (int)dr["SK_T"];
                        info.RA = (int)dr["RA"];
                        info.BLZ = dr["BLZ"].ToString();
                        info.BANKKONTO = dr["BANKKONTO"].ToString();
                        info.VERWENDUNGSZWECK = dr["VERWENDUNGSZWECK"].ToString();
                        info.SK_FRIST = (DateTime?)dr["SK_FRIST"];
                        info.AUFTR_NR_ = dr["AUFTR_NR_"].ToString();
                        info.KONTO_BEZ_ = dr["KONTO_BEZ_"].ToString();
                        info.GKONTO_BEZ_ = dr["GKONTO_BEZ_"].ToString();
                        info.KOST_1_BEZ_ = dr["KOST_1_BEZ_"].ToString();
                        info.KOST_2_BEZ_ = dr["KOST_2_BEZ_"].ToString();
                        info.UKNR = (int)dr["UKNR"];
                        info.SYS_STRING_01 = dr["SYS_STRING_01"].ToString();
                        info.SYS_STRING_02 = dr["SYS_STRING_02"].ToString();
                        info.SYS_STRING_03 = dr["SYS_STRING_03"].ToString();
                        info.SYS_STRING_04 = dr["SYS_STRING_04"].ToString();
                        info.SYS_STRING_05 = dr["SYS_STRING_05"].ToString();
                        info.SYS_STRING_06 = dr["SYS_STRING_06"].ToString();
                        info.SYS_STRING_07 = dr["SYS_STRING_07"].ToString();
                        info.SYS_STRING_08 = dr["SYS_STRING_08"].ToString();
                        info.SYS_STRING_09 = dr["SYS_STRING_09"].ToString();
                        info.SYS_STRING_10 = dr["SYS_STRING_10"].ToString();
                        // These columns are the only ones checked for DBNull. A row written by
                        // SaveToDB with a null date holds 01.01.1900 here, so the value read back
                        // is that date, not null.
                        info.SYS_DATUM_01 = Convert.IsDBNull(dr["SYS_DATUM_01"]) ? (DateTime?)null : (DateTime?)dr["SYS_DATUM_01"];
                        info.SYS_DATUM_02 = Convert.IsDBNull(dr["SYS_DATUM_02"]) ? (DateTime?)null : (DateTime?)dr["SYS_DATUM_02"];
                        info.SYS_DATUM_03 = Convert.IsDBNull(dr["SYS_DATUM_03"]) ? (DateTime?)null : (DateTime?)dr["SYS_DATUM_03"];
                        info.SYS_DATUM_04 = Convert.IsDBNull(dr["SYS_DATUM_04"]) ? (DateTime?)null : (DateTime?)dr["SYS_DATUM_04"];
                        info.SYS_DATUM_05 = Convert.IsDBNull(dr["SYS_DATUM_05"]) ? (DateTime?)null : (DateTime?)dr["SYS_DATUM_05"];
                    }
                }

                // null means no row has this HEFT_ID.
                return info;
            }
            catch
            {
                // Rethrows unchanged, as in GetById.
                throw;
            }
        }

        /// <summary>
        /// Deletes the WF_MAIN row with this ID outside any transaction. Result is true when at
        /// least one row was removed. When none matched, Result is false and a fixed error message
        /// is set. Exceptions from opening the connection or running the command are not caught and
        /// reach the caller.
        /// </summary>
        public static BoolResult DeleteById(string sWfMainId, OdbcConnection con)
        {
            BoolResult result = new BoolResult();
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            // The command text is set right after construction, and the ID is bound to its single
            // ? marker by position.
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "delete from WF_MAIN where ID=?";
            cmd.Parameters.AddWithValue("", sWfMainId);
            // ExecuteNonQuery returns the number of rows affected. An ID that is not in the table
            // counts as a failure here rather than a no-op.
            if (cmd.ExecuteNonQuery() == 0)
            {
                result.Result = false;
                // The error text is fixed and does not include the ID, so callers that need to
                // know which record failed must track the ID themselves.
                result.Error = new CManageError("Fehler beim Löschen der Workflow MainIndex Daten. (Feld 101)");
            }
            else
                result.Result = true;
            // On success the object is returned from the parameterless constructor with only
            // Result set. Whatever Error that constructor leaves is returned unchanged.
            return result;
        }


    }
}
