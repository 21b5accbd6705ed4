namespace Dralalio.UACommonDlg
{
	partial class DlgAddEditUKNR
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
			this.uaFormManager1 = new common_cs.UAFormManager();
			this.DlgAddEditUKNR_Fill_Panel = new System.Windows.Forms.Panel();
			this.neUKNR = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.lblNr = new System.Windows.Forms.Label();
			this.txtBeschreibung = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
			this.DlgAddEditUKNR_Fill_Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// uaFormManager1
			// 
			this.uaFormManager1.Form = this;
			this.uaFormManager1.UseAppStyling = false;
			this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
			// 
			// DlgAddEditUKNR_Fill_Panel
			// 
			this.DlgAddEditUKNR_Fill_Panel.Controls.Add(this.neUKNR);
			this.DlgAddEditUKNR_Fill_Panel.Controls.Add(this.btnCancel);
			this.DlgAddEditUKNR_Fill_Panel.Controls.Add(this.btnOK);
			this.DlgAddEditUKNR_Fill_Panel.Controls.Add(this.lblNr);
			this.DlgAddEditUKNR_Fill_Panel.Controls.Add(this.txtBeschreibung);
			this.DlgAddEditUKNR_Fill_Panel.Controls.Add(this.label1);
			this.DlgAddEditUKNR_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.DlgAddEditUKNR_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DlgAddEditUKNR_Fill_Panel.Location = new System.Drawing.Point(4, 27);
			this.DlgAddEditUKNR_Fill_Panel.Name = "DlgAddEditUKNR_Fill_Panel";
			this.DlgAddEditUKNR_Fill_Panel.Size = new System.Drawing.Size(329, 168);
			this.DlgAddEditUKNR_Fill_Panel.TabIndex = 0;
			// 
			// neUKNR
			// 
			this.neUKNR.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
			this.neUKNR.Location = new System.Drawing.Point(15, 32);
			this.neUKNR.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.neUKNR.Name = "neUKNR";
			this.neUKNR.NonAutoSizeHeight = 20;
			this.neUKNR.PromptChar = ' ';
			this.neUKNR.Size = new System.Drawing.Size(75, 20);
			this.neUKNR.TabIndex = 0;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(167, 125);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Abbrechen";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(86, 125);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "Hinzufügen";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// lblNr
			// 
			this.lblNr.AutoSize = true;
			this.lblNr.Location = new System.Drawing.Point(15, 16);
			this.lblNr.Name = "lblNr";
			this.lblNr.Size = new System.Drawing.Size(39, 13);
			this.lblNr.TabIndex = 3;
			this.lblNr.Text = "UKNr :";
			// 
			// txtBeschreibung
			// 
			this.txtBeschreibung.Location = new System.Drawing.Point(15, 80);
			this.txtBeschreibung.MaxLength = 254;
			this.txtBeschreibung.Name = "txtBeschreibung";
			this.txtBeschreibung.Size = new System.Drawing.Size(299, 20);
			this.txtBeschreibung.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 63);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(78, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Beschreibung :";
			// 
			// _DlgAddEditUKNR_UltraFormManager_Dock_Area_Left
			// 
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Left.Name = "_DlgAddEditUKNR_UltraFormManager_Dock_Area_Left";
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 168);
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
			// 
			// _DlgAddEditUKNR_UltraFormManager_Dock_Area_Right
			// 
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(333, 27);
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Right.Name = "_DlgAddEditUKNR_UltraFormManager_Dock_Area_Right";
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 168);
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
			// 
			// _DlgAddEditUKNR_UltraFormManager_Dock_Area_Top
			// 
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Top.Name = "_DlgAddEditUKNR_UltraFormManager_Dock_Area_Top";
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(337, 27);
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
			// 
			// _DlgAddEditUKNR_UltraFormManager_Dock_Area_Bottom
			// 
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 195);
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Bottom.Name = "_DlgAddEditUKNR_UltraFormManager_Dock_Area_Bottom";
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(337, 4);
			this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
			// 
			// DlgAddEditUKNR
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(337, 199);
			this.Controls.Add(this.DlgAddEditUKNR_Fill_Panel);
			this.Controls.Add(this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Left);
			this.Controls.Add(this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Right);
			this.Controls.Add(this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Top);
			this.Controls.Add(this._DlgAddEditUKNR_UltraFormManager_Dock_Area_Bottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgAddEditUKNR";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Unterkonto hinzufügen";
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
			this.DlgAddEditUKNR_Fill_Panel.ResumeLayout(false);
			this.DlgAddEditUKNR_Fill_Panel.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private common_cs.UAFormManager uaFormManager1;
		private System.Windows.Forms.Panel DlgAddEditUKNR_Fill_Panel;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddEditUKNR_UltraFormManager_Dock_Area_Left;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddEditUKNR_UltraFormManager_Dock_Area_Right;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddEditUKNR_UltraFormManager_Dock_Area_Top;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAddEditUKNR_UltraFormManager_Dock_Area_Bottom;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label lblNr;
		private System.Windows.Forms.TextBox txtBeschreibung;
		private System.Windows.Forms.Label label1;
		private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit neUKNR;
	}
}
