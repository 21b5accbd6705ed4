namespace Dralalio.UACommonDlg
{
    partial class DlgShowFromArc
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgShowFromArc));
            this.DlgShowFromArc_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.ultraButton3 = new Infragistics.Win.Misc.UltraButton();
            this.tblPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.DlgShowFromArc_Fill_Panel.ClientArea.SuspendLayout();
            this.DlgShowFromArc_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // DlgShowFromArc_Fill_Panel
            // 
            this.DlgShowFromArc_Fill_Panel.ClientArea.Controls.Add(this.ultraButton3);
            this.DlgShowFromArc_Fill_Panel.ClientArea.Controls.Add(this.tblPanel);
            this.DlgShowFromArc_Fill_Panel.ClientArea.Controls.Add(this.panel1);
            this.DlgShowFromArc_Fill_Panel.ClientArea.Controls.Add(this.ultraButton1);
            this.DlgShowFromArc_Fill_Panel.ClientArea.Controls.Add(this.ultraButton2);
            this.DlgShowFromArc_Fill_Panel.ClientArea.Controls.Add(this.ultraLabel1);
            this.DlgShowFromArc_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgShowFromArc_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgShowFromArc_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgShowFromArc_Fill_Panel.Name = "DlgShowFromArc_Fill_Panel";
            this.DlgShowFromArc_Fill_Panel.Size = new System.Drawing.Size(361, 216);
            this.DlgShowFromArc_Fill_Panel.TabIndex = 0;
            this.DlgShowFromArc_Fill_Panel.PaintClient += new System.Windows.Forms.PaintEventHandler(this.DlgShowFromArc_Fill_Panel_PaintClient);
            // 
            // ultraButton3
            // 
            this.ultraButton3.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ultraButton3.Location = new System.Drawing.Point(121, 189);
            this.ultraButton3.Name = "ultraButton3";
            this.ultraButton3.Size = new System.Drawing.Size(117, 23);
            this.ultraButton3.TabIndex = 2;
            this.ultraButton3.Text = "OK";
            this.ultraButton3.Visible = false;
            this.ultraButton3.Click += new System.EventHandler(this.ultraButton2_Click);
            // 
            // tblPanel
            // 
            this.tblPanel.AutoSize = true;
            this.tblPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tblPanel.ColumnCount = 1;
            this.tblPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblPanel.Location = new System.Drawing.Point(254, 300);
            this.tblPanel.Name = "tblPanel";
            this.tblPanel.RowCount = 1;
            this.tblPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblPanel.Size = new System.Drawing.Size(0, 30);
            this.tblPanel.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Location = new System.Drawing.Point(22, 43);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(325, 129);
            this.panel1.TabIndex = 3;
            // 
            // ultraButton1
            // 
            this.ultraButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ultraButton1.Location = new System.Drawing.Point(182, 189);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(117, 23);
            this.ultraButton1.TabIndex = 2;
            this.ultraButton1.Text = "Zurück zur Buchung";
            this.ultraButton1.Click += new System.EventHandler(this.ultraButton2_Click);
            // 
            // ultraButton2
            // 
            this.ultraButton2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ultraButton2.Location = new System.Drawing.Point(59, 189);
            this.ultraButton2.Name = "ultraButton2";
            this.ultraButton2.Size = new System.Drawing.Size(117, 23);
            this.ultraButton2.TabIndex = 2;
            this.ultraButton2.Text = "Weiter";
            this.ultraButton2.Click += new System.EventHandler(this.ultraButton2_Click);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(22, 17);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(339, 20);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Achtung! Diese Buchungsdaten wurden schon im Archiv gefunden.";
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _DlgShowFromArc_UltraFormManager_Dock_Area_Left
            // 
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left.Name = "_DlgShowFromArc_UltraFormManager_Dock_Area_Left";
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 216);
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgShowFromArc_UltraFormManager_Dock_Area_Right
            // 
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(369, 32);
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right.Name = "_DlgShowFromArc_UltraFormManager_Dock_Area_Right";
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 216);
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgShowFromArc_UltraFormManager_Dock_Area_Top
            // 
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Top.Name = "_DlgShowFromArc_UltraFormManager_Dock_Area_Top";
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(377, 32);
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgShowFromArc_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 248);
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom.Name = "_DlgShowFromArc_UltraFormManager_Dock_Area_Bottom";
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(377, 8);
            this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgShowFromArc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(377, 256);
            this.Controls.Add(this.DlgShowFromArc_Fill_Panel);
            this.Controls.Add(this._DlgShowFromArc_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgShowFromArc_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgShowFromArc_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgShowFromArc_UltraFormManager_Dock_Area_Bottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "DlgShowFromArc";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Buchungskontrolle";
            this.Load += new System.EventHandler(this.DlgShowFromArc_Load);
            this.DlgShowFromArc_Fill_Panel.ClientArea.ResumeLayout(false);
            this.DlgShowFromArc_Fill_Panel.ClientArea.PerformLayout();
            this.DlgShowFromArc_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);
        }

        private Infragistics.Win.Misc.UltraPanel DlgShowFromArc_Fill_Panel;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private System.Windows.Forms.TableLayoutPanel tblPanel;
        private Infragistics.Win.Misc.UltraButton ultraButton2;
        private System.Windows.Forms.Panel panel1;
        private Infragistics.Win.Misc.UltraButton ultraButton1;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgShowFromArc_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgShowFromArc_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgShowFromArc_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgShowFromArc_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.Misc.UltraButton ultraButton3;
    }
}
