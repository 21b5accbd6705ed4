using System;
using System.Windows.Forms;

namespace common_cs.SessionMng
{
    public partial class SessionMngFrm : Form
    {

        // Das Formular überschreibt den Löschvorgang, um die Komponentenliste zu bereinigen.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Für den Windows Form-Designer ist die folgende Prozedur erforderlich.
        // Sie kann mit dem Windows Form-Designer modifiziert werden.
        // Verwenden Sie nicht den Code-Editor zur Bearbeitung.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.sessionMngViewerCtrl1 = new common_cs.SessionMngViewerCtrl();
            this.btnRefreshSettings = new System.Windows.Forms.Button();
            this.btnResetMandLock = new System.Windows.Forms.Button();
            this.btnSessionDeactivate = new System.Windows.Forms.Button();
            this.btnSessionActivate = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // sessionMngViewerCtrl1
            // 
            this.sessionMngViewerCtrl1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.sessionMngViewerCtrl1.AutoScroll = true;
            this.sessionMngViewerCtrl1.Location = new System.Drawing.Point(16, 20);
            this.sessionMngViewerCtrl1.Margin = new Padding(5);
            this.sessionMngViewerCtrl1.Name = "sessionMngViewerCtrl1";
            this.sessionMngViewerCtrl1.SelectedSession = null;
            this.sessionMngViewerCtrl1.Size = new System.Drawing.Size(705, 465);
            this.sessionMngViewerCtrl1.TabIndex = 0;
            // 
            // btnRefreshSettings
            // 
            this.btnRefreshSettings.Anchor = ((AnchorStyles)(AnchorStyles.Right | AnchorStyles.Top));
            this.btnRefreshSettings.Location = new System.Drawing.Point(729, 20);
            this.btnRefreshSettings.Name = "btnRefreshSettings";
            this.btnRefreshSettings.Size = new System.Drawing.Size(166, 46);
            this.btnRefreshSettings.TabIndex = 1;
            this.btnRefreshSettings.Text = "App-Konfiguration aktualisieren";
            this.btnRefreshSettings.UseVisualStyleBackColor = true;
            this.btnRefreshSettings.Click += new System.EventHandler(this.btnRefreshSettings_Click);
            // 
            // btnResetMandLock
            // 
            this.btnResetMandLock.Anchor = ((AnchorStyles)(AnchorStyles.Right | AnchorStyles.Top));
            this.btnResetMandLock.Location = new System.Drawing.Point(729, 72);
            this.btnResetMandLock.Name = "btnResetMandLock";
            this.btnResetMandLock.Size = new System.Drawing.Size(166, 46);
            this.btnResetMandLock.TabIndex = 2;
            this.btnResetMandLock.Text = "Mandantensperre zurücksetzen";
            this.btnResetMandLock.UseVisualStyleBackColor = true;
            this.btnResetMandLock.Click += new System.EventHandler(this.btnResetMandLock_Click);
            // 
            // btnSessionDeactivate
            // 
            this.btnSessionDeactivate.Anchor = ((AnchorStyles)(AnchorStyles.Right | AnchorStyles.Top));
            this.btnSessionDeactivate.Location = new System.Drawing.Point(729, 124);
            this.btnSessionDeactivate.Name = "btnSessionDeactivate";
            this.btnSessionDeactivate.Size = new System.Drawing.Size(166, 46);
            this.btnSessionDeactivate.TabIndex = 3;
            this.btnSessionDeactivate.Text = "Benutzeroberfläche deaktivieren";
            this.btnSessionDeactivate.UseVisualStyleBackColor = true;
            this.btnSessionDeactivate.Click += new System.EventHandler(this.btnSessionDeactivate_Click);
            // 
            // btnSessionActivate
            // 
            this.btnSessionActivate.Anchor = ((AnchorStyles)(AnchorStyles.Right | AnchorStyles.Top));
            this.btnSessionActivate.Location = new System.Drawing.Point(729, 176);
            this.btnSessionActivate.Name = "btnSessionActivate";
            this.btnSessionActivate.Size = new System.Drawing.Size(166, 46);
            this.btnSessionActivate.TabIndex = 4;
            this.btnSessionActivate.Text = "Benutzeroberfläche aktivieren";
            this.btnSessionActivate.UseVisualStyleBackColor = true;
            this.btnSessionActivate.Click += new System.EventHandler(this.btnSessionActivate_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((AnchorStyles)(AnchorStyles.Right | AnchorStyles.Bottom));
            this.btnClose.Location = new System.Drawing.Point(729, 439);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(166, 46);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Beenden";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // SessionMngFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(907, 500);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSessionActivate);
            this.Controls.Add(this.btnSessionDeactivate);
            this.Controls.Add(this.btnResetMandLock);
            this.Controls.Add(this.btnRefreshSettings);
            this.Controls.Add(this.sessionMngViewerCtrl1);
            this.Margin = new Padding(4);
            this.MinimumSize = new System.Drawing.Size(461, 420);
            this.Name = "SessionMngFrm";
            this.ShowIcon = false;
            this.Text = "Sitzungen verwalten";
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private SessionMngViewerCtrl sessionMngViewerCtrl1;
        private Button btnRefreshSettings;
        private Button btnResetMandLock;
        private Button btnSessionDeactivate;
        private Button btnSessionActivate;
        private Button btnClose;
    }
}
