/*
 * Stores and reads archived payment proposal records in the SYS_ZV_ARC table over an ODBC
 * connection. ZVInfo holds one proposal's fields, and ZV_ARCInfo adds the ARCHIVID key. ZV_ARC's
 * static methods insert such a record, load one by ARCHIVID, load all for a
 * MANDNR/KANZLEI/BETRIEBNR/FIBU combination, and delete by ARCHIVID. Each method opens the passed
 * connection itself when needed, so callers need no order of calls, but they do own the
 * connection. Failures come back as a CManageError, an error string, a BoolResult or null,
 * depending on the method, rather than as a single convention.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Odbc;

namespace UAManagement.Fibu
{
    /// <summary>
    /// Plain data holder for one payment proposal, used both as the source for ZV_ARCInfo's copy
    /// constructor and as its base class; it does no database work itself.
    /// </summary>
    public class ZVInfo : IManageInfo
    {
        #region Variable Initialize
        /// <summary>
        /// Backing fields for the four date properties whose getters turn DateTime.MinValue into
        /// null; the other date, BELEGDATUM, is an auto property and keeps MinValue as it is.
        /// </summary>
        private DateTime? _BEZAHLT_AM = null;
        private DateTime? _FAELLIGKEIT = null;
        private DateTime? _ZAHLBAR_AM = null;
        private DateTime? _SKONTO_BIS = null;
        /// <summary>
        /// Not copied by the ZV_ARCInfo copy constructor and not stored by ZV_ARC.Create; ZV_ARC
        /// sets it only to report a failed insert or connection.
        /// </summary>
        private CManageError _Error = null;
        #endregion

        public String ID { get; set; } 
        public Int32 MANDNR { get; set; }
        public Int32 KANZLEI { get; set; }
        public Int32 BETRIEBNR { get; set; }
        public Int32 FIBU { get; set; }
        public String HEFT_ID { get; set; }
        public DateTime? BEZAHLT_AM
        {
            get
            {
                // DateTime.MinValue acts as "no date", so a value set to MinValue reads back as
                // null; e.g. after BEZAHLT_AM = DateTime.MinValue, BEZAHLT_AM.HasValue is false.
                if (_BEZAHLT_AM.HasValue && _BEZAHLT_AM == DateTime.MinValue)
                {
                    return null;
                }
                return _BEZAHLT_AM;
            }
            set { _BEZAHLT_AM = value; }
        }
        public DateTime? FAELLIGKEIT
        {
            get
            {
                if (_FAELLIGKEIT.HasValue && _FAELLIGKEIT == DateTime.MinValue)
                {
                    return null;
                }
                return _FAELLIGKEIT;
            }
            set { _FAELLIGKEIT = value; }
        }
        public DateTime? ZAHLBAR_AM 
        {
            get
            {
                if (_ZAHLBAR_AM.HasValue && _ZAHLBAR_AM == DateTime.MinValue)
                {
                    return null;
                }
                return _ZAHLBAR_AM;
            }
            set { _ZAHLBAR_AM = value; }
        }
        public Nullable<long> KREDITOR_NR { get; set; }
        public String ZAHLER_KONTOINHABER { get; set; }
        public String ZAHLER_STRASSE { get; set; }
        public String ZAHLER_IBAN { get; set; }
        public String ZAHLER_BIC { get; set; }
        public String ZAHLER_ORT { get; set; }
        /// <summary>
        /// Unlike the four dates above, a MinValue stored here is returned unchanged, which is why
        /// ZV_ARC.Create tests it against MinValue explicitly before writing.
        /// </summary>
        public DateTime? BELEGDATUM { get; set; }
        public String BELEGNR1 { get; set; }
        public String BELEGNR2 { get; set; }
        public Decimal RECHNUNGSBETRAG { get; set; }
        public Decimal ZAHLUNGSBETRAG { get; set; }
        public Decimal RESTBETRAG { get; set; }
        public Decimal SKONTO_BETRAG { get; set; }
        public Decimal SKONTO_PRZ { get; set; }
        public DateTime? SKONTO_BIS 
        {
            get
            {
                if (_SKONTO_BIS.HasValue && _SKONTO_BIS == DateTime.MinValue)
                {
                    return null;
                }
                return _SKONTO_BIS;
            }
            set { _SKONTO_BIS = value; }
        }
        public String TEXT { get; set; }
        public String TEXT2 { get; set; }
        public String EMPFAENGER_NAME { get; set; }
        public String EMPFAENGER_BIC { get; set; }
        public String EMPFAENGER_IBAN { get; set; }
        public Int32 SEPA_STATE { get; set; }
        public Int32 ERR_STATE { get; set; }
        public String ERR_MSG { get; set; }
        /// <summary>
        /// Set by ZV_ARC when an operation fails; callers of Create and GetByID must check it
        /// because those methods still return the object.
        /// </summary>
        public CManageError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }
    }

    /// <summary>
    /// Static data access for SYS_ZV_ARC; every method takes the OdbcConnection from the caller,
    /// opens it if closed and leaves it open afterwards.
    /// </summary>
    public class ZV_ARC
    {

        /// <summary>
        /// Inserts info as a new row unless its ARCHIVID already exists. Returns null when the
        /// duplicate check stops the insert, and otherwise returns the same info object, with a
        /// generated ID if it had none and with Error set if anything threw.
        /// </summary>
        public static ZV_ARCInfo Create(ZV_ARCInfo info, OdbcConnection con)
        {
            OdbcCommand cmd = null;
            // ODBC uses positional ? placeholders, so each parameter is matched by the order of
            // AddWithValue calls, not by name.
            String sqlstr = "select COUNT(*) FROM SYS_ZV_ARC WHERE ARCHIVID = ?";
            try
            {
                // Opens any connection that is not Open; an exception here is caught below and
                // reported through info.Error.
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                // The duplicate check runs only when ARCHIVID is non-empty; with null or "" the
                // insert proceeds directly.
                if (!String.IsNullOrEmpty(info.ARCHIVID))
                {
                    cmd = new OdbcCommand(sqlstr, con);
                    cmd.Parameters.AddWithValue("", info.ARCHIVID);
                    Object oTest = cmd.ExecuteScalar();
                    Int32 nTest = -1;
                    // No insert happens and null is returned when the scalar is missing, is not an
                    // integer, or equals 1, so a caller cannot tell this case from a connection
                    // failure without checking for null first.
                    if (oTest == null || !Int32.TryParse(oTest.ToString(), out nTest) || nTest == 1)
                    {
                        return null;
                    }
                }


                // 33 columns; the parameter calls below add exactly 33 values in this same column
                // order, so adding, removing or reordering a column means changing both lists
                // together.
                sqlstr = @"INSERT INTO SYS_ZV_ARC (ID,
MANDNR,
KANZLEI,
BETRIEBNR,
FIBU,
HEFT_ID,
ARCHIVID,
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
SEPA_STATE,
ERR_MSG,
ERR_STATE
)
VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";

                // A new command replaces the duplicate-check command; the parameters from that
                // first query are not carried over.
                cmd = new OdbcCommand(sqlstr, con);
                // A missing ID gets a GUID formatted as 32 hexadecimal digits without dashes,
                // upper-cased, and it is written back into info so the caller sees the stored key.
                if (String.IsNullOrEmpty(info.ID))
                {
                    info.ID = Guid.NewGuid().ToString("N").ToUpper();
                }
                cmd.Parameters.AddWithValue("", info.ID);
                cmd.Parameters.AddWithValue("", info.MANDNR);
                cmd.Parameters.AddWithValue("", info.KANZLEI);
                cmd.Parameters.AddWithValue("", info.BETRIEBNR);
                cmd.Parameters.AddWithValue("", info.FIBU);
                cmd.Parameters.AddWithValue("", info.HEFT_ID);
                cmd.Parameters.AddWithValue("",info.ARCHIVID);
                // Null or MinValue dates are written as DBNull; for the three ZVInfo dates with
                // MinValue mapping, the getter already returns null, so the MinValue test only
                // matters for BELEGDATUM.
                if (info.BEZAHLT_AM.HasValue && info.BEZAHLT_AM != DateTime.MinValue)
                {
                    cmd.Parameters.AddWithValue("", info.BEZAHLT_AM);
                }
                else
                {
                    cmd.Parameters.AddWithValue("", DBNull.Value);
                }
                if (info.FAELLIGKEIT.HasValue && info.FAELLIGKEIT != DateTime.MinValue)
                {
                    cmd.Parameters.AddWithValue("", info.FAELLIGKEIT);
                }
                else
                {
                    cmd.Parameters.AddWithValue("", DBNull.Value);
                }
                if (info.ZAHLBAR_AM.HasValue && info.ZAHLBAR_AM != DateTime.MinValue)
                {
                    cmd.Parameters.AddWithValue("", info.ZAHLBAR_AM);
                }
                else
                {
                    cmd.Parameters.AddWithValue("", DBNull.Value);
                }
                // A null KREDITOR_NR is sent as DBNull rather than a boxed null.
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
                if (info.BELEGDATUM.HasValue && info.BELEGDATUM != DateTime.MinValue)
                {
                    cmd.Parameters.AddWithValue("", info.BELEGDATUM);
                }
                else
                {
                    cmd.Parameters.AddWithValue("", DBNull.Value);
                }
                cmd.Parameters.AddWithValue("", info.BELEGNR1);
                cmd.Parameters.AddWithValue("", info.BELEGNR2);
                cmd.Parameters.AddWithValue("", info.RECHNUNGSBETRAG);
                cmd.Parameters.AddWithValue("", info.ZAHLUNGSBETRAG);
                cmd.Parameters.AddWithValue("", info.RESTBETRAG);
                cmd.Parameters.AddWithValue("", info.SKONTO_BETRAG);
                cmd.Parameters.AddWithValue("", info.SKONTO_PRZ);
                if (info.SKONTO_BIS.HasValue && info.SKONTO_BIS != DateTime.MinValue)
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
                cmd.Parameters.AddWithValue("", info.SEPA_STATE);
                // Only ERR_MSG is converted from null to DBNull; the other string fields are
                // passed as they are.
                if (info.ERR_MSG == null)
                {
                    cmd.Parameters.AddWithValue("", DBNull.Value);
                }
                else
                {
                    cmd.Parameters.AddWithValue("", info.ERR_MSG);
                }
                cmd.Parameters.AddWithValue("", info.ERR_STATE);
                // The affected row count is ignored; success is signalled only by the absence of
                // an exception.
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                // Any exception, including one from opening the connection or from the duplicate
                // check, ends up here; the message is German text meant for display, and info is
                // still returned.
                info.Error = new CManageError("Fehler beim hinzufügen des Zahlungsvorschlags (ARC) in die Datenbank."); 
            }
            return info;
        }


        /// <summary>
        /// Loads the first row whose ARCHIVID matches, or returns null when none matches. A
        /// connection failure returns an otherwise empty ZV_ARCInfo carrying only Error, while
        /// query or cast exceptions propagate to the caller.
        /// </summary>
        public static ZV_ARCInfo GetByID(String sArchivId, OdbcConnection con)
        {
            ZV_ARCInfo retVal = null;
            // CheckCon opens a closed connection and reports only failures to open it.
            CManageError pErr = CheckCon(con);
            if (pErr != null)
            {
                retVal = new ZV_ARCInfo();
                retVal.Error = pErr;
                return retVal;
            }
            String sql = "select * from SYS_ZV_ARC where ARCHIVID=?";
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("", sArchivId);
            // The reader is disposed by the using block, while the command is not.
            using (OdbcDataReader odr = cmd.ExecuteReader())
            {
                // Only the first matching row is read; if several rows share this ARCHIVID, the
                // rest are ignored.
                if (odr.Read())
                {
                    retVal = new ZV_ARCInfo();
                    retVal.ID = odr["ID"].ToString();
                    // Direct casts require the driver to return a non-null Int32 for these
                    // columns; a DBNull or other numeric type throws InvalidCastException, which
                    // is not caught here.
                    retVal.MANDNR = (Int32)odr["MANDNR"];
                    retVal.KANZLEI = (Int32)odr["KANZLEI"];
                    retVal.BETRIEBNR = (Int32)odr["BETRIEBNR"];
                    retVal.FIBU = (Int32)odr["FIBU"];
                    retVal.HEFT_ID = odr["HEFT_ID"].ToString();
                    retVal.ARCHIVID = odr["ARCHIVID"].ToString();
                    // The 1900-01-01 start value never survives: TryParse always assigns its out
                    // argument, giving DateTime.MinValue on failure.
                    DateTime dtTest = new DateTime(1900,01,01);
                    // Dates go through their string form in the current culture; a DBNull gives
                    // "", TryParse fails, MinValue is stored, and the BEZAHLT_AM getter then
                    // reports null.
                    DateTime.TryParse(odr["BEZAHLT_AM"].ToString(), out dtTest);
                    retVal.BEZAHLT_AM = dtTest;
                    DateTime.TryParse(odr["FAELLIGKEIT"].ToString(), out dtTest);
                    retVal.FAELLIGKEIT = dtTest;
                    DateTime.TryParse(odr["ZAHLBAR_AM"].ToString(), out dtTest);
                    retVal.ZAHLBAR_AM = dtTest;
                    if (odr["KREDITOR_NR"] != DBNull.Value)
                    {
                        // Requires the driver to return KREDITOR_NR as Int64; a DBNull value
                        // leaves the property null.
                        retVal.KREDITOR_NR = (Int64)odr["KREDITOR_NR"];
                    }
                    else
                    {
                        retVal.KREDITOR_NR = null;
                    }
                    retVal.ZAHLER_STRASSE = odr["ZAHLER_STRASSE"].ToString();
                    retVal.ZAHLER_ORT = odr["ZAHLER_ORT"].ToString();
                    retVal.ZAHLER_IBAN = odr["ZAHLER_IBAN"].ToString();
                    retVal.ZAHLER_BIC = odr["ZAHLER_BIC"].ToString();
                    // A NULL BELEGDATUM comes back as DateTime.MinValue, not null, because this
                    // property has no MinValue mapping.
                    DateTime.TryParse(odr["BELEGDATUM"].ToString(), out dtTest);
                    retVal.BELEGDATUM = dtTest;
                    retVal.BELEGNR1 = odr["BELEGNR1"].ToString();
                    retVal.BELEGNR2 = odr["BELEGNR2"].ToString();
                    // Amounts use the same string round trip; an unparsable or NULL value becomes
                    // 0, so NULL and zero cannot be told apart after loading.
                    Decimal decTest = 0.0m;
                    Decimal.TryParse(odr["RECHNUNGSBETRAG"].ToString(), out decTest);
                    retVal.RECHNUNGSBETRAG = decTest;
                    Decimal.TryParse(odr["ZAHLUNGSBETRAG"].ToString(), out decTest);
                    retVal.ZAHLUNGSBETRAG = decTest;
                    Decimal.TryParse(odr["RESTBETRAG"].ToString(), out decTest);
                    retVal.RESTBETRAG = decTest;
                    Decimal.TryParse(odr["SKONTO_BETRAG"].ToString(), out decTest);
                    retVal.SKONTO_BETRAG = decTest;
                    Decimal.TryParse(odr["SKONTO_PRZ"].ToString(), out decTest);
                    retVal.SKONTO_PRZ = decTest;
                    DateTime.TryParse(odr["SKONTO_BIS"].ToString(), out dtTest);
                    retVal.SKONTO_BIS = dtTest;
                    retVal.TEXT = odr["TEXT"].ToString();
                    retVal.TEXT2 = odr["TEXT2"].ToString();
                    retVal.ZAHLER_KONTOINHABER = odr["ZAHLER_KONTOINHABER"].ToString();
                    retVal.EMPFAENGER_NAME = odr["EMPFAENGER_NAME"].ToString();
                    retVal.EMPFAENGER_BIC = odr["EMPFAENGER_BIC"].ToString();
                    retVal.EMPFAENGER_IBAN = odr["EMPFAENGER_IBAN"].ToString();
                    retVal.SEPA_STATE = (Int32)odr["SEPA_STATE"];
                    // DBNull.ToString() is "", so an ERR_MSG stored as NULL by Create reads back
                    // as an empty string, not null.
                    retVal.ERR_MSG = odr["ERR_MSG"].ToString();
                    Int32 nTest = 0;
                    // A NULL or non-numeric ERR_STATE becomes 0.
                    Int32.TryParse(odr["ERR_STATE"].ToString(), out nTest);
                    retVal.ERR_STATE = nTest;
                }
            }
            // Remains null when no row matched.
            return retVal;
        }


        /// <summary>
        /// Returns every row for the four-part key, mapped exactly as in GetByID, so any change to
        /// the column mapping must be made in both places. On a connection failure it returns null
        /// with a German message in sError; otherwise it returns an array, which is empty when no
        /// rows match, and sError is null.
        /// </summary>
        public static ZV_ARCInfo[] GetByMandNr(Int32 nMandNr, Int32 nKanzlei, Int32 nBetriebNr, Int32 nFIBU, out String sError, OdbcConnection con)
        {
            List<ZV_ARCInfo> liRetVal = new List<ZV_ARCInfo>();
            ZV_ARCInfo pInfo = null;

            CManageError pErr = CheckCon(con);
            if (pErr != null)
            {
                // The out parameter must be assigned on every return path, so this path sets the
                // error text and the success path sets null.
                sError = "Fehler bei der Verbindung zur Datenbank.";
                return null;
            }

            String sql = "select * from SYS_ZV_ARC where MANDNR=? and KANZLEI=? and BETRIEBNR=? and FIBU=?";
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("", nMandNr);
            cmd.Parameters.AddWithValue("", nKanzlei);
            cmd.Parameters.AddWithValue("", nBetriebNr);
            cmd.Parameters.AddWithValue("", nFIBU);
            using (OdbcDataReader odr = cmd.ExecuteReader())
            {
                // Each row becomes its own ZV_ARCInfo, so no state is carried between rows; the
                // date and number defaults are also reset per row.
                while (odr.Read())
                {
                    pInfo = new ZV_ARCInfo();
                    pInfo.ID = odr["ID"].ToString();
                    pInfo.MANDNR = (Int32)odr["MANDNR"];
                    pInfo.KANZLEI = (Int32)odr["KANZLEI"];
                    pInfo.BETRIEBNR = (Int32)odr["BETRIEBNR"];
                    pInfo.FIBU = (Int32)odr["FIBU"];
                    pInfo.HEFT_ID = odr["HEFT_ID"].ToString();
                    pInfo.ARCHIVID = odr["ARCHIVID"].ToString();
                    DateTime dtTest = new DateTime(1900, 01, 01);
                    DateTime.TryParse(odr["BEZAHLT_AM"].ToString(), out dtTest);
                    pInfo.BEZAHLT_AM = dtTest;
                    DateTime.TryParse(odr["FAELLIGKEIT"].ToString(), out dtTest);
                    pInfo.FAELLIGKEIT = dtTest;
                    DateTime.TryParse(odr["ZAHLBAR_AM"].ToString(), out dtTest);
                    pInfo.ZAHLBAR_AM = dtTest;
                    if (odr["KREDITOR_NR"] != DBNull.Value)
                    {
                        pInfo.KREDITOR_NR = (Int64)odr["KREDITOR_NR"];
                    }
                    else
                    {
                        pInfo.KREDITOR_NR = null;
                    }
                    pInfo.ZAHLER_STRASSE = odr["ZAHLER_STRASSE"].ToString();
                    pInfo.ZAHLER_ORT = odr["ZAHLER_ORT"].ToString();
                    pInfo.ZAHLER_IBAN = odr["ZAHLER_IBAN"].ToString();
                    pInfo.ZAHLER_BIC = odr["ZAHLER_BIC"].ToString();
                    DateTime.TryParse(odr["BELEGDATUM"].ToString(), out dtTest);
                    pInfo.BELEGDATUM = dtTest;
                    pInfo.BELEGNR1 = odr["BELEGNR1"].ToString();
                    pInfo.BELEGNR2 = odr["BELEGNR2"].ToString();
                    Decimal decTest = 0.0m;
                    Decimal.TryParse(odr["RECHNUNGSBETRAG"].ToString(), out decTest);
                    pInfo.RECHNUNGSBETRAG = decTest;
                    Decimal.TryParse(odr["ZAHLUNGSBETRAG"].ToString(), out decTest);
                    pInfo.ZAHLUNGSBETRAG = decTest;
                    Decimal.TryParse(odr["RESTBETRAG"].ToString(), out decTest);
                    pInfo.RESTBETRAG = decTest;
                    Decimal.TryParse(odr["SKONTO_BETRAG"].ToString(), out decTest);
                    pInfo.SKONTO_BETRAG = decTest;
                    Decimal.TryParse(odr["SKONTO_PRZ"].ToString(), out decTest);
                    pInfo.SKONTO_PRZ = decTest;
                    DateTime.TryParse(odr["SKONTO_BIS"].ToString(), out dtTest);
                    pInfo.SKONTO_BIS = dtTest;
                    pInfo.TEXT = odr["TEXT"].ToString();
                    pInfo.TEXT2 = odr["TEXT2"].ToString();
                    pInfo.ZAHLER_KONTOINHABER = odr["ZAHLER_KONTOINHABER"].ToString();
                    pInfo.EMPFAENGER_NAME = odr["EMPFAENGER_NAME"].ToString();
                    pInfo.EMPFAENGER_BIC = odr["EMPFAENGER_BIC"].ToString();
                    pInfo.EMPFAENGER_IBAN = odr["EMPFAENGER_IBAN"].ToString();
                    pInfo.SEPA_STATE = (Int32)odr["SEPA_STATE"];
                    pInfo.ERR_MSG = odr["ERR_MSG"].ToString();
                    Int32 nTest = 0;
                    Int32.TryParse(odr["ERR_STATE"].ToString(), out nTest);
                    pInfo.ERR_STATE = nTest;
                    liRetVal.Add(pInfo);
                }
            }
            // Assigned only after the reader finishes; an exception during reading propagates and
            // leaves no result.
            sError = null;
            return liRetVal.ToArray();
        }

        /// <summary>
        /// Deletes every row whose ARCHIVID equals sId; the parameter is not compared with the ID
        /// column. Result is false when the connection cannot be opened, with its message, or when
        /// no row was deleted.
        /// </summary>
        public static BoolResult Delete(String sId, OdbcConnection con)
        {
            BoolResult retVal = new BoolResult(true, (String)null);
            CManageError pErr = CheckCon(con);
            if (pErr != null)
            {
                return new BoolResult(false, pErr.ErrorMsg);
            }
            // All rows sharing this ARCHIVID are removed in one statement.
            String sql = "delete from SYS_ZV_ARC where ARCHIVID=?";
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("", sId);
            // Zero affected rows marks a failure without a message, because retVal was created
            // with a null message.
            if (cmd.ExecuteNonQuery() == 0)
            {
                retVal.Result = false;
            }
            return retVal;
        }

        /// <summary>
        /// Opens the connection only when its state is exactly Closed, and returns an error object
        /// only when that open throws; any other state yields null without touching the connection.
        /// </summary>
        private static CManageError CheckCon(OdbcConnection con)
        {
            // Create does not use this helper; it opens on any state other than Open.
            if (con.State == ConnectionState.Closed)
            {
                try
                {
                    con.Open();
                    return null;
                }
                catch (Exception)
                {
                    return new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Archive form of a payment proposal; ARCHIVID is the key used by Create's duplicate check,
    /// GetByID and Delete.
    /// </summary>
    public class ZV_ARCInfo : ZVInfo
    {
        public String ARCHIVID { get; set; }

        public ZV_ARCInfo()
        {
        }

        /// <summary>
        /// Copies every ZVInfo value except Error and attaches the given archive ID, so a proposal
        /// can be archived with ZV_ARC.Create.
        /// </summary>
        public ZV_ARCInfo(ZVInfo info, String sArchivId)
        {
            this.MANDNR = info.MANDNR;
            this.KANZLEI = info.KANZLEI;
            this.BETRIEBNR = info.BETRIEBNR;
            this.FIBU = info.FIBU;
            this.ARCHIVID = sArchivId;
            this.BELEGDATUM = info.BELEGDATUM;
            this.BELEGNR1 = info.BELEGNR1;
            this.BELEGNR2 = info.BELEGNR2;
            // Copying through the getters turns a MinValue in these four dates into null, while
            // BELEGDATUM keeps MinValue.
            this.BEZAHLT_AM = info.BEZAHLT_AM;
            this.EMPFAENGER_BIC = info.EMPFAENGER_BIC;
            this.EMPFAENGER_NAME = info.EMPFAENGER_NAME;
            this.EMPFAENGER_IBAN = info.EMPFAENGER_IBAN;
            this.FAELLIGKEIT = info.FAELLIGKEIT;
            this.HEFT_ID = info.HEFT_ID;
            // The source ID is kept as is; if it is empty, Create will generate a new one on
            // insert.
            this.ID = info.ID;
            this.ZAHLER_KONTOINHABER = info.ZAHLER_KONTOINHABER;
            this.KREDITOR_NR = info.KREDITOR_NR;
            this.RECHNUNGSBETRAG = info.RECHNUNGSBETRAG;
            this.RESTBETRAG = info.RESTBETRAG;
            this.SEPA_STATE = info.SEPA_STATE;
            this.SKONTO_BETRAG = info.SKONTO_BETRAG;
            this.SKONTO_BIS = info.SKONTO_BIS;
            this.SKONTO_PRZ = info.SKONTO_PRZ;
            this.ZAHLER_ORT = info.ZAHLER_ORT;
            this.ZAHLER_STRASSE = info.ZAHLER_STRASSE;
            this.ZAHLER_IBAN = info.ZAHLER_IBAN;
            this.ZAHLER_BIC = info.ZAHLER_BIC;
            this.TEXT = info.TEXT;
            this.TEXT2 = info.TEXT2;
            this.ZAHLBAR_AM = info.ZAHLBAR_AM;
            this.ZAHLUNGSBETRAG = info.ZAHLUNGSBETRAG;
            this.ERR_MSG = info.ERR_MSG;
            this.ERR_STATE = info.ERR_STATE;
        }
    }
}
