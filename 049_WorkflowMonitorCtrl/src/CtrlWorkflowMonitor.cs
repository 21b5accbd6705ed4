/*
 * Hosts two workflow grids on tabs, one for running workflows and one for completed and archived
 * ones, each above a detail panel. InitializeControl must run first: it stores the user context,
 * creates the WorkflowManagerBase and opens the long-lived ODBC connection that the other methods
 * rely on. SetSearchResults turns full-text search hits into workflow info objects, binds them to
 * the matching grid and selects the first row. The grids' InitializeLayout and InitializeRow
 * handlers hide columns and fill the unbound display columns from user and client lookups.
 * Selection, Enter, double-click and the context menu then build the detail panel, raise
 * WorkflowSelected or RefreshView, or start the external tracker.
 */
using System.Threading;

namespace WorkflowMonitorCtrl
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Odbc;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    using common_cs;
    using common_cs.GUIControls;
    using Infragistics.Win;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.UltraWinGrid;
    using UAManagement.FENSAREX;
    using Dralalio;
    using Dralalio.ApproveService;
    using Dralalio.Context;
    using Dralalio.UACommonUD.Converter;
    using Appearance = Infragistics.Win.Appearance;
    using Color = System.Drawing.Color;
    using Font = System.Drawing.Font;
    using MessageBox = System.Windows.Forms.MessageBox;
    using CWFCompletedInfo = Dralalio.ApproveService.CWFCompletedInfo;
    using CWFInstanceInfoBase = Dralalio.ApproveService.CWFInstanceInfoBase;

    /// <summary>
    /// A WinForms user control whose two UltraGrids each sit in the upper half of a horizontal
    /// SplitContainer, with a TableLayoutPanelExt detail panel in the lower half that is rebuilt on
    /// every selection change.
    /// </summary>
    public class CtrlWorkflowMonitor : UserControl
    {
        /// <summary>
        /// Created in InitializeControl and null until then. Both AfterSelectChange handlers throw
        /// ArgumentNullException when they find it unset, and SetSearchResults calls it unguarded.
        /// </summary>
        private WorkflowManagerBase _wm;

        /// <summary>
        /// Opened once in InitializeControl and kept open for the control's lifetime. It serves
        /// User.GetById lookups and GetWFInstanceInfo, and Dispose closes it if it is still open.
        /// Per-row client-name queries and the archived check open their own short-lived
        /// connections.
        /// </summary>
        private OdbcConnection _con;

        /// <summary>
        /// Supplies the connection string, the Fibu type, the OEM type and the tracker exe path.
        /// PrepareColumns returns early while it is null, so a layout built before
        /// InitializeControl keeps the designer's column visibility.
        /// </summary>
        private CUserContext _usrContext;

        /// <summary>
        /// Alternation counter used by BuildTableRow for shaded rows. Only shaded calls advance it,
        /// and both detail builders reset it to 1 before listing history entries.
        /// </summary>
        private int _nRowCounter;

        /// <summary>
        /// Designer container that owns both binding sources and the context menu; Dispose releases
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Typed to CWFCompletedInfo at design time and used as the running grid's first
        /// DataSource. SetSearchResults later replaces that DataSource with a plain List.
        /// </summary>
        private BindingSource cWFCompletedInfoBindingSource;

        /// <summary>
        /// Opened only from gridWorkflows_MouseUp, so the archived grid has no context menu.
        /// </summary>
        private ContextMenuStrip cmsActions;

        /// <summary>
        /// Single menu entry; its Click handler launches the external workflow tracker for the
        /// selected running workflow.
        /// </summary>
        private ToolStripMenuItem tsmi_TrackWorkflow;

        /// <summary>
        /// Holds the tabs keyed "RunningWorkflows" and "ArchivedWorkflows". Code selects them both
        /// by key and by index (0 and 1).
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;

        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;

        private SplitContainer splitContainer2;

        /// <summary>
        /// Grid of running workflows. Its rows are expected to wrap CWFCompletedInfo objects, which
        /// the selection code casts to without a type check.
        /// </summary>
        private UltraGrid gridWorkflows;

        /// <summary>
        /// Detail panel for the running grid, with a 300 px description column and an 809 px value
        /// column.
        /// </summary>
        private TableLayoutPanelExt tableLayoutPanel1;

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;

        private SplitContainer splitContainer1;

        /// <summary>
        /// Grid of completed and archived workflows, whose rows wrap CWFArchivInstanceInfo objects.
        /// It has no design-time DataSource and is bound only by SetSearchResults.
        /// </summary>
        private UltraGrid gridArchivedWorkflos;

        /// <summary>
        /// Detail panel for the archived grid, laid out the same way as tableLayoutPanel1.
        /// </summary>
        private TableLayoutPanelExt tableLayoutPanelExt1;

        /// <summary>
        /// Typed to CWFArchivInstanceInfo. In the shown code it is not assigned to any grid.
        /// </summary>
        private BindingSource cWFArchivInstanceInfoBindingSource;

        /// <summary>
        /// Returns true without reading or changing any state.
        /// </summary>
        public bool ReloadData()
        {
            return true;
        }

        /// <summary>
        /// When true, ProcessCmdKey turns F5 into a RefreshView event and consumes the key. When
        /// false, F5 passes on to base processing.
        /// </summary>
        public bool FireRefreshOnF5 { get; set; }

        /// <summary>
        /// Switches how WorkflowSelected is raised. When true, every selection change raises it.
        /// When false, only Enter, double-click or an explicit call raise it.
        /// </summary>
        public bool IsWorkflowMonitorViewEnabled { get; set; }

        /// <summary>
        /// Raised on F5 (with FireRefreshOnF5), when a chosen running workflow turns out to be
        /// archived, and when a running workflow's details come back with a null InvitedUsers
        /// array.
        /// </summary>
        public event EventHandler<EventArgs> RefreshView;

        private readonly object _lock = new object();

        /// <summary>
        /// InitializeComponent has to run first because the handlers below attach to grids it
        /// creates.
        /// </summary>
        public CtrlWorkflowMonitor()
        {
            this.InitializeComponent();
            // Handlers are attached only outside the designer. The archived grid's layout and row
            // handlers are attached only here, so in design mode that grid keeps its raw columns.
            if (!this.DesignMode)
            {
                this.Load += this.CtrlWorkflowMonitor_Load;

                this.gridWorkflows.InitializeRow += this.gridWorkflows_InitializeRow;
                this.gridWorkflows.InitializeLayout += this.gridWorkflows_InitializeLayout;

                this.gridArchivedWorkflos.InitializeLayout += this.GridArchivedWorkflos_InitializeLayout;
                this.gridArchivedWorkflos.InitializeRow += this.gridArchivedWorkflows_InitializeRow;
            }
        }


        /// <summary>
        /// Clears every column filter on the running grid's top band when the incoming action is
        /// Reload. Other action types are ignored.
        /// </summary>
        private void ctrlWorkflowFulltextSearch1_HandleAction(object sender,
                                                              HandleActionEventArgs e)
        {
            if (e.ActionType == HandleActionEventArgs.ActionTypes.Reload)
            {
                this.gridWorkflows.DisplayLayout.Bands[0].ColumnFilters.ClearAllFilters();
            }
        }


        /// <summary>
        /// Sorts search hits into four groups by Status: WaitingForAction, Sended, WaitingForPickUp
        /// and everything else. Each group's ids go to its own WorkflowManagerBase query, one set
        /// for each tab. Results are appended in that group order, bound to the grid of the
        /// requested tab, and the first row is selected. Example: 5 hits, 2 WaitingForAction, 1
        /// Sended and 2 Completed, give the order 2+1+2 and the caption count 5. Search types other
        /// than Workflows and Archived change nothing.
        /// </summary>
        public void SetSearchResults(FulltextSearchResult[] results, FullTextSearchSearchTypes type)
        {
            if (type == FullTextSearchSearchTypes.Workflows)
            {
                var list = new List<CWFCompletedInfo>();

                // Status is an int on the hit, so each enum is cast to int for the comparison.
                var waitForActionIds =
                    results.Where(c => c.Status == (int)JobStatus.WaitingForAction)
                           .Select(c => c.InstanceId)
                           .ToArray();
                // An empty id array still makes the call. The result's Length is read right after,
                // so the manager must return an array rather than null.
                var waitForAction = this._wm.GetWaitForActionWorkflowInfoFromIds(waitForActionIds);

                // forcing state to waitforaction cause wrong number of job state
                for (int i = 0; i < waitForAction.Length; i++)
                {
                    // The override is applied before the objects reach the grid, so
                    // InitializeRow's status text reflects the group status rather than the stored
                    // one.
                    waitForAction[i].ExecutionState = JobStatus.WaitingForAction;
                }

                if (waitForAction.Length > 0)
                {
                    list.AddRange(waitForAction);
                }

                var sendedIds =
                    results.Where(c => c.Status == (int)JobStatus.Sended)
                           .Select(c => c.InstanceId)
                           .ToArray();
                var sended = this._wm.GetSendedWorkflowInfoFromIds(sendedIds);

                // forcing state to Sended cause wrong number of job state
                for (int i = 0; i < sended.Length; i++)
                {
                    sended[i].ExecutionState = JobStatus.Sended;
                }

                if (sended.Length > 0)
                {
                    list.AddRange(sended);
                }

                var waitingForPickUpIds =
                    results.Where(c => c.Status == (int)JobStatus.WaitingForPickUp)
                           .Select(c => c.InstanceId)
                           .ToArray();
                var waitingForPickUp = this._wm.GetWaitForPickUpWorkflowInfoFromIds(waitingForPickUpIds);

                // forcing state to Waitingforpickup cause wrong number of job state
                for (int i = 0; i < waitingForPickUp.Length; i++)
                {
                    waitingForPickUp[i].ExecutionState = JobStatus.WaitingForPickUp;
                }

                if (waitingForPickUp.Length > 0)
                {
                    list.AddRange(waitingForPickUp);
                }

                // Collects every hit whose status is none of the three handled above, for example
                // Completed, Error or Idle.
                var other =
                    results.Where(
                        c =>
                        c.Status != (int)JobStatus.Sended
                        && c.Status != (int)JobStatus.WaitingForAction
                        && c.Status != (int)JobStatus.WaitingForPickUp)
                           .Select(c => c.InstanceId)
                           .ToArray();
                // These objects keep the ExecutionState the query returned; no override is applied
                // to this group.
                var notFinished = this._wm.GetCompletedWorkflowInfoFromIds(other);
                if (notFinished.Length > 0)
                {
                    list.AddRange(notFinished);
                }

                if (list != null)
                {
                    // Assigning the list replaces the design-time binding source. The grid then
                    // lays out its bands and initializes each row, which triggers the per-row
                    // database lookups.
                    this.gridWorkflows.DataSource = list;
                    // Guards Rows[0]: with an empty result nothing is selected and the detail
                    // panel is left as it was.
                    if (this.gridWorkflows.Rows.Count > 0)
                    {
                        // Selection is cleared before the first row is added, so exactly one row
                        // is selected. The active row is set too, because grouped grids read
                        // ActiveRow instead of the selection.
                        this.gridWorkflows.Selected.Rows.Clear();
                        this.gridWorkflows.Selected.Rows.Add(this.gridWorkflows.Rows[0]);
                        this.gridWorkflows.ActiveRow = this.gridWorkflows.Rows[0];
                    }
                    // The caption shows the number of search hits, not the number of rows bound.
                    // It can differ when a query returns fewer objects than ids.
                    this.SetResultCountTextToRunningTab(results.Length);
                }
            }
            else if (type == FullTextSearchSearchTypes.Archived)
            {
                // Mirrors the Workflows branch, but with the archived query methods,
                // CWFArchivInstanceInfo objects and the archived grid and tab.
                var list = new List<CWFArchivInstanceInfo>();

                var waitForActionIds =
                    results.Where(c => c.Status == (int)JobStatus.WaitingForAction)
                           .Select(c => c.InstanceId)
                           .ToArray();
                var waitForAction = this._wm.GetWaitForActionArchivedWorkflowInfoFromIds(waitForActionIds);

                // forcing state to waitforaction cause wrong number of job state
                for (int i = 0; i < waitForAction.Length; i++)
                {
                    waitForAction[i].ExecutionState = JobStatus.WaitingForAction;
                }

                if (waitForAction.Length > 0)
                {
                    list.AddRange(waitForAction);
                }

                var sendedIds =
                    results.Where(c => c.Status == (int)JobStatus.Sended)
                           .Select(c => c.InstanceId)
                           .ToArray();
                var sended = this._wm.GetSendedArchivedWorkflowInfoFromIds(sendedIds);

                // forcing state to Sended cause wrong number of job state
                for (int i = 0; i < sended.Length; i++)
                {
                    sended[i].ExecutionState = JobStatus.Sended;
                }

                if (sended.Length > 0)
                {
                    list.AddRange(sended);
                }

                var waitingForPickUpIds =
                    results.Where(c => c.Status == (int)JobStatus.WaitingForPickUp)
                           .Select(c => c.InstanceId)
                           .ToArray();
                var waitingForPickUp = this._wm.GetWaitForPickUpArchivedWorkflowInfoFromIds(waitingForPickUpIds);

                // forcing state to Waitingforpickup cause wrong number of job state
                for (int i = 0; i < waitingForPickUp.Length; i++)
                {
                    waitingForPickUp[i].ExecutionState = JobStatus.WaitingForPickUp;
                }

                if (waitingForPickUp.Length > 0)
                {
                    list.AddRange(waitingForPickUp);
                }

                var other =
                    results.Where(
                        c =>
                        c.Status != (int)JobStatus.Sended
                        && c.Status != (int)JobStatus.WaitingForAction
                        && c.Status != (int)JobStatus.WaitingForPickUp)
                           .Select(c => c.InstanceId)
                           .ToArray();
                // As in the running branch, objects in the remaining group keep their returned
                // ExecutionState.
                var notFinished = this._wm.GetArchivedWorkflowInfoFromIds(other);
                if (notFinished.Length > 0)
                {
                    list.AddRange(notFinished);
                }

                if (list != null)
                {
                    // Rebinding raises the archived grid's layout and row handlers that the
                    // constructor attached.
                    this.gridArchivedWorkflos.DataSource = list;
                    if (this.gridArchivedWorkflos.Rows.Count > 0)
                    {
                        this.gridArchivedWorkflos.Selected.Rows.Clear();
                        this.gridArchivedWorkflos.Selected.Rows.Add(this.gridArchivedWorkflos.Rows[0]);
                        this.gridArchivedWorkflos.ActiveRow = this.gridArchivedWorkflos.Rows[0];
                    }
                    // The count is again results.Length, shown in the second tab's caption.
                    this.SetResultCountTextToArchivedTab(results.Length);
                }
            }
        }


        /// <summary>
        /// Reads Rows[0] without checking the row count, so the grid must hold at least one row. It
        /// adds to the selection without clearing it first.
        /// </summary>
        public void SetArchivedFirstRowActive()
        {
            this.gridArchivedWorkflos.Selected.Rows.Add(this.gridArchivedWorkflos.Rows[0]);
            this.gridArchivedWorkflos.ActiveRow = this.gridArchivedWorkflos.Rows[0];
        }

        /// <summary>
        /// Same precondition as the archived version: the running grid must have a row, or indexing
        /// Rows[0] fails.
        /// </summary>
        public void SetRunningsFirstRowActive()
        {
            this.gridWorkflows.Selected.Rows.Add(this.gridWorkflows.Rows[0]);
            this.gridWorkflows.ActiveRow = this.gridWorkflows.Rows[0];
        }


        /// <summary>
        /// Shows the archived tab when the running grid is empty, otherwise the running tab.
        /// RefreshViewsTypes.ARCHIVED is 1, which is also the index of the second tab,
        /// "ArchivedWorkflows". Example: 0 running rows selects Tabs[1]; 3 rows selects Tabs[0].
        /// </summary>
        public void SetActivResultTab()
        {
            if (this.gridWorkflows.Rows.Count == 0)
            {
                this.ultraTabControl1.Tabs[(int)RefreshViewsTypes.ARCHIVED].Selected = true;
                return;
            }

            if (this.gridWorkflows.Rows.Count > 0)
            {
                this.ultraTabControl1.Tabs[0].Selected = true;
            }
        }

        /// <summary>
        /// Overwrites the designer caption. Example: nCount 3 gives "Laufende Workflows (3)".
        /// </summary>
        private void SetResultCountTextToRunningTab(int nCount)
        {
            this.ultraTabPageControl1.Tab.Text = "Laufende Workflows" + " (" + nCount.ToString() + ")";
        }

        /// <summary>
        /// Same pattern for the archived tab. Example: nCount 0 gives "Abgeschlossene und
        /// Archivierte Workflows (0)".
        /// </summary>
        private void SetResultCountTextToArchivedTab(int nCount)
        {
            this.ultraTabPageControl2.Tab.Text = "Abgeschlossene und Archivierte Workflows" + " (" + nCount.ToString() + ")";
        }


        private void ctrlWorkflowFulltextSearch1_SearchResults(object sender,
                                                               SearchResultsEventArgs e)
        {
        }

        /// <summary>
        /// Runs whenever the running grid lays out a new data source. It sorts by Erstellt, formats
        /// that column, hides helper columns when the bound type has them, and applies
        /// PrepareColumns last, so the Fibu rules win over anything set before. Erstellt is indexed
        /// without an Exists check, so every bound type must provide it. In the format, tt appends
        /// the AM/PM designator after the 24-hour HH value.
        /// </summary>
        private void gridWorkflows_InitializeLayout(object sender,
                                                    Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            // set default sorting
            this.gridWorkflows.DisplayLayout.Bands[0].SortedColumns.Add("Erstellt", true);
            this.gridWorkflows.DisplayLayout.Bands[0].Columns["Erstellt"].Format = "dd/MM/yyyy HH:mm tt";
            if (this.gridWorkflows.DisplayLayout.Bands[0].Columns.Exists("InvitedUsers"))
            {
                this.gridWorkflows.DisplayLayout.Bands[0].Columns["InvitedUsers"].Hidden = true;
            }

            if (this.gridWorkflows.DisplayLayout.Bands[0].Columns.Exists("InvitedUserString"))
            {
                this.gridWorkflows.DisplayLayout.Bands[0].Columns["InvitedUserString"].Hidden = true;
            }

            if (this.gridWorkflows.DisplayLayout.Bands[0].Columns.Exists("AbsenderFullname"))
            {
                this.gridWorkflows.DisplayLayout.Bands[0].Columns["AbsenderFullname"].Hidden = true;
            }

            if (this.gridWorkflows.DisplayLayout.Bands[0].Columns.Exists("EmpfaengerString"))
            {
                this.gridWorkflows.DisplayLayout.Bands[0].Columns["EmpfaengerString"].Hidden = true;
            }

            if (this.gridWorkflows.DisplayLayout.Bands[0].Columns.Exists("MandDescription"))
            {
                this.gridWorkflows.DisplayLayout.Bands[0].Columns["MandDescription"].Hidden = true;
            }

            if (this.gridWorkflows.DisplayLayout.Bands[0].Columns.Exists("ExecutionStateString"))
            {
                this.gridWorkflows.DisplayLayout.Bands[0].Columns["ExecutionStateString"].Hidden = true;
            }

            if (this.gridWorkflows.DisplayLayout.Bands[0].Columns.Exists("ErstelltString"))
            {
                this.gridWorkflows.DisplayLayout.Bands[0].Columns["ErstelltString"].Hidden = true;
            }

            if (this.gridWorkflows.DisplayLayout.Bands[0].Columns.Exists("ContainsExternUserString"))
            {
                this.gridWorkflows.DisplayLayout.Bands[0].Columns["ContainsExternUserString"].Hidden = true;
            }

            if (this.gridWorkflows.DisplayLayout.Bands[0].Columns.Exists("EmpfaengerArtString"))
            {
                this.gridWorkflows.DisplayLayout.Bands[0].Columns["EmpfaengerArtString"].Hidden = true;
            }

            if (this.gridWorkflows.DisplayLayout.Bands[0].Columns.Exists("AbholerFullName"))
            {
                this.gridWorkflows.DisplayLayout.Bands[0].Columns["AbholerFullName"].Hidden = true;
            }

            if (this.gridWorkflows.DisplayLayout.Bands[0].Columns.Exists("ABGEHOLT_AMString"))
            {
                this.gridWorkflows.DisplayLayout.Bands[0].Columns["ABGEHOLT_AMString"].Hidden = true;
            }
            this.PrepareColumns(this.gridWorkflows);
        }

        /// <summary>
        /// Archived counterpart of the layout handler. It also formats ABGEHOLT_AM, and indexes
        /// both date columns directly, so the bound type must expose Erstellt and ABGEHOLT_AM.
        /// </summary>
        private void GridArchivedWorkflos_InitializeLayout(object sender,
                                                           InitializeLayoutEventArgs e)
        {
            // set default sorting
            this.gridArchivedWorkflos.DisplayLayout.Bands[0].SortedColumns.Add("Erstellt", true);

            this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns["Erstellt"].Format = "dd/MM/yyyy HH:mm tt";
            this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns["ABGEHOLT_AM"].Format = "dd/MM/yyyy HH:mm tt";

            if (this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns.Exists("InvitedUsers"))
            {
                this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns["InvitedUsers"].Hidden = true;
            }

            if (this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns.Exists("InvitedUserString"))
            {
                this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns["InvitedUserString"].Hidden = true;
            }

            if (this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns.Exists("AbsenderFullname"))
            {
                this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns["AbsenderFullname"].Hidden = true;
            }

            if (this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns.Exists("EmpfaengerString"))
            {
                this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns["EmpfaengerString"].Hidden = true;
            }

            if (this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns.Exists("MandDescription"))
            {
                this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns["MandDescription"].Hidden = true;
            }

            if (this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns.Exists("ExecutionStateString"))
            {
                this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns["ExecutionStateString"].Hidden = true;
            }

            if (this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns.Exists("ErstelltString"))
            {
                this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns["ErstelltString"].Hidden = true;
            }

            if (this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns.Exists("ContainsExternUserString"))
            {
                this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns["ContainsExternUserString"].Hidden = true;
            }

            if (this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns.Exists("EmpfaengerArtString"))
            {
                this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns["EmpfaengerArtString"].Hidden = true;
            }

            if (this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns.Exists("AbholerFullName"))
            {
                this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns["AbholerFullName"].Hidden = true;
            }

            if (this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns.Exists("ABGEHOLT_AMString"))
            {
                this.gridArchivedWorkflos.DisplayLayout.Bands[0].Columns["ABGEHOLT_AMString"].Hidden = true;
            }

            this.PrepareColumns(this.gridArchivedWorkflos);
        }

        /// <summary>
        /// Switches Infragistics controls to German UI strings, but only at run time.
        /// </summary>
        private void CtrlWorkflowMonitor_Load(object sender,
                                              EventArgs e)
        {
            if (!this.DesignMode)
            {
                CHelpers.SetInfragisticsCtrlGermanLanguage();
            }
        }

        /// <summary>
        /// Must run before any data is bound. Later handlers read _usrContext, _wm and _con without
        /// further setup. The connection is opened outside the try block, so a failed Open
        /// propagates to the caller. Only the style loading, which runs only for the _OEM_DEU OEM
        /// type, has its exceptions swallowed.
        /// </summary>
        public void InitializeControl(UniarchModul modul,
                                      CUserContext userContext)
        {
            this._usrContext = userContext;
            this._wm = new WorkflowManagerBase(userContext.Data.SystemContext.Data.GetBaseSystemContext());
            this._con = new OdbcConnection(userContext.Data.SystemContext.Data.DBContext.ConnStrUD);
            this._con.Open();
            try
            {
                if (userContext.Data.SystemContext.Data.OEM == UAManagement.OEM_TYPE._OEM_DEU)
                {
                    StyleManager.Load(userContext.Data.VIEW_UASTYLE);
                }
            }
            catch (Exception)
            {
                // ignore if no style is available
            }
        }

        /// <summary>
        /// Appends one two-column row to a detail panel: a bold description label in column 0 and a
        /// plain value label in column 1. The bold Font is created per call and is later disposed
        /// by ClearDetailPanel. With bBackColored set, an even _nRowCounter shades both labels.
        /// Example: after a reset to 1, history entry 1 stays plain, entry 2 is shaded and entry 3
        /// stays plain.
        /// </summary>
        private void BuildTableRow(string sDescription,
                                   string sValue,
                                   TableLayoutPanelExt panel,
                                   bool bBackColored = false)
        {
            Label descriptionLabel = new Label();
            descriptionLabel.Font = new Font(this.Font, FontStyle.Bold);
            descriptionLabel.Text = sDescription;
            descriptionLabel.AutoSize = true;
            descriptionLabel.Dock = DockStyle.Fill;

            Label valueLabel = new Label();
            valueLabel.Text = sValue;
            valueLabel.AutoSize = true;
            valueLabel.Dock = DockStyle.Fill;

            // RowCount is raised first, and the incremented value is then used as the row index
            // for both labels.
            panel.RowCount += 1;

            if (bBackColored)
            {
                if (this._nRowCounter % 2 == 0)
                {
                    descriptionLabel.BackColor = Color.FromKnownColor(KnownColor.MenuBar);
                    valueLabel.BackColor = Color.FromKnownColor(KnownColor.MenuBar);
                }
                this._nRowCounter++;
            }

            panel.Controls.Add(descriptionLabel, 0, panel.RowCount);
            panel.Controls.Add(valueLabel, 1, panel.RowCount);
        }

        /// <summary>
        /// Adds an almost invisible row (a 1×1 panel) after each history entry to separate
        /// consecutive entries. It does not touch _nRowCounter, so the shading alternation
        /// continues across it.
        /// </summary>
        private void BuildPlaceHolderRow(TableLayoutPanelExt panel)
        {
            Panel valueLabel = new Panel();
            valueLabel.Size = new Size(1, 1);

            panel.RowCount += 1;

            panel.Controls.Add(valueLabel, 0, panel.RowCount);
            panel.Controls.Add(valueLabel, 1, panel.RowCount);
        }

        /// <summary>
        /// Removes and disposes every child of a detail panel. Fonts are collected before Clear so
        /// they can still be reached. Only fonts that differ by reference from the panel's own font
        /// are disposed: labels that inherit the panel font return that same object and are
        /// skipped. That leaves the bold fonts made in BuildTableRow. Controls are disposed before
        /// their fonts.
        /// </summary>
        private void ClearDetailPanel(TableLayoutPanelExt panel)
        {
            Control[] oldControls = panel.Controls.Cast<Control>().ToArray();
            Font[] ownFonts = oldControls.Select(c => c.Font).Where(f => !ReferenceEquals(f, panel.Font)).ToArray();
            panel.Controls.Clear();
            foreach (Control control in oldControls)
            {
                control.Dispose();
            }
            foreach (Font font in ownFonts)
            {
                font.Dispose();
            }
        }

        /// <summary>
        /// Fills the archived grid's unbound columns for one row. Rows without cells are skipped.
        /// </summary>
        private void gridArchivedWorkflows_InitializeRow(object sender,
                                                         Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
        {
            var row = e.Row;
            if (row == null || row.Cells.Count == 0)
            {
                return;
            }

            // change EmpfaengerArt from number to Benutzer oder Gruppe
            int iempfaengerart = 0;
            // Non-numeric text parses to 0 and so counts as "Benutzer". Any other number, for
            // example "1" or "2", gives "Gruppe".
            int.TryParse(row.Cells["EmpfaengerArt"].Text, out iempfaengerart);
            if (iempfaengerart == 0)
            {
                row.Cells["Unbound_EmpfaengerArt"].Value = "Benutzer";
            }
            else
            {
                row.Cells["Unbound_EmpfaengerArt"].Value = "Gruppe";
            }

            // change ExecutionStatus form number to string (bisschen unnötig...)
            var status = JobStatus.Idle;
            // On a parse failure, Enum.TryParse sets the out value to default(JobStatus),
            // replacing the Idle initializer. A status with no case below leaves the cell
            // unset.
            Enum.TryParse(row.Cells["ExecutionState"].Text, out status);
            // The labels for WaitingForAction and WaitingForPickUp here ("Aktion getätigt",
            // "Abgeholt") differ from the running grid's wording for the same states.
            switch (status)
            {
                case JobStatus.InProgess:
                    row.Cells["Unbound_ExecutionState"].Value = "In Bearbeitung";
                    break;
                case JobStatus.Completed:
                    row.Cells["Unbound_ExecutionState"].Value = "Fertig";
                    break;
                case JobStatus.ReInitialize:
                    row.Cells["Unbound_ExecutionState"].Value = "Reinitialisiert";
                    break;
                case JobStatus.Idle:
                    row.Cells["Unbound_ExecutionState"].Value = "Wartend";
                    break;
                case JobStatus.Interupted:
                    row.Cells["Unbound_ExecutionState"].Value = "Abgebrochen";
                    break;
                case JobStatus.Error:
                    row.Cells["Unbound_ExecutionState"].Value = "Fehler";
                    break;
                case JobStatus.Finished:
                    row.Cells["Unbound_ExecutionState"].Value = "Fertig";
                    break;
                case JobStatus.Sended:
                    row.Cells["Unbound_ExecutionState"].Value = "Gesendet";
                    break;
                case JobStatus.WaitingForAction:
                    row.Cells["Unbound_ExecutionState"].Value = "Aktion getätigt";
                    break;
                case JobStatus.WaitingForPickUp:
                    row.Cells["Unbound_ExecutionState"].Value = "Abgeholt";
                    break;
            }

            string absender = row.Cells["Absender"].Text;

            // load userdata from userdatabase
            UserInfo userInfo = User.GetById(absender, this._con);
            if (userInfo != null && userInfo.Error == null)
            {
                row.Cells["Unbound_Absender"].Value = userInfo.CombinedUserString;
            }
            else
            {
                row.Cells["Unbound_Absender"].Value = absender;
            }

            // Abholer
            absender = row.Cells["Abholer"].Text;

            // load userdata from userdatabase
            userInfo = User.GetById(absender, this._con);
            if (userInfo != null && userInfo.Error == null)
            {
                row.Cells["Unbound_Abholer"].Value = userInfo.CombinedUserString;
            }
            else
            {
                row.Cells["Unbound_Abholer"].Value = absender;
            }

            // Cast with as. The dereference below relies on every row of this grid wrapping a
            // CWFArchivInstanceInfo.
            var completedInfo = row.ListObject as CWFArchivInstanceInfo;

            // Only the value 1 counts as an external user; 0 or any other value shows "Nein".
            if (completedInfo.ContainsExternUser == 1)
            {
                row.Cells["UnboundContainsExternUser"].Value = "Ja";
            }
            else
            {
                row.Cells["UnboundContainsExternUser"].Value = "Nein";
            }

            // Rows without an end archive id are drawn in gray text.
            if (String.IsNullOrWhiteSpace(completedInfo.WF_END_ARCHIVID))
            {
                row.CellAppearance.ForeColor = Color.Gray;
            }

            int mandID = -1;
            // An unparsable MandNr becomes -1. The cell then shows DBNull instead of a number, but
            // the client query below still runs with -1.
            if (!Int32.TryParse(row.Cells["MandNr"].Text, out mandID))
            {
                mandID = -1;
            }
            if (mandID == -1)
            {
                row.Cells["Unbound_MandNr"].Value = DBNull.Value;
            }
            else
            {
                row.Cells["Unbound_MandNr"].Value = mandID;
            }

            int kanzlei = -1;
            // On failure TryParse sets kanzlei to 0, so an empty Kanzlei cell queries KANZLEI=0
            // rather than -1.
            Int32.TryParse(row.Cells["Kanzlei"].Text, out kanzlei);
            string query = string.Format("SELECT BESCHR FROM MANDANTEN WHERE MANDANTENNR={0} AND KANZLEI={1} AND FIBU={2}",
                                          mandID,
                                          kanzlei,
                                          (int)this._usrContext.Data.SystemContext.Data.Fibu);
            // Each row opens its own connection for the client-name query. A null scalar (no
            // matching MANDANTEN row) leaves Unbound_Mandantenname unset.
            using (OdbcConnection conn = new OdbcConnection(this._usrContext.Data.SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                var cmd = new OdbcCommand(query, conn);
                object result = cmd.ExecuteScalar();

                if (result != null)
                {
                    row.Cells["Unbound_Mandantenname"].Value = result.ToString();
                }

                // This check compares the raw text with "0", unlike the parsed value used earlier.
                // So text "00" shows "Benutzer" but takes the else branch and copies An unchanged
                // into Fullname.
                if (row.Cells["EmpfaengerArt"].Text.Equals("0"))
                {
                    userInfo = User.GetById(row.Cells["An"].Text, this._con);
                    if (userInfo != null && userInfo.Error == null)
                    {
                        row.Cells["Fullname"].Value = userInfo.CombinedUserString;
                    }
                }
                else
                {
                    row.Cells["Fullname"].Value = row.Cells["An"].Text;
                }
            }
        }

        /// <summary>
        /// Fills the running grid's unbound columns, much like the archived handler. It has no
        /// Abholer lookup and no gray rows, but it adds the invited-user list. The recipient lookup
        /// is skipped for blank An, and Fullname is set whenever a UserInfo comes back, even one
        /// carrying an Error.
        /// </summary>
        private void gridWorkflows_InitializeRow(object sender,
                                                 Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
        {
            var row = e.Row;
            if (row == null || row.Cells.Count == 0)
            {
                return;
            }

            // change EmpfaengerArt from number to Benutzer oder Gruppe
            int iempfaengerart = 0;
            int.TryParse(row.Cells["EmpfaengerArt"].Text, out iempfaengerart);
            if (iempfaengerart == 0)
            {
                row.Cells["Unbound_EmpfaengerArt"].Value = "Benutzer";
            }
            else
            {
                row.Cells["Unbound_EmpfaengerArt"].Value = "Gruppe";
            }

            // change ExecutionStatus form number to string (bisschen unnötig...)
            var status = JobStatus.Idle;
            // The cell text may hold either an enum name or its number. A defined value matched by
            // no case below leaves Unbound_ExecutionState empty.
            Enum.TryParse(row.Cells["ExecutionState"].Text, out status);
            switch (status)
            {
                case JobStatus.InProgess:
                    row.Cells["Unbound_ExecutionState"].Value = "In Bearbeitung";
                    break;
                case JobStatus.Completed:
                    row.Cells["Unbound_ExecutionState"].Value = "Fertig";
                    break;
                case JobStatus.ReInitialize:
                    row.Cells["Unbound_ExecutionState"].Value = "Reinitialisiert";
                    break;
                case JobStatus.Idle:
                    row.Cells["Unbound_ExecutionState"].Value = "Wartend";
                    break;
                case JobStatus.Interupted:
                    row.Cells["Unbound_ExecutionState"].Value = "Abgebrochen";
                    break;
                case JobStatus.Error:
                    row.Cells["Unbound_ExecutionState"].Value = "Fehler";
                    break;
                case JobStatus.Finished:
                    row.Cells["Unbound_ExecutionState"].Value = "Fertig";
                    break;
                case JobStatus.Sended:
                    row.Cells["Unbound_ExecutionState"].Value = "Gesendet";
                    break;
                case JobStatus.WaitingForAction:
                    row.Cells["Unbound_ExecutionState"].Value = "Auf Aktion wartend";
                    break;
                case JobStatus.WaitingForPickUp:
                    row.Cells["Unbound_ExecutionState"].Value = "Auf Abholung wartend";
                    break;
            }

            string senderb = row.Cells["Absender"].Text;

            // load userdata from userdatabase
            UserInfo userInfo = User.GetById(senderb, this._con);
            if (userInfo != null && userInfo.Error == null)
            {
                row.Cells["Unbound_Absender"].Value = userInfo.CombinedUserString;
            }
            else
            {
                row.Cells["Unbound_Absender"].Value = senderb;
            }

            // Read through the shared base type, so both completed and other info objects from
            // SetSearchResults supply ContainsExternUser.
            var completedInfo = row.ListObject as CWFInstanceInfoBase;

            if (completedInfo.ContainsExternUser == 1)
            {
                row.Cells["UnboundContainsExternUser"].Value = "Ja";
            }
            else
            {
                row.Cells["UnboundContainsExternUser"].Value = "Nein";
            }


            // set Invited User
            if (row.ListObject is CWFCompletedInfo)
            {
                CWFCompletedInfo completedInfo2 = row.ListObject as CWFCompletedInfo;
                if (completedInfo2.InvitedUsers.Length > 0)
                {
                    row.Cells["Unbound_InvitedUsers"].Value = String.Join(",", completedInfo2.InvitedUsers.Select(c => c.Fullname));
                }
            }
            int mandID = -1;
            if (!Int32.TryParse(row.Cells["MandNr"].Text, out mandID))
            {
                mandID = -1;
            }
            if (mandID == -1)
            {
                row.Cells["Unbound_MandNr"].Value = DBNull.Value;
            }
            else
            {
                row.Cells["Unbound_MandNr"].Value = mandID;
            }

            int kanzlei = -1;
            Int32.TryParse(row.Cells["Kanzlei"].Text, out kanzlei);
            string query = string.Format("SELECT BESCHR FROM MANDANTEN WHERE MANDANTENNR={0} AND KANZLEI={1} AND FIBU={2}",
                                          mandID,
                                          kanzlei,
                                          (int)this._usrContext.Data.SystemContext.Data.Fibu);
            // As in the archived handler, a separate connection is opened for each row's
            // client-name query.
            using (OdbcConnection conn = new OdbcConnection(this._usrContext.Data.SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                var cmd = new OdbcCommand(query, conn);
                object result = cmd.ExecuteScalar();

                if (result != null)
                {
                    row.Cells["Unbound_Mandantenname"].Value = result.ToString();
                }

                if (row.Cells["EmpfaengerArt"].Text.Equals("0"))
                {
                    if (!string.IsNullOrWhiteSpace(row.Cells["An"].Text))
                    {
                        userInfo = User.GetById(row.Cells["An"].Text, this._con);
                        if (userInfo != null)
                        {
                            row.Cells["Fullname"].Value = userInfo.CombinedUserString;
                        }
                    }
                }
                else
                {
                    row.Cells["Fullname"].Value = row.Cells["An"].Text;
                }
            }
        }

        /// <summary>
        /// On right-click it finds the cell under the pointer. It does nothing for a filter-row
        /// cell while no row is selected; otherwise it opens the actions menu at the click point
        /// and selects the clicked row. Any exception is swallowed, so a right-click never surfaces
        /// an error.
        /// </summary>
        private void gridWorkflows_MouseUp(object sender,
                                           MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                try
                {
                    Point point = new Point(e.X, e.Y);
                    UltraGridCell cell = (sender as UltraGrid).DisplayLayout.UIElement.ElementFromPoint(point).GetContext(typeof(UltraGridCell)) as UltraGridCell;
                    if (cell.IsFilterRowCell && this.gridWorkflows.Selected.Rows.Count == 0)
                    {
                        return;
                    }

                    if (cell != null)
                    {
                        this.cmsActions.Show(this.gridWorkflows, point);
                        cell.Row.Selected = true;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Carries a WorkflowContainerInfo built by FireWorkflowSelectedIfRowSelected.
        /// </summary>
        public event EventHandler<WorkflowSelectedEventArgs> WorkflowSelected;

        /// <summary>
        /// Rebuilds the archived detail panel from the selected workflow. An empty selection just
        /// clears the panel. Otherwise the panel is cleared and given one fixed 15 px row style
        /// (the Count check right after Clear is always true). Workflow data is then fetched and
        /// listed. The try/finally resumes layout even when the missing-manager exception is
        /// thrown.
        /// </summary>
        private void gridArchivedWorkflows_AfterSelectChange(object sender,
                                                             AfterSelectChangeEventArgs e)
        {
            if (this.gridArchivedWorkflos.Selected.Rows.Count == 0 || this.gridArchivedWorkflos.Selected.Rows[0].Cells == null)
            {
                this.tableLayoutPanelExt1.SuspendLayout();
                this.ClearDetailPanel(this.tableLayoutPanelExt1);
                this.tableLayoutPanelExt1.RowStyles.Clear();
                this.tableLayoutPanelExt1.ResumeLayout();
                return;
            }
            try
            {
                this.tableLayoutPanelExt1.SuspendLayout();
                this.ClearDetailPanel(this.tableLayoutPanelExt1);
                this.tableLayoutPanelExt1.RowStyles.Clear();

                if (this.tableLayoutPanelExt1.RowStyles.Count == 0)
                {
                    this.tableLayoutPanelExt1.RowStyles.Add(new RowStyle(SizeType.Absolute, 15));
                }

                if (this.gridArchivedWorkflos.Selected.Rows.Count > 0)
                {
                    CWFArchivInstanceInfo completedInfo = null;

                    // When the first row is a group-by row the grid is grouped, and the selection
                    // may be a group row. The active row is used instead, since it holds the data
                    // object.
                    if (this.gridArchivedWorkflos.Rows[0].IsGroupByRow)
                    {
                        completedInfo = (CWFArchivInstanceInfo)this.gridArchivedWorkflos.ActiveRow.ListObject;
                    }
                    else
                    {
                        completedInfo = (CWFArchivInstanceInfo)this.gridArchivedWorkflos.Selected.Rows[0].ListObject;
                    }

                    // workflow selected and send event
                    if (this.IsWorkflowMonitorViewEnabled)
                    {
                        // this will only fire the workflow selected event but does it nothing with the result
                        this.FireWorkflowSelectedIfRowSelected(WorkflowContainerInfo.ContainerType.DOC);
                    }
                    if (this._wm == null)
                    {
                        throw new ArgumentNullException("WorkflowManager", "Steuerelement wurde nicht Initialisiert.\nBitte führen Sie InitializeControl(...) aus.");
                    }

                    // Details are reloaded by WF_ID through the shared connection rather than
                    // taken from the grid object. A null result leaves the panel empty apart from
                    // the row style.
                    var workflowDefinition = this._wm.GetWFInstanceInfo(completedInfo.WF_ID, this._con);

                    if (workflowDefinition != null)
                    {
                        this.BuildTableRow("Workflowname : ", workflowDefinition.WFInfo.Name, this.tableLayoutPanelExt1);
                        this.BuildTableRow("Ausführungsstatus : ", JobStatusConverter.Convert(workflowDefinition.ExecutionState), this.tableLayoutPanelExt1);
                        this.BuildTableRow("Mandantennummer : ", workflowDefinition.Endablage.MandNr.ToString(), this.tableLayoutPanelExt1);
                        // Kanzlei and BetriebNr appear only when positive, so 0 or negative values
                        // add no row.
                        if (workflowDefinition.Endablage.Kanzlei > 0)
                        {
                            this.BuildTableRow("Kanzleinummer : ", workflowDefinition.Endablage.Kanzlei.ToString(), this.tableLayoutPanelExt1);
                        }
                        if (workflowDefinition.Endablage.BetriebNr > 0)
                        {
                            this.BuildTableRow("Betriebnummer : ", workflowDefinition.Endablage.BetriebNr.ToString(), this.tableLayoutPanelExt1);
                        }
                        if (workflowDefinition.Info1 != null)
                        {
                            foreach (KeyValuePair<string, string> info in workflowDefinition.Info1)
                            {
                                this.BuildTableRow(info.Key + " :", info.Value, this.tableLayoutPanelExt1);
                            }
                        }
                        if (workflowDefinition.History.Length > 0)
                        {
                            this.BuildTableRow("Historien Einträge : ", string.Empty, this.tableLayoutPanelExt1);
                            // The reset makes the first history entry unshaded and alternates from
                            // there.
                            this._nRowCounter = 1;
                            foreach (var e2 in workflowDefinition.History)
                            {
                                // A null TEXT becomes empty. Uppercasing makes the prefix test
                                // case-insensitive: "Genehmigt …" matches and gets UserInfo
                                // appended in parentheses.
                                string upperText = (e2.TEXT ?? "").ToUpper();
                                if (upperText.StartsWith("GENEHMIGT")
                                    || upperText.StartsWith("ABGELEHNT")
                                    || upperText.StartsWith("ZUR KENNTNIS GENOMMEN"))
                                {
                                    // Description format is two spaces, the full name, the
                                    // timestamp as dd.MM.yyyy H:mm:ss in parentheses, and a
                                    // trailing colon.
                                    this.BuildTableRow($"  {e2.Fullname} ({e2.TIME_STAMP:dd.MM.yyyy H:mm:ss})  : ", e2.TEXT + "  (" + e2.UserInfo + ")", this.tableLayoutPanelExt1, true);
                                }
                                else
                                {
                                    this.BuildTableRow($"  {e2.Fullname} ({e2.TIME_STAMP:dd.MM.yyyy H:mm:ss})  : ",
                                                       e2.TEXT ?? "",
                                                       this.tableLayoutPanelExt1,
                                                       true);
                                }

                                this.BuildPlaceHolderRow(this.tableLayoutPanelExt1);
                            }
                        }
                        if (workflowDefinition.InvitedUsers != null && workflowDefinition.InvitedUsers.Length > 0)
                        {
                            this.BuildTableRow("Eingeladene Benutzer/Gruppe : ", string.Empty, this.tableLayoutPanelExt1);
                            foreach (var user in workflowDefinition.InvitedUsers)
                            {
                                this.BuildTableRow($"  Am {user.Invite_Date} : ", user.Fullname, this.tableLayoutPanelExt1);
                            }
                        }
                        // A final empty row closes the table so the last real row is not
                        // stretched.
                        this.BuildTableRow("", "", this.tableLayoutPanelExt1);
                    }
                }
            }
            finally
            {
                this.tableLayoutPanelExt1.ResumeLayout();
            }
        }

        /// <summary>
        /// Running counterpart of the archived detail builder. It raises WorkflowSelected with
        /// FOLDER, and when InvitedUsers is null it raises RefreshView instead of listing invited
        /// users.
        /// </summary>
        private void gridWorkflows_AfterSelectChange(object sender,
                                                     AfterSelectChangeEventArgs e)
        {
            if (this.gridWorkflows.Selected.Rows.Count == 0 || this.gridWorkflows.Selected.Rows[0].Cells == null)
            {
                this.tableLayoutPanel1.SuspendLayout();
                this.ClearDetailPanel(this.tableLayoutPanel1);
                this.tableLayoutPanel1.RowStyles.Clear();
                this.tableLayoutPanel1.ResumeLayout();
                return;
            }
            try
            {
                this.tableLayoutPanel1.SuspendLayout();
                this.ClearDetailPanel(this.tableLayoutPanel1);
                this.tableLayoutPanel1.RowStyles.Clear();

                if (this.tableLayoutPanel1.RowStyles.Count == 0)
                {
                    this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 15));
                }

                if (this.gridWorkflows.Selected.Rows.Count > 0)
                {
                    CWFCompletedInfo completedInfo = null;

                    // Grouped grids expose group rows in the selection, so the active row's data
                    // object is used instead.
                    if (this.gridWorkflows.Rows[0].IsGroupByRow)
                    {
                        completedInfo = (CWFCompletedInfo)this.gridWorkflows.ActiveRow.ListObject;
                    }
                    else
                    {
                        completedInfo = (CWFCompletedInfo)this.gridWorkflows.Selected.Rows[0].ListObject;
                    }

                    // workflow selected and send event
                    if (this.IsWorkflowMonitorViewEnabled)
                    {
                        // this will only fire the workflow selected event but does it nothing with the result
                        this.FireWorkflowSelectedIfRowSelected(WorkflowContainerInfo.ContainerType.FOLDER);
                    }

                    if (this._wm == null)
                    {
                        throw new ArgumentNullException("WorkflowManager", "Steuerelement wurde nicht Initialisiert.\nBitte führen Sie InitializeControl(...) aus.");
                    }

                    // Same lookup as the archived panel, keyed by the selected object's WF_ID.
                    var workflowDefinition = this._wm.GetWFInstanceInfo(completedInfo.WF_ID, this._con);

                    if (workflowDefinition != null)
                    {
                        this.BuildTableRow("Workflowname : ", workflowDefinition.WFInfo.Name, this.tableLayoutPanel1);

                        this.BuildTableRow("Ausführungsstatus : ", JobStatusConverter.Convert(workflowDefinition.ExecutionState), this.tableLayoutPanel1);

                        this.BuildTableRow("Mandantennummer : ", workflowDefinition.Endablage.MandNr.ToString(), this.tableLayoutPanel1);
                        if (workflowDefinition.Endablage.Kanzlei > 0)
                        {
                            this.BuildTableRow("Kanzleinummer : ", workflowDefinition.Endablage.Kanzlei.ToString(), this.tableLayoutPanel1);
                        }
                        if (workflowDefinition.Endablage.BetriebNr > 0)
                        {
                            this.BuildTableRow("Betriebnummer : ", workflowDefinition.Endablage.BetriebNr.ToString(), this.tableLayoutPanel1);
                        }
                        if (workflowDefinition.Info1 != null)
                        {
                            foreach (KeyValuePair<string, string> info in workflowDefinition.Info1)
                            {
                                this.BuildTableRow(info.Key + " :", info.Value, this.tableLayoutPanel1);
                            }
                        }
                        if (workflowDefinition.History.Length > 0)
                        {
                            this.BuildTableRow("Historien Einträge : ", string.Empty, this.tableLayoutPanel1);
                            this._nRowCounter = 1;
                            foreach (var e2 in workflowDefinition.History)
                            {
                                string upperText = (e2.TEXT ?? "").ToUpper();
                                if (upperText.StartsWith("GENEHMIGT")
                                    || upperText.StartsWith("ABGELEHNT")
                                    || upperText.StartsWith("ZUR KENNTNIS GENOMMEN"))
                                {
                                    this.BuildTableRow($"  {e2.Fullname} ({e2.TIME_STAMP:dd.MM.yyyy H:mm:ss})  : ", e2.TEXT + "  (" + e2.UserInfo + ")", this.tableLayoutPanel1, true);
                                }
                                else
                                {
                                    this.BuildTableRow($"  {e2.Fullname} ({e2.TIME_STAMP:dd.MM.yyyy H:mm:ss})  : ", e2.TEXT ?? "", this.tableLayoutPanel1, true);
                                }
                                this.BuildPlaceHolderRow(this.tableLayoutPanel1);
                            }
                        }
                        // A null array is treated differently from an empty one. An empty array
                        // just adds no rows, while null raises RefreshView while the panel is
                        // still being built.
                        if (workflowDefinition.InvitedUsers != null)
                        {
                            if (workflowDefinition.InvitedUsers.Length > 0)
                            {
                                this.BuildTableRow("Eingeladene Benutzer/Gruppe : ", string.Empty, this.tableLayoutPanel1);
                                foreach (var user in workflowDefinition.InvitedUsers)
                                {
                                    this.BuildTableRow($"  Am {user.Invite_Date} : ", user.Fullname, this.tableLayoutPanel1);
                                }
                            }
                        }
                        else
                        {
                            if (this.RefreshView != null)
                            {
                                this.RefreshView(this, new EventArgs());
                            }
                        }
                        this.BuildTableRow("", "", this.tableLayoutPanel1);
                    }
                }
            }
            finally
            {
                this.tableLayoutPanel1.ResumeLayout();
            }
        }

        /// <summary>
        /// Starts the external tracker for the selected running workflow, only while the running
        /// tab is selected and a row is selected. The exe path comes from the directory context. If
        /// the file is missing, a detail message box points to the WORKFLOWTRACKER entry and
        /// nothing starts.
        /// </summary>
        private void tsmi_TrackWorkflow_Click(object sender,
                                              EventArgs e)
        {
            if (this.ultraTabControl1.SelectedTab.Key == "RunningWorkflows" && this.gridWorkflows.Selected.Rows.Count > 0)
            {
                var completedInfo = (CWFCompletedInfo)this.gridWorkflows.Selected.Rows[0].ListObject;
                // Example: WF_ID X gives the argument string --INSTANCEID='X'.
                string strArguments = $"--INSTANCEID='{completedInfo.WF_ID}'";
                string SOFTWARE_EXE = string.Empty;

                SOFTWARE_EXE = this._usrContext.Data.SystemContext.Data.DirectoryContext.Exe.WORKFLOWTRACKER;

                if (!File.Exists(SOFTWARE_EXE))
                {
                    string detail = "Bitte überprüfen Sie die Einstellung in der unides.ini unter der Sektion \"EXE\" für den Eintrag \"WORKFLOWTRACKER\".";
                    DetailMessageBox.Show("Workflowtracker konnte nicht gefunden werden.", "Workflowtracking", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, true, detail, false, true);
                    return;
                }

                // The wait dialog stays up for the whole using block, which ends only when the
                // named event is set.
                using (var dlg = DlgFuzzyWait.ShowAsyncWhileNotCancelled("Starte Workflowtracking..."))
                {
                    // An auto-reset event named after the WF_ID. WaitOne below has no timeout, so
                    // this handler returns only after some process sets an event of that name.
                    EventWaitHandle handle = new EventWaitHandle(false, EventResetMode.AutoReset, completedInfo.WF_ID);
                    handle.Reset();
                    CHelpers.StartProcess(SOFTWARE_EXE, strArguments, false);

                    handle.WaitOne();
                }
            }
        }

        /// <summary>
        /// Scans the top-level rows for an exact, case-sensitive WF_ID match. It activates and
        /// selects the first match and returns its index; for example, a match in the third row
        /// returns 2. Without a match it clears the active row and returns -1. sWF_ID must not be
        /// null, since Equals is called on it.
        /// </summary>
        public int ActivateSelectedUID(string sWF_ID)
        {
            // suche Container id in allen gitterzeilen
            if (this.gridWorkflows.DisplayLayout != null)
            {
                for (int iRow = 0; iRow < this.gridWorkflows.Rows.Count; iRow++)
                {
                    if (this.gridWorkflows.Rows[iRow].Cells != null)
                    {
                        if (sWF_ID.Equals(this.gridWorkflows.Rows[iRow].Cells["WF_ID"].Text))
                        {
                            this.gridWorkflows.Rows[iRow].Activated = true;
                            this.gridWorkflows.Rows[iRow].Selected = true;
                            return iRow;
                        }
                    }
                }
            }
            this.gridWorkflows.ActiveRow = null;
            return -1;
        }


        /// <summary>
        /// Covers Enter while the running grid has focus. ProcessCmdKey skips the running tab in
        /// exactly that case, so the two paths do not both fire for one key press.
        /// </summary>
        private void gridWorkflows_KeyUp(object sender,
                                         KeyEventArgs e)
        {
            // start workflow on enter key
            if (e.KeyCode == Keys.Return && !this.IsWorkflowMonitorViewEnabled)
            {
                this.FireWorkflowSelectedIfRowSelected(WorkflowContainerInfo.ContainerType.FOLDER);
            }
        }

        /// <summary>
        /// Sets BetriebNr and Kanzlei visibility by Fibu type. No accounting and SIIDB hide both,
        /// DATEV shows only BetriebNr, DATEV M2000 shows only Kanzlei, and any other type keeps the
        /// designer settings. MandNr is always captioned "Mandant" once a context exists.
        /// </summary>
        private void PrepareColumns(UltraGrid grid)
        {
            if (this._usrContext == null)
            {
                return;
            }

            if (this._usrContext.Data.SystemContext.Data.Fibu == FIBU.FIBU__0_KEIN_FIBU__)
            {
                grid.DisplayLayout.Bands[0].Columns["BetriebNr"].Hidden = true;
                grid.DisplayLayout.Bands[0].Columns["Kanzlei"].Hidden = true;
            }
            else if (this._usrContext.Data.SystemContext.Data.Fibu == FIBU.FIBU__1_SIIDB__)
            {
                grid.DisplayLayout.Bands[0].Columns["BetriebNr"].Hidden = true;
                grid.DisplayLayout.Bands[0].Columns["Kanzlei"].Hidden = true;
            }
            else if (this._usrContext.Data.SystemContext.Data.Fibu == FIBU.FIBU__2_DATEV__)
            {
                grid.DisplayLayout.Bands[0].Columns["BetriebNr"].Hidden = false;
                grid.DisplayLayout.Bands[0].Columns["Kanzlei"].Hidden = true;
            }
            else if (this._usrContext.Data.SystemContext.Data.Fibu == FIBU.FIBU__6_DATEVM2000__)
            {
                grid.DisplayLayout.Bands[0].Columns["Kanzlei"].Hidden = false;
                grid.DisplayLayout.Bands[0].Columns["BetriebNr"].Hidden = true;
            }
            grid.DisplayLayout.Bands[0].Columns["MandNr"].Header.Caption = "Mandant";
        }

        protected override bool ProcessCmdKey(ref Message msg,
                                              Keys keyData)
        {
            // F5 raises RefreshView when FireRefreshOnF5 is set. Returning true stops further key
            // handling.
            if (keyData == Keys.F5 && this.FireRefreshOnF5)
            {
                if (this.RefreshView != null)
                {
                    this.RefreshView(this, new EventArgs());
                }
                return true;
            }

            // Enter is always consumed here, even when no event is raised. On the running tab the
            // event fires only when the grid lacks focus; on the archived tab it fires whatever
            // has focus, but both only while monitor view is off.
            if (keyData == Keys.Return)
            {
                if (this.ultraTabControl1.ActiveTab.Key == "RunningWorkflows")
                {
                    if (!this.IsWorkflowMonitorViewEnabled && !this.gridWorkflows.ContainsFocus)
                    {
                        this.FireWorkflowSelectedIfRowSelected(WorkflowContainerInfo.ContainerType.FOLDER);
                    }
                }
                else
                {
                    if (!this.IsWorkflowMonitorViewEnabled)
                    {
                        this.FireWorkflowSelectedIfRowSelected(WorkflowContainerInfo.ContainerType.DOC);
                    }
                }
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Builds a WorkflowContainerInfo from the selected row, or from the active row in a
        /// grouped grid, and raises WorkflowSelected. FOLDER reads the running grid and uses
        /// FolderID as the container id. Any other type reads the archived grid and uses
        /// WF_END_ARCHIVID. Afterwards the tab matching the container type is selected, unless the
        /// method returned early.
        /// </summary>
        public void FireWorkflowSelectedIfRowSelected(WorkflowContainerInfo.ContainerType type)
        {
            CWFCompletedInfo completedInfo = null;
            WorkflowContainerInfo info = new WorkflowContainerInfo();

            if (type == WorkflowContainerInfo.ContainerType.FOLDER)
            {
                if (this.gridWorkflows.Selected.Rows.Count == 0)
                {
                    return;
                }

                if (this.gridWorkflows.Rows[0].IsGroupByRow)
                {
                    completedInfo = (CWFCompletedInfo)this.gridWorkflows.ActiveRow.ListObject;

                    info.ContainerTyp = WorkflowContainerInfo.ContainerType.FOLDER;
                    info.CONTAINER_ID = completedInfo.FolderID;

                    info.SOURCE_MODUL = completedInfo.SOURCEMODUL;
                    info.WF_ID = completedInfo.WF_ID;
                    info.WF_MODUL = completedInfo.Modul;
                }
                else
                {
                    completedInfo = (CWFCompletedInfo)this.gridWorkflows.Selected.Rows[0].ListObject;

                    info.ContainerTyp = WorkflowContainerInfo.ContainerType.FOLDER;
                    info.CONTAINER_ID = completedInfo.FolderID;

                    info.SOURCE_MODUL = completedInfo.SOURCEMODUL;
                    info.WF_ID = completedInfo.WF_ID;
                    info.WF_MODUL = completedInfo.Modul;
                }

                // Before a running workflow is reported, a fresh connection checks whether it has
                // already been archived. If so, the user is told, RefreshView is raised, and
                // neither the event nor the tab switch happens.
                using (var conn = new OdbcConnection(this._usrContext.Data.SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    if (info.IsArchivedWorkflow(conn))
                    {
                        MessageBox.Show("Der ausgewählte Workflow wurde bereits abgeholt und befindet sich in der Liste der Archivierten Workflows.\n\nDie Anzeige wird nun Aktualisiert.", "Workflow", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        if (this.RefreshView != null)
                        {
                            this.RefreshView(this, new EventArgs());
                        }
                        return;
                    }
                }

                // The event fires only when a row object was read and someone subscribed.
                if (completedInfo != null && this.WorkflowSelected != null)
                {
                    this.WorkflowSelected(this, new WorkflowSelectedEventArgs(info));
                }
            }

            // archiv workflow
            else
            {
                if (this.gridArchivedWorkflos.Selected.Rows.Count == 0)
                {
                    return;
                }

                // The same grouped-grid rule as the running branch: group rows have no data
                // object, so the active row is read.
                if (this.gridArchivedWorkflos.Rows[0].IsGroupByRow)
                {
                    CWFArchivInstanceInfo archivedInfo = (CWFArchivInstanceInfo)this.gridArchivedWorkflos.ActiveRow.ListObject;

                    info.ContainerTyp = WorkflowContainerInfo.ContainerType.DOC;
                    info.CONTAINER_ID = archivedInfo.WF_END_ARCHIVID;

                    info.SOURCE_MODUL = archivedInfo.SOURCEMODUL;
                    info.WF_ID = archivedInfo.WF_ID;
                    info.WF_MODUL = archivedInfo.Modul;
                }
                else
                {
                    CWFArchivInstanceInfo archivedInfo = (CWFArchivInstanceInfo)this.gridArchivedWorkflos.Selected.Rows[0].ListObject;

                    info.ContainerTyp = WorkflowContainerInfo.ContainerType.DOC;
                    info.CONTAINER_ID = archivedInfo.WF_END_ARCHIVID;

                    info.SOURCE_MODUL = archivedInfo.SOURCEMODUL;
                    info.WF_ID = archivedInfo.WF_ID;
                    info.WF_MODUL = archivedInfo.Modul;
                }

                if (info != null && this.WorkflowSelected != null)
                {
                    this.WorkflowSelected(this, new WorkflowSelectedEventArgs(info));
                }
            }

            // The tab switch happens even when no WorkflowSelected handler is attached.
            if (info != null)
            {
                if (info.ContainerTyp == WorkflowContainerInfo.ContainerType.FOLDER)
                {
                    ((this.ultraTabControl1.Tabs["RunningWorkflows"])).Selected = true;
                }
                else
                {
                    ((this.ultraTabControl1.Tabs["ArchivedWorkflows"])).Selected = true;
                }
            }
        }

        private void gridWorkflows_DoubleClick(object sender,
                                               EventArgs e)
        {
        }

        /// <summary>
        /// A double-clicked running row reports its folder container, but only while monitor view
        /// is off.
        /// </summary>
        private void gridWorkflows_DoubleClickRow(object sender,
                                                  DoubleClickRowEventArgs e)
        {
            if (!this.IsWorkflowMonitorViewEnabled)
            {
                this.FireWorkflowSelectedIfRowSelected(WorkflowContainerInfo.ContainerType.FOLDER);
            }
        }

        /// <summary>
        /// Returns false only for a mouse event whose point hits no grid cell. Non-mouse events
        /// always count as a normal row.
        /// </summary>
        private bool IsNormalRow(object sender,
                                 EventArgs e)
        {
            if (e is MouseEventArgs)
            {
                MouseEventArgs evArgs = e as MouseEventArgs;

                // point u want
                Point point = new Point(evArgs.X, evArgs.Y);
                UltraGridCell cell = (sender as UltraGrid).DisplayLayout.UIElement.ElementFromPoint(point).GetContext(typeof(UltraGridCell)) as UltraGridCell;

                if (!(cell is UltraGridCell))
                {
                    return false;
                }
            }
            return true;
        }

        private void gridArchivedWorkflows_DoubleClick(object sender,
                                                       EventArgs e)
        {
        }

        /// <summary>
        /// A double-clicked archived row reports its document container, but only while monitor
        /// view is off.
        /// </summary>
        private void gridArchivedWorkflos_DoubleClickRow(object sender,
                                                         DoubleClickRowEventArgs e)
        {
            if (!this.IsWorkflowMonitorViewEnabled)
            {
                this.FireWorkflowSelectedIfRowSelected(WorkflowContainerInfo.ContainerType.DOC);
            }
        }

        /// <summary>
        /// Affects only the running grid; the archived grid's selection is left untouched.
        /// </summary>
        public void ClearSelection()
        {
            this.gridWorkflows.Selected.Rows.Clear();
            this.gridWorkflows.ActiveRow = null;
        }

        /// <summary>
        /// The designer attaches gridArchivedWorkflows_AfterSelectChange to the archived grid, not
        /// this method.
        /// </summary>
        private void gridArchivedWorkflos_AfterSelectChange(object sender,
                                                            AfterSelectChangeEventArgs e)
        {
        }

        private void gridArchivedWorkflos_MouseUp(object sender,
                                                  MouseEventArgs e)
        {
        }

        /// <summary>
        /// Passes the active tab's key ("RunningWorkflows" or "ArchivedWorkflows") as the event
        /// argument.
        /// </summary>
        public event EventHandler<string> SelectedTabChanged;

        private void ultraTabControl1_SelectedTabChanged(object sender,
                                                         Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            if (this.SelectedTabChanged != null)
            {
                this.SelectedTabChanged(this, this.ultraTabControl1.ActiveTab.Key);
            }
        }

        /// <summary>
        /// Releases the designer components and closes the shared ODBC connection if it is still
        /// open, before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
                if (this._con != null)
                {
                    if (this._con.State == ConnectionState.Open)
                    {
                        this._con.Close();
                    }
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ARCHIVED doubles as the tab index used by SetActivResultTab, so its value must stay 1 to
        /// match the second tab.
        /// </summary>
        public enum RefreshViewsTypes
        {
            ARCHIVED = 1,

            RUNNINGS = 2
        }

        /// <summary>
        /// Designer-built layout. Each grid gets a band whose key names the bound type, data
        /// columns with default visibility and position, and unbound columns numbered 0 to 6 that
        /// InitializeRow fills. The method also creates the two tabs with their keys and the
        /// context menu. It attaches selection, double-click and mouse handlers to both grids, plus
        /// key, layout and row handlers to the running grid. Column keys here must match the cell
        /// names used in the row handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("CWFCompletedInfo", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn61 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FolderID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn62 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvitedUsers");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn63 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Workflowname");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn64 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WF_ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn65 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Absender");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn66 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WFPOOL_ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn67 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AN");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn68 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EmpfaengerArt");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn69 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Fullname");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn70 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MandNr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn71 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kanzlei");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn72 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BetriebNr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn73 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Modul");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn74 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ExecutionState");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn75 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ServerTyp");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn76 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AblageStatus");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn77 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Erstellt", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn78 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SOURCEMODUL");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn79 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ContainsExternUser");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn80 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DocUID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn81 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Unbound_EmpfaengerArt", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn82 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Unbound_ExecutionState", 1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn83 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Unbound_Absender", 2);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn84 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundContainsExternUser", 3);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn85 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Unbound_Mandantenname", 4);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn86 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Unbound_MandNr", 5);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn87 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Unbound_InvitedUsers", 6);
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("CWFArchivInstanceInfo", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn88 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DOC_ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn89 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DOC_ARCHIVID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn90 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WF_BEGIN_ARCHIVID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn91 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WF_END_ARCHIVID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn92 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Abholer");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn93 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ABGEHOLT_AM");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn94 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Workflowname");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn95 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WF_ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn96 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Absender");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn97 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WFPOOL_ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn98 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AN");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn99 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EmpfaengerArt");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn100 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Fullname");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn101 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MandNr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn102 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kanzlei");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn103 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BetriebNr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn104 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Modul");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn105 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ExecutionState");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn106 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ServerTyp");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn107 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AblageStatus");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn108 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Erstellt", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn109 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SOURCEMODUL");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn110 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ContainsExternUser");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn111 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Unbound_EmpfaengerArt", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn112 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Unbound_ExecutionState", 1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn113 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Unbound_Absender", 2);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn114 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundContainsExternUser", 3);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn115 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Unbound_Mandantenname", 4);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn116 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Unbound_MandNr", 5);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn117 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Unbound_Abholer", 6);
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.gridWorkflows = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.cWFCompletedInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gridArchivedWorkflos = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.cmsActions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmi_TrackWorkflow = new System.Windows.Forms.ToolStripMenuItem();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.cWFArchivInstanceInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tableLayoutPanel1 = new TableLayoutPanelExt();
            this.tableLayoutPanelExt1 = new TableLayoutPanelExt();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridWorkflows)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cWFCompletedInfoBindingSource)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridArchivedWorkflos)).BeginInit();
            this.cmsActions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cWFArchivInstanceInfoBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.splitContainer2);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(1113, 620);
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.gridWorkflows);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer2.Size = new System.Drawing.Size(1113, 620);
            this.splitContainer2.SplitterDistance = 356;
            this.splitContainer2.TabIndex = 24;
            // 
            // gridWorkflows
            // 
            this.gridWorkflows.DataSource = this.cWFCompletedInfoBindingSource;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridWorkflows.DisplayLayout.Appearance = appearance11;
            this.gridWorkflows.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn61.Header.Editor = null;
            ultraGridColumn61.Header.VisiblePosition = 22;
            ultraGridColumn61.Hidden = true;
            ultraGridColumn62.Header.Editor = null;
            ultraGridColumn62.Header.VisiblePosition = 1;
            ultraGridColumn62.Hidden = true;
            ultraGridColumn63.Header.Editor = null;
            ultraGridColumn63.Header.VisiblePosition = 7;
            ultraGridColumn63.Width = 192;
            ultraGridColumn64.Header.Caption = "Workflow-ID";
            ultraGridColumn64.Header.Editor = null;
            ultraGridColumn64.Header.VisiblePosition = 16;
            ultraGridColumn65.Header.Editor = null;
            ultraGridColumn65.Header.VisiblePosition = 9;
            ultraGridColumn65.Hidden = true;
            ultraGridColumn66.Header.Editor = null;
            ultraGridColumn66.Header.VisiblePosition = 17;
            ultraGridColumn66.Hidden = true;
            ultraGridColumn67.Header.Editor = null;
            ultraGridColumn67.Header.VisiblePosition = 18;
            ultraGridColumn67.Hidden = true;
            ultraGridColumn68.Header.Editor = null;
            ultraGridColumn68.Header.VisiblePosition = 19;
            ultraGridColumn68.Hidden = true;
            ultraGridColumn69.Header.Caption = "An";
            ultraGridColumn69.Header.Editor = null;
            ultraGridColumn69.Header.VisiblePosition = 10;
            ultraGridColumn69.Width = 121;
            ultraGridColumn70.Header.Editor = null;
            ultraGridColumn70.Header.VisiblePosition = 15;
            ultraGridColumn70.Hidden = true;
            ultraGridColumn71.Header.Editor = null;
            ultraGridColumn71.Header.VisiblePosition = 4;
            ultraGridColumn72.Header.Editor = null;
            ultraGridColumn72.Header.VisiblePosition = 5;
            ultraGridColumn73.Header.Editor = null;
            ultraGridColumn73.Header.VisiblePosition = 21;
            ultraGridColumn73.Hidden = true;
            ultraGridColumn74.Header.Editor = null;
            ultraGridColumn74.Header.VisiblePosition = 25;
            ultraGridColumn74.Hidden = true;
            ultraGridColumn75.Header.Editor = null;
            ultraGridColumn75.Header.VisiblePosition = 26;
            ultraGridColumn75.Hidden = true;
            ultraGridColumn76.Header.Editor = null;
            ultraGridColumn76.Header.VisiblePosition = 13;
            ultraGridColumn77.Header.Editor = null;
            ultraGridColumn77.Header.VisiblePosition = 0;
            ultraGridColumn77.Width = 120;
            ultraGridColumn78.Header.Editor = null;
            ultraGridColumn78.Header.VisiblePosition = 23;
            ultraGridColumn78.Hidden = true;
            ultraGridColumn79.Header.Editor = null;
            ultraGridColumn79.Header.VisiblePosition = 24;
            ultraGridColumn79.Hidden = true;
            ultraGridColumn80.Header.Editor = null;
            ultraGridColumn80.Header.VisiblePosition = 20;
            ultraGridColumn81.Header.Caption = "EmpfangsArt";
            ultraGridColumn81.Header.Editor = null;
            ultraGridColumn81.Header.VisiblePosition = 11;
            ultraGridColumn82.Header.Caption = "Status";
            ultraGridColumn82.Header.Editor = null;
            ultraGridColumn82.Header.VisiblePosition = 12;
            ultraGridColumn82.Width = 141;
            ultraGridColumn83.Header.Caption = "Absender";
            ultraGridColumn83.Header.Editor = null;
            ultraGridColumn83.Header.VisiblePosition = 8;
            ultraGridColumn83.Width = 132;
            ultraGridColumn84.Header.Caption = "Mit externem Benutzer";
            ultraGridColumn84.Header.Editor = null;
            ultraGridColumn84.Header.VisiblePosition = 14;
            ultraGridColumn85.Header.Caption = "Mandantenname";
            ultraGridColumn85.Header.Editor = null;
            ultraGridColumn85.Header.VisiblePosition = 6;
            ultraGridColumn85.Width = 174;
            ultraGridColumn86.Header.Caption = "Mandant";
            ultraGridColumn86.Header.Editor = null;
            ultraGridColumn86.Header.VisiblePosition = 3;
            ultraGridColumn87.Header.Caption = "Warten auf";
            ultraGridColumn87.Header.Editor = null;
            ultraGridColumn87.Header.VisiblePosition = 2;
            ultraGridColumn87.Width = 200;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn61,
            ultraGridColumn62,
            ultraGridColumn63,
            ultraGridColumn64,
            ultraGridColumn65,
            ultraGridColumn66,
            ultraGridColumn67,
            ultraGridColumn68,
            ultraGridColumn69,
            ultraGridColumn70,
            ultraGridColumn71,
            ultraGridColumn72,
            ultraGridColumn73,
            ultraGridColumn74,
            ultraGridColumn75,
            ultraGridColumn76,
            ultraGridColumn77,
            ultraGridColumn78,
            ultraGridColumn79,
            ultraGridColumn80,
            ultraGridColumn81,
            ultraGridColumn82,
            ultraGridColumn83,
            ultraGridColumn84,
            ultraGridColumn85,
            ultraGridColumn86,
            ultraGridColumn87});
            this.gridWorkflows.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.gridWorkflows.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridWorkflows.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BackColor2 = System.Drawing.SystemColors.Window;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance12.BorderColor = System.Drawing.SystemColors.Window;
            this.gridWorkflows.DisplayLayout.GroupByBox.Appearance = appearance12;
            appearance13.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridWorkflows.DisplayLayout.GroupByBox.BandLabelAppearance = appearance13;
            this.gridWorkflows.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridWorkflows.DisplayLayout.GroupByBox.Hidden = true;
            appearance14.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance14.BackColor2 = System.Drawing.SystemColors.Control;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance14.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridWorkflows.DisplayLayout.GroupByBox.PromptAppearance = appearance14;
            this.gridWorkflows.DisplayLayout.MaxColScrollRegions = 1;
            this.gridWorkflows.DisplayLayout.MaxRowScrollRegions = 1;
            appearance15.BackColor = System.Drawing.SystemColors.Window;
            appearance15.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridWorkflows.DisplayLayout.Override.ActiveCellAppearance = appearance15;
            this.gridWorkflows.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridWorkflows.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridWorkflows.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.gridWorkflows.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridWorkflows.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridWorkflows.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridWorkflows.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance16.BackColor = System.Drawing.SystemColors.Window;
            this.gridWorkflows.DisplayLayout.Override.CardAreaAppearance = appearance16;
            appearance17.BorderColor = System.Drawing.Color.Silver;
            appearance17.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridWorkflows.DisplayLayout.Override.CellAppearance = appearance17;
            this.gridWorkflows.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gridWorkflows.DisplayLayout.Override.CellPadding = 0;
            this.gridWorkflows.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance18.BackColor = System.Drawing.SystemColors.Control;
            appearance18.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance18.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance18.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance18.BorderColor = System.Drawing.SystemColors.Window;
            this.gridWorkflows.DisplayLayout.Override.GroupByRowAppearance = appearance18;
            appearance19.TextHAlignAsString = "Left";
            this.gridWorkflows.DisplayLayout.Override.HeaderAppearance = appearance19;
            this.gridWorkflows.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridWorkflows.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance20.BackColor = System.Drawing.SystemColors.Window;
            appearance20.BorderColor = System.Drawing.Color.Silver;
            this.gridWorkflows.DisplayLayout.Override.RowAppearance = appearance20;
            this.gridWorkflows.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridWorkflows.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridWorkflows.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridWorkflows.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance21.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridWorkflows.DisplayLayout.Override.TemplateAddRowAppearance = appearance21;
            this.gridWorkflows.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridWorkflows.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridWorkflows.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridWorkflows.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridWorkflows.Location = new System.Drawing.Point(0, 0);
            this.gridWorkflows.Name = "gridWorkflows";
            this.gridWorkflows.Size = new System.Drawing.Size(1109, 352);
            this.gridWorkflows.TabIndex = 15;
            this.gridWorkflows.Text = "ultraGrid1";
            this.gridWorkflows.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.gridWorkflows_InitializeLayout);
            this.gridWorkflows.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.gridWorkflows_InitializeRow);
            this.gridWorkflows.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.gridWorkflows_AfterSelectChange);
            this.gridWorkflows.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.gridWorkflows_DoubleClickRow);
            this.gridWorkflows.DoubleClick += new System.EventHandler(this.gridWorkflows_DoubleClick);
            this.gridWorkflows.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridWorkflows_KeyUp);
            this.gridWorkflows.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridWorkflows_MouseUp);
            // 
            // cWFCompletedInfoBindingSource
            // 
            this.cWFCompletedInfoBindingSource.DataSource = typeof(Dralalio.CWFCompletedInfo);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.splitContainer1);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(1113, 620);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gridArchivedWorkflos);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanelExt1);
            this.splitContainer1.Size = new System.Drawing.Size(1113, 620);
            this.splitContainer1.SplitterDistance = 356;
            this.splitContainer1.TabIndex = 25;
            // 
            // gridArchivedWorkflos
            // 
            appearance22.BackColor = System.Drawing.SystemColors.Window;
            appearance22.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridArchivedWorkflos.DisplayLayout.Appearance = appearance22;
            this.gridArchivedWorkflos.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn88.Header.Editor = null;
            ultraGridColumn88.Header.VisiblePosition = 0;
            ultraGridColumn88.Hidden = true;
            ultraGridColumn89.Header.Editor = null;
            ultraGridColumn89.Header.VisiblePosition = 15;
            ultraGridColumn89.Hidden = true;
            ultraGridColumn90.Header.Editor = null;
            ultraGridColumn90.Header.VisiblePosition = 16;
            ultraGridColumn90.Hidden = true;
            ultraGridColumn91.Header.Editor = null;
            ultraGridColumn91.Header.VisiblePosition = 17;
            ultraGridColumn91.Hidden = true;
            ultraGridColumn92.Header.Editor = null;
            ultraGridColumn92.Header.VisiblePosition = 18;
            ultraGridColumn92.Hidden = true;
            ultraGridColumn93.Header.Caption = "Abgeholt am";
            ultraGridColumn93.Header.Editor = null;
            ultraGridColumn93.Header.VisiblePosition = 11;
            ultraGridColumn93.Width = 120;
            ultraGridColumn94.Header.Editor = null;
            ultraGridColumn94.Header.VisiblePosition = 6;
            ultraGridColumn94.Width = 192;
            ultraGridColumn95.Header.Caption = "Workflow-ID";
            ultraGridColumn95.Header.Editor = null;
            ultraGridColumn95.Header.VisiblePosition = 20;
            ultraGridColumn96.Header.Editor = null;
            ultraGridColumn96.Header.VisiblePosition = 21;
            ultraGridColumn96.Hidden = true;
            ultraGridColumn97.Header.Editor = null;
            ultraGridColumn97.Header.VisiblePosition = 22;
            ultraGridColumn97.Hidden = true;
            ultraGridColumn98.Header.Editor = null;
            ultraGridColumn98.Header.VisiblePosition = 23;
            ultraGridColumn98.Hidden = true;
            ultraGridColumn99.Header.Editor = null;
            ultraGridColumn99.Header.VisiblePosition = 24;
            ultraGridColumn99.Hidden = true;
            ultraGridColumn100.Header.Caption = "An";
            ultraGridColumn100.Header.Editor = null;
            ultraGridColumn100.Header.VisiblePosition = 8;
            ultraGridColumn100.Width = 121;
            ultraGridColumn101.Header.Caption = "Mandant";
            ultraGridColumn101.Header.Editor = null;
            ultraGridColumn101.Header.VisiblePosition = 19;
            ultraGridColumn101.Hidden = true;
            ultraGridColumn102.Header.Editor = null;
            ultraGridColumn102.Header.VisiblePosition = 3;
            ultraGridColumn103.Header.Editor = null;
            ultraGridColumn103.Header.VisiblePosition = 4;
            ultraGridColumn104.Header.Editor = null;
            ultraGridColumn104.Header.VisiblePosition = 25;
            ultraGridColumn104.Hidden = true;
            ultraGridColumn105.Header.Editor = null;
            ultraGridColumn105.Header.VisiblePosition = 28;
            ultraGridColumn105.Hidden = true;
            ultraGridColumn106.Header.Editor = null;
            ultraGridColumn106.Header.VisiblePosition = 29;
            ultraGridColumn106.Hidden = true;
            ultraGridColumn107.Header.Editor = null;
            ultraGridColumn107.Header.VisiblePosition = 13;
            ultraGridColumn108.Header.Editor = null;
            ultraGridColumn108.Header.VisiblePosition = 1;
            ultraGridColumn108.Width = 120;
            ultraGridColumn109.Header.Editor = null;
            ultraGridColumn109.Header.VisiblePosition = 26;
            ultraGridColumn109.Hidden = true;
            ultraGridColumn110.Header.Editor = null;
            ultraGridColumn110.Header.VisiblePosition = 27;
            ultraGridColumn110.Hidden = true;
            ultraGridColumn111.Header.Caption = "EmpfangsArt";
            ultraGridColumn111.Header.Editor = null;
            ultraGridColumn111.Header.VisiblePosition = 9;
            ultraGridColumn112.Header.Caption = "Status";
            ultraGridColumn112.Header.Editor = null;
            ultraGridColumn112.Header.VisiblePosition = 12;
            ultraGridColumn112.Width = 141;
            ultraGridColumn113.Header.Caption = "Absender";
            ultraGridColumn113.Header.Editor = null;
            ultraGridColumn113.Header.VisiblePosition = 7;
            ultraGridColumn113.Width = 132;
            ultraGridColumn114.Header.Caption = "Mit externem Benutzer";
            ultraGridColumn114.Header.Editor = null;
            ultraGridColumn114.Header.VisiblePosition = 14;
            ultraGridColumn115.Header.Caption = "Mandantenname";
            ultraGridColumn115.Header.Editor = null;
            ultraGridColumn115.Header.VisiblePosition = 5;
            ultraGridColumn115.Width = 174;
            ultraGridColumn116.Header.Caption = "Mandant";
            ultraGridColumn116.Header.Editor = null;
            ultraGridColumn116.Header.VisiblePosition = 2;
            ultraGridColumn117.Header.Caption = "Abholer";
            ultraGridColumn117.Header.Editor = null;
            ultraGridColumn117.Header.VisiblePosition = 10;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn88,
            ultraGridColumn89,
            ultraGridColumn90,
            ultraGridColumn91,
            ultraGridColumn92,
            ultraGridColumn93,
            ultraGridColumn94,
            ultraGridColumn95,
            ultraGridColumn96,
            ultraGridColumn97,
            ultraGridColumn98,
            ultraGridColumn99,
            ultraGridColumn100,
            ultraGridColumn101,
            ultraGridColumn102,
            ultraGridColumn103,
            ultraGridColumn104,
            ultraGridColumn105,
            ultraGridColumn106,
            ultraGridColumn107,
            ultraGridColumn108,
            ultraGridColumn109,
            ultraGridColumn110,
            ultraGridColumn111,
            ultraGridColumn112,
            ultraGridColumn113,
            ultraGridColumn114,
            ultraGridColumn115,
            ultraGridColumn116,
            ultraGridColumn117});
            this.gridArchivedWorkflos.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.gridArchivedWorkflos.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridArchivedWorkflos.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance23.BackColor = System.Drawing.SystemColors.Window;
            appearance23.BackColor2 = System.Drawing.SystemColors.Window;
            appearance23.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance23.BorderColor = System.Drawing.SystemColors.Window;
            this.gridArchivedWorkflos.DisplayLayout.GroupByBox.Appearance = appearance23;
            appearance24.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridArchivedWorkflos.DisplayLayout.GroupByBox.BandLabelAppearance = appearance24;
            this.gridArchivedWorkflos.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridArchivedWorkflos.DisplayLayout.GroupByBox.Hidden = true;
            appearance25.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance25.BackColor2 = System.Drawing.SystemColors.Control;
            appearance25.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance25.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridArchivedWorkflos.DisplayLayout.GroupByBox.PromptAppearance = appearance25;
            this.gridArchivedWorkflos.DisplayLayout.MaxColScrollRegions = 1;
            this.gridArchivedWorkflos.DisplayLayout.MaxRowScrollRegions = 1;
            appearance26.BackColor = System.Drawing.SystemColors.Window;
            appearance26.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridArchivedWorkflos.DisplayLayout.Override.ActiveCellAppearance = appearance26;
            this.gridArchivedWorkflos.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridArchivedWorkflos.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridArchivedWorkflos.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.gridArchivedWorkflos.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridArchivedWorkflos.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridArchivedWorkflos.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridArchivedWorkflos.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance27.BackColor = System.Drawing.SystemColors.Window;
            this.gridArchivedWorkflos.DisplayLayout.Override.CardAreaAppearance = appearance27;
            appearance28.BorderColor = System.Drawing.Color.Silver;
            appearance28.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridArchivedWorkflos.DisplayLayout.Override.CellAppearance = appearance28;
            this.gridArchivedWorkflos.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gridArchivedWorkflos.DisplayLayout.Override.CellPadding = 0;
            this.gridArchivedWorkflos.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance29.BackColor = System.Drawing.SystemColors.Control;
            appearance29.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance29.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance29.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance29.BorderColor = System.Drawing.SystemColors.Window;
            this.gridArchivedWorkflos.DisplayLayout.Override.GroupByRowAppearance = appearance29;
            appearance30.TextHAlignAsString = "Left";
            this.gridArchivedWorkflos.DisplayLayout.Override.HeaderAppearance = appearance30;
            this.gridArchivedWorkflos.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridArchivedWorkflos.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance31.BackColor = System.Drawing.SystemColors.Window;
            appearance31.BorderColor = System.Drawing.Color.Silver;
            this.gridArchivedWorkflos.DisplayLayout.Override.RowAppearance = appearance31;
            this.gridArchivedWorkflos.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridArchivedWorkflos.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridArchivedWorkflos.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridArchivedWorkflos.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance32.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridArchivedWorkflos.DisplayLayout.Override.TemplateAddRowAppearance = appearance32;
            this.gridArchivedWorkflos.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridArchivedWorkflos.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridArchivedWorkflos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridArchivedWorkflos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridArchivedWorkflos.Location = new System.Drawing.Point(0, 0);
            this.gridArchivedWorkflos.Name = "gridArchivedWorkflos";
            this.gridArchivedWorkflos.Size = new System.Drawing.Size(1109, 352);
            this.gridArchivedWorkflos.TabIndex = 15;
            this.gridArchivedWorkflos.Text = "ultraGrid1";
            this.gridArchivedWorkflos.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.gridArchivedWorkflows_AfterSelectChange);
            this.gridArchivedWorkflos.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.gridArchivedWorkflos_DoubleClickRow);
            this.gridArchivedWorkflos.DoubleClick += new System.EventHandler(this.gridArchivedWorkflows_DoubleClick);
            this.gridArchivedWorkflos.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridArchivedWorkflos_MouseUp);
            // 
            // cmsActions
            // 
            this.cmsActions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_TrackWorkflow});
            this.cmsActions.Name = "cmsActions";
            this.cmsActions.Size = new System.Drawing.Size(157, 26);
            // 
            // tsmi_TrackWorkflow
            // 
            this.tsmi_TrackWorkflow.Name = "tsmi_TrackWorkflow";
            this.tsmi_TrackWorkflow.ShortcutKeyDisplayString = "";
            this.tsmi_TrackWorkflow.Size = new System.Drawing.Size(156, 22);
            this.tsmi_TrackWorkflow.Text = "&Track Workflow";
            this.tsmi_TrackWorkflow.Click += new System.EventHandler(this.tsmi_TrackWorkflow_Click);
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(1117, 646);
            this.ultraTabControl1.TabIndex = 1;
            ultraTab1.Key = "RunningWorkflows";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Laufende Workflows";
            ultraTab2.Key = "ArchivedWorkflows";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Abgeschlossene und Archivierte Workflows";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            this.ultraTabControl1.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.ultraTabControl1_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(1113, 620);
            // 
            // cWFArchivInstanceInfoBindingSource
            // 
            this.cWFArchivInstanceInfoBindingSource.DataSource = typeof(Dralalio.CWFArchivInstanceInfo);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Window;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 809F));
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1109, 256);
            this.tableLayoutPanel1.TabIndex = 22;
            // 
            // tableLayoutPanelExt1
            // 
            this.tableLayoutPanelExt1.AutoScroll = true;
            this.tableLayoutPanelExt1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelExt1.BackColor = System.Drawing.SystemColors.Window;
            this.tableLayoutPanelExt1.ColumnCount = 2;
            this.tableLayoutPanelExt1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this.tableLayoutPanelExt1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 809F));
            this.tableLayoutPanelExt1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelExt1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelExt1.Name = "tableLayoutPanelExt1";
            this.tableLayoutPanelExt1.RowCount = 1;
            this.tableLayoutPanelExt1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelExt1.Size = new System.Drawing.Size(1109, 256);
            this.tableLayoutPanelExt1.TabIndex = 22;
            // 
            // CtrlWorkflowMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraTabControl1);
            this.Name = "CtrlWorkflowMonitor";
            this.Size = new System.Drawing.Size(1117, 646);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridWorkflows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cWFCompletedInfoBindingSource)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridArchivedWorkflos)).EndInit();
            this.cmsActions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cWFArchivInstanceInfoBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
