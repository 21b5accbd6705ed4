// DlgStartWorkflow: the choice of the workflow to start on documents, with a note and, for a
// group-based workflow (WFTYPE 1), the group. The source uses it but does not declare it; written from
// its callers (Dralalio.CStack, WorkflowManager.StartFromArchive.cs): new DlgStartWorkflow(system context, user
// abbreviation, mandant, office, business no., module, note) lists the workflows of the mandant;
// new DlgStartWorkflow(system context, user context, module, note) those of the user's groups.
// ShowDialog, SelectedWorkflow (.Name), Anmerkung, SelectedGroup (group name, "" if none).
using System;
using System.Data.Odbc;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using common_cs;
using Dralalio.Context;
using UAManagement.FENSAREX;

namespace Dralalio.UACommonDlg
{
    public class DlgStartWorkflow : Form
    {
        private readonly CSystemContext _sysContext;
        private readonly Func<WorkflowManager, CWFInfo[]> _getWorkflows;
        private readonly ListBox _lstWorkflows = new ListBox();
        private readonly ComboBox _cbGroup = new ComboBox();
        private readonly TextBox _txtAnmerkung = new TextBox();

        public DlgStartWorkflow(CSystemContext sysContext, string sKuerzel, int nMandNr, int nKanzlei, int nBetriebNr, UniarchModul modul, string sAnmerkung)
            : this(sysContext, m => m.GetAllWorkflowsByMandant(nMandNr, nKanzlei, (int)sysContext.Data.Fibu, nBetriebNr), sAnmerkung)
        {
        }

        public DlgStartWorkflow(CSystemContext sysContext, CUserContext usrContext, UniarchModul modul, string sAnmerkung)
            : this(sysContext, m => m.GetAllWorkflowsByUserGroups(usrContext.Data.StrKuerzel), sAnmerkung)
        {
        }

        private DlgStartWorkflow(CSystemContext sysContext, Func<WorkflowManager, CWFInfo[]> getWorkflows, string sAnmerkung)
        {
            _sysContext = sysContext;
            _getWorkflows = getWorkflows;

            Text = "Workflow starten";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(400, 440);

            var lblWf = new Label { Text = "Workflow:", Location = new Point(12, 12), AutoSize = true };
            _lstWorkflows.Location = new Point(12, 30);
            _lstWorkflows.Size = new Size(376, 220);
            _lstWorkflows.DisplayMember = "Name";
            _lstWorkflows.SelectedIndexChanged += (s, e) => UpdateGroupState();
            _lstWorkflows.DoubleClick += (s, e) => { if (SelectedWorkflow != null) DialogResult = DialogResult.OK; };

            var lblGroup = new Label { Text = "Gruppe (gruppenbasierter Workflow):", Location = new Point(12, 260), AutoSize = true };
            _cbGroup.Location = new Point(12, 278);
            _cbGroup.Size = new Size(376, 21);
            _cbGroup.DropDownStyle = ComboBoxStyle.DropDownList;

            var lblNote = new Label { Text = "Anmerkung:", Location = new Point(12, 308), AutoSize = true };
            _txtAnmerkung.Location = new Point(12, 326);
            _txtAnmerkung.Size = new Size(376, 70);
            _txtAnmerkung.Multiline = true;
            _txtAnmerkung.ScrollBars = ScrollBars.Vertical;
            _txtAnmerkung.Text = sAnmerkung ?? "";

            var butOk = new Button { Text = "Starten", DialogResult = DialogResult.OK, Location = new Point(232, 406) };
            var butCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(313, 406) };

            Controls.AddRange(new Control[] { lblWf, _lstWorkflows, lblGroup, _cbGroup, lblNote, _txtAnmerkung, butOk, butCancel });
            AcceptButton = butOk;
            CancelButton = butCancel;

            Load += (s, e) => LoadData();
            FormClosing += (s, e) =>
            {
                if (DialogResult != DialogResult.OK)
                    return;
                string sMissing = SelectedWorkflow == null ? "Bitte wählen Sie einen Workflow aus."
                    : (IsGroupBased && string.IsNullOrEmpty(SelectedGroup)) ? "Bitte wählen Sie die Gruppe für den gruppenbasierten Workflow aus." : null;
                if (sMissing != null)
                {
                    MessageBox.Show(this, sMissing, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.Cancel = true;
                }
            };
        }

        public CWFInfo SelectedWorkflow
        {
            get { return _lstWorkflows.SelectedItem as CWFInfo; }
        }

        public string Anmerkung
        {
            get { return _txtAnmerkung.Text; }
        }

        /// <summary>The group for a group-based workflow; "" otherwise.</summary>
        public string SelectedGroup
        {
            get { return IsGroupBased && _cbGroup.SelectedItem != null ? _cbGroup.SelectedItem.ToString() : ""; }
        }

        private bool IsGroupBased
        {
            get { return SelectedWorkflow != null && SelectedWorkflow.WFTYPE == 1; }
        }

        private void UpdateGroupState()
        {
            _cbGroup.Enabled = IsGroupBased;
        }

        private void LoadData()
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                CWFInfo[] workflows = _getWorkflows(new WorkflowManager(_sysContext)) ?? new CWFInfo[0];
                _lstWorkflows.Items.AddRange(workflows.OrderBy(w => w.Name, StringComparer.CurrentCultureIgnoreCase).ToArray<object>());
                if (_lstWorkflows.Items.Count == 0)
                    MessageBox.Show(this, "Es stehen keine Workflows zur Verfügung.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

                using (OdbcConnection con = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    GruppenInfos groups = Gruppe.GetAll(con);
                    foreach (GruppenInfo g in (groups.Result ?? new GruppenInfo[0])
                        .Where(g => g.INAKTIV == 0 && (g.GROUPTYPE & UAManagement.GroupTypes.SystemGroup) == 0)
                        .OrderBy(g => g.NAME, StringComparer.CurrentCultureIgnoreCase))
                        _cbGroup.Items.Add(g.NAME);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            if (_lstWorkflows.Items.Count > 0)
                _lstWorkflows.SelectedIndex = 0;
            UpdateGroupState();
        }
    }
}
