// Own code that the tree lacks: the logic of the goods-receipt matching screens (linking goods
// receipts/order lines of SYS_EXT_WE to an invoice document, marking where they stand on its
// pages, creating booking splits from them). Written from its callers: the desktop BuWkController
// (which keeps one BuWkStateContext and refreshes its views by the returned VIEW_STATE flags) and
// the web WawiController (which creates a new BuWkControllerBase per request and sends the
// BuWkStateContext back and forth). All stored data goes through the UAManagement.Wawi classes
// (BuWk = SYS_BU_WK links, SplitMark = SYS_SPLIT_MARK marks, SysBuSplit = booking splits) and
// BuWkModel (the grid rows).
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Dralalio.Context;
using Dralalio.UACommonDlg.WaWiOrders;
using UAManagement;
using UAManagement.Context;
using UAManagement.Fibu;
using UAManagement.Wawi;

namespace Dralalio.UACommonDlg.Wawi.BuWkMng
{
    public class BuWkControllerBase
    {
        /// <summary>What a step changed and the views must show again (combinable).</summary>
        [Flags]
        public enum VIEW_STATE
        {
            NONE = 0,
            INVALID_DOC_VIEW = 1,
            INVALID_GRID_VIEW_DOC = 2,
            INVALID_GRID_VIEW_ALL = 4,
            INVALID_SELECTED_PAGE = 8,
            INVALID_DOC_INDEX = 16,
        }

        /// <summary>The grid a receipt was selected in (the web client uses the short names).</summary>
        public enum WK_SELECTION_SOURCE
        {
            BU_WK_DOC_GRID = 0,
            BU_WK_ALL_GRID = 1,
            GRID_DOC = BU_WK_DOC_GRID,
            GRID_ALL = BU_WK_ALL_GRID,
        }

        /// <summary>The two grids (web column order settings).</summary>
        public enum BU_WK_GRID_VIEW_TYPE
        {
            ALL = 0,
            DOC = 1,
        }

        /// <summary>How a mark/link came about; the numbers are those of BuWk.LINK_TYPE, which
        /// SYS_SPLIT_MARK.STATE and SYS_BU_WK.STATE store.</summary>
        public enum MatchTypes
        {
            UNLINKED = 0,
            LINKED_AUTO_UNSAFE = 1,
            LINKED_AUTO_SAFE = 2,
            LINKED_INCOMPLETE = 3,
            LINKED_COMPLETE = 4,
            ORDERED = 5,
            MANUAL = 6,
            LINKED_MANUELL = 7,
            LINKED_VORSCHLAG = 8,
            LINK_CANCELED = 9,
            LINK_FAILED = 10,
        }

        private const VIEW_STATE LinkChanged = VIEW_STATE.INVALID_GRID_VIEW_ALL | VIEW_STATE.INVALID_GRID_VIEW_DOC | VIEW_STATE.INVALID_DOC_VIEW | VIEW_STATE.INVALID_DOC_INDEX;

        /// <summary>Size of a mark set by a click (document pixels, about one text line at 300 dpi).</summary>
        private static readonly SizeF ClickMarkSize = new SizeF(240f, 36f);

        protected IBuWkDocManager _DocMan;
        protected readonly CBaseSystemContext _BaseSystemContext;
        /// <summary>Split field that gets the receipt number (system parameter WK_BU_FELDNAME).</summary>
        protected readonly string _sWkBuFeldname;
        protected readonly string _sDefSyncPath;
        private readonly int _nFibu = -1;

        public BuWkControllerBase(CSystemContext systemContext, IBuWkDocManager docManager, string defSyncPath)
            : this(systemContext.Data.GetBaseSystemContext(), ReadWkBuFeldname(systemContext), docManager, defSyncPath)
        {
            _nFibu = (int)systemContext.Data.Fibu;
        }

        public BuWkControllerBase(CBaseSystemContext baseSystemContext, string sWkBuFeldname, IBuWkDocManager docManager, string defSyncPath)
        {
            _BaseSystemContext = baseSystemContext;
            _sWkBuFeldname = string.IsNullOrEmpty(sWkBuFeldname) ? "BELEGFELD2" : sWkBuFeldname;
            _DocMan = docManager;
            _sDefSyncPath = defSyncPath;
        }

