namespace common_cs
{
    partial class StartDlg2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartDlg2));
            this.comboBoxUser = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxPwd = new System.Windows.Forms.TextBox();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.StartDlg_Fill_Panel = new System.Windows.Forms.Panel();
            this.btnHelp = new System.Windows.Forms.Button();
            this.ultraButton2 = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.lblMAndant = new System.Windows.Forms.Label();
            this.cmbMandanten = new System.Windows.Forms.ComboBox();
            this.btnMandAuswahl = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.StartDlg_Fill_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxUser
            // 
            this.comboBoxUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUser.FormattingEnabled = true;
            this.comboBoxUser.Location = new System.Drawing.Point(15, 31);
            this.comboBoxUser.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboBoxUser.Name = "comboBoxUser";
            this.comboBoxUser.Size = new System.Drawing.Size(257, 21);
            this.comboBoxUser.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(14, 12);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Benutzer:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(14, 63);
            this.label2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Passwort:";
            // 
            // textBoxPwd
            // 
            this.textBoxPwd.Location = new System.Drawing.Point(16, 83);
            this.textBoxPwd.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxPwd.MaxLength = 64;
            this.textBoxPwd.Name = "textBoxPwd";
            this.textBoxPwd.Size = new System.Drawing.Size(219, 20);
            this.textBoxPwd.TabIndex = 5;
            this.textBoxPwd.UseSystemPasswordChar = true;
            this.textBoxPwd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxPwd_KeyDown);
            // 
            // pictureBox
            // 
            this.pictureBox.Location = new System.Drawing.Point(239, 71);
            this.pictureBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(32, 32);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox.TabIndex = 6;
            this.pictureBox.TabStop = false;
            // 
            // StartDlg_Fill_Panel
            // 
            this.StartDlg_Fill_Panel.BackColor = System.Drawing.SystemColors.Control;
            this.StartDlg_Fill_Panel.Controls.Add(this.btnHelp);
            this.StartDlg_Fill_Panel.Controls.Add(this.ultraButton2);
            this.StartDlg_Fill_Panel.Controls.Add(this.btnOk);
            this.StartDlg_Fill_Panel.Controls.Add(this.pictureBox);
            this.StartDlg_Fill_Panel.Controls.Add(this.textBoxPwd);
            this.StartDlg_Fill_Panel.Controls.Add(this.label2);
            this.StartDlg_Fill_Panel.Controls.Add(this.label1);
            this.StartDlg_Fill_Panel.Controls.Add(this.comboBoxUser);
            this.StartDlg_Fill_Panel.Controls.Add(this.textBoxUserName);
            this.StartDlg_Fill_Panel.Controls.Add(this.lblMAndant);
            this.StartDlg_Fill_Panel.Controls.Add(this.cmbMandanten);
            this.StartDlg_Fill_Panel.Controls.Add(this.btnMandAuswahl);
            this.StartDlg_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.StartDlg_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StartDlg_Fill_Panel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.StartDlg_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.StartDlg_Fill_Panel.Name = "StartDlg_Fill_Panel";
            this.StartDlg_Fill_Panel.Size = new System.Drawing.Size(284, 178);
            this.StartDlg_Fill_Panel.TabIndex = 0;
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnHelp.Location = new System.Drawing.Point(193, 137);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(78, 28);
            this.btnHelp.TabIndex = 10;
            this.btnHelp.Text = "Hilfe";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // ultraButton2
            // 
            this.ultraButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ultraButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ultraButton2.Location = new System.Drawing.Point(106, 137);
            this.ultraButton2.Name = "ultraButton2";
            this.ultraButton2.Size = new System.Drawing.Size(78, 28);
            this.ultraButton2.TabIndex = 9;
            this.ultraButton2.Text = "Abbrechen";
            this.ultraButton2.Click += new System.EventHandler(this.ultraButton2_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(17, 137);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(78, 28);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Location = new System.Drawing.Point(16, 32);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(223, 20);
            this.textBoxUserName.TabIndex = 14;
            this.textBoxUserName.Visible = false;
            // 
            // lblMAndant
            // 
            this.lblMAndant.AutoSize = true;
            this.lblMAndant.Location = new System.Drawing.Point(12, 115);
            this.lblMAndant.Name = "lblMAndant";
            this.lblMAndant.Size = new System.Drawing.Size(52, 13);
            this.lblMAndant.TabIndex = 12;
            this.lblMAndant.Text = "Mandant:";
            this.lblMAndant.Visible = false;
            // 
            // cmbMandanten
            // 
            this.cmbMandanten.FormattingEnabled = true;
            this.cmbMandanten.Location = new System.Drawing.Point(15, 110);
            this.cmbMandanten.Name = "cmbMandanten";
            this.cmbMandanten.Size = new System.Drawing.Size(219, 21);
            this.cmbMandanten.TabIndex = 11;
            this.cmbMandanten.Visible = false;
            // 
            // btnMandAuswahl
            // 
            this.btnMandAuswahl.Image = ((System.Drawing.Image)(resources.GetObject("btnMandAuswahl.Image")));
            this.btnMandAuswahl.Location = new System.Drawing.Point(240, 110);
            this.btnMandAuswahl.Name = "btnMandAuswahl";
            this.btnMandAuswahl.Size = new System.Drawing.Size(31, 23);
            this.btnMandAuswahl.TabIndex = 13;
            this.btnMandAuswahl.UseVisualStyleBackColor = true;
            this.btnMandAuswahl.Visible = false;
            this.btnMandAuswahl.Click += new System.EventHandler(this.btnMandAuswahl_Click);
            // 
            // StartDlg2
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.ultraButton2;
            this.ClientSize = new System.Drawing.Size(284, 178);
            this.Controls.Add(this.StartDlg_Fill_Panel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StartDlg2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Benutzer wählen";
            this.Load += new System.EventHandler(this.StartDlg2_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.StartDlg_Fill_Panel.ResumeLayout(false);
            this.StartDlg_Fill_Panel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox comboBoxUser;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxPwd;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Panel StartDlg_Fill_Panel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button ultraButton2;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnMandAuswahl;
        private System.Windows.Forms.Label lblMAndant;
        private System.Windows.Forms.ComboBox cmbMandanten;
        private System.Windows.Forms.TextBox textBoxUserName;
    }
}
