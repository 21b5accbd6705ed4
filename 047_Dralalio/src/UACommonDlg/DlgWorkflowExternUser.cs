/*
 * Lets the user browse, filter, add, edit, delete and pick external workflow users for the mandant
 * held in the context passed to the constructor. RefreshView opens an ODBC connection from the
 * context's connection string, loads every user of all four scope types, filters them in memory by
 * the filter text and binds the list to the grid, selecting the first row. The add and edit paths
 * open DlgAddEditWorkflowExternUser, write its result through the static WorkflowExternUser
 * methods and then reload the grid. Picking a row by double click, Enter or the apply button
 * stores it in _selectedExternUser and sets DialogResult to OK, which closes the modal dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Drawing;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;

using UAManagement.Fibu;
using UAManagement;
using Dralalio.Context;

namespace Dralalio.UACommonDlg
{
    /// <summary>
    /// Dialog für die Verwaltung und Auswahl der externen Workflow Benutzer
    /// </summary>
    public partial class DlgWorkflowExternUser : Form
    {
        /// <summary>
        /// Der Datenkontext
        /// </summary>
        private CMandantContext _mandContext = null;

        /// <summary>
        /// Ermittelt den ausgewählten gegebenenfalls gelöschten Benutzer
        /// </summary>
        public WorkflowExternUserInfo SelectedExternUser { get { return _selectedExternUser; } }
        /// <summary>
        /// Set by selection, editing and deletion alike, so after a deletion it can still point to
        /// the removed record; it stays null if the dialog closes before any of these run.
        /// </summary>
        private WorkflowExternUserInfo _selectedExternUser = null;

        /// <summary>
        /// Ruft den Text des Ok-Button ab oder legt ihn fest
        /// </summary>
        public String OKButtonText
        {
            // Exposes the apply button's caption so a caller can relabel it before showing the
            // dialog.
            get { return btnApply.Text; }
            set { btnApply.Text = value; }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="mandContext">Der Mandantenkontext</param>
        public DlgWorkflowExternUser(CMandantContext mandContext)
        {
            InitializeComponent();
            // Assigned after InitializeComponent, so this font replaces whatever the designer set
            // on the form.
            Font = new Font("Microsoft Sans Serif", (float)8.25, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            // Must be set before RefreshView below, because RefreshView reads its connection
            // string and keys from this context.
            _mandContext = mandContext;
            // These handlers are attached here in code, in addition to the grid and filter events
            // wired in InitializeComponent.
            txtFilter.KeyDown += new KeyEventHandler(txtFilter1_KeyDown);
            gridWorkflowExternUser.DoubleClickRow += new DoubleClickRowEventHandler(gridWorkflowExternUser_DoubleClickRow);
            gridWorkflowExternUser.AfterSelectChange += new AfterSelectChangeEventHandler(gridWorkflowExternUser_AfterSelectChange);

            RefreshView();

            // Gives the filter box the focus so typing filters the list at once.
            this.txtFilter.Select();
            this.txtFilter.Focus();
        }

        private void gridWorkflowExternUser_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            // Delete and edit are enabled only while a grid row is selected.
            if (gridWorkflowExternUser.Selected.Rows.Count == 0)
            {
                btnDelete.Enabled = false;
                btnEdit.Enabled = false;
            }
            else
            {
                WorkflowExternUserInfo extUser = gridWorkflowExternUser.Selected.Rows[0].ListObject as WorkflowExternUserInfo;
                btnDelete.Enabled = true;
                btnEdit.Enabled = true;
            }
        }

        private void gridWorkflowExternUser_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            GetSelectedValues();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The last argument is null here, while the edit path passes the selected record.
            DlgAddEditWorkflowExternUser dlg = new DlgAddEditWorkflowExternUser(_mandContext.Data.UserContext.Data.StrKuerzel, _mandContext.Data.MandantNr, _mandContext.Data.Kanzlei, _mandContext.Data.GlbBetriebNr, (Int32)_mandContext.Data.SystemContext.Data.Fibu, _mandContext.Data.SystemContext, null);

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                using (OdbcConnection conn = new OdbcConnection(_mandContext.Data.SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();

                    // Mandant, Kanzlei, Betrieb, Fibu and Kuerzel come from the current context;
                    // only the name, e-mail and scope type are taken from the dialog.
                    WorkflowExternUserInfo retVal = WorkflowExternUser.Create(_mandContext.Data.MandantNr, _mandContext.Data.Kanzlei, _mandContext.Data.GlbBetriebNr, (Int32)_mandContext.Data.SystemContext.Data.Fibu, _mandContext.Data.UserContext.Data.StrKuerzel, dlg.ExternUserInfo.EXT_USERNAME, dlg.ExternUserInfo.EXT_EMAIL, dlg.ExternUserInfo.EXT_SCOPE_TYPE, conn);

                    // Failure is either a null result or a result carrying an Error; the details
                    // text falls back to "Keine Details" when no message exists.
                    if (retVal == null || retVal.Error != null)
                    {
                        common_cs.GUIControls.DetailMessageBox.Show(this, "Es ist ein Fehler beim Hinzufügen des Externen Benutzers aufgetreten.", "Fehler beim Hinzufügen",
                                                                   MessageBoxButtons.OK, MessageBoxIcon.Error, true, retVal != null && retVal.Error != null ? retVal.Error.ErrorMsg : "Keine Details", false, true);
                    }
                }
            }
            // Runs even when the dialog was cancelled, so the grid reloads and the first row is
            // selected again.
            RefreshView();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (gridWorkflowExternUser.Selected.Rows.Count > 0)
            {
                _selectedExternUser = gridWorkflowExternUser.Selected.Rows[0].ListObject as WorkflowExternUserInfo;

                // Built from the selected record before the edit dialog opens, it is the reference
                // state compared with the database afterwards.
                WorkflowExternUserInfo oldWorkflowExternUserInfo = new WorkflowExternUserInfo(_selectedExternUser);
                using (OdbcConnection conn = new OdbcConnection(_mandContext.Data.SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();

                    DlgAddEditWorkflowExternUser dlg = new DlgAddEditWorkflowExternUser(_mandContext.Data.UserContext.Data.StrKuerzel, _mandContext.Data.MandantNr, _mandContext.Data.Kanzlei, _mandContext.Data.GlbBetriebNr, (Int32)_mandContext.Data.SystemContext.Data.Fibu, _mandContext.Data.SystemContext, _selectedExternUser);

                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        // Re-reads the stored row by ID after the user confirms, to detect changes
                        // made in the meantime.
                        WorkflowExternUserInfo dbExternUserInfo = WorkflowExternUser.GetById(_selectedExternUser.ID, conn);
                        if (dbExternUserInfo != null)
                        {
                            // The update runs only if the stored row still equals the reference
                            // state; otherwise a warning is shown and nothing is written.
                            if (oldWorkflowExternUserInfo.Equals(dbExternUserInfo))
                            {
                                BoolResult updateRet = WorkflowExternUser.Update(dlg.ExternUserInfo, conn);
                                // A false result without an Error shows no message.
                                if (!updateRet.Result && updateRet.Error != null)
                                {
                                    common_cs.GUIControls.DetailMessageBox.Show(this, "Es ist ein Fehler beim Aktualisieren des Externen Benutzers aufgetreten.", "Fehler beim Aktualisieren",
                                                                                MessageBoxButtons.OK, MessageBoxIcon.Error, true, updateRet.Error != null ? updateRet.Error.ErrorMsg : "Keine Details", false, true);
                                }
                            }
                            else
                                MessageBox.Show("Der Datensatz wurde in der Zwischenzeit von einem anderen Benutzer aktualisiert.\nDer Vorgang wurde abgebrochen.", "Datensatz aktualisieren", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            // The stored row no longer exists, so it is created again from the
                            // dialog's values, including the dialog record's own Mandant, Kanzlei,
                            // Betrieb, Fibu and Kuerzel rather than the context's.
                            WorkflowExternUserInfo retVal = WorkflowExternUser.Create(dlg.ExternUserInfo.MANDNR, dlg.ExternUserInfo.KANZLEI, dlg.ExternUserInfo.BETRIEBNR, dlg.ExternUserInfo.FIBU, dlg.ExternUserInfo.KUERZEL, dlg.ExternUserInfo.EXT_USERNAME,
                                                               dlg.ExternUserInfo.EXT_EMAIL, dlg.ExternUserInfo.EXT_SCOPE_TYPE, conn);

                            if (retVal == null || retVal.Error != null)
                            {
                                common_cs.GUIControls.DetailMessageBox.Show(this, "Es ist ein Fehler beim Hinzufügen des Externen Benutzers aufgetreten.", "Fehler beim Hinzufügen",
                                                                           MessageBoxButtons.OK, MessageBoxIcon.Error, true, retVal != null && retVal.Error != null ? retVal.Error.ErrorMsg : "Keine Details", false, true);
                            }
                        }
                    }
                }
                // Reload only happens when a row was selected; with no selection the method does
                // nothing at all.
                RefreshView();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteSelectedEntry();

        }
        /// <summary>
        /// Dieser Benutzer wird gelöscht.
        /// </summary>
        private void DeleteSelectedEntry()
        {
            // Does nothing when no row is selected.
            if (gridWorkflowExternUser.Selected.Rows.Count > 0)
            {
                _selectedExternUser = gridWorkflowExternUser.Selected.Rows[0].ListObject as WorkflowExternUserInfo;
                using (OdbcConnection conn = new OdbcConnection(_mandContext.Data.SystemContext.Data.DBContext.ConnStrUD))
                {
                    BoolResult ret = WorkflowExternUser.CanEditDelete(_selectedExternUser.ID, conn);
                    btnDelete.Enabled = true;
                    btnEdit.Enabled = true;

                    string strMessage = String.Format("Externer Benutzername : {0}\nE-Mail : {1}\n\nWollen Sie den externen Benutzer löschen ?",
                                                      _selectedExternUser.EXT_USERNAME, _selectedExternUser.EXT_EMAIL);
                    // The confirmation shows the user name and e-mail; only Yes leads to deletion.
                    DialogResult result = MessageBox.Show(this, strMessage, "Externen Benutzer löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (result == DialogResult.Yes)
                    {
                        BoolResult boolRet = WorkflowExternUser.Delete(_selectedExternUser.ID, conn);
                        if (!boolRet.Result)
                        {
                            common_cs.GUIControls.DetailMessageBox.Show(this, "Es ist ein Fehler beim Löschen des externen Benutzers aufgetreten.", "Fehler beim Löschen",
                                                                       MessageBoxButtons.OK, MessageBoxIcon.Error, true, boolRet.Error != null ? boolRet.Error.ErrorMsg : "Keine Details", false, true);
                        }
                        // The grid reloads only after a confirmed delete attempt, whether it
                        // failed or not.
                        RefreshView();
                    }
                }

            }

        }

        /// <summary>
        /// The designer gives btnApply DialogResult.OK, so the form closes with OK even when no row
        /// is selected, leaving SelectedExternUser unchanged.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            GetSelectedValues();
        }

        private void gridWorkflowExternUser_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Stretches the last visible column, the scope text, to fill the grid width.
            e.Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

        }

        private void RefreshView()
        {
            List<WorkflowExternUserInfo> arrWorkflowExternUser = new List<WorkflowExternUserInfo>();
            using (OdbcConnection conn = new OdbcConnection(_mandContext.Data.SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();

                // The four scope flags are OR-ed, so users of every scope type for this context
                // are requested in one call.
                WorkflowExternUserInfo[] dbArrUsers = WorkflowExternUser.GetById((Int32)_mandContext.Data.MandantNr, (Int32)_mandContext.Data.Kanzlei, (Int32)_mandContext.Data.GlbBetriebNr, (Int32)_mandContext.Data.SystemContext.Data.Fibu, _mandContext.Data.UserContext.Data.StrKuerzel,
                                                                                  SCOPE_TYPE.ALL_MANDANT_ONLY_USER | SCOPE_TYPE.GLOBAL | SCOPE_TYPE.ONLY_USER_MANDANT | SCOPE_TYPE.ONLY_MANDANT_ALL_USER, conn);
                if (dbArrUsers.Length > 0)
                    arrWorkflowExternUser.AddRange(dbArrUsers);

                if (!string.IsNullOrEmpty(this.txtFilter.Text))
                {
                    // Case-insensitive substring match on name or e-mail: the filter "mei" becomes
                    // "MEI" and matches a name "Meier" through "MEIER".
                    arrWorkflowExternUser = arrWorkflowExternUser.Where(c => c.EXT_USERNAME.ToUpper().Contains(this.txtFilter.Text.ToUpper()) || c.EXT_EMAIL.ToUpper().ToString().Contains(this.txtFilter.Text.ToUpper())).ToList();
                }

                // Replaces the BindingSource assigned in the designer with the freshly built list.
                this.gridWorkflowExternUser.DataSource = arrWorkflowExternUser;

                // Selecting and activating the first row lets Enter or apply pick it right away
                // and, through AfterSelectChange, enables edit and delete.
                if (this.gridWorkflowExternUser.Rows.Count > 0)
                {
                    this.gridWorkflowExternUser.Selected.Rows.Clear();
                    this.gridWorkflowExternUser.Selected.Rows.Add(gridWorkflowExternUser.Rows[0]);
                    this.gridWorkflowExternUser.ActiveRow = gridWorkflowExternUser.Rows[0];
                }
            }
        }
        private void txtFilter1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Escape in the filter box closes the dialog as cancelled.
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }

            if (e.KeyCode == Keys.Return)
            {
                // Return sets OK even without a selected row, so the dialog then closes with
                // SelectedExternUser unchanged.
                GetSelectedValues();
                this.DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// Auswählen des gewünschten externen Benutzers.
        /// </summary>
        private void GetSelectedValues()
        {
            // Only a selected row sets the result; setting DialogResult on a modal form closes it.
            if (gridWorkflowExternUser.Selected.Rows.Count > 0)
            {
                _selectedExternUser = gridWorkflowExternUser.Selected.Rows[0].ListObject as WorkflowExternUserInfo;
                DialogResult = DialogResult.OK;
            }
        }

        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            // Each change of the filter text reloads the whole list from the database before
            // filtering.
            RefreshView();
        }

        private void gridWorkflowExternUser_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // The stored integer is cast to SCOPE_TYPE to fill the unbound "UnboundScopeType"
            // column with readable text; a value matching none of the four branches leaves that
            // cell empty.
            SCOPE_TYPE scopeType = (SCOPE_TYPE)((int)e.Row.Cells["EXT_SCOPE_TYPE"].Value);

            if (scopeType == SCOPE_TYPE.ALL_MANDANT_ONLY_USER)
            {
                e.Row.Cells["UnboundScopeType"].Value = "Benutzerabhängig Mandantenübergreifend";
            }
            else if (scopeType == SCOPE_TYPE.ONLY_MANDANT_ALL_USER)
            {
                e.Row.Cells["UnboundScopeType"].Value = "Mandantenabhängig";
            }
            else if (scopeType == SCOPE_TYPE.GLOBAL)
            {
                e.Row.Cells["UnboundScopeType"].Value = "Benutzer/Mandanten übergreifend";
            }
            else if (scopeType == SCOPE_TYPE.ONLY_USER_MANDANT)
            {
                e.Row.Cells["UnboundScopeType"].Value = "Benutzer/Mandantabhängig";
            }

        }

        private void gridWorkflowExternUser_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifiers, so only plain Enter, Delete and Tab match; Shift+Tab,
            // for example, is not handled here.
            if (e.KeyData == Keys.Enter)
            {
                GetSelectedValues();
            }

            if (e.KeyData == Keys.Delete)
            {
                DeleteSelectedEntry();
            }

            if (e.KeyData == Keys.Tab)
            {
                // Tab leaves the grid for the add button, and Handled stops the grid's own Tab
                // handling.
                this.btnAdd.Select();
                this.btnAdd.Focus();
                e.Handled = true;
            }
        }
    }
}
