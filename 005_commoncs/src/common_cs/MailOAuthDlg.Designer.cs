namespace common_cs {
    partial class MailOAuthDlg {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            txtAppID = new System.Windows.Forms.TextBox();
            txtTenantID = new System.Windows.Forms.TextBox();
            label3 = new System.Windows.Forms.Label();
            txtRedirectUri = new System.Windows.Forms.TextBox();
            label4 = new System.Windows.Forms.Label();
            txtMailScope = new System.Windows.Forms.TextBox();
            btnSave = new System.Windows.Forms.Button();
            button1 = new System.Windows.Forms.Button();
            btnImapDefault = new System.Windows.Forms.Button();
            btnPopDefault = new System.Windows.Forms.Button();
            btnDefaultRedirect = new System.Windows.Forms.Button();
            btnSmtpDefault = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(14, 20);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(83, 13);
            label1.TabIndex = 0;
            label1.Text = "Anwendungs-ID";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(14, 59);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(75, 13);
            label2.TabIndex = 1;
            label2.Text = "Mandanten-ID";
            // 
            // txtAppID
            // 
            txtAppID.Location = new System.Drawing.Point(17, 36);
            txtAppID.Name = "txtAppID";
            txtAppID.Size = new System.Drawing.Size(388, 20);
            txtAppID.TabIndex = 2;
            // 
            // txtTenantID
            // 
            txtTenantID.Location = new System.Drawing.Point(17, 75);
            txtTenantID.Name = "txtTenantID";
            txtTenantID.Size = new System.Drawing.Size(388, 20);
            txtTenantID.TabIndex = 3;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(14, 111);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(83, 13);
            label3.TabIndex = 4;
            label3.Text = "Login Umleitung";
            // 
            // txtRedirectUri
            // 
            txtRedirectUri.Location = new System.Drawing.Point(17, 127);
            txtRedirectUri.Name = "txtRedirectUri";
            txtRedirectUri.Size = new System.Drawing.Size(388, 20);
            txtRedirectUri.TabIndex = 5;
            txtRedirectUri.Text = "https://login.microsoftonline.com/common/oauth2/nativeclient";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(14, 184);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(60, 13);
            label4.TabIndex = 6;
            label4.Text = "Mail Scope";
            // 
            // txtMailScope
            // 
            txtMailScope.Location = new System.Drawing.Point(17, 200);
            txtMailScope.Name = "txtMailScope";
            txtMailScope.Size = new System.Drawing.Size(388, 20);
            txtMailScope.TabIndex = 7;
            txtMailScope.Text = "https://outlook.office.com/IMAP.AccessAsUser.All";
            // 
            // btnSave
            // 
            btnSave.Location = new System.Drawing.Point(105, 272);
            btnSave.Name = "btnSave";
            btnSave.Size = new System.Drawing.Size(98, 23);
            btnSave.TabIndex = 8;
            btnSave.Text = "Authentifizieren";
            btnSave.UseVisualStyleBackColor = true;
            btnSave.Click += btnSave_Click;
            // 
            // button1
            // 
            button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            button1.Location = new System.Drawing.Point(246, 272);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(75, 23);
            button1.TabIndex = 9;
            button1.Text = "Abbruch";
            button1.UseVisualStyleBackColor = true;
            // 
            // btnImapDefault
            // 
            btnImapDefault.Location = new System.Drawing.Point(17, 226);
            btnImapDefault.Name = "btnImapDefault";
            btnImapDefault.Size = new System.Drawing.Size(129, 23);
            btnImapDefault.TabIndex = 10;
            btnImapDefault.Text = "Standard IMAP-Scope";
            btnImapDefault.UseVisualStyleBackColor = true;
            btnImapDefault.Click += btnImapDefault_Click;
            // 
            // btnPopDefault
            // 
            btnPopDefault.Location = new System.Drawing.Point(152, 226);
            btnPopDefault.Name = "btnPopDefault";
            btnPopDefault.Size = new System.Drawing.Size(129, 23);
            btnPopDefault.TabIndex = 11;
            btnPopDefault.Text = "Standard POP-Scope";
            btnPopDefault.UseVisualStyleBackColor = true;
            btnPopDefault.Click += btnPopDefault_Click;
            // 
            // btnDefaultRedirect
            // 
            btnDefaultRedirect.Location = new System.Drawing.Point(17, 153);
            btnDefaultRedirect.Name = "btnDefaultRedirect";
            btnDefaultRedirect.Size = new System.Drawing.Size(129, 23);
            btnDefaultRedirect.TabIndex = 12;
            btnDefaultRedirect.Text = "Standard Umleitung";
            btnDefaultRedirect.UseVisualStyleBackColor = true;
            btnDefaultRedirect.Click += btnDefaultRedirect_Click;
            // 
            // btnSmtpDefault
            // 
            btnSmtpDefault.Location = new System.Drawing.Point(17, 226);
            btnSmtpDefault.Name = "btnSmtpDefault";
            btnSmtpDefault.Size = new System.Drawing.Size(129, 23);
            btnSmtpDefault.TabIndex = 13;
            btnSmtpDefault.Text = "Standard SMTP-Scope";
            btnSmtpDefault.UseVisualStyleBackColor = true;
            btnSmtpDefault.Click += btnSmtpDefault_Click;
            // 
            // MailOAuthDlg
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(421, 305);
            Controls.Add(btnDefaultRedirect);
            Controls.Add(btnPopDefault);
            Controls.Add(btnImapDefault);
            Controls.Add(button1);
            Controls.Add(btnSave);
            Controls.Add(txtMailScope);
            Controls.Add(label4);
            Controls.Add(txtRedirectUri);
            Controls.Add(label3);
            Controls.Add(txtTenantID);
            Controls.Add(txtAppID);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(btnSmtpDefault);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MailOAuthDlg";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "OAuth2 mit Exchange konfigurieren";
            Load += MailOAuthDlg_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtAppID;
        private System.Windows.Forms.TextBox txtTenantID;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtRedirectUri;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtMailScope;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnImapDefault;
        private System.Windows.Forms.Button btnPopDefault;
        private System.Windows.Forms.Button btnDefaultRedirect;
        private System.Windows.Forms.Button btnSmtpDefault;
    }
}
