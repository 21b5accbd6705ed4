/*
 * Reads and writes stack rows in the SYS_STAPEL table over an ODBC connection the caller passes
 * in, plus a few queries on SYS_MAPPEN folder rows that point to a stack by STAPEL_ID. Most public
 * methods start with CheckCon, which opens a closed connection. They report failures through the
 * Error of the StapelInfo, StapelInfos or BoolResult they return, though some statements run
 * outside any try and their exceptions reach the caller. POS orders a stack within its group, the
 * rows sharing USER_ID, MODUL, MANDNR, KANZLEI and BETRIEBNR. Creation appends at count plus one
 * via GetStackPos, and Delete shifts later rows down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Odbc;
using Dralalio.Context;
using UAManagement.Helpers;
namespace UAManagement.Capture
{
    /// <summary>
    /// Holds no state of its own: every member is static and works on the connection it is given.
    /// Callers keep ownership of that connection. Only the Create overload that takes a connection
    /// string opens and closes one itself, and several methods open a passed connection and leave
    /// it open.
    /// </summary>
    public class Stapel
    {
        /// <summary>
        /// Values stored in the ART column. Each member is a single bit, and CUSTOM is zero, the
        /// absence of all bits. Queries in this class compare ART with = or &lt;&gt; and never with
        /// a bit test. A row storing a combination such as STANDARD | SEPA (129) is therefore not
        /// found by a search for STANDARD, and it is not removed by the ART &lt;&gt; 2 exclusion.
        /// </summary>
        [Flags()]
        public enum StackTypes
        {
            CUSTOM = 0,
            /// <summary>
            /// CreateStandardStapel writes this value and CheckStandardStapel searches for it.
            /// UserTransfer turns it into CUSTOM on the stack that changes hands.
            /// </summary>
            STANDARD = 1,
            /// <summary>
            /// Rows whose ART is exactly 2 are left out of GetByMandant, both
            /// GetBy_User_Mandant_Modul readers, GetByUserID and GetByUserID_ErrorOnly. GetById
            /// tolerates an unreadable POS only for them.
            /// </summary>
            SYSTEM = 2,
            APPROVE_REJECT = 4,
            LIEFERSCHEIN = 8,
            KVK08 = 16,
            FIXED_ARO = 32,
            KVK14 = 64,
            SEPA = 128,
            MND_ALL = 256,       // Mandanten Gesamt Stapel
            FIXED_PK = 512,      // Stapel mit fixem Personenkonto
            XR = 1024,
            /// <summary>
            /// Paired with MODUL 0 for ScanClient stacks: CreateScanClientStapel writes this
            /// combination and CheckScanClientStapel searches for it.
            /// </summary>
            UDSC = 2048,
            // Special stacks with a fixed target that callers test for; which existing kind each one
            // is, is not settled, so they keep values of their own.
            BANKING = 4096,                 // 031 UCInstance: meaning not settled
            INTERNAL = 8192,                // 031 UCInstance: meaning not settled
            CASH_BOOK = 16384               // 031 UCInstance, 047 added CDatevXMLExportBase: meaning not settled
        }

        /// <summary>
        /// Inserts a STANDARD stack named "Standard" for the given group. BUPERIODE is built from
        /// the current month and year, with no ARO, no mask and PK_NR -1. The connection check here
        /// only turns an open failure into an early return, and Create repeats it.
        /// GetBy_User_Mandant_Modul calls this when the listing for a group comes back empty.
        /// </summary>
        public static StapelInfo CreateStandardStapel(string sKuerzel, int nMandNr, int nKanzlei, int nBetriebNr, int modul, OdbcConnection con)
        {
            CManageError error = CheckCon(con);
            StapelInfo info = new StapelInfo();

            if (error != null)
            {
                info.Error = error;
                return info;
            }

            // The ID is a new GUID in upper case without hyphens, 32 hexadecimal characters. The
            // period string is the month followed by the four-digit year, without padding. Month 3
            // gives "3" followed by the year and month 12 gives "12" followed by it, so Create
            // parses a five- or six-digit integer.
            info = Create(
                System.Guid.NewGuid().ToString().Replace("-", "").ToUpper(),
                sKuerzel,
                "Standard",
                "Globaler Standard Stapel",
                modul,
                200000,
                nMandNr,
                StackTypes.STANDARD,
                DateTime.Now.Month.ToString() + DateTime.Now.Year.ToString(),
                nKanzlei,
                nBetriebNr,
                string.Empty,
                string.Empty,
                -1,
                con);

            return info;
        }

        /// <summary>
        /// Erstellt einen neuen ScanClient-Stapel in der aktuellen Arbeiplatz-Situation.
        /// </summary>
        /// <param name="sKuerzel"></param>
        /// <param name="nMandNr"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="nBetriebNr"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static StapelInfo CreateScanClientStapel(string sKuerzel, int nMandNr, int nKanzlei, int nBetriebNr, OdbcConnection con)
        {
            // Follows the same path as CreateStandardStapel, but with MODUL 0 and type UDSC, the
            // pair CheckScanClientStapel looks for.
            CManageError error = CheckCon(con);
            StapelInfo sInfo = new StapelInfo();

            if (error != null)
            {
                sInfo.Error = error;
                return sInfo;
            }
            // Create refuses MODUL 0 together with MANDNR -1. A ScanClient stack therefore needs a
            // real MANDNR; with -1 the result carries an error and no row is written.
            sInfo = Create(
                            System.Guid.NewGuid().ToString().Replace("-", "").ToUpper(),
                            sKuerzel,
                            "ScanClient",
                            "ScanClient Stapel",
                            0,
                            200000,
                            nMandNr,
                            StackTypes.UDSC,
                            DateTime.Now.Month.ToString() + DateTime.Now.Year.ToString(),
                            nKanzlei,
                            nBetriebNr,
                            String.Empty,
                            String.Empty,
                            -1,
                            con);
            return sInfo;
        }

        /// <summary>
        /// Opens a connection of its own from sConnStrUD, inserts through the long Create overload
        /// and closes that connection before returning. No connection of the caller is involved.
        /// </summary>
        public static StapelInfo Create(string guid, string sKuerzel, string sName, string sBeschreibung, int modul, int nLO_ID, int nMandNr, StackTypes type, string sAktBuPeriode, string sMaskName, int nKanzlei, int nBetriebNr, string sConnStrUD)
        {
            OdbcConnection con = new OdbcConnection(sConnStrUD);
            // The arguments do not map one to one onto this signature. ARO is written empty,
            // sMaskName goes into the mask-ID parameter and so into the MASKNAME column, and PK_NR
            // is -1.
            StapelInfo sInfo = Create(guid, sKuerzel, sName, sBeschreibung, modul, nLO_ID, nMandNr, type, sAktBuPeriode, nKanzlei, nBetriebNr, string.Empty, sMaskName, -1, con);
            con.Close();
            return sInfo;
        }

        /// <summary>
        /// Übertragt einen Stapel an einen anderen Benutzer.
        /// </summary>
        /// <param name="si"></param>
        /// <param name="sTargetUserKuerzel"></param>
        /// <param name="con"></param>
        public static StapelInfo UserTransfer(StapelInfo si, string sTargetUserKuerzel, OdbcConnection con)
        {
            // Hands stack si over to sTargetUserKuerzel in two writes. First the existing row is
            // updated to the target user; it keeps its ID, so folder rows and anything else keyed
            // by that ID stay with it. Then a new row with a fresh ID is inserted for the original
            // user at the original position. Both names get an arrow suffix naming the other user
            // and the time. On success the returned object is si after its ID and name change,
            // which describes the newly inserted source row.
            CManageError cmError = CheckCon(con);
            if (cmError != null)
            {
                si.Error = cmError;
                return si;
            }

            string sTargetUserName = String.Empty;
            string sSourceUserName = String.Empty;
            try
            {
                // Both display strings are looked up before anything is written, so a failed
                // lookup on either side ends the call with an error and no change. Any exception
                // lands in this catch, not only a missing user.
                sTargetUserName = FENSAREX.User.GetById(sTargetUserKuerzel, con).CombinedUserString;
                sSourceUserName = FENSAREX.User.GetById(si.USER_ID, con).CombinedUserString;
            }
            catch (Exception)
            {
                si.Error = new CManageError("Fehler beim ermitteln des Benutzernamens.");
                return si;
            }

            // One timestamp feeds both names, so the two suffixes show the same date and time.
            DateTime dt = DateTime.Now.ToLocalTime();
            // The copy becomes the updated original row, while si stays the template for the
            // source user's new row.
            StapelInfo si_source_copy = (StapelInfo)si.Clone();
            // Strips an earlier transfer suffix before a new one is added, so repeated transfers
            // do not pile up suffixes. The pattern needs a space, "(", an arrow such as "<--" or
            // "-->", then the user text, which must end in a space and exactly two characters in
            // parentheses. A date and a two-digit hour and minute follow, with any single
            // character as separator, and then ")". A suffix of another shape stays in the name.
            string sTmpName = System.Text.RegularExpressions.Regex.Replace(si_source_copy.NAME, @"[ ]\([-<]-[>-][ ].+[ ]\(..\)[ ]\d?\d.\d?\d.\d?\d?\d\d[ ]\d\d.\d\d\)", "");
            // Example: stack "Eingang" taken from user text U becomes "Eingang (<-- U date time)"
            // on the target side, using the current culture's short date and time formats. The
            // result is cut with TruncateString at 63, the same limit every write in this class
            // applies to NAME.
            si_source_copy.NAME = CHelpFunctions.TruncateString(string.Format("{0} (<-- {1} {2} {3})", sTmpName, sSourceUserName, dt.ToShortDateString(), dt.ToShortTimeString()), 63);
            si_source_copy.USER_ID = sTargetUserKuerzel;
            // A STANDARD stack (ART 1) arrives as CUSTOM (0). CheckStandardStapel looks for ART
            // exactly 1, so the moved stack does not count as the target's standard stack. The
            // source row created further down keeps ART 1.
            if (si_source_copy.ART == 1) { si_source_copy.ART = 0; }

            int nPos = 1;
            try
            {
                // The moved stack goes to the end of the target user's list for the same MODUL,
                // MANDNR, KANZLEI and BETRIEBNR; with three stacks already there it gets POS 4.
                // Modify accepts the changed USER_ID because it compares only those other four
                // keys.
                nPos = GetStackPos(si_source_copy.USER_ID, si_source_copy.MANDNR, si_source_copy.KANZLEI, si_source_copy.BETRIEBNR, si_source_copy.MODUL, con) + 1;
                si_source_copy.POS = nPos;//setze die Stapelposition im Quell-Info

            }
            catch (Exception)
            {
                si_source_copy.Error = new CManageError("Fehler beim Ermitteln der Stapelposition.");
                return si_source_copy;
            }


            //modifiziere den Stapel
            StapelInfo si_return = Modify(si_source_copy, con);
            // Modify keeps the ID, so the original row itself now carries the target USER_ID, the
            // new POS and the "<--" name. If Modify fails, nothing has been inserted yet and its
            // error is returned.
            if (si_return.Error != null)
            {
                return si_return;
            }

            // A fresh ID lets the source user's new row exist beside the moved row. Everything
            // else comes from si, including POS, MODUL and the other group keys.
            si.ID = System.Guid.NewGuid().ToString().Replace("-", "").ToUpper();
            string sTmpNameNoName = System.Text.RegularExpressions.Regex.Replace(si.NAME, @"[ ]\([-<]-[>-][ ].+[ ]\(..\)[ ]\d?\d.\d?\d.\d?\d?\d\d[ ]\d\d.\d\d\)", "");
            // The source side gets the mirror suffix "(--> target user text date time)", after the
            // same suffix stripping.
            si.NAME = CHelpFunctions.TruncateString(string.Format("{0} (--> {1} {2} {3})", sTmpNameNoName, sTargetUserName, dt.ToShortDateString(), dt.ToShortTimeString()), 63);

            // Passing si.POS skips GetStackPos, so the new row takes exactly the slot the moved
            // stack left and the source user's numbering has no hole. Create works on a clone of
            // si.
            StapelInfo _target_si = Create(si, con, si.POS);

            // If this insert fails, the earlier Modify has already moved the row to the target.
            // The returned info carries the insert error.
            if (_target_si.Error != null)
            {
                return _target_si;
            }

            // Returns si rather than the clone Create produced; at this point both hold the same
            // ID, name and position.
            return si;

        }
        /// <summary>
        /// recalc all current pos- Indexes in Database  after a change of the pos in one or more folders
        /// sort over pos und ERSTELLT
        /// </summary>
        /// <param name="stackUID"></param>
        /// <param name="dbType"></param>
        /// <param name="con"></param>
        /// <returns>true : OK , false : else</returns>
        public static bool RecalcFoldersPos(string stackUID, Dralalio.Context.DBType dbType, System.Data.Odbc.OdbcConnection con)
        {
            // Renumbers the POS of every folder row of one stack to 1, 2, 3 … in the order of the
            // current POS, with ERSTELLT breaking ties, so gaps and duplicates disappear. It opens
            // the connection itself when needed, without CheckCon, so an open failure throws
            // instead of returning false.
            if (con.State != ConnectionState.Open) con.Open();
            // For each folder row m2, newPos is one plus the number of folders in the same stack
            // that sort before it. Example: POS values 2, 5, 5 and 9, with the first 5 created
            // earlier, become 1, 2, 3 and 4. Two folders with equal POS and equal ERSTELLT get the
            // same number. The derived table spans folders of all stacks, and the outer WHERE
            // limits the update to one stack.
            string strComSubSel = @"
(SELECT 
    m2.ID, 
    (select COUNT(*) + 1 from SYS_MAPPEN where STAPEL_ID =m2.STAPEL_ID and (pos<m2.POS or (pos=m2.POS and ERSTELLT<m2.ERSTELLT ))) 
    as newPos 
from SYS_MAPPEN as m2 )";

            string com;
            // An UPDATE joined to a derived table is written differently per dialect: MSSQL takes
            // it in a FROM clause, MySQL in a multi-table UPDATE list. Any other DBType returns
            // false without touching the database.
            if (dbType == Dralalio.Context.DBType.MSSQL)
                com = "update SYS_MAPPEN set SYS_MAPPEN.POS=recalcMapen.newPos from " + strComSubSel + " as recalcMapen";
            else if (dbType == Dralalio.Context.DBType.MYSQL)
                com = "update SYS_MAPPEN, " + strComSubSel + " as recalcMapen set SYS_MAPPEN.POS=recalcMapen.newPos";
            else
                return false;

            // Both dialect forms share this tail, which joins on the folder ID and restricts the
            // update to the stack bound as the single positional parameter.
            com += " where SYS_MAPPEN.ID=recalcMapen.ID and SYS_MAPPEN.STAPEL_ID=?";

            using (OdbcCommand odbcCom = new OdbcCommand(com, con))
            {
                odbcCom.Parameters.AddWithValue("", stackUID);
                try
                {
                    // A failing statement is reported only as false, and the exception itself is
                    // dropped.
                    odbcCom.ExecuteNonQuery();
                }
                catch { return false; }
            }
            return true;
        }


        /// <summary>
        /// Inserts a row from a prepared StapelInfo and returns the clone it worked on, with the ID
        /// and POS that were written, not the argument. With nInsertPosition null the row is
        /// appended after the group's current stacks. With a value, that position is used as it is
        /// and no other row's POS is shifted, so the caller must have freed the slot, as
        /// UserTransfer does.
        /// </summary>
        public static StapelInfo Create(StapelInfo stackInfo, OdbcConnection con, int? nInsertPosition = null)
        {
            CManageError error = null;
            StapelInfo sInfo = (StapelInfo)stackInfo.Clone();
            // MODUL 0 together with MANDNR -1 is refused before the connection is checked, and the
            // message names both values.
            if (sInfo.MODUL == 0 && sInfo.MANDNR == -1)
            {
                error = new CManageError(string.Format("Zustand nicht zulässig :\nModul : {0}\nMandantennummer : {1}", sInfo.MODUL.ToString(), sInfo.MANDNR));
            }
            if (error == null) error = CheckCon(con);
            if (error != null)
            {
                sInfo.Error = error;
                return sInfo;
            }

            int nPos = 1;
            // If GetStackPos throws, the exception is swallowed and the stack is inserted at POS
            // 1, possibly beside an existing POS 1.
            if (nInsertPosition == null)
            {
                try
                {
                    nPos = GetStackPos(sInfo.USER_ID, sInfo.MANDNR, sInfo.KANZLEI, sInfo.BETRIEBNR, sInfo.MODUL, con) + 1;
                }
                catch (Exception) { }
            }
            else
            {
                nPos = (int)nInsertPosition;
            }

            // An ID the caller already set is kept, which lets UserTransfer choose it. Only a null
            // or empty ID gets a new 32-character upper-case GUID without hyphens.
            if (String.IsNullOrEmpty(sInfo.ID))
            {
                sInfo.ID = System.Guid.NewGuid().ToString().Replace("-", "").ToUpper();
            }
            sInfo.POS = nPos;

            // There are twenty positional placeholders. DIRTY_FLAG is not among the columns, so
            // the row gets whatever the table supplies for it.
            string com = @"INSERT INTO SYS_STAPEL(ID,NAME,USER_ID,BESCHREIBUNG,MODUL,LO_ID,MANDNR,
                                                ART,BUPERIODE,ZUS_INFO1,ZUS_INFO2,ZUS_INFO3,ERSTELLT,ERSTELLER,
                                                KANZLEI,BETRIEBNR,POS,ARO,MASKNAME,PK_NR) 
                                                VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";

            OdbcCommand odbcCom = new OdbcCommand("", con);
            odbcCom.CommandText = com;
            // ODBC binds ? placeholders by order, not by name, so the AddWithValue calls must
            // follow the column list exactly. Moving one line shifts every later value into the
            // wrong column.
            odbcCom.Parameters.AddWithValue("", sInfo.ID);
            // Truncating before binding lets the returned info show the name actually stored.
            sInfo.NAME = CHelpFunctions.TruncateString(sInfo.NAME, 63);
            odbcCom.Parameters.AddWithValue("", sInfo.NAME);
            odbcCom.Parameters.AddWithValue("", sInfo.USER_ID);
            odbcCom.Parameters.AddWithValue("", sInfo.BESCHREIBUNG);
            odbcCom.Parameters.AddWithValue("", sInfo.MODUL);
            odbcCom.Parameters.AddWithValue("", sInfo.LO_ID);
            odbcCom.Parameters.AddWithValue("", sInfo.MANDNR);
            odbcCom.Parameters.AddWithValue("", sInfo.ART);
            odbcCom.Parameters.AddWithValue("", sInfo.BUPERIODE);
            odbcCom.Parameters.AddWithValue("", sInfo.ZUS_INFO1);
            odbcCom.Parameters.AddWithValue("", sInfo.ZUS_INFO2);
            odbcCom.Parameters.AddWithValue("", sInfo.ZUS_INFO3);
            odbcCom.Parameters.AddWithValue("", sInfo.ERSTELLT);
            odbcCom.Parameters.AddWithValue("", sInfo.ERSTELLER);
            odbcCom.Parameters.AddWithValue("", sInfo.KANZLEI);
            odbcCom.Parameters.AddWithValue("", sInfo.BETRIEBNR);
            odbcCom.Parameters.AddWithValue("", sInfo.POS);
            odbcCom.Parameters.AddWithValue("", sInfo.ARO);
            // The MASKNAME column receives MASK_ID, the mask's UID. The readers in this class join
            // it against SYS_ERF_MASKEN.UID.
            odbcCom.Parameters.AddWithValue("", sInfo.MASK_ID);
            // PK_NR is written as -1 here whatever sInfo.PK_NR holds, while the long overload
            // writes the value it is given.
            odbcCom.Parameters.AddWithValue("", -1);
            try
            {
                odbcCom.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // A failed insert does not throw. The info comes back with ID and POS filled in
                // and Error set, carrying the exception.
                sInfo.Error = new CManageError("Fehler beim Hinzufügen des Stapels in die Datenbank.", ex);
            }
            return sInfo;
        }

        /// <summary>
        /// Builds a new StapelInfo from loose values and inserts it; the three convenience creators
        /// all end up here. ERSTELLER is the same user as USER_ID, ERSTELLT is the local current
        /// time and the three ZUS_INFO fields start empty. There is no insert-position argument, so
        /// the row always goes after the group's existing stacks.
        /// </summary>
        public static StapelInfo Create(string guid, string sKuerzel, string sName, string sBeschreibung, int modul, int nLO_ID, int nMandNr, StackTypes type, string sAktBuPeriode, int nKanzlei, int nBetriebNr, string sARO, string sMaskId, long nPK_NR, OdbcConnection con, int bDirtyFlag = 0)
        {
            CManageError error = null;
            if (modul == 0 && nMandNr == -1)
            {
                error = new CManageError(string.Format("Zustand nicht zulässig :\nModul : {0}\nMandantennummer : {1}", modul, nMandNr));
            }
            if (error == null) error = CheckCon(con);
            // On an early error the caller gets a blank StapelInfo holding only Error, without the
            // values it passed.
            StapelInfo info = new StapelInfo();
            if (error != null)
            {
                info.Error = error;
                return info;
            }

            // As in the other overload, a GetStackPos failure silently leaves POS at 1.
            int nPos = 1;
            try
            {
                nPos = GetStackPos(sKuerzel, nMandNr, nKanzlei, nBetriebNr, modul, con) + 1;
            }
            catch (Exception) { }

            info.ID = guid;
            info.NAME = sName;
            info.USER_ID = sKuerzel;
            info.BESCHREIBUNG = sBeschreibung;
            info.MODUL = modul;
            info.LO_ID = nLO_ID;
            info.MANDNR = nMandNr;
            info.ART = (int)type;
            // Convert.ToInt32 throws a FormatException for text that is not a whole number,
            // including an empty string, and nothing here catches it. A null string gives 0.
            info.BUPERIODE = Convert.ToInt32(sAktBuPeriode);
            info.ZUS_INFO1 = "";
            info.ZUS_INFO2 = "";
            info.ZUS_INFO3 = "";
            info.ERSTELLT = DateTime.Now;
            info.ERSTELLER = sKuerzel;
            info.KANZLEI = nKanzlei;
            info.BETRIEBNR = nBetriebNr;
            info.POS = nPos;
            info.ARO = sARO;
            info.MASK_ID = sMaskId;
            info.PK_NR = nPK_NR;
            // DIRTY_FLAG is set on the returned info but is not written by the INSERT below.
            info.DIRTY_FLAG = bDirtyFlag;

            OdbcCommand odbcCom = new OdbcCommand("", con);
            odbcCom.CommandText = "INSERT INTO SYS_STAPEL(ID,NAME,USER_ID,BESCHREIBUNG,MODUL,LO_ID,MANDNR,ART,BUPERIODE,ZUS_INFO1,ZUS_INFO2,ZUS_INFO3,ERSTELLT,ERSTELLER,KANZLEI,BETRIEBNR,POS,ARO,MASKNAME,PK_NR) VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
            odbcCom.Parameters.AddWithValue("", info.ID);
            info.NAME = CHelpFunctions.TruncateString(info.NAME, 63);
            odbcCom.Parameters.AddWithValue("", info.NAME);
            odbcCom.Parameters.AddWithValue("", info.USER_ID);
            odbcCom.Parameters.AddWithValue("", info.BESCHREIBUNG);
            odbcCom.Parameters.AddWithValue("", info.MODUL);
            odbcCom.Parameters.AddWithValue("", info.LO_ID);
            odbcCom.Parameters.AddWithValue("", info.MANDNR);
            odbcCom.Parameters.AddWithValue("", info.ART);
            odbcCom.Parameters.AddWithValue("", info.BUPERIODE);
            odbcCom.Parameters.AddWithValue("", info.ZUS_INFO1);
            odbcCom.Parameters.AddWithValue("", info.ZUS_INFO2);
            odbcCom.Parameters.AddWithValue("", info.ZUS_INFO3);
            odbcCom.Parameters.AddWithValue("", info.ERSTELLT);
            odbcCom.Parameters.AddWithValue("", info.ERSTELLER);
            odbcCom.Parameters.AddWithValue("", info.KANZLEI);
            odbcCom.Parameters.AddWithValue("", info.BETRIEBNR);
            odbcCom.Parameters.AddWithValue("", info.POS);
            // A null ARO is replaced by an empty string, so both the stored value and the returned
            // info hold text.
            if (info.ARO == null) info.ARO = string.Empty;
            odbcCom.Parameters.AddWithValue("", info.ARO);
            odbcCom.Parameters.AddWithValue("", info.MASK_ID);
            odbcCom.Parameters.AddWithValue("", info.PK_NR);
            try
            {
                odbcCom.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // This message carries only the exception text, while the StapelInfo overload
                // attaches the exception object.
                info.Error = new CManageError("Fehler beim hinzufügen des Stapels in die Datenbank. \n" + ex.Message);
            }
            return info;
        }

        /// <summary>
        /// Loads the stack by ID, replaces its name and writes it back through Modify, so the
        /// group-key check and the 63-character limit both apply. It returns null when no stack has
        /// that ID, because GetById does. A lookup error is returned as it is, without attempting
        /// the update.
        /// </summary>
        public static StapelInfo Rename(string sID, string sNewName, OdbcConnection con)
        {
            CManageError error = CheckCon(con);
            StapelInfo si = new StapelInfo();
            if (error != null)
            {
                si.Error = error;
                return si;
            }
            si = GetById(sID, con);
            if (si != null && si.Error == null)
            {
                si.NAME = CHelpFunctions.TruncateString(sNewName, 63);
                si = Modify(si, con);
            }
            return si;
        }
        /// <summary>
        /// Looks up a stack by user, MANDNR and exact name, without regard to MODUL, KANZLEI or
        /// BETRIEBNR. If several rows match, the first one the database returns wins. No match
        /// gives an empty StapelInfo with no Error, so callers must recognise that case by its
        /// blank ID.
        /// </summary>
        public static StapelInfo GetBy_User_Mandant_StackName(string sUser, int nMandNr, string sStackName, OdbcConnection con)
        {
            CManageError error = CheckCon(con);
            StapelInfo info = new StapelInfo();
            if (error != null)
            {
                info.Error = error;
                return info;
            }

            OdbcCommand odbcCom = new OdbcCommand("", con);
            // The LEFT JOIN keeps stacks that have no mask. Their MASK_NAME is NULL, which
            // ToString turns into an empty string.
            odbcCom.CommandText = @"select SYS_STAPEL.*, SYS_ERF_MASKEN.UID as MASK_ID, SYS_ERF_MASKEN.NAME as MASK_NAME from SYS_STAPEL
left join SYS_ERF_MASKEN on SYS_STAPEL.MASKNAME = SYS_ERF_MASKEN.UID
where USER_ID = ? AND MANDNR = ? AND SYS_STAPEL.NAME = ?";
            odbcCom.Parameters.AddWithValue("", sUser);
            odbcCom.Parameters.AddWithValue("", nMandNr);
            odbcCom.Parameters.AddWithValue("", sStackName);
            OdbcDataReader odbcReader = null;
            try
            {
                odbcReader = odbcCom.ExecuteReader();
                if (odbcReader.Read())
                {
                    // The direct (int) and (DateTime) casts need the driver to return exactly
                    // those types. A NULL in any of these columns raises an InvalidCastException,
                    // which ends in the generic error below.
                    info.ART = (int)odbcReader["ART"];
                    info.BESCHREIBUNG = odbcReader["BESCHREIBUNG"].ToString();
                    info.BETRIEBNR = (int)odbcReader["BETRIEBNR"];
                    info.BUPERIODE = (int)odbcReader["BUPERIODE"];
                    info.ERSTELLER = odbcReader["ERSTELLER"].ToString();
                    info.ERSTELLT = (DateTime)odbcReader["ERSTELLT"];
                    info.ID = odbcReader["ID"].ToString();
                    info.KANZLEI = (int)odbcReader["KANZLEI"];
                    info.LO_ID = (int)odbcReader["LO_ID"];
                    info.MANDNR = (int)odbcReader["MANDNR"];
                    info.MODUL = (int)odbcReader["MODUL"];
                    info.NAME = odbcReader["NAME"].ToString();
                    info.POS = (int)odbcReader["POS"];
                    info.USER_ID = odbcReader["USER_ID"].ToString();
                    info.ZUS_INFO1 = odbcReader["ZUS_INFO1"].ToString();
                    info.ZUS_INFO2 = odbcReader["ZUS_INFO2"].ToString();
                    info.ZUS_INFO3 = odbcReader["ZUS_INFO3"].ToString();
                    info.ARO = odbcReader["ARO"].ToString();
                    // MASK_ID is read from the table's own MASKNAME column, not from the joined
                    // UID alias; the two agree whenever the join finds a mask.
                    info.MASK_ID = odbcReader["MASKNAME"].ToString();
                    long nPKNR = -1;
                    // long.TryParse sets its out value to 0 on failure, so a NULL PK_NR comes back
                    // as 0, not as the -1 it was initialised with. The same holds wherever PK_NR
                    // is read in this class.
                    long.TryParse(odbcReader["PK_NR"].ToString(), out nPKNR);
                    info.PK_NR = nPKNR;
                    info.MASKNAME = odbcReader["MASK_NAME"].ToString();
                }
            }
            catch (Exception)
            {
                // Any read or cast failure adds this error, but fields already assigned stay in
                // info.
                info.Error = new CManageError("Fehler beim ermitteln der Stapeldaten.");
            }
            finally
            {
                if (odbcReader != null && !odbcReader.IsClosed)
                {
                    odbcReader.Close();
                }
            }
            return info;
        }

        /// <summary>
        /// Works like GetBy_User_Mandant_StackName but is keyed by user and stack ID. When the ID
        /// does not exist or belongs to another user, it returns null instead of an empty object.
        /// </summary>
        public static StapelInfo GetBy_User_StackID(string sUser, string sStackID, OdbcConnection con)
        {
            CManageError error = CheckCon(con);
            StapelInfo info = new StapelInfo();
            if (error != null)
            {
                info.Error = error;
                return info;
            }

            OdbcCommand odbcCom = new OdbcCommand("", con);
            odbcCom.CommandText = @"select SYS_STAPEL.*, SYS_ERF_MASKEN.UID as MASK_ID, SYS_ERF_MASKEN.NAME as MASK_NAME from SYS_STAPEL
left join SYS_ERF_MASKEN on SYS_STAPEL.MASKNAME = SYS_ERF_MASKEN.UID
where USER_ID = ? AND SYS_STAPEL.ID = ?";
            odbcCom.Parameters.AddWithValue("", sUser);
            odbcCom.Parameters.AddWithValue("", sStackID);
            OdbcDataReader odbcReader = null;
            try
            {
                odbcReader = odbcCom.ExecuteReader();
                if (odbcReader.Read())
                {
                    info.ART = (int)odbcReader["ART"];
                    info.BESCHREIBUNG = odbcReader["BESCHREIBUNG"].ToString();
                    info.BETRIEBNR = (int)odbcReader["BETRIEBNR"];
                    info.BUPERIODE = (int)odbcReader["BUPERIODE"];
                    info.ERSTELLER = odbcReader["ERSTELLER"].ToString();
                    info.ERSTELLT = (DateTime)odbcReader["ERSTELLT"];
                    info.ID = odbcReader["ID"].ToString();
                    info.KANZLEI = (int)odbcReader["KANZLEI"];
                    info.LO_ID = (int)odbcReader["LO_ID"];
                    info.MANDNR = (int)odbcReader["MANDNR"];
                    info.MODUL = (int)odbcReader["MODUL"];
                    info.NAME = odbcReader["NAME"].ToString();
                    info.POS = (int)odbcReader["POS"];
                    info.USER_ID = odbcReader["USER_ID"].ToString();
                    info.ZUS_INFO1 = odbcReader["ZUS_INFO1"].ToString();
                    info.ZUS_INFO2 = odbcReader["ZUS_INFO2"].ToString();
                    info.ZUS_INFO3 = odbcReader["ZUS_INFO3"].ToString();
                    info.ARO = odbcReader["ARO"].ToString();
                    info.MASK_ID = odbcReader["MASKNAME"].ToString();
                    long nPKNR = -1;
                    long.TryParse(odbcReader["PK_NR"].ToString(), out nPKNR);
                    info.PK_NR = nPKNR;
                    info.MASKNAME = odbcReader["MASK_NAME"].ToString();
                }
                else
                {
                    // null is the not-found signal, and callers must check for it before using the
                    // result.
                    info = null;
                }
            }
            catch (Exception)
            {
                info.Error = new CManageError("Fehler beim ermitteln der Stapeldaten.");
            }
            finally
            {
                if (odbcReader != null && !odbcReader.IsClosed)
                {
                    odbcReader.Close();
                }
            }
            return info;
        }

        /// <summary>
        /// Loads one stack by ID alone, including DIRTY_FLAG, which the other two single-row
        /// readers skip. It returns null when no row matches, while a connection failure still
        /// yields an object carrying Error.
        /// </summary>
        public static StapelInfo GetById(string ID, OdbcConnection con)
        {
            CManageError error = CheckCon(con);
            StapelInfo info = null;
            if (error != null)
            {
                info = new StapelInfo();
                info.Error = error;
                return info;
            }

            OdbcCommand odbcCom = new OdbcCommand("", con);
            odbcCom.CommandText = @"select SYS_STAPEL.*, SYS_ERF_MASKEN.NAME as MASK_NAME from SYS_STAPEL
left join SYS_ERF_MASKEN on SYS_STAPEL.MASKNAME = SYS_ERF_MASKEN.UID
where ID = ?";
            odbcCom.Parameters.AddWithValue("", ID);
            OdbcDataReader odbcReader = null;
            try
            {
                odbcReader = odbcCom.ExecuteReader();
                if (odbcReader.Read())
                {
                    info = new StapelInfo();
                    info.ART = (int)odbcReader["ART"];
                    info.BESCHREIBUNG = odbcReader["BESCHREIBUNG"].ToString();
                    info.BETRIEBNR = (int)odbcReader["BETRIEBNR"];
                    info.BUPERIODE = (int)odbcReader["BUPERIODE"];
                    info.ERSTELLER = odbcReader["ERSTELLER"].ToString();
                    info.ERSTELLT = (DateTime)odbcReader["ERSTELLT"];
                    info.ID = odbcReader["ID"].ToString();
                    info.KANZLEI = (int)odbcReader["KANZLEI"];
                    info.LO_ID = (int)odbcReader["LO_ID"];
                    info.MANDNR = (int)odbcReader["MANDNR"];
                    info.MODUL = (int)odbcReader["MODUL"];
                    info.NAME = odbcReader["NAME"].ToString();
                    int n = 1;
                    // For SYSTEM stacks (ART 2), a POS that does not parse, such as NULL, becomes
                    // 1. For any other ART the direct cast is used, so a NULL POS there ends in
                    // the error branch.
                    if ((info.ART == 2) && (!int.TryParse(odbcReader["POS"].ToString(), out n)))
                        info.POS = 1;
                    else
                        info.POS = (int)odbcReader["POS"];
                    info.USER_ID = odbcReader["USER_ID"].ToString();
                    info.ZUS_INFO1 = odbcReader["ZUS_INFO1"].ToString();
                    info.ZUS_INFO2 = odbcReader["ZUS_INFO2"].ToString();
                    info.ZUS_INFO3 = odbcReader["ZUS_INFO3"].ToString();
                    info.ARO = odbcReader["ARO"].ToString();
                    info.MASK_ID = odbcReader["MASKNAME"].ToString();
                    info.MASKNAME = odbcReader["MASK_NAME"].ToString();
                    long nPKNR = -1;
                    long.TryParse(odbcReader["PK_NR"].ToString(), out nPKNR);
                    info.PK_NR = nPKNR;
                    int nFlag = 0;
                    // A NULL or non-numeric DIRTY_FLAG reads as 0.
                    int.TryParse(odbcReader["DIRTY_FLAG"].ToString(), out nFlag);
                    info.DIRTY_FLAG = nFlag;
                }
            }
            catch (Exception)
            {
                // If the failure came after the row was found, the partly filled info keeps its
                // values and gains Error. If it came before, a blank object is created, so this
                // path never returns null.
                if (info == null)
                {
                    info = new StapelInfo();
                }
                info.Error = new CManageError("Fehler beim ermitteln der Stapeldaten.");
            }
            finally
            {
                if (odbcReader != null && !odbcReader.IsClosed)
                {
                    odbcReader.Close();
                }
            }
            return info;
        }

        /// <summary>
        /// Writes the caller's StapelInfo back to its row after checking that the row exists and
        /// still has the same MODUL, MANDNR, KANZLEI and BETRIEBNR. This method never changes those
        /// four keys, LO_ID or ARO. Every other column, including USER_ID and POS, is overwritten
        /// from the argument. The argument object itself is returned, with NAME truncated and Error
        /// set on failure.
        /// </summary>
        public static StapelInfo Modify(StapelInfo stapelInfo, OdbcConnection con)
        {
            CManageError error = CheckCon(con);
            if (error != null)
            {
                stapelInfo.Error = error;
                return stapelInfo;
            }

            OdbcCommand com = new OdbcCommand("", con);
            com.CommandText = "select * from SYS_STAPEL where ID=?";
            com.Parameters.AddWithValue("", stapelInfo.ID);
            int n = 0;
            OdbcDataReader reader = null;
            try
            {
                reader = com.ExecuteReader();
                if (reader.Read())
                {
                    // These four keys define the group in which POS numbers the stacks, so a
                    // mismatch is refused rather than written. Example: an info with MANDNR 5 for
                    // a row stored with MANDNR 4 returns this error and writes nothing.
                    if (stapelInfo.MODUL != (int)reader["MODUL"] || stapelInfo.MANDNR != (int)reader["MANDNR"] || stapelInfo.KANZLEI != (int)reader["KANZLEI"] || stapelInfo.BETRIEBNR != (int)reader["BETRIEBNR"])
                    {
                        stapelInfo.Error = new CManageError("Übergebene StapelInfo-Daten unterscheiden sich von dem vorhandenen Stapel-Daten in der Datenbank. Dies ist nicht zulässig.");
                        return stapelInfo;
                    }
                    // n records how far the method got and is appended to the error text. 0 means
                    // the failure came while reading the existing row, 1 while preparing the
                    // update, and 3 at the last parameter or during the update itself.
                    n = 1;

                    // The reader is closed before the same command object is reused, so no result
                    // set is still open on the connection while the UPDATE runs.
                    if (reader != null && !reader.IsClosed)
                    {
                        reader.Close();
                    }
                    com.Parameters.Clear();
                    // Fifteen placeholders are filled positionally in the order below, with ID
                    // last for the WHERE clause.
                    com.CommandText = "update SYS_STAPEL set NAME =?,USER_ID=?,BESCHREIBUNG=?,ART=?,BUPERIODE=?,ZUS_INFO1=?,ZUS_INFO2=?,ZUS_INFO3=?,ERSTELLT=?,ERSTELLER=?,POS=?, MASKNAME=?, PK_NR=?, DIRTY_FLAG=? where ID=?";
                    stapelInfo.NAME = CHelpFunctions.TruncateString(stapelInfo.NAME, 63);
                    com.Parameters.AddWithValue("", stapelInfo.NAME);
                    com.Parameters.AddWithValue("", stapelInfo.USER_ID);
                    com.Parameters.AddWithValue("", stapelInfo.BESCHREIBUNG);
                    com.Parameters.AddWithValue("", stapelInfo.ART);
                    com.Parameters.AddWithValue("", stapelInfo.BUPERIODE);
                    com.Parameters.AddWithValue("", stapelInfo.ZUS_INFO1);
                    com.Parameters.AddWithValue("", stapelInfo.ZUS_INFO2);
                    com.Parameters.AddWithValue("", stapelInfo.ZUS_INFO3);
                    com.Parameters.AddWithValue("", stapelInfo.ERSTELLT);
                    com.Parameters.AddWithValue("", stapelInfo.ERSTELLER);
                    com.Parameters.AddWithValue("", stapelInfo.POS);
                    com.Parameters.AddWithValue("", stapelInfo.MASK_ID);
                    com.Parameters.AddWithValue("", stapelInfo.PK_NR);
                    com.Parameters.AddWithValue("", stapelInfo.DIRTY_FLAG);
                    n = 3;
                    com.Parameters.AddWithValue("", stapelInfo.ID);
                    // Zero affected rows, for instance when the row disappeared after the check,
                    // is reported as an error naming the ID.
                    if (com.ExecuteNonQuery() == 0)
                    {
                        stapelInfo.Error = new CManageError(string.Format("Der Datensatz mit der StapelId : {0} konnte nicht aktualisiert werden.", stapelInfo.ID));
                        return stapelInfo;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text and the step counter are joined with no separator, so the
                // final digit of the message is the step.
                stapelInfo.Error = new CManageError("Fehler beim Abfragen der Stapel-Daten aus der Datenbank." + ex.Message.ToString() + n.ToString());
                return stapelInfo;
            }
            finally
            {
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
            }
            // This line is also reached when no row has the ID. Nothing is written and the info
            // returns without Error, so Modify does not signal a missing stack.
            return stapelInfo;
        }

        /// <summary>
        /// Deletes a stack row and then closes the gap in its group's positions. It returns null on
        /// success and an error when no row had the ID or the connection could not be opened.
        /// Exceptions from either statement propagate to the caller, and this method leaves folder
        /// rows pointing to the stack as they are.
        /// </summary>
        public static CManageError Delete(StapelInfo stapelInfo, OdbcConnection con)
        {
            CManageError error = CheckCon(con);

            if (error != null)
            {
                return error;
            }

            OdbcCommand odbcCom = new OdbcCommand("", con);
            odbcCom.CommandText = "delete from SYS_STAPEL where ID=?";
            odbcCom.Parameters.AddWithValue("", stapelInfo.ID);
            if (odbcCom.ExecuteNonQuery() == 0)
                return new CManageError("Der Stapel konnte nicht gelöscht werden.");

            // Every later stack in the same group moves up one place. Example: positions 1, 2, 3,
            // 4 with 2 deleted become 1, 2, 3. The group and POS come from the passed info, not
            // from the deleted row, so they must match what was stored.
            odbcCom.CommandText = "UPDATE SYS_STAPEL SET POS = POS-1 WHERE USER_ID=? and MODUL=? AND MANDNR=? and KANZLEI=? and BETRIEBNR=? and POS > ?";
            odbcCom.Parameters.Clear();
            odbcCom.Parameters.AddWithValue("", stapelInfo.USER_ID);
            odbcCom.Parameters.AddWithValue("", stapelInfo.MODUL);
            odbcCom.Parameters.AddWithValue("", stapelInfo.MANDNR);
            odbcCom.Parameters.AddWithValue("", stapelInfo.KANZLEI);
            odbcCom.Parameters.AddWithValue("", stapelInfo.BETRIEBNR);
            odbcCom.Parameters.AddWithValue("", stapelInfo.POS);
            odbcCom.ExecuteNonQuery();

            // error is still null at this point, so success returns null.
            return error;
        }


        /// <summary>
        /// Answers whether the group already has a stack whose ART is exactly STANDARD. The
        /// BoolResult message is null for both answers and holds the exception text only when
        /// reading fails.
        /// </summary>
        public static BoolResult CheckStandardStapel(string sKuerzel, int nMandNr, int nKanzlei, int nBetriebNr, int modul, OdbcConnection con)
        {
            CManageError error = CheckCon(con);
            if (error != null)
            {
                return new BoolResult(false, error.ErrorMsg);
            }

            OdbcCommand odbcCom = new OdbcCommand("", con);
            odbcCom.CommandText = "select ID from SYS_STAPEL where USER_ID=? and MODUL=? AND MANDNR=? and KANZLEI=? and BETRIEBNR=? and ART=?";
            odbcCom.Parameters.AddWithValue("", sKuerzel);
            odbcCom.Parameters.AddWithValue("", modul);
            odbcCom.Parameters.AddWithValue("", nMandNr);
            odbcCom.Parameters.AddWithValue("", nKanzlei);
            odbcCom.Parameters.AddWithValue("", nBetriebNr);

            odbcCom.Parameters.AddWithValue("", (int)StackTypes.STANDARD);

            // ExecuteReader runs before the try, so a failing query throws to the caller instead
            // of becoming a false result. Only errors during Read are caught.
            OdbcDataReader odbcReader = odbcCom.ExecuteReader();
            BoolResult result = null;
            try
            {
                if (odbcReader.Read())
                {
                    result = new BoolResult(true, null);
                }
                else
                {
                    result = new BoolResult(false, null);
                }
            }
            catch (Exception ex)
            {
                result = new BoolResult(false, ex.ToString());
            }
            finally
            {
                if (odbcReader != null && !odbcReader.IsClosed)
                {
                    odbcReader.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Prüft ob der Benutzer und der Arbeitsplatz (COMBINEDID in der Form 'KUERZEL:MANDANTENNUMMER:ARBEITSPLATZ') ScanClient-Stapel hat.
        /// </summary>
        /// <param name="sKuerzel"></param>
        /// <param name="nMandNr"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="nBetriebNr"></param>
        /// <param name="sStackId"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static BoolResult CheckScanClientStapel(string sKuerzel, int nMandNr, int nKanzlei, int nBetriebNr, out string sStackId, OdbcConnection con)
        {
            // Finds a ScanClient stack, meaning MODUL 0 and ART exactly UDSC, for the user,
            // MANDNR, KANZLEI and BETRIEBNR. sStackId stays empty unless one is found; with
            // several, the ID of the first row returned is reported. As in CheckStandardStapel, a
            // failing query throws rather than returning false.
            sStackId = String.Empty;
            CManageError error = CheckCon(con);
            if (error != null)
            {
                return new BoolResult(false, error.ErrorMsg);
            }

            OdbcCommand odbcCom = new OdbcCommand("", con);
            odbcCom.CommandText = "select ID from SYS_STAPEL where USER_ID=? and MODUL=? AND MANDNR=? and KANZLEI=? and BETRIEBNR=? and ART=?";
            odbcCom.Parameters.AddWithValue("", sKuerzel);
            odbcCom.Parameters.AddWithValue("", 0);                         //Modul ist immer 0 bei Scanclient Stapeln
            odbcCom.Parameters.AddWithValue("", nMandNr);
            odbcCom.Parameters.AddWithValue("", nKanzlei);
            odbcCom.Parameters.AddWithValue("", nBetriebNr);

            odbcCom.Parameters.AddWithValue("", (int)StackTypes.UDSC);

            OdbcDataReader odbcReader = odbcCom.ExecuteReader();
            BoolResult result = null;
            try
            {
                if (odbcReader.Read())
                {
                    sStackId = odbcReader["ID"].ToString();
                    result = new BoolResult(true, null);
                }
                else
                {
                    result = new BoolResult(false, null);
                }
            }
            catch (Exception ex)
            {
                result = new BoolResult(false, ex.ToString());
            }
            finally
            {
                if (odbcReader != null && !odbcReader.IsClosed)
                {
                    odbcReader.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Prüft ob der Stapelname vorhanden.
        /// </summary>
        /// <param name="sNewStapelName"></param>
        /// <param name="sKuerzel"></param>
        /// <param name="nMandNr"></param>
        /// <param name="nKanzlei"></param>
        /// <param name="nBetriebNr"></param>
        /// <param name="modul"></param>
        /// <param name="con"></param>
        /// <returns></returns>
        public static BoolResult NameExist(string sNewStapelName, string sKuerzel, int nMandNr, int nKanzlei, int nBetriebNr, int modul, OdbcConnection con)
        {
            // Checks for a stack with exactly this NAME in the user's group. True means a match
            // exists. False with a null message means none exists, and false with text means the
            // read failed or the connection could not be opened.
            CManageError error = CheckCon(con);
            if (error != null)
            {
                return new BoolResult(false, error.ErrorMsg);
            }
            // CheckCon opens only a Closed connection. This also tries to open one in any other
            // state that is not Open, and a failure here throws.
            if (con != null && con.State != ConnectionState.Open)
            {
                con.Open();
            }

            OdbcCommand odbcCom = new OdbcCommand("", con);
            odbcCom.CommandText = "select ID from SYS_STAPEL where USER_ID=? and MODUL=? AND MANDNR=? and KANZLEI=? and BETRIEBNR=? and NAME=?";
            odbcCom.Parameters.AddWithValue("", sKuerzel);
            odbcCom.Parameters.AddWithValue("", modul);
            odbcCom.Parameters.AddWithValue("", nMandNr);
            odbcCom.Parameters.AddWithValue("", nKanzlei);
            odbcCom.Parameters.AddWithValue("", nBetriebNr);
            // The name is compared as given. Stored names are cut to 63 characters on write, so a
            // longer candidate is not found even when its truncated form exists.
            odbcCom.Parameters.AddWithValue("", sNewStapelName);

            OdbcDataReader odbcReader = odbcCom.ExecuteReader();
            BoolResult result = null;
            try
            {
                if (odbcReader.Read())
                {
                    result = new BoolResult(true, null);
                }
                else
                {
                    result = new BoolResult(false, null);
                }
            }
            catch (Exception ex)
            {
                result = new BoolResult(false, ex.ToString());
            }
            finally
            {
                if (odbcReader != null && !odbcReader.IsClosed)
                {
                    odbcReader.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Lists the stacks of one MANDNR and KANZLEI across all users, modules and BETRIEBNR
        /// values, leaving out rows whose ART is exactly 2. They are sorted by POS and then
        /// USER_ID, so equal positions of different users sit together. An empty list is a normal
        /// result; Error is set only when the query or a cast fails, and then Result is not
        /// assigned.
        /// </summary>
        public static StapelInfos GetByMandant(int nMandNr, int nKanzlei, OdbcConnection con)
        {
            CManageError error = CheckCon(con);
            StapelInfos stapelInfos = new StapelInfos();
            if (error != null)
            {
                stapelInfos.Error = error;
                return stapelInfos;
            }

            if (con != null && con.State != ConnectionState.Open)
            {
                con.Open();
            }

            OdbcCommand odbcCom = new OdbcCommand("", con);
            odbcCom.CommandText = "select SYS_STAPEL.*, SYS_ERF_MASKEN.NAME as MASK_NAME from SYS_STAPEL\r\nleft join SYS_ERF_MASKEN on SYS_STAPEL.MASKNAME = SYS_ERF_MASKEN.UID where  SYS_STAPEL.MANDNR = ?  and SYS_STAPEL.KANZLEI = ? AND SYS_STAPEL.ART <> 2 order by POS,USER_ID";
            odbcCom.Parameters.AddWithValue("", nMandNr);
            odbcCom.Parameters.AddWithValue("", nKanzlei);

            try
            {
                List<StapelInfo> stackInfoList = new List<StapelInfo>();
                using (OdbcDataReader odbcReader = odbcCom.ExecuteReader())
                {
                    while (odbcReader.Read())
                    {
                        StapelInfo info = new StapelInfo();

                        info.ART = (int)odbcReader["ART"];
                        info.BESCHREIBUNG = odbcReader["BESCHREIBUNG"].ToString();
                        info.BETRIEBNR = (int)odbcReader["BETRIEBNR"];
                        info.BUPERIODE = (int)odbcReader["BUPERIODE"];
                        info.ERSTELLER = odbcReader["ERSTELLER"].ToString();
                        info.ERSTELLT = (DateTime)odbcReader["ERSTELLT"];
                        info.ID = odbcReader["ID"].ToString();
                        info.KANZLEI = (int)odbcReader["KANZLEI"];
                        info.LO_ID = (int)odbcReader["LO_ID"];
                        info.MANDNR = (int)odbcReader["MANDNR"];
                        info.MODUL = (int)odbcReader["MODUL"];
                        info.NAME = odbcReader["NAME"].ToString();
                        info.POS = (int)odbcReader["POS"];
                        info.USER_ID = odbcReader["USER_ID"].ToString();
                        info.ZUS_INFO1 = odbcReader["ZUS_INFO1"].ToString();
                        info.ZUS_INFO2 = odbcReader["ZUS_INFO2"].ToString();
                        info.ZUS_INFO3 = odbcReader["ZUS_INFO3"].ToString();
                        info.ARO = odbcReader["ARO"].ToString();
                        info.MASK_ID = odbcReader["MASKNAME"].ToString();
                        info.MASKNAME = odbcReader["MASK_NAME"].ToString();
                        long nPKNR = -1;
                        long.TryParse(odbcReader["PK_NR"].ToString(), out nPKNR);
                        info.PK_NR = nPKNR;
                        int nFlag = 0;
                        int.TryParse(odbcReader["DIRTY_FLAG"].ToString(), out nFlag);
                        info.DIRTY_FLAG = nFlag;
                        stackInfoList.Add(info);
                    }
                }
                stapelInfos.Result = stackInfoList.ToArray();
            }
            catch (Exception ex)
            {
                stapelInfos.Error = new CManageError(string.Format("Fehler beim ermitteln der Stapeldaten."), ex);
            }
            return stapelInfos;
        }

        /// <summary>
        /// Lists the user's stacks for one group ordered by POS, without rows whose ART is exactly
        /// 2. This read can also write: when the list is empty, a standard stack is created and
        /// returned as the only entry.
        /// </summary>
        public static StapelInfos GetBy_User_Mandant_Modul(string sUser, int nMandNr, int nKanzlei, int nBetriebNr, int modul, OdbcConnection con)
        {
            CManageError error = CheckCon(con);
            StapelInfos stapelInfos = new StapelInfos();
            if (error != null)
            {
                stapelInfos.Error = error;
                return stapelInfos;
            }

            if (con != null && con.State != ConnectionState.Open)
            {
                con.Open();
            }

            OdbcCommand odbcCom = new OdbcCommand("", con);
            odbcCom.CommandText = @"select SYS_STAPEL.*, SYS_ERF_MASKEN.NAME as MASK_NAME from SYS_STAPEL
left join SYS_ERF_MASKEN on SYS_STAPEL.MASKNAME = SYS_ERF_MASKEN.UID where SYS_STAPEL.USER_ID = ? AND SYS_STAPEL.MANDNR = ?  and SYS_STAPEL.KANZLEI = ? and SYS_STAPEL.BETRIEBNR = ? and SYS_STAPEL.MODUL = ? AND SYS_STAPEL.ART <> 2 order by POS";
            odbcCom.Parameters.AddWithValue("", sUser);
            odbcCom.Parameters.AddWithValue("", nMandNr);
            odbcCom.Parameters.AddWithValue("", nKanzlei);
            odbcCom.Parameters.AddWithValue("", nBetriebNr);
            odbcCom.Parameters.AddWithValue("", modul);

            try
            {
                List<StapelInfo> stackInfoList = new List<StapelInfo>();
                using (OdbcDataReader odbcReader = odbcCom.ExecuteReader())
                {
                    while (odbcReader.Read())
                    {
                        StapelInfo info = new StapelInfo();

                        info.ART = (int)odbcReader["ART"];
                        info.BESCHREIBUNG = odbcReader["BESCHREIBUNG"].ToString();
                        info.BETRIEBNR = (int)odbcReader["BETRIEBNR"];
                        info.BUPERIODE = (int)odbcReader["BUPERIODE"];
                        info.ERSTELLER = odbcReader["ERSTELLER"].ToString();
                        info.ERSTELLT = (DateTime)odbcReader["ERSTELLT"];
                        info.ID = odbcReader["ID"].ToString();
                        info.KANZLEI = (int)odbcReader["KANZLEI"];
                        info.LO_ID = (int)odbcReader["LO_ID"];
                        info.MANDNR = (int)odbcReader["MANDNR"];
                        info.MODUL = (int)odbcReader["MODUL"];
                        info.NAME = odbcReader["NAME"].ToString();
                        info.POS = (int)odbcReader["POS"];
                        info.USER_ID = odbcReader["USER_ID"].ToString();
                        info.ZUS_INFO1 = odbcReader["ZUS_INFO1"].ToString();
                        info.ZUS_INFO2 = odbcReader["ZUS_INFO2"].ToString();
                        info.ZUS_INFO3 = odbcReader["ZUS_INFO3"].ToString();
                        info.ARO = odbcReader["ARO"].ToString();
                        info.MASK_ID = odbcReader["MASKNAME"].ToString();
                        info.MASKNAME = odbcReader["MASK_NAME"].ToString();
                        long nPKNR = -1;
                        long.TryParse(odbcReader["PK_NR"].ToString(), out nPKNR);
                        info.PK_NR = nPKNR;
                        int nFlag = 0;
                        int.TryParse(odbcReader["DIRTY_FLAG"].ToString(), out nFlag);
                        info.DIRTY_FLAG = nFlag;
                        stackInfoList.Add(info);
                    }
                }

                // The reader's using block has ended here, so the insert runs on the same
                // connection with no result set open. A group holding only SYSTEM stacks also
                // lists as empty and gets a standard stack added. If creation fails, its info with
                // Error becomes the single entry, while stapelInfos.Error stays null.
                if (stackInfoList.Count <= 0)
                {
                    stackInfoList.Add(CreateStandardStapel(sUser, nMandNr, nKanzlei, nBetriebNr, modul, con));
                }
                stapelInfos.Result = stackInfoList.ToArray();
            }
            catch (Exception ex)
            {
                stapelInfos.Error = new CManageError(string.Format("Fehler beim ermitteln der Stapeldaten."), ex);
            }
            return stapelInfos;
        }

        /// <summary>
        /// Opens the connection only when its state is Closed and returns null for every other
        /// state, including Open. An open failure becomes an error without the exception attached.
        /// con must not be null, because its State is read first.
        /// </summary>
        static CManageError CheckCon(OdbcConnection con)
        {
            if (con.State == ConnectionState.Closed)
            {
                try
                {
                    con.Open();
                }
                catch (Exception)
                {
                    return new CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                }
            }
            return null;
        }

        /// <summary>
        /// Counts the group's stacks that have a non-null POS, and callers add one to get the next
        /// position. The count includes stacks of every ART, SYSTEM ones too. Errors propagate
        /// unchanged to the caller.
        /// </summary>
        private static int GetStackPos(string sKuerzel, int nMandNr, int nKanzlei, int nBetriebNr, int modul, OdbcConnection con)
        {
            int nPos = 0;
            OdbcCommand odbcCom = new OdbcCommand("", con);
            odbcCom.CommandText = "select COUNT(POS) as POS from SYS_STAPEL where USER_ID=? and MODUL=? AND MANDNR=? and KANZLEI=? and BETRIEBNR=?";
            odbcCom.Parameters.AddWithValue("", sKuerzel);
            odbcCom.Parameters.AddWithValue("", modul);
            odbcCom.Parameters.AddWithValue("", nMandNr);
            odbcCom.Parameters.AddWithValue("", nKanzlei);
            odbcCom.Parameters.AddWithValue("", nBetriebNr);
            try
            {
                // Example: a group holding POS 1, 2 and 5 counts 3, so the next stack gets 4; the
                // number follows the count, not the highest POS. A scalar that does not parse as
                // int gives 0.
                if (!int.TryParse(odbcCom.ExecuteScalar().ToString(), out nPos))
                {
                    nPos = 0;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return nPos;
        }

        /// <summary>
        /// Returns the same listing as GetBy_User_Mandant_Modul, narrowed by up to three optional
        /// exact filters, and never creates a stack when nothing matches. Passing null skips a
        /// filter, while an empty string is a real filter that matches empty values.
        /// </summary>
        public static StapelInfos GetBy_User_Mandant_Modul_StackNameAndCo(string sUser, int nMandNr, int nKanzlei, int nBetriebNr, int modul, string sName, string sBeschreibung, int? nStackTypes, OdbcConnection con)
        {
            CManageError error = CheckCon(con);
            StapelInfos stapelInfos = new StapelInfos();
            if (error != null)
            {
                stapelInfos.Error = error;
                return stapelInfos;
            }

            if (con != null && con.State != ConnectionState.Open)
            {
                con.Open();
            }

            using (OdbcCommand odbcCom = new OdbcCommand("", con))
            {
                // Each clause is added only for a non-null argument. Example: sName null,
                // sBeschreibung null and nStackTypes 1 give only "and SYS_STAPEL.ART = ?" and six
                // parameters. Asking for type 2 always yields an empty list, because ART <> 2 is
                // part of the base condition.
                string strSqlName = (sName != null) ? "and SYS_STAPEL.NAME = ?" : "";
                string strSqlBeschr = (sBeschreibung != null) ? "and SYS_STAPEL.BESCHREIBUNG = ?" : "";
                string strSqlArt = (nStackTypes != null) ? "and SYS_STAPEL.ART = ?" : "";
                odbcCom.CommandText = @"select SYS_STAPEL.*, SYS_ERF_MASKEN.NAME as MASK_NAME from SYS_STAPEL
left join SYS_ERF_MASKEN on SYS_STAPEL.MASKNAME = SYS_ERF_MASKEN.UID where SYS_STAPEL.USER_ID = ? AND SYS_STAPEL.MANDNR = ?  and SYS_STAPEL.KANZLEI = ? and SYS_STAPEL.BETRIEBNR = ? and SYS_STAPEL.MODUL = ? AND SYS_STAPEL.ART <> 2  " + strSqlName + " " + strSqlBeschr + " " + strSqlArt + " order by POS";


                odbcCom.Parameters.AddWithValue("", sUser);
                odbcCom.Parameters.AddWithValue("", nMandNr);
                odbcCom.Parameters.AddWithValue("", nKanzlei);
                odbcCom.Parameters.AddWithValue("", nBetriebNr);
                odbcCom.Parameters.AddWithValue("", modul);
                // The optional values are bound in the order their clauses appear in the SQL:
                // name, then description, then type. Positional binding depends on that order.
                if (sName != null)
                    odbcCom.Parameters.AddWithValue("", sName);
                if (sBeschreibung != null)
                    odbcCom.Parameters.AddWithValue("", sBeschreibung);
                if (nStackTypes != null)
                    odbcCom.Parameters.AddWithValue("", nStackTypes.Value);


                try
                {
                    List<StapelInfo> stackInfoList = new List<StapelInfo>();
                    using (OdbcDataReader odbcReader = odbcCom.ExecuteReader())
                    {
                        while (odbcReader.Read())
                        {
                            StapelInfo info = new StapelInfo();

                            info.ART = (int)odbcReader["ART"];
                            info.BESCHREIBUNG = odbcReader["BESCHREIBUNG"].ToString();
                            info.BETRIEBNR = (int)odbcReader["BETRIEBNR"];
                            info.BUPERIODE = (int)odbcReader["BUPERIODE"];
                            info.ERSTELLER = odbcReader["ERSTELLER"].ToString();
                            info.ERSTELLT = (DateTime)odbcReader["ERSTELLT"];
                            info.ID = odbcReader["ID"].ToString();
                            info.KANZLEI = (int)odbcReader["KANZLEI"];
                            info.LO_ID = (int)odbcReader["LO_ID"];
                            info.MANDNR = (int)odbcReader["MANDNR"];
                            info.MODUL = (int)odbcReader["MODUL"];
                            info.NAME = odbcReader["NAME"].ToString();
                            info.POS = (int)odbcReader["POS"];
                            info.USER_ID = odbcReader["USER_ID"].ToString();
                            info.ZUS_INFO1 = odbcReader["ZUS_INFO1"].ToString();
                            info.ZUS_INFO2 = odbcReader["ZUS_INFO2"].ToString();
                            info.ZUS_INFO3 = odbcReader["ZUS_INFO3"].ToString();
                            info.ARO = odbcReader["ARO"].ToString();
                            info.MASK_ID = odbcReader["MASKNAME"].ToString();
                            info.MASKNAME = odbcReader["MASK_NAME"].ToString();
                            long nPKNR = -1;
                            long.TryParse(odbcReader["PK_NR"].ToString(), out nPKNR);
                            info.PK_NR = nPKNR;
                            int nFlag = 0;
                            int.TryParse(odbcReader["DIRTY_FLAG"].ToString(), out nFlag);
                            info.DIRTY_FLAG = nFlag;

                            stackInfoList.Add(info);
                        }
                    }

                    stapelInfos.Result = stackInfoList.ToArray();
                }
                catch (Exception ex)
                {
                    stapelInfos.Error = new CManageError(string.Format("Fehler beim ermitteln der Stapeldaten."), ex);
                }
            }
            return stapelInfos;
        }
        /// <summary>
        /// Returns the highest folder POS in a stack. It gives -1 with error set when the
        /// connection cannot be opened, 0 when the stack has no folders, and otherwise the maximum.
        /// A failing query sets error and leaves the -1 start value.
        /// </summary>
        public static int GetMaxFolderPos(string sStackId, OdbcConnection con, out CManageError error)
        {
            error = CheckCon(con);
            if (error != null)
            {
                return -1;
            }

            string sql = "select MAX(POS) as POS from SYS_MAPPEN where STAPEL_ID=? ";
            int nMaxPos = -1;
            using (OdbcCommand com = new OdbcCommand(sql, con))
            {
                try
                {
                    com.Parameters.AddWithValue("", sStackId);
                    using (OdbcDataReader datareader = com.ExecuteReader())
                    {
                        if (datareader.Read())
                        {
                            // MAX over no rows yields one row holding NULL, which is mapped to 0.
                            if (datareader.IsDBNull(0))
                            {
                                nMaxPos = 0;
                            }
                            else
                            {
                                // A value that does not parse as int also gives 0, because
                                // TryParse resets the out value.
                                int.TryParse(datareader["POS"].ToString(), out nMaxPos);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    error = new CManageError(string.Format("Unbekannte Fehler in GetMaxFolderPos bei Pareameter 'sStackId' :{0}", sStackId.ToString()), ex);
                }
            }
            return nMaxPos;
        }
        /// <summary>
        /// Reports whether any stack exists for this MANDNR, KANZLEI and BETRIEBNR, whatever its
        /// user, module or type. There are three outcomes: a result with true or false, a result
        /// with Error when the connection cannot be opened, and null when the query fails.
        /// </summary>
        public static BoolResult IsInUse(int nMandNr, int nKanzlei, int nBetriebNr, OdbcConnection con)
        {
            BoolResult boolres = new BoolResult(false, null);
            CManageError error = CheckCon(con);
            StapelInfos stapelInfos = new StapelInfos();
            if (error != null)
            {
                boolres.Error = error;
                return boolres;
            }

            if (con != null && con.State != ConnectionState.Open)
            {
                con.Open();
            }

            OdbcCommand odbcCom = new OdbcCommand("", con);
            odbcCom.CommandText = @"select ID from SYS_STAPEL where SYS_STAPEL.MANDNR = ?  and SYS_STAPEL.KANZLEI = ? and SYS_STAPEL.BETRIEBNR = ?";
            odbcCom.Parameters.AddWithValue("", nMandNr);
            odbcCom.Parameters.AddWithValue("", nKanzlei);
            odbcCom.Parameters.AddWithValue("", nBetriebNr);

            try
            {
                List<StapelInfo> stackInfoList = new List<StapelInfo>();
                using (OdbcDataReader odbcReader = odbcCom.ExecuteReader())
                {
                    // The first row is enough, and the loop body returns at once.
                    while (odbcReader.Read())
                    {
                        boolres.Result = true;
                        return boolres;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
            return boolres;
        }

        /// <summary>
        /// Lists all stacks of one user across every group, ordered by POS alone, leaving out rows
        /// whose ART is exactly 2. There is no mask join, so MASKNAME stays unset on the results.
        /// </summary>
        public static StapelInfos GetByUserID(string sUser, OdbcConnection odbcCon)
        {
            CManageError error = CheckCon(odbcCon);
            StapelInfos stapelInfos = new StapelInfos();
            if (error != null)
            {
                stapelInfos.Error = error;
                return stapelInfos;
            }

            if (odbcCon != null && odbcCon.State != ConnectionState.Open)
            {
                odbcCon.Open();
            }

            OdbcCommand odbcCom = new OdbcCommand("", odbcCon);
            odbcCom.CommandText = "select * from SYS_STAPEL where USER_ID = ? AND SYS_STAPEL.ART <> 2  ORDER BY POS";
            odbcCom.Parameters.AddWithValue("", sUser);
            try
            {
                List<StapelInfo> stackInfoList = new List<StapelInfo>();
                using (OdbcDataReader odbcReader = odbcCom.ExecuteReader())
                {
                    while (odbcReader.Read())
                    {
                        StapelInfo info = new StapelInfo();

                        info.ART = (int)odbcReader["ART"];
                        info.BESCHREIBUNG = odbcReader["BESCHREIBUNG"].ToString();
                        info.BETRIEBNR = (int)odbcReader["BETRIEBNR"];
                        info.BUPERIODE = (int)odbcReader["BUPERIODE"];
                        info.ERSTELLER = odbcReader["ERSTELLER"].ToString();
                        info.ERSTELLT = (DateTime)odbcReader["ERSTELLT"];
                        info.ID = odbcReader["ID"].ToString();
                        info.KANZLEI = (int)odbcReader["KANZLEI"];
                        info.LO_ID = (int)odbcReader["LO_ID"];
                        info.MANDNR = (int)odbcReader["MANDNR"];
                        info.MODUL = (int)odbcReader["MODUL"];
                        info.NAME = odbcReader["NAME"].ToString();
                        // Here a NULL POS becomes 0 instead of causing an error, unlike the other
                        // list readers.
                        if (odbcReader["POS"] != DBNull.Value)
                        {
                            info.POS = Convert.ToInt32(odbcReader["POS"].ToString());
                        }
                        else
                        {
                            info.POS = 0;
                        }
                        info.USER_ID = odbcReader["USER_ID"].ToString();
                        info.ZUS_INFO1 = odbcReader["ZUS_INFO1"].ToString();
                        info.ZUS_INFO2 = odbcReader["ZUS_INFO2"].ToString();
                        info.ZUS_INFO3 = odbcReader["ZUS_INFO3"].ToString();
                        info.ARO = odbcReader["ARO"].ToString();
                        info.MASK_ID = odbcReader["MASKNAME"].ToString();
                        long nPKNR = -1;
                        long.TryParse(odbcReader["PK_NR"].ToString(), out nPKNR);
                        info.PK_NR = nPKNR;
                        int nFlag = 0;
                        int.TryParse(odbcReader["DIRTY_FLAG"].ToString(), out nFlag);
                        info.DIRTY_FLAG = nFlag;
                        stackInfoList.Add(info);
                    }
                }
                stapelInfos.Result = stackInfoList.ToArray();
            }
            catch (Exception ex)
            {
                stapelInfos.Error = new CManageError(string.Format("Fehler beim ermitteln der Stapeldaten."), ex);
            }
            return stapelInfos;
        }

        /// <summary>
        /// Lists stacks whose USER_ID starts with FEHLERHAFT, across all users. Only ID, USER_ID,
        /// MANDNR and MODUL are filled, and every other field keeps its default.
        /// </summary>
        public static StapelInfos GetByUsers_ErrorOnly(OdbcConnection odbcCon)
        {
            CManageError error = CheckCon(odbcCon);
            StapelInfos stapelInfos = new StapelInfos();
            if (error != null)
            {
                stapelInfos.Error = error;
                return stapelInfos;
            }

            if (odbcCon != null && odbcCon.State != ConnectionState.Open)
            {
                odbcCon.Open();
            }

            OdbcCommand odbcCom = new OdbcCommand("", odbcCon);
            // In LIKE, _ matches any single character, so the pattern finds FEHLERHAFT followed by
            // at least one character of any kind, not only by an underscore. DISTINCT includes ID,
            // so each stack appears once.
            odbcCom.CommandText = "select DISTINCT ID, USER_ID, MANDNR, MODUL from SYS_STAPEL where USER_ID like 'FEHLERHAFT_%'";
            try
            {
                List<StapelInfo> stackInfoList = new List<StapelInfo>();
                using (OdbcDataReader odbcReader = odbcCom.ExecuteReader())
                {
                    while (odbcReader.Read())
                    {
                        StapelInfo info = new StapelInfo();
                        info.ID = odbcReader["ID"].ToString();
                        info.USER_ID = odbcReader["USER_ID"].ToString();
                        info.MANDNR = (int)odbcReader["MANDNR"];
                        info.MODUL = (int)odbcReader["MODUL"];
                        stackInfoList.Add(info);
                    }
                }

                stapelInfos.Result = stackInfoList.ToArray();
            }
            catch (Exception ex)
            {
                stapelInfos.Error = new CManageError(string.Format("Fehler beim ermitteln der Stapeldaten."), ex);
            }
            return stapelInfos;
        }

        /// <summary>
        /// Runs the same query as GetByUserID for the given USER_ID. The ID passed in alone decides
        /// which stacks come back, because the SQL adds no further condition.
        /// </summary>
        public static StapelInfos GetByUserID_ErrorOnly(string USER_ID, OdbcConnection odbcCon)
        {
            CManageError error = CheckCon(odbcCon);
            StapelInfos stapelInfos = new StapelInfos();
            if (error != null)
            {
                stapelInfos.Error = error;
                return stapelInfos;
            }

            if (odbcCon != null && odbcCon.State != ConnectionState.Open)
            {
                odbcCon.Open();
            }

            OdbcCommand odbcCom = new OdbcCommand("", odbcCon);
            odbcCom.CommandText = "select * from SYS_STAPEL where USER_ID = ? AND SYS_STAPEL.ART <> 2 ORDER BY POS";
            odbcCom.Parameters.AddWithValue("", USER_ID);
            try
            {
                List<StapelInfo> stackInfoList = new List<StapelInfo>();
                using (OdbcDataReader odbcReader = odbcCom.ExecuteReader())
                {
                    while (odbcReader.Read())
                    {
                        StapelInfo info = new StapelInfo();

                        info.ART = (int)odbcReader["ART"];
                        info.BESCHREIBUNG = odbcReader["BESCHREIBUNG"].ToString();
                        info.BETRIEBNR = (int)odbcReader["BETRIEBNR"];
                        info.BUPERIODE = (int)odbcReader["BUPERIODE"];
                        info.ERSTELLER = odbcReader["ERSTELLER"].ToString();
                        info.ERSTELLT = (DateTime)odbcReader["ERSTELLT"];
                        info.ID = odbcReader["ID"].ToString();
                        info.KANZLEI = (int)odbcReader["KANZLEI"];
                        info.LO_ID = (int)odbcReader["LO_ID"];
                        info.MANDNR = (int)odbcReader["MANDNR"];
                        info.MODUL = (int)odbcReader["MODUL"];
                        info.NAME = odbcReader["NAME"].ToString();
                        // Unlike GetByUserID, POS is cast directly, so a NULL POS fails the whole
                        // call with Error and no Result.
                        info.POS = (int)odbcReader["POS"];
                        info.USER_ID = odbcReader["USER_ID"].ToString();
                        info.ZUS_INFO1 = odbcReader["ZUS_INFO1"].ToString();
                        info.ZUS_INFO2 = odbcReader["ZUS_INFO2"].ToString();
                        info.ZUS_INFO3 = odbcReader["ZUS_INFO3"].ToString();
                        info.ARO = odbcReader["ARO"].ToString();
                        info.MASK_ID = odbcReader["MASKNAME"].ToString();
                        long nPKNR = -1;
                        long.TryParse(odbcReader["PK_NR"].ToString(), out nPKNR);
                        info.PK_NR = nPKNR;
                        int nFlag = 0;
                        int.TryParse(odbcReader["DIRTY_FLAG"].ToString(), out nFlag);
                        info.DIRTY_FLAG = nFlag;
                        stackInfoList.Add(info);
                    }
                }
                stapelInfos.Result = stackInfoList.ToArray();
            }
            catch (Exception ex)
            {
                stapelInfos.Error = new CManageError(string.Format("Fehler beim ermitteln der Stapeldaten."), ex);
            }
            return stapelInfos;
        }

        /// <summary>
        /// Legt einen Stapel nur in der Datenbank an. Der Inhalt des Stapels wird nicht behandelt!
        /// </summary>
        /// <param name="stapelInfo"></param>
        /// <param name="odbcCon"></param>
        /// <returns></returns>
        public static StapelInfo CreateErrorStapel(StapelInfo stapelInfo, OdbcConnection odbcCon)
        {
            // Inserts the given info exactly as it is, keeping its ID, POS, name length, PK_NR and
            // DIRTY_FLAG. There is no CheckCon, no position calculation and no error wrapping. The
            // connection must already be open, and any failure throws to the caller. The argument
            // itself is returned.
            StapelInfo sInfo = new StapelInfo();
            // Unlike the Create overloads, this column list includes DIRTY_FLAG, for 21
            // placeholders bound in the order below.
            OdbcCommand odbcCom = new OdbcCommand(@"INSERT INTO SYS_STAPEL(ID,NAME,USER_ID,BESCHREIBUNG,MODUL,LO_ID,MANDNR,ART,BUPERIODE,ZUS_INFO1,ZUS_INFO2,ZUS_INFO3,ERSTELLT,ERSTELLER,KANZLEI,BETRIEBNR,POS,ARO,MASKNAME,PK_NR, DIRTY_FLAG ) VALUES(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)", odbcCon);


            odbcCom.Parameters.AddWithValue("", stapelInfo.ID);
            odbcCom.Parameters.AddWithValue("", stapelInfo.NAME);
            odbcCom.Parameters.AddWithValue("", stapelInfo.USER_ID);
            odbcCom.Parameters.AddWithValue("", stapelInfo.BESCHREIBUNG);
            odbcCom.Parameters.AddWithValue("", stapelInfo.MODUL);
            odbcCom.Parameters.AddWithValue("", stapelInfo.LO_ID);
            odbcCom.Parameters.AddWithValue("", stapelInfo.MANDNR);
            odbcCom.Parameters.AddWithValue("", stapelInfo.ART);
            odbcCom.Parameters.AddWithValue("", stapelInfo.BUPERIODE);
            odbcCom.Parameters.AddWithValue("", stapelInfo.ZUS_INFO1);
            odbcCom.Parameters.AddWithValue("", stapelInfo.ZUS_INFO2);
            odbcCom.Parameters.AddWithValue("", stapelInfo.ZUS_INFO3);
            odbcCom.Parameters.AddWithValue("", stapelInfo.ERSTELLT);
            odbcCom.Parameters.AddWithValue("", stapelInfo.ERSTELLER);
            odbcCom.Parameters.AddWithValue("", stapelInfo.KANZLEI);
            odbcCom.Parameters.AddWithValue("", stapelInfo.BETRIEBNR);
            odbcCom.Parameters.AddWithValue("", stapelInfo.POS);
            odbcCom.Parameters.AddWithValue("", stapelInfo.ARO);
            odbcCom.Parameters.AddWithValue("", stapelInfo.MASK_ID);
            odbcCom.Parameters.AddWithValue("", stapelInfo.PK_NR);
            odbcCom.Parameters.AddWithValue("", stapelInfo.DIRTY_FLAG);

            odbcCom.ExecuteNonQuery();

            return stapelInfo;
        }

        /// <summary>
        /// Changes only the USER_ID of the row with the given ID. It bypasses Modify's group check
        /// and leaves POS unchanged, so the stack keeps its old number in the new user's list.
        /// There is no connection check and no result check: zero affected rows go unnoticed and
        /// failures throw. The argument is returned.
        /// </summary>
        public static StapelInfo ModifyForCapDiag(StapelInfo _StapelInfo, OdbcConnection odbcCon)
        {
            StapelInfo sInfo = _StapelInfo;

            string strCmd = @"UPDATE SYS_STAPEL SET USER_ID = ?  WHERE ID = ?";
            OdbcCommand odbcCom = new OdbcCommand(strCmd, odbcCon);
            odbcCom.Parameters.AddWithValue("", _StapelInfo.USER_ID);
            odbcCom.Parameters.AddWithValue("", _StapelInfo.ID);
            odbcCom.ExecuteNonQuery();

            return sInfo;
        }

        /// <summary>
        /// Counts SYS_DMS_HEFT rows linked to the stack's folders. The inner join counts per link
        /// row: a folder with three such rows adds 3 and a folder with none adds nothing. A stack
        /// without folders returns 0.
        /// </summary>
        public static int GetDocCountFromDB(string sStackUID, OdbcConnection odbcCon)
        {
            int nRetVal = 0;
            if (odbcCon.State != ConnectionState.Open) odbcCon.Open();
            string strSql = @" SELECT COUNT(*) FROM SYS_MAPPEN AS Mappe
                    INNER JOIN SYS_DMS_HEFT AS Heftung ON Mappe.ID = Heftung.MAPPEN_ID
                    WHERE Mappe.STAPEL_ID = ?";

            using (OdbcCommand odbcCom = new OdbcCommand(strSql, odbcCon))
            {
                odbcCom.Parameters.AddWithValue("", sStackUID);
                object obj = odbcCom.ExecuteScalar();
                if (obj != DBNull.Value) nRetVal = Convert.ToInt32(obj);
            }
            return nRetVal;
        }

        /// <summary>
        /// Reads DIRTY_FLAG for one stack, and a NULL value gives 0. The (int) unboxing needs the
        /// driver to return an Int32.
        /// </summary>
        public static int GetDirtyFlagFromDB(string sStackUID, OdbcConnection odbcCon)
        {
            if (odbcCon.State != ConnectionState.Open) odbcCon.Open();
            string strSql = "SELECT DIRTY_FLAG FROM SYS_STAPEL WHERE ID = ?";

            using (OdbcCommand odbcCom = new OdbcCommand(strSql, odbcCon))
            {
                odbcCom.Parameters.AddWithValue("", sStackUID);
                object obj = odbcCom.ExecuteScalar();
                if (obj != DBNull.Value)
                {
                    return (int)obj;
                }
            }
            return 0;
        }

        /// <summary>
        /// Adds count to DIRTY_FLAG in one UPDATE, so the addition happens inside the database
        /// rather than as a read followed by a write here. A negative count lowers the value. An
        /// unknown ID changes nothing, without any signal.
        /// </summary>
        public static void AddCountToDirtyFlag(string sStackUID, int count, OdbcConnection odbcCon)
        {
            if (odbcCon.State != ConnectionState.Open) odbcCon.Open();
            // In SQL, NULL plus a number is NULL, so a row whose DIRTY_FLAG is NULL stays NULL and
            // reads back as 0 through GetDirtyFlagFromDB.
            string strSql = "UPDATE SYS_STAPEL SET DIRTY_FLAG = DIRTY_FLAG + ? WHERE ID = ?";
            using (OdbcCommand odbcCom = new OdbcCommand(strSql, odbcCon))
            {
                odbcCom.Parameters.AddWithValue("", count);
                odbcCom.Parameters.AddWithValue("", sStackUID);
                odbcCom.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Resets the counter to 0. This also turns a NULL DIRTY_FLAG into 0, after which
        /// AddCountToDirtyFlag can add to it.
        /// </summary>
        public static void ClearDirtyFlag(string sStackUID, OdbcConnection odbcCon)
        {
            if (odbcCon.State != ConnectionState.Open) odbcCon.Open();
            string strSql = "UPDATE SYS_STAPEL SET DIRTY_FLAG = 0 WHERE ID = ?";
            using (OdbcCommand odbcCom = new OdbcCommand(strSql, odbcCon))
            {
                odbcCom.Parameters.AddWithValue("", sStackUID);
                odbcCom.ExecuteNonQuery();
            }
        }
    }
}