        private static string ReadWkBuFeldname(CSystemContext systemContext)
        {
            try
            {
                return systemContext.Data.WkBuFeldname;
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
        }

        protected OdbcConnection OpenConnection()
        {
            OdbcConnection con = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD);
            con.Open();
            return con;
        }

        /// <summary>Bookkeeping of the client: from the system context, else from MANDANTEN.</summary>
        protected int GetFibu(BuWkStateContext state, OdbcConnection con)
        {
            if (_nFibu >= 0)
                return _nFibu;
            using (OdbcCommand cmd = new OdbcCommand("SELECT FIBU FROM MANDANTEN WHERE MANDANTENNR = ? AND KANZLEI = ?", con))
            {
                cmd.Parameters.AddWithValue("", state.MandNr);
                cmd.Parameters.AddWithValue("", state.Kanzlei);
                object o = cmd.ExecuteScalar();
                return o == null || o == DBNull.Value ? 0 : Convert.ToInt32(o);
            }
        }

        #region document, page, filter

        /// <summary>A new state for the document (null: none) and the filter of the "all" grid.
        /// bBuildSearchIndex builds the word index at once (the web client; the desktop builds it
        /// in the background).</summary>
        public BuWkStateContext SetNewDocumentAndRebuildState(string sHeftUID, int nMandNr, int nBetriebNr, int nKanzlei,
            DateTime dtStartDate, DateTime dtEndDate, WK_TYPE selectedType, string sSelectedWkType, long lnKreditor,
            out VIEW_STATE viewState, bool bBuildSearchIndex)
        {
            BuWkStateContext state = new BuWkStateContext
            {
                SelectedHeftUID = sHeftUID,
                MandNr = nMandNr,
                BetriebNr = nBetriebNr,
                Kanzlei = nKanzlei,
                FilterFrom = dtStartDate,
                FilterTo = (dtEndDate == DateTime.MinValue || dtEndDate == new DateTime(1900, 1, 1)) ? DateTime.Now.Date.AddDays(1).AddTicks(-1) : dtEndDate,
                FilterType = selectedType,
                SelectedWkType = sSelectedWkType,
                Kreditor = lnKreditor,
            };
            if (bBuildSearchIndex && !string.IsNullOrEmpty(sHeftUID))
                state.SelectedDocTermIndex = BuildSearchIndexNow(sHeftUID);

            viewState = VIEW_STATE.INVALID_GRID_VIEW_ALL | VIEW_STATE.INVALID_GRID_VIEW_DOC | VIEW_STATE.INVALID_DOC_VIEW;
            return state;
        }

        public VIEW_STATE SetNewPage(string sPageUID, BuWkStateContext state)
        {
            state.SelectedPageUID = sPageUID;
            return VIEW_STATE.INVALID_DOC_VIEW;
        }

        public VIEW_STATE ChangeGridViewAllFilter(FilterArgs filter, BuWkStateContext state)
        {
            if (filter == null)
                return VIEW_STATE.NONE;
            state.FilterFrom = filter.FROM;
            state.FilterTo = filter.TO;
            state.FilterType = filter.REQUEST_TYPE;
            state.Kreditor = filter.KREDITOR;
            return VIEW_STATE.INVALID_GRID_VIEW_ALL;
        }

        #endregion

        #region word index

        /// <summary>Builds the word index of a document from its pages' full-text files; null when cancelled.</summary>
        public static DocSearchIndex BuildDocSearchIndex(string sHeftUID, PageFulltextInfo[] docPages, CancellationToken cancelToken)
        {
            return DocSearchIndex.Build(sHeftUID, OrderPages(docPages), cancelToken);
        }

