// Own class that the first commit lacks (namespace DocumentViewer): the document view of the
// document viewers (DocViewerBase/DocViewer, UAAnnDocViewer), an ImageViewer with what the
// document viewers add: the view filter (standard view per user and module), the layer manager of
// the page (positions of clicks on the page), the e-invoice view beside the page, the e-invoice
// positions view (047's Ctrl_E_RechnungPositions in its own tab: the invoice lines of the document
// shown, their notes, and the booking splits made from them, whose events it passes on) and the
// OCR transmitter of the view. Written from its callers.
// The web view of e-invoices needs Chromium (CefSharp is a stand-in), so the invoice XML is shown
// as text in its own tab.
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UAAnnotations;
using Dralalio.UACommonDlg.XRechnung;
using Dralalio.UACommonUD;
using ImageViewerControl;
using Infragistics.Win.UltraWinTabControl;

namespace DocumentViewer
{
    public class DocumentControl : ImageViewer
    {
        const string EInvoiceTabKey = "ERECHNUNG";
        const string PositionsTabKey = "ERECHPOSITIONEN";

        readonly UltraTab _eInvoiceTab;
        readonly UltraTab _positionsTab;
        Ctrl_E_RechnungPositions _positions;
        bool _positionsVisible, _positionsArchive;
        string _positionsDocUID;
        readonly TextBox _txtEInvoice = new TextBox();
        WebChrome _webChrome;
        LayerManager _layerManager;
        StandardView _standardView = StandardView.FITWIDTH;
        readonly OcrTransmitter _ocrTransmitter = new OcrTransmitter();

        /// <summary>Entries of the stapling menu; the viewers hide them.</summary>
        public ToolStripMenuItem mnuPDFSignieren = new ToolStripMenuItem("PDF signieren");
        public ToolStripMenuItem mnuPrintHeftung = new ToolStripMenuItem("Heftung drucken");
        public ToolStripMenuItem mnuToggleStamp = new ToolStripMenuItem("Stempel ein/aus");

        /// <summary>The e-invoice positions view: a document got its first note or lost its last one.</summary>
        public event EventHandler<AnnoIndexChangedArgs> PosCtrlAnnoIndexChanged;
        /// <summary>The e-invoice positions view made booking splits from invoice lines.</summary>
        public event EventHandler<EInvoicePositionsExtractedArgs> EInvoicePositionsExtracted;

        public DocumentControl()
        {
            _txtEInvoice.Multiline = true;
            _txtEInvoice.ReadOnly = true;
            _txtEInvoice.ScrollBars = ScrollBars.Both;
            _txtEInvoice.WordWrap = false;
            _txtEInvoice.Dock = DockStyle.Fill;
            _eInvoiceTab = tabControl.Tabs.Add(EInvoiceTabKey, "E-Rechnung");
            _eInvoiceTab.TabPage.Controls.Add(_txtEInvoice);
            _eInvoiceTab.Visible = false;
            _positionsTab = tabControl.Tabs.Add(PositionsTabKey, "Positionen");
            _positionsTab.Visible = false;
        }

        /// <summary>The view settings; setting one applies its standard view.</summary>
        [Browsable(false)]
        public ViewerFilter ViewFilter { get; set; }

        /// <summary>The standard view (of the view filter once there is one).</summary>
        public StandardView StandardViewFilter
        {
            get { return ViewFilter != null ? ViewFilter.StandardViewFilter : _standardView; }
            set
            {
                if (ViewFilter != null)
                    ViewFilter.StandardViewFilter = value;
                else
                    ShowStandardView(value);
            }
        }

        internal void ShowStandardView(StandardView view)
        {
            _standardView = view;
            ApplyStandardView(view);
        }

        /// <summary>Layers of the page view; converts view points to page positions.</summary>
        [Browsable(false)]
        public LayerManager LManager => _layerManager ?? (_layerManager = new LayerManager(Viewer));

        /// <summary>The web view of e-invoices. CefSharp is a stub here, so it shows nothing and is not put on screen.</summary>
        [Browsable(false)]
        public WebChrome ChromiumWebBrowser => _webChrome ?? (_webChrome = new WebChrome());

        /// <summary>Shows the file; with invoice settings the e-invoice XML is shown beside it (read at once, the caller deletes it afterwards).</summary>
        public void LoadFile(string fileName, XRechnungViewSetting xRechnungSetting)
        {
            LoadFile(fileName);
            _txtEInvoice.Text = "";
            bool show = xRechnungSetting != null && File.Exists(xRechnungSetting.XmlFile);
            if (show)
                _txtEInvoice.Text = File.ReadAllText(xRechnungSetting.XmlFile);
            _eInvoiceTab.Visible = show;
            ShowPositions(xRechnungSetting);
        }

