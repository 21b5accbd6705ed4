namespace UACommonDlg
{
	partial class DlgJobOptions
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
      this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraComboEditor1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
      this.btnCancel = new Infragistics.Win.Misc.UltraButton();
      this.btnOK = new Infragistics.Win.Misc.UltraButton();
      this.uceJobsOnStart = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.uaFormManager1 = new common_cs.UAFormManager();
      this._DlgJobOptions_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._DlgJobOptions_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._DlgJobOptions_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this._DlgJobOptions_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
      this.uceEnableMandantFilter = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uceJobsOnStart)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uceEnableMandantFilter)).BeginInit();
      this.SuspendLayout();
      // 
      // ultraLabel2
      // 
      this.ultraLabel2.Location = new System.Drawing.Point(148, 71);
      this.ultraLabel2.Name = "ultraLabel2";
      this.ultraLabel2.Size = new System.Drawing.Size(87, 18);
      this.ultraLabel2.TabIndex = 15;
      this.ultraLabel2.Text = "Minute(n)";
      // 
      // ultraComboEditor1
      // 
      this.ultraComboEditor1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
      this.ultraComboEditor1.Location = new System.Drawing.Point(27, 68);
      this.ultraComboEditor1.Name = "ultraComboEditor1";
      this.ultraComboEditor1.Size = new System.Drawing.Size(114, 21);
      this.ultraComboEditor1.TabIndex = 0;
      // 
      // ultraLabel1
      // 
      this.ultraLabel1.Location = new System.Drawing.Point(27, 44);
      this.ultraLabel1.Name = "ultraLabel1";
      this.ultraLabel1.Size = new System.Drawing.Size(131, 17);
      this.ultraLabel1.TabIndex = 13;
      this.ultraLabel1.Text = "Aktualisierungs-Intervall :";
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(140, 188);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 24);
      this.btnCancel.TabIndex = 4;
      this.btnCancel.Text = "Abbrechen";
      // 
      // btnOK
      // 
      this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.Location = new System.Drawing.Point(27, 188);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 24);
      this.btnOK.TabIndex = 3;
      this.btnOK.Text = "OK";
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // uceJobsOnStart
      // 
      this.uceJobsOnStart.Location = new System.Drawing.Point(27, 108);
      this.uceJobsOnStart.Name = "uceJobsOnStart";
      this.uceJobsOnStart.Size = new System.Drawing.Size(188, 20);
      this.uceJobsOnStart.TabIndex = 1;
      this.uceJobsOnStart.Text = "Jobs beim Start anzeigen";
      this.uceJobsOnStart.CheckedChanged += new System.EventHandler(this.uceJobsOnStart_CheckedChanged);
      // 
      // uaFormManager1
      // 
      this.uaFormManager1.Form = this;
      this.uaFormManager1.UseAppStyling = false;
      this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
      // 
      // _DlgJobOptions_UltraFormManager_Dock_Area_Left
      // 
      this._DlgJobOptions_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._DlgJobOptions_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._DlgJobOptions_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
      this._DlgJobOptions_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
      this._DlgJobOptions_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
      this._DlgJobOptions_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
      this._DlgJobOptions_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
      this._DlgJobOptions_UltraFormManager_Dock_Area_Left.Name = "_DlgJobOptions_UltraFormManager_Dock_Area_Left";
      this._DlgJobOptions_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 206);
      this._DlgJobOptions_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
      // 
      // _DlgJobOptions_UltraFormManager_Dock_Area_Right
      // 
      this._DlgJobOptions_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._DlgJobOptions_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._DlgJobOptions_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
      this._DlgJobOptions_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
      this._DlgJobOptions_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
      this._DlgJobOptions_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
      this._DlgJobOptions_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(249, 28);
      this._DlgJobOptions_UltraFormManager_Dock_Area_Right.Name = "_DlgJobOptions_UltraFormManager_Dock_Area_Right";
      this._DlgJobOptions_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 206);
      this._DlgJobOptions_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
      // 
      // _DlgJobOptions_UltraFormManager_Dock_Area_Top
      // 
      this._DlgJobOptions_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._DlgJobOptions_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._DlgJobOptions_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
      this._DlgJobOptions_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
      this._DlgJobOptions_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
      this._DlgJobOptions_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
      this._DlgJobOptions_UltraFormManager_Dock_Area_Top.Name = "_DlgJobOptions_UltraFormManager_Dock_Area_Top";
      this._DlgJobOptions_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(253, 28);
      this._DlgJobOptions_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
      // 
      // _DlgJobOptions_UltraFormManager_Dock_Area_Bottom
      // 
      this._DlgJobOptions_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._DlgJobOptions_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._DlgJobOptions_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
      this._DlgJobOptions_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
      this._DlgJobOptions_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
      this._DlgJobOptions_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
      this._DlgJobOptions_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 234);
      this._DlgJobOptions_UltraFormManager_Dock_Area_Bottom.Name = "_DlgJobOptions_UltraFormManager_Dock_Area_Bottom";
      this._DlgJobOptions_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(253, 4);
      this._DlgJobOptions_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
      // 
      // uceEnableMandantFilter
      // 
      this.uceEnableMandantFilter.Location = new System.Drawing.Point(27, 134);
      this.uceEnableMandantFilter.Name = "uceEnableMandantFilter";
      this.uceEnableMandantFilter.Size = new System.Drawing.Size(188, 20);
      this.uceEnableMandantFilter.TabIndex = 2;
      this.uceEnableMandantFilter.Text = "Aktuellen Mandant filtern";
      this.uceEnableMandantFilter.CheckedChanged += new System.EventHandler(this.uceEnableMandantFilter_CheckedChanged);
      // 
      // DlgJobOptions
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(253, 238);
      this.Controls.Add(this.uceEnableMandantFilter);
      this.Controls.Add(this.uceJobsOnStart);
      this.Controls.Add(this.ultraLabel2);
      this.Controls.Add(this.ultraComboEditor1);
      this.Controls.Add(this.ultraLabel1);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this._DlgJobOptions_UltraFormManager_Dock_Area_Left);
      this.Controls.Add(this._DlgJobOptions_UltraFormManager_Dock_Area_Right);
      this.Controls.Add(this._DlgJobOptions_UltraFormManager_Dock_Area_Top);
      this.Controls.Add(this._DlgJobOptions_UltraFormManager_Dock_Area_Bottom);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DlgJobOptions";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Joboptionen";
      ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uceJobsOnStart)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uceEnableMandantFilter)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

		}

		#endregion

		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditor1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraButton btnCancel;
		private Infragistics.Win.Misc.UltraButton btnOK;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceJobsOnStart;
		private common_cs.UAFormManager uaFormManager1;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgJobOptions_UltraFormManager_Dock_Area_Left;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgJobOptions_UltraFormManager_Dock_Area_Right;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgJobOptions_UltraFormManager_Dock_Area_Top;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgJobOptions_UltraFormManager_Dock_Area_Bottom;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceEnableMandantFilter;
	}
}
