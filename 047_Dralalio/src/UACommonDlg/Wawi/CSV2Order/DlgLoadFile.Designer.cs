namespace Dralalio.UACommonDlg.Wawi.CSV2Order
{
    partial class DlgLoadFile
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgLoadFile));
            this.cbbSelectMand = new System.Windows.Forms.ComboBox();
            this.btnSearchMand = new System.Windows.Forms.Button();
            this.ulMand = new Infragistics.Win.Misc.UltraLabel();
            this.ulPath = new Infragistics.Win.Misc.UltraLabel();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.btnPath = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.cmbProfile = new System.Windows.Forms.ComboBox();
            this.cSV2OrderProfileInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ulProfile = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.cSV2OrderProfileInfoBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // cbbSelectMand
            // 
            this.cbbSelectMand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbSelectMand.FormattingEnabled = true;
            this.cbbSelectMand.Location = new System.Drawing.Point(14, 28);
            this.cbbSelectMand.Name = "cbbSelectMand";
            this.cbbSelectMand.Size = new System.Drawing.Size(156, 21);
            this.cbbSelectMand.TabIndex = 1;
            this.cbbSelectMand.SelectedIndexChanged += new System.EventHandler(this.cbbSelectMand_SelectedIndexChanged);
            // 
            // btnSearchMand
            // 
            this.btnSearchMand.Image = ((System.Drawing.Image)(resources.GetObject("btnSearchMand.Image")));
            this.btnSearchMand.Location = new System.Drawing.Point(172, 28);
            this.btnSearchMand.Name = "btnSearchMand";
            this.btnSearchMand.Size = new System.Drawing.Size(24, 21);
            this.btnSearchMand.TabIndex = 2;
            this.btnSearchMand.UseVisualStyleBackColor = true;
            this.btnSearchMand.Click += new System.EventHandler(this.btnSearchMand_Click);
            // 
            // ulMand
            // 
            this.ulMand.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ulMand.Location = new System.Drawing.Point(12, 12);
            this.ulMand.Name = "ulMand";
            this.ulMand.Size = new System.Drawing.Size(121, 20);
            this.ulMand.TabIndex = 0;
            this.ulMand.Text = "Mandant:";
            // 
            // ulPath
            // 
            this.ulPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ulPath.Location = new System.Drawing.Point(12, 104);
            this.ulPath.Name = "ulPath";
            this.ulPath.Size = new System.Drawing.Size(121, 16);
            this.ulPath.TabIndex = 5;
            this.ulPath.Text = "Dateipfad:";
            // 
            // txtPath
            // 
            this.txtPath.Enabled = false;
            this.txtPath.Location = new System.Drawing.Point(14, 120);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(156, 20);
            this.txtPath.TabIndex = 6;
            this.txtPath.TextChanged += new System.EventHandler(this.txtPath_TextChanged);
            // 
            // btnPath
            // 
            this.btnPath.Enabled = false;
            this.btnPath.Image = ((System.Drawing.Image)(resources.GetObject("btnPath.Image")));
            this.btnPath.Location = new System.Drawing.Point(172, 119);
            this.btnPath.Name = "btnPath";
            this.btnPath.Size = new System.Drawing.Size(24, 21);
            this.btnPath.TabIndex = 7;
            this.btnPath.UseVisualStyleBackColor = true;
            this.btnPath.Click += new System.EventHandler(this.btnPath_Click);
            // 
            // btnStart
            // 
            this.btnStart.Enabled = false;
            this.btnStart.Location = new System.Drawing.Point(14, 151);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 23);
            this.btnStart.TabIndex = 8;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Location = new System.Drawing.Point(121, 151);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(75, 23);
            this.btnAbbrechen.TabIndex = 9;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // cmbProfile
            // 
            this.cmbProfile.DataSource = this.cSV2OrderProfileInfoBindingSource;
            this.cmbProfile.DisplayMember = "PROFILENAME";
            this.cmbProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProfile.FormattingEnabled = true;
            this.cmbProfile.Location = new System.Drawing.Point(14, 73);
            this.cmbProfile.Name = "cmbProfile";
            this.cmbProfile.Size = new System.Drawing.Size(182, 21);
            this.cmbProfile.TabIndex = 4;
            this.cmbProfile.SelectedIndexChanged += new System.EventHandler(this.cmbProfile_SelectedIndexChanged);
            // 
            // cSV2OrderProfileInfoBindingSource
            // 
            this.cSV2OrderProfileInfoBindingSource.DataSource = typeof(UAManagement.Wawi.CSV2OrderProfileInfo);
            // 
            // ulProfile
            // 
            this.ulProfile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ulProfile.Location = new System.Drawing.Point(14, 57);
            this.ulProfile.Name = "ulProfile";
            this.ulProfile.Size = new System.Drawing.Size(121, 20);
            this.ulProfile.TabIndex = 3;
            this.ulProfile.Text = "CSV-Profil:";
            // 
            // DlgLoadFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(213, 190);
            this.Controls.Add(this.cmbProfile);
            this.Controls.Add(this.btnAbbrechen);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnPath);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.ulPath);
            this.Controls.Add(this.cbbSelectMand);
            this.Controls.Add(this.btnSearchMand);
            this.Controls.Add(this.ulMand);
            this.Controls.Add(this.ulProfile);
            this.Name = "DlgLoadFile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DlgLoadFile";
            ((System.ComponentModel.ISupportInitialize)(this.cSV2OrderProfileInfoBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ComboBox cbbSelectMand;
        private System.Windows.Forms.Button btnSearchMand;
        private Infragistics.Win.Misc.UltraLabel ulMand;
        private Infragistics.Win.Misc.UltraLabel ulPath;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Button btnPath;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnAbbrechen;
        private System.Windows.Forms.ComboBox cmbProfile;
        private Infragistics.Win.Misc.UltraLabel ulProfile;
        private System.Windows.Forms.BindingSource cSV2OrderProfileInfoBindingSource;
    }
}
