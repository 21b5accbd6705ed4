/*
 * Shows one electronic invoice in a user control: a header panel with parties, totals and a
 * validation status, a grid of invoice positions, and a grid of annotations for either the chosen
 * position or the invoice header. SetXRechnung loads the positions and header data for a document
 * ID through InvoicePositionDataCollection and SysXRechPositionHeaderIndex, fills the bound lists
 * _dtPos and _dtAnno, and activates the first position so its annotations appear. The field
 * _sCurrenActivPos4AddAnoo holds the ID whose annotations are shown, and the add, edit and delete
 * handlers write through _posIdxCol before reloading the view from it. The three split actions
 * turn positions into SplitInfo records and hand them to subscribers through
 * EInvoicePositionsExtracted. AnnoIndexChanged reports when the document switches between having
 * and not having any annotation.
 */
using System;
using System.Globalization;

using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UAManagement;
using Infragistics.Win.UltraWinGrid;
using Dralalio.UACommon;
using UAManagement.Fibu;
using Infragistics.Win;
using System.Data.Odbc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using common_cs;
using Dralalio.UACommonUD;

namespace Dralalio.UACommonDlg.XRechnung
{
    public partial class Ctrl_E_RechnungPositions : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Forwarded to each DlgPositionAdd2Split that the split actions create; the control does
        /// not read it otherwise.
        /// </summary>
        private readonly bool _bUKNrInUse;
        /// <summary>
        /// When true, an XRECHNUNG document whose validation report has warnings but no errors gets
        /// the red error status instead of the yellow deviation status; ZUGFERD documents are not
        /// affected.
        /// </summary>
        private readonly bool bKoSITWarningsAsError;
        private readonly bool _bEnableInvoicePositionSplitActions;

        /// <summary>
        /// Document type and validation counts for the loaded document, which SetXRechnung uses to
        /// pick the status icon and text. A null count means no validation result was recorded,
        /// which is treated differently from zero.
        /// </summary>
        private class ERechStatus
        {
            public UAManagement.Capture.DocContainerArt RG_Art { get; set; }
            public int? KositCountWarn { get; set; }
            public int? KositCountErr { get; set; }
        }

        /// <summary>
        /// Default text of the credit-note label; SetXRechnung sets it and then overwrites it
        /// according to the invoice type code.
        /// </summary>
        private const string _sGutschritLabelValue = "Gutschrift";
        private string _sDataDir = "";
        private CultureInfo _ci_DE = null;

        /// <summary>
        /// Backing lists bound as DataSource of the two grids in the constructor. They are cleared
        /// and refilled in place rather than replaced, so the grids stay bound to the same list
        /// objects.
        /// </summary>
        private List<InvoicePositionDataViewModelInfo> _dtPos = null;
        private List<SysERechAnnoInfoView> _dtAnno = null;

        private string _sConnStr = "";

        /// <summary>
        /// ID of the document currently shown; SetXRechnung returns at once when asked for the same
        /// ID again, and both events carry it to subscribers.
        /// </summary>
        private string _sCurrentDocUid = "";
        /// <summary>
        /// Abbreviation of the current user: it is stored on new annotations and split records, and
        /// compared with an annotation's KUERZEL so that edit and delete accept only the user's own
        /// annotations.
        /// </summary>
        private string _sKuerzel = "";
        private bool _bIsArchive = false;

        /// <summary>
        /// ID whose annotations are shown, either a position's ID or MainPosition.ID for the
        /// header. When it is empty, both context menus are cancelled and adding or editing only
        /// shows a hint.
        /// </summary>
        private string _sCurrenActivPos4AddAnoo = "";
        /// <summary>
        /// Passed to the annotation insert and update calls.
        /// </summary>
        private Context.DBType _dbType = Context.DBType.Access;

        /// <summary>
        /// Column key to caption maps; a grid column whose key is missing from its map is hidden by
        /// the InitializeLayout handlers.
        /// </summary>
        private Dictionary<string, string> _dicColumnHeaderPositionen =  null;
        private Dictionary<string, string> _dicColumnHeaderAnno = null;

        /// <summary>
        /// Whether the document had any annotation at the last check; OnAnnoAddOrRemoove compares
        /// against it so that AnnoIndexChanged is raised only on a change.
        /// </summary>
        private bool _bDocHasAnnoMemorised = false;

        private IdxDocImageReceiver _IdxDocImageReceiver = null;
        private UAManagement.Context.CBaseSystemContext _baseSystemContext = null;
        /// <summary>
        /// Loaded positions, header position and their annotations for the current document; null
        /// until the first SetXRechnung call creates it.
        /// </summary>
        private InvoicePositionDataCollection _posIdxCol = null;
        /// <summary>
        /// The three numbers and _enmFibu are only forwarded to DlgPositionAdd2Split.
        /// </summary>
        private int _nMandantNr = -1;
        private int _nKanzleiNr = 0;
        private int _nBetriebNr = 0;
        private Context.FIBU _enmFibu = Context.FIBU.NONE;
        /// <summary>
        /// Fixed en-US culture for parsing the raw InvoicedQuantity text in InitializeRow, so a
        /// value such as "1.5" reads as one and a half whatever the user's culture is.
        /// </summary>
        private CultureInfo _ci_EN = null;

        /// <summary>
        /// Sets up the column captions, binds the empty lists and applies the archive and feature
        /// flags; the grids stay empty until SetXRechnung is called.
        /// </summary>
        public Ctrl_E_RechnungPositions(string sDataDir, UAManagement.Context.CBaseSystemContext baseSystemContext, string sKuerzel, Context.FIBU enmFibu, bool bUKNrInUse, bool bKoSITWarningsAsError, bool bIsArchive, bool bEnableInvoicePositionSplitActions)
        {
            this._baseSystemContext = baseSystemContext;
            _ci_DE = this._baseSystemContext.CurrentCultureInfo;
            this._ci_EN = new System.Globalization.CultureInfo("en-US");
            this._sConnStr = this._baseSystemContext.ConContext.ConnStrUD;
            _dbType = this._baseSystemContext.ConContext.DbType;
            _sKuerzel = sKuerzel;
            _enmFibu = enmFibu;
            _bUKNrInUse = bUKNrInUse;
            this.bKoSITWarningsAsError = bKoSITWarningsAsError;
            _bIsArchive = bIsArchive;
            this._bEnableInvoicePositionSplitActions = bEnableInvoicePositionSplitActions;
            _dicColumnHeaderPositionen = Dralalio.UACommonUD.XRechnung.XRechnungIdxExtractorBase.DIC_IvoicePositionDataColumnCaption4ViewModel_DE;
            // AnnoExistView is the unbound icon column added in InitializeLayout; without a
            // caption entry it would be hidden.
            if (!_dicColumnHeaderPositionen.ContainsKey("AnnoExistView")) _dicColumnHeaderPositionen.Add("AnnoExistView", "A");
            if (!_dicColumnHeaderPositionen.ContainsKey("InvoiceLineIdentifier")) _dicColumnHeaderPositionen["InvoiceLineIdentifier"] = "Pos";
            if (!_dicColumnHeaderPositionen.ContainsKey("InvoicedQuantityDecimal")) _dicColumnHeaderPositionen["InvoicedQuantityDecimal"] = "Menge";
            // Removing the raw InvoicedQuantity key hides that text column, and the parsed decimal
            // column InvoicedQuantityDecimal is shown in its place.
            if (_dicColumnHeaderPositionen.ContainsKey("InvoicedQuantity")) _dicColumnHeaderPositionen.Remove("InvoicedQuantity");

            _dicColumnHeaderAnno = UAManagement.Fibu.SysXRechAnno.DIC_IvoiceAnnoDataColumnCaption4ViewModel_DE;
            // Without a caption entry the KUERZEL column is hidden, but it stays in the row cells,
            // where tsmiEdit_Click reads it.
            _dicColumnHeaderAnno.Remove("KUERZEL");

            // InitializeComponent creates the grids and menu items, so it must run before any of
            // them is touched below.
            InitializeComponent();
            this.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            _dtPos = new List<InvoicePositionDataViewModelInfo>();
            _dtAnno = new List<SysERechAnnoInfoView>();

            // The caption maps must be ready before binding, because the InitializeLayout handlers
            // read them.
            ug_E_RechnungPositions.DataSource = _dtPos;            
            ug_E_RecPosAnnotations.DataSource = _dtAnno;
            // In archive mode both context menus are removed; SetXRechnung later also calls
            // SetLocked(true) for archived documents.
            if (_bIsArchive)
            {
                ug_E_RechnungPositions.ContextMenuStrip = null;
                ug_E_RecPosAnnotations.ContextMenuStrip = null;
            }

            _sDataDir = sDataDir;
            common_cs.CHelpers.SetInfragisticsCtrlGermanLanguage();

            // With split actions disabled, the three split items are hidden and only the
            // annotation item stays in the position menu.
            if (!bEnableInvoicePositionSplitActions)
            {
                tsmiPositionenÜbernehmen.Visible=false;
                positionenKumuliertÜbernehmenToolStripMenuItem.Visible = false;
                positionenKumuliertNachSteursätzenÜbernemenToolStripMenuItem.Visible = false;
            }
            // The label starts with the default text from InitializeComponent; it is blanked until
            // a header is loaded.
            lGutschrift.Text = "";
        }
        /// <summary>
        /// Set by SetLocked and checked together with _bIsArchive before the position menu is
        /// shown.
        /// </summary>
        private bool _bIsLocked = false;

