// Added for the build: the job-start dialog of the thumbnail control (UAThmbCtrl.DragOutAndSendAsJob/.DefsJobsAndProperties send the
// selected folders or documents to the job server with it). Written from its callers: it asks for the
// job kind (tab), the workflow the job server runs next, the recipient, the client and a description.
// The workflow list comes from the job server (IServiceUA.GetWorkflowsByModul); the constructor throws
// when the job server cannot be reached (the caller reports that as a server problem).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;
using common_cs;
using Dralalio.Context;
using Dralalio.UACommonUD;
using Dralalio.UAServiceLib;
using UAManagement.Server;

namespace Dralalio.Common.Dlg
{
    public class JobStartDlg : Form
    {
        /// <summary>
        /// The job kinds: UA sends to the accounting workflows (WFModul 1), REST to the general ones
        /// (WFModul 2), CASA leaves the module to the job server.
        /// </summary>
        public enum JOBTABS { UA, REST, CASA }

        /// <summary>
        /// Values of NAdressatArt (names as the callers use them): 1 = the sender himself,
        /// 2 = a user (StrAdressatName holds the Kuerzel), 3 = a group (StrAdressatName holds its name).
        /// </summary>
        public enum ADRESSAT_GRP { ADRESSAT_GROUP = 1, ADRESSAT_BBSUSER = 2, ADRESSAT_FIREMA = 3 }

        private readonly CSystemContext _systemContext;
        private readonly CUserContext _userContext;
        private readonly Dictionary<JOBTABS, string[]> _workflows = new Dictionary<JOBTABS, string[]>();

        private readonly TabControl tabJobs = new TabControl();
        private readonly ComboBox cbWorkflow = new ComboBox();
        private readonly RadioButton rbSelf = new RadioButton();
        private readonly RadioButton rbUser = new RadioButton();
        private readonly RadioButton rbGroup = new RadioButton();
        private readonly ComboBox cbRecipient = new ComboBox();
        private readonly NumericUpDown numMandant = new NumericUpDown();
        private readonly TextBox txtBeschreibung = new TextBox();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();

        private JOBTABS? _disabledTab;

        public JobStartDlg(CSystemContext systemContext, CUserContext userContext, CMandantContext mandantContext, UniarchModul modul, bool bMandantEditable)
        {
            _systemContext = systemContext;
            _userContext = userContext;

            // The workflow lists are read before the dialog is built: no job server, no dialog.
            string sInfo;
            ServerInfo info = UAWCF.GetServerInfo(systemContext.Data.DBContext.ConnStrUD, WCFServerType.WCFJobServer, systemContext.Data.DBContext.DbType);
            IServiceUA jobServer = UAWCF.GetJobServerClient(info, out sInfo);
            if (jobServer == null)
                throw new Exception("Der JobServer ist nicht erreichbar. " + sInfo);
            try
            {
                string[] accounting = SplitList(jobServer.GetWorkflowsByModul(WF_MODUL.Rechungswesen, "Rechnungswesen"));
                _workflows[JOBTABS.UA] = accounting;
                _workflows[JOBTABS.REST] = SplitList(jobServer.GetWorkflowsByModul(WF_MODUL.Allgemein, "Allgemein"));
                // A CASA job leaves WFModul unset, which the job server runs as accounting.
                _workflows[JOBTABS.CASA] = accounting;
            }
            finally
            {
                UAWCF.Disconnect(jobServer);
            }

            BuildLayout(mandantContext, bMandantEditable);
            FillWorkflows();
        }

        #region properties read by the caller

        public JOBTABS ActiveJobTab
        {
            get { return (JOBTABS)tabJobs.SelectedIndex; }
            set { tabJobs.SelectedIndex = (int)value; }
        }

        /// <summary>The tab that cannot be chosen (e.g. UA when not all pages are TIFF).</summary>
        public JOBTABS DisableJobTab
        {
            set
            {
                _disabledTab = value;
                tabJobs.TabPages[(int)value].Enabled = false;
                tabJobs.TabPages[(int)value].Text += " (nicht verfügbar)";
            }
        }

        /// <summary>The workflow's name as the job server lists it (not a GUID).</summary>
        public string StrWorkflowName { get; private set; } = string.Empty;

        public string Beschreibung { get; private set; } = string.Empty;

        public int NMndNr { get; private set; }

        /// <summary>See ADRESSAT_GRP.</summary>
        public int NAdressatArt { get; private set; }

        /// <summary>User Kuerzel (sender himself or chosen user) or group name.</summary>
        public string StrAdressatName { get; private set; } = string.Empty;

        public UA_Adressat Adressat { get; private set; } = new UA_Adressat();

        #endregion

