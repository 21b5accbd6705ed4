/*
 * Shows the business records linked to one document in orderGrid1 and passes user actions to the
 * hosting form as events. The control never loads data itself. RefreshData raises
 * UpdateDataRequested, and a subscriber is expected to answer by calling Update, which fills the
 * grid and compares the linked total with InvoiceTotalValue. Start creates the ODBC connection
 * that Update and the correction reset pass to BuWk, so those calls depend on Start having run.
 * Grid selection keeps the ID_BU_WK keys for correction resets, and toolbar clicks become
 * mark-mode, unlink, split and checked-state events.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using UAManagement.Wawi;
using Dralalio.UACommonUD;
using Dralalio.UACommonDlg.WaWiOrders;
using common_cs;
using UAManagement;
using Dralalio.UACommonDlg.Wawi.BuWkMng;
namespace Dralalio.UACommonDlg
{
    public partial class BuWkViewDoc : UVComponent , IBuWkGrid
    {
        /// <summary>
        /// Document key that Update uses to sum the linked totals and that is sent with the
        /// checked-state event. When it is null or empty, Update shows a linked total of 0.
        /// </summary>
        public string SelectedDocUID { get; set; }


        public event EventHandler<FilterArgs> UpdateDataRequested;
        public event EventHandler<AutoLinkArgs> AutoDocLinkRequested;
        public event EventHandler<SelectedWKArgs> LinkDataRequested;
        public event EventHandler<SelectedWKArgs> UnlinkDataRequested;
        public event EventHandler<SelectedWKArgs> SelectionChanged;
        public event EventHandler<EventArgs> UnlinkDataCompleted;
        public event EventHandler<ImageMarkModusArgs> MarkModusChanged;
        public event EventHandler<NavigationArgs> MarkNavigationChanged;
        public event EventHandler<EventArgs> CreateBU_Split;
        public event EventHandler<DocWECheckedStateChanged> DocWECheckedStateChanged;
        /// <summary>
        /// Expected invoice total, set by the host, that Update compares against the summed linked
        /// total.
        /// </summary>
        private double _dInvoiceTotalValue = 0d;
        public double InvoiceTotalValue { get { return _dInvoiceTotalValue; } set { _dInvoiceTotalValue = value; } }
        private string _sSelectedDocUID = string.Empty;
        /// <summary>
        /// Null until Start runs. It is handed to BuWk calls, which receive it rather than opening
        /// their own connection.
        /// </summary>
        private System.Data.Odbc.OdbcConnection _OdbcCon = null;
        /// <summary>
        /// Passes the two license models to the base component and subscribes to the grid events
        /// this control handles.
        /// </summary>
        public BuWkViewDoc()
            : base(new List<LicenseModel>() { LicenseModel.UA_MASTER, LicenseModel.UA_MASTER_WaWi }) 
        {
            InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            orderGrid1.SelectionChanged += OrderGrid1_SelectionChanged;
            orderGrid1.ValueCorrected += OrderGrid1_ValueCorrected;
            orderGrid1.ResetCorrection += OrderGrid1_ResetCorrection;
            orderGrid1.ArchivView += OrderGrid1_ArchivView;
            
        }

        private void OrderGrid1_ArchivView(object sender, ArchivSearchEventArgs e)
        {
            // Opens the archive view through the grid, passing the archive id that came with the
            // event.
            orderGrid1.ShowArchivView(Context.UserContext,e._ArchivId);
        }

        /// <summary>
        /// Clears corrections only when rows are selected, using the stored ID_BU_WK keys. It
        /// reloads in every case, so the grid shows the database state even when nothing was reset.
        /// </summary>
        private void OrderGrid1_ResetCorrection(object sender, ResetCorrectionEventArgs e)
        {
            if (_arrsSelectedBuWkIDs.Length > 0)
                BuWk.ResetCorrectDoubleValueWe(e._UsedCorrectionType, _arrsSelectedBuWkIDs, _OdbcCon);
            RefreshData();
        }

        private void orderGrid1_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reads and writes whether the "AlsGeprueftMarkieren" tool on the first toolbar is
        /// visible, not its checked state.
        /// </summary>
        public bool WECheckStateEnabled
        {
            get { return ((Infragistics.Win.UltraWinToolbars.StateButtonTool)this.ultraToolbarsManager1.Toolbars[0].Tools["AlsGeprueftMarkieren"]).SharedProps.Visible; }
            set { ((Infragistics.Win.UltraWinToolbars.StateButtonTool)this.ultraToolbarsManager1.Toolbars[0].Tools["AlsGeprueftMarkieren"]).SharedProps.Visible = value; }
        }
        /// <summary>
        /// Checked state of the same tool. The setter calls InitializeChecked only when the value
        /// differs from the current one, so repeated assignments of the same value do nothing.
        /// </summary>
        public bool WECheckState
        {
            get { return ((Infragistics.Win.UltraWinToolbars.StateButtonTool)this.ultraToolbarsManager1.Toolbars[0].Tools["AlsGeprueftMarkieren"]).Checked; }
            set
            {
                if (((Infragistics.Win.UltraWinToolbars.StateButtonTool)this.ultraToolbarsManager1.Toolbars[0].Tools["AlsGeprueftMarkieren"]).Checked != value)
                    ((Infragistics.Win.UltraWinToolbars.StateButtonTool)this.ultraToolbarsManager1.Toolbars[0].Tools["AlsGeprueftMarkieren"]).InitializeChecked(value);
            }
        }
        /// <summary>
        /// Write-only variant that calls InitializeChecked with no comparison.
        /// </summary>
        public bool WECheckStateInitial
        {
            set { ((Infragistics.Win.UltraWinToolbars.StateButtonTool)this.ultraToolbarsManager1.Toolbars[0].Tools["AlsGeprueftMarkieren"]).InitializeChecked(value); }
        }
        /// <summary>
        /// Runs the setup that needs Context: tool visibility from the mandatory-field setting, the
        /// connection, the grid configuration file, and then the first data request.
        /// </summary>
        protected override void Start()
        {
            Infragistics.Win.UltraWinToolbars.StateButtonTool btn = (Infragistics.Win.UltraWinToolbars.StateButtonTool)this.ultraToolbarsManager1.Toolbars[0].Tools["AlsGeprueftMarkieren"];
            btn.SharedProps.Visible = Context.MandantContext.Data.PflichtFelder.WE_CHECKED;
            _OdbcCon = new System.Data.Odbc.OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
            // Gives each user and module its own grid layout file. For example, user short name
            // "AB" with module "X" gives "AB_WEDoc_X.config".
            var sUserConfig = string.Format("{0}_WEDoc_{1}.config", Context.UserContext.Data.StrKuerzel, Context.Modul);
            orderGrid1.SetConfigProvider(CHelpers.CreateConfigFileProvider(Context.SystemContext, sUserConfig));
            RefreshData();
        }

        /// <summary>
        /// Empties the grid and the stored selection without raising any event.
        /// </summary>
        public void Clear()
        {
            _sSelectedDocUID = string.Empty;
            _arrsSelectedBuWkIDs = new string[0];
            orderGrid1.LoadData(new BuWkInfo[0]);
        }

        /// <summary>
        /// ID_BU_WK values of the rows currently selected in the grid. Every path replaces it with
        /// a new array, so it is never null, only empty.
        /// </summary>
        private string[] _arrsSelectedBuWkIDs = new string[0];

        public void SelectRowsForDocLink(BuWkModel[] linkedModels)
        {
        }
        private void btnAutoMerge_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds two key lists from the same rows: the event carries EXT_WE_ID values, while the
        /// field keeps ID_BU_WK values for correction resets.
        /// </summary>
        void OrderGrid1_SelectionChanged(object sender, SelectedBuWkModelChangedEventArgs e)
        {
            var selectedBusinessForLinkArgs = new SelectedWKArgs();
            
            var InfoArr = e.BuWKInfos;
            // An empty selection clears the stored IDs and returns early, so no event is raised.
            if (InfoArr == null || InfoArr.Length == 0)
            {
                _arrsSelectedBuWkIDs = new string[0];
                return;
            }
            selectedBusinessForLinkArgs.Selected_WK_UIDs = InfoArr.Select(s=>s.EXT_WE_ID).ToArray();
            _arrsSelectedBuWkIDs = InfoArr.Select(s=>s.ID_BU_WK).ToArray();
            if (SelectionChanged != null)
                SelectionChanged(sender, selectedBusinessForLinkArgs);
        }
        /// <summary>
        /// Loads the rows, then shows the linked total and the invoice total, rounded and formatted
        /// "N2" in the system culture.
        /// </summary>
        public void Update(BuWkInfo[] data)
        {
            orderGrid1.LoadData(data);
            double dTotalPriceOfLinkedWe = 0;
            if (!string.IsNullOrEmpty(SelectedDocUID))
            {
                dTotalPriceOfLinkedWe = BuWk.GetTotalPriceOfLinkedWeByHeftID(SelectedDocUID, _OdbcCon);
            }
            this.tsDocAmount.Text = Math.Round(dTotalPriceOfLinkedWe, 2).ToString("N2", Context.SystemContext.Data.CurrentCultureInfo);
            this.tsInvoiceAmount.Text = Math.Round(_dInvoiceTotalValue, 2).ToString("N2", Context.SystemContext.Data.CurrentCultureInfo);
            // The colour changes only for a positive invoice total. Otherwise tsDocAmount keeps
            // whatever colour it had before.
            if (_dInvoiceTotalValue > 0)
            {
                // The totals match within ±0.02 after rounding. For example, invoice 100.00
                // against linked 99.99 is inside the band and shows green, while linked 99.97 is
                // outside and shows red. Both colours use alpha 120.
                if (Math.Round(_dInvoiceTotalValue, 2) <= Math.Round(dTotalPriceOfLinkedWe, 2) + 0.02 &&
                    Math.Round(_dInvoiceTotalValue, 2) >= Math.Round(dTotalPriceOfLinkedWe, 2) - 0.02)
                {
                    this.tsDocAmount.ForeColor = System.Drawing.Color.FromArgb(120, 0, 153, 0);
                }
                else
                {
                    this.tsDocAmount.ForeColor = System.Drawing.Color.FromArgb(120, 255, 0, 0);
                }
            }
            if (IndexChanged != null)
            {
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshData();
        }
        /// <summary>
        /// Only raises UpdateDataRequested with WK_TYPE.ONLY_LINKED. Nothing on screen changes
        /// unless a subscriber responds, for example by calling Update.
        /// </summary>
        public void RefreshData()
        {
            if (UpdateDataRequested != null)
                UpdateDataRequested(this, new FilterArgs() { REQUEST_TYPE = WK_TYPE.ONLY_LINKED });
        }
       
        private void OrderGrid1_ValueCorrected(object sender, EventArgs e)
        {
            RefreshData();
        }

        /// <summary>
        /// F5 triggers a refresh and returns true so the key is treated as handled. Other keys go
        /// to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F5)
            {
                this.RefreshData();
                return true;
            }
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }

        public void SelectRow(string[] wkUIDs)
        {
            orderGrid1.SelectRow(wkUIDs);
        }

        private void BuWkViewDoc_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Puts the highlight tools back into select mode by checking the mouse tool.
        /// </summary>
        public void ResetMarkTool()
        {
            Infragistics.Win.UltraWinToolbars.StateButtonTool btnMouse = (Infragistics.Win.UltraWinToolbars.StateButtonTool)ultraToolbarsManager1.Toolbars["utbEditHighlighting"].Tools["btnMouse"];
            btnMouse.Checked = true;
        }

        private event EventHandler<Dralalio.UACommonUD.DocumentIndexChangedEventArgs> IndexChanged;


        /// <summary>
        /// The mouse, add-highlight and delete-highlight tools behave as one exclusive group. When
        /// one becomes checked, it raises MarkModusChanged with its mode and unchecks the other
        /// two. Unchecking a tool raises nothing.
        /// </summary>
        private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            var btnMouse = (Infragistics.Win.UltraWinToolbars.StateButtonTool)ultraToolbarsManager1.Toolbars["utbEditHighlighting"].Tools["btnMouse"];
            var btnAddHighlight = (Infragistics.Win.UltraWinToolbars.StateButtonTool)ultraToolbarsManager1.Toolbars["utbEditHighlighting"].Tools["btnAddHighlight"];
            var btnDeleteHighlight = (Infragistics.Win.UltraWinToolbars.StateButtonTool)ultraToolbarsManager1.Toolbars["utbEditHighlighting"].Tools["btnDeleteHighlight"];
            var btnSetToCheckedWE = (Infragistics.Win.UltraWinToolbars.StateButtonTool)ultraToolbarsManager1.Toolbars["UltraToolbar1"].Tools["AlsGeprueftMarkieren"];
            switch (e.Tool.Key)
            {
                case "AlsGeprueftMarkieren":


                    // Sends the document key with the tool's checked state as read at click time.
                    if (DocWECheckedStateChanged != null)
                    {
                        DocWECheckedStateChanged(this, new DocWECheckedStateChanged(SelectedDocUID, btnSetToCheckedWE.Checked));
                    }
                    break;
                case "btnRefresh":
                    RefreshData();
                    break;
                case "btnUnlink":
                    var LinkDataArg = new SelectedWKArgs();
                    
                     // With nothing selected this returns from the whole handler, so neither
                     // unlink event fires. Otherwise UnlinkDataRequested is raised before
                     // UnlinkDataCompleted, both with the toolbar's sender.
                     var InfoArr = orderGrid1.GetSelectedRows();
            if (InfoArr == null || InfoArr.Length == 0)
                return;
                    LinkDataArg.Selected_WK_UIDs = InfoArr.Select(s=>s.EXT_WE_ID).ToArray();
                    if (UnlinkDataRequested != null)
                    {
                        UnlinkDataRequested(sender, LinkDataArg);
                    }
                    if (UnlinkDataCompleted != null)
                    {
                        UnlinkDataCompleted(sender, e);
                    }
                    break;
                case "btnAddHighlight":
                    if (btnAddHighlight.Checked)
                    {
                        if (MarkModusChanged != null)
                            MarkModusChanged(this, new ImageMarkModusArgs() { MarkModus = MARK_MODUS_TYPE.ADD });
                        btnDeleteHighlight.Checked = false;
                        btnMouse.Checked = false;
                    }
                    break;
                case "btnDeleteHighlight":
                    if (btnDeleteHighlight.Checked)
                    {
                        if (MarkModusChanged != null)
                            MarkModusChanged(this, new ImageMarkModusArgs() { MarkModus = MARK_MODUS_TYPE.DELETE });
                        btnAddHighlight.Checked = false;
                        btnMouse.Checked = false;
                    }
                    break;
                case "btnMouse":
                    if (btnMouse.Checked)
                    {
                        if (MarkModusChanged != null)
                            MarkModusChanged(this, new ImageMarkModusArgs() { MarkModus = MARK_MODUS_TYPE.SELECT });
                        btnAddHighlight.Checked = false;
                        btnDeleteHighlight.Checked = false;
                    }
                    break;
                // Only signals the host. The split itself is left to the subscriber.
                case "CreateSplit":
                    if (this.CreateBU_Split != null)
                        this.CreateBU_Split(this, new EventArgs());
                    break;
            }

        }

        /// <summary>
        /// Cancelling this event stops the toolbar list from dropping down.
        /// </summary>
        private void ultraToolbarsManager1_BeforeToolbarListDropdown(object sender, Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventArgs e)
        {
            e.Cancel = true;
        }
 
    }
}
