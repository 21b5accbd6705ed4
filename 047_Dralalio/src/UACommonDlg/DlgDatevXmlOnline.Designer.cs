namespace Dralalio.UACommonDlg
{
    partial class DlgDatevXmlOnline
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDatevXmlOnline));
            this.btnApply = new Infragistics.Win.Misc.UltraButton();
            this.ubtnCancel = new Infragistics.Win.Misc.UltraButton();
            this.grpKRExport = new System.Windows.Forms.GroupBox();
            this.uteExportPath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnExportDirSelect = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.gbUOXMLVersion = new System.Windows.Forms.GroupBox();
            this.ubtnDTVUnternehmenOnlinePath = new Infragistics.Win.Misc.UltraButton();
            this.rbV6 = new System.Windows.Forms.RadioButton();
            this.rbV5 = new System.Windows.Forms.RadioButton();
            this.rbV4 = new System.Windows.Forms.RadioButton();
            this.grpKRExport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteExportPath)).BeginInit();
            this.gbUOXMLVersion.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.Location = new System.Drawing.Point(81, 330);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(86, 23);
            this.btnApply.TabIndex = 25;
            this.btnApply.Text = "Übernehmen";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // ubtnCancel
            // 
            this.ubtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ubtnCancel.Location = new System.Drawing.Point(173, 330);
            this.ubtnCancel.Name = "ubtnCancel";
            this.ubtnCancel.Size = new System.Drawing.Size(86, 23);
            this.ubtnCancel.TabIndex = 24;
            this.ubtnCancel.Text = "Abbrechen";
            // 
            // grpKRExport
            // 
            this.grpKRExport.Controls.Add(this.uteExportPath);
            this.grpKRExport.Controls.Add(this.btnExportDirSelect);
            this.grpKRExport.Location = new System.Drawing.Point(20, 147);
            this.grpKRExport.Name = "grpKRExport";
            this.grpKRExport.Size = new System.Drawing.Size(299, 59);
            this.grpKRExport.TabIndex = 26;
            this.grpKRExport.TabStop = false;
            this.grpKRExport.Text = "Basis-Exportverzeichnis für UniWeb";
            // 
            // uteExportPath
            // 
            this.uteExportPath.Location = new System.Drawing.Point(11, 24);
            this.uteExportPath.Name = "uteExportPath";
            this.uteExportPath.ShowOverflowIndicator = true;
            this.uteExportPath.Size = new System.Drawing.Size(251, 21);
            this.uteExportPath.TabIndex = 19;
            // 
            // btnExportDirSelect
            // 
            this.btnExportDirSelect.Location = new System.Drawing.Point(264, 23);
            this.btnExportDirSelect.Name = "btnExportDirSelect";
            this.btnExportDirSelect.Size = new System.Drawing.Size(25, 23);
            this.btnExportDirSelect.TabIndex = 18;
            this.btnExportDirSelect.Text = "...";
            this.btnExportDirSelect.UseVisualStyleBackColor = true;
            this.btnExportDirSelect.Click += new System.EventHandler(this.btnExportDirSelect_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(17, 221);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(307, 91);
            this.label1.TabIndex = 27;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // gbUOXMLVersion
            // 
            this.gbUOXMLVersion.Controls.Add(this.ubtnDTVUnternehmenOnlinePath);
            this.gbUOXMLVersion.Controls.Add(this.rbV6);
            this.gbUOXMLVersion.Controls.Add(this.rbV5);
            this.gbUOXMLVersion.Controls.Add(this.rbV4);
            this.gbUOXMLVersion.Location = new System.Drawing.Point(20, 12);
            this.gbUOXMLVersion.Name = "gbUOXMLVersion";
            this.gbUOXMLVersion.Size = new System.Drawing.Size(299, 129);
            this.gbUOXMLVersion.TabIndex = 28;
            this.gbUOXMLVersion.TabStop = false;
            this.gbUOXMLVersion.Text = "DATEV Unternehmen online Schnittstelle";
            // 
            // ubtnDTVUnternehmenOnlinePath
            // 
            this.ubtnDTVUnternehmenOnlinePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnDTVUnternehmenOnlinePath.DialogResult = System.Windows.Forms.DialogResult.None;
            this.ubtnDTVUnternehmenOnlinePath.Location = new System.Drawing.Point(11, 100);
            this.ubtnDTVUnternehmenOnlinePath.Name = "ubtnDTVUnternehmenOnlinePath";
            this.ubtnDTVUnternehmenOnlinePath.Size = new System.Drawing.Size(278, 23);
            this.ubtnDTVUnternehmenOnlinePath.TabIndex = 29;
            this.ubtnDTVUnternehmenOnlinePath.Text = "DATEV Unternehmen online Exportpfad";
            this.ubtnDTVUnternehmenOnlinePath.Click += new System.EventHandler(this.ubtnDTVUnternehmenOnlinePath_Click);
            // 
            // rbV6
            // 
            this.rbV6.AutoSize = true;
            this.rbV6.Location = new System.Drawing.Point(11, 71);
            this.rbV6.Name = "rbV6";
            this.rbV6.Size = new System.Drawing.Size(168, 17);
            this.rbV6.TabIndex = 2;
            this.rbV6.TabStop = true;
            this.rbV6.Text = "Version 6.0 (Stand März 2023)";
            this.rbV6.UseVisualStyleBackColor = true;
            // 
            // rbV5
            // 
            this.rbV5.AutoSize = true;
            this.rbV5.Location = new System.Drawing.Point(11, 48);
            this.rbV5.Name = "rbV5";
            this.rbV5.Size = new System.Drawing.Size(233, 17);
            this.rbV5.TabIndex = 1;
            this.rbV5.TabStop = true;
            this.rbV5.Text = "Version 5.0 (DATEV Feldlängenerweiterung)";
            this.rbV5.UseVisualStyleBackColor = true;
            // 
            // rbV4
            // 
            this.rbV4.AutoSize = true;
            this.rbV4.Location = new System.Drawing.Point(11, 25);
            this.rbV4.Name = "rbV4";
            this.rbV4.Size = new System.Drawing.Size(78, 17);
            this.rbV4.TabIndex = 0;
            this.rbV4.TabStop = true;
            this.rbV4.Text = "Version 4.0";
            this.rbV4.UseVisualStyleBackColor = true;
            // 
            // DlgDatevXmlOnline
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(340, 366);
            this.Controls.Add(this.gbUOXMLVersion);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.grpKRExport);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.ubtnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DlgDatevXmlOnline";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DATEV Unternehmen online";
            this.Load += new System.EventHandler(this.DlgDatevOptionen_Load);
            this.grpKRExport.ResumeLayout(false);
            this.grpKRExport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uteExportPath)).EndInit();
            this.gbUOXMLVersion.ResumeLayout(false);
            this.gbUOXMLVersion.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private Infragistics.Win.Misc.UltraButton btnApply;
        private Infragistics.Win.Misc.UltraButton ubtnCancel;
        private System.Windows.Forms.GroupBox grpKRExport;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteExportPath;
        private System.Windows.Forms.Button btnExportDirSelect;
        private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox gbUOXMLVersion;
		private System.Windows.Forms.RadioButton rbV6;
		private System.Windows.Forms.RadioButton rbV5;
		private System.Windows.Forms.RadioButton rbV4;
		private Infragistics.Win.Misc.UltraButton ubtnDTVUnternehmenOnlinePath;
	}
}
