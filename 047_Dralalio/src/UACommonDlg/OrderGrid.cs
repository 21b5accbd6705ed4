/*
 * Wraps an Infragistics UltraGrid that lists goods-receipt rows and turns grid actions into events
 * for the hosting view. LoadData stores the row array and binds it; binding raises
 * InitializeLayout, which sets captions, formats, column order, a filter row and a descending sort
 * on LINK_STATE, and InitializeRow then draws a status icon per row. A user-specific layout is
 * saved through an IUserConfigProvider whenever a column moves and is loaded again on Load and
 * after each bind, with PrepareNewColumns reapplied on top. The context menu shows split items
 * only when the control sits in a BuWkViewAll and correction items only in a BuWkViewDoc. Each
 * menu action opens a dialog or asks for confirmation, then raises an event so the host reloads;
 * the control never reloads its own data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Dralalio.UACommonUD.Properties;
using UAManagement;
using UAManagement.Interfaces;
using UAManagement.Wawi;

namespace Dralalio.UACommonDlg
{
    public partial class OrderGrid : UserControl
    {
        /// <summary>
        /// Raised on user selection changes and row double-clicks, carrying the selected rows or
        /// null when none are selected; suppressed while SelectRow changes the selection in code.
        /// </summary>
        public event EventHandler<SelectedBuWkModelChangedEventArgs>    SelectionChanged;
        public event EventHandler<EventArgs>                            EntrySplitted;
        public event EventHandler<EventArgs>                            SplitResetted;
        public event EventHandler<EventArgs>                            ValueCorrected;
        /// <summary>
        /// Carries only the correction type (PRICE or AMOUNT); the subscriber clears the values,
        /// this control does not.
        /// </summary>
        public event EventHandler<ResetCorrectionEventArgs>             ResetCorrection;
        /// <summary>
        /// Carries the LIEF_HEFT_ID of the first selected row; raised only when a handler is
        /// attached and a row is selected.
        /// </summary>
        public event EventHandler<ArchivSearchEventArgs>                ArchivView;

        private string                                              _sLayoutFile = string.Empty;
        /// <summary>
        /// Stays null until SetConfigProvider is called; while null, layouts are neither saved nor
        /// loaded.
        /// </summary>
        private IUserConfigProvider                                 _componentConfig = null;
        /// <summary>
        /// Set only for the duration of SelectRow so that selecting rows from code does not echo
        /// back as a SelectionChanged event.
        /// </summary>
        private bool _SuspendSelectionChangeEvent = false;

        /// <summary>
        /// The array last passed to LoadData; the same objects are bound to the grid, so LINK_STATE
        /// changes written here appear in the rows after a refresh.
        /// </summary>
        private SysExtWeInfo[]                                      _Data;

        /// <summary>
        /// Exposes the inner grid so hosts can work with rows or layout directly.
        /// </summary>
        public UltraGrid Grid
        {
            get { return _orderGrid; }
        }

        /// <summary>
        /// Handlers for double-click and column moves are attached here instead of in the designer
        /// code; the empty bind in InitializeGridHeader gives the band a schema before any real
        /// data arrives.
        /// </summary>
        public OrderGrid()
        {
            InitializeComponent();

            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            InitializeGridHeader();
            _orderGrid.DoubleClickRow += new DoubleClickRowEventHandler(_orderGrid_DoubleClickRow);
            _orderGrid.AfterColPosChanged += new AfterColPosChangedEventHandler(Grid_AfterColPosChanged);
            this.Load += OrderGrid_Load;
        }

        /// <summary>
        /// Layout restoring only happens at load if SetConfigProvider was called before the control
        /// is loaded; otherwise the first restore happens on the next BindSource.
        /// </summary>
        private void OrderGrid_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                LoadLayout(_orderGrid);
            }
        }

        /// <summary>
        /// Persists the complete display layout after each column move, so the user's column order
        /// survives restarts; nothing happens without a provider.
        /// </summary>
        private void Grid_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
        {
            if (_componentConfig == null)
                return;

            using (MemoryStream ms = new MemoryStream())
            {
                // PropertyCategories.All stores more than column positions, so a later load also
                // restores the other layout settings captured here.
                _orderGrid.DisplayLayout.Save(ms, PropertyCategories.All);
                // save the changes to our persistence mechanism.
                _componentConfig.Save(ms);
            }
        }

        /// <summary>
        /// Has to be called before Load or LoadData for the stored layout to be applied at those
        /// points.
        /// </summary>
        public void SetConfigProvider(IUserConfigProvider componentConfig)
        {
            _componentConfig = componentConfig;
        }

        /// <summary>
        /// Always returns true; success or failure shows only through the side effects. A missing
        /// provider or an empty stored layout leaves the current layout untouched.
        /// </summary>
        bool LoadLayout(UltraGrid grid)
        {
            try
            {
                if (_componentConfig == null)
                    return true;

                byte[] layout = _componentConfig.Load();

                // A zero-length result means nothing was saved yet, so the layout built by
                // InitializeLayout stays in place.
                if (layout.Length > 0)
                {
                    using (MemoryStream ms = new MemoryStream(layout))
                        grid.DisplayLayout.Load(ms, PropertyCategories.All);

                    // Reapplied after loading so captions, formats and hidden flags from
                    // PrepareNewColumns win over whatever the stored layout contained.
                    PrepareNewColumns();
                }
            }
            catch (Exception)
            {
                // Any failure while loading or while reapplying the column setup drops the stored
                // layout, so the next start begins from the built-in layout instead of failing
                // again.
                _componentConfig.Delete();
            }
            return true;
        }

        /// <summary>
        /// A double-click reports the current selection the same way a selection change does.
        /// </summary>
        private void _orderGrid_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
        {
            OnSelectRow();
        }

        /// <summary>
        /// Binding an empty array makes the grid build its columns from the BuWkInfo type before
        /// LoadData is called.
        /// </summary>
        private void InitializeGridHeader()
        {
            _orderGrid.DataSource = new BuWkInfo[] { };
        }

        /// <summary>
        /// Replaces the whole data set; selection and check marks of the previous rows are not
        /// carried over.
        /// </summary>
        public void LoadData(BuWkInfo[] data)
        {
            this._Data = data;
            BindSource();
        }

        /// <summary>
        /// The order matters: setting DataSource raises InitializeLayout, PrepareNewColumns then
        /// fixes captions and visibility, and LoadLayout finally lays the saved user layout over it
        /// and reapplies PrepareNewColumns. Skipped in the designer.
        /// </summary>
        void BindSource()
        {
            if (DesignMode == false)
            {
                _orderGrid.DataSource = _Data;
                PrepareNewColumns();
                LoadLayout(_orderGrid);
            }
        }

        /// <summary>
        /// Independent of the grid's state; it only hands the document id to a new Archive built
        /// from the given user context.
        /// </summary>
        internal void ShowArchivView(Context.CUserContext userContext, string sDocId)
        {
            Dralalio.Common.Archive archive = new Common.Archive(userContext);
            archive.EditStaplingWithHVExtern(sDocId);
        }

        /// <summary>
        /// Looks up every column by key, so each key used here, including the KORREKTUR_* columns
        /// and RECH_HEFT_ID that the designer band does not declare, has to exist in the bound data
        /// type. It is called from InitializeLayout, BindSource and LoadLayout, so it must stay
        /// repeatable without side effects beyond setting properties.
        /// </summary>
        private void PrepareNewColumns()
        {
            _orderGrid.DisplayLayout.Bands[0].Columns["EINLESE_DATUM"].Format = "dd/MM/yyyy";
            _orderGrid.DisplayLayout.Bands[0].Columns["EINLESE_DATUM"].AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            _orderGrid.DisplayLayout.Bands[0].Columns["EXT_WE_ID"].Hidden = true;
            _orderGrid.DisplayLayout.Bands[0].Columns["EINLESE_DATUM"].Header.Caption = "Einlesedatum";
            _orderGrid.DisplayLayout.Bands[0].Columns["EINLESER"].Header.Caption = "Einleser";
            _orderGrid.DisplayLayout.Bands[0].Columns["QUELLE"].Header.Caption = "Dateiname";
            _orderGrid.DisplayLayout.Bands[0].Columns["INT_ARTIKEL_NR"].Header.Caption = "Art.-Nr. intern";
            _orderGrid.DisplayLayout.Bands[0].Columns["INT_ARTIKEL_BEZ"].Header.Caption = "Art.-Bez. intern";
            _orderGrid.DisplayLayout.Bands[0].Columns["MENGE"].Header.Caption = "Menge";
            _orderGrid.DisplayLayout.Bands[0].Columns["NETTO_PREIS"].Header.Caption = "Preis Netto";
            _orderGrid.DisplayLayout.Bands[0].Columns["BRUTTO_PREIS"].Header.Caption = "Preis Brutto";
            // "0.00" always shows two decimals, for example a value of 12.5 is displayed as 12.50
            // and 3.456 as 3.46.
            _orderGrid.DisplayLayout.Bands[0].Columns["NETTO_PREIS"].Format = "0.00";
            _orderGrid.DisplayLayout.Bands[0].Columns["BRUTTO_PREIS"].Format = "0.00";
            _orderGrid.DisplayLayout.Bands[0].Columns["MWST"].Header.Caption = "MWST";
            _orderGrid.DisplayLayout.Bands[0].Columns["MWST"].Format = "0.0";
            _orderGrid.DisplayLayout.Bands[0].Columns["EAN"].Header.Caption = "EAN";
            _orderGrid.DisplayLayout.Bands[0].Columns["PZN"].Header.Caption = "PZN";
            _orderGrid.DisplayLayout.Bands[0].Columns["EXT_ARTIKEL_NR"].Header.Caption = "Art.-Nr. extern";
            _orderGrid.DisplayLayout.Bands[0].Columns["EXT_ARTIKEL_BEZ"].Header.Caption = "Art.-Bez. extern";
            _orderGrid.DisplayLayout.Bands[0].Columns["IDENT1"].Hidden = true;
            _orderGrid.DisplayLayout.Bands[0].Columns["IDENT2"].Hidden = true;
            _orderGrid.DisplayLayout.Bands[0].Columns["IDENT3"].Hidden = true;
            _orderGrid.DisplayLayout.Bands[0].Columns["IDENT4"].Hidden = true;
            _orderGrid.DisplayLayout.Bands[0].Columns["IDENT5"].Hidden = true;
            _orderGrid.DisplayLayout.Bands[0].Columns["IDENT6"].Hidden = true;
            _orderGrid.DisplayLayout.Bands[0].Columns["IDENT7"].Hidden = true;
            _orderGrid.DisplayLayout.Bands[0].Columns["IDENT8"].Hidden = true;
            _orderGrid.DisplayLayout.Bands[0].Columns["IDENT9"].Hidden = true;

            // Kept visible because InitializeRow draws a delivery-note icon in this cell; its text
            // is made transparent there.
            _orderGrid.DisplayLayout.Bands[0].Columns["LIEF_HEFT_ID"].Hidden = false;
            _orderGrid.DisplayLayout.Bands[0].Columns["LIEF_HEFT_ID"].Header.Caption = "Archiv";

            _orderGrid.DisplayLayout.Bands[0].Columns["PARENT_UID"].Hidden = true;
            _orderGrid.DisplayLayout.Bands[0].Columns["BESTELL_DATUM"].Header.Caption = "Bestelldatum";
            _orderGrid.DisplayLayout.Bands[0].Columns["BESTELLER"].Header.Caption = "Besteller";
            _orderGrid.DisplayLayout.Bands[0].Columns["ORIGIN"].Header.Caption = "Volltext";
            _orderGrid.DisplayLayout.Bands[0].Columns["ORIGIN"].Hidden = true;
            _orderGrid.DisplayLayout.Bands[0].Columns["ID_CSV2ORDER"].Hidden = true;
            _orderGrid.DisplayLayout.Bands[0].Columns["MENGE_ART"].Header.Caption = "Einheit";

            _orderGrid.DisplayLayout.Bands[0].Columns["INT_LIEFERANT"].Header.Caption = "interne Lief.-Nr.";
            _orderGrid.DisplayLayout.Bands[0].Columns["EXT_LIEFERANT"].Header.Caption = "externe Lief.-Nr.";
            _orderGrid.DisplayLayout.Bands[0].Columns["PROCESSED_BY_WFSERVER"].Hidden = true;

            _orderGrid.DisplayLayout.Bands[0].Columns["MANDNR"].Header.Caption = "Mand.-NR.";
            _orderGrid.DisplayLayout.Bands[0].Columns["MANDNR"].Hidden = true;

            _orderGrid.DisplayLayout.Bands[0].Columns["FIBU"].Header.Caption = "FIBU";
            _orderGrid.DisplayLayout.Bands[0].Columns["BETRIEBNR"].Header.Caption = "Betrieb-Nr.";
            _orderGrid.DisplayLayout.Bands[0].Columns["KANZLEI"].Header.Caption = "Kanzlei";
            _orderGrid.DisplayLayout.Bands[0].Columns["FIBU"].Hidden = true;
            _orderGrid.DisplayLayout.Bands[0].Columns["BETRIEBNR"].Hidden = true;
            _orderGrid.DisplayLayout.Bands[0].Columns["KANZLEI"].Hidden = true;

            _orderGrid.DisplayLayout.Bands[0].Columns["WE_DATUM"].Header.Caption = "Datum Wareneingang";
            _orderGrid.DisplayLayout.Bands[0].Columns["WE_DATUM"].Format = "dd/MM/yyyy";

            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_NETTO_PREIS"].Header.Caption = "Korrektur Preis Netto";

            // With Nullable.Nothing and no NullText, clearing the cell stores null and an empty
            // cell shows no placeholder text.
            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_NETTO_PREIS"].Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_NETTO_PREIS"].NullText = null;

            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_BRUTTO_PREIS"].Header.Caption = "Korrektur Preis Brutto";
            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_MWST"].Header.Caption = "Korrektur Mwst";

            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_NETTO_PREIS"].Format = "0.00";
            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_BRUTTO_PREIS"].Format = "0.00";
            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_MWST"].Format = "0.0";

            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_MENGE"].Header.Caption = "Korrektur Menge";
            _orderGrid.DisplayLayout.Bands[0].Columns["PREIS_KORREKTUR_GRUND"].Header.Caption = "Preis Korrektur Grund";
            _orderGrid.DisplayLayout.Bands[0].Columns["MENGE_KORREKTUR_GRUND"].Header.Caption = "Menge Korrektur Grund";
            _orderGrid.DisplayLayout.Bands[0].Columns["PREIS_KORREKTUR_TEXT"].Header.Caption = "Preis Korrektur Anmerkung";
            _orderGrid.DisplayLayout.Bands[0].Columns["MENGE_KORREKTUR_TEXT"].Header.Caption = "Menge Korrektur Anmerkung";

            // The calculated columns take their values from the designer formulas [MWST] * 100 and
            // [KORREKTUR_MWST] * 100, so a stored rate of 0.19 shows here as 19.0.
            _orderGrid.DisplayLayout.Bands[0].Columns["CalcMWST"].Format = "0.0";
            _orderGrid.DisplayLayout.Bands[0].Columns["CalcMWSTCorrect"].Format = "0.0";
            _orderGrid.DisplayLayout.Bands[0].Columns["CalcMWST"].Header.Caption = "MwSt";
            _orderGrid.DisplayLayout.Bands[0].Columns["CalcMWSTCorrect"].Header.Caption = "Korrektur MwSt";

            _orderGrid.DisplayLayout.Bands[0].Columns["MENGE_KORREKTUR_TYPE"].Hidden = true;
            _orderGrid.DisplayLayout.Bands[0].Columns["PREIS_KORREKTUR_TYPE"].Hidden = true;

            _orderGrid.DisplayLayout.Bands[0].Columns["RECH_HEFT_ID"].Hidden = true;
            _orderGrid.DisplayLayout.Bands[0].Columns["DELETE_FLAG"].Hidden = true;
            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_BRUTTO_PREIS_GESAMT"].Header.Caption = "Korrektur Gesamt-Preis Brutto";
            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_NETTO_PREIS_GESAMT"].Header.Caption = "Korrektur Gesamt-Preis Netto";
            _orderGrid.DisplayLayout.Bands[0].Columns["NETTO_PREIS_GESAMT"].Header.Caption = "Gesamt-Preis Netto";
            _orderGrid.DisplayLayout.Bands[0].Columns["BRUTTO_PREIS_GESAMT"].Header.Caption = "Gesamt-Preis Brutto";

            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_BRUTTO_PREIS_GESAMT"].Format = "0.00";
            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_NETTO_PREIS_GESAMT"].Format = "0.00";
            _orderGrid.DisplayLayout.Bands[0].Columns["NETTO_PREIS_GESAMT"].Format = "0.00";
            _orderGrid.DisplayLayout.Bands[0].Columns["BRUTTO_PREIS_GESAMT"].Format = "0.00";

            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_MENGE_ART"].Header.Caption = "Korrektur Einheit";
            _orderGrid.DisplayLayout.Bands[0].Columns["WE_SCHEIN_NR"].Header.Caption = "Lieferscheinnummer";

            // The raw rate columns are hidden because CalcMWST and CalcMWSTCorrect show the same
            // rate as a percentage.
            _orderGrid.DisplayLayout.Bands[0].Columns["MWST"].Hidden = true;
            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_MWST"].Hidden = true;
            _orderGrid.DisplayLayout.Bands[0].Columns["KONTENVORSCHLAG"].Header.Caption = "Kontenvorschlag";
        }

        /// <summary>
        /// Walks all grid rows and returns those whose unbound "UnboundChecked" cell is true;
        /// returns an empty array, not null, when nothing is checked.
        /// </summary>
        public BuWkInfo[] GetCheckedRows()
        {
            List<BuWkInfo> list = new List<BuWkInfo>();

            for (int i = 0; i < _orderGrid.Rows.Count; i++)
            {
                if ((bool)_orderGrid.Rows[i].Cells["UnboundChecked"].Value)
                    list.Add((BuWkInfo)_orderGrid.Rows[i].ListObject);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Unlike GetCheckedRows this returns null, not an empty array, when no row is selected,
        /// and callers such as OnSelectRow pass that null on. Rows come back in
        /// selection-collection order.
        /// </summary>
        public BuWkInfo[] GetSelectedRows()
        {
            if (_orderGrid.Selected.Rows.Count < 1)
                return null;

            List<BuWkInfo> list = new List<BuWkInfo>();
            for (int i = 0; i < _orderGrid.Selected.Rows.Count; i++)
                list.Add((BuWkInfo)_orderGrid.Selected.Rows[i].ListObject);

            return list.ToArray();
        }

        /// <summary>
        /// Requires that LoadData was called, since it reads _Data directly. For each loaded row
        /// every linked model is compared by EXT_WE_ID, so if two linked models share an id the
        /// later one's LINK_STATE wins.
        /// </summary>
        public void SelectRowsForDocLink(BuWkInfo[] linkedModels)
        {
            //Zustand im Datensatz setzen
            for (int i = 0; i < _Data.Length; i++)
            {
                for (int j = 0; j < linkedModels.Length; j++)
                {
                    // Only LINK_STATE is copied; rows without a matching linked model keep their
                    // previous state.
                    if (_Data[i].EXT_WE_ID == linkedModels[j].EXT_WE_ID)
                        (_Data[i] as BuWkInfo).LINK_STATE = linkedModels[j].LINK_STATE;
                }
            }

            // Sorting descending on LINK_STATE moves the rows with higher link states to the top
            // after linking.
            _orderGrid.DisplayLayout.Bands[0].Columns["LINK_STATE"].SortIndicator = SortIndicator.Descending;
            _orderGrid.DisplayLayout.Bands[0].SortedColumns.Add("LINK_STATE", true, false);
            // FireInitializeRow reruns _orderGrid_InitializeRow on every row so the status icons
            // match the new LINK_STATE values.
            _orderGrid.Rows.Refresh(RefreshRow.FireInitializeRow);
        }

        /// <summary>
        /// Runs when a data source is bound. Positions set here are the defaults; a stored user
        /// layout loaded afterwards by LoadLayout can override them.
        /// </summary>
        private void _orderGrid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            PrepareNewColumns();

            // Status icon first, then the delivery-note icon and delivery-note number, so the
            // identifying columns stay at the left edge.
            _orderGrid.DisplayLayout.Bands[0].Columns["LINK_STATE"].Header.VisiblePosition = 0;
            _orderGrid.DisplayLayout.Bands[0].Columns["LIEF_HEFT_ID"].Header.VisiblePosition = 1;
            _orderGrid.DisplayLayout.Bands[0].Columns["WE_SCHEIN_NR"].Header.VisiblePosition = 2;
            _orderGrid.DisplayLayout.Bands[0].Columns["BESTELL_DATUM"].Header.VisiblePosition = 3;
            _orderGrid.DisplayLayout.Bands[0].Columns["WE_DATUM"].Header.VisiblePosition = 4;
            _orderGrid.DisplayLayout.Bands[0].Columns["EXT_ARTIKEL_NR"].Header.VisiblePosition = 5;
            _orderGrid.DisplayLayout.Bands[0].Columns["EXT_ARTIKEL_BEZ"].Header.VisiblePosition = 6;
            _orderGrid.DisplayLayout.Bands[0].Columns["MENGE"].Header.VisiblePosition = 7;
            _orderGrid.DisplayLayout.Bands[0].Columns["MENGE_ART"].Header.VisiblePosition = 8;
            _orderGrid.DisplayLayout.Bands[0].Columns["NETTO_PREIS"].Header.VisiblePosition = 9;
            _orderGrid.DisplayLayout.Bands[0].Columns["MWST"].Header.VisiblePosition = 10;
            _orderGrid.DisplayLayout.Bands[0].Columns["CalcMWST"].Header.VisiblePosition = 11;
            _orderGrid.DisplayLayout.Bands[0].Columns["BRUTTO_PREIS"].Header.VisiblePosition = 12;
            _orderGrid.DisplayLayout.Bands[0].Columns["NETTO_PREIS_GESAMT"].Header.VisiblePosition = 13;
            _orderGrid.DisplayLayout.Bands[0].Columns["BRUTTO_PREIS_GESAMT"].Header.VisiblePosition = 14;
            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_MENGE"].Header.VisiblePosition = 15;
            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_MENGE_ART"].Header.VisiblePosition = 16;
            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_NETTO_PREIS"].Header.VisiblePosition = 17;
            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_BRUTTO_PREIS"].Header.VisiblePosition = 18;
            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_MWST"].Header.VisiblePosition = 19;
            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_NETTO_PREIS_GESAMT"].Header.VisiblePosition = 20;
            _orderGrid.DisplayLayout.Bands[0].Columns["KORREKTUR_BRUTTO_PREIS_GESAMT"].Header.VisiblePosition = 21;
            _orderGrid.DisplayLayout.Bands[0].Columns["CalcMWSTCorrect"].Header.VisiblePosition = 22;
            _orderGrid.DisplayLayout.Bands[0].Columns["INT_ARTIKEL_NR"].Header.VisiblePosition = 23;
            _orderGrid.DisplayLayout.Bands[0].Columns["INT_ARTIKEL_BEZ"].Header.VisiblePosition = 24;
            _orderGrid.DisplayLayout.Bands[0].Columns["MENGE_KORREKTUR_GRUND"].Header.VisiblePosition = 25;
            _orderGrid.DisplayLayout.Bands[0].Columns["MENGE_KORREKTUR_TEXT"].Header.VisiblePosition = 26;
            _orderGrid.DisplayLayout.Bands[0].Columns["PREIS_KORREKTUR_GRUND"].Header.VisiblePosition = 27;
            _orderGrid.DisplayLayout.Bands[0].Columns["PREIS_KORREKTUR_TEXT"].Header.VisiblePosition = 28;
            _orderGrid.DisplayLayout.Bands[0].Columns["INT_LIEFERANT"].Header.VisiblePosition = 29;
            _orderGrid.DisplayLayout.Bands[0].Columns["EXT_LIEFERANT"].Header.VisiblePosition = 30;
            _orderGrid.DisplayLayout.Bands[0].Columns["EAN"].Header.VisiblePosition = 31;
            _orderGrid.DisplayLayout.Bands[0].Columns["PZN"].Header.VisiblePosition = 32;

            _orderGrid.DisplayLayout.Bands[0].Columns["EINLESER"].Header.VisiblePosition = 33;
            _orderGrid.DisplayLayout.Bands[0].Columns["EINLESE_DATUM"].Header.VisiblePosition = 34;
            _orderGrid.DisplayLayout.Bands[0].Columns["QUELLE"].Header.VisiblePosition = 35;
            _orderGrid.DisplayLayout.Bands[0].Columns["BESTELLER"].Header.VisiblePosition = 36;
            _orderGrid.DisplayLayout.Bands[0].Columns["ORIGIN"].Header.VisiblePosition = 37;
            _orderGrid.DisplayLayout.Bands[0].Columns["PROCESSED_BY_WFSERVER"].Header.VisiblePosition = 38;

            _orderGrid.DisplayLayout.Bands[0].Columns["MANDNR"].Header.VisiblePosition = 39;
            _orderGrid.DisplayLayout.Bands[0].Columns["FIBU"].Header.VisiblePosition = 40;
            _orderGrid.DisplayLayout.Bands[0].Columns["BETRIEBNR"].Header.VisiblePosition = 41;
            _orderGrid.DisplayLayout.Bands[0].Columns["KANZLEI"].Header.VisiblePosition = 42;

            _orderGrid.DisplayLayout.Bands[0].Columns["DELETE_FLAG"].Header.VisiblePosition = 43;
            _orderGrid.DisplayLayout.Bands[0].Columns["KONTENVORSCHLAG"].Header.VisiblePosition = 44;

            // Turns on the filter row for the whole layout, although the designer settings had row
            // filtering disabled.
            _orderGrid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.True;
            _orderGrid.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
            // Applies the same default sort on LINK_STATE that SelectRowsForDocLink uses.
            _orderGrid.DisplayLayout.Bands[0].Columns["LINK_STATE"].SortIndicator = SortIndicator.Descending;
            _orderGrid.DisplayLayout.Bands[0].SortedColumns.Add("LINK_STATE", true, false);
            _orderGrid.DisplayLayout.Bands[0].SortedColumns.Add("LINK_STATE", true, false);
        }

        private void _orderGrid_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
        {
            OnSelectRow();
        }

        /// <summary>
        /// Common path for double-click and selection change; does nothing while SelectRow is
        /// selecting rows in code.
        /// </summary>
        private void OnSelectRow()
        {
            if (_SuspendSelectionChangeEvent)
                return;

            // May be null when the selection was cleared; the event is raised with that null.
            var selectedRows = GetSelectedRows();

            var eventArgs = new SelectedBuWkModelChangedEventArgs(selectedRows);
            if (this.SelectionChanged != null)
                SelectionChanged(this, eventArgs);
        }

        /// <summary>
        /// Draws the cell images for each row: LINK_STATE gets a status icon with tooltip, and
        /// LIEF_HEFT_ID gets a delivery-note icon when a number is present. Runs on bind and again
        /// on every refresh with FireInitializeRow.
        /// </summary>
        private void _orderGrid_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
        {
            Bitmap img = null;
            string sToolTip = "";

            // A LINK_STATE value not listed below leaves img null, so the status cell gets no icon
            // and keeps showing its number.
            switch ((e.Row.ListObject as BuWkInfo).LINK_STATE)
            {
                case BuWk.LINK_TYPE.OPEN://nicht zugeordnet
                    img = Properties.Resources.StausRot2;
                    sToolTip = "Offen";
                    break;

                case BuWk.LINK_TYPE.CORRECT_WITH_HIGH_SECURITY://nr. und preis sind gleich
                    img = Properties.Resources.StatusBlau3;
                    sToolTip = "Übereinstimmungen gefunden (Sicher)";
                    break;

                case BuWk.LINK_TYPE.CORRECT_WITH_LOWSECURITY://nr ist gleich, preis differiert
                    img = Resources.StatusGelb2;
                    sToolTip = "Übereinstimmungen gefunden (Unsicher)";
                    break;

                // ORDERED and MANUAL deliberately share the green icon and the "Zugeordnet"
                // tooltip.
                case BuWk.LINK_TYPE.ORDERED://nr und preis sind gleich + Mapping-Eintrag
                case BuWk.LINK_TYPE.MANUAL://manuell zugeordnet
                    sToolTip = "Zugeordnet";
                    img = Properties.Resources.StatusGruen3;
                    break;
            }

            UltraGridCell cell;
            if (img != null)
            {
                cell = e.Row.Cells["LINK_STATE"];
                // A transparent fore color hides the numeric LINK_STATE, and setting the selected,
                // active and button appearances as well keeps the icon visible when the row is
                // selected or active.
                cell.Appearance.ForeColor = Color.Transparent;
                cell.SelectedAppearance.ForeColor = Color.Transparent;
                cell.ActiveAppearance.ForeColor = Color.Transparent;
                cell.ButtonAppearance.ForeColor = Color.Transparent;

                cell.ToolTipText = sToolTip;
                cell.Appearance.Image = img;
                cell.SelectedAppearance.Image = img;
                cell.ActiveAppearance.Image = img;
                cell.ButtonAppearance.Image = img;
            }

            // Reset so the delivery-note cell does not inherit the status icon or tooltip.
            img = null;
            sToolTip = "";

            // Whitespace counts as a value here, while the context menu uses IsNullOrWhiteSpace
            // for the same field, so a row holding only spaces gets the icon but the archive menu
            // item stays disabled.
            if (!string.IsNullOrEmpty((e.Row.ListObject as BuWkInfo).LIEF_HEFT_ID))//LIEF_HEFT_ID enthält den Wert Lieferheftnummer
                img = Properties.Resources.ARC_Liefschein_2;

            cell = e.Row.Cells["LIEF_HEFT_ID"];

            if (img != null)
            {
                cell.Appearance.Image = img;
                cell.SelectedAppearance.Image = img;
                cell.ActiveAppearance.Image = img;
                cell.ButtonAppearance.Image = img;
            }

            // Done regardless of the icon, so the delivery-note number text is never visible in
            // the grid and the tooltip is always empty.
            cell.Appearance.ForeColor = Color.Transparent;
            cell.SelectedAppearance.ForeColor = Color.Transparent;
            cell.ActiveAppearance.ForeColor = Color.Transparent;
            cell.ButtonAppearance.ForeColor = Color.Transparent;

            cell.ToolTipText = sToolTip;
        }

        /// <summary>
        /// Replaces the selection with the rows whose EXT_WE_ID text equals one of the given UIDs;
        /// ids not found in the grid are skipped silently.
        /// </summary>
        internal void SelectRow(string[] wkUIDs)
        {
            // Each Selected.Rows change would otherwise raise AfterSelectChange and send
            // SelectionChanged back to the caller.
            _SuspendSelectionChangeEvent = true;
            _orderGrid.Selected.Rows.Clear();
            foreach (var sWkUID in wkUIDs)
            {
                // Compares the cell value as a string, so the UIDs must be passed in the same
                // textual form that ToString produces.
                var selectRow = _orderGrid.Rows.FirstOrDefault(r => r.Cells["EXT_WE_ID"].Value.ToString() == sWkUID);
                if (selectRow != null)
                    _orderGrid.Selected.Rows.Add(selectRow);
            }
            _SuspendSelectionChangeEvent = false;
        }

        /// <summary>
        /// Sets visibility and enablement of the menu items each time the menu opens, based on the
        /// number of selected rows, the first selected row and the type of the hosting view.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // The empty instance stands in when nothing is selected, so the split checks below
            // read blank fields instead of failing.
            SysExtWeInfo extWeInfo = new SysExtWeInfo();
            if (_orderGrid.Selected.Rows.Count > 0)
            {
                extWeInfo = ((UAManagement.Wawi.SysExtWeInfo)_orderGrid.Selected.Rows[0].ListObject);
                if (string.IsNullOrWhiteSpace(extWeInfo.LIEF_HEFT_ID))
                {
                    tsmi_ShowArchivView.Enabled = false;
                }
                else
                    tsmi_ShowArchivView.Enabled = true;
            }
            else
            {
                tsmi_ShowArchivView.Enabled = false;
            }


            // The grid's parent is this control, so this tests the type of the view that hosts
            // OrderGrid; an exact type comparison, so derived view types do not match.
            if (_orderGrid.Parent.Parent.GetType() == typeof(BuWkViewAll))
            {
                wareneingangAufteilenToolStripMenuItem.Visible = true;
                aufteilungAufhebenToolStripMenuItem.Visible = true;

                // Splitting works on one row only; with zero or several rows selected the archive
                // view is also switched off in this host.
                if (_orderGrid.Selected.Rows.Count != 1)
                {
                    wareneingangAufteilenToolStripMenuItem.Enabled = false;
                    aufteilungAufhebenToolStripMenuItem.Enabled = false;
                    tsmi_ShowArchivView.Enabled = false;
                }
                else
                {
                    wareneingangAufteilenToolStripMenuItem.Enabled = true;

                    // Undoing a split is possible only for a row that has a non-blank PARENT_UID
                    // and a false DELETE_FLAG; for example a row with a PARENT_UID and DELETE_FLAG
                    // true keeps the item disabled.
                    if ((!(!string.IsNullOrEmpty(extWeInfo.PARENT_UID) &&
                        !string.IsNullOrWhiteSpace(extWeInfo.PARENT_UID)) ||
                        Convert.ToBoolean(extWeInfo.DELETE_FLAG) == true))
                    {
                        aufteilungAufhebenToolStripMenuItem.Enabled = false;
                    }
                    else
                    {
                        aufteilungAufhebenToolStripMenuItem.Enabled = true;
                    }
                }
            }
            else
            {
                wareneingangAufteilenToolStripMenuItem.Visible = false;
                aufteilungAufhebenToolStripMenuItem.Visible = false;
            }

            // Correction items exist only in the document view; in any other host they are hidden.
            if (_orderGrid.Parent.Parent.GetType() == typeof(BuWkViewDoc))
            {
                abweichungMengeToolStripMenuItem.Visible = true;
                abweichungPreisToolStripMenuItem.Visible = true;
                korrekturPreiseZurücksetzenToolStripMenuItem.Visible = true;
                korrekturMengenZurücksetzenToolStripMenuItem.Visible = true;

                if (_orderGrid.Selected.Rows.Count != 1)
                {
                    abweichungMengeToolStripMenuItem.Enabled = false;
                    abweichungPreisToolStripMenuItem.Enabled = false;
                    korrekturPreiseZurücksetzenToolStripMenuItem.Enabled = false;
                    korrekturMengenZurücksetzenToolStripMenuItem.Enabled = false;
                }
                else
                {
                    abweichungMengeToolStripMenuItem.Enabled = true;
                    abweichungPreisToolStripMenuItem.Enabled = true;
                    korrekturPreiseZurücksetzenToolStripMenuItem.Enabled = true;
                    korrekturMengenZurücksetzenToolStripMenuItem.Enabled = true;
                }

                // Net effect of this and the next check: the two reset items are enabled for one
                // or more selected rows, the deviation items only for exactly one. With three rows
                // selected, Abweichung Menge and Abweichung Preis are disabled but both reset
                // items are enabled.
                if (_orderGrid.Selected.Rows.Count < 1)
                {
                    korrekturPreiseZurücksetzenToolStripMenuItem.Enabled = false;
                    korrekturMengenZurücksetzenToolStripMenuItem.Enabled = false;
                }

                if (_orderGrid.Selected.Rows.Count > 1)
                {
                    korrekturPreiseZurücksetzenToolStripMenuItem.Enabled = true;
                    korrekturMengenZurücksetzenToolStripMenuItem.Enabled = true;
                }
            }
            else
            {
                abweichungMengeToolStripMenuItem.Visible = false;
                abweichungPreisToolStripMenuItem.Visible = false;
                korrekturPreiseZurücksetzenToolStripMenuItem.Visible = false;
                korrekturMengenZurücksetzenToolStripMenuItem.Visible = false;
            }
        }

        /// <summary>
        /// Uses the first selected row; the menu enables this item only when exactly one row is
        /// selected. The host is told to reload only when the dialog returns OK.
        /// </summary>
        private void wareneingangAufteilenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Dralalio.Wawi.CSV2Order.SysOrderSplitForm splitFrm = new Dralalio.Wawi.CSV2Order.SysOrderSplitForm(_orderGrid.Selected.Rows[0].ListObject as BuWkInfo);
            if (splitFrm.ShowDialog() == DialogResult.OK)
            {
                ReloadAfterSplit();
            }
        }

        /// <summary>
        /// Only raises EntrySplitted; the reload itself is the subscriber's job.
        /// </summary>
        private void ReloadAfterSplit()
        {
            if (EntrySplitted != null)
                EntrySplitted(this, new EventArgs());
        }

        /// <summary>
        /// Undoes a split of the first selected row after checking through a new ODBC connection
        /// that no sister entry was split again and no involved entry is linked to an invoice. On
        /// success the host is told to reload through SplitResetted.
        /// </summary>
        private void aufteilungAufhebenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<SysExtWeInfo> sisterWeList = new List<SysExtWeInfo>();
            SysExtWeInfo weInfo = (_orderGrid.Selected.Rows[0].ListObject as SysExtWeInfo);

            // A fresh connection context is built here rather than taken from the host; its
            // ConnStrUD supplies the ODBC connection string.
            CConnectionContext userContext = new CConnectionContext();
            userContext.Init(null, null);

            using (var conn = new System.Data.Odbc.OdbcConnection(userContext.ConnStrUD))
            {
                conn.Open();
                // Sister entries share the selected row's PARENT_UID; a non-empty result means at
                // least one was split again, which blocks the reset.
                sisterWeList = SysExtWe.GetSisterExtWeInfos(weInfo.PARENT_UID, weInfo.EXT_WE_ID, conn, true);

                // Nothing at all happens when the grid has no active row, even though a row is
                // selected.
                if (_orderGrid.ActiveRow != null)
                {
                    if (sisterWeList.Count > 0)
                    {
                        MessageBox.Show("Ein oder mehrere beteiligte Datensätze wurden bereits erneut aufgeteilt! \nBitte heben Sie diese Aufteilungen vorher auf!", "Aufteilung zurücksetzen",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // Activates each grid row that matches a blocking sister entry in turn, so
                        // the last matching row ends up active and points the user at it.
                        foreach (SysExtWeInfo ssWe in sisterWeList)
                        {
                            foreach (UltraGridRow gr in _orderGrid.Rows)
                            {
                                if (((SysExtWeInfo)gr.ListObject).EXT_WE_ID == ssWe.EXT_WE_ID)
                                {
                                    _orderGrid.ActiveRow = gr;
                                }
                            }
                        }
                    }
                    else
                    {
                        //checking if there's a link to a invoice
                        Boolean bIsLinkedToInvoice = SysExtWe.CheckLinkToInvoice(((BuWkViewAll)_orderGrid.Parent.Parent).SelectedDocID, conn);

                        // The invoice check uses the host's SelectedDocID; the cast to BuWkViewAll
                        // holds because this item is visible only in that host.
                        if (!bIsLinkedToInvoice)
                        {
                            // Each sister entry is checked; any one linked to an invoice or
                            // flagged as deleted blocks the reset.
                            List<SysExtWeInfo> weListInvoiceInfo = SysExtWe.GetSisterEntry(weInfo.PARENT_UID, weInfo.EXT_WE_ID, conn);
                            Boolean bCorrectLinks = false;

                            if (weListInvoiceInfo.Count > 0)
                            {
                                foreach (SysExtWeInfo we in weListInvoiceInfo)
                                {
                                    if (SysExtWe.CheckLinkToInvoice(we.EXT_WE_ID, conn) || Convert.ToBoolean(we.DELETE_FLAG) == true)
                                    {
                                        bCorrectLinks = true;
                                    }
                                }
                            }

                            // bCorrectLinks is true when some sister entry blocked the reset,
                            // which leads to the warning branch.
                            if (!bCorrectLinks)
                            {
                                // The host is notified only when ResetSplitEntry reports success
                                // through its Result; otherwise the method ends without a message.
                                if (SysExtWe.ResetSplitEntry(weInfo, conn).Result)
                                {
                                    ReloadAfterrReset();
                                }
                            }
                            else
                            {
                                MessageBox.Show("Ein oder mehrere beteiligte Datensätze wurden bereits einer Rechnung zugeordnet! \nBitte heben Sie diese Zuordnungen vorher auf!", "Aufteilung zurücksetzen",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Ein oder mehrere beteiligte Datensätze wurden bereits einer Rechnung zugeordnet! \nBitte heben Sie diese Zuordnungen vorher auf!", "Aufteilung zurücksetzen",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only raises SplitResetted; the reload itself is the subscriber's job.
        /// </summary>
        private void ReloadAfterrReset()
        {
            if (SplitResetted != null)
                SplitResetted(this, new EventArgs());
        }

        private void abweichungPreisToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Shared by the quantity and price correction handlers; raised only after their dialog
        /// returns OK.
        /// </summary>
        private void ReloadAfterCorrection()
        {
            if (ValueCorrected != null)
                ValueCorrected(this, new EventArgs());
        }

        /// <summary>
        /// Opens the correction dialog in AMOUNT mode for the first selected row; the menu enables
        /// this only for exactly one selected row.
        /// </summary>
        private void abweichungMengeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Wawi.CSV2Order.DlgCorrectWaWiValues corFrm = new Wawi.CSV2Order.DlgCorrectWaWiValues(UAManagement.Wawi.BuWk.CORRECTION_TYPE.AMOUNT, _orderGrid.Selected.Rows[0].ListObject as BuWkInfo);

            if (corFrm.ShowDialog() == DialogResult.OK)
            {
                ReloadAfterCorrection();
            }
        }

        /// <summary>
        /// Does nothing when no handler is attached, so without a subscriber confirming the dialog
        /// has no effect.
        /// </summary>
        private void StartResetCorrectionValues(BuWk.CORRECTION_TYPE UsedCorrectionType)
        {
            if (ResetCorrection != null)
            {
                ResetCorrection(this, new ResetCorrectionEventArgs(UsedCorrectionType));
            }

        }

        /// <summary>
        /// Asks for confirmation before asking the host to remove all price corrections.
        /// </summary>
        private void korrekturPreiseZurücksetzenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Sind Sie sicher, dass alle Preis-Korrekturen gelöscht werden sollen?", "Korrektur-Preise zurücksetzen", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                StartResetCorrectionValues(BuWk.CORRECTION_TYPE.PRICE);
            }
        }

        private void korrekturMengenZurücksetzenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Sind Sie sicher, dass alle Mengen-Korrekturen gelöscht werden sollen?", "Korrektur-Mengen zurücksetzen", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                StartResetCorrectionValues(BuWk.CORRECTION_TYPE.AMOUNT);
            }
        }

        /// <summary>
        /// On a right-click over a row that is not yet selected, the selection is replaced by that
        /// row, so the context menu acts on the row under the cursor; right-clicking inside an
        /// existing multi-selection keeps it.
        /// </summary>
        private void _orderGrid_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // GetContext yields null for places without a row, such as headers or the empty
                // area, and then the selection stays as it is.
                UIElement currElem = _orderGrid.DisplayLayout.UIElement.ElementFromPoint(e.Location);
                UltraGridRow row = currElem.GetContext(typeof(UltraGridRow)) as UltraGridRow;

                if (row != null)
                {
                    if (_orderGrid.Selected.Rows.Contains(row) == false)
                    {
                        _orderGrid.Selected.Rows.Clear();
                        row.Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Raises ArchivView for the first selected row; the menu enables this only when that row
        /// has a non-blank LIEF_HEFT_ID.
        /// </summary>
        private void tsmi_ShowArchivView_Click(object sender, EventArgs e)
        {
            if (ArchivView != null)
            {
                if (_orderGrid.Selected.Rows.Count > 0)
                {
                    BuWkInfo row = _orderGrid.Selected.Rows[0].ListObject as BuWkInfo;

                    ArchivView(this, new ArchivSearchEventArgs(row.LIEF_HEFT_ID));
                }
            }
        }

        /// <summary>
        /// Opens the price correction dialog in net mode for the first selected row with a new
        /// system context; OK leads to ValueCorrected.
        /// </summary>
        private void nettoPreisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Context.CSystemContext userContext = new Context.CSystemContext();
            Wawi.CSV2Order.DlgCorrectPriceValues corFrm = new Wawi.CSV2Order.DlgCorrectPriceValues(UAManagement.Wawi.BuWk.CORRECTION_TYPE.PRICE, _orderGrid.Selected.Rows[0].ListObject as BuWkInfo, userContext, "Netto");

            if (corFrm.ShowDialog() == DialogResult.OK)
            {
                ReloadAfterCorrection();
            }
        }

        /// <summary>
        /// Same as the net variant except that the dialog is opened in gross mode.
        /// </summary>
        private void bruttoPreisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Context.CSystemContext userContext = new Context.CSystemContext();
            Wawi.CSV2Order.DlgCorrectPriceValues corFrm = new Wawi.CSV2Order.DlgCorrectPriceValues(UAManagement.Wawi.BuWk.CORRECTION_TYPE.PRICE, _orderGrid.Selected.Rows[0].ListObject as BuWkInfo, userContext, "Brutto");

            if (corFrm.ShowDialog() == DialogResult.OK)
            {
                ReloadAfterCorrection();
            }
        }
    }
}
