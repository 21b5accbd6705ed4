/*
 * A modal dialog for viewing and editing the status flags of an item: fixed, locked, archived,
 * exported to DMS, exported to FiBu, error and, optionally, a SEPA state. The caller sets the
 * CheckState properties before showing the form. The Load handler copies them into the check
 * editors, and the OK handler copies the editors back into the same fields. Cancel leaves those
 * fields as they were. The SEPA state is different: the radio button handlers write it whenever a
 * selection changes, not only on OK.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

using common_cs;

#endregion

namespace Dralalio.Thmb
{
	public class DlgStatus : System.Windows.Forms.Form
	{
		/// <summary>
		/// These hold the caller's input until Load and the user's choices after OK; Cancel does
		/// not touch them.
		/// </summary>
		private CheckState m_CheckStateFixed;
		private CheckState m_CheckStateLocked;
		private CheckState m_CheckStateArchived;
		private CheckState m_CheckStateExportedDms;
		private CheckState m_CheckStateExportedFibu;
		private CheckState m_CheckStateError;
		/// <summary>
		/// When true, Load forces Locked to Checked and disables it, so OK always returns Checked
		/// for Locked.
		/// </summary>
		private bool m_bReadOnlyFlag = false;

		/// <summary>
		/// When true, Load disables the Fixed editor, so its initial state is passed through
		/// unchanged.
		/// </summary>
		private bool _bSysContextDeleteFixDocOnlyAfterExportMode;

		/// <summary>
		/// When false, Load hides the SEPA group and shrinks the form.
		/// </summary>
		private bool _bSepa;

		/// <summary>
		/// Written by the SepaState setter and by every radio button CheckedChanged handler, so it
		/// may change even if the dialog is cancelled.
		/// </summary>
		private Dralalio.UACommonUD.SEPA_State m_SepaState;

		#region VS Form Designer Code

		private IContainer components = null;

		private System.Windows.Forms.Panel DlgStatus_Fill_Panel;
		private UltraCheckEditor uceExportedDms;
		private UltraCheckEditor uceArchived;
		private UltraCheckEditor uceLocked;
		private UltraButton ubtnCancel;
		private UltraButton ubtOK;
		private UltraCheckEditor uceExportedFibu;
		private UAFormManager uaFormManager1;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgStatus_UltraFormManager_Dock_Area_Left;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgStatus_UltraFormManager_Dock_Area_Right;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgStatus_UltraFormManager_Dock_Area_Top;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgStatus_UltraFormManager_Dock_Area_Bottom;
		private UltraCheckEditor uceFixed;
		private GroupBox gbSEPA;
		private RadioButton rbEXPORT_READY;
		private RadioButton rbPOSSIBLE;
		private RadioButton rbUNDEFINED;
		private RadioButton rbEXPORTED;
		private UltraCheckEditor uceError;

		#endregion

		public CheckState CheckStateFixed
		{
			get { return this.m_CheckStateFixed; }
			set { this.m_CheckStateFixed = value; }
		}

		public bool ReadOnlyFlag
		{
			get { return this.m_bReadOnlyFlag; }
			set { this.m_bReadOnlyFlag = value; }
		}

		public CheckState CheckStateLocked
		{
			get { return this.m_CheckStateLocked; }
			set { this.m_CheckStateLocked = value; }
		}

		public CheckState CheckStateArchived
		{
			get { return this.m_CheckStateArchived; }
			set { this.m_CheckStateArchived = value; }
		}

		public CheckState CheckStateExportedDMS
		{
			get { return this.m_CheckStateExportedDms; }
			set { this.m_CheckStateExportedDms = value; }
		}

		public CheckState CheckStateExportedFibu
		{
			get { return this.m_CheckStateExportedFibu; }
			set { this.m_CheckStateExportedFibu = value; }
		}
		
		public CheckState CheckStateError
		{
			get { return this.m_CheckStateError; }
			set { this.m_CheckStateError = value; }
		}

		public Dralalio.UACommonUD.SEPA_State SepaState
		{
			get
			{
				return this.m_SepaState;
			}
			set
			{
				// The value is stored before the radio buttons are set. Setting Checked raises
				// their CheckedChanged handlers, which also write this field. A value outside the
				// four cases leaves the buttons untouched.
				this.m_SepaState = value;

				switch (m_SepaState)
				{
					case UACommonUD.SEPA_State.UNDEFINED:
						this.rbUNDEFINED.Checked = true;
						this.rbPOSSIBLE.Checked = false;
						this.rbEXPORT_READY.Checked = false;
						this.rbEXPORTED.Checked = false;
						break;
					case UACommonUD.SEPA_State.POSSIBLE:
						this.rbUNDEFINED.Checked = false;
						this.rbPOSSIBLE.Checked = true;
						this.rbEXPORT_READY.Checked = false;
						this.rbEXPORTED.Checked = false;
						break;
					case UACommonUD.SEPA_State.EXPORT_READY:
						this.rbUNDEFINED.Checked = false;
						this.rbPOSSIBLE.Checked = false;
						this.rbEXPORT_READY.Checked = true;
						this.rbEXPORTED.Checked = false;
						break;
					case UACommonUD.SEPA_State.EXPORTED:
						this.rbUNDEFINED.Checked = false;
						this.rbPOSSIBLE.Checked = false;
						this.rbEXPORT_READY.Checked = false;
						this.rbEXPORTED.Checked = true;
						break;
				}
			}
		}

		/// <summary>
		/// InitializeComponent must run first, because the SepaState setter and Load use the
		/// controls it creates. When Modul is FIBU, the FiBu check editor gets a different label.
		/// </summary>
		public DlgStatus(UniarchModul Modul, bool bSysContextSBAFix, bool bSepa = false)
		{
			this.InitializeComponent();

			this.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

			this._bSysContextDeleteFixDocOnlyAfterExportMode = bSysContextSBAFix;

			this._bSepa = bSepa;

			if (Modul == UniarchModul.FIBU)
			{
				this.uceExportedFibu.Text = "Index exportiert";
			}
		}

		private void DlgStatus_Load(object sender, System.EventArgs e)
		{
			// The guard keeps designer hosting from pushing runtime state into the controls.
			if (false == DesignMode)
			{
				this.uceFixed.CheckState = m_CheckStateFixed;
				this.uceLocked.CheckState = m_CheckStateLocked;
				this.uceArchived.CheckState = m_CheckStateArchived;
				this.uceExportedDms.CheckState = m_CheckStateExportedDms;
				this.uceExportedFibu.CheckState = m_CheckStateExportedFibu;
				this.uceError.CheckState = m_CheckStateError;

				// The error flag can only be cleared here, never set: it starts enabled only when
				// already Checked, and unchecking it disables it.
				this.uceError.Enabled = (m_CheckStateError == CheckState.Checked);

				if (m_bReadOnlyFlag)
				{
					this.uceLocked.CheckState = CheckState.Checked;
					this.uceLocked.Enabled = false;
				}

				if (this._bSysContextDeleteFixDocOnlyAfterExportMode)
				{
					this.uceFixed.Enabled = false;
				}

				if (!this._bSepa)
				{
					// Example: the group is 106 high, so a form of height H becomes H minus 106.
					// This removes the gap the hidden group would leave.
					int iDelta = this.gbSEPA.Size.Height;

					this.gbSEPA.Visible = false;

					this.Size = new Size(this.Size.Width, 
						                 this.Size.Height - iDelta);
				}
			}
		}

		private void ubtOK_Click(object sender, System.EventArgs e)
		{
			// This runs before DialogResult is set, so the properties hold the edited values once
			// ShowDialog returns OK. SepaState is not read here.
			m_CheckStateFixed = uceFixed.CheckState;
			m_CheckStateLocked = uceLocked.CheckState;
			m_CheckStateArchived = uceArchived.CheckState;
			m_CheckStateExportedDms = uceExportedDms.CheckState;
			m_CheckStateExportedFibu = uceExportedFibu.CheckState;
			m_CheckStateError = uceError.CheckState;

			this.DialogResult = DialogResult.OK;
		}

		private void ubtnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void uceExportedDms_Click(object sender, System.EventArgs e)
		{
			// Clicking either export editor resolves the other one's Indeterminate state to
			// Unchecked. A mixed state therefore cannot survive once the user touches either
			// export flag.
			if (this.uceExportedFibu.CheckState == CheckState.Indeterminate)
			{
				this.uceExportedFibu.CheckState = CheckState.Unchecked;
			}
		}

		private void uceExportedFibu_Click(object sender, System.EventArgs e)
		{
			if (this.uceExportedDms.CheckState == CheckState.Indeterminate)
			{
				this.uceExportedDms.CheckState = CheckState.Unchecked;
			}
		}

		private void uceError_CheckedChanged(object sender, EventArgs e)
		{
			// Indeterminate is turned into Unchecked, so this editor never ends in a mixed state
			// after a change.
			if (this.uceError.CheckState == CheckState.Indeterminate)
			{
				this.uceError.CheckState = CheckState.Unchecked;
			}

			this.uceError.Enabled = (this.uceError.CheckState == CheckState.Checked);
		}

		private void rbUNDEFINED_CheckedChanged(object sender, EventArgs e)
		{
			// CheckedChanged fires when a button is unchecked as well as when it is checked, so
			// this line also runs when the button loses its selection.
			this.m_SepaState = UACommonUD.SEPA_State.UNDEFINED;

		}

		private void rbPOSSIBLE_CheckedChanged(object sender, EventArgs e)
		{
			this.m_SepaState = UACommonUD.SEPA_State.POSSIBLE;
		}

		private void rbEXPORT_READY_CheckedChanged(object sender, EventArgs e)
		{
			this.m_SepaState = Dralalio.UACommonUD.SEPA_State.EXPORT_READY;
		}

		private void rbEXPORTED_CheckedChanged(object sender, EventArgs e)
		{
			this.m_SepaState = Dralalio.UACommonUD.SEPA_State.EXPORTED;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the components container is disposed explicitly; the controls are released
			// through the base Form.
			if (disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			
			base.Dispose(disposing);
		}

		#region VS Form Designer Code

		/// <summary>
		/// Builds and lays out every control, and wires the Load, Click and CheckedChanged handlers
		/// that the rest of the class relies on.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.DlgStatus_Fill_Panel = new System.Windows.Forms.Panel();
			this.uceError = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.gbSEPA = new System.Windows.Forms.GroupBox();
			this.rbEXPORTED = new System.Windows.Forms.RadioButton();
			this.rbEXPORT_READY = new System.Windows.Forms.RadioButton();
			this.rbPOSSIBLE = new System.Windows.Forms.RadioButton();
			this.rbUNDEFINED = new System.Windows.Forms.RadioButton();
			this.uceFixed = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.uceExportedFibu = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ubtnCancel = new Infragistics.Win.Misc.UltraButton();
			this.ubtOK = new Infragistics.Win.Misc.UltraButton();
			this.uceExportedDms = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.uceArchived = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.uceLocked = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this._DlgStatus_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.uaFormManager1 = new UAFormManager();
			this._DlgStatus_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgStatus_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgStatus_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.DlgStatus_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uceError)).BeginInit();
			this.gbSEPA.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uceFixed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uceExportedFibu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uceExportedDms)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uceArchived)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uceLocked)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// DlgStatus_Fill_Panel
			// 
			this.DlgStatus_Fill_Panel.Controls.Add(this.uceError);
			this.DlgStatus_Fill_Panel.Controls.Add(this.gbSEPA);
			this.DlgStatus_Fill_Panel.Controls.Add(this.uceFixed);
			this.DlgStatus_Fill_Panel.Controls.Add(this.uceExportedFibu);
			this.DlgStatus_Fill_Panel.Controls.Add(this.ubtnCancel);
			this.DlgStatus_Fill_Panel.Controls.Add(this.ubtOK);
			this.DlgStatus_Fill_Panel.Controls.Add(this.uceExportedDms);
			this.DlgStatus_Fill_Panel.Controls.Add(this.uceArchived);
			this.DlgStatus_Fill_Panel.Controls.Add(this.uceLocked);
			this.DlgStatus_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.DlgStatus_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DlgStatus_Fill_Panel.Location = new System.Drawing.Point(8, 32);
			this.DlgStatus_Fill_Panel.Name = "DlgStatus_Fill_Panel";
			this.DlgStatus_Fill_Panel.Size = new System.Drawing.Size(183, 324);
			this.DlgStatus_Fill_Panel.TabIndex = 0;
			// 
			// uceError
			// 
			this.uceError.Location = new System.Drawing.Point(22, 148);
			this.uceError.Name = "uceError";
			this.uceError.Size = new System.Drawing.Size(120, 20);
			this.uceError.TabIndex = 8;
			this.uceError.Text = "Fehlerhaft";
			this.uceError.CheckedChanged += new System.EventHandler(this.uceError_CheckedChanged);
			// 
			// gbSEPA
			// 
			this.gbSEPA.Controls.Add(this.rbEXPORTED);
			this.gbSEPA.Controls.Add(this.rbEXPORT_READY);
			this.gbSEPA.Controls.Add(this.rbPOSSIBLE);
			this.gbSEPA.Controls.Add(this.rbUNDEFINED);
			this.gbSEPA.Location = new System.Drawing.Point(14, 174);
			this.gbSEPA.Name = "gbSEPA";
			this.gbSEPA.Size = new System.Drawing.Size(156, 106);
			this.gbSEPA.TabIndex = 7;
			this.gbSEPA.TabStop = false;
			this.gbSEPA.Text = "SEPA";
			// 
			// rbEXPORTED
			// 
			this.rbEXPORTED.AutoSize = true;
			this.rbEXPORTED.Location = new System.Drawing.Point(5, 83);
			this.rbEXPORTED.Name = "rbEXPORTED";
			this.rbEXPORTED.Size = new System.Drawing.Size(69, 17);
			this.rbEXPORTED.TabIndex = 3;
			this.rbEXPORTED.TabStop = true;
			this.rbEXPORTED.Text = "Exportiert";
			this.rbEXPORTED.UseVisualStyleBackColor = true;
			this.rbEXPORTED.CheckedChanged += new System.EventHandler(this.rbEXPORTED_CheckedChanged);
			// 
			// rbEXPORT_READY
			// 
			this.rbEXPORT_READY.AutoSize = true;
			this.rbEXPORT_READY.Location = new System.Drawing.Point(5, 60);
			this.rbEXPORT_READY.Name = "rbEXPORT_READY";
			this.rbEXPORT_READY.Size = new System.Drawing.Size(129, 17);
			this.rbEXPORT_READY.TabIndex = 2;
			this.rbEXPORT_READY.TabStop = true;
			this.rbEXPORT_READY.Text = "Daten sind vollständig";
			this.rbEXPORT_READY.UseVisualStyleBackColor = true;
			this.rbEXPORT_READY.CheckedChanged += new System.EventHandler(this.rbEXPORT_READY_CheckedChanged);
			// 
			// rbPOSSIBLE
			// 
			this.rbPOSSIBLE.AutoSize = true;
			this.rbPOSSIBLE.Location = new System.Drawing.Point(5, 39);
			this.rbPOSSIBLE.Name = "rbPOSSIBLE";
			this.rbPOSSIBLE.Size = new System.Drawing.Size(105, 17);
			this.rbPOSSIBLE.TabIndex = 1;
			this.rbPOSSIBLE.TabStop = true;
			this.rbPOSSIBLE.Text = "SEPA ist möglich";
			this.rbPOSSIBLE.UseVisualStyleBackColor = true;
			this.rbPOSSIBLE.CheckedChanged += new System.EventHandler(this.rbPOSSIBLE_CheckedChanged);
			// 
			// rbUNDEFINED
			// 
			this.rbUNDEFINED.AutoSize = true;
			this.rbUNDEFINED.Location = new System.Drawing.Point(5, 16);
			this.rbUNDEFINED.Name = "rbUNDEFINED";
			this.rbUNDEFINED.Size = new System.Drawing.Size(89, 17);
			this.rbUNDEFINED.TabIndex = 0;
			this.rbUNDEFINED.TabStop = true;
			this.rbUNDEFINED.Text = "Nicht Gesetzt";
			this.rbUNDEFINED.UseVisualStyleBackColor = true;
			this.rbUNDEFINED.CheckedChanged += new System.EventHandler(this.rbUNDEFINED_CheckedChanged);
			// 
			// uceFixed
			// 
			this.uceFixed.Location = new System.Drawing.Point(22, 44);
			this.uceFixed.Name = "uceFixed";
			this.uceFixed.Size = new System.Drawing.Size(120, 20);
			this.uceFixed.TabIndex = 6;
			this.uceFixed.Text = "Fixiert";
			// 
			// uceExportedFibu
			// 
			this.uceExportedFibu.Location = new System.Drawing.Point(22, 70);
			this.uceExportedFibu.Name = "uceExportedFibu";
			this.uceExportedFibu.Size = new System.Drawing.Size(120, 20);
			this.uceExportedFibu.TabIndex = 3;
			this.uceExportedFibu.Text = "Exportiert FiBu";
			this.uceExportedFibu.Click += new System.EventHandler(this.uceExportedFibu_Click);
			// 
			// ubtnCancel
			// 
			this.ubtnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom);
			this.ubtnCancel.Location = new System.Drawing.Point(95, 289);
			this.ubtnCancel.Name = "ubtnCancel";
			this.ubtnCancel.Size = new System.Drawing.Size(75, 23);
			this.ubtnCancel.TabIndex = 5;
			this.ubtnCancel.Text = "Abbrechen";
			this.ubtnCancel.Click += new System.EventHandler(this.ubtnCancel_Click);
			// 
			// ubtOK
			// 
			this.ubtOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom);
			this.ubtOK.Location = new System.Drawing.Point(14, 289);
			this.ubtOK.Name = "ubtOK";
			this.ubtOK.Size = new System.Drawing.Size(75, 23);
			this.ubtOK.TabIndex = 4;
			this.ubtOK.Text = "OK";
			this.ubtOK.Click += new System.EventHandler(this.ubtOK_Click);
			// 
			// uceExportedDms
			// 
			this.uceExportedDms.Location = new System.Drawing.Point(22, 96);
			this.uceExportedDms.Name = "uceExportedDms";
			this.uceExportedDms.Size = new System.Drawing.Size(120, 20);
			this.uceExportedDms.TabIndex = 2;
			this.uceExportedDms.Text = "Exportiert DMS";
			this.uceExportedDms.Click += new System.EventHandler(this.uceExportedDms_Click);
			// 
			// uceArchived
			// 
			this.uceArchived.Location = new System.Drawing.Point(22, 122);
			this.uceArchived.Name = "uceArchived";
			this.uceArchived.Size = new System.Drawing.Size(120, 20);
			this.uceArchived.TabIndex = 1;
			this.uceArchived.Text = "Archiviert";
			// 
			// uceLocked
			// 
			this.uceLocked.Location = new System.Drawing.Point(22, 18);
			this.uceLocked.Name = "uceLocked";
			this.uceLocked.Size = new System.Drawing.Size(120, 20);
			this.uceLocked.TabIndex = 0;
			this.uceLocked.Text = "Gesperrt";
			// 
			// _DlgStatus_UltraFormManager_Dock_Area_Left
			// 
			this._DlgStatus_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgStatus_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			this._DlgStatus_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this._DlgStatus_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgStatus_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
			this._DlgStatus_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
			this._DlgStatus_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
			this._DlgStatus_UltraFormManager_Dock_Area_Left.Name = "_DlgStatus_UltraFormManager_Dock_Area_Left";
			this._DlgStatus_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 324);
			this._DlgStatus_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
			// 
			// uaFormManager1
			// 
			this.uaFormManager1.Enabled = false;
			this.uaFormManager1.Form = this;
			this.uaFormManager1.UseAppStyling = false;
			this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
			this.uaFormManager1.Visible = false;
			// 
			// _DlgStatus_UltraFormManager_Dock_Area_Right
			// 
			this._DlgStatus_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgStatus_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			this._DlgStatus_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this._DlgStatus_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgStatus_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
			this._DlgStatus_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
			this._DlgStatus_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(191, 32);
			this._DlgStatus_UltraFormManager_Dock_Area_Right.Name = "_DlgStatus_UltraFormManager_Dock_Area_Right";
			this._DlgStatus_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 324);
			this._DlgStatus_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
			// 
			// _DlgStatus_UltraFormManager_Dock_Area_Top
			// 
			this._DlgStatus_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgStatus_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			this._DlgStatus_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this._DlgStatus_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgStatus_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
			this._DlgStatus_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._DlgStatus_UltraFormManager_Dock_Area_Top.Name = "_DlgStatus_UltraFormManager_Dock_Area_Top";
			this._DlgStatus_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(199, 32);
			this._DlgStatus_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
			// 
			// _DlgStatus_UltraFormManager_Dock_Area_Bottom
			// 
			this._DlgStatus_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgStatus_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			this._DlgStatus_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this._DlgStatus_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgStatus_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
			this._DlgStatus_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
			this._DlgStatus_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 356);
			this._DlgStatus_UltraFormManager_Dock_Area_Bottom.Name = "_DlgStatus_UltraFormManager_Dock_Area_Bottom";
			this._DlgStatus_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(199, 8);
			this._DlgStatus_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
			// 
			// DlgStatus
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(199, 364);
			this.Controls.Add(this.DlgStatus_Fill_Panel);
			this.Controls.Add(this._DlgStatus_UltraFormManager_Dock_Area_Left);
			this.Controls.Add(this._DlgStatus_UltraFormManager_Dock_Area_Right);
			this.Controls.Add(this._DlgStatus_UltraFormManager_Dock_Area_Top);
			this.Controls.Add(this._DlgStatus_UltraFormManager_Dock_Area_Bottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgStatus";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Status  ändern";
			this.Load += new System.EventHandler(this.DlgStatus_Load);
			this.DlgStatus_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uceError)).EndInit();
			this.gbSEPA.ResumeLayout(false);
			this.gbSEPA.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uceFixed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uceExportedFibu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uceExportedDms)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uceArchived)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uceLocked)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
