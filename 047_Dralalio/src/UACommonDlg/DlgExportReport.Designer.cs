namespace Dralalio.UACommonDlg
{
	partial class DlgExportReport
	{
		private common_cs.UAFormManager uaFormManager1;
		private System.Windows.Forms.Panel DlgExportReport_Fill_Panel;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgExportReport_UltraFormManager_Dock_Area_Left;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgExportReport_UltraFormManager_Dock_Area_Right;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgExportReport_UltraFormManager_Dock_Area_Top;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgExportReport_UltraFormManager_Dock_Area_Bottom;
		private Infragistics.Win.Misc.UltraButton ubtnOk;
		private Infragistics.Win.Misc.UltraButton ubtnDetails;
		private Infragistics.Win.Misc.UltraButton ubtnTargetDir;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.PictureBox pictureBox1;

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
			this.DlgExportReport_Fill_Panel = new System.Windows.Forms.Panel();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.ubtnOk = new Infragistics.Win.Misc.UltraButton();
			this.ubtnDetails = new Infragistics.Win.Misc.UltraButton();
			this.ubtnTargetDir = new Infragistics.Win.Misc.UltraButton();
			this._DlgExportReport_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.uaFormManager1 = new common_cs.UAFormManager();
			this._DlgExportReport_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgExportReport_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgExportReport_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.DlgExportReport_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// DlgExportReport_Fill_Panel
			// 
			this.DlgExportReport_Fill_Panel.Controls.Add(this.textBox1);
			this.DlgExportReport_Fill_Panel.Controls.Add(this.pictureBox1);
			this.DlgExportReport_Fill_Panel.Controls.Add(this.ubtnOk);
			this.DlgExportReport_Fill_Panel.Controls.Add(this.ubtnDetails);
			this.DlgExportReport_Fill_Panel.Controls.Add(this.ubtnTargetDir);
			this.DlgExportReport_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.DlgExportReport_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DlgExportReport_Fill_Panel.Location = new System.Drawing.Point(4, 28);
			this.DlgExportReport_Fill_Panel.Name = "DlgExportReport_Fill_Panel";
			this.DlgExportReport_Fill_Panel.Size = new System.Drawing.Size(411, 114);
			this.DlgExportReport_Fill_Panel.TabIndex = 0;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(59, 20);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox1.Size = new System.Drawing.Size(338, 49);
			this.textBox1.TabIndex = 4;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(21, 31);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.TabIndex = 3;
			this.pictureBox1.TabStop = false;
			// 
			// ubtnOk
			// 
			this.ubtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ubtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ubtnOk.Location = new System.Drawing.Point(256, 83);
			this.ubtnOk.Name = "ubtnOk";
			this.ubtnOk.Size = new System.Drawing.Size(75, 23);
			this.ubtnOk.TabIndex = 2;
			this.ubtnOk.Text = "OK";
			// 
			// ubtnDetails
			// 
			this.ubtnDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ubtnDetails.Location = new System.Drawing.Point(175, 83);
			this.ubtnDetails.Name = "ubtnDetails";
			this.ubtnDetails.Size = new System.Drawing.Size(75, 23);
			this.ubtnDetails.TabIndex = 1;
			this.ubtnDetails.Text = "Protokoll";
			// 
			// ubtnTargetDir
			// 
			this.ubtnTargetDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ubtnTargetDir.Location = new System.Drawing.Point(94, 83);
			this.ubtnTargetDir.Name = "ubtnTargetDir";
			this.ubtnTargetDir.Size = new System.Drawing.Size(75, 23);
			this.ubtnTargetDir.TabIndex = 0;
			this.ubtnTargetDir.Text = "Ziel Ordner";
			this.ubtnTargetDir.Click += new System.EventHandler(this.ubtnTargetDir_Click);
			// 
			// _DlgExportReport_UltraFormManager_Dock_Area_Left
			// 
			this._DlgExportReport_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgExportReport_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgExportReport_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this._DlgExportReport_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgExportReport_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
			this._DlgExportReport_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
			this._DlgExportReport_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
			this._DlgExportReport_UltraFormManager_Dock_Area_Left.Name = "_DlgExportReport_UltraFormManager_Dock_Area_Left";
			this._DlgExportReport_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 114);
			this._DlgExportReport_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
			// 
			// uaFormManager1
			// 
			this.uaFormManager1.Form = this;
			this.uaFormManager1.UseAppStyling = false;
			this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
			// 
			// _DlgExportReport_UltraFormManager_Dock_Area_Right
			// 
			this._DlgExportReport_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgExportReport_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgExportReport_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this._DlgExportReport_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgExportReport_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
			this._DlgExportReport_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
			this._DlgExportReport_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(415, 28);
			this._DlgExportReport_UltraFormManager_Dock_Area_Right.Name = "_DlgExportReport_UltraFormManager_Dock_Area_Right";
			this._DlgExportReport_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 114);
			this._DlgExportReport_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
			// 
			// _DlgExportReport_UltraFormManager_Dock_Area_Top
			// 
			this._DlgExportReport_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgExportReport_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgExportReport_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this._DlgExportReport_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgExportReport_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
			this._DlgExportReport_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._DlgExportReport_UltraFormManager_Dock_Area_Top.Name = "_DlgExportReport_UltraFormManager_Dock_Area_Top";
			this._DlgExportReport_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(419, 28);
			this._DlgExportReport_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
			// 
			// _DlgExportReport_UltraFormManager_Dock_Area_Bottom
			// 
			this._DlgExportReport_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgExportReport_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgExportReport_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this._DlgExportReport_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgExportReport_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
			this._DlgExportReport_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
			this._DlgExportReport_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 142);
			this._DlgExportReport_UltraFormManager_Dock_Area_Bottom.Name = "_DlgExportReport_UltraFormManager_Dock_Area_Bottom";
			this._DlgExportReport_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(419, 4);
			this._DlgExportReport_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
			// 
			// DlgExportReport
			// 
			this.AcceptButton = this.ubtnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(419, 146);
			this.Controls.Add(this.DlgExportReport_Fill_Panel);
			this.Controls.Add(this._DlgExportReport_UltraFormManager_Dock_Area_Left);
			this.Controls.Add(this._DlgExportReport_UltraFormManager_Dock_Area_Right);
			this.Controls.Add(this._DlgExportReport_UltraFormManager_Dock_Area_Top);
			this.Controls.Add(this._DlgExportReport_UltraFormManager_Dock_Area_Bottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgExportReport";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Exportreport";
			this.DlgExportReport_Fill_Panel.ResumeLayout(false);
			this.DlgExportReport_Fill_Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
