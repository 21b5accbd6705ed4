/*
 * A modal dialog for workflow options. The constructor reads the user context to preselect the
 * redirect action in the option set, labels its Standard entry with the system-wide action, shows
 * the Mandant filter check box only for the DELETES module, and fills the refresh interval combo
 * and preselects its entry. Nothing is written back to the context here. The OK click copies the
 * option set value and the selected interval into fields, and the check box handler copies its
 * state, so callers read WorkflowRedirectAction, RefreshInterval and FilterCurrentMandant after
 * the dialog closes. Both buttons close the dialog through their DialogResult.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;


using Infragistics.Win;

using Dralalio.Context;

namespace Dralalio.UACommonDlg
{
	/// <summary>
	/// Zusammenfassung für DlgWorkflowOptions.
	/// </summary>
	public class DlgWorkflowOptions : System.Windows.Forms.Form
	{
		private common_cs.UAFormManager uaFormManager1;
		private System.Windows.Forms.Panel DlgWorkflowRedirectAction_Fill_Panel;
		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet osView;
		private Infragistics.Win.Misc.UltraButton btnCancel;
		private Infragistics.Win.Misc.UltraButton btnOK;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Left;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Right;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Top;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Bottom;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceEnableMandantFilter;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditor1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Dralalio.Context.CUserContext _userContext = null;

		Dralalio.Context.CUserContextData.UserWorkflowRedirectTypes _wfRedirectAction = Dralalio.Context.CUserContextData.UserWorkflowRedirectTypes.Nothing;
		/// <summary>
		/// Milliseconds: 5 * 60 * 1000 = 300000, five minutes. This value is kept when no combo
		/// item matches the stored interval or when no item is selected at OK.
		/// </summary>
		int _nRefreshInterval = 5 * 60 * 1000; //5 Minuten
		bool _bFilterCurrentMandant = false;

		common_cs.UniarchModul _modul = common_cs.UniarchModul.UNKNOWN;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Holds the context's action from construction until an OK click replaces it with the
		/// choice from the option set.
		/// </summary>
		public Dralalio.Context.CUserContextData.UserWorkflowRedirectTypes WorkflowRedirectAction
		{
			get { return _wfRedirectAction; }
		}
		public int RefreshInterval
		{
			get { return _nRefreshInterval; }
			internal set { _nRefreshInterval = value; }
		}

		public bool FilterCurrentMandant
		{
			get { return _bFilterCurrentMandant; }
			internal set { _bFilterCurrentMandant = value; }
		}


		public DlgWorkflowOptions(Dralalio.Context.CUserContext userContext, common_cs.UniarchModul modul)
		{
			//
			// Erforderlich für Windows Form-Designer-Unterstützung
			//
			InitializeComponent();
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			_userContext = userContext;
			_modul = modul;

			_wfRedirectAction = _userContext.Data.WorkflowRedirectAction;

			// Item positions follow the order in InitializeComponent: index 0 is EMail senden
			// (DataValue 1), index 1 is Standard (3) and index 2 is Keine Aktion (2). A redirect
			// action matching neither case below leaves no item checked.
			if (_userContext.Data.IsStandardWorkflowRedirect==true)
			{
				osView.CheckedItem = osView.Items[1];
			}
			else
			{
				switch (_userContext.Data.WorkflowRedirectAction)
				{
					case Dralalio.Context.CUserContextData.UserWorkflowRedirectTypes.SendEmail:
						osView.CheckedItem = osView.Items[0];
						break;
					case Dralalio.Context.CUserContextData.UserWorkflowRedirectTypes.Nothing:
						osView.CheckedItem = osView.Items[2];
						break;
				}
			}

			// Any system redirect type other than the two handled leaves the text empty, which
			// gives the label "Standard ()".
			String sDisplayText = String.Empty;
			switch (_userContext.Data.SystemContext.Data.WorkflowRedirect)
			{
				case Context.CSystemContextData.WorkflowRedirectTypes.SendEmail:
					sDisplayText = "EMail senden";
					break;
				case Context.CSystemContextData.WorkflowRedirectTypes.Nothing:
					sDisplayText = "Keine Aktion";
					break;
			}

			osView.Items[1].DisplayText = string.Format("Standard ({0})", sDisplayText);

			if (modul == common_cs.UniarchModul.DELETES)
				uceEnableMandantFilter.Checked = _userContext.Data.EnableWorkflowCtrlMandFilter;
			else uceEnableMandantFilter.Visible = false;

			// The combo must be filled before SetComboDefaultValue can search it for the stored
			// interval.
			FillRefreshComboItems();
			SetComboDefaultValue();
		}

		/// <summary>
		/// Searches the combo for the item whose millisecond value equals the stored interval of
		/// the current module (UD_ for DELETES, UC_ otherwise). A stored value that is not a whole
		/// number of minutes from 1 to 30, e.g. 90000, selects nothing.
		/// </summary>
		private void SetComboDefaultValue()
		{
			int nIndex = -1;
			int nDefault = 0;
			if (_modul == common_cs.UniarchModul.DELETES)
			{
				nDefault = _userContext.Data.UD_Workflow_RefreshInterval;
			}
			else
				nDefault = _userContext.Data.UC_Workflow_RefreshInterval;

			for (int idx = 0; idx< ultraComboEditor1.Items.Count; idx++ )
			{
				ValueListItem objItem = ultraComboEditor1.Items[idx] as ValueListItem;
				if ((int)objItem.DataValue == nDefault)
				{
					nIndex = idx;
					break;
				}
			}

			if (nIndex != -1)
			{
				System.Console.WriteLine("---------------- Item Found.....");
				ultraComboEditor1.SelectedIndex = nIndex;
			}
		}

		/// <summary>
		/// Adds 30 items whose display text is in minutes and whose DataValue is in milliseconds,
		/// e.g. the item shown as "5" carries 300000.
		/// </summary>
		private void FillRefreshComboItems()
		{
			List<ValueListItem> itemArray = new List<ValueListItem>();
			for (int idx = 1; idx <= 30; idx++)
			{
				ValueListItem objItem = null;
				objItem = new ValueListItem(idx * 1000 * 60, idx.ToString());
				itemArray.Add(objItem);
			}
			ultraComboEditor1.Items.AddRange(itemArray.ToArray());

		}

		/// <summary>
		/// Runs before the dialog closes with OK. osView.Value is the checked item's DataValue (1,
		/// 3 or 2), which is converted to the enum by its number. The interval changes only if a
		/// combo item is selected.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			_wfRedirectAction = (Dralalio.Context.CUserContextData.UserWorkflowRedirectTypes)
				Enum.ToObject(typeof(Dralalio.Context.CUserContextData.UserWorkflowRedirectTypes), (int)osView.Value);
			if (ultraComboEditor1.SelectedItem != null)
				_nRefreshInterval = (int)ultraComboEditor1.SelectedItem.DataValue;
		}

		/// <summary>
		/// The field follows the check box only through this event and starts out false.
		/// </summary>
		private void uceEnableMandantFilter_CheckedChanged(object sender, EventArgs e)
		{
			_bFilterCurrentMandant = uceEnableMandantFilter.Checked;
		}

		/// <summary>
		/// Bereinigen, alle verwendeten Ressourcen freigeben.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Contained components are released only on an explicit Dispose call, not on the
			// finalizer path, where disposing is false.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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

			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();


			this.uaFormManager1 = new common_cs.UAFormManager();
			this.DlgWorkflowRedirectAction_Fill_Panel = new System.Windows.Forms.Panel();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraComboEditor1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.uceEnableMandantFilter = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.osView = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.btnOK = new Infragistics.Win.Misc.UltraButton();
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
			this.DlgWorkflowRedirectAction_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uceEnableMandantFilter)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.osView)).BeginInit();
			this.SuspendLayout();
			// 
			// uaFormManager1
			// 
			this.uaFormManager1.Form = this;
			this.uaFormManager1.UseAppStyling = false;
			this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
			// 
			// DlgWorkflowRedirectAction_Fill_Panel
			// 
			this.DlgWorkflowRedirectAction_Fill_Panel.Controls.Add(this.ultraLabel2);
			this.DlgWorkflowRedirectAction_Fill_Panel.Controls.Add(this.ultraComboEditor1);
			this.DlgWorkflowRedirectAction_Fill_Panel.Controls.Add(this.ultraLabel1);
			this.DlgWorkflowRedirectAction_Fill_Panel.Controls.Add(this.uceEnableMandantFilter);
			this.DlgWorkflowRedirectAction_Fill_Panel.Controls.Add(this.groupBox1);
			this.DlgWorkflowRedirectAction_Fill_Panel.Controls.Add(this.btnCancel);
			this.DlgWorkflowRedirectAction_Fill_Panel.Controls.Add(this.btnOK);
			this.DlgWorkflowRedirectAction_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.DlgWorkflowRedirectAction_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DlgWorkflowRedirectAction_Fill_Panel.Location = new System.Drawing.Point(8, 32);
			this.DlgWorkflowRedirectAction_Fill_Panel.Name = "DlgWorkflowRedirectAction_Fill_Panel";
			this.DlgWorkflowRedirectAction_Fill_Panel.Size = new System.Drawing.Size(278, 325);
			this.DlgWorkflowRedirectAction_Fill_Panel.TabIndex = 0;
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.Location = new System.Drawing.Point(148, 43);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(87, 18);
			this.ultraLabel2.TabIndex = 29;
			this.ultraLabel2.Text = "Minute(n)";
			// 
			// ultraComboEditor1
			// 
			this.ultraComboEditor1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.ultraComboEditor1.Location = new System.Drawing.Point(27, 40);
			this.ultraComboEditor1.Name = "ultraComboEditor1";
			this.ultraComboEditor1.Size = new System.Drawing.Size(114, 21);
			this.ultraComboEditor1.TabIndex = 0;
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Location = new System.Drawing.Point(27, 16);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(131, 17);
			this.ultraLabel1.TabIndex = 27;
			this.ultraLabel1.Text = "Aktualisierungs-Intervall :";
			// 
			// uceEnableMandantFilter
			// 
			this.uceEnableMandantFilter.Location = new System.Drawing.Point(27, 232);
			this.uceEnableMandantFilter.Name = "uceEnableMandantFilter";
			this.uceEnableMandantFilter.Size = new System.Drawing.Size(188, 20);
			this.uceEnableMandantFilter.TabIndex = 3;
			this.uceEnableMandantFilter.Text = "Aktuellen Mandant filtern";
			this.uceEnableMandantFilter.CheckedChanged += new System.EventHandler(this.uceEnableMandantFilter_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.osView);
			this.groupBox1.Location = new System.Drawing.Point(10, 76);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(255, 139);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Aktion bei Workflow Weiterleitung";
			// 
			// osView
			// 
			this.osView.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem1.DataValue = 1;
			valueListItem1.DisplayText = "EMail senden";
            valueListItem2.DataValue = 3;
			valueListItem2.DisplayText = "Standard";
            valueListItem3.DataValue = 2;
			valueListItem3.DisplayText = "Keine Aktion";
			this.osView.Items.AddRange(new Infragistics.Win.ValueListItem[] {
																			  valueListItem1,
																			  valueListItem2,
																			  valueListItem3});
			this.osView.ItemSpacingVertical = 12;
			this.osView.Location = new System.Drawing.Point(21, 27);
			this.osView.Name = "osView";
			this.osView.Size = new System.Drawing.Size(233, 84);
			this.osView.TabIndex = 2;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(157, 282);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 26);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Abbrechen";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(49, 282);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 26);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// _DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Left
			// 
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(191)), ((System.Byte)(219)), ((System.Byte)(255)));
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Left.Name = "_DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Left";
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 325);
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
			// 
			// _DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Right
			// 
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(191)), ((System.Byte)(219)), ((System.Byte)(255)));
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(286, 32);
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Right.Name = "_DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Right";
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 325);
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
			// 
			// _DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Top
			// 
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(191)), ((System.Byte)(219)), ((System.Byte)(255)));
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Top.Name = "_DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Top";
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(294, 32);
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
			// 
			// _DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Bottom
			// 
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(191)), ((System.Byte)(219)), ((System.Byte)(255)));
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 357);
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Bottom.Name = "_DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Bottom";
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(294, 8);
			this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
			// 
			// DlgWorkflowOptions
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(294, 365);
			this.Controls.Add(this.DlgWorkflowRedirectAction_Fill_Panel);
			this.Controls.Add(this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Left);
			this.Controls.Add(this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Right);
			this.Controls.Add(this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Top);
			this.Controls.Add(this._DlgWorkflowRedirectAction_UltraFormManager_Dock_Area_Bottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgWorkflowOptions";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Workflowoptionen";
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
			this.DlgWorkflowRedirectAction_Fill_Panel.ResumeLayout(false);
			this.DlgWorkflowRedirectAction_Fill_Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uceEnableMandantFilter)).EndInit();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.osView)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