        /// <summary>The word index of the state's document; built here when missing (or for another
        /// document) and waitForCompleteCreation is set.</summary>
        public virtual DocSearchIndex GetSearchDocIndex(bool waitForCompleteCreation, BuWkStateContext state)
        {
            if (state.SelectedDocTermIndex != null && state.SelectedDocTermIndex.DocUID == state.SelectedHeftUID)
                return state.SelectedDocTermIndex;
            if (!waitForCompleteCreation || string.IsNullOrEmpty(state.SelectedHeftUID))
                return null;
            state.SelectedDocTermIndex = BuildSearchIndexNow(state.SelectedHeftUID);
            return state.SelectedDocTermIndex;
        }

        private DocSearchIndex BuildSearchIndexNow(string sHeftUID)
        {
            string sTmpDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sTmpDir);
            try
            {
                return BuildDocSearchIndex(sHeftUID, _DocMan.GetAllFulltextPages(sHeftUID, sTmpDir), CancellationToken.None);
            }
            finally
            {
                try { Directory.Delete(sTmpDir, true); } catch (IOException) { }
            }
        }

        /// <summary>The document managers list pages last to first; the index wants reading order.</summary>
        private static PageFulltextInfo[] OrderPages(PageFulltextInfo[] pages)
        {
            if (pages == null)
                return null;
            PageFulltextInfo[] ordered = (PageFulltextInfo[])pages.Clone();
            Array.Reverse(ordered);
            return ordered;
        }

        #endregion

        #region models

        /// <summary>Rows of the "all receipts" grid for the state's client and filter.</summary>
        public BuWkModel[] GetGridViewAllModel(BuWkStateContext state)
        {
            using (OdbcConnection con = OpenConnection())
            {
                BuWkModel[] models = BuWkModel.GetAll(con, state.Kanzlei, state.MandNr, state.BetriebNr, GetFibu(state, con),
                    state.FilterType, state.FilterFrom, state.FilterTo, state.Kreditor, false) ?? new BuWkModel[0];
                MarkSelected(models, state);
                return models;
            }
        }

        /// <summary>Rows of the grid of the receipts linked to the document.</summary>
        public BuWkModel[] GetGridViewDocModel(BuWkStateContext state)
        {
            if (string.IsNullOrEmpty(state.SelectedHeftUID))
                return new BuWkModel[0];
            using (OdbcConnection con = OpenConnection())
            {
                BuWkModel[] models = BuWkModel.GetByHeftID(con, state.SelectedHeftUID) ?? new BuWkModel[0];
                MarkSelected(models, state);
                return models;
            }
        }

        private static void MarkSelected(BuWkModel[] models, BuWkStateContext state)
        {
            foreach (BuWkModel m in models)
                m.Selected = m.BuWkData != null && !string.IsNullOrEmpty(state.SelectedWkUID) && m.BuWkData.EXT_WE_ID == state.SelectedWkUID;
        }

        /// <summary>The marks of the document to highlight: stored marks and marks not yet stored;
        /// the selected receipt's marks in red.</summary>
        public BuWkViewerModel GetDocViewModel(BuWkStateContext state)
        {
            BuWkViewerModel model = new BuWkViewerModel { UID_HEFT = state.SelectedHeftUID, UID_PAGE = state.SelectedPageUID };
            if (string.IsNullOrEmpty(state.SelectedHeftUID))
                return model;

            List<HighlightItem> items = new List<HighlightItem>();
            foreach (MatchRowInfo mark in GetAllMarks(state))
            {
                if (mark.Area.IsEmpty)
                    continue;
                bool bSelected = !string.IsNullOrEmpty(state.SelectedWkUID) && mark.UID_WK == state.SelectedWkUID;
                items.Add(new HighlightItem { PageUID = mark.UID_PAGE, Area = mark.Area, Color = MarkColor(mark, bSelected, state) });
            }
            model.HighlightItems = items.ToArray();
            return model;
        }

