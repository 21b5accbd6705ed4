namespace UAMaskSearch
{
    partial class DlgSearchValueDatum
    {
        private System.ComponentModel.IContainer components = null;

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
            this.uaFormManager1 = new common_cs.UAFormManager();
            this.DlgSearchValueARO_Fill_Panel = new System.Windows.Forms.Panel();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uaSearchDatumCtrl1 = new UAMaskSearch.UASearchDatumCtrl();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.DlgSearchValueARO_Fill_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // DlgSearchValueARO_Fill_Panel
            // 
            this.DlgSearchValueARO_Fill_Panel.Controls.Add(this.uaSearchDatumCtrl1);
            this.DlgSearchValueARO_Fill_Panel.Controls.Add(this.button3);
            this.DlgSearchValueARO_Fill_Panel.Controls.Add(this.button2);
            this.DlgSearchValueARO_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgSearchValueARO_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgSearchValueARO_Fill_Panel.Location = new System.Drawing.Point(4, 27);
            this.DlgSearchValueARO_Fill_Panel.Name = "DlgSearchValueARO_Fill_Panel";
            this.DlgSearchValueARO_Fill_Panel.Size = new System.Drawing.Size(330, 105);
            this.DlgSearchValueARO_Fill_Panel.TabIndex = 0;
            // 
            // button3
            // 
            this.button3.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button3.Location = new System.Drawing.Point(178, 67);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 4;
            this.button3.Text = "Abbrechen";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button2.Location = new System.Drawing.Point(78, 67);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "OK";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // _DlgSearchValueARO_UltraFormManager_Dock_Area_Left
            // 
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.Name = "_DlgSearchValueARO_UltraFormManager_Dock_Area_Left";
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 105);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgSearchValueARO_UltraFormManager_Dock_Area_Right
            // 
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(334, 27);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.Name = "_DlgSearchValueARO_UltraFormManager_Dock_Area_Right";
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 105);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgSearchValueARO_UltraFormManager_Dock_Area_Top
            // 
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.Name = "_DlgSearchValueARO_UltraFormManager_Dock_Area_Top";
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(338, 27);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 132);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.Name = "_DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom";
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(338, 4);
            this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // uaSearchDatumCtrl1
            // 
            this.uaSearchDatumCtrl1.Location = new System.Drawing.Point(9, 6);
            this.uaSearchDatumCtrl1.Name = "uaSearchDatumCtrl1";
            this.uaSearchDatumCtrl1.Size = new System.Drawing.Size(312, 48);
            this.uaSearchDatumCtrl1.TabIndex = 5;
            // 
            // DlgSearchValueDatum
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(338, 136);
            this.Controls.Add(this.DlgSearchValueARO_Fill_Panel);
            this.Controls.Add(this._DlgSearchValueARO_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgSearchValueARO_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgSearchValueARO_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSearchValueDatum";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DlgSearchValueDatum";
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.DlgSearchValueARO_Fill_Panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel DlgSearchValueARO_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSearchValueARO_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSearchValueARO_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSearchValueARO_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSearchValueARO_UltraFormManager_Dock_Area_Bottom;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button2;
        private UASearchDatumCtrl uaSearchDatumCtrl1;
    }
}
