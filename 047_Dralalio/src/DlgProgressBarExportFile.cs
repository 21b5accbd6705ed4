/*
 * Shows a progress dialog for a long-running job and lets the user ask for it to stop. The
 * constructor sets the bar's range and step, and clears both text labels. The code doing the work
 * then calls PerformStep, SetLabel1 and SetLabel2 as it goes. It must poll Canceled, because the
 * Cancel button only sets that flag and does not close the form or stop anything.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using Dralalio.Context;

namespace Dralalio
{
	namespace UACommonDlg
	{
        public class DlgProgressBarExportFile : System.Windows.Forms.Form
        {
            private common_cs.UAFormManager uaFormManager1;
            private System.Windows.Forms.Panel DlgProgressBarExportFile_Fill_Panel;
            private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgProgressBarExportFile_UltraFormManager_Dock_Area_Left;
            private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgProgressBarExportFile_UltraFormManager_Dock_Area_Right;
            private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgProgressBarExportFile_UltraFormManager_Dock_Area_Top;
            private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgProgressBarExportFile_UltraFormManager_Dock_Area_Bottom;
            private System.Windows.Forms.Button btnCancel;
            private System.Windows.Forms.Label label2;
            private System.Windows.Forms.Label label1;
            private System.Windows.Forms.ProgressBar progressBar1;
            private System.ComponentModel.IContainer components = null;
           
            /// <summary>
            /// The three numbers become the bar's Minimum, Maximum and Step. For example, 0, 10 and
            /// 1 means ten PerformStep calls fill the bar. A null or empty title keeps the designer
            /// caption. Both labels are blanked so the placeholder texts never show.
            /// </summary>
            public DlgProgressBarExportFile(int nMin, int nMax, int nStap, string sDlgTitel)
            {
                this.InitializeComponent();
                this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                if (!string.IsNullOrEmpty(sDlgTitel))
                    this.Text = sDlgTitel;
                progressBar1.Minimum = nMin;
                progressBar1.Maximum = nMax;
                progressBar1.Step = nStap;
                label1.Text = "";
                label2.Text = "";
            }

            /// <summary>
            /// The button disables itself so that further clicks do nothing. Canceled stays true
            /// from then on, unless a caller resets it through the public setter.
            /// </summary>
            private void btnCancel_Click(object sender, EventArgs e)
            {
                btnCancel.Enabled = false;
                Canceled = true;
            }

            public void SetLabel1(string sTxt)
            {
                label1.Text = sTxt;
            }

            public void SetLabel2(string sTxt)
            {
                label2.Text = sTxt;
            }
            /// <summary>
            /// Advances by the Step given to the constructor. The WinForms ProgressBar does not go
            /// past Maximum, so extra calls leave the bar full.
            /// </summary>
            public void PerformStep()
            {
                progressBar1.PerformStep();
            }
            public bool Canceled { get; set; }

            protected override void Dispose(bool disposing)
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            #region Windows Form Designer generated code

            private void InitializeComponent()
            {
                this.uaFormManager1 = new common_cs.UAFormManager();
                this.DlgProgressBarExportFile_Fill_Panel = new System.Windows.Forms.Panel();
                this.label2 = new System.Windows.Forms.Label();
                this.label1 = new System.Windows.Forms.Label();
                this.progressBar1 = new System.Windows.Forms.ProgressBar();
                this.btnCancel = new System.Windows.Forms.Button();
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
                ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
                this.DlgProgressBarExportFile_Fill_Panel.SuspendLayout();
                this.SuspendLayout();
                // 
                // uaFormManager1
                // 
                this.uaFormManager1.Form = this;
                this.uaFormManager1.UseAppStyling = false;
                this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
                // 
                // DlgProgressBarExportFile_Fill_Panel
                // 
                this.DlgProgressBarExportFile_Fill_Panel.Controls.Add(this.label2);
                this.DlgProgressBarExportFile_Fill_Panel.Controls.Add(this.label1);
                this.DlgProgressBarExportFile_Fill_Panel.Controls.Add(this.progressBar1);
                this.DlgProgressBarExportFile_Fill_Panel.Controls.Add(this.btnCancel);
                this.DlgProgressBarExportFile_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
                this.DlgProgressBarExportFile_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
                this.DlgProgressBarExportFile_Fill_Panel.Location = new System.Drawing.Point(4, 28);
                this.DlgProgressBarExportFile_Fill_Panel.Name = "DlgProgressBarExportFile_Fill_Panel";
                this.DlgProgressBarExportFile_Fill_Panel.Size = new System.Drawing.Size(424, 102);
                this.DlgProgressBarExportFile_Fill_Panel.TabIndex = 0;
                // 
                // label2
                // 
                this.label2.AutoSize = true;
                this.label2.Location = new System.Drawing.Point(9, 55);
                this.label2.Name = "label2";
                this.label2.Size = new System.Drawing.Size(35, 13);
                this.label2.TabIndex = 3;
                this.label2.Text = "label2";
                // 
                // label1
                // 
                this.label1.AutoSize = true;
                this.label1.Location = new System.Drawing.Point(9, 7);
                this.label1.Name = "label1";
                this.label1.Size = new System.Drawing.Size(35, 13);
                this.label1.TabIndex = 2;
                this.label1.Text = "label1";
                // 
                // progressBar1
                // 
                this.progressBar1.Location = new System.Drawing.Point(8, 25);
                this.progressBar1.Name = "progressBar1";
                this.progressBar1.Size = new System.Drawing.Size(408, 23);
                this.progressBar1.TabIndex = 1;
                // 
                // btnCancel
                // 
                this.btnCancel.Location = new System.Drawing.Point(172, 72);
                this.btnCancel.Name = "btnCancel";
                this.btnCancel.Size = new System.Drawing.Size(75, 23);
                this.btnCancel.TabIndex = 0;
                this.btnCancel.Text = "Abbrechen";
                this.btnCancel.UseVisualStyleBackColor = true;
                this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
                // 
                // _DlgProgressBarExportFile_UltraFormManager_Dock_Area_Left
                // 
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Left.Name = "_DlgProgressBarExportFile_UltraFormManager_Dock_Area_Left";
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 102);
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
                // 
                // _DlgProgressBarExportFile_UltraFormManager_Dock_Area_Right
                // 
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(428, 28);
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Right.Name = "_DlgProgressBarExportFile_UltraFormManager_Dock_Area_Right";
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 102);
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
                // 
                // _DlgProgressBarExportFile_UltraFormManager_Dock_Area_Top
                // 
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Top.Name = "_DlgProgressBarExportFile_UltraFormManager_Dock_Area_Top";
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(432, 28);
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
                // 
                // _DlgProgressBarExportFile_UltraFormManager_Dock_Area_Bottom
                // 
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 130);
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Bottom.Name = "_DlgProgressBarExportFile_UltraFormManager_Dock_Area_Bottom";
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(432, 4);
                this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
                // 
                // DlgProgressBarExportFile
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
                this.ClientSize = new System.Drawing.Size(432, 134);
                this.Controls.Add(this.DlgProgressBarExportFile_Fill_Panel);
                this.Controls.Add(this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Left);
                this.Controls.Add(this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Right);
                this.Controls.Add(this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Top);
                this.Controls.Add(this._DlgProgressBarExportFile_UltraFormManager_Dock_Area_Bottom);
                this.Name = "DlgProgressBarExportFile";
                this.Text = "Speichern unter";
                ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
                this.DlgProgressBarExportFile_Fill_Panel.ResumeLayout(false);
                this.DlgProgressBarExportFile_Fill_Panel.PerformLayout();
                this.ResumeLayout(false);

            }

            #endregion
        }
	}
}
