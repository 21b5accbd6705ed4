/*
 * An empty settings form whose layout comes entirely from the designer code. It has a fill panel
 * framed by four dock areas, and all four dock areas are bound to uaFormManager1. The panel's size
 * follows from the frame: 651 minus 8 and 8 gives 635 wide, and 537 minus 32 and 8 gives 497 high.
 * The constructor only runs InitializeComponent.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Dralalio.UACommonDlg;
using common_cs;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommonUD;
using Infragistics;

namespace Dralalio.UACommonDlg
{
    public class DlgXRechnungSettings : Form
    {
        private Infragistics.Win.Misc.UltraPanel DlgXRechnungSettings_Fill_Panel;
        private common_cs.UAFormManager uaFormManager1;
        /// <summary>
        /// The left and right areas are each 8 pixels wide, the top one is 32 pixels high, and the
        /// bottom one is 8 pixels high, all in the same light blue.
        /// </summary>
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgXRechnungSettings_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgXRechnungSettings_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgXRechnungSettings_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgXRechnungSettings_UltraFormManager_Dock_Area_Bottom;
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DlgXRechnungSettings()
        {
            InitializeComponent();
        }

        private void Init(CMandantContext mandantenContext)
        {
            
        }

        private ComboBox InitializationXRFeldCombo()
        {
            List<string> lstXRAdress = new List<string>();

            ComboBox cbx = new ComboBox();
            cbx.Items.AddRange(lstXRAdress.ToArray());
            return cbx;
        }

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only designer components held in the container are disposed here. The panel and the
            // dock areas go through the base Form disposal as child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.DlgXRechnungSettings_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.DlgXRechnungSettings_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // DlgXRechnungSettings_Fill_Panel
            // 
            this.DlgXRechnungSettings_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgXRechnungSettings_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgXRechnungSettings_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgXRechnungSettings_Fill_Panel.Name = "DlgXRechnungSettings_Fill_Panel";
            this.DlgXRechnungSettings_Fill_Panel.Size = new System.Drawing.Size(635, 497);
            this.DlgXRechnungSettings_Fill_Panel.TabIndex = 0;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            // 
            // _DlgXRechnungSettings_UltraFormManager_Dock_Area_Left
            // 
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Left.Name = "_DlgXRechnungSettings_UltraFormManager_Dock_Area_Left";
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 497);
            // 
            // _DlgXRechnungSettings_UltraFormManager_Dock_Area_Right
            // 
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(643, 32);
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Right.Name = "_DlgXRechnungSettings_UltraFormManager_Dock_Area_Right";
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 497);
            // 
            // _DlgXRechnungSettings_UltraFormManager_Dock_Area_Top
            // 
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Top.Name = "_DlgXRechnungSettings_UltraFormManager_Dock_Area_Top";
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(651, 32);
            // 
            // _DlgXRechnungSettings_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 529);
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Bottom.Name = "_DlgXRechnungSettings_UltraFormManager_Dock_Area_Bottom";
            this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(651, 8);
            // 
            // DlgXRechnungSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(651, 537);
            this.Controls.Add(this.DlgXRechnungSettings_Fill_Panel);
            this.Controls.Add(this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgXRechnungSettings_UltraFormManager_Dock_Area_Bottom);
            this.Name = "DlgXRechnungSettings";
            this.Text = "DlgXRechnungSettings";
            this.DlgXRechnungSettings_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
