/*
 * A WinForms user control for entering or picking a creditor's bank account name, IBAN and BIC.
 * The caller sets the creditor number with SetKreditor. The browse button, or Down in the name
 * field, then loads up to two accounts from that creditor's record through the external accounting
 * interface and fills the three fields from the one the user picks. Two field validators check
 * IBAN and BIC on key press and on leaving the field. The IBAN check warns on an invalid IBAN and
 * on a non-DE IBAN with an empty BIC, so BIC changes re-run the IBAN validation. A second button,
 * or Down in the BIC field, opens a bank-code lookup that fills only the BIC.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dralalio.Context;
using common_cs;

using UAManagement.Fibu;

using Dralalio.UACommonUD.IdxFieldValidation;
using Dralalio.Common.Dlg;

using Dralalio.UACommonDlg;
using Dralalio.UACommonUD.Konten;

namespace Dralalio.UACommonUD.Felder.Controls
{
    public class CtrlKreditorbankkontoAuswahl : System.Windows.Forms.UserControl
    {
        private IExternFibu _externFibu;

        /// <summary>
        /// Rebuilt on every browse and holds at most two entries, named "Konto 1" and "Konto 2".
        /// </summary>
        private List<CBankAccountInfo> _bankkontoInfo = new List<CBankAccountInfo>();
        /// <summary>
        /// Zero means no creditor is set, and the browse action then shows a hint instead of the
        /// dialog.
        /// </summary>
        private long _nKreditorNr = 0;
        private CMandantContext _mandContext = null;


        public System.Windows.Forms.GroupBox grpName;
        private System.Windows.Forms.Button btnBrowse;

        public System.Windows.Forms.Label lblBIC;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor txtBIC;

        public System.Windows.Forms.Label lblIBAN;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor txtIBAN;

        public System.Windows.Forms.Label lblName;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;


        /// <summary>
        /// Both validators are created in InitializeControl, so Reset, Validate and ResetValidation
        /// need construction to have finished.
        /// </summary>
        CFieldValidator _IBAN_FieldValidator = null;
        CFieldValidator _BIC_FieldValidator = null;
        private System.Windows.Forms.Button btnBIC;

        /// <summary>
        /// Needs to be called before browsing; the browse action reads this number to load the
        /// creditor's accounts.
        /// </summary>
        public void SetKreditor(long nKreditorNr)
        { _nKreditorNr = nKreditorNr; }

        /// <summary>
        /// Clears validator errors and forgets the creditor, but leaves the text in the three
        /// fields as it is.
        /// </summary>
        public void Reset()
        {
            _IBAN_FieldValidator.ResetError();
            _BIC_FieldValidator.ResetError();

            _nKreditorNr = 0;

        }

        public void Validate()
        {
            _IBAN_FieldValidator.Validate(txtIBAN.Text);
            _BIC_FieldValidator.Validate(txtBIC.Text);
        }

        public void ResetValidation()
        {
            _IBAN_FieldValidator.ResetError();
            _BIC_FieldValidator.ResetError();
        }

        #region CONSTRUCTION

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public CtrlKreditorbankkontoAuswahl(IExternFibu externFibu, CMandantContext mandContext)
        {
            InitializeControl(externFibu, mandContext);
        }

        /// <summary>
        /// InitializeComponent has to run first, because the validators register txtIBAN and txtBIC
        /// and the handlers below attach to those editors.
        /// </summary>
        private void InitializeControl(IExternFibu externFibu, CMandantContext mandContext)
        {
            InitializeComponent();

            _externFibu = externFibu;
            _mandContext = mandContext;

            // Both validators use the same settings; the 255 matches the MaxLength the designer
            // gives the text boxes.
            _IBAN_FieldValidator = new CFieldValidator(255, null, true, false, true, true, false, null);
            _IBAN_FieldValidator.RegisterControl(txtIBAN, false, true);
            _IBAN_FieldValidator.ValidatedLeave += IBAN_FieldValidator_ValidatedLeave;
            _IBAN_FieldValidator.ValidatedKeyPressed += IBAN_FieldValidator_ValidatedKeyPressed;

            _BIC_FieldValidator = new CFieldValidator(255, null, true, false, true, true, false, null);
            _BIC_FieldValidator.RegisterControl(txtBIC, false, true);
            _BIC_FieldValidator.ValidatedLeave += BIC_FieldValidator_ValidatedLeave;
            _BIC_FieldValidator.ValidatedKeyPressed += BIC_FieldValidator_ValidatedKeyPressed;



            // Return moves focus from Name to IBAN and from IBAN to BIC, while Down opens the
            // lookup dialogs.
            this.txtName.KeyDown += new KeyEventHandler(txtName_KeyDown);

            this.txtIBAN.KeyDown += new KeyEventHandler(txtIBAN_KeyDown);
            this.txtBIC.KeyDown += new KeyEventHandler(txtBIC_KeyDown);


            this.txtIBAN.KeyPress += new KeyPressEventHandler(this.txtIBAN_KeyPress);

            this.txtIBAN.Leave += new System.EventHandler(this.txtIBAN_Leave);

            this.txtBIC.KeyPress += new KeyPressEventHandler(this.txtBIC_KeyPress);
            this.txtBIC.Leave += new System.EventHandler(this.txtBIC_Leave);


        }

        /// <summary>
        /// Selects the whole name text when focus enters the control, so typing replaces it.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            txtName.SelectAll();

            base.OnEnter(e);
        }


        #endregion

        #region HANDLING

        private void txtBIC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
                OnBtnBIC_Click();

        }

        private void txtName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                txtIBAN.Focus();

            else if (e.KeyCode == Keys.Down)
                OnBtnBrowse_Click();
        }

        private void txtIBAN_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                txtBIC.Focus();
        }

        // NUMBER ACTIONS

        #region Konto Nummer
        private void txtBIC_Leave(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Return is passed to the control's own OnKeyPress and skips the validator. Other keys go
        /// through the validator, and copying Handled back lets it reject a character.
        /// </summary>
        private void txtBIC_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            ValidatedKeyPressEventArgs args = new ValidatedKeyPressEventArgs(new ValidationResult(), txtBIC.Text, e.KeyChar, txtBIC.SelectionStart, txtBIC.SelectionLength);

            if (e.KeyChar == (char)Keys.Return)
                this.OnKeyPress(e);

            else
            {
                _BIC_FieldValidator.ValidateKeyPress(sender, args);
                e.Handled = args.Result.Handled;
            }
        }

        private void txtIBAN_Leave(object sender, System.EventArgs e)
        {
            _IBAN_FieldValidator.Validate(txtIBAN.Text);
        }

        private void txtIBAN_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            ValidatedKeyPressEventArgs args = new ValidatedKeyPressEventArgs(new ValidationResult(), txtIBAN.Text, e.KeyChar, txtIBAN.SelectionStart, txtIBAN.SelectionLength);


            _IBAN_FieldValidator.ValidateKeyPress(sender, args);
            e.Handled = args.Result.Handled;
        }

        private void txtIBAN_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Turns the codes from ValidateIBANSilent into warnings while typing; code 0 leaves the
        /// result untouched.
        /// </summary>
        private void IBAN_FieldValidator_ValidatedKeyPressed(object sender, ValidatedKeyPressEventArgs e)
        {
            int nResult = ValidateIBANSilent(e.NewText);

            switch (nResult)
            {
                case -1:
                    e.Result.Message = "Die eingegebene IBAN ist nicht gültig.";
                    e.Result.State = FieldState.WARNING;
                    break;

                case -2:
                    e.Result.Message = "Bei Auslandsüberweisungen ist die Eingabe der BIC erforderlich.";
                    e.Result.State = FieldState.WARNING;
                    break;

                default:
                    break;
            }

        }


        /// <summary>
        /// Applies the same code-to-warning mapping as the key-press handler, but on the text as
        /// validated when leaving the field.
        /// </summary>
        private void IBAN_FieldValidator_ValidatedLeave(object sender, ValidatedEventArgs e)
        {
            int nResult = ValidateIBANSilent(e.ValidatedText);

            switch (nResult)
            {
                case -1:
                    e.Result.Message = "Die eingegebene IBAN ist nicht gültig.";
                    e.Result.State = FieldState.WARNING;
                    break;

                case -2:
                    e.Result.Message = "Bei Auslandsüberweisungen ist die Eingabe der BIC erforderlich.";
                    e.Result.State = FieldState.WARNING;
                    break;

                default:
                    break;
            }

        }


        /// <summary>
        /// Returns 0 for blank text. It returns -1 when CHelpers.bISIBAN rejects the text, and -2
        /// when the first two letters, upper-cased, are not DE and the BIC field is blank. For
        /// example, an IBAN starting "AT" gives -2 while the BIC is empty and 0 once any BIC is
        /// typed.
        /// </summary>
        private int ValidateIBANSilent(string sText)
        {

            if (!String.IsNullOrWhiteSpace(sText))
            {
                if (!CHelpers.bISIBAN(sText.Clone().ToString()))
                {
                    return -1;
                }
                else
                {
                    string sCode = sText.Substring(0, 2).ToUpper();

                    if (!sCode.Equals("DE"))
                    {
                        // Reads the BIC box live, so the result depends on the BIC field's current
                        // state. This is why the BIC handlers re-run the IBAN validation.
                        if (String.IsNullOrWhiteSpace(txtBIC.Text))
                            return -2;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// When the text after this key press is blank, the handler marks the key handled and
        /// writes the text itself. CheckBIC then lets the foreign-IBAN warning appear as soon as
        /// the BIC is cleared.
        /// </summary>
        private void BIC_FieldValidator_ValidatedKeyPressed(object sender, ValidatedKeyPressEventArgs e)
        {

            if (String.IsNullOrWhiteSpace(e.NewText))
            {
                e.Result.Handled = true;
                txtBIC.Text = e.NewText;
            }

            CheckBIC(e.NewText);
        }


        private void BIC_FieldValidator_ValidatedLeave(object sender, ValidatedEventArgs e)
        {
            CheckBIC(txtBIC.Text);
        }

        /// <summary>
        /// Re-runs the IBAN validation only when the BIC is blank; a non-empty BIC does not trigger
        /// the IBAN check here.
        /// </summary>
        private void CheckBIC(string sBICText)
        {
            if (String.IsNullOrWhiteSpace(sBICText))
            {
                _IBAN_FieldValidator.Validate(txtIBAN.Text);
            }
        }
        #endregion


        /// <summary>
        /// Returns focus to the name field after the dialog closes.
        /// </summary>
        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            OnBtnBrowse_Click();
            txtName.Focus();
        }


        /// <summary>
        /// Loads the creditor's stored accounts, shows them in DlgBankkontoInfos and, on OK with a
        /// selection, fills the name, BIC and IBAN.
        /// </summary>
        private void OnBtnBrowse_Click()
        {
            string sKreditor = string.Empty;

            if (_nKreditorNr == 0)
            {
                MessageBox.Show("Bitte wählen Sie vorher ein Konto.", "Konto", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Cleared before reloading so accounts of a previously chosen creditor do not remain
            // in the list.
            _bankkontoInfo.Clear();

            if (_nKreditorNr != 0)
            {
                CPersonenkonto aKreditor = _externFibu.Konten.GetPersonenkonto(_nKreditorNr, CAbgleich.KontoTyp.Kreditor);
                if (aKreditor != null)
                {
                    sKreditor = aKreditor.Bezeichung;
                    // An account is offered if BLZ or account number is non-blank, or if the IBAN
                    // is non-blank. For example, with BLZ and account number blank but an IBAN
                    // present, it is added; with all three blank, it is skipped.
                    if ((!(string.IsNullOrWhiteSpace(aKreditor.BLZ) && string.IsNullOrWhiteSpace(aKreditor.BANKKONTO))) ||
                      (!string.IsNullOrWhiteSpace(aKreditor.IBAN)))
                    {
                        _bankkontoInfo.Add(new CBankAccountInfo() { Bankkonto = aKreditor.BANKKONTO, BIC = aKreditor.BIC1, BLZ = aKreditor.BLZ, IBAN = aKreditor.IBAN, Name = "Konto 1" });
                    }

                    if ((!(string.IsNullOrWhiteSpace(aKreditor.BLZ2) && string.IsNullOrWhiteSpace(aKreditor.BANKKONTO2))) ||
                      (!string.IsNullOrWhiteSpace(aKreditor.IBAN2)))
                    {
                        _bankkontoInfo.Add(new CBankAccountInfo() { Bankkonto = aKreditor.BANKKONTO2, BIC = aKreditor.BIC2, BLZ = aKreditor.BLZ2, IBAN = aKreditor.IBAN2, Name = "Konto 2" });
                    }


                }
            }

            // If the creditor is not found or has no accounts, the dialog gets an empty array and
            // the title shows an empty name.
            DlgBankkontoInfos bki = new DlgBankkontoInfos(_bankkontoInfo.ToArray(), DlgBankkontoInfos.ViewBase.KREDITOR);
            bki.Text = "Konten für '" + sKreditor + "'";
            if (bki.ShowDialog(this) == DialogResult.OK)
            {
                if (bki.SelectedBankAccount != null)
                {
                    Console.WriteLine("Bankkonto : {0}", bki.SelectedBankAccount.Bankkonto);
                    // The name field gets the creditor's designation, not the account's name. The
                    // BIC is set before validating, so the IBAN check sees the new BIC.
                    txtName.Text = sKreditor;
                    txtBIC.Text = bki.SelectedBankAccount.BIC;
                    txtIBAN.Text = bki.SelectedBankAccount.IBAN;
                    _IBAN_FieldValidator.Validate(txtIBAN.Text);
                    _BIC_FieldValidator.Validate(txtBIC.Text);
                }
            }
        }

        private void btnBIC_Click(object sender, EventArgs e)
        {
            OnBtnBIC_Click();
            txtBIC.Focus();
        }

        /// <summary>
        /// The lookup reads blz.txt from the mandant's sync directory and copies back only the BIC.
        /// The IBAN is then re-validated because a BIC that was filled in can clear the
        /// foreign-IBAN warning.
        /// </summary>
        private void OnBtnBIC_Click()
        {
            BlzIban dlg = new BlzIban(new System.IO.FileInfo(System.IO.Path.Combine(_mandContext.Data.SystemContext.Data.DirectoryContext.DEF_SYNC, "blz.txt")));
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtBIC.Text = dlg.BIC;
                _IBAN_FieldValidator.Validate(txtIBAN.Text);
            }
        }


        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-created components only on an explicit Dispose, not from the
            // finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpName = new System.Windows.Forms.GroupBox();
            this.btnBIC = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblBIC = new System.Windows.Forms.Label();
            this.txtBIC = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblIBAN = new System.Windows.Forms.Label();
            this.txtIBAN = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.grpName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBIC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIBAN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            this.SuspendLayout();
            // 
            // grpName
            // 
            this.grpName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpName.Controls.Add(this.btnBIC);
            this.grpName.Controls.Add(this.btnBrowse);
            this.grpName.Controls.Add(this.lblBIC);
            this.grpName.Controls.Add(this.txtBIC);
            this.grpName.Controls.Add(this.lblIBAN);
            this.grpName.Controls.Add(this.txtIBAN);
            this.grpName.Controls.Add(this.lblName);
            this.grpName.Controls.Add(this.txtName);
            this.grpName.Location = new System.Drawing.Point(0, 0);
            this.grpName.Name = "grpName";
            this.grpName.Size = new System.Drawing.Size(232, 136);
            this.grpName.TabIndex = 0;
            this.grpName.TabStop = false;
            this.grpName.Text = "Feldname";
            // 
            // btnBIC
            // 
            this.btnBIC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBIC.Location = new System.Drawing.Point(206, 107);
            this.btnBIC.Name = "btnBIC";
            this.btnBIC.Size = new System.Drawing.Size(24, 21);
            this.btnBIC.TabIndex = 17;
            this.btnBIC.TabStop = false;
            this.btnBIC.Text = "...";
            this.btnBIC.UseVisualStyleBackColor = true;
            this.btnBIC.Click += new System.EventHandler(this.btnBIC_Click);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.Location = new System.Drawing.Point(206, 34);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(24, 21);
            this.btnBrowse.TabIndex = 16;
            this.btnBrowse.TabStop = false;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblBIC
            // 
            this.lblBIC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBIC.Location = new System.Drawing.Point(1, 94);
            this.lblBIC.Name = "lblBIC";
            this.lblBIC.Size = new System.Drawing.Size(199, 13);
            this.lblBIC.TabIndex = 15;
            this.lblBIC.Text = "label1";
            // 
            // txtBIC
            // 
            this.txtBIC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBIC.AutoSize = false;
            this.txtBIC.Location = new System.Drawing.Point(4, 107);
            this.txtBIC.MaxLength = 255;
            this.txtBIC.MinimumSize = new System.Drawing.Size(200, 20);
            this.txtBIC.Name = "txtBIC";
            this.txtBIC.Size = new System.Drawing.Size(201, 20);
            this.txtBIC.TabIndex = 14;
            this.txtBIC.Tag = "ZE_BIC";
            // 
            // lblIBAN
            // 
            this.lblIBAN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblIBAN.Location = new System.Drawing.Point(1, 57);
            this.lblIBAN.Name = "lblIBAN";
            this.lblIBAN.Size = new System.Drawing.Size(199, 13);
            this.lblIBAN.TabIndex = 13;
            this.lblIBAN.Text = "label1";
            // 
            // txtIBAN
            // 
            this.txtIBAN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIBAN.AutoSize = false;
            this.txtIBAN.Location = new System.Drawing.Point(4, 71);
            this.txtIBAN.MaxLength = 255;
            this.txtIBAN.MinimumSize = new System.Drawing.Size(200, 20);
            this.txtIBAN.Name = "txtIBAN";
            this.txtIBAN.Size = new System.Drawing.Size(201, 20);
            this.txtIBAN.TabIndex = 12;
            this.txtIBAN.Tag = "ZE_IBAN";
            // 
            // lblName
            // 
            this.lblName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblName.Location = new System.Drawing.Point(1, 18);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(199, 13);
            this.lblName.TabIndex = 10;
            this.lblName.Text = "label1";
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.AutoSize = false;
            this.txtName.Location = new System.Drawing.Point(4, 35);
            this.txtName.MaxLength = 255;
            this.txtName.MinimumSize = new System.Drawing.Size(200, 20);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(201, 20);
            this.txtName.TabIndex = 11;
            this.txtName.Tag = "ZE_NAME";
            // 
            // CtrlKreditorbankkontoAuswahl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpName);
            this.MaximumSize = new System.Drawing.Size(235, 139);
            this.MinimumSize = new System.Drawing.Size(235, 139);
            this.Name = "CtrlKreditorbankkontoAuswahl";
            this.Size = new System.Drawing.Size(235, 139);
            this.grpName.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtBIC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIBAN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
