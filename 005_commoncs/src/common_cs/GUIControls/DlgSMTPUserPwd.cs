/*
 * Modal dialog that asks for an SMTP username and password, prefilled with the values passed to
 * the constructor. After the dialog closes, callers read Username and Pwd, which come straight
 * from the two editors. OK keeps the dialog open while either field is blank. It sets IsDirty when
 * either value differs from what was passed in.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace common_cs.GUIControls
{
    public class DlgSMTPUserPwd : Form
    {
        /// <summary>
        /// Hold the constructor arguments so the OK handler can tell whether anything was changed.
        /// </summary>
        private string _sInitial_SMTPUsername = "";
        private string _sInitial_SMTPPwd = "";
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Only ever set to true, in the OK handler; nothing here resets it.
        /// </summary>
        public bool IsDirty;
        private UltraTextEditor utePassword;
        private UltraLabel ultraLabel7;
        private UltraLabel ultraLabel6;
        private UltraTextEditor uteUsername;
        private Button btnOK;
        private Button btnCancel;

        public string Username
        { 
            get {  return uteUsername.Text; } 
        }
        public string Pwd
        { 
            get {  return utePassword.Text; } 
        }

        public DlgSMTPUserPwd(string sSMTPUsername, string sSMTPPwd)
        {
            InitializeComponent();
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            _sInitial_SMTPUsername = sSMTPUsername;
            _sInitial_SMTPPwd = sSMTPPwd;
            
            uteUsername.Text = sSMTPUsername;
            utePassword.Text = sSMTPPwd;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if(string.IsNullOrWhiteSpace(uteUsername.Text) || string.IsNullOrWhiteSpace(utePassword.Text))
            {
                System.Windows.Forms.MessageBox.Show("Bitte vervollständigen Sie Ihre Eingaben.","Eingaben",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                // btnOK has DialogResult OK and would close the form; setting None keeps it open.
                // The change check below still runs, so IsDirty can be set even then.
                this.DialogResult = DialogResult.None;
            }

            // Plain string comparison against the constructor arguments, so any edit, including
            // case or whitespace, counts as a change.
            if(_sInitial_SMTPUsername != uteUsername.Text || _sInitial_SMTPPwd != utePassword.Text)
            {
                this.IsDirty = true;
            }
        }
        
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
			this.utePassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
			this.uteUsername = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.utePassword)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uteUsername)).BeginInit();
			this.SuspendLayout();
			// 
			// utePassword
			// 
			this.utePassword.Location = new System.Drawing.Point(107, 47);
			this.utePassword.Name = "utePassword";
			this.utePassword.PasswordChar = '*';
			this.utePassword.Size = new System.Drawing.Size(214, 21);
			this.utePassword.TabIndex = 15;
			// 
			// ultraLabel7
			// 
			this.ultraLabel7.Location = new System.Drawing.Point(12, 50);
			this.ultraLabel7.Name = "ultraLabel7";
			this.ultraLabel7.Size = new System.Drawing.Size(100, 18);
			this.ultraLabel7.TabIndex = 14;
			this.ultraLabel7.Text = "Passwort :";
			// 
			// ultraLabel6
			// 
			this.ultraLabel6.Location = new System.Drawing.Point(12, 23);
			this.ultraLabel6.Name = "ultraLabel6";
			this.ultraLabel6.Size = new System.Drawing.Size(86, 18);
			this.ultraLabel6.TabIndex = 13;
			this.ultraLabel6.Text = "Benutzername :";
			// 
			// uteUsername
			// 
			this.uteUsername.Location = new System.Drawing.Point(107, 19);
			this.uteUsername.Name = "uteUsername";
			this.uteUsername.Size = new System.Drawing.Size(214, 21);
			this.uteUsername.TabIndex = 12;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(95, 101);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 18;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(192, 101);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 19;
			this.btnCancel.Text = "Abbrechen";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// DlgSMTPUserPwd
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(356, 145);
			this.Controls.Add(this.utePassword);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.ultraLabel7);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.ultraLabel6);
			this.Controls.Add(this.uteUsername);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgSMTPUserPwd";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Anmeldeinformationen";
			((System.ComponentModel.ISupportInitialize)(this.utePassword)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uteUsername)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion
    }
}
