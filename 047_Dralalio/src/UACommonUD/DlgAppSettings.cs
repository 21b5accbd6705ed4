/*
 * A settings dialog that wraps an AppSettingsCtrl around a CPropertiesViewBuilder supplied by the
 * caller. That builder replaces the placeholder the designer code creates, and the control loads
 * it when the form's Load event fires. OK applies the edits in the main settings view and, unless
 * the caller opted out, saves the builder to the database. Cancel discards the edits. Both buttons
 * set DialogResult, which closes the form when it is shown modally. ExpandAll and CollabseAll pass
 * straight through to the control's grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Principal;
using Dralalio;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using System.Windows.Forms.VisualStyles;
using Infragistics.Win.UltraWinTabControl;
using common_cs;

namespace Dralalio.UACommonUD
{
	public class DlgAppSettings : System.Windows.Forms.Form
	{

		public DlgAppSettings(common_cs.AppSettings.CPropertiesViewBuilder settingProvider, string sSettingsTitel, bool bCallCompleteSave)
		{
			Initialize(settingProvider, sSettingsTitel, bCallCompleteSave);
		}

		public DlgAppSettings(common_cs.AppSettings.CPropertiesViewBuilder settingProvider, string sSettingsTitel)
		{
			// Without the flag, OK always calls SaveToDB.
			Initialize(settingProvider, sSettingsTitel, true);
		}

		private void Initialize(common_cs.AppSettings.CPropertiesViewBuilder settingProvider, string sSettingsTitel, bool bCallCompleteSave)
		{
			//Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();


			// The font is set after InitializeComponent, so it overrides whatever the designer
			// code applied.
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", (float)8.25, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

			// This replaces the placeholder builder from InitializeComponent, which has
			// StorageType NO_STORAGE, with the caller's builder.
			appSettingsCtrl1.PropertyViewBuilder = settingProvider;
			// Loading is deferred to Load, so the builder's values are read when the form opens
			// rather than in the constructor.
			Load += DlgAppSettings_Load;

			Text = sSettingsTitel;
			_bCallCompleteSave = bCallCompleteSave;

		}

		void DlgAppSettings_Load(object sender, EventArgs e)
		{
			appSettingsCtrl1.LoadPropertyViewBuilder();
		}

		#region Members

		/// <summary>
		/// When false, OK only applies the edits to the view, and persisting them is left to the
		/// caller.
		/// </summary>
		bool _bCallCompleteSave;
		private UltraButton ubCancel;
		private UltraButton ubOK;
		private System.Windows.Forms.Panel DlgFibuSettings_Fill_Panel;
		private UAFormManager uaFormManager1;
		private common_cs.AppSettings.AppSettingsCtrl appSettingsCtrl1;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAppSettings_UltraFormManager_Dock_Area_Left;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAppSettings_UltraFormManager_Dock_Area_Right;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAppSettings_UltraFormManager_Dock_Area_Top;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAppSettings_UltraFormManager_Dock_Area_Bottom;
		private System.ComponentModel.IContainer components = null;
		#endregion

		private void ubOK_Click(object sender, EventArgs e)
		{
			// The changes are applied first, so SaveToDB writes the edited values.
			appSettingsCtrl1.MainSettingView.ApplyChanges();
			if (_bCallCompleteSave)
				appSettingsCtrl1.PropertyViewBuilder.SaveToDB();
			DialogResult = DialogResult.OK;
		}

		private void ubCancel_Click(object sender, EventArgs e)
		{
			// ubCancel also has DialogResult.Cancel set in the designer code, but this handler
			// still runs first and discards the edits.
			appSettingsCtrl1.MainSettingView.AbortChanges();
			DialogResult = DialogResult.Cancel;
		}

		private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
		{
		}

		/// <summary>
		/// Alle Eigenschaften im dem Property-Grid werden geöffnet (nur neuere Betribsysteme)
		/// </summary>
		public void ExpandAll()
		{
			appSettingsCtrl1.ExpandAllGridItems();
		}

		/// <summary>
		/// Alle Eigenschaften im dem Property-Grid werden zugeklappt.  Lediglich die Überschriften-Zeilen sind zu sehen(nur neuere Betribsysteme)
		/// </summary>
		public void CollabseAll()
		{
			appSettingsCtrl1.CollapseAllGridItems();
		}


		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Bereinigen der verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			common_cs.AppSettings.CPropertiesViewBuilder propertiesViewBuilder1 = new common_cs.AppSettings.CPropertiesViewBuilder();
			DlgFibuSettings_Fill_Panel = new System.Windows.Forms.Panel();
			this.ubCancel = new Infragistics.Win.Misc.UltraButton();
			this.ubOK = new Infragistics.Win.Misc.UltraButton();
			this.appSettingsCtrl1 = new common_cs.AppSettings.AppSettingsCtrl();
			this.uaFormManager1 = new common_cs.UAFormManager();
			this._DlgAppSettings_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgAppSettings_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgAppSettings_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgAppSettings_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.DlgFibuSettings_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
			this.SuspendLayout();
			//
			//DlgFibuSettings_Fill_Panel
			//
			this.DlgFibuSettings_Fill_Panel.Controls.Add(this.ubCancel);
			this.DlgFibuSettings_Fill_Panel.Controls.Add(this.ubOK);
			this.DlgFibuSettings_Fill_Panel.Controls.Add(this.appSettingsCtrl1);
			this.DlgFibuSettings_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.DlgFibuSettings_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DlgFibuSettings_Fill_Panel.Location = new System.Drawing.Point(4, 28);
			this.DlgFibuSettings_Fill_Panel.Name = "DlgFibuSettings_Fill_Panel";
			this.DlgFibuSettings_Fill_Panel.Size = new System.Drawing.Size(363, 403);
			this.DlgFibuSettings_Fill_Panel.TabIndex = 0;
			//
			//ubCancel
			//
			this.ubCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.ubCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ubCancel.Location = new System.Drawing.Point(180, 374);
			this.ubCancel.MaximumSize = new System.Drawing.Size(75, 23);
			this.ubCancel.Name = "ubCancel";
			this.ubCancel.Size = new System.Drawing.Size(75, 23);
			this.ubCancel.TabIndex = 2;
			this.ubCancel.Text = "Abbrechen";
			this.ubCancel.Click += new System.EventHandler(this.ubCancel_Click);
			//
			//ubOK
			//
			this.ubOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.ubOK.Location = new System.Drawing.Point(94, 374);
			this.ubOK.MaximumSize = new System.Drawing.Size(75, 23);
			this.ubOK.Name = "ubOK";
			this.ubOK.Size = new System.Drawing.Size(75, 23);
			this.ubOK.TabIndex = 1;
			this.ubOK.Text = "OK";
			this.ubOK.Click += new System.EventHandler(this.ubOK_Click);
			//
			//appSettingsCtrl1
			//
			this.appSettingsCtrl1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.appSettingsCtrl1.Location = new System.Drawing.Point(0, 0);
			this.appSettingsCtrl1.Name = "appSettingsCtrl1";
			propertiesViewBuilder1.CompoundName = null;
			propertiesViewBuilder1.SaveAsSingle = false;
			propertiesViewBuilder1.StorageType = common_cs.AppSettings.StorageType.NO_STORAGE;
			propertiesViewBuilder1.SuspendChangeEvent = true;
			this.appSettingsCtrl1.PropertyViewBuilder = propertiesViewBuilder1;
			this.appSettingsCtrl1.Size = new System.Drawing.Size(363, 368);
			this.appSettingsCtrl1.TabIndex = 0;
			//
			//UaFormManager1
			//
			this.uaFormManager1.Form = this;
			this.uaFormManager1.UseAppStyling = false;
			this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
			//
			//_DlgAppSettings_UltraFormManager_Dock_Area_Left
			//
			this._DlgAppSettings_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgAppSettings_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgAppSettings_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this._DlgAppSettings_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgAppSettings_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
			this._DlgAppSettings_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
			this._DlgAppSettings_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
			this._DlgAppSettings_UltraFormManager_Dock_Area_Left.Name = "_DlgAppSettings_UltraFormManager_Dock_Area_Left";
			this._DlgAppSettings_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 403);
			this._DlgAppSettings_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
			//
			//_DlgAppSettings_UltraFormManager_Dock_Area_Right
			//
			this._DlgAppSettings_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgAppSettings_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgAppSettings_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this._DlgAppSettings_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgAppSettings_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
			this._DlgAppSettings_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
			this._DlgAppSettings_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(367, 28);
			this._DlgAppSettings_UltraFormManager_Dock_Area_Right.Name = "_DlgAppSettings_UltraFormManager_Dock_Area_Right";
			this._DlgAppSettings_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 403);
			this._DlgAppSettings_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
			//
			//_DlgAppSettings_UltraFormManager_Dock_Area_Top
			//
			this._DlgAppSettings_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgAppSettings_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgAppSettings_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this._DlgAppSettings_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgAppSettings_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
			this._DlgAppSettings_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._DlgAppSettings_UltraFormManager_Dock_Area_Top.Name = "_DlgAppSettings_UltraFormManager_Dock_Area_Top";
			this._DlgAppSettings_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(371, 28);
			this._DlgAppSettings_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
			//
			//_DlgAppSettings_UltraFormManager_Dock_Area_Bottom
			//
			this._DlgAppSettings_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgAppSettings_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgAppSettings_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this._DlgAppSettings_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgAppSettings_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
			this._DlgAppSettings_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
			this._DlgAppSettings_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 431);
			this._DlgAppSettings_UltraFormManager_Dock_Area_Bottom.Name = "_DlgAppSettings_UltraFormManager_Dock_Area_Bottom";
			this._DlgAppSettings_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(371, 4);
			this._DlgAppSettings_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
			//
			//dlgAppSettings
			//
			this.AcceptButton = this.ubOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96.0f, 96.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.ubCancel;
			this.ClientSize = new System.Drawing.Size(371, 435);
			this.Controls.Add(this.DlgFibuSettings_Fill_Panel);
			this.Controls.Add(this._DlgAppSettings_UltraFormManager_Dock_Area_Left);
			this.Controls.Add(this._DlgAppSettings_UltraFormManager_Dock_Area_Right);
			this.Controls.Add(this._DlgAppSettings_UltraFormManager_Dock_Area_Top);
			this.Controls.Add(this._DlgAppSettings_UltraFormManager_Dock_Area_Bottom);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(371, 357);
			this.Name = "DlgAppSettings";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Fibu-Einstellungen";
			this.DlgFibuSettings_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
			this.ResumeLayout(false);


		}
		#endregion
	}
}
