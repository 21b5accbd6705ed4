/*
 * Lets a user keep an API key and a default import workflow for one client (MandantInfo). It loads
 * the companies that key can reach through the GMI2 API on a background task into a grid, and maps
 * each company to a workflow, a creditor account and an activation flag, stored per client through
 * GMIMandantCompanies over ODBC. InitializeControl must run first, because it sets the system
 * context and fills the workflow combo. ChangeSelectedMandant must run before any button or grid
 * event, because every lookup is keyed on _currentMandInfo. Edit handlers write the record and
 * then refresh the rows, so InitializeRow reads the database again. Each load gets a fresh
 * CancellationTokenSource, which a client change or handle destruction cancels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;

using Infragistics.Shared;

using UAManagement.Fibu;
using Infragistics.Win.UltraWinGrid;
using Dralalio.UACommonUD.IdxFieldValidation;
using UAManagement.Helpers;
using Dralalio.UACommonUD;
using UA.GMI2;
using UA.GMI2.Model;

namespace Dralalio.Controls
{
    public class CtrlGMI_WFCompany : UserControl
    {
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceStandardWorkflow;
        private System.Windows.Forms.Label lblWorkflow;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridGetMyInvoiceCompanies;
        private System.Windows.Forms.Button btnAssignWF;
        private System.Windows.Forms.Button btnAssignKreditor;
        private System.Windows.Forms.Button btnGetMyInvoiceSave;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtGetMyInvoiceAPIKey;
        private System.Windows.Forms.Label lblAPIKey;
        private System.Windows.Forms.Button btnAktive;
        private System.Windows.Forms.Button btnResetKonto;
        private System.Windows.Forms.Button btnResetWorkflow;

        /// <summary>
        /// Import-type workflows only, without the "no selection" entry that the combo holds. This
        /// is the list offered by the workflow assignment dialog.
        /// </summary>
        private CWFInfo[] _udWorkflows = new CWFInfo[0];
        /// <summary>
        /// Null until the first ExecuteGetCompanies. It is replaced on every load, so Cancel always
        /// targets the latest load.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = null;
        /// <summary>
        /// Shows connection errors as an icon beside the API key editor. GetCompanyList clears it
        /// on an empty key or a successful load.
        /// </summary>
        private WarningProvider _warningProvider = new WarningProvider();
        /// <summary>
        /// Part of every GMIMandantCompanies and PersonenKonto lookup key. It stays 0 unless
        /// InitializeControl finds the DIRECTTAX Fibu, and then it becomes 1.
        /// </summary>
        private int _nBetriebNr = 0;
        /// <summary>
        /// Null until ChangeSelectedMandant. Every handler that touches the database dereferences
        /// it.
        /// </summary>
        private MandantInfo _currentMandInfo = null;
        private Context.CSystemContext _sysContext = null;
        /// <summary>
        /// Overwritten from nFibu in InitializeControl. Only the creditor dialog reads it; the
        /// lookups use _currentMandInfo.FIBU instead.
        /// </summary>
        private Context.FIBU _fibu = Context.FIBU.QUATTRO;

        private System.ComponentModel.IContainer components = null;

        public CtrlGMI_WFCompany()
        {
            InitializeComponent();
            // Set after InitializeComponent, so this font applies to the whole control rather than
            // one inherited from the parent.
            Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            // Hooked here rather than in the designer code. It fires when the grid builds its
            // layout for a data source.
            gridGetMyInvoiceCompanies.InitializeLayout += GridGetMyInvoiceCompanies_InitializeLayout;
        }


        private void GridGetMyInvoiceCompanies_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // The bound Tags property is a collection, so it is hidden. An unbound TagsUnbounded
            // column with the caption "Tags" replaces it, and InitializeRow fills it with a joined
            // string. The Exists check stops a second add when the layout is initialized again.
            e.Layout.Bands[0].Columns["Tags"].Hidden = true;
            if (!e.Layout.Bands[0].Columns.Exists("TagsUnbounded"))
                e.Layout.Bands[0].Columns.Add("TagsUnbounded", "Tags");
        }

        /// <summary>
        /// Returns false if reading the workflows throws. In that case the combo keeps its earlier
        /// contents and _nBetriebNr is not set, because the DIRECTTAX check after the try is
        /// skipped. nFibu is cast straight to the FIBU enum.
        /// </summary>
        public bool InitializeControl(Context.CSystemContext sysContext, int nFibu)
        {
            _fibu = (Context.FIBU)nFibu;
            WorkflowManager wf = new WorkflowManager(sysContext);
            CWFInfo[] workflows = new CWFInfo[0];
            _sysContext = sysContext;
            try
            {
                workflows = wf.GetAllWorkflows(true);
                // Keeps only workflows whose WFTYPE equals the IMPORT document type. All other
                // types are dropped from both the combo and the assignment dialog.
                workflows = workflows.Where(c => c.WFTYPE == (int)Globals.DokTypeWF.IMPORT).ToArray();
                _udWorkflows = workflows.ToArray();

                // A placeholder with an empty WF_ID sits at index 0 and stands for "no workflow".
                // The save handler stores "" whenever SelectedIndex is 0, and the assignment
                // handler treats an empty WF_ID the same way.
                CWFInfo dummyWf = new CWFInfo();
                dummyWf.ContainsREB = true;
                dummyWf.ContainsUnides = true;
                dummyWf.Name = "Keine Auswahl";
                dummyWf.WF_ID = "";
                uceStandardWorkflow.DisplayMember = "Name";
                List<CWFInfo> comboWfList = new List<CWFInfo>();
                comboWfList.Add(dummyWf);
                comboWfList.AddRange(workflows);
                uceStandardWorkflow.DataSource = comboWfList.ToArray();
                uceStandardWorkflow.SelectedIndex = 0;
            }
            catch (Exception)
            {
                return false;
            }
            // This runs only after the workflow load succeeded. It reads the context's Fibu, not
            // the nFibu argument.
            if (_sysContext.Data.Fibu == Context.FIBU.DIRECTTAX)
                _nBetriebNr = 1;
            return true;
        }


        /// <summary>
        /// Runs synchronously on the UI thread first: it empties the grid and disables the row
        /// buttons. For a blank key it returns null without starting a task. Otherwise the task
        /// decrypts the stored key, tests the connection and fetches all companies. Results and
        /// errors go back to the UI thread through Invoke. The caller ignores the returned task.
        /// </summary>
        private Task GetCompanyList(string sGMI_API_KEY, CancellationToken token)
        {
            gridGetMyInvoiceCompanies.DataSource = new RespListCompanies[0];
            SetEnabledGMIButtons(false);
            if (string.IsNullOrWhiteSpace(sGMI_API_KEY))
            {
                _warningProvider.ResetError();
                return null;
            }
            // Passing the token to Task.Run means a token that is already cancelled stops the task
            // before its body runs.
            return Task.Run(() =>
            {
                Blowfish blw = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
                string sAPIKey = "";
                if (!string.IsNullOrWhiteSpace(sGMI_API_KEY))
                    sAPIKey = blw.Decrypt(sGMI_API_KEY);
                // GMI2 receives the decrypted key, because sGMI_API_KEY is the encrypted form
                // stored on MandantInfo.
                IGMI_API_BASE gmi2 = new GMI2(sAPIKey);
                RespStatus rsConnect = gmi2.ConnectTest();
                if (rsConnect.Success)
                {
                    // Cancellation is checked around each slow API call, so a load for a client
                    // that is no longer selected ends by exception instead of filling the grid.
                    if (token.IsCancellationRequested)
                    {
                        token.ThrowIfCancellationRequested();
                    }
                    var rlcs = gmi2.GetAllCompanies();

                    if (token.IsCancellationRequested)
                    {
                        token.ThrowIfCancellationRequested();
                    }

                    if (rlcs != null)
                    {
                        // Invoke marshals to the thread that owns the grid and buttons, and blocks
                        // this task until the delegate finishes.
                        this.Invoke(new MethodInvoker(delegate
                        {
                            if (!gridGetMyInvoiceCompanies.IsDisposed)
                            {
                                if (token.IsCancellationRequested)
                                {
                                    token.ThrowIfCancellationRequested();
                                }
                                gridGetMyInvoiceCompanies.DataSource = rlcs;
                                _warningProvider.ResetError();
                                if (rlcs.Length > 0)
                                {
                                    if (token.IsCancellationRequested)
                                    {
                                        token.ThrowIfCancellationRequested();
                                    }
                                    // Selecting the first row gives the row buttons a target,
                                    // which is why the buttons are enabled only when at least one
                                    // company came back.
                                    UltraGridRow gridRow = gridGetMyInvoiceCompanies.Rows[0];
                                    gridRow.Selected = true;
                                    SetEnabledGMIButtons(true);
                                }
                            }
                            else
                            {
                                if (token.IsCancellationRequested)
                                {
                                    token.ThrowIfCancellationRequested();
                                }
                                gridGetMyInvoiceCompanies.DataSource = new RespListCompanies[0];
                                SetEnabledGMIButtons(false);
                            }
                        }));
                    }
                }
                else
                {
                    // Builds one line per error as "code: detail". For example, a single error
                    // with code 401 and detail "x" gives "401: x" followed by a newline.
                    string err = string.Empty;
                    foreach (var error in rsConnect.errors)
                    {
                        err += error.code.ToString() + ": " + error.detail + Environment.NewLine;
                    }
                    this.Invoke(new MethodInvoker(delegate
                    {
                        // The error icon goes on the API key editor, since the key is what failed
                        // to connect.
                        _warningProvider.SetIconAlignment(txtGetMyInvoiceAPIKey, ErrorIconAlignment.TopRight);
                        _warningProvider.SetError(txtGetMyInvoiceAPIKey, "Bei der Verbindung zu GetMyInvoice ist ein Fehler aufgetreten. Details: " + err);
                    }));
                }
            }, token);
        }

        /// <summary>
        /// Switches the five row-level buttons together. The save button and the key editor are
        /// left out, so the user can always enter and save a key.
        /// </summary>
        private void SetEnabledGMIButtons(bool bEnabled)
        {
            btnAktive.Enabled = bEnabled;
            btnAssignWF.Enabled = bEnabled;
            btnAssignKreditor.Enabled = bEnabled;
            btnResetKonto.Enabled = bEnabled;
            btnResetWorkflow.Enabled = bEnabled;
        }


        /// <summary>
        /// Cancels any running load before switching, so a late result for the previous client is
        /// less likely to land in the grid. It shows the stored key decrypted, picks the combo
        /// entry whose Name equals GMI_WORKFLOW, and starts a new load. If no entry matches, the
        /// previous selection stays. It always returns true.
        /// </summary>
        public bool ChangeSelectedMandant(MandantInfo mandInfo)
        {
            _cancellationTokenSource?.Cancel();
            _currentMandInfo = mandInfo;
            if (!string.IsNullOrWhiteSpace(mandInfo.GMI_API_KEY))
                txtGetMyInvoiceAPIKey.Text = DecryptApiKey(mandInfo.GMI_API_KEY);
            else
                txtGetMyInvoiceAPIKey.Text = "";
            if (!string.IsNullOrWhiteSpace(mandInfo.GMI_WORKFLOW))
            {
                foreach (var item in uceStandardWorkflow.Items)
                {
                    // Matching is by display name, not WF_ID, because the save handler stores the
                    // name.
                    CWFInfo wf = item.ListObject as CWFInfo;
                    if (wf.Name == mandInfo.GMI_WORKFLOW)
                    {
                        uceStandardWorkflow.SelectedItem = item;
                        break;
                    }
                }
            }
            else
                uceStandardWorkflow.SelectedIndex = 0;
            ExecuteGetCompanies(mandInfo);
            return true;
        }

        /// <summary>
        /// Creates a new token source for each load, so a later Cancel stops only this load.
        /// </summary>
        private void ExecuteGetCompanies(MandantInfo mandInfo)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            var cancelToken = _cancellationTokenSource.Token;
            GetCompanyList(mandInfo.GMI_API_KEY, cancelToken);
        }

        /// <summary>
        /// Uses the same fixed Blowfish key as DecryptApiKey and GetCompanyList. All three must
        /// agree, or saved keys cannot be read back.
        /// </summary>
        private string EncryptApiKey(string sAPIKey)
        {
            string sValue = "";
            Blowfish blw = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
            sValue = blw.Encrypt(sAPIKey);
            return sValue;
        }

        private string DecryptApiKey(string sAPIKey)
        {
            string sValue = "";
            Blowfish blw = new Blowfish("BLOWFISH_KEY_PLACEHOLDER");
            sValue = blw.Decrypt(sAPIKey);
            return sValue;
        }

        /// <summary>
        /// Stops any running load and releases the token source when the window handle goes away,
        /// before the base handler runs.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (_cancellationTokenSource != null)
            {
                _cancellationTokenSource.Cancel();
                _cancellationTokenSource.Dispose();
            }
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// The dialog is shown first, and nothing happens without a selected grid row. The mapping
        /// record is keyed by client, Kanzlei, Betrieb, Fibu and the company's prim_uid, and is
        /// created on first use. The workflow is stored by name, or as "" for the no-workflow
        /// entry. Refreshing with FireInitializeRow makes the grid show the stored values.
        /// </summary>
        private void btnAssignWF_Click(object sender, EventArgs e)
        {
            Dralalio.UACommonDlg.DlgSelectWorkflowWithoutRights dlgSelectWF = new UACommonDlg.DlgSelectWorkflowWithoutRights(_udWorkflows);
            if (dlgSelectWF.ShowDialog() == DialogResult.OK)
            {
                var row = gridGetMyInvoiceCompanies.Selected.Rows.Count > 0 ? gridGetMyInvoiceCompanies.Selected.Rows[0] : null;
                if (row != null)
                {
                    var rlc = row.ListObject as RespListCompanies;
                    using (var conn = new System.Data.Odbc.OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                    {
                        conn.Open();
                        var grpInfo = GMIMandantCompanies.GetById(_currentMandInfo.MANDANTENNR, _currentMandInfo.KANZLEI, _nBetriebNr, _currentMandInfo.FIBU, rlc.prim_uid, conn);
                        if (grpInfo == null)
                        {
                            // If Create returns null, nothing is written and the grid is not
                            // refreshed.
                            var newGrpInfo = GMIMandantCompanies.Create(_currentMandInfo.MANDANTENNR, _currentMandInfo.KANZLEI, _nBetriebNr, _currentMandInfo.FIBU, rlc.prim_uid, rlc.name, rlc.company_type, rlc.note, rlc.tags, conn);
                            if (newGrpInfo != null)
                            {
                                if (string.IsNullOrWhiteSpace(dlgSelectWF.SelectedWorkflow.WF_ID))
                                    newGrpInfo.Workflow = "";
                                else
                                    newGrpInfo.Workflow = dlgSelectWF.SelectedWorkflow.Name;
                                GMIMandantCompanies.UpdateWorkflow(newGrpInfo, conn);
                                gridGetMyInvoiceCompanies.Rows.Refresh(RefreshRow.FireInitializeRow);
                            }
                        }
                        else
                        {
                            if (string.IsNullOrWhiteSpace(dlgSelectWF.SelectedWorkflow.WF_ID))
                                grpInfo.Workflow = "";
                            else
                                grpInfo.Workflow = dlgSelectWF.SelectedWorkflow.Name;
                            GMIMandantCompanies.UpdateWorkflow(grpInfo, conn);
                            gridGetMyInvoiceCompanies.Rows.Refresh(RefreshRow.FireInitializeRow);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks a creditor account for the selected company. It uses the same get-or-create
        /// pattern as the workflow assignment, then stores the account number and the dialog's SA
        /// through UpdateKonto.
        /// </summary>
        private void btnAssignKreditor_Click(object sender, EventArgs e)
        {
            // The eighth argument turns the client's LFR_NR_EQ_KTO_NR flag into a bool.
            DlgPersonenkonten dlgPers = new DlgPersonenkonten(_currentMandInfo.MANDANTENNR, _currentMandInfo.KANZLEI, 0, _fibu, (int)UAManagement.CAbgleich.KontoTyp.Kreditor, _sysContext.Data.DBContext.ConnStrUD, "", _currentMandInfo.LFR_NR_EQ_KTO_NR == 1, common_cs.UniarchModul.Indexierung);
            if (dlgPers.ShowDialog() == DialogResult.OK)
            {
                var row = gridGetMyInvoiceCompanies.Selected.Rows.Count > 0 ? gridGetMyInvoiceCompanies.Selected.Rows[0] : null;
                if (row != null)
                {
                    var rlc = row.ListObject as RespListCompanies;
                    using (var conn = new System.Data.Odbc.OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                    {
                        conn.Open();
                        var grpInfo = GMIMandantCompanies.GetById(_currentMandInfo.MANDANTENNR, _currentMandInfo.KANZLEI, _nBetriebNr, _currentMandInfo.FIBU, rlc.prim_uid, conn);
                        if (grpInfo == null)
                        {
                            var newGrpInfo = GMIMandantCompanies.Create(_currentMandInfo.MANDANTENNR, _currentMandInfo.KANZLEI, _nBetriebNr, _currentMandInfo.FIBU, rlc.prim_uid, rlc.name, rlc.company_type, rlc.note, rlc.tags, conn);
                            if (newGrpInfo != null)
                            {
                                // A non-numeric Nr makes TryParse leave nKto at 0; for example, ""
                                // gives 0 while "70001" gives 70001. InitializeRow treats any
                                // value of 0 or below as unassigned and shows blanks.
                                int.TryParse(dlgPers.Nr, out int nKto);
                                newGrpInfo.KontoNr = nKto;
                                newGrpInfo.SA = dlgPers.SelectedSA;
                                GMIMandantCompanies.UpdateKonto(newGrpInfo, conn);
                                gridGetMyInvoiceCompanies.Rows.Refresh(RefreshRow.FireInitializeRow);
                            }
                        }
                        else
                        {
                            int.TryParse(dlgPers.Nr, out int nKto);
                            grpInfo.KontoNr = nKto;
                            grpInfo.SA = dlgPers.SelectedSA;
                            GMIMandantCompanies.UpdateKonto(grpInfo, conn);
                            gridGetMyInvoiceCompanies.Rows.Refresh(RefreshRow.FireInitializeRow);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the first selected row counts. The button label follows the stored Activated value,
        /// and a company with no record reads "Aktivieren", because a click creates the record and
        /// then flips it. Each selection change opens its own ODBC connection.
        /// </summary>
        private void gridGetMyInvoiceCompanies_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            if ((sender as UltraGrid).Selected.Rows.Count == 0)
                return;
            RespListCompanies rlc = (sender as UltraGrid).Selected.Rows[0].ListObject as RespListCompanies;
            using (var conn = new System.Data.Odbc.OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                var grpInfo = GMIMandantCompanies.GetById(_currentMandInfo.MANDANTENNR, _currentMandInfo.KANZLEI, _nBetriebNr, _currentMandInfo.FIBU, rlc.prim_uid, conn);
                if (grpInfo != null)
                {
                    if (grpInfo.Activated == 1)
                        btnAktive.Text = "Deaktivieren";
                    else
                        btnAktive.Text = "Aktivieren";
                }
                else
                    btnAktive.Text = "Aktivieren";
            }
        }

        /// <summary>
        /// Takes one of three paths based on the trimmed key text. An empty key clears the stored
        /// key and the grid. A failed connection test asks the user: Yes keeps the typed key, No
        /// puts back the stored key. A successful test saves the encrypted key and reloads the
        /// companies. On every path the workflow choice and client record are then written through
        /// Mandant.Update.
        /// </summary>
        private void btnGetMyInvoiceSave_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(txtGetMyInvoiceAPIKey.Text.Trim()))
            {
                // The test uses the key as typed. The editor holds the decrypted form, and only
                // the encrypted form is stored on MandantInfo.
                IGMI_API_BASE gmi2 = new GMI2(txtGetMyInvoiceAPIKey.Text.Trim());
                RespStatus rsConnect = gmi2.ConnectTest();
                if (!rsConnect.Success)
                {
                    string err = string.Empty;
                    foreach (var error in rsConnect.errors)
                    {
                        err += error.code.ToString() + ": " + error.detail + Environment.NewLine;
                    }
                    // When the failed test reports no errors, no prompt appears, and neither the
                    // stored key nor the editor text changes.
                    if (!string.IsNullOrWhiteSpace(err))
                    {
                        DialogResult dlgResult = common_cs.GUIControls.DetailMessageBox.Show("Bei der Verbindung zu GetMyInvoice ist ein Fehler aufgetreten.\n\nWollen Sie fortfahren?","GetMyInvoice", MessageBoxButtons.YesNo, MessageBoxIcon.Error, true, err, false);
                        if (dlgResult == DialogResult.Yes)
                        {
                            if (!string.IsNullOrEmpty(txtGetMyInvoiceAPIKey.Text.Trim()))
                                _currentMandInfo.GMI_API_KEY = EncryptApiKey(txtGetMyInvoiceAPIKey.Text.Trim());
                        }
                        else
                        {
                            if (!string.IsNullOrWhiteSpace(_currentMandInfo.GMI_API_KEY))
                                txtGetMyInvoiceAPIKey.Text = DecryptApiKey(_currentMandInfo.GMI_API_KEY);
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(txtGetMyInvoiceAPIKey.Text.Trim()))
                        _currentMandInfo.GMI_API_KEY = EncryptApiKey(txtGetMyInvoiceAPIKey.Text.Trim());
                    // The reload starts from the in-memory key before Mandant.Update below writes
                    // it to the database.
                    ExecuteGetCompanies(_currentMandInfo);
                }

            }
            else
            {
                _currentMandInfo.GMI_API_KEY = "";
                gridGetMyInvoiceCompanies.DataSource = new RespListCompanies[0];
                SetEnabledGMIButtons(false);
            }

            // Index 0 is the no-workflow placeholder, so it saves as "". Any other entry saves its
            // display text, which ChangeSelectedMandant later matches against Name.
            if (uceStandardWorkflow.SelectedIndex > 0)
            {
                _currentMandInfo.GMI_WORKFLOW = uceStandardWorkflow.SelectedItem.DisplayText;
            }
            else
                _currentMandInfo.GMI_WORKFLOW = "";

            try
            {
                using (var conn = new System.Data.Odbc.OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    // Update takes the client by ref. When it returns false, its Error.ErrorMsg is
                    // shown. Exceptions, including a failed Open, go to the catch below.
                    if (!UAManagement.Fibu.Mandant.Update(ref _currentMandInfo, conn))
                        MessageBox.Show(_currentMandInfo.Error.ErrorMsg, "Mandant aktualisieren", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch (Exception ex)
            {
                common_cs.GUIControls.DetailMessageBox.Show("Es ist ein Fehler bei der Verbindung zur Datenbank aufgetreten.", "Datenbankverbindung", MessageBoxButtons.OK, MessageBoxIcon.Error, true, ex.Message, false);
            }
        }

        /// <summary>
        /// Runs for each row on binding and on every Refresh(FireInitializeRow), opening a
        /// connection per row. It fills the unbound Workflow, KontoNr, KontoDescription and
        /// sviAktiv cells from the company's stored record. A company with no record only gets the
        /// red status image; its other unbound cells are left untouched.
        /// </summary>
        private void gridGetMyInvoiceCompanies_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            RespListCompanies rlc = e.Row.ListObject as RespListCompanies;
            using (var conn = new System.Data.Odbc.OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();

                var grpInfo = GMIMandantCompanies.GetById(_currentMandInfo.MANDANTENNR, _currentMandInfo.KANZLEI, _nBetriebNr, _currentMandInfo.FIBU, rlc.prim_uid, conn);
                if (grpInfo != null)
                {
                    if (!string.IsNullOrWhiteSpace(grpInfo.Workflow))
                        e.Row.Cells["Workflow"].Value = grpInfo.Workflow;
                    else
                        e.Row.Cells["Workflow"].Value = "";
                    // Reset writes -1 and a failed parse writes 0, so both fall into the blank
                    // branch.
                    if (grpInfo.KontoNr > 0)
                    {
                        e.Row.Cells["KontoNr"].Value = grpInfo.KontoNr;
                        // The account is looked up with the record's own client, Kanzlei and Fibu
                        // plus _nBetriebNr and SA. When no account is found, KontoDescription
                        // keeps whatever value it had.
                        PersonenKontoInfo pers = PersonenKonto.GetById(grpInfo.nMandNr, grpInfo.nKanzlei, grpInfo.nFibu, _nBetriebNr, grpInfo.KontoNr, grpInfo.SA, conn, false);
                        if (pers != null)
                        {
                            e.Row.Cells["KontoDescription"].Value = pers.BEZEICHNUNG;
                        }
                    }
                    else
                    {
                        e.Row.Cells["KontoNr"].Value = "";
                        e.Row.Cells["KontoDescription"].Value = "";
                    }
                    if (e.Row.Band.Columns.Exists("sviAktiv"))
                    {
                        bool bAktiv = grpInfo.Activated == 1;
                        // The value is set to "" so the cell shows only the green or red image.
                        if (bAktiv)
                        {
                            e.Row.Cells["sviAktiv"].Appearance.Image = Properties.Resources.StatusGruen31;
                            e.Row.Cells["sviAktiv"].Value = "";
                        }
                        else
                        {
                            e.Row.Cells["sviAktiv"].Appearance.Image = Properties.Resources.StausRot21;
                            e.Row.Cells["sviAktiv"].Value = "";
                        }
                    }
                }
                else
                {
                    if (e.Row.Cells.Exists("sviAktiv"))
                    {
                        e.Row.Cells["sviAktiv"].Appearance.Image = Properties.Resources.StausRot21;
                        e.Row.Cells["sviAktiv"].Value = "";
                    }
                }
                // Joins the company's tags with ";"; for example, tags "a" and "b" become "a;b".
                if (e.Row.Cells.Exists("Tags")) {
                    e.Row.Cells["TagsUnbounded"].Value = string.Join(";", rlc.tags);
                }
            }
        }

        /// <summary>
        /// Flips Activated between 1 and anything else for the selected company, creating the
        /// record first if needed. The new record's starting value is whatever Create returns. The
        /// button text is updated here directly, since the selection itself does not change.
        /// </summary>
        private void btnAktive_Click(object sender, EventArgs e)
        {
            var row = gridGetMyInvoiceCompanies.Selected.Rows.Count > 0 ? gridGetMyInvoiceCompanies.Selected.Rows[0] : null;
            if (row != null)
            {
                var rlc = row.ListObject as RespListCompanies;
                using (var conn = new System.Data.Odbc.OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    var grpInfo = GMIMandantCompanies.GetById(_currentMandInfo.MANDANTENNR, _currentMandInfo.KANZLEI, _nBetriebNr, _currentMandInfo.FIBU, rlc.prim_uid, conn);
                    if (grpInfo == null)
                    {
                        var newGrpInfo = GMIMandantCompanies.Create(_currentMandInfo.MANDANTENNR, _currentMandInfo.KANZLEI, _nBetriebNr, _currentMandInfo.FIBU, rlc.prim_uid, rlc.name, rlc.company_type, rlc.note, rlc.tags, conn);
                        if (newGrpInfo != null)
                        {
                            if (newGrpInfo.Activated == 1)
                                newGrpInfo.Activated = 0;
                            else
                                newGrpInfo.Activated = 1;
                            GMIMandantCompanies.UpdateActivated(newGrpInfo, conn);
                            ChangeActivateText(newGrpInfo);
                            gridGetMyInvoiceCompanies.Rows.Refresh(RefreshRow.FireInitializeRow);
                        }
                    }
                    else
                    {
                        if (grpInfo.Activated == 1)
                            grpInfo.Activated = 0;
                        else
                            grpInfo.Activated = 1;
                        GMIMandantCompanies.UpdateActivated(grpInfo, conn);
                        ChangeActivateText(grpInfo);
                        gridGetMyInvoiceCompanies.Rows.Refresh(RefreshRow.FireInitializeRow);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same rule as the selection handler: 1 gives "Deaktivieren", and any other value
        /// gives "Aktivieren".
        /// </summary>
        private void ChangeActivateText(GMIMandantCompanyInfo grpInfo)
        {
            if (grpInfo.Activated == 1)
                btnAktive.Text = "Deaktivieren";
            else
                btnAktive.Text = "Aktivieren";
        }

        /// <summary>
        /// Clears the workflow only when a record exists; this handler never creates one. The
        /// stored "" then shows as a blank cell.
        /// </summary>
        private void btnResetWorkflow_Click(object sender, EventArgs e)
        {
            if (gridGetMyInvoiceCompanies.Selected.Rows.Count == 0)
                return;
            var row = gridGetMyInvoiceCompanies.Selected.Rows[0];
            RespListCompanies rlc = row.ListObject as RespListCompanies;
            using (var conn = new System.Data.Odbc.OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                var grpInfo = GMIMandantCompanies.GetById(_currentMandInfo.MANDANTENNR, _currentMandInfo.KANZLEI, _nBetriebNr, _currentMandInfo.FIBU, rlc.prim_uid, conn);
                if (grpInfo != null)
                {
                    grpInfo.Workflow = "";
                    GMIMandantCompanies.UpdateWorkflow(grpInfo, conn);
                    gridGetMyInvoiceCompanies.Rows.Refresh(RefreshRow.FireInitializeRow);
                }
            }
        }

        /// <summary>
        /// Writes -1 to both KontoNr and SA. InitializeRow treats a KontoNr of 0 or below as no
        /// account and blanks both account cells.
        /// </summary>
        private void btnResetKonto_Click(object sender, EventArgs e)
        {
            if (gridGetMyInvoiceCompanies.Selected.Rows.Count == 0)
                return;
            var row = gridGetMyInvoiceCompanies.Selected.Rows[0];
            RespListCompanies rlc = row.ListObject as RespListCompanies;
            using (var conn = new System.Data.Odbc.OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                var grpInfo = GMIMandantCompanies.GetById(_currentMandInfo.MANDANTENNR, _currentMandInfo.KANZLEI, _nBetriebNr, _currentMandInfo.FIBU, rlc.prim_uid, conn);
                if (grpInfo != null)
                {
                    grpInfo.KontoNr = -1;
                    grpInfo.SA = -1;
                    GMIMandantCompanies.UpdateKonto(grpInfo, conn);
                    gridGetMyInvoiceCompanies.Rows.Refresh(RefreshRow.FireInitializeRow);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The grid gets the bound columns prim_uid (hidden), name,
        /// company_type, note and tags, plus the unbound Workflow, KontoNr, sviAktiv and
        /// KontoDescription, with sviAktiv shown first. The API key editor is capped at 48
        /// characters. InitializeRow, AfterSelectChange and every button Click are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("prim_uid");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("company_type");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("note");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("tags");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Workflow", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KontoNr", 1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("sviAktiv", 2);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KontoDescription", 3);
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            this.uceStandardWorkflow = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblWorkflow = new System.Windows.Forms.Label();
            this.gridGetMyInvoiceCompanies = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnAssignWF = new System.Windows.Forms.Button();
            this.btnAssignKreditor = new System.Windows.Forms.Button();
            this.btnGetMyInvoiceSave = new System.Windows.Forms.Button();
            this.txtGetMyInvoiceAPIKey = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblAPIKey = new System.Windows.Forms.Label();
            this.btnAktive = new System.Windows.Forms.Button();
            this.btnResetKonto = new System.Windows.Forms.Button();
            this.btnResetWorkflow = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.uceStandardWorkflow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridGetMyInvoiceCompanies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGetMyInvoiceAPIKey)).BeginInit();
            this.SuspendLayout();
            // 
            // uceStandardWorkflow
            // 
            this.uceStandardWorkflow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.uceStandardWorkflow.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.uceStandardWorkflow.Location = new System.Drawing.Point(6, 376);
            this.uceStandardWorkflow.Name = "uceStandardWorkflow";
            this.uceStandardWorkflow.Size = new System.Drawing.Size(272, 21);
            this.uceStandardWorkflow.TabIndex = 7;
            // 
            // lblWorkflow
            // 
            this.lblWorkflow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblWorkflow.AutoSize = true;
            this.lblWorkflow.Location = new System.Drawing.Point(8, 359);
            this.lblWorkflow.Name = "lblWorkflow";
            this.lblWorkflow.Size = new System.Drawing.Size(95, 13);
            this.lblWorkflow.TabIndex = 6;
            this.lblWorkflow.Text = "Standardworkflow:";
            // 
            // gridGetMyInvoiceCompanies
            // 
            this.gridGetMyInvoiceCompanies.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridGetMyInvoiceCompanies.DisplayLayout.Appearance = appearance1;
            this.gridGetMyInvoiceCompanies.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.VisiblePosition = 1;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn2.Header.Caption = "Name";
            ultraGridColumn2.Header.VisiblePosition = 2;
            ultraGridColumn2.Width = 182;
            ultraGridColumn3.Header.Caption = "Typ";
            ultraGridColumn3.Header.VisiblePosition = 3;
            ultraGridColumn3.Width = 144;
            ultraGridColumn4.Header.Caption = "Bemerkung";
            ultraGridColumn4.Header.VisiblePosition = 4;
            ultraGridColumn4.Width = 191;
            ultraGridColumn5.Header.Caption = "Tags";
            ultraGridColumn5.Header.VisiblePosition = 5;
            ultraGridColumn5.Width = 114;
            ultraGridColumn6.Header.VisiblePosition = 6;
            ultraGridColumn7.Header.Caption = "Konto";
            ultraGridColumn7.Header.VisiblePosition = 7;
            ultraGridColumn8.Header.Caption = "Aktiv";
            ultraGridColumn8.Header.VisiblePosition = 0;
            ultraGridColumn8.Width = 50;
            ultraGridColumn9.Header.Caption = "Kontobezeichnung";
            ultraGridColumn9.Header.VisiblePosition = 8;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9});
            this.gridGetMyInvoiceCompanies.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridGetMyInvoiceCompanies.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridGetMyInvoiceCompanies.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.gridGetMyInvoiceCompanies.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridGetMyInvoiceCompanies.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.gridGetMyInvoiceCompanies.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridGetMyInvoiceCompanies.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridGetMyInvoiceCompanies.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.gridGetMyInvoiceCompanies.DisplayLayout.MaxColScrollRegions = 1;
            this.gridGetMyInvoiceCompanies.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridGetMyInvoiceCompanies.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridGetMyInvoiceCompanies.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.gridGetMyInvoiceCompanies.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridGetMyInvoiceCompanies.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridGetMyInvoiceCompanies.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridGetMyInvoiceCompanies.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridGetMyInvoiceCompanies.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.gridGetMyInvoiceCompanies.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridGetMyInvoiceCompanies.DisplayLayout.Override.CellAppearance = appearance8;
            this.gridGetMyInvoiceCompanies.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gridGetMyInvoiceCompanies.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.gridGetMyInvoiceCompanies.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.gridGetMyInvoiceCompanies.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.gridGetMyInvoiceCompanies.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridGetMyInvoiceCompanies.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.gridGetMyInvoiceCompanies.DisplayLayout.Override.RowAppearance = appearance11;
            this.gridGetMyInvoiceCompanies.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridGetMyInvoiceCompanies.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridGetMyInvoiceCompanies.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.gridGetMyInvoiceCompanies.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.gridGetMyInvoiceCompanies.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridGetMyInvoiceCompanies.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridGetMyInvoiceCompanies.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridGetMyInvoiceCompanies.Location = new System.Drawing.Point(3, 3);
            this.gridGetMyInvoiceCompanies.Name = "gridGetMyInvoiceCompanies";
            this.gridGetMyInvoiceCompanies.Size = new System.Drawing.Size(533, 350);
            this.gridGetMyInvoiceCompanies.TabIndex = 5;
            this.gridGetMyInvoiceCompanies.Text = "ultraGrid1";
            this.gridGetMyInvoiceCompanies.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.gridGetMyInvoiceCompanies_InitializeRow);
            this.gridGetMyInvoiceCompanies.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.gridGetMyInvoiceCompanies_AfterSelectChange);
            // 
            // btnAssignWF
            // 
            this.btnAssignWF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAssignWF.Location = new System.Drawing.Point(542, 4);
            this.btnAssignWF.Name = "btnAssignWF";
            this.btnAssignWF.Size = new System.Drawing.Size(113, 27);
            this.btnAssignWF.TabIndex = 8;
            this.btnAssignWF.Text = "Workflow zuordnen";
            this.btnAssignWF.UseVisualStyleBackColor = true;
            this.btnAssignWF.Click += new System.EventHandler(this.btnAssignWF_Click);
            // 
            // btnAssignKreditor
            // 
            this.btnAssignKreditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAssignKreditor.Location = new System.Drawing.Point(542, 36);
            this.btnAssignKreditor.Name = "btnAssignKreditor";
            this.btnAssignKreditor.Size = new System.Drawing.Size(112, 28);
            this.btnAssignKreditor.TabIndex = 9;
            this.btnAssignKreditor.Text = "Kreditor zuordnen";
            this.btnAssignKreditor.UseVisualStyleBackColor = true;
            this.btnAssignKreditor.Click += new System.EventHandler(this.btnAssignKreditor_Click);
            // 
            // btnGetMyInvoiceSave
            // 
            this.btnGetMyInvoiceSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnGetMyInvoiceSave.Location = new System.Drawing.Point(510, 374);
            this.btnGetMyInvoiceSave.Name = "btnGetMyInvoiceSave";
            this.btnGetMyInvoiceSave.Size = new System.Drawing.Size(75, 23);
            this.btnGetMyInvoiceSave.TabIndex = 11;
            this.btnGetMyInvoiceSave.Text = "Speichern";
            this.btnGetMyInvoiceSave.UseVisualStyleBackColor = true;
            this.btnGetMyInvoiceSave.Click += new System.EventHandler(this.btnGetMyInvoiceSave_Click);
            // 
            // txtGetMyInvoiceAPIKey
            // 
            this.txtGetMyInvoiceAPIKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtGetMyInvoiceAPIKey.Location = new System.Drawing.Point(292, 376);
            this.txtGetMyInvoiceAPIKey.MaxLength = 48;
            this.txtGetMyInvoiceAPIKey.Name = "txtGetMyInvoiceAPIKey";
            this.txtGetMyInvoiceAPIKey.Size = new System.Drawing.Size(199, 21);
            this.txtGetMyInvoiceAPIKey.TabIndex = 10;
            // 
            // lblAPIKey
            // 
            this.lblAPIKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAPIKey.AutoSize = true;
            this.lblAPIKey.Location = new System.Drawing.Point(296, 359);
            this.lblAPIKey.Name = "lblAPIKey";
            this.lblAPIKey.Size = new System.Drawing.Size(48, 13);
            this.lblAPIKey.TabIndex = 12;
            this.lblAPIKey.Text = "API-Key:";
            // 
            // btnAktive
            // 
            this.btnAktive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAktive.Location = new System.Drawing.Point(542, 70);
            this.btnAktive.Name = "btnAktive";
            this.btnAktive.Size = new System.Drawing.Size(112, 28);
            this.btnAktive.TabIndex = 13;
            this.btnAktive.Text = "Aktivieren";
            this.btnAktive.UseVisualStyleBackColor = true;
            this.btnAktive.Click += new System.EventHandler(this.btnAktive_Click);
            // 
            // btnResetKonto
            // 
            this.btnResetKonto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetKonto.Location = new System.Drawing.Point(541, 173);
            this.btnResetKonto.Name = "btnResetKonto";
            this.btnResetKonto.Size = new System.Drawing.Size(112, 34);
            this.btnResetKonto.TabIndex = 15;
            this.btnResetKonto.Text = "Kreditorzuordnung zurücksetzen";
            this.btnResetKonto.UseVisualStyleBackColor = true;
            this.btnResetKonto.Click += new System.EventHandler(this.btnResetKonto_Click);
            // 
            // btnResetWorkflow
            // 
            this.btnResetWorkflow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetWorkflow.Location = new System.Drawing.Point(541, 134);
            this.btnResetWorkflow.Name = "btnResetWorkflow";
            this.btnResetWorkflow.Size = new System.Drawing.Size(113, 34);
            this.btnResetWorkflow.TabIndex = 14;
            this.btnResetWorkflow.Text = "Workflow zurücksetzen";
            this.btnResetWorkflow.UseVisualStyleBackColor = true;
            this.btnResetWorkflow.Click += new System.EventHandler(this.btnResetWorkflow_Click);
            // 
            // CtrlGMI_WFCompany
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.btnResetKonto);
            this.Controls.Add(this.btnResetWorkflow);
            this.Controls.Add(this.btnAktive);
            this.Controls.Add(this.lblAPIKey);
            this.Controls.Add(this.btnGetMyInvoiceSave);
            this.Controls.Add(this.txtGetMyInvoiceAPIKey);
            this.Controls.Add(this.btnAssignKreditor);
            this.Controls.Add(this.btnAssignWF);
            this.Controls.Add(this.uceStandardWorkflow);
            this.Controls.Add(this.lblWorkflow);
            this.Controls.Add(this.gridGetMyInvoiceCompanies);
            this.Name = "CtrlGMI_WFCompany";
            this.Size = new System.Drawing.Size(663, 404);
            ((System.ComponentModel.ISupportInitialize)(this.uceStandardWorkflow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridGetMyInvoiceCompanies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGetMyInvoiceAPIKey)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
