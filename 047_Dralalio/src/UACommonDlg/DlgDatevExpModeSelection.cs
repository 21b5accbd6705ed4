/*
 * A modal Windows Forms dialog for choosing DATEV export options: the accounting export with
 * optional locking and an optional document-link export, the DIMP document and archive exports
 * with their sub-options, the DMS format, and the DIMP export directory. The constructor copies
 * the caller's values into private fields. The Load handler copies those fields into the controls
 * while bInLoadFlag is set. The apply handler copies the controls back into the fields, validates
 * them and closes the dialog with OK. The caller then reads the results through read-only
 * properties. ShowWithoutSysParam is an alternative to ShowDialog that locks the format and
 * directory controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dralalio.UACommonDlg
{
	/// <summary>
	/// Datev Exportmodus auswählen
	/// </summary>
	public class DlgDatevExpModeSelection : System.Windows.Forms.Form
	{
		private common_cs.UAFormManager uaFormManager1;
		private Infragistics.Win.Misc.UltraPanel CDlgDatevProExpModeSelection_Fill_Panel;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Left;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Right;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Top;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Bottom;
		private Infragistics.Win.Misc.UltraButton btnApply;
		private Infragistics.Win.Misc.UltraButton ubtnCancel;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbDIMP_Archiv;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbDIMP_Beleg;
		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbAnnoBranding;
		private System.Windows.Forms.Button btnDIMP_ExpDirSelect;
		private System.Windows.Forms.Label lExpDir;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor uteDIMP_ExpDir;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbBELEG_STATUS;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbDOKU_STATUS;
		private System.Windows.Forms.GroupBox gb_Archiv;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbDIMP_Archiv_KF;
		private System.Windows.Forms.GroupBox gb_Beleg;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbDIMP_Beleg_KF;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbDIMP_Beleg_Origins;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbDIMP_Archiv_Origins;
		private System.Windows.Forms.GroupBox groupBox2;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbDTV_FESTSCHREIBUNG;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbDTV_Pro;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbDTV_BelegLink_TORDALIO1;
		private System.Windows.Forms.RadioButton rbDmsXML;
		private System.Windows.Forms.RadioButton rbDmsClassic;

		/// <summary>
		/// These fields back the read-only properties. The constructor seeds them, the Load handler
		/// shows them, and the apply handler or the checkbox handlers overwrite them.
		/// </summary>
		private bool _bDTV_BU_EXPORT = true;
		private bool _bDIMP_BELEG = false;
		private bool _bDIMP_ARCHIV = false;

        private bool _bBELEG_STATUS = false;
        private bool _bDOKU_STATUS = false;

		private bool _bDIMP_BELEG_KANNFELDER = false;
		private bool _bDIMP_ARCHIV_KANNFELDER = false;
		private bool _bDIMP_BELEG_ORIGINS = false;
		private bool _bDIMP_ARCHIV_ORIGINS = false;

        private bool _bDTV_PRO_FESTSCHREIBUNG = false;
        private bool _bDTV_BELEGLINK_TORDALIO1 = false;

        /// <summary>
        /// Starts with the caller's value. It is switched to true when the user confirms the prompt
        /// in the document-link BeforeCheckStateChanged handler.
        /// </summary>
        private bool _bArchivierenIntern = false;

		/// <summary>
		/// Set only by ShowWithoutSysParam. When true, Load disables the format and directory
		/// controls, EnablingDimpSubOption keeps the directory editor disabled, and the apply
		/// handler skips the directory checks.
		/// </summary>
		private bool _SysParamDisabled = false;
		private bool _bAnnobrennding = false;

		private string _sDIMP_ExpDir = "";
        private bool _bDatevConnectModus = false;

        /// <summary>
        /// The value 1 selects the DMS XML radio button and any other value selects DMS classic.
        /// The apply handler writes back only 0 or 1.
        /// </summary>
        private int _nDIMP_Version = 0;
        /// <summary>
        /// True only while the Load handler fills the controls. This keeps the document-link
        /// confirmation prompt from firing on programmatic changes.
        /// </summary>
        private bool bInLoadFlag = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public DlgDatevExpModeSelection(bool bDTV_BU_EXPORT, int nDIMP_Version, bool bDIMP_BELEG, bool bDIMP_ARCHIV, bool bAnnobrennding, 
			string	sDIMP_ExpDir, bool bBELEG_STATUS, bool bDOKU_STATUS, bool bDIMP_BELEG_KANNFELDER,
			bool bDIMP_ARCHIV_KANNFELDER, bool bDIMP_BELEG_ORIGINS,  bool bDIMP_ARCHIV_ORIGINS, bool bDTV_PRO_FESTSCHREIBUNG, 
            bool bDatevConnectModus,
            bool bDTV_PRO_BELEGLINK_TORDALIO1,
            bool bArchivierenIntern
            )
		{
			_bDTV_BU_EXPORT = bDTV_BU_EXPORT;
			_nDIMP_Version = nDIMP_Version;
			_bDIMP_BELEG = bDIMP_BELEG;
			_bDIMP_ARCHIV = bDIMP_ARCHIV;
			_bAnnobrennding = bAnnobrennding;
			_sDIMP_ExpDir = sDIMP_ExpDir;
			_bBELEG_STATUS = bBELEG_STATUS;
			_bDOKU_STATUS = bDOKU_STATUS;
			_bDIMP_BELEG_KANNFELDER = bDIMP_BELEG_KANNFELDER;
			_bDIMP_ARCHIV_KANNFELDER = bDIMP_ARCHIV_KANNFELDER;
			_bDIMP_BELEG_ORIGINS = bDIMP_BELEG_ORIGINS;
			_bDIMP_ARCHIV_ORIGINS = bDIMP_ARCHIV_ORIGINS;
			_bDTV_PRO_FESTSCHREIBUNG = bDTV_PRO_FESTSCHREIBUNG;
			_bDatevConnectModus = bDatevConnectModus;
            _bDTV_BELEGLINK_TORDALIO1 = bDTV_PRO_BELEGLINK_TORDALIO1;
            _bArchivierenIntern = bArchivierenIntern;
			
            // When the document link is on, both DIMP flags are forced off before the controls
            // exist, whatever the caller passed. Load then shows them unchecked.
            if(bDTV_PRO_BELEGLINK_TORDALIO1) {
                _bDIMP_BELEG = false;
                _bDIMP_ARCHIV = false;
            }
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Default Winforms Font
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			// Titelanpassung für DTVconnect
			if(bDatevConnectModus) 
			{
				this.Text= "DATEVconnect Export";
				groupBox2.Text = "DATEVconnect";
			}
            else
            {
				this.Text = "DATEV Rechnungswesen pro Export";
			}

			// Load is wired here rather than in InitializeComponent.
			this.Load += new EventHandler(CDlgDatevExpModeSelection_Load);
		}

		/// <summary>
		/// Sets the flag before ShowDialog so that the Load handler, which runs during ShowDialog,
		/// already sees it.
		/// </summary>
		public DialogResult ShowWithoutSysParam() 
		{
			_SysParamDisabled = true;
			return ShowDialog();
		}

		private void CDlgDatevExpModeSelection_Load(object sender, System.EventArgs e)
		{
			if(_SysParamDisabled) 
			{
				rbDmsClassic.Enabled = false;
				rbDmsXML.Enabled = false;
				lExpDir.Enabled = false;
				uteDIMP_ExpDir.Enabled = false;
				btnDIMP_ExpDirSelect.Enabled = false;
			}

			bInLoadFlag = true;

			// Setting this checkbox triggers uchbDTV_Pro_CheckedChanged, which enables or disables
			// the locking checkbox. The same rule is applied explicitly at 167 in case no change
			// event fires.
			uchbDTV_Pro.Checked = _bDTV_BU_EXPORT;

			if(_nDIMP_Version == 1)
				rbDmsXML.Checked = true;
			else
				rbDmsClassic.Checked = true;

			// A change here triggers the DIMP CheckedChanged handlers, which write the flag back
			// and call EnablingDimpSubOption.
			uchbDIMP_Beleg.Checked = _bDIMP_BELEG;
			uchbDIMP_Archiv.Checked = _bDIMP_ARCHIV;

			uchbAnnoBranding.Checked = _bAnnobrennding;
			uchbBELEG_STATUS.Checked = _bBELEG_STATUS;
			uchbDOKU_STATUS.Checked = _bDOKU_STATUS;
			uchbDIMP_Beleg_KF.Checked = _bDIMP_BELEG_KANNFELDER;
			uchbDIMP_Archiv_KF.Checked = _bDIMP_ARCHIV_KANNFELDER;
			uchbDIMP_Beleg_Origins.Checked = _bDIMP_BELEG_ORIGINS;
			uchbDIMP_Archiv_Origins.Checked = _bDIMP_ARCHIV_ORIGINS;

			uteDIMP_ExpDir.Text = _sDIMP_ExpDir;

			uchbDTV_FESTSCHREIBUNG.Checked = _bDTV_PRO_FESTSCHREIBUNG;
			uchbDTV_FESTSCHREIBUNG.Enabled = uchbDTV_Pro.Checked;

            // When this becomes checked, the before-change handler skips its prompt because
            // bInLoadFlag is set. The CheckedChanged handler then unchecks and disables both DIMP
            // checkboxes.
            uchbDTV_BelegLink_TORDALIO1.Checked = _bDTV_BELEGLINK_TORDALIO1;
			// This only warns. None of the flags are changed.
			if(_bDTV_BELEGLINK_TORDALIO1 && !_bArchivierenIntern) {
				MessageBox.Show("Die Einstellung 'Dralalio-Beleglink exportieren' benötigt die Verwendung von Dralalio. Diese ist zur Zeit abgeschaltet!",
					"DATEV Rechnungswesen pro", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			// Called explicitly because CheckedChanged fires only on an actual change. For
			// example, if both DIMP flags arrive false and branding arrives true, no event fires
			// and this call clears branding again.
			EnablingDimpSubOption();
			bInLoadFlag = false;
		}

		private void ubtnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Returning without setting DialogResult keeps the dialog open for corrections. Setting it
		/// to OK closes the modal dialog. The Kann-Felder flags are not read here and keep whatever
		/// their CheckedChanged handlers last wrote.
		/// </summary>
		private void btnDoExport_Click(object sender, System.EventArgs e)
		{
			_bDTV_BU_EXPORT = uchbDTV_Pro.Checked;
			_bDIMP_BELEG = uchbDIMP_Beleg.Checked;
			_bDIMP_ARCHIV = uchbDIMP_Archiv.Checked;

			_bAnnobrennding = uchbAnnoBranding.Checked;
			_sDIMP_ExpDir = uteDIMP_ExpDir.Text;
			_bBELEG_STATUS = uchbBELEG_STATUS.Checked;
			_bDOKU_STATUS = uchbDOKU_STATUS.Checked;
			_bDIMP_BELEG_ORIGINS = uchbDIMP_Beleg_Origins.Checked;
			_bDIMP_ARCHIV_ORIGINS = uchbDIMP_Archiv_Origins.Checked;
			_bDTV_PRO_FESTSCHREIBUNG = uchbDTV_FESTSCHREIBUNG.Checked;
            _bDTV_BELEGLINK_TORDALIO1 = uchbDTV_BelegLink_TORDALIO1.Checked;

            // Maps the radio buttons back to the number: classic gives 0 and XML gives 1.
            if (rbDmsClassic.Checked)
                _nDIMP_Version = 0;
            else
                _nDIMP_Version = 1;

            // At least one of the three exports must be selected, or the dialog stays open.
            if (!_bDTV_BU_EXPORT && !_bDIMP_BELEG && !_bDIMP_ARCHIV)
			{
				MessageBox.Show("Bitte wählen Sie mindestens einen Modus aus!", "Datev Export");
                return;
			}
			else
			{
				string sHeadline = "Export-Verzeichnis für DIMP  Schnittstelle";
				// The directory is checked only when a DIMP export is selected. The accounting
				// export alone needs no directory.
				if(_bDIMP_BELEG || _bDIMP_ARCHIV) 
				{
					if(string.IsNullOrEmpty(_sDIMP_ExpDir)) 
					{
						// In SysParam mode the hint is shown without a return. The existence check
						// below is also skipped, so the dialog closes with OK and an empty
						// directory.
						if(_SysParamDisabled) {
							MessageBox.Show("Bitte geben Sie ein Export-Verzeichnis für DIMP-Schnittstelle an (Datei > Einstellungen > DIMP-Einstellungen).",
								sHeadline);
						}
						else {
							MessageBox.Show("Bitte geben Sie ein Export-Verzeichnis für DIMP-Schnittstelle an.",
								sHeadline);
							return;						
						}
					}

					// Verzeichnis prüfen
					if(!_SysParamDisabled && (_bDIMP_ARCHIV || _bDIMP_BELEG) && !string.IsNullOrEmpty(_sDIMP_ExpDir))
					{
						bool dirExists = false;
						string e_Message = "";
						try {
							dirExists = System.IO.Directory.Exists(_sDIMP_ExpDir);
						}
						catch(System.Exception ex)
						{
							e_Message = ex.Message;
							dirExists = false;
						}
						if(!dirExists) {
							MessageBox.Show(string.Format("Der Pfad '{0}' existiert nicht oder nicht erreichbar. {1}{2} ", 
								_sDIMP_ExpDir, System.Environment.NewLine, e_Message), sHeadline);
							return;
						}
					}		

				}
				DialogResult = DialogResult.OK;
			}
		}

		private void uchbDIMP_Beleg_CheckedChanged(object sender, System.EventArgs e)
		{
			_bDIMP_BELEG = uchbDIMP_Beleg.Checked;
			EnablingDimpSubOption();
		}

		/// <summary>
		/// Reads the fields, not the checkboxes, so callers must update _bDIMP_BELEG or
		/// _bDIMP_ARCHIV first. Each sub-option group is enabled only while its export flag is set.
		/// </summary>
		private void EnablingDimpSubOption()
		{
			gb_Beleg.Enabled = _bDIMP_BELEG;

			gb_Archiv.Enabled = _bDIMP_ARCHIV;

			// With no DIMP export selected, branding is forced off in both the field and the
			// checkbox, and the directory editor is disabled. The browse button is not touched
			// here.
			if(!_bDIMP_BELEG && !_bDIMP_ARCHIV)
			{
				_bAnnobrennding = false;
				uchbAnnoBranding.Checked = _bAnnobrennding;
				uchbAnnoBranding.Enabled = false;
				uteDIMP_ExpDir.Enabled = false;
			} else {
				uchbAnnoBranding.Enabled = true;
				
				if(!_SysParamDisabled)
					uteDIMP_ExpDir.Enabled = true;
			}

		}

		private void uchbDIMP_Archiv_CheckedChanged(object sender, System.EventArgs e)
		{
			_bDIMP_ARCHIV = uchbDIMP_Archiv.Checked;
			EnablingDimpSubOption();
		}

		/// <summary>
		/// Uses a fresh FolderBrowserDialog, not folderBrowserDialog1. It starts at the Desktop
		/// when no directory is known and otherwise preselects the current one. Cancelling the
		/// browser leaves the field and the text unchanged.
		/// </summary>
		private void btnDIMP_ExpDirSelect_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.FolderBrowserDialog fd = new System.Windows.Forms.FolderBrowserDialog();

			if(String.IsNullOrEmpty(_sDIMP_ExpDir)) 
			{
				fd.RootFolder = Environment.SpecialFolder.Desktop;
			} 
			else 
			{
				fd.SelectedPath = _sDIMP_ExpDir;
			}
			
			if( fd.ShowDialog() == DialogResult.OK )
			{
				_sDIMP_ExpDir = fd.SelectedPath;
				uteDIMP_ExpDir.Text = _sDIMP_ExpDir;
			}
		}

		private void uchbBELEG_STATUS_CheckedChanged(object sender, System.EventArgs e)
		{
			_bBELEG_STATUS = uchbBELEG_STATUS.Checked;
		}

		private void uchbDOKU_STATUS_CheckedChanged(object sender, System.EventArgs e)
		{
			_bDOKU_STATUS = uchbDOKU_STATUS.Checked;
		}

		private void uchbDIMP_Beleg_KF_CheckedChanged(object sender, System.EventArgs e)
		{
			_bDIMP_BELEG_KANNFELDER = uchbDIMP_Beleg_KF.Checked;
		}

		private void uchbDIMP_Archiv_KF_CheckedChanged(object sender, System.EventArgs e)
		{
			_bDIMP_ARCHIV_KANNFELDER = uchbDIMP_Archiv_KF.Checked;
		}

		/// <summary>
		/// Locking is selectable only while the accounting export is checked. Disabling it keeps
		/// its checked state, and the apply handler still reads that state.
		/// </summary>
		private void uchbDTV_Pro_CheckedChanged(object sender, System.EventArgs e)
		{
			uchbDTV_FESTSCHREIBUNG.Enabled = uchbDTV_Pro.Checked;
		}

		private void uchbDTV_FESTSCHREIBUNG_CheckedChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Keeps the document link and the DIMP exports mutually exclusive. Unchecking the DIMP
		/// boxes triggers their handlers, which clear the flags and refresh the sub-options.
		/// </summary>
		private void uchbDTV_BelegLink_TORDALIO1_CheckedChanged(object sender, EventArgs e)
		{
            if (uchbDTV_BelegLink_TORDALIO1.Checked) {
				uchbDIMP_Archiv.Checked = false;
				uchbDIMP_Beleg.Checked = false;
				uchbDIMP_Archiv.Enabled = false;
				uchbDIMP_Beleg.Enabled = false;
			}
			else {
				uchbDIMP_Archiv.Enabled = true;
				uchbDIMP_Beleg.Enabled = true;
			}
		}

		/// <summary>
		/// Checked still holds the value before the change. Only a switch from unchecked to
		/// checked, made by the user, asks for confirmation. Answering No cancels the change.
		/// Answering Yes turns internal archiving on, with extra wording when it was off.
		/// Unchecking never prompts.
		/// </summary>
		private void uchbDTV_BelegLink_TORDALIO1_BeforeCheckStateChanged(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool bChecked = uchbDTV_BelegLink_TORDALIO1.Checked;

			if(!bInLoadFlag) {
				if(!bChecked) {
					string msgInfo = "Die Aktivierung setzt entsprechend konfigurierte\"Datev Connector Drittanbieter\" voraus. Fortfahren?";
					if(!_bArchivierenIntern) {
						msgInfo = "Voraussetzung für das Exportieren des Beleglinks ist das interne Archivieren.\r\n"+
							"Soll dieses nun aktiviert werden?\r\n\r\n"+
							"Hinweis:  Die Aktivierung setzt entsprechend konfigurierte \"Datev Connector Drittanbieter\" voraus.";
					}
					DialogResult dlgResult = MessageBox.Show(this, msgInfo, "Warnung", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
					if(dlgResult != DialogResult.Yes) {
						e.Cancel = true;
					}
					else {
						_bArchivierenIntern = true;
					}
				}
			}

		}

		private void uchbDTV_BelegLink_TORDALIO1_WEB_CheckedChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.CDlgDatevProExpModeSelection_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.uchbDTV_BelegLink_TORDALIO1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uchbDTV_FESTSCHREIBUNG = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uchbDTV_Pro = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbDmsXML = new System.Windows.Forms.RadioButton();
            this.rbDmsClassic = new System.Windows.Forms.RadioButton();
            this.uchbDIMP_Beleg = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.gb_Beleg = new System.Windows.Forms.GroupBox();
            this.uchbDIMP_Beleg_Origins = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uchbDIMP_Beleg_KF = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uchbBELEG_STATUS = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uchbDIMP_Archiv = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.gb_Archiv = new System.Windows.Forms.GroupBox();
            this.uchbDIMP_Archiv_Origins = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uchbDIMP_Archiv_KF = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uchbDOKU_STATUS = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uteDIMP_ExpDir = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnDIMP_ExpDirSelect = new System.Windows.Forms.Button();
            this.lExpDir = new System.Windows.Forms.Label();
            this.uchbAnnoBranding = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.btnApply = new Infragistics.Win.Misc.UltraButton();
            this.ubtnCancel = new Infragistics.Win.Misc.UltraButton();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.CDlgDatevProExpModeSelection_Fill_Panel.ClientArea.SuspendLayout();
            this.CDlgDatevProExpModeSelection_Fill_Panel.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uchbDTV_BelegLink_TORDALIO1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbDTV_FESTSCHREIBUNG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbDTV_Pro)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uchbDIMP_Beleg)).BeginInit();
            this.gb_Beleg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uchbDIMP_Beleg_Origins)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbDIMP_Beleg_KF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbBELEG_STATUS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbDIMP_Archiv)).BeginInit();
            this.gb_Archiv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uchbDIMP_Archiv_Origins)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbDIMP_Archiv_KF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbDOKU_STATUS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteDIMP_ExpDir)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbAnnoBranding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // CDlgDatevProExpModeSelection_Fill_Panel
            // 
            // 
            // CDlgDatevProExpModeSelection_Fill_Panel.ClientArea
            // 
            this.CDlgDatevProExpModeSelection_Fill_Panel.ClientArea.Controls.Add(this.groupBox2);
            this.CDlgDatevProExpModeSelection_Fill_Panel.ClientArea.Controls.Add(this.groupBox1);
            this.CDlgDatevProExpModeSelection_Fill_Panel.ClientArea.Controls.Add(this.btnApply);
            this.CDlgDatevProExpModeSelection_Fill_Panel.ClientArea.Controls.Add(this.ubtnCancel);
            this.CDlgDatevProExpModeSelection_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.CDlgDatevProExpModeSelection_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CDlgDatevProExpModeSelection_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.CDlgDatevProExpModeSelection_Fill_Panel.Name = "CDlgDatevProExpModeSelection_Fill_Panel";
            this.CDlgDatevProExpModeSelection_Fill_Panel.Size = new System.Drawing.Size(305, 508);
            this.CDlgDatevProExpModeSelection_Fill_Panel.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.uchbDTV_BelegLink_TORDALIO1);
            this.groupBox2.Controls.Add(this.uchbDTV_FESTSCHREIBUNG);
            this.groupBox2.Controls.Add(this.uchbDTV_Pro);
            this.groupBox2.Location = new System.Drawing.Point(9, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(288, 97);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "DATEV Rechnungswesen pro";
            // 
            // uchbDTV_BelegLink_TORDALIO1
            // 
            this.uchbDTV_BelegLink_TORDALIO1.Location = new System.Drawing.Point(8, 67);
            this.uchbDTV_BelegLink_TORDALIO1.Name = "uchbDTV_BelegLink_TORDALIO1";
            this.uchbDTV_BelegLink_TORDALIO1.Size = new System.Drawing.Size(235, 16);
            this.uchbDTV_BelegLink_TORDALIO1.TabIndex = 8;
            this.uchbDTV_BelegLink_TORDALIO1.Text = "Dralalio-Beleglink exportieren";
            this.uchbDTV_BelegLink_TORDALIO1.BeforeCheckStateChanged += new Infragistics.Win.ToggleEditorBase.BeforeCheckStateChangedHandler(this.uchbDTV_BelegLink_TORDALIO1_BeforeCheckStateChanged);
            this.uchbDTV_BelegLink_TORDALIO1.CheckedChanged += new System.EventHandler(this.uchbDTV_BelegLink_TORDALIO1_CheckedChanged);
            // 
            // uchbDTV_FESTSCHREIBUNG
            // 
            this.uchbDTV_FESTSCHREIBUNG.Location = new System.Drawing.Point(8, 45);
            this.uchbDTV_FESTSCHREIBUNG.Name = "uchbDTV_FESTSCHREIBUNG";
            this.uchbDTV_FESTSCHREIBUNG.Size = new System.Drawing.Size(203, 16);
            this.uchbDTV_FESTSCHREIBUNG.TabIndex = 7;
            this.uchbDTV_FESTSCHREIBUNG.Text = "Festschreibung aktivieren";
            this.uchbDTV_FESTSCHREIBUNG.CheckedChanged += new System.EventHandler(this.uchbDTV_FESTSCHREIBUNG_CheckedChanged);
            // 
            // uchbDTV_Pro
            // 
            this.uchbDTV_Pro.Location = new System.Drawing.Point(8, 21);
            this.uchbDTV_Pro.Name = "uchbDTV_Pro";
            this.uchbDTV_Pro.Size = new System.Drawing.Size(203, 20);
            this.uchbDTV_Pro.TabIndex = 0;
            this.uchbDTV_Pro.Text = "Exportieren";
            this.uchbDTV_Pro.CheckedChanged += new System.EventHandler(this.uchbDTV_Pro_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbDmsXML);
            this.groupBox1.Controls.Add(this.rbDmsClassic);
            this.groupBox1.Controls.Add(this.uchbDIMP_Beleg);
            this.groupBox1.Controls.Add(this.gb_Beleg);
            this.groupBox1.Controls.Add(this.uchbDIMP_Archiv);
            this.groupBox1.Controls.Add(this.gb_Archiv);
            this.groupBox1.Controls.Add(this.uteDIMP_ExpDir);
            this.groupBox1.Controls.Add(this.btnDIMP_ExpDirSelect);
            this.groupBox1.Controls.Add(this.lExpDir);
            this.groupBox1.Controls.Add(this.uchbAnnoBranding);
            this.groupBox1.Location = new System.Drawing.Point(9, 110);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(288, 352);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "DIMP";
            // 
            // rbDmsXML
            // 
            this.rbDmsXML.AutoSize = true;
            this.rbDmsXML.Location = new System.Drawing.Point(102, 326);
            this.rbDmsXML.Name = "rbDmsXML";
            this.rbDmsXML.Size = new System.Drawing.Size(80, 17);
            this.rbDmsXML.TabIndex = 14;
            this.rbDmsXML.TabStop = true;
            this.rbDmsXML.Text = "DMS (XML)";
            this.rbDmsXML.UseVisualStyleBackColor = true;
            // 
            // rbDmsClassic
            // 
            this.rbDmsClassic.AutoSize = true;
            this.rbDmsClassic.Location = new System.Drawing.Point(9, 326);
            this.rbDmsClassic.Name = "rbDmsClassic";
            this.rbDmsClassic.Size = new System.Drawing.Size(84, 17);
            this.rbDmsClassic.TabIndex = 14;
            this.rbDmsClassic.Text = "DMS classic";
            this.rbDmsClassic.UseVisualStyleBackColor = true;
            // 
            // uchbDIMP_Beleg
            // 
            this.uchbDIMP_Beleg.Location = new System.Drawing.Point(9, 21);
            this.uchbDIMP_Beleg.Name = "uchbDIMP_Beleg";
            this.uchbDIMP_Beleg.Size = new System.Drawing.Size(93, 20);
            this.uchbDIMP_Beleg.TabIndex = 1;
            this.uchbDIMP_Beleg.Text = "I_BELEG";
            this.uchbDIMP_Beleg.CheckedChanged += new System.EventHandler(this.uchbDIMP_Beleg_CheckedChanged);
            // 
            // gb_Beleg
            // 
            this.gb_Beleg.Controls.Add(this.uchbDIMP_Beleg_Origins);
            this.gb_Beleg.Controls.Add(this.uchbDIMP_Beleg_KF);
            this.gb_Beleg.Controls.Add(this.uchbBELEG_STATUS);
            this.gb_Beleg.Location = new System.Drawing.Point(9, 36);
            this.gb_Beleg.Name = "gb_Beleg";
            this.gb_Beleg.Size = new System.Drawing.Size(270, 96);
            this.gb_Beleg.TabIndex = 12;
            this.gb_Beleg.TabStop = false;
            // 
            // uchbDIMP_Beleg_Origins
            // 
            this.uchbDIMP_Beleg_Origins.Location = new System.Drawing.Point(6, 70);
            this.uchbDIMP_Beleg_Origins.Name = "uchbDIMP_Beleg_Origins";
            this.uchbDIMP_Beleg_Origins.Size = new System.Drawing.Size(215, 20);
            this.uchbDIMP_Beleg_Origins.TabIndex = 11;
            this.uchbDIMP_Beleg_Origins.Text = "mit Original-Dateien";
            // 
            // uchbDIMP_Beleg_KF
            // 
            this.uchbDIMP_Beleg_KF.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.uchbDIMP_Beleg_KF.Location = new System.Drawing.Point(6, 40);
            this.uchbDIMP_Beleg_KF.Name = "uchbDIMP_Beleg_KF";
            this.uchbDIMP_Beleg_KF.Size = new System.Drawing.Size(246, 29);
            this.uchbDIMP_Beleg_KF.TabIndex = 10;
            this.uchbDIMP_Beleg_KF.Text = "inkl. Kann-Felder (Kontonr., Ersteller, Kost 1, Rech. Nr, Rech. Datum, Umsatz)";
            this.uchbDIMP_Beleg_KF.CheckedChanged += new System.EventHandler(this.uchbDIMP_Beleg_KF_CheckedChanged);
            // 
            // uchbBELEG_STATUS
            // 
            this.uchbBELEG_STATUS.Location = new System.Drawing.Point(6, 14);
            this.uchbBELEG_STATUS.Name = "uchbBELEG_STATUS";
            this.uchbBELEG_STATUS.Size = new System.Drawing.Size(215, 20);
            this.uchbBELEG_STATUS.TabIndex = 9;
            this.uchbBELEG_STATUS.Text = "Belegstatus auf erledigt setzen";
            this.uchbBELEG_STATUS.CheckedChanged += new System.EventHandler(this.uchbBELEG_STATUS_CheckedChanged);
            // 
            // uchbDIMP_Archiv
            // 
            this.uchbDIMP_Archiv.Location = new System.Drawing.Point(9, 140);
            this.uchbDIMP_Archiv.Name = "uchbDIMP_Archiv";
            this.uchbDIMP_Archiv.Size = new System.Drawing.Size(93, 20);
            this.uchbDIMP_Archiv.TabIndex = 2;
            this.uchbDIMP_Archiv.Text = "I_ARCHIV";
            this.uchbDIMP_Archiv.CheckedChanged += new System.EventHandler(this.uchbDIMP_Archiv_CheckedChanged);
            // 
            // gb_Archiv
            // 
            this.gb_Archiv.Controls.Add(this.uchbDIMP_Archiv_Origins);
            this.gb_Archiv.Controls.Add(this.uchbDIMP_Archiv_KF);
            this.gb_Archiv.Controls.Add(this.uchbDOKU_STATUS);
            this.gb_Archiv.Location = new System.Drawing.Point(9, 156);
            this.gb_Archiv.Name = "gb_Archiv";
            this.gb_Archiv.Size = new System.Drawing.Size(270, 96);
            this.gb_Archiv.TabIndex = 13;
            this.gb_Archiv.TabStop = false;
            // 
            // uchbDIMP_Archiv_Origins
            // 
            this.uchbDIMP_Archiv_Origins.Location = new System.Drawing.Point(6, 70);
            this.uchbDIMP_Archiv_Origins.Name = "uchbDIMP_Archiv_Origins";
            this.uchbDIMP_Archiv_Origins.Size = new System.Drawing.Size(215, 20);
            this.uchbDIMP_Archiv_Origins.TabIndex = 12;
            this.uchbDIMP_Archiv_Origins.Text = "mit Original-Dateien";
            // 
            // uchbDIMP_Archiv_KF
            // 
            this.uchbDIMP_Archiv_KF.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.uchbDIMP_Archiv_KF.Location = new System.Drawing.Point(6, 38);
            this.uchbDIMP_Archiv_KF.Name = "uchbDIMP_Archiv_KF";
            this.uchbDIMP_Archiv_KF.Size = new System.Drawing.Size(246, 29);
            this.uchbDIMP_Archiv_KF.TabIndex = 11;
            this.uchbDIMP_Archiv_KF.Text = "inkl. Kann-Felder (Kontonr., Ersteller, Kost 1, Rech. Nr, Rech. Datum, Umsatz)";
            this.uchbDIMP_Archiv_KF.CheckedChanged += new System.EventHandler(this.uchbDIMP_Archiv_KF_CheckedChanged);
            // 
            // uchbDOKU_STATUS
            // 
            this.uchbDOKU_STATUS.Location = new System.Drawing.Point(6, 14);
            this.uchbDOKU_STATUS.Name = "uchbDOKU_STATUS";
            this.uchbDOKU_STATUS.Size = new System.Drawing.Size(215, 20);
            this.uchbDOKU_STATUS.TabIndex = 8;
            this.uchbDOKU_STATUS.Text = "Dokumentenstatus auf erledigt setzen";
            this.uchbDOKU_STATUS.CheckedChanged += new System.EventHandler(this.uchbDOKU_STATUS_CheckedChanged);
            // 
            // uteDIMP_ExpDir
            // 
            this.uteDIMP_ExpDir.Location = new System.Drawing.Point(9, 299);
            this.uteDIMP_ExpDir.Name = "uteDIMP_ExpDir";
            this.uteDIMP_ExpDir.ShowOverflowIndicator = true;
            this.uteDIMP_ExpDir.Size = new System.Drawing.Size(244, 21);
            this.uteDIMP_ExpDir.TabIndex = 7;
            // 
            // btnDIMP_ExpDirSelect
            // 
            this.btnDIMP_ExpDirSelect.Location = new System.Drawing.Point(255, 298);
            this.btnDIMP_ExpDirSelect.Name = "btnDIMP_ExpDirSelect";
            this.btnDIMP_ExpDirSelect.Size = new System.Drawing.Size(25, 23);
            this.btnDIMP_ExpDirSelect.TabIndex = 6;
            this.btnDIMP_ExpDirSelect.Text = "...";
            this.btnDIMP_ExpDirSelect.UseVisualStyleBackColor = true;
            this.btnDIMP_ExpDirSelect.Click += new System.EventHandler(this.btnDIMP_ExpDirSelect_Click);
            // 
            // lExpDir
            // 
            this.lExpDir.Location = new System.Drawing.Point(9, 284);
            this.lExpDir.Name = "lExpDir";
            this.lExpDir.Size = new System.Drawing.Size(270, 13);
            this.lExpDir.TabIndex = 5;
            this.lExpDir.Text = "DIMP-Export-Verzeichnis";
            // 
            // uchbAnnoBranding
            // 
            this.uchbAnnoBranding.Location = new System.Drawing.Point(9, 258);
            this.uchbAnnoBranding.Name = "uchbAnnoBranding";
            this.uchbAnnoBranding.Size = new System.Drawing.Size(197, 20);
            this.uchbAnnoBranding.TabIndex = 3;
            this.uchbAnnoBranding.Text = "Mit eingebrannten Anmerkungen";
            // 
            // btnApply
            // 
            this.btnApply.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnApply.Location = new System.Drawing.Point(63, 472);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(86, 23);
            this.btnApply.TabIndex = 5;
            this.btnApply.Text = "Übernehmen";
            this.btnApply.Click += new System.EventHandler(this.btnDoExport_Click);
            // 
            // ubtnCancel
            // 
            this.ubtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ubtnCancel.Location = new System.Drawing.Point(155, 472);
            this.ubtnCancel.Name = "ubtnCancel";
            this.ubtnCancel.Size = new System.Drawing.Size(86, 23);
            this.ubtnCancel.TabIndex = 4;
            this.ubtnCancel.Text = "Abbrechen";
            this.ubtnCancel.Click += new System.EventHandler(this.ubtnCancel_Click);
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Left
            // 
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Left.Name = "_CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Left";
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 508);
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Right
            // 
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(313, 32);
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Right.Name = "_CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Right";
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 508);
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Top
            // 
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Top.Name = "_CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Top";
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(321, 32);
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Bottom
            // 
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 540);
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Bottom.Name = "_CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Bottom";
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(321, 8);
            this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgDatevExpModeSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(321, 548);
            this.Controls.Add(this.CDlgDatevProExpModeSelection_Fill_Panel);
            this.Controls.Add(this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._CDlgDatevProExpModeSelection_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgDatevExpModeSelection";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DATEV Export";
            this.CDlgDatevProExpModeSelection_Fill_Panel.ClientArea.ResumeLayout(false);
            this.CDlgDatevProExpModeSelection_Fill_Panel.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uchbDTV_BelegLink_TORDALIO1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbDTV_FESTSCHREIBUNG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbDTV_Pro)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uchbDIMP_Beleg)).EndInit();
            this.gb_Beleg.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uchbDIMP_Beleg_Origins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbDIMP_Beleg_KF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbBELEG_STATUS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbDIMP_Archiv)).EndInit();
            this.gb_Archiv.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uchbDIMP_Archiv_Origins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbDIMP_Archiv_KF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbDOKU_STATUS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteDIMP_ExpDir)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbAnnoBranding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		#region Properties
		/// <summary>
		/// Read by the caller after the dialog closes. Each value comes from the last apply, from a
		/// checkbox handler, or from the constructor argument if neither ran.
		/// </summary>
		public bool DTV_BU_EXPORT
		{
			get { return _bDTV_BU_EXPORT; }
		}

		public bool DIMP_BELEG
		{
			get { return _bDIMP_BELEG; }
		}

		public bool DIMP_ARCHIV
		{
			get { return _bDIMP_ARCHIV; }
		}

		public bool Annobrennding
		{
			get { return _bAnnobrennding; }
		}

		public string DIMP_EXP_DIR
		{
			get { return _sDIMP_ExpDir; }
		}

		public bool DOKU_STATUS
		{
			get { return _bDOKU_STATUS; }
		}

		public bool BELEG_STATUS
		{
			get { return _bBELEG_STATUS; }
		}

		/// <summary>
		/// Both Kann-Felder values change only through their CheckedChanged handlers, so they can
		/// differ from the constructor values even after Cancel.
		/// </summary>
		public bool ARCHIV_KANNFELDER
		{
			get { return _bDIMP_ARCHIV_KANNFELDER; }
		}

		public bool BELEG_KANNFELDER
		{
			get { return _bDIMP_BELEG_KANNFELDER; }
		}

		public bool ARCHIV_ORIGINS
		{
			get { return _bDIMP_ARCHIV_ORIGINS; }
		}

		public bool BELEG_ORIGINS
		{
			get { return _bDIMP_BELEG_ORIGINS; }
		}

		public bool DTV_PRO_FESTSCHREIBUNG
		{
			get { return _bDTV_PRO_FESTSCHREIBUNG; }
		}

        public bool DTV_PRO_BELEGLINK_TORDALIO1
        {
            get { return _bDTV_BELEGLINK_TORDALIO1; }
        }

        /// <summary>
        /// Can be true even when the caller passed false, once the user has confirmed the
        /// document-link prompt.
        /// </summary>
        public bool ArchivierenIntern
        {
            get { return _bArchivierenIntern; }
        }

        /// <summary>
        /// Holds 0 or 1 after an apply. Otherwise it is the caller's value unchanged.
        /// </summary>
        public int DIMP_Version
		{
			get { return _nDIMP_Version; }
		}

		#endregion

	}
}
