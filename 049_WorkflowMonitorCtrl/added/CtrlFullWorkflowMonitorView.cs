// Own control that the first commit lacks (017 WorkflowMonitor.designer.cs, tab "Workflows"): the
// full workflow monitor view of the workflow monitor program, i.e. the workflow monitor
// (CtrlWorkflowMonitor) with a workflow search bar above it and the document viewer of the chosen
// workflow (CtrlWorkflowHeftViewer) beside it. Written from its callers: InitializeControl,
// IsWorkflowMonitorViewEnabled and Refresh (the program's refresh button and F5 repeat the search).
// The search goes to the workflow server as in UAView's workflow search tab.
using System;
using System.Windows.Forms;
using Dralalio;
using Dralalio.ApproveService;
using Dralalio.Context;
using common_cs;

namespace WorkflowMonitorCtrl
{
    public class CtrlFullWorkflowMonitorView : UserControl
    {
        private CUserContext _usrContext;
        private string _lastSearchText;
        private FullTextSearchSearchTypes _lastSearchType;

        private SplitContainer _split;
        private Panel _searchBar;
        private TextBox _tbSearch;
        private RadioButton _rbRunning;
        private RadioButton _rbArchived;
        private Button _btnSearch;
        private CtrlWorkflowMonitor _monitor;
        private CtrlWorkflowHeftViewer _viewer;

        public CtrlFullWorkflowMonitorView()
        {
            InitializeComponent();
        }

        public bool IsWorkflowMonitorViewEnabled
        {
            get { return _monitor.IsWorkflowMonitorViewEnabled; }
            set { _monitor.IsWorkflowMonitorViewEnabled = value; }
        }

        public void InitializeControl(UniarchModul modul, CUserContext userContext)
        {
            _usrContext = userContext;
            _monitor.InitializeControl(modul, userContext);
            _viewer.InitializeControl(modul, userContext);
            _monitor.WorkflowSelected += Monitor_WorkflowSelected;
            _monitor.RefreshView += (s, e) => Refresh();
            Search(string.Empty, FullTextSearchSearchTypes.Workflows);
        }

        /// <summary>Repeats the last search, so the monitor shows the current state.</summary>
        public override void Refresh()
        {
            // WinForms also calls Refresh when a message box of the search closes (Enabled changes): no second search then
            if (_usrContext != null && _lastSearchText != null && !_searching)
            {
                _searching = true;
                try { Search(_lastSearchText, _lastSearchType); }
                finally { _searching = false; }
            }
            base.Refresh();
        }
        private bool _searching;

        private void Search(string sText, FullTextSearchSearchTypes type)
        {
            _lastSearchText = sText ?? string.Empty;
            _lastSearchType = type;
            try
            {
                WorkflowManager wm = new WorkflowManager(_usrContext.Data.SystemContext);
                FulltextSearchResult[] results = wm.SearchFulltextExt(_lastSearchText, _usrContext.Data.StrKuerzel, type, DateTime.Today.AddYears(-1), DateTime.Today.AddDays(1));
                _monitor.SetSearchResults(results, type);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Der WorkflowServer steht nicht zur Verfügung.\n\n" + ex.Message, "Workflow-Suche", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void Monitor_WorkflowSelected(object sender, WorkflowSelectedEventArgs e)
        {
            if (!_viewer.ShowDoc(e.Info))
            {
                MessageBox.Show(this,
                    "Die Heftung konnte nicht ermittelt werden.\n\nDies kann folgende Gründe haben:\n\t-> Archivieren bei Workflowabholung war zu diesem Zeitpunkt nicht aktiv.\n\t-> Die Leserechte des Benutzers auf Ordnerebene sind nicht gesetzt.",
                    "Heftung", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (_viewer.CurrentDocViewer != null && _viewer.CurrentDocViewer.GetHeftungsBarDocCount() > 0)
                _viewer.CurrentDocViewer.SetActiveFile(0);
        }

        private void InitializeComponent()
        {
            _split = new SplitContainer();
            _searchBar = new Panel();
            _tbSearch = new TextBox();
            _rbRunning = new RadioButton();
            _rbArchived = new RadioButton();
            _btnSearch = new Button();
            _monitor = new CtrlWorkflowMonitor();
            _viewer = new CtrlWorkflowHeftViewer();
            ((System.ComponentModel.ISupportInitialize)_split).BeginInit();
            _split.Panel1.SuspendLayout();
            _split.Panel2.SuspendLayout();
            _split.SuspendLayout();
            _searchBar.SuspendLayout();
            SuspendLayout();

            _tbSearch.Location = new System.Drawing.Point(3, 5);
            _tbSearch.Size = new System.Drawing.Size(220, 20);
            _tbSearch.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                    _btnSearch.PerformClick();
            };
            _rbRunning.Text = "Laufende";
            _rbRunning.Checked = true;
            _rbRunning.AutoSize = true;
            _rbRunning.Location = new System.Drawing.Point(230, 6);
            _rbArchived.Text = "Archivierte";
            _rbArchived.AutoSize = true;
            _rbArchived.Location = new System.Drawing.Point(310, 6);
            _btnSearch.Text = "Suchen";
            _btnSearch.Location = new System.Drawing.Point(400, 3);
            _btnSearch.Size = new System.Drawing.Size(75, 23);
            _btnSearch.Click += (s, e) =>
            {
                if (_usrContext != null)
                    Search(_tbSearch.Text, _rbArchived.Checked ? FullTextSearchSearchTypes.Archived : FullTextSearchSearchTypes.Workflows);
            };
            _searchBar.Controls.Add(_tbSearch);
            _searchBar.Controls.Add(_rbRunning);
            _searchBar.Controls.Add(_rbArchived);
            _searchBar.Controls.Add(_btnSearch);
            _searchBar.Dock = DockStyle.Top;
            _searchBar.Height = 30;

            _monitor.Dock = DockStyle.Fill;
            _monitor.Name = "ctrlWorkflowMonitor";
            _viewer.Dock = DockStyle.Fill;
            _viewer.Name = "ctrlWorkflowHeftViewer";

            _split.Dock = DockStyle.Fill;
            _split.Name = "splitContainer";
            _split.Panel1.Controls.Add(_monitor);
            _split.Panel1.Controls.Add(_searchBar);
            _split.Panel2.Controls.Add(_viewer);
            _split.Size = new System.Drawing.Size(1157, 622);
            _split.SplitterDistance = 640;

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_split);
            Name = "CtrlFullWorkflowMonitorView";
            Size = new System.Drawing.Size(1157, 622);

            _searchBar.ResumeLayout(false);
            _searchBar.PerformLayout();
            _split.Panel1.ResumeLayout(false);
            _split.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_split).EndInit();
            _split.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
