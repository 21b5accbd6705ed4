/*
 * A WinForms user control that lists the servers stored in the database in a grid. It lets the
 * user test, add, edit, delete and reset them, and opens related job-server dialogs. SetContext
 * must be called before use: it loads the list through RefreshServerList, which stores the
 * database time in _serverDateTime before binding, so del_InitializeRow can colour each row's
 * status cell. When hosted by the UAServerManager executable, SetContext also tests every server
 * on background tasks, reports progress through InitializingServer and marshals cell updates to
 * the UI thread. The bulk test and the Verbinden button both go through TestConnected, which
 * serializes the tests with _lock and records each outcome in the shared system-context flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinGrid;
using UAManagement.Server;
using UAManagement;
using System.Threading;
using UAManagement.Helpers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Data.Odbc;
using Dralalio.Context;
using common_cs;
using UAManagement.FENSAREX;
using System.ComponentModel;
using Dralalio.UACommonUD;
using Dralalio.UAServiceLib;
using Dralalio.UACommonDlg.JobOverview;
using common_cs.GUIControls;
using WFItemManager = common_cs.WFItemManager;

namespace Dralalio.UACommonDlg
{
    /// <summary>
    /// Selection in the grid decides which job-server buttons are enabled. The edit dialog works on
    /// a copy, so a bound ServerInfo changes only after its database update succeeds.
    /// </summary>
    public class UAServerManagementCtrl : UserControl
    {
        #region member

        private CSystemContext _SystemContext = null;
        private CUserContext _UserContext = null;
        /// <summary>
        /// Collection bound to the grid. RefreshServerList replaces it wholesale, and the add and
        /// delete handlers change it in place before rebinding.
        /// </summary>
        private ServerInfos _SrvInfos = null;
        /// <summary>
        /// Starts true, so editing and deleting stay off until SetContext passes false. The
        /// double-click handler also checks this flag before opening the editor.
        /// </summary>
        private bool _bViewOnly = true;
        /// <summary>
        /// True only when the hosting executable's product name is UAServerManager; it gates the
        /// bulk background connection test in SetContext.
        /// </summary>
        bool _bIsExeRun = false;
        /// <summary>
        /// One source is created per control instance and is never recreated. Once CancelToken is
        /// set to true, every continuation still pending from SetContext stops.
        /// </summary>
        CancellationTokenSource cancelToken = null;
        /// <summary>
        /// First server in the list whose ART is the job-server type, picked at each refresh. The
        /// extended-functions dialog uses this server, not the selected row.
        /// </summary>
        ServerInfo _jobSrvInfo = null;
        /// <summary>
        /// Database time read at each refresh. The 10-minute freshness check compares LAST_RESPONSE
        /// against this value rather than the local clock; while it is null, JobServer rows get no
        /// status image.
        /// </summary>
        DateTime? _serverDateTime = null;
        /// <summary>
        /// Record of the user with ID "SU". The e-mail notification button needs this user to have
        /// an e-mail address.
        /// </summary>
        UserInfo _suInfo = null;
        /// <summary>
        /// Filled in Load with 32 uppercase hex characters from a new GUID. It is passed with every
        /// connection test and document-server client, so anything that runs before Load sends the
        /// empty string.
        /// </summary>
        string _sClientID = string.Empty;

        /// <summary>
        /// Sentinel that marks a LAST_RESPONSE that was never parsed: the parse target starts at
        /// this value, and a value still equal to it counts as not responding.
        /// </summary>
        DateTime _dtInitial = new DateTime(1900, 1, 1);

        /// <summary>
        /// Shared by every call to TestConnected, so connection tests from background tasks and
        /// from the button never overlap.
        /// </summary>
        object _lock = new object();

        #endregion

        #region EventHandler
        /// <summary>
        /// Raised once per server as its background connection test finishes, carrying the server
        /// name, the total count and a running step number. It is raised on a pool thread, not the
        /// UI thread.
        /// </summary>
        public event EventHandler<InitializingServerEventArgs> InitializingServer;

        #endregion

        #region CTOR

        public UAServerManagementCtrl()
        {
            InitializeComponent();
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            // Created here, not in SetContext, so the CancelToken setter works even before a
            // context is set.
            cancelToken = new CancellationTokenSource();

            // Only a JobServer row with a recent LAST_RESPONSE, or a successful test of one, turns
            // this button back on.
            btnEditJobServerConfigVars.Enabled = false;

            // Subscribed before any data source is set, so the column-hiding handler runs on the
            // first bind.
            _ultraGrid1.InitializeLayout += _ultraGrid1_InitializeLayout;
        }

        private void _ultraGrid1_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            // These three columns carry credentials and a trust flag; they stay bound on the
            // ServerInfo objects but are never shown.
            _ultraGrid1.DisplayLayout.Bands[0].Columns["USRNAME"].Hidden = true;
            _ultraGrid1.DisplayLayout.Bands[0].Columns["PASSWD"].Hidden = true;
            _ultraGrid1.DisplayLayout.Bands[0].Columns["ValidateClientWithChainTrust"].Hidden = true;
        }

        #endregion

        #region HELPERS
        /// <summary>
        /// Write-only switch: true cancels the shared token, and false does nothing. A cancelled
        /// token cannot be reset, so background tests are cancelled for the rest of this control's
        /// life.
        /// </summary>
        public bool CancelToken
        {
            set
            {
                if (value == true)
                {
                    cancelToken.Cancel();
                }
            }
        }
        /// <summary>
        /// Sets the contexts, loads the server list and, in the UAServerManager executable, starts
        /// one background connection test per server. View-only mode is applied last.
        /// </summary>
        public void SetContext(CSystemContext SystemContext, CUserContext UserContext, bool bViewOnly)
        {
            _SystemContext = SystemContext;
            _UserContext = UserContext;
            // Placeholder collection built on an unopened connection; RefreshServerList replaces
            // it as soon as the server load succeeds.
            _SrvInfos = new ServerInfos(new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD));
            _bIsExeRun = Application.ProductName == "UAServerManager";

            // Token captured once here; every continuation below checks the same token.
            CancellationToken ct = cancelToken.Token;

            // Skipped in the Visual Studio designer, where no database connection is available.
            if (!DesignMode)
            {
                using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    // SU Data read
                    _suInfo = User.GetById("SU", conn);

                    // The job overview stays enabled only if the current user belongs to a group
                    // whose NAME is exactly "Administratoren"; any other membership disables it.
                    GruppenInfos gInfosServerAdmins = Gruppe.GetByUser(_UserContext.Data.StrKuerzel, false, conn);
                    GruppenInfo gInfoAdmins = Array.Find(gInfosServerAdmins.Result, (GruppenInfo g) => { return g.NAME == "Administratoren"; });
                    if (gInfoAdmins == null)
                    {
                        btnJobOverview.Enabled = false;
                    }
                }

                // Must run before the background loop: the loop reads _SrvInfos and looks up grid
                // rows that this call binds.
                RefreshServerList();

                if (_bIsExeRun == true)
                {
                    // Captured once so every progress event reports the same total, for example 3
                    // for three servers.
                    int nMaxCount = _SrvInfos.Count;
                    this.Cursor = Cursors.WaitCursor;
                    // Local lock that guards nStep and the event call; it is separate from _lock,
                    // which serializes the tests themselves.
                    object lockobj = new object();
                    int nStep = 0;

                    foreach (ServerInfo si in _SrvInfos)
                    {
                        // Each test runs on its own task, but TestConnected takes _lock, so the
                        // network checks still run one after another. The continuation handles the
                        // result.
                        Task.Factory.StartNew<BoolResult>(() => TestConnected(si)).ContinueWith(task =>
                        {

                            if (task.Exception != null)
                                MessageBox.Show(task.Exception.ToString());

                            // Checked before any UI work; throwing here ends the continuation as
                            // cancelled, so a closing form gets no further events or cell updates.
                            if (ct.IsCancellationRequested == true)
                            {
                                Console.WriteLine("______________ct.IsCancellationRequested______________");
                                ct.ThrowIfCancellationRequested();
                            }

                            lock (lockobj)
                            {
                                // Steps count in completion order, not list order. With three
                                // servers finishing B, A, C, the events report B as step 1, A as
                                // step 2 and C as step 3.
                                nStep++;
                                if (InitializingServer != null)
                                    InitializingServer(this, new InitializingServerEventArgs(si.NAME, nMaxCount, nStep));

                                Bitmap pic = null;

                                // True selects the green status image, and false or an error
                                // selects the red one.
                                if (task.Result.Result == true)
                                    pic = Dralalio.UACommonDlg.Properties.Resources.StatusGruen3;
                                else
                                    pic = Dralalio.UACommonDlg.Properties.Resources.StausRot2;

                                if (ct.IsCancellationRequested == true)
                                {
                                    Console.WriteLine("exit");
                                    ct.ThrowIfCancellationRequested();
                                }

                                // The row is found by matching the bound ServerInfo ID, because
                                // grid order can differ from the list order after sorting.
                                UltraGridRow row = _ultraGrid1.Rows.Where(c => ((ServerInfo)c.ListObject).ID == si.ID).FirstOrDefault();

                                if (task.Result.Error != null)
                                {
                                    Console.WriteLine(string.Format("Server Status : {0} - {1}", task.Result.Result, task.Result.Error.ErrorMsg));
                                    // Cell writes go through Invoke because this continuation runs
                                    // off the UI thread.
                                    this.Invoke(new MethodInvoker(() => row.Cells["UnboundServerInfoString"].Value = task.Result.Error.ErrorMsg));
                                }
                                if (row != null)
                                    this.Invoke(new MethodInvoker(() => row.Cells["ubStatus"].Appearance.Image = pic));
                            }

                        }, ct);
                    }

                    this.Cursor = Cursors.Default;
                }
            }

            // Applied after loading, so the edit and delete buttons reflect the caller's mode even
            // after the refresh above.
            SetViewOnly(bViewOnly);
        }
        /// <summary>
        /// Reloads all servers from the database and rebinds the grid. It keeps the previous
        /// selection by ID where that server still exists.
        /// </summary>
        private void RefreshServerList()
        {
            // The ID is read from the grid before rebinding, because binding resets the selection.
            string sSelectedServer = string.Empty;
            if (_ultraGrid1.Selected.Rows.Count > 0)
            {
                sSelectedServer = _ultraGrid1.Selected.Rows[0].Cells["ID"].Text;
            }

            OdbcConnection connUD = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            connUD.Open();

            // This context is created only to obtain DbType, which tells GetDBTime which SQL
            // dialect to use.
            CConnectionContext connD = new CConnectionContext();
            connD.Init(null, null);

            // Set before the grid is rebound, because del_InitializeRow runs during binding and
            // needs this time for the freshness check.
            _serverDateTime = CDbFunctions.GetDBTime(connD.DbType, connUD);

            // If the load below fails or returns no result, the cleared collection stays in
            // _SrvInfos and the grid's data source is left unchanged.
            _SrvInfos.Clear();

            ServerInfos AllServers = UAManagement.Server.Server.GetAll(connUD);

            if (AllServers.Error == null)
            {
                if (AllServers.Result != null)
                {
                    _SrvInfos = AllServers;
                    _ultraGrid1.DataSource = _SrvInfos;
                }
            }

            // Picks only the first job server in the list; later job servers are ignored for the
            // extended-functions button.
            _jobSrvInfo = _SrvInfos.FirstOrDefault(f => f.ART == (int)UAManagement.Server.WCFServerType.WCFJobServer);

            bool isAlive = false;
            if (_jobSrvInfo != null)
            {
                UAWCF uaWcf = new UAWCF(_jobSrvInfo);
                // The button is shown only if the job server answers and does not report a
                // shutdown; with no job server it is hidden.
                isAlive = (uaWcf.IsAlive && !uaWcf.IsShutDown);
            }

            ubtnJobSrvExtFunc.Visible = isAlive;

            // fist entry selected
            if (_ultraGrid1.Rows != null && _ultraGrid1.Rows.Count > 0)
            {
                // Default selection first; the previous selection, if found, replaces it below,
                // since rows allow single selection only.
                _ultraGrid1.Rows[0].Selected = true;
            }
            // LAST_RESPONSE is bound data needed for the freshness check, but it is hidden from
            // display after each bind.
            _ultraGrid1.DisplayLayout.Bands[0].Columns["LAST_RESPONSE"].Hidden = true;

            if (!string.IsNullOrEmpty(sSelectedServer))
            {
                UltraGridRow row = _ultraGrid1.Rows.Where(c => c.Cells["ID"].Text == sSelectedServer).FirstOrDefault();
                if (row != null)
                    row.Selected = true;
            }

            // Reloaded on every refresh so the e-mail button checks the current SU record.
            _suInfo = User.GetById("SU", connUD);

            connUD.Close();
        }
        /// <summary>
        /// Generates the client ID, forces view-only mode and attaches the row initializer. Rows
        /// bound before this runs are not passed through del_InitializeRow.
        /// </summary>
        private void UAServerManagementCtrl_Load(object sender, EventArgs e)
        {
            _sClientID = Guid.NewGuid().ToString("N").ToUpper();
            SetViewOnly(true);
            _ultraGrid1.InitializeRow += del_InitializeRow;
            CHelpers.SetInfragisticsCtrlGermanLanguage();
        }
        /// <summary>
        /// Stores the mode for the double-click handler and toggles the edit and delete buttons.
        /// The add button is hidden in the designer regardless.
        /// </summary>
        private void SetViewOnly(bool bViewOnly)
        {
            _bViewOnly = bViewOnly;
            ubtnDelete.Enabled = !_bViewOnly;
            ubtnEdit.Enabled = !_bViewOnly;
        }

        /// <summary>
        /// Runs for each row as it is bound or refreshed. It fills the unbound type column and sets
        /// the status image according to ART.
        /// </summary>
        void del_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
        {
            string strArt = string.Empty;
            // ART values other than 1, 4 and 8 get no status image and an empty type text.
            switch ((int)e.Row.Cells["ART"].Value)
            {
                case 1:

                    strArt = "JobServer";

                    // A JobServer counts as alive when LAST_RESPONSE lies within 10 minutes
                    // (600000 ms) of the database time. With a database time of 12:00, a response
                    // at 11:55 gives 12:05, which is not earlier, so the row is green. A response
                    // at 11:45 gives 11:55, which is earlier, so the row is red.
                    if (_serverDateTime.HasValue)
                    {
                        DateTime dtLastResp = new DateTime(1900, 1, 1);
                        // A null cell leaves the 1900 sentinel, which counts as no response. A
                        // failed parse yields DateTime.MinValue, which is always older than 10
                        // minutes.
                        if (e.Row.Cells["LAST_RESPONSE"].Value != null)
                            DateTime.TryParse(e.Row.Cells["LAST_RESPONSE"].Value.ToString(), out dtLastResp);

                        if (dtLastResp == _dtInitial || dtLastResp.AddMilliseconds(600000) < _serverDateTime)
                        {
                            e.Row.Cells["ubStatus"].Appearance.Image = Dralalio.UACommonDlg.Properties.Resources.StausRot2;
                            // The config button follows the most recently initialized JobServer
                            // row until a selection change recomputes it in AfterSelectChange.
                            btnEditJobServerConfigVars.Enabled = false;
                        }
                        else
                        {
                            btnEditJobServerConfigVars.Enabled = true;
                            e.Row.Cells["ubStatus"].Appearance.Image = Dralalio.UACommonDlg.Properties.Resources.StatusGruen3;
                        }
                    }

                    // The e-mail button is enabled only once a JobServer row has been initialized;
                    // the add and delete handlers turn it off again.
                    buttonEMail.Enabled = true;
                    break;

                case 4:

                    // No live check here: the image comes from the cached flag that TestConnected
                    // writes for this server type.
                    e.Row.Cells["ubStatus"].Appearance.Image = _SystemContext.Data.WFSrvAccessible ? Dralalio.UACommonDlg.Properties.Resources.StatusGruen3 :
                                                                                                                   Dralalio.UACommonDlg.Properties.Resources.StausRot2;
                    strArt = "WorkflowServer";

                    break;

                case 8:


                    // Cells[0] is the ID column, the first column in the band definition.
                    string sId = e.Row.Cells[0].Text;

                    ServerInfo srvInfo = null;
                    try
                    {
                        // Single throws if no entry or more than one entry matches, and the catch
                        // below then marks the row red.
                        srvInfo = _SrvInfos.Single(f => f.ID == sId);

                        if (srvInfo != null) {
                            // Opens a client for every document-server row each time the row
                            // initializes, so a slow server delays grid binding.
                            using (UADocSrvClientManager<UADocSrv.IUADocSrv> manager = new UADocSrvClientManager<UADocSrv.IUADocSrv>(srvInfo, _sClientID))
                            {
                                if (manager.Service != null)
                                    e.Row.Cells["ubStatus"].Appearance.Image = manager.Service.Alive() ?
                                                                                             Dralalio.UACommonDlg.Properties.Resources.StatusGruen3 :
                                                                                             Dralalio.UACommonDlg.Properties.Resources.StausRot2;

                                else
                                    e.Row.Cells["ubStatus"].Appearance.Image = Dralalio.UACommonDlg.Properties.Resources.StausRot2;
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // Any failure, whether in the lookup, the client creation or the Alive
                        // call, shows the row as red instead of aborting the bind.
                        e.Row.Cells["ubStatus"].Appearance.Image = Dralalio.UACommonDlg.Properties.Resources.StausRot2;
                    }

                    strArt = "DokumentenServer";
                    break;
            }

            e.Row.Cells["ubART"].Value = strArt;
        }

        #endregion Helper

        #region CLICKS

        /// <summary>
        /// Creates a server record through the add dialog and rejects a duplicate. For a document
        /// server it also checks reachability and reads the server's ID before adding it.
        /// </summary>
        private void ubtnNew_Click(object sender, EventArgs e)
        {
            ServerInfo srvInfo = new ServerInfo();

            // The dialog fills srvInfo in place through the ref parameter.
            DlgAddEditServer dlg = new DlgAddEditServer(DlgAddEditServer.DlgAddEditServerMode.NEW, ref srvInfo);
            DialogResult dResult = dlg.ShowDialog();

            if (dResult == DialogResult.OK)
            {
                WCFServerType srvArt;
                // The ART value must map to a WCFServerType member; otherwise nothing is added.
                if (Enum.TryParse<WCFServerType>(srvInfo.ART.ToString(), out srvArt))
                {
                    OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
                    conn.Open();

                    // Duplicates are checked against a fresh database read, not the in-memory
                    // list.
                    ServerInfos serverinfos = UAManagement.Server.Server.GetAll(conn);

                    conn.Close();

                    IEnumerable<ServerInfo> serverList = serverinfos.Result.Where(c => c.ART == srvInfo.ART);

                    // The same type counts as a duplicate if it has the same name and host, or the
                    // same host and port. For example, host A port 8001 clashes with any existing
                    // entry of that type on A:8001, whatever its name.
                    ServerInfo sameServer = serverList
                                                    .Where(c => c.NAME == srvInfo.NAME && c.HOST == srvInfo.HOST ||
                                                                                    c.HOST == srvInfo.HOST && c.PORT == srvInfo.PORT)
                                                    .FirstOrDefault();
                    if (sameServer != null)
                    {
                        string sArt = "";
                        if (srvArt == WCFServerType.WCFApproveServer)
                            sArt = "WorkflowServer";

                        if (srvArt == WCFServerType.WCFJobServer)
                            sArt = "JobServer";

                        if (srvArt == WCFServerType.UADocSrv)
                            sArt = "DokumentenServer";

                        // Only the three known types get a label; any other type leaves the label
                        // empty.
                        MessageBox.Show(this, string.Format("{0} {1}:{2} existiert schon.", sArt, srvInfo.HOST, srvInfo.PORT), "Server hinzufügen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        buttonEMail.Enabled = false;

                        // The job-server and approval-server branches add nothing to _SrvInfos;
                        // only the document-server branch does.
                        switch (srvArt)
                        {
                            case WCFServerType.WCFJobServer:
                                break;
                            case WCFServerType.WCFApproveServer:
                                break;
                            case WCFServerType.UADocSrv:
                                using (UADocSrvClientManager<UADocSrv.IUADocSrvBase> manager =
                                                   new UADocSrvClientManager<UADocSrv.IUADocSrvBase>(srvInfo, _sClientID))
                                {
                                    try
                                    {
                                        // Reachability is checked first; an exception here lands
                                        // in the outer catch and shows the connection error.
                                        manager.Service.Alive();

                                        try
                                        {
                                            // The document server supplies its own ID, which
                                            // replaces whatever the dialog set. A failure here
                                            // returns before the server is added.
                                            srvInfo.ID = manager.Service.GetServerId();
                                        }
                                        catch (Exception eex)
                                        {
                                            MessageBox.Show(this, string.Format("Fehler beim Ermitteln der ServerId.\nMögliche Fehlerursache könnte ein Versionskonflikt sein.", srvInfo.HOST, srvInfo.PORT, srvInfo.SECURITY == true ? "true" : "false"), "ServerId ermitteln", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            return;
                                        }

                                        _SrvInfos.Add(srvInfo);
                                    }
                                    catch (Exception eex)
                                    {
                                        MessageBox.Show(this, string.Format("Es konnte keine Verbindung zu dem DokumentenServer hergestellt werden.\n\nHost : {0}\nPort : {1}\nSicherheit : {2}", srvInfo.HOST, srvInfo.PORT, srvInfo.SECURITY == true ? "true" : "false"), "Server hinzufügen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return;
                                    }
                                }

                                break;
                        }

                        // Rebinding reruns del_InitializeRow for every row, including the new one.
                        _ultraGrid1.DataBind();

                        MessageBox.Show(this, "Die Änderung wird erst nach dem Start dieses Dienstes wirksam.", "Achtung", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // first entry selected
                        if (_ultraGrid1.Rows != null && _ultraGrid1.Rows.Count > 0)
                            _ultraGrid1.Rows[0].Selected = true;
                    }


                }
            }
        }

        /// <summary>
        /// Deletes the selected server after confirmation. A JobServer is kept while it still has
        /// unfinished jobs.
        /// </summary>
        private void ubtnDelete_Click(object sender, EventArgs e)
        {

            if (MessageBox.Show(this, "Wollen Sie die ausgewählte Servereinstellung wirklich löschen?", "Löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                ServerInfo si = GetSelectedServer();
                if (si != null)
                {
                    buttonEMail.Enabled = false;

                    // Only job servers are checked for unfinished jobs; other types are removed
                    // without this check.
                    if (si.ART == (int)WCFServerType.WCFJobServer)
                    {
                        using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                        {
                            conn.Open();
                            int nCount = UAManagement.Server.Server.GetUnfinishedJobsCount(si.ID, conn);
                            if (nCount > 0)
                            {
                                // Singular or plural wording follows nCount: 1 gives "ist …
                                // fertiggestellter Job", and 3 gives "sind … fertiggestellte
                                // Jobs".
                                MessageBox.Show(this, string.Format("Der JobServer {0} kann nicht gelöscht werden, es {1} noch {2} nicht {3} vorhanden.",
                                                si.NAME, nCount == 1 ? "ist" : "sind", nCount, nCount > 1 ? "fertiggestellte Jobs" : "fertiggestellter Job"),
                                                "Löschen",
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }


                    // Removes the entry from the bound collection and rebinds the grid.
                    _SrvInfos.Remove(si);
                    _ultraGrid1.DataBind();
                }
            }
        }

        /// <summary>
        /// Returns the bound ServerInfo only when exactly one row is selected, and null for none or
        /// several.
        /// </summary>
        private ServerInfo GetSelectedServer()
        {
            int nSelCount = _ultraGrid1.Selected.Rows.Count;
            if (nSelCount == 1)
            {
                ServerInfo si = (ServerInfo)_ultraGrid1.Selected.Rows[0].ListObject;
                return si;
            }

            return null;
        }
        private void ubtnEdit_Click(object sender, EventArgs e)
        {
            EditSelectedServerSettings();
        }


        /// <summary>
        /// Edits a copy of the selected server and writes it to the database. The bound object gets
        /// the new values only when the update reports no error.
        /// </summary>
        private void EditSelectedServerSettings()
        {
            ServerInfo si = GetSelectedServer();

            if (si != null)
            {
                // The copy lets the dialog change fields freely; a cancel or a failed update
                // leaves the grid's object untouched. ID is copied but not copied back, as it
                // identifies the record.
                ServerInfo _si = new ServerInfo
                {
                    ID = si.ID,
                    NAME = si.NAME,
                    BESCHR = si.BESCHR,
                    HOST = si.HOST,
                    PORT = si.PORT,
                    ART = si.ART,
                    SECURITY = si.SECURITY,
                    FINGERABDRUCK = si.FINGERABDRUCK,
                    USRNAME = si.USRNAME,
                    PASSWD = si.PASSWD,
                    ValidateClientWithChainTrust = si.ValidateClientWithChainTrust
                };


                DlgAddEditServer dlg = new DlgAddEditServer(DlgAddEditServer.DlgAddEditServerMode.EDIT, ref _si);
                DialogResult dResult = dlg.ShowDialog();

                if (dResult == DialogResult.OK)
                {
                    OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
                    conn.Open();

                    // The returned object carries any error from the update; it is not used for
                    // the values copied below.
                    ServerInfo updSrv = UAManagement.Server.Server.Update(_si, conn);

                    if (updSrv.Error != null)
                    {
                        MessageBox.Show(this, string.Format("Die Serverinfo wurde nicht aktualisiert.{0}{1}", Environment.NewLine, updSrv.Error.ErrorMsg));
                    }
                    else
                    {
                        // Übernehme Werte
                        si.NAME = _si.NAME;
                        si.BESCHR = _si.BESCHR;
                        si.HOST = _si.HOST;
                        si.PORT = _si.PORT;
                        si.ART = _si.ART;
                        si.FINGERABDRUCK = _si.FINGERABDRUCK;
                        si.SECURITY = _si.SECURITY;
                        si.USRNAME = _si.USRNAME;
                        si.PASSWD = _si.PASSWD;
                        si.ValidateClientWithChainTrust = _si.ValidateClientWithChainTrust;
                        MessageBox.Show(this, "Die Änderung wird erst nach einem Neustart dieses Dienstes wirksam.", "Achtung", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // The password button follows the edited SECURITY flag, the same rule
                        // AfterSelectChange applies.
                        if (si.SECURITY == true)
                            btnPassword.Enabled = true;
                        else
                            btnPassword.Enabled = false;
                    }

                    conn.Close();
                }

                // Repaints the grid so the copied values show even though no rebind happens.
                _ultraGrid1.Refresh();
            }
        }

        /// <summary>
        /// Double-click editing honours view-only mode, like the edit button.
        /// </summary>
        private void _ultraGrid1_DoubleClick(object sender, EventArgs e)
        {
            if (_bViewOnly == false)
                EditSelectedServerSettings();
        }

        /// <summary>
        /// Tests the selected server in the foreground, shows a message on failure and updates the
        /// row's status image, info text and the config button.
        /// </summary>
        private void ubtnConnectTest_Click(object sender, EventArgs e)
        {
            ServerInfo si = GetSelectedServer();
            if (si != null)
            {
                Bitmap pic = null;

                // Runs on the UI thread and may wait on _lock while background tests from
                // SetContext are still running.
                BoolResult res = TestConnected(si);

                // Matches on the ID cell text, while the background path matches on the bound
                // object's ID.
                UltraGridRow row = _ultraGrid1.Rows.Where(c => c.Cells["ID"].Text == si.ID).FirstOrDefault();

                if (res.Result == false)
                {
                    MessageBox.Show(this, "Die Verbindung zum Server war nicht erfolgreich.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    pic = Dralalio.UACommonDlg.Properties.Resources.StausRot2;

                    if (res.Error != null)
                    {
                        Console.WriteLine(string.Format("Server Status : {0} - {1}", res.Result, res.Error.ErrorMsg));
                        row.Cells["UnboundServerInfoString"].Value = res.Error.ErrorMsg;
                    }

                    // Only a job server changes the config button; tests of other types leave it
                    // as it is.
                    if (si.ART == (int)WCFServerType.WCFJobServer)
                        btnEditJobServerConfigVars.Enabled = false;

                }
                else
                {
                    pic = Dralalio.UACommonDlg.Properties.Resources.StatusGruen3;
                    row.Cells["UnboundServerInfoString"].Value = "";

                    if (si.ART == (int)WCFServerType.WCFJobServer)
                        btnEditJobServerConfigVars.Enabled = true;
                }

                if (row != null)
                    row.Cells["ubStatus"].Appearance.Image = pic;
            }

        }

        /// <summary>
        /// Runs one connection test under _lock and stores the result in the system-context flag
        /// that matches the server type.
        /// </summary>
        private BoolResult TestConnected(ServerInfo si)
        {
            // Default result for a null server: false with no error, and no flag is touched.
            BoolResult br = new BoolResult(false, null);

            lock (_lock)
            {
                if (si != null)
                {
                    br = UAServerManagementBusiness.ServerConnTest(si, _sClientID);


                    // Server types other than these three leave every accessibility flag
                    // unchanged.
                    switch (si.ART)
                    {
                        case (int)WCFServerType.WCFJobServer:
                            _SystemContext.Data.JobSrvAccessible = br.Result;
                            break;
                        case (int)WCFServerType.WCFApproveServer:
                            _SystemContext.Data.WFSrvAccessible = br.Result;
                            break;
                        case (int)WCFServerType.UADocSrv:
                            _SystemContext.Data.UADocSrvAccessible = br.Result;
                            break;
                    }
                }

                return br;
            }
        }

        private void _ultraGrid1_AfterRowActivate(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Recomputes the button states from the newly selected row.
        /// </summary>
        private void _ultraGrid1_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            ServerInfo si = GetSelectedServer();

            // Password and reset apply only to job servers; any other type disables both.
            if (si != null && si.ART != (int)(WCFServerType.WCFJobServer))
            {
                btnPassword.Enabled = false;
                btnReset.Enabled = false;
            }
            else
                if (si != null)
            {
                // The password button needs SECURITY set on the job server; reset is available for
                // every job server.
                if (si.SECURITY == true)
                    btnPassword.Enabled = true;
                else
                    btnPassword.Enabled = false;
                btnReset.Enabled = true;
            }
            else
            {
                btnPassword.Enabled = false;
                btnReset.Enabled = false;
            }


            // The config button needs a job server whose last response is within the 10-minute
            // window checked below.
            if (si != null && si.ART == (int)WCFServerType.WCFJobServer)
            {

                if (CheckServerLastResponse(si) == true)
                    btnEditJobServerConfigVars.Enabled = true;
                else
                    btnEditJobServerConfigVars.Enabled = false;
            }
            else
            {
                btnEditJobServerConfigVars.Enabled = false;
            }
        }

        /// <summary>
        /// Same freshness rule as del_InitializeRow, applied to the ServerInfo instead of a grid
        /// cell. It returns false while the database time is unknown.
        /// </summary>
        private bool CheckServerLastResponse(ServerInfo si)
        {
            if (_serverDateTime.HasValue)
            {
                DateTime dtLastResp = new DateTime(1900, 1, 1);
                // A failed parse yields DateTime.MinValue, which always fails the window check
                // below.
                DateTime.TryParse(si.LAST_RESPONSE.ToString(), out dtLastResp);

                // Example: with a database time of 12:00, a LAST_RESPONSE of 11:52 gives 12:02,
                // which is not earlier, so the check returns true.
                if (dtLastResp == _dtInitial || dtLastResp.AddMilliseconds(600000) < _serverDateTime)
                {

                    return false;
                }
                else
                {

                    return true;
                }
            }
            return false;
        }
        #endregion CLICKS

        #region Passwort
        /// <summary>
        /// Opens the credentials dialog for the selected job server and saves the password and
        /// client-certificate setting in one database call.
        /// </summary>
        private void btnPassword_Click(object sender, EventArgs e)
        {
            ServerInfo si = GetSelectedServer();

            DlgChangeDefaultJobServerPasswd dlg = new DlgChangeDefaultJobServerPasswd(si);
            DialogResult dr = dlg.ShowDialog();

            if (dr == DialogResult.OK)
            {
                using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();

                    try
                    {
                        // The password is decided only by the dialog: the new password when
                        // changing is enabled, otherwise an empty string; the initial value is
                        // always overwritten.
                        string passwd = si.PASSWD;
                        if (dlg.IsChangePasswdEnabled == true)
                        {
                            passwd = dlg.NewPassword;
                        }
                        else
                            passwd = string.Empty;

                        // A null return means the update failed; a non-null return supplies the
                        // stored password value copied below.
                        ServerInfo updSrvInfo = Server.SetServerClientCredentials(si.ID, passwd, dlg.ValidateClientCert, conn);

                        if (updSrvInfo == null)
                        {
                            System.Windows.Forms.MessageBox.Show("Fehler beim Aktualisieren des JobServer Passwortes.", "JobServer Passwort");
                        }
                        else
                        {
                            si.PASSWD = updSrvInfo.PASSWD;
                            // The boolean from the dialog is stored as 1 or 0 to match the integer
                            // field.
                            si.ValidateClientWithChainTrust = dlg.ValidateClientCert == true ? 1 : 0;
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Fehler beim Aktualisieren des JobServer Passwortes.", "JobServer Passwort");
                    }
                }
            }
        }

        #endregion Passwort

        #region Reset

        /// <summary>
        /// Resets the selected job server to fixed default settings after confirmation. Before
        /// that, the current settings can optionally be saved to a text file.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("Der JobServer wird auf Standardeinstellungen zurückgesetzt.\n\nWollen Sie fortfahren ?", "JobServer zurücksetzen", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
            if (dr == DialogResult.OK)
            {
                ServerInfo si = GetSelectedServer();


                // The same Blowfish instance decrypts the current password for the export and
                // encrypts the default password later.
                Blowfish bfish = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");

                // The export is a separate confirmation; declining it still resets the server.
                dr = MessageBox.Show("Wollen Sie die eingestellten Werte sichern ?", "JobServer Einstellungen sichern", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                if (dr == DialogResult.OK)
                {
                    System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();

                    saveFileDialog1.DefaultExt = "txt";
                    saveFileDialog1.Filter = "Textdateien (*.txt)|*.txt";
                    saveFileDialog1.FilterIndex = 1;
                    saveFileDialog1.RestoreDirectory = true;

                    if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        StringBuilder strBld = new StringBuilder();
                        strBld.AppendLine("JobServer Einstellungen");
                        strBld.AppendLine("");
                        strBld.AppendLine(string.Format("ServerId : {0}", si.ID));
                        strBld.AppendLine(string.Format("Name : {0}", si.NAME));
                        strBld.AppendLine(string.Format("Beschreibung : {0}", si.BESCHR));
                        strBld.AppendLine(string.Format("Host : {0}", si.HOST));
                        strBld.AppendLine(string.Format("Port : {0}", si.PORT));
                        strBld.AppendLine(string.Format("Sicherheit : {0}", si.SECURITY == true ? "Ja" : "Nein"));
                        strBld.AppendLine(string.Format("Zertifikat : {0}", si.FINGERABDRUCK));

                        string decryptPasswd = bfish.Decrypt(si.PASSWD);

                        // User name and password go into the file only when the decrypted password
                        // differs from the fixed default text.
                        if (decryptPasswd != "DEFAULT_PASSWORD_PLACEHOLDER")
                        {
                            strBld.AppendLine(string.Format("Username : {0}", si.USRNAME));
                            strBld.AppendLine(string.Format("Passwort : {0}", bfish.Decrypt(si.PASSWD)));
                        }

                        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(saveFileDialog1.FileName))
                        {
                            sw.WriteLine(strBld.ToString());
                            sw.Flush();
                        }
                    }
                }


                // The selected object is changed in place before the database update. These values
                // are the defaults written back, including port 8001 and security off.
                si.SECURITY = false;
                si.FINGERABDRUCK = "";
                si.NAME = "JobServer " + si.HOST;
                si.PORT = 8001;
                si.BESCHR = "Standard JobServer";
                si.USRNAME = "dralalio";
                si.ValidateClientWithChainTrust = 0;

                string sEncrypt = bfish.Encrypt("DEFAULT_PASSWORD_PLACEHOLDER");
                si.PASSWD = sEncrypt;

                using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();

                    // Persists every field of si, including the new encrypted password.
                    ServerInfo updSrv = UAManagement.Server.Server.Update(si, conn);

                    if (updSrv.Error == null)
                    {
                        System.Windows.Forms.MessageBox.Show("Die Änderungen werden erst nach dem Neustart der Dralalio Programme und Dienste wirksam.", "JobServer");
                        // Reloads row data so del_InitializeRow runs again with the reset values.
                        _ultraGrid1.Rows.Refresh(RefreshRow.ReloadData);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Fehler beim Aktualisieren der JobServer-Daten.\n\nDetails : " + updSrv.Error.ErrorMsg, "JobServer");
                    }
                }
            }
        }
        #endregion Reset


        #region PDF Passwörter
        /// <summary>
        /// Opens the PDF password list editor. This control takes no further action on OK.
        /// </summary>
        private void btnPDFPwds_Click(object sender, EventArgs e)
        {
            DlgEditPDFPasswordlist dlg = new DlgEditPDFPasswordlist(_UserContext);
            DialogResult dr = dlg.ShowDialog();


            if (dr == DialogResult.OK)
            {

            }
        }
        #endregion PDF Passwörter

        #region Ext Funktionen
        /// <summary>
        /// Edits the system-job names for two workflow modules and writes back only the names that
        /// changed into the system context.
        /// </summary>
        private void ubtnJobSrvExtFunc_Click(object sender, EventArgs e)
        {
            // The first parameter set has seven job names, including add-files and save-as; the
            // second set below has five.
            DlgParamExtJobFunctions procParamUniDok = new DlgParamExtJobFunctions()
            {
                JNameAnalyse = _SystemContext.Data.THUMB_JobName_Analyse_UD,
                JNameOcr = _SystemContext.Data.THUMB_JobName_OCR_UD,
                JNameArchiv = _SystemContext.Data.THUMB_JobName_Archiving_UD,
                JNameDatenextration = _SystemContext.Data.THUMB_JobName_Datenextraktion_UD,
                JNameAddFile = _SystemContext.Data.THUMB_JobName_AddFiles_UD,
                JNameXmlExport = _SystemContext.Data.THUMB_JobName_XML_Export_UD,
                JNameSaveAs = _SystemContext.Data.THUMB_JobName_Save_As_UD
            };

            DlgParamExtJobFunctions procUniCen = new DlgParamExtJobFunctions()
            {
                JNameAnalyse = _SystemContext.Data.THUMB_JobName_Analyse_UC,
                JNameOcr = _SystemContext.Data.THUMB_JobName_OCR_UC,
                JNameArchiv = _SystemContext.Data.THUMB_JobName_Archiving_UC,
                JNameDatenextration = _SystemContext.Data.THUMB_JobName_Datenextraktion_UC,
                JNameXmlExport = _SystemContext.Data.THUMB_JobName_XML_Export_UC
            };

            // Uses the job server chosen at the last refresh, not the grid selection.
            JobManager manager = new JobManager(_jobSrvInfo);

            // A null Workflows list gives an empty name array instead of an error.
            WFItemManager.CWFItemManager WFItemsUD = manager.GetWFItemManager(WF_MODUL.Rechungswesen, false);
            List<string> sUDList = new List<string>();
            if (WFItemsUD.Workflows != null)
            {
                foreach (WFItemManager.WFItem item in WFItemsUD.Workflows)
                {
                    sUDList.Add(item.WFDisplayName);
                }
            }
            string[] sUDArr = sUDList.ToArray();

            WFItemManager.CWFItemManager WFItemsUC = manager.GetWFItemManager(WF_MODUL.Allgemein, false);
            // The list is rebuilt for the second module so the first array is not mixed into it.
            sUDList = new List<string>();

            if (WFItemsUC.Workflows != null)
            {
                foreach (WFItemManager.WFItem item in WFItemsUC.Workflows)
                {
                    sUDList.Add(item.WFDisplayName);
                }
            }
            string[] sUCArr = sUDList.ToArray();

            DlgExtJobFunctionsSettings dlg = new DlgExtJobFunctionsSettings(sUDArr,
                                                                            sUCArr,
                                                                            procParamUniDok,
                                                                            procUniCen);

            if (dlg.ShowDialog() == DialogResult.OK)
            {

                // Each setter runs only when the value differs, so unchanged names are not
                // reassigned.
                if (_SystemContext.Data.THUMB_JobName_Analyse_UD != dlg.UDSettings.JNameAnalyse)
                    _SystemContext.Data.THUMB_JobName_Analyse_UD = dlg.UDSettings.JNameAnalyse;

                if (_SystemContext.Data.THUMB_JobName_OCR_UD != dlg.UDSettings.JNameOcr)
                    _SystemContext.Data.THUMB_JobName_OCR_UD = dlg.UDSettings.JNameOcr;

                if (_SystemContext.Data.THUMB_JobName_Archiving_UD != dlg.UDSettings.JNameArchiv)
                    _SystemContext.Data.THUMB_JobName_Archiving_UD = dlg.UDSettings.JNameArchiv;

                if (_SystemContext.Data.THUMB_JobName_Datenextraktion_UD != dlg.UDSettings.JNameDatenextration)
                    _SystemContext.Data.THUMB_JobName_Datenextraktion_UD = dlg.UDSettings.JNameDatenextration;

                if (_SystemContext.Data.THUMB_JobName_AddFiles_UD != dlg.UDSettings.JNameAddFile)
                    _SystemContext.Data.THUMB_JobName_AddFiles_UD = dlg.UDSettings.JNameAddFile;

                if (_SystemContext.Data.THUMB_JobName_XML_Export_UD != dlg.UDSettings.JNameXmlExport)
                    _SystemContext.Data.THUMB_JobName_XML_Export_UD = dlg.UDSettings.JNameXmlExport;

                if (_SystemContext.Data.THUMB_JobName_Save_As_UD != dlg.UDSettings.JNameSaveAs)
                    _SystemContext.Data.THUMB_JobName_Save_As_UD = dlg.UDSettings.JNameSaveAs;




                if (_SystemContext.Data.THUMB_JobName_Analyse_UC != dlg.UCSettings.JNameAnalyse)
                    _SystemContext.Data.THUMB_JobName_Analyse_UC = dlg.UCSettings.JNameAnalyse;

                if (_SystemContext.Data.THUMB_JobName_OCR_UC != dlg.UCSettings.JNameOcr)
                    _SystemContext.Data.THUMB_JobName_OCR_UC = dlg.UCSettings.JNameOcr;

                if (_SystemContext.Data.THUMB_JobName_Archiving_UC != dlg.UCSettings.JNameArchiv)
                    _SystemContext.Data.THUMB_JobName_Archiving_UC = dlg.UCSettings.JNameArchiv;

                if (_SystemContext.Data.THUMB_JobName_XML_Export_UC != dlg.UCSettings.JNameXmlExport)
                    _SystemContext.Data.THUMB_JobName_XML_Export_UC = dlg.UCSettings.JNameXmlExport;

            }
        }

        #endregion EXT Funktionen

        /// <summary>
        /// The notification setting is only reachable when the SU user has an e-mail address;
        /// otherwise a warning names that user.
        /// </summary>
        private void buttonEMail_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(_suInfo.EMAIL))
            {
                MessageBox.Show("Um diese Option zu aktivieren, muß der Benutzer " + _suInfo.CombinedUserString + " eine EMail hinterlegt haben.", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                DlgEMailNotification dlg = new DlgEMailNotification();
                // The dialog starts from the current setting so the change check below can compare
                // against it.
                dlg.EMailNotificationIsActive = _SystemContext.Data.JOBSERVER_EMAIL_NOTIFICATION;
                DialogResult dr = dlg.ShowDialog();

                if (dr == DialogResult.OK)
                {
                    // The restart notice appears only when the value actually changed; the
                    // assignment runs on every OK either way.
                    if (_SystemContext.Data.JOBSERVER_EMAIL_NOTIFICATION != dlg.EMailNotificationIsActive)
                        MessageBox.Show("Die Änderungen werden erst nach dem Neustart der Dralalio Programme und Dienste wirksam.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    _SystemContext.Data.JOBSERVER_EMAIL_NOTIFICATION = dlg.EMailNotificationIsActive;
                }
            }
        }

        /// <summary>
        /// Reads the parallel processing setting from the selected job server, edits it in a dialog
        /// and sends it back.
        /// </summary>
        private void btnEditJobServerConfigVars_Click(object sender, EventArgs e)
        {
            ServerInfo si = GetSelectedServer();

            string sError = "";
            // A null client, for example when no row is selected or no client could be built,
            // leads to the unreachable message.
            IServiceUA uaClient = UAWCF.GetJobServerClient(si, out sError);
            UAServiceLib.OCRConfigSettings ocr = null;
            if (uaClient != null && uaClient.UAConnectTest())
            {
                ocr = uaClient.GetConfigParallel();
                DlgJobServerConfigConfiguration dlg = new DlgJobServerConfigConfiguration(ocr);
                DialogResult dr = dlg.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    // The connection is tested again before writing, because the dialog may have
                    // stayed open long enough for the server to go away.
                    if (uaClient != null && uaClient.UAConnectTest() == true)
                    {
                        uaClient.EditConfig(dlg.Parallel);
                    }
                    else
                    {
                        MessageBox.Show("Der Job-Server ist nicht erreichbar!", "JobServer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            else
            {
                MessageBox.Show("Der Job-Server ist nicht erreichbar!", "JobServer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Loads the job overview data under a busy indicator and shows the dialog only if loading
        /// reported no error.
        /// </summary>
        private void btnJobOverview_Click(object sender, EventArgs e)
        {
            DlgJobOverview dlgJobOverview = new DlgJobOverview(_UserContext);

            string sProgressError = "";
            // The handler writes any error text into sProgressError through the closure, and the
            // code after ShowDlgFuzzyWait reads it.
            DoWorkEventHandler dowork = (object sender1, DoWorkEventArgs e1) =>
            {
                BoolResult doWorkResult = dlgJobOverview.Initialize();
                try
                {
                    if (doWorkResult.Error != null)
                    {
                        sProgressError = doWorkResult.Error.ErrorMsg;
                    }
                }
                catch (Exception doWorkEx)
                {
                    sProgressError = doWorkEx.ToString();
                }
            };

            BusyIndicator.ShowDlgFuzzyWait(dowork, 250);

            // An empty error text means the load succeeded; otherwise the error details are shown
            // instead of the dialog.
            if (string.IsNullOrWhiteSpace(sProgressError) == true)
            {
                DialogResult dr = dlgJobOverview.ShowDialog(this);

                if (dr == DialogResult.OK)
                {

                }
            }
            else
            {
                DetailMessageBox.Show("Es ist ein Fehler beim Abfragen der Job-Daten aufgetreten.\r\nSiehe Details für weitere Informationen.", "Fehler beim Abfragen der Job-Daten.", MessageBoxButtons.OK, MessageBoxIcon.Error, true, sProgressError, false, true);
            }
        }

        #region Designer

        private Infragistics.Win.Misc.UltraButton ubtnNew;
        private Infragistics.Win.Misc.UltraButton ubtnEdit;
        private Infragistics.Win.Misc.UltraButton ubtnDelete;
        /// <summary>
        /// Main server grid, bound to _SrvInfos. Its band defines the bound columns plus the
        /// unbound ubART, ubStatus and UnboundServerInfoString columns that the code fills in.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraGrid _ultraGrid1;
        private System.Windows.Forms.BindingSource serverInfoBindingSource;
        private Infragistics.Win.Misc.UltraButton ubtnConnectTest;
        private Infragistics.Win.Misc.UltraButton btnPassword;
        private Infragistics.Win.Misc.UltraButton btnReset;
        private Infragistics.Win.Misc.UltraButton btnPDFPwds;
        private Infragistics.Win.Misc.UltraButton ubtnJobSrvExtFunc;
        private System.Windows.Forms.Button buttonEMail;
        private System.Windows.Forms.ToolTip toolTip1;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private System.Windows.Forms.Button btnEditJobServerConfigVars;
        private System.Windows.Forms.Button btnJobOverview;

        /// <summary>
        /// Owns the binding source and tooltip components that Dispose releases.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer-owned components, then the base control with its child controls.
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
        /// Designer layout. Rows select whole rows, one at a time, which GetSelectedServer relies
        /// on. Grid edits, additions and deletions are turned off, so changes go only through the
        /// dialogs. The add button starts hidden, and the password, reset and e-mail buttons start
        /// disabled until selection or row initialization enables them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UAServerManagementCtrl));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("ServerInfo", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("HOST");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PORT");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NAME");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BESCHR");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FINGERABDRUCK", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ART");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SECURITY");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Error");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ubART", 0);
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ubStatus", 1);
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UnboundServerInfoString", 2);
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
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            this.ubtnNew = new Infragistics.Win.Misc.UltraButton();
            this.ubtnEdit = new Infragistics.Win.Misc.UltraButton();
            this.ubtnDelete = new Infragistics.Win.Misc.UltraButton();
            this._ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ubtnConnectTest = new Infragistics.Win.Misc.UltraButton();
            this.serverInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnPassword = new Infragistics.Win.Misc.UltraButton();
            this.btnReset = new Infragistics.Win.Misc.UltraButton();
            this.btnPDFPwds = new Infragistics.Win.Misc.UltraButton();
            this.ubtnJobSrvExtFunc = new Infragistics.Win.Misc.UltraButton();
            this.buttonEMail = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.btnEditJobServerConfigVars = new System.Windows.Forms.Button();
            this.btnJobOverview = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._ultraGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverInfoBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // ubtnNew
            // 
            this.ubtnNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnNew.Location = new System.Drawing.Point(657, 375);
            this.ubtnNew.Name = "ubtnNew";
            this.ubtnNew.Size = new System.Drawing.Size(101, 23);
            this.ubtnNew.TabIndex = 1;
            this.ubtnNew.Text = "Hinzufügen";
            this.ubtnNew.Visible = false;
            this.ubtnNew.Click += new System.EventHandler(this.ubtnNew_Click);
            // 
            // ubtnEdit
            // 
            this.ubtnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnEdit.Location = new System.Drawing.Point(657, 404);
            this.ubtnEdit.Name = "ubtnEdit";
            this.ubtnEdit.Size = new System.Drawing.Size(101, 23);
            this.ubtnEdit.TabIndex = 2;
            this.ubtnEdit.Text = "Bearbeiten";
            this.ubtnEdit.Click += new System.EventHandler(this.ubtnEdit_Click);
            // 
            // ubtnDelete
            // 
            this.ubtnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnDelete.Location = new System.Drawing.Point(657, 433);
            this.ubtnDelete.Name = "ubtnDelete";
            this.ubtnDelete.Size = new System.Drawing.Size(101, 23);
            this.ubtnDelete.TabIndex = 3;
            this.ubtnDelete.Text = "Löschen";
            this.ubtnDelete.Click += new System.EventHandler(this.ubtnDelete_Click);
            // 
            // _ultraGrid1
            // 
            this._ultraGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BackColor2 = System.Drawing.Color.FromArgb(221, 221, 221);
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.ForeColor = System.Drawing.Color.FromArgb(21, 27, 85);
            this._ultraGrid1.DisplayLayout.AddNewBox.Appearance = appearance1;
            this._ultraGrid1.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance2.ForeColor = System.Drawing.Color.FromArgb(21, 27, 85);
            appearance2.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance2.ImageBackground")));
            appearance2.ImageBackgroundAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance2.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance2.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._ultraGrid1.DisplayLayout.AddNewBox.ButtonAppearance = appearance2;
            this._ultraGrid1.DisplayLayout.AddNewBox.ButtonConnectorColor = System.Drawing.Color.FromArgb(21, 27, 85);
            this._ultraGrid1.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance3.BackColor = System.Drawing.Color.White;
            this._ultraGrid1.DisplayLayout.Appearance = appearance3;
            this._ultraGrid1.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            appearance4.TextHAlignAsString = "Center";
            ultraGridColumn1.Header.Appearance = appearance4;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Hidden = true;
            appearance5.TextHAlignAsString = "Left";
            ultraGridColumn2.CellAppearance = appearance5;
            appearance6.TextHAlignAsString = "Left";
            ultraGridColumn2.Header.Appearance = appearance6;
            ultraGridColumn2.Header.Caption = "Host";
            ultraGridColumn2.Header.VisiblePosition = 4;
            ultraGridColumn2.Width = 104;
            appearance7.TextHAlignAsString = "Left";
            ultraGridColumn3.CellAppearance = appearance7;
            appearance8.TextHAlignAsString = "Left";
            ultraGridColumn3.Header.Appearance = appearance8;
            ultraGridColumn3.Header.Caption = "Port";
            ultraGridColumn3.Header.VisiblePosition = 5;
            ultraGridColumn3.Width = 38;
            appearance9.TextHAlignAsString = "Left";
            ultraGridColumn4.CellAppearance = appearance9;
            appearance10.BorderColor3DBase = System.Drawing.Color.FromArgb(64, 64, 64);
            appearance10.TextHAlignAsString = "Left";
            ultraGridColumn4.Header.Appearance = appearance10;
            ultraGridColumn4.Header.Caption = "Name";
            ultraGridColumn4.Header.VisiblePosition = 2;
            ultraGridColumn4.Width = 77;
            appearance11.TextHAlignAsString = "Left";
            ultraGridColumn5.CellAppearance = appearance11;
            appearance12.TextHAlignAsString = "Left";
            ultraGridColumn5.Header.Appearance = appearance12;
            ultraGridColumn5.Header.Caption = "Beschreibung";
            ultraGridColumn5.Header.VisiblePosition = 3;
            ultraGridColumn5.Width = 83;
            appearance13.TextHAlignAsString = "Left";
            ultraGridColumn6.CellAppearance = appearance13;
            appearance14.TextHAlignAsString = "Left";
            ultraGridColumn6.Header.Appearance = appearance14;
            ultraGridColumn6.Header.Caption = "CN-Name";
            ultraGridColumn6.Header.VisiblePosition = 9;
            ultraGridColumn6.Width = 167;
            appearance15.TextHAlignAsString = "Center";
            ultraGridColumn7.Header.Appearance = appearance15;
            ultraGridColumn7.Header.Caption = "Art";
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn7.Hidden = true;
            ultraGridColumn7.Width = 32;
            appearance16.TextHAlignAsString = "Left";
            ultraGridColumn8.CellAppearance = appearance16;
            appearance17.TextHAlignAsString = "Left";
            ultraGridColumn8.Header.Appearance = appearance17;
            ultraGridColumn8.Header.Caption = "TLS";
            ultraGridColumn8.Header.VisiblePosition = 8;
            ultraGridColumn8.Width = 63;
            appearance18.TextHAlignAsString = "Center";
            ultraGridColumn9.Header.Appearance = appearance18;
            ultraGridColumn9.Header.VisiblePosition = 10;
            ultraGridColumn9.Hidden = true;
            appearance19.TextHAlignAsString = "Left";
            ultraGridColumn10.CellAppearance = appearance19;
            appearance20.TextHAlignAsString = "Left";
            ultraGridColumn10.Header.Appearance = appearance20;
            ultraGridColumn10.Header.Caption = "Servertyp";
            ultraGridColumn10.Header.TextOrientation = new Infragistics.Win.TextOrientationInfo(0, Infragistics.Win.TextFlowDirection.Horizontal);
            ultraGridColumn10.Header.VisiblePosition = 7;
            ultraGridColumn10.Width = 58;
            appearance21.TextHAlignAsString = "Center";
            ultraGridColumn11.CellAppearance = appearance21;
            appearance22.TextHAlignAsString = "Center";
            ultraGridColumn11.Header.Appearance = appearance22;
            ultraGridColumn11.Header.Caption = "S.";
            ultraGridColumn11.Header.ToolTipText = "Status der Verbindung";
            ultraGridColumn11.Header.VisiblePosition = 1;
            ultraGridColumn11.MaxWidth = 16;
            ultraGridColumn11.MinWidth = 16;
            ultraGridColumn11.Width = 16;
            appearance23.TextHAlignAsString = "Left";
            ultraGridColumn12.CellAppearance = appearance23;
            ultraGridColumn12.Header.Caption = "Info";
            ultraGridColumn12.Header.VisiblePosition = 11;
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
            ultraGridColumn12});
            ultraGridBand1.GroupHeadersVisible = false;
            this._ultraGrid1.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            appearance24.BackColor = System.Drawing.Color.FromArgb(21, 27, 85);
            appearance24.FontData.Name = "Trebuchet MS";
            appearance24.FontData.SizeInPoints = 9F;
            appearance24.ForeColor = System.Drawing.Color.White;
            appearance24.TextHAlignAsString = "Right";
            this._ultraGrid1.DisplayLayout.CaptionAppearance = appearance24;
            this._ultraGrid1.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this._ultraGrid1.DisplayLayout.FixedHeaderOffImage = ((System.Drawing.Image)(resources.GetObject("_ultraGrid1.DisplayLayout.FixedHeaderOffImage")));
            this._ultraGrid1.DisplayLayout.FixedHeaderOnImage = ((System.Drawing.Image)(resources.GetObject("_ultraGrid1.DisplayLayout.FixedHeaderOnImage")));
            this._ultraGrid1.DisplayLayout.FixedRowOffImage = ((System.Drawing.Image)(resources.GetObject("_ultraGrid1.DisplayLayout.FixedRowOffImage")));
            this._ultraGrid1.DisplayLayout.FixedRowOnImage = ((System.Drawing.Image)(resources.GetObject("_ultraGrid1.DisplayLayout.FixedRowOnImage")));
            appearance25.FontData.BoldAsString = "True";
            appearance25.FontData.Name = "Trebuchet MS";
            appearance25.FontData.SizeInPoints = 10F;
            appearance25.ForeColor = System.Drawing.Color.FromArgb(60, 127, 177);
            appearance25.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance25.ImageBackground")));
            appearance25.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance25.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._ultraGrid1.DisplayLayout.GroupByBox.Appearance = appearance25;
            this._ultraGrid1.DisplayLayout.GroupByBox.ButtonBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._ultraGrid1.DisplayLayout.GroupByBox.Hidden = true;
            this._ultraGrid1.DisplayLayout.MaxColScrollRegions = 1;
            this._ultraGrid1.DisplayLayout.MaxRowScrollRegions = 1;
            this._ultraGrid1.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this._ultraGrid1.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._ultraGrid1.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this._ultraGrid1.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this._ultraGrid1.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this._ultraGrid1.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this._ultraGrid1.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.TwoColor;
            this._ultraGrid1.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this._ultraGrid1.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance26.BackColor = System.Drawing.Color.Transparent;
            this._ultraGrid1.DisplayLayout.Override.CardAreaAppearance = appearance26;
            appearance27.BorderColor = System.Drawing.Color.Transparent;
            appearance27.FontData.Name = "Verdana";
            appearance27.TextHAlignAsString = "Right";
            this._ultraGrid1.DisplayLayout.Override.CellAppearance = appearance27;
            appearance28.ForeColor = System.Drawing.Color.FromArgb(21, 27, 85);
            appearance28.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance28.ImageBackground")));
            appearance28.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance28.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._ultraGrid1.DisplayLayout.Override.CellButtonAppearance = appearance28;
            this._ultraGrid1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance29.BackColor = System.Drawing.Color.FromArgb(240, 248, 251);
            this._ultraGrid1.DisplayLayout.Override.FilterCellAppearance = appearance29;
            appearance30.ForeColor = System.Drawing.Color.FromArgb(21, 27, 85);
            appearance30.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance30.ImageBackground")));
            appearance30.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            this._ultraGrid1.DisplayLayout.Override.FilterClearButtonAppearance = appearance30;
            appearance31.BackColor = System.Drawing.Color.FromArgb(251, 251, 251);
            appearance31.BackColorAlpha = Infragistics.Win.Alpha.Opaque;
            this._ultraGrid1.DisplayLayout.Override.FilterRowPromptAppearance = appearance31;
            this._ultraGrid1.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance32.FontData.BoldAsString = "True";
            appearance32.FontData.Name = "Trebuchet MS";
            appearance32.FontData.SizeInPoints = 10F;
            appearance32.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance32.ImageBackground")));
            appearance32.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Tiled;
            appearance32.TextHAlignAsString = "Left";
            appearance32.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this._ultraGrid1.DisplayLayout.Override.HeaderAppearance = appearance32;
            this._ultraGrid1.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._ultraGrid1.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance33.BorderColor = System.Drawing.Color.Transparent;
            this._ultraGrid1.DisplayLayout.Override.RowAppearance = appearance33;
            appearance34.BackColor = System.Drawing.Color.White;
            this._ultraGrid1.DisplayLayout.Override.RowSelectorAppearance = appearance34;
            this._ultraGrid1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance35.BorderColor = System.Drawing.Color.Transparent;
            appearance35.ForeColor = System.Drawing.Color.Black;
            this._ultraGrid1.DisplayLayout.Override.SelectedCellAppearance = appearance35;
            appearance36.BorderColor = System.Drawing.Color.Transparent;
            appearance36.ForeColor = System.Drawing.Color.FromArgb(21, 27, 85);
            appearance36.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance36.ImageBackground")));
            appearance36.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(1, 1, 1, 4);
            appearance36.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._ultraGrid1.DisplayLayout.Override.SelectedRowAppearance = appearance36;
            this._ultraGrid1.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this._ultraGrid1.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance37.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 4, 2, 4);
            appearance37.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.Appearance = appearance37;
            appearance38.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance38.ImageBackground")));
            appearance38.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(3, 2, 3, 2);
            scrollBarLook1.AppearanceHorizontal = appearance38;
            appearance39.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance39.ImageBackground")));
            appearance39.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 3, 2, 3);
            appearance39.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.AppearanceVertical = appearance39;
            appearance40.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance40.ImageBackground")));
            appearance40.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 1);
            scrollBarLook1.TrackAppearanceHorizontal = appearance40;
            appearance41.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance41.ImageBackground")));
            appearance41.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 0, 1, 0);
            appearance41.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.TrackAppearanceVertical = appearance41;
            this._ultraGrid1.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this._ultraGrid1.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._ultraGrid1.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._ultraGrid1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ultraGrid1.Location = new System.Drawing.Point(3, 3);
            this._ultraGrid1.Name = "_ultraGrid1";
            this._ultraGrid1.Size = new System.Drawing.Size(648, 453);
            this._ultraGrid1.TabIndex = 4;
            this._ultraGrid1.Text = "ultraGrid1";
            this._ultraGrid1.AfterRowActivate += new System.EventHandler(this._ultraGrid1_AfterRowActivate);
            this._ultraGrid1.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this._ultraGrid1_AfterSelectChange);
            this._ultraGrid1.DoubleClick += new System.EventHandler(this._ultraGrid1_DoubleClick);
            // 
            // ubtnConnectTest
            // 
            this.ubtnConnectTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnConnectTest.Location = new System.Drawing.Point(657, 34);
            this.ubtnConnectTest.Name = "ubtnConnectTest";
            this.ubtnConnectTest.Size = new System.Drawing.Size(101, 23);
            this.ubtnConnectTest.TabIndex = 0;
            this.ubtnConnectTest.Text = "Verbinden";
            this.ubtnConnectTest.Click += new System.EventHandler(this.ubtnConnectTest_Click);
            // 
            // serverInfoBindingSource
            // 
            this.serverInfoBindingSource.DataSource = typeof(UAManagement.Server.ServerInfo);
            // 
            // btnPassword
            // 
            this.btnPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPassword.Enabled = false;
            this.btnPassword.Location = new System.Drawing.Point(657, 63);
            this.btnPassword.Name = "btnPassword";
            this.btnPassword.Size = new System.Drawing.Size(101, 23);
            this.btnPassword.TabIndex = 5;
            this.btnPassword.Text = "Passwort";
            this.btnPassword.Click += new System.EventHandler(this.btnPassword_Click);
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.Enabled = false;
            this.btnReset.Location = new System.Drawing.Point(657, 92);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(101, 23);
            this.btnReset.TabIndex = 6;
            this.btnReset.Text = "Zurücksetzen";
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnPDFPwds
            // 
            this.btnPDFPwds.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPDFPwds.Location = new System.Drawing.Point(657, 121);
            this.btnPDFPwds.Name = "btnPDFPwds";
            this.btnPDFPwds.Size = new System.Drawing.Size(101, 23);
            this.btnPDFPwds.TabIndex = 7;
            this.btnPDFPwds.Text = "PDF Passwörter";
            this.btnPDFPwds.Click += new System.EventHandler(this.btnPDFPwds_Click);
            // 
            // ubtnJobSrvExtFunc
            // 
            this.ubtnJobSrvExtFunc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnJobSrvExtFunc.Location = new System.Drawing.Point(657, 150);
            this.ubtnJobSrvExtFunc.Name = "ubtnJobSrvExtFunc";
            this.ubtnJobSrvExtFunc.Size = new System.Drawing.Size(101, 42);
            this.ubtnJobSrvExtFunc.TabIndex = 8;
            this.ubtnJobSrvExtFunc.Text = "System-Job Einstellungen";
            this.ubtnJobSrvExtFunc.Click += new System.EventHandler(this.ubtnJobSrvExtFunc_Click);
            // 
            // buttonEMail
            // 
            this.buttonEMail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEMail.Enabled = false;
            this.buttonEMail.Location = new System.Drawing.Point(657, 198);
            this.buttonEMail.Name = "buttonEMail";
            this.buttonEMail.Size = new System.Drawing.Size(101, 42);
            this.buttonEMail.TabIndex = 9;
            this.buttonEMail.Text = "JobServer E-Mail Benachrichtigung";
            this.buttonEMail.UseVisualStyleBackColor = true;
            this.buttonEMail.Click += new System.EventHandler(this.buttonEMail_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.ShowAlways = true;
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // btnEditJobServerConfigVars
            // 
            this.btnEditJobServerConfigVars.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditJobServerConfigVars.Location = new System.Drawing.Point(658, 247);
            this.btnEditJobServerConfigVars.Name = "btnEditJobServerConfigVars";
            this.btnEditJobServerConfigVars.Size = new System.Drawing.Size(100, 37);
            this.btnEditJobServerConfigVars.TabIndex = 10;
            this.btnEditJobServerConfigVars.Text = "JobServer Konfiguration";
            this.btnEditJobServerConfigVars.UseVisualStyleBackColor = true;
            this.btnEditJobServerConfigVars.Click += new System.EventHandler(this.btnEditJobServerConfigVars_Click);
            // 
            // btnJobOverview
            // 
            this.btnJobOverview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnJobOverview.Location = new System.Drawing.Point(658, 291);
            this.btnJobOverview.Name = "btnJobOverview";
            this.btnJobOverview.Size = new System.Drawing.Size(100, 23);
            this.btnJobOverview.TabIndex = 11;
            this.btnJobOverview.Text = "Jobs";
            this.btnJobOverview.UseVisualStyleBackColor = true;
            this.btnJobOverview.Click += new System.EventHandler(this.btnJobOverview_Click);
            // 
            // UAServerManagementCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.btnJobOverview);
            this.Controls.Add(this.btnEditJobServerConfigVars);
            this.Controls.Add(this.buttonEMail);
            this.Controls.Add(this.ubtnJobSrvExtFunc);
            this.Controls.Add(this.btnPDFPwds);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnPassword);
            this.Controls.Add(this.ubtnConnectTest);
            this.Controls.Add(this.ubtnNew);
            this.Controls.Add(this._ultraGrid1);
            this.Controls.Add(this.ubtnDelete);
            this.Controls.Add(this.ubtnEdit);
            this.Name = "UAServerManagementCtrl";
            this.Size = new System.Drawing.Size(762, 460);
            this.Load += new System.EventHandler(this.UAServerManagementCtrl_Load);
            ((System.ComponentModel.ISupportInitialize)(this._ultraGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverInfoBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Designer
    }
}
