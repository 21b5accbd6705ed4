/*
 * Lets the user import one CSV file for a chosen Mandant. The constructor fills the Mandant combo.
 * Choosing a Mandant, directly or through the search dialog, stores its number and Kanzlei in
 * nMandNr and nKanzlei, loads the profile list and enables the file button. Because the path box
 * is disabled, only that button can fill the path, and a filled path enables Start. Start builds a
 * profile-Mandant record from these fields and the selected profile and passes it with the path to
 * CSV2OrderFilehandler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.Odbc;
using UAManagement.Fibu;
using Dralalio.Context;
using Dralalio.Common.Dlg;
using UAManagement.Wawi;
using Dralalio.Wawi.CSV2Order;
using UAManagement;

namespace Dralalio.UACommonDlg.Wawi.CSV2Order
{
    public partial class DlgLoadFile : Form
    {
        #region private Variablen

        private CSystemContext _ActualSysContext = null;
        private Dralalio.Context.FIBU _CurrentFibu;
        private OdbcConnection _OdbcCon = null;

        private MandantInfos _MandInfos = new MandantInfos();
        private int nKanzlei = 0;
        /// <summary>
        /// Stays -1 until a Mandant is selected, and is set back to -1 when the search dialog
        /// returns a number that no combo entry has; Start passes it on as it is.
        /// </summary>
        private int nMandNr = -1;

        /// <summary>
        /// Backs the profile combo; InitCmbProfile clears and refills this same instance, so the
        /// binding source keeps pointing at it.
        /// </summary>
        private List<CSV2OrderProfileInfo> _lstProfils = new List<CSV2OrderProfileInfo>();

        #endregion
        #region Konstruktor
        public DlgLoadFile(CSystemContext _UsedSysContext)
        {
            InitializeComponent();
            Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            Text = "Datei einladen";
            _ActualSysContext = _UsedSysContext;
            _CurrentFibu = _ActualSysContext.Data.Fibu;
            _OdbcCon = new OdbcConnection(_ActualSysContext.Data.DBContext.ConnStrUD);

            //Mandanten in ComboBox laden
            _MandInfos = Mandant.GetAll((int)_CurrentFibu, _OdbcCon);

            if (_MandInfos.Mandanten.Length > 0)
            {
                foreach (MandantInfo info in _MandInfos.Mandanten)
                {
                    // Each entry starts with the number padded to five digits, so 42 becomes
                    // "00042 - " plus BESCHR. btnSearchMand_Click finds entries by this prefix,
                    // and cbbSelectMand_SelectedIndexChanged relies on the combo index matching
                    // the index into _MandInfos.Mandanten.
                    cbbSelectMand.Items.Add(string.Format("{0:00000}", info.MANDANTENNR) + " - " + info.BESCHR);
                }
            }

            cSV2OrderProfileInfoBindingSource.DataSource = _lstProfils;

        }
        #endregion
        #region Steuerelementemethoden
        private void cbbSelectMand_SelectedIndexChanged(object sender, EventArgs e)
        {
            nMandNr = _MandInfos.Mandanten[cbbSelectMand.SelectedIndex].MANDANTENNR;
            nKanzlei = _MandInfos.Mandanten[cbbSelectMand.SelectedIndex].KANZLEI;
            InitCmbProfile();
            btnPath.Enabled = true;
        }

        /// <summary>
        /// The profile query takes only the connection, so every Mandant gets the same list; a null
        /// or empty result leaves the combo empty, and ResetBindings makes the binding source show
        /// the refilled list.
        /// </summary>
        private void InitCmbProfile()
        {
            cSV2OrderProfileInfoBindingSource.Clear();
            _lstProfils.Clear();
            
            List<CSV2OrderProfileInfo> lstProfiles = CSV2OrderProfiles.GetAllWithSTD(_OdbcCon);
            if (lstProfiles != null && lstProfiles.Count > 0)
            {
                _lstProfils.AddRange(lstProfiles);   
            }
            cSV2OrderProfileInfoBindingSource.ResetBindings(false);
            cmbProfile.DataSource = _lstProfils;
        }

        private void btnPath_Click(object sender, EventArgs e)
        {
            OpenFileDialog opFileDialog = new OpenFileDialog();
            if (opFileDialog.ShowDialog() == DialogResult.OK)
            {
                txtPath.Text = opFileDialog.FileName;
            }
        }

        /// <summary>
        /// use_kanzlei is passed as true only when the current Mandant has a nonzero Kanzlei. A hit
        /// sets SelectedIndex, which runs cbbSelectMand_SelectedIndexChanged to update the number,
        /// Kanzlei and profiles. A miss clears that state and reloads the profiles with no Mandant.
        /// </summary>
        private void btnSearchMand_Click(object sender, EventArgs e)
        {
            bool use_kanzlei = true;
            if (nKanzlei == 0)
                use_kanzlei = false;
            DlgMandantenauswahl Dlg = new DlgMandantenauswahl(_ActualSysContext.Data.DBContext.ConnStrUD, null, _CurrentFibu, use_kanzlei);

            if (Dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Cursor = Cursors.WaitCursor;

                string formattedMandantenNr = string.Format("{0:00000}", Dlg.Nr);
                // FindString matches the start of an entry, so this padding must stay the same as
                // the constructor's format.
                int idx = cbbSelectMand.FindString(formattedMandantenNr);
                if (!idx.Equals(-1))
                {
                    cbbSelectMand.SelectedIndex = idx;
                    Application.DoEvents();
                }
                else
                {
                    nMandNr = -1;
                    nKanzlei = 0;
                    use_kanzlei = false;
                    InitCmbProfile();
                }
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// With no profile selected, a default CSV2OrderProfileInfo supplies the ID and name. The
        /// record is built in memory with a fixed ID, timeout 1 and filter *.CSV. On error the
        /// message is shown and the dialog stays open; on success it closes with OK.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            CSV2OrderProfileInfo profile = new CSV2OrderProfileInfo();
            CSV2OrderProfilesMandantInfo prof_mand = new CSV2OrderProfilesMandantInfo();

            if (cmbProfile.SelectedIndex > -1)
                if (cmbProfile.SelectedItem != null)
                    profile = cmbProfile.SelectedItem as CSV2OrderProfileInfo;

            prof_mand.ID = "TEMP_SYSTEM_MANUALLY";
            prof_mand.CSV2ORDER_PROFILE_ID = profile.ID;
            prof_mand.CSV2ORDER_PROFILENAME = profile.PROFILENAME;
            prof_mand.MANDANTENNR = nMandNr;
            prof_mand.WATCHER_TIMEOUT = 1;
            prof_mand.KANZLEI = nKanzlei;
            prof_mand.FIBU = (int)_CurrentFibu;
            prof_mand.MANDANTENNR = nMandNr;
            prof_mand.FILE_FILTER = "*.CSV";

            CSV2OrderFilehandler csv2orderHandler = new CSV2OrderFilehandler(prof_mand, true, false);

            Cursor = Cursors.WaitCursor;
            BoolResult result = csv2orderHandler.ImportSingleFileData(txtPath.Text);

            Cursor = Cursors.Default;
            if (result.Error != null)
            {
                MessageBox.Show(result.Error.ErrorMsg, "Datei einladen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                MessageBox.Show("Datei wurde erfolgreich eingelesen!", "Datei einladen", MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
                Close();
                Dispose();
            }
        }

        private void btnAbbrechen_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Abort;
            Close();
            Dispose();
        }

        /// <summary>
        /// Start is enabled exactly when the path is non-empty, which in practice means after
        /// btnPath_Click has filled it.
        /// </summary>
        private void txtPath_TextChanged(object sender, EventArgs e)
        {
            if (txtPath.Text.Length > 0)
            {
                btnStart.Enabled = true;
            }
            else
                btnStart.Enabled = false;
        }
        #endregion

        private void cmbProfile_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
    }
}
