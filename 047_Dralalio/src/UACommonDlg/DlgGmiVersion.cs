/*
 * Shows a small dialog where the user picks version "2" or "3" with two radio buttons. The
 * constructor preselects the button that matches the given string, and GetVersion reads the choice
 * back after the dialog closes. The two buttons close the form through the DialogResult values
 * they are given in InitializeComponent.
 */
#region

using System;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using common_cs;

#endregion

namespace Dralalio.UACommonDlg
{
    public class DlgGmiVersion : Form
    {
        #region private Members
        private UAFormManager uaFormManager1;
        private Panel DlgAnalyseSettings_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea
            _DlgAnalyseSettings_UltraFormManager_Dock_Area_Left;

        private Infragistics.Win.UltraWinForm.UltraFormDockArea
            _DlgAnalyseSettings_UltraFormManager_Dock_Area_Right;

        private Infragistics.Win.UltraWinForm.UltraFormDockArea
            _DlgAnalyseSettings_UltraFormManager_Dock_Area_Top;

        private Infragistics.Win.UltraWinForm.UltraFormDockArea
            _DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom;
        private UltraButton btnApoplay;
        private UltraButton btnCancel;
        private RadioButton rbV3;
        private RadioButton rbV2;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region public Methods

        /// <summary>
        /// sVersion must be exactly "2" or "3". Any other value, including null or " 2", throws
        /// before the form can be shown.
        /// </summary>
        public DlgGmiVersion(string sVersion)
        {
            InitializeComponent();
            // This runs after InitializeComponent, so controls built there that inherit the form's
            // font pick up this one.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            switch (sVersion)
            {
                case "2": rbV2.Checked = true; break;
                case "3": rbV3.Checked = true; break;
                default: throw new Exception("GetMyInvoices Version '" + sVersion + "' wird nicht unterstützt.");
            }
        }

        /// <summary>
        /// Returns "3" only if rbV3 is checked, otherwise "2". Both buttons sit in the same panel,
        /// so they exclude each other.
        /// </summary>
        public string GetVersion()
        {
            string rc = "2";
            if (rbV3.Checked) rc = "3";
            return rc;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.DlgAnalyseSettings_Fill_Panel = new System.Windows.Forms.Panel();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnApoplay = new Infragistics.Win.Misc.UltraButton();
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.rbV2 = new System.Windows.Forms.RadioButton();
            this.rbV3 = new System.Windows.Forms.RadioButton();
            this.DlgAnalyseSettings_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // DlgAnalyseSettings_Fill_Panel
            // 
            this.DlgAnalyseSettings_Fill_Panel.Controls.Add(this.rbV3);
            this.DlgAnalyseSettings_Fill_Panel.Controls.Add(this.rbV2);
            this.DlgAnalyseSettings_Fill_Panel.Controls.Add(this.btnCancel);
            this.DlgAnalyseSettings_Fill_Panel.Controls.Add(this.btnApoplay);
            this.DlgAnalyseSettings_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgAnalyseSettings_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgAnalyseSettings_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgAnalyseSettings_Fill_Panel.Name = "DlgAnalyseSettings_Fill_Panel";
            this.DlgAnalyseSettings_Fill_Panel.Size = new System.Drawing.Size(240, 119);
            this.DlgAnalyseSettings_Fill_Panel.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(124, 78);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Abbrechen";
            // 
            // btnApoplay
            // 
            this.btnApoplay.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnApoplay.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnApoplay.Location = new System.Drawing.Point(37, 78);
            this.btnApoplay.Name = "btnApoplay";
            this.btnApoplay.Size = new System.Drawing.Size(80, 23);
            this.btnApoplay.TabIndex = 3;
            this.btnApoplay.Text = "Übernehmen";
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
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 119);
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
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(248, 32);
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Right.Name = "_DlgAnalyseSettings_UltraFormManager_Dock_Area_Right";
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 119);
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
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(256, 32);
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
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 151);
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom.Name = "_DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom";
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(256, 8);
            this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // rbV2
            // 
            this.rbV2.AutoSize = true;
            this.rbV2.Location = new System.Drawing.Point(37, 26);
            this.rbV2.Name = "rbV2";
            this.rbV2.Size = new System.Drawing.Size(69, 17);
            this.rbV2.TabIndex = 4;
            this.rbV2.TabStop = true;
            this.rbV2.Text = "Version 2";
            this.rbV2.UseVisualStyleBackColor = true;
            // 
            // rbV3
            // 
            this.rbV3.AutoSize = true;
            this.rbV3.Location = new System.Drawing.Point(135, 26);
            this.rbV3.Name = "rbV3";
            this.rbV3.Size = new System.Drawing.Size(69, 17);
            this.rbV3.TabIndex = 5;
            this.rbV3.TabStop = true;
            this.rbV3.Text = "Version 3";
            this.rbV3.UseVisualStyleBackColor = true;
            // 
            // DlgGmiVersion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(256, 159);
            this.Controls.Add(this.DlgAnalyseSettings_Fill_Panel);
            this.Controls.Add(this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgAnalyseSettings_UltraFormManager_Dock_Area_Bottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgGmiVersion";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GetMyInvoices Version";
            this.DlgAnalyseSettings_Fill_Panel.ResumeLayout(false);
            this.DlgAnalyseSettings_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
