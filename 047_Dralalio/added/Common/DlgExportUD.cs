// Missing own screen: DlgExportUD, the settings dialog of the archive export (Archive.exportDocs2UD,
// UAView's export of selected documents). The user picks the target folder and the export profile
// (SYS_XMLEXPORT_SETTING_PROFILE); for an export of one client's documents (MandNr set) it also shows
// the client's description and asks for the export date. The caller sets Fibu, MandNr,
// UserDescription and StrDSN before ShowDialog and reads the choices after OK.
using System;
using System.Data.Odbc;
using System.IO;
using System.Windows.Forms;
using common_cs;
using Dralalio.Context;
using Dralalio.UACommonDlg;
using UAManagement;
using UAManagement.Fibu;

namespace Dralalio.Common
{
    public class DlgExportUD : Form
    {
        private readonly CUserContext _userContext;
        private readonly UniarchModul _modul;

        private readonly TextBox _txtDir = new TextBox();
        private readonly Button _btnBrowse = new Button();
        private readonly ComboBox _cmbProfil = new ComboBox();
        private readonly TextBox _txtMand = new TextBox();
        private readonly DateTimePicker _dtpDate = new DateTimePicker();
        private readonly Label _lblMand = new Label();
        private readonly Label _lblDate = new Label();
        private readonly Button _btnOk = new Button();
        private readonly Button _btnCancel = new Button();

        public DlgExportUD(CUserContext userContext) : this(UniarchModul.UD, userContext)
        {
        }

        public DlgExportUD(UniarchModul modul, CUserContext userContext)
        {
            _userContext = userContext;
            _modul = modul;
            MandNr = -1;
            BuildLayout();
        }

        /// <summary>Accounting system of the client (with MandNr).</summary>
        public int Fibu { get; set; }

        /// <summary>Client whose documents are exported; -1 (default) for no client.</summary>
        public int MandNr { get; set; }

        /// <summary>Name of the exporting user.</summary>
        public string UserDescription { get; set; }

        /// <summary>Connection string of the database with the profiles and clients.</summary>
        public string StrDSN { get; set; }

        public string StrUDDDistinationDir { get; private set; }
        public string ProfilName { get; private set; }
        public string StrMandDescription { get; private set; }

        /// <summary>Chosen export date, dd.MM.yyyy.</summary>
        public string strExportDate { get; private set; }

        private void BuildLayout()
        {
            Text = "Export";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(460, 190);

            AddLabel("Zielverzeichnis:", 15);
            _txtDir.SetBounds(130, 12, 280, 22);
            _btnBrowse.SetBounds(415, 11, 30, 24);
            _btnBrowse.Text = "...";
            _btnBrowse.Click += (s, e) => BrowseDir();

            AddLabel("Exportprofil:", 45);
            _cmbProfil.SetBounds(130, 42, 315, 22);
            _cmbProfil.DropDownStyle = ComboBoxStyle.DropDownList;

            _lblMand.Text = "Mandant:";
            _lblMand.SetBounds(12, 75, 115, 20);
            _txtMand.SetBounds(130, 72, 315, 22);

            _lblDate.Text = "Exportdatum:";
            _lblDate.SetBounds(12, 105, 115, 20);
            _dtpDate.SetBounds(130, 102, 150, 22);
            _dtpDate.Format = DateTimePickerFormat.Short;

            _btnOk.Text = "OK";
            _btnOk.SetBounds(280, 150, 80, 28);
            _btnOk.Click += (s, e) => Confirm();
            _btnCancel.Text = "Abbrechen";
            _btnCancel.SetBounds(365, 150, 80, 28);
            _btnCancel.DialogResult = DialogResult.Cancel;

            Controls.AddRange(new Control[] { _txtDir, _btnBrowse, _cmbProfil, _lblMand, _txtMand, _lblDate, _dtpDate, _btnOk, _btnCancel });
            AcceptButton = _btnOk;
            CancelButton = _btnCancel;
        }

        private void AddLabel(string text, int y)
        {
            Label lbl = new Label();
            lbl.Text = text;
            lbl.SetBounds(12, y, 115, 20);
            Controls.Add(lbl);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            bool withMandant = MandNr >= 0;
            _lblMand.Visible = _txtMand.Visible = _lblDate.Visible = _dtpDate.Visible = withMandant;

            try
            {
                using (OdbcConnection con = new OdbcConnection(StrDSN))
                {
                    con.Open();
                    CManageError err;
                    string[] names = XMLExport_Setting_Profile.GetAllProfileNames(con, out err);
                    if (err != null)
                        MessageBox.Show(this, err.ErrorMsg, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (names != null)
                        _cmbProfil.Items.AddRange(names);
                    if (_cmbProfil.Items.Count > 0)
                        _cmbProfil.SelectedIndex = 0;

                    if (withMandant)
                    {
                        MandantInfo mand = Mandant.GetById(MandNr, 0, Fibu, con);
                        _txtMand.Text = mand != null && mand.Error == null ? mand.BESCHR : string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Fehler beim Lesen der Exportprofile:\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BrowseDir()
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.SelectedPath = _txtDir.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    _txtDir.Text = dlg.SelectedPath;
            }
        }

        private void Confirm()
        {
            string dir = _txtDir.Text.Trim();
            if (dir.Length == 0 || !Directory.Exists(dir))
            {
                MessageBox.Show(this, "Bitte wählen Sie ein vorhandenes Zielverzeichnis.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (_cmbProfil.SelectedItem == null)
            {
                MessageBox.Show(this, "Bitte wählen Sie ein Exportprofil.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            StrUDDDistinationDir = dir;
            ProfilName = _cmbProfil.SelectedItem.ToString();
            StrMandDescription = _txtMand.Text;
            strExportDate = _dtpDate.Value.ToString("dd.MM.yyyy");
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
