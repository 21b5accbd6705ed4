/*
 * Modal dialog that lets the user pick which standard archive system fields are enabled, held as a
 * UV_SYSFIELDS flag set. The caller passes the current flags to the constructor. On Load,
 * InitSettings copies them into the check boxes. OK rebuilds the flags from the boxes, and
 * GetSettings then returns them. The A_NAME, A_DATUM and A_ZEIT boxes are hidden and always
 * checked, so those three flags are set in every result built by OK. Zurücksetzen and the static
 * GetDefault both use the shared _defaultSet.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Infragistics;
using Infragistics.Shared;

namespace Dralalio.UACommonDlg
{
    /// <summary>
    /// Einstellungen-Dialog für Standard-Datenfelder des Archivs
    /// </summary>
	public class DlgUV_SysFieldsSettings : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the flags the dialog works on, and the constructor replaces this initial value.
        /// The static _defaultSet is initialized before any instance exists, so reading it here
        /// works even though it is declared further down.
        /// </summary>
        UAManagement.Archiv.UV_SYSFIELDS _UserSettings = _defaultSet;

        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel DlgUV_SysFieldsSettings2_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.Misc.UltraButton ubtnZurueckSetzen;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbA_ZEIT;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbA_DATUM;
        private Infragistics.Win.Misc.UltraButton ultraButton2;
        private Infragistics.Win.Misc.UltraButton ButOK;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbDOC_LINK;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbSYS_STATUS;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbSYS_ORIGINALE;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbARCHIVORDNER;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbLock_Mode;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbARCHIVAR;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uchbA_NAME;
        private System.ComponentModel.IContainer components = null;
        #region ** Konstruktoren/Destruktoren
        public DlgUV_SysFieldsSettings(UAManagement.Archiv.UV_SYSFIELDS usrSysFieldsSettings)
        {
            InitializeComponent();

            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            // These three boxes stay laid out but invisible, and InitSettings always checks them,
            // so the user cannot clear their flags.
            uchbA_NAME.Visible = false;
            uchbA_DATUM.Visible = false;
            uchbA_ZEIT.Visible = false;

            // The value is only stored here; the check boxes are filled from it later, when Load
            // runs InitSettings.
            _UserSettings = usrSysFieldsSettings;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && null != components)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion
        #region ** Standard Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            this.uaFormManager1 = new common_cs.UAFormManager();
            this.DlgUV_SysFieldsSettings2_Fill_Panel = new System.Windows.Forms.Panel();
            this.uchbDOC_LINK = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uchbSYS_STATUS = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uchbSYS_ORIGINALE = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uchbARCHIVORDNER = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uchbLock_Mode = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uchbARCHIVAR = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uchbA_NAME = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ubtnZurueckSetzen = new Infragistics.Win.Misc.UltraButton();
            this.uchbA_ZEIT = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uchbA_DATUM = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
            this.ButOK = new Infragistics.Win.Misc.UltraButton();
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.DlgUV_SysFieldsSettings2_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uchbDOC_LINK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbSYS_STATUS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbSYS_ORIGINALE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbARCHIVORDNER)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbLock_Mode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbARCHIVAR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbA_NAME)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbA_ZEIT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbA_DATUM)).BeginInit();
            this.SuspendLayout();
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // DlgUV_SysFieldsSettings2_Fill_Panel
            // 
            this.DlgUV_SysFieldsSettings2_Fill_Panel.Controls.Add(this.uchbDOC_LINK);
            this.DlgUV_SysFieldsSettings2_Fill_Panel.Controls.Add(this.uchbSYS_STATUS);
            this.DlgUV_SysFieldsSettings2_Fill_Panel.Controls.Add(this.uchbSYS_ORIGINALE);
            this.DlgUV_SysFieldsSettings2_Fill_Panel.Controls.Add(this.uchbARCHIVORDNER);
            this.DlgUV_SysFieldsSettings2_Fill_Panel.Controls.Add(this.uchbLock_Mode);
            this.DlgUV_SysFieldsSettings2_Fill_Panel.Controls.Add(this.uchbARCHIVAR);
            this.DlgUV_SysFieldsSettings2_Fill_Panel.Controls.Add(this.uchbA_NAME);
            this.DlgUV_SysFieldsSettings2_Fill_Panel.Controls.Add(this.ubtnZurueckSetzen);
            this.DlgUV_SysFieldsSettings2_Fill_Panel.Controls.Add(this.uchbA_ZEIT);
            this.DlgUV_SysFieldsSettings2_Fill_Panel.Controls.Add(this.uchbA_DATUM);
            this.DlgUV_SysFieldsSettings2_Fill_Panel.Controls.Add(this.ultraButton2);
            this.DlgUV_SysFieldsSettings2_Fill_Panel.Controls.Add(this.ButOK);
            this.DlgUV_SysFieldsSettings2_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgUV_SysFieldsSettings2_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgUV_SysFieldsSettings2_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgUV_SysFieldsSettings2_Fill_Panel.Name = "DlgUV_SysFieldsSettings2_Fill_Panel";
            this.DlgUV_SysFieldsSettings2_Fill_Panel.Size = new System.Drawing.Size(315, 176);
            this.DlgUV_SysFieldsSettings2_Fill_Panel.TabIndex = 0;
            // 
            // uchbDOC_LINK
            // 
            this.uchbDOC_LINK.Location = new System.Drawing.Point(163, 71);
            this.uchbDOC_LINK.Name = "uchbDOC_LINK";
            this.uchbDOC_LINK.Size = new System.Drawing.Size(129, 20);
            this.uchbDOC_LINK.TabIndex = 24;
            this.uchbDOC_LINK.Text = "Verlinkung";
            // 
            // uchbSYS_STATUS
            // 
            this.uchbSYS_STATUS.Location = new System.Drawing.Point(163, 45);
            this.uchbSYS_STATUS.Name = "uchbSYS_STATUS";
            this.uchbSYS_STATUS.Size = new System.Drawing.Size(129, 20);
            this.uchbSYS_STATUS.TabIndex = 23;
            this.uchbSYS_STATUS.Text = "Sys.-Status";
            // 
            // uchbSYS_ORIGINALE
            // 
            this.uchbSYS_ORIGINALE.Location = new System.Drawing.Point(23, 71);
            this.uchbSYS_ORIGINALE.Name = "uchbSYS_ORIGINALE";
            this.uchbSYS_ORIGINALE.Size = new System.Drawing.Size(129, 20);
            this.uchbSYS_ORIGINALE.TabIndex = 22;
            this.uchbSYS_ORIGINALE.Text = "Original";
            // 
            // uchbARCHIVORDNER
            // 
            this.uchbARCHIVORDNER.Location = new System.Drawing.Point(23, 19);
            this.uchbARCHIVORDNER.Name = "uchbARCHIVORDNER";
            this.uchbARCHIVORDNER.Size = new System.Drawing.Size(129, 20);
            this.uchbARCHIVORDNER.TabIndex = 21;
            this.uchbARCHIVORDNER.Text = "Archivordner";
            // 
            // uchbLock_Mode
            // 
            this.uchbLock_Mode.Location = new System.Drawing.Point(163, 19);
            this.uchbLock_Mode.Name = "uchbLock_Mode";
            this.uchbLock_Mode.Size = new System.Drawing.Size(129, 20);
            this.uchbLock_Mode.TabIndex = 20;
            this.uchbLock_Mode.Text = "Sperre";
            // 
            // uchbARCHIVAR
            // 
            this.uchbARCHIVAR.Location = new System.Drawing.Point(23, 45);
            this.uchbARCHIVAR.Name = "uchbARCHIVAR";
            this.uchbARCHIVAR.Size = new System.Drawing.Size(129, 20);
            this.uchbARCHIVAR.TabIndex = 19;
            this.uchbARCHIVAR.Text = "Archivar";
            // 
            // uchbA_NAME
            // 
            this.uchbA_NAME.Location = new System.Drawing.Point(183, 45);
            this.uchbA_NAME.Name = "uchbA_NAME";
            this.uchbA_NAME.Size = new System.Drawing.Size(227, 20);
            this.uchbA_NAME.TabIndex = 13;
            this.uchbA_NAME.Text = "A_Name";
            // 
            // ubtnZurueckSetzen
            // 
            this.ubtnZurueckSetzen.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ubtnZurueckSetzen.Location = new System.Drawing.Point(104, 135);
            this.ubtnZurueckSetzen.Name = "ubtnZurueckSetzen";
            this.ubtnZurueckSetzen.Size = new System.Drawing.Size(96, 23);
            this.ubtnZurueckSetzen.TabIndex = 18;
            this.ubtnZurueckSetzen.Text = "Zurücksetzen";
            this.ubtnZurueckSetzen.Click += new System.EventHandler(this.ubtnZurueckSetzen_Click);
            // 
            // uchbA_ZEIT
            // 
            this.uchbA_ZEIT.Location = new System.Drawing.Point(183, 19);
            this.uchbA_ZEIT.Name = "uchbA_ZEIT";
            this.uchbA_ZEIT.Size = new System.Drawing.Size(227, 20);
            this.uchbA_ZEIT.TabIndex = 15;
            this.uchbA_ZEIT.Text = "A_Zeit";
            // 
            // uchbA_DATUM
            // 
            this.uchbA_DATUM.Location = new System.Drawing.Point(183, 71);
            this.uchbA_DATUM.Name = "uchbA_DATUM";
            this.uchbA_DATUM.Size = new System.Drawing.Size(227, 20);
            this.uchbA_DATUM.TabIndex = 14;
            this.uchbA_DATUM.Text = "A_Datum";
            // 
            // ultraButton2
            // 
            this.ultraButton2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ultraButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ultraButton2.Location = new System.Drawing.Point(206, 135);
            this.ultraButton2.Name = "ultraButton2";
            this.ultraButton2.Size = new System.Drawing.Size(75, 23);
            this.ultraButton2.TabIndex = 17;
            this.ultraButton2.Text = "Abbrechen";
            // 
            // ButOK
            // 
            this.ButOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ButOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButOK.Location = new System.Drawing.Point(23, 135);
            this.ButOK.Name = "ButOK";
            this.ButOK.Size = new System.Drawing.Size(75, 23);
            this.ButOK.TabIndex = 16;
            this.ButOK.Text = "OK";
            this.ButOK.Click += new System.EventHandler(this.ButOK_Click);
            // 
            // _DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Left
            // 
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Left.Name = "_DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Left";
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 176);
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Right
            // 
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(323, 32);
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Right.Name = "_DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Right";
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 176);
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Top
            // 
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Top.Name = "_DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Top";
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(331, 32);
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 208);
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Bottom.Name = "_DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Bottom";
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(331, 8);
            this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgUV_SysFieldsSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(331, 216);
            this.Controls.Add(this.DlgUV_SysFieldsSettings2_Fill_Panel);
            this.Controls.Add(this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgUV_SysFieldsSettings2_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgUV_SysFieldsSettings";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Standardfelder Einstellungen";
            this.Load += new System.EventHandler(this.DlgUV_SysFieldsSettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.DlgUV_SysFieldsSettings2_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uchbDOC_LINK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbSYS_STATUS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbSYS_ORIGINALE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbARCHIVORDNER)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbLock_Mode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbARCHIVAR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbA_NAME)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbA_ZEIT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchbA_DATUM)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        #region ** Methoden
        private void DlgUV_SysFieldsSettings_Load(object sender, System.EventArgs e)
        {
            InitSettings();
        }

        private void InitSettings()
        {
            // This is an exact value comparison. For the default value both branches give the same
            // boxes, since the default holds every visible flag except DOC_LINK.
            if (_UserSettings == _defaultSet)
            {
                uchbA_NAME.Checked = true;
                uchbA_DATUM.Checked = true;
                uchbA_ZEIT.Checked = true;
                uchbARCHIVAR.Checked = true;
                uchbARCHIVORDNER.Checked = true;
                uchbLock_Mode.Checked = true;
                uchbSYS_ORIGINALE.Checked = true;
                uchbSYS_STATUS.Checked = true;
                uchbDOC_LINK.Checked = false; // Default siehe FLEX-2139: nicht vorbelegen
            }
            else
            {
                uchbA_NAME.Checked = true; // wenn überhaupt änderbar dann auch richtig ausgewertet ...
                uchbA_DATUM.Checked = true;
                uchbA_ZEIT.Checked = true;
                // Archivar maps to FULLNAME and Archivordner to AROEXT; ButOK_Click must use the
                // same pairs or a round trip would move flags between boxes.
                uchbARCHIVAR.Checked = _UserSettings.HasFlag(UAManagement.Archiv.UV_SYSFIELDS.FULLNAME);
                uchbARCHIVORDNER.Checked = _UserSettings.HasFlag(UAManagement.Archiv.UV_SYSFIELDS.AROEXT);
                uchbLock_Mode.Checked = _UserSettings.HasFlag(UAManagement.Archiv.UV_SYSFIELDS.LOCK_MODE);
                uchbSYS_ORIGINALE.Checked = _UserSettings.HasFlag(UAManagement.Archiv.UV_SYSFIELDS.SYS_ORIGINALE);
                uchbSYS_STATUS.Checked = _UserSettings.HasFlag(UAManagement.Archiv.UV_SYSFIELDS.SYS_STATUS);
                uchbDOC_LINK.Checked = _UserSettings.HasFlag(UAManagement.Archiv.UV_SYSFIELDS.DOC_LINK);
            }
        }

        private void ButOK_Click(object sender, System.EventArgs e)
        {
            // Starts from an empty set so that cleared boxes drop their flags, and each checked
            // box then ORs in its own flag. Example: with only Sperre and Original checked among
            // the visible boxes, the result is A_NAME | A_DATUM | A_ZEIT | LOCK_MODE |
            // SYS_ORIGINALE.
            _UserSettings = 0;
            _UserSettings = 0;
            if (uchbA_NAME.Checked)
                _UserSettings |= UAManagement.Archiv.UV_SYSFIELDS.A_NAME;
            if (uchbA_DATUM.Checked)
                _UserSettings |= UAManagement.Archiv.UV_SYSFIELDS.A_DATUM;
            if (uchbA_ZEIT.Checked)
                _UserSettings |= UAManagement.Archiv.UV_SYSFIELDS.A_ZEIT;
            if (uchbARCHIVAR.Checked)
                _UserSettings |= UAManagement.Archiv.UV_SYSFIELDS.FULLNAME;
            if (uchbARCHIVORDNER.Checked)
                _UserSettings |= UAManagement.Archiv.UV_SYSFIELDS.AROEXT;
            if (uchbLock_Mode.Checked)
                _UserSettings |= UAManagement.Archiv.UV_SYSFIELDS.LOCK_MODE;
            if (uchbSYS_ORIGINALE.Checked)
                _UserSettings |= UAManagement.Archiv.UV_SYSFIELDS.SYS_ORIGINALE;
            if (uchbSYS_STATUS.Checked)
                _UserSettings |= UAManagement.Archiv.UV_SYSFIELDS.SYS_STATUS;
            if (uchbDOC_LINK.Checked)
                _UserSettings |= UAManagement.Archiv.UV_SYSFIELDS.DOC_LINK;

            // Setting the result closes the modal dialog after the flags have been rebuilt.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        public UAManagement.Archiv.UV_SYSFIELDS GetSettings()
        {
            // Returns the constructor's value if OK was never pressed. After Zurücksetzen it
            // returns the default set, even if the dialog was then closed with Abbrechen.
            return _UserSettings;
        }

        private void ubtnZurueckSetzen_Click(object sender, System.EventArgs e)
        {
            // Replaces the stored flags at once and refreshes the boxes through the default branch
            // of InitSettings, which leaves DOC_LINK unchecked.
            _UserSettings = _defaultSet;
            InitSettings();
        }

        /// <summary>
        /// Shared by all instances: it is compared by value in InitSettings, assigned by
        /// Zurücksetzen and returned by GetDefault.
        /// </summary>
        private static UAManagement.Archiv.UV_SYSFIELDS _defaultSet =
            UAManagement.Archiv.UV_SYSFIELDS.A_NAME
            | UAManagement.Archiv.UV_SYSFIELDS.A_DATUM
            | UAManagement.Archiv.UV_SYSFIELDS.A_ZEIT
            | UAManagement.Archiv.UV_SYSFIELDS.FULLNAME
            | UAManagement.Archiv.UV_SYSFIELDS.LOCK_MODE
            | UAManagement.Archiv.UV_SYSFIELDS.AROEXT
            | UAManagement.Archiv.UV_SYSFIELDS.SYS_ORIGINALE
            | UAManagement.Archiv.UV_SYSFIELDS.SYS_STATUS;

        /// <summary>
        /// Lets callers get the default flags without creating the dialog.
        /// </summary>
        public static UAManagement.Archiv.UV_SYSFIELDS GetDefault()
        {
            return _defaultSet;
        }
        #endregion
    }
}
