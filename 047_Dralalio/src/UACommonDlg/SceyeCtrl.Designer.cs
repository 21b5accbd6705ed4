using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win;
namespace Dralalio.UACommonDlg
{
    partial class SceyeCtrl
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

        #region Von Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SceyeCtrl));
            Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft, new System.Guid("62544ebc-4754-4671-8d55-b99cfde5e2f0"));
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane1 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("27544d4b-013c-4881-8aa0-a6bb086208c6"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("62544ebc-4754-4671-8d55-b99cfde5e2f0"), -1);
            this.Einstellungen = new Infragistics.Win.Misc.UltraPanel();
            this.trackBarKontrast = new System.Windows.Forms.TrackBar();
            this.chkTon = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkAutoWeissAbgleich = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkVoransicht = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkAutoZuschnitt = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkLicht = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkLaser = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkAutoHell = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.Filter = new Infragistics.Win.Misc.UltraLabel();
            this.osDPI = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.osFilter = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.osFarbe = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.labelKontrast = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.SceyeOcx = new AxSC_MenuCam.AxCam();
            this.butScanAsDocument = new Infragistics.Win.Misc.UltraButton();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.ultraFormManager1 = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this.SceyeCtrl_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.ultraDockManager1 = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
            this._SceyeCtrlUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._SceyeCtrlUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._SceyeCtrlUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._SceyeCtrlUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._SceyeCtrlAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this.dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.windowDockingArea1 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.Einstellungen.ClientArea.SuspendLayout();
            this.Einstellungen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarKontrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoWeissAbgleich)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkVoransicht)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoZuschnitt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLicht)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLaser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoHell)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.osDPI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.osFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.osFarbe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SceyeOcx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).BeginInit();
            this.SceyeCtrl_Fill_Panel.ClientArea.SuspendLayout();
            this.SceyeCtrl_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).BeginInit();
            this._SceyeCtrlAutoHideControl.SuspendLayout();
            this.dockableWindow1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Einstellungen.ClientArea
            // 
            this.Einstellungen.ClientArea.Controls.Add(this.trackBarKontrast);
            this.Einstellungen.ClientArea.Controls.Add(this.chkTon);
            this.Einstellungen.ClientArea.Controls.Add(this.chkAutoWeissAbgleich);
            this.Einstellungen.ClientArea.Controls.Add(this.chkVoransicht);
            this.Einstellungen.ClientArea.Controls.Add(this.chkAutoZuschnitt);
            this.Einstellungen.ClientArea.Controls.Add(this.chkLicht);
            this.Einstellungen.ClientArea.Controls.Add(this.chkLaser);
            this.Einstellungen.ClientArea.Controls.Add(this.chkAutoHell);
            this.Einstellungen.ClientArea.Controls.Add(this.ultraLabel2);
            this.Einstellungen.ClientArea.Controls.Add(this.Filter);
            this.Einstellungen.ClientArea.Controls.Add(this.osDPI);
            this.Einstellungen.ClientArea.Controls.Add(this.osFilter);
            this.Einstellungen.ClientArea.Controls.Add(this.osFarbe);
            this.Einstellungen.ClientArea.Controls.Add(this.labelKontrast);
            this.Einstellungen.ClientArea.Controls.Add(this.ultraLabel1);
            this.Einstellungen.Location = new System.Drawing.Point(0, 18);
            this.Einstellungen.Name = "Einstellungen";
            this.Einstellungen.Size = new System.Drawing.Size(206, 622);
            this.Einstellungen.TabIndex = 5;
            // 
            // trackBarKontrast
            // 
            this.trackBarKontrast.Location = new System.Drawing.Point(6, 450);
            this.trackBarKontrast.Maximum = 100;
            this.trackBarKontrast.Name = "trackBarKontrast";
            this.trackBarKontrast.Size = new System.Drawing.Size(178, 45);
            this.trackBarKontrast.TabIndex = 5;
            this.trackBarKontrast.ValueChanged += new System.EventHandler(this.trackBarKontrast_ValueChanged);
            // 
            // chkTon
            // 
            this.chkTon.Location = new System.Drawing.Point(15, 414);
            this.chkTon.Name = "chkTon";
            this.chkTon.Size = new System.Drawing.Size(169, 14);
            this.chkTon.TabIndex = 4;
            this.chkTon.Text = "Ton";
            this.chkTon.Visible = false;
            this.chkTon.CheckedChanged += new System.EventHandler(this.chkTon_CheckedChanged);
            this.chkTon.Leave += new System.EventHandler(this.LeaveIni);
            // 
            // chkAutoWeissAbgleich
            // 
            this.chkAutoWeissAbgleich.Location = new System.Drawing.Point(15, 374);
            this.chkAutoWeissAbgleich.Name = "chkAutoWeissAbgleich";
            this.chkAutoWeissAbgleich.Size = new System.Drawing.Size(169, 14);
            this.chkAutoWeissAbgleich.TabIndex = 4;
            this.chkAutoWeissAbgleich.Text = "Automatischer Weißabgleich";
            this.chkAutoWeissAbgleich.CheckedChanged += new System.EventHandler(this.chkAutoWeissAbgleich_CheckedChanged);
            this.chkAutoWeissAbgleich.Leave += new System.EventHandler(this.LeaveIni);
            // 
            // chkVoransicht
            // 
            this.chkVoransicht.Location = new System.Drawing.Point(15, 394);
            this.chkVoransicht.Name = "chkVoransicht";
            this.chkVoransicht.Size = new System.Drawing.Size(169, 14);
            this.chkVoransicht.TabIndex = 4;
            this.chkVoransicht.Text = "Voransicht";
            this.chkVoransicht.CheckedChanged += new System.EventHandler(this.chkVoransicht_CheckedChanged);
            this.chkVoransicht.Leave += new System.EventHandler(this.LeaveIni);
            // 
            // chkAutoZuschnitt
            // 
            this.chkAutoZuschnitt.Location = new System.Drawing.Point(15, 354);
            this.chkAutoZuschnitt.Name = "chkAutoZuschnitt";
            this.chkAutoZuschnitt.Size = new System.Drawing.Size(169, 14);
            this.chkAutoZuschnitt.TabIndex = 4;
            this.chkAutoZuschnitt.Text = "Automatischer Zuschnitt";
            this.chkAutoZuschnitt.CheckedChanged += new System.EventHandler(this.chkAutoZuschnitt_CheckedChanged);
            this.chkAutoZuschnitt.Leave += new System.EventHandler(this.LeaveIni);
            // 
            // chkLicht
            // 
            this.chkLicht.Location = new System.Drawing.Point(15, 334);
            this.chkLicht.Name = "chkLicht";
            this.chkLicht.Size = new System.Drawing.Size(169, 14);
            this.chkLicht.TabIndex = 4;
            this.chkLicht.Text = "Licht";
            this.chkLicht.CheckedChanged += new System.EventHandler(this.chkLicht_CheckedChanged);
            this.chkLicht.Leave += new System.EventHandler(this.LeaveIni);
            // 
            // chkLaser
            // 
            this.chkLaser.Location = new System.Drawing.Point(15, 314);
            this.chkLaser.Name = "chkLaser";
            this.chkLaser.Size = new System.Drawing.Size(169, 14);
            this.chkLaser.TabIndex = 4;
            this.chkLaser.Text = "Laser";
            this.chkLaser.CheckedChanged += new System.EventHandler(this.chkLaser_CheckedChanged);
            this.chkLaser.Leave += new System.EventHandler(this.LeaveIni);
            // 
            // chkAutoHell
            // 
            this.chkAutoHell.Location = new System.Drawing.Point(15, 294);
            this.chkAutoHell.Name = "chkAutoHell";
            this.chkAutoHell.Size = new System.Drawing.Size(169, 14);
            this.chkAutoHell.TabIndex = 4;
            this.chkAutoHell.Text = "Automatische Helligkeit";
            this.chkAutoHell.CheckedChanged += new System.EventHandler(this.chkAutoHell_CheckedChanged);
            this.chkAutoHell.Leave += new System.EventHandler(this.LeaveIni);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(15, 109);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(100, 14);
            this.ultraLabel2.TabIndex = 3;
            this.ultraLabel2.Text = "Auflösung";
            // 
            // Filter
            // 
            this.Filter.Location = new System.Drawing.Point(15, 189);
            this.Filter.Name = "Filter";
            this.Filter.Size = new System.Drawing.Size(100, 13);
            this.Filter.TabIndex = 3;
            this.Filter.Text = "Filter";
            // 
            // osDPI
            // 
            this.osDPI.ItemOrigin = new System.Drawing.Point(5, 5);
            valueListItem1.DataValue = ((short)(1));
            valueListItem1.DisplayText = "100 dpi";
            valueListItem2.DataValue = ((short)(2));
            valueListItem2.DisplayText = "200 dpi";
            valueListItem3.DataValue = ((short)(3));
            valueListItem3.DisplayText = "300 dpi";
            valueListItem4.DataValue = ((short)(4));
            valueListItem4.DisplayText = "400 dpi";
            this.osDPI.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4});
            this.osDPI.ItemSpacingVertical = 5;
            this.osDPI.Location = new System.Drawing.Point(15, 126);
            this.osDPI.Name = "osDPI";
            this.osDPI.Size = new System.Drawing.Size(169, 55);
            this.osDPI.TabIndex = 2;
            this.osDPI.ValueChanged += new System.EventHandler(this.osDPI_ValueChanged);
            this.osDPI.Leave += new System.EventHandler(this.LeaveIni);
            // 
            // osFilter
            // 
            this.osFilter.ItemOrigin = new System.Drawing.Point(5, 5);
            valueListItem5.DataValue = ((short)(1));
            valueListItem5.DisplayText = "Textfilter";
            valueListItem6.DataValue = ((short)(2));
            valueListItem6.DisplayText = "Weichzeichnen";
            valueListItem7.DataValue = ((short)(3));
            valueListItem7.DisplayText = "Kein Filter";
            this.osFilter.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem5,
            valueListItem6,
            valueListItem7});
            this.osFilter.ItemSpacingVertical = 5;
            this.osFilter.Location = new System.Drawing.Point(15, 206);
            this.osFilter.Name = "osFilter";
            this.osFilter.Size = new System.Drawing.Size(169, 78);
            this.osFilter.TabIndex = 2;
            this.osFilter.ValueChanged += new System.EventHandler(this.osFilter_ValueChanged);
            this.osFilter.Leave += new System.EventHandler(this.LeaveIni);
            // 
            // osFarbe
            // 
            this.osFarbe.ItemOrigin = new System.Drawing.Point(5, 5);
            valueListItem8.DataValue = ((short)(1));
            valueListItem8.DisplayText = "Farbe";
            valueListItem9.DataValue = ((short)(2));
            valueListItem9.DisplayText = "Graustufen";
            valueListItem10.DataValue = ((short)(3));
            valueListItem10.DisplayText = "Schwarz-Weiß";
            this.osFarbe.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem8,
            valueListItem9,
            valueListItem10});
            this.osFarbe.ItemSpacingVertical = 5;
            this.osFarbe.Location = new System.Drawing.Point(15, 27);
            this.osFarbe.Name = "osFarbe";
            this.osFarbe.Size = new System.Drawing.Size(169, 78);
            this.osFarbe.TabIndex = 2;
            this.osFarbe.ValueChanged += new System.EventHandler(this.osFarbe_ValueChanged);
            this.osFarbe.Leave += new System.EventHandler(this.LeaveIni);
            // 
            // labelKontrast
            // 
            this.labelKontrast.Location = new System.Drawing.Point(15, 434);
            this.labelKontrast.Name = "labelKontrast";
            this.labelKontrast.Size = new System.Drawing.Size(100, 13);
            this.labelKontrast.TabIndex = 3;
            this.labelKontrast.Text = "Kontrast";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(15, 10);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(100, 13);
            this.ultraLabel1.TabIndex = 3;
            this.ultraLabel1.Text = "Farbe";
            // 
            // SceyeOcx
            // 
            this.SceyeOcx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.SceyeOcx.Enabled = true;
            this.SceyeOcx.Location = new System.Drawing.Point(10, 10);
            this.SceyeOcx.Name = "SceyeOcx";
            this.SceyeOcx.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("SceyeOcx.OcxState")));
            this.SceyeOcx.Size = new System.Drawing.Size(280, 620);
            this.SceyeOcx.TabIndex = 0;
            // 
            // butScanAsDocument
            // 
            this.butScanAsDocument.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butScanAsDocument.Location = new System.Drawing.Point(302, 508);
            this.butScanAsDocument.Name = "butScanAsDocument";
            this.butScanAsDocument.Size = new System.Drawing.Size(169, 59);
            this.butScanAsDocument.TabIndex = 0;
            this.butScanAsDocument.Text = "Als neues Dokument scannen";
            this.butScanAsDocument.Click += new System.EventHandler(this.butScanAsDocument_Click);
            this.butScanAsDocument.KeyDown += new System.Windows.Forms.KeyEventHandler(this.butScanAsDocument_KeyDown);
            // 
            // ultraButton1
            // 
            this.ultraButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraButton1.Location = new System.Drawing.Point(302, 571);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(169, 59);
            this.ultraButton1.TabIndex = 0;
            this.ultraButton1.Text = "Zur aktuellen Heftung hinzufügen";
            this.ultraButton1.Click += new System.EventHandler(this.ultraButton1_Click);
            // 
            // SceyeCtrl_Fill_Panel.ClientArea
            // 
            this.SceyeCtrl_Fill_Panel.ClientArea.Controls.Add(this.ultraButton1);
            this.SceyeCtrl_Fill_Panel.ClientArea.Controls.Add(this.butScanAsDocument);
            this.SceyeCtrl_Fill_Panel.ClientArea.Controls.Add(this.SceyeOcx);
            this.SceyeCtrl_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.SceyeCtrl_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SceyeCtrl_Fill_Panel.Location = new System.Drawing.Point(21, 0);
            this.SceyeCtrl_Fill_Panel.Name = "SceyeCtrl_Fill_Panel";
            this.SceyeCtrl_Fill_Panel.Size = new System.Drawing.Size(487, 640);
            this.SceyeCtrl_Fill_Panel.TabIndex = 0;
            this.SceyeCtrl_Fill_Panel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SceyeCtrl_Fill_Panel_KeyDown);
            // 
            // ultraDockManager1
            // 
            this.ultraDockManager1.CompressUnpinnedTabs = false;
            dockAreaPane1.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.TabGroup;
            dockableControlPane1.Control = this.Einstellungen;
            dockableControlPane1.FlyoutSize = new System.Drawing.Size(206, -1);
            dockableControlPane1.OriginalControlBounds = new System.Drawing.Rectangle(3, 3, 214, 492);
            dockableControlPane1.Pinned = false;
            dockableControlPane1.Size = new System.Drawing.Size(100, 100);
            dockableControlPane1.Text = "Einstellungen";
            dockAreaPane1.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane1});
            dockAreaPane1.Size = new System.Drawing.Size(206, 640);
            this.ultraDockManager1.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
            dockAreaPane1});
            this.ultraDockManager1.HostControl = this;
            this.ultraDockManager1.ShowCloseButton = false;
            // 
            // _SceyeCtrlUnpinnedTabAreaLeft
            // 
            this._SceyeCtrlUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this._SceyeCtrlUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SceyeCtrlUnpinnedTabAreaLeft.Location = new System.Drawing.Point(0, 0);
            this._SceyeCtrlUnpinnedTabAreaLeft.Name = "_SceyeCtrlUnpinnedTabAreaLeft";
            this._SceyeCtrlUnpinnedTabAreaLeft.Owner = this.ultraDockManager1;
            this._SceyeCtrlUnpinnedTabAreaLeft.Size = new System.Drawing.Size(21, 640);
            this._SceyeCtrlUnpinnedTabAreaLeft.TabIndex = 1;
            // 
            // _SceyeCtrlUnpinnedTabAreaRight
            // 
            this._SceyeCtrlUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
            this._SceyeCtrlUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SceyeCtrlUnpinnedTabAreaRight.Location = new System.Drawing.Point(508, 0);
            this._SceyeCtrlUnpinnedTabAreaRight.Name = "_SceyeCtrlUnpinnedTabAreaRight";
            this._SceyeCtrlUnpinnedTabAreaRight.Owner = this.ultraDockManager1;
            this._SceyeCtrlUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 640);
            this._SceyeCtrlUnpinnedTabAreaRight.TabIndex = 2;
            // 
            // _SceyeCtrlUnpinnedTabAreaTop
            // 
            this._SceyeCtrlUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._SceyeCtrlUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SceyeCtrlUnpinnedTabAreaTop.Location = new System.Drawing.Point(21, 0);
            this._SceyeCtrlUnpinnedTabAreaTop.Name = "_SceyeCtrlUnpinnedTabAreaTop";
            this._SceyeCtrlUnpinnedTabAreaTop.Owner = this.ultraDockManager1;
            this._SceyeCtrlUnpinnedTabAreaTop.Size = new System.Drawing.Size(487, 0);
            this._SceyeCtrlUnpinnedTabAreaTop.TabIndex = 3;
            // 
            // _SceyeCtrlUnpinnedTabAreaBottom
            // 
            this._SceyeCtrlUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._SceyeCtrlUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SceyeCtrlUnpinnedTabAreaBottom.Location = new System.Drawing.Point(21, 640);
            this._SceyeCtrlUnpinnedTabAreaBottom.Name = "_SceyeCtrlUnpinnedTabAreaBottom";
            this._SceyeCtrlUnpinnedTabAreaBottom.Owner = this.ultraDockManager1;
            this._SceyeCtrlUnpinnedTabAreaBottom.Size = new System.Drawing.Size(487, 0);
            this._SceyeCtrlUnpinnedTabAreaBottom.TabIndex = 4;
            // 
            // _SceyeCtrlAutoHideControl
            // 
            this._SceyeCtrlAutoHideControl.Controls.Add(this.dockableWindow1);
            this._SceyeCtrlAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SceyeCtrlAutoHideControl.Location = new System.Drawing.Point(21, 0);
            this._SceyeCtrlAutoHideControl.Name = "_SceyeCtrlAutoHideControl";
            this._SceyeCtrlAutoHideControl.Owner = this.ultraDockManager1;
            this._SceyeCtrlAutoHideControl.Size = new System.Drawing.Size(211, 640);
            this._SceyeCtrlAutoHideControl.TabIndex = 5;
            // 
            // dockableWindow1
            // 
            this.dockableWindow1.Controls.Add(this.Einstellungen);
            this.dockableWindow1.Location = new System.Drawing.Point(0, 0);
            this.dockableWindow1.Name = "dockableWindow1";
            this.dockableWindow1.Owner = this.ultraDockManager1;
            this.dockableWindow1.Size = new System.Drawing.Size(206, 640);
            this.dockableWindow1.TabIndex = 7;
            // 
            // windowDockingArea1
            // 
            this.windowDockingArea1.Dock = System.Windows.Forms.DockStyle.Left;
            this.windowDockingArea1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.windowDockingArea1.Location = new System.Drawing.Point(0, 0);
            this.windowDockingArea1.Name = "windowDockingArea1";
            this.windowDockingArea1.Owner = this.ultraDockManager1;
            this.windowDockingArea1.Size = new System.Drawing.Size(211, 640);
            this.windowDockingArea1.TabIndex = 6;
            // 
            // SceyeCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this._SceyeCtrlAutoHideControl);
            this.Controls.Add(this.SceyeCtrl_Fill_Panel);
            this.Controls.Add(this.windowDockingArea1);
            this.Controls.Add(this._SceyeCtrlUnpinnedTabAreaBottom);
            this.Controls.Add(this._SceyeCtrlUnpinnedTabAreaTop);
            this.Controls.Add(this._SceyeCtrlUnpinnedTabAreaRight);
            this.Controls.Add(this._SceyeCtrlUnpinnedTabAreaLeft);
            this.Name = "SceyeCtrl";
            this.Size = new System.Drawing.Size(508, 640);
            this.Load += new System.EventHandler(this.SceyeCtrl_Load);
            this.Einstellungen.ClientArea.ResumeLayout(false);
            this.Einstellungen.ClientArea.PerformLayout();
            this.Einstellungen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarKontrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoWeissAbgleich)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkVoransicht)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoZuschnitt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLicht)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLaser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoHell)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.osDPI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.osFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.osFarbe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SceyeOcx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).EndInit();
            this.SceyeCtrl_Fill_Panel.ClientArea.ResumeLayout(false);
            this.SceyeCtrl_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).EndInit();
            this._SceyeCtrlAutoHideControl.ResumeLayout(false);
            this.dockableWindow1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private AxSC_MenuCam.AxCam SceyeOcx;
        private Infragistics.Win.Misc.UltraButton butScanAsDocument;
        private Infragistics.Win.Misc.UltraButton ultraButton1;
        private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager1;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet osFarbe;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet osDPI;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet osFilter;
        private Infragistics.Win.Misc.UltraLabel Filter;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAutoHell;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkLaser;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkLicht;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAutoZuschnitt;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAutoWeissAbgleich;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkTon;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkVoransicht;
        private Infragistics.Win.Misc.UltraPanel SceyeCtrl_Fill_Panel;
        private Infragistics.Win.UltraWinDock.UltraDockManager ultraDockManager1;
        private Infragistics.Win.Misc.UltraPanel Einstellungen;
        private Infragistics.Win.UltraWinDock.AutoHideControl _SceyeCtrlAutoHideControl;
        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea1;
        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow1;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _SceyeCtrlUnpinnedTabAreaBottom;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _SceyeCtrlUnpinnedTabAreaTop;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _SceyeCtrlUnpinnedTabAreaRight;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _SceyeCtrlUnpinnedTabAreaLeft;
        private System.Windows.Forms.TrackBar trackBarKontrast;
        private Infragistics.Win.Misc.UltraLabel labelKontrast;
    }
}
