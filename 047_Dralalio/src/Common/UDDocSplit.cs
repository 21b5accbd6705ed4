/*
 * Keeps the split records of one HEFT_ID in two parallel forms, rows of a typed SYS_BU_SPLIT
 * DataTable and a List of SplitInfo objects, and reads and writes the same records in the database
 * over ODBC. Init binds the table and the heft id, and either builds the list from the non-deleted
 * rows or takes a supplied array. AddNew, Update and DeleteByBU_SLPIT_GUID then change row and
 * list together, matching them through the SplitInfo ID (HEFT_ID followed by a five-digit SPLITNR)
 * or through BU_SLPIT_GUID. The static methods work directly on SYS_BU_SPLIT or the archive table
 * SYS_BU_SPLIT_ARC: they read by heft id, delete by id, guid or heft id, and save by first
 * renumbering with SplitToRightOrder and then deleting and reinserting each split by its guid.
 * Most failures come back in a BoolResult, while the argument checks in Update and Init throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Odbc;
using UAManagement;
using System.Windows.Forms;
using Infragistics.Win;
using UAManagement.Fibu;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using WELTADOR;
using UAServiceDS;
using Infragistics.Win.UltraWinTabControl;
using static Dralalio.DB.dSBewegungsDaten;
using Dralalio.Common;

namespace Dralalio.Common
{
    /// <summary>
    /// Instance methods expect Init to have run first, because until then _sys_bu_SplitDataTable is
    /// null and only the empty list from the constructor exists.
    /// </summary>
    public class UDDocSplit
    {
        /// <summary>
        /// Aktualisiert einen SplitInfo in den Internen Strukturen.
        /// </summary>
        /// <param name="splitInfo">Das SplitInfo-Objekt welches Aktualisiert werden soll.</param>
        /// <returns>Ein BoolResult-Object, das etwaige Fehler enthält.</returns>
        public BoolResult Update(SplitInfo splitInfo)
        {
            // A null argument throws instead of returning a failed BoolResult, unlike the failure
            // path further down.
            if (splitInfo == null)
            {
                throw new ArgumentException("Die übergebene Parametr splitInfo darf nicht null sein");
            }

            BoolResult rt = new BoolResult(true, (string)null);

            // The split number is the last five characters of the ID. An ID of 32 characters
            // followed by "00003" gives 3, and an ID that is too short or not numeric at the end
            // gives -1 and throws here.
            int nSplittNummer = GetSplittNummerFromSplitInfoId(splitInfo.ID);
            if (nSplittNummer == -1)
            {
                throw new ArgumentException("Die ID der übergebenen SplitInfo-Objektes ist ungültig oder nicht gesetzt.");
            }

            SplitInfo containedsplit = null;
            // Rows are matched by SPLITNR alone, and the HEFT_ID part of the ID is not compared.
            // If no non-deleted row has that number, nothing changes and the result stays true.
            foreach (SYS_BU_SPLITRow dr in _sys_bu_SplitDataTable.Rows)
            {
                if (dr.RowState != DataRowState.Deleted && dr.SPLITNR == nSplittNummer)
                {

                    try
                    {
                        dr.BELEGFELD2 = splitInfo.BELEGFELD2;
                        dr.BRUTTO = splitInfo.BRUTTO;
                        dr.BUCHFLAG = splitInfo.BUCHFLAG;
                        dr.BUTEXT = splitInfo.BUTEXT;
                        dr.GKONTO = splitInfo.GKONTO;
                        dr.GKONTO_BEZ_ = splitInfo.GKONTO_BEZ_;
                        dr.KOST1 = splitInfo.KOST1;
                        dr.KOST_1_BEZ_ = splitInfo.KOST_1_BEZ_;
                        dr.KOST2 = splitInfo.KOST2;
                        dr.KOST_2_BEZ_ = splitInfo.KOST_2_BEZ_;
                        dr.KOSTMENGE = splitInfo.KOSTMENGE;
                        dr.KST = splitInfo.KST;
                        dr.KTR = splitInfo.KTR;
                        dr.MWST = splitInfo.MWST;
                        dr.NETTO = splitInfo.NETTO;
                        dr.SL_BU = splitInfo.SL_BU;
                        dr.UKNR = splitInfo.UKNR;

                        // A date without a value leaves the row's existing date in place instead
                        // of clearing it.
                        if (splitInfo.SYS_DATUM_01.HasValue) dr.SYS_DATUM_01 = splitInfo.SYS_DATUM_01.Value;
                        if (splitInfo.SYS_DATUM_02.HasValue) dr.SYS_DATUM_02 = splitInfo.SYS_DATUM_02.Value;
                        if (splitInfo.SYS_DATUM_03.HasValue) dr.SYS_DATUM_03 = splitInfo.SYS_DATUM_03.Value;
                        if (splitInfo.SYS_DATUM_04.HasValue) dr.SYS_DATUM_04 = splitInfo.SYS_DATUM_04.Value;
                        if (splitInfo.SYS_DATUM_05.HasValue) dr.SYS_DATUM_05 = splitInfo.SYS_DATUM_05.Value;

                        // Null and empty strings are both stored in the row as "", so the row
                        // never receives a null from this method.
                        dr.SYS_STRING_01 = string.IsNullOrEmpty(splitInfo.SYS_STRING_01) ? "" : splitInfo.SYS_STRING_01;
                        dr.SYS_STRING_02 = string.IsNullOrEmpty(splitInfo.SYS_STRING_02) ? "" : splitInfo.SYS_STRING_02;
                        dr.SYS_STRING_03 = string.IsNullOrEmpty(splitInfo.SYS_STRING_03) ? "" : splitInfo.SYS_STRING_03;
                        dr.SYS_STRING_04 = string.IsNullOrEmpty(splitInfo.SYS_STRING_04) ? "" : splitInfo.SYS_STRING_04;
                        dr.SYS_STRING_05 = string.IsNullOrEmpty(splitInfo.SYS_STRING_05) ? "" : splitInfo.SYS_STRING_05;
                        dr.SYS_STRING_06 = string.IsNullOrEmpty(splitInfo.SYS_STRING_06) ? "" : splitInfo.SYS_STRING_06;
                        dr.SYS_STRING_07 = string.IsNullOrEmpty(splitInfo.SYS_STRING_07) ? "" : splitInfo.SYS_STRING_07;
                        dr.SYS_STRING_08 = string.IsNullOrEmpty(splitInfo.SYS_STRING_08) ? "" : splitInfo.SYS_STRING_08;
                        dr.SYS_STRING_09 = string.IsNullOrEmpty(splitInfo.SYS_STRING_09) ? "" : splitInfo.SYS_STRING_09;
                        dr.SYS_STRING_10 = string.IsNullOrEmpty(splitInfo.SYS_STRING_10) ? "" : splitInfo.SYS_STRING_10;

                        // The guid is treated like the SYS_STRING fields, so a missing guid
                        // becomes "" in the row.
                        dr.BU_SLPIT_GUID = string.IsNullOrEmpty(splitInfo.BU_SLPIT_GUID) ? "" : splitInfo.BU_SLPIT_GUID;
                    }
                    catch (Exception eSpr)
                    {
                        // When a setter throws, the row may already hold some of the new values,
                        // but the list is not touched because the method returns before the list
                        // step.
                        rt.Result = false;
                        rt.Error = new CManageError("Es ist ein Fehler beim Aktualiseren interner Struktur aufgetreten.", eSpr);
                        return rt;
                    }

                    // The list is searched by the full ID. A match is updated in place. Otherwise
                    // the caller's own object is added, so later changes to that object show up in
                    // Items.
                    containedsplit = _Splits.FirstOrDefault(f => f.ID == splitInfo.ID);

                    if (containedsplit != null)
                    {
                        containedsplit.BELEGFELD2 = splitInfo.BELEGFELD2;
                        containedsplit.BRUTTO = splitInfo.BRUTTO;
                        containedsplit.BUCHFLAG = splitInfo.BUCHFLAG;
                        containedsplit.BUTEXT = splitInfo.BUTEXT;
                        containedsplit.GKONTO = splitInfo.GKONTO;
                        containedsplit.GKONTO_BEZ_ = splitInfo.GKONTO_BEZ_;
                        containedsplit.KOST_1_BEZ_ = splitInfo.KOST_1_BEZ_;
                        containedsplit.KOST_2_BEZ_ = splitInfo.KOST_2_BEZ_;

                        containedsplit.KOST1 = splitInfo.KOST1;
                        containedsplit.KOST2 = splitInfo.KOST2;
                        containedsplit.KOSTMENGE = splitInfo.KOSTMENGE;
                        containedsplit.KST = splitInfo.KST;
                        containedsplit.KTR = splitInfo.KTR;
                        containedsplit.MWST = splitInfo.MWST;
                        containedsplit.NETTO = splitInfo.NETTO;
                        containedsplit.SL_BU = splitInfo.SL_BU;
                        // Unlike the row, the list entry takes the nullable dates as they are,
                        // including null, and the strings below without the "" substitution.
                        containedsplit.SYS_DATUM_01 = splitInfo.SYS_DATUM_01;
                        containedsplit.SYS_DATUM_02 = splitInfo.SYS_DATUM_02;
                        containedsplit.SYS_DATUM_03 = splitInfo.SYS_DATUM_03;
                        containedsplit.SYS_DATUM_04 = splitInfo.SYS_DATUM_04;
                        containedsplit.SYS_DATUM_05 = splitInfo.SYS_DATUM_05;
                        containedsplit.SYS_STRING_01 = splitInfo.SYS_STRING_01;
                        containedsplit.SYS_STRING_02 = splitInfo.SYS_STRING_02;
                        containedsplit.SYS_STRING_03 = splitInfo.SYS_STRING_03;
                        containedsplit.SYS_STRING_04 = splitInfo.SYS_STRING_04;
                        containedsplit.SYS_STRING_05 = splitInfo.SYS_STRING_05;
                        containedsplit.SYS_STRING_06 = splitInfo.SYS_STRING_06;
                        containedsplit.SYS_STRING_07 = splitInfo.SYS_STRING_07;
                        containedsplit.SYS_STRING_08 = splitInfo.SYS_STRING_08;
                        containedsplit.SYS_STRING_09 = splitInfo.SYS_STRING_09;
                        containedsplit.SYS_STRING_10 = splitInfo.SYS_STRING_10;
                        // UKNR comes from the row just written, which at this point holds
                        // splitInfo.UKNR.
                        containedsplit.UKNR = dr.UKNR;
                        containedsplit.BU_SLPIT_GUID = splitInfo.BU_SLPIT_GUID;
                    }
                    else
                    {
                        _Splits.Add(splitInfo);
                    }

                    // Only the first matching non-deleted row is updated.
                    break;
                }
            }
            return rt;
        }


        /// <summary>
        /// Löscht einen SplitInfo mit der angegebenen BU_SLPIT_GUID aus den Internen Strukturen.
        /// </summary>
        /// <returns>Ein BoolResult-Object, das etwaige Fehler enthält.</returns>
        public BoolResult DeleteByBU_SLPIT_GUID(string sBU_SLPIT_GUID)
        {
            // Removes the split from both the list and the table. A guid with no match in either
            // place still returns success.
            BoolResult r = new BoolResult { Error = null, Result = true };

            // An empty or null guid returns a failed result and removes nothing.
            if (string.IsNullOrEmpty(sBU_SLPIT_GUID))
            {
                r.Error = new CManageError("Das Object splitInfo.BU_SLPIT_GUID ist Null oder leer.");
                r.Result = false;
                return r;
            }

            // SingleOrDefault throws InvalidOperationException if two list entries share the guid,
            // and that exception is not caught here.
            SplitInfo si = _Splits.SingleOrDefault(f => f.BU_SLPIT_GUID == sBU_SLPIT_GUID);
            if (si != null) _Splits.Remove(si);

            // The rows are copied to a list first, so deleting rows during the loop does not
            // change the collection being enumerated. Delete removes a newly added row from the
            // table outright and marks any other row as Deleted until changes are accepted.
            foreach (SYS_BU_SPLITRow dr in _sys_bu_SplitDataTable.Rows.Cast<SYS_BU_SPLITRow>().ToList())
            {
                if (dr.RowState != DataRowState.Deleted && dr.BU_SLPIT_GUID == sBU_SLPIT_GUID)
                {
                    dr.Delete();
                }
            }

            return r;
        }

        /// <summary>
        /// Starts with an empty list and no table. Init must supply the table before rows can be
        /// added or changed.
        /// </summary>
        public UDDocSplit()
        {
            _Splits = new List<SplitInfo>();
            _sHeftID = null;
        }

        /// <summary>
        /// Returns the internal list itself, not a copy, so callers that add or remove entries
        /// change the state that Update and DeleteByBU_SLPIT_GUID work on.
        /// </summary>
        public List<SplitInfo> Items
        {
            get
            {
                return _Splits;
            }
        }

        /// <summary>
        /// The typed table bound by Init. New rows are added to it and existing rows are changed or
        /// deleted in it.
        /// </summary>
        SYS_BU_SPLITDataTable _sys_bu_SplitDataTable = null;
  
        /// <summary>
        /// Heft id written into every row created by CreateTableRow.
        /// </summary>
        string _sHeftID = null;
        /// <summary>
        /// In-memory SplitInfo mirror of the table. The first Init fills it from the non-deleted
        /// rows.
        /// </summary>
        List<SplitInfo> _Splits = null;

        /// <summary>
        /// Binds the table, renumbers rows that have no split number, and rebuilds the list from
        /// every non-deleted row.
        /// </summary>
        internal void Init(SYS_BU_SPLITDataTable sys_bu_SplitDataTable, string sHeftID)
        {
            if (sys_bu_SplitDataTable == null || sys_bu_SplitDataTable.Rows == null)
            {
                throw new ArgumentException("Die übergebenen Parameter 'sys_bu_SplitDataTable' und 'sys_bu_SplitDataTable.Rows' dürfen nicht 'NULL' sein.");
            }

            _sys_bu_SplitDataTable = sys_bu_SplitDataTable;
            _sHeftID = sHeftID;
            // Clearing first keeps repeated Init calls from adding the same splits twice.
            _Splits.Clear();

            int nMaxSplittNummer;
            // Runs before the list is built, because each SplitInfo ID is formed from SPLITNR.
            // Rows still at 0 would otherwise all get the same "...00000" suffix. The returned
            // maximum is not used here.
            SetSplitNumbers(out nMaxSplittNummer);

            foreach (SYS_BU_SPLITRow dr in _sys_bu_SplitDataTable.Rows)
            {
                if (dr.RowState != DataRowState.Deleted) _Splits.Add(CreateSplittInfo4TableRow(dr));
            }
        }

        /// <summary>
        /// Takes the list from the given array without checking the table and without renumbering.
        /// ToList creates a new list, so a list obtained earlier from Items stays cleared and is no
        /// longer the one in use. A null array leaves the current list empty.
        /// </summary>
        internal void Init(SYS_BU_SPLITDataTable sys_bu_SplitDataTable, string sHeftID, SplitInfo[] splits)
        {
            _sys_bu_SplitDataTable = sys_bu_SplitDataTable;
            _sHeftID = sHeftID;
            _Splits.Clear();
            if (splits != null) _Splits = splits.ToList();
        }         

        /// <summary>
        /// Builds a SplitInfo from a row, whether or not that row has been added to the table yet.
        /// A null row gives null.
        /// </summary>
        internal SplitInfo CreateSplittInfo4TableRow(SYS_BU_SPLITRow splitRow)
        {
            if (splitRow == null) return null;

            // SPLITNR is padded to at least five digits. HEFT_ID "H" with SPLITNR 7 gives
            // "H00007", and this is the form that GetSplittNummerFromSplitInfoId reads back.
            string sSplitInfoID = string.Format("{0}{1}", splitRow.HEFT_ID, splitRow.SPLITNR.ToString("00000"));

            SplitInfo si = new SplitInfo
            {
                BELEGFELD2 = splitRow.BELEGFELD2,
                BRUTTO = splitRow.BRUTTO,
                BUCHFLAG = splitRow.BUCHFLAG,
                BUTEXT = splitRow.BUTEXT,
                GKONTO = splitRow.GKONTO,
                GKONTO_BEZ_ = splitRow.GKONTO_BEZ_,
                KOST_1_BEZ_ = splitRow.KOST_1_BEZ_,
                KOST_2_BEZ_ = splitRow.KOST_2_BEZ_,
                KOST1 = splitRow.KOST1,
                KOST2 = splitRow.KOST2,
                KOSTMENGE = splitRow.KOSTMENGE,
                KST = splitRow.KST,
                KTR = splitRow.KTR,
                MWST = splitRow.MWST,
                NETTO = splitRow.NETTO,
                SL_BU = splitRow.SL_BU,
                SPLITNR = splitRow.SPLITNR,
                UKNR = splitRow.UKNR,
            };


            // The nullable columns are checked with their Is...Null methods. A null column leaves
            // the SplitInfo property at its default.
            if (!splitRow.IsSYS_STRING_01Null()) si.SYS_STRING_01 = splitRow.SYS_STRING_01;
            if (!splitRow.IsSYS_STRING_02Null()) si.SYS_STRING_02 = splitRow.SYS_STRING_02;
            if (!splitRow.IsSYS_STRING_03Null()) si.SYS_STRING_03 = splitRow.SYS_STRING_03;
            if (!splitRow.IsSYS_STRING_04Null()) si.SYS_STRING_04 = splitRow.SYS_STRING_04;
            if (!splitRow.IsSYS_STRING_05Null()) si.SYS_STRING_05 = splitRow.SYS_STRING_05;
            if (!splitRow.IsSYS_STRING_06Null()) si.SYS_STRING_06 = splitRow.SYS_STRING_06;
            if (!splitRow.IsSYS_STRING_07Null()) si.SYS_STRING_07 = splitRow.SYS_STRING_07;
            if (!splitRow.IsSYS_STRING_08Null()) si.SYS_STRING_08 = splitRow.SYS_STRING_08;
            if (!splitRow.IsSYS_STRING_09Null()) si.SYS_STRING_09 = splitRow.SYS_STRING_09;
            if (!splitRow.IsSYS_STRING_10Null()) si.SYS_STRING_10 = splitRow.SYS_STRING_10;

            if (!splitRow.IsSYS_DATUM_01Null()) si.SYS_DATUM_01 = splitRow.SYS_DATUM_01;
            if (!splitRow.IsSYS_DATUM_02Null()) si.SYS_DATUM_02 = splitRow.SYS_DATUM_02;
            if (!splitRow.IsSYS_DATUM_03Null()) si.SYS_DATUM_03 = splitRow.SYS_DATUM_03;
            if (!splitRow.IsSYS_DATUM_04Null()) si.SYS_DATUM_04 = splitRow.SYS_DATUM_04;
            if (!splitRow.IsSYS_DATUM_05Null()) si.SYS_DATUM_05 = splitRow.SYS_DATUM_05;

            if (!splitRow.IsBU_SLPIT_GUIDNull()) si.BU_SLPIT_GUID = splitRow.BU_SLPIT_GUID;
            if (!splitRow.IsKUERZELNull()) si.KUERZEL = splitRow.KUERZEL;
            if (!splitRow.IsERSTELLTNull()) si.ERSTELLT = splitRow.ERSTELLT;
            if (!splitRow.IsWF_IDNull())
            {
                si.WF_ID = splitRow.WF_ID;
            }

            // The ID is set last, from the value built from HEFT_ID and SPLITNR above.
            si.ID = sSplitInfoID;

            return si;
        }

        /// <summary>
        /// Returns the split number encoded at the end of a SplitInfo ID, or -1 when none can be
        /// read.
        /// </summary>
        private int GetSplittNummerFromSplitInfoId(string sID)
        {
            int nSplittNummer = -1;
            // At least 37 characters are required, so 32 characters must come before the
            // five-digit suffix. "ABC00003" has 8 characters and gives -1.
            if (sID.Length < 37)
            {
                return -1;
            }

            // Only the last five characters are parsed, so any digits of a longer SPLITNR that
            // come before them are ignored.
            string sSplittNummer = sID.Substring(sID.Length - 5, 5);
            if (!int.TryParse(sSplittNummer, out nSplittNummer))
            {
                return -1;
            }

            return nSplittNummer;
        }

        /// <summary>
        /// Adds one split with a new SPLITNR and a new guid to the table and to the list, and
        /// returns the new SplitInfo ID through ID.
        /// </summary>
        public BoolResult AddNew(double BRUTTO, double MWST, string SL_BU, double NETTO, long GKONTO, int UKNR, string GKONTO_BEZ_, string KOST1, string KOST_1_BEZ_, string KOST2, string KOST_2_BEZ_, string KOSTMENGE, string BUTEXT, string BELEGFELD2, int BUCHFLAG, string KST, string KTR, DateTime? SYS_DATUM_01, DateTime? SYS_DATUM_02, DateTime? SYS_DATUM_03, DateTime? SYS_DATUM_04, DateTime? SYS_DATUM_05, string SYS_STRING_01, string SYS_STRING_02, string SYS_STRING_03, string SYS_STRING_04, string SYS_STRING_05, string SYS_STRING_06, string SYS_STRING_07, string SYS_STRING_08, string SYS_STRING_09, string SYS_STRING_10, out string ID)
        {
            BoolResult r = new BoolResult();
            r.Result = true;

            int nMaxSplitNummer;
            // Gives any rows still at 0 a number first, then takes the highest number plus one.
            // With non-deleted rows numbered 1, 3 and 0, the 0 becomes 4, the maximum is 4, and
            // the new row gets 5.
            SetSplitNumbers(out nMaxSplitNummer);
            nMaxSplitNummer++;

            // ID stays "" when the add fails.
            ID = "";
            try
            {
                SYS_BU_SPLITRow row = CreateTableRow(BELEGFELD2, BRUTTO, BUCHFLAG, BUTEXT, GKONTO, GKONTO_BEZ_, KOST1, KOST_1_BEZ_, KOST2, KOST_2_BEZ_, KOSTMENGE, KST, KTR, MWST, NETTO, SL_BU, UKNR, SYS_DATUM_01, SYS_DATUM_02, SYS_DATUM_03, SYS_DATUM_04, SYS_DATUM_05, SYS_STRING_01, SYS_STRING_02, SYS_STRING_03, SYS_STRING_04, SYS_STRING_05, SYS_STRING_06, SYS_STRING_07, SYS_STRING_08, SYS_STRING_09, SYS_STRING_10, nMaxSplitNummer);
                // The row is added to the table before the SplitInfo is built, so a constraint
                // failure here leaves the list unchanged.
                _sys_bu_SplitDataTable.AddSYS_BU_SPLITRow(row);

                // The ID is built from the HEFT_ID and the SPLITNR that CreateTableRow set,
                // matching the form Update expects.
                SplitInfo si = CreateSplittInfo4TableRow(row);

                _Splits.Add(si);

                ID = si.ID;
            }
            catch (Exception ex)
            {
                // An exception after the table add, for example while building the SplitInfo,
                // leaves the new row in the table without a list entry.
                r.Result = false;
                r.Error = new CManageError("Die Aufteilung konnte nicht Übernommen werden.", ex);
            }
            return r;
        }
        /// <summary>
        /// Creates a detached row with the next split number. The caller adds it to the table.
        /// </summary>
        private SYS_BU_SPLITRow CreateTableRow(string BELEGFELD2, double BRUTTO, int BUCHFLAG, string BUTEXT, long GKONTO, string GKONTO_BEZ_, string KOST1, string KOST_1_BEZ_, string KOST2, string KOST_2_BEZ_, string KOSTMENGE, string KST, string KTR, double MWST, double NETTO, string SL_BU, int UKNR, DateTime? SYS_DATUM_01, DateTime? SYS_DATUM_02, DateTime? SYS_DATUM_03, DateTime? SYS_DATUM_04, DateTime? SYS_DATUM_05, string SYS_STRING_01, string SYS_STRING_02, string SYS_STRING_03, string SYS_STRING_04, string SYS_STRING_05, string SYS_STRING_06, string SYS_STRING_07, string SYS_STRING_08, string SYS_STRING_09, string SYS_STRING_10, int nMaxSplitNummer)
        {
            SYS_BU_SPLITRow row = _sys_bu_SplitDataTable.NewSYS_BU_SPLITRow();

            // Stamps the heft id given to Init, which is null if Init has not run.
            row.HEFT_ID = _sHeftID;
            row.SPLITNR = nMaxSplitNummer;

            row.BELEGFELD2 = BELEGFELD2;
            row.BRUTTO = BRUTTO;
            row.BUCHFLAG = BUCHFLAG;
            row.BUTEXT = BUTEXT;
            row.GKONTO = GKONTO;
            row.GKONTO_BEZ_ = GKONTO_BEZ_;
            row.KOST1 = KOST1;
            row.KOST_1_BEZ_ = KOST_1_BEZ_;
            row.KOST2 = KOST2;
            row.KOST_2_BEZ_ = KOST_2_BEZ_;
            row.KOSTMENGE = KOSTMENGE;
            row.KST = KST;
            row.KTR = KTR;
            row.MWST = MWST;
            row.NETTO = NETTO;
            row.SL_BU = SL_BU;
            row.UKNR = UKNR;

            // A date without a value leaves the column at the row's default.
            if (SYS_DATUM_01.HasValue) row.SYS_DATUM_01 = SYS_DATUM_01.Value;
            if (SYS_DATUM_02.HasValue) row.SYS_DATUM_02 = SYS_DATUM_02.Value;
            if (SYS_DATUM_03.HasValue) row.SYS_DATUM_03 = SYS_DATUM_03.Value;
            if (SYS_DATUM_04.HasValue) row.SYS_DATUM_04 = SYS_DATUM_04.Value;
            if (SYS_DATUM_05.HasValue) row.SYS_DATUM_05 = SYS_DATUM_05.Value;

            // Null and empty strings become "", as in Update.
            row.SYS_STRING_01 = string.IsNullOrEmpty(SYS_STRING_01) ? "" : SYS_STRING_01;
            row.SYS_STRING_02 = string.IsNullOrEmpty(SYS_STRING_02) ? "" : SYS_STRING_02;
            row.SYS_STRING_03 = string.IsNullOrEmpty(SYS_STRING_03) ? "" : SYS_STRING_03;
            row.SYS_STRING_04 = string.IsNullOrEmpty(SYS_STRING_04) ? "" : SYS_STRING_04;
            row.SYS_STRING_05 = string.IsNullOrEmpty(SYS_STRING_05) ? "" : SYS_STRING_05;
            row.SYS_STRING_06 = string.IsNullOrEmpty(SYS_STRING_06) ? "" : SYS_STRING_06;
            row.SYS_STRING_07 = string.IsNullOrEmpty(SYS_STRING_07) ? "" : SYS_STRING_07;
            row.SYS_STRING_08 = string.IsNullOrEmpty(SYS_STRING_08) ? "" : SYS_STRING_08;
            row.SYS_STRING_09 = string.IsNullOrEmpty(SYS_STRING_09) ? "" : SYS_STRING_09;
            row.SYS_STRING_10 = string.IsNullOrEmpty(SYS_STRING_10) ? "" : SYS_STRING_10;

            // Every new row gets a fresh guid. The "N" format gives 32 hex digits without hyphens,
            // and ToUpper makes them uppercase. DeleteByBU_SLPIT_GUID and the database save later
            // match the split by this guid.
            row.BU_SLPIT_GUID = Guid.NewGuid().ToString("N").ToUpper();


            return row;
        }

        /// <summary>
        /// Two passes over the non-deleted rows. The first finds the highest SPLITNR. The second
        /// gives each row still at 0 the next numbers in table order. Rows numbered 0, 2, 0 become
        /// 3, 2, 4, and the out value is 4.
        /// </summary>
        private void SetSplitNumbers(out int nMaxSplitNummer)
        {
            nMaxSplitNummer = 0;
            // With no table bound yet, the maximum stays 0.
            if (_sys_bu_SplitDataTable != null)
            {
                // An empty table also yields 0, so the first split added gets number 1.
                if (_sys_bu_SplitDataTable.Rows.Count == 0)
                {
                    return;
                }

                foreach (SYS_BU_SPLITRow dr in _sys_bu_SplitDataTable.Rows)
                {
                    if (dr.RowState != DataRowState.Deleted && dr.SPLITNR > nMaxSplitNummer) nMaxSplitNummer = dr.SPLITNR;
                }

                foreach (SYS_BU_SPLITRow dr in _sys_bu_SplitDataTable.Rows)
                {
                    if (dr.RowState != DataRowState.Deleted && dr.SPLITNR == 0)
                    {
                        nMaxSplitNummer++;
                        dr.SPLITNR = nMaxSplitNummer;
                    }
                }
            }
        }



        /// <summary>
        /// Reads all splits of one heft from SYS_BU_SPLIT, ordered by BU_SPLIT_ID. The connection
        /// is opened if needed and left open.
        /// </summary>
        public static SplitInfo[] GetSplitsByHeftID(string HeftID, ref BoolResult Result, OdbcConnection OdbcCon)
        {
            if (OdbcCon.State != System.Data.ConnectionState.Open)
            {
                OdbcCon.Open();
            }

            // Collects per-row failures. It is handed to the caller's Result only after a row has
            // been read.
            BoolResult bRResult = new BoolResult(true, string.Empty);
            List<SplitInfo> TempListSplitInfo = new List<SplitInfo>();

            // The single ? placeholder takes HeftID. ODBC parameters are positional, so the empty
            // parameter name does not matter.
            string QueryString = "SELECT  BU_SPLIT_ID, HEFT_ID, SL_BU, GKONTO, BUTEXT, KOST1, KOST2, KOSTMENGE, BELEGFELD2, BRUTTO, NETTO, MWST, BUCHFLAG, SPLITNR, KST, KTR, GKONTO_BEZ_, KOST_1_BEZ_, KOST_2_BEZ_, UKNR, SYS_STRING_01, SYS_STRING_02, SYS_STRING_03, SYS_STRING_04, SYS_STRING_05, SYS_STRING_06, SYS_STRING_07, SYS_STRING_08, SYS_STRING_09, SYS_STRING_10, SYS_DATUM_01, SYS_DATUM_02, SYS_DATUM_03, SYS_DATUM_04, SYS_DATUM_05, BU_SLPIT_GUID, WF_ID, KUERZEL, ERSTELLT, POS, LEISTUNGSDATUM  FROM SYS_BU_SPLIT WHERE HEFT_ID=? ORDER BY BU_SPLIT_ID";

            OdbcCommand Com = new OdbcCommand(QueryString, OdbcCon);
            Com.Parameters.AddWithValue(string.Empty, HeftID);

            // The reader is disposed when the loop ends. Failures in Open or ExecuteReader are not
            // caught and reach the caller.
            using (OdbcDataReader SqlReader = Com.ExecuteReader())
                while (SqlReader.Read())
                {
                    try
                    {
                        DateTime SYS_DATUM_01;
                        // Dates go through ToString and TryParse in the current culture. A NULL
                        // column becomes "" and fails to parse, so every date comes back as
                        // 1900-01-01 instead of null.
                        if (!DateTime.TryParse(SqlReader["SYS_DATUM_01"].ToString(), out SYS_DATUM_01))
                        {
                            SYS_DATUM_01 = Convert.ToDateTime("1900-01-01 00:00:00");
                        }
                        DateTime SYS_DATUM_02;
                        if (!DateTime.TryParse(SqlReader["SYS_DATUM_02"].ToString(), out SYS_DATUM_02))
                        {
                            SYS_DATUM_02 = Convert.ToDateTime("1900-01-01 00:00:00");
                        }
                        DateTime SYS_DATUM_03;
                        if (!DateTime.TryParse(SqlReader["SYS_DATUM_03"].ToString(), out SYS_DATUM_03))
                        {
                            SYS_DATUM_03 = Convert.ToDateTime("1900-01-01 00:00:00");
                        }
                        DateTime SYS_DATUM_04;
                        if (!DateTime.TryParse(SqlReader["SYS_DATUM_04"].ToString(), out SYS_DATUM_04))
                        {
                            SYS_DATUM_04 = Convert.ToDateTime("1900-01-01 00:00:00");
                        }
                        DateTime SYS_DATUM_05;
                        if (!DateTime.TryParse(SqlReader["SYS_DATUM_05"].ToString(), out SYS_DATUM_05))
                        {
                            SYS_DATUM_05 = Convert.ToDateTime("1900-01-01 00:00:00");
                        }

                        DateTime ERSTELLT;
                        if (!DateTime.TryParse(SqlReader["ERSTELLT"].ToString(), out ERSTELLT))
                        {
                            ERSTELLT = Convert.ToDateTime("1900-01-01 00:00:00");
                        }

                        DateTime LEISTUNGSDATUM;
                        if (!DateTime.TryParse(SqlReader["LEISTUNGSDATUM"].ToString(), out LEISTUNGSDATUM))
                        {
                            LEISTUNGSDATUM = Convert.ToDateTime("1900-01-01 00:00:00");
                        }

                        // ID is the database BU_SPLIT_ID as text, not the HEFT_ID plus SPLITNR
                        // form the instance methods parse. The (double), (long) and (int) unboxing
                        // casts need the provider to return exactly those types, and any other
                        // type throws InvalidCastException for that row.
                        TempListSplitInfo.Add(new SplitInfo
                        {
                          ID = SqlReader["BU_SPLIT_ID"].ToString(), 
                          HEFT_ID = SqlReader["HEFT_ID"].ToString(), 
                          BU_SLPIT_GUID = SqlReader["BU_SLPIT_GUID"].ToString(),                          
                 
                          KOST1 = SqlReader["KOST1"].ToString() ?? "",
                          KOST2 = SqlReader["KOST2"].ToString() ?? "",
                          KOSTMENGE = SqlReader["KOSTMENGE"].ToString() ?? "",
                          KOST_1_BEZ_ = SqlReader["KOST_1_BEZ_"].ToString() ?? "",
                          KOST_2_BEZ_ = SqlReader["KOST_2_BEZ_"].ToString() ?? "",

                          BRUTTO = SqlReader["BRUTTO"] == DBNull.Value ? 0.00 : (double)SqlReader["BRUTTO"],
                          NETTO = SqlReader["NETTO"] == DBNull.Value ? 0.00 : (double)SqlReader["NETTO"],
                          MWST = SqlReader["MWST"] == DBNull.Value ? 0.00 : (double)SqlReader["MWST"],
                          GKONTO = SqlReader["GKONTO"] == DBNull.Value ? 0 : (long)SqlReader["GKONTO"],

                          BUTEXT = SqlReader["BUTEXT"].ToString() ?? "",

                          UKNR = SqlReader["UKNR"] == DBNull.Value ? -1 : (int)SqlReader["UKNR"],

                          SL_BU = SqlReader["SL_BU"].ToString() ?? "",
                          KST = SqlReader["KST"].ToString() ?? "",
                          KTR = SqlReader["KTR"].ToString() ?? "",
                          BELEGFELD2 = SqlReader["BELEGFELD2"].ToString() ?? "",
                          BUCHFLAG = SqlReader["BUCHFLAG"] == DBNull.Value ? 0 : (int)SqlReader["BUCHFLAG"],
                          GKONTO_BEZ_ = SqlReader["GKONTO_BEZ_"].ToString() ?? "", 
                      
                          SYS_DATUM_01 = SYS_DATUM_01,
                          SYS_DATUM_02 = SYS_DATUM_02,
                          SYS_DATUM_03 = SYS_DATUM_03,
                          SYS_DATUM_04 = SYS_DATUM_04,
                          SYS_DATUM_05 = SYS_DATUM_05,

                          SYS_STRING_01 = SqlReader["SYS_STRING_01"].ToString() ?? "",
                          SYS_STRING_02 = SqlReader["SYS_STRING_02"].ToString() ?? "",
                          SYS_STRING_03 = SqlReader["SYS_STRING_03"].ToString() ?? "",
                          SYS_STRING_04 = SqlReader["SYS_STRING_04"].ToString() ?? "",
                          SYS_STRING_05 = SqlReader["SYS_STRING_05"].ToString() ?? "",
                          SYS_STRING_06 = SqlReader["SYS_STRING_06"].ToString() ?? "",
                          SYS_STRING_07 = SqlReader["SYS_STRING_07"].ToString() ?? "",
                          SYS_STRING_08 = SqlReader["SYS_STRING_08"].ToString() ?? "",
                          SYS_STRING_09 = SqlReader["SYS_STRING_09"].ToString() ?? "",
                          SYS_STRING_10 = SqlReader["SYS_STRING_10"].ToString() ?? "",
                          SPLITNR = SqlReader["SPLITNR"] == DBNull.Value ? 0 : (int)SqlReader["SPLITNR"],

                          WF_ID = SqlReader["WF_ID"].ToString() ?? "",
                          KUERZEL = SqlReader["KUERZEL"].ToString() ?? "",
                          ERSTELLT = ERSTELLT,
                          POS = SqlReader["POS"] == DBNull.Value ? 0 : (int)SqlReader["POS"],
                          LEISTUNGSDATUM = LEISTUNGSDATUM
                      } );
                    }
                    catch (Exception ex)
                    {
                        // A failing row is skipped and reading continues. Only the last error is
                        // kept.
                        bRResult.Error = new CManageError(ex.ToString());
                        bRResult.Result = false;
                    }

                    // Result is set inside the loop, so when the heft has no rows, the caller's
                    // Result variable is left as it was passed in.
                    Result = bRResult;
                }

            return TempListSplitInfo.ToArray();
        }
        /// <summary>
        /// Deletes the one row whose BU_SPLIT_ID matches, from SYS_BU_SPLIT only. Errors in the
        /// delete come back in the result, but a failure while opening the connection is thrown.
        /// </summary>
        public static BoolResult DeleteBySplitID(int SplitID, OdbcConnection OdbcCon)
        {
            if (OdbcCon.State != System.Data.ConnectionState.Open)
            {
                OdbcCon.Open();
            }
            BoolResult bRResult = new BoolResult(true, string.Empty);
            try
            {
                string QueryString = "DELETE FROM SYS_BU_SPLIT WHERE BU_SPLIT_ID=?";

                OdbcCommand Com = new OdbcCommand(QueryString, OdbcCon);
                Com.Parameters.AddWithValue(string.Empty, SplitID);
                Com.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                bRResult.Error = new CManageError(ex.ToString());
                bRResult.Result = false;
            }
            return bRResult;
        }
        /// <summary>
        /// Deletes every SYS_BU_SPLIT row with the given guid. The archive table is not touched.
        /// </summary>
        public static BoolResult DeleteBySplitGUID(string SplitGUID, OdbcConnection OdbcCon)
        {
            if (OdbcCon.State != System.Data.ConnectionState.Open)
            {
                OdbcCon.Open();
            }
            BoolResult bRResult = new BoolResult(true, string.Empty);
            try
            {
                string QueryString = "DELETE FROM SYS_BU_SPLIT WHERE BU_SLPIT_GUID=?";

                OdbcCommand Com = new OdbcCommand(QueryString, OdbcCon);
                Com.Parameters.AddWithValue(string.Empty, SplitGUID);
                Com.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                bRResult.Error = new CManageError(ex.ToString());
                bRResult.Result = false;
            }
            return bRResult;
        }
          /// <summary>
        /// Löscht ein vorhandenes Aufteilungsobjekt aus der Datenbank.
        /// </summary>
        /// <param name="HeftID">Die ID des Datensatzes der Buchungen.</param>
        public static BoolResult DeleteByHeftID(string HeftID, OdbcConnection OdbcCon)
        {
            if (OdbcCon.State != System.Data.ConnectionState.Open)
            {
                OdbcCon.Open();
            }
            BoolResult bRResult = new BoolResult(true, string.Empty);
            try
            {
                // Removes every split of the heft from SYS_BU_SPLIT in one statement.
                // SYS_BU_SPLIT_ARC is not affected.
                string QueryString = "DELETE FROM SYS_BU_SPLIT WHERE HEFT_ID=?";

                OdbcCommand Com = new OdbcCommand(QueryString, OdbcCon);
                Com.Parameters.AddWithValue(string.Empty, HeftID);
                Com.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                bRResult.Error = new CManageError(ex.ToString());
                bRResult.Result = false;
            }
            return bRResult;
        }
        /// <summary>
        /// Copies a SysBuSplitInfo field by field. BU_SPLIT_GUID maps to BU_SLPIT_GUID and
        /// ErstellungsDatum maps to ERSTELLT. ID, WF_ID, KUERZEL and LEISTUNGSDATUM are left unset,
        /// and a null argument throws NullReferenceException.
        /// </summary>
        public static SplitInfo ConvertfromSysBuSplitInfo(SysBuSplitInfo sysBuSplitInfo)
        {
        
                return new SplitInfo()
                {
                    BELEGFELD2 = sysBuSplitInfo.BELEGFELD2,
                    BRUTTO = sysBuSplitInfo.BRUTTO,
                    BUCHFLAG = sysBuSplitInfo.BUCHFLAG,
                    BUTEXT = sysBuSplitInfo.BUTEXT,
                    BU_SLPIT_GUID = sysBuSplitInfo.BU_SPLIT_GUID,
                    ERSTELLT = sysBuSplitInfo.ErstellungsDatum,
                    GKONTO = sysBuSplitInfo.GKONTO,
                    GKONTO_BEZ_ = sysBuSplitInfo.GKONTO_BEZ_,
                    HEFT_ID = sysBuSplitInfo.HEFT_ID,
                    KOST1 = sysBuSplitInfo.KOST1,
                    KOST2 = sysBuSplitInfo.KOST2,
                    KOSTMENGE = sysBuSplitInfo.KOSTMENGE,
                    KOST_1_BEZ_ = sysBuSplitInfo.KOST_1_BEZ_,
                    KOST_2_BEZ_ = sysBuSplitInfo.KOST_2_BEZ_,
                    KST = sysBuSplitInfo.KST,
                    KTR = sysBuSplitInfo.KTR,
                    MWST = sysBuSplitInfo.MWST,
                    NETTO = sysBuSplitInfo.NETTO,
                    POS = sysBuSplitInfo.POS,
                    SL_BU = sysBuSplitInfo.SL_BU,
                    SPLITNR = sysBuSplitInfo.SPLITNR,
                    UKNR = sysBuSplitInfo.UKNR,
                    SYS_DATUM_01 = sysBuSplitInfo.SYS_DATUM_01,
                    SYS_DATUM_02 = sysBuSplitInfo.SYS_DATUM_02,
                    SYS_DATUM_03 = sysBuSplitInfo.SYS_DATUM_03,
                    SYS_DATUM_04 = sysBuSplitInfo.SYS_DATUM_04,
                    SYS_DATUM_05 = sysBuSplitInfo.SYS_DATUM_05,
                    SYS_STRING_01 = sysBuSplitInfo.SYS_STRING_01,
                    SYS_STRING_02 = sysBuSplitInfo.SYS_STRING_02,
                    SYS_STRING_03 = sysBuSplitInfo.SYS_STRING_03,
                    SYS_STRING_04 = sysBuSplitInfo.SYS_STRING_04,
                    SYS_STRING_05 = sysBuSplitInfo.SYS_STRING_05,
                    SYS_STRING_06 = sysBuSplitInfo.SYS_STRING_06,
                    SYS_STRING_07 = sysBuSplitInfo.SYS_STRING_07,
                    SYS_STRING_08 = sysBuSplitInfo.SYS_STRING_08,
                    SYS_STRING_09 = sysBuSplitInfo.SYS_STRING_09,
                    SYS_STRING_10 = sysBuSplitInfo.SYS_STRING_10
                };
        }

        /// <summary>
        /// Gives every split a new in-memory ID and, where needed, a new SPLITNR. It changes the
        /// array's objects in place and returns the same array.
        /// </summary>
        public static SplitInfo[] SplitToRightOrder(SplitInfo[] ListSplitInfo, OdbcConnection OdbcCon, bool ArcFlag, bool bInSplitNr = true)
        {
            if (OdbcCon.State != System.Data.ConnectionState.Open)
                OdbcCon.Open();


            // Running position, starting at 1 for the first split. It is used when a split number
            // is replaced.
            int Pos = 0;
            // Starts at the current MAX(BU_SPLIT_ID) of the chosen table, or 0 when that table is
            // empty or the value does not parse.
            int SID = 0;

            //ID
            string QueryString = "SELECT MAX(BU_SPLIT_ID) as MAX_SPLIT FROM SYS_BU_SPLIT";
            // ArcFlag chooses which table the IDs continue from.
            if (ArcFlag)
                QueryString = "SELECT MAX(BU_SPLIT_ID) as MAX_SPLIT FROM SYS_BU_SPLIT_ARC";

            OdbcCommand Com = new OdbcCommand(QueryString, OdbcCon);

            object oo = Com.ExecuteScalar();
            if (oo != DBNull.Value)
                int.TryParse(oo.ToString(), out SID);
            //Ende ID

            List<int> tempList = new List<int>();
            // Any repeated SPLITNR forces renumbering of the whole array, even when the caller
            // passed false.
            foreach (SplitInfo l_Split in ListSplitInfo)
            {
                if (!tempList.Contains(l_Split.SPLITNR))
                    tempList.Add(l_Split.SPLITNR);
                else
                {
                    bInSplitNr = true;
                    break;
                }
            }

            //Split Nummer

            foreach (SplitInfo l_Split in ListSplitInfo)
            {
                // With MAX 40 and three splits, the IDs become "41", "42", "43". With bInSplitNr
                // false and numbers 3, 0, 5, only the 0 is replaced, by its position 2, giving 3,
                // 2, 5.
                SID += 1;
                Pos += 1;
                l_Split.ID = SID.ToString();
                if (bInSplitNr || l_Split.SPLITNR == 0)
                    l_Split.SPLITNR = Pos;

            }

            //ENDE Split Nummer

            return ListSplitInfo;
        }

        /// <summary>
        /// Writes the splits to SYS_BU_SPLIT. Each split is renumbered first, then its row is
        /// deleted by guid and inserted again.
        /// </summary>
        public static BoolResult SaveToDB(SplitInfo[] ListSplitInfo, OdbcConnection OdbcCon, bool bIncSplitNr)
        {
            if (OdbcCon.State != System.Data.ConnectionState.Open)
                OdbcCon.Open();

            BoolResult bRResult = new BoolResult(true, string.Empty);

            //ID
            ListSplitInfo = SplitToRightOrder(ListSplitInfo, OdbcCon, false, bIncSplitNr);
            // POS is written in array order, starting at 1, no matter what POS the split held
            // before.
            int Pos = 1;

            // Each split has its own try block, and there is no transaction. A failing split is
            // skipped and earlier inserts stay in the database. Only the last error is reported.
            foreach (SplitInfo Split in ListSplitInfo)
            {
                try
                {
                    //nach BU_SLPIT_GUID löschen
                    string QueryString = "DELETE FROM SYS_BU_SPLIT WHERE BU_SLPIT_GUID=?";
                    // Deleting by guid first means saving again replaces the stored row instead of
                    // adding a second copy.
                    OdbcCommand Com = new OdbcCommand(QueryString, OdbcCon);
                    Com.Parameters.AddWithValue("", Split.BU_SLPIT_GUID);
                    Com.ExecuteNonQuery();

                    //einfügen
                    QueryString = "INSERT INTO SYS_BU_SPLIT \r\n" +
	                    "(HEFT_ID, SL_BU, GKONTO, BUTEXT, KOST1, KOST2, KOSTMENGE, BELEGFELD2, BRUTTO, NETTO, \r\n"+
	                    "MWST, BUCHFLAG, SPLITNR, KST, KTR, GKONTO_BEZ_, KOST_1_BEZ_, KOST_2_BEZ_, UKNR, \r\n"+
                        "SYS_STRING_01, SYS_STRING_02, SYS_STRING_03, SYS_STRING_04, SYS_STRING_05,\r\n"+
                        "SYS_STRING_06, SYS_STRING_07, SYS_STRING_08, SYS_STRING_09, SYS_STRING_10, \r\n"+
                        "SYS_DATUM_01, SYS_DATUM_02, SYS_DATUM_03, SYS_DATUM_04, SYS_DATUM_05, \r\n"+
                        "BU_SLPIT_GUID, WF_ID, KUERZEL, ERSTELLT, POS) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";

                    // The insert does not include BU_SPLIT_ID, so the ID assigned by
                    // SplitToRightOrder is not written. The 39 parameters below must keep the
                    // order of the 39 listed columns.
                    Com = new OdbcCommand(QueryString, OdbcCon);

                    Com.Parameters.AddWithValue(string.Empty, Split.HEFT_ID);
                    Com.Parameters.AddWithValue(string.Empty, Split.SL_BU == null? "" : Split.SL_BU);
                    Com.Parameters.AddWithValue(string.Empty, Split.GKONTO);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.BUTEXT) ? "" : Split.BUTEXT);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.KOST1) ? "" : Split.KOST1);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.KOST2) ? "" : Split.KOST2);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.KOSTMENGE) ? "" : Split.KOSTMENGE);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.BELEGFELD2) ? "" : Split.BELEGFELD2);
                    Com.Parameters.AddWithValue(string.Empty, Split.BRUTTO);
                    Com.Parameters.AddWithValue(string.Empty, Split.NETTO);
                    Com.Parameters.AddWithValue(string.Empty, Split.MWST);
                    Com.Parameters.AddWithValue(string.Empty, Split.BUCHFLAG);
                    Com.Parameters.AddWithValue(string.Empty, Split.SPLITNR);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.KST) ? "" : Split.KST);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.KTR) ? "" : Split.KTR);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.GKONTO_BEZ_) ? "" : Split.GKONTO_BEZ_);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.KOST_1_BEZ_) ? "" : Split.KOST_1_BEZ_);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.KOST_2_BEZ_) ? "" : Split.KOST_2_BEZ_);
                    // A UKNR of 0 is stored as -1, the same value the readers use for a NULL UKNR.
                    Com.Parameters.AddWithValue(string.Empty, Split.UKNR == 0 ? -1 : Split.UKNR);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SYS_STRING_01) ? "" : Split.SYS_STRING_01);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SYS_STRING_02) ? "" : Split.SYS_STRING_02);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SYS_STRING_03) ? "" : Split.SYS_STRING_03);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SYS_STRING_04) ? "" : Split.SYS_STRING_04);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SYS_STRING_05) ? "" : Split.SYS_STRING_05);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SYS_STRING_06) ? "" : Split.SYS_STRING_06);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SYS_STRING_07) ? "" : Split.SYS_STRING_07);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SYS_STRING_08) ? "" : Split.SYS_STRING_08);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SYS_STRING_09) ? "" : Split.SYS_STRING_09);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SYS_STRING_10) ? "" : Split.SYS_STRING_10);

                    // Dates without a value are written as NULL. Dates read by GetSplitsByHeftID
                    // come back as 1900-01-01 and are written as that date.
                    if (!Split.SYS_DATUM_01.HasValue || !Split.SYS_DATUM_01.HasValue) Com.Parameters.AddWithValue(string.Empty, DBNull.Value); else Com.Parameters.AddWithValue(string.Empty, Split.SYS_DATUM_01.Value);
                    if (!Split.SYS_DATUM_02.HasValue || !Split.SYS_DATUM_02.HasValue) Com.Parameters.AddWithValue(string.Empty, DBNull.Value); else Com.Parameters.AddWithValue(string.Empty, Split.SYS_DATUM_02.Value);
                    if (!Split.SYS_DATUM_03.HasValue || !Split.SYS_DATUM_03.HasValue) Com.Parameters.AddWithValue(string.Empty, DBNull.Value); else Com.Parameters.AddWithValue(string.Empty, Split.SYS_DATUM_03.Value);
                    if (!Split.SYS_DATUM_04.HasValue || !Split.SYS_DATUM_04.HasValue) Com.Parameters.AddWithValue(string.Empty, DBNull.Value); else Com.Parameters.AddWithValue(string.Empty, Split.SYS_DATUM_04.Value);
                    if (!Split.SYS_DATUM_05.HasValue || !Split.SYS_DATUM_05.HasValue) Com.Parameters.AddWithValue(string.Empty, DBNull.Value); else Com.Parameters.AddWithValue(string.Empty, Split.SYS_DATUM_05.Value);

                    Com.Parameters.AddWithValue(string.Empty, Split.BU_SLPIT_GUID);

                    // Null WF_ID and KUERZEL become NULL in the database, while empty strings are
                    // stored as they are.
                    if (Split.WF_ID == null) Com.Parameters.AddWithValue(string.Empty, DBNull.Value); else Com.Parameters.AddWithValue(string.Empty, Split.WF_ID);
                    if (Split.KUERZEL == null) Com.Parameters.AddWithValue(string.Empty, DBNull.Value); else Com.Parameters.AddWithValue(string.Empty, Split.KUERZEL);
                    if (!Split.ERSTELLT.HasValue || !Split.ERSTELLT.HasValue) Com.Parameters.AddWithValue(string.Empty, DBNull.Value); else Com.Parameters.AddWithValue(string.Empty, Split.ERSTELLT.Value);

                    // The counter advances before the insert runs, so a failed split still uses up
                    // a POS value.
                    Com.Parameters.AddWithValue(string.Empty, Pos);
                    Pos += 1;

                    Com.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    bRResult.Error = new CManageError(ex.ToString());
                    bRResult.Result = false;
                }
            }

            return bRResult;
        }
        /// <summary>
        /// Writes the splits to SYS_BU_SPLIT_ARC under DocUID instead of each split's own HEFT_ID,
        /// renumbering IDs from the archive table's maximum.
        /// </summary>
        public static BoolResult SaveToArc(SplitInfo[] ListSplitInfo, string DocUID, OdbcConnection OdbcCon, bool bIncSplitNr)
        {
            if (OdbcCon.State != System.Data.ConnectionState.Open)
                OdbcCon.Open();

            BoolResult bRResult = new BoolResult(true, string.Empty);

            ListSplitInfo = SplitToRightOrder(ListSplitInfo, OdbcCon, true, bIncSplitNr);

            foreach (SplitInfo Split in ListSplitInfo)
            {
                try
                {
                    //nach BU_SLPIT_GUID löschen
                    string QueryString = "DELETE FROM SYS_BU_SPLIT_ARC WHERE HEFT_ID=? AND BU_SLPIT_GUID=?";
                    // The delete is limited to this DocUID and guid, so the same guid archived
                    // under another heft is kept.
                    OdbcCommand Com = new OdbcCommand(QueryString, OdbcCon);
                    Com.Parameters.AddWithValue(string.Empty, DocUID);
                    Com.Parameters.AddWithValue(string.Empty, Split.BU_SLPIT_GUID);
                    Com.ExecuteNonQuery();

                    //einfügen
                    QueryString = "INSERT INTO SYS_BU_SPLIT_ARC (HEFT_ID, SL_BU, GKONTO, BUTEXT, KOST1, KOST2, KOSTMENGE, BELEGFELD2, BRUTTO, NETTO, MWST, BUCHFLAG, SPLITNR, KST, KTR, GKONTO_BEZ_, KOST_1_BEZ_, KOST_2_BEZ_, UKNR, SYS_STRING_01, SYS_STRING_02, SYS_STRING_03, SYS_STRING_04, SYS_STRING_05, SYS_STRING_06, SYS_STRING_07, SYS_STRING_08, SYS_STRING_09, SYS_STRING_10, SYS_DATUM_01, SYS_DATUM_02, SYS_DATUM_03, SYS_DATUM_04, SYS_DATUM_05, BU_SLPIT_GUID) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";

                    // The archive insert has 35 columns. WF_ID, KUERZEL, ERSTELLT and POS are not
                    // written.
                    Com = new OdbcCommand(QueryString, OdbcCon);

                    // DocUID is used for HEFT_ID, matching the heft the delete above was limited
                    // to.
                    Com.Parameters.AddWithValue(string.Empty, DocUID);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SL_BU) ? "" : Split.SL_BU);
                    Com.Parameters.AddWithValue(string.Empty, Split.GKONTO);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.BUTEXT) ? "" : Split.BUTEXT);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.KOST1) ? "" : Split.KOST1);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.KOST2) ? "" : Split.KOST2);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.KOSTMENGE) ? "" : Split.KOSTMENGE);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.BELEGFELD2) ? "" : Split.BELEGFELD2);
                    Com.Parameters.AddWithValue(string.Empty, Split.BRUTTO);
                    Com.Parameters.AddWithValue(string.Empty, Split.NETTO);
                    Com.Parameters.AddWithValue(string.Empty, Split.MWST);
                    Com.Parameters.AddWithValue(string.Empty, Split.BUCHFLAG);
                    Com.Parameters.AddWithValue(string.Empty, Split.SPLITNR);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.KST) ? "" : Split.KST);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.KTR) ? "" : Split.KTR);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.GKONTO_BEZ_) ? "" : Split.GKONTO_BEZ_);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.KOST_1_BEZ_) ? "" : Split.KOST_1_BEZ_);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.KOST_2_BEZ_) ? "" : Split.KOST_2_BEZ_);
                    // A UKNR of 0 is again stored as -1.
                    Com.Parameters.AddWithValue(string.Empty, Split.UKNR == 0 ? -1 : Split.UKNR);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SYS_STRING_01) ? "" : Split.SYS_STRING_01);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SYS_STRING_02) ? "" : Split.SYS_STRING_02);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SYS_STRING_03) ? "" : Split.SYS_STRING_03);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SYS_STRING_04) ? "" : Split.SYS_STRING_04);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SYS_STRING_05) ? "" : Split.SYS_STRING_05);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SYS_STRING_06) ? "" : Split.SYS_STRING_06);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SYS_STRING_07) ? "" : Split.SYS_STRING_07);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SYS_STRING_08) ? "" : Split.SYS_STRING_08);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SYS_STRING_09) ? "" : Split.SYS_STRING_09);
                    Com.Parameters.AddWithValue(string.Empty, string.IsNullOrEmpty(Split.SYS_STRING_10) ? "" : Split.SYS_STRING_10);

                    // Dates without a value are written as NULL, as in SaveToDB.
                    if (!Split.SYS_DATUM_01.HasValue || !Split.SYS_DATUM_01.HasValue) { Com.Parameters.AddWithValue(string.Empty, DBNull.Value); } else { Com.Parameters.AddWithValue(string.Empty, Split.SYS_DATUM_01.Value); }
                    if (!Split.SYS_DATUM_02.HasValue || !Split.SYS_DATUM_02.HasValue) { Com.Parameters.AddWithValue(string.Empty, DBNull.Value); } else { Com.Parameters.AddWithValue(string.Empty, Split.SYS_DATUM_02.Value); }
                    if (!Split.SYS_DATUM_03.HasValue || !Split.SYS_DATUM_03.HasValue) { Com.Parameters.AddWithValue(string.Empty, DBNull.Value); } else { Com.Parameters.AddWithValue(string.Empty, Split.SYS_DATUM_03.Value); }
                    if (!Split.SYS_DATUM_04.HasValue || !Split.SYS_DATUM_04.HasValue) { Com.Parameters.AddWithValue(string.Empty, DBNull.Value); } else { Com.Parameters.AddWithValue(string.Empty, Split.SYS_DATUM_04.Value); }
                    if (!Split.SYS_DATUM_05.HasValue || !Split.SYS_DATUM_05.HasValue) { Com.Parameters.AddWithValue(string.Empty, DBNull.Value); } else { Com.Parameters.AddWithValue(string.Empty, Split.SYS_DATUM_05.Value); }

                    Com.Parameters.AddWithValue(string.Empty, Split.BU_SLPIT_GUID);

                    Com.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    bRResult.Error = new CManageError(ex.ToString());
                    bRResult.Result = false;
                }
            }

            return bRResult;
        }
        /// <summary>
        /// Reads the archived splits of one heft, mapping columns the same way as
        /// GetSplitsByHeftID, but without WF_ID, KUERZEL, ERSTELLT, POS or LEISTUNGSDATUM.
        /// </summary>
        public static SplitInfo[] ReadFromArc(string DocUID, OdbcConnection OdbcCon)
        {
            if (OdbcCon.State != System.Data.ConnectionState.Open)
                OdbcCon.Open();

            List<SplitInfo> TempListSplitInfo = new List<SplitInfo>();

            // Ordered by BU_SPLIT_ID, the order in which SaveToArc inserted the rows.
            string QueryString = "SELECT BU_SPLIT_ID, HEFT_ID, SL_BU, GKONTO, BUTEXT, KOST1, KOST2, KOSTMENGE, BELEGFELD2, BRUTTO, NETTO, MWST, BUCHFLAG, SPLITNR, KST, KTR, GKONTO_BEZ_, KOST_1_BEZ_, KOST_2_BEZ_, UKNR, SYS_STRING_01, SYS_STRING_02, SYS_STRING_03, SYS_STRING_04, SYS_STRING_05, SYS_STRING_06, SYS_STRING_07, SYS_STRING_08, SYS_STRING_09, SYS_STRING_10, SYS_DATUM_01, SYS_DATUM_02, SYS_DATUM_03, SYS_DATUM_04, SYS_DATUM_05, BU_SLPIT_GUID FROM SYS_BU_SPLIT_ARC WHERE HEFT_ID=? ORDER BY BU_SPLIT_ID";
            OdbcCommand Com = new OdbcCommand(QueryString, OdbcCon);
            Com.Parameters.AddWithValue(string.Empty, DocUID);

            // There is no per-row try block here, so a cast or read failure on one row ends the
            // whole read with an exception.
            using (OdbcDataReader SqlReader = Com.ExecuteReader())
                while (SqlReader.Read())
                {
                    DateTime SYS_DATUM_01;
                    // A NULL or unreadable date becomes 1900-01-01, so the returned dates always
                    // have a value.
                    if (!DateTime.TryParse(SqlReader["SYS_DATUM_01"].ToString(), out SYS_DATUM_01))
                    {
                        SYS_DATUM_01 = Convert.ToDateTime("1900-01-01 00:00:00");
                    }
                    DateTime SYS_DATUM_02;
                    if (!DateTime.TryParse(SqlReader["SYS_DATUM_02"].ToString(), out SYS_DATUM_02))
                    {
                        SYS_DATUM_02 = Convert.ToDateTime("1900-01-01 00:00:00");
                    }
                    DateTime SYS_DATUM_03;
                    if (!DateTime.TryParse(SqlReader["SYS_DATUM_03"].ToString(), out SYS_DATUM_03))
                    {
                        SYS_DATUM_03 = Convert.ToDateTime("1900-01-01 00:00:00");
                    }
                    DateTime SYS_DATUM_04;
                    if (!DateTime.TryParse(SqlReader["SYS_DATUM_04"].ToString(), out SYS_DATUM_04))
                    {
                        SYS_DATUM_04 = Convert.ToDateTime("1900-01-01 00:00:00");
                    }
                    DateTime SYS_DATUM_05;
                    if (!DateTime.TryParse(SqlReader["SYS_DATUM_05"].ToString(), out SYS_DATUM_05))
                    {
                        SYS_DATUM_05 = Convert.ToDateTime("1900-01-01 00:00:00");
                    }

                    // ID is the archive table's BU_SPLIT_ID as text. An unboxing cast to a type
                    // the provider does not return throws.
                    TempListSplitInfo.Add(new SplitInfo
                    {
                        ID = SqlReader["BU_SPLIT_ID"].ToString(), 
                        HEFT_ID = SqlReader["HEFT_ID"].ToString(), 
                        BU_SLPIT_GUID = SqlReader["BU_SLPIT_GUID"].ToString(),
                        KOST1 = SqlReader["KOST1"].ToString() ?? "",
                        KOST2 = SqlReader["KOST2"].ToString() ?? "",
                        KOSTMENGE = SqlReader["KOSTMENGE"].ToString() ?? "",
                        KOST_1_BEZ_ = SqlReader["KOST_1_BEZ_"].ToString() ?? "",
                        KOST_2_BEZ_ = SqlReader["KOST_2_BEZ_"].ToString() ?? "",
                        BRUTTO = SqlReader["BRUTTO"] == DBNull.Value ? 0.00 : (double)SqlReader["BRUTTO"],
                        NETTO = SqlReader["NETTO"] == DBNull.Value ? 0.00 : (double)SqlReader["NETTO"],
                        MWST = SqlReader["MWST"] == DBNull.Value ? 0.00 : (double)SqlReader["MWST"],
                        GKONTO = SqlReader["GKONTO"] == DBNull.Value ? 0 : (long)SqlReader["GKONTO"], 
                        BUTEXT = SqlReader["BUTEXT"].ToString() ?? "",
                        UKNR = SqlReader["UKNR"] == DBNull.Value ? -1 : (int)SqlReader["UKNR"],
                        SL_BU = SqlReader["SL_BU"].ToString() ?? "", 
                        KST = SqlReader["KST"].ToString() ?? "", 
                        KTR = SqlReader["KTR"].ToString() ?? "", 
                        BELEGFELD2 = SqlReader["BELEGFELD2"].ToString() ?? "",
                        BUCHFLAG = SqlReader["BUCHFLAG"] == DBNull.Value ? 0 : (int)SqlReader["BUCHFLAG"],
                        GKONTO_BEZ_ = SqlReader["GKONTO_BEZ_"].ToString() ?? "", 
                        SYS_DATUM_01 = SYS_DATUM_01,
                        SYS_DATUM_02 = SYS_DATUM_02,
                        SYS_DATUM_03 = SYS_DATUM_03,
                        SYS_DATUM_04 = SYS_DATUM_04,
                        SYS_DATUM_05 = SYS_DATUM_05,
                        SYS_STRING_01 = SqlReader["SYS_STRING_01"].ToString() ?? "",
                        SYS_STRING_02 = SqlReader["SYS_STRING_02"].ToString() ?? "",
                        SYS_STRING_03 = SqlReader["SYS_STRING_03"].ToString() ?? "",
                        SYS_STRING_04 = SqlReader["SYS_STRING_04"].ToString() ?? "",
                        SYS_STRING_05 = SqlReader["SYS_STRING_05"].ToString() ?? "",
                        SYS_STRING_06 = SqlReader["SYS_STRING_06"].ToString() ?? "",
                        SYS_STRING_07 = SqlReader["SYS_STRING_07"].ToString() ?? "",
                        SYS_STRING_08 = SqlReader["SYS_STRING_08"].ToString() ?? "",
                        SYS_STRING_09 = SqlReader["SYS_STRING_09"].ToString() ?? "",
                        SYS_STRING_10 = SqlReader["SYS_STRING_10"].ToString() ?? "",
                        SPLITNR = SqlReader["SPLITNR"] == DBNull.Value ? 0 : (int)SqlReader["SPLITNR"]
                    });
                }

            // Returns an empty array when the heft has no archived rows.
            return TempListSplitInfo.ToArray();
        }
    }
}
