namespace Dralalio.UACommonDlg
{
    public class DlgAnalyseSettings : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel DlgAnalyseSettings_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAnalyseSettings_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAnalyseSettings_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAnalyseSettings_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.Misc.UltraButton btnApoplay;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkActivMandantKI_Enabled;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkRechnungspruefung;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEinladen;
        private Infragistics.Win.Misc.UltraButton btnCancel;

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
            this.DlgAnalyseSettings_Fill_Panel = new System.Windows.Forms.Panel();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnApoplay = new Infragistics.Win.Misc.UltraButton();
            this.chkActivMandantKI_Enabled = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkRechnungspruefung = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkEinladen = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.DlgAnalyseSettings_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkActivMandantKI_Enabled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRechnungspruefung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEinladen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // DlgAnalyseSettings_Fill_Panel
            // 
            this.DlgAnalyseSettings_Fill_Panel.Controls.Add(this.btnCancel);
            this.DlgAnalyseSettings_Fill_Panel.Controls.Add(this.btnApoplay);
            this.DlgAnalyseSettings_Fill_Panel.Controls.Add(this.chkActivMandantKI_Enabled);
            this.DlgAnalyseSettings_Fill_Panel.Controls.Add(this.chkRechnungspruefung);
            this.DlgAnalyseSettings_Fill_Panel.Controls.Add(this.chkEinladen);
            this.DlgAnalyseSettings_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgAnalyseSettings_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgAnalyseSettings_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgAnalyseSettings_Fill_Panel.Name = "DlgAnalyseSettings_Fill_Panel";
            this.DlgAnalyseSettings_Fill_Panel.Size = new System.Drawing.Size(361, 152);
            this.DlgAnalyseSettings_Fill_Panel.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(189, 110);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Abbrechen";
            // 
            // btnApoplay
            // 
            this.btnApoplay.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnApoplay.Location = new System.Drawing.Point(102, 110);
            this.btnApoplay.Name = "btnApoplay";
            this.btnApoplay.Size = new System.Drawing.Size(80, 23);
            this.btnApoplay.TabIndex = 3;
            this.btnApoplay.Text = "Übernehmen";
            // 
            // chkActivMandantKI_Enabled
            // 
            this.chkActivMandantKI_Enabled.Location = new System.Drawing.Point(22, 75);
            this.chkActivMandantKI_Enabled.Name = "chkActivMandantKI_Enabled";
            this.chkActivMandantKI_Enabled.Size = new System.Drawing.Size(327, 26);
            this.chkActivMandantKI_Enabled.TabIndex = 2;
            this.chkActivMandantKI_Enabled.Text = "Maschinelles Lernen für den aktuellen Mandanten aktivieren";
            // 
            // chkRechnungspruefung
            // 
            this.chkRechnungspruefung.Location = new System.Drawing.Point(22, 49);
            this.chkRechnungspruefung.Name = "chkRechnungspruefung";
            this.chkRechnungspruefung.Size = new System.Drawing.Size(202, 20);
            this.chkRechnungspruefung.TabIndex = 1;
            this.chkRechnungspruefung.Text = "Rechnungsprüfung bei Analyse";
            // 
            // chkEinladen
            // 
            this.chkEinladen.Location = new System.Drawing.Point(22, 23);
            this.chkEinladen.Name = "chkEinladen";
            this.chkEinladen.Size = new System.Drawing.Size(160, 20);
            this.chkEinladen.TabIndex = 0;
            this.chkEinladen.Text = "Analyse beim Einladen";
            // 
            // _DlgAnalyseSettings_UltraFormManager_Dock_Area_Left
            // 
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Left.Name = "_DlgAnalyseSettings_UltraFormManager_Dock_Area_Left";
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 152);
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Enabled = false;
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _DlgAnalyseSettings_UltraFormManager_Dock_Area_Right
            // 
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(369, 32);
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Right.Name = "_DlgAnalyseSettings_UltraFormManager_Dock_Area_Right";
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 152);
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgAnalyseSettings_UltraFormManager_Dock_Area_Top
            // 
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Top.Name = "_DlgAnalyseSettings_UltraFormManager_Dock_Area_Top";
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(377, 32);
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 184);
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom.Name = "_DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom";
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(377, 8);
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgAnalyseSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(377, 192);
            this.Controls.Add(this.DlgAnalyseSettings_Fill_Panel);
            this.Controls.Add(this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAnalyseSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Einstellungen für Analyse";
            this.DlgAnalyseSettings_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkActivMandantKI_Enabled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRechnungspruefung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEinladen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);
        }

        public DlgAnalyseSettings(bool bBeimEinladen, bool bRechnungsPrüfung, bool bKI_ActivMandant, bool bKIFlag_Enabled)
        {
            this.InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));

            chkEinladen.Checked = bBeimEinladen;
            chkRechnungspruefung.Checked = bRechnungsPrüfung;
            chkActivMandantKI_Enabled.Checked = bKI_ActivMandant;

            chkActivMandantKI_Enabled.Enabled = bKIFlag_Enabled;
        }

        public void GetStatus(out bool bBeimEinladen, out bool bRechnungsPrüfung, out bool? bKI_ActivMandant)
        {
            bBeimEinladen = chkEinladen.Checked;
            bRechnungsPrüfung = chkRechnungspruefung.Checked;
            if (chkActivMandantKI_Enabled.Enabled)
                bKI_ActivMandant = chkActivMandantKI_Enabled.Checked;
            else
                bKI_ActivMandant = null;
        }
        #endregion
    }
}
