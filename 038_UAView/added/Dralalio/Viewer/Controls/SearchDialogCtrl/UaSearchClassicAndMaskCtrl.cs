// Own control that the first commit lacks (MainView.Designer, MainView.ConstructorAndLoad/.MenuStates/.SearchAndContainerWindows/.ToolClick/.TabsAndWndProc/.DockAndTabEvents): the
// search area of UAView, docked at the left of the main window. Written from its callers on the
// existing parts of the search:
// - "Archivsuche": the archive tree of 025 (ArcTreeCtrl, folders to search) over a list of the
//   archive's index fields (ArcSearch.GetAllFields, plus "Volltext") with a value column;
//   "Suchen" (or CreateSearch) raises SearchCreated with the checked folders and the filled fields.
// - "Maskensuche": the user's search masks (UAMaskSearch.CUASearchMask) with their fields;
//   "Suchen" raises MaskSearchCreated. SetMaskSearchVisibility shows or hides this tab.
// - "Abfragen": the saved queries (.mac files in the user's folder under DEF_MACRO, read with
//   common_cs.Mac); a double click runs one. "Abfrage speichern" asks for a name (DlgSaveSearch)
//   and hands a Mac to the SaveSearch handler, which fills and saves it and calls LoadQuerys.
// - "Workflow": added by AddOrActivateWorkflowSearchTab; a full-text search in the running or
//   archived workflows of the workflow service (WorkflowManager.SearchFulltextExt), whose results
//   go out through WorkflowSearchResults; RefreshWorkflowView repeats the last one. Choosing the
//   running workflows asks the monitor to show them (WorkflowHandleAction, Reload).
// SearchModeChanged tells whether archive results (OnlyActivityResults) or workflow results
// (TerminationResults) are being searched; SearchReadyStateChanged whether a search can start.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using common_cs;
using Dralalio.ApproveService;
using UAManagement.Archiv;

namespace Dralalio.Viewer.Controls.SearchDialogCtrl
{
    public delegate void SearchCreatedEventHandler(object sender, SearchCreatedEventArgs args);

    public delegate void SearchReadyStateChangedEventHandler(object sender, SearchReadyStateChangedEventArgs args);

    public class SearchReadyStateChangedEventArgs : EventArgs
    {
        public bool searchReadyState;

        public SearchReadyStateChangedEventArgs(bool searchReadyState)
        {
            this.searchReadyState = searchReadyState;
        }
    }

    public class UaSearchClassicAndMaskCtrl : UVComponent
    {
        public enum SearchMode
        {
            OnlyActivityResults,
            TerminationResults
        }

        public class SearchModeEventArgs : EventArgs
        {
            public SearchMode Mode { get; private set; }

            public SearchModeEventArgs(SearchMode mode)
            {
                Mode = mode;
            }
        }

        public event SearchCreatedEventHandler SearchCreated;
        public event EventHandler<UAMaskSearch.SearchEventArgs> MaskSearchCreated;
        public event SearchReadyStateChangedEventHandler SearchReadyStateChanged;
        public event EventHandler<SearchModeEventArgs> SearchModeChanged;
        public event EventHandler SaveSearch;
        public event EventHandler<global::WorkflowMonitorCtrl.SearchResultsEventArgs> WorkflowSearchResults;
        public event EventHandler<global::WorkflowMonitorCtrl.HandleActionEventArgs> WorkflowHandleAction;

        private readonly TabControl _tabs = new TabControl();
        private readonly TabPage _tabClassic = new TabPage("Archivsuche");
        private readonly TabPage _tabMask = new TabPage("Maskensuche");
        private readonly TabPage _tabQueries = new TabPage("Abfragen");
        private readonly TabPage _tabWorkflow = new TabPage("Workflow");

        private readonly ArcTreeCtrl _arcTree = new ArcTreeCtrl();
        private readonly DataGridView _gridFields = NewFieldGrid();
        private readonly ComboBox _cbMasks = new ComboBox();
        private readonly DataGridView _gridMaskFields = NewFieldGrid();
        private readonly ListBox _lbQueries = new ListBox();
        private readonly TextBox _tbWorkflowText = new TextBox();
        private readonly RadioButton _rbRunning = new RadioButton();
        private readonly RadioButton _rbArchived = new RadioButton();

