/*
 * A user control that lists the payment entries (ZVInfo records) of one stack in an Infragistics
 * grid. Each row shows a SEPA status icon and its amounts as absolute values. The host calls Start
 * to apply the per-user grid layout, then drives the control through OnActiveChanged,
 * OnStackModified, OnDocStateChanged and OnDocModified. These either reload the whole stack via
 * LoadData or refresh a single row via UpdateRowByDocID. Rows are matched to documents by their
 * HEFT_ID cell, the active document's row is drawn bold, and grid selections are reported back
 * through DocumentsSelected; the StackManager property must be set before any handler that reads
 * the active stack or document runs.
 */
using common_cs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dralalio.Common;
using Dralalio.UACommonUD;
using UAManagement.Fibu;
using Dralalio.Bririvan.UDDataUICtrl;

namespace Dralalio.UACommonDlg.SEPA
{
    public class UDSEPAJournal : UVComponent, IUDJournal, IUpdatable, IDocumentIDsSelectable, IUDBuAnsicht
    {
        private Infragistics.Win.UltraWinGrid.UltraGrid gridZV;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource ultraDataSource1;
        private System.Windows.Forms.BindingSource zVInfoBindingSource;

        public bool AllowAutoUpdateData { get { return _bAllowAutoUpdateData; } set { _bAllowAutoUpdateData = value; } }
        protected bool _bAllowAutoUpdateData = false;
        /// <summary>
        /// Arguments of the previous OnActiveChanged call; while it is null, the next call loads
        /// data and bolds the new row whatever the IDs are.
        /// </summary>
        private ActiveObjectChangedArgs _sOldArgs = null;

        private string _sConfigFile = string.Empty;
        /// <summary>
        /// Per-user layout storage, created in Start; LoadConfigFile and SaveConfigFile both
        /// dereference it, so they depend on Start having run.
        /// </summary>
        private UAManagement.Interfaces.IUserConfigProvider _componentConfig = null;
        /// <summary>
        /// Supplies the active stack and document IDs used by F5, LoadData, UpdateRowByDocID and
        /// the double-click handler; set through the StackManager property.
        /// </summary>
        protected CStackManager _StackManager = null;

        /// <summary>
        /// The single collection the grid is bound to; LoadData clears and refills it instead of
        /// creating a new one.
        /// </summary>
        OC_ZVInfo _ocZvInfo = new OC_ZVInfo();
        string _sStackId = string.Empty;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wires the grid events in code, in addition to the DoubleClickRow handler that
        /// InitializeComponent attaches.
        /// </summary>
        public UDSEPAJournal() : base(new List<LicenseModel> { LicenseModel.DATEV })
        {
            InitializeComponent();
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            gridZV.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(gridZV_InitializeLayout);
            gridZV.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(gridZV_AfterSelectChange);
            gridZV.KeyDown += new KeyEventHandler(gridZV_KeyDown);
            gridZV.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(gridZV_InitializeRow);
            gridZV.AfterColPosChanged += new Infragistics.Win.UltraWinGrid.AfterColPosChangedEventHandler(gridZV_AfterColPosChanged);
            gridZV.KeyUp += new KeyEventHandler(gridZV_KeyUp);
        }

        private void gridZV_AfterColPosChanged(object sender, Infragistics.Win.UltraWinGrid.AfterColPosChangedEventArgs e)
        {
            if (!DesignMode)
            {
                // Every column move persists the complete layout at once; this is skipped in
                // design mode.
                SaveConfigFile();
            }
        }

        private void gridZV_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
        {
            // InitializeRow fires for each row as it is bound, so every loaded row gets its icon
            // and its amount normalisation here.
            UpdateSEPAState(e.Row);
        }

