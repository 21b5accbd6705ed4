/*
 * Shows a WinForms dialog that adds or edits an external workflow user, identified by a user name,
 * an e-mail address and a scope. The constructor receives the key values and, optionally, an
 * existing record. If a record is given, the dialog fills its fields and the two scope checkboxes
 * from it. On OK, btnOK_Click validates the input with CheckEntries and writes the text and scope
 * into the record. It then queries the database through an ODBC connection for an identical entry
 * and keeps the dialog open if one exists. The resulting record is exposed through ExternUserInfo.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Windows.Forms;
using UAManagement;
using UAManagement.Email;
using UAManagement.Fibu;
using Dralalio.Context;

namespace Dralalio.UACommonDlg
{
    public partial class DlgAddEditWorkflowExternUser : Form
    {
        #region Properties

        /// <summary>
        /// In add mode this holds the record built in btnOK_Click, and it is null until OK is
        /// pressed. In edit mode it is the same object passed to the constructor, and its fields
        /// are overwritten when OK is pressed.
        /// </summary>
        public WorkflowExternUserInfo ExternUserInfo
        {
            get { return _externUserInfo; }
        }

        public bool CanUpdate
        {
            get { return _CanUpdate; }
        }

        #endregion

        #region Variables

        private WorkflowExternUserInfo _externUserInfo = null;
        private bool _CanUpdate = true;
        /// <summary>
        /// These key values are copied into a new record only in add mode. An edited record keeps
        /// its own key fields.
        /// </summary>
        private int _nMandNr = 0;
        private int _nKanzlei = 0;
        private int _nBetriebNr = 0;
        private int _nFibu = 0;
        private string _sKuerzel = String.Empty;
        private CSystemContext _sysContext = null;
        /// <summary>
        /// Set once in the constructor, this flag decides whether OK updates the given record or
        /// creates a new one.
        /// </summary>
        private bool _bEditMode = false;

        #endregion


        #region Constructors

        public DlgAddEditWorkflowExternUser(String sKuerzel, int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, CSystemContext sysContext, WorkflowExternUserInfo info = null)
        {
            InitializeComponent();

            base.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                        System.Drawing.FontStyle.Regular,
                        System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            _sysContext = sysContext;
            _sKuerzel = sKuerzel;
            this._nMandNr = nMandNr;
            this._nKanzlei = nKanzlei;
            this._nBetriebNr = nBetriebNr;
            this._nFibu = nFibu;
            this._externUserInfo = info;
            this._bEditMode = (info != null);

            if (_externUserInfo == null)
            {
                this.Text = "Externen Benutzer hinzufügen";
                btnOK.Text = "Speichern";
            }
            else
            {
                this.Text = "Externen Benutzer bearbeiten";
                btnOK.Text = "Bearbeiten";

                txtEMail.Text = _externUserInfo.EXT_EMAIL;
                txtExternUsername.Text = _externUserInfo.EXT_USERNAME;

                Console.WriteLine("_externUserInfo.EXT_SCOPE_TYPE ==> " + _externUserInfo.EXT_SCOPE_TYPE);

                // Checkbox pair per scope: GLOBAL = both checked, ALL_MANDANT_ONLY_USER = cross-client only,
                // ONLY_MANDANT_ALL_USER = user-independent only, ONLY_USER_MANDANT = neither. This must stay the inverse of
                // the mapping in btnOK_Click.
                if (_externUserInfo.EXT_SCOPE_TYPE == SCOPE_TYPE.GLOBAL)
                {
                    cbxBenutzerunabhaengig.Checked = true;
                    cbxMandantenuebergreifend.Checked = true;
                }
                else if (_externUserInfo.EXT_SCOPE_TYPE == SCOPE_TYPE.ALL_MANDANT_ONLY_USER)
                {
                    cbxBenutzerunabhaengig.Checked = false;
                    cbxMandantenuebergreifend.Checked = true;
                }
                else if (_externUserInfo.EXT_SCOPE_TYPE == SCOPE_TYPE.ONLY_MANDANT_ALL_USER)
                {
                    cbxBenutzerunabhaengig.Checked = true;
                    cbxMandantenuebergreifend.Checked = false;
                }
                else if (_externUserInfo.EXT_SCOPE_TYPE == SCOPE_TYPE.ONLY_USER_MANDANT)
                {
                    cbxBenutzerunabhaengig.Checked = false;
                    cbxMandantenuebergreifend.Checked = false;
                }
            }
        }

        #endregion

        #region Methods

        #region Events

        /// <summary>
        /// Runs in four steps: validate, snapshot the old values, apply the form values, then check
        /// the database for a duplicate. Each early return sets DialogResult to None so the click
        /// does not close the dialog.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            String[] sRes = CheckEntries();

            if (sRes.Length > 0)
            {
                if (sRes.Length > 0)
                {
                    MessageBox.Show(String.Format("Bitte ergänzen Sie folgende Eingaben : \n\t -> {0}", String.Join("\n\t -> ", sRes)),
                                                    "Eingaben",
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);

                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

            // The old values are captured before the fields are overwritten below, because the
            // duplicate check needs to compare old against new.
            string sOldUsername = _bEditMode ? _externUserInfo.EXT_USERNAME : null;
            string sOldEMail = _bEditMode ? _externUserInfo.EXT_EMAIL : null;
            // Outside edit mode this default value is never compared, because bUnchanged
            // short-circuits on _bEditMode.
            SCOPE_TYPE oldScope = _bEditMode ? _externUserInfo.EXT_SCOPE_TYPE : default(SCOPE_TYPE);

            if (_bEditMode)
            {
                _CanUpdate = true;

                _externUserInfo.EXT_EMAIL = txtEMail.Text.Trim();
                _externUserInfo.EXT_USERNAME = txtExternUsername.Text.Trim();
            }
            else
            {
                _externUserInfo = new WorkflowExternUserInfo();

                _externUserInfo.BETRIEBNR = _nBetriebNr;
                _externUserInfo.EXT_EMAIL = txtEMail.Text.Trim();
                _externUserInfo.EXT_USERNAME = txtExternUsername.Text.Trim();
                _externUserInfo.FIBU = _nFibu;
                _externUserInfo.KANZLEI = _nKanzlei;
                _externUserInfo.KUERZEL = _sKuerzel;
                _externUserInfo.MANDNR = _nMandNr;
            }

            // The four branches below cover every combination of the two checkboxes, so one of
            // them always replaces this initial value.
            SCOPE_TYPE Type = SCOPE_TYPE.GLOBAL;

            if (cbxBenutzerunabhaengig.Checked && cbxMandantenuebergreifend.Checked)
            {
                Type = SCOPE_TYPE.GLOBAL;
            }
            else if (!cbxBenutzerunabhaengig.Checked && cbxMandantenuebergreifend.Checked)
            {
                Type = SCOPE_TYPE.ALL_MANDANT_ONLY_USER;
            }
            else if (cbxBenutzerunabhaengig.Checked && !cbxMandantenuebergreifend.Checked)
            {
                Type = SCOPE_TYPE.ONLY_MANDANT_ALL_USER;
            }
            else if (!cbxBenutzerunabhaengig.Checked && !cbxMandantenuebergreifend.Checked)
            {
                Type = SCOPE_TYPE.ONLY_USER_MANDANT;
            }

            _externUserInfo.EXT_SCOPE_TYPE = Type;

            // A fresh connection is opened on each click and disposed by the using block, even
            // when a return leaves it early.
            using (OdbcConnection openCn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {

                //Connection öffnen
                openCn.Open();

                /* Prüfen ob der Eintrag Dulette in der Datenbank ist ... 
                */
                BoolResult res = WorkflowExternUser.WorkflowExternUserInfoExist(_externUserInfo.MANDNR,
                                                           _externUserInfo.KANZLEI,
                                                           _externUserInfo.BETRIEBNR,
                                                           _externUserInfo.FIBU,
                                                           _externUserInfo.KUERZEL,
                                                           _externUserInfo.EXT_USERNAME,
                                                           _externUserInfo.EXT_EMAIL,
                                                           _externUserInfo.EXT_SCOPE_TYPE,
                                                           openCn);

                // Editing a record and pressing OK without changes would find the record itself as
                // an existing entry. For example, with the same name, the same e-mail and scope
                // GLOBAL before and after, bUnchanged is true and the hit is ignored. Changing
                // only the scope makes it false, so a match then counts as a duplicate.
                bool bUnchanged = _bEditMode
                                  && String.Equals(sOldUsername, _externUserInfo.EXT_USERNAME)
                                  && String.Equals(sOldEMail, _externUserInfo.EXT_EMAIL)
                                  && oldScope == _externUserInfo.EXT_SCOPE_TYPE;

                // If no duplicate is found, the handler returns without writing to the database.
                // The dialog then closes and the record is available through ExternUserInfo.
                if (res.Result == true && !bUnchanged)
                {
                    MessageBox.Show("Der Benutzer existiert bereits.");
                    this.DialogResult = DialogResult.None;

                    return;
                }
            }
        }

        /// <summary>
        /// Returns the labels of the missing or invalid inputs, in form order, and an empty array
        /// means everything passed. The e-mail format is checked only when the field is not blank,
        /// so a blank e-mail yields one message rather than two.
        /// </summary>
        private string[] CheckEntries()
        {
            List<string> sRetVal = new List<string>();

            if (String.IsNullOrWhiteSpace(txtExternUsername.Text.Trim()))
            {
                sRetVal.Add("Externer Benutzername");
            }

            if (String.IsNullOrWhiteSpace(txtEMail.Text.Trim()))
            {
                sRetVal.Add("E-Mail");
            }
            else
            {
                EmailHelper helper = new EmailHelper();

                if (!helper.IsValidEmail(txtEMail.Text.Trim()))
                    sRetVal.Add("E-Mail-Gültigkeitsprüfung fehlgeschlagen.");
            }

            return sRetVal.ToArray();
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
        }

        #endregion

        private void FillComboScopeType()
        {
        }

        #endregion
    }
}
