/*
 * Collects a storage location name and a folder path, then adds or edits a local or global entry
 * through a UALO_Art object built in the constructor. The constructor fixes whether the entry is
 * local or global and whether it is added or edited. btnOK_Click checks both text boxes and calls
 * one of four UALO_Art methods. It keeps the dialog open on empty input or a -1 result. On success
 * it copies the entered texts into the backing fields read by Lagerortname and LocalPath.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dralalio.Common;

using common_cs;

using Dralalio.Context;
using Dralalio.DB;

namespace UACommonDlg
{
    public partial class DlgLOArt_LocalGlobal : Form
    {
        #region props

        /// <summary>
        /// The setter also fills txtName, so setting it before showing pre-fills the field; the
        /// getter returns the last set or confirmed value, not the live text.
        /// </summary>
        public string Lagerortname
        {
            get { return _lagerortname; }
            set
            {
                _lagerortname = value;
                txtName.Text = value;
            }
        }

        public string LocalPath
        {
            get { return _localPath; }
            set
            {
                _localPath = value;
                txtPath.Text = value;
            }
        }

        /// <summary>
        /// In edit mode this must be set before OK is pressed, since it identifies the entry for
        /// EditLocal or EditGlobal; after an add call it holds lo_art.Uid whatever the result was.
        /// </summary>
        public string Sys_id
        {
            get { return _sys_id; }
            set { _sys_id = value; }
        }

        public string ButtonText
        {
            set { this.btnOK.Text = value; }
        }

        public string FormLabel
        {
            set { this.Text = value; }
        }

        public string Kuerzel
        {
            get { return _UserContext.Data.StrKuerzel; }
        }


        #endregion

        #region fields

        private LO_ART_TYP _typ;
        private MODE _mode;
        private CSystemContext _SystemContext;
        private CUserContext _UserContext;
        private string _lagerortname = String.Empty;
        private string _localPath = String.Empty;
        private string _sys_id = String.Empty;

        private UniarchModul _modul = UniarchModul.IDX;

        /// <summary>
        /// Both the OK handler and the two row collection properties go through this one instance,
        /// so the collections reflect what it has loaded or changed.
        /// </summary>
        private UALO_Art lo_art = null;

        #endregion

        #region ctor

        public DlgLOArt_LocalGlobal(
            CSystemContext systemContext,
            CUserContext userContext,
            UniarchModul modul,
            LO_ART_TYP typ, MODE mode)
        {
            InitializeComponent();

            Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            _typ = typ;
            _mode = mode;
            _UserContext = userContext;
            _SystemContext = systemContext;
            _modul = modul;

            txtName.Focus();

            lo_art = new UALO_Art(userContext, systemContext.Data.DBContext, _modul);
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Event handler zu btnBrowse.
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">EventArgs</param>
        private void btnBrowse_Click(object sender, EventArgs e)
        {

            FolderBrowserDialog FolderBrowser = new FolderBrowserDialog();

            // The browser is seeded with the typed path only when one exists; otherwise it opens
            // with its default root and no selection.
            if (!(String.IsNullOrEmpty(txtPath.Text)))
            {
                FolderBrowser.RootFolder = Environment.SpecialFolder.Desktop;
                FolderBrowser.SelectedPath = txtPath.Text;
            }


            FolderBrowser.ShowNewFolderButton = true;
            if (FolderBrowser.ShowDialog(this) == DialogResult.OK)
            {
                txtPath.Text = FolderBrowser.SelectedPath;
            }
        }



        /// <summary>
        /// server request to add or edit a local or global storage location.
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">EventArgs</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(txtName.Text) || String.IsNullOrEmpty(txtPath.Text))
            {
                MessageBox.Show("Bitte geben Sie alle benötigten Daten ein.", "Lagerort hinzufügen", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Setting None stops the close that btnOK's DialogResult.OK would otherwise
                // trigger, so the user can correct the input.
                this.DialogResult = DialogResult.None;
                return;
            }

            int nRes = 0;

            // A _typ other than LOCAL or GLOBAL makes no call and leaves nRes at 0, which the
            // check below treats as success.
            switch (_typ)
            {
                case LO_ART_TYP.LOCAL:
                    if (_mode == MODE.ADD)
                    {
                        nRes = lo_art.AddLocal(this.txtName.Text, this.txtPath.Text);
                        _sys_id = lo_art.Uid;
                    }
                    else
                        nRes = lo_art.EditLocal(Sys_id, this.txtName.Text, this.txtPath.Text);
                    break;

                case LO_ART_TYP.GLOBAL:
                    if (_mode == MODE.ADD)
                    {
                        nRes = lo_art.AddGlobal(this.txtName.Text, this.txtPath.Text);
                        _sys_id = lo_art.Uid;
                    }
                    else
                    {
                        nRes = lo_art.EditGlobal(Sys_id, this.txtName.Text, this.txtPath.Text);
                    }
                    break;
            }

            // Only -1 is treated as a duplicate name; any other value, such as 0 or 1, falls
            // through to the success branch.
            if (nRes == -1)
            {
                MessageBox.Show(string.Format("Der Lagerort mit dem Namen : {0} ist schon in der Datenbank vorhanden.\nBitte wählen Sie einen anderen Namen.", this.txtPath.Text), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DialogResult = DialogResult.None;
                return;
            }
            else
            {
                // The backing fields are written directly instead of through the setters, so the
                // text boxes are not reassigned; after a cancel or -1 they keep their earlier
                // values.
                _lagerortname = this.txtName.Text;
                _localPath = this.txtPath.Text;
            }
        }

        #endregion

        #region public meths

        public List<DsVerwaltung2.SYS_LO_ARTRow> LocalRowCollection
        {
            get
            {
                return lo_art.LocalRowCollection;
            }
        }

        public List<DsVerwaltung2.SYS_LO_ARTRow> GlobalRowCollection
        {
            get
            {
                return lo_art.GlobalRowCollection;
            }
        }


        #endregion
    }



}
