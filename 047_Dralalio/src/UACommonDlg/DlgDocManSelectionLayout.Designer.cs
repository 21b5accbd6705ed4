namespace UACommonDlg
{
    partial class DlgDocManSelectionLayout
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.DlgDocManSelectionLayout_Fill_Panel = new System.Windows.Forms.Panel();
            this.ulVGColor = new System.Windows.Forms.Label();
            this.ulFont = new System.Windows.Forms.Label();
            this.ulBGColor = new System.Windows.Forms.Label();
            this.ubtnCancel = new System.Windows.Forms.Button();
            this.ubtnOk = new System.Windows.Forms.Button();
            this.ultraFontNameEditor1 = new Infragistics.Win.UltraWinEditors.UltraFontNameEditor();
            this.ucpVGColor = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.ucpHGColor = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.DlgDocManSelectionLayout_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFontNameEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpVGColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpHGColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // DlgDocManSelectionLayout_Fill_Panel
            // 
            this.DlgDocManSelectionLayout_Fill_Panel.Controls.Add(this.ulVGColor);
            this.DlgDocManSelectionLayout_Fill_Panel.Controls.Add(this.ulFont);
            this.DlgDocManSelectionLayout_Fill_Panel.Controls.Add(this.ulBGColor);
            this.DlgDocManSelectionLayout_Fill_Panel.Controls.Add(this.ubtnCancel);
            this.DlgDocManSelectionLayout_Fill_Panel.Controls.Add(this.ubtnOk);
            this.DlgDocManSelectionLayout_Fill_Panel.Controls.Add(this.ultraFontNameEditor1);
            this.DlgDocManSelectionLayout_Fill_Panel.Controls.Add(this.ucpVGColor);
            this.DlgDocManSelectionLayout_Fill_Panel.Controls.Add(this.ucpHGColor);
            this.DlgDocManSelectionLayout_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgDocManSelectionLayout_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgDocManSelectionLayout_Fill_Panel.Location = new System.Drawing.Point(4, 28);
            this.DlgDocManSelectionLayout_Fill_Panel.Name = "DlgDocManSelectionLayout_Fill_Panel";
            this.DlgDocManSelectionLayout_Fill_Panel.Size = new System.Drawing.Size(307, 233);
            this.DlgDocManSelectionLayout_Fill_Panel.TabIndex = 0;
            // 
            // ulVGColor
            // 
            this.ulVGColor.AutoSize = true;
            this.ulVGColor.Location = new System.Drawing.Point(20, 17);
            this.ulVGColor.Name = "ulVGColor";
            this.ulVGColor.Size = new System.Drawing.Size(35, 13);
            this.ulVGColor.TabIndex = 3;
            this.ulVGColor.Text = "label1";
            // 
            // ulFont
            // 
            this.ulFont.AutoSize = true;
            this.ulFont.Location = new System.Drawing.Point(20, 59);
            this.ulFont.Name = "ulFont";
            this.ulFont.Size = new System.Drawing.Size(52, 13);
            this.ulFont.TabIndex = 3;
            this.ulFont.Text = "Schriftart:";
            // 
            // ulBGColor
            // 
            this.ulBGColor.AutoSize = true;
            this.ulBGColor.Location = new System.Drawing.Point(23, 109);
            this.ulBGColor.Name = "ulBGColor";
            this.ulBGColor.Size = new System.Drawing.Size(95, 13);
            this.ulBGColor.TabIndex = 3;
            this.ulBGColor.Text = "Hintergrund Farbe:";
            // 
            // ubtnCancel
            // 
            this.ubtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.ubtnCancel.Location = new System.Drawing.Point(160, 191);
            this.ubtnCancel.Name = "ubtnCancel";
            this.ubtnCancel.Size = new System.Drawing.Size(75, 23);
            this.ubtnCancel.TabIndex = 2;
            this.ubtnCancel.Text = "Abbrechen";
            this.ubtnCancel.UseVisualStyleBackColor = true;
            // 
            // ubtnOk
            // 
            this.ubtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.ubtnOk.Location = new System.Drawing.Point(79, 191);
            this.ubtnOk.Name = "ubtnOk";
            this.ubtnOk.Size = new System.Drawing.Size(75, 23);
            this.ubtnOk.TabIndex = 2;
            this.ubtnOk.Text = "OK";
            this.ubtnOk.UseVisualStyleBackColor = true;
            this.ubtnOk.Click += new System.EventHandler(this.ubtnOk_Click);
            // 
            // ultraFontNameEditor1
            // 
            this.ultraFontNameEditor1.Location = new System.Drawing.Point(23, 75);
            this.ultraFontNameEditor1.Name = "ultraFontNameEditor1";
            this.ultraFontNameEditor1.Size = new System.Drawing.Size(259, 21);
            this.ultraFontNameEditor1.TabIndex = 1;
            this.ultraFontNameEditor1.Text = "ultraFontNameEditor1";
            // 
            // ucpVGColor
            // 
            this.ucpVGColor.Location = new System.Drawing.Point(23, 33);
            this.ucpVGColor.Name = "ucpVGColor";
            this.ucpVGColor.Size = new System.Drawing.Size(259, 21);
            this.ucpVGColor.TabIndex = 0;
            this.ucpVGColor.Text = "Control";
            // 
            // ucpHGColor
            // 
            this.ucpHGColor.Location = new System.Drawing.Point(23, 128);
            this.ucpHGColor.Name = "ucpHGColor";
            this.ucpHGColor.Size = new System.Drawing.Size(259, 21);
            this.ucpHGColor.TabIndex = 0;
            this.ucpHGColor.Text = "Control";
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Left
            // 
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Left.Name = "_DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Left";
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 233);
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Right
            // 
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(311, 28);
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Right.Name = "_DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Right";
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 233);
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Top
            // 
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Top.Name = "_DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Top";
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(315, 28);
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 261);
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Bottom.Name = "_DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Bottom";
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(315, 4);
            this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgDocManSelectionLayout
            // 
            this.AcceptButton = this.ubtnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(315, 265);
            this.Controls.Add(this.DlgDocManSelectionLayout_Fill_Panel);
            this.Controls.Add(this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgDocManSelectionLayout";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Einstellungen Aktives Dokument";
            this.DlgDocManSelectionLayout_Fill_Panel.ResumeLayout(false);
            this.DlgDocManSelectionLayout_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFontNameEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpVGColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpHGColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel DlgDocManSelectionLayout_Fill_Panel;
        private System.Windows.Forms.Label ulVGColor;
        private System.Windows.Forms.Label ulFont;
        private System.Windows.Forms.Label ulBGColor;
        private System.Windows.Forms.Button ubtnCancel;
        private System.Windows.Forms.Button ubtnOk;
        private Infragistics.Win.UltraWinEditors.UltraFontNameEditor ultraFontNameEditor1;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker ucpVGColor;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker ucpHGColor;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgDocManSelectionLayout_UltraFormManager_Dock_Area_Bottom;
    }
}
