/*
 * Reads SYS_EXT_WE rows over ODBC, joined with their distinct SYS_BU_WK link rows and, in some
 * loaders, their SYS_SPLIT_MARK rows, and wraps the results in BuWkModel objects. Each loader
 * builds one joined row per entry, link and mark, then folds consecutive rows sharing EXT_WE_ID
 * and RECH_HEFT_ID into one model. BuWkData is filled by the BuWk helper when a link exists and by
 * the SysExtWe helper otherwise. Split marks become MatchRowInfo entries in DocImageMarks, and
 * MatchRowInfo2SplitInfo turns edited rows back into new SplitMarkInfo records. Every loader opens
 * the passed connection if needed and leaves it open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Linq;
using common_cs;
using UAManagement.Wawi;
using Dralalio.UACommonDlg.Wawi.BuWkMng;

namespace Dralalio.UACommonDlg.WaWiOrders
{
    /// <summary>
    /// One instance stands for one SYS_EXT_WE entry paired with one RECH_HEFT_ID value, which is
    /// empty when the entry has no link row.
    /// </summary>
    public class BuWkModel
    {
        #region Properties
        /// <summary>
        /// Filled from the reader row that starts the model's group; its EXT_WE_ID and RECH_HEFT_ID
        /// form the grouping key checked against each following row.
        /// </summary>
        public BuWkInfo BuWkData { get; set; }
        /// <summary>
        /// Only the loaders that join SYS_SPLIT_MARK set this, and only when at least one mark row
        /// exists; otherwise it stays null.
        /// </summary>
        public MatchRowInfo[] DocImageMarks { get; set; }
        public bool LieferscheinMatched { get; set; }
        public bool Selected { get; set; }
        /// <summary>
        /// Every loader in this class sets this to true on each model it builds from the database.
        /// </summary>
        public bool Persisted { get; set; }
        #endregion Properties

        #region Functions
        /// <summary>
        /// Maps each split mark to exactly one match row, so the output has the same length and
        /// order as the input; a null array throws when the foreach starts.
        /// </summary>
        public static MatchRowInfo[] SplitInfo2MatchRowInfo(SplitMarkInfo[] splitMarks)
        {
            List<MatchRowInfo> matchRowList = new List<MatchRowInfo>();

            foreach (SplitMarkInfo splitMark in splitMarks)
            {
                MatchRowInfo matchRow = new MatchRowInfo();
                // Only the first highlight rectangle is carried over; marks with several
                // rectangles lose the rest, and marks with none leave Area as MatchRowInfo
                // initialises it.
                if (splitMark.HIGHLIGHT_RECTS != null && splitMark.HIGHLIGHT_RECTS.Length > 0)
                    matchRow.Area = splitMark.HIGHLIGHT_RECTS[0];

                matchRow.UID_PAGE = splitMark.UID_PAGE;
                matchRow.UID_HEFT = splitMark.UID_HEFT;
                matchRow.UID_WK = splitMark.UID_WK;
                matchRow.UID_SPLIT = splitMark.UID_SPLIT;
                // The stored STATE integer is cast straight to MatchTypes, so the numeric values
                // of the two must line up.
                matchRow.LinkType = (BuWkControllerBase.MatchTypes)splitMark.STATE;

                // Each row gets a single cell whose SearchMatchInfo repeats the mark's heft, WK
                // and page UIDs, so code that reads cells can find the source of the mark.
                matchRow.Cells = new  MatchCellInfo[]
                {
                    new MatchCellInfo()
                    {
                        MatchInfo = new SearchMatchInfo()
                        {
                            UID_HEFT = splitMark.UID_HEFT,
                            UID_WK = splitMark.UID_WK,
                            UID_PAGE = splitMark.UID_PAGE
                        }
                    }
                };

                matchRowList.Add(matchRow);
            }

            return matchRowList.ToArray();
        }
        /// <summary>
        /// Inverse of SplitInfo2MatchRowInfo for saving. A round trip keeps the UIDs and the single
        /// Area, but gives each mark a fresh UID and time stamp and takes the state from linkType.
        /// </summary>
        public static SplitMarkInfo[] MatchRowInfo2SplitInfo(MatchRowInfo[] matchRows, BuWk.LINK_TYPE linkType)
        {
            // Null or empty input returns null, not an empty array, so callers must check for null
            // before iterating.
            if (matchRows == null || matchRows.Length == 0)
                return null;

            List<SplitMarkInfo> splitMarkInfoList = new List<SplitMarkInfo>();

           
            foreach (MatchRowInfo mr in matchRows)
            {
                SplitMarkInfo splitMarkInfo = new SplitMarkInfo();
                splitMarkInfo.UID_HEFT = mr.UID_HEFT;
                splitMarkInfo.UID_PAGE = mr.UID_PAGE;
                splitMarkInfo.UID_SPLIT = mr.UID_SPLIT;
                splitMarkInfo.UID_WK = mr.UID_WK;
                splitMarkInfo.TIME_STAMP = DateTime.Now;
                // Every produced mark gets the same state from the linkType argument; the per-row
                // LinkType of the match rows is not used.
                splitMarkInfo.STATE = (int)linkType;
                // Format "N" gives 32 hex digits without hyphens, upper-cased here, so every call
                // yields a new identifier even for an unchanged row.
                splitMarkInfo.UID = Guid.NewGuid().ToString("N").ToUpper();

                // One rectangle per mark, matching SplitInfo2MatchRowInfo, which reads only index
                // 0 back.
                splitMarkInfo.HIGHLIGHT_RECTS = new  RectangleF[]
                {
                     mr.Area
                };

                splitMarkInfoList.Add(splitMarkInfo);
            }

            return splitMarkInfoList.ToArray();
        }
        /// <summary>
        /// Same loading as GetAllWEMonitor plus a substring filter on ORIGIN. No tenant columns are
        /// filtered and no split marks are joined, so DocImageMarks stays null.
        /// </summary>
        public static List<BuWkModel> GetAllWeMonitorByOrigin(string sSearchText, OdbcConnection odbcCon)
        {
            List<BuWkModel> orderInfoList = new List<BuWkModel>();

            // Opening happens outside the try block, so a failure to open propagates to the caller
            // instead of producing the null return.
            if (odbcCon.State != ConnectionState.Open)
                odbcCon.Open();

            try
            {
                // The left join on the distinct link rows keeps entries without a link (link
                // columns then read as DBNull), and the self-join on PARENT_UID finds child
                // entries of each row.
                string query = @"
select SYS_EXT_WE.*, 
BU_WK.ID_BU_WK,
BU_WK.RECH_HEFT_ID , 
BU_WK.UID_SPLIT, 
BU_WK.UID_WK, 
BU_WK.TIME_STAMP, 
BU_WK.STATE,
BU_WK.KORREKTUR_MENGE,
BU_WK.KORREKTUR_MENGE_ART,
BU_WK.KORREKTUR_NETTO_PREIS,
BU_WK.KORREKTUR_BRUTTO_PREIS,
BU_WK.KORREKTUR_MWST,
BU_WK.MENGE_KORREKTUR_GRUND,
BU_WK.PREIS_KORREKTUR_GRUND,
BU_WK.MENGE_KORREKTUR_TEXT,
BU_WK.PREIS_KORREKTUR_TEXT,
BU_WK.MENGE_KORREKTUR_TYPE,
BU_WK.PREIS_KORREKTUR_TYPE,
BU_WK.KORREKTUR_BRUTTO_PREIS_GESAMT,
BU_WK.KORREKTUR_NETTO_PREIS_GESAMT,
BU_WK.BRUTTO_PREIS_GESAMT,
BU_WK.NETTO_PREIS_GESAMT
from SYS_EXT_WE left join (select distinct ID_BU_WK, RECH_HEFT_ID,UID_SPLIT,UID_WK,TIME_STAMP,STATE,KORREKTUR_MENGE,KORREKTUR_MENGE_ART,KORREKTUR_NETTO_PREIS,KORREKTUR_BRUTTO_PREIS,KORREKTUR_MWST,MENGE_KORREKTUR_GRUND,PREIS_KORREKTUR_GRUND,MENGE_KORREKTUR_TEXT,PREIS_KORREKTUR_TEXT,MENGE_KORREKTUR_TYPE,PREIS_KORREKTUR_TYPE,KORREKTUR_BRUTTO_PREIS_GESAMT,KORREKTUR_NETTO_PREIS_GESAMT,BRUTTO_PREIS_GESAMT,NETTO_PREIS_GESAMT from SYS_BU_WK) as BU_WK on(BU_WK.UID_WK = SYS_EXT_WE.EXT_WE_ID)
left join SYS_EXT_WE AS SEW ON SYS_EXT_WE.EXT_WE_ID = SEW.PARENT_UID";

                OdbcCommand command = new OdbcCommand();

                string sWherePart = null;

                // sWherePart is null here, and concatenating null adds nothing. SEW.EXT_WE_ID IS
                // NULL drops every entry that is the parent of another. Rows without a link need
                // DELETE_FLAG<>1, which under SQL null rules also drops a null flag; linked rows
                // stay regardless of the flag.
                query += @" where " + sWherePart + @" (ID_BU_WK is not null OR SYS_EXT_WE.DELETE_FLAG<>1)  AND SEW.EXT_WE_ID IS NULL AND SYS_EXT_WE.ORIGIN like ?";
                // ODBC binds "?" markers by position, so the parameter name is left empty. A
                // search text of "abc" becomes "%abc%" and matches anywhere in ORIGIN; null
                // becomes "%%" and matches every non-null ORIGIN; % and _ in the text act as
                // wildcards.
                command.Parameters.AddWithValue("", "%" + sSearchText + "%");

                command.Connection = odbcCon;
                command.CommandText = query;

                using (OdbcDataReader dr = command.ExecuteReader())
                {
                    List<SplitMarkInfo> lCurrentSplitInfo = new List<SplitMarkInfo>();

                    BuWkModel to = null;
                    // A new model starts whenever EXT_WE_ID or RECH_HEFT_ID differs from the
                    // previous model's values. Grouping only compares against the previous model,
                    // so rows of one pair fold together only when they arrive next to each other.
                    while (dr.Read())
                    {
                        if ((to == null || to.BuWkData.EXT_WE_ID != dr["EXT_WE_ID"].ToString())
                           || to.BuWkData.RECH_HEFT_ID != dr["RECH_HEFT_ID"].ToString())
                        {
                            lCurrentSplitInfo.Clear();

                            to = new BuWkModel();
                            to.Persisted = true;
                            to.BuWkData = new BuWkInfo();

                            if (!string.IsNullOrEmpty(dr["ID_BU_WK"].ToString()))
                            { BuWk.SetBuWkInfoBaseProps(dr, to.BuWkData); }
                            else { UAManagement.Wawi.SysExtWe.SetOrderInfoPropsFromReader(dr, to.BuWkData); }
                            // Set after either helper so the next row's comparison always has a
                            // value. DBNull.ToString() gives "", so unlinked entries carry an
                            // empty RECH_HEFT_ID.
                            to.BuWkData.RECH_HEFT_ID = dr["RECH_HEFT_ID"].ToString();

                            orderInfoList.Add(to);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // Any error from the command or the reader ends in null rather than a partial
                // list, so callers cannot tell "no rows" (empty list) apart from a failure only by
                // null checks.
                return (null);
            }

            return orderInfoList;
        }
        /// <summary>
        /// Loads every entry that passes the link, delete-flag and parent filters, with no tenant,
        /// date or supplier restriction and no split marks.
        /// </summary>
        public static List<BuWkModel> GetAllWEMonitor(OdbcConnection odbcCon)
        {
            List<BuWkModel> orderInfoList = new List<BuWkModel>();

            if (odbcCon.State != ConnectionState.Open)
                odbcCon.Open();

            try
            {
                string query = @"
select SYS_EXT_WE.*, 
BU_WK.ID_BU_WK,
BU_WK.RECH_HEFT_ID , 
BU_WK.UID_SPLIT, 
BU_WK.UID_WK, 
BU_WK.TIME_STAMP, 
BU_WK.STATE,
BU_WK.KORREKTUR_MENGE,
BU_WK.KORREKTUR_MENGE_ART,
BU_WK.KORREKTUR_NETTO_PREIS,
BU_WK.KORREKTUR_BRUTTO_PREIS,
BU_WK.KORREKTUR_MWST,
BU_WK.MENGE_KORREKTUR_GRUND,
BU_WK.PREIS_KORREKTUR_GRUND,
BU_WK.MENGE_KORREKTUR_TEXT,
BU_WK.PREIS_KORREKTUR_TEXT,
BU_WK.MENGE_KORREKTUR_TYPE,
BU_WK.PREIS_KORREKTUR_TYPE,
BU_WK.KORREKTUR_BRUTTO_PREIS_GESAMT,
BU_WK.KORREKTUR_NETTO_PREIS_GESAMT,
BU_WK.BRUTTO_PREIS_GESAMT,
BU_WK.NETTO_PREIS_GESAMT
from SYS_EXT_WE left join (select distinct ID_BU_WK, RECH_HEFT_ID,UID_SPLIT,UID_WK,TIME_STAMP,STATE,KORREKTUR_MENGE,KORREKTUR_MENGE_ART,KORREKTUR_NETTO_PREIS,KORREKTUR_BRUTTO_PREIS,KORREKTUR_MWST,MENGE_KORREKTUR_GRUND,PREIS_KORREKTUR_GRUND,MENGE_KORREKTUR_TEXT,PREIS_KORREKTUR_TEXT,MENGE_KORREKTUR_TYPE,PREIS_KORREKTUR_TYPE,KORREKTUR_BRUTTO_PREIS_GESAMT,KORREKTUR_NETTO_PREIS_GESAMT,BRUTTO_PREIS_GESAMT,NETTO_PREIS_GESAMT from SYS_BU_WK) as BU_WK on(BU_WK.UID_WK = SYS_EXT_WE.EXT_WE_ID)
left join SYS_EXT_WE AS SEW ON SYS_EXT_WE.EXT_WE_ID = SEW.PARENT_UID";

                OdbcCommand command = new OdbcCommand();

                string sWherePart = null;

                // Same filter as the ORIGIN variant without the LIKE clause; no parameters are
                // bound, so the query has no "?" markers.
                query += @" where " + sWherePart + @" (ID_BU_WK is not null OR SYS_EXT_WE.DELETE_FLAG<>1)  AND SEW.EXT_WE_ID IS NULL";
                command.Connection = odbcCon;
                command.CommandText = query;

                using (OdbcDataReader dr = command.ExecuteReader())
                {
                    List<SplitMarkInfo> lCurrentSplitInfo = new List<SplitMarkInfo>();

                    BuWkModel to = null;
                    while (dr.Read())
                    {
                        // An entry linked to two hefts H1 and H2 yields rows (A,H1) and (A,H2) and
                        // therefore two models, one per link.
                        if ((to == null || to.BuWkData.EXT_WE_ID != dr["EXT_WE_ID"].ToString())
                           || to.BuWkData.RECH_HEFT_ID != dr["RECH_HEFT_ID"].ToString())
                        {
                            lCurrentSplitInfo.Clear();

                            to = new BuWkModel();
                            to.Persisted = true;
                            to.BuWkData = new BuWkInfo();

                            if (!string.IsNullOrEmpty(dr["ID_BU_WK"].ToString()))
                            { BuWk.SetBuWkInfoBaseProps(dr, to.BuWkData); }
                            else { UAManagement.Wawi.SysExtWe.SetOrderInfoPropsFromReader(dr, to.BuWkData); }
                            to.BuWkData.RECH_HEFT_ID = dr["RECH_HEFT_ID"].ToString();

                            orderInfoList.Add(to);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                return (null);
            }

            return orderInfoList;
        }
        /// <summary>
        /// Main filtered loader. It builds an optional WHERE fragment from link state, order date
        /// range and supplier, always adds the tenant filter, and binds the parameters in the same
        /// order their "?" markers appear.
        /// </summary>
        public static BuWkModel[] GetAll(OdbcConnection odbcCon, int iKanzlei, int iMandant, int iBetriebsNr, int nFibu, WK_TYPE wkType = WK_TYPE.ALL_DATA, DateTime? orderFrom = null, DateTime? orderTo = null, long nLiefNr = 0, bool fillSplitMarkInfo = false)
        {
            List<BuWkModel> orderInfoList = new List<BuWkModel>();

            // nLiefNr 0 returns an empty array at once, before the connection is touched.
            if (nLiefNr == 0)
                return (new BuWkModel[] { });

            if (odbcCon.State != ConnectionState.Open)
                odbcCon.Open();

            try
            {
                string query;

                // With split marks, the extra left join repeats each entry/link row once per
                // matching mark, so a link with three marks yields three rows.
                if (fillSplitMarkInfo)
                {
                    // Mark columns carry the SPLIT_ prefix so they do not collide with the
                    // same-named link columns; SetSplitMarkInfoPropsFromReader is given the same
                    // prefix below.
                    query =
                        @"
select SYS_EXT_WE.*, 
BU_WK.ID_BU_WK,
BU_WK.RECH_HEFT_ID , 
BU_WK.UID_SPLIT, 
BU_WK.UID_WK, 
BU_WK.TIME_STAMP, 
BU_WK.STATE, 
BU_WK.KORREKTUR_MENGE,
BU_WK.KORREKTUR_MENGE_ART,
BU_WK.KORREKTUR_NETTO_PREIS,
BU_WK.KORREKTUR_BRUTTO_PREIS,
BU_WK.KORREKTUR_MWST,
BU_WK.MENGE_KORREKTUR_GRUND,
BU_WK.PREIS_KORREKTUR_GRUND,
BU_WK.MENGE_KORREKTUR_TEXT,
BU_WK.PREIS_KORREKTUR_TEXT,
BU_WK.MENGE_KORREKTUR_TYPE,
BU_WK.PREIS_KORREKTUR_TYPE,
BU_WK.KORREKTUR_BRUTTO_PREIS_GESAMT,
BU_WK.KORREKTUR_NETTO_PREIS_GESAMT,
BU_WK.BRUTTO_PREIS_GESAMT,
BU_WK.NETTO_PREIS_GESAMT,
SYS_SPLIT_MARK.ID_SPLIT_MARK as SPLIT_ID_SPLIT_MARK,
SYS_SPLIT_MARK.UID_HEFT as SPLIT_UID_HEFT, 
SYS_SPLIT_MARK.UID_SPLIT as SPLIT_UID_SPLIT, 
SYS_SPLIT_MARK.UID_PAGE as SPLIT_UID_PAGE, 
SYS_SPLIT_MARK.UID_WK as SPLIT_UID_WK, 
SYS_SPLIT_MARK.TIME_STAMP as SPLIT_TIME_STAMP, 
SYS_SPLIT_MARK.STATE as SPLIT_STATE, 
SYS_SPLIT_MARK.HIGHLIGHT_RECTS as SPLIT_HIGHLIGHT_RECTS 
from SYS_EXT_WE left join (select distinct ID_BU_WK, RECH_HEFT_ID,UID_SPLIT,UID_WK,TIME_STAMP,STATE,KORREKTUR_MENGE,KORREKTUR_MENGE_ART,KORREKTUR_NETTO_PREIS,KORREKTUR_BRUTTO_PREIS,KORREKTUR_MWST,MENGE_KORREKTUR_GRUND,PREIS_KORREKTUR_GRUND,MENGE_KORREKTUR_TEXT,PREIS_KORREKTUR_TEXT,MENGE_KORREKTUR_TYPE,PREIS_KORREKTUR_TYPE,KORREKTUR_BRUTTO_PREIS_GESAMT,KORREKTUR_NETTO_PREIS_GESAMT,BRUTTO_PREIS_GESAMT,NETTO_PREIS_GESAMT from SYS_BU_WK) as BU_WK on(BU_WK.UID_WK = SYS_EXT_WE.EXT_WE_ID) 
left join SYS_SPLIT_MARK on (BU_WK.RECH_HEFT_ID=SYS_SPLIT_MARK.UID_HEFT and BU_WK.UID_WK=SYS_SPLIT_MARK.UID_WK)
left join SYS_EXT_WE AS SEW ON SYS_EXT_WE.EXT_WE_ID = SEW.PARENT_UID";
                }
                else
                {
                    query =
                        @"
select SYS_EXT_WE.*, 
BU_WK.ID_BU_WK,
BU_WK.RECH_HEFT_ID , 
BU_WK.UID_SPLIT, 
BU_WK.UID_WK, 
BU_WK.TIME_STAMP, 
BU_WK.STATE,
BU_WK.KORREKTUR_MENGE,
BU_WK.KORREKTUR_MENGE_ART,
BU_WK.KORREKTUR_NETTO_PREIS,
BU_WK.KORREKTUR_BRUTTO_PREIS,
BU_WK.KORREKTUR_MWST,
BU_WK.MENGE_KORREKTUR_GRUND,
BU_WK.PREIS_KORREKTUR_GRUND,
BU_WK.MENGE_KORREKTUR_TEXT,
BU_WK.PREIS_KORREKTUR_TEXT,
BU_WK.MENGE_KORREKTUR_TYPE,
BU_WK.PREIS_KORREKTUR_TYPE,
BU_WK.KORREKTUR_BRUTTO_PREIS_GESAMT,
BU_WK.KORREKTUR_NETTO_PREIS_GESAMT,
BU_WK.BRUTTO_PREIS_GESAMT,
BU_WK.NETTO_PREIS_GESAMT
from SYS_EXT_WE left join (select distinct ID_BU_WK, RECH_HEFT_ID,UID_SPLIT,UID_WK,TIME_STAMP,STATE,KORREKTUR_MENGE,KORREKTUR_MENGE_ART,KORREKTUR_NETTO_PREIS,KORREKTUR_BRUTTO_PREIS,KORREKTUR_MWST,MENGE_KORREKTUR_GRUND,PREIS_KORREKTUR_GRUND,MENGE_KORREKTUR_TEXT,PREIS_KORREKTUR_TEXT,MENGE_KORREKTUR_TYPE,PREIS_KORREKTUR_TYPE,KORREKTUR_BRUTTO_PREIS_GESAMT,KORREKTUR_NETTO_PREIS_GESAMT,BRUTTO_PREIS_GESAMT,NETTO_PREIS_GESAMT from SYS_BU_WK) as BU_WK on(BU_WK.UID_WK = SYS_EXT_WE.EXT_WE_ID)
left join SYS_EXT_WE AS SEW ON SYS_EXT_WE.EXT_WE_ID = SEW.PARENT_UID";
                }
                OdbcCommand command = new OdbcCommand();

                string sWherePart = null;

                // ONLY_LINKED keeps rows with a link and ONLY_UNLINKED rows without one; other
                // values add nothing, so the fragment stays null.
                if (wkType != WK_TYPE.ALL_DATA)
                    switch (wkType)
                    {
                        case WK_TYPE.ONLY_LINKED:
                            sWherePart += @" BU_WK.UID_WK is not null";
                            break;
                        case WK_TYPE.ONLY_UNLINKED:
                            sWherePart += @" BU_WK.UID_WK is null";
                            break;
                        default: break;
                    }

                // The lower bound is skipped when orderFrom is null or CHelpers.IsDefaultDateTime
                // reports it as a default.
                if (orderFrom != null && !CHelpers.IsDefaultDateTime(orderFrom.Value))
                {
                    if (!string.IsNullOrEmpty(sWherePart))
                        sWherePart += " and";

                    // Entries with a null BESTELL_DATUM pass both date bounds, so undated entries
                    // show up in every date range.
                    sWherePart += " (SYS_EXT_WE.BESTELL_DATUM >= ? OR SYS_EXT_WE.BESTELL_DATUM IS NULL)";
                    command.Parameters.AddWithValue("", orderFrom.Value);
                }
                if (orderTo != null && !CHelpers.IsDefaultDateTime(orderTo.Value))
                {
                    if (!string.IsNullOrEmpty(sWherePart))
                        sWherePart += " and";

                    sWherePart += " (SYS_EXT_WE.BESTELL_DATUM <= ? OR SYS_EXT_WE.BESTELL_DATUM IS NULL)";
                    command.Parameters.AddWithValue("", orderTo.Value);
                }
                // Only positive supplier numbers and -2 filter on INT_LIEFERANT; any other
                // negative value such as -1 adds no supplier clause and returns all suppliers.
                if (nLiefNr > 0 || nLiefNr == -2)
                {
                    if (!string.IsNullOrEmpty(sWherePart))
                        sWherePart += " and";

                    sWherePart += " (SYS_EXT_WE.INT_LIEFERANT=?)";
                    command.Parameters.AddWithValue("", nLiefNr);
                }
                // Both branches bind MANDNR, BETRIEBNR, FIBU and KANZLEI last, after any date and
                // supplier values, matching the marker order. For example, orderFrom plus nLiefNr
                // 5 binds orderFrom, 5, iMandant, iBetriebsNr, nFibu, iKanzlei.
                if (!string.IsNullOrEmpty(sWherePart))
                {
                    // Sorting by EXT_WE_ID and RECH_HEFT_ID within each date keeps rows of one
                    // pair next to each other, which the grouping loop below depends on.
                    query += @" where " + sWherePart + @" and (ID_BU_WK is not null OR SYS_EXT_WE.DELETE_FLAG<>1)  AND SEW.EXT_WE_ID IS NULL AND SYS_EXT_WE.MANDNR=? AND SYS_EXT_WE.BETRIEBNR=? AND SYS_EXT_WE.FIBU=? AND SYS_EXT_WE.KANZLEI=? ORDER BY SYS_EXT_WE.BESTELL_DATUM, SYS_EXT_WE.EXT_WE_ID, BU_WK.RECH_HEFT_ID";
                    command.Parameters.AddWithValue("", iMandant);
                    command.Parameters.AddWithValue("", iBetriebsNr);
                    command.Parameters.AddWithValue("", nFibu);
                    command.Parameters.AddWithValue("", iKanzlei);
                }
                else
                {
                    query += @" WHERE  (ID_BU_WK is not null OR SYS_EXT_WE.DELETE_FLAG<>1) AND SEW.EXT_WE_ID IS NULL AND SYS_EXT_WE.MANDNR=? AND SYS_EXT_WE.BETRIEBNR=? AND SYS_EXT_WE.FIBU=? AND SYS_EXT_WE.KANZLEI=? ORDER BY SYS_EXT_WE.BESTELL_DATUM, SYS_EXT_WE.EXT_WE_ID, BU_WK.RECH_HEFT_ID";
                    command.Parameters.AddWithValue("", iMandant);
                    command.Parameters.AddWithValue("", iBetriebsNr);
                    command.Parameters.AddWithValue("", nFibu);
                    command.Parameters.AddWithValue("", iKanzlei);
                }

                command.Connection = odbcCon;
                command.CommandText = query;

                using (OdbcDataReader dr = command.ExecuteReader())
                {
                    List<SplitMarkInfo> lCurrentSplitInfo = new List<SplitMarkInfo>();

                    BuWkModel to = null;
                    while (dr.Read())
                    {
                        // Each group keeps its own split-mark list: it is cleared whenever a new
                        // model starts, so marks never carry over from one pair to the next.
                        if ((to == null || to.BuWkData.EXT_WE_ID != dr["EXT_WE_ID"].ToString())
                           || to.BuWkData.RECH_HEFT_ID != dr["RECH_HEFT_ID"].ToString())
                        {
                            lCurrentSplitInfo.Clear();

                            to = new BuWkModel();
                            to.Persisted = true;
                            to.BuWkData = new BuWkInfo();

                            if (!string.IsNullOrEmpty(dr["ID_BU_WK"].ToString()))
                            { BuWk.SetBuWkInfoBaseProps(dr, to.BuWkData); }
                            else { UAManagement.Wawi.SysExtWe.SetOrderInfoPropsFromReader(dr, to.BuWkData); }
                            to.BuWkData.RECH_HEFT_ID = dr["RECH_HEFT_ID"].ToString();

                            orderInfoList.Add(to);
                        }

                        // The fillSplitMarkInfo check must come first. Without the split join the
                        // SPLIT_ID_SPLIT_MARK column does not exist, and reading it would throw,
                        // making the whole call return null.
                        if (fillSplitMarkInfo && !string.IsNullOrEmpty(dr["SPLIT_ID_SPLIT_MARK"].ToString()))
                        {
                            SplitMarkInfo splitMarkInfo = new SplitMarkInfo();
                            SplitMark.SetSplitMarkInfoPropsFromReader(dr, splitMarkInfo, "SPLIT_");
                            lCurrentSplitInfo.Add(splitMarkInfo);
                            // DocImageMarks is rebuilt from the whole list after each mark row.
                            // After rows (A,H1,m1), (A,H1,m2) it holds two entries, and a later
                            // (A,H2,m3) starts a new model with one.
                            to.DocImageMarks = SplitInfo2MatchRowInfo(lCurrentSplitInfo.ToArray());
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // Failures during the query or reading return null, while the nLiefNr 0 case
                // returns an empty array, so callers see two different "nothing" results.
                return (null);
            }

            return orderInfoList.ToArray();
        }
        /// <summary>
        /// Konvertiert die SplitMarkInfo Matches in MatchRowInfo Informationen
        /// </summary>
        /// <param name="markInfos"></param>
        /// <param name="linkType"></param>
        /// <returns></returns>
        public static MatchRowInfo[] ConvertSplitMarkInfoToMatchRowInfo(SplitMarkInfo[] markInfos, BuWk.LINK_TYPE linkType)
        {
            // Unlike SplitInfo2MatchRowInfo, this emits one row per highlight rectangle. Marks
            // with two and zero rectangles yield two rows in total, and the heft, WK and split
            // UIDs are not copied.
            List<MatchRowInfo> lMatchRows = new List<MatchRowInfo>();

            foreach (SplitMarkInfo markInfo in markInfos)
            {
                    // Marks whose HIGHLIGHT_RECTS is null are skipped and add no rows; a null
                    // markInfos array throws.
                    if (markInfo.HIGHLIGHT_RECTS != null)
                    {
                        foreach (System.Drawing.RectangleF rect in markInfo.HIGHLIGHT_RECTS)
                        {
                            MatchRowInfo matchRowInfo = new MatchRowInfo();
                            matchRowInfo.Area = rect;
                            matchRowInfo.UID_PAGE = markInfo.UID_PAGE;
                            // The enum-to-enum cast keeps the numeric value, so LINK_TYPE and
                            // MatchTypes values must correspond for the link type to come out
                            // right.
                            matchRowInfo.LinkType = (BuWkControllerBase.MatchTypes)linkType;

                            lMatchRows.Add((matchRowInfo));
                        }
                    }
            }

            return lMatchRows.ToArray();
        }
        /// <summary>
        /// Loads one entry by EXT_WE_ID with only the links to the given heft and their split
        /// marks. The result is the model of the last group started, or null when no row matches or
        /// an error occurs.
        /// </summary>
        public static BuWkModel GetByID(OdbcConnection odbcCon, string wkID, string sHeftUID)
        {
            BuWkModel to = null;

            if (odbcCon.State != ConnectionState.Open)
                odbcCon.Open();

            try
            {
                // The heft filter sits inside the derived table, so an entry without a link to
                // that heft still comes back through the left join, with empty link columns.
                string query = @"
select SYS_EXT_WE.*, 
BU_WK.ID_BU_WK,
BU_WK.RECH_HEFT_ID , 
BU_WK.UID_SPLIT, 
BU_WK.UID_WK, 
BU_WK.TIME_STAMP, 
BU_WK.STATE,
BU_WK.KORREKTUR_MENGE,
BU_WK.KORREKTUR_MENGE_ART,
BU_WK.KORREKTUR_NETTO_PREIS,
BU_WK.KORREKTUR_BRUTTO_PREIS,
BU_WK.KORREKTUR_MWST,
BU_WK.MENGE_KORREKTUR_GRUND,
BU_WK.PREIS_KORREKTUR_GRUND,
BU_WK.MENGE_KORREKTUR_TEXT,
BU_WK.PREIS_KORREKTUR_TEXT,
BU_WK.MENGE_KORREKTUR_TYPE,
BU_WK.PREIS_KORREKTUR_TYPE,
BU_WK.KORREKTUR_BRUTTO_PREIS_GESAMT,
BU_WK.KORREKTUR_NETTO_PREIS_GESAMT,
BU_WK.BRUTTO_PREIS_GESAMT,
BU_WK.NETTO_PREIS_GESAMT,
SYS_SPLIT_MARK.ID_SPLIT_MARK as SPLIT_ID_SPLIT_MARK,
SYS_SPLIT_MARK.UID_HEFT as SPLIT_UID_HEFT, 
SYS_SPLIT_MARK.UID_SPLIT as SPLIT_UID_SPLIT, 
SYS_SPLIT_MARK.UID_PAGE as SPLIT_UID_PAGE, 
SYS_SPLIT_MARK.UID_WK as SPLIT_UID_WK, 
SYS_SPLIT_MARK.TIME_STAMP as SPLIT_TIME_STAMP, 
SYS_SPLIT_MARK.STATE as SPLIT_STATE, 
SYS_SPLIT_MARK.HIGHLIGHT_RECTS as SPLIT_HIGHLIGHT_RECTS 
from SYS_EXT_WE left join (select distinct  ID_BU_WK, RECH_HEFT_ID,UID_SPLIT,UID_WK,TIME_STAMP,STATE,KORREKTUR_MENGE,KORREKTUR_MENGE_ART,KORREKTUR_NETTO_PREIS,KORREKTUR_BRUTTO_PREIS,KORREKTUR_MWST,MENGE_KORREKTUR_GRUND,PREIS_KORREKTUR_GRUND,MENGE_KORREKTUR_TEXT,PREIS_KORREKTUR_TEXT,MENGE_KORREKTUR_TYPE,PREIS_KORREKTUR_TYPE,KORREKTUR_BRUTTO_PREIS_GESAMT,KORREKTUR_NETTO_PREIS_GESAMT,BRUTTO_PREIS_GESAMT,NETTO_PREIS_GESAMT  from SYS_BU_WK where RECH_HEFT_ID=?) as BU_WK on(BU_WK.UID_WK = SYS_EXT_WE.EXT_WE_ID)
left join SYS_SPLIT_MARK on (BU_WK.RECH_HEFT_ID=SYS_SPLIT_MARK.UID_HEFT and BU_WK.UID_WK=SYS_SPLIT_MARK.UID_WK)
left join SYS_EXT_WE AS SEW ON SYS_EXT_WE.EXT_WE_ID = SEW.PARENT_UID WHERE (ID_BU_WK is not null OR SYS_EXT_WE.DELETE_FLAG<>1) and SEW.EXT_WE_ID IS NULL AND SYS_EXT_WE.EXT_WE_ID=?";

                OdbcCommand command = new OdbcCommand(query, odbcCon);
                // Heft UID first, then entry ID, because the heft marker appears earlier in the
                // SQL text than the EXT_WE_ID marker.
                command.Parameters.AddWithValue("", sHeftUID);
                command.Parameters.AddWithValue("", wkID);
                using (OdbcDataReader dr = command.ExecuteReader())
                {
                    List<SplitMarkInfo> lCurrentSplitInfo = new List<SplitMarkInfo>();

                    while (dr.Read())
                    {
                        // Unlike the list loaders, models are not collected here; only the
                        // variable is replaced, so an earlier group would be dropped in favour of
                        // the last one.
                        if ( (to == null || to.BuWkData.EXT_WE_ID != dr["EXT_WE_ID"].ToString())
                           || to.BuWkData.RECH_HEFT_ID != dr["RECH_HEFT_ID"].ToString())
                        {
                            lCurrentSplitInfo.Clear();

                            to = new BuWkModel();
                            to.Persisted = true;
                            to.BuWkData = new BuWkInfo();
 
                            if (!string.IsNullOrEmpty(dr["ID_BU_WK"].ToString()))
                            {
                                BuWk.SetBuWkInfoBaseProps(dr, to.BuWkData);
                            }
                            else
                            {
                                UAManagement.Wawi.SysExtWe.SetOrderInfoPropsFromReader(dr, to.BuWkData);
                            }
                            to.BuWkData.RECH_HEFT_ID = dr["RECH_HEFT_ID"].ToString();
                        }

                        // No fillSplitMarkInfo guard is needed because this query always joins
                        // SYS_SPLIT_MARK; rows without a mark read the column as DBNull, which
                        // becomes "".
                        if (!string.IsNullOrEmpty(dr["SPLIT_ID_SPLIT_MARK"].ToString()))
                        {
                            SplitMarkInfo smk = new SplitMarkInfo();
                            SplitMark.SetSplitMarkInfoPropsFromReader(dr, smk, "SPLIT_");
                            lCurrentSplitInfo.Add(smk);
                            to.DocImageMarks = SplitInfo2MatchRowInfo(lCurrentSplitInfo.ToArray());
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                return null;
            }

            // When the reader returns no rows, to stays null, the same value a failure produces.
            return to;
        }
        /// <summary>
        /// Loads every entry linked to the given heft, each with its split marks for that heft.
        /// </summary>
        public static BuWkModel[] GetByHeftID(OdbcConnection odbcCon, string sHeftUID)
        {
            List<BuWkModel> orderInfoList = new List<BuWkModel>();

            if (odbcCon.State != ConnectionState.Open)
                odbcCon.Open();

            try
            {
                // The inner join on the heft-filtered link rows drops entries without a link to
                // this heft, so every returned model has ID_BU_WK set and is filled through the
                // BuWk helper.
                string query = @"
select SYS_EXT_WE.*, 
BU_WK.ID_BU_WK,
BU_WK.RECH_HEFT_ID , 
BU_WK.UID_SPLIT, 
BU_WK.UID_WK, 
BU_WK.TIME_STAMP, 
BU_WK.STATE,
BU_WK.KORREKTUR_MENGE,
BU_WK.KORREKTUR_MENGE_ART,
BU_WK.KORREKTUR_NETTO_PREIS,
BU_WK.KORREKTUR_BRUTTO_PREIS,
BU_WK.KORREKTUR_MWST,
BU_WK.MENGE_KORREKTUR_GRUND,
BU_WK.PREIS_KORREKTUR_GRUND,
BU_WK.MENGE_KORREKTUR_TEXT,
BU_WK.PREIS_KORREKTUR_TEXT,
BU_WK.MENGE_KORREKTUR_TYPE,
BU_WK.PREIS_KORREKTUR_TYPE,
BU_WK.KORREKTUR_BRUTTO_PREIS_GESAMT,
BU_WK.KORREKTUR_NETTO_PREIS_GESAMT,
BU_WK.BRUTTO_PREIS_GESAMT,
BU_WK.NETTO_PREIS_GESAMT,
SYS_SPLIT_MARK.ID_SPLIT_MARK as SPLIT_ID_SPLIT_MARK,
SYS_SPLIT_MARK.UID_HEFT as SPLIT_UID_HEFT, 
SYS_SPLIT_MARK.UID_SPLIT as SPLIT_UID_SPLIT, 
SYS_SPLIT_MARK.UID_PAGE as SPLIT_UID_PAGE, 
SYS_SPLIT_MARK.UID_WK as SPLIT_UID_WK, 
SYS_SPLIT_MARK.TIME_STAMP as SPLIT_TIME_STAMP, 
SYS_SPLIT_MARK.STATE as SPLIT_STATE, 
SYS_SPLIT_MARK.HIGHLIGHT_RECTS as SPLIT_HIGHLIGHT_RECTS 
from SYS_EXT_WE inner join (select distinct ID_BU_WK, RECH_HEFT_ID,UID_SPLIT,UID_WK,TIME_STAMP,STATE,KORREKTUR_MENGE,KORREKTUR_MENGE_ART,KORREKTUR_NETTO_PREIS,KORREKTUR_BRUTTO_PREIS,KORREKTUR_MWST,MENGE_KORREKTUR_GRUND,PREIS_KORREKTUR_GRUND,MENGE_KORREKTUR_TEXT,PREIS_KORREKTUR_TEXT,MENGE_KORREKTUR_TYPE,PREIS_KORREKTUR_TYPE, KORREKTUR_BRUTTO_PREIS_GESAMT, KORREKTUR_NETTO_PREIS_GESAMT, BRUTTO_PREIS_GESAMT, NETTO_PREIS_GESAMT from SYS_BU_WK where RECH_HEFT_ID=?) as BU_WK on(BU_WK.UID_WK = SYS_EXT_WE.EXT_WE_ID) left join SYS_SPLIT_MARK on (BU_WK.RECH_HEFT_ID=SYS_SPLIT_MARK.UID_HEFT and BU_WK.UID_WK=SYS_SPLIT_MARK.UID_WK)
left join SYS_EXT_WE AS SEW ON SYS_EXT_WE.EXT_WE_ID = SEW.PARENT_UID WHERE (ID_BU_WK is not null OR SYS_EXT_WE.DELETE_FLAG<>1) and SEW.EXT_WE_ID IS NULL";

                OdbcCommand command = new OdbcCommand(query, odbcCon);
                command.Parameters.AddWithValue("", sHeftUID);
                using (OdbcDataReader dr = command.ExecuteReader())
                {
                    List<SplitMarkInfo> lCurrentSplitInfo = new List<SplitMarkInfo>();

                    BuWkModel to = null;
                    while (dr.Read())
                    {
                        // Here the list is cleared after the model is created rather than before;
                        // both happen before any mark of the new group is added, so the result is
                        // the same as in the other loaders.
                        if ((to == null || to.BuWkData.EXT_WE_ID != dr["EXT_WE_ID"].ToString())
                           || to.BuWkData.RECH_HEFT_ID != dr["RECH_HEFT_ID"].ToString())
                        {
                            to = new BuWkModel();
                            to.Persisted = true;
                            lCurrentSplitInfo.Clear();

                            to.BuWkData = new BuWkInfo();

                            if (!string.IsNullOrEmpty(dr["ID_BU_WK"].ToString()))
                            { BuWk.SetBuWkInfoBaseProps(dr, to.BuWkData); }
                            else { UAManagement.Wawi.SysExtWe.SetOrderInfoPropsFromReader(dr, to.BuWkData); }
                            to.BuWkData.RECH_HEFT_ID = dr["RECH_HEFT_ID"].ToString();

                            orderInfoList.Add(to);
                        }

                        // Each mark row appends to the current group's list and rebuilds
                        // DocImageMarks from it, so the final array holds all marks of that
                        // entry/heft pair.
                        if (!string.IsNullOrEmpty(dr["SPLIT_ID_SPLIT_MARK"].ToString()))
                        {
                            SplitMarkInfo smk = new SplitMarkInfo();
                            SplitMark.SetSplitMarkInfoPropsFromReader(dr, smk, "SPLIT_");
                            lCurrentSplitInfo.Add(smk);
                            to.DocImageMarks = SplitInfo2MatchRowInfo(lCurrentSplitInfo.ToArray());
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // Any exception while querying or reading returns null instead of the models
                // collected so far.
                return (null);
            }

            return orderInfoList.ToArray();
        }
        #endregion Functions
    }
}
