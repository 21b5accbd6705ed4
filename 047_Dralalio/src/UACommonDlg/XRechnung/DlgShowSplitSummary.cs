/*
 * Fixed Yes/No dialog that shows a message and a summary text passed to the constructor. The
 * buttons set DialogResult.Yes or DialogResult.No for the caller. With no control box, these
 * buttons are the way to close it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Dralalio.UACommonDlg.XRechnung
{
    public class DlgShowSplitSummary : Form
    {
        private Label lblMessage;
        private Label lblSummary;
        private Button btnCancel;
        private Button btnOK;
        private System.ComponentModel.IContainer components = null;
        private common_cs.UAFormManager uaFormManager1;
        private Panel DlgShowSplitSummary_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgShowSplitSummary_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgShowSplitSummary_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgShowSplitSummary_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgShowSplitSummary_UltraFormManager_Dock_Area_Bottom;

        /// <summary>
        /// The two strings replace the label placeholders, and the AutoSize labels resize to fit
        /// them.
        /// </summary>
        public DlgShowSplitSummary(string sMessage, string sSummary)
        {
            InitializeComponent();
            // lblSummary keeps its own Consolas font because its Font was set explicitly; only
            // lblMessage and the buttons pick up this form font.
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblMessage.Text = sMessage;
            lblSummary.Text = sSummary;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblMessage = new Label();
            lblSummary = new Label();
            btnCancel = new Button();
            btnOK = new Button();
            uaFormManager1 = new common_cs.UAFormManager();
            DlgShowSplitSummary_Fill_Panel = new Panel();
            _DlgShowSplitSummary_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            _DlgShowSplitSummary_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            _DlgShowSplitSummary_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            _DlgShowSplitSummary_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)uaFormManager1).BeginInit();
            DlgShowSplitSummary_Fill_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            lblMessage.AutoSize = true;
            lblMessage.Location = new Point(13, 13);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new Size(0, 13);
            lblMessage.TabIndex = 0;
            // 
            // lblSummary
            // 
            lblSummary.AutoSize = true;
            lblSummary.Font = new Font("Consolas", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblSummary.Location = new Point(13, 47);
            lblSummary.Name = "lblSummary";
            lblSummary.Size = new Size(43, 13);
            lblSummary.TabIndex = 1;
            lblSummary.Text = "label2";
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom;
            btnCancel.DialogResult = DialogResult.No;
            btnCancel.Location = new Point(160, 146);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Nein";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom;
            btnOK.DialogResult = DialogResult.Yes;
            btnOK.Location = new Point(79, 146);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 4;
            btnOK.Text = "Ja";
            btnOK.UseVisualStyleBackColor = true;
            // 
            // uaFormManager1
            // 
            uaFormManager1.Form = this;
            uaFormManager1.UseAppStyling = false;
            uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // DlgShowSplitSummary_Fill_Panel
            // 
            DlgShowSplitSummary_Fill_Panel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            DlgShowSplitSummary_Fill_Panel.Controls.Add(btnOK);
            DlgShowSplitSummary_Fill_Panel.Controls.Add(lblSummary);
            DlgShowSplitSummary_Fill_Panel.Controls.Add(lblMessage);
            DlgShowSplitSummary_Fill_Panel.Controls.Add(btnCancel);
            DlgShowSplitSummary_Fill_Panel.Cursor = Cursors.Default;
            DlgShowSplitSummary_Fill_Panel.Dock = DockStyle.Fill;
            DlgShowSplitSummary_Fill_Panel.Location = new Point(8, 31);
            DlgShowSplitSummary_Fill_Panel.Name = "DlgShowSplitSummary_Fill_Panel";
            DlgShowSplitSummary_Fill_Panel.Size = new Size(314, 182);
            DlgShowSplitSummary_Fill_Panel.TabIndex = 0;
            // 
            // _DlgShowSplitSummary_UltraFormManager_Dock_Area_Left
            // 
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 31);
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Left.Name = "_DlgShowSplitSummary_UltraFormManager_Dock_Area_Left";
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 182);
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgShowSplitSummary_UltraFormManager_Dock_Area_Right
            // 
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(322, 31);
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Right.Name = "_DlgShowSplitSummary_UltraFormManager_Dock_Area_Right";
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 182);
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgShowSplitSummary_UltraFormManager_Dock_Area_Top
            // 
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Top.Name = "_DlgShowSplitSummary_UltraFormManager_Dock_Area_Top";
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(330, 31);
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgShowSplitSummary_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 213);
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Bottom.Name = "_DlgShowSplitSummary_UltraFormManager_Dock_Area_Bottom";
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(330, 8);
            this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgShowSplitSummary
            // 
            AcceptButton = btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(330, 221);
            ControlBox = false;
            this.Controls.Add(DlgShowSplitSummary_Fill_Panel);
            this.Controls.Add(this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgShowSplitSummary_UltraFormManager_Dock_Area_Bottom);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "DlgShowSplitSummary";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            this.Text = "MWSt. Aufteilung";
            ((System.ComponentModel.ISupportInitialize)uaFormManager1).EndInit();
            DlgShowSplitSummary_Fill_Panel.ResumeLayout(false);
            DlgShowSplitSummary_Fill_Panel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