        private static ColorFlat MarkColor(MatchRowInfo mark, bool bSelected, BuWkStateContext state)
        {
            Color c;
            if (bSelected)
                c = Color.Red;
            else if (state.UnsavedMarks.Contains(mark))
                c = Color.DodgerBlue;
            else if (mark.LinkType == MatchTypes.LINKED_AUTO_UNSAFE || mark.LinkType == MatchTypes.LINKED_VORSCHLAG)
                c = Color.Yellow;
            else if (mark.LinkType == MatchTypes.LINKED_INCOMPLETE)
                c = Color.Orange;
            else
                c = Color.LimeGreen;
            return new ColorFlat { A = 80, R = c.R, G = c.G, B = c.B };
        }

        /// <summary>Stored marks of the document plus the state's unsaved marks, in page order.</summary>
        protected List<MatchRowInfo> GetAllMarks(BuWkStateContext state)
        {
            List<MatchRowInfo> marks = new List<MatchRowInfo>();
            if (string.IsNullOrEmpty(state.SelectedHeftUID))
                return marks;
            using (OdbcConnection con = OpenConnection())
            {
                foreach (SplitMarkInfo info in ReadMarks(state.SelectedHeftUID, null, con))
                    marks.AddRange(BuWkModel.SplitInfo2MatchRowInfo(new[] { info }));
            }
            marks.AddRange(state.UnsavedMarks.Where(m => m.UID_HEFT == state.SelectedHeftUID));

            List<string> pageOrder = GetPageOrder(state.SelectedHeftUID);
            return marks.OrderBy(m => pageOrder.IndexOf(m.UID_PAGE)).ThenBy(m => m.Area.Y).ThenBy(m => m.Area.X).ToList();
        }

        private List<string> GetPageOrder(string sHeftUID)
        {
            string[] pages = _DocMan != null ? _DocMan.GetAllPages(sHeftUID) : null;
            List<string> order = pages == null ? new List<string>() : pages.ToList();
            order.Reverse();
            return order;
        }

        /// <summary>The stored marks of a document (of one page when sPageUID is set).</summary>
        private static List<SplitMarkInfo> ReadMarks(string sHeftUID, string sPageUID, OdbcConnection con)
        {
            List<SplitMarkInfo> list = new List<SplitMarkInfo>();
            string sql = "SELECT * FROM SYS_SPLIT_MARK WHERE UID_HEFT = ?" + (sPageUID == null ? "" : " AND UID_PAGE = ?");
            using (OdbcCommand cmd = new OdbcCommand(sql, con))
            {
                cmd.Parameters.AddWithValue("", sHeftUID);
                if (sPageUID != null)
                    cmd.Parameters.AddWithValue("", sPageUID);
                using (OdbcDataReader rd = cmd.ExecuteReader())
                {
                    while (rd.Read())
                    {
                        SplitMarkInfo info = new SplitMarkInfo();
                        SplitMark.SetSplitMarkInfoPropsFromReader(rd, info);
                        list.Add(info);
                    }
                }
            }
            return list;
        }

        #endregion

        #region selection, marks, navigation

        /// <summary>Selects a receipt; the document turns to the page of its first mark.</summary>
        public VIEW_STATE ChangeWkSelection(string sWkUID, WK_SELECTION_SOURCE source, BuWkStateContext state)
        {
            state.SelectedWkUID = sWkUID;
            state.SelectionSource = source;
            state.MarkIndex = -1;
            VIEW_STATE viewState = VIEW_STATE.INVALID_DOC_VIEW;

            MatchRowInfo first = GetAllMarks(state).FirstOrDefault(m => m.UID_WK == sWkUID);
            if (first != null && first.UID_PAGE != state.SelectedPageUID)
            {
                state.SelectedPageUID = first.UID_PAGE;
                viewState |= VIEW_STATE.INVALID_SELECTED_PAGE;
            }
            // The other grid shows the selection too.
            viewState |= source == WK_SELECTION_SOURCE.BU_WK_ALL_GRID ? VIEW_STATE.INVALID_GRID_VIEW_DOC : VIEW_STATE.INVALID_GRID_VIEW_ALL;
            return viewState;
        }

        public VIEW_STATE ChangeMarkModusState(MARK_MODUS_TYPE markModus, BuWkStateContext state)
        {
            state.MarkModus = markModus;
            return VIEW_STATE.NONE;
        }

