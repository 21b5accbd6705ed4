namespace Dralalio.UACommonDlg
{
    partial class DlgAddEditServer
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgAddEditServer));
            this.ulName = new Infragistics.Win.Misc.UltraLabel();
            this.uteName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulHost = new Infragistics.Win.Misc.UltraLabel();
            this.uteHost = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulBeschr = new Infragistics.Win.Misc.UltraLabel();
            this.uteBeschr = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulPort = new Infragistics.Win.Misc.UltraLabel();
            this.unePort = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ulType = new Infragistics.Win.Misc.UltraLabel();
            this.uceType = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.uCheckEdSecurity = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ulFingerAbdruck = new Infragistics.Win.Misc.UltraLabel();
            this.uteFingerAbdruck = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ubtnOk = new Infragistics.Win.Misc.UltraButton();
            this.ubtnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnConnectTest = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.uteName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteHost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteBeschr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.unePort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uCheckEdSecurity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteFingerAbdruck)).BeginInit();
            this.SuspendLayout();
            // 
            // ulName
            // 
            this.ulName.AutoSize = true;
            this.ulName.Location = new System.Drawing.Point(12, 24);
            this.ulName.Name = "ulName";
            this.ulName.Size = new System.Drawing.Size(38, 14);
            this.ulName.TabIndex = 0;
            this.ulName.Text = "Name:";
            // 
            // uteName
            // 
            this.uteName.Location = new System.Drawing.Point(109, 20);
            this.uteName.MaxLength = 255;
            this.uteName.Name = "uteName";
            this.uteName.Size = new System.Drawing.Size(236, 21);
            this.uteName.TabIndex = 1;
            // 
            // ulHost
            // 
            this.ulHost.AutoSize = true;
            this.ulHost.Location = new System.Drawing.Point(12, 106);
            this.ulHost.Name = "ulHost";
            this.ulHost.Size = new System.Drawing.Size(31, 14);
            this.ulHost.TabIndex = 2;
            this.ulHost.Text = "Host:";
            // 
            // uteHost
            // 
            this.uteHost.Location = new System.Drawing.Point(109, 102);
            this.uteHost.MaxLength = 255;
            this.uteHost.Name = "uteHost";
            this.uteHost.Size = new System.Drawing.Size(236, 21);
            this.uteHost.TabIndex = 3;
            this.uteHost.TextChanged += new System.EventHandler(this.uteHost_TextChanged);
            // 
            // ulBeschr
            // 
            this.ulBeschr.AutoSize = true;
            this.ulBeschr.Location = new System.Drawing.Point(13, 51);
            this.ulBeschr.Name = "ulBeschr";
            this.ulBeschr.Size = new System.Drawing.Size(77, 14);
            this.ulBeschr.TabIndex = 4;
            this.ulBeschr.Text = "Beschreibung:";
            // 
            // uteBeschr
            // 
            this.uteBeschr.Location = new System.Drawing.Point(109, 47);
            this.uteBeschr.MaxLength = 255;
            this.uteBeschr.Multiline = true;
            this.uteBeschr.Name = "uteBeschr";
            this.uteBeschr.Size = new System.Drawing.Size(236, 49);
            this.uteBeschr.TabIndex = 2;
            // 
            // ulPort
            // 
            this.ulPort.AutoSize = true;
            this.ulPort.Location = new System.Drawing.Point(13, 133);
            this.ulPort.Name = "ulPort";
            this.ulPort.Size = new System.Drawing.Size(28, 14);
            this.ulPort.TabIndex = 6;
            this.ulPort.Text = "Port:";
            // 
            // unePort
            // 
            this.unePort.Location = new System.Drawing.Point(109, 129);
            this.unePort.Name = "unePort";
            this.unePort.Size = new System.Drawing.Size(236, 21);
            this.unePort.TabIndex = 4;
            this.unePort.ValueChanged += new System.EventHandler(this.unePort_ValueChanged);
            // 
            // ulType
            // 
            this.ulType.AutoSize = true;
            this.ulType.Location = new System.Drawing.Point(13, 160);
            this.ulType.Name = "ulType";
            this.ulType.Size = new System.Drawing.Size(26, 14);
            this.ulType.TabIndex = 8;
            this.ulType.Text = "Typ:";
            // 
            // uceType
            // 
            this.uceType.Location = new System.Drawing.Point(109, 156);
            this.uceType.Name = "uceType";
            this.uceType.Size = new System.Drawing.Size(236, 21);
            this.uceType.TabIndex = 5;
            this.uceType.Text = "ultraComboEditor1";
            // 
            // uCheckEdSecurity
            // 
            this.uCheckEdSecurity.Location = new System.Drawing.Point(109, 183);
            this.uCheckEdSecurity.Name = "uCheckEdSecurity";
            this.uCheckEdSecurity.Size = new System.Drawing.Size(166, 20);
            this.uCheckEdSecurity.TabIndex = 6;
            this.uCheckEdSecurity.Text = "TLS (sichere Vebindung)";
            this.uCheckEdSecurity.CheckedChanged += new System.EventHandler(this.uCheckEdSecurity_CheckedChanged);
            // 
            // ulFingerAbdruck
            // 
            this.ulFingerAbdruck.AutoSize = true;
            this.ulFingerAbdruck.Location = new System.Drawing.Point(13, 208);
            this.ulFingerAbdruck.Name = "ulFingerAbdruck";
            this.ulFingerAbdruck.Size = new System.Drawing.Size(58, 14);
            this.ulFingerAbdruck.TabIndex = 11;
            this.ulFingerAbdruck.Text = "CN-Name:";
            // 
            // uteFingerAbdruck
            // 
            this.uteFingerAbdruck.Location = new System.Drawing.Point(109, 204);
            this.uteFingerAbdruck.MaxLength = 255;
            this.uteFingerAbdruck.Name = "uteFingerAbdruck";
            this.uteFingerAbdruck.Size = new System.Drawing.Size(236, 21);
            this.uteFingerAbdruck.TabIndex = 7;
            this.uteFingerAbdruck.ValueChanged += new System.EventHandler(this.uteFingerAbdruck_ValueChanged);
            // 
            // ubtnOk
            // 
            this.ubtnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ubtnOk.Location = new System.Drawing.Point(97, 318);
            this.ubtnOk.Name = "ubtnOk";
            this.ubtnOk.Size = new System.Drawing.Size(75, 23);
            this.ubtnOk.TabIndex = 8;
            this.ubtnOk.Text = "OK";
            this.ubtnOk.Click += new System.EventHandler(this.ubtnOk_Click);
            // 
            // ubtnCancel
            // 
            this.ubtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ubtnCancel.Location = new System.Drawing.Point(188, 318);
            this.ubtnCancel.Name = "ubtnCancel";
            this.ubtnCancel.Size = new System.Drawing.Size(75, 23);
            this.ubtnCancel.TabIndex = 9;
            this.ubtnCancel.Text = "Abbrechen";
            this.ubtnCancel.Click += new System.EventHandler(this.ubtnCancel_Click);
            // 
            // btnConnectTest
            // 
            this.btnConnectTest.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnConnectTest.Location = new System.Drawing.Point(247, 231);
            this.btnConnectTest.Name = "btnConnectTest";
            this.btnConnectTest.Size = new System.Drawing.Size(98, 23);
            this.btnConnectTest.TabIndex = 12;
            this.btnConnectTest.Text = "Verbindungstest";
            this.btnConnectTest.Visible = false;
            this.btnConnectTest.Click += new System.EventHandler(this.btnConnectTest_Click);
            // 
            // DlgAddEditServer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(361, 353);
            this.Controls.Add(this.btnConnectTest);
            this.Controls.Add(this.ubtnCancel);
            this.Controls.Add(this.ubtnOk);
            this.Controls.Add(this.uteFingerAbdruck);
            this.Controls.Add(this.ulFingerAbdruck);
            this.Controls.Add(this.uCheckEdSecurity);
            this.Controls.Add(this.uceType);
            this.Controls.Add(this.ulType);
            this.Controls.Add(this.unePort);
            this.Controls.Add(this.ulPort);
            this.Controls.Add(this.uteBeschr);
            this.Controls.Add(this.ulBeschr);
            this.Controls.Add(this.uteHost);
            this.Controls.Add(this.ulHost);
            this.Controls.Add(this.uteName);
            this.Controls.Add(this.ulName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DlgAddEditServer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DlgAddEditServer";
            this.Load += new System.EventHandler(this.DlgAddEditServer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uteName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteHost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteBeschr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.unePort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uCheckEdSecurity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteFingerAbdruck)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel ulName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteName;
        private Infragistics.Win.Misc.UltraLabel ulHost;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteHost;
        private Infragistics.Win.Misc.UltraLabel ulBeschr;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteBeschr;
        private Infragistics.Win.Misc.UltraLabel ulPort;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor unePort;
        private Infragistics.Win.Misc.UltraLabel ulType;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uceType;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uCheckEdSecurity;
        private Infragistics.Win.Misc.UltraLabel ulFingerAbdruck;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteFingerAbdruck;
        private Infragistics.Win.Misc.UltraButton ubtnOk;
        private Infragistics.Win.Misc.UltraButton ubtnCancel;
        private Infragistics.Win.Misc.UltraButton btnConnectTest;
    }
}
