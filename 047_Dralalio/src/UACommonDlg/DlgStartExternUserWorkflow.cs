/*
 * Lets the user pick an external user and a workflow for that user and enter a remark, all for one
 * mandant context. The constructor loads both combo boxes from the context and the given module.
 * OK checks that both selections are made and copies the choices into fields that the read-only
 * properties expose to the caller. The browse button opens a separate external-user dialog and
 * then reloads the user list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using UAManagement;
using UAManagement.FENSAREX;
using Dralalio.Context;
using UAManagement.Fibu;
using System.Data.Odbc;

namespace Dralalio.UACommonDlg {
    public partial class DlgStartExternUserWorkflow : Form {
        /// <summary>
        /// Null until OK has been clicked with a workflow selected.
        /// </summary>
        private CWFInfo _SelectedWorkflow = null;
        public CWFInfo SelectedWorkflow {
            get {
                return _SelectedWorkflow;
            }
        }
        private string _sAnmerkung = string.Empty;
        public string Anmerkung {
            get {
                return _sAnmerkung;
            }
        }
        /// <summary>
        /// Null until OK has been clicked with an external user selected.
        /// </summary>
        private WorkflowExternUserInfo _SelectedExternUser = null;
        public WorkflowExternUserInfo SelectedExternUser {
            get {
                return _SelectedExternUser;
            }
        }

        private CMandantContext _mandContext = null;
        private common_cs.UniarchModul _modul = common_cs.UniarchModul.DralaLio;

        /// <summary>
        /// The mandant context and module must be stored before the two Fill calls, because both
        /// read them. The focus calls put the cursor on the external-user combo, the first field in
        /// tab order.
        /// </summary>
        public DlgStartExternUserWorkflow(CMandantContext mandContext, common_cs.UniarchModul modul, string sDefaultAnmerkung = "") {
            InitializeComponent();

            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _mandContext = mandContext;
            _modul = modul;
            FillWorkflowCombo();
            FillExternUserCombo();
            txtAnmerkung.Text = sDefaultAnmerkung;
            cbExternUser.Select();
            cbExternUser.Focus();
        }
        /// <summary>
        /// Opens a new ODBC connection to the context's ConnStrUD database for each call; the using
        /// block closes it. The lookup combines four scope flags, so users from each of those
        /// scopes for this mandant and user abbreviation are listed. The combo shows EXT_USERNAME
        /// and binds to the array, so each item's ListObject is the matching
        /// WorkflowExternUserInfo.
        /// </summary>
        private void FillExternUserCombo() {
            using (OdbcConnection conn = new OdbcConnection(_mandContext.Data.SystemContext.Data.DBContext.ConnStrUD)) {
                conn.Open();
                WorkflowExternUserInfo[] arrExternUsers = WorkflowExternUser.GetById(_mandContext.Data.MandantNr, _mandContext.Data.Kanzlei, _mandContext.Data.GlbBetriebNr, (int)_mandContext.Data.SystemContext.Data.Fibu,
                                                                                 _mandContext.Data.UserContext.Data.StrKuerzel, SCOPE_TYPE.GLOBAL | SCOPE_TYPE.ALL_MANDANT_ONLY_USER | SCOPE_TYPE.ONLY_USER_MANDANT | SCOPE_TYPE.ONLY_MANDANT_ALL_USER, conn);
                this.cbExternUser.DisplayMember = "EXT_USERNAME";
                this.cbExternUser.DataSource = arrExternUsers;
            }
        }
        /// <summary>
        /// The workflow rights mode decides which query runs: all workflows, those of the user's
        /// groups, or those of the mandant. Any other mode leaves the list empty. The module filter
        /// then narrows the result.
        /// </summary>
        private void FillWorkflowCombo() {
            WorkflowManager wfMgr = new WorkflowManager(_mandContext.Data.SystemContext);
            CSystemContext lclSysMand = _mandContext.Data.SystemContext;
            CUserContext lclUserContext = _mandContext.Data.UserContext;

            CWFInfo[] arrWF = new CWFInfo[0];
            switch (lclSysMand.Data.WorkflowRightsActiveMode) {
                case WF_RIGHTS_MODE.NONE:
                    arrWF = wfMgr.GetAllWorkflows(false);
                    break;
                case WF_RIGHTS_MODE.GROUP_RIGHTS:
                    arrWF = wfMgr.GetAllWorkflowsByUserGroups(_mandContext.Data.UserContext.Data.StrKuerzel, false);
                    break;
                case WF_RIGHTS_MODE.MANDANT_RIGHTS:
                    arrWF = wfMgr.GetAllWorkflowsByMandant(_mandContext.Data.MandantNr,
                                                       _mandContext.Data.Kanzlei,
                                                       (int)_mandContext.Data.SystemContext.Data.Fibu,
                                                       _mandContext.Data.GlbBetriebNr,
                                                       false);
                    break;
            }

            // UniBudget keeps workflows with an external user plus Unides. Under the DATEV OEM,
            // REB workflows are also kept. UniCapture keeps workflows with an external user plus
            // Unicapture. Other modules get the unfiltered list.
            if (_modul == common_cs.UniarchModul.UniBudget) {
                if (_mandContext.Data.SystemContext.Data.OEM == OEM_TYPE.DATEV) {
                    //Bei Unibudget werden Workflows mit externem Benutzer im Allgemeinen verwendet, um Rechnungen via PDFAnlage an externe Personen zu schicken.
                    //Daher muss RE-Buchung drinstehen.
                    arrWF = (from c in arrWF
                             where c.ContainsExternUser && (c.ContainsUnides || c.ContainsREB)
                             select c).ToArray();
                } else { 
                    arrWF = (from c in arrWF
                             where c.ContainsExternUser && c.ContainsUnides
                             select c).ToArray();
                }
            }
            else if (_modul == common_cs.UniarchModul.UniCapture) {
                arrWF = (from c in arrWF
                         where c.ContainsExternUser && c.ContainsUnicapture
                         select c).ToArray();
            }

            cbWorkflows.DisplayMember = "Name";
            cbWorkflows.DataSource = arrWF;
        }

        /// <summary>
        /// The user list is reloaded on both paths, so changes made in the other dialog show up
        /// even when it was cancelled. After OK the returned user is selected by name; if
        /// FindString returns -1, the current selection stays.
        /// </summary>
        private void btnBrowseExternUser_Click(object sender, EventArgs e) {
            DlgWorkflowExternUser frmExternUser = new DlgWorkflowExternUser(_mandContext);
            if (frmExternUser.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                FillExternUserCombo();
                int idx = cbExternUser.FindString(frmExternUser.SelectedExternUser.EXT_USERNAME);
                if (idx != -1) cbExternUser.SelectedIndex = idx;
            } else {
                FillExternUserCombo();
            }
        }

        /// <summary>
        /// btnOK has DialogResult OK in the designer. Setting None here keeps the form open when a
        /// field is missing. The selection and remark are copied in either case.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e) {
            string[] arrMissingFields = CheckEntries();
            if (arrMissingFields.Length > 0) {
                MessageBox.Show(string.Format("Bitte ergänzen Sie folgende Eingaben : \n\n\t -> {0}", string.Join("\n\t -> ", arrMissingFields)),
                                "Eingaben",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
                this.DialogResult = DialogResult.None;
            }
            if (cbWorkflows.SelectedItem != null) {
                _SelectedWorkflow = cbWorkflows.SelectedItem.ListObject as CWFInfo;
            }
            if (cbExternUser.SelectedItem != null) {
                _SelectedExternUser = cbExternUser.SelectedItem.ListObject as WorkflowExternUserInfo;
            }
            _sAnmerkung = txtAnmerkung.Text;
        }

        /// <summary>
        /// Returns the labels of unselected fields in display order. For example, with neither
        /// field chosen it gives "Workflow", "Externer Benutzer". It returns an empty array when
        /// both are selected.
        /// </summary>
        private string[] CheckEntries() {
            List<string> lclList = new List<string>();
            if (cbWorkflows.SelectedItem == null) {
                lclList.Add("Workflow");
            }
            if (cbExternUser.SelectedItem == null) {
                lclList.Add("Externer Benutzer");
            }
            return lclList.ToArray();
        }
    }
}
