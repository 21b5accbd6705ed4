/*
 * Reads and writes rows of the SYS_WIEDERVORLAGE table through an OdbcConnection the caller
 * supplies; that connection is opened on demand and never closed here. Most readers build a SELECT
 * and hand it to GetByQuery, which maps whatever columns the result holds onto
 * SysWiedervorlageInfo objects; GetByID, GetByHeftID, GetByDateAndEmpfaenger and GetByDBSrvDateNow
 * then pick from or filter that list. Create, Delete, Update and SaveInArcTable first look the
 * entry up with GetByID, and its three outcomes decide whether they write: null for no row, an
 * object carrying Error for a failed lookup, or the row itself. Most failures come back as a
 * CManageError on the result rather than as an exception. GetAllWiedervorlageInfoExt adds display
 * texts from joined BEN_FULLNAME and MANDANTEN rows, and GetXML and GetFromXml turn result sets
 * into XML and back.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using UAManagement;
using UAManagement.FENSAREX;
using UAManagement.Helpers;
using Dralalio.Context;

namespace UAManagement.Wiedervorlage
{
    /// <summary>
    /// Holds only static methods and no fields, so nothing is kept between calls except the rows in
    /// the database and the connection each caller passes in.
    /// </summary>
    public class SysWiedervorlage
    {
        #region Enums
        /// <summary>
        /// The numbers 0 to 3 are what the STATE column holds. Update writes (int)STATE,
        /// GetByDBSrvDateNow filters on STATE = 0 for waiting entries, and Delete refuses anything
        /// above 0 unless told otherwise. The aliases below share these numbers, so storing or
        /// comparing an alias is the same as using the original name.
        /// </summary>
        public enum Status
        {
            Wait = 0,
            InProgress,
            Error,
            Sended,
            // Added for callers that use these names: the reminder job marks the entries it reads
            // (READ_FOR_TASK), sets them to READ_SUCCESS or READ_ERROR, and puts an entry it could
            // not finish back to UNPROCESSED.
            UNPROCESSED = Wait,
            READ_FOR_TASK = InProgress,
            StatusBearbeitung = InProgress,
            READ_ERROR = Error,
            READ_SUCCESS = Sended
        }
        /// <summary>
        /// Chooses which MODUL codes GetByDBSrvDateNow loads: Vorgang maps to MODUL 0 or 1, Mail
        /// (and its alias MAIL) to 23, and DeepLink to 24. The enum's own numbers are never written
        /// to the table by this class.
        /// </summary>
        public enum WIEDERVORLAGE_ART
        {
            Vorgang = 0,
            Mail = 1,
            DeepLink = 2,
            // Added for callers that use these names.
            DLINK = 3,
            INTERN = 4,
            MAIL = Mail
        }
        #endregion Enums

        #region public methods
        /// <summary>
        /// Erstellt ein neues SysWiedervorlageInfo Objekt. Das Objekt wird zusätzlich in die DB kopiert.
        /// </summary>
        /// <param name="sUID">The s UID.</param>
        /// <param name="sHeftID">The s heft ID.</param>
        /// <param name="dtWVDatum">The DT WV datum.</param>
        /// <param name="sEmpfaenger">The s empfaenger.</param>
        /// <param name="nEmpfaengerArt">The n empfaenger art.</param>
        /// <param name="sBetreff">The s betreff.</param>
        /// <param name="sAbsender">The vom s absender.</param>
        /// <param name="nMandantNr">The n mandant nr.</param>
        /// <param name="nKanzlei">The n kanzlei.</param>
        /// <param name="nBetriebNr">The n betrieb nr.</param>
        /// <param name="nFibu">The n fibu.</param>
        /// <param name="nModul">The n modul.</param>
        /// <param name="sInfo">The s info.</param>
        /// <param name="con">The con.</param>
        /// <returns></returns>
        public static SysWiedervorlageInfo Create(string sUID, string sHeftID, DateTime dtWVDatum, string sEmpfaenger, int nEmpfaengerArt,
                                   string sBetreff, string sAbsender,
                                   int nMandantNr, int nKanzlei, int nBetriebNr, int nFibu, int nModul,
                                   string sInfo, OdbcConnection con)
        {
            // Returns one of three shapes. It returns an object with Error set when a parameter
            // check fails, the UID already exists or the lookup fails. It returns null when the
            // INSERT throws. Otherwise it returns the filled object, written with STATE Wait.
            // Callers must test for null before reading Error.
            SysWiedervorlageInfo wvi = new SysWiedervorlageInfo();
            string sCommon_Error_Message = "Das Objekt SysWiedervorlageInfo konnte nicht erzeugt werden.";
            // Parameter prüfen
            if (con == null)
            {
                wvi.Error = new CManageError(string.Format("{0} Der Parameter con ist null.", sCommon_Error_Message));
                return wvi;
            }
            if (string.IsNullOrEmpty(sUID))
            {
                wvi.Error = new CManageError(string.Format("{0} Der Parameter sUID ist ungültig.", sCommon_Error_Message));
                return wvi;
            }
            // A null or empty subject is accepted. Only a subject longer than 255 characters is
            // rejected, and a 256-character subject fails here before the database is touched.
            if (!string.IsNullOrEmpty(sBetreff) && sBetreff.Length > 255)
            {
                wvi.Error = new CManageError(string.Format("{0} Der Parameter sBetreff ist ungültig.", sCommon_Error_Message));
                return wvi;
            }
            wvi.UID = sUID;
            wvi.HEFT_ID = sHeftID;
            wvi.WV_DATUM = dtWVDatum;
            wvi.AN_WEN = sEmpfaenger;
            wvi.EMPFAENGERART = nEmpfaengerArt;
            wvi.BETREFF = sBetreff;
            wvi.VON_WEM = sAbsender;
            wvi.MANDANTNR = nMandantNr;
            wvi.KANZLEI = nKanzlei;
            wvi.BETRIEBNR = nBetriebNr;
            wvi.FIBU = nFibu;
            wvi.MODUL = nModul;
            wvi.STATE = Status.Wait;
            // A null info is stored as an empty string; Update applies the same rule to INFO.
            wvi.INFO = (sInfo == null ? string.Empty : sInfo);
            // Prüfen, ob schon UID existiert
            SysWiedervorlageInfo existingWVI = SysWiedervorlage.GetByID(sUID, con);
            if (existingWVI != null && existingWVI.Error == null)
            {
                // The replacement carries only the UID and the message, so none of the caller's
                // values come back when the entry already exists.
                wvi = new SysWiedervorlageInfo()
                {
                    UID = sUID,
                    Error = new CManageError(string.Format("Das Wiedervorlage [{0}] existiert schon.", sUID))
                };
            }
            if (existingWVI != null && existingWVI.Error != null)
            {
                wvi = new SysWiedervorlageInfo()
                {
                    UID = sUID,
                    Error = new CManageError(string.Format("{0}{1}{2}",
                                          sCommon_Error_Message, Environment.NewLine, existingWVI.Error.ErrorMsg))
                };
            }
            if (existingWVI == null && wvi.Error == null)
            {
                try
                {
                    // The connection is opened only when it is not open yet, and it stays open
                    // afterwards; closing it is left to the caller.
                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }
                    // ODBC binds ? placeholders by position, and the empty parameter names play no
                    // part. The fourteen AddWithValue calls must therefore stay in the same order
                    // as the column list.
                    OdbcCommand cmd = new OdbcCommand(@"insert into SYS_WIEDERVORLAGE 
(UID, HEFT_ID, WV_DATUM, AN_WEN, EMPFAENGERART, BETREFF, VON_WEM, MANDANTNR, KANZLEI, BETRIEBNR, FIBU, MODUL, STATE, INFO) 
values (?,?,?,?,?,?,?,?,?,?,?,?,?,?)", con);
                    cmd.Parameters.AddWithValue("", wvi.UID);
                    cmd.Parameters.AddWithValue("", wvi.HEFT_ID);
                    cmd.Parameters.AddWithValue("", wvi.WV_DATUM);
                    cmd.Parameters.AddWithValue("", wvi.AN_WEN);
                    cmd.Parameters.AddWithValue("", wvi.EMPFAENGERART);
                    cmd.Parameters.AddWithValue("", wvi.BETREFF);
                    cmd.Parameters.AddWithValue("", wvi.VON_WEM);
                    cmd.Parameters.AddWithValue("", wvi.MANDANTNR);
                    cmd.Parameters.AddWithValue("", wvi.KANZLEI);
                    cmd.Parameters.AddWithValue("", wvi.BETRIEBNR);
                    cmd.Parameters.AddWithValue("", wvi.FIBU);
                    cmd.Parameters.AddWithValue("", wvi.MODUL);
                    cmd.Parameters.AddWithValue("", wvi.STATE);
                    cmd.Parameters.AddWithValue("", wvi.INFO);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception )
                {
                    // Any database failure here yields null instead of an object with Error, so
                    // the exception text does not reach the caller.
                    return null;
                }
            }
            return wvi;
        }

        /// <summary>
        /// Holt einen SysWiedervorlageInfo aus der DB, mit der UID in der sUID übergeben wird.
        /// </summary>
        /// <param name="sUID">The s UID.</param>
        /// <param name="con">The con.</param>
        /// <returns></returns>
        public static SysWiedervorlageInfo GetByID(string sUID, OdbcConnection con)
        {
            // Uses two round trips: a COUNT(*) by UID separates not-found from found, then the
            // full row is fetched through GetByQuery. It returns null when the count is 0, an
            // object with Error on failure, and the first row read otherwise.
            SysWiedervorlageInfo wvi = new SysWiedervorlageInfo();
            string sCommon_Error_Message = "Das Objekt SysWiedervorlageInfo konnte nicht erstellt werden.";

            if (con == null)
            {
                wvi.Error = new CManageError(string.Format("{0} Der Parameter con ist null.", sCommon_Error_Message));
                return wvi;
            }
            try
            {
                string sqlcmd = @"select count(*) from SYS_WIEDERVORLAGE where UID =? ";

                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                OdbcCommand cmd = new OdbcCommand(sqlcmd, con);
                cmd.Parameters.AddWithValue("", sUID);
                var iCountCheck = cmd.ExecuteScalar();
                // The value -1 marks "not parsed". int.TryParse sets iCount to 0 when it fails, so
                // a non-numeric scalar, such as DBNull whose text is empty, also ends in the
                // return-null branch. Only a null scalar keeps -1 and produces the error object.
                int iCount = -1;
                if (iCountCheck == null || !int.TryParse(iCountCheck.ToString(), out iCount) || iCount == 0)
                {
                    wvi.Error = new CManageError();
                    if (iCount==0)
                    {
                        return null;
                    }
                    wvi.Error.ErrorMsg = sCommon_Error_Message;
                }
                if (wvi.Error == null)
                {
                    // The second query puts the UID in as a literal, with single quotes doubled by
                    // EscapeSqlValue, because GetByQuery takes plain SQL text and no parameters.
                    sqlcmd = string.Format(
                                @"select 
UID,HEFT_ID,WV_DATUM,AN_WEN
,EMPFAENGERART,BETREFF, VON_WEM, MANDANTNR, KANZLEI, BETRIEBNR, FIBU, MODUL, STATE, INFO 
from SYS_WIEDERVORLAGE where  UID ='{0}'", EscapeSqlValue(sUID));
                    SysWiedervorlageInfos WVIS = SysWiedervorlage.GetByQuery(con, sqlcmd);
                    if (WVIS.Error == null)
                    {
                        // Only the first row is returned. If several rows share the UID, the rest
                        // are ignored, and which one comes first is up to the database because the
                        // query has no ORDER BY.
                        return WVIS.Result[0];
                    }
                    else
                    {
                        // A GetByQuery error is rethrown so that the catch below prefixes it with
                        // this method's common message.
                        throw (new Exception((WVIS.Error.ErrorMsg)));
                    }
                }
            }
            catch (Exception e)
            {
                wvi.Error = new CManageError(string.Format("{0}{1}{2}", sCommon_Error_Message, Environment.NewLine, e.Message));
            }
            return wvi;
        }

        /// <summary>
        /// Holt die SysWiedervorlageInfos aus der DB, die von der SQL sSqlcmd zurückgegeben wird.
        /// </summary>
        /// <param name="con">The con.</param>
        /// <param name="sSqlcmd">The s SQLCMD.</param>
        /// <returns></returns>
        public static SysWiedervorlageInfos GetByQuery(OdbcConnection con, string sSqlcmd)
        {
            // Runs the given SQL text as it stands and maps each row onto a SysWiedervorlageInfo.
            // A property is set only when its column appears in the result, so callers may select
            // a subset of columns. Numeric text that fails to parse gives 0. Every exception
            // becomes Error on the returned object.
            SysWiedervorlageInfos wviInfos = new SysWiedervorlageInfos();
            if (con == null)
            {
                wviInfos.Error = new CManageError("Der Parameter con ist null.");
            }
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                OdbcCommand cmd = new OdbcCommand(sSqlcmd, con);
                List<SysWiedervorlageInfo> lstWVI = new List<SysWiedervorlageInfo>();
                using (OdbcDataReader rdr = cmd.ExecuteReader())
                {
                    // Maps each column name to its ordinal with the default case-sensitive
                    // comparer, so a column is picked up only if its name comes back exactly as
                    // written below. Dictionary.Add throws on a repeated column name, and the
                    // catch turns that into an error result.
                    var dictColumnNames = new Dictionary<string, int>();
                    for (int i = 0; i < rdr.VisibleFieldCount; i++)
                    {
                        dictColumnNames.Add(rdr.GetName(i), i);
                    }
                    DateTime dtAboTime;
                    int value;
                    while (rdr.Read())
                    {
                        SysWiedervorlageInfo wvi = new SysWiedervorlageInfo();
                        // The IsDBNull guard leaves a NULL column at the property's initial value
                        // instead of converting it.
                        if (dictColumnNames.ContainsKey("UID") && !rdr.IsDBNull(rdr.GetOrdinal("UID")))
                        {
                            wvi.UID = rdr["UID"].ToString();
                        }
                        if (dictColumnNames.ContainsKey("HEFT_ID") && !rdr.IsDBNull(rdr.GetOrdinal("HEFT_ID")))
                        {
                            wvi.HEFT_ID = rdr["HEFT_ID"].ToString();
                        }

                        if (dictColumnNames.ContainsKey("WV_DATUM") && !rdr.IsDBNull(rdr.GetOrdinal("WV_DATUM")))
                        {
                            // The value travels through its text form and DateTime.TryParse, both
                            // in the current culture. Text that does not parse leaves WV_DATUM
                            // unset.
                            if (DateTime.TryParse(rdr["WV_DATUM"].ToString(), out dtAboTime))
                            {
                                wvi.WV_DATUM = dtAboTime;
                            }
                        }

                        // This column and several later ones have no IsDBNull check. A NULL then
                        // becomes the empty string through DBNull.ToString, and for the int
                        // columns the failed parse gives 0.
                        if (dictColumnNames.ContainsKey("AN_WEN") && dictColumnNames.ContainsKey("AN_WEN"))
                        {
                            wvi.AN_WEN = rdr["AN_WEN"].ToString();
                        }
                        if (dictColumnNames.ContainsKey("EMPFAENGERART") && !rdr.IsDBNull(rdr.GetOrdinal("EMPFAENGERART")))
                        {
                            // Non-numeric text yields 0 instead of an exception; for example "abc"
                            // gives EMPFAENGERART 0.
                            wvi.EMPFAENGERART = int.TryParse(rdr["EMPFAENGERART"].ToString(), out value) ? value : 0;
                        }

                        if (dictColumnNames.ContainsKey("BETREFF") && dictColumnNames.ContainsKey("BETREFF"))
                        {
                            wvi.BETREFF = rdr["BETREFF"].ToString();
                        }

                        if (dictColumnNames.ContainsKey("VON_WEM") && dictColumnNames.ContainsKey("VON_WEM"))
                        {
                            wvi.VON_WEM = rdr["VON_WEM"].ToString();
                        }
                        if (dictColumnNames.ContainsKey("MANDANTNR") && dictColumnNames.ContainsKey("MANDANTNR"))
                        {
                            wvi.MANDANTNR = int.TryParse(rdr["MANDANTNR"].ToString(), out value) ? value : 0;
                        }
                        if (dictColumnNames.ContainsKey("KANZLEI") && dictColumnNames.ContainsKey("KANZLEI"))
                        {
                            wvi.KANZLEI = int.TryParse(rdr["KANZLEI"].ToString(), out value) ? value : 0;
                        }
                        if (dictColumnNames.ContainsKey("BETRIEBNR") && dictColumnNames.ContainsKey("BETRIEBNR"))
                        {
                            wvi.BETRIEBNR = int.TryParse(rdr["BETRIEBNR"].ToString(), out value) ? value : 0;
                        }
                        if (dictColumnNames.ContainsKey("FIBU") && dictColumnNames.ContainsKey("FIBU"))
                        {
                            wvi.FIBU = int.TryParse(rdr["FIBU"].ToString(), out value) ? value : 0;
                        }
                        if (dictColumnNames.ContainsKey("MODUL") && dictColumnNames.ContainsKey("MODUL"))
                        {
                            wvi.MODUL = int.TryParse(rdr["MODUL"].ToString(), out value) ? value : 0;
                        }

                        // Enum.TryParse accepts names as well as numeric text, so a stored 2 gives
                        // Error. Numeric text outside 0..3 still parses, to an undefined Status,
                        // while text that does not parse at all becomes Wait.
                        Status state = Status.Error;
                        if (dictColumnNames.ContainsKey("STATE") && dictColumnNames.ContainsKey("STATE"))
                        {
                            wvi.STATE = Enum.TryParse(rdr["STATE"].ToString(), out state) ? state : Status.Wait;
                        }

                        if (dictColumnNames.ContainsKey("INFO") && dictColumnNames.ContainsKey("INFO"))
                        {
                            wvi.INFO = rdr["INFO"].ToString();
                        }
                        lstWVI.Add(wvi);
                    }
                }
                // Result is assigned only when at least one row was read. With no rows, the
                // returned object keeps its initial Result and has no Error.
                if (lstWVI.Count > 0)
                {
                    wviInfos.Result = lstWVI.ToArray();
                }
            }
            catch (Exception e)
            {
                wviInfos.Error = new CManageError(string.Format("Das Objekt SysWiedervorlageInfos konnte nicht erstellt werden.{0}{1}", Environment.NewLine, e.Message));
                return wviInfos;
            }

            return wviInfos;
        }

        /// <summary>
        /// Gibt alle SysWiedervorlageInfo im compexen Typ SysWiedervorlageInfoExt
        /// </summary>
        /// <param name="con">The con.</param>
        /// <param name="sKuerzel">The s kuerzel.</param>
        /// <returns></returns>
        public static SysWiedervorlageInfoExt[] GetAllWiedervorlageInfoExt(OdbcConnection con, string sKuerzel)
        {
            // Returns null when con is null or any step throws, and otherwise an array that may be
            // empty. It does not go through GetByQuery: every column is read by name directly, so
            // each column in the SELECT below must exist in the result.
            List<SysWiedervorlageInfoExt> lstWVIExt = new List<SysWiedervorlageInfoExt>();

            // KANZLEI and FIBU are renamed SW_KANZLEI and SW_FIBU because MANDANTEN has columns of
            // those names too, as its join condition shows; the reader uses the aliases. Both
            // joins are left joins, so an entry with no matching BEN_FULLNAME or MANDANTEN row
            // still appears, with FULLNAME and BESCHR read as empty strings.
            String cmdSel = @"SELECT 
UID,
HEFT_ID,
WV_DATUM, 
AN_WEN ,
EMPFAENGERART,
BETREFF, 
VON_WEM, 
MANDANTNR, 
SYS_WIEDERVORLAGE.KANZLEI AS SW_KANZLEI, 
BETRIEBNR, 
SYS_WIEDERVORLAGE.FIBU AS SW_FIBU, 
MODUL, 
STATE, 
FULLNAME, 
BESCHR,
INFO
FROM SYS_WIEDERVORLAGE 
left join BEN_FULLNAME 
on BEN_FULLNAME.KUERZEL = SYS_WIEDERVORLAGE.AN_WEN
left join MANDANTEN 
on (MANDANTEN.MANDANTENNR = SYS_WIEDERVORLAGE.MANDANTNR and MANDANTEN.FIBU = SYS_WIEDERVORLAGE.FIBU and MANDANTEN.KANZLEI = SYS_WIEDERVORLAGE.KANZLEI) ";

            if (con == null)
            {
                return null;
            }
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                // The code "SU" skips the filter and sees every entry. Any other user sees entries
                // they created, entries addressed to them, and entries addressed to any of their
                // groups.
                if (sKuerzel != "SU")
                {
                    // In LIKE, _ matches any single character. For sKuerzel AB the pattern '_AB_ -
                    // %' therefore matches a VON_WEM such as "[AB] - name", the same layout that
                    // GetNewCombinedUserFromOldCombinedUserString parses.
                    string sWhere = string.Format(" WHERE VON_WEM like '_{0}_ - %' OR AN_WEN = '{0}' ", EscapeSqlValue(sKuerzel));
                    var userGroups = Gruppe.GetByUser(sKuerzel, false, con);
                    // Each group name is appended as another OR on AN_WEN, quoted like the user
                    // code. These ORs chain onto the ones above without parentheses, and the
                    // clause contains no AND.
                    foreach (GruppenInfo grp in userGroups.Result)
                    {
                        sWhere += string.Format(" OR AN_WEN = '{0}' ", EscapeSqlValue(grp.NAME));
                    }
                    cmdSel += sWhere;
                }
                // Sorts the newest due date first.
                cmdSel += " order by WV_DATUM desc ";

                OdbcCommand cmd = new OdbcCommand(cmdSel, con);
                using (OdbcDataReader rdr = cmd.ExecuteReader())
                {
                    int value;
                    while (rdr.Read())
                    {
                        DateTime dtAboTime;
                        SysWiedervorlageInfoExt sWviExt = new SysWiedervorlageInfoExt();
                        sWviExt.UID = rdr["UID"].ToString();
                        sWviExt.HEFT_ID = rdr["HEFT_ID"].ToString();
                        if (DateTime.TryParse(rdr["WV_DATUM"].ToString(), out dtAboTime))
                        {
                            sWviExt.WV_DATUM = dtAboTime;
                        }
                        sWviExt.AN_WEN = rdr["AN_WEN"].ToString();
                        sWviExt.EMPFAENGERART = int.TryParse(rdr["EMPFAENGERART"].ToString(), out value) ? value : 0;
                        sWviExt.BETREFF = rdr["BETREFF"].ToString();
                        sWviExt.VON_WEM = rdr["VON_WEM"].ToString();
                        sWviExt.MANDANTNR = int.TryParse(rdr["MANDANTNR"].ToString(), out value) ? value : 0;
                        // Mandant stays null for a client number of 0 or below, so a missing
                        // number does not show as 0.
                        if (sWviExt.MANDANTNR > 0)
                        {
                            sWviExt.Mandant = sWviExt.MANDANTNR;
                        }
                        else
                        {
                            sWviExt.Mandant = null;
                        }
                        sWviExt.KANZLEI = int.TryParse(rdr["SW_KANZLEI"].ToString(), out value) ? value : 0;
                        sWviExt.BETRIEBNR = int.TryParse(rdr["BETRIEBNR"].ToString(), out value) ? value : 0;
                        sWviExt.FIBU = int.TryParse(rdr["SW_FIBU"].ToString(), out value) ? value : 0;
                        sWviExt.MODUL = int.TryParse(rdr["MODUL"].ToString(), out value) ? value : 0;
                        Status state = Status.Error;
                        sWviExt.STATE = Enum.TryParse(rdr["STATE"].ToString(), out state) ? state : Status.Wait;
                        sWviExt.Mandantenname = rdr["BESCHR"].ToString();
                        // The MODUL codes 0, 1, 23 and 24 are the ones GetByDBSrvDateNow uses to
                        // select Vorgang, Mail and DeepLink entries. Any other code is shown as
                        // Fehler!.
                        switch (sWviExt.MODUL)
                        {
                            case 0:
                                sWviExt.Bereich = "Rechnungswesen";
                                break;
                            case 1:
                                sWviExt.Bereich = "Allgemein";
                                break;
                            case 23:
                                sWviExt.Bereich = "Mail";
                                break;
                            case 24:
                                sWviExt.Bereich = "DeepLink";
                                break;
                            default:
                                sWviExt.Bereich = "Fehler!";
                                break;
                        }
                        // Recipient kind 0 shows the group name after a leading " Gruppe " text.
                        // Kind 1 uses the full name from the BEN_FULLNAME join, which is empty
                        // when AN_WEN has no match there.
                        switch (sWviExt.EMPFAENGERART)
                        {
                            case 0: // Gruppe
                                sWviExt.EMPFAENGER_ANSICHT = " Gruppe " + sWviExt.AN_WEN;
                                break;
                            case 1:
                                sWviExt.EMPFAENGER_ANSICHT = rdr["FULLNAME"].ToString();
                                break;
                            default:
                                sWviExt.EMPFAENGER_ANSICHT = "Fehler!";
                                break;
                        }
                        // There is no default branch, so an undefined numeric STATE leaves the
                        // Status text at its initial value.
                        switch (sWviExt.STATE)
                        {
                            case Status.Wait:
                                sWviExt.Status = "Wartend";
                                break;
                            case Status.InProgress:
                                sWviExt.Status = "In Arbeit";
                                break;
                            case Status.Error:
                                sWviExt.Status = "Fehler";
                                break;
                            case Status.Sended:
                                sWviExt.Status = "Erfolgt";
                                break;
                        }
                        // Turns a stored creator text such as "[AB] - name" into "name (AB)"; any
                        // other text gives an empty string.
                        sWviExt.ERSTELLER_ANSICHT = GetNewCombinedUserFromOldCombinedUserString( sWviExt.VON_WEM);
                        sWviExt.INFO = rdr["INFO"].ToString();
                        lstWVIExt.Add(sWviExt);
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
            return lstWVIExt.ToArray();
        }

        /// <summary>
        /// Gets the new combined user from old combined user string.
        /// </summary>
        /// <param name="sCombinedUserString">The s combined user string.</param>
        /// <returns></returns>
        public static string GetNewCombinedUserFromOldCombinedUserString(string sCombinedUserString)
        {
            // Looks for two ASCII letters in square brackets, then " - ", then the rest of the
            // line. The pattern is not anchored, so the match may start anywhere in the string.
            // Example: "[MM] - Max" gives "Max (MM)". Null, empty or non-matching input gives an
            // empty string.
            if (!string.IsNullOrEmpty(sCombinedUserString))
            {
                Regex rx = new Regex(@"\[(?<Kuerzel>[a-zA-Z]{2})\] - (?<Benutzerkennung>.*)");
                Match rm = rx.Match(sCombinedUserString);
                if (rm.Success)
                {
                    string sKuerzel = rm.Groups["Kuerzel"].Value;
                    string sBenutzerkennung = rm.Groups["Benutzerkennung"].Value;

                    return string.Format("{0} ({1})", sBenutzerkennung, sKuerzel);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the Benutzerkürzel of the sCombinedKuerzel string.
        /// </summary>
        /// <param name="sCombinedUserString">The s combined user string.</param>
        /// <returns></returns>
        public static string GetUserKuerzelFromOldCombinedUserString(string sCombinedUserString)
        {
            // Uses the same pattern as GetNewCombinedUserFromOldCombinedUserString but returns
            // only the bracketed letters, e.g. "[MM] - Max" gives "MM". Any other input gives an
            // empty string.
            if (!string.IsNullOrEmpty(sCombinedUserString))
            {
                Regex rx = new Regex(@"\[(?<Kuerzel>[a-zA-Z]{2})\] - (?<Benutzerkennung>.*)");
                Match rm = rx.Match(sCombinedUserString);
                if (rm.Success)
                {
                    string sKuerzel = rm.Groups["Kuerzel"].Value;

                    return sKuerzel;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Holt die SysWiedervorlageInfos aus der DB, die mit der HeftId sHeftID zurückgegeben wird.
        /// </summary>
        /// <param name="sHeftID">The s heft ID.</param>
        /// <param name="con">The con.</param>
        /// <returns></returns>
        public static SysWiedervorlageInfos GetByHeftID(string sHeftID, OdbcConnection con)
        {
            // Returns every entry with the given HEFT_ID, oldest due date first. GetByQuery opens
            // the connection. A GetByQuery error is rethrown and wrapped with this method's
            // message. A null sHeftID becomes an empty literal, because EscapeSqlValue returns
            // null and string.Format writes null as nothing.
            SysWiedervorlageInfos wviInfos = new SysWiedervorlageInfos();
            string sCommon_Error_Message = "Das Objekt SysWiedervorlageInfos konnte nicht erstellt werden.";

            if (con == null)
            {
                wviInfos.Error = new CManageError(string.Format("{0} Der Parameter con ist null.", sCommon_Error_Message));
                return wviInfos;
            }
            try
            {
                string sqlcmd;
                sqlcmd = sqlcmd = string.Format(
                                @"select 
UID,HEFT_ID,WV_DATUM,AN_WEN
,EMPFAENGERART,BETREFF, VON_WEM, MANDANTNR, KANZLEI, BETRIEBNR, FIBU, MODUL, STATE, INFO
from SYS_WIEDERVORLAGE where  HEFT_ID ='{0}'
order by WV_DATUM", EscapeSqlValue(sHeftID));
                SysWiedervorlageInfos WVIS = SysWiedervorlage.GetByQuery(con, sqlcmd);
                if (WVIS.Error == null)
                {
                    return WVIS;
                }
                else
                {
                    throw (new Exception((WVIS.Error.ErrorMsg)));
                }
            }
            catch (Exception e)
            {
                wviInfos.Error = new CManageError(string.Format("{0}{1}{2}", sCommon_Error_Message, Environment.NewLine, e.Message));
            }
            return wviInfos;
        }

        /// <summary>
        /// Löscht ein SysWiedervorlageInfo aus der DB und gibt NULL, wenn keine SysWiedervorlageInfo zu sUID existiert.
        /// Wenn ein SysWiedervorlageInfo, welches den Status STATE != 0 hat übergeben wird CManage Error zurückgegeben.
        /// Es kann mit der bool bInoreLocked optional der Status geprüft werden.
        /// </summary>
        /// <param name="sUID">The s UID.</param>
        /// <param name="con">The con.</param>
        /// <param name="bInoreLocked">if set to <c>true</c> [b inore locked].</param>
        /// <returns></returns>
        public static CManageError Delete(string sUID, OdbcConnection con, bool bInoreLocked = false)
        {
            // Returns null on success, and also when no entry with sUID exists, so a missing entry
            // does not count as an error. An entry whose STATE is above Wait is refused unless
            // bInoreLocked is true.
            CManageError mError = null;
            string sCommon_Error_Message = "Das Objekt SysWiedervorlageInfo konnte nicht gelöscht werden.";

            // Parameter prüfen
            if (con == null)
            {
                mError = new CManageError(string.Format("{0} Der Parameter con ist null.", sCommon_Error_Message));
                return mError;
            }
            SysWiedervorlageInfo existingWVI = SysWiedervorlage.GetByID(sUID, con);
            if (existingWVI == null)
            {
                return null;
            }
            // STATE > 0 covers InProgress, Error and Sended and their aliases. For example, an
            // entry the job has marked READ_FOR_TASK cannot be deleted without bInoreLocked.
            if (!bInoreLocked && existingWVI.STATE > 0)
            {
                mError = new CManageError { ErrorMsg = String.Format("Das Wiedervorlage für HeftId [{0}] darf nicht gelöscht werden.", sUID) };
                return mError;
            }
            // A failed lookup is reported with this method's message in front, and no DELETE is
            // run.
            if (existingWVI != null && existingWVI.Error != null)
            {
                mError = new CManageError { ErrorMsg = String.Format("{0}{1}{2}", sCommon_Error_Message, Environment.NewLine, existingWVI.Error.ErrorMsg) }; ;
            }
            if (existingWVI != null && existingWVI.Error == null)
            {
                // The statement is bound by UID, so it removes every row with this UID, not only
                // the one GetByID returned.
                string sql = @"delete from SYS_WIEDERVORLAGE where UID = ?";
                try
                {
                    using (OdbcCommand cmd = new OdbcCommand(sql, con))
                    {
                        if (con.State != ConnectionState.Open)
                        {
                            con.Open();
                        }
                        cmd.Parameters.AddWithValue("", sUID);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    mError = new CManageError(string.Format("{0}{1}{2}", Environment.NewLine, e.Message, sCommon_Error_Message));
                }
            }
            return mError;
        }


        /// <summary>
        /// Löscht alle SysWiedervorlageInfo, die die HeftID sHeftID haben, aus der DB und gibt NULL, wenn keine SysWiedervorlageInfo zu sUID existiert.
        /// </summary>
        /// <param name="sHeftID">The sHeftID.</param>
        /// <param name="con">The con.</param>
        /// <returns></returns>
        internal static CManageError DeleteByHeftId(string sHeftID, OdbcConnection con)
        {
            // Removes every entry with this HEFT_ID in one statement, without the STATE check that
            // Delete applies, so entries in progress or already sent go too. Returns null when the
            // lookup finds none or the delete succeeds.
            CManageError mError = null;
            string sCommon_Error_Message = "Das(Die) Objekt(e) SysWiedervorlageInfo konnte(n) nicht gelöscht werden.";

            // Parameter prüfen
            if (con == null)
            {
                mError = new CManageError(string.Format("{0} Der Parameter con ist null.", sCommon_Error_Message));
                return mError;
            }
            // The lookup only decides whether anything exists and whether reading worked; the
            // DELETE itself matches by HEFT_ID, not by the UIDs that were read.
            SysWiedervorlageInfos existingWVIs = SysWiedervorlage.GetByHeftID(sHeftID, con);
            if (existingWVIs.Result.Length==0)
            {
                return null;
            }
            if (existingWVIs.Result.Length!=0 && existingWVIs.Error != null)
            {
                mError = new CManageError { ErrorMsg = String.Format("{0}{1}{2}", sCommon_Error_Message, Environment.NewLine, existingWVIs.Error.ErrorMsg) }; ;
            }
            if (existingWVIs.Result.Length != 0 && existingWVIs.Error == null)
            {
                string sql = @"delete from SYS_WIEDERVORLAGE where HEFT_ID = ?";
                try
                {
                    using (OdbcCommand cmd = new OdbcCommand(sql, con))
                    {
                        if (con.State != ConnectionState.Open)
                        {
                            con.Open();
                        }
                        cmd.Parameters.AddWithValue("", sHeftID);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    mError = new CManageError(string.Format("{0}{1}{2}", Environment.NewLine, e.Message, sCommon_Error_Message));
                }
            }
            return mError;
        }

        /// <summary>
        /// Prüft, ob ein Objekt SysWiedervorlageInfo vorhanden ist. Falls die Eigenschaften geändert wurden,
        /// werden diese in die DB hergeschrieben.
        /// </summary>
        /// <param name="newWVI">The new WVI.</param>
        /// <param name="con">The con.</param>
        /// <returns></returns>
        public static BoolResult Update(SysWiedervorlageInfo newWVI, OdbcConnection con)
        {
            // Writes only the columns whose values differ from the stored row, keyed by UID. It
            // returns Result false with an error when con is null or the UID cannot be read. It
            // returns true without touching the database when nothing changed, and otherwise
            // whatever CDbFunctions.InsertOrUpdateTable returns.
            string sCommon_Error_Message = "Das Objekt SysWiedervorlageInfo konnte nicht aktualisiert werden.";
            if (con == null)
            {
                return new BoolResult()
                {
                    Result = false,
                    Error = new CManageError(string.Format("{0} Der Parameter con ist null.", sCommon_Error_Message))
                };
            }
            // The stored row is read first so the comparisons below use current values. A missing
            // UID returns false; no row is created here.
            SysWiedervorlageInfo existingWVI = SysWiedervorlage.GetByID(newWVI.UID, con);
            List<CDbFunctions.SQL_PARA> lstSQLPara = new List<CDbFunctions.SQL_PARA>();
            if (existingWVI == null || existingWVI.Error != null)
            {
                return new BoolResult() { Result = false, Error = new CManageError(sCommon_Error_Message) };
            }

            // Strings compare by value with !=, and null differs from an empty string, so a null
            // field against a stored empty string counts as a change.
            if (existingWVI.HEFT_ID != newWVI.HEFT_ID)
            {
                lstSQLPara.Add(new CDbFunctions.SQL_PARA("HEFT_ID", newWVI.HEFT_ID, false));
            }
            if (existingWVI.WV_DATUM != newWVI.WV_DATUM)
            {
                lstSQLPara.Add(new CDbFunctions.SQL_PARA("WV_DATUM", newWVI.WV_DATUM, false));
            }
            if (existingWVI.AN_WEN != newWVI.AN_WEN)
            {
                lstSQLPara.Add(new CDbFunctions.SQL_PARA("AN_WEN", newWVI.AN_WEN, false));
            }
            if (existingWVI.EMPFAENGERART != newWVI.EMPFAENGERART)
            {
                lstSQLPara.Add(new CDbFunctions.SQL_PARA("EMPFAENGERART", newWVI.EMPFAENGERART, false));
            }
            if (existingWVI.BETREFF != newWVI.BETREFF)
            {
                lstSQLPara.Add(new CDbFunctions.SQL_PARA("BETREFF", newWVI.BETREFF, false));
            }
            if (existingWVI.VON_WEM != newWVI.VON_WEM)
            {
                lstSQLPara.Add(new CDbFunctions.SQL_PARA("VON_WEM", newWVI.VON_WEM, false));
            }
            if (existingWVI.MANDANTNR != newWVI.MANDANTNR)
            {
                lstSQLPara.Add(new CDbFunctions.SQL_PARA("MANDANTNR", newWVI.MANDANTNR, false));
            }
            if (existingWVI.KANZLEI != newWVI.KANZLEI)
            {
                lstSQLPara.Add(new CDbFunctions.SQL_PARA("KANZLEI", newWVI.KANZLEI, false));
            }
            if (existingWVI.BETRIEBNR != newWVI.BETRIEBNR)
            {
                lstSQLPara.Add(new CDbFunctions.SQL_PARA("BETRIEBNR", newWVI.BETRIEBNR, false));
            }
            if (existingWVI.FIBU != newWVI.FIBU)
            {
                lstSQLPara.Add(new CDbFunctions.SQL_PARA("FIBU", newWVI.FIBU, false));
            }
            if (existingWVI.MODUL != newWVI.MODUL)
            {
                lstSQLPara.Add(new CDbFunctions.SQL_PARA("MODUL", newWVI.MODUL, false));
            }
            if (existingWVI.STATE != newWVI.STATE)
            {
                // STATE is sent as its int value, the numeric form that GetByQuery parses back.
                lstSQLPara.Add(new CDbFunctions.SQL_PARA("STATE", (int)newWVI.STATE, false));
            }
            if (existingWVI.INFO != newWVI.INFO)
            {
                // A null INFO is written as an empty string, matching Create.
                lstSQLPara.Add(new CDbFunctions.SQL_PARA("INFO", newWVI.INFO == null ? string.Empty : newWVI.INFO, false));
            }

            CDbFunctions.SQL_PARA[] lstArr = lstSQLPara.ToArray();
            // No changed column means there is nothing to write, and that counts as success.
            if (lstArr.Length == 0)
            {
                return new BoolResult() { Result = true };
            }
            // UID is the only key column passed.
            CDbFunctions.SQL_PARA[] paraKey = new CDbFunctions.SQL_PARA[]
            {
                new CDbFunctions.SQL_PARA("UID", newWVI.UID, false),
            };
            return new BoolResult()
            {
                Result = CDbFunctions.InsertOrUpdateTable("SYS_WIEDERVORLAGE", paraKey, lstArr, con)
            };
        }

        /// <summary>
        /// Vergleicht zwei SysWiedervorlageInfo-Objekte.
        /// </summary>
        /// <param name="arg1">The arg1.</param>
        /// <param name="arg2">The arg2.</param>
        /// <returns></returns>
        public static bool Compare(SysWiedervorlageInfo arg1, SysWiedervorlageInfo arg2)
        {
            // Compares all fourteen stored fields, including UID, with strings compared by value;
            // Error is not compared. Dates compare to the tick, so two entries differing only in
            // milliseconds are unequal.
            return (arg1.UID==arg2.UID &&
                arg1.HEFT_ID == arg2.HEFT_ID &&
                arg1.WV_DATUM == arg2.WV_DATUM &&
                arg1.AN_WEN == arg2.AN_WEN &&
                arg1.EMPFAENGERART == arg2.EMPFAENGERART &&
                arg1.BETREFF == arg2.BETREFF &&
                arg1.VON_WEM == arg2.VON_WEM&&
                arg1.MANDANTNR == arg2.MANDANTNR&&
                arg1.KANZLEI==arg2.KANZLEI&&
                arg1.BETRIEBNR==arg2.BETRIEBNR&&
                arg1.FIBU==arg2.FIBU&&
                arg1.MODUL==arg2.MODUL&&
                arg1.STATE == arg2.STATE&&
                arg1.INFO==arg2.INFO);
        }

        #region Serializer
        /// <summary>
        /// Holt aus einem SysWiedervorlageInfos-Objekt den entsprechenden StringResult.
        /// </summary>
        /// <param name="infos">The infos.</param>
        /// <returns></returns>
        public static StringResult GetXML(SysWiedervorlageInfos infos)
        {
            // Serialises the whole SysWiedervorlageInfos with XmlSerializer, but only when infos
            // is non-null, has no Error and holds at least one entry. In every other case Result
            // is the empty string, which GetFromXml turns back into an empty object.
            StringResult erg = new StringResult() { Result = "" };
            if (infos != null && infos.Error == null && infos.Result != null && infos.Result.Length != 0)
            {
                try
                {
                    XmlSerializer wiedervorlageInfosSer = new XmlSerializer(typeof(SysWiedervorlageInfos));
                    StringWriter sw = new StringWriter();
                    wiedervorlageInfosSer.Serialize(sw, infos);
                    erg.Result = sw.ToString();
                }
                catch (Exception ex)
                {
                    // The exception is rethrown after erg is built, so a serialisation failure
                    // reaches the caller as an exception and this StringResult is not returned.
                    erg = new StringResult() { Error = new CManageError(string.Format("Fehler beim Deserializieren.{0}{1}", Environment.NewLine, ex.Message.ToString())) };
                    throw;
                }
            }
            return erg;
        }

        /// <summary>
        /// Gets from XML.
        /// </summary> 
        /// <param name="sXMLsource">The s XM lsource.</param>
        /// <returns></returns>
        public static SysWiedervorlageInfos GetFromXml(string sXMLsource)
        {
            // Null or empty input returns a fresh, empty SysWiedervorlageInfos without Error.
            // Malformed XML or a different root element makes Deserialize throw, and the message
            // is set as Error on that fresh object.
            SysWiedervorlageInfos erg = new SysWiedervorlageInfos();
            try
            {
                if (string.IsNullOrEmpty(sXMLsource))
                {
                    return erg;
                }
                using (StringReader sr = new StringReader(sXMLsource))
                {
                    XmlSerializer deserializer = new XmlSerializer(typeof(SysWiedervorlageInfos));
                    erg = (SysWiedervorlageInfos)deserializer.Deserialize(sr);
                }
            }
            catch (Exception e)
            {
                erg.Error = new CManageError(e.Message);
            }
            return erg;
        }

        #endregion Serializer

        /// <summary>
        /// Holt SysWiedervorlageInfos abhängig vom Empfänger sEmpfaenger, von der Empfängerart nEmpfaengerArt und
        /// des Datum des Tages des Parameters dateTime.
        /// </summary>
        /// <param name="sEmpfaenger">The s empfaenger.</param>
        /// <param name="nEmpfaengerArt">The n empfaenger art.</param>
        /// <param name="dateTime">The date time.</param>
        /// <param name="con">The con.</param>
        /// <returns></returns>
        public static SysWiedervorlageInfos GetByDateAndEmpfaenger(string sEmpfaenger, int nEmpfaengerArt, DateTime dateTime, OdbcConnection con)
        {
            // Selects by recipient and recipient kind in SQL, then keeps in memory only the
            // entries due up to the end of the day of dateTime. The kind is inserted as a bare
            // number, and a null recipient becomes an empty literal.
            SysWiedervorlageInfos erg = new SysWiedervorlageInfos();
            string sCommon_Error_Message = "Das Objekt SysWiedervorlageInfos konnte nicht erstellt werden.";

            if (con == null)
            {
                erg.Error = new CManageError(string.Format("{0} Der Parameter con ist null.", sCommon_Error_Message));
                return erg;
            }
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                string sqlcmd;
                sqlcmd = sqlcmd = string.Format(
                                @"select 
UID,HEFT_ID,WV_DATUM,AN_WEN
,EMPFAENGERART,BETREFF, VON_WEM, MANDANTNR, KANZLEI, BETRIEBNR, FIBU, MODUL, STATE, INFO 
from SYS_WIEDERVORLAGE where AN_WEN = '{0}' and EMPFAENGERART= {1} 
order by WV_DATUM", sEmpfaenger == null ? "" : EscapeSqlValue(sEmpfaenger), nEmpfaengerArt);
                SysWiedervorlageInfos WVIS = SysWiedervorlage.GetByQuery(con, sqlcmd);
                if (WVIS.Error == null)
                {
                    if (WVIS.Result.Length != 0)
                    {
                        // Keeps entries before the start of the next day. With dateTime = 10.03.
                        // 00:00 the cutoff is 11.03. 00:00, so all of the 10th and everything
                        // earlier is included. A time of day in dateTime does not move the cutoff.
                        SysWiedervorlageInfo[] WVInountil = (from m in WVIS.Result.Cast<SysWiedervorlageInfo>() where (m.WV_DATUM < dateTime.Date.AddDays(1)) select m).ToArray();
                        // The filtered result is a new object, so it carries no Error.
                        WVIS = new SysWiedervorlageInfos() { Result = WVInountil };
                    }
                    return WVIS;
                }
                else
                {
                    throw (new Exception((WVIS.Error.ErrorMsg)));
                }
            }
            catch (Exception e)
            {
                erg.Error = new CManageError(string.Format("{0}{1}{2}", sCommon_Error_Message, Environment.NewLine, e.Message));
            }
            return erg;
        }

        /// <summary>
        /// Holt SysWiedervorlageInfos abhängig vom Datenbanktyp Dralalio.Context.DBType dbtype der aktuellen Datenbank. Nur die SysWiedervorlageInfo,
        /// die das Datum des Tages des Parameters dateTime ist bzw. davor liegen werden im Objekt SysWiedervorlageInfos zurückgegeben.
        /// Der Parameter bWaitOnly bestimmt ob nur Inhalte, die den Status 0 haben zurückgegeben werden.
        /// </summary>
        /// <param name="dbtype">The dbtype.</param>
        /// <param name="con">The con.</param>
        /// <param name="bWaitOnly">if set to <c>true</c> [b wait only].</param>
        /// <param name="art">The art.</param>
        /// <returns></returns>
        public static SysWiedervorlageInfos GetByDBSrvDateNow(DBType dbtype, OdbcConnection con, bool bWaitOnly, WIEDERVORLAGE_ART art)
        {
            // Decides which entries are due by the database server's clock from
            // CDbFunctions.GetDBTime, not the local clock, and art chooses the MODUL codes. Unlike
            // GetByDateAndEmpfaenger, the cutoff is the exact server time, not the end of that
            // day.
            SysWiedervorlageInfos erg = new SysWiedervorlageInfos();
            string sCommon_Error_Message = "Das Objekt SysWiedervorlageInfos konnte nicht erstellt werden.";
            if (con == null)
            {
                erg.Error = new CManageError(string.Format("{0} Der Parameter con ist null.", sCommon_Error_Message));
                return erg;
            }
            DateTime? dt = null;
            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                // Null means the server time could not be read. That is turned into an exception,
                // so the catch reports S_MSG_DB_NOT_ACCESSIBLE in Error.
                dt = CDbFunctions.GetDBTime(dbtype, con);
                if (dt == null)
                {
                    throw (new Exception(CDbFunctions.S_MSG_DB_NOT_ACCESSIBLE));
                }
                var dtime = dt.Value;
                string sDateTimeClause = string.Empty;
                string sqlcmd = string.Empty;
                switch (art)
                {
                    case WIEDERVORLAGE_ART.Vorgang:
                        // With bWaitOnly the MODUL test is in parentheses because AND binds
                        // tighter than OR. Without them, STATE = 0 AND MODUL = 0 OR MODUL = 1
                        // would also return MODUL 1 rows in any state.
                        sDateTimeClause = bWaitOnly ? "where STATE = 0 AND (MODUL = 0 OR MODUL = 1) " : " WHERE MODUL = 0 OR MODUL = 1 ";
                        sqlcmd = string.Format(@"select UID,HEFT_ID,WV_DATUM,AN_WEN,EMPFAENGERART,BETREFF, VON_WEM, MANDANTNR, KANZLEI, BETRIEBNR, FIBU, MODUL, STATE, INFO from SYS_WIEDERVORLAGE {0} ", sDateTimeClause);
                        break;
                    case WIEDERVORLAGE_ART.Mail:
                        // STATE = 0 is Status.Wait (UNPROCESSED), so with bWaitOnly only entries
                        // not yet picked up come back.
                        sDateTimeClause = bWaitOnly ? "where STATE = 0 AND MODUL = 23 " : " WHERE MODUL = 23 ";
                        sqlcmd = string.Format(@"select UID,HEFT_ID,WV_DATUM,AN_WEN,EMPFAENGERART,BETREFF, VON_WEM, MANDANTNR, KANZLEI, BETRIEBNR, FIBU, MODUL, STATE, INFO from SYS_WIEDERVORLAGE {0} ", sDateTimeClause);
                        break;
                    case WIEDERVORLAGE_ART.DeepLink:
                        sDateTimeClause = bWaitOnly ? "where STATE = 0 AND MODUL = 24 " : " WHERE MODUL = 24 ";
                        sqlcmd = string.Format(@"select UID,HEFT_ID,WV_DATUM,AN_WEN,EMPFAENGERART,BETREFF, VON_WEM, MANDANTNR, KANZLEI, BETRIEBNR, FIBU, MODUL, STATE, INFO from SYS_WIEDERVORLAGE {0} ", sDateTimeClause);
                        break;
                    // DLINK, INTERN and any undefined value leave sqlcmd empty, and GetByQuery
                    // receives that empty text.
                    default:
                        break;
                }
                SysWiedervorlageInfos WVIS = SysWiedervorlage.GetByQuery(con, sqlcmd);
                if (WVIS.Error == null)
                {
                    if (WVIS.Result != null && WVIS.Result.Length != 0)
                    {
                        // Keeps entries strictly earlier than the server time. With a server time
                        // of 10:00:00, an entry due at 09:59:59 is kept and one due at exactly
                        // 10:00:00 is not.
                        var filteredQuery = WVIS.Result.Cast<SysWiedervorlageInfo>().Where(m=> (m.WV_DATUM.Ticks < dtime.Ticks));
                        WVIS = new SysWiedervorlageInfos() { Result = filteredQuery.ToArray() };
                    }
                    return WVIS;
                }
                else
                {
                    throw (new Exception((WVIS.Error.ErrorMsg)));
                }
            }
            catch (Exception e)
            {
                erg.Error = new CManageError(string.Format("{0}{1}{2}", sCommon_Error_Message, Environment.NewLine, e.Message));
            }
            return erg;
        }

        /// <summary>
        /// Schreibt einen SysWiedervorlageInfo-Eintrag in die SYS_WIEDERVORLAGE_ARC Datenbanktabelle
        /// </summary>
        /// <param name="sUID">The uid.</param>
        /// <param name="dbtype">The dbtype.</param>
        /// <param name="con">The con.</param>
        /// <returns></returns>
        public static SysWiedervorlageArcInfo SaveInArcTable(string sUID, DBType dbtype, OdbcConnection con)
        {
            // Copies one entry, read fresh by UID, into SYS_WIEDERVORLAGE_ARC with DATUMSTEMPEL
            // set to the database server time; the entry also stays in SYS_WIEDERVORLAGE. The
            // returned SysWiedervorlageArcInfo mirrors what was written. It carries Error when the
            // UID is empty or missing, the lookup fails or the insert throws.
            SysWiedervorlageArcInfo erg = new SysWiedervorlageArcInfo();
            string sCommon_Error_Message = "Das Speichern ist fehlgeschlagen.";
            if (con == null)
            {
                erg.Error = new CManageError(string.Format("{0} Der Parameter con ist null.", sCommon_Error_Message));
                return erg;
            }
            if (string.IsNullOrEmpty(sUID))
            {
                erg.Error = new CManageError(string.Format("{0} Der Parameter sUID ist ungültig.", sCommon_Error_Message));
                return erg;
            }
            SysWiedervorlageInfo wvi = SysWiedervorlage.GetByID(sUID, con);
            // GetByID returns null only when no row has this UID.
            if (wvi == null)
            {
                erg = new SysWiedervorlageArcInfo()
                {
                    UID = sUID,
                    Error = new CManageError(string.Format("{0} Der Eintrag zu sUID existiert nicht in SYS_WIEDERVORLAGE ", sCommon_Error_Message))
                };
            }
            if (wvi != null && wvi.Error == null)
            {
                // The time stamp is taken from the server, as in GetByDBSrvDateNow, and is read
                // once so the same value goes into the row and into erg. This check sits outside
                // the try below, so a null time is thrown on to the caller.
                DateTime? dt = CDbFunctions.GetDBTime(dbtype, con);
                if (dt == null)
                {
                    throw (new Exception(CDbFunctions.S_MSG_DB_NOT_ACCESSIBLE));
                }
                try
                {

                    if (con.State != ConnectionState.Open)
                    {
                        con.Open();
                    }
                    // Follows the same positional ? rule as Create: fifteen values, with the
                    // server time placed twelfth to line up with DATUMSTEMPEL between FIBU and
                    // MODUL.
                    OdbcCommand cmd = new OdbcCommand(@"insert into SYS_WIEDERVORLAGE_ARC
(UID, HEFT_ID, WV_DATUM, AN_WEN, EMPFAENGERART, BETREFF, VON_WEM, MANDANTNR, KANZLEI, BETRIEBNR, FIBU, DATUMSTEMPEL, MODUL, STATE, INFO) 
values (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", con);
                    cmd.Parameters.AddWithValue("", wvi.UID);
                    cmd.Parameters.AddWithValue("", wvi.HEFT_ID);
                    cmd.Parameters.AddWithValue("", wvi.WV_DATUM);
                    cmd.Parameters.AddWithValue("", wvi.AN_WEN);
                    cmd.Parameters.AddWithValue("", wvi.EMPFAENGERART);
                    cmd.Parameters.AddWithValue("", wvi.BETREFF);
                    cmd.Parameters.AddWithValue("", wvi.VON_WEM);
                    cmd.Parameters.AddWithValue("", wvi.MANDANTNR);
                    cmd.Parameters.AddWithValue("", wvi.KANZLEI);
                    cmd.Parameters.AddWithValue("", wvi.BETRIEBNR);
                    cmd.Parameters.AddWithValue("", wvi.FIBU);
                    cmd.Parameters.AddWithValue("", dt);
                    cmd.Parameters.AddWithValue("", wvi.MODUL);
                    cmd.Parameters.AddWithValue("", wvi.STATE);
                    cmd.Parameters.AddWithValue("", wvi.INFO);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    // After a failed insert, erg holds the error, and the copy below still fills
                    // in its fields. Callers must check Error, not the fields, to know whether the
                    // row was written.
                    erg = new SysWiedervorlageArcInfo()
                    {
                        UID = sUID,
                        Error = new CManageError(string.Format("{0}{1}{2}", sCommon_Error_Message, Environment.NewLine, e.Message.ToString()))
                    };
                }
                erg.UID = wvi.UID;
                erg.HEFT_ID = wvi.HEFT_ID;
                erg.WV_DATUM = wvi.WV_DATUM;
                erg.AN_WEN = wvi.AN_WEN;
                erg.EMPFAENGERART = wvi.EMPFAENGERART;
                erg.BETREFF = wvi.BETREFF;
                erg.VON_WEM = wvi.VON_WEM;
                erg.MANDANTNR = wvi.MANDANTNR;
                erg.KANZLEI = wvi.KANZLEI;
                erg.BETRIEBNR = wvi.BETRIEBNR;
                erg.FIBU = wvi.FIBU;
                erg.DATUMSTEMPEL = dt.Value;
                erg.MODUL = wvi.MODUL;
                erg.STATE = wvi.STATE;
                erg.INFO = wvi.INFO;

            }

            // A failed lookup replaces erg with an object that holds only the UID and the wrapped
            // message.
            if (wvi != null && wvi.Error != null)
            {
                erg = new SysWiedervorlageArcInfo()
                {
                    UID = sUID,
                    Error = new CManageError(string.Format("{0}{1}{2}",
                                          sCommon_Error_Message, Environment.NewLine, wvi.Error.ErrorMsg))
                };
            }
            return erg;
        }

        #endregion public methods

        /// <summary>
        /// Maskiert einfache Anführungszeichen für die Verwendung in SQL-Zeichenketten.
        /// </summary>
        /// <param name="sValue">The s value.</param>
        /// <returns></returns>
        private static string EscapeSqlValue(string sValue)
        {
            // Doubles each single quote so the value can sit inside a '...' literal, e.g. O'Neil
            // becomes O''Neil. Null stays null, which string.Format then writes as nothing.
            return sValue == null ? null : sValue.Replace("'", "''");
        }
    }
}
