using System;
using System.Windows.Forms;

namespace common_cs.SessionMng
{
    public partial class SessionMngMandLock : Form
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
            this.components = new System.ComponentModel.Container();
            this.btnResetMandLock = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.sessionMngViewerCtrl1 = new common_cs.SessionMngViewerCtrl();
            this.btnMaintenanceActivate = new System.Windows.Forms.Button();
            this.btnMaintenanceDeactivate = new System.Windows.Forms.Button();
            this.cbHierarchical = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();

            this.btnResetMandLock.Anchor = ((AnchorStyles)(AnchorStyles.Right | AnchorStyles.Top));
            this.btnResetMandLock.Location = new System.Drawing.Point(594, 38);
            this.btnResetMandLock.Margin = new Padding(2);
            this.btnResetMandLock.Name = "btnResetMandLock";
            this.btnResetMandLock.Size = new System.Drawing.Size(124, 37);
            this.btnResetMandLock.TabIndex = 2;
            this.btnResetMandLock.Text = "Mandantensperre zurücksetzen";
            this.btnResetMandLock.UseVisualStyleBackColor = true;
            this.btnResetMandLock.Click += new System.EventHandler(this.btnResetMandLock_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.btnClose.Location = new System.Drawing.Point(594, 357);
            this.btnClose.Margin = new Padding(2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(124, 37);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Beenden";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // sessionMngViewerCtrl1
            // 
            this.sessionMngViewerCtrl1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.sessionMngViewerCtrl1.AutoScroll = true;
            this.sessionMngViewerCtrl1.EnableProgressColumn = true;
            this.sessionMngViewerCtrl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.sessionMngViewerCtrl1.GroupView = false;
            this.sessionMngViewerCtrl1.Location = new System.Drawing.Point(12, 16);
            this.sessionMngViewerCtrl1.Margin = new Padding(4);
            this.sessionMngViewerCtrl1.Name = "sessionMngViewerCtrl1";
            this.sessionMngViewerCtrl1.SelectedSession = null;
            this.sessionMngViewerCtrl1.SelectSessionOnSingleKlick = false;
            this.sessionMngViewerCtrl1.Size = new System.Drawing.Size(569, 378);
            this.sessionMngViewerCtrl1.TabIndex = 0;
            // 
            // btnMaintenanceActivate
            // 
            this.btnMaintenanceActivate.Anchor = ((AnchorStyles)(AnchorStyles.Right | AnchorStyles.Top));
            this.btnMaintenanceActivate.Location = new System.Drawing.Point(594, 79);
            this.btnMaintenanceActivate.Margin = new Padding(2);
            this.btnMaintenanceActivate.Name = "btnMaintenanceActivate";
            this.btnMaintenanceActivate.Size = new System.Drawing.Size(124, 37);
            this.btnMaintenanceActivate.TabIndex = 6;
            this.btnMaintenanceActivate.Text = "Wartungsmodus aktivieren";
            this.btnMaintenanceActivate.UseVisualStyleBackColor = true;
            this.btnMaintenanceActivate.Click += new System.EventHandler(this.btnMaintenanceActivate_Click);
            // 
            // btnMaintenanceDeactivate
            // 
            this.btnMaintenanceDeactivate.Anchor = ((AnchorStyles)(AnchorStyles.Right | AnchorStyles.Top));
            this.btnMaintenanceDeactivate.Location = new System.Drawing.Point(594, 120);
            this.btnMaintenanceDeactivate.Margin = new Padding(2);
            this.btnMaintenanceDeactivate.Name = "btnMaintenanceDeactivate";
            this.btnMaintenanceDeactivate.Size = new System.Drawing.Size(124, 37);
            this.btnMaintenanceDeactivate.TabIndex = 7;
            this.btnMaintenanceDeactivate.Text = "Wartungsmodus deaktivieren";
            this.btnMaintenanceDeactivate.UseVisualStyleBackColor = true;
            this.btnMaintenanceDeactivate.Click += new System.EventHandler(this.btnMaintenanceDeactivate_Click);
            // 
            // cbHierarchical
            // 
            this.cbHierarchical.Anchor = ((AnchorStyles)(AnchorStyles.Right | AnchorStyles.Top));
            this.cbHierarchical.AutoSize = true;
            this.cbHierarchical.Location = new System.Drawing.Point(594, 16);
            this.cbHierarchical.Name = "cbHierarchical";
            this.cbHierarchical.Size = new System.Drawing.Size(78, 17);
            this.cbHierarchical.TabIndex = 8;
            this.cbHierarchical.Text = "Gruppieren";
            this.toolTip1.SetToolTip(this.cbHierarchical, "Ansicht gruppieren (pro Prozess)");
            this.cbHierarchical.UseVisualStyleBackColor = true;
            this.cbHierarchical.CheckedChanged += new System.EventHandler(this.cbHierarchical_CheckedChanged);
            // 
            // SessionMngMandLock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(727, 406);
            this.Controls.Add(this.cbHierarchical);
            this.Controls.Add(this.btnMaintenanceDeactivate);
            this.Controls.Add(this.btnMaintenanceActivate);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnResetMandLock);
            this.Controls.Add(this.sessionMngViewerCtrl1);
            this.MinimumSize = new System.Drawing.Size(350, 349);
            this.Name = "SessionMngMandLock";
            this.ShowIcon = false;
            this.Text = "Sitzungen verwalten";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private Button btnResetMandLock;
        private Button btnClose;
        private SessionMngViewerCtrl sessionMngViewerCtrl1;
        private Button btnMaintenanceActivate;
        private Button btnMaintenanceDeactivate;
        private CheckBox cbHierarchical;
        private ToolTip toolTip1;
    }
}
