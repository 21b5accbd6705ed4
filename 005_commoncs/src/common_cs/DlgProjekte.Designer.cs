namespace common_cs {
    partial class DlgProjekte {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent() {
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn1 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("PrjName");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn2 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("PrjDescription");
            this.ulvProjekte = new Infragistics.Win.UltraWinListView.UltraListView();
            this.ulFilter = new Infragistics.Win.Misc.UltraLabel();
            this.uteFilter = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ubtnAccept = new Infragistics.Win.Misc.UltraButton();
            this.ubtnCancel = new Infragistics.Win.Misc.UltraButton();
            this.DlgProjekte_Fill_Panel = new System.Windows.Forms.Panel();
            this.btnDelete = new Infragistics.Win.Misc.UltraButton();
            this.btnBearbeiten = new Infragistics.Win.Misc.UltraButton();
            this.btnAdd = new Infragistics.Win.Misc.UltraButton();
            this.uaFormManager1 = new UAFormManager();
            this._DlgProjekte_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgProjekte_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgProjekte_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgProjekte_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.ulvProjekte)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteFilter)).BeginInit();
            this.DlgProjekte_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // ulvProjekte
            // 
            this.ulvProjekte.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ulvProjekte.ItemSettings.HideSelection = false;
            this.ulvProjekte.Location = new System.Drawing.Point(12, 12);
            this.ulvProjekte.MainColumn.AllowMoving = Infragistics.Win.DefaultableBoolean.False;
            this.ulvProjekte.MainColumn.AllowSizing = Infragistics.Win.DefaultableBoolean.True;
            this.ulvProjekte.MainColumn.Key = "PrjNumber";
            this.ulvProjekte.MainColumn.Text = "Nummer";
            this.ulvProjekte.MainColumn.Width = 40;
            this.ulvProjekte.Name = "ulvProjekte";
            this.ulvProjekte.Size = new System.Drawing.Size(445, 361);
            ultraListViewSubItemColumn1.AllowMoving = Infragistics.Win.DefaultableBoolean.False;
            ultraListViewSubItemColumn1.AllowSizing = Infragistics.Win.DefaultableBoolean.True;
            ultraListViewSubItemColumn1.Key = "PrjName";
            ultraListViewSubItemColumn1.Text = "Bezeichnung";
            ultraListViewSubItemColumn2.AllowMoving = Infragistics.Win.DefaultableBoolean.False;
            ultraListViewSubItemColumn2.AllowSizing = Infragistics.Win.DefaultableBoolean.True;
            ultraListViewSubItemColumn2.Key = "PrjDescription";
            ultraListViewSubItemColumn2.Text = "Beschreibung";
            this.ulvProjekte.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            ultraListViewSubItemColumn1,
            ultraListViewSubItemColumn2});
            this.ulvProjekte.TabIndex = 0;
            this.ulvProjekte.Text = "ultraListView1";
            this.ulvProjekte.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.ulvProjekte.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
            this.ulvProjekte.ViewSettingsDetails.FullRowSelect = true;
            this.ulvProjekte.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            this.ulvProjekte.ItemDoubleClick += new Infragistics.Win.UltraWinListView.ItemDoubleClickEventHandler(this.ulvProjekte_ItemDoubleClick);
            // 
            // ulFilter
            // 
            this.ulFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ulFilter.Location = new System.Drawing.Point(464, 12);
            this.ulFilter.Name = "ulFilter";
            this.ulFilter.Size = new System.Drawing.Size(90, 13);
            this.ulFilter.TabIndex = 5;
            this.ulFilter.Text = "Filtern";
            // 
            // uteFilter
            // 
            this.uteFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.uteFilter.Location = new System.Drawing.Point(463, 27);
            this.uteFilter.Name = "uteFilter";
            this.uteFilter.Size = new System.Drawing.Size(94, 21);
            this.uteFilter.TabIndex = 4;
            this.uteFilter.ValueChanged += new System.EventHandler(this.uteFilter_ValueChanged);
            // 
            // ubtnAccept
            // 
            this.ubtnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnAccept.Location = new System.Drawing.Point(464, 349);
            this.ubtnAccept.Name = "ubtnAccept";
            this.ubtnAccept.Size = new System.Drawing.Size(94, 23);
            this.ubtnAccept.TabIndex = 6;
            this.ubtnAccept.Text = "Übernehmen";
            this.ubtnAccept.Click += new System.EventHandler(this.ubtnAccept_Click);
            // 
            // ubtnCancel
            // 
            this.ubtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ubtnCancel.Location = new System.Drawing.Point(464, 320);
            this.ubtnCancel.Name = "ubtnCancel";
            this.ubtnCancel.Size = new System.Drawing.Size(94, 23);
            this.ubtnCancel.TabIndex = 7;
            this.ubtnCancel.Text = "Abbrechen";
            // 
            // DlgProjekte_Fill_Panel
            // 
            this.DlgProjekte_Fill_Panel.Controls.Add(this.btnDelete);
            this.DlgProjekte_Fill_Panel.Controls.Add(this.btnBearbeiten);
            this.DlgProjekte_Fill_Panel.Controls.Add(this.btnAdd);
            this.DlgProjekte_Fill_Panel.Controls.Add(this.ubtnCancel);
            this.DlgProjekte_Fill_Panel.Controls.Add(this.ubtnAccept);
            this.DlgProjekte_Fill_Panel.Controls.Add(this.ulFilter);
            this.DlgProjekte_Fill_Panel.Controls.Add(this.uteFilter);
            this.DlgProjekte_Fill_Panel.Controls.Add(this.ulvProjekte);
            this.DlgProjekte_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgProjekte_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgProjekte_Fill_Panel.Location = new System.Drawing.Point(8, 31);
            this.DlgProjekte_Fill_Panel.Name = "DlgProjekte_Fill_Panel";
            this.DlgProjekte_Fill_Panel.Size = new System.Drawing.Size(572, 387);
            this.DlgProjekte_Fill_Panel.TabIndex = 0;
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Location = new System.Drawing.Point(464, 112);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(94, 23);
            this.btnDelete.TabIndex = 10;
            this.btnDelete.Text = "Löschen";
            this.btnDelete.Visible = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnBearbeiten
            // 
            this.btnBearbeiten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBearbeiten.Location = new System.Drawing.Point(464, 83);
            this.btnBearbeiten.Name = "btnBearbeiten";
            this.btnBearbeiten.Size = new System.Drawing.Size(94, 23);
            this.btnBearbeiten.TabIndex = 9;
            this.btnBearbeiten.Text = "Bearbeiten";
            this.btnBearbeiten.Click += new System.EventHandler(this.btnBearbeiten_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(464, 54);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(94, 23);
            this.btnAdd.TabIndex = 8;
            this.btnAdd.Text = "Hinzufügen";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            // 
            // _DlgProjekte_UltraFormManager_Dock_Area_Left
            // 
            this._DlgProjekte_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgProjekte_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgProjekte_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgProjekte_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgProjekte_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgProjekte_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgProjekte_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 31);
            this._DlgProjekte_UltraFormManager_Dock_Area_Left.Name = "_DlgProjekte_UltraFormManager_Dock_Area_Left";
            this._DlgProjekte_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 387);
            // 
            // _DlgProjekte_UltraFormManager_Dock_Area_Right
            // 
            this._DlgProjekte_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgProjekte_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgProjekte_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgProjekte_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgProjekte_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgProjekte_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgProjekte_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(580, 31);
            this._DlgProjekte_UltraFormManager_Dock_Area_Right.Name = "_DlgProjekte_UltraFormManager_Dock_Area_Right";
            this._DlgProjekte_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 387);
            // 
            // _DlgProjekte_UltraFormManager_Dock_Area_Top
            // 
            this._DlgProjekte_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgProjekte_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgProjekte_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgProjekte_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgProjekte_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgProjekte_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgProjekte_UltraFormManager_Dock_Area_Top.Name = "_DlgProjekte_UltraFormManager_Dock_Area_Top";
            this._DlgProjekte_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(588, 31);
            // 
            // _DlgProjekte_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgProjekte_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgProjekte_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgProjekte_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgProjekte_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgProjekte_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgProjekte_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgProjekte_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 418);
            this._DlgProjekte_UltraFormManager_Dock_Area_Bottom.Name = "_DlgProjekte_UltraFormManager_Dock_Area_Bottom";
            this._DlgProjekte_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(588, 8);
            // 
            // DlgProjekte
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(588, 426);
            this.Controls.Add(this.DlgProjekte_Fill_Panel);
            this.Controls.Add(this._DlgProjekte_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgProjekte_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgProjekte_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgProjekte_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DlgProjekte";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Projektsuche";
            this.Load += new System.EventHandler(this.DlgProjekte_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ulvProjekte)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteFilter)).EndInit();
            this.DlgProjekte_Fill_Panel.ResumeLayout(false);
            this.DlgProjekte_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinListView.UltraListView ulvProjekte;
        private Infragistics.Win.Misc.UltraLabel ulFilter;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteFilter;
        private Infragistics.Win.Misc.UltraButton ubtnAccept;
        private Infragistics.Win.Misc.UltraButton ubtnCancel;
        private System.Windows.Forms.Panel DlgProjekte_Fill_Panel;
        private Infragistics.Win.Misc.UltraButton btnDelete;
        private Infragistics.Win.Misc.UltraButton btnBearbeiten;
        private Infragistics.Win.Misc.UltraButton btnAdd;
        private UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgProjekte_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgProjekte_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgProjekte_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgProjekte_UltraFormManager_Dock_Area_Bottom;
    }
}
