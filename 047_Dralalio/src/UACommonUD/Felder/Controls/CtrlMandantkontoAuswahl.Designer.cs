namespace Dralalio.UACommonUD.Felder.Controls
{
    partial class CtrlMandantkontoAuswahl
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

        private void InitializeComponent()
        {
            this.grpName = new System.Windows.Forms.GroupBox();
            this.btnBIC = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtBIC = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnBrowse = new System.Windows.Forms.Button();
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
            this.grpName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpName.Controls.Add(this.btnBIC);
            this.grpName.Controls.Add(this.label1);
            this.grpName.Controls.Add(this.txtBIC);
            this.grpName.Controls.Add(this.btnBrowse);
            this.grpName.Controls.Add(this.lblIBAN);
            this.grpName.Controls.Add(this.txtIBAN);
            this.grpName.Controls.Add(this.lblName);
            this.grpName.Controls.Add(this.txtName);
            this.grpName.Location = new System.Drawing.Point(3, 3);
            this.grpName.Name = "grpName";
            this.grpName.Size = new System.Drawing.Size(232, 135);
            this.grpName.TabIndex = 1;
            this.grpName.TabStop = false;
            this.grpName.Text = "Feldname";
            // 
            // btnBIC
            // 
            this.btnBIC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBIC.Location = new System.Drawing.Point(205, 108);
            this.btnBIC.Name = "btnBIC";
            this.btnBIC.Size = new System.Drawing.Size(24, 21);
            this.btnBIC.TabIndex = 19;
            this.btnBIC.TabStop = false;
            this.btnBIC.Text = "...";
            this.btnBIC.UseVisualStyleBackColor = true;
            this.btnBIC.Click += new System.EventHandler(this.btnBIC_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(1, 94);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(199, 13);
            this.label1.TabIndex = 18;
            this.label1.Text = "BIC";
            // 
            // txtBIC
            // 
            this.txtBIC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBIC.AutoSize = false;
            this.txtBIC.Location = new System.Drawing.Point(4, 108);
            this.txtBIC.MaxLength = 255;
            this.txtBIC.MinimumSize = new System.Drawing.Size(200, 20);
            this.txtBIC.Name = "txtBIC";
            this.txtBIC.Size = new System.Drawing.Size(200, 20);
            this.txtBIC.TabIndex = 17;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.Location = new System.Drawing.Point(205, 33);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(24, 21);
            this.btnBrowse.TabIndex = 16;
            this.btnBrowse.TabStop = false;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblIBAN
            // 
            this.lblIBAN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblIBAN.Location = new System.Drawing.Point(1, 57);
            this.lblIBAN.Name = "lblIBAN";
            this.lblIBAN.Size = new System.Drawing.Size(199, 13);
            this.lblIBAN.TabIndex = 13;
            this.lblIBAN.Text = "IBAN";
            // 
            // txtIBAN
            // 
            this.txtIBAN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIBAN.AutoSize = false;
            this.txtIBAN.Location = new System.Drawing.Point(4, 71);
            this.txtIBAN.MaxLength = 255;
            this.txtIBAN.MinimumSize = new System.Drawing.Size(200, 20);
            this.txtIBAN.Name = "txtIBAN";
            this.txtIBAN.Size = new System.Drawing.Size(200, 20);
            this.txtIBAN.TabIndex = 12;
            // 
            // lblName
            // 
            this.lblName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblName.Location = new System.Drawing.Point(1, 19);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(199, 13);
            this.lblName.TabIndex = 10;
            this.lblName.Text = "Kontoinhaber";
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.AutoSize = false;
            this.txtName.Location = new System.Drawing.Point(4, 34);
            this.txtName.MaxLength = 255;
            this.txtName.MinimumSize = new System.Drawing.Size(200, 20);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(200, 20);
            this.txtName.TabIndex = 11;
            // 
            // CtrlMandantkontoAuswahl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpName);
            this.MaximumSize = new System.Drawing.Size(235, 141);
            this.MinimumSize = new System.Drawing.Size(235, 141);
            this.Name = "CtrlMandantkontoAuswahl";
            this.Size = new System.Drawing.Size(235, 141);
            this.grpName.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtBIC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIBAN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.GroupBox grpName;
        private System.Windows.Forms.Button btnBrowse;
        public System.Windows.Forms.Label lblIBAN;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor txtIBAN;
        public System.Windows.Forms.Label lblName;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        public System.Windows.Forms.Label label1;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor txtBIC;
        private System.Windows.Forms.Button btnBIC;
    }
}
