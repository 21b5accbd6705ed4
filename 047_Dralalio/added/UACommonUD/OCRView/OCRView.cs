// Own code that the tree lacks: namespace Dralalio.UACommonUD.OCRView, the text search in the OCR
// text of the page shown ("OCR view"), written from its users: the viewer's highlighters
// (UAAnnoDocViewerCtrl: Chromium/RasterImage/UaAnnoTextHighlighter implement IDocTextHighlighter)
// and the capture instances (CapInstance/UCInstance/UDInstance: _OCRViewController with
// SetCurViewState, Context.CurSearchContext, DocTextProvider.Highlighter, the viewer's find
// dialog SearchTextInDocPressed, OnUpdateOCRViewSingleDocView). The hits are found with
// common_cs.CHelpers.FindIdxFieldValueInPage in the page's OCR file.
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using common_cs;

namespace Dralalio.UACommonUD.OCRView
{
    /// <summary>Marks areas of the page a viewer shows.</summary>
    public interface IDocTextHighlighter
    {
        /// <summary>Marks the area (pixels of the page image); selectionColor marks the current hit, zoomIn zooms to it.</summary>
        void HighlightArea(string docUID, string sHighlightPageUID, string tag, int x, int y, int w, int h, bool selectionColor, bool zoomIn);

        void DeleteHighlightedText();

        void ResetZoom();
    }

    /// <summary>The OCR text file of the page shown and the highlighter of the view that shows it (either may be null).</summary>
    public class DocTextAccessProvider
    {
        public DocTextAccessProvider(string sOcrFile, IDocTextHighlighter highlighter)
        {
            OcrFile = sOcrFile;
            Highlighter = highlighter;
        }

        public string OcrFile { get; private set; }

        public IDocTextHighlighter Highlighter { get; private set; }
    }

    /// <summary>One search in the page text: the text, its hits on the page shown and the current hit.</summary>
    public class OCRSearchContext
    {
        public string SearchText { get; set; }

        /// <summary>Kind of the index field the recognised text is meant for (e.g. "UMSATZ"); empty when none.</summary>
        public string FieldTypeTag { get; set; }

        public List<Rectangle> Hits { get; } = new List<Rectangle>();

        /// <summary>Index of the current hit in Hits, -1 without one.</summary>
        public int CurHit { get; set; } = -1;

        /// <summary>The marks in the view no longer match the search (new page, new search or hit).</summary>
        public bool ViewIsDirty { get; set; }
    }

    public class OCRViewContext
    {
        public OCRSearchContext CurSearchContext { get; set; } = new OCRSearchContext();
    }

    /// <summary>
    /// Keeps the page shown and the current search; the host redraws the marks
    /// (OnUpdateOCRViewSingleDocView) while CurSearchContext.ViewIsDirty.
    /// </summary>
    public class OCRViewController
    {
        public OCRViewContext Context { get; } = new OCRViewContext();

        public DocTextAccessProvider DocTextProvider { get; private set; } = new DocTextAccessProvider(null, null);

        public string PageUID { get; private set; }
        public string DocUID { get; private set; }
        public string HeftID { get; private set; }

        /// <summary>The page shown; another page or document gets the hits of the search on it.</summary>
        public void SetCurViewState(string sPageUID, string sDocUID, string sHeftID, DocTextAccessProvider provider)
        {
            bool bChanged = sPageUID != PageUID || sDocUID != DocUID;
            PageUID = sPageUID;
            DocUID = sDocUID;
            HeftID = sHeftID;
            DocTextProvider = provider ?? new DocTextAccessProvider(null, null);
            if (bChanged)
                FindHits();
        }

        /// <summary>A button of the viewer's find dialog: BEGIN and CANCEL end the search, FIRST searches, NEXT/PREVIOUS move the current hit.</summary>
        public void Search(SearchTextInDocPressedEventArgs e)
        {
            OCRSearchContext ctx = Context.CurSearchContext;
            int n = ctx.Hits.Count;
            switch (e.CurAction)
            {
                case SearchTextInDocPressedEventArgs.Action.BEGIN:
                case SearchTextInDocPressedEventArgs.Action.CANCEL:
                    ctx.SearchText = null;
                    FindHits();
                    break;
                case SearchTextInDocPressedEventArgs.Action.FIRST:
                    ctx.SearchText = e.SearchText;
                    FindHits();
                    break;
                case SearchTextInDocPressedEventArgs.Action.NEXT:
                    if (n > 0)
                        ctx.CurHit = (ctx.CurHit + 1) % n;
                    ctx.ViewIsDirty = true;
                    break;
                case SearchTextInDocPressedEventArgs.Action.PREVIOUS:
                    if (n > 0)
                        ctx.CurHit = (ctx.CurHit - 1 + n) % n;
                    ctx.ViewIsDirty = true;
                    break;
            }
        }

        private void FindHits()
        {
            OCRSearchContext ctx = Context.CurSearchContext;
            ctx.Hits.Clear();
            string sFile = DocTextProvider.OcrFile;
            if (!string.IsNullOrWhiteSpace(ctx.SearchText) && !string.IsNullOrEmpty(sFile) && File.Exists(sFile))
                CHelpers.FindIdxFieldValueInPage(ctx.SearchText.Trim(), ctx.Hits, false, sFile, null);
            ctx.CurHit = ctx.Hits.Count > 0 ? 0 : -1;
            ctx.ViewIsDirty = true;
        }
    }
}