        /// <summary>
        /// Stores the lock and removes the annotation menu while the document is archived or
        /// locked. Unlocking restores only the annotation menu, because the position menu is opened
        /// by ug_E_RechnungPositions_MouseUp, which checks both flags itself.
        /// </summary>
        public void SetLocked(bool bValue)
        {
            this._bIsLocked = bValue;
            if (this._bIsArchive | bValue)
            {
                ug_E_RechnungPositions.ContextMenuStrip = null;
                ug_E_RecPosAnnotations.ContextMenuStrip = null;
            }
            else
            {
                ug_E_RecPosAnnotations.ContextMenuStrip = cmsAnno;
            }
        }

        /// <summary>
        /// Shows, left-aligned, only the annotation columns that have a caption entry and hides the
        /// rest; row summaries are switched off for this grid.
        /// </summary>
        private void ug_E_RecPosAnnotations_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {

            ug_E_RecPosAnnotations.DisplayLayout.Override.AllowRowSummaries = AllowRowSummaries.False;
            for (int i = 0; i < ug_E_RecPosAnnotations.DisplayLayout.Bands[0].Columns.Count; i++)
            {
                UltraGridColumn coL = ug_E_RecPosAnnotations.DisplayLayout.Bands[0].Columns[i];
                string sColKey = coL.Key;
                if (_dicColumnHeaderAnno.ContainsKey(sColKey))
                {
                    coL.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Left;
                    coL.Header.Caption = _dicColumnHeaderAnno[sColKey];
                }                
                else
                {
                    coL.Hidden = true;
                }
                // CREATED and LAST_EDITED get a date-and-time format whether or not they are
                // visible; in .NET custom formats the slash is replaced by the culture's date
                // separator.
                if (sColKey == "CREATED" || sColKey == "LAST_EDITED")
                {
                    ug_E_RecPosAnnotations.DisplayLayout.Bands[0].Columns[sColKey].Format = "dd/MM/yyyy HH:mm tt";
                }
            }
            // The last visible column stretches to fill the grid width.
            e.Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
        }

        /// <summary>
        /// Prepares the position grid: adds two unbound columns, sets captions, widths, alignment
        /// and formats per column key, and hides every column without a caption entry.
        /// </summary>
        private void ug_E_RechnungPositions_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {

            // AnnoExistView holds no data; InitializeRow puts an icon into it when the row's
            // AnnoExist flag is true. It is placed first.
            if (!ug_E_RechnungPositions.DisplayLayout.Bands[0].Columns.Exists("AnnoExistView"))
            {
                UltraGridColumn coL = ug_E_RechnungPositions.DisplayLayout.Bands[0].Columns.Add("AnnoExistView");
                coL.Header.VisiblePosition = 0;
            }

            // ugcQuam is set only when the column is created here, so the final reposition runs
            // only on the layout pass that adds it.
            UltraGridColumn ugcQuam = null;
            if (!ug_E_RechnungPositions.DisplayLayout.Bands[0].Columns.Exists("InvoicedQuantityDecimal"))
            {
                ugcQuam = ug_E_RechnungPositions.DisplayLayout.Bands[0].Columns.Add("InvoicedQuantityDecimal");
                ugcQuam.DataType = typeof(decimal);
                ugcQuam.Header.VisiblePosition = 4;
            }
            for (int i = 0; i < ug_E_RechnungPositions.DisplayLayout.Bands[0].Columns.Count; i++)
            {
                UltraGridColumn coL = ug_E_RechnungPositions.DisplayLayout.Bands[0].Columns[i];
                string sColKey = coL.Key;
                if (_dicColumnHeaderPositionen.ContainsKey(sColKey))
                {    
                    // The caption is read from the static map in XRechnungIdxExtractorBase, while
                    // the key test above uses _dicColumnHeaderPositionen.
                    coL.Header.Caption = Dralalio.UACommonUD.XRechnung.XRechnungIdxExtractorBase.DIC_IvoicePositionDataColumnCaption4ViewModel_DE[sColKey];
                    // Text columns are left-aligned and excluded from row summaries; numeric
                    // columns keep the grid's right alignment and can be summed.
                    switch (sColKey)
                    {
                        case "AnnoExistView":
                            coL.AllowRowSummaries = AllowRowSummaries.False;
                            coL.Width = 15;
                            break;

                        case "InvoiceLineIdentifier":
                            coL.AllowRowSummaries = AllowRowSummaries.False;
                            coL.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Left;
                            coL.Width = 75;
                            break;

                        case "ItemName":
                            coL.AllowRowSummaries = AllowRowSummaries.False;
                            coL.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Left;
                            break;

                        case "InvoicedQuantityDecimal":
                            coL.Width = 65;
                            // Shows up to five decimals without trailing zeros, e.g. 2.50000 shows
                            // as 2.5 and 3.00000 as 3, with the culture's decimal separator.
                            coL.Format = "###0.#####";
                            break;
                        case "InvoicedQuantityUnitOfMeasureCode":
                            coL.Width = 65; 
                            coL.AllowRowSummaries = AllowRowSummaries.False;
                            coL.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Left;
                            break;
                        case "ItemSellersIdentifier":
                            coL.AllowRowSummaries = AllowRowSummaries.False;
                            coL.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Left;
                            break;
                        case "ItemDescription":
                        case "ItemBuyersIdentifier":
                        case "ReferencedPurchaseOrderLineReference":
                        case "InvoiceLineBuyerAccountingReference":
                            coL.AllowRowSummaries = AllowRowSummaries.False;
                            coL.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Left;
                            break;

                        case "InvoiceLineNetAmount":
                        case "ItemNetPreis":
                            // Amounts get thousands grouping and two decimals, e.g. 1234.5 shows
                            // as 1,234.50 in en-US notation.
                            coL.Format = "#,##0.00";
                            break;
                    }
                }
                else
                {
                    ug_E_RechnungPositions.DisplayLayout.Bands[0].Columns[i].Hidden = true;
                }
            }
            // Moves the new quantity column to visible position 11 once all columns exist and have
            // their captions.
            if (ugcQuam != null)
            {
                ugcQuam.Header.VisiblePosition = 11;
            }
        }

