/*
 * Modal dialog that lets the caller pick one of two modes via radio buttons and, for the second
 * mode, a checkbox option. The constructor stores the caller's two flags, Load copies them into
 * the controls, and Save reads the controls back into the flags and closes with OK. The caller
 * reads the outcome through the two read-only properties. Cancel closes without touching the
 * flags, so they keep the values passed in.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinForm;
using common_cs;

namespace Dralalio.UACommonDlg
{
	public class DlgALT_BU_KONTO : System.Windows.Forms.Form
	{
		private common_cs.UAFormManager uaFormManager1;
		private System.Windows.Forms.Panel DlgALT_BU_KONTO_Fill_Panel;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom;
		private Infragistics.Win.Misc.UltraButton btnCancel;
		private Infragistics.Win.Misc.UltraButton btnSave;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbOnlyNumberByExport;
		private System.Windows.Forms.RadioButton rbtnByExport;
		private System.Windows.Forms.RadioButton rbtnByAnalyse;
		private System.Windows.Forms.Panel panelBox1;
		
		public bool ImplementByAnalyse
		{
			get{ return _bImplementByAnalyse; }
		}
		public bool UseKontoNrByExport
		{
			get{ return _bUseKontoNrByExport; }
		}
		private bool _bImplementByAnalyse = true;
		private bool _bUseKontoNrByExport = true;
		
		private System.ComponentModel.IContainer components = null;
		
		public DlgALT_BU_KONTO(bool bImplementByAnalyse, bool bUseKontoNrByExport)
		{
			_bImplementByAnalyse = bImplementByAnalyse;
			_bUseKontoNrByExport = bUseKontoNrByExport;
			InitializeComponent();
			// Set after InitializeComponent so it overrides the designer's font.
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Load += new EventHandler(DlgALT_BU_KONTO_Load);
		}

		private void DlgALT_BU_KONTO_Load(object sender, System.EventArgs e)
		{
			rbtnByAnalyse.Checked = _bImplementByAnalyse;
			rbtnByExport.Checked = !_bImplementByAnalyse;
			// The checkbox is only enabled and filled when the second mode is active; otherwise
			// its state is left untouched.
			if(_bImplementByAnalyse == false)
			{
				uchbOnlyNumberByExport.Enabled = !_bImplementByAnalyse;
				if(uchbOnlyNumberByExport.Enabled == true)
				{
					uchbOnlyNumberByExport.Checked = _bUseKontoNrByExport;
				}
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			_bImplementByAnalyse = rbtnByAnalyse.Checked;
			// Choosing the first mode forces the checkbox flag off whatever the box shows, e.g.
			// first mode plus a ticked box yields (true, false).
			if(rbtnByAnalyse.Checked)
				_bUseKontoNrByExport = false;
			else
			{
				_bUseKontoNrByExport = uchbOnlyNumberByExport.Checked;
			}
			// Setting DialogResult closes the modal form and returns OK from ShowDialog.
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}
		private void rbtnBeiExport_CheckedChanged(object sender, System.EventArgs e)
		{

		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}			
		
		/// <summary>
		/// Both radio buttons sit in panelBox1, so checking one clears the other.
		/// </summary>
		private void InitializeComponent()
		{
			this.DlgALT_BU_KONTO_Fill_Panel = new System.Windows.Forms.Panel();
			this.panelBox1 = new System.Windows.Forms.Panel();
			this.rbtnByAnalyse = new System.Windows.Forms.RadioButton();
			this.uchbOnlyNumberByExport = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.rbtnByExport = new System.Windows.Forms.RadioButton();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.btnSave = new Infragistics.Win.Misc.UltraButton();
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.uaFormManager1 = new common_cs.UAFormManager();
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.DlgALT_BU_KONTO_Fill_Panel.SuspendLayout();
			this.panelBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uchbOnlyNumberByExport)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// DlgALT_BU_KONTO_Fill_Panel
			// 
			this.DlgALT_BU_KONTO_Fill_Panel.Controls.Add( this.panelBox1 );
			this.DlgALT_BU_KONTO_Fill_Panel.Controls.Add( this.btnCancel );
			this.DlgALT_BU_KONTO_Fill_Panel.Controls.Add( this.btnSave );
			this.DlgALT_BU_KONTO_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.DlgALT_BU_KONTO_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DlgALT_BU_KONTO_Fill_Panel.Location = new System.Drawing.Point( 8, 32 );
			this.DlgALT_BU_KONTO_Fill_Panel.Name = "DlgALT_BU_KONTO_Fill_Panel";
			this.DlgALT_BU_KONTO_Fill_Panel.Size = new System.Drawing.Size( 372, 148 );
			this.DlgALT_BU_KONTO_Fill_Panel.TabIndex = 0;
			// 
			// panelBox1
			// 
			this.panelBox1.Controls.Add( this.rbtnByAnalyse );
			this.panelBox1.Controls.Add( this.uchbOnlyNumberByExport );
			this.panelBox1.Controls.Add( this.rbtnByExport );
			this.panelBox1.Location = new System.Drawing.Point( 8, 7 );
			this.panelBox1.Name = "panelBox1";
			this.panelBox1.Size = new System.Drawing.Size( 358, 88 );
			this.panelBox1.TabIndex = 5;
			// 
			// rbtnByAnalyse
			// 
			this.rbtnByAnalyse.AutoSize = true;
			this.rbtnByAnalyse.Location = new System.Drawing.Point( 15, 15 );
			this.rbtnByAnalyse.Name = "rbtnByAnalyse";
			this.rbtnByAnalyse.Size = new System.Drawing.Size( 147, 17 );
			this.rbtnByAnalyse.TabIndex = 2;
			this.rbtnByAnalyse.Text = "Umsetzen bei der Analyse";
			this.rbtnByAnalyse.UseVisualStyleBackColor = true;
			// 
			// uchbOnlyNumberByExport
			// 
			this.uchbOnlyNumberByExport.Location = new System.Drawing.Point( 29, 61 );
			this.uchbOnlyNumberByExport.Name = "uchbOnlyNumberByExport";
			this.uchbOnlyNumberByExport.Size = new System.Drawing.Size( 194, 20 );
			this.uchbOnlyNumberByExport.TabIndex = 4;
			this.uchbOnlyNumberByExport.Text = "Nur Kreditornummer umsetzen";
			// 
			// rbtnByExport
			// 
			this.rbtnByExport.AutoSize = true;
			this.rbtnByExport.Location = new System.Drawing.Point( 15, 38 );
			this.rbtnByExport.Name = "rbtnByExport";
			this.rbtnByExport.Size = new System.Drawing.Size( 298, 17 );
			this.rbtnByExport.TabIndex = 3;
			this.rbtnByExport.Text = "Umsetzen bei DATEV pro- und DATEV Unternehmen online-Export";
			this.rbtnByExport.UseVisualStyleBackColor = true;
			this.rbtnByExport.CheckedChanged += new System.EventHandler( this.rbtnBeiExport_CheckedChanged );
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point( 194, 113 );
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size( 75, 23 );
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Abbrechen";
			// 
			// btnSave
			// 
			this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnSave.Location = new System.Drawing.Point( 103, 113 );
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size( 75, 23 );
			this.btnSave.TabIndex = 0;
			this.btnSave.Text = "Speichern";
			this.btnSave.Click += new System.EventHandler( this.btnSave_Click );
			// 
			// _DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left
			// 
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb( ((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))) );
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.DockedPosition =Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point( 0, 32 );
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.Name = "_DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left";
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size( 8, 148 );
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.UseAppStyling =false;
			// 
			// uaFormManager1
			// 
			this.uaFormManager1.Form = this;
			this.uaFormManager1.UseAppStyling = false;
			this.uaFormManager1.UseOsThemes =Infragistics.Win.DefaultableBoolean.True;
			// 
			// _DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right
			// 
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb( ((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))) );
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.DockedPosition =Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point( 380, 32 );
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.Name = "_DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right";
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size( 8, 148 );
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.UseAppStyling =false;
			// 
			// _DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top
			// 
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb( ((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))) );
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top.DockedPosition =Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point( 0, 0 );
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top.Name = "_DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top";
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size( 388, 32 );
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top.UseAppStyling =false;
			// 
			// _DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom
			// 
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb( ((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))) );
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.DockedPosition =Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point( 0, 180 );
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.Name = "_DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom";
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size( 388, 8 );
			this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.UseAppStyling =false;
			// 
			// DlgALT_BU_KONTO
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size( 388, 188 );
			this.Controls.Add( this.DlgALT_BU_KONTO_Fill_Panel );
			this.Controls.Add( this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left );
			this.Controls.Add( this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right );
			this.Controls.Add( this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top );
			this.Controls.Add( this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgALT_BU_KONTO";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Abweichendes Buchungskonto";
			this.DlgALT_BU_KONTO_Fill_Panel.ResumeLayout( false );
			this.panelBox1.ResumeLayout( false );
			this.panelBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uchbOnlyNumberByExport)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
			this.ResumeLayout( false );
		}
	}
}