        /// <summary>Steps to the next/previous mark (of the selected receipt, else of all) and shows its page.</summary>
        public VIEW_STATE ChangeMarkNavigationState(NAVIGATION_TYPE action, BuWkStateContext state)
        {
            List<MatchRowInfo> marks = GetAllMarks(state);
            if (!string.IsNullOrEmpty(state.SelectedWkUID) && marks.Any(m => m.UID_WK == state.SelectedWkUID))
                marks = marks.Where(m => m.UID_WK == state.SelectedWkUID).ToList();
            if (marks.Count == 0)
                return VIEW_STATE.NONE;

            int i = state.MarkIndex;
            i = action == NAVIGATION_TYPE.BACKWARD ? i - 1 : i + 1;
            if (i >= marks.Count) i = 0;
            if (i < 0) i = marks.Count - 1;
            state.MarkIndex = i;

            VIEW_STATE viewState = VIEW_STATE.INVALID_DOC_VIEW;
            if (marks[i].UID_PAGE != state.SelectedPageUID)
            {
                state.SelectedPageUID = marks[i].UID_PAGE;
                viewState |= VIEW_STATE.INVALID_SELECTED_PAGE;
            }
            return viewState;
        }

        /// <summary>A click on a page: SELECT selects the receipt marked there, ADD marks the
        /// selected receipt there (linking it first), DELETE removes the mark there.</summary>
        public VIEW_STATE ChangeSplitArea(PointF location, string sPageUID, BuWkStateContext state)
        {
            if (string.IsNullOrEmpty(state.SelectedHeftUID) || string.IsNullOrEmpty(sPageUID))
                return VIEW_STATE.NONE;
            state.SelectedPageUID = sPageUID;

            switch (state.MarkModus)
            {
                case MARK_MODUS_TYPE.ADD:
                    return AddMark(location, sPageUID, state);
                case MARK_MODUS_TYPE.DELETE:
                    return DeleteMark(location, sPageUID, state);
                default:
                    MatchRowInfo hit = GetAllMarks(state).FirstOrDefault(m => m.UID_PAGE == sPageUID && m.Area.Contains(location));
                    if (hit == null)
                        return VIEW_STATE.NONE;
                    state.SelectedWkUID = hit.UID_WK;
                    return VIEW_STATE.INVALID_DOC_VIEW | VIEW_STATE.INVALID_GRID_VIEW_DOC | VIEW_STATE.INVALID_GRID_VIEW_ALL;
            }
        }

        private VIEW_STATE AddMark(PointF location, string sPageUID, BuWkStateContext state)
        {
            if (string.IsNullOrEmpty(state.SelectedWkUID))
                return VIEW_STATE.NONE;
            VIEW_STATE viewState = VIEW_STATE.INVALID_DOC_VIEW;
            using (OdbcConnection con = OpenConnection())
            {
                if (!IsLinked(state.SelectedWkUID, state.SelectedHeftUID, con))
                {
                    Link(new[] { state.SelectedWkUID }, BuWk.LINK_TYPE.LINKED_MANUELL, state, con);
                    viewState |= LinkChanged;
                }
                SplitMark.Create(new SplitMarkInfo
                {
                    UID_HEFT = state.SelectedHeftUID,
                    UID_PAGE = sPageUID,
                    UID_WK = state.SelectedWkUID,
                    TIME_STAMP = DateTime.Now,
                    STATE = (int)BuWk.LINK_TYPE.LINKED_MANUELL,
                    HIGHLIGHT_RECTS = new[] { new RectangleF(location.X - ClickMarkSize.Width / 2, location.Y - ClickMarkSize.Height / 2, ClickMarkSize.Width, ClickMarkSize.Height) },
                }, con);
            }
            return viewState;
        }

