/*
 * A Windows Forms control for picking a bank account through name, IBAN and BIC text boxes, filled
 * by typing or from two selection dialogs. Two field validators watch the IBAN and BIC boxes. The
 * IBAN result comes from ValidateIBANSilent, which also looks at the BIC box, so leaving or
 * picking a BIC re-checks the IBAN. Return moves focus from name to IBAN to BIC. The Down arrow
 * opens the account dialog from the name box, or the bank lookup from the BIC box.
 */
using common_cs;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dralalio.Common.Dlg;
using Dralalio.Context;
using Dralalio.Dlg;
using Dralalio.UACommonUD.IdxFieldValidation;

namespace Dralalio.UACommonUD.Felder.Controls
{
    public partial class CtrlMandantkontoAuswahl : UserControl
    {
        /// <summary>
        /// The account dialog receives this context, and the bank lookup reads its sync directory
        /// to find blz.txt.
        /// </summary>
        CMandantContext _mandContext = null;
        /// <summary>
        /// Bound to txtIBAN; on key press and on leave it reports its result through
        /// ValidateIBANSilent.
        /// </summary>
        CFieldValidatorStdCtrls _IBAN_FieldValidator = null;
        CFieldValidator _BIC_FieldValidator = null;

        /// <summary>
        /// Only the IBAN validator runs here, but a valid IBAN next to an empty BIC box still gets
        /// the missing-BIC warning.
        /// </summary>
        public void Validate()
        {
            _IBAN_FieldValidator.Validate();
        }

        /// <summary>
        /// Clears only the IBAN error; any BIC warning is left as it is.
        /// </summary>
        public void Reset()
        {
            _IBAN_FieldValidator.ResetError();
        }

        /// <summary>
        /// Does the same as Reset.
        /// </summary>
        public void ResetValidation()
        {
            _IBAN_FieldValidator.ResetError();
        }

        public CtrlMandantkontoAuswahl(CMandantContext mandContext) : base()
        {
            InitializeComponent();

            _mandContext = mandContext;

            _IBAN_FieldValidator = new CFieldValidatorStdCtrls(null, txtIBAN, 255, null, true, false, true, true, false, null, true);
            _IBAN_FieldValidator.ValidatedLeave += _IBAN_FieldValidator_ValidatedLeave;
            _IBAN_FieldValidator.ValidatedKeyPressed += _IBAN_FieldValidator_ValidatedKeyPressed;

            _BIC_FieldValidator = new CFieldValidator(255, null, true, false, true, true, false, null);
            // Puts the BIC icon just above the BIC button: for a button at y 40 and a 16-pixel
            // icon, y is 40 − 16 − 2 = 22.
            _BIC_FieldValidator.CustomInformationIconPosition = new Point(btnBIC.Location.X, btnBIC.Location.Y - _BIC_FieldValidator.IconSize.Height - 2);
            _BIC_FieldValidator.RegisterControl(txtBIC, false, true);
            _BIC_FieldValidator.ValidatedLeave += _BIC_FieldValidator_ValidatedLeave;
            _BIC_FieldValidator.ValidatedKeyPressed += _BIC_FieldValidator_ValidatedKeyPressed;


            // The name box handles Return in both KeyDown and KeyPress, and both move focus to the
            // IBAN box.
            txtName.KeyDown += new KeyEventHandler(txtName_KeyDown);
            txtIBAN.KeyDown += new KeyEventHandler(txtIBAN_KeyDown);
            txtBIC.KeyDown += new KeyEventHandler(txtBIC_KeyDown);
            txtBIC.KeyPress += new KeyPressEventHandler(txtBIC_KeyPress);
            txtName.KeyPress += new KeyPressEventHandler(txtName_KeyPress);
        }

        protected override void OnEnter(EventArgs e)
        {
            // Selects the name text when the control is entered, so typing replaces it.
            this.txtName.SelectAll();
            base.OnEnter(e);
        }

        private void txtBIC_KeyDown(object sender, KeyEventArgs e)
        {
            // Opens the bank lookup without the refocus that btnBIC_Click adds after it.
            if (e.KeyCode == System.Windows.Forms.Keys.Down)
            {
                OnBtnBIC_Click();
            }
        }