        private string _lastWorkflowText;
        private FullTextSearchSearchTypes _lastWorkflowType;

        public UaSearchClassicAndMaskCtrl()
            : base(new List<LicenseModel> { LicenseModel.SearchAro, LicenseModel.SearchAdress })
        {
            // Classic search: folders above, fields below, buttons at the bottom.
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            _arcTree.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(_arcTree);
            split.Panel2.Controls.Add(_gridFields);
            _tabClassic.Controls.Add(split);
            _tabClassic.Controls.Add(NewButtonBar(new Button { Text = "Suchen" }, (s, e) => CreateSearch(),
                                                  new Button { Text = "Abfrage speichern", AutoSize = true }, (s, e) => OnSaveSearch()));

            _cbMasks.Dock = DockStyle.Top;
            _cbMasks.DropDownStyle = ComboBoxStyle.DropDownList;
            _cbMasks.SelectedIndexChanged += (s, e) => LoadMaskFields();
            _tabMask.Controls.Add(_gridMaskFields);
            _tabMask.Controls.Add(_cbMasks);
            _tabMask.Controls.Add(NewButtonBar(new Button { Text = "Suchen" }, (s, e) => CreateMaskSearch(), null, null));

            _lbQueries.Dock = DockStyle.Fill;
            _lbQueries.DoubleClick += (s, e) => RunQuery(_lbQueries.SelectedItem as string);
            _tabQueries.Controls.Add(_lbQueries);

            _tbWorkflowText.Dock = DockStyle.Top;
            _rbRunning.Text = "Laufende Workflows";
            _rbRunning.Checked = true;
            _rbRunning.Dock = DockStyle.Top;
            _rbArchived.Text = "Archivierte Workflows";
            _rbArchived.Dock = DockStyle.Top;
            _rbRunning.CheckedChanged += (s, e) =>
            {
                if (_rbRunning.Checked && WorkflowHandleAction != null)
                    WorkflowHandleAction(this, new global::WorkflowMonitorCtrl.HandleActionEventArgs(global::WorkflowMonitorCtrl.HandleActionEventArgs.ActionTypes.Reload));
            };
            _tabWorkflow.Controls.Add(_rbArchived);
            _tabWorkflow.Controls.Add(_rbRunning);
            _tabWorkflow.Controls.Add(_tbWorkflowText);
            _tabWorkflow.Controls.Add(NewButtonBar(new Button { Text = "Suchen" }, (s, e) => SearchWorkflows(_tbWorkflowText.Text, _rbArchived.Checked ? FullTextSearchSearchTypes.Archived : FullTextSearchSearchTypes.Workflows), null, null));

            _tabs.Dock = DockStyle.Fill;
            _tabs.TabPages.AddRange(new TabPage[] { _tabClassic, _tabMask, _tabQueries });
            _tabs.SelectedIndexChanged += (s, e) => OnSearchModeChanged();
            Controls.Add(_tabs);
        }

        private static DataGridView NewFieldGrid()
        {
            DataGridView grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            grid.Columns.Add("Feld", "Feld");
            grid.Columns.Add("Wert", "Wert");
            grid.Columns[0].ReadOnly = true;
            return grid;
        }

        private static FlowLayoutPanel NewButtonBar(Button b1, EventHandler h1, Button b2, EventHandler h2)
        {
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 30 };
            b1.Click += h1;
            bar.Controls.Add(b1);
            if (b2 != null)
            {
                b2.Click += h2;
                bar.Controls.Add(b2);
            }
            return bar;
        }

        /// <summary>Shown in the result list together with the hits of a mask search.</summary>
        public bool ShowSystemFields { get; set; }

        protected override void Start()
        {
            _arcTree.SetContext(Modul, Context.SystemContext, Context.UserContext);
            LoadFields();
            LoadMasks();
            LoadQuerys();
            if (SearchReadyStateChanged != null)
                SearchReadyStateChanged(this, new SearchReadyStateChangedEventArgs(true));
        }

