/*
 * Dialog that creates or edits one bank account record (holder name, IBAN, BIC) stored as a
 * MandBankKontenInfo and exposed through MandBankKonto. One constructor builds a new record from
 * the mandant context; the other prefills the fields from an existing record and relabels the OK
 * button. On OK the inputs are validated, and only valid text is written back into the record. The
 * "..." button fills the BIC from a lookup dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using common_cs;

using UAManagement.Fibu;
using Dralalio.Common.Dlg;

namespace Dralalio.UACommonDlg
{
	public partial class DlgMandBankKonten : Form
	{
		#region private member

		private Context.CMandantContext _mandContext = null;

		private MandBankKontenInfo _info = null;

        #endregion private member
        #region public properties

        public MandBankKontenInfo MandBankKonto
        {
            get { return _info; }
        }

        #endregion public properties
        #region dlg functions

        public DlgMandBankKonten(Context.CMandantContext mandContext)
        {
            this.Initialize(mandContext);

            if (_info == null)
            {
                // New record takes mandant number, office, business number and the Fibu system
                // value from the context, with name, IBAN and BIC filled in later by btnOK_Click.
                _info = new MandBankKontenInfo(
                   _mandContext.Data.MandantNr,
                   _mandContext.Data.Kanzlei,
                   _mandContext.Data.GlbBetriebNr,
                   (int)_mandContext.Data.SystemContext.Data.Fibu
                );
            }
        }

        public DlgMandBankKonten(MandBankKontenInfo info, Context.CMandantContext mandContext)
        {
            this.Initialize(mandContext);

            // The caller's object is kept as is, so a successful OK edits that same instance in
            // place.
            _info = info;
            this.txtKontoname.Text = _info.NAME;
            this.txtIBAN.Text = _info.IBAN;
            this.txtBIC.Text = _info.BIC;
            this.btnOK.Text = "Bearbeiten";
        }

        #region private functions

        private void Initialize(Context.CMandantContext mandContext)
        {
            this.InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);

            _mandContext = mandContext;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string[] errors = this.CheckUserInputs();

            if (errors.Length > 0)
            {
                MessageBox.Show(string.Format("Es sind noch folgende Fehler bei der Eingabe :\n\n\t{0}", string.Join("\n\t", errors.ToArray())), "Eingabe", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // btnOK carries DialogResult.OK, which would close the form; resetting it to None
                // keeps the dialog open so the user can correct the listed errors.
                DialogResult = DialogResult.None;
                return;
            }
            else
            {
                _info.BIC = this.txtBIC.Text;
                _info.IBAN = this.txtIBAN.Text;
                _info.NAME = this.txtKontoname.Text;
            }
        }
        private string[] CheckUserInputs()
        {
            List<string> errors = new List<string>();

            if (string.IsNullOrWhiteSpace(this.txtKontoname.Text))
                errors.Add("Kontoname ist nicht gesetzt.");

            if (string.IsNullOrWhiteSpace(this.txtBIC.Text))
                errors.Add("BIC ist nicht gesetzt.");

            // The IBAN check only runs on non-blank text, so at most one IBAN message is reported.
            if (string.IsNullOrWhiteSpace(this.txtIBAN.Text))
                errors.Add("IBAN ist nicht gesetzt.");

            else if (!common_cs.CHelpers.bISIBAN(this.txtIBAN.Text))
                errors.Add("IBAN ist nicht gültig.");

            return errors.ToArray();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // After the Cancel button, MandBankKonto returns null.
            _info = null;
        }

        private void btnSelectBIC_Click(object sender, EventArgs e)
        {
            // Lookup reads blz.txt from the sync directory; the BIC field changes only when that
            // dialog returns OK.
            BlzIban dlg = new BlzIban(new FileInfo(Path.Combine(_mandContext.Data.SystemContext.Data.DirectoryContext.DEF_SYNC, @"blz.txt")));
            if(dlg.ShowDialog(this) == DialogResult.OK)
            {
                this.txtBIC.Text = dlg.BIC;
            }
        }


        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes with Cancel without running btnCancel_Click, so _info is not cleared
            // on this path.
            if (keyData == Keys.Escape)
                DialogResult = DialogResult.Cancel;

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion private functions

        #endregion dlg functions
    }
}
