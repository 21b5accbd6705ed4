namespace UAServerManager
{
    partial class UAServerManMain
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Dralalio.UACommonDlg.UAServerManagementCtrl uaServerManagementCtrl1;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar lblServer;
        private Infragistics.Win.UltraWinProgressBar.UltraProgressBar progressBar;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UAServerManMain));
            this.lblServer = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.progressBar = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            this.uaServerManagementCtrl1 = new Dralalio.UACommonDlg.UAServerManagementCtrl();
            ((System.ComponentModel.ISupportInitialize)(this.lblServer)).BeginInit();
            this.SuspendLayout();
            // 
            // lblServer
            // 
            this.lblServer.Location = new System.Drawing.Point(0, 401);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(664, 23);
            this.lblServer.TabIndex = 2;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(351, 404);
            this.progressBar.Maximum = 0;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(302, 19);
            this.progressBar.TabIndex = 3;
            this.progressBar.Text = "[Formatted]";
            this.progressBar.Visible = false;
            // 
            // uaServerManagementCtrl1
            // 
            this.uaServerManagementCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uaServerManagementCtrl1.Location = new System.Drawing.Point(0, 0);
            this.uaServerManagementCtrl1.Name = "uaServerManagementCtrl1";
            this.uaServerManagementCtrl1.Size = new System.Drawing.Size(661, 398);
            this.uaServerManagementCtrl1.TabIndex = 0;
            // 
            // UAServerManMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(664, 424);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.uaServerManagementCtrl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "UAServerManMain";
            this.Text = "ServerManager";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UAServerManMain_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.lblServer)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