        private void txtName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                txtIBAN.Focus();
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Down)
            {
                OnBtnBrowse_Click();
            }
        }

        private void txtIBAN_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                txtBIC.Focus();
            }
        }

        private void txtName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtIBAN.Focus();
            }
        }

        private void txtBIC_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Built before the Return check, but only used for other keys.
            ValidatedKeyPressEventArgs newValues = new ValidatedKeyPressEventArgs(new ValidationResult(), txtBIC.Text, e.KeyChar, txtBIC.SelectionStart, txtBIC.SelectionLength);
            if (e.KeyChar == '\r')
            {
                // Return is handed to this control's own KeyPress handlers; the BIC check is
                // skipped and e.Handled is not changed.
                this.OnKeyPress(e);
                return;
            }
            _BIC_FieldValidator.ValidateKeyPress(sender, newValues);
            // Copies the validator's decision back, so a rejected key does not reach the box.
            e.Handled = newValues.Result.Handled;
        }

        void _BIC_FieldValidator_ValidatedKeyPressed(object sender, ValidatedKeyPressEventArgs e)
        {
            // Only a blank result is acted on: the key is handled, the box text is set directly
            // and a missing-BIC warning is shown.
            if (string.IsNullOrWhiteSpace(e.NewText))
            {
                e.Result.Handled = true;
                this.txtBIC.Text = e.NewText;
                e.Result.Message = "Die Eingabe der BIC ist erforderlich.";
                e.Result.State = FieldState.WARNING;
            }
        }

        void _BIC_FieldValidator_ValidatedLeave(object sender, ValidatedEventArgs e)
        {
            // The IBAN result depends on whether the BIC box is empty, so entering a BIC and
            // leaving clears a -2 warning on the IBAN.
            this._IBAN_FieldValidator.Validate();
        }

        void _IBAN_FieldValidator_ValidatedKeyPressed(object sender, ValidatedKeyPressEventArgs e)
        {
            // The uppercased copy is only used for the Return check below.
            char newChar = char.ToUpper(e.NewChar);

            // A result of 0 leaves the validator's result unchanged.
            switch (ValidateIBANSilent(e.NewText))
            {
                case -1:
                    e.Result.Message = "Die eingegebene IBAN ist nicht gültig.";
                    e.Result.State = FieldState.WARNING;
                    break;

                case -2:
                    e.Result.Message = "Die Eingabe der BIC ist erforderlich.";
                    e.Result.State = FieldState.WARNING;
                    break;
            }

            // Return also moves focus to the BIC box, as txtIBAN_KeyDown does, and selects its
            // text.
            if (newChar == '\r')
            {
                txtBIC.Focus();
                txtBIC.SelectAll();
            }
        }
        /// <summary>
        /// Returns 0 for an empty IBAN, or a valid IBAN with a BIC. Returns -1 when
        /// CHelpers.bISIBAN rejects the IBAN, and -2 for a valid IBAN with an empty BIC. The result
        /// comes from the given IBAN text and the current contents of the BIC text box.
        /// </summary>
        private int ValidateIBANSilent(string _e)
        {
            // A blank IBAN returns 0, so an empty field gets no warning from here.
            if (!string.IsNullOrWhiteSpace(_e))
            {
                if (!CHelpers.bISIBAN(_e.Clone().ToString()))
                {
                    return -1;
                }
                else if (string.IsNullOrWhiteSpace(this.txtBIC.Text))
                {
                    return -2;
                }
            }
            return 0;
        }

        void _IBAN_FieldValidator_ValidatedLeave(object sender, ValidatedEventArgs e)
        {
            // Maps codes to the same warnings as the key-press handler when the IBAN box is left.
            switch (ValidateIBANSilent(e.ValidatedText))
            {
                case -1:
                    e.Result.Message = "Die eingegebene IBAN ist nicht gültig.";
                    e.Result.State = FieldState.WARNING;
                    break;

                case -2:
                    e.Result.Message = "Die Eingabe der BIC ist erforderlich.";
                    e.Result.State = FieldState.WARNING;
                    break;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OnBtnBrowse_Click();
            // Focus goes back to the name box after the dialog closes, whatever the outcome.
            txtName.Focus();
        }

        private void OnBtnBrowse_Click()
        {
            // The dialog opens in selection mode; the boxes are only filled after OK with a
            // selected account.
            DlgFibuKonten dlgKonten = new DlgFibuKonten(_mandContext, CtrlMandBankKonten.MODE.SELECTION);
            if (dlgKonten.ShowDialog(this) == DialogResult.OK)
            {
                if (dlgKonten.SelectedKonto != null)
                {
                    System.Console.WriteLine("Bankkonto : {0}", dlgKonten.SelectedKonto.IBAN);

                    txtName.Text = dlgKonten.SelectedKonto.NAME;
                    txtIBAN.Text = dlgKonten.SelectedKonto.IBAN;
                    txtBIC.Text = dlgKonten.SelectedKonto.BIC;
                    // Runs after all three boxes are filled, so the BIC check inside
                    // ValidateIBANSilent sees the new BIC.
                    _IBAN_FieldValidator.Validate();
                }
            }
        }

        private void btnBIC_Click(object sender, EventArgs e)
        {
            OnBtnBIC_Click();
            txtBIC.Focus();
        }

        private void OnBtnBIC_Click()
        {
            // The lookup file is blz.txt in the system context's sync directory.
            BlzIban bank = new BlzIban(new FileInfo(System.IO.Path.Combine(_mandContext.Data.SystemContext.Data.DirectoryContext.DEF_SYNC, "blz.txt")));

            if (bank.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.txtBIC.Text = bank.BIC;
                // The IBAN is checked first, against the new BIC, then the BIC itself.
                _IBAN_FieldValidator.Validate(this.txtIBAN.Text);
                _BIC_FieldValidator.Validate(this.txtBIC.Text);
            }
        }
    }
}