        private void LoadFields()
        {
            _gridFields.Rows.Clear();
            _gridFields.Rows.Add("Volltext", "");
            using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                foreach (FelderbeschrBase f in ArcSearch.GetAllFields(conn) ?? new FelderbeschrBase[0])
                    _gridFields.Rows.Add(f._externName, "");
            }
        }

        private void LoadMasks()
        {
            _cbMasks.Items.Clear();
            foreach (UAMaskSearch.CUASearchMaskHeaderInfo mask in UAMaskSearch.CUASearchMask.GetAllMaskNamesByUser(Context.UserContext.Data.StrKuerzel, Context.SystemContext.Data.DBContext.ConnStrUD))
                _cbMasks.Items.Add(new MaskItem(mask));
        }

        private void LoadMaskFields()
        {
            _gridMaskFields.Rows.Clear();
            MaskItem item = _cbMasks.SelectedItem as MaskItem;
            if (item == null)
                return;
            foreach (UAMaskSearch.SEARCH_FIELD f in UAMaskSearch.CUASearchMask.GetSearchFields4Mask(item.Mask.Name, item.Mask.Owner, Context.SystemContext.Data.DBContext.ConnStrUD) ?? new UAMaskSearch.SEARCH_FIELD[0])
                _gridMaskFields.Rows.Add(f.Feldname, f.Value ?? "");
        }

        private string UserMacPath
        {
            get { return Path.Combine(Context.SystemContext.Data.DirectoryContext.DEF_MACRO ?? "", Context.UserContext.Data.StrKuerzel ?? ""); }
        }

        /// <summary>Fills the list of saved queries from the user's .mac files.</summary>
        public void LoadQuerys()
        {
            _lbQueries.Items.Clear();
            DirectoryInfo dir = new DirectoryInfo(UserMacPath);
            if (!dir.Exists)
                return;
            foreach (FileInfo fi in dir.GetFiles().Where(f => string.Equals(f.Extension, ".mac", StringComparison.OrdinalIgnoreCase)).OrderBy(f => f.Name))
                _lbQueries.Items.Add(Path.GetFileNameWithoutExtension(fi.Name));
        }

        /// <summary>Starts the classic search with the checked folders and the filled fields.</summary>
        public void CreateSearch()
        {
            List<string> names = new List<string>();
            List<string> values = new List<string>();
            foreach (DataGridViewRow row in _gridFields.Rows)
            {
                string value = Convert.ToString(row.Cells[1].Value);
                if (string.IsNullOrWhiteSpace(value))
                    continue;
                names.Add(Convert.ToString(row.Cells[0].Value));
                values.Add(value.Trim());
            }
            if (SearchCreated != null)
                SearchCreated(this, new SearchCreatedEventArgs(new List<string>(_arcTree.SelectedAROs), names, values));
        }

        private void CreateMaskSearch()
        {
            MaskItem item = _cbMasks.SelectedItem as MaskItem;
            if (item == null)
                return;
            Dictionary<string, string> entries = new Dictionary<string, string>();
            foreach (DataGridViewRow row in _gridMaskFields.Rows)
            {
                string value = Convert.ToString(row.Cells[1].Value);
                if (!string.IsNullOrWhiteSpace(value))
                    entries[Convert.ToString(row.Cells[0].Value)] = value.Trim();
            }
            if (MaskSearchCreated != null)
                MaskSearchCreated(this, new UAMaskSearch.SearchEventArgs(item.Mask.Name, item.Mask.Owner, entries, new List<string>(), false, ShowSystemFields));
        }

        /// <summary>Shows a search started from outside (saved query, other program) in the search area.</summary>
        public void SetSearchedIndexFromExtern(SearchCreatedEventArgs args)
        {
            if (args == null)
                return;
            if (args.searchedFolderNamesIntern != null)
                _arcTree.SelectedAROs = new List<string>(args.searchedFolderNamesIntern);
            foreach (DataGridViewRow row in _gridFields.Rows)
            {
                int i = args.indexFieldNames == null ? -1 : args.indexFieldNames.IndexOf(Convert.ToString(row.Cells[0].Value));
                row.Cells[1].Value = i >= 0 && args.indexFieldValues != null && i < args.indexFieldValues.Count ? args.indexFieldValues[i] : "";
            }
            _tabs.SelectedTab = _tabClassic;
        }

        private void RunQuery(string sName)
        {
            if (string.IsNullOrEmpty(sName))
                return;
            Mac mac = new Mac(Path.Combine(UserMacPath, sName + ".mac"));
            try
            {
                if (!mac.read())
                    return;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Abfrage", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            SearchCreatedEventArgs args = new SearchCreatedEventArgs(mac.SearchedFolders, mac.DictionaryFieldValue.Keys.ToList(), mac.DictionaryFieldValue.Values.ToList());
            SetSearchedIndexFromExtern(args);
            if (SearchCreated != null)
                SearchCreated(this, args);
        }

        private void OnSaveSearch()
        {
            Directory.CreateDirectory(UserMacPath);
            using (DlgSaveSearch dlg = new DlgSaveSearch())
            {
                dlg.UserMacPath = UserMacPath;
                if (dlg.ShowDialog(this) != DialogResult.OK || string.IsNullOrEmpty(dlg.QueryName))
                    return;
                if (SaveSearch != null)
                    SaveSearch(this, new Mac(Path.Combine(UserMacPath, dlg.QueryName + ".mac")));
            }
        }

        public void SetMaskSearchVisibility(bool bVisible)
        {
            if (bVisible && !_tabs.TabPages.Contains(_tabMask))
                _tabs.TabPages.Insert(1, _tabMask);
            else if (!bVisible && _tabs.TabPages.Contains(_tabMask))
                _tabs.TabPages.Remove(_tabMask);
        }

        public void AddOrActivateWorkflowSearchTab(bool bActivate)
        {
            if (!_tabs.TabPages.Contains(_tabWorkflow))
                _tabs.TabPages.Add(_tabWorkflow);
            if (bActivate)
                _tabs.SelectedTab = _tabWorkflow;
        }

        public void RemoveWorkflowSearchTab()
        {
            if (_tabs.TabPages.Contains(_tabWorkflow))
                _tabs.TabPages.Remove(_tabWorkflow);
        }

        /// <summary>Repeats the last workflow search, so the monitor shows the current state.</summary>
        public void RefreshWorkflowView()
        {
            if (_lastWorkflowText != null)
                SearchWorkflows(_lastWorkflowText, _lastWorkflowType);
        }

        private void SearchWorkflows(string sText, FullTextSearchSearchTypes type)
        {
            if (Context.SystemContext == null)
                return;
            _lastWorkflowText = sText ?? "";
            _lastWorkflowType = type;
            try
            {
                WorkflowManager wm = new WorkflowManager(Context.SystemContext);
                FulltextSearchResult[] results = wm.SearchFulltextExt(_lastWorkflowText, Context.UserContext.Data.StrKuerzel, type, DateTime.Today.AddYears(-1), DateTime.Today.AddDays(1));
                if (WorkflowSearchResults != null)
                    WorkflowSearchResults(this, new global::WorkflowMonitorCtrl.SearchResultsEventArgs(results, type));
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Der WorkflowServer steht nicht zur Verfügung.\n\n" + ex.Message, "Workflow-Suche", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void OnSearchModeChanged()
        {
            if (SearchModeChanged != null)
                SearchModeChanged(this, new SearchModeEventArgs(_tabs.SelectedTab == _tabWorkflow ? SearchMode.TerminationResults : SearchMode.OnlyActivityResults));
        }

        private class MaskItem
        {
            public readonly UAMaskSearch.CUASearchMaskHeaderInfo Mask;

            public MaskItem(UAMaskSearch.CUASearchMaskHeaderInfo mask)
            {
                Mask = mask;
            }

            public override string ToString()
            {
                return string.IsNullOrEmpty(Mask.DisplayName) ? Mask.Name : Mask.DisplayName;
            }
        }
    }
}
