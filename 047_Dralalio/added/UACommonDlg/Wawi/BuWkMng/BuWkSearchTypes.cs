// Own code that the tree lacks: the data the goods-receipt matching (BuWkControllerBase) works on,
// written from its callers (BuWkController, BuWkModel, the web WawiController):
//  - DocSearchIndex: the words of the full-text files of a document's pages, searched for the
//    numbers and amounts of a goods receipt. Words and their boxes (page pixels) come from the
//    position part of the OCR file (CHelpers.GetWordBoxesFromOcrFile), so a match marks its place
//    on the page; a file without position data gives its text before the marker, with no boxes.
//  - SearchMatchInfo / MatchCellInfo / MatchRowInfo: where a receipt was found or marked.
//  - BuWkStateContext: the whole state of one matching screen; the web client sends it with every
//    request and gets it back, so it holds plain data only.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Dralalio.UACommonDlg.Wawi.BuWkMng
{
    /// <summary>A place in a document where a value of a goods receipt was found.</summary>
    public class SearchMatchInfo
    {
        public string UID_HEFT { get; set; }
        public string UID_PAGE { get; set; }
        public string UID_WK { get; set; }
        /// <summary>The word that matched.</summary>
        public string Text { get; set; }
        /// <summary>Position on the page in pixels (empty when the full text has no positions).</summary>
        public RectangleF Area { get; set; }
        /// <summary>Which value of the receipt matched.</summary>
        public ERP_FIELD_TYPE FieldType { get; set; }
    }

    /// <summary>One matched value of a receipt row.</summary>
    public class MatchCellInfo
    {
        public SearchMatchInfo MatchInfo { get; set; }
    }

    /// <summary>A mark of a goods receipt on a page of an invoice document.</summary>
    public class MatchRowInfo
    {
        public RectangleF Area { get; set; }
        public string UID_PAGE { get; set; }
        public string UID_HEFT { get; set; }
        public string UID_WK { get; set; }
        public string UID_SPLIT { get; set; }
        public BuWkControllerBase.MatchTypes LinkType { get; set; }
        public MatchCellInfo[] Cells { get; set; }
    }

    /// <summary>A word of a page's full text.</summary>
    public class DocSearchTerm
    {
        public string Text { get; set; }
        public RectangleF Area { get; set; }
    }

    /// <summary>The words of one page in reading order.</summary>
    public class DocSearchPage
    {
        public DocSearchPage()
        {
            Terms = new List<DocSearchTerm>();
        }

        public string PageUID { get; set; }
        public List<DocSearchTerm> Terms { get; set; }
    }

    /// <summary>The words of all pages of a document.</summary>
    public class DocSearchIndex
    {
        private static readonly char[] TrimChars = { '.', ',', ';', ':', '(', ')', '[', ']', '"', '\'', '*', '#', '/', '\\', '|' };
        private static readonly CultureInfo German = CultureInfo.GetCultureInfo("de-DE");
        private const string S2D_MARK = ":::::~~~~~S2D~~~~~:::::";

        public DocSearchIndex()
        {
            Pages = new List<DocSearchPage>();
        }

        public string DocUID { get; set; }
        public List<DocSearchPage> Pages { get; set; }

        /// <summary>Reads the pages' full-text files (in page order as given). Returns null when
        /// cancelled.</summary>
        public static DocSearchIndex Build(string sDocUID, PageFulltextInfo[] pages, CancellationToken cancel)
        {
            DocSearchIndex index = new DocSearchIndex { DocUID = sDocUID };
            if (pages == null)
                return index;
            foreach (PageFulltextInfo page in pages)
            {
                if (cancel.IsCancellationRequested)
                    return null;
                if (page == null || string.IsNullOrEmpty(page.Path) || !File.Exists(page.Path))
                    continue;
                DocSearchPage searchPage = new DocSearchPage { PageUID = page.UID };
                List<KeyValuePair<string, Rectangle>> words = common_cs.CHelpers.GetWordBoxesFromOcrFile(page.Path);
                if (words == null)
                {
                    string text = File.ReadAllText(page.Path, Encoding.Default);
                    int nMark = text.IndexOf(S2D_MARK, StringComparison.Ordinal);
                    if (nMark >= 0)
                        text = text.Substring(0, nMark);
                    words = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                        .Select(w => new KeyValuePair<string, Rectangle>(w, Rectangle.Empty)).ToList();
                }
                foreach (KeyValuePair<string, Rectangle> word in words)
                {
                    string sTerm = word.Key.Trim(TrimChars);
                    if (sTerm.Length > 0)
                        searchPage.Terms.Add(new DocSearchTerm { Text = sTerm, Area = word.Value });
                }
                index.Pages.Add(searchPage);
            }
            return index;
        }

        /// <summary>Every word equal to the value: texts ignoring case, amounts by their number
        /// (German or invariant notation, to the cent).</summary>
        public List<SearchMatchInfo> Find(string sValue, ERP_FIELD_TYPE fieldType, string sWkUID)
        {
            List<SearchMatchInfo> result = new List<SearchMatchInfo>();
            if (string.IsNullOrWhiteSpace(sValue))
                return result;
            string sWanted = sValue.Trim().Trim(TrimChars);
            decimal dNumber = 0m;
            bool bNumber = IsAmount(fieldType) && TryParseAmount(sWanted, out dNumber);

            foreach (DocSearchPage page in Pages)
            {
                foreach (DocSearchTerm term in page.Terms)
                {
                    bool bMatch;
                    if (bNumber)
                    {
                        decimal dTerm;
                        bMatch = TryParseAmount(term.Text, out dTerm) && Math.Abs(Math.Abs(dTerm) - Math.Abs(dNumber)) < 0.005m;
                    }
                    else
                    {
                        bMatch = string.Equals(term.Text, sWanted, StringComparison.OrdinalIgnoreCase);
                    }
                    if (bMatch)
                    {
                        result.Add(new SearchMatchInfo
                        {
                            UID_HEFT = DocUID,
                            UID_PAGE = page.PageUID,
                            UID_WK = sWkUID,
                            Text = term.Text,
                            Area = term.Area,
                            FieldType = fieldType,
                        });
                    }
                }
            }
            return result;
        }

        private static bool IsAmount(ERP_FIELD_TYPE fieldType)
        {
            switch (fieldType)
            {
                case ERP_FIELD_TYPE.BRUTTO:
                case ERP_FIELD_TYPE.BRUTTO_GESAMT:
                case ERP_FIELD_TYPE.NETTO:
                case ERP_FIELD_TYPE.NETTO_GESAMT:
                case ERP_FIELD_TYPE.MENGE:
                case ERP_FIELD_TYPE.MWST:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>"1.234,56", "1234,56" and "1234.56" are all 1234.56; a trailing "-" or "€" is ignored.</summary>
        private static bool TryParseAmount(string s, out decimal value)
        {
            value = 0m;
            if (string.IsNullOrEmpty(s))
                return false;
            string t = s.Trim().TrimEnd('-', '€').Trim();
            if (t.Length == 0 || !t.Any(char.IsDigit) || t.Any(c => !(char.IsDigit(c) || c == '.' || c == ',' || c == '-' || c == '+')))
                return false;
            if (t.Contains(','))
                return decimal.TryParse(t, NumberStyles.Number, German, out value);
            return decimal.TryParse(t, NumberStyles.Number, CultureInfo.InvariantCulture, out value);
        }
    }

    /// <summary>
    /// State of one goods-receipt matching screen: the document and page shown, the client, the
    /// filter of the "all receipts" grid, the selected receipt, the marking mode, the marks not yet
    /// stored and the word index of the document.
    /// </summary>
    public class BuWkStateContext
    {
        public BuWkStateContext()
        {
            FilterFrom = new DateTime(1900, 1, 1);
            FilterTo = DateTime.MaxValue;
            FilterType = WK_TYPE.ALL_DATA;
            Kreditor = -1;
            MarkIndex = -1;
            UnsavedMarks = new List<MatchRowInfo>();
        }

        public string SelectedHeftUID { get; set; }
        public string SelectedPageUID { get; set; }
        public int MandNr { get; set; }
        public int Kanzlei { get; set; }
        public int BetriebNr { get; set; }

        public DateTime FilterFrom { get; set; }
        public DateTime FilterTo { get; set; }
        public WK_TYPE FilterType { get; set; }
        /// <summary>Text of the chosen owner filter ("Alle", "Alle akt. Lieferant", ...).</summary>
        public string SelectedWkType { get; set; }
        /// <summary>Supplier account of the document; -1/-2: all suppliers.</summary>
        public long Kreditor { get; set; }

        /// <summary>The receipt selected in one of the grids (EXT_WE_ID).</summary>
        public string SelectedWkUID { get; set; }
        public BuWkControllerBase.WK_SELECTION_SOURCE SelectionSource { get; set; }

        public MARK_MODUS_TYPE MarkModus { get; set; }
        /// <summary>Position in the list of marks the navigation is on (-1: none yet).</summary>
        public int MarkIndex { get; set; }
        /// <summary>Marks found by "only mark" that are not stored.</summary>
        public List<MatchRowInfo> UnsavedMarks { get; set; }

        public DocSearchIndex SelectedDocTermIndex { get; set; }
    }

    public static class BuWkViewStateExtensions
    {
        /// <summary>True when all bits of flag are set in state.</summary>
        public static bool IsFlagIncluded(this BuWkControllerBase.VIEW_STATE state, BuWkControllerBase.VIEW_STATE flag)
        {
            return flag != BuWkControllerBase.VIEW_STATE.NONE && (state & flag) == flag;
        }
    }
}