        private static string[] SplitList(string list)
        {
            return (list ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private void BuildLayout(CMandantContext mandantContext, bool bMandantEditable)
        {
            Text = "Job starten";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(420, 300);

            tabJobs.SetBounds(10, 10, 400, 28);
            tabJobs.TabPages.Add("Rechnungswesen");
            tabJobs.TabPages.Add("Allgemein");
            tabJobs.TabPages.Add("CASA");
            tabJobs.Selecting += (s, e) => { if (_disabledTab.HasValue && e.TabPageIndex == (int)_disabledTab.Value) e.Cancel = true; };
            tabJobs.SelectedIndexChanged += (s, e) => FillWorkflows();

            AddLabel("Workflow:", 48);
            cbWorkflow.SetBounds(110, 45, 300, 21);
            cbWorkflow.DropDownStyle = ComboBoxStyle.DropDownList;

            AddLabel("An:", 80);
            rbSelf.Text = "mich"; rbSelf.SetBounds(110, 78, 80, 20); rbSelf.Checked = true;
            rbUser.Text = "Benutzer"; rbUser.SetBounds(190, 78, 90, 20);
            rbGroup.Text = "Gruppe"; rbGroup.SetBounds(280, 78, 90, 20);
            foreach (RadioButton rb in new[] { rbSelf, rbUser, rbGroup })
                rb.CheckedChanged += (s, e) => { if (((RadioButton)s).Checked) FillRecipients(); };
            cbRecipient.SetBounds(110, 102, 300, 21);
            cbRecipient.DropDownStyle = ComboBoxStyle.DropDownList;
            cbRecipient.Enabled = false;

            AddLabel("Mandant:", 138);
            numMandant.SetBounds(110, 135, 100, 21);
            numMandant.Maximum = int.MaxValue;
            numMandant.Minimum = -1;
            numMandant.Value = mandantContext != null ? mandantContext.Data.MandantNr : -1;
            numMandant.Enabled = bMandantEditable;

            AddLabel("Beschreibung:", 172);
            txtBeschreibung.SetBounds(110, 169, 300, 60);
            txtBeschreibung.Multiline = true;
            txtBeschreibung.Text = "Job vom " + DateTime.Now.ToString("dd.MM.yyyy HH:mm");

            btnOK.Text = "Starten"; btnOK.SetBounds(230, 260, 85, 26);
            btnCancel.Text = "Abbrechen"; btnCancel.SetBounds(325, 260, 85, 26);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnOK.Click += btnOK_Click;
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            Controls.AddRange(new Control[] { tabJobs, cbWorkflow, rbSelf, rbUser, rbGroup, cbRecipient, numMandant, txtBeschreibung, btnOK, btnCancel });
        }

        private void AddLabel(string text, int y)
        {
            Controls.Add(new Label { Text = text, Left = 10, Top = y, Width = 95 });
        }

        private void FillWorkflows()
        {
            cbWorkflow.Items.Clear();
            string[] list;
            if (!_workflows.TryGetValue(ActiveJobTab, out list))
                return;
            foreach (string wf in list)
                cbWorkflow.Items.Add(wf);
            if (cbWorkflow.Items.Count > 0)
                cbWorkflow.SelectedIndex = 0;
        }

        /// <summary>Users as "Name (Kuerzel)" with the Kuerzel as value, or the active groups.</summary>
        private void FillRecipients()
        {
            cbRecipient.Items.Clear();
            cbRecipient.Enabled = !rbSelf.Checked;
            if (rbSelf.Checked)
                return;

            string sql = rbUser.Checked
                ? "SELECT NAME, KUERZEL FROM BENUTZER WHERE INAKTIV=0 ORDER BY NAME"
                : "SELECT NAME, NAME AS KUERZEL FROM GRUPPE WHERE INAKTIV=0 AND GROUPTYPE=1 ORDER BY NAME";
            DataTable table = new DataTable();
            using (OdbcConnection con = new OdbcConnection(_systemContext.Data.DBContext.ConnStrUD))
            using (OdbcDataAdapter adapter = new OdbcDataAdapter(sql, con))
                adapter.Fill(table);

            foreach (DataRow row in table.Rows)
            {
                string name = row["NAME"].ToString();
                string key = row["KUERZEL"].ToString();
                cbRecipient.Items.Add(new KeyValuePair<string, string>(key, rbUser.Checked ? name + " (" + key + ")" : name));
            }
            cbRecipient.DisplayMember = "Value";
            if (cbRecipient.Items.Count > 0)
                cbRecipient.SelectedIndex = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (cbWorkflow.SelectedItem == null)
            {
                MessageBox.Show("Bitte wählen Sie einen Workflow.", Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (!rbSelf.Checked && cbRecipient.SelectedItem == null)
            {
                MessageBox.Show("Bitte wählen Sie einen Benutzer oder eine Gruppe.", Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (string.IsNullOrWhiteSpace(txtBeschreibung.Text))
            {
                MessageBox.Show("Bitte geben Sie eine Beschreibung ein.", Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            StrWorkflowName = (string)cbWorkflow.SelectedItem;
            Beschreibung = txtBeschreibung.Text.Trim();
            NMndNr = (int)numMandant.Value;

            if (rbSelf.Checked)
            {
                NAdressatArt = (int)ADRESSAT_GRP.ADRESSAT_GROUP;
                StrAdressatName = _userContext.Data.StrKuerzel;
                Adressat = new UA_Adressat { Art = ADRESSAT_ART.Person, Name = _userContext.Data.StrUserName };
            }
            else
            {
                var item = (KeyValuePair<string, string>)cbRecipient.SelectedItem;
                bool user = rbUser.Checked;
                NAdressatArt = (int)(user ? ADRESSAT_GRP.ADRESSAT_BBSUSER : ADRESSAT_GRP.ADRESSAT_FIREMA);
                StrAdressatName = item.Key;
                Adressat = new UA_Adressat { Art = user ? ADRESSAT_ART.Person : ADRESSAT_ART.Gruppe, Name = item.Value };
            }

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
