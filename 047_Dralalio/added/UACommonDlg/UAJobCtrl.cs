// Own code that the tree lacks: Dralalio.UACommonDlg.UAJobCtrl, the job and workflow inbox of the
// capture instances (UCInstance, UDInstance: property UAJob), written from what they call.
// Jobs come from the job server, workflow tasks from the workflow server (ApproveService), both
// through GetJobsListWithStellvertreter (the user's entries and those of the users the user
// stands in for) for the instance's module (UC: Unicapture, else Unides, as the web job access
// maps the modules). Each list is reloaded on its own timer at the user's interval and may be
// limited to the current client (user settings); new entries and the counts are reported
// (JobNotifyer/WorkflowNotifyer, JobCountNotifyer/WorkflowCountNotifyer); a double click or Enter
// fetches the selected entries (JobFetchEntry/WorkflowFetchEntry, handled by the instance).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using common_cs;
using Dralalio.ApproveService;
using Dralalio.Common;
using Dralalio.UACommonUD;
using Dralalio.UAServiceLib;

namespace Dralalio.UACommonDlg
{
    public class UAJobCtrl : UVComponent
    {
        private const int DefaultInterval = 300000;

        /// <summary>One listed job or workflow task.</summary>
        private class Entry
        {
            public bool Workflow;
            public string ID, FolderID, Betreff, Von;
            public int MandNr, Kanzlei, BetriebNr;
            public DateTime Erstellt;
        }

        private readonly ListView _List = new ListView();
        private readonly ListViewGroup _GrpJobs = new ListViewGroup("Jobs");
        private readonly ListViewGroup _GrpWorkflows = new ListViewGroup("Workflows");
        private readonly Label _Status = new Label();
        private readonly Timer _JobTimer = new Timer();
        private readonly Timer _WorkflowTimer = new Timer();
        private HashSet<string> _KnownJobs;
        private HashSet<string> _KnownWorkflows;
        private string _JobStatus = "", _WorkflowStatus = "";

        public event EventHandler<CJobFetchEntryEventArgs> JobFetchEntry;
        public event EventHandler<CJobNotifyEventArgs> JobNotifyer;
        public event EventHandler<CJobCountNotifierEventArgs> JobCountNotifyer;
        public event EventHandler<CJobFetchEntryEventArgs> WorkflowFetchEntry;
        public event EventHandler<CJobNotifyEventArgs> WorkflowNotifyer;
        public event EventHandler<CJobCountNotifierEventArgs> WorkflowCountNotifyer;

