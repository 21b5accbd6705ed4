namespace Dralalio.Thmb
{
    partial class DlgZoomFactor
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
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.DlgZoomFactor_Fill_Panel = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.DlgZoomFactor_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // trackBar1
            // 
            this.trackBar1.Location = new System.Drawing.Point(14, 21);
            this.trackBar1.Maximum = 44;
            this.trackBar1.Minimum = 5;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(410, 45);
            this.trackBar1.TabIndex = 0;
            this.trackBar1.Value = 11;
            // 
            // DlgZoomFactor_Fill_Panel
            // 
            this.DlgZoomFactor_Fill_Panel.Controls.Add(this.btnCancel);
            this.DlgZoomFactor_Fill_Panel.Controls.Add(this.btnOK);
            this.DlgZoomFactor_Fill_Panel.Controls.Add(this.trackBar1);
            this.DlgZoomFactor_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgZoomFactor_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgZoomFactor_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgZoomFactor_Fill_Panel.Name = "DlgZoomFactor_Fill_Panel";
            this.DlgZoomFactor_Fill_Panel.Size = new System.Drawing.Size(439, 110);
            this.DlgZoomFactor_Fill_Panel.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(226, 71);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.Location = new System.Drawing.Point(133, 71);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "Übernehmen";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // _DlgZoomFactor_UltraFormManager_Dock_Area_Left
            // 
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Left.Name = "_DlgZoomFactor_UltraFormManager_Dock_Area_Left";
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 110);
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Enabled = false;
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.uaFormManager1.Visible = false;
            // 
            // _DlgZoomFactor_UltraFormManager_Dock_Area_Right
            // 
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(447, 32);
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Right.Name = "_DlgZoomFactor_UltraFormManager_Dock_Area_Right";
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 110);
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgZoomFactor_UltraFormManager_Dock_Area_Top
            // 
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Top.Name = "_DlgZoomFactor_UltraFormManager_Dock_Area_Top";
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(455, 32);
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgZoomFactor_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 142);
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Bottom.Name = "_DlgZoomFactor_UltraFormManager_Dock_Area_Bottom";
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(455, 8);
            this._DlgZoomFactor_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgZoomFactor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(455, 150);
            this.Controls.Add(this.DlgZoomFactor_Fill_Panel);
            this.Controls.Add(this._DlgZoomFactor_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgZoomFactor_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgZoomFactor_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgZoomFactor_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgZoomFactor";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tooltip Vergrößerungsfaktor";
            this.Load += new System.EventHandler(this.DlgZoomFactor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.DlgZoomFactor_Fill_Panel.ResumeLayout(false);
            this.DlgZoomFactor_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TrackBar trackBar1;
        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel DlgZoomFactor_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgZoomFactor_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgZoomFactor_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgZoomFactor_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgZoomFactor_UltraFormManager_Dock_Area_Bottom;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
    }
}
