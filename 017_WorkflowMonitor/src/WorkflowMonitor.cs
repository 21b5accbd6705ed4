/*
 * Hosts a workflow monitoring control and, for members of the "Administratoren" group, a grid of
 * job instances from the job server. The constructor checks group membership over ODBC and probes
 * the workflow service and the job server. It then initializes the embedded control and, for those
 * users only, loads the jobs and hides columns to suit the accounting system. As each grid row is
 * initialized, unbound display cells are filled with a status label, server, user and client
 * names; server and user names are cached in two dictionaries for the life of the form. F5 and the
 * refresh buttons reload the tab in view, chosen by the tab's Tag read as a server type.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Dralalio;
using Dralalio.Context;
using Dralalio.UABase;
using Dralalio.UAServiceLib;
using JobInstanceInfo = Dralalio.UAServiceLib.JobInstanceInfo;
using common_cs;
using UAManagement;
using UAManagement.Server;
using UAManagement.DatanormBL;
using UAManagement.FENSAREX;

namespace WorkflowMonitor
{
    public partial class WorkflowMonitor : Form
    {
        private CUserContext _usrContext;
        private CSystemContext _sysContext;
        /// <summary>
        /// Maps ServerId cell text to the server NAME. Entries are only ever added, so a name stays
        /// cached until the form is recreated.
        /// </summary>
        Dictionary<string, string> _dicServerName = new Dictionary<string, string>();
        /// <summary>
        /// Maps a user id to its combined user string for both sender and recipient cells, so a
        /// user resolved as a sender is also reused when the same id appears as a recipient.
        /// </summary>
        Dictionary<string, string> _dicCombinedUsername = new Dictionary<string, string>();

        public WorkflowMonitor(CSystemContext sysContext, CUserContext userContext)
        {
            InitializeComponent();

            bool hasAllRights = false;
            _usrContext = userContext;
            _sysContext = sysContext;

            using (OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();

                BoolResult br = UAManagement.FENSAREX.Gruppe.IsUserInGroup(userContext.Data.StrKuerzel, "Administratoren", conn);
                // Only a confirmed membership shows the Jobs tab (index 1, second in the
                // designer order). If the group check returns an error, the tab is hidden and
                // the user does not get full rights.
                if (br.Error != null || br.Result == false)
                {
                    tabViews.Tabs[1].Visible = false;
                    hasAllRights = false;
                }
                else
                {
                    hasAllRights = true;
                    // Both handlers are attached before RefreshData first sets the DataSource, so
                    // they run when the grid is first bound.
                    gridJobOverview.InitializeLayout += new InitializeLayoutEventHandler(gridJobOverview_InitializeLayout);
                    gridJobOverview.InitializeRow += new InitializeRowEventHandler(gridJobOverview_InitializeRow);
                }
            }

            WorkflowManager _wm = new WorkflowManager(_sysContext);

            bool wfworking = false;

            try
            {
                // Any exception from the probe counts as the workflow service not working.
                wfworking = _wm.CheckWorkflowService();
            }
            catch(Exception)
            {
                wfworking = false;
            }

            // Construction fails only when the user has full rights, the job server is not alive
            // and the workflow service is not working. Users without those rights, or with either
            // server reachable, get the form.
            if (new JobManager(_sysContext.Data.DBContext.ConnStrUD,_sysContext.Data.DBContext.DbType).IsAlive == false && hasAllRights == true)
            {
                if (wfworking == false)
                {
                    throw new Exception("Es konnten keine Verbindungen zum JobServer/WorkflowServer hergestellt werden.");
                }
            }
            
            // Set properties
            try
            {
                // A failure here only shows a message, and the form is still built.
                this.ctrlWorkflowMonitor1.InitializeControl(common_cs.UniarchModul.WorkflowManager, _usrContext);
                ctrlWorkflowMonitor1.IsWorkflowMonitorViewEnabled = true;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "WorkflowServer", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }


            // Without full rights the job grid is never bound and its tab is hidden.
            if (hasAllRights)
            {
                RefreshData();
                PrepareColumns();
            }
        }

        /// <summary>
        /// Creates a fresh JobManager on each call. Tabs and grid are disabled during the fetch,
        /// and the finally block re-enables them even if GetJobInstanceInfos throws; the exception
        /// still reaches the caller.
        /// </summary>
        public void RefreshData()
        {
            JobManager jobMan = new JobManager(_sysContext.Data.DBContext.ConnStrUD, _sysContext.Data.DBContext.DbType);
            if (jobMan.IsAlive)
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    tabViews.Enabled = false;
                    gridJobOverview.Enabled = false;

                    Dralalio.UAServiceLib.JobInstanceInfos infos = jobMan.GetJobInstanceInfos();

                    gridJobOverview.DataSource = infos.Instances;
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                    tabViews.Enabled = true;
                    gridJobOverview.Enabled = true;
                }
            }
            else
            {
                // Binding an empty array clears rows from an earlier load and keeps the band's
                // columns, so PrepareColumns can still find them.
                gridJobOverview.DataSource = new JobInstanceInfo[0];
                MessageBox.Show("Die Verbindung zum JobServer schlug fehl.\nBitte überprüfen Sie den JobServer.", "JobServer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }  

        private void gridJobOverview_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // The Status text must be a JobStatus member name, or Enum.Parse throws. For example,
            // "Completed" becomes "Fertig". A member not listed below leaves UnboundStatus unset.
            JobStatus status = (JobStatus)System.Enum.Parse(typeof(JobStatus), e.Row.Cells["Status"].Text);

            switch (status)
            {
                case JobStatus.InProgess:
                    e.Row.Cells["UnboundStatus"].Value = "In Bearbeitung";
                    break;
                case JobStatus.Completed:
                    e.Row.Cells["UnboundStatus"].Value = "Fertig";
                    break;
                case JobStatus.ReInitialize:
                    e.Row.Cells["UnboundStatus"].Value = "Reinitialisiert";
                    break;
                case JobStatus.Idle:
                    e.Row.Cells["UnboundStatus"].Value = "Wartend";
                    break;
                case JobStatus.Interupted:
                    e.Row.Cells["UnboundStatus"].Value = "Abgebrochen";
                    break;
                case JobStatus.Error:
                    e.Row.Cells["UnboundStatus"].Value = "Fehler";
                    break;
            }

            // Opens one connection per initialized row and uses it for every lookup below.
            using (OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();

                // For example, the first row with ServerId "3" queries the server and caches its
                // name, and later rows with "3" read the dictionary. If the lookup fails, nothing
                // is cached, the cell stays empty and the next row with that id queries again.
                if (!_dicServerName.ContainsKey(e.Row.Cells["ServerId"].Text))
                {
                    ServerInfo si = Server.GetById(e.Row.Cells["ServerId"].Text, conn);
                    if (si != null && si.Error == null)
                    {
                        _dicServerName.Add(e.Row.Cells["ServerId"].Text, si.NAME);
                        e.Row.Cells["UnboundServername"].Value = si.NAME;
                    }
                }
                else
                {
                    e.Row.Cells["UnboundServername"].Value = _dicServerName[e.Row.Cells["ServerId"].Text];
                }

                // A MandNr of -1 is shown as an empty cell.
                if (e.Row.Cells["MandNr"].Text == "-1")
                    e.Row.Cells["UnboundMandNr"].Value = DBNull.Value;
                else
                    e.Row.Cells["UnboundMandNr"].Value = e.Row.Cells["MandNr"].Text;

                if (!_dicCombinedUsername.ContainsKey(e.Row.Cells["Absender"].Text))
                {
                    UserInfo ui = User.GetById(e.Row.Cells["Absender"].Text, conn);
                    if (ui != null && ui.Error == null)
                    {
                        _dicCombinedUsername.Add(e.Row.Cells["Absender"].Text, ui.CombinedUserString);
                        e.Row.Cells["UnboundAbsender"].Value = ui.CombinedUserString;
                    }
                }
                else
                {
                    e.Row.Cells["UnboundAbsender"].Value = _dicCombinedUsername[e.Row.Cells["Absender"].Text];
                }


                // EmpfaengerArt "0" treats An as a user id to resolve. Any other value shows the
                // An text as it is, labelled as a group.
                if (e.Row.Cells["EmpfaengerArt"].Text == "0")
                {
                    if (!_dicCombinedUsername.ContainsKey(e.Row.Cells["An"].Text))
                    {
                        UserInfo ui = User.GetById(e.Row.Cells["An"].Text, conn);
                        // The label is set before the lookup result is checked, so it reads
                        // "Benutzer" even when the user cannot be resolved.
                        e.Row.Cells["UnboundEmpfaengerArt"].Value = "Benutzer";
                        if (ui != null && ui.Error == null)
                        {
                            e.Row.Cells["UnboundAn"].Value = ui.CombinedUserString;
                            _dicCombinedUsername.Add(e.Row.Cells["An"].Text, ui.CombinedUserString);
                        }
                    }
                    else
                    {
                        e.Row.Cells["UnboundAn"].Value = _dicCombinedUsername[e.Row.Cells["An"].Text];
                        e.Row.Cells["UnboundEmpfaengerArt"].Value = "Benutzer";

                    }
                }
                else
                {
                    e.Row.Cells["UnboundAn"].Value = e.Row.Cells["An"].Text;
                    e.Row.Cells["UnboundEmpfaengerArt"].Value = "Gruppe";
                }

                // The bound item is cast back to read MandNr and Kanzlei directly rather than from
                // cell text.
                JobInstanceInfo currentJob = (JobInstanceInfo)e.Row.ListObject;
                // ODBC binds the ? placeholders by position, so the parameters must be added in
                // the order MANDANTENNR, KANZLEI, FIBU. This query is not cached and runs for
                // every row.
                OdbcCommand cmdMdName = new OdbcCommand("SELECT BESCHR FROM MANDANTEN WHERE MANDANTENNR=? AND KANZLEI=? AND FIBU=?", conn);
                cmdMdName.Parameters.AddWithValue("MANDANTENNR", currentJob.MandNr);
                cmdMdName.Parameters.AddWithValue("KANZLEI", currentJob.Kanzlei);
                cmdMdName.Parameters.AddWithValue("FIBU", (int)_usrContext.Data.SystemContext.Data.Fibu);
                object mdName = cmdMdName.ExecuteScalar();

                // ExecuteScalar returns null when no client matches, and the name cell is then
                // left unset.
                if (mdName != null)
                {
                    e.Row.Cells["UnboundMandantenname"].Value = mdName.ToString();
                }
            }            
        }

        /// <summary>
        /// Must run after the grid is bound so that band 0 has these columns. The listed cases at
        /// the end, and any FIBU value not listed, hide nothing.
        /// </summary>
        private void PrepareColumns()
        {
            switch (this._sysContext.Data.Fibu)
            {
                case FIBU.LEXWARE:
                case FIBU.SUPERBUCH:
                    gridJobOverview.DisplayLayout.Bands[0].Columns["Kanzlei"].Hidden = true;
                    gridJobOverview.DisplayLayout.Bands[0].Columns["BetriebNr"].Hidden = true;
                    break;
                case FIBU.DATEV:
                    gridJobOverview.DisplayLayout.Bands[0].Columns["BetriebNr"].Hidden = true;
                    break; 
                case FIBU.UNITAX:
                    gridJobOverview.DisplayLayout.Bands[0].Columns["Kanzlei"].Hidden = true;
                    break;
                case FIBU.STOTAX:
                case FIBU.WINTAX:
                case FIBU.GOLDTAX:
                case FIBU.WINLINE:
                    break;
            }
        }

        private void gridJobOverview_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Applied to the ERSTELLT column of band 0 each time the layout is initialized.
            gridJobOverview.DisplayLayout.Bands[0].Columns["ERSTELLT"].Format = "dd/MM/yyyy HH:mm tt";
            e.Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
        }

        private void tabViews_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            // Tag text that does not parse leaves res at 0 before the cast.
            int res = 0;
            Int32.TryParse(e.Tab.Tag.ToString(), out res);

            UAManagement.Server.WCFServerType type = (UAManagement.Server.WCFServerType)res;

            // Both cases are empty, so switching tabs triggers no reload.
            switch (type)
            {
                case UAManagement.Server.WCFServerType.WCFJobServer:
                    break;
                case UAManagement.Server.WCFServerType.WCFApproveServer:
                    break;
            }
        }

        private void btnRefreshWorflows_Click_1(object sender, EventArgs e)
        {
            // Only the workflow control is refreshed here. The job grid reloads through
            // btnJobRefresh_Click or F5.
            ctrlWorkflowMonitor1.Refresh();
        }
        private void btnJobRefresh_Click(object sender, EventArgs e)
        {
            RefreshData();
        }

        /// <summary>
        /// F5 refreshes the selected tab: the job-server tab reloads the grid, and the
        /// approve-server tab refreshes the workflow control.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F5)
            {
                if(tabViews.SelectedTab != null)
                {
                    int res = 0;
                    Int32.TryParse(tabViews.SelectedTab.Tag.ToString(), out res);

                    UAManagement.Server.WCFServerType type = (UAManagement.Server.WCFServerType)res;

                    switch (type)
                    {
                        case UAManagement.Server.WCFServerType.WCFJobServer:
                            RefreshData();
                            break;
                        case UAManagement.Server.WCFServerType.WCFApproveServer:
                            ctrlWorkflowMonitor1.Refresh();
                            break;
                    }
                }
                // F5 is reported as handled even when no tab is selected or the Tag matches
                // neither case, so the key never reaches the focused control.
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
