namespace Dralalio.UACommonUD.CSVConnector
{
    partial class DlgSubListSettings
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
        this.components = new System.ComponentModel.Container();
        Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSubListSettings));
        Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo4 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Markierte Elemente entfernen", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
        Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo3 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Elemente hinzufügen", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
        Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Markiertes Element nach unten verschieben", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
        Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo2 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Markiertes Element nach oben verschieben", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
        this.splitContainer1 = new System.Windows.Forms.SplitContainer();
        this.ubDelete = new Infragistics.Win.Misc.UltraButton();
        this.ubAdd = new Infragistics.Win.Misc.UltraButton();
        this.ubCancel = new Infragistics.Win.Misc.UltraButton();
        this.ulListCaption = new Infragistics.Win.Misc.UltraLabel();
        this.listBox1 = new System.Windows.Forms.ListBox();
        this.ubDown = new Infragistics.Win.Misc.UltraButton();
        this.ubUp = new Infragistics.Win.Misc.UltraButton();
        this.ubOK = new Infragistics.Win.Misc.UltraButton();
        this.ulPropertyCaption = new Infragistics.Win.Misc.UltraLabel();
        this.ultraDockManager1 = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
        this._DlgCSVExportManagerUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
        this._DlgCSVExportManagerUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
        this._DlgCSVExportManagerUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
        this._DlgCSVExportManagerUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
        this._DlgCSVExportManagerAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
        this.appSettingsCtrl1 = new common_cs.AppSettings.AppSettingsCtrl();
        this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
        this.splitContainer1.Panel1.SuspendLayout();
        this.splitContainer1.Panel2.SuspendLayout();
        this.splitContainer1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).BeginInit();
        this.SuspendLayout();
        //
        // splitContainer1
        //
        this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.splitContainer1.Location = new System.Drawing.Point(0, 0);
        this.splitContainer1.Name = "splitContainer1";
        //
        // splitContainer1.Panel1
        //
        this.splitContainer1.Panel1.AllowDrop = true;
        this.splitContainer1.Panel1.Controls.Add(this.ubDelete);
        this.splitContainer1.Panel1.Controls.Add(this.ubAdd);
        this.splitContainer1.Panel1.Controls.Add(this.ubCancel);
        this.splitContainer1.Panel1.Controls.Add(this.ulListCaption);
        this.splitContainer1.Panel1.Controls.Add(this.listBox1);
        this.splitContainer1.Panel1.Controls.Add(this.ubDown);
        this.splitContainer1.Panel1.Controls.Add(this.ubUp);
        this.splitContainer1.Panel1.Controls.Add(this.ubOK);
        //
        // splitContainer1.Panel2
        //
        this.splitContainer1.Panel2.Controls.Add(this.ulPropertyCaption);
        this.splitContainer1.Panel2.Controls.Add(this.appSettingsCtrl1);
        this.splitContainer1.Size = new System.Drawing.Size(533, 261);
        this.splitContainer1.SplitterDistance = 271;
        this.splitContainer1.TabIndex = 0;
        //
        // ubDelete
        //
        this.ubDelete.Anchor = System.Windows.Forms.AnchorStyles.Right;
        appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
        appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance2.ImageVAlign = Infragistics.Win.VAlign.Middle;
        this.ubDelete.Appearance = appearance2;
        this.ubDelete.Location = new System.Drawing.Point(232, 153);
        this.ubDelete.Name = "ubDelete";
        this.ubDelete.Size = new System.Drawing.Size(32, 33);
        this.ubDelete.TabIndex = 7;
        ultraToolTipInfo4.ToolTipText = "Markierte Elemente entfernen";
        this.ultraToolTipManager1.SetUltraToolTip(this.ubDelete, ultraToolTipInfo4);
        this.ubDelete.Click += new System.EventHandler(this.ubDelete_Click);
        //
        // ubAdd
        //
        this.ubAdd.Anchor = System.Windows.Forms.AnchorStyles.Right;
        appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
        appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
        this.ubAdd.Appearance = appearance1;
        this.ubAdd.Location = new System.Drawing.Point(232, 44);
        this.ubAdd.Name = "ubAdd";
        this.ubAdd.Size = new System.Drawing.Size(32, 33);
        this.ubAdd.TabIndex = 6;
        ultraToolTipInfo3.ToolTipText = "Elemente hinzufügen";
        this.ultraToolTipManager1.SetUltraToolTip(this.ubAdd, ultraToolTipInfo3);
        this.ubAdd.Click += new System.EventHandler(this.ubAdd_Click);
        //
        // ubCancel
        //
        this.ubCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        this.ubCancel.Location = new System.Drawing.Point(93, 229);
        this.ubCancel.Name = "ubCancel";
        this.ubCancel.Size = new System.Drawing.Size(75, 23);
        this.ubCancel.TabIndex = 1;
        this.ubCancel.Text = "Abbrechen";
        this.ubCancel.Click += new System.EventHandler(this.ubCancel_Click);
        //
        // ulListCaption
        //
        this.ulListCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.ulListCaption.Location = new System.Drawing.Point(11, 6);
        this.ulListCaption.Name = "ulListCaption";
        this.ulListCaption.Size = new System.Drawing.Size(252, 16);
        this.ulListCaption.TabIndex = 5;
        this.ulListCaption.Text = "ultraLabel2";
        //
        // listBox1
        //
        this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.listBox1.FormattingEnabled = true;
        this.listBox1.Location = new System.Drawing.Point(12, 22);
        this.listBox1.Name = "listBox1";
        this.listBox1.Size = new System.Drawing.Size(214, 199);
        this.listBox1.TabIndex = 4;
        this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
        //
        // ubDown
        //
        this.ubDown.Anchor = System.Windows.Forms.AnchorStyles.Right;
        appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
        appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance4.ImageVAlign = Infragistics.Win.VAlign.Middle;
        this.ubDown.Appearance = appearance4;
        this.ubDown.Location = new System.Drawing.Point(232, 114);
        this.ubDown.Name = "ubDown";
        this.ubDown.Size = new System.Drawing.Size(32, 33);
        this.ubDown.TabIndex = 3;
        ultraToolTipInfo1.ToolTipText = "Markiertes Element nach unten verschieben";
        this.ultraToolTipManager1.SetUltraToolTip(this.ubDown, ultraToolTipInfo1);
        this.ubDown.Click += new System.EventHandler(this.ubDown_Click);
        //
        // ubUp
        //
        this.ubUp.Anchor = System.Windows.Forms.AnchorStyles.Right;
        appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
        appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
        appearance3.ImageVAlign = Infragistics.Win.VAlign.Middle;
        this.ubUp.Appearance = appearance3;
        this.ubUp.Location = new System.Drawing.Point(232, 82);
        this.ubUp.Name = "ubUp";
        this.ubUp.Size = new System.Drawing.Size(32, 33);
        this.ubUp.TabIndex = 2;
        ultraToolTipInfo2.ToolTipText = "Markiertes Element nach oben verschieben";
        this.ultraToolTipManager1.SetUltraToolTip(this.ubUp, ultraToolTipInfo2);
        this.ubUp.Click += new System.EventHandler(this.ubUp_Click);
        //
        // ubOK
        //
        this.ubOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        this.ubOK.Location = new System.Drawing.Point(12, 229);
        this.ubOK.Name = "ubOK";
        this.ubOK.Size = new System.Drawing.Size(75, 23);
        this.ubOK.TabIndex = 0;
        this.ubOK.Text = "OK";
        this.ubOK.Click += new System.EventHandler(this.ubOK_Click);
        //
        // ulPropertyCaption
        //
        this.ulPropertyCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.ulPropertyCaption.Location = new System.Drawing.Point(3, 4);
        this.ulPropertyCaption.Name = "ulPropertyCaption";
        this.ulPropertyCaption.Size = new System.Drawing.Size(252, 16);
        this.ulPropertyCaption.TabIndex = 1;
        this.ulPropertyCaption.Text = "ultraLabel1";
        //
        // ultraDockManager1
        //
        this.ultraDockManager1.CompressUnpinnedTabs = false;
        this.ultraDockManager1.HostControl = this;
        //
        //  WindowDockingArea - _DlgCSVExportManagerUnpinnedTabAreaLeft
        //
        this._DlgCSVExportManagerUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
        this._DlgCSVExportManagerUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this._DlgCSVExportManagerUnpinnedTabAreaLeft.Location = new System.Drawing.Point(0, 0);
        this._DlgCSVExportManagerUnpinnedTabAreaLeft.Name = "_DlgCSVExportManagerUnpinnedTabAreaLeft";
        this._DlgCSVExportManagerUnpinnedTabAreaLeft.Owner = this.ultraDockManager1;
        this._DlgCSVExportManagerUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 261);
        this._DlgCSVExportManagerUnpinnedTabAreaLeft.TabIndex = 1;
        //
        //  WindowDockingArea - _DlgCSVExportManagerUnpinnedTabAreaRight
        //
        this._DlgCSVExportManagerUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
        this._DlgCSVExportManagerUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this._DlgCSVExportManagerUnpinnedTabAreaRight.Location = new System.Drawing.Point(533, 0);
        this._DlgCSVExportManagerUnpinnedTabAreaRight.Name = "_DlgCSVExportManagerUnpinnedTabAreaRight";
        this._DlgCSVExportManagerUnpinnedTabAreaRight.Owner = this.ultraDockManager1;
        this._DlgCSVExportManagerUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 261);
        this._DlgCSVExportManagerUnpinnedTabAreaRight.TabIndex = 2;
        //
        //  WindowDockingArea - _DlgCSVExportManagerUnpinnedTabAreaTop
        //
        this._DlgCSVExportManagerUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
        this._DlgCSVExportManagerUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this._DlgCSVExportManagerUnpinnedTabAreaTop.Location = new System.Drawing.Point(0, 0);
        this._DlgCSVExportManagerUnpinnedTabAreaTop.Name = "_DlgCSVExportManagerUnpinnedTabAreaTop";
        this._DlgCSVExportManagerUnpinnedTabAreaTop.Owner = this.ultraDockManager1;
        this._DlgCSVExportManagerUnpinnedTabAreaTop.Size = new System.Drawing.Size(533, 0);
        this._DlgCSVExportManagerUnpinnedTabAreaTop.TabIndex = 3;
        //
        //  WindowDockingArea - _DlgCSVExportManagerUnpinnedTabAreaBottom
        //
        this._DlgCSVExportManagerUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
        this._DlgCSVExportManagerUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this._DlgCSVExportManagerUnpinnedTabAreaBottom.Location = new System.Drawing.Point(0, 261);
        this._DlgCSVExportManagerUnpinnedTabAreaBottom.Name = "_DlgCSVExportManagerUnpinnedTabAreaBottom";
        this._DlgCSVExportManagerUnpinnedTabAreaBottom.Owner = this.ultraDockManager1;
        this._DlgCSVExportManagerUnpinnedTabAreaBottom.Size = new System.Drawing.Size(533, 0);
        this._DlgCSVExportManagerUnpinnedTabAreaBottom.TabIndex = 4;
        //
        //  WindowDockingArea - _DlgCSVExportManagerAutoHideControl
        //
        this._DlgCSVExportManagerAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this._DlgCSVExportManagerAutoHideControl.Location = new System.Drawing.Point(0, 0);
        this._DlgCSVExportManagerAutoHideControl.Name = "_DlgCSVExportManagerAutoHideControl";
        this._DlgCSVExportManagerAutoHideControl.Owner = this.ultraDockManager1;
        this._DlgCSVExportManagerAutoHideControl.Size = new System.Drawing.Size(0, 0);
        this._DlgCSVExportManagerAutoHideControl.TabIndex = 5;
        //
        // appSettingsCtrl1
        //
        this.appSettingsCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.appSettingsCtrl1.Location = new System.Drawing.Point(3, 22);
        this.appSettingsCtrl1.Name = "appSettingsCtrl1";
        this.appSettingsCtrl1.PropertyViewBuilder = null;
        this.appSettingsCtrl1.Size = new System.Drawing.Size(252, 199);
        this.appSettingsCtrl1.TabIndex = 0;
        //
        // ultraToolTipManager1
        //
        this.ultraToolTipManager1.ContainingControl = this;
        //
        // DlgSubListSettings
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(533, 261);
        this.Controls.Add(this.splitContainer1);
        this.Controls.Add(this._DlgCSVExportManagerAutoHideControl);
        this.Controls.Add(this._DlgCSVExportManagerUnpinnedTabAreaBottom);
        this.Controls.Add(this._DlgCSVExportManagerUnpinnedTabAreaTop);
        this.Controls.Add(this._DlgCSVExportManagerUnpinnedTabAreaRight);
        this.Controls.Add(this._DlgCSVExportManagerUnpinnedTabAreaLeft);
        this.MinimumSize = new System.Drawing.Size(549, 299);
        this.Name = "DlgSubListSettings";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "DlgCSVExportManager";
        this.Load += new System.EventHandler(this.DlgSubListSettings_Load);
        this.splitContainer1.Panel1.ResumeLayout(false);
        this.splitContainer1.Panel2.ResumeLayout(false);
        this.splitContainer1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).EndInit();
        this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private Infragistics.Win.Misc.UltraLabel ulListCaption;
        private System.Windows.Forms.ListBox listBox1;
        private Infragistics.Win.Misc.UltraButton ubOK;
        private Infragistics.Win.Misc.UltraLabel ulPropertyCaption;
        private common_cs.AppSettings.AppSettingsCtrl appSettingsCtrl1;
        private Infragistics.Win.UltraWinDock.UltraDockManager ultraDockManager1;
        private Infragistics.Win.UltraWinDock.AutoHideControl _DlgCSVExportManagerAutoHideControl;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _DlgCSVExportManagerUnpinnedTabAreaBottom;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _DlgCSVExportManagerUnpinnedTabAreaTop;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _DlgCSVExportManagerUnpinnedTabAreaRight;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _DlgCSVExportManagerUnpinnedTabAreaLeft;
        private Infragistics.Win.Misc.UltraButton ubDown;
        private Infragistics.Win.Misc.UltraButton ubUp;
        private Infragistics.Win.Misc.UltraButton ubDelete;
        private Infragistics.Win.Misc.UltraButton ubAdd;
        private Infragistics.Win.Misc.UltraButton ubCancel;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
    }
}
