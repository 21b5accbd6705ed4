namespace Dralalio.Common.Dlg
{
    partial class Copyright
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Copyright));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.ultraPictureBox1 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.lblVersion = new Infragistics.Win.Misc.UltraLabel();
            this.lblCopyright = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblVersionServicePack = new Infragistics.Win.Misc.UltraLabel();
            this.btnHinweis = new Infragistics.Win.Misc.UltraButton();
            this.Copyright_Fill_Panel = new System.Windows.Forms.Panel();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._Copyright_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._Copyright_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._Copyright_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._Copyright_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.lblCopyright)).BeginInit();
            this.Copyright_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraPictureBox1
            // 
            this.ultraPictureBox1.BorderShadowColor = System.Drawing.Color.Empty;
            this.ultraPictureBox1.Image = resources.GetObject("ultraPictureBox1.Image");
            this.ultraPictureBox1.Location = new System.Drawing.Point(12, 12);
            this.ultraPictureBox1.Name = "ultraPictureBox1";
            this.ultraPictureBox1.Size = new System.Drawing.Size(40, 40);
            this.ultraPictureBox1.TabIndex = 0;
            // 
            // ultraButton1
            // 
            this.ultraButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ultraButton1.Location = new System.Drawing.Point(411, 185);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(75, 23);
            this.ultraButton1.TabIndex = 3;
            this.ultraButton1.Text = "OK";
            this.ultraButton1.Click += new System.EventHandler(this.ultraButton1_Click);
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(58, 25);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(165, 27);
            this.lblVersion.TabIndex = 4;
            this.lblVersion.Text = "Version : ";
            // 
            // lblCopyright
            // 
            this.lblCopyright.AcceptsReturn = true;
            this.lblCopyright.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Control;
            this.lblCopyright.Appearance = appearance1;
            this.lblCopyright.BackColor = System.Drawing.SystemColors.Control;
            this.lblCopyright.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.lblCopyright.Location = new System.Drawing.Point(12, 58);
            this.lblCopyright.Multiline = true;
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.ReadOnly = true;
            this.lblCopyright.Size = new System.Drawing.Size(568, 121);
            this.lblCopyright.TabIndex = 5;
            // 
            // lblVersionServicePack
            // 
            this.lblVersionServicePack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVersionServicePack.Location = new System.Drawing.Point(371, 25);
            this.lblVersionServicePack.Name = "lblVersionServicePack";
            this.lblVersionServicePack.Size = new System.Drawing.Size(209, 27);
            this.lblVersionServicePack.TabIndex = 6;
            // 
            // btnHinweis
            // 
            this.btnHinweis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHinweis.Location = new System.Drawing.Point(492, 185);
            this.btnHinweis.Name = "btnHinweis";
            this.btnHinweis.Size = new System.Drawing.Size(88, 23);
            this.btnHinweis.TabIndex = 7;
            this.btnHinweis.Text = "Hinweis>>";
            this.btnHinweis.Click += new System.EventHandler(this.btnHinweis_Click);
            // 
            // Copyright_Fill_Panel
            // 
            this.Copyright_Fill_Panel.Controls.Add(this.btnHinweis);
            this.Copyright_Fill_Panel.Controls.Add(this.lblVersionServicePack);
            this.Copyright_Fill_Panel.Controls.Add(this.lblCopyright);
            this.Copyright_Fill_Panel.Controls.Add(this.lblVersion);
            this.Copyright_Fill_Panel.Controls.Add(this.ultraButton1);
            this.Copyright_Fill_Panel.Controls.Add(this.ultraPictureBox1);
            this.Copyright_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.Copyright_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Copyright_Fill_Panel.Location = new System.Drawing.Point(4, 27);
            this.Copyright_Fill_Panel.Name = "Copyright_Fill_Panel";
            this.Copyright_Fill_Panel.Size = new System.Drawing.Size(597, 217);
            this.Copyright_Fill_Panel.TabIndex = 0;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Enabled = false;
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.uaFormManager1.Visible = false;
            // 
            // _Copyright_UltraFormManager_Dock_Area_Left
            // 
            this._Copyright_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Copyright_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._Copyright_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._Copyright_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Copyright_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._Copyright_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._Copyright_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
            this._Copyright_UltraFormManager_Dock_Area_Left.Name = "_Copyright_UltraFormManager_Dock_Area_Left";
            this._Copyright_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 217);
            this._Copyright_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _Copyright_UltraFormManager_Dock_Area_Right
            // 
            this._Copyright_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Copyright_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._Copyright_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._Copyright_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Copyright_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._Copyright_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._Copyright_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(601, 27);
            this._Copyright_UltraFormManager_Dock_Area_Right.Name = "_Copyright_UltraFormManager_Dock_Area_Right";
            this._Copyright_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 217);
            this._Copyright_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _Copyright_UltraFormManager_Dock_Area_Top
            // 
            this._Copyright_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Copyright_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._Copyright_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._Copyright_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Copyright_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._Copyright_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._Copyright_UltraFormManager_Dock_Area_Top.Name = "_Copyright_UltraFormManager_Dock_Area_Top";
            this._Copyright_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(605, 27);
            this._Copyright_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _Copyright_UltraFormManager_Dock_Area_Bottom
            // 
            this._Copyright_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Copyright_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._Copyright_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._Copyright_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Copyright_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._Copyright_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._Copyright_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 244);
            this._Copyright_UltraFormManager_Dock_Area_Bottom.Name = "_Copyright_UltraFormManager_Dock_Area_Bottom";
            this._Copyright_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(605, 4);
            this._Copyright_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // Copyright
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.ultraButton1;
            this.ClientSize = new System.Drawing.Size(605, 248);
            this.ControlBox = false;
            this.Controls.Add(this.Copyright_Fill_Panel);
            this.Controls.Add(this._Copyright_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._Copyright_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._Copyright_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._Copyright_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Copyright";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Info über UAView";
            this.Load += new System.EventHandler(this.Copyright_Load);
            ((System.ComponentModel.ISupportInitialize)(this.lblCopyright)).EndInit();
            this.Copyright_Fill_Panel.ResumeLayout(false);
            this.Copyright_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinEditors.UltraPictureBox ultraPictureBox1;
        private Infragistics.Win.Misc.UltraButton ultraButton1;
        private Infragistics.Win.Misc.UltraLabel lblVersion;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor lblCopyright;
        private Infragistics.Win.Misc.UltraLabel lblVersionServicePack;
        private Infragistics.Win.Misc.UltraButton btnHinweis;
        private System.Windows.Forms.Panel Copyright_Fill_Panel;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _Copyright_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _Copyright_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _Copyright_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _Copyright_UltraFormManager_Dock_Area_Bottom;
    }
}
