/*
 * Shows a small dialog that asks for a rule-set name and closes with OK only when the name is
 * non-empty and not already in use. The uniqueness check depends on the constructor used. One
 * constructor checks against a supplied array of names. The other queries SYS_MASKEN over ODBC for
 * a row with the same MASK_NAME and FIBU value. Pressing Enter in the text box runs the same check
 * as the OK button, and callers read the accepted name back through RSName.
 */
using System;
using System.Data.Odbc;
using System.Windows.Forms;
using Dralalio.Context;

namespace UARegel
{
    public partial class EditRuleSet : Form
    {
        /// <summary>
        /// Read only when _sDSN is null or empty, which is the case after the array constructor.
        /// </summary>
        private readonly string[] _ExistName;
        private readonly string _sDSN;
        private readonly FIBU _fibu;

        public EditRuleSet(string[] existName, FIBU fibu)
        {
            _fibu = fibu;
            _ExistName = existName;
            InitializeComponent();

            // Assigned after InitializeComponent, so it replaces the font the designer layout was
            // built with.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);

        }

        public EditRuleSet(string sDSN, FIBU fibu)
        {
            _fibu = fibu;
            _sDSN = sDSN;
            InitializeComponent();

            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);

        }

        /// <summary>
        /// Setting this before showing the dialog pre-fills the box, and the Load handler then
        /// selects that text.
        /// </summary>
        public string RSName
        {
            get
            {
                return this.uteRSName.Text;
            }
            set
            {
                this.uteRSName.Text = value;
            }
        }

        public string EditBoxTitel
        {
            get
            {
                return this.ulEditBoxName.Text;
            }
            set
            {
                this.ulEditBoxName.Text = value;
            }
        }

        public string FormTitel
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        private void ubOK_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(RSName))
            {
                MessageBox.Show("Bitte geben Sie eine Regelsatz-Bezeichnung an!", "Regelsatz-Anlegen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                uteRSName.Focus();
                return;
            }

            bool bFound = false;
            // The comparison is exact and case-sensitive, so "Standard" does not match an existing
            // "standard".
            if (string.IsNullOrEmpty(_sDSN))
            {
                foreach (string sName in _ExistName)
                {
                    if (sName == RSName)
                    {
                        bFound = true;
                        break;
                    }
                }
            }
            else
            {
                using (var objConnection = new OdbcConnection(_sDSN))
                {
                    objConnection.Open();
                    using (var sqlGetter = new OdbcCommand("SELECT * FROM SYS_MASKEN WHERE MASK_NAME=? and FIBU=?", objConnection))
                    {
                        sqlGetter.Parameters.AddWithValue("", RSName);
                        sqlGetter.Parameters.AddWithValue("", (int)_fibu);
                        // ExecuteScalar returns null when no row matches, so any matching row
                        // marks the name as taken.
                        bFound = sqlGetter.ExecuteScalar() != null;
                    }
                }
            }

            if (bFound)
            {
                MessageBox.Show("Die angegebene Regelsatz-Bezeichnung ist bereits vorhanden!", "Regelsatz-Anlegen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                uteRSName.Focus();
                return;
            }


            // Setting DialogResult closes a modal dialog. The failure paths above leave it unset,
            // so the form stays open.
            this.DialogResult = DialogResult.OK;
        }

        private void ubCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void uteRSName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // '\r' is the Enter key. Focus moves to OK first, then the OK handler runs.
            if (e.KeyChar == '\r')
            {
                ubOK.Focus();
                this.ubOK_Click(this, e);
            }
        }

        private void EditRuleSet_Load(object sender, EventArgs e)
        {
            // Selecting all lets typing replace a pre-filled name at once.
            uteRSName.Focus();
            uteRSName.SelectAll();
        }


    }
}
