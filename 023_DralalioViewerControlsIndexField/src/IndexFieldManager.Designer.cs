namespace Dralalio.Viewer.Controls.IndexFieldManagerCtrl
{
    partial class IndexFieldManager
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
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndexFieldManager));
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            this.m_rulesTable = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.m_rulesTable)).BeginInit();
            this.SuspendLayout();
            // 
            // m_rulesTable
            // 
            appearance22.BackColor = System.Drawing.Color.White;
            appearance22.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            appearance22.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance22.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this.m_rulesTable.DisplayLayout.AddNewBox.Appearance = appearance22;
            this.m_rulesTable.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance23.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance23.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance23.ImageBackground")));
            appearance23.ImageBackgroundAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance23.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance23.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.m_rulesTable.DisplayLayout.AddNewBox.ButtonAppearance = appearance23;
            this.m_rulesTable.DisplayLayout.AddNewBox.ButtonConnectorColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this.m_rulesTable.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            appearance24.BackColor = System.Drawing.Color.White;
            this.m_rulesTable.DisplayLayout.Appearance = appearance24;
            appearance25.BackColor = System.Drawing.Color.Black;
            appearance25.FontData.Name = "Trebuchet MS";
            appearance25.FontData.SizeInPoints = 9F;
            appearance25.ForeColor = System.Drawing.Color.Black;
            appearance25.TextHAlignAsString = "Center";
            this.m_rulesTable.DisplayLayout.CaptionAppearance = appearance25;
            this.m_rulesTable.DisplayLayout.FixedHeaderOffImage = ((System.Drawing.Image)(resources.GetObject("m_rulesTable.DisplayLayout.FixedHeaderOffImage")));
            this.m_rulesTable.DisplayLayout.FixedHeaderOnImage = ((System.Drawing.Image)(resources.GetObject("m_rulesTable.DisplayLayout.FixedHeaderOnImage")));
            this.m_rulesTable.DisplayLayout.FixedRowOffImage = ((System.Drawing.Image)(resources.GetObject("m_rulesTable.DisplayLayout.FixedRowOffImage")));
            this.m_rulesTable.DisplayLayout.FixedRowOnImage = ((System.Drawing.Image)(resources.GetObject("m_rulesTable.DisplayLayout.FixedRowOnImage")));
            appearance26.FontData.BoldAsString = "True";
            appearance26.FontData.Name = "Trebuchet MS";
            appearance26.FontData.SizeInPoints = 10F;
            appearance26.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(127)))), ((int)(((byte)(177)))));
            appearance26.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance26.ImageBackground")));
            appearance26.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance26.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.m_rulesTable.DisplayLayout.GroupByBox.Appearance = appearance26;
            this.m_rulesTable.DisplayLayout.GroupByBox.ButtonBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.m_rulesTable.DisplayLayout.MaxColScrollRegions = 1;
            this.m_rulesTable.DisplayLayout.MaxRowScrollRegions = 1;
            this.m_rulesTable.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.m_rulesTable.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.m_rulesTable.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.m_rulesTable.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.m_rulesTable.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.m_rulesTable.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this.m_rulesTable.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this.m_rulesTable.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            appearance27.BackColor = System.Drawing.Color.Transparent;
            this.m_rulesTable.DisplayLayout.Override.CardAreaAppearance = appearance27;
            appearance28.BorderColor = System.Drawing.Color.Transparent;
            appearance28.FontData.Name = "Verdana";
            this.m_rulesTable.DisplayLayout.Override.CellAppearance = appearance28;
            appearance29.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance29.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance29.ImageBackground")));
            appearance29.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance29.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.m_rulesTable.DisplayLayout.Override.CellButtonAppearance = appearance29;
            this.m_rulesTable.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance30.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(248)))), ((int)(((byte)(251)))));
            this.m_rulesTable.DisplayLayout.Override.FilterCellAppearance = appearance30;
            appearance31.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance31.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance31.ImageBackground")));
            appearance31.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            this.m_rulesTable.DisplayLayout.Override.FilterClearButtonAppearance = appearance31;
            appearance32.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            appearance32.BackColorAlpha = Infragistics.Win.Alpha.Opaque;
            this.m_rulesTable.DisplayLayout.Override.FilterRowPromptAppearance = appearance32;
            appearance33.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance33.FontData.BoldAsString = "True";
            appearance33.FontData.Name = "Trebuchet MS";
            appearance33.FontData.SizeInPoints = 10F;
            appearance33.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            appearance33.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance33.ImageBackground")));
            appearance33.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Tiled;
            appearance33.TextHAlignAsString = "Left";
            appearance33.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this.m_rulesTable.DisplayLayout.Override.HeaderAppearance = appearance33;
            this.m_rulesTable.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.m_rulesTable.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance34.BorderColor = System.Drawing.Color.Transparent;
            this.m_rulesTable.DisplayLayout.Override.RowAppearance = appearance34;
            appearance35.BackColor = System.Drawing.Color.White;
            this.m_rulesTable.DisplayLayout.Override.RowSelectorAppearance = appearance35;
            appearance36.BorderColor = System.Drawing.Color.Transparent;
            appearance36.ForeColor = System.Drawing.Color.Black;
            this.m_rulesTable.DisplayLayout.Override.SelectedCellAppearance = appearance36;
            appearance37.BorderColor = System.Drawing.Color.Transparent;
            appearance37.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance37.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance37.ImageBackground")));
            appearance37.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(1, 1, 1, 4);
            appearance37.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.m_rulesTable.DisplayLayout.Override.SelectedRowAppearance = appearance37;
            this.m_rulesTable.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance38.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 4, 2, 4);
            appearance38.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.Appearance = appearance38;
            appearance39.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance39.ImageBackground")));
            appearance39.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(3, 2, 3, 2);
            scrollBarLook1.AppearanceHorizontal = appearance39;
            appearance40.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance40.ImageBackground")));
            appearance40.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 3, 2, 3);
            appearance40.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.AppearanceVertical = appearance40;
            appearance41.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance41.ImageBackground")));
            appearance41.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 1);
            scrollBarLook1.TrackAppearanceHorizontal = appearance41;
            appearance42.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance42.ImageBackground")));
            appearance42.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 0, 1, 0);
            appearance42.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.TrackAppearanceVertical = appearance42;
            this.m_rulesTable.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this.m_rulesTable.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.m_rulesTable.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.m_rulesTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_rulesTable.Location = new System.Drawing.Point(0, 0);
            this.m_rulesTable.Name = "m_rulesTable";
            this.m_rulesTable.Size = new System.Drawing.Size(688, 408);
            this.m_rulesTable.TabIndex = 0;
            this.m_rulesTable.Text = "Regeln";
            this.m_rulesTable.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.m_rulesTable_InitializeLayout);
            this.m_rulesTable.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.m_rulesTable_DoubleClickRow);
            // 
            // IndexFieldManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_rulesTable);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "IndexFieldManager";
            this.Size = new System.Drawing.Size(688, 408);
            ((System.ComponentModel.ISupportInitialize)(this.m_rulesTable)).EndInit();
            this.ResumeLayout(false);
        }

        private Infragistics.Win.UltraWinGrid.UltraGrid m_rulesTable;
    }
}