        /// <summary>
        /// Shows the invoice lines of the e-invoice document in the positions view, when the view is
        /// switched on (SetCtrlE_RechPositionsVisibility) and the viewer has its user; otherwise the
        /// positions tab is hidden. The view is made on first use with the invoice settings.
        /// </summary>
        void ShowPositions(XRechnungViewSetting setting)
        {
            CSystemContext systemContext = ViewFilter?.UserContext?.Data?.SystemContext;
            bool show = _positionsVisible && setting != null && !string.IsNullOrEmpty(setting.DocUID) && systemContext != null;
            if (show)
            {
                if (_positions == null)
                {
                    _positions = new Ctrl_E_RechnungPositions(ViewFilter.UserContext.Data.DEF_TMP, systemContext.Data.GetBaseSystemContext(), setting.UserKuerzel,
                        setting.Fibu, setting.UknrInUse, setting.KoSITWarningsAsError, _positionsArchive, setting.EnableInvoicePositionSplitActions);
                    _positions.Dock = DockStyle.Fill;
                    _positions.AnnoIndexChanged += (sender, e) => PosCtrlAnnoIndexChanged?.Invoke(sender, e);
                    _positions.EInvoicePositionsExtracted += (sender, e) => EInvoicePositionsExtracted?.Invoke(sender, e);
                    _positionsTab.TabPage.Controls.Add(_positions);
                }
                show = _positions.SetXRechnung(setting.DocUID, setting.MandantNr, setting.Kanzlei, setting.BetriebNr).Result;
                _positionsDocUID = show ? setting.DocUID : null;
            }
            else if (_positions != null && _positionsDocUID != null)
            {
                _positions.ClearView();
                _positionsDocUID = null;
            }
            _positionsTab.Visible = show;
        }

        /// <summary>
        /// Fetches page nPage (0: only full text, thumbnails, annotations and index data) of the
        /// stapling heftID from the archive into the given folders. The archive hands out pages
        /// only to a logged-in user (Archive.GetDocument): the user is the one the viewer was given
        /// with its ViewFilter. Without a user nothing is fetched and false is returned.
        /// </summary>
        public bool GetDocumentFromID(CSystemContext systemContext, string heftID, int nPage, string dokPath, string txtPath,
            string thmbPath, string annPath, string idxPath)
        {
            CUserContext userContext = ViewFilter != null ? ViewFilter.UserContext : null;
            if (systemContext == null || userContext == null)
                return false;
            return new Archive(systemContext, userContext).GetDocumentForViewer(heftID, nPage, dokPath, txtPath, thmbPath, annPath, idxPath);
        }

        /// <summary>The OCR transmitter of the e-invoice view; without a web view it is never activated.</summary>
        public IOcrTransmitter GetOCRTransmitter() => _ocrTransmitter;

        /// <summary>The state of the document shown changed: a locked or read-only document locks its positions view.</summary>
        public void OnDocStateChanged(object sender, DocStateChangedEventArgs args)
        {
            if (_positions != null && args != null && args.DocState != null && args.DocUID == _positionsDocUID)
                _positions.SetLocked((int)args.DocState.EditingState > 0);
        }

        /// <summary>
        /// Switches the e-invoice positions view on or off; isArchive shows archived documents
        /// (read-only, read from the archive copies of the positions).
        /// </summary>
        public void SetCtrlE_RechPositionsVisibility(bool visible, bool isArchive)
        {
            _positionsVisible = visible;
            if (_positions != null && isArchive != _positionsArchive)
            {
                _positionsTab.TabPage.Controls.Remove(_positions);
                _positions.Dispose();
                _positions = null;
                _positionsDocUID = null;
            }
            _positionsArchive = isArchive;
            if (!visible)
                _positionsTab.Visible = false;
        }

        /// <summary>Compact view of the scan client: page only, no full-text tab, tabs fixed.</summary>
        public void PrepareUDSC()
        {
            FullTextTabVisible = false;
            DisableTabMoving();
        }

        class OcrTransmitter : IOcrTransmitter
        {
            public void OnOcrTextReceived(object sender, OcrTextReceivedEventArgs args) { }
            public void OnTextBitmapReceived(object sender, OcrTextReceivedEventArgs args) { }
            public event EventHandler<ActivationStateChangedEventArgs> ActivationStateChanged { add { } remove { } }
            public event EventHandler<OcrTextSelectedEventArgs> OcrTextSelected { add { } remove { } }
        }
    }
}
