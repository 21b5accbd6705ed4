/*
 * Shows the current user's Wiedervorlage entries in an Infragistics grid and lets the user open,
 * refresh and delete them. Start derives a per-user config name, creates the layout provider,
 * binds the grid to the shared _ocSWI collection and restores the saved layout. Load and refresh
 * actions call BuildDataTable, which reads the entries over ODBC for the user's StrKuerzel and
 * refills that same collection. Double-click or Enter raises DocSelected with the first selected
 * row's HEFT_ID, and the context menu deletes selected rows by UID and then reloads. Every column
 * move writes the layout back through the provider, which Start must have created first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using common_cs;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using UAManagement;
using UAManagement.Wiedervorlage;
using Dralalio;
using Dralalio.Viewer.Controls.SearchReportCtrl;

namespace SearchReportCtrl
{
    public class WiedervorlagenCtrl : UVComponent
    {
        #region Members

        /// <summary>
        /// Stays null until Start creates it; LoadConfigFile and SaveConfigFile both dereference
        /// it, so they rely on Start having run.
        /// </summary>
        private UAManagement.Interfaces.IUserConfigProvider _componentConfig = null;
        /// <summary>
        /// Per-user file name of the form "&lt;StrKuerzel&gt;_WV.config", set in Start.
        /// </summary>
        private string _sConfigFile = string.Empty;
        private IContainer components;

        public UltraGrid wvGrid;
        private System.Windows.Forms.BindingSource sysWiedervorlageInfoExtBindingSource;
        private System.Windows.Forms.ContextMenuStrip ctxMenu;
        private System.Windows.Forms.ToolStripMenuItem löschenToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsButAktualisieren;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        /// <summary>
        /// The grid is bound to this one instance in Start; BuildDataTable clears and refills it
        /// instead of replacing it, so the binding keeps pointing at the live data.
        /// </summary>
        private OC_WVInfo _ocSWI = new OC_WVInfo();

        #endregion Members

        /// <summary>
        /// The base receives a license list holding only STANDARD. InitializeComponent has to run
        /// first because wvGrid is created there and the handlers below are attached to it.
        /// </summary>
        public WiedervorlagenCtrl() : base(new List<LicenseModel>() { LicenseModel.STANDARD })
        {
            InitializeComponent();
            // Set after InitializeComponent, so this font replaces whatever the designer or base
            // class applied to the control.
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            wvGrid.AfterColPosChanged += new AfterColPosChangedEventHandler(wvGrid_AfterColPosChanged);

            wvGrid.InitializeLayout += new InitializeLayoutEventHandler(wvGrid_InitializeLayout);
            wvGrid.InitializeRow += new InitializeRowEventHandler(wvGrid_InitializeRow);
        }

        private void wvGrid_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
        {
            if (e.Row.Cells != null)
            {
                if (e.Row.Band.Columns.Exists("MANDANTNR"))
                {
                    
                    if (e.Row.Cells["MANDANTNR"].Value is int)
                    {
                        int iID = (int)e.Row.Cells["MANDANTNR"].Value;
                    }
                }
            }
        }

        /// <summary>
        /// Hides the internal key columns, gives captions and visible positions to the shown ones
        /// (date 0, subject 1, recipient 2, creator 3, client 4, client name 5) and reapplies
        /// selection and sorting behaviour.
        /// </summary>
        private void wvGrid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            // Without a band there are no columns to configure, so nothing is touched.
            if (wvGrid.DisplayLayout.Bands.Count > 0)
            {
                wvGrid.DisplayLayout.Bands[0].Columns["UID"].Hidden = true;
                wvGrid.DisplayLayout.Bands[0].Columns["HEFT_ID"].Hidden = true;
                wvGrid.DisplayLayout.Bands[0].Columns["WV_DATUM"].Header.Caption = "Vorlage am";
                wvGrid.DisplayLayout.Bands[0].Columns["WV_DATUM"].Header.VisiblePosition = 0;
                wvGrid.DisplayLayout.Bands[0].Columns["WV_DATUM"].Format = "dd/MM/yyyy HH:mm tt";
                wvGrid.DisplayLayout.Bands[0].Columns["AN_WEN"].Hidden = true;
                wvGrid.DisplayLayout.Bands[0].Columns["EMPFAENGERART"].Hidden = true;
                wvGrid.DisplayLayout.Bands[0].Columns["BETREFF"].Header.Caption = "Betreff";
                wvGrid.DisplayLayout.Bands[0].Columns["BETREFF"].Header.VisiblePosition = 1;
                wvGrid.DisplayLayout.Bands[0].Columns["VON_WEM"].Hidden = true;
                wvGrid.DisplayLayout.Bands[0].Columns["MANDANTNR"].Hidden = true;
                wvGrid.DisplayLayout.Bands[0].Columns["Mandant"].Header.Caption = "Mandant";
                wvGrid.DisplayLayout.Bands[0].Columns["Mandant"].Header.VisiblePosition = 4;
                wvGrid.DisplayLayout.Bands[0].Columns["Mandantenname"].Header.VisiblePosition = 5;
                wvGrid.DisplayLayout.Bands[0].Columns["KANZLEI"].Hidden = true;
                wvGrid.DisplayLayout.Bands[0].Columns["BETRIEBNR"].Hidden = true;
                wvGrid.DisplayLayout.Bands[0].Columns["FIBU"].Hidden = true;
                // Only BMD reveals BETRIEBNR and only LP reveals KANZLEI, each with a caption;
                // every other FIBU value leaves both columns hidden as set just above.
                switch (Context.SystemContext.Data.Fibu)
                {
                    case Dralalio.Context.FIBU.DATEV:
                        break;
                    case Dralalio.Context.FIBU.DATEV_DTVF:
                        break;
                    case Dralalio.Context.FIBU.BMD:
                        wvGrid.DisplayLayout.Bands[0].Columns["BETRIEBNR"].Hidden = false;
                        wvGrid.DisplayLayout.Bands[0].Columns["BETRIEBNR"].Header.Caption = "Betriebsnr.";
                        break;
                    case Dralalio.Context.FIBU.LP:
                        wvGrid.DisplayLayout.Bands[0].Columns["KANZLEI"].Hidden = false;
                        wvGrid.DisplayLayout.Bands[0].Columns["KANZLEI"].Header.Caption = "Kanzlei";
                        break;
                    case Dralalio.Context.FIBU.PLUTEX:
                        break;
                    default:
                        break;
                }

                wvGrid.DisplayLayout.Bands[0].Columns["MODUL"].Hidden = true;
                wvGrid.DisplayLayout.Bands[0].Columns["STATE"].Hidden = true;
                wvGrid.DisplayLayout.Bands[0].Columns["EMPFAENGER_ANSICHT"].Header.Caption = "Empfänger";
                wvGrid.DisplayLayout.Bands[0].Columns["EMPFAENGER_ANSICHT"].Header.VisiblePosition = 2;
                wvGrid.DisplayLayout.Bands[0].Columns["ERSTELLER_ANSICHT"].Header.Caption = "Ersteller";
                wvGrid.DisplayLayout.Bands[0].Columns["ERSTELLER_ANSICHT"].Header.VisiblePosition = 3;

                wvGrid.DisplayLayout.ShowDeleteRowsPrompt = false;
                // Clears any filter carried over from an earlier layout before the grid is shown
                // again.
                wvGrid.DisplayLayout.Bands[0].ColumnFilters.ClearAllFilters();
                wvGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
                wvGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
                wvGrid.DisplayLayout.Override.SelectTypeCol = SelectType.None;
                wvGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;

                // Switches the grid's built-in texts to German.
                CHelpers.SetInfragisticsCtrlGermanLanguage();
            }
        }


        /// <summary>
        /// Each column move saves the whole layout, so the user's column order survives the next
        /// Start.
        /// </summary>
        private void wvGrid_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
        {
            SaveConfigFile();
        }

        /// <summary>
        /// An empty byte array means nothing was saved yet and the grid keeps its defaults. Called
        /// after DataBind in Start, so the saved layout is applied over the settings made in
        /// wvGrid_InitializeLayout.
        /// </summary>
        private void LoadConfigFile()
        {
            byte[] bData = _componentConfig.Load();
            if (bData.Length > 0)
            {
                using (MemoryStream ms = new MemoryStream(bData))
                {
                    wvGrid.DisplayLayout.LoadFromXml(ms, PropertyCategories.All);
                }
            }
        }

        /// <summary>
        /// Serializes every property category of the layout into a memory stream and hands that
        /// stream to the provider to store.
        /// </summary>
        private void SaveConfigFile()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                wvGrid.DisplayLayout.SaveAsXml(ms, PropertyCategories.All);
                _componentConfig.Save(ms);
            }
        }

        /// <summary>
        /// Order matters: the provider must exist before LoadConfigFile reads it, and the grid must
        /// be bound before the saved layout is applied to its columns.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            
            _sConfigFile = String.Format("{0}_WV.config", Context.UserContext.Data.StrKuerzel);
            _componentConfig = CHelpers.CreateConfigFileProvider(Context.SystemContext, _sConfigFile);

            wvGrid.DataSource = _ocSWI;
            wvGrid.DataBind();
            LoadConfigFile();
        }

        /// <summary>
        /// Returns null both for a null connection and for any exception while opening or querying.
        /// Callers therefore treat failure like an empty result. Opens the connection only when it
        /// is not already open, and filters by the current user's StrKuerzel.
        /// </summary>
        public UAManagement.Wiedervorlage.SysWiedervorlageInfoExt[] GetAllWiedervorlageInfoExt(OdbcConnection con)
        {
            
            UAManagement.Wiedervorlage.SysWiedervorlageInfoExt[] infos = null;
            if (con == null)
            {
                return null;
            }


            try
            {
                if (con.State != ConnectionState.Open)
                {
                    con.Open();
                }
                infos = UAManagement.Wiedervorlage.SysWiedervorlage.GetAllWiedervorlageInfoExt(con, Context.UserContext.Data.StrKuerzel);
            }
            catch (Exception)
            {
                return null;
            }
            return infos;
        }

        /// <summary>
        /// Loads the data, then scales the toolstrip images by the DPI factor. For example, a
        /// factor of 1.5 gives Math.Round(24.0) = 24, so 24x24; a factor of 1.25 gives 20x20. The
        /// designer image is then replaced by the resource image.
        /// </summary>
        private void WiedervorlagenCtrl_Load(object sender, EventArgs e)
        {
            BuildDataTable();

            float factor = CDPI_AwareHelper.GetDPIFactor(this);
            toolStrip1.ImageScalingSize = new Size(
                                (int)Math.Round(16F * factor),
                                (int)Math.Round(16F * factor));

            tsButAktualisieren.Image = Properties.Resources.Refresh_Green24;
        }

        private void wvGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Does nothing without a selection. RowActivationResolved is switched off while
        /// DocSelected handlers run and switched back on afterwards. With several rows selected,
        /// only the first row's HEFT_ID is sent.
        /// </summary>
        private void wvGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            if (wvGrid.Selected.Rows.Count == 0)
                return;

            (sender as UltraGrid).EventManager.SetEnabled(GridEventIds.RowActivationResolved, false);

            UltraGridColumn column = wvGrid.DisplayLayout.Bands[0].Columns["HEFT_ID"];            
            string sDocID = wvGrid.Selected.Rows[0].GetCellText(column);

            if (null != DocSelected)
            {
                DocSelectedEventArgs dea = new DocSelectedEventArgs(sDocID, false);
                DocSelected(this, dea);
            }
            (sender as UltraGrid).EventManager.SetEnabled(GridEventIds.RowActivationResolved, true);
        }

        /// <summary>
        /// F5 compares KeyData, so it matches only when no modifier is held. Return compares
        /// KeyCode, so it also fires with Shift or Ctrl held. Return sends the same DocSelected
        /// event as a double-click.
        /// </summary>
        private void wvGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.F5)
            {
                BuildDataTable();
            }


            if (e.KeyCode == Keys.Return)
            {
                if (wvGrid.Selected.Rows.Count == 0)
                    return;

                UltraGridColumn column = wvGrid.DisplayLayout.Bands[0].Columns["HEFT_ID"];
                string sDocID = wvGrid.Selected.Rows[0].GetCellText(column);

                if (null != DocSelected)
                {
                    DocSelectedEventArgs dea = new DocSelectedEventArgs(sDocID, false);
                    DocSelected(this, dea);
                }
            }
        }
        /// <summary>
        /// Raised with the HEFT_ID cell text of the first selected row; subscribers receive that
        /// text and false.
        /// </summary>
        public event DocSelectedEventHandler DocSelected;

        /// <summary>
        /// Opens a connection of its own, which is disposed before the collection is refilled. An
        /// exception from Open here is not caught in this method. The collection is cleared even
        /// when the fetch returns null, so a failed load leaves an empty list. Focus goes back to
        /// the grid so F5 and Enter reach wvGrid_KeyDown.
        /// </summary>
        private void BuildDataTable()
        {

            UAManagement.Wiedervorlage.SysWiedervorlageInfoExt[] infos = null;
            using (OdbcConnection con = new OdbcConnection( Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                infos = GetAllWiedervorlageInfoExt(con);
            }

            _ocSWI.Clear();

            if (infos != null)
            {
                foreach (var sysWiedervorlageInfoExt1 in infos)
                {
                    _ocSWI.Add(sysWiedervorlageInfoExt1);
                }


                wvGrid.DataBind();

            }
            
             
            wvGrid.Focus();
        }

        /// <summary>
        /// On a right click, the cell under the pointer becomes active. If its row is not already
        /// selected, the selection is replaced by that row, so Delete acts on the clicked row. A
        /// right click inside an existing multi-selection keeps the whole selection.
        /// </summary>
        private void wvGrid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            UltraGrid grid = (UltraGrid)sender;

            if (e.Button == MouseButtons.Right)
            {
                UIElement element = grid.DisplayLayout.UIElement.ElementFromPoint(e.Location);
                UltraGridCell ultraGridCell = (UltraGridCell)element.GetContext(typeof(UltraGridCell));

                // GetContext yields null when the pointer is over a header or an empty area, and
                // then the selection stays as it is.
                if (ultraGridCell != null)
                {
                    grid.ActiveCell = ultraGridCell;
                    if (!grid.Selected.Rows.Contains(grid.ActiveCell.Row))
                    {
                        grid.Selected.Rows.Clear();
                        grid.ActiveCell.Row.Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// After confirmation, deletes each selected row by UID over one shared connection.
        /// bSuccess turns true if at least one Delete returns non-null, and that triggers a reload
        /// from the database. If none did, the rows are only removed from the grid.
        /// </summary>
        private void löschenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (wvGrid.Selected != null && wvGrid.Selected.Rows.Count > 0)
            {
                if (MessageBox.Show("Sind Sie sicher?", "Wiedervorlage entfernen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    bool bSuccess = false;

                    using (OdbcConnection con = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                    {


                        List<string> removedUIDs = new List<string>();

                        con.Open();

                        foreach (UltraGridRow selectedRow in wvGrid.Selected.Rows)
                        {
                            if (selectedRow.Cells != null)
                            {
                                if (selectedRow.Band.Columns.Exists("UID"))
                                {
                                    if (SysWiedervorlage.Delete(selectedRow.Cells["UID"].Text, con, false) != null)
                                    {
                                        bSuccess = true;
                                    }
                                }
                            }
                        }
                    }

                    if (bSuccess)
                    {
                        BuildDataTable();
                    }
                    else
                    {
                        wvGrid.DeleteSelectedRows();
                    }

                }
            }
        }

        public void ActivateSelectedUID(string sDocID)
        {
        }

        /// <summary>
        /// Same reload as F5.
        /// </summary>
        private void tsButAktualisieren_Click(object sender, EventArgs e)
        {
            BuildDataTable();
        }

        private void ctxMenu_Opening(object sender, CancelEventArgs e)
        {
            // Delete is offered only when at least one row is selected; a right click on a row has
            // already selected it in wvGrid_MouseDown.
            löschenToolStripMenuItem.Enabled = ((wvGrid.Selected != null) && (wvGrid.Selected.Rows.Count > 0));
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("SysWiedervorlageInfoExt", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EMPFAENGER_ANSICHT");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ERSTELLER_ANSICHT");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Status");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Mandantenname");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Bereich");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Mandant");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("HEFT_ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn25 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WV_DATUM");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn26 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AN_WEN");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn27 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EMPFAENGERART");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn28 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BETREFF");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn29 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("VON_WEM");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn30 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MANDANTNR");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn31 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KANZLEI");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn32 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BETRIEBNR");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn33 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FIBU");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn35 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MODUL");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn36 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("INFO");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn37 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("STATE");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn38 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Error");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WiedervorlagenCtrl));
            this.wvGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ctxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.löschenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sysWiedervorlageInfoExtBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsButAktualisieren = new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            ((System.ComponentModel.ISupportInitialize)(this.wvGrid)).BeginInit();
            this.ctxMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysWiedervorlageInfoExtBindingSource)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // wvGrid
            // 
            this.wvGrid.ContextMenuStrip = this.ctxMenu;
            this.wvGrid.DataSource = this.sysWiedervorlageInfoExtBindingSource;
            this.wvGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 51;
            ultraGridColumn2.Header.VisiblePosition = 2;
            ultraGridColumn2.Width = 64;
            ultraGridColumn3.Header.VisiblePosition = 4;
            ultraGridColumn3.Width = 43;
            ultraGridColumn4.Header.VisiblePosition = 7;
            ultraGridColumn4.Width = 48;
            ultraGridColumn5.Header.VisiblePosition = 9;
            ultraGridColumn5.Width = 43;
            ultraGridColumn22.Header.VisiblePosition = 5;
            ultraGridColumn22.Width = 32;
            ultraGridColumn23.Header.VisiblePosition = 1;
            ultraGridColumn23.Hidden = true;
            ultraGridColumn23.Width = 51;
            ultraGridColumn24.Header.VisiblePosition = 3;
            ultraGridColumn24.Hidden = true;
            ultraGridColumn24.Width = 58;
            ultraGridColumn25.Header.Caption = "Vorlage am";
            ultraGridColumn25.Header.VisiblePosition = 6;
            ultraGridColumn25.Width = 40;
            ultraGridColumn26.Header.Caption = "Empfänger";
            ultraGridColumn26.Header.VisiblePosition = 8;
            ultraGridColumn26.Width = 36;
            ultraGridColumn27.Header.VisiblePosition = 10;
            ultraGridColumn27.Hidden = true;
            ultraGridColumn27.Width = 76;
            ultraGridColumn28.Header.Caption = "Betreff";
            ultraGridColumn28.Header.VisiblePosition = 11;
            ultraGridColumn28.Width = 95;
            ultraGridColumn29.Header.Caption = "Ersteller";
            ultraGridColumn29.Header.VisiblePosition = 12;
            ultraGridColumn29.Width = 34;
            ultraGridColumn30.Header.Caption = "Mandantennr.";
            ultraGridColumn30.Header.VisiblePosition = 13;
            ultraGridColumn30.Width = 38;
            ultraGridColumn31.Header.Caption = "Kanzlei";
            ultraGridColumn31.Header.VisiblePosition = 14;
            ultraGridColumn31.Hidden = true;
            ultraGridColumn31.Width = 60;
            ultraGridColumn32.Header.VisiblePosition = 15;
            ultraGridColumn32.Hidden = true;
            ultraGridColumn32.Width = 88;
            ultraGridColumn33.Header.VisiblePosition = 16;
            ultraGridColumn33.Hidden = true;
            ultraGridColumn33.Width = 56;
            ultraGridColumn35.Header.Caption = "Modul";
            ultraGridColumn35.Header.VisiblePosition = 17;
            ultraGridColumn35.Width = 27;
            ultraGridColumn36.Header.VisiblePosition = 18;
            ultraGridColumn36.Width = 88;
            ultraGridColumn37.Header.Caption = "Status";
            ultraGridColumn37.Header.VisiblePosition = 19;
            ultraGridColumn37.Width = 25;
            ultraGridColumn38.Header.Caption = "Fehler";
            ultraGridColumn38.Header.VisiblePosition = 20;
            ultraGridColumn38.Width = 50;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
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
            ultraGridColumn35,
            ultraGridColumn36,
            ultraGridColumn37,
            ultraGridColumn38});
            this.wvGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            appearance1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(127)))), ((int)(((byte)(177)))));
            appearance1.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance1.ImageBackground")));
            appearance1.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance1.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.wvGrid.DisplayLayout.GroupByBox.Appearance = appearance1;
            this.wvGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.wvGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.wvGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.wvGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.wvGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.wvGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.wvGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.wvGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.wvGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.wvGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.wvGrid.DisplayLayout.ShowDeleteRowsPrompt = false;
            this.wvGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.wvGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.wvGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wvGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wvGrid.Location = new System.Drawing.Point(0, 0);
            this.wvGrid.Name = "wvGrid";
            this.wvGrid.Size = new System.Drawing.Size(716, 341);
            this.wvGrid.TabIndex = 0;
            this.wvGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.wvGrid_DoubleClickRow);
            this.wvGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.wvGrid_KeyDown);
            this.wvGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.wvGrid_MouseDoubleClick);
            this.wvGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.wvGrid_MouseDown);
            // 
            // ctxMenu
            // 
            this.ctxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.löschenToolStripMenuItem});
            this.ctxMenu.Name = "ctxMenu";
            this.ctxMenu.Size = new System.Drawing.Size(119, 26);
            this.ctxMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ctxMenu_Opening);
            // 
            // löschenToolStripMenuItem
            // 
            this.löschenToolStripMenuItem.Name = "löschenToolStripMenuItem";
            this.löschenToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.löschenToolStripMenuItem.Text = "Löschen";
            this.löschenToolStripMenuItem.Click += new System.EventHandler(this.löschenToolStripMenuItem_Click);
            // 
            // sysWiedervorlageInfoExtBindingSource
            // 
            this.sysWiedervorlageInfoExtBindingSource.DataSource = typeof(UAManagement.Wiedervorlage.SysWiedervorlageInfoExt);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsButAktualisieren});
            this.toolStrip1.Location = new System.Drawing.Point(6, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(130, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsButAktualisieren
            // 
            this.tsButAktualisieren.Image = ((System.Drawing.Image)(resources.GetObject("tsButAktualisieren.Image")));
            this.tsButAktualisieren.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsButAktualisieren.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsButAktualisieren.Name = "tsButAktualisieren";
            this.tsButAktualisieren.Size = new System.Drawing.Size(118, 22);
            this.tsButAktualisieren.Text = "Aktualisieren [F5]";
            this.tsButAktualisieren.Click += new System.EventHandler(this.tsButAktualisieren_Click);
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.wvGrid);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(716, 341);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(716, 366);
            this.toolStripContainer1.TabIndex = 2;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // WiedervorlagenCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "WiedervorlagenCtrl";
            this.Size = new System.Drawing.Size(716, 366);
            this.Load += new System.EventHandler(this.WiedervorlagenCtrl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.wvGrid)).EndInit();
            this.ctxMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sysWiedervorlageInfoExtBindingSource)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Disposes the components container, which owns ctxMenu and the binding source, before the
        /// base class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
