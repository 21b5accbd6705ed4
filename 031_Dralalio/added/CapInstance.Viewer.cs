// Own code that the tree lacks, second part of Dralalio.CapInstance (see CapInstance.cs): the
// document viewer and the document manager of a capture instance (set by UCInstance/UDInstance
// through their properties UAAnnDocViewer and UADocManager) and what works on the viewer: the OCR
// text of the page shown for the text search (OCR view) and the marks of the index values.
using System;
using System.IO;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.OCRView;
using Dralalio.Viewer.Controls.UAAnnoDocViewerCtrl;

namespace Dralalio
{
    public abstract partial class CapInstance
    {
        protected UAAnnDocViewer _UAAnnDocViewer;
        protected UADocManagerCtrl.UADocManager _UADocManager;

        private string _OcrTempDir;

        /// <summary>
        /// The OCR text file of the active page (taken out of the archive into a folder of this
        /// instance under the user's temp directory) and the viewer's highlighter; either is null
        /// when there is none.
        /// </summary>
        protected DocTextAccessProvider GetDocTextAccessProvider()
        {
            IDocTextHighlighter highlighter = _UAAnnDocViewer?.GetTextHighlighter();
            string sOcrFile = null;
            CPage page = _StapelManager == null || string.IsNullOrEmpty(_StapelManager.ActivePageUid) ? null : _StapelManager.GetPageFromID(_StapelManager.ActivePageUid);
            if (page?.FullTextFile != null)
            {
                if (_OcrTempDir == null)
                {
                    _OcrTempDir = Path.Combine(_UserContext.Data.DEF_TMP, Guid.NewGuid().ToString("N").ToUpper());
                    Directory.CreateDirectory(_OcrTempDir);
                }
                FileInfo fi = page.FullTextFile.GetFile(_OcrTempDir);
                if (fi != null && fi.Exists)
                    sOcrFile = fi.FullName;
            }
            return new DocTextAccessProvider(sOcrFile, highlighter);
        }

        /// <summary>A button of the viewer's find dialog: the search runs on the page shown and its marks are redrawn.</summary>
        protected void _UAAnnDocViewer_SearchTextInDocPressed(object sender, SearchTextInDocPressedEventArgs e)
        {
            _OCRViewController.SetCurViewState(_StapelManager?.ActivePageUid, _StapelManager?.ActiveDocumentUid, _UAAnnDocViewer?.StrHeftId, GetDocTextAccessProvider());
            _OCRViewController.Search(e);
            OCRSearchContext ctx = _OCRViewController.Context.CurSearchContext;
            if (ctx.ViewIsDirty)
                OnUpdateOCRViewSingleDocView(ctx, _OCRViewController.DocTextProvider.Highlighter);
        }

        /// <summary>
        /// While the index highlight is switched on, the values of the active document's index
        /// fields (DocIndexHighlight) are marked wherever they stand on the page shown.
        /// </summary>
        protected void _DocIndexHighlight_DataChanged(object sender, EventArgs e)
        {
            if (_DocIndexHighlight == null || !_DocIndexHighlight.Visible)
                return;
            DocTextAccessProvider provider = GetDocTextAccessProvider();
            if (provider.Highlighter == null || provider.OcrFile == null)
                return;
            foreach (string sValue in _DocIndexHighlight.DocIndexFieldValue)
            {
                var hits = new System.Collections.Generic.List<System.Drawing.Rectangle>();
                if (!string.IsNullOrWhiteSpace(sValue))
                    common_cs.CHelpers.FindIdxFieldValueInPage(sValue.Trim(), hits, false, provider.OcrFile, null);
                foreach (System.Drawing.Rectangle r in hits)
                    provider.Highlighter.HighlightArea(_UAAnnDocViewer?.StrHeftId, _StapelManager.ActivePageUid, sValue, r.X, r.Y, r.Width, r.Height, false, false);
            }
        }
    }
}
