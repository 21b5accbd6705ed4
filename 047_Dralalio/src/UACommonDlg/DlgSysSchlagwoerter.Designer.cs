namespace Dralalio.UACommonDlg
{
    partial class DlgSysSchlagwoerter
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this.DlgSchlagwoerter_Fill_Panel = new System.Windows.Forms.Panel();
            this._ugSchlagWoerter = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this._ubtnClose = new Infragistics.Win.Misc.UltraButton();
            this._ubtnDel = new Infragistics.Win.Misc.UltraButton();
            this._ubtnAdd = new Infragistics.Win.Misc.UltraButton();
            this._ubtnApplay = new Infragistics.Win.Misc.UltraButton();
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.DlgSchlagwoerter_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ugSchlagWoerter)).BeginInit();
            this.SuspendLayout();
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Enabled = false;
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.uaFormManager1.Visible = false;
            // 
            // DlgSchlagwoerter_Fill_Panel
            // 
            this.DlgSchlagwoerter_Fill_Panel.Controls.Add(this._ugSchlagWoerter);
            this.DlgSchlagwoerter_Fill_Panel.Controls.Add(this._ubtnClose);
            this.DlgSchlagwoerter_Fill_Panel.Controls.Add(this._ubtnDel);
            this.DlgSchlagwoerter_Fill_Panel.Controls.Add(this._ubtnAdd);
            this.DlgSchlagwoerter_Fill_Panel.Controls.Add(this._ubtnApplay);
            this.DlgSchlagwoerter_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgSchlagwoerter_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgSchlagwoerter_Fill_Panel.Location = new System.Drawing.Point(4, 28);
            this.DlgSchlagwoerter_Fill_Panel.Name = "DlgSchlagwoerter_Fill_Panel";
            this.DlgSchlagwoerter_Fill_Panel.Size = new System.Drawing.Size(309, 252);
            this.DlgSchlagwoerter_Fill_Panel.TabIndex = 0;
            // 
            // _ugSchlagWoerter
            // 
            this._ugSchlagWoerter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this._ugSchlagWoerter.DisplayLayout.Appearance = appearance1;
            this._ugSchlagWoerter.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this._ugSchlagWoerter.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._ugSchlagWoerter.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this._ugSchlagWoerter.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this._ugSchlagWoerter.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this._ugSchlagWoerter.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._ugSchlagWoerter.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this._ugSchlagWoerter.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this._ugSchlagWoerter.DisplayLayout.MaxColScrollRegions = 1;
            this._ugSchlagWoerter.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ugSchlagWoerter.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this._ugSchlagWoerter.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this._ugSchlagWoerter.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this._ugSchlagWoerter.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._ugSchlagWoerter.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this._ugSchlagWoerter.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this._ugSchlagWoerter.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this._ugSchlagWoerter.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this._ugSchlagWoerter.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this._ugSchlagWoerter.DisplayLayout.Override.CellAppearance = appearance8;
            this._ugSchlagWoerter.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this._ugSchlagWoerter.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this._ugSchlagWoerter.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this._ugSchlagWoerter.DisplayLayout.Override.HeaderAppearance = appearance10;
            this._ugSchlagWoerter.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._ugSchlagWoerter.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this._ugSchlagWoerter.DisplayLayout.Override.RowAppearance = appearance11;
            this._ugSchlagWoerter.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this._ugSchlagWoerter.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this._ugSchlagWoerter.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._ugSchlagWoerter.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._ugSchlagWoerter.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._ugSchlagWoerter.Location = new System.Drawing.Point(12, 12);
            this._ugSchlagWoerter.Name = "_ugSchlagWoerter";
            this._ugSchlagWoerter.Size = new System.Drawing.Size(194, 226);
            this._ugSchlagWoerter.TabIndex = 5;
            this._ugSchlagWoerter.Text = "ultraGrid1";
            // 
            // _ubtnClose
            // 
            this._ubtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ubtnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._ubtnClose.Location = new System.Drawing.Point(212, 215);
            this._ubtnClose.Name = "_ubtnClose";
            this._ubtnClose.Size = new System.Drawing.Size(86, 23);
            this._ubtnClose.TabIndex = 4;
            this._ubtnClose.Text = "Schließen";
            this._ubtnClose.Click += new System.EventHandler(this._ubtnClose_Click);
            // 
            // _ubtnDel
            // 
            this._ubtnDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ubtnDel.Location = new System.Drawing.Point(212, 41);
            this._ubtnDel.Name = "_ubtnDel";
            this._ubtnDel.Size = new System.Drawing.Size(86, 23);
            this._ubtnDel.TabIndex = 3;
            this._ubtnDel.Text = "Entfernen";
            this._ubtnDel.Click += new System.EventHandler(this.ubtnDel_Click);
            // 
            // _ubtnAdd
            // 
            this._ubtnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ubtnAdd.Location = new System.Drawing.Point(212, 12);
            this._ubtnAdd.Name = "_ubtnAdd";
            this._ubtnAdd.Size = new System.Drawing.Size(86, 23);
            this._ubtnAdd.TabIndex = 2;
            this._ubtnAdd.Text = "Hinzufügen";
            this._ubtnAdd.Click += new System.EventHandler(this.ubtnAdd_Click);
            // 
            // _ubtnApplay
            // 
            this._ubtnApplay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._ubtnApplay.Location = new System.Drawing.Point(212, 186);
            this._ubtnApplay.Name = "_ubtnApplay";
            this._ubtnApplay.Size = new System.Drawing.Size(86, 23);
            this._ubtnApplay.TabIndex = 1;
            this._ubtnApplay.Text = "Übernehmen";
            this._ubtnApplay.Visible = false;
            this._ubtnApplay.Click += new System.EventHandler(this.ubtnApplay_Click);
            // 
            // _DlgSchlagwoerter_UltraFormManager_Dock_Area_Left
            // 
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Left.Name = "_DlgSchlagwoerter_UltraFormManager_Dock_Area_Left";
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 252);
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgSchlagwoerter_UltraFormManager_Dock_Area_Right
            // 
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(313, 28);
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Right.Name = "_DlgSchlagwoerter_UltraFormManager_Dock_Area_Right";
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 252);
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgSchlagwoerter_UltraFormManager_Dock_Area_Top
            // 
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Top.Name = "_DlgSchlagwoerter_UltraFormManager_Dock_Area_Top";
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(317, 28);
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgSchlagwoerter_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 280);
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Bottom.Name = "_DlgSchlagwoerter_UltraFormManager_Dock_Area_Bottom";
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(317, 4);
            this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgSysSchlagwoerter
            // 
            this.AcceptButton = this._ubtnApplay;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this._ubtnClose;
            this.ClientSize = new System.Drawing.Size(317, 284);
            this.Controls.Add(this.DlgSchlagwoerter_Fill_Panel);
            this.Controls.Add(this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgSchlagwoerter_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSysSchlagwoerter";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Schlagwörter bearbeiten";
            this.Load += new System.EventHandler(this.DlgSchlagwoerter_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.DlgSchlagwoerter_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ugSchlagWoerter)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel DlgSchlagwoerter_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSchlagwoerter_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSchlagwoerter_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSchlagwoerter_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgSchlagwoerter_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.Misc.UltraButton _ubtnDel;
        private Infragistics.Win.Misc.UltraButton _ubtnAdd;
        private Infragistics.Win.Misc.UltraButton _ubtnApplay;
        private Infragistics.Win.Misc.UltraButton _ubtnClose;
        public Infragistics.Win.UltraWinGrid.UltraGrid _ugSchlagWoerter;
    }
}
