namespace Dralalio.UACommonDlg
{
    partial class DlgStdChainedDocs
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgStdChainedDocs));
            this.uaFormManager1 = new common_cs.UAFormManager();
            this.DlgStdChainedDocs_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.ubtnDelAktiv = new Infragistics.Win.Misc.UltraButton();
            this.ubtnCancel = new Infragistics.Win.Misc.UltraButton();
            this.ubtnCreateStd = new Infragistics.Win.Misc.UltraButton();
            this.ubtnAccept = new Infragistics.Win.Misc.UltraButton();
            this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ubtnShowInArc = new Infragistics.Win.Misc.UltraButton();
            this.ubtnProperties = new Infragistics.Win.Misc.UltraButton();
            this.ubtnAddStd = new Infragistics.Win.Misc.UltraButton();
            this.ubtnOk = new Infragistics.Win.Misc.UltraButton();
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.DlgStdChainedDocs_Fill_Panel.ClientArea.SuspendLayout();
            this.DlgStdChainedDocs_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // DlgStdChainedDocs_Fill_Panel
            // 
            // 
            // DlgStdChainedDocs_Fill_Panel.ClientArea
            // 
            this.DlgStdChainedDocs_Fill_Panel.ClientArea.Controls.Add(this.ubtnDelAktiv);
            this.DlgStdChainedDocs_Fill_Panel.ClientArea.Controls.Add(this.ubtnCancel);
            this.DlgStdChainedDocs_Fill_Panel.ClientArea.Controls.Add(this.ubtnCreateStd);
            this.DlgStdChainedDocs_Fill_Panel.ClientArea.Controls.Add(this.ubtnAccept);
            this.DlgStdChainedDocs_Fill_Panel.ClientArea.Controls.Add(this.ultraGrid1);
            this.DlgStdChainedDocs_Fill_Panel.ClientArea.Controls.Add(this.ubtnShowInArc);
            this.DlgStdChainedDocs_Fill_Panel.ClientArea.Controls.Add(this.ubtnProperties);
            this.DlgStdChainedDocs_Fill_Panel.ClientArea.Controls.Add(this.ubtnAddStd);
            this.DlgStdChainedDocs_Fill_Panel.ClientArea.Controls.Add(this.ubtnOk);
            this.DlgStdChainedDocs_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgStdChainedDocs_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgStdChainedDocs_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgStdChainedDocs_Fill_Panel.Name = "DlgStdChainedDocs_Fill_Panel";
            this.DlgStdChainedDocs_Fill_Panel.Size = new System.Drawing.Size(375, 242);
            this.DlgStdChainedDocs_Fill_Panel.TabIndex = 0;
            // 
            // ubtnDelAktiv
            // 
            this.ubtnDelAktiv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnDelAktiv.Location = new System.Drawing.Point(283, 154);
            this.ubtnDelAktiv.Name = "ubtnDelAktiv";
            this.ubtnDelAktiv.Size = new System.Drawing.Size(86, 24);
            this.ubtnDelAktiv.TabIndex = 7;
            this.ubtnDelAktiv.Text = "Löschen";
            this.ubtnDelAktiv.Visible = false;
            this.ubtnDelAktiv.Click += new System.EventHandler(this.ubtnDelAktiv_Click);
            // 
            // ubtnCancel
            // 
            this.ubtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnCancel.Location = new System.Drawing.Point(283, 213);
            this.ubtnCancel.Name = "ubtnCancel";
            this.ubtnCancel.Size = new System.Drawing.Size(86, 23);
            this.ubtnCancel.TabIndex = 10;
            this.ubtnCancel.Text = "Abbrechen";
            this.ubtnCancel.Visible = false;
            this.ubtnCancel.Click += new System.EventHandler(this.ubtnCancel_Click);
            // 
            // ubtnCreateStd
            // 
            this.ubtnCreateStd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnCreateStd.Location = new System.Drawing.Point(283, 109);
            this.ubtnCreateStd.Name = "ubtnCreateStd";
            this.ubtnCreateStd.Size = new System.Drawing.Size(86, 39);
            this.ubtnCreateStd.TabIndex = 9;
            this.ubtnCreateStd.Text = "Standard-Link erzeugen";
            this.ubtnCreateStd.Visible = false;
            this.ubtnCreateStd.Click += new System.EventHandler(this.ubtnCreateStd_Click);
            // 
            // ubtnAccept
            // 
            this.ubtnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ubtnAccept.Location = new System.Drawing.Point(283, 184);
            this.ubtnAccept.Name = "ubtnAccept";
            this.ubtnAccept.Size = new System.Drawing.Size(86, 23);
            this.ubtnAccept.TabIndex = 8;
            this.ubtnAccept.Text = "Übernehmen";
            this.ubtnAccept.Visible = false;
            this.ubtnAccept.Click += new System.EventHandler(this.ubtnAccept_Click);
            // 
            // ultraGrid1
            // 
            this.ultraGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ultraGrid1.DisplayLayout.Appearance = appearance1;
            this.ultraGrid1.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid1.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGrid1.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGrid1.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.ultraGrid1.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid1.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGrid1.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.ultraGrid1.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGrid1.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraGrid1.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ultraGrid1.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.ultraGrid1.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ultraGrid1.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.Override.AutoEditMode = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGrid1.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.ultraGrid1.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraGrid1.DisplayLayout.Override.CellAppearance = appearance8;
            this.ultraGrid1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ultraGrid1.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGrid1.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.ultraGrid1.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.ultraGrid1.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGrid1.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.ultraGrid1.DisplayLayout.Override.RowAppearance = appearance11;
            this.ultraGrid1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGrid1.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.ultraGrid1.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultraGrid1.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGrid1.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ultraGrid1.Location = new System.Drawing.Point(6, 6);
            this.ultraGrid1.Name = "ultraGrid1";
            this.ultraGrid1.Size = new System.Drawing.Size(271, 230);
            this.ultraGrid1.TabIndex = 7;
            this.ultraGrid1.Text = "ultraGrid1";
            this.ultraGrid1.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGrid1_InitializeLayout);
            this.ultraGrid1.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ultraGrid1_AfterSelectChange);
            this.ultraGrid1.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.ultraGrid1_DoubleClickRow);
            // 
            // ubtnShowInArc
            // 
            this.ubtnShowInArc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnShowInArc.Location = new System.Drawing.Point(283, 6);
            this.ubtnShowInArc.Name = "ubtnShowInArc";
            this.ubtnShowInArc.Size = new System.Drawing.Size(86, 23);
            this.ubtnShowInArc.TabIndex = 4;
            this.ubtnShowInArc.Text = "Anzeigen";
            this.ubtnShowInArc.Click += new System.EventHandler(this.ubtnShowInArc_Click);
            // 
            // ubtnProperties
            // 
            this.ubtnProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnProperties.Location = new System.Drawing.Point(283, 80);
            this.ubtnProperties.Name = "ubtnProperties";
            this.ubtnProperties.Size = new System.Drawing.Size(86, 23);
            this.ubtnProperties.TabIndex = 5;
            this.ubtnProperties.Text = "Eigenschaften";
            this.ubtnProperties.Visible = false;
            this.ubtnProperties.Click += new System.EventHandler(this.ubtnProperties_Click);
            // 
            // ubtnAddStd
            // 
            this.ubtnAddStd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnAddStd.Location = new System.Drawing.Point(283, 35);
            this.ubtnAddStd.Name = "ubtnAddStd";
            this.ubtnAddStd.Size = new System.Drawing.Size(86, 39);
            this.ubtnAddStd.TabIndex = 6;
            this.ubtnAddStd.Text = "Standard-Link definieren";
            this.ubtnAddStd.Visible = false;
            this.ubtnAddStd.Click += new System.EventHandler(this.ubtnAddStd_Click);
            // 
            // ubtnOk
            // 
            this.ubtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnOk.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.ubtnOk.Location = new System.Drawing.Point(283, 213);
            this.ubtnOk.Name = "ubtnOk";
            this.ubtnOk.Size = new System.Drawing.Size(86, 23);
            this.ubtnOk.TabIndex = 11;
            this.ubtnOk.Text = "OK";
            this.ubtnOk.Visible = false;
            // 
            // _DlgStdChainedDocs_UltraFormManager_Dock_Area_Left
            // 
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Left.Name = "_DlgStdChainedDocs_UltraFormManager_Dock_Area_Left";
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 242);
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgStdChainedDocs_UltraFormManager_Dock_Area_Right
            // 
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(383, 32);
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Right.Name = "_DlgStdChainedDocs_UltraFormManager_Dock_Area_Right";
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 242);
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgStdChainedDocs_UltraFormManager_Dock_Area_Top
            // 
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Top.Name = "_DlgStdChainedDocs_UltraFormManager_Dock_Area_Top";
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(391, 32);
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgStdChainedDocs_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 274);
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Bottom.Name = "_DlgStdChainedDocs_UltraFormManager_Dock_Area_Bottom";
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(391, 8);
            this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgStdChainedDocs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(391, 282);
            this.Controls.Add(this.DlgStdChainedDocs_Fill_Panel);
            this.Controls.Add(this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgStdChainedDocs_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgStdChainedDocs";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Standard-Links";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgStdChainedDocs_FormClosing);
            this.Load += new System.EventHandler(this.DlgStdChainedDocs_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.DlgStdChainedDocs_Fill_Panel.ClientArea.ResumeLayout(false);
            this.DlgStdChainedDocs_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.Misc.UltraPanel DlgStdChainedDocs_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgStdChainedDocs_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgStdChainedDocs_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgStdChainedDocs_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgStdChainedDocs_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.Misc.UltraButton ubtnShowInArc;
        private Infragistics.Win.Misc.UltraButton ubtnProperties;
        private Infragistics.Win.Misc.UltraButton ubtnAddStd;
        public Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
        private Infragistics.Win.Misc.UltraButton ubtnAccept;
        private Infragistics.Win.Misc.UltraButton ubtnCreateStd;
        private Infragistics.Win.Misc.UltraButton ubtnCancel;
        private Infragistics.Win.Misc.UltraButton ubtnDelAktiv;
        private Infragistics.Win.Misc.UltraButton ubtnOk;
    }
}
