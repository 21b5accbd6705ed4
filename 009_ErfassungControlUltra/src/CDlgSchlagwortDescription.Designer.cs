namespace ErfassungControlUltra
{
    partial class CDlgSchlagwortDescription
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Infragistics.Win.Misc.UltraButton btOK;
        private Infragistics.Win.Misc.UltraButton btCancel;
        private Infragistics.Win.Misc.UltraButton btDelete;
        private Infragistics.Win.Misc.UltraButton btEdit;
        private Infragistics.Win.Misc.UltraButton btAdd;
        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel CDlgSchlagwort_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgSchlagwort_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgSchlagwort_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgSchlagwort_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinGrid.UltraGrid uGridSW;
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
            this.btOK = new Infragistics.Win.Misc.UltraButton();
            this.btCancel = new Infragistics.Win.Misc.UltraButton();
            this.btDelete = new Infragistics.Win.Misc.UltraButton();
            this.btEdit = new Infragistics.Win.Misc.UltraButton();
            this.btAdd = new Infragistics.Win.Misc.UltraButton();
            this.CDlgSchlagwort_Fill_Panel = new System.Windows.Forms.Panel();
            this.uGridSW = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.CDlgSchlagwort_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uGridSW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.Location = new System.Drawing.Point(312, 215);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(82, 23);
            this.btOK.TabIndex = 0;
            this.btOK.Text = "OK";
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(312, 186);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(81, 23);
            this.btCancel.TabIndex = 10;
            this.btCancel.Text = "Abbrechen";
            // 
            // btDelete
            // 
            this.btDelete.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btDelete.Location = new System.Drawing.Point(312, 70);
            this.btDelete.Name = "btDelete";
            this.btDelete.Size = new System.Drawing.Size(82, 23);
            this.btDelete.TabIndex = 9;
            this.btDelete.Text = "Löschen";
            this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
            // 
            // btEdit
            // 
            this.btEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btEdit.Location = new System.Drawing.Point(312, 41);
            this.btEdit.Name = "btEdit";
            this.btEdit.Size = new System.Drawing.Size(83, 23);
            this.btEdit.TabIndex = 8;
            this.btEdit.Text = "Bearbeiten";
            this.btEdit.Click += new System.EventHandler(this.btEdit_Click);
            // 
            // btAdd
            // 
            this.btAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btAdd.Location = new System.Drawing.Point(312, 12);
            this.btAdd.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.btAdd.Name = "btAdd";
            this.btAdd.Size = new System.Drawing.Size(83, 23);
            this.btAdd.TabIndex = 7;
            this.btAdd.Text = "Hinzufügen";
            this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
            // 
            // CDlgSchlagwort_Fill_Panel
            // 
            this.CDlgSchlagwort_Fill_Panel.Controls.Add(this.uGridSW);
            this.CDlgSchlagwort_Fill_Panel.Controls.Add(this.btOK);
            this.CDlgSchlagwort_Fill_Panel.Controls.Add(this.btCancel);
            this.CDlgSchlagwort_Fill_Panel.Controls.Add(this.btDelete);
            this.CDlgSchlagwort_Fill_Panel.Controls.Add(this.btEdit);
            this.CDlgSchlagwort_Fill_Panel.Controls.Add(this.btAdd);
            this.CDlgSchlagwort_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.CDlgSchlagwort_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CDlgSchlagwort_Fill_Panel.Location = new System.Drawing.Point(4, 27);
            this.CDlgSchlagwort_Fill_Panel.Name = "CDlgSchlagwort_Fill_Panel";
            this.CDlgSchlagwort_Fill_Panel.Size = new System.Drawing.Size(405, 254);
            this.CDlgSchlagwort_Fill_Panel.TabIndex = 0;
            // 
            // uGridSW
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.uGridSW.DisplayLayout.Appearance = appearance1;
            this.uGridSW.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.uGridSW.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.uGridSW.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.uGridSW.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.uGridSW.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.uGridSW.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.uGridSW.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.uGridSW.DisplayLayout.MaxColScrollRegions = 1;
            this.uGridSW.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.uGridSW.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.uGridSW.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.uGridSW.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.uGridSW.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.uGridSW.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.uGridSW.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.uGridSW.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.uGridSW.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.uGridSW.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.uGridSW.DisplayLayout.Override.CellAppearance = appearance8;
            this.uGridSW.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.uGridSW.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.uGridSW.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.uGridSW.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.uGridSW.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.uGridSW.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.uGridSW.DisplayLayout.Override.RowAppearance = appearance11;
            this.uGridSW.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.uGridSW.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.uGridSW.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.uGridSW.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.uGridSW.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.uGridSW.Location = new System.Drawing.Point(8, 6);
            this.uGridSW.Name = "uGridSW";
            this.uGridSW.Size = new System.Drawing.Size(298, 232);
            this.uGridSW.TabIndex = 11;
            this.uGridSW.Text = "ultraGrid1";
            this.uGridSW.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.uGridSW_InitializeLayout);
            // 
            // _CDlgSchlagwort_UltraFormManager_Dock_Area_Left
            // 
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Left.Name = "_CDlgSchlagwort_UltraFormManager_Dock_Area_Left";
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 254);
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Enabled = false;
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.uaFormManager1.Visible = false;
            // 
            // _CDlgSchlagwort_UltraFormManager_Dock_Area_Right
            // 
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(409, 27);
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Right.Name = "_CDlgSchlagwort_UltraFormManager_Dock_Area_Right";
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 254);
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _CDlgSchlagwort_UltraFormManager_Dock_Area_Top
            // 
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Top.Name = "_CDlgSchlagwort_UltraFormManager_Dock_Area_Top";
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(413, 27);
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom
            // 
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 281);
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom.Name = "_CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom";
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(413, 4);
            this._CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // CDlgSchlagwortDescription
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(413, 285);
            this.Controls.Add(this.CDlgSchlagwort_Fill_Panel);
            this.Controls.Add(this._CDlgSchlagwort_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._CDlgSchlagwort_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._CDlgSchlagwort_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._CDlgSchlagwort_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximumSize = new System.Drawing.Size(413, 285);
            this.MinimumSize = new System.Drawing.Size(413, 285);
            this.Name = "CDlgSchlagwortDescription";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Schlagwörter für ";
            this.Load += new System.EventHandler(this.onLoad);
            this.CDlgSchlagwort_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uGridSW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