        private VIEW_STATE DeleteMark(PointF location, string sPageUID, BuWkStateContext state)
        {
            MatchRowInfo unsaved = state.UnsavedMarks.FirstOrDefault(m => m.UID_PAGE == sPageUID && m.Area.Contains(location));
            if (unsaved != null)
            {
                state.UnsavedMarks.Remove(unsaved);
                return VIEW_STATE.INVALID_DOC_VIEW;
            }
            using (OdbcConnection con = OpenConnection())
            {
                SplitMarkInfo hit = ReadMarks(state.SelectedHeftUID, sPageUID, con)
                    .FirstOrDefault(m => m.HIGHLIGHT_RECTS != null && m.HIGHLIGHT_RECTS.Any(r => r.Contains(location)));
                if (hit == null)
                    return VIEW_STATE.NONE;
                using (OdbcCommand cmd = new OdbcCommand("DELETE FROM SYS_SPLIT_MARK WHERE ID_SPLIT_MARK = ?", con))
                {
                    cmd.Parameters.AddWithValue("", hit.UID);
                    cmd.ExecuteNonQuery();
                }
            }
            return VIEW_STATE.INVALID_DOC_VIEW;
        }

        #endregion

        #region linking

        /// <summary>Links the receipts to the document by hand; where the word index finds them,
        /// their places are marked.</summary>
        public VIEW_STATE LinkWkToDoc(string[] wkUIDs, BuWkStateContext state)
        {
            if (wkUIDs == null || wkUIDs.Length == 0 || string.IsNullOrEmpty(state.SelectedHeftUID))
                return VIEW_STATE.NONE;
            using (OdbcConnection con = OpenConnection())
            {
                Link(wkUIDs, BuWk.LINK_TYPE.LINKED_MANUELL, state, con);
            }
            return LinkChanged;
        }

        /// <summary>Removes the links of the receipts to the document and their marks.</summary>
        public VIEW_STATE UnlinkWkFromDoc(string[] wkUIDs, BuWkStateContext state)
        {
            if (wkUIDs == null || wkUIDs.Length == 0 || string.IsNullOrEmpty(state.SelectedHeftUID))
                return VIEW_STATE.NONE;
            using (OdbcConnection con = OpenConnection())
            {
                BuWkInfo[] links = BuWk.GetByHeftID(state.SelectedHeftUID, con) ?? new BuWkInfo[0];
                foreach (string wk in wkUIDs)
                {
                    foreach (BuWkInfo link in links.Where(l => l.EXT_WE_ID == wk))
                        BuWk.Delete(link.ID_BU_WK, con);
                    SplitMark.Delete(state.SelectedHeftUID, wk, con);
                }
            }
            state.UnsavedMarks.RemoveAll(m => wkUIDs.Contains(m.UID_WK));
            return LinkChanged;
        }

