/*
 * Shows a dialog where the user picks one of their search masks, and also lets them filter, add,
 * edit, copy, delete and publish masks. On load it asks the database whether the user belongs to
 * the Administratoren group. That answer decides whether Publish is shown and whether masks owned
 * by "**" can be edited or deleted. RefreshMasks reloads all mask headers, applies the text
 * filter, binds the result to the list box and reselects the remembered mask. Most actions work on
 * a copy of the last selected item and then call RefreshMasks. Choosing a mask stores it in
 * ActiveMaskHeader and closes the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Windows.Forms;

namespace UAMaskSearch
{
    public partial class DlgUASearchMaskManager : Form
    {
        private string _sUserKuerzel;
        private string _sConnString;
        /// <summary>
        /// Also tells Load whether it has already run: once this list is built, a later Load skips
        /// the admin check and the reload.
        /// </summary>
        private BindingList<CUASearchMaskHeaderInfo> _bindlMasksNames;
        /// <summary>
        /// Unfiltered header list from the last refresh; name checks and the edit dialog's name
        /// list use it, not the filtered view.
        /// </summary>
        private CUASearchMaskHeaderInfo[] _AllMasksHeaders;
        private CUASearchMaskHeaderInfo _ActiveMaskHeader;
        /// <summary>
        /// Header returned by the edit dialog; once set, refreshes reselect it instead of
        /// _ActiveMaskHeader.
        /// </summary>
        private CUASearchMaskHeaderInfo _sMaskNewSelction;
        private Dralalio.Context.FIBU _fibu;
        /// <summary>
        /// Set only in Load; controls the Publish button and whether masks owned by "**" can be
        /// edited or deleted.
        /// </summary>
        private bool _bUserIsAdmin;
        private UAManagement.Archiv.FieldInputMaskConfig _staticMaskConfig;

        public DlgUASearchMaskManager()
        {
            InitializeComponent();
        }

        public CUASearchMaskHeaderInfo ActiveMaskHeader
        {
            get { return _ActiveMaskHeader; }
        }

        public DlgUASearchMaskManager(CUASearchMaskHeaderInfo activeMaskHeader, string sUserKuerzel, string sConnectionString, Dralalio.Context.FIBU fibu, UAManagement.Archiv.FieldInputMaskConfig staticMaskConfig)
        {
            _staticMaskConfig = staticMaskConfig;
            InitializeComponent();
            _ActiveMaskHeader = activeMaskHeader;
            _sUserKuerzel = sUserKuerzel;
            _sConnString = sConnectionString;
            _fibu = fibu;
        }

        private void DlgUASearchMaskManager_Load(object sender, EventArgs e)
        {
            if (_bindlMasksNames == null)
            {
                // Prüfung auf Administratorrechte
                try
                {
                    using (OdbcConnection conn = new OdbcConnection(_sConnString))
                    {
                        conn.Open();
                        // ODBC binds "?" placeholders by position, so the empty parameter name
                        // still fills the single placeholder.
                        using (OdbcCommand cmd = new OdbcCommand("select COUNT(BENKUERZEL) from GRPBEN where BENKUERZEL = ? and GRPNAME = 'Administratoren' ", conn))
                        {
                            cmd.Parameters.AddWithValue("", _sUserKuerzel);
                            object obj = cmd.ExecuteScalar();
                            int iResult;
                            // Only a count of exactly 1 grants admin rights: a count of 0, or 2
                            // from duplicate rows, leaves the flag false.
                            if (obj != null
                                && int.TryParse(obj.ToString(), out iResult) 
                                && iResult == 1)
                            {
                                _bUserIsAdmin = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // After any error here the flag stays false, so the dialog carries on with
                    // non-admin rights.
                    MessageBox.Show(this, string.Format("Bei der Prüfung auf Administratorrechte ist ein Fehler aufgetretten. {0}{1}", Environment.NewLine, ex.ToString()));
                }
                if (!_bUserIsAdmin) btnPublish.Visible = false;
                RefreshMasks();
            }
        }

        private void txtFilter1_ValueChanged(object sender, EventArgs e)
        {
            RefreshMasks();
        }

        private void RefreshMasks()
        {
            // The selection target is chosen before the list is rebuilt, because rebinding
            // replaces the items.
            CUASearchMaskHeaderInfo activeMaskHeader = (_sMaskNewSelction != null) ? (_sMaskNewSelction) : _ActiveMaskHeader;
            lbMasks.SelectedIndices.Clear();
            _AllMasksHeaders = CUASearchMask.GetAllMaskNamesByUser(_sUserKuerzel, _sConnString);
            List<CUASearchMaskHeaderInfo> lsFilteredMaskNames = null;

            if (_AllMasksHeaders != null)
            {
                if (!string.IsNullOrEmpty(txtFilter1.Text))
                {
                    // Case-insensitive substring match, e.g. filter "rech" keeps "Rechnungen" and
                    // drops "Belege".
                    CUASearchMaskHeaderInfo[] arrFilteredMaskNames = _AllMasksHeaders.Cast<CUASearchMaskHeaderInfo>().Where(f => f.Name.ToUpper().Contains(txtFilter1.Text.ToUpper())).ToArray();
                    if (arrFilteredMaskNames != null)
                        lsFilteredMaskNames = arrFilteredMaskNames.ToList<CUASearchMaskHeaderInfo>();
                }
                else
                {
                    lsFilteredMaskNames = _AllMasksHeaders.ToList<CUASearchMaskHeaderInfo>();
                }

                if (lsFilteredMaskNames != null)
                {
                    _bindlMasksNames = new BindingList<CUASearchMaskHeaderInfo>(lsFilteredMaskNames);
                    lbMasks.DataSource = _bindlMasksNames;
                    lbMasks.DisplayMember = "DisplayName";
                }
                else
                {
                    _bindlMasksNames = new BindingList<CUASearchMaskHeaderInfo>();
                }

                // Matching is by name, ignoring case; if the filter hides the mask, nothing is
                // selected. The loop does not stop early, so among names that differ only in case
                // the last one wins.
                if (activeMaskHeader != null && !string.IsNullOrEmpty(activeMaskHeader.Name))
                {
                    for (int i = 0; i < lbMasks.Items.Count; i++)
                    {
                        if (lbMasks.Items[i] is CUASearchMaskHeaderInfo && (lbMasks.Items[i] as CUASearchMaskHeaderInfo).Name.ToUpper() == activeMaskHeader.Name.ToUpper())
                        {
                            lbMasks.SelectedItem = lbMasks.Items[i];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new object copying Name, Owner and DisplayName of the last entry in
        /// SelectedItems, or null when nothing is selected. Callers change only this copy, never
        /// the bound item.
        /// </summary>
        private CUASearchMaskHeaderInfo GetLastSelectedMaskHeaderInfo()
        {
            CUASearchMaskHeaderInfo oFound = null;
            if (lbMasks.SelectedItems != null && lbMasks.SelectedItems.Count > 0)
            {
                CUASearchMaskHeaderInfo selectedCMHI = (lbMasks.SelectedItems[lbMasks.SelectedItems.Count - 1] as CUASearchMaskHeaderInfo);
                oFound = new CUASearchMaskHeaderInfo() { Name = selectedCMHI.Name, Owner = selectedCMHI.Owner, DisplayName = selectedCMHI.DisplayName };
            }
            return oFound;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // A null header opens the edit dialog for a new mask; all known names go along for its
            // name checks.
            OpenMaskEditDlg(null, _AllMasksHeaders);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            var selectedMask = GetLastSelectedMaskHeaderInfo();
            if (selectedMask != null)
            {
                OpenMaskEditDlg(selectedMask, _AllMasksHeaders);
            }
        }

        private void OpenMaskEditDlg(CUASearchMaskHeaderInfo selectedMask, CUASearchMaskHeaderInfo[] lMaskHeaders)
        {
            // Names come from the full list, so masks hidden by the filter still count.
            List<string> maskNames = (lMaskHeaders != null) ? lMaskHeaders.Select(f => f.Name).ToList() : new List<string>();
            DlgSearchMaskEdit dlg = new DlgSearchMaskEdit(selectedMask, maskNames, _sUserKuerzel, _sConnString, _fibu, _staticMaskConfig);
            if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                // Remembers the saved mask so the following refresh selects it.
                _sMaskNewSelction = dlg.ActiveMaskHeader;
                RefreshMasks();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            var selectedMask = GetLastSelectedMaskHeaderInfo();
            if (selectedMask == null) return;
            if (MessageBox.Show(this, "Wollen Sie die ausgewählte Suchmaske wirklich löschen? ", "Suchmaske löschen", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // The list is reloaded only when the delete reports success.
                if (CUASearchMask.DeleteSearchMask(selectedMask.Name, selectedMask.Owner, _sConnString)) RefreshMasks();
            }
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            var selectedMask = GetLastSelectedMaskHeaderInfo();
            if (selectedMask != null)
            {
                DlgCopy dlg = new DlgCopy();
                dlg.Init("Suchmaske kopieren", "neuer Name", selectedMask.Name, 255);
                // The handler below sets Cancel when the typed name already exists among this
                // user's masks.
                dlg.CheckNameExistence += dlg_CheckNameExistence;
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (!CUASearchMask.SaveAs(selectedMask, dlg.NewName, _sUserKuerzel, _sConnString))
                        MessageBox.Show(this, string.Format("Suchmaske '{0}' konnte nicht kopiert werden.", selectedMask.Name), "Suchmaske kopieren");
                }
                // The list is reloaded whether the copy dialog was confirmed or not.
                RefreshMasks();
            }
        }

        private void btnPublish_Click(object sender, EventArgs e)
        {
            var selectedMask = GetLastSelectedMaskHeaderInfo();

            if (selectedMask != null)
            {
                DlgCopy dlg = new DlgCopy();
                dlg.Init(DlgCopy.DIALOGNAME_PUBLISH, "Maskename nach dem Veröffenlichen", selectedMask.Name, 255);
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The name is checked first in the published area; if it is taken, the method
                    // returns before the final RefreshMasks.
                    if (CUASearchMask.IsMaskNameWasPublished(dlg.NewName, _sConnString))
                    {
                        MessageBox.Show(this, string.Format("Suchmaske '{0}' existiert schon in veröffenlichen Bereich.", selectedMask.Name), DlgCopy.DIALOGNAME_PUBLISH);
                        return;
                    }
                    // we have to copy the mask witch a new name and we have to set the owner to '**'
                    if (dlg.NewName != selectedMask.Name)
                    {
                        // A new name means copying the mask under owner "**" and then deleting the
                        // user's original. The name comparison is case-sensitive, so changing only
                        // the case also takes this path.
                        if (!CUASearchMask.SaveAs(selectedMask, dlg.NewName, "**", _sConnString))
                        {
                            MessageBox.Show(this, string.Format("Suchmaske '{0}' konnte nicht veröffentlicht werden.", dlg.NewName), DlgCopy.DIALOGNAME_PUBLISH);
                        }
                        else
                        {
                            // The source is deleted only after the copy succeeded, so a failed
                            // publish never loses the mask.
                            if (!CUASearchMask.DeleteSearchMask(selectedMask.Name, selectedMask.Owner, _sConnString))
                                MessageBox.Show(this, string.Format("Quell-Suchmaske '{0}' konnte nicht gelöscht werden.", selectedMask.Name), DlgCopy.DIALOGNAME_PUBLISH);
                        }
                    }
                    else
                    {
                        // we have to rename the owner
                        if (!CUASearchMask.Publish(selectedMask, _sConnString))
                            MessageBox.Show(this, string.Format("Quell-Suchmaske '{0}' konnte nicht gelöscht werden.", selectedMask.Name), DlgCopy.DIALOGNAME_PUBLISH);
                    }
                }
            }
            // Reached when nothing is selected, when the dialog is cancelled, and after every
            // publish attempt.
            RefreshMasks();
        }

        private void dlg_CheckNameExistence(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (sender is DlgCopy)
            {
                var dlg = sender as DlgCopy;
                // Compares the new name without regard to case against the full list from the last
                // refresh; Cancel is true when a match exists.
                CUASearchMaskHeaderInfo existsMask = _AllMasksHeaders.FirstOrDefault(f => f.Name.ToUpper() == dlg.NewName.ToUpper());
                e.Cancel = (existsMask != null);
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {

        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            Uebernehmen();
        }

        /// <summary>
        /// Setting DialogResult on a modally shown form closes it, so the caller then reads
        /// ActiveMaskHeader. With no selection nothing happens and the dialog stays open.
        /// </summary>
        private void Uebernehmen()
        {
            var selectedMask = GetLastSelectedMaskHeaderInfo();
            if (selectedMask != null)
            {
                _ActiveMaskHeader = selectedMask;
                DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void lbMasks_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the list and a double-click both confirm the choice, just like the Apply
            // button.
            if (e.KeyCode == Keys.Enter)
            {
                Uebernehmen();
            }
        }

        private void lbMasks_DoubleClick(object sender, EventArgs e)
        {
            Uebernehmen();
        }

        private void lbMasks_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With nothing selected both buttons are enabled again; their handlers then return
            // without acting.
            var selectedMask = GetLastSelectedMaskHeaderInfo();
            if (selectedMask == null)
            {
                if (!btnDelete.Enabled) btnDelete.Enabled = true;
                if (!btnEdit.Enabled) btnEdit.Enabled = true;
            }
            else
            {
                // "**" is the owner given to published masks; non-admins may see and choose them
                // but not edit or delete them.
                if (!_bUserIsAdmin && selectedMask.Owner.ToUpper() == "**")
                {
                    btnDelete.Enabled = false;
                    btnEdit.Enabled = false;
                }
                else
                {
                    if (!btnDelete.Enabled) btnDelete.Enabled = true;
                    if (!btnEdit.Enabled) btnEdit.Enabled = true;
                }
            }
        }
    }
}
