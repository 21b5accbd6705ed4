namespace UACommonDlg
{
    partial class DlgLOArt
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
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.TabWCF = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.btnDelWCF = new Infragistics.Win.Misc.UltraButton();
            this.btnEditWCF = new Infragistics.Win.Misc.UltraButton();
            this.btnAddWCF = new Infragistics.Win.Misc.UltraButton();
            this.lvWCF = new Infragistics.Win.UltraWinListView.UltraListView();
            this.TabGlobal = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lvGlobal = new Infragistics.Win.UltraWinListView.UltraListView();
            this.btnDelGlobal = new Infragistics.Win.Misc.UltraButton();
            this.btnEditGlobal = new Infragistics.Win.Misc.UltraButton();
            this.btnAddGlobal = new Infragistics.Win.Misc.UltraButton();
            this.TabLokal = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lvLokal = new Infragistics.Win.UltraWinListView.UltraListView();
            this.btnDelLokal = new Infragistics.Win.Misc.UltraButton();
            this.btnEditLokal = new Infragistics.Win.Misc.UltraButton();
            this.btnAddLokal = new Infragistics.Win.Misc.UltraButton();
            this.DlgLagerorte_Fill_Panel = new System.Windows.Forms.Panel();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.TabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.TabControl.AllowTabClosing = false;
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgLOArt_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgLOArt_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgLOArt_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgLOArt_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.TabWCF.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvWCF)).BeginInit();
            this.TabGlobal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvGlobal)).BeginInit();
            this.TabLokal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvLokal)).BeginInit();
            this.DlgLagerorte_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).BeginInit();
            this.TabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // TabWCF
            // 
            this.TabWCF.Controls.Add(this.btnDelWCF);
            this.TabWCF.Controls.Add(this.btnEditWCF);
            this.TabWCF.Controls.Add(this.btnAddWCF);
            this.TabWCF.Controls.Add(this.lvWCF);
            this.TabWCF.Location = new System.Drawing.Point(1, 23);
            this.TabWCF.Name = "TabWCF";
            this.TabWCF.Size = new System.Drawing.Size(647, 332);
            // 
            // btnDelWCF
            // 
            this.btnDelWCF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelWCF.Enabled = false;
            this.btnDelWCF.Location = new System.Drawing.Point(557, 70);
            this.btnDelWCF.Name = "btnDelWCF";
            this.btnDelWCF.Size = new System.Drawing.Size(75, 23);
            this.btnDelWCF.TabIndex = 3;
            this.btnDelWCF.Text = "Löschen";
            this.btnDelWCF.Click += new System.EventHandler(this.btnDelWCF_Click);
            // 
            // btnEditWCF
            // 
            this.btnEditWCF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditWCF.Enabled = false;
            this.btnEditWCF.Location = new System.Drawing.Point(557, 41);
            this.btnEditWCF.Name = "btnEditWCF";
            this.btnEditWCF.Size = new System.Drawing.Size(75, 23);
            this.btnEditWCF.TabIndex = 2;
            this.btnEditWCF.Text = "Bearbeiten";
            this.btnEditWCF.Click += new System.EventHandler(this.btnEditWCF_Click);
            // 
            // btnAddWCF
            // 
            this.btnAddWCF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddWCF.Location = new System.Drawing.Point(557, 12);
            this.btnAddWCF.Name = "btnAddWCF";
            this.btnAddWCF.Size = new System.Drawing.Size(75, 23);
            this.btnAddWCF.TabIndex = 1;
            this.btnAddWCF.Text = "Hinzufügen";
            this.btnAddWCF.Click += new System.EventHandler(this.btnAddWCF_Click);
            // 
            // lvWCF
            // 
            this.lvWCF.ItemSettings.HideSelection = false;
            this.lvWCF.Location = new System.Drawing.Point(7, 12);
            this.lvWCF.Name = "lvWCF";
            this.lvWCF.Size = new System.Drawing.Size(544, 320);
            this.lvWCF.TabIndex = 0;
            this.lvWCF.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.lvWCF.ViewSettingsDetails.FullRowSelect = true;
            this.lvWCF.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            this.lvWCF.ItemDoubleClick += new Infragistics.Win.UltraWinListView.ItemDoubleClickEventHandler(this.lvWCF_ItemDoubleClick);
            this.lvWCF.ItemSelectionChanged += new Infragistics.Win.UltraWinListView.ItemSelectionChangedEventHandler(this.lvWCF_ItemSelectionChanged);
            // 
            // TabGlobal
            // 
            this.TabGlobal.Controls.Add(this.lvGlobal);
            this.TabGlobal.Controls.Add(this.btnDelGlobal);
            this.TabGlobal.Controls.Add(this.btnEditGlobal);
            this.TabGlobal.Controls.Add(this.btnAddGlobal);
            this.TabGlobal.Location = new System.Drawing.Point(-10000, -10000);
            this.TabGlobal.Name = "TabGlobal";
            this.TabGlobal.Size = new System.Drawing.Size(647, 332);
            // 
            // lvGlobal
            // 
            this.lvGlobal.ItemSettings.HideSelection = false;
            this.lvGlobal.Location = new System.Drawing.Point(7, 12);
            this.lvGlobal.Name = "lvGlobal";
            this.lvGlobal.Size = new System.Drawing.Size(544, 320);
            this.lvGlobal.TabIndex = 7;
            this.lvGlobal.Text = "ultraListView2";
            this.lvGlobal.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.lvGlobal.ViewSettingsDetails.FullRowSelect = true;
            this.lvGlobal.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            this.lvGlobal.ItemDoubleClick += new Infragistics.Win.UltraWinListView.ItemDoubleClickEventHandler(this.lvGlobal_ItemDoubleClick);
            this.lvGlobal.ItemSelectionChanged += new Infragistics.Win.UltraWinListView.ItemSelectionChangedEventHandler(this.lvGlobal_ItemSelectionChanged);
            // 
            // btnDelGlobal
            // 
            this.btnDelGlobal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelGlobal.Enabled = false;
            this.btnDelGlobal.Location = new System.Drawing.Point(557, 70);
            this.btnDelGlobal.Name = "btnDelGlobal";
            this.btnDelGlobal.Size = new System.Drawing.Size(75, 23);
            this.btnDelGlobal.TabIndex = 6;
            this.btnDelGlobal.Text = "Löschen";
            this.btnDelGlobal.Click += new System.EventHandler(this.btnDelGlobal_Click);
            // 
            // btnEditGlobal
            // 
            this.btnEditGlobal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditGlobal.Enabled = false;
            this.btnEditGlobal.Location = new System.Drawing.Point(557, 41);
            this.btnEditGlobal.Name = "btnEditGlobal";
            this.btnEditGlobal.Size = new System.Drawing.Size(75, 23);
            this.btnEditGlobal.TabIndex = 5;
            this.btnEditGlobal.Text = "Bearbeiten";
            this.btnEditGlobal.Click += new System.EventHandler(this.btnEditGlobal_Click);
            // 
            // btnAddGlobal
            // 
            this.btnAddGlobal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddGlobal.Location = new System.Drawing.Point(557, 12);
            this.btnAddGlobal.Name = "btnAddGlobal";
            this.btnAddGlobal.Size = new System.Drawing.Size(75, 23);
            this.btnAddGlobal.TabIndex = 4;
            this.btnAddGlobal.Text = "Hinzufügen";
            this.btnAddGlobal.Click += new System.EventHandler(this.btnAddGlobal_Click);
            // 
            // TabLokal
            // 
            this.TabLokal.Controls.Add(this.lvLokal);
            this.TabLokal.Controls.Add(this.btnDelLokal);
            this.TabLokal.Controls.Add(this.btnEditLokal);
            this.TabLokal.Controls.Add(this.btnAddLokal);
            this.TabLokal.Location = new System.Drawing.Point(-10000, -10000);
            this.TabLokal.Name = "TabLokal";
            this.TabLokal.Size = new System.Drawing.Size(647, 332);
            // 
            // lvLokal
            // 
            this.lvLokal.ItemSettings.HideSelection = false;
            this.lvLokal.Location = new System.Drawing.Point(7, 12);
            this.lvLokal.Name = "lvLokal";
            this.lvLokal.Size = new System.Drawing.Size(544, 320);
            this.lvLokal.TabIndex = 8;
            this.lvLokal.Text = "ultraListView3";
            this.lvLokal.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.lvLokal.ViewSettingsDetails.ColumnsShowSortIndicators = false;
            this.lvLokal.ViewSettingsDetails.FullRowSelect = true;
            this.lvLokal.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            this.lvLokal.ItemDoubleClick += new Infragistics.Win.UltraWinListView.ItemDoubleClickEventHandler(this.lvLokal_ItemDoubleClick);
            this.lvLokal.ItemSelectionChanging += new Infragistics.Win.UltraWinListView.ItemSelectionChangingEventHandler(this.lvLokal_ItemSelectionChanging);
            // 
            // btnDelLokal
            // 
            this.btnDelLokal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelLokal.Enabled = false;
            this.btnDelLokal.Location = new System.Drawing.Point(557, 70);
            this.btnDelLokal.Name = "btnDelLokal";
            this.btnDelLokal.Size = new System.Drawing.Size(75, 23);
            this.btnDelLokal.TabIndex = 6;
            this.btnDelLokal.Text = "Löschen";
            this.btnDelLokal.Click += new System.EventHandler(this.btnDelLokal_Click);
            // 
            // btnEditLokal
            // 
            this.btnEditLokal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditLokal.Enabled = false;
            this.btnEditLokal.Location = new System.Drawing.Point(557, 41);
            this.btnEditLokal.Name = "btnEditLokal";
            this.btnEditLokal.Size = new System.Drawing.Size(75, 23);
            this.btnEditLokal.TabIndex = 5;
            this.btnEditLokal.Text = "Bearbeiten";
            this.btnEditLokal.Click += new System.EventHandler(this.btnEditLokal_Click);
            // 
            // btnAddLokal
            // 
            this.btnAddLokal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddLokal.Location = new System.Drawing.Point(557, 12);
            this.btnAddLokal.Name = "btnAddLokal";
            this.btnAddLokal.Size = new System.Drawing.Size(75, 23);
            this.btnAddLokal.TabIndex = 4;
            this.btnAddLokal.Text = "Hinzufügen";
            this.btnAddLokal.Click += new System.EventHandler(this.btnAddLokal_Click);
            // 
            // DlgLagerorte_Fill_Panel
            // 
            this.DlgLagerorte_Fill_Panel.Controls.Add(this.btnCancel);
            this.DlgLagerorte_Fill_Panel.Controls.Add(this.TabControl);
            this.DlgLagerorte_Fill_Panel.Controls.Add(this.btnOK);
            this.DlgLagerorte_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgLagerorte_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgLagerorte_Fill_Panel.Location = new System.Drawing.Point(8, 30);
            this.DlgLagerorte_Fill_Panel.Name = "DlgLagerorte_Fill_Panel";
            this.DlgLagerorte_Fill_Panel.Size = new System.Drawing.Size(642, 391);
            this.DlgLagerorte_Fill_Panel.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(469, 358);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Abbrechen";
            // 
            // TabControl
            // 
            this.TabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.TabControl.Controls.Add(this.TabWCF);
            this.TabControl.Controls.Add(this.TabGlobal);
            this.TabControl.Controls.Add(this.TabLokal);
            this.TabControl.Location = new System.Drawing.Point(0, 6);
            this.TabControl.Name = "TabControl";
            this.TabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.TabControl.Size = new System.Drawing.Size(651, 358);
            this.TabControl.TabIndex = 0;
            ultraTab1.TabPage = this.TabWCF;
            ultraTab1.Text = "WCF ";
            ultraTab2.TabPage = this.TabGlobal;
            ultraTab2.Text = "Dateisystem";
            ultraTab3.TabPage = this.TabLokal;
            ultraTab3.Text = "Lokale Speicherorte";
            this.TabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(647, 332);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(550, 358);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            // 
            // _DlgLOArt_UltraFormManager_Dock_Area_Left
            // 
            this._DlgLOArt_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgLOArt_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgLOArt_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgLOArt_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgLOArt_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgLOArt_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgLOArt_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 30);
            this._DlgLOArt_UltraFormManager_Dock_Area_Left.Name = "_DlgLOArt_UltraFormManager_Dock_Area_Left";
            this._DlgLOArt_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 391);
            // 
            // _DlgLOArt_UltraFormManager_Dock_Area_Right
            // 
            this._DlgLOArt_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgLOArt_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgLOArt_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgLOArt_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgLOArt_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgLOArt_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgLOArt_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(650, 30);
            this._DlgLOArt_UltraFormManager_Dock_Area_Right.Name = "_DlgLOArt_UltraFormManager_Dock_Area_Right";
            this._DlgLOArt_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 391);
            // 
            // _DlgLOArt_UltraFormManager_Dock_Area_Top
            // 
            this._DlgLOArt_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgLOArt_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgLOArt_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgLOArt_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgLOArt_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgLOArt_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgLOArt_UltraFormManager_Dock_Area_Top.Name = "_DlgLOArt_UltraFormManager_Dock_Area_Top";
            this._DlgLOArt_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(658, 30);
            // 
            // _DlgLOArt_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgLOArt_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgLOArt_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgLOArt_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgLOArt_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgLOArt_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgLOArt_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgLOArt_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 421);
            this._DlgLOArt_UltraFormManager_Dock_Area_Bottom.Name = "_DlgLOArt_UltraFormManager_Dock_Area_Bottom";
            this._DlgLOArt_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(658, 8);
            // 
            // DlgLOArt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(658, 429);
            this.ControlBox = false;
            this.Controls.Add(this.DlgLagerorte_Fill_Panel);
            this.Controls.Add(this._DlgLOArt_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgLOArt_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgLOArt_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgLOArt_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgLOArt";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Lagerorte verwalten...";
            this.TabWCF.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lvWCF)).EndInit();
            this.TabGlobal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lvGlobal)).EndInit();
            this.TabLokal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lvLokal)).EndInit();
            this.DlgLagerorte_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).EndInit();
            this.TabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel DlgLagerorte_Fill_Panel;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl TabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl TabWCF;
        private Infragistics.Win.Misc.UltraButton btnEditWCF;
        private Infragistics.Win.Misc.UltraButton btnAddWCF;
        private Infragistics.Win.UltraWinListView.UltraListView lvWCF;
        private Infragistics.Win.Misc.UltraButton btnDelWCF;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl TabGlobal;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl TabLokal;
        private Infragistics.Win.Misc.UltraButton btnDelGlobal;
        private Infragistics.Win.Misc.UltraButton btnEditGlobal;
        private Infragistics.Win.Misc.UltraButton btnAddGlobal;
        private Infragistics.Win.Misc.UltraButton btnDelLokal;
        private Infragistics.Win.Misc.UltraButton btnEditLokal;
        private Infragistics.Win.Misc.UltraButton btnAddLokal;
        private Infragistics.Win.UltraWinListView.UltraListView lvGlobal;
        private Infragistics.Win.UltraWinListView.UltraListView lvLokal;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgLOArt_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgLOArt_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgLOArt_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgLOArt_UltraFormManager_Dock_Area_Bottom;
    }
}