        /// <summary>
        /// Maps the hidden numeric SEPA_STATE cell to an icon in the visible SEPASTATE column, then
        /// rewrites the four amount cells. A SEPA_STATE that fails to parse leaves iState at 0,
        /// which is cast like any other number, and values that match no case clear the image.
        /// BeginUpdate and EndUpdate suspend grid painting while the cells change.
        /// </summary>
        private void UpdateSEPAState(Infragistics.Win.UltraWinGrid.UltraGridRow row)
        {
            gridZV.BeginUpdate();
            int iState = 0;
            int.TryParse(row.Cells["SEPA_STATE"].Value.ToString(), out iState);
            switch ((SEPA_State)iState)
            {
                case SEPA_State.UNDEFINED:
                    row.Cells["SEPASTATE"].Appearance.Image = null;
                    break;
                case SEPA_State.POSSIBLE:
                    row.Cells["SEPASTATE"].Appearance.Image = Dralalio.UACommonDlg.Properties.Resources.StatusSepaGelb;
                    break;
                case SEPA_State.EXPORT_READY:
                    row.Cells["SEPASTATE"].Appearance.Image = Dralalio.UACommonDlg.Properties.Resources.StatusSepaGruen;
                    break;
                case SEPA_State.EXPORTED:
                    row.Cells["SEPASTATE"].Appearance.Image = Dralalio.UACommonDlg.Properties.Resources.StatusSepaBlau;
                    break;
                case SEPA_State.NO_SEPA_ALLOWED:
                    row.Cells["SEPASTATE"].Appearance.Image = Dralalio.UACommonDlg.Properties.Resources.StatusSepaRot;
                    break;
                default:
                    row.Cells["SEPASTATE"].Appearance.Image = null;
                    break;
            }
            // Each amount is stored back as its absolute value in string form, so -125.50 becomes
            // 125.50; a cell that fails to parse becomes 0.
            decimal iValue = default(decimal);
            decimal.TryParse(row.Cells["ZAHLUNGSBETRAG"].Value.ToString(), out iValue);
            row.Cells["ZAHLUNGSBETRAG"].Value = System.Math.Abs(iValue).ToString();
            decimal.TryParse(row.Cells["RECHNUNGSBETRAG"].Value.ToString(), out iValue);
            row.Cells["RECHNUNGSBETRAG"].Value = System.Math.Abs(iValue).ToString();
            decimal.TryParse(row.Cells["RESTBETRAG"].Value.ToString(), out iValue);
            row.Cells["RESTBETRAG"].Value = System.Math.Abs(iValue).ToString();
            decimal.TryParse(row.Cells["SKONTO_BETRAG"].Value.ToString(), out iValue);
            row.Cells["SKONTO_BETRAG"].Value = System.Math.Abs(iValue).ToString();
            gridZV.EndUpdate();
        }