        /// <summary>
        /// Loads and shows the positions, header data and validation status of document sUID. It
        /// returns failure with a German message when positions or header cannot be loaded or an
        /// exception occurs. When the header ID is empty it hides the grids and shows pNoView, yet
        /// still returns success.
        /// </summary>
        public UAManagement.BoolResult SetXRechnung(string sUID, int nMandantNr, int nKanzleiNr, int nBetriebNr)
        {
            // The client numbers are stored before the same-document check, so even a repeated
            // call updates what the split dialogs receive.
            _bGutschrift = false;
            _nMandantNr = nMandantNr;
            _nKanzleiNr = nKanzleiNr;
            _nBetriebNr = nBetriebNr;

            Ctrl_E_RechnungPositions.ERechStatus rgStatus = null;
            // For the same document nothing is reloaded; otherwise the new ID is stored before
            // loading starts.
            if (sUID == _sCurrentDocUid) return new BoolResult(true); else _sCurrentDocUid = sUID;
            // Clears labels, status and both lists before loading, so the previous document's data
            // does not remain visible.
            this.ClearView();
            try
            {
                this._posIdxCol = new InvoicePositionDataCollection(this._baseSystemContext, sUID);
                bool bResult = false;

                // Archived documents are read from the archive and locked; no document record is
                // read, so rgStatus stays null and no status icon is set.
                if (this._bIsArchive)
                {
                    bResult = this._posIdxCol.TransferFromArchive(sUID);
                    this.SetLocked(true);
                }
                else
                {
                    bResult = this._posIdxCol.Load();
                    using (OdbcConnection connectionUD = new OdbcConnection(this._baseSystemContext.ConContext.ConnStrUD))
                    {
                        connectionUD.Open();
                        // The document record supplies the lock state (STAT_GESP above zero locks)
                        // plus the container type and validation counts for the status display.
                        // When it is null or carries an error, the lock is left unchanged and no
                        // status is shown.
                        var doc = UAManagement.Capture.Document.GetDocumentData(sUID, connectionUD );
                        if (doc != null && doc.Error == null)
                        {
                            this.SetLocked(doc.STAT_GESP > 0);
                            rgStatus = new ERechStatus()
                            {
                                RG_Art = doc.ART,
                                KositCountErr = doc.KositCountErr,
                                KositCountWarn = doc.KositCountWarn
                            };
                        }
                    }
                }
                bool bReturn = true;
                // On a failed position load the messages of all collected exceptions are appended,
                // one per line.
                if (!bResult)
                {
                    string sInfo = this._posIdxCol.LastExceptions.Length == 0 ? "" : Environment.NewLine + "Details: " + string.Join(Environment.NewLine, this._posIdxCol.LastExceptions.Select<CManageError, string>(f => f.ErrorMsg));
                    bReturn = false;
                    return new BoolResult(false, "Das Laden der Daten zu Positionen der E-Rechnung war nicht erfolgreich." + sInfo);
                }
                // The rows go into the bound list; the grid picks them up at the DataBind call
                // further down.
                InvoicePositionDataViewModelInfo[] rows = this._posIdxCol.GetRows();
                if (rows != null) _dtPos.AddRange(rows);


                bool bResultLoadHeader = false;

                Dralalio.UACommon.SysXRechPositionHeaderIndex phIdxCol = new Dralalio.UACommon.SysXRechPositionHeaderIndex(this._baseSystemContext, sUID);
                if (this._bIsArchive)
                {
                    bResultLoadHeader = phIdxCol.TransferFromArchive(sUID);
                }
                else
                { 
                    bResultLoadHeader = phIdxCol.Load();
                }
                // A failed header load ends the method with an error message built in the same way
                // as for a failed position load.
                if (!bResultLoadHeader){ 
                    bReturn = false; 
                    string sInfo = phIdxCol.LastExceptions.Length == 0 ? "" : Environment.NewLine + "Details: " + string.Join(Environment.NewLine, phIdxCol.LastExceptions.Select<CManageError, string>(f => f.ErrorMsg));
                    return new BoolResult(false, "Das Laden des Kernbuchungssatzes  der E-Rechnung war nicht erfolgreich." + sInfo);;
                }

                var posHeader = phIdxCol.GetInfoData();

                // An empty header ID counts as no displayable invoice: the else branch below sets
                // bReturn to false, which hides the grids and shows pNoView.
                if ( !string.IsNullOrEmpty(posHeader.ID))
                {
                    _sCurrency = posHeader.InvoiceCurrencyCode;
                    bReturn = true;
                    lGutschrift.Text = _sGutschritLabelValue;

                    // The invoice type code picks the label and the credit flag: 389 and 381 set
                    // _bGutschrift, which the split dialogs receive and which flips the sign in
                    // the by-rate split; 384 only labels a correction; any other code clears the
                    // label.
                    if(posHeader.InvoiceTypeCode == "389")
                    {
                        lGutschrift.Text = "Gutschrift nach § 14 Abs. 2 Satz 2 UStG";
                        _bGutschrift = true;
                    }
                    else if (posHeader.InvoiceTypeCode == "381")
                    {
                        lGutschrift.Text = "Gutschein/Gutschrift";
                        _bGutschrift = true;
                    }
                    else if(posHeader.InvoiceTypeCode == "384") 
                        lGutschrift.Text = "Rechnungskorrektur";
                    else
                        lGutschrift.Text = "";

                    // Amounts use two fixed decimals followed by the currency code, e.g. 1190.5
                    // with EUR gives "1190.50 EUR", using the current culture's decimal separator.
                    this.lUmsatzValue.Text = posHeader.AmountDueForPayment.ToString("F02") + " " + posHeader.InvoiceCurrencyCode;
                    // The date 1900-01-01 is treated as an empty issue date and shown blank.
                    this.lDatumValue.Text = posHeader.InvoiceIssueDate != new DateTime(1900, 1, 1) ? posHeader.InvoiceIssueDate.ToString("dd.MM.yyyy") : "";
                    this.lBelNrValue.Text = posHeader.InvoiceNumber;
                    this.lVerkaeuferNameValue.Text = posHeader.SellerName;
                    this.lKaeuferNameValue.Text = posHeader.BuyerName;
                    this.lSumAllPosValue.Text = posHeader.SumNetAmountAllLines.ToString("F02") + " " + posHeader.InvoiceCurrencyCode;
                    this.lSumNachlaesseValue.Text = posHeader.Sum_of_allowances_on_document_level.ToString("F02") + " " + posHeader.InvoiceCurrencyCode;
                    this.lSumZuschlaegeValue.Text = posHeader.Sum_of_charges_on_document_level.ToString("F02") + " " + posHeader.InvoiceCurrencyCode;
                    this.lSumUmsatzsteuerValue.Text = posHeader.Invoice_total_VAT_amount.ToString("F02") + " " + posHeader.InvoiceCurrencyCode;
                    this.llUStIDValue.Text = posHeader.SellerVATIdentifier;
                    this.lGezBetrValue.Text = posHeader.Paid_amount.ToString("F02") + " " + posHeader.InvoiceCurrencyCode;
                    this.lRundungsbetrValue.Text = posHeader.Rounding_amount.ToString("F02") + " " + posHeader.InvoiceCurrencyCode;
                    this.lLeistungsdatumValue.Text = posHeader.ActualDeliveryDate.HasValue ? posHeader.ActualDeliveryDate.Value.ToString("dd.MM.yyyy") : "";

                    // Status levels: 1 means errors (red for XRechnung), 2 deviations (yellow), 3
                    // conforming (green), and null no report. Only ZUGFERD and XRECHNUNG documents
                    // can get a level.
                    if (rgStatus != null)
                    {
                        int? nStatusKosItTest4Doc = null;

                        if (rgStatus.RG_Art == UAManagement.Capture.DocContainerArt.ZUGFERD || rgStatus.RG_Art == UAManagement.Capture.DocContainerArt.XRECHNUNG)
                        {
                            // At least one count must be recorded. Level 3 needs both counts
                            // recorded and zero; with errors null and warnings 0 no branch
                            // matches, so the level stays null and is shown as no report.
                            if (rgStatus.KositCountWarn != null || rgStatus.KositCountErr != null)
                            {
                               // Errors give level 1 for XRechnung but level 2 for ZUGFeRD, e.g. a
                               // ZUGFERD document with 3 errors shows the yellow icon.
                               if (rgStatus.KositCountErr != null && rgStatus.KositCountErr > 0)
                               {
                                    if (rgStatus.RG_Art == UAManagement.Capture.DocContainerArt.ZUGFERD)
                                        nStatusKosItTest4Doc = 2; 
                                    else
                                        nStatusKosItTest4Doc = 1; 
                               }
                               else if (rgStatus.KositCountWarn != null && rgStatus.KositCountWarn > 0)
                               {
                                   // Warnings alone give level 2, raised to 1 for XRechnung when
                                   // bKoSITWarningsAsError is set: an XRECHNUNG document with 0
                                   // errors and 2 warnings then shows red.
                                   if ( bKoSITWarningsAsError && rgStatus.RG_Art == UAManagement.Capture.DocContainerArt.XRECHNUNG )
                                       nStatusKosItTest4Doc = 1;
                                   else
                                       nStatusKosItTest4Doc = 2; 
                               }
                               else if (rgStatus.KositCountErr != null && (int)rgStatus.KositCountErr == 0 && rgStatus.KositCountWarn != null && (int)rgStatus.KositCountWarn == 0)
                                    nStatusKosItTest4Doc=3;
                            }
                        }

                        // ZUGFeRD documents show only yellow or green, because levels 1 and 2
                        // share the yellow case.
                        if (rgStatus.RG_Art == UAManagement.Capture.DocContainerArt.ZUGFERD)
                        {
                            if (nStatusKosItTest4Doc == null)
                            {
                                leRPStatusImage.Image = Dralalio.Properties.Resources.ZUDFeRDBlau13;
                                leRPStatusMsg.Text = "E-Rechnung enthält keinen Prüfbericht";
                            }
                            else
                            {
                                switch (nStatusKosItTest4Doc)
                                {
                                    case 1:
                                    case 2:
                                        leRPStatusImage.Image = Dralalio.Properties.Resources.ZUDFeRDGelb13;
                                        leRPStatusMsg.Text = "E-Rechnung enthält Abweichungen";
                                        break;
                                    case 3:
                                        leRPStatusImage.Image = Dralalio.Properties.Resources.ZUDFeRDGruen13;
                                        leRPStatusMsg.Text = "E-Rechnung entspricht den Vorgaben";
                                        break;
                                    default:
                                        leRPStatusImage.Image = Dralalio.Properties.Resources.ZUDFeRDBlau13;
                                        leRPStatusMsg.Text = "E-Rechnung enthält keinen Prüfbericht";
                                        break;
                                }
                            }
                        }

                        if (rgStatus.RG_Art == UAManagement.Capture.DocContainerArt.XRECHNUNG)
                        {
                            if (nStatusKosItTest4Doc == null)
                            {
                                leRPStatusImage.Image = Dralalio.Properties.Resources.XRech13;
                                leRPStatusMsg.Text = "E-Rechnung enthält keinen Prüfbericht";
                            }
                            else
                            {
                                switch (nStatusKosItTest4Doc)
                                {
                                    case 1:
                                        leRPStatusImage.Image = Dralalio.Properties.Resources.XRechRot13;
                                        leRPStatusMsg.Text = "E-Rechnung enthält Fehler";
                                        break;
                                    case 2:
                                        leRPStatusImage.Image = Dralalio.Properties.Resources.XRechGelb13;
                                        leRPStatusMsg.Text = "E-Rechnung enthält Abweichungen";
                                        break;
                                    case 3:
                                        leRPStatusImage.Image = Dralalio.Properties.Resources.XRechGruen13;
                                        leRPStatusMsg.Text = "E-Rechnung entspricht den Vorgaben";
                                        break;
                                    // The default case catches only values outside 1 to 3 and
                                    // keeps the neutral icon without setting a message.
                                    default:
                                        leRPStatusImage.Image = Dralalio.Properties.Resources.XRech13;
                                        break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    bReturn = false;
                }

                // Exactly one of the split view and the panel for "display not possible" is
                // visible.
                splitContainer1.Visible = bReturn;
                this.pNoView.Visible = !bReturn;
                if (bReturn)
                {
                    // Taken before any user edit, so that OnAnnoAddOrRemoove can detect a later
                    // change.
                    this._bDocHasAnnoMemorised = this.HasDocAnAnno();
                    // DataBind makes the grid read _dtPos; InitializeRow then sets the icon and
                    // quantity cells.
                    ug_E_RechnungPositions.DataBind();
                    var gridRows = ug_E_RechnungPositions.Rows.GetAllNonGroupByRows();
                    if (gridRows != null && gridRows.Length > 0)
                    {
                        // Activating the first row fires AfterRowActivate, which makes it the
                        // annotation target; GetAllNonGroupByRows skips group-by rows.
                        this.ug_E_RechnungPositions.Selected.Rows.Add(gridRows[0]);
                        this.ug_E_RechnungPositions.ActiveRow = gridRows[0];
                        this.SetBtnAnnoSelectid(false);
                    }
                    else
                    {
                        // With no positions, the header annotations are shown instead, provided
                        // the header has an annotation array.
                        if (this._posIdxCol.MainAnnotations != null)
                            this.SetBtnAnnoSelectid(true);
                    }
                }
            }
            catch(Exception ex)
            {
                // Any exception, including one thrown from the grid event handlers, becomes a
                // failure result whose text carries the full exception.
                return new BoolResult(false, $"Fehler beim Laden der Positionsdaten der E-Rechnung. Details: {ex}");
            }
            return new BoolResult(true);
        }

        /// <summary>
        /// Reads the container type and validation counts of one document with a single left-joined
        /// query. The connection is opened here if needed but not closed, so the caller owns it.
        /// Returns null when no row matches, RG_ART is empty or not numeric, or the query throws.
        /// The counts are read only when the type was parsed.
        /// </summary>
        private static ERechStatus GetERechStatus(string sHeftId, OdbcConnection con)
        {
            ERechStatus erRechStatus = null;
            

            if (con.State != ConnectionState.Open) con.Open();

            string sSql = "select sdh.RG_ART, skvi.COUNT_WARNINGS, skvi.COUNT_ERRORS  from SYS_DMS_HEFT sdh \r\nleft join SYS_KOSIT_VALIDATION_INDEX skvi on sdh.ID = skvi.HEFT_ID \r\n  where sdh.ID = ?";

            try
            {
                using (OdbcCommand cmd = new OdbcCommand(sSql, con))
                {
                    // ODBC uses positional ? markers, so the parameter name is not used and only
                    // its order counts.
                    cmd.Parameters.AddWithValue("", sHeftId);
                    using (OdbcDataReader rdr = cmd.ExecuteReader())
                    {
                        if (rdr.Read())
                        {
                            if (!rdr.IsDBNull(rdr.GetOrdinal("RG_ART")))
                            {
                                // RG_ART is read as text, parsed to an int and mapped to the enum
                                // through its numeric string; Enum.TryParse accepts numeric
                                // strings even for values the enum does not define.
                                if (int.TryParse(rdr["RG_ART"].ToString(), out int nEnmVal))
                                {
                                    if (Enum.TryParse<UAManagement.Capture.DocContainerArt>(nEnmVal.ToString(), out UAManagement.Capture.DocContainerArt enmArt))
                                        erRechStatus = new ERechStatus() { RG_Art = enmArt };
                                }
                            }
                            if (erRechStatus != null)
                            {
                                // Because of the left join, a document without a validation row
                                // yields DBNull counts, which leave the properties null.
                                if (!rdr.IsDBNull(rdr.GetOrdinal("COUNT_WARNINGS")))
                                {
                                    if (int.TryParse(rdr["COUNT_WARNINGS"].ToString(), out int nCountWarn))
                                        erRechStatus.KositCountWarn = nCountWarn;
                                }
                                if (!rdr.IsDBNull(rdr.GetOrdinal("COUNT_ERRORS")))
                                {
                                    if (int.TryParse(rdr["COUNT_ERRORS"].ToString(), out int nCountErr))
                                        erRechStatus.KositCountErr = nCountErr;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                erRechStatus = null;
            }
            return erRechStatus;
        }

        /// <summary>
        /// Empties the header labels, status and both bound lists. It works before any document is
        /// loaded, because SetBtnAnnoSelectid(false) checks _posIdxCol for null.
        /// </summary>
        public void ClearView()
        {
            this.lUmsatzValue.Text = string.Empty;
            this.lDatumValue.Text = string.Empty;
            this.lBelNrValue.Text = string.Empty;
            this.lVerkaeuferNameValue.Text = string.Empty;
            this.lKaeuferNameValue.Text = string.Empty;
            this.lSumAllPosValue.Text = string.Empty;
            this.lSumNachlaesseValue.Text = string.Empty;
            this.lSumZuschlaegeValue.Text = string.Empty;
            this.lSumUmsatzsteuerValue.Text = string.Empty;
            this.llUStIDValue.Text = string.Empty;
            this.lGezBetrValue.Text = string.Empty;
            this.lRundungsbetrValue.Text = string.Empty;
            this.lLeistungsdatumValue.Text = string.Empty;
            this.llUStIDValue.Text = string.Empty;
            this.lLeistungsdatumValue.Text = string.Empty;

            this.leRPStatusImage.Image = null;
            this.leRPStatusMsg.Text = "";
            
            SetBtnAnnoSelectid(false);
            _dtPos.Clear();
            // List<T> raises no change notifications, so after clearing a bound list the grid is
            // refreshed explicitly.
            ug_E_RechnungPositions.Rows.Refresh(Infragistics.Win.UltraWinGrid.RefreshRow.RefreshDisplay);
            _dtAnno.Clear();
            ug_E_RecPosAnnotations.Rows.Refresh(Infragistics.Win.UltraWinGrid.RefreshRow.RefreshDisplay);
        }
        private void tsmiAdd_Click(object sender, EventArgs e)
        {
            AddAnno();
        }

        /// <summary>
        /// Adds an annotation to the current target: the header when _sCurrenActivPos4AddAnoo
        /// equals MainPosition.ID, otherwise that position. It shows a hint when no target is
        /// chosen and does nothing when the dialog is cancelled.
        /// </summary>
        private void AddAnno()
        {
            string sNoAnnoTxt = "Anmerkung zur Rechnungsposition";
            // The dialog caption differs for header and position annotations.
            if(this._posIdxCol !=null && this._sCurrenActivPos4AddAnoo == this._posIdxCol.MainPosition.ID)
                sNoAnnoTxt = "Anmerkung zur Kopfdaten";
            if (!string.IsNullOrEmpty(_sCurrenActivPos4AddAnoo))
            {
                DlgWFAnmerkungen dlg = new DlgWFAnmerkungen("", sNoAnnoTxt);
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    using (OdbcConnection cn = new OdbcConnection(this._sConnStr))
                    {
                        cn.Open();
                        SysXRechAnnoInfo resAnnoInfo = null;
                        if (this._sCurrenActivPos4AddAnoo == this._posIdxCol.MainPosition.ID)
                            resAnnoInfo = this._posIdxCol.InsertMainAnnotation(this._sKuerzel, dlg.Anmerkung, _dbType, cn);
                        else
                            resAnnoInfo = this._posIdxCol.InsertAnnotation(this._sCurrenActivPos4AddAnoo, this._sKuerzel, dlg.Anmerkung, _dbType, cn);
                        // On success the annotation grid is reloaded and all position rows run
                        // InitializeRow again, so the annotation icon appears on the changed row.
                        if (resAnnoInfo.Error == null)
                        {
                            UpdateAnotationsList4View();
                            ug_E_RechnungPositions.Rows.Refresh(Infragistics.Win.UltraWinGrid.RefreshRow.FireInitializeRow);
                        }
                        else
                        {
                            MessageBox.Show(this, string.Format("Beim Hinzufügen von der Anmerkung ist ein Fehler aufgetreten: {0} {1}", Environment.NewLine, resAnnoInfo.Error), sNoAnnoTxt);
                        }
                    }
                    // Runs after every confirmed dialog, even after a failed insert; it raises
                    // AnnoIndexChanged only if the document's has-annotation state changed.
                    this.OnAnnoAddOrRemoove();
                }
            }
            else
            {
                MessageBox.Show(this, "Bitte wählen Sie eine Position der Rechnung.", sNoAnnoTxt);
            }
        }

        private void tsmiAddAnno_Click(object sender, EventArgs e)
        {
            AddAnno();
        }

        /// <summary>
        /// Edits the single selected annotation; cmsAnno_Opening enables this item only when
        /// exactly one annotation row is selected.
        /// </summary>
        private void tsmiEdit_Click(object sender, EventArgs e)
        {
            string sNoAnnoTxt = "Anmerkung bearbeiten";
            if (!string.IsNullOrEmpty(_sCurrenActivPos4AddAnoo))
            {
                // Only annotations whose KUERZEL matches the current user can be edited; the
                // column is hidden but still present in the cells.
                if (ug_E_RecPosAnnotations.Selected.Rows[0].Cells.Exists("KUERZEL") && ug_E_RecPosAnnotations.Selected.Rows[0].Cells["KUERZEL"].Value.ToString() != this._sKuerzel)
                {
                    MessageBox.Show(this, "Bitte wählen Sie eine von Ihnen erstellte Anmerkung.", sNoAnnoTxt);
                }
                else
                {
                    SysERechAnnoInfoView annoTempView = ug_E_RecPosAnnotations.Selected.Rows[0].ListObject as SysERechAnnoInfoView;


                    DlgWFAnmerkungen dlg = new DlgWFAnmerkungen(annoTempView.ANNOTEXT, sNoAnnoTxt);
                    if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // The view object is changed before the database update, so the new text
                        // and time are already in memory when the update reports an error.
                        annoTempView.ANNOTEXT = dlg.Anmerkung;
                        annoTempView.LAST_EDITED = DateTime.Now;
                        using (OdbcConnection cn = new OdbcConnection(this._sConnStr))
                        {
                            cn.Open(); 
                            BoolResult br = null;
                            // Header annotations and position annotations go through separate
                            // update calls.
                            if(this._sCurrenActivPos4AddAnoo == this._posIdxCol.MainPosition.ID)
                                br = this._posIdxCol.UpdateMainAnnotation(annoTempView, this._sKuerzel, _dbType, cn);
                            else
                                br = this._posIdxCol.UpdateAnnotation(annoTempView, this._sKuerzel, _dbType, cn);

                            if (br.Error != null)
                            {
                                MessageBox.Show(this, "Beim Ändern von der Anmerkung ist ein Fehler aufgetreten: " + Environment.NewLine + " " + br.Error.ErrorMsg, sNoAnnoTxt);
                            }
                            else UpdateAnotationsList4View();
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(this, "Bitte wählen Sie eine Posiotion der Rechnung.", sNoAnnoTxt);
            }
        }

        /// <summary>
        /// Deletes all selected annotations in one call, provided each one belongs to the current
        /// user; a single foreign annotation aborts before the confirmation question.
        /// </summary>
        private void tsmiDel_Click(object sender, EventArgs e)
        {
            string sNoAnnoTxt = "Anmerkung(en) löschen";
            List<SysERechAnnoInfoView> lSelectedAnno=new List<SysERechAnnoInfoView>();
            for (int i = 0; i < ug_E_RecPosAnnotations.Selected.Rows.Count; i++)
            {
                SysERechAnnoInfoView selectedAnnoRow = ug_E_RecPosAnnotations.Selected.Rows[i].ListObject as SysERechAnnoInfoView;
                if (selectedAnnoRow != null)
                {
                    if (selectedAnnoRow.KUERZEL != this._sKuerzel)
                    {
                        MessageBox.Show(this, "Bitte wählen Sie nur von Ihnen erstellte Anmerkungen.", sNoAnnoTxt, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    lSelectedAnno.Add(selectedAnnoRow);
                }
            }

            System.Windows.Forms.DialogResult tR = MessageBox.Show((IWin32Window)this, "Wollen Sie die ausgewählte(n) Amnerkung(en) wirklich löschen? ", "Benutzer löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (tR == DialogResult.Yes)
            {
                using (OdbcConnection cn = new OdbcConnection(this._sConnStr))
                {
                    cn.Open();
                    BoolResult br = null;
                    if(this._sCurrenActivPos4AddAnoo == this._posIdxCol.MainPosition.ID)
                        br = this._posIdxCol.DeleteMainAnnotation(lSelectedAnno.ToArray(), this._sKuerzel, cn);
                    else
                        br = this._posIdxCol.DeleteAnnotation(lSelectedAnno.ToArray(), this._sKuerzel, cn);
                    if (br.Error == null)
                    {
                        // The annotation list is reloaded only when the delete reports true, but
                        // the position icons are refreshed in either case.
                        if (br.Result) UpdateAnotationsList4View();
                        ug_E_RechnungPositions.Rows.Refresh(Infragistics.Win.UltraWinGrid.RefreshRow.FireInitializeRow);
                    }
                    else
                    {
                        MessageBox.Show(this, "Beim Löschen von de(r/n) Anmerkung(en) für Position '" + this._sCurrenActivPos4AddAnoo + "' ist ein Fehler aufgetreten: " + Environment.NewLine + " " + br.Error.ErrorMsg, sNoAnnoTxt);
                    }
                }
                // Follows every confirmed delete, so the document-level annotation state is
                // checked again.
                this.OnAnnoAddOrRemoove();
            }
        }

        /// <summary>
        /// Runs for each position row: sets the annotation icon from AnnoExist and copies the
        /// parsed quantity into the unbound decimal column.
        /// </summary>
        private void ug_E_RechnungPositions_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // AnnoExist is converted with ToString and bool.TryParse, so any value other than
            // true, including text that is no boolean, clears the icon.
            if ( bool.TryParse(e.Row.Cells["AnnoExist"].Value.ToString(), out bool bResult) && bResult == true)
            {
                e.Row.Cells["AnnoExistView"].Appearance.Image = Dralalio.Properties.Resources.Anno12;
            }
            else
            {
                e.Row.Cells["AnnoExistView"].Appearance.Image = null;
            }

            // The raw quantity is parsed with en-US rules; when parsing fails the decimal cell is
            // left as it is.
            if ( decimal.TryParse(e.Row.Cells["InvoicedQuantity"].Value.ToString(), NumberStyles.Any, this._ci_EN, out decimal result ))
            {
                e.Row.Cells["InvoicedQuantityDecimal"].Value = result;
            }
        }

        /// <summary>
        /// Cancels the annotation menu when no target is chosen; otherwise Edit needs exactly one
        /// selected annotation and Delete at least one.
        /// </summary>
        private void cmsAnno_Opening(object sender, CancelEventArgs e)
        {
            if (!string.IsNullOrEmpty(_sCurrenActivPos4AddAnoo))
            {
                tsmiAdd.Enabled = true;
                tsmiEdit.Enabled = ug_E_RecPosAnnotations.Selected.Rows.Count == 1;
                tsmiDel.Enabled = ug_E_RecPosAnnotations.Selected.Rows.Count > 0;
            }
            else
                e.Cancel = true;
        }

        /// <summary>
        /// The add-annotation item is shown only for a single selected position; the whole menu is
        /// cancelled when no target is set.
        /// </summary>
        private void cmsPos_Opening(object sender, CancelEventArgs e)
        {
            tsmiAddAnno.Visible = ug_E_RechnungPositions.Selected.Rows.Count == 1;
            e.Cancel = string.IsNullOrEmpty(_sCurrenActivPos4AddAnoo);
        }

        /// <summary>
        /// When a row becomes active, its ListObject supplies the position ID, which becomes the
        /// current target, and its annotations fill the lower grid.
        /// </summary>
        private void ug_E_RechnungPositions_AfterRowActivate(object sender, EventArgs e)
        {
            if (this.ug_E_RechnungPositions.ActiveRow != null && this.ug_E_RechnungPositions.ActiveRow.Cells != null 
                && this.ug_E_RechnungPositions.ActiveRow.Cells.Exists("InvoiceLineIdentifier")
                )
            {

                InvoicePositionDataViewModelInfo rowView = this.ug_E_RechnungPositions.ActiveRow.ListObject as InvoicePositionDataViewModelInfo;
                if (rowView != null)
                {
                    this.SetPosValue( rowView.ID);
                    SysXRechAnnoInfo[] infoArray = rowView.Annotations;
                    // SetPosValue has already filled the list from the _dtPos entry with this ID;
                    // here it is filled again from the row object itself.
                    this.UpdateAnotationsView(infoArray);
                }
            }

        }

        /// <summary>
        /// Makes sValue the current target and shows its annotations with a matching grid caption.
        /// MainPosition.ID switches to the header; any other value reads the active grid row for
        /// the caption, so that branch expects an active position row.
        /// </summary>
        private void SetPosValue(string sValue)
        {
            _sCurrenActivPos4AddAnoo = sValue;
            // The ?. operator makes a missing MainPosition compare as null, so a null sValue then
            // takes the header branch.
            if(sValue == this._posIdxCol.MainPosition?.ID)
            {
                ug_E_RecPosAnnotations.Text = "Anmerkungen für die Kopfdaten";
                UpdateAnotationsView(this._posIdxCol.MainAnnotations);
            }
            else
            {
                // The position is looked up in _dtPos by ID; if no position has this ID the
                // annotation list is left as it was.
                var posRow = _dtPos.FirstOrDefault(f => f.ID == this._sCurrenActivPos4AddAnoo);
                if (posRow != null)
                {
                    UpdateAnotationsView(posRow.Annotations);
                }

                InvoicePositionDataViewModelInfo rowView = this.ug_E_RechnungPositions.ActiveRow.ListObject as InvoicePositionDataViewModelInfo;
                if (rowView != null)
                {
                    ug_E_RecPosAnnotations.Text = "Position '" + (this.ug_E_RechnungPositions.ActiveRow.ListObject as InvoicePositionDataViewModelInfo).InvoiceLineIdentifier + "'";
                }
            }

        }

        /// <summary>
        /// Replaces the contents of the bound annotation list. The foreach casts each element to
        /// SysERechAnnoInfoView and throws for an element of any other type. With null input the
        /// list is emptied but the grid is not refreshed.
        /// </summary>
        private void UpdateAnotationsView(SysXRechAnnoInfo[] annoItems)
        {
            _dtAnno.Clear();
            if (annoItems != null)
            {
                var tmpList = new List<SysERechAnnoInfoView>();
                foreach (SysERechAnnoInfoView row in annoItems)
                {
                    tmpList.Add(row);
                }
                _dtAnno.AddRange(tmpList);
                ug_E_RecPosAnnotations.Rows.Refresh(RefreshRow.RefreshDisplay);
            }
        }

        /// <summary>
        /// Reloads the annotations of the current target from _posIdxCol after an insert, update or
        /// delete changed them.
        /// </summary>
        private void UpdateAnotationsList4View()
        {
            SetPosValue(_sCurrenActivPos4AddAnoo);
        }

        /// <summary>
        /// Any position selection marks the header button as not selected, which returns it to its
        /// plain or has-annotation colour.
        /// </summary>
        private void ug_E_RechnungPositions_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            if (ug_E_RechnungPositions.Selected.Rows.Count > 0)
            {
                AppearanceData appearance = new AppearanceData();
                ug_E_RechnungPositions.Selected.Rows[0].ResolveAppearance(ref appearance);
                SetBtnAnnoSelectid(false);
                this.ubtnAnnoMain.Update();

            }
        }


        /// <summary>
        /// Replacing the receiver detaches the old BitmapReceived handler first, so only the
        /// current receiver updates the preview.
        /// </summary>
        public IdxDocImageReceiver IdxDocImageReceiver
        {
            get { return _IdxDocImageReceiver; }
            set
            {
                if (_IdxDocImageReceiver != null) _IdxDocImageReceiver.BitmapReceived -= _IdxDocPreviewController_BitmapReceived;

                _IdxDocImageReceiver = value;
                _IdxDocImageReceiver.BitmapReceived += _IdxDocPreviewController_BitmapReceived;
            }
        }
        /// <summary>
        /// Each received bitmap replaces the preview image.
        /// </summary>
        private void _IdxDocPreviewController_BitmapReceived(object sender, Dralalio.Common.OcrTextReceivedEventArgs e)
        {
            this.upbERechPreview.Image = e.Bitmap;
        }

        /// <summary>
        /// Button colours: orange while the header is the target, light yellow with alpha 125 when
        /// not selected but the header has annotations, and _btnColorNoSelected otherwise.
        /// </summary>
        private Color _btnColorSelected = Color.FromArgb(254, 180, 72);
        private Color _btnColorNoSelected = Color.FromName("fffeb448");
        private Color _btnColorNoSelectedHasAnno = Color.FromArgb(125, 255, 237, 188);
        /// <summary>
        /// With true, highlights the header button and makes the header the annotation target. With
        /// false, only recolours the button, depending on whether header annotations exist.
        /// </summary>
        private void SetBtnAnnoSelectid(bool bValue)
        {
            if (bValue)
            {
                this.ubtnAnnoMain.Appearance.BackColor = _btnColorSelected;
                // Passing MainPosition.ID takes the header branch of SetPosValue, which already
                // shows the header annotations.
                SetPosValue(this._posIdxCol.MainPosition?.ID);
                if (_posIdxCol != null)
                {
                    UpdateAnotationsView(_posIdxCol.MainAnnotations);
                }
            }
            else
            {
                if (_posIdxCol != null && _posIdxCol.MainAnnotations != null)
                {
                    bool bMainAnnoExist = _posIdxCol.MainAnnotations.Length > 0;

                    this.ubtnAnnoMain.Appearance.BackColor = bMainAnnoExist ? _btnColorNoSelectedHasAnno : _btnColorNoSelected;
                }
                else { this.ubtnAnnoMain.Appearance.BackColor = _btnColorNoSelected; }
        }
        }

        /// <summary>
        /// The position selection is cleared first, so the header rather than a row becomes the
        /// annotation target.
        /// </summary>
        private void ubtnAnnoMain_Click(object sender, EventArgs e)
        {
            this.ug_E_RechnungPositions.ActiveRow = null;
            this.ug_E_RechnungPositions.Selected.Rows.Clear();
            SetBtnAnnoSelectid(true);
        }

        /// <summary>
        /// True when the header or any loaded position flags an annotation; used for the
        /// document-level change event.
        /// </summary>
        private bool HasDocAnAnno()
        {
            if (this._posIdxCol.MainPosition != null && this._posIdxCol.MainPosition.AnnoExist == true)
                return true;

            var pos = _dtPos.FirstOrDefault(f => f.AnnoExist == true);
            return pos != null;
        }

        /// <summary>
        /// AnnoIndexChanged carries the document ID and whether the document now has any
        /// annotation; EInvoicePositionsExtracted carries the document ID and the SplitInfo records
        /// built by the split actions.
        /// </summary>
        public event EventHandler<AnnoIndexChangedArgs> AnnoIndexChanged;
        public event EventHandler<EInvoicePositionsExtractedArgs> EInvoicePositionsExtracted;

        /// <summary>
        /// Example: the first annotation on a document turns false into true and raises the event
        /// once; adding a second one changes nothing and raises nothing.
        /// </summary>
        private void OnAnnoAddOrRemoove()
        {
            bool bCurrentDocHasAnno = this.HasDocAnAnno();

            if (bCurrentDocHasAnno != this._bDocHasAnnoMemorised)
            {
                if (this.AnnoIndexChanged != null)
                    AnnoIndexChanged(this, new AnnoIndexChangedArgs(_sCurrentDocUid, bCurrentDocHasAnno));

                this._bDocHasAnnoMemorised = bCurrentDocHasAnno;
            }
        }

        /// <summary>
        /// Turns the selected positions into split records through
        /// _posIdxCol.CreateSplitsFromERPositions, after the user has filled in
        /// DlgPositionAdd2Split.
        /// </summary>
        private void tsmiPositionenÜbernehmen_Click(object sender, EventArgs e)
        {
            if (ug_E_RechnungPositions.Selected.Rows.Count > 0)
            {
                string noSelectionTxt = "Bitte wählen Sie mehr als eine Position bei dem gleichen Umsatzsteuersatz.";
                string noAnnoTxt = "Positionen übernehmen";
                List<InvoicePositionDataViewModelInfo> lSelectedPositions = new List<InvoicePositionDataViewModelInfo>();
                double dbSummeNetto = 0;
                foreach (UltraGridRow ugLine in ug_E_RechnungPositions.Selected.Rows)
                {
                    if (ugLine.ListObject is InvoicePositionDataViewModelInfo)
                    {
                        InvoicePositionDataViewModelInfo ERSplitInfo = ugLine.ListObject as InvoicePositionDataViewModelInfo;
                        dbSummeNetto += ERSplitInfo.InvoiceLineNetAmount;
                        lSelectedPositions.Add(ERSplitInfo);
                    }
                }
                if (lSelectedPositions.Count == 0)
                {
                    MessageBox.Show(this, noSelectionTxt, noAnnoTxt);
                }
                else
                {
                    // One position prefills its item name and net amount; several prefill a
                    // placeholder name and the summed net amount, e.g. 100.00 and 50.00 give
                    // "150.00".
                    var resSplitAddEditDialog = lSelectedPositions.Count == 1 ?
                        new DlgPositionAdd2Split(_nMandantNr, _nKanzleiNr, _nBetriebNr, _enmFibu, this._baseSystemContext, _bUKNrInUse, _bGutschrift, lSelectedPositions[0].ItemName, lSelectedPositions[0].InvoiceLineNetAmount.ToString("F02") ) :
                        new DlgPositionAdd2Split(_nMandantNr, _nKanzleiNr, _nBetriebNr, _enmFibu, this._baseSystemContext, _bUKNrInUse, _bGutschrift, "[Bezeichnung übernehmen]", dbSummeNetto.ToString("F02") );

                    if (resSplitAddEditDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        SplitBasisData splitBasisData = resSplitAddEditDialog.GetData();
                        splitBasisData.WF_ID = "";
                        // Subscribers receive the resulting SplitInfo array before the result is
                        // checked, so the event is raised even when the creation reports failure.
                        BoolResult br = _posIdxCol.CreateSplitsFromERPositions(_sKuerzel, lSelectedPositions.ToArray(), splitBasisData, out Dralalio.Common.SplitInfo[] siArr );
                        if(EInvoicePositionsExtracted != null)
                            EInvoicePositionsExtracted.Invoke(this, new EInvoicePositionsExtractedArgs(this._sCurrentDocUid, null, siArr) );

                        string sInfo = "";

                        if (!br.Result)
                        {
                            sInfo = "Die Position(en) konnte(n) nicht übernommen werden";
                            MessageBox.Show((IWin32Window)this, sInfo, noAnnoTxt);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cancels opening when neither a position nor the header is the target.
        /// </summary>
        private void contextMenuStripPos_Opening(object sender, CancelEventArgs e)
        {
            e.Cancel = string.IsNullOrEmpty(_sCurrenActivPos4AddAnoo);
        }

        /// <summary>
        /// The position grid has no ContextMenuStrip assigned in InitializeComponent; this handler
        /// shows cmsPos on a right click over a cell unless the document is archived or locked.
        /// Clicks outside cells show nothing.
        /// </summary>
        private void ug_E_RechnungPositions_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Point p = new Point(e.X, e.Y);

                Infragistics.Win.UIElement aUiElement = ((UltraGrid)sender).DisplayLayout.UIElement.ElementFromPoint(p);
                UltraGridCell aCell = aUiElement.GetContext(typeof(UltraGridCell)) as UltraGridCell;

                if (aCell != null)
                {
                    if (!_bIsArchive && !_bIsLocked)
                        cmsPos.Show(ug_E_RechnungPositions, p);
                }
            }
        }
        /// <summary>
        /// _bGutschrift is set by SetXRechnung for credit-note type codes; _sCurrency holds the
        /// header currency code for the summary dialog.
        /// </summary>
        private bool _bGutschrift=false;
        private string _sCurrency = "";
        /// <summary>
        /// Builds one split record from the selected positions, which must all share one VAT rate;
        /// the user supplies the booking data through DlgPositionAdd2Split.
        /// </summary>
        private void positionenKumuliertÜbernehmenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sInfo = "Abbruch! Bitte wählen Sie mehrere Positionen aus.";
            string noAnnoTxt = "Kumuliertes Übernehmen";
            // Only the first selected row is tested for being a position; later rows that are not
            // positions are skipped in the loop.
            if (ug_E_RechnungPositions.Selected.Rows.Count < 1 || !(ug_E_RechnungPositions.Selected.Rows[0].ListObject is InvoicePositionDataViewModelInfo))
            {
                MessageBox.Show(this, sInfo, noAnnoTxt);
            }
            else
            {
                try { 
                    Dictionary<string, List<InvoicePositionDataViewModelInfo>> dict4UmsatzSteuerSatz = new Dictionary<string, List<InvoicePositionDataViewModelInfo>>();
                    foreach (UltraGridRow ugLine in ug_E_RechnungPositions.Selected.Rows)
                    {
                        if (ugLine.ListObject is InvoicePositionDataViewModelInfo)
                        {
                            InvoicePositionDataViewModelInfo ERSplitInfo = ugLine.ListObject as InvoicePositionDataViewModelInfo;
                            // Positions are grouped by their VAT percentage with two decimals, so
                            // for example 19 and 19.0 map to the same key.
                            string _s = CHelpers.GetAsDouble(ERSplitInfo.InvoicedItemVATInfo.VATPercent, this._baseSystemContext.CurrentCultureInfo).ToString("F02") ?? "";
                            if (dict4UmsatzSteuerSatz.ContainsKey(_s))
                            {
                                dict4UmsatzSteuerSatz[_s].Add(ERSplitInfo);
                            }
                            else
                            {
                                dict4UmsatzSteuerSatz.Add(_s, new List<InvoicePositionDataViewModelInfo>() { ERSplitInfo });
                                // A second distinct rate aborts the action with a message, e.g.
                                // when a 19% and a 7% position are selected together.
                                if (dict4UmsatzSteuerSatz.Keys.Count > 1)
                                {
                                    sInfo = "Abbruch! Unterschiedliche Mehrwertsteuersätze werden nicht unterstüzt.";
                                    MessageBox.Show(this, sInfo, noAnnoTxt);
                                    return;
                                }
                            }
                        }
                    }
                    // After the loop exactly one rate key exists, because the first selected row
                    // is a position and a second key returns early.
                    var mwst = dict4UmsatzSteuerSatz.Keys.ToArray()[0];
                    double dbSummeNetto = 0;
                    foreach (InvoicePositionDataViewModelInfo _s in dict4UmsatzSteuerSatz[mwst])
                    {
                        dbSummeNetto += _s.InvoiceLineNetAmount;
                    }
                    var resSplitAddEditDialog = new DlgPositionAdd2Split(_nMandantNr, _nKanzleiNr, _nBetriebNr, _enmFibu, this._baseSystemContext, _bUKNrInUse, _bGutschrift, "Bitte eingeben", dbSummeNetto.ToString("F02"));
                    if (resSplitAddEditDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        SplitBasisData splitBasisData = resSplitAddEditDialog.GetData();
                        splitBasisData.WF_ID = "";

                        LineVATInfo vatInfo = dict4UmsatzSteuerSatz[mwst][0].InvoicedItemVATInfo;

                        List<Dralalio.Common.SplitInfo> posArray = new List<Dralalio.Common.SplitInfo>();
                        var sp = new Dralalio.Common.SplitInfo();

                        // The sign comes from the dialog's SH value: "S" gives positive amounts,
                        // any other value negative ones.
                        int nfactor = -1;
                        if (splitBasisData != null && splitBasisData.SH.ToUpper() == "S")
                            nfactor = 1;
                        sp.HEFT_ID = _sCurrentDocUid;
                        // Each split gets a fresh GUID written as 32 uppercase hexadecimal digits
                        // without hyphens.
                        sp.BU_SLPIT_GUID = System.Guid.NewGuid().ToString("N").ToUpper();

                        sp.BUTEXT = splitBasisData.BUText;
                        // Gross is net × (1 + rate/100): 150 net at 19% with "S" gives 178.50,
                        // otherwise −150 and −178.50. MWST holds the absolute rate; a zero rate
                        // leaves gross equal to net and MWST unset.
                        sp.NETTO = dbSummeNetto * nfactor;
                        double dbVatPercent = CHelpers.GetAsDouble(vatInfo.VATPercent, this._baseSystemContext.CurrentCultureInfo );
                        if (dbVatPercent != 0)
                        {
                            sp.MWST = Math.Abs(dbVatPercent);
                            sp.BRUTTO = sp.NETTO * (1 + (dbVatPercent / 100));
                        }
                        else
                            sp.BRUTTO = sp.NETTO;
                        if (splitBasisData != null)
                        {
                            sp.SL_BU = splitBasisData.SLBU;
                            sp.GKONTO = splitBasisData.GKonto;
                            sp.UKNR = (int)splitBasisData.UKNr;
                            sp.GKONTO_BEZ_ = splitBasisData.GKonto_Bez;
                            sp.KOST1 = splitBasisData.Kost1;
                            sp.KOST_1_BEZ_ = splitBasisData.Kost1_Bez;
                            sp.KOST2 = splitBasisData.Kost2;
                            sp.KOST_2_BEZ_ = splitBasisData.Kost2_Bez;
                            sp.KOSTMENGE = splitBasisData.KostMenge;
                            sp.BELEGFELD2 = splitBasisData.Belegfeld2;
                            sp.WF_ID = splitBasisData.WF_ID;
                        }
                        sp.KUERZEL = _sKuerzel;

                        posArray.Add(sp);

                        // The single record goes only to subscribers; nothing is written through
                        // _posIdxCol here.
                        if (EInvoicePositionsExtracted != null)
                            EInvoicePositionsExtracted.Invoke(this, new EInvoicePositionsExtractedArgs(this._sCurrentDocUid, null, posArray.ToArray()));
                    }
                }
                catch (Exception)
                {
                    // Any exception during grouping, dialog or building shows a generic failure
                    // message, and no record is sent.
                    string sInfo1 = "";
                    sInfo1 = "Die Position(en) konnte(n) nicht übernommen werden";
                    MessageBox.Show((IWin32Window)this, sInfo1, "Postionen übernehmen");
                }
            }
        }

        /// <summary>
        /// Builds one split record per VAT code and rate over all top-level grid rows, not just the
        /// selection, and sends them after the user confirms a summary.
        /// </summary>
        private void positionenKumuliertNachSteursaetzenÜbernemenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try { 
                Dictionary<string, List<InvoicePositionDataViewModelInfo>> dict4UmsatzSteuerSatz = new Dictionary<string, List<InvoicePositionDataViewModelInfo>>();
                foreach (UltraGridRow ugLine in ug_E_RechnungPositions.Rows)
                {
                    if (ugLine.ListObject is InvoicePositionDataViewModelInfo)
                    {
                        InvoicePositionDataViewModelInfo ERSplitInfo = ugLine.ListObject as InvoicePositionDataViewModelInfo;
                        double dbUStSatz = CHelpers.GetAsDouble(ERSplitInfo.InvoicedItemVATInfo.VATPercent, this._baseSystemContext.CurrentCultureInfo);
                        // The key combines the uppercase VAT code and the two-decimal rate, e.g.
                        // code "s" at 19 gives "(S)19.00" in the current culture's notation, so
                        // equal rates with different codes stay separate.
                        string sUStSatz = "("+ERSplitInfo.InvoicedItemVATInfo.VATCode.ToUpper()+")"+dbUStSatz.ToString("F02") ;
                        if (dict4UmsatzSteuerSatz.ContainsKey(sUStSatz))
                        {
                            dict4UmsatzSteuerSatz[sUStSatz].Add(ERSplitInfo);
                        }
                        else
                        {
                            dict4UmsatzSteuerSatz.Add(sUStSatz, new List<InvoicePositionDataViewModelInfo>() { ERSplitInfo });
                        }
                    }
                }

                Dictionary<string, double> fsStSummary = new Dictionary<string, double>();

                List<Dralalio.Common.SplitInfo> posArray = new List<Dralalio.Common.SplitInfo>();
                // With no position rows nothing is built and no dialog appears.
                if (dict4UmsatzSteuerSatz.Count > 0) {
                    foreach (string _s in dict4UmsatzSteuerSatz.Keys)
                    {
                        double _dbSummeNetto = 0;
                        foreach (InvoicePositionDataViewModelInfo _erPos in dict4UmsatzSteuerSatz[_s])
                        {
                            _dbSummeNetto += _erPos.InvoiceLineNetAmount;
                        }
                        fsStSummary.Add(_s, _dbSummeNetto);

                        LineVATInfo vatInfo = dict4UmsatzSteuerSatz[_s][0].InvoicedItemVATInfo;
                        var sp = new Dralalio.Common.SplitInfo();

                        // Amounts are negative by default and positive when SetXRechnung flagged
                        // the document as a credit note.
                        int nfactor = -1;
                        if (_bGutschrift) nfactor *= -1;

                        sp.HEFT_ID = _sCurrentDocUid;
                        sp.BU_SLPIT_GUID = System.Guid.NewGuid().ToString("N").ToUpper();
                        // The booking text names the group key, e.g. "Kumuliertes Übernehmen bei
                        // (S)19.00%".
                        sp.BUTEXT = "Kumuliertes Übernehmen bei " + _s + "%";
                        sp.NETTO = _dbSummeNetto * nfactor;
                        double dbVatPercent = CHelpers.GetAsDouble(vatInfo.VATPercent, this._baseSystemContext.CurrentCultureInfo);
                        if (dbVatPercent != 0)
                        {
                            sp.MWST = Math.Abs(dbVatPercent);
                            sp.BRUTTO = sp.NETTO * (1 + (dbVatPercent / 100));
                        }
                        else
                            sp.BRUTTO = sp.NETTO;
                        // These records take no dialog input: the counter account is 0 and the
                        // cost fields stay unset.
                        sp.GKONTO = 0;
                        sp.KUERZEL = _sKuerzel;
                        posArray.Add(sp);
                    }
                    List<string> outputList = new List<string>();
                    foreach (KeyValuePair<string, double> kvp in fsStSummary)
                    {
                        // Each summary line right-aligns the key with a percent sign in 10
                        // characters and the amount with currency in 20, e.g. "(S)19.00%" and
                        // "150.00 EUR".
                        string output = string.Format("{0,10}{1,20}", kvp.Key+"%", kvp.Value.ToString("F2") +" "+this._sCurrency);
                        outputList.Add(output);
                    }
                    DlgShowSplitSummary dlgShowSplitSummary = new DlgShowSplitSummary("Sollen folgende Aufteilungen gebildet werden ?",String.Join("\n", outputList.ToArray()));
                    // Records are sent to subscribers only when the user answers Yes.
                    if (dlgShowSplitSummary.ShowDialog() == DialogResult.Yes)
                    {
                        if (EInvoicePositionsExtracted != null)
                            EInvoicePositionsExtracted.Invoke(this, new EInvoicePositionsExtractedArgs(this._sCurrentDocUid, null, posArray.ToArray()));
                    }
                }
            }
            catch (Exception)
            {
                // Any exception while grouping or building shows a generic failure message, and no
                // record is sent.
                string sInfo1 = "";
                sInfo1 = "Die Position(en) konnte(n) nicht übernommen werden";
                MessageBox.Show((IWin32Window)this, sInfo1, "Postionen übernehmen");
            }
         }
    }
}
