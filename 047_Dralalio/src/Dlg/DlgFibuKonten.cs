/*
 * Modal picker for one of a mandant's own bank accounts, wrapping CtrlMandBankKonten. The
 * constructor hands the context and mode to the embedded control, subscribes to its Cancel and
 * KontoSelected events and titles the window from the context's BESCHR. Selecting an account
 * stores it and sets DialogResult to OK, which closes a modal form, while the control's Cancel and
 * the Escape key set Cancel. Callers read SelectedKonto after ShowDialog returns OK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Dralalio.Context;

namespace Dralalio.Dlg
{
    public class DlgFibuKonten : Form
    {
        #region Fields
        private CtrlMandBankKonten ctrlMandBankKonten1;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgFibuKonten_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgFibuKonten_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgFibuKonten_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgFibuKonten_UltraFormManager_Dock_Area_Bottom;


        private Dralalio.Context.CMandantContext _mandContext = null;
        /// <summary>
        /// Stays null until KontoSelected fires, so it is still null after a cancel.
        /// </summary>
        private UAManagement.Fibu.MandBankKontenInfo _SelectedKonto = null;
        #endregion

        #region Properties

        public UAManagement.Fibu.MandBankKontenInfo SelectedKonto
        {
            get
            {
                return _SelectedKonto;
            }
        }
        #endregion

        #region Constructors

        public DlgFibuKonten(CMandantContext mandContext, CtrlMandBankKonten.MODE mode)
            : base()
        {
            InitializeComponent();
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            // mandContext must not be null, because the title line below reads its Data.BESCHR.
            _mandContext = mandContext;
            if (!this.DesignMode)
                ctrlMandBankKonten1.InitializeControl(_mandContext, mode);
            ShowIcon = false;
            ctrlMandBankKonten1.Cancel += ctrlMandBankKonten1_Cancel;
            ctrlMandBankKonten1.KontoSelected += ctrlMandBankKonten1_KontoSelected;
            Text = string.Format("Eigene Konten für \"{0}\"", _mandContext.Data.BESCHR);
        }
        #endregion

        #region Control Events

        private void ctrlMandBankKonten1_KontoSelected(object sender, KontoSelectedEventArgs e)
        {
            // Stored before DialogResult is set, because setting DialogResult on a modal form ends
            // ShowDialog and the caller reads SelectedKonto right after.
            _SelectedKonto = e.SelectedKonto;
            DialogResult = DialogResult.OK;
        }

        private void ctrlMandBankKonten1_Cancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape cancels the dialog, but the key still goes on to the base handler, whose
            // return value is passed through.
            if (keyData == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
            }
            return base.ProcessCmdKey (ref msg, keyData);
        }
        #endregion
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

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
            this.ctrlMandBankKonten1 = new Dralalio.Dlg.CtrlMandBankKonten();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // ctrlMandBankKonten1
            // 
            this.ctrlMandBankKonten1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctrlMandBankKonten1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlMandBankKonten1.Location = new System.Drawing.Point(4, 28);
            this.ctrlMandBankKonten1.Name = "ctrlMandBankKonten1";
            this.ctrlMandBankKonten1.Size = new System.Drawing.Size(648, 368);
            this.ctrlMandBankKonten1.TabIndex = 0;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _DlgFibuKonten_UltraFormManager_Dock_Area_Left
            // 
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Left.Name = "_DlgFibuKonten_UltraFormManager_Dock_Area_Left";
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 360);
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgFibuKonten_UltraFormManager_Dock_Area_Right
            // 
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(648, 32);
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Right.Name = "_DlgFibuKonten_UltraFormManager_Dock_Area_Right";
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 360);
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgFibuKonten_UltraFormManager_Dock_Area_Top
            // 
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Top.Name = "_DlgFibuKonten_UltraFormManager_Dock_Area_Top";
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(656, 32);
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgFibuKonten_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 392);
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Bottom.Name = "_DlgFibuKonten_UltraFormManager_Dock_Area_Bottom";
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(656, 8);
            this._DlgFibuKonten_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgFibuKonten
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(656, 400);
            this.Controls.Add(this.ctrlMandBankKonten1);
            this.Controls.Add(this._DlgFibuKonten_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgFibuKonten_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgFibuKonten_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgFibuKonten_UltraFormManager_Dock_Area_Bottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgFibuKonten";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Fibu-Konten";
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