        private void gridZV_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 116) //F5 Drücken
            {
                // Refresh reloads the stack the stack manager has active, not the one last passed
                // to OnActiveChanged, and then bolds the active document's row.
                LoadData(_StackManager.ActiveStackUid);
                var oldRow = GetRowToDocId(_StackManager.ActiveDocumentUid);
                if (oldRow != null)
                {
                    SetRowFontBold(oldRow, true);
                }
            }
            else if (e.KeyValue == 13) //Enter Drücken
            {
                // Enter acts only on a single selected row that has a HEFT_ID; setting
                // ActiveDocumentUid hands that document to the stack manager.
                if (gridZV.Selected.Rows.Count == 1 && gridZV.Selected.Rows[0].Cells.Exists("HEFT_ID") && gridZV.Selected.Rows[0].Cells["HEFT_ID"].Value != null)
                {
                    string sDocID = gridZV.Selected.Rows[0].Cells["HEFT_ID"].Value.ToString();
                    _StackManager.ActiveDocumentUid = sDocID;
                }
            }
            else if ((e.KeyCode == Keys.A) && (e.Modifiers == Keys.Control))
            {
                System.Console.WriteLine("STRG+A gedrückt");
                SelectAllRows();
            }
        }

        /// <summary>
        /// Adds only rows that pass the current filter and are not group-by rows, so rows that are
        /// filtered out stay unselected.
        /// </summary>
        private void SelectAllRows()
        {
            gridZV.Selected.Rows.AddRange(gridZV.Rows.GetFilteredInNonGroupByRows().ToArray());
        }

        /// <summary>
        /// Collects the HEFT_IDs of all selected rows and skips rows whose HEFT_ID is null. While
        /// Shift is held the event is not raised, so a Shift range selection is reported once from
        /// gridZV_KeyUp rather than at each step. An empty selection raises nothing.
        /// </summary>
        private void gridZV_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
        {
            List<string> lDocumentIDs = new List<string>();
            if (gridZV.Selected.Rows != null && gridZV.Selected.Rows.Count > 0)
            {
                for (int i = 0; i < gridZV.Selected.Rows.Count; i++)
                {
                    if (gridZV.Selected.Rows[i].Cells["HEFT_ID"].Value != null)
                    {
                        lDocumentIDs.Add(gridZV.Selected.Rows[i].Cells["HEFT_ID"].Value.ToString());
                    }
                }

                if (ModifierKeys != Keys.Shift)
                {
                    DocumentsSelected?.Invoke(sender, new DocumentsSelectedEventArgs(lDocumentIDs.ToArray()));
                }
            }
        }

        /// <summary>
        /// Releasing Shift reports the selection built while it was held; this is the counterpart
        /// to the suppression in gridZV_AfterSelectChange.
        /// </summary>
        private void gridZV_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ShiftKey)
            {
                List<string> lDocumentIDs = new List<string>();
                if (gridZV.Selected.Rows != null && gridZV.Selected.Rows.Count > 0)
                {
                    for (int i = 0; i < gridZV.Selected.Rows.Count; i++)
                    {
                        if (gridZV.Selected.Rows[i].Cells != null && gridZV.Selected.Rows[i].Cells["HEFT_ID"].Value != null)
                        {
                            lDocumentIDs.Add(gridZV.Selected.Rows[i].Cells["HEFT_ID"].Value.ToString());
                        }
                    }
                    DocumentsSelected?.Invoke(sender, new DocumentsSelectedEventArgs(lDocumentIDs.ToArray()));
                }
            }
        }

        /// <summary>
        /// Gives the amount columns grouping separators and two decimals, so 1234.5 shows as
        /// 1,234.50 with the current culture's separators. Only band 0 is formatted.
        /// </summary>
        private void gridZV_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            if (gridZV.DisplayLayout.Bands.Count > 0)
            {
                gridZV.DisplayLayout.Bands[0].Columns["RECHNUNGSBETRAG"].Format = "#,##0.00";
                gridZV.DisplayLayout.Bands[0].Columns["ZAHLUNGSBETRAG"].Format = "#,##0.00";
                gridZV.DisplayLayout.Bands[0].Columns["RESTBETRAG"].Format = "#,##0.00";
                gridZV.DisplayLayout.Bands[0].Columns["SKONTO_BETRAG"].Format = "#,##0.00";
            }
        }


        public event EventHandler<DocumentSelectedEventArgs> DocumentSelected;
        public void OnDocumentSelected(object sender, DocumentSelectedEventArgs args)
        {
            DocumentSelected?.Invoke(sender, args);
        }

        public event EventHandler<DocumentsSelectedEventArgs> DocumentsSelected;
        /// <summary>
        /// Replaces the grid selection with the rows whose HEFT_ID matches one of the given IDs,
        /// and skips IDs that have no row. The existing selection is cleared first. Each ID is
        /// looked up with SingleOrDefault, which throws if two rows share that HEFT_ID.
        /// </summary>
        public void MarkDocumentsAsSelected(object sender, string[] documentIDs, bool bAddToCurrentSelection)
        {
            List<Infragistics.Win.UltraWinGrid.UltraGridRow> lRows = new List<Infragistics.Win.UltraWinGrid.UltraGridRow>();
            gridZV.Selected.Rows.Clear();
            for (int i = 0; i < documentIDs.Length; i++)
            {
                var row = gridZV.Rows.SingleOrDefault(f => f.Cells["HEFT_ID"].Value != null && f.Cells["HEFT_ID"].Value.ToString() == documentIDs[i]);
                if (row != null)
                {
                    lRows.Add(row);
                }
            }
            gridZV.Selected.Rows.AddRange(lRows.ToArray(), false, false);
        }

        /// <summary>
        /// Clearing sets the row font to Default rather than False, so the row takes the grid's
        /// normal weight again.
        /// </summary>
        private void SetRowFontBold(Infragistics.Win.UltraWinGrid.UltraGridRow ugRow, bool bSetBold)
        {
            if (bSetBold) ugRow.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            else ugRow.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.Default;
        }

        /// <summary>
        /// Compares the HEFT_ID cell's display text with the given ID across all non-group-by rows,
        /// so rows inside groups are found too; returns the first match or null.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraGridRow GetRowToDocId(string docUid)
        {
            Infragistics.Win.UltraWinGrid.UltraGridRow[] rows = gridZV.Rows.GetAllNonGroupByRows();
            var wRows = from c in rows where c.Cells["HEFT_ID"].Text == docUid select c;
            Infragistics.Win.UltraWinGrid.UltraGridRow oldRow = wRows.FirstOrDefault();
            if (oldRow != null) return oldRow;
            return null;
        }

        /// <summary>
        /// First unbolds the previous document's row. It reloads only if the stack ID differs, and
        /// bolds and activates the new row only if the document ID differs. Example: going from
        /// S1/D1 to S1/D2 skips LoadData, unbolds D1 and bolds D2, while going to S2/D3 reloads S2
        /// before bolding D3.
        /// </summary>
        public void OnActiveChanged(object sender, ActiveObjectChangedArgs args)
        {
            if (_sOldArgs != null)
            {
                Infragistics.Win.UltraWinGrid.UltraGridRow oldRow = GetRowToDocId(_sOldArgs.DocUID);
                if (oldRow != null)
                {
                    SetRowFontBold(oldRow, false);
                }
            }
            if (_sOldArgs == null || _sOldArgs.StackUID != args.StackUID)
            {
                LoadData(args.StackUID);
            }
            if (_sOldArgs == null || _sOldArgs.DocUID != args.DocUID)
            {
                var newRow = GetRowToDocId(args.DocUID);
                if (newRow != null)
                {
                    SetRowFontBold(newRow, true);
                    gridZV.ActiveRow = newRow;
                }
            }
            // Stored last so that the comparisons above see the previous values.
            _sOldArgs = args;
        }

        /// <summary>
        /// Builds a per-user layout file name from StrKuerzel of the user context, so AB gives
        /// AB_ZVud.config. It then creates the provider for that file and applies any saved layout.
        /// German grid texts are set before the layout is loaded.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            CHelpers.SetInfragisticsCtrlGermanLanguage();
            _sConfigFile = String.Format("{0}_ZVud.config", base.Context.UserContext.Data.StrKuerzel);
            _componentConfig = CHelpers.CreateConfigFileProvider(base.Context.SystemContext, _sConfigFile);
            LoadConfigFile();
        }

        private void LoadConfigFile()
        {
            byte[] btConfigData = _componentConfig.Load();
            // An empty byte array means there is no saved layout, and the designer layout stays in
            // place.
            if (btConfigData.Length != 0)
            {

                using (MemoryStream ms = new MemoryStream(btConfigData))
                {
                    gridZV.DisplayLayout.Load(ms);
                }
            }
        }


        private void SaveConfigFile()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Serializes every property category of the display layout and hands the stream to
                // the provider.
                gridZV.DisplayLayout.Save(ms, Infragistics.Win.UltraWinGrid.PropertyCategories.All);
                _componentConfig.Save(ms);
            }
        }

        public CStackManager StackManager
        {
            get { return _StackManager; }
            set { _StackManager = value; }
        }

        public void OnStackModified(object sender, StackChangedEventArgs args)
        {
            // Any stack modification reloads the entire active stack.
            LoadData(_StackManager.ActiveStackUid);
        }

        public void OnDocStateChanged(object sender, DocStateChangedEventArgs args)
        {
            string sDocId = args.DocUID;
            UpdateRowByDocID(sDocId);
        }

        /// <summary>
        /// Refreshes one row in place from ZV.GetByID instead of reloading the stack. If no row has
        /// that HEFT_ID, the whole active stack is reloaded. A null or empty ID does nothing, and a
        /// record with Error set leaves the row unchanged.
        /// </summary>
        private void UpdateRowByDocID(string DocID2Update)
        {
            if (string.IsNullOrEmpty(DocID2Update)) return;
            Infragistics.Win.UltraWinGrid.UltraGridRow UGrow = (from c in gridZV.Rows where c.Cells["HEFT_ID"].Text == DocID2Update select c).FirstOrDefault<Infragistics.Win.UltraWinGrid.UltraGridRow>();
            if (UGrow != null)
            {
                ZVInfo row = null;

                using (OdbcConnection dbConnection = new OdbcConnection(base.Context.SystemContext.Data.DBContext.ConnStrUD))
                {
                    dbConnection.Open();
                    row = UAManagement.Fibu.ZV.GetByID(DocID2Update, dbConnection);
                    if (row.Error != null)
                        return;
                }
                if (row != null)
                {
                    // Only these columns are copied; ZAHLER_BIC, ERR_MSG and the other hidden
                    // columns keep their previous values.
                    UGrow.Cells["BEZAHLT_AM"].Value = row.BEZAHLT_AM;
                    UGrow.Cells["FAELLIGKEIT"].Value = row.FAELLIGKEIT;
                    UGrow.Cells["ZAHLBAR_AM"].Value = row.ZAHLBAR_AM;
                    UGrow.Cells["KREDITOR_NR"].Value = row.KREDITOR_NR;
                    UGrow.Cells["EMPFAENGER_NAME"].Value = row.EMPFAENGER_NAME;
                    UGrow.Cells["ZAHLER_STRASSE"].Value = row.ZAHLER_STRASSE;
                    UGrow.Cells["ZAHLER_ORT"].Value = row.ZAHLER_ORT;
                    UGrow.Cells["ZAHLER_IBAN"].Value = row.ZAHLER_IBAN;
                    UGrow.Cells["BELEGDATUM"].Value = row.BELEGDATUM;
                    UGrow.Cells["BELEGNR1"].Value = row.BELEGNR1;
                    UGrow.Cells["BELEGNR2"].Value = row.BELEGNR2;
                    UGrow.Cells["RECHNUNGSBETRAG"].Value = row.RECHNUNGSBETRAG;
                    UGrow.Cells["ZAHLUNGSBETRAG"].Value = row.ZAHLUNGSBETRAG;
                    UGrow.Cells["RESTBETRAG"].Value = row.RESTBETRAG;
                    UGrow.Cells["SKONTO_BETRAG"].Value = row.SKONTO_BETRAG;
                    UGrow.Cells["SKONTO_PRZ"].Value = row.SKONTO_PRZ;
                    UGrow.Cells["SKONTO_BIS"].Value = row.SKONTO_BIS;
                    UGrow.Cells["TEXT"].Value = row.TEXT;
                    UGrow.Cells["TEXT2"].Value = row.TEXT2;
                    UGrow.Cells["ZAHLER_KONTOINHABER"].Value = row.ZAHLER_KONTOINHABER;
                    UGrow.Cells["EMPFAENGER_BIC"].Value = row.EMPFAENGER_BIC;
                    UGrow.Cells["EMPFAENGER_IBAN"].Value = row.EMPFAENGER_IBAN;
                    UGrow.Cells["SEPA_STATE"].Value = row.SEPA_STATE;
                    // Runs after the copy so the fresh amounts become absolute again and the icon
                    // matches the new SEPA_STATE.
                    UpdateSEPAState(UGrow);
                }
            }
            else
            {
                LoadData(_StackManager.ActiveStackUid);
            }
        }

        /// <summary>
        /// Loads all ZVInfo records of the stack through ZV.GetByStapel on a short-lived ODBC
        /// connection and rebinds the grid. It then bolds, activates and selects the stack
        /// manager's active document. Returns true on every path, including an empty or whitespace
        /// stack ID, which leaves the grid untouched.
        /// </summary>
        public bool LoadData(string sStackId)
        {
            if (string.IsNullOrWhiteSpace(sStackId))
            {
                return true;
            }
            ZVInfo[] queryZvInfo = null;
            using (OdbcConnection dbConnection = new OdbcConnection(base.Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                dbConnection.Open();
                queryZvInfo = UAManagement.Fibu.ZV.GetByStapel(sStackId, dbConnection);
            }
            // When the query returns null, the collection is still emptied but the grid is not
            // rebound.
            _ocZvInfo.Clear();
            if (queryZvInfo != null)
            {
                foreach (ZVInfo zvInfo in queryZvInfo)
                {
                    _ocZvInfo.Add(zvInfo);
                }
                // Binding makes InitializeRow run for each row, which applies the SEPA icons and
                // the absolute amounts.
                gridZV.DataSource = _ocZvInfo;
                gridZV.DataBind();
            }
            Infragistics.Win.UltraWinGrid.UltraGridRow newRow = GetRowToDocId(_StackManager.ActiveDocumentUid);
            if (newRow != null)
            {
                SetRowFontBold(newRow, true);
                newRow.Activate();
                newRow.Selected = true;
            }
            return true;
        }

        public void OnDocModified(object sender, Dralalio.Common.DocChangedEventArgs args)
        {
            // Only INDEX_CHANGED actions refresh a row; other document actions are ignored here.
            if (args.Action == Dralalio.Common.CONTAINER_ACTION.INDEX_CHANGED)
            {
                UpdateRowByDocID(args.UID);
            }
        }

        /// <summary>
        /// Makes the double-clicked row's document the stack manager's active document, then bolds,
        /// activates and selects the row. The DoubleClickRow event is disabled on the grid while
        /// this runs, so a double click raised meanwhile is not handled again.
        /// </summary>
        private void gridZV_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
        {
            var oldDocID = "";
            (sender as Infragistics.Win.UltraWinGrid.UltraGrid).EventManager.SetEnabled(Infragistics.Win.UltraWinGrid.GridEventIds.DoubleClickRow, false);
            if (e.Row != null && e.Row.Cells != null)
            {
                oldDocID = e.Row.Cells["HEFT_ID"].Value.ToString();
                if (!string.IsNullOrEmpty(oldDocID)) _StackManager.ActiveDocumentUid = oldDocID;
                Infragistics.Win.UltraWinGrid.UltraGridRow newRow = e.Row;
                if (newRow != null)
                {
                    SetRowFontBold(newRow, true);
                    newRow.Activate();
                    newRow.Selected = true;
                }
            }
            (sender as Infragistics.Win.UltraWinGrid.UltraGrid).EventManager.SetEnabled(Infragistics.Win.UltraWinGrid.GridEventIds.DoubleClickRow, true);
        }

        /// <summary>
        /// Disposes the designer container, which owns zVInfoBindingSource and ultraDataSource1;
        /// gridZV is disposed as a child control through base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds one band named ZVInfo with German captions. ID, HEFT_ID, SEPA_STATE and other
        /// technical columns are hidden, and the extra SEPASTATE column at visible position 0,
        /// captioned S, carries the icon set in UpdateSEPAState. Adding, deleting and editing rows
        /// are disabled, while a filter row and multi-column header sorting are enabled. The grid
        /// starts bound to a BindingSource typed on ZVInfo until LoadData assigns the collection.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UDSEPAJournal));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("ZVInfo", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MANDNR");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KANZLEI");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BETRIEBNR");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FIBU");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("HEFT_ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BEZAHLT_AM");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FAELLIGKEIT");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ZAHLBAR_AM");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KREDITOR_NR");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ZAHLER_KONTOINHABER");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ZAHLER_STRASSE");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ZAHLER_IBAN");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ZAHLER_BIC");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ZAHLER_ORT");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BELEGDATUM");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BELEGNR1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BELEGNR2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RECHNUNGSBETRAG");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ZAHLUNGSBETRAG");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RESTBETRAG");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SKONTO_BETRAG");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SKONTO_PRZ");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SKONTO_BIS");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn25 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TEXT");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn26 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TEXT2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn27 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EMPFAENGER_NAME");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn28 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EMPFAENGER_BIC");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn29 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EMPFAENGER_IBAN");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn30 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SEPA_STATE");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn31 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ERR_STATE");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn32 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ERR_MSG");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn33 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Error");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn34 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SEPASTATE", 0);
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("ID");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("HEFT_ID");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn3 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("BEZAHLT_AM");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn4 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("FAELLIGKEIT");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn5 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("ZAHLBAR_AM");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn6 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("KONTONR");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn7 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("NAME");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn8 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("STRASSE");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn9 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("ORT");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn10 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("BELEGDATUM");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn11 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("BELEGNR1");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn12 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("BELEGNR2");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn13 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("RECHNUNGSBETRAG");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn14 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("ZAHLUNGSBETRAG");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn15 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("RESTBETRAG");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn16 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("SKONTO_BETRAG");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn17 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("SKONTO_PRZ");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn18 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("SKONTO_BIS");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn19 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("TEXT");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn20 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("TEXT2");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn21 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("KONTOINHABER");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn22 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("BIC");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn23 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("IBAN");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn24 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("SEPA_STATE");
            this.gridZV = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.zVInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ultraDataSource1 = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridZV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zVInfoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDataSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridZV
            // 
            this.gridZV.DataSource = this.zVInfoBindingSource;
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this.gridZV.DisplayLayout.AddNewBox.Appearance = appearance1;
            this.gridZV.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance2.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance2.ImageBackground")));
            appearance2.ImageBackgroundAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance2.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance2.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.gridZV.DisplayLayout.AddNewBox.ButtonAppearance = appearance2;
            this.gridZV.DisplayLayout.AddNewBox.ButtonConnectorColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this.gridZV.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            appearance3.BackColor = System.Drawing.Color.White;
            this.gridZV.DisplayLayout.Appearance = appearance3;
            ultraGridColumn1.Header.VisiblePosition = 1;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn2.Header.VisiblePosition = 28;
            ultraGridColumn2.Hidden = true;
            ultraGridColumn3.Header.VisiblePosition = 30;
            ultraGridColumn3.Hidden = true;
            ultraGridColumn4.Header.VisiblePosition = 31;
            ultraGridColumn4.Hidden = true;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.Hidden = true;
            ultraGridColumn6.Header.VisiblePosition = 2;
            ultraGridColumn6.Hidden = true;
            ultraGridColumn7.Header.Caption = "Bezahlt am";
            ultraGridColumn7.Header.VisiblePosition = 3;
            ultraGridColumn8.Header.Caption = "Fälligkeit";
            ultraGridColumn8.Header.VisiblePosition = 5;
            ultraGridColumn9.Header.Caption = "Zahlbar am";
            ultraGridColumn9.Header.VisiblePosition = 6;
            ultraGridColumn10.Header.Caption = "Kreditornummer";
            ultraGridColumn10.Header.VisiblePosition = 7;
            ultraGridColumn11.Header.Caption = "Kontoinhaber";
            ultraGridColumn11.Header.VisiblePosition = 8;
            ultraGridColumn12.Header.Caption = "Strasse";
            ultraGridColumn12.Header.VisiblePosition = 9;
            ultraGridColumn13.Header.Caption = "Zahler-Iban";
            ultraGridColumn13.Header.VisiblePosition = 11;
            ultraGridColumn14.Header.Caption = "Zahler BIC";
            ultraGridColumn14.Header.VisiblePosition = 13;
            ultraGridColumn15.Header.Caption = "Zahler-Ort";
            ultraGridColumn15.Header.VisiblePosition = 14;
            ultraGridColumn16.Header.Caption = "Belegdatum";
            ultraGridColumn16.Header.VisiblePosition = 10;
            ultraGridColumn17.Header.Caption = "Belegfeld 1";
            ultraGridColumn17.Header.VisiblePosition = 12;
            ultraGridColumn18.Header.Caption = "Belegfeld 2";
            ultraGridColumn18.Header.VisiblePosition = 15;
            ultraGridColumn19.Header.Caption = "Rechnungsbetrag";
            ultraGridColumn19.Header.VisiblePosition = 16;
            ultraGridColumn20.Header.Caption = "Zahlungsbetrag";
            ultraGridColumn20.Header.VisiblePosition = 17;
            ultraGridColumn21.Header.Caption = "Restbetrag";
            ultraGridColumn21.Header.VisiblePosition = 18;
            ultraGridColumn22.Header.Caption = "Skonto Betrag";
            ultraGridColumn22.Header.VisiblePosition = 19;
            ultraGridColumn23.Header.Caption = "Skonto Prozent";
            ultraGridColumn23.Header.VisiblePosition = 20;
            ultraGridColumn24.Header.Caption = "Skonto Bis";
            ultraGridColumn24.Header.VisiblePosition = 21;
            ultraGridColumn24.Hidden = true;
            ultraGridColumn25.Header.Caption = "Text";
            ultraGridColumn25.Header.VisiblePosition = 22;
            ultraGridColumn26.Header.Caption = "Text2";
            ultraGridColumn26.Header.VisiblePosition = 23;
            ultraGridColumn27.Header.Caption = "Empfängername";
            ultraGridColumn27.Header.VisiblePosition = 24;
            ultraGridColumn28.Header.Caption = "Empfänger-BIC";
            ultraGridColumn28.Header.VisiblePosition = 26;
            ultraGridColumn29.Header.Caption = "Empfänger-IBAN";
            ultraGridColumn29.Header.VisiblePosition = 29;
            ultraGridColumn30.Header.VisiblePosition = 25;
            ultraGridColumn30.Hidden = true;
            ultraGridColumn31.Header.VisiblePosition = 32;
            ultraGridColumn31.Hidden = true;
            ultraGridColumn32.Header.Caption = "Fehlertext";
            ultraGridColumn32.Header.VisiblePosition = 33;
            ultraGridColumn33.Header.VisiblePosition = 27;
            ultraGridColumn33.Hidden = true;
            ultraGridColumn34.Header.Caption = "S";
            ultraGridColumn34.Header.VisiblePosition = 0;
            ultraGridColumn34.Width = 50;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn17,
            ultraGridColumn18,
            ultraGridColumn19,
            ultraGridColumn20,
            ultraGridColumn21,
            ultraGridColumn22,
            ultraGridColumn23,
            ultraGridColumn24,
            ultraGridColumn25,
            ultraGridColumn26,
            ultraGridColumn27,
            ultraGridColumn28,
            ultraGridColumn29,
            ultraGridColumn30,
            ultraGridColumn31,
            ultraGridColumn32,
            ultraGridColumn33,
            ultraGridColumn34});
            this.gridZV.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            appearance4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance4.FontData.Name = "Arial";
            appearance4.ForeColor = System.Drawing.Color.White;
            appearance4.TextHAlignAsString = "Right";
            this.gridZV.DisplayLayout.CaptionAppearance = appearance4;
            this.gridZV.DisplayLayout.FixedHeaderOffImage = ((System.Drawing.Image)(resources.GetObject("gridZV.DisplayLayout.FixedHeaderOffImage")));
            this.gridZV.DisplayLayout.FixedHeaderOnImage = ((System.Drawing.Image)(resources.GetObject("gridZV.DisplayLayout.FixedHeaderOnImage")));
            this.gridZV.DisplayLayout.FixedRowOffImage = ((System.Drawing.Image)(resources.GetObject("gridZV.DisplayLayout.FixedRowOffImage")));
            this.gridZV.DisplayLayout.FixedRowOnImage = ((System.Drawing.Image)(resources.GetObject("gridZV.DisplayLayout.FixedRowOnImage")));
            appearance5.FontData.Name = "Trebuchet MS";
            appearance5.FontData.SizeInPoints = 10F;
            appearance5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(127)))), ((int)(((byte)(177)))));
            appearance5.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance5.ImageBackground")));
            appearance5.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance5.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.gridZV.DisplayLayout.GroupByBox.Appearance = appearance5;
            this.gridZV.DisplayLayout.GroupByBox.ButtonBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.gridZV.DisplayLayout.MaxColScrollRegions = 1;
            this.gridZV.DisplayLayout.MaxRowScrollRegions = 1;
            this.gridZV.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridZV.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridZV.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.gridZV.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridZV.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridZV.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.gridZV.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this.gridZV.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this.gridZV.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            appearance6.BackColor = System.Drawing.Color.Transparent;
            this.gridZV.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = System.Drawing.Color.Transparent;
            appearance7.FontData.Name = "Verdana";
            this.gridZV.DisplayLayout.Override.CellAppearance = appearance7;
            appearance8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance8.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance8.ImageBackground")));
            appearance8.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance8.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.gridZV.DisplayLayout.Override.CellButtonAppearance = appearance8;
            this.gridZV.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            appearance9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(248)))), ((int)(((byte)(251)))));
            this.gridZV.DisplayLayout.Override.FilterCellAppearance = appearance9;
            appearance10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance10.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance10.ImageBackground")));
            appearance10.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            this.gridZV.DisplayLayout.Override.FilterClearButtonAppearance = appearance10;
            appearance11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            appearance11.BackColorAlpha = Infragistics.Win.Alpha.Opaque;
            this.gridZV.DisplayLayout.Override.FilterRowPromptAppearance = appearance11;
            this.gridZV.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            appearance12.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance12.ImageBackground")));
            appearance12.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Tiled;
            appearance12.TextHAlignAsString = "Left";
            appearance12.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this.gridZV.DisplayLayout.Override.HeaderAppearance = appearance12;
            this.gridZV.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridZV.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance13.BorderColor = System.Drawing.Color.Transparent;
            this.gridZV.DisplayLayout.Override.RowAppearance = appearance13;
            appearance14.BackColor = System.Drawing.Color.White;
            this.gridZV.DisplayLayout.Override.RowSelectorAppearance = appearance14;
            this.gridZV.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance15.BorderColor = System.Drawing.Color.Transparent;
            appearance15.ForeColor = System.Drawing.Color.Black;
            this.gridZV.DisplayLayout.Override.SelectedCellAppearance = appearance15;
            appearance16.BorderColor = System.Drawing.Color.Transparent;
            appearance16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance16.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance16.ImageBackground")));
            appearance16.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(1, 1, 1, 4);
            appearance16.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.gridZV.DisplayLayout.Override.SelectedRowAppearance = appearance16;
            this.gridZV.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridZV.DisplayLayout.Override.SummaryDisplayArea = Infragistics.Win.UltraWinGrid.SummaryDisplayAreas.None;
            appearance17.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 4, 2, 4);
            appearance17.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.Appearance = appearance17;
            appearance18.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance18.ImageBackground")));
            appearance18.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(3, 2, 3, 2);
            scrollBarLook1.AppearanceHorizontal = appearance18;
            appearance19.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance19.ImageBackground")));
            appearance19.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 3, 2, 3);
            appearance19.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.AppearanceVertical = appearance19;
            appearance20.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance20.ImageBackground")));
            appearance20.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 1);
            scrollBarLook1.TrackAppearanceHorizontal = appearance20;
            appearance21.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance21.ImageBackground")));
            appearance21.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 0, 1, 0);
            appearance21.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.TrackAppearanceVertical = appearance21;
            this.gridZV.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this.gridZV.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridZV.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridZV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridZV.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridZV.Location = new System.Drawing.Point(0, 0);
            this.gridZV.Name = "gridZV";
            this.gridZV.Size = new System.Drawing.Size(804, 391);
            this.gridZV.TabIndex = 2;
            this.gridZV.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.gridZV_DoubleClickRow);
            // 
            // zVInfoBindingSource
            // 
            this.zVInfoBindingSource.DataSource = typeof(UAManagement.Fibu.ZVInfo);
            // 
            // ultraDataSource1
            // 
            ultraDataColumn24.DataType = typeof(int);
            this.ultraDataSource1.Band.Columns.AddRange(new object[] {
            ultraDataColumn1,
            ultraDataColumn2,
            ultraDataColumn3,
            ultraDataColumn4,
            ultraDataColumn5,
            ultraDataColumn6,
            ultraDataColumn7,
            ultraDataColumn8,
            ultraDataColumn9,
            ultraDataColumn10,
            ultraDataColumn11,
            ultraDataColumn12,
            ultraDataColumn13,
            ultraDataColumn14,
            ultraDataColumn15,
            ultraDataColumn16,
            ultraDataColumn17,
            ultraDataColumn18,
            ultraDataColumn19,
            ultraDataColumn20,
            ultraDataColumn21,
            ultraDataColumn22,
            ultraDataColumn23,
            ultraDataColumn24});
            this.ultraDataSource1.Band.Key = "ZVInfo";
            // 
            // UDSEPAJournal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.gridZV);
            this.Name = "UDSEPAJournal";
            this.Size = new System.Drawing.Size(804, 391);
            ((System.ComponentModel.ISupportInitialize)(this.gridZV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zVInfoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDataSource1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