        /// <summary>Allowed with the licence models of the UC and UD instances that host it.</summary>
        public UAJobCtrl() : base(new List<LicenseModel> { LicenseModel.Single, LicenseModel.LM_DocsOfWork })
        {
            _List.View = View.Details;
            _List.FullRowSelect = true;
            _List.HideSelection = false;
            _List.Dock = DockStyle.Fill;
            _List.Columns.Add("Betreff", 220);
            _List.Columns.Add("Von", 100);
            _List.Columns.Add("Mandant", 70);
            _List.Columns.Add("Erstellt", 110);
            _List.Groups.Add(_GrpJobs);
            _List.Groups.Add(_GrpWorkflows);
            _List.DoubleClick += (s, e) => FetchSelected();
            _List.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) FetchSelected(); };
            _Status.Dock = DockStyle.Bottom;
            _Status.Height = 18;
            Controls.Add(_List);
            Controls.Add(_Status);
            _JobTimer.Tick += (s, e) => RefreshJobEntrys();
            _WorkflowTimer.Tick += (s, e) => RefreshWorkflowEntrys();
        }

        private bool IsUC { get { return Modul == UniarchModul.UC; } }

        /// <summary>Registered: both lists are loaded and then reloaded at the user's intervals for this module.</summary>
        protected override void Start()
        {
            var data = Context.UserContext.Data;
            int nJob = IsUC ? data.UC_Job_RefreshInterval : data.UD_Job_RefreshInterval;
            int nWf = IsUC ? data.UC_Workflow_RefreshInterval : data.UD_Workflow_RefreshInterval;
            _KnownJobs = null;
            _KnownWorkflows = null;
            RefreshEntrys();
            SetJobCtrlTimerInterval(nJob > 0 ? nJob : DefaultInterval);
            SetWorkflowCtrlTimerInterval(nWf > 0 ? nWf : DefaultInterval);
        }

        public void SetJobCtrlTimerInterval(int nInterval)
        {
            SetInterval(_JobTimer, nInterval);
        }

        public void SetWorkflowCtrlTimerInterval(int nInterval)
        {
            SetInterval(_WorkflowTimer, nInterval);
        }

        private void SetInterval(Timer timer, int nInterval)
        {
            if (nInterval <= 0)
                return;
            timer.Stop();
            timer.Interval = nInterval;
            if (SuccessfullRegistered)
                timer.Start();
        }

        public void TimerStop()
        {
            _JobTimer.Stop();
            _WorkflowTimer.Stop();
        }

        /// <summary>The server settings changed: both lists are loaded again from the servers now set up.</summary>
        public void ReInitializeServer()
        {
            RefreshEntrys();
        }

        public void RefreshEntrys()
        {
            RefreshJobEntrys();
            RefreshWorkflowEntrys();
        }

        /// <summary>RefreshJobEntrys on the control's thread (callers may run on another one).</summary>
        public void InvokeRefreshJobEntrys()
        {
            if (InvokeRequired)
                Invoke((MethodInvoker)RefreshJobEntrys);
            else
                RefreshJobEntrys();
        }

        public void RefreshJobEntrys()
        {
            if (!SuccessfullRegistered)
                return;
            bool bMandFilter = IsUC ? Context.UserContext.Data.EnableJobCtrlMandFilterUC : Context.UserContext.Data.EnableJobCtrlMandFilter;
            List<Entry> entries;
            try
            {
                entries = LoadJobs(bMandFilter);
                _JobStatus = string.Format("{0} Jobs", entries.Count);
            }
            catch (Exception ex)
            {
                _JobStatus = "Jobs konnten nicht geladen werden: " + ex.Message;
                ShowStatus();
                return;
            }
            Show(_GrpJobs, entries);
            _KnownJobs = Report(entries, _KnownJobs, JobNotifyer, JobCountNotifyer);
        }

        public void RefreshWorkflowEntrys()
        {
            if (!SuccessfullRegistered)
                return;
            List<Entry> entries;
            try
            {
                entries = LoadWorkflows(Context.UserContext.Data.EnableWorkflowCtrlMandFilter);
                _WorkflowStatus = string.Format("{0} Workflows", entries.Count);
            }
            catch (Exception ex)
            {
                _WorkflowStatus = "Workflows konnten nicht geladen werden: " + ex.Message;
                ShowStatus();
                return;
            }
            Show(_GrpWorkflows, entries);
            _KnownWorkflows = Report(entries, _KnownWorkflows, WorkflowNotifyer, WorkflowCountNotifyer);
        }

        /// <summary>Marks the entries of the folder that became active.</summary>
        public void OnActiveChanged(object sender, ActiveObjectChangedArgs e)
        {
            foreach (ListViewItem item in _List.Items)
                item.Selected = !string.IsNullOrEmpty(e.FolderUID) && ((Entry)item.Tag).FolderID == e.FolderUID;
        }

        private void ShowStatus()
        {
            _Status.Text = _JobStatus + "   " + _WorkflowStatus;
        }

        private void Show(ListViewGroup group, List<Entry> entries)
        {
            _List.BeginUpdate();
            foreach (ListViewItem old in group.Items.Cast<ListViewItem>().ToList())
                _List.Items.Remove(old);
            foreach (Entry en in entries)
            {
                var item = new ListViewItem(new[] { en.Betreff, en.Von, en.MandNr.ToString(), en.Erstellt.ToString("g") }, group);
                item.Tag = en;
                _List.Items.Add(item);
            }
            _List.EndUpdate();
            ShowStatus();
        }

        /// <summary>Reports entries not in the previous load (not on the first) and the count; returns the new known set.</summary>
        private HashSet<string> Report(List<Entry> entries, HashSet<string> known, EventHandler<CJobNotifyEventArgs> notify, EventHandler<CJobCountNotifierEventArgs> count)
        {
            var ids = new HashSet<string>(entries.Select(en => en.ID));
            if (known != null)
            {
                List<string> lstNew = ids.Where(id => !known.Contains(id)).ToList();
                if (lstNew.Count > 0)
                    notify?.Invoke(this, new CJobNotifyEventArgs(lstNew));
            }
            count?.Invoke(this, new CJobCountNotifierEventArgs(entries.Count));
            return ids;
        }

        /// <summary>Fetches the selected entries of the first selected one's kind and client.</summary>
        private void FetchSelected()
        {
            List<Entry> sel = _List.SelectedItems.Cast<ListViewItem>().Select(i => (Entry)i.Tag).ToList();
            if (sel.Count == 0)
                return;
            Entry first = sel[0];
            var dic = new Dictionary<string, string>();
            foreach (Entry en in sel.Where(en => en.Workflow == first.Workflow && en.MandNr == first.MandNr && en.Kanzlei == first.Kanzlei && en.BetriebNr == first.BetriebNr))
                dic[en.ID] = en.FolderID;
            var args = new CJobFetchEntryEventArgs(dic, first.MandNr, first.Kanzlei, first.BetriebNr, true);
            if (first.Workflow)
                WorkflowFetchEntry?.Invoke(this, args);
            else
                JobFetchEntry?.Invoke(this, args);
        }

        private AblageTyp[] AblageTypen { get { return new[] { IsUC ? AblageTyp.Unicapture : AblageTyp.Unides }; } }

        private List<Entry> LoadJobs(bool bMandFilter)
        {
            IServiceUA client = UAWCF.GetJobServerClient(Context.SystemContext.Data.DBContext);
            if (client == null)
                throw new InvalidOperationException("Der JobServer ist nicht erreichbar.");
            string sXml;
            try
            {
                sXml = client.GetJobsListWithStellvertreter(Context.UserContext.Data.StrKuerzel, AblageTypen, Context.SystemContext.Data.Fibu);
            }
            finally
            {
                UAWCF.Disconnect(client);
            }
            return ReadEntries(sXml, false, bMandFilter);
        }

        private List<Entry> LoadWorkflows(bool bMandFilter)
        {
            string sError;
            IApproveService wf = new WorkflowManager(Context.SystemContext).GetApproveService(out sError);
            if (!string.IsNullOrWhiteSpace(sError) || wf == null)
                throw new InvalidOperationException(string.IsNullOrWhiteSpace(sError) ? "Der WorkflowServer ist nicht erreichbar." : sError);
            string sXml;
            try
            {
                sXml = wf.GetJobsListWithStellvertreter(Context.UserContext.Data.StrKuerzel, AblageTypen, Context.SystemContext.Data.Fibu);
            }
            finally
            {
                WorkflowManager.Disconnect(wf);
            }
            return ReadEntries(sXml, true, bMandFilter);
        }

        /// <summary>The rows (SYS_DMS_JOBS) of a server's job list, limited to the current client when asked.</summary>
        private List<Entry> ReadEntries(string sXml, bool bWorkflow, bool bMandFilter)
        {
            var list = new List<Entry>();
            if (string.IsNullOrWhiteSpace(sXml))
                return list;
            var ds = new DataSet();
            ds.ReadXml(new StringReader(sXml), XmlReadMode.InferSchema);
            DataTable table = ds.Tables.Contains("SYS_DMS_JOBS") ? ds.Tables["SYS_DMS_JOBS"] : null;
            if (table == null)
                return list;
            var mand = Context.MandantContext?.Data;
            foreach (DataRow row in table.Rows)
            {
                var en = new Entry
                {
                    Workflow = bWorkflow,
                    ID = Str(row, "ID"),
                    FolderID = Str(row, "FolderID"),
                    Betreff = Str(row, "Betreff"),
                    Von = Str(row, "UserId"),
                    MandNr = Int(row, "MandNr"),
                    Kanzlei = Int(row, "Kanzlei"),
                    BetriebNr = Int(row, "BetriebNr"),
                };
                DateTime dt;
                en.Erstellt = DateTime.TryParse(Str(row, "Erstellt"), out dt) ? dt : DateTime.MinValue;
                if (bMandFilter && mand != null && (en.MandNr != mand.MandantNr || en.Kanzlei != mand.Kanzlei))
                    continue;
                list.Add(en);
            }
            return list;
        }

        private static string Str(DataRow row, string col)
        {
            return row.Table.Columns.Contains(col) && row[col] != DBNull.Value ? row[col].ToString() : "";
        }

        private static int Int(DataRow row, string col)
        {
            int n;
            return int.TryParse(Str(row, col), out n) ? n : 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _JobTimer.Dispose();
                _WorkflowTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