        /// <summary>Looks for the receipts of the "all" grid (not yet linked to the document) in the
        /// document's words: a receipt whose number (delivery note, article or PZN) and amount are
        /// found is a safe match, one with only one of them an unsafe match. bOnlyMark only marks the
        /// matches (not stored); otherwise the matches are linked and their marks stored.</summary>
        public VIEW_STATE AutoDocLink(bool bOnlyMark, BuWkStateContext state)
        {
            if (string.IsNullOrEmpty(state.SelectedHeftUID))
                return VIEW_STATE.NONE;
            DocSearchIndex index = GetSearchDocIndex(true, state);
            if (index == null)
                return VIEW_STATE.NONE;

            BuWkModel[] candidates = GetGridViewAllModel(state)
                .Where(m => m.BuWkData != null && string.IsNullOrEmpty(m.BuWkData.RECH_HEFT_ID)).ToArray();
            if (bOnlyMark)
                state.UnsavedMarks.RemoveAll(m => m.UID_HEFT == state.SelectedHeftUID);

            bool bAny = false;
            using (OdbcConnection con = bOnlyMark ? null : OpenConnection())
            {
                foreach (BuWkModel candidate in candidates)
                {
                    BuWkInfo wk = candidate.BuWkData;
                    List<SearchMatchInfo> numberHits = new List<SearchMatchInfo>();
                    numberHits.AddRange(index.Find(wk.WE_SCHEIN_NR, ERP_FIELD_TYPE.WE_SCHEIN_NR, wk.EXT_WE_ID));
                    numberHits.AddRange(index.Find(wk.EXT_ARTIKEL_NR, ERP_FIELD_TYPE.ARTIKEL_NUMMER, wk.EXT_WE_ID));
                    numberHits.AddRange(index.Find(wk.INT_ARTIKEL_NR, ERP_FIELD_TYPE.ARTIKEL_NUMMER, wk.EXT_WE_ID));
                    numberHits.AddRange(index.Find(wk.PZN, ERP_FIELD_TYPE.PZN, wk.EXT_WE_ID));
                    List<SearchMatchInfo> amountHits = new List<SearchMatchInfo>();
                    if (wk.BRUTTO_PREIS_GESAMT.HasValue && wk.BRUTTO_PREIS_GESAMT.Value != 0)
                        amountHits.AddRange(index.Find(wk.BRUTTO_PREIS_GESAMT.Value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), ERP_FIELD_TYPE.BRUTTO_GESAMT, wk.EXT_WE_ID));
                    if (wk.NETTO_PREIS_GESAMT.HasValue && wk.NETTO_PREIS_GESAMT.Value != 0)
                        amountHits.AddRange(index.Find(wk.NETTO_PREIS_GESAMT.Value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), ERP_FIELD_TYPE.NETTO_GESAMT, wk.EXT_WE_ID));

                    if (numberHits.Count == 0 && amountHits.Count == 0)
                        continue;
                    bAny = true;
                    BuWk.LINK_TYPE linkType = numberHits.Count > 0 && amountHits.Count > 0 ? BuWk.LINK_TYPE.LINKED_AUTO_SAFE : BuWk.LINK_TYPE.LINKED_AUTO_UNSAFE;
                    List<SearchMatchInfo> hits = numberHits.Concat(amountHits).ToList();

                    if (bOnlyMark)
                    {
                        foreach (SearchMatchInfo hit in hits)
                            state.UnsavedMarks.Add(ToMark(hit, (MatchTypes)(int)linkType));
                    }
                    else
                    {
                        Link(new[] { wk.EXT_WE_ID }, linkType, state, con, hits);
                    }
                }
            }
            if (!bAny)
                return VIEW_STATE.NONE;
            return bOnlyMark ? VIEW_STATE.INVALID_DOC_VIEW : LinkChanged;
        }

        private static MatchRowInfo ToMark(SearchMatchInfo hit, MatchTypes linkType)
        {
            return new MatchRowInfo
            {
                Area = hit.Area,
                UID_HEFT = hit.UID_HEFT,
                UID_PAGE = hit.UID_PAGE,
                UID_WK = hit.UID_WK,
                LinkType = linkType,
                Cells = new[] { new MatchCellInfo { MatchInfo = hit } },
            };
        }

        private static bool IsLinked(string sWkUID, string sHeftUID, OdbcConnection con)
        {
            BuWkInfo[] links = BuWk.GetByHeftID(sHeftUID, con) ?? new BuWkInfo[0];
            return links.Any(l => l.EXT_WE_ID == sWkUID);
        }

        /// <summary>Stores a link per receipt (skipping those already linked) and marks for the
        /// places given (or found by the word index when none are given).</summary>
        private void Link(string[] wkUIDs, BuWk.LINK_TYPE linkType, BuWkStateContext state, OdbcConnection con, List<SearchMatchInfo> hits = null)
        {
            DocSearchIndex index = GetSearchDocIndex(false, state);
            foreach (string wkUID in wkUIDs)
            {
                if (string.IsNullOrEmpty(wkUID) || IsLinked(wkUID, state.SelectedHeftUID, con))
                    continue;
                BuWkModel model = BuWkModel.GetByID(con, wkUID, state.SelectedHeftUID);
                if (model == null || model.BuWkData == null)
                    continue;

                BuWkInfo info = model.BuWkData;
                info.ID_BU_WK = Guid.NewGuid().ToString("N").ToUpper();
                info.RECH_HEFT_ID = state.SelectedHeftUID;
                info.TIME_STAMP = DateTime.Now;
                info.LINK_STATE = linkType;
                BoolResult res = BuWk.Save(info, state.SelectedHeftUID, con);
                if (!BoolResult.ToBool(res))
                    continue;

                List<SearchMatchInfo> places = hits;
                if (places == null && index != null)
                {
                    places = new List<SearchMatchInfo>();
                    places.AddRange(index.Find(info.WE_SCHEIN_NR, ERP_FIELD_TYPE.WE_SCHEIN_NR, wkUID));
                    places.AddRange(index.Find(info.EXT_ARTIKEL_NR, ERP_FIELD_TYPE.ARTIKEL_NUMMER, wkUID));
                }
                if (places == null)
                    continue;
                foreach (SearchMatchInfo place in places.Where(p => !string.IsNullOrEmpty(p.UID_PAGE)))
                {
                    SplitMark.Create(new SplitMarkInfo
                    {
                        UID_HEFT = state.SelectedHeftUID,
                        UID_PAGE = place.UID_PAGE,
                        UID_WK = wkUID,
                        TIME_STAMP = DateTime.Now,
                        STATE = (int)linkType,
                        HIGHLIGHT_RECTS = new[] { place.Area },
                    }, con);
                }
                state.UnsavedMarks.RemoveAll(m => m.UID_WK == wkUID);
            }
        }

        #endregion

        #region booking splits

        /// <summary>Creates one booking split per receipt linked to the document (amounts from the
        /// receipt, account from its suggestion, the receipt number in the split field named by
        /// WK_BU_FELDNAME) and stores them. bWorkflow/sWF_ID name the workflow the web client works
        /// in; the splits themselves belong to the document.</summary>
        public VIEW_STATE CreateSplitEntriesFromBuWk(BuWkStateContext state, bool bWorkflow, string sWF_ID, string sUserKuerzel)
        {
            return CreateSplits(state, false, sUserKuerzel);
        }

        /// <summary>As CreateSplitEntriesFromBuWk, after removing the splits the user entered on the document.</summary>
        public VIEW_STATE CreateSplitEntriesFromBuWk_WithClearUserItems(BuWkStateContext state, bool bWorkflow, string sWF_ID, string sUserKuerzel)
        {
            return CreateSplits(state, true, sUserKuerzel);
        }

        private VIEW_STATE CreateSplits(BuWkStateContext state, bool bClearUserItems, string sUserKuerzel)
        {
            if (string.IsNullOrEmpty(state.SelectedHeftUID))
                return VIEW_STATE.NONE;
            using (OdbcConnection con = OpenConnection())
            {
                BuWkInfo[] linked = BuWk.GetByHeftID(state.SelectedHeftUID, con) ?? new BuWkInfo[0];
                if (linked.Length == 0)
                    return VIEW_STATE.NONE;
                if (bClearUserItems && !string.IsNullOrEmpty(sUserKuerzel))
                    SysBuSplit.DeleteByKuerzel(sUserKuerzel, state.SelectedHeftUID, con);

                SysBuSplitInfo[] splits;
                BoolResult res = BuWk.CreateSplitEntries(state.MandNr, state.Kanzlei, state.BetriebNr, GetFibu(state, con),
                    state.SelectedHeftUID, con, linked, out splits);
                if (!BoolResult.ToBool(res) || splits == null)
                    return VIEW_STATE.NONE;

                PropertyInfo wkField = typeof(SysBuSplitInfo).GetProperty(_sWkBuFeldname, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                for (int i = 0; i < splits.Length; i++)
                {
                    if (wkField != null && wkField.PropertyType == typeof(string) && wkField.CanWrite && i < linked.Length)
                        wkField.SetValue(splits[i], linked[i].WE_SCHEIN_NR, null);
                    SysBuSplit.Add(state.SelectedHeftUID, splits[i], con);
                }
            }
            return VIEW_STATE.INVALID_DOC_INDEX | VIEW_STATE.INVALID_GRID_VIEW_DOC;
        }

        #endregion
    }
}
