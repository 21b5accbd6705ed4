/*
 * This user control lists incoming goods records in a grid loaded through BuWkModel over an ODBC
 * connection that the constructor opens and keeps open. It lets the user add, edit, delete, split
 * and reset a split. Each action ends in HandleListTask, which runs the delete and reset work
 * itself, opens the split dialog, and then calls LoadData. LoadData rebinds the grid to all rows,
 * or to rows matching the filter text box. Selection changes enable or disable the actions from
 * each row's link state and parent UID, and store bHasInvoice, which the reset branch reads later.
 * Deleting several rows is wrapped in BeginDataUpdate and EndDataUpdate, so the grid reloads once
 * after all rows are gone.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UAManagement;
using UAManagement.Wawi;
using System.Data.Odbc;
using Dralalio.Context;
using Infragistics.Win.UltraWinGrid;

using Dralalio.UACommonDlg.WaWiOrders;
using Dralalio.UACommonDlg.Wawi.CSV2Order;
using Dralalio.UACommonDlg;

namespace Dralalio.Wawi.CSV2Order
{
    public partial class CtrlCSV2OrderGrid : UserControl
    {
        #region Member variables

        /// <summary>
        /// Actions routed through HandleListTask. Only the member names are used, to pick a switch
        /// branch; the numeric values are not read anywhere in this class.
        /// </summary>
        private enum ListTaskType
        {
            Add = 1,
            Edit = 2,
            Delete = 3,
            Split = 4,
            DeSplit = 5
        }

        /// <summary>
        /// Models from the most recent load. The grid is bound to a new list of their BuWkData, and
        /// LoadData replaces this list and the grid source together.
        /// </summary>
        List<BuWkModel> listBuModels = new List<BuWkModel>();

        /// <summary>
        /// Written by ugWeMonitor_AfterSelectChange from the LINK_STATE of the last selected row it
        /// examined, and read by the DeSplit branch of HandleListTask. BtnDelete_Click declares a
        /// local with the same name, so its result never reaches this field.
        /// </summary>
        bool bHasInvoice = false;

        /// <summary>
        /// Context handed to the add and load-file dialogs. While it is null, BtnAdd_Click and
        /// btnLoadFile_Click do nothing.
        /// </summary>
        public CSystemContext _ActualSysContext = null;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Konstruktor
        /// </summary>
        public CtrlCSV2OrderGrid()
        {
            InitializeComponent();
            // Set after InitializeComponent, so it overrides whatever font the designer assigned.
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            // Presets the import-date filter so the grid first shows only rows imported after the
            // moment exactly one month before construction. For example, a control built on 15
            // March at 10:00 shows rows after 15 February at 10:00. The user can change this
            // through the grid's filter row.
            ugWeMonitor.DisplayLayout.Bands[0].Columns["EINLESE_DATUM"].FilterOperatorDefaultValue = Infragistics.Win.UltraWinGrid.FilterOperatorDefaultValue.GreaterThan;
            ugWeMonitor.DisplayLayout.Bands[0].ColumnFilters["EINLESE_DATUM"].FilterConditions.Add(
                Infragistics.Win.UltraWinGrid.FilterComparisionOperator.GreaterThan,
                DateTime.Now.AddMonths(-1));
            // Skips the database work when the control is hosted in the designer.
            if (!DesignMode)
            {
                CConnectionContext connectionContext = new CConnectionContext();
                connectionContext.Init(null, null);
                // The connection stays open for the life of the control. Every later load, check,
                // delete and reset uses it.
                odbcCon = new OdbcConnection(connectionContext.BririvanConnectionString);
                odbcCon.Open();

                // Initial unfiltered load, the same as the empty-filter branch of LoadData.
                listBuModels = BuWkModel.GetAllWEMonitor(odbcCon);
                ugWeMonitor.DataSource = listBuModels.Select(m => m.BuWkData).ToList();
            }
            // Every action starts disabled. ugWeMonitor_AfterSelectChange enables them once rows
            // are selected.
            aufteilungZurücksetzenToolStripMenuItem.Enabled = false;
            wareneingangAufteilenToolStripMenuItem.Enabled = false;
            btnDelete.Enabled = false;
            btnEdit.Enabled = false;
        }

        #endregion

        #region Events

        /// <summary>
        /// Needs exactly one selected row, and shows a message for zero or for several. The row's
        /// bound object and its index in the bound list go to the edit dialog. Only an OK result
        /// with a non-null entry triggers the reload through HandleListTask.
        /// </summary>
        private void BtnEdit_Click(object sender, EventArgs e)
        {
            if (ugWeMonitor.Selected.Rows.Count > 1)
            {
                MessageBox.Show("Es wurde mehr als ein Datensatz ausgewählt!", "Datensatz ändern", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                if (ugWeMonitor.Selected.Rows.Count == 1)
                {
                    CSV2OrderGrid_Edit formEditOrder = new CSV2OrderGrid_Edit();
                    formEditOrder.SysOrderEntry = (SysExtWeInfo)ugWeMonitor.Selected.Rows[0].ListObject;
                    formEditOrder.SelectedRowIndex = ugWeMonitor.Selected.Rows[0].ListIndex;

                    if (formEditOrder.ShowDialog() == DialogResult.OK)
                    {
                        if (formEditOrder.SysOrderEntry != null)
                        {
                            HandleListTask(ListTaskType.Edit, formEditOrder.SelectedRowIndex, formEditOrder.SysOrderEntry);
                            formEditOrder.Dispose();
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Es wurde kein Datensatz ausgewählt!", "Datensatz ändern", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Index 0 is passed because the Add branch only reloads and never reads the index.
        /// </summary>
        private void BtnAdd_Click(object sender, EventArgs e)
        {
            if (_ActualSysContext != null)
            {
                CSV2OrderGrid_Add formAddOrder = new CSV2OrderGrid_Add(_ActualSysContext);

                if (formAddOrder.ShowDialog() == DialogResult.OK)
                {
                    HandleListTask(ListTaskType.Add, 0, formAddOrder.CSV2OrderEntry);
                }
            }
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so no confirmation is asked when nothing is selected.
        /// Deletion is all-or-nothing: either every selected row is removed, or none is and the
        /// monitor is refreshed.
        /// </summary>
        private void BtnDelete_Click(object sender, EventArgs e)
        {
            if ((ugWeMonitor.Selected.Rows.Count > 0) && MessageBox.Show("Wollen Sie den gewählten Eintrag wirklich löschen?", "Eintrag löschen",
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                List<SysExtWeInfo> lSource = new List<SysExtWeInfo>();

                // Local variable, separate from the field of the same name. It collects the
                // invoice links of this delete batch only.
                bool bHasInvoice = false;

                foreach (UltraGridRow row in ugWeMonitor.Selected.Rows)
                {
                    lSource.Add((SysExtWeInfo)row.ListObject);
                    // The |= accumulates over all selected rows, so a single row linked to an
                    // invoice refuses the whole batch.
                    bHasInvoice |= SysExtWe.CheckLinkToInvoice(((SysExtWeInfo)row.ListObject).EXT_WE_ID, odbcCon);
                }

                // The non-short-circuit | means CheckForDelete is always evaluated, even when an
                // invoice link was already found. The batch is refused if that check fails or if
                // any row is linked.
                if (!SysExtWe.CheckForDelete(lSource.ToArray(), odbcCon) | bHasInvoice)
                {
                    MessageBox.Show("Der Datensatz konnte nicht gelöscht werden, \n" +
                        "da sein Zustand nicht mehr aktuell ist!\n\n" +
                        " Der Monitor wird nun aktualisiert!", "Eintrag löschen", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // Refreshes the models after a refused delete, so the grid shows the current
                    // database state.
                    listBuModels = BuWkModel.GetAllWEMonitor(odbcCon);

                    LoadData();
                }
                else
                {
                    // Suppresses the reload inside each Delete call. Otherwise LoadData would
                    // rebind the grid while Selected.Rows is still being iterated; EndDataUpdate
                    // reloads once at the end.
                    BeginDataUpdate();
                    foreach (UltraGridRow row in ugWeMonitor.Selected.Rows)
                    {
                        HandleListTask(ListTaskType.Delete, row.ListIndex, (SysExtWeInfo)row.ListObject);
                    }

                    EndDataUpdate();
                }
            }
        }

        /// <summary>
        /// True only between BeginDataUpdate and EndDataUpdate. While it is set, LoadData returns
        /// without doing anything.
        /// </summary>
        bool _bIsInDataUpdate = false;

        private void BeginDataUpdate()
        {
            _bIsInDataUpdate = true;
        }

        private void EndDataUpdate()
        {
            // The flag must be cleared before LoadData, or that call would return early too. The
            // active row is cleared afterwards because the rebind replaced the row objects.
            _bIsInDataUpdate = false;
            LoadData();

            ugWeMonitor.ActiveRow = null;
        }

        /// <summary>
        /// Runs when the grid builds its layout for the bound type. It sets German captions, hides
        /// technical columns, turns on filtering for visible columns only, and fixes the display
        /// order.
        /// </summary>
        private void ugWeMonitor_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            // Layout auf Deutsch anpassen
            ugWeMonitor.DisplayLayout.Bands[0].Columns["EINLESE_DATUM"].Format = "dd/MM/yyyy";
            // Hidden columns stay in the band, and their values stay available through each row's
            // bound object; only the display omits them.
            ugWeMonitor.DisplayLayout.Bands[0].Columns["EXT_WE_ID"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["EINLESE_DATUM"].Header.Caption = "Einlesedatum";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["EINLESER"].Header.Caption = "Einleser";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["QUELLE"].Header.Caption = "Dateiname";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["INT_ARTIKEL_NR"].Header.Caption = "Art.-Nr. intern";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["INT_ARTIKEL_BEZ"].Header.Caption = "Art.-Bez. intern";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["MENGE"].Header.Caption = "Menge";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["NETTO_PREIS"].Header.Caption = "Preis Netto";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["BRUTTO_PREIS"].Header.Caption = "Preis Brutto";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["MWST"].Header.Caption = "MWST";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["EAN"].Header.Caption = "EAN";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["PZN"].Header.Caption = "PZN";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["EXT_ARTIKEL_NR"].Header.Caption = "Art.-Nr. extern";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["EXT_ARTIKEL_BEZ"].Header.Caption = "Art.-Bez. extern";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["IDENT1"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["IDENT2"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["IDENT3"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["IDENT4"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["IDENT5"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["IDENT6"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["IDENT7"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["IDENT8"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["IDENT9"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["LIEF_HEFT_ID"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["PARENT_UID"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["BESTELL_DATUM"].Header.Caption = "Bestelldatum";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["BESTELLER"].Header.Caption = "Besteller";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["ORIGIN"].Header.Caption = "Volltext";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["ID_CSV2ORDER"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["MENGE_ART"].Header.Caption = "Einheit";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["INT_LIEFERANT"].Header.Caption = "interne Lief.-Nr.";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["EXT_LIEFERANT"].Header.Caption = "externe Lief.-Nr.";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["PROCESSED_BY_WFSERVER"].Header.Caption = "Vom WF-Server bearbeitet";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["MANDNR"].Header.Caption = "Mand.-NR.";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["FIBU"].Header.Caption = "FIBU";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["BETRIEBNR"].Header.Caption = "Betrieb-Nr.";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["KANZLEI"].Header.Caption = "Kanzlei";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["WE_DATUM"].Header.Caption = "Datum Wareneingang";
            // In .NET the slash in a format string is the current culture's date separator. Dates
            // therefore show day, month and four-digit year, with the separator of the running
            // culture.
            ugWeMonitor.DisplayLayout.Bands[0].Columns["WE_DATUM"].Format = "dd/MM/yyyy";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["WE_SCHEIN_NR"].Header.Caption = "Lieferscheinnummer";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["DELETE_FLAG"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["RECH_HEFT_ID"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["UID_SPLIT"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["ID_BU_WK"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["TIME_STAMP"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["LINK_STATE"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["KORREKTUR_MENGE"].Header.Caption = "Korrektur Menge";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["KORREKTUR_BRUTTO_PREIS"].Header.Caption = "Korrektur Preis Brutto";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["KORREKTUR_MWST"].Header.Caption = "Korrektur MwSt";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["KORREKTUR_NETTO_PREIS"].Header.Caption = "Korrektur Preis Netto";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["MENGE_KORREKTUR_GRUND"].Header.Caption = "Menge Korrektur Grund";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["PREIS_KORREKTUR_GRUND"].Header.Caption = "Preis Korrektur Grund";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["MENGE_KORREKTUR_TEXT"].Header.Caption = "Menge Korrektur Anmerkung";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["PREIS_KORREKTUR_TEXT"].Header.Caption = "Preis Korrektur Anmerkung";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["MENGE_KORREKTUR_TYPE"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["PREIS_KORREKTUR_TYPE"].Hidden = true;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["KONTENVORSCHLAG"].Header.Caption = "Kontenvorschlag";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["KORREKTUR_NETTO_PREIS_GESAMT"].Header.Caption = "Korrektur Gesamt-Preis Netto";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["KORREKTUR_BRUTTO_PREIS_GESAMT"].Header.Caption = "Korrektur Gesamt-Preis Brutto";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["NETTO_PREIS_GESAMT"].Header.Caption = "Gesamt-Preis Netto";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["BRUTTO_PREIS_GESAMT"].Header.Caption = "Gesamt-Preis Brutto";
            ugWeMonitor.DisplayLayout.Bands[0].Columns["KORREKTUR_MENGE_ART"].Header.Caption = "Korrektur Einheit";
            // Runs after all the Hidden assignments above, so hidden columns get no filter cell. A
            // column hidden after this loop would keep its filter setting.
            foreach (UltraGridColumn c in ugWeMonitor.DisplayLayout.Bands[0].Columns)
            {
                if (!c.Hidden)
                {
                    c.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
                }
            }
            // Positions are also assigned to the hidden columns LINK_STATE, LIEF_HEFT_ID and
            // DELETE_FLAG. They take up a slot in the order but are not drawn.
            ugWeMonitor.DisplayLayout.Bands[0].Columns["EINLESE_DATUM"].Header.VisiblePosition = 0;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["LINK_STATE"].Header.VisiblePosition = 1;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["LIEF_HEFT_ID"].Header.VisiblePosition = 2;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["WE_SCHEIN_NR"].Header.VisiblePosition = 3;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["BESTELL_DATUM"].Header.VisiblePosition = 4;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["WE_DATUM"].Header.VisiblePosition = 5;

            ugWeMonitor.DisplayLayout.Bands[0].Columns["EXT_ARTIKEL_NR"].Header.VisiblePosition = 6;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["EXT_ARTIKEL_BEZ"].Header.VisiblePosition = 7;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["MENGE"].Header.VisiblePosition = 8;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["MENGE_ART"].Header.VisiblePosition = 9;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["NETTO_PREIS"].Header.VisiblePosition = 10;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["MWST"].Header.VisiblePosition = 11;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["BRUTTO_PREIS"].Header.VisiblePosition = 12;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["NETTO_PREIS_GESAMT"].Header.VisiblePosition = 13;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["BRUTTO_PREIS_GESAMT"].Header.VisiblePosition = 14;


            ugWeMonitor.DisplayLayout.Bands[0].Columns["KORREKTUR_MENGE"].Header.VisiblePosition = 15;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["KORREKTUR_NETTO_PREIS"].Header.VisiblePosition = 16;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["KORREKTUR_BRUTTO_PREIS"].Header.VisiblePosition = 17;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["KORREKTUR_MWST"].Header.VisiblePosition = 18;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["KORREKTUR_NETTO_PREIS_GESAMT"].Header.VisiblePosition = 19;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["KORREKTUR_BRUTTO_PREIS_GESAMT"].Header.VisiblePosition = 20;

            ugWeMonitor.DisplayLayout.Bands[0].Columns["INT_ARTIKEL_NR"].Header.VisiblePosition = 21;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["INT_ARTIKEL_BEZ"].Header.VisiblePosition = 22;

            ugWeMonitor.DisplayLayout.Bands[0].Columns["KORREKTUR_MENGE_ART"].Header.VisiblePosition = 23;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["MENGE_KORREKTUR_GRUND"].Header.VisiblePosition = 24;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["MENGE_KORREKTUR_TEXT"].Header.VisiblePosition = 25;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["PREIS_KORREKTUR_GRUND"].Header.VisiblePosition = 26;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["PREIS_KORREKTUR_TEXT"].Header.VisiblePosition = 27;

            ugWeMonitor.DisplayLayout.Bands[0].Columns["INT_LIEFERANT"].Header.VisiblePosition = 28;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["EXT_LIEFERANT"].Header.VisiblePosition = 29;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["EAN"].Header.VisiblePosition = 30;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["PZN"].Header.VisiblePosition = 31;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["EINLESER"].Header.VisiblePosition = 32;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["QUELLE"].Header.VisiblePosition = 33;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["BESTELLER"].Header.VisiblePosition = 34;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["ORIGIN"].Header.VisiblePosition = 35;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["PROCESSED_BY_WFSERVER"].Header.VisiblePosition = 36;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["MANDNR"].Header.VisiblePosition = 37;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["FIBU"].Header.VisiblePosition = 38;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["BETRIEBNR"].Header.VisiblePosition = 39;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["KANZLEI"].Header.VisiblePosition = 40;
            ugWeMonitor.DisplayLayout.Bands[0].Columns["DELETE_FLAG"].Header.VisiblePosition = 41;
        }

        /// <summary>
        /// Each change to the text reloads from the database. Empty or whitespace-only text loads
        /// all rows; any other text filters by origin.
        /// </summary>
        private void TxtFilter_TextChanged(object sender, EventArgs e)
        {
            LoadData();
        }

        /// <summary>
        /// Add and Edit do no database work here; they only reload the list. Any exception,
        /// including a failed DELETE, is shown to the user and ends in false.
        /// </summary>
        private bool HandleListTask(ListTaskType TaskType, int nSelectedIndex, SysExtWeInfo _SysExtWeEntry)
        {
            // Becomes false only when an exception is caught. Refusals shown as message boxes
            // inside the branches still return true.
            bool retval = true;

            try
            {
                switch (TaskType)
                {
                    case ListTaskType.Add:
                        LoadData();
                        break;

                    case ListTaskType.Edit:

                        LoadData();
                        break;

                    case ListTaskType.Delete:
                        // ODBC binds ? placeholders by position, so the parameter name "ID" added
                        // below has no effect; only the order matters.
                        string strDelete = "DELETE FROM SYS_EXT_WE WHERE EXT_WE_ID = ?";

                        OdbcCommand cmdDelete = new OdbcCommand(strDelete, odbcCon);
                        cmdDelete.Parameters.AddWithValue("ID", _SysExtWeEntry.EXT_WE_ID);
                        cmdDelete.ExecuteNonQuery();

                        // During a multi-row delete this call returns at once, because the
                        // data-update flag is set.
                        LoadData();

                        break;
                    case ListTaskType.Split:

                        // The grid is reloaded for any dialog result other than None, whether or
                        // not the split was confirmed.
                        SysOrderSplitForm SplitForm = new SysOrderSplitForm(_SysExtWeEntry);

                        if (SplitForm.ShowDialog() != DialogResult.None)
                            LoadData();

                        break;
                    case ListTaskType.DeSplit:

                        List<SysExtWeInfo> lExtWeInfos = new List<SysExtWeInfo>();

                        // Fetches records sharing this entry's PARENT_UID other than this
                        // EXT_WE_ID. A non-empty result means a later split exists, and it blocks
                        // the reset.
                        lExtWeInfos = SysExtWe.GetSisterExtWeInfos(_SysExtWeEntry.PARENT_UID, _SysExtWeEntry.EXT_WE_ID, odbcCon, true);

                        // The reset runs only with exactly one selected row. With any other count
                        // this branch does nothing and returns true.
                        if (ugWeMonitor.Selected.Rows.Count == 1)
                        {
                            if (lExtWeInfos.Count > 0)
                            {
                                MessageBox.Show("Ein oder mehrere beteiligte Datensätze wurden bereits erneut aufgeteilt! \n" +
                                    "Bitte heben Sie diese Aufteilungen vorher auf!",
                                    "Aufteilung zurücksetzen", MessageBoxButtons.OK, MessageBoxIcon.Information);

                                // For each matching grid row the selection is cleared before that
                                // row is added. Only the last match stays selected: with sister
                                // rows A and B both in the grid, B ends up selected.
                                foreach (SysExtWeInfo item in lExtWeInfos)
                                {
                                    foreach (UltraGridRow itemRow in ugWeMonitor.Rows)
                                    {
                                        if (((SysExtWeInfo)itemRow.ListObject).EXT_WE_ID == item.EXT_WE_ID)
                                        {
                                            ugWeMonitor.ActiveRow = null;
                                            ugWeMonitor.Selected.Rows.Clear();
                                            ugWeMonitor.Selected.Rows.Add(itemRow);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Uses the field set by the selection handler. It is true when the
                                // selected row was LINKED_MANUELL or LINKED_VORSCHLAG.
                                if (!bHasInvoice)
                                {
                                    List<SysExtWeInfo> listOfSisterEntry = new List<SysExtWeInfo>();

                                    // Loads the records that share the same parent as the selected
                                    // one, so the whole split group is checked before it is reset.
                                    listOfSisterEntry = SysExtWe.GetSisterEntry(_SysExtWeEntry.PARENT_UID, _SysExtWeEntry.EXT_WE_ID, odbcCon);

                                    bool isInvoice = false;

                                    if (listOfSisterEntry.Count > 0)
                                    {
                                        foreach (SysExtWeInfo item in listOfSisterEntry)
                                        {
                                            // The loop does not break, so every sister is checked.
                                            // One sister linked to an invoice, or marked with
                                            // DELETE_FLAG 1, blocks the reset.
                                            if (SysExtWe.CheckLinkToInvoice(item.EXT_WE_ID, odbcCon) || item.DELETE_FLAG == 1)
                                            {
                                                isInvoice = true;
                                            }
                                        }
                                    }

                                    if (!isInvoice)
                                    {
                                        // Reached only when there is no re-split, the selected row
                                        // is not linked, and no sister blocks the reset.
                                        SysExtWe.ResetSplitEntry(_SysExtWeEntry, odbcCon);
                                        LoadData();
                                    }
                                    else
                                    {
                                        MessageBox.Show("Ein oder mehrere beteiligte Datensätze wurden bereits einer Rechnung zugeordnet! \n" +
                                        "Bitte heben Sie diese Zuordnungen vorher auf!",
                                        "Aufteilung zurücksetzen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Ein oder mehrere beteiligte Datensätze wurden bereits einer Rechnung zugeordnet! \n" +
                                    "Bitte heben Sie diese Zuordnungen vorher auf!",
                                    "Aufteilung zurücksetzen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                retval = false;
                // Any database or dialog error, including a failed DELETE or reset, ends here. The
                // message text is shown unchanged.
                MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return retval;
        }

        /// <summary>
        /// Each call binds a new list. Selected and active rows from before the call refer to the
        /// old objects.
        /// </summary>
        private void LoadData()
        {
            if (_bIsInDataUpdate) // um Datenmassaker zu vermeiden, wenn Listen gerade ge-updated wird und dann die Datenquelle 
                return;       // für die Liste neu geladen wird, z.b nach einem DETETE, weil der Monitor gerade verwendet wird 

            // Whitespace-only filter text counts as empty and loads everything.
            if (string.IsNullOrWhiteSpace(txtFilter.Text))
            {
                listBuModels = BuWkModel.GetAllWEMonitor(odbcCon);
                ugWeMonitor.DataSource = listBuModels.Select(m => m.BuWkData).ToList();
            }
            else
            {
                listBuModels = BuWkModel.GetAllWeMonitorByOrigin(txtFilter.Text, odbcCon);
                ugWeMonitor.DataSource = listBuModels.Select(m => m.BuWkData).ToList();
            }
        }

        /// <summary>
        /// Splitting needs exactly one row. Several rows produce a message, and zero rows do
        /// nothing silently.
        /// </summary>
        private void wareneingangAufteilenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ugWeMonitor.Selected.Rows.Count > 1)
            {
                MessageBox.Show("Es wurde mehr als ein Datensatz ausgewählt!", "Gewählten Datensatz aufteilen", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                if (ugWeMonitor.Selected.Rows.Count == 1)
                {
                    HandleListTask(ListTaskType.Split, ugWeMonitor.Selected.Rows[0].ListIndex, (SysExtWeInfo)ugWeMonitor.Selected.Rows[0].ListObject);
                }
            }
        }

        /// <summary>
        /// Resetting follows the same selection rule as splitting: a message for several rows, no
        /// action for none.
        /// </summary>
        private void aufteilungZurücksetzenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ugWeMonitor.Selected.Rows.Count > 1)
            {
                MessageBox.Show("Es wurde mehr als ein Datensatz ausgewählt!", "Aufteilung zurücksetzen", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                if (ugWeMonitor.Selected.Rows.Count == 1)
                {
                    HandleListTask(ListTaskType.DeSplit, ugWeMonitor.Selected.Rows[0].ListIndex, (SysExtWeInfo)ugWeMonitor.Selected.Rows[0].ListObject);
                }
            }
        }

        /// <summary>
        /// The grid is reloaded for any dialog result other than None.
        /// </summary>
        private void btnLoadFile_Click(object sender, EventArgs e)
        {
            if (_ActualSysContext != null)
            {
                DlgLoadFile loadFile = new DlgLoadFile(_ActualSysContext);

                if (loadFile.ShowDialog() != System.Windows.Forms.DialogResult.None)
                {
                    LoadData();
                }
            }
        }

        private void btnReload_Click(object sender, EventArgs e)
        {
            LoadData();
        }

        /// <summary>
        /// F5 reloads, then binds the grid again from listBuModels and redraws it. If a data update
        /// is running, LoadData skips and the existing list is rebound.
        /// </summary>
        private void CtrlCSV2OrderGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                LoadData();
                ugWeMonitor.DataSource = listBuModels.Select(m => m.BuWkData).ToList();
                ugWeMonitor.Refresh();
            }
        }

        /// <summary>
        /// Sets which actions are available for the current selection. The local aufteilungButton
        /// drives the reset menu item, and aufteilungRücknahme drives the split menu item.
        /// </summary>
        private void ugWeMonitor_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
        {
            bool aufteilungButton = false;
            // These true defaults survive only in the single-row, no-parent branch, which leaves
            // the locals unchanged.
            bool aufteilungRücknahme = true;
            bool loeschenButton = true;
            bool editButton = true;

            if (ugWeMonitor.Selected.Rows.Count == 0)
            {
                aufteilungButton = false;
                aufteilungRücknahme = false;
                loeschenButton = false;
                editButton = false;
            }
            else if (ugWeMonitor.Selected.Rows.Count == 1)
            {
                // With one row, a link to an invoice (manual or suggested) disables every action.
                BuWkInfo SelectedRow = (BuWkInfo)ugWeMonitor.Selected.Rows[0].ListObject;

                if (SelectedRow.LINK_STATE == BuWk.LINK_TYPE.LINKED_MANUELL
                    || SelectedRow.LINK_STATE == BuWk.LINK_TYPE.LINKED_VORSCHLAG)
                {
                    bHasInvoice = true;
                }
                else
                {
                    bHasInvoice = false;
                }

                if (bHasInvoice)
                {
                    aufteilungButton = false;
                    aufteilungRücknahme = false;
                    loeschenButton = false;
                    editButton = false;
                }
                else
                {
                    // True for any PARENT_UID that is not null or empty, including
                    // whitespace-only. A row that belongs to a split allows splitting and
                    // resetting, but neither deleting nor editing.
                    if (!string.IsNullOrEmpty(SelectedRow.PARENT_UID) || !string.IsNullOrWhiteSpace(SelectedRow.PARENT_UID))
                    {
                        aufteilungButton = true;
                        aufteilungRücknahme = true;
                        loeschenButton = false;
                        editButton = false;
                    }
                    else
                    {
                        // These direct assignments match what the final assignments below write
                        // from the unchanged defaults: reset off, split, delete and edit on.
                        aufteilungZurücksetzenToolStripMenuItem.Enabled = false;
                        wareneingangAufteilenToolStripMenuItem.Enabled = true;
                        btnDelete.Enabled = true;
                        btnEdit.Enabled = true;
                    }
                }
            }
            else
            {
                // With several rows only deleting is possible, and only if no row is linked and
                // none has a parent. For example, if the second of three rows has a PARENT_UID,
                // delete is disabled and the third row is not examined.
                aufteilungButton = false;
                aufteilungRücknahme = false;
                loeschenButton = true;
                editButton = false;

                foreach (UltraGridRow row in ugWeMonitor.Selected.Rows)
                {
                    BuWkInfo CurrentRow = (BuWkInfo)row.ListObject;

                    if (CurrentRow.LINK_STATE == BuWk.LINK_TYPE.LINKED_MANUELL
                        || CurrentRow.LINK_STATE == BuWk.LINK_TYPE.LINKED_VORSCHLAG)
                    {
                        // Overwritten for each row, so after the loop the field holds the state of
                        // the last row examined.
                        bHasInvoice = true;
                    }
                    else
                    {
                        bHasInvoice = false;
                    }

                    if (bHasInvoice)
                    {
                        loeschenButton = false;
                        break;
                    }

                    if (!string.IsNullOrEmpty(CurrentRow.PARENT_UID) || !string.IsNullOrWhiteSpace(CurrentRow.PARENT_UID))
                    {
                        loeschenButton = false;
                        break;
                    }
                }
            }

            // Applies the computed states; every branch except the single-row, no-parent case is
            // decided only here.
            aufteilungZurücksetzenToolStripMenuItem.Enabled = aufteilungButton;
            wareneingangAufteilenToolStripMenuItem.Enabled = aufteilungRücknahme;
            btnDelete.Enabled = loeschenButton;
            btnEdit.Enabled = editButton;
        }

        private void ugWeMonitor_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
        {
            // Linked rows (manual or suggested) are painted silver. The other known states are
            // transparent, and any other value leaves the row's appearance unchanged.
            BuWkInfo currentRow = e.Row.ListObject as BuWkInfo;

            switch (currentRow.LINK_STATE)
            {
                case BuWk.LINK_TYPE.NOT_LINKED:
                    e.Row.Appearance.BackColor = System.Drawing.Color.Transparent;
                    break;
                case BuWk.LINK_TYPE.LINK_CANCELED:
                    e.Row.Appearance.BackColor = System.Drawing.Color.Transparent;
                    break;
                case BuWk.LINK_TYPE.LINK_FAILED:
                    e.Row.Appearance.BackColor = System.Drawing.Color.Transparent;
                    break;
                case BuWk.LINK_TYPE.LINKED_MANUELL:
                    e.Row.Appearance.BackColor = System.Drawing.Color.Silver;
                    break;
                case BuWk.LINK_TYPE.LINKED_VORSCHLAG:
                    e.Row.Appearance.BackColor = System.Drawing.Color.Silver;
                    break;
                default:
                    break;
            }
        }

        private void ugWeMonitor_FilterCellValueChanged(object sender, Infragistics.Win.UltraWinGrid.FilterCellValueChangedEventArgs e)
        {
            // Dropping the selection when a filter value changes keeps actions from applying to
            // rows the new filter may hide.
            ugWeMonitor.Selected.Rows.Clear();
        }

        private void ugWeMonitor_FilterRow(object sender, Infragistics.Win.UltraWinGrid.FilterRowEventArgs e)
        {
            // Raised for each row the filter evaluates, so the selection and active row are
            // cleared repeatedly during one filtering pass.
            ugWeMonitor.Selected.Rows.Clear();
            if (ugWeMonitor.ActiveRow != null)
            {
                ugWeMonitor.ActiveRow = null;
            }
        }

        #endregion
    }
}
