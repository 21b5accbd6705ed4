using System;
using System.Windows.Forms;

namespace Dralalio.UACommonUD.ImportDialoge.Datev {
    public partial class CDlgImpDatevPK : System.Windows.Forms.Form {
        protected System.Windows.Forms.SplitContainer _splitCont_Haupt;
        internal System.Windows.Forms.Panel _CDlgImpFibuBase_Fill_Panel;
        internal Infragistics.Win.Misc.UltraButton _ubtnApply;
        internal System.Windows.Forms.Panel _panSettings;
        internal Infragistics.Win.Misc.UltraButton _ubtnCancel;
        internal Infragistics.Win.Misc.UltraButton _ubtnAccept;
        protected System.Windows.Forms.SplitContainer splitContainerLeft;
        protected Infragistics.Win.UltraWinGrid.UltraGrid _uGridSource;
        protected Infragistics.Win.UltraWinGrid.UltraGrid _uGridDestination;
        protected common_cs.AppSettings.AppSettingsCtrl _appSettingsCtrl;
        private System.Windows.Forms.BindingSource datevPKEingangDataTableBindingSource;
        private System.Windows.Forms.BindingSource datevPKVorschauDataTableBindingSource;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgImpDatevPK_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgImpDatevPK_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgImpDatevPK_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDlgImpDatevPK));
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("DatevPKEingang", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nummer");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kurzbez.");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GKonto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("USt-ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("St.-Nr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kost 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kost 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kostwert");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Konto 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BLZ 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Konto 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BLZ 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IBAN 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IBAN 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Strasse");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PLZ");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Ort");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Postfach");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Land");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Tel 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Tel 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FAX");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("e-Mail");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KundenNr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn25 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Firma");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("DatevPKVorschau", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn26 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nummer");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn27 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kurzbez.");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn28 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("D/K");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn29 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GKonto");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn30 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("USt-ID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn31 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("St.-Nr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn32 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kost 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn33 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kost 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn34 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kostwert");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn35 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Konto 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn36 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BLZ 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn37 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Konto 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn38 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BLZ 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn39 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IBAN 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn40 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("IBAN 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn41 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Strasse");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn42 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PLZ");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn43 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Ort");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn44 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Postfach");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn45 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Land");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn46 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Tel 1");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn47 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Tel 2");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn48 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FAX");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn49 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("e-Mail");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn50 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("KundenNr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn51 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Firma");
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook2 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            common_cs.AppSettings.CPropertiesViewBuilder cPropertiesViewBuilder1 = new common_cs.AppSettings.CPropertiesViewBuilder();
            this._CDlgImpFibuBase_Fill_Panel = new System.Windows.Forms.Panel();
            this._ubtnCancel = new Infragistics.Win.Misc.UltraButton();
            this._ubtnAccept = new Infragistics.Win.Misc.UltraButton();
            this._splitCont_Haupt = new System.Windows.Forms.SplitContainer();
            this.splitContainerLeft = new System.Windows.Forms.SplitContainer();
            this._uGridSource = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.datevPKEingangDataTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._uGridDestination = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.datevPKVorschauDataTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._ubtnApply = new Infragistics.Win.Misc.UltraButton();
            this._panSettings = new System.Windows.Forms.Panel();
            this._appSettingsCtrl = new common_cs.AppSettings.AppSettingsCtrl();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CDlgImpFibuBase_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._splitCont_Haupt)).BeginInit();
            this._splitCont_Haupt.Panel1.SuspendLayout();
            this._splitCont_Haupt.Panel2.SuspendLayout();
            this._splitCont_Haupt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerLeft)).BeginInit();
            this.splitContainerLeft.Panel1.SuspendLayout();
            this.splitContainerLeft.Panel2.SuspendLayout();
            this.splitContainerLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._uGridSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datevPKEingangDataTableBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._uGridDestination)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datevPKVorschauDataTableBindingSource)).BeginInit();
            this._panSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // _CDlgImpFibuBase_Fill_Panel
            // 
            this._CDlgImpFibuBase_Fill_Panel.Controls.Add(this._ubtnCancel);
            this._CDlgImpFibuBase_Fill_Panel.Controls.Add(this._ubtnAccept);
            this._CDlgImpFibuBase_Fill_Panel.Controls.Add(this._splitCont_Haupt);
            this._CDlgImpFibuBase_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this._CDlgImpFibuBase_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CDlgImpFibuBase_Fill_Panel.Location = new System.Drawing.Point(8, 31);
            this._CDlgImpFibuBase_Fill_Panel.Name = "_CDlgImpFibuBase_Fill_Panel";
            this._CDlgImpFibuBase_Fill_Panel.Size = new System.Drawing.Size(780, 477);
            this._CDlgImpFibuBase_Fill_Panel.TabIndex = 0;
            // 
            // _ubtnCancel
            // 
            this._ubtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._ubtnCancel.Location = new System.Drawing.Point(276, 448);
            this._ubtnCancel.Name = "_ubtnCancel";
            this._ubtnCancel.Size = new System.Drawing.Size(75, 23);
            this._ubtnCancel.TabIndex = 2;
            this._ubtnCancel.Text = "Abbrechen";
            // 
            // _ubtnAccept
            // 
            this._ubtnAccept.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._ubtnAccept.Location = new System.Drawing.Point(124, 448);
            this._ubtnAccept.Name = "_ubtnAccept";
            this._ubtnAccept.Size = new System.Drawing.Size(84, 23);
            this._ubtnAccept.TabIndex = 1;
            this._ubtnAccept.Text = "Importieren";
            // 
            // _splitCont_Haupt
            // 
            this._splitCont_Haupt.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._splitCont_Haupt.Location = new System.Drawing.Point(0, 0);
            this._splitCont_Haupt.Name = "_splitCont_Haupt";
            // 
            // _splitCont_Haupt.Panel1
            // 
            this._splitCont_Haupt.Panel1.Controls.Add(this.splitContainerLeft);
            // 
            // _splitCont_Haupt.Panel2
            // 
            this._splitCont_Haupt.Panel2.Controls.Add(this._ubtnApply);
            this._splitCont_Haupt.Panel2.Controls.Add(this._panSettings);
            this._splitCont_Haupt.Size = new System.Drawing.Size(780, 444);
            this._splitCont_Haupt.SplitterDistance = 491;
            this._splitCont_Haupt.TabIndex = 0;
            // 
            // splitContainerLeft
            // 
            this.splitContainerLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerLeft.Location = new System.Drawing.Point(0, 0);
            this.splitContainerLeft.Name = "splitContainerLeft";
            this.splitContainerLeft.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerLeft.Panel1
            // 
            this.splitContainerLeft.Panel1.Controls.Add(this._uGridSource);
            // 
            // splitContainerLeft.Panel2
            // 
            this.splitContainerLeft.Panel2.Controls.Add(this._uGridDestination);
            this.splitContainerLeft.Size = new System.Drawing.Size(491, 444);
            this.splitContainerLeft.SplitterDistance = 241;
            this.splitContainerLeft.TabIndex = 0;
            // 
            // _uGridSource
            // 
            this._uGridSource.DataSource = this.datevPKEingangDataTableBindingSource;
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._uGridSource.DisplayLayout.AddNewBox.Appearance = appearance1;
            this._uGridSource.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance2.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance2.ImageBackground")));
            appearance2.ImageBackgroundAlpha = Infragistics.Win.Alpha.Opaque;
            appearance2.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance2.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridSource.DisplayLayout.AddNewBox.ButtonAppearance = appearance2;
            this._uGridSource.DisplayLayout.AddNewBox.ButtonConnectorColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._uGridSource.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            appearance4.BackColor = System.Drawing.Color.White;
            this._uGridSource.DisplayLayout.Appearance = appearance4;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn8.Header.VisiblePosition = 7;
            ultraGridColumn9.Header.VisiblePosition = 8;
            ultraGridColumn10.Header.VisiblePosition = 9;
            ultraGridColumn11.Header.VisiblePosition = 10;
            ultraGridColumn12.Header.VisiblePosition = 11;
            ultraGridColumn13.Header.VisiblePosition = 12;
            ultraGridColumn14.Header.VisiblePosition = 13;
            ultraGridColumn15.Header.VisiblePosition = 14;
            ultraGridColumn16.Header.VisiblePosition = 15;
            ultraGridColumn17.Header.VisiblePosition = 16;
            ultraGridColumn18.Header.VisiblePosition = 17;
            ultraGridColumn19.Header.VisiblePosition = 18;
            ultraGridColumn20.Header.VisiblePosition = 19;
            ultraGridColumn21.Header.VisiblePosition = 20;
            ultraGridColumn22.Header.VisiblePosition = 21;
            ultraGridColumn23.Header.VisiblePosition = 22;
            ultraGridColumn24.Header.VisiblePosition = 23;
            ultraGridColumn25.Header.VisiblePosition = 24;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn17,
            ultraGridColumn18,
            ultraGridColumn19,
            ultraGridColumn20,
            ultraGridColumn21,
            ultraGridColumn22,
            ultraGridColumn23,
            ultraGridColumn24,
            ultraGridColumn25});
            this._uGridSource.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            appearance15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance15.FontData.Name = "Trebuchet MS";
            appearance15.FontData.SizeInPoints = 9F;
            appearance15.ForeColor = System.Drawing.Color.White;
            appearance15.TextHAlignAsString = "Center";
            this._uGridSource.DisplayLayout.CaptionAppearance = appearance15;
            this._uGridSource.DisplayLayout.FixedHeaderOffImage = ((System.Drawing.Image)(resources.GetObject("_uGridSource.DisplayLayout.FixedHeaderOffImage")));
            this._uGridSource.DisplayLayout.FixedHeaderOnImage = ((System.Drawing.Image)(resources.GetObject("_uGridSource.DisplayLayout.FixedHeaderOnImage")));
            this._uGridSource.DisplayLayout.FixedRowOffImage = ((System.Drawing.Image)(resources.GetObject("_uGridSource.DisplayLayout.FixedRowOffImage")));
            this._uGridSource.DisplayLayout.FixedRowOnImage = ((System.Drawing.Image)(resources.GetObject("_uGridSource.DisplayLayout.FixedRowOnImage")));
            appearance5.FontData.BoldAsString = "True";
            appearance5.FontData.Name = "Trebuchet MS";
            appearance5.FontData.SizeInPoints = 10F;
            appearance5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(127)))), ((int)(((byte)(177)))));
            appearance5.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance5.ImageBackground")));
            appearance5.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance5.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridSource.DisplayLayout.GroupByBox.Appearance = appearance5;
            this._uGridSource.DisplayLayout.GroupByBox.ButtonBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._uGridSource.DisplayLayout.MaxColScrollRegions = 1;
            this._uGridSource.DisplayLayout.MaxRowScrollRegions = 1;
            this._uGridSource.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this._uGridSource.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._uGridSource.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this._uGridSource.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this._uGridSource.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this._uGridSource.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this._uGridSource.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this._uGridSource.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this._uGridSource.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            appearance6.BackColor = System.Drawing.Color.Transparent;
            this._uGridSource.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = System.Drawing.Color.Transparent;
            appearance7.FontData.Name = "Verdana";
            appearance7.TextHAlignAsString = "Right";
            this._uGridSource.DisplayLayout.Override.CellAppearance = appearance7;
            appearance8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance8.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance8.ImageBackground")));
            appearance8.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance8.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridSource.DisplayLayout.Override.CellButtonAppearance = appearance8;
            this._uGridSource.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(248)))), ((int)(((byte)(251)))));
            this._uGridSource.DisplayLayout.Override.FilterCellAppearance = appearance9;
            appearance10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance10.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance10.ImageBackground")));
            appearance10.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            this._uGridSource.DisplayLayout.Override.FilterClearButtonAppearance = appearance10;
            appearance18.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            appearance18.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            this._uGridSource.DisplayLayout.Override.FilterRowPromptAppearance = appearance18;
            this._uGridSource.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance19.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance19.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            appearance19.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance12.ImageBackground")));
            appearance19.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Tiled;
            appearance19.TextHAlignAsString = "Left";
            appearance19.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this._uGridSource.DisplayLayout.Override.HeaderAppearance = appearance19;
            this._uGridSource.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._uGridSource.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance20.BorderColor = System.Drawing.Color.Transparent;
            this._uGridSource.DisplayLayout.Override.RowAppearance = appearance20;
            appearance11.BackColor = System.Drawing.Color.White;
            this._uGridSource.DisplayLayout.Override.RowSelectorAppearance = appearance11;
            appearance21.BorderColor = System.Drawing.Color.Transparent;
            appearance21.ForeColor = System.Drawing.Color.Black;
            this._uGridSource.DisplayLayout.Override.SelectedCellAppearance = appearance21;
            appearance22.BorderColor = System.Drawing.Color.Transparent;
            appearance22.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance22.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance16.ImageBackground")));
            appearance22.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(1, 1, 1, 4);
            appearance22.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridSource.DisplayLayout.Override.SelectedRowAppearance = appearance22;
            this._uGridSource.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance26.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 4, 2, 4);
            appearance26.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.Appearance = appearance26;
            appearance27.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance18.ImageBackground")));
            appearance27.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(3, 2, 3, 2);
            scrollBarLook1.AppearanceHorizontal = appearance27;
            appearance28.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance19.ImageBackground")));
            appearance28.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 3, 2, 3);
            appearance28.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.AppearanceVertical = appearance28;
            appearance12.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance20.ImageBackground")));
            appearance12.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 1);
            scrollBarLook1.TrackAppearanceHorizontal = appearance12;
            appearance13.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance21.ImageBackground")));
            appearance13.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 0, 1, 0);
            appearance13.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook1.TrackAppearanceVertical = appearance13;
            this._uGridSource.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this._uGridSource.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._uGridSource.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._uGridSource.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._uGridSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this._uGridSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._uGridSource.Location = new System.Drawing.Point(0, 0);
            this._uGridSource.Name = "_uGridSource";
            this._uGridSource.Size = new System.Drawing.Size(491, 241);
            this._uGridSource.TabIndex = 0;
            this._uGridSource.Text = "Eingangsdaten";
            // 
            // datevPKEingangDataTableBindingSource
            // 
            this.datevPKEingangDataTableBindingSource.DataSource = typeof(Dralalio.DB.DsDatev.DatevPKEingangDataTable);
            // 
            // _uGridDestination
            // 
            this._uGridDestination.DataSource = this.datevPKVorschauDataTableBindingSource;
            appearance3.BackColor = System.Drawing.Color.White;
            appearance3.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._uGridDestination.DisplayLayout.AddNewBox.Appearance = appearance3;
            this._uGridDestination.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance35.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance35.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance23.ImageBackground")));
            appearance35.ImageBackgroundAlpha = Infragistics.Win.Alpha.Opaque;
            appearance35.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance35.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridDestination.DisplayLayout.AddNewBox.ButtonAppearance = appearance35;
            this._uGridDestination.DisplayLayout.AddNewBox.ButtonConnectorColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this._uGridDestination.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            appearance14.BackColor = System.Drawing.Color.White;
            this._uGridDestination.DisplayLayout.Appearance = appearance14;
            ultraGridColumn26.Header.VisiblePosition = 0;
            ultraGridColumn27.Header.VisiblePosition = 1;
            ultraGridColumn28.Header.VisiblePosition = 2;
            ultraGridColumn29.Header.VisiblePosition = 3;
            ultraGridColumn30.Header.VisiblePosition = 4;
            ultraGridColumn31.Header.VisiblePosition = 5;
            ultraGridColumn32.Header.VisiblePosition = 6;
            ultraGridColumn33.Header.VisiblePosition = 7;
            ultraGridColumn34.Header.VisiblePosition = 8;
            ultraGridColumn35.Header.VisiblePosition = 9;
            ultraGridColumn36.Header.VisiblePosition = 10;
            ultraGridColumn37.Header.VisiblePosition = 11;
            ultraGridColumn38.Header.VisiblePosition = 12;
            ultraGridColumn39.Header.VisiblePosition = 13;
            ultraGridColumn40.Header.VisiblePosition = 14;
            ultraGridColumn41.Header.VisiblePosition = 15;
            ultraGridColumn42.Header.VisiblePosition = 16;
            ultraGridColumn43.Header.VisiblePosition = 17;
            ultraGridColumn44.Header.VisiblePosition = 18;
            ultraGridColumn45.Header.VisiblePosition = 19;
            ultraGridColumn46.Header.VisiblePosition = 20;
            ultraGridColumn47.Header.VisiblePosition = 21;
            ultraGridColumn48.Header.VisiblePosition = 22;
            ultraGridColumn49.Header.VisiblePosition = 23;
            ultraGridColumn50.Header.VisiblePosition = 24;
            ultraGridColumn51.Header.VisiblePosition = 25;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn26,
            ultraGridColumn27,
            ultraGridColumn28,
            ultraGridColumn29,
            ultraGridColumn30,
            ultraGridColumn31,
            ultraGridColumn32,
            ultraGridColumn33,
            ultraGridColumn34,
            ultraGridColumn35,
            ultraGridColumn36,
            ultraGridColumn37,
            ultraGridColumn38,
            ultraGridColumn39,
            ultraGridColumn40,
            ultraGridColumn41,
            ultraGridColumn42,
            ultraGridColumn43,
            ultraGridColumn44,
            ultraGridColumn45,
            ultraGridColumn46,
            ultraGridColumn47,
            ultraGridColumn48,
            ultraGridColumn49,
            ultraGridColumn50,
            ultraGridColumn51});
            this._uGridDestination.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            appearance29.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance29.FontData.Name = "Trebuchet MS";
            appearance29.FontData.SizeInPoints = 9F;
            appearance29.ForeColor = System.Drawing.Color.White;
            appearance29.TextHAlignAsString = "Center";
            this._uGridDestination.DisplayLayout.CaptionAppearance = appearance29;
            this._uGridDestination.DisplayLayout.FixedHeaderOffImage = ((System.Drawing.Image)(resources.GetObject("_uGridDestination.DisplayLayout.FixedHeaderOffImage")));
            this._uGridDestination.DisplayLayout.FixedHeaderOnImage = ((System.Drawing.Image)(resources.GetObject("_uGridDestination.DisplayLayout.FixedHeaderOnImage")));
            this._uGridDestination.DisplayLayout.FixedRowOffImage = ((System.Drawing.Image)(resources.GetObject("_uGridDestination.DisplayLayout.FixedRowOffImage")));
            this._uGridDestination.DisplayLayout.FixedRowOnImage = ((System.Drawing.Image)(resources.GetObject("_uGridDestination.DisplayLayout.FixedRowOnImage")));
            appearance30.FontData.BoldAsString = "True";
            appearance30.FontData.Name = "Trebuchet MS";
            appearance30.FontData.SizeInPoints = 10F;
            appearance30.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(127)))), ((int)(((byte)(177)))));
            appearance30.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance26.ImageBackground")));
            appearance30.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance30.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridDestination.DisplayLayout.GroupByBox.Appearance = appearance30;
            this._uGridDestination.DisplayLayout.GroupByBox.ButtonBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._uGridDestination.DisplayLayout.MaxColScrollRegions = 1;
            this._uGridDestination.DisplayLayout.MaxRowScrollRegions = 1;
            this._uGridDestination.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this._uGridDestination.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._uGridDestination.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this._uGridDestination.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this._uGridDestination.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this._uGridDestination.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this._uGridDestination.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this._uGridDestination.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this._uGridDestination.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            appearance31.BackColor = System.Drawing.Color.Transparent;
            this._uGridDestination.DisplayLayout.Override.CardAreaAppearance = appearance31;
            appearance32.BorderColor = System.Drawing.Color.Transparent;
            appearance32.FontData.Name = "Verdana";
            appearance32.TextHAlignAsString = "Right";
            this._uGridDestination.DisplayLayout.Override.CellAppearance = appearance32;
            appearance36.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance36.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance29.ImageBackground")));
            appearance36.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance36.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridDestination.DisplayLayout.Override.CellButtonAppearance = appearance36;
            this._uGridDestination.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            appearance37.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(248)))), ((int)(((byte)(251)))));
            this._uGridDestination.DisplayLayout.Override.FilterCellAppearance = appearance37;
            appearance38.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance38.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance31.ImageBackground")));
            appearance38.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            this._uGridDestination.DisplayLayout.Override.FilterClearButtonAppearance = appearance38;
            appearance39.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            appearance39.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            this._uGridDestination.DisplayLayout.Override.FilterRowPromptAppearance = appearance39;
            this._uGridDestination.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance40.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance40.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            appearance40.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance33.ImageBackground")));
            appearance40.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Tiled;
            appearance40.TextHAlignAsString = "Left";
            appearance40.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this._uGridDestination.DisplayLayout.Override.HeaderAppearance = appearance40;
            this._uGridDestination.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._uGridDestination.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance41.BorderColor = System.Drawing.Color.Transparent;
            this._uGridDestination.DisplayLayout.Override.RowAppearance = appearance41;
            appearance34.BackColor = System.Drawing.Color.White;
            this._uGridDestination.DisplayLayout.Override.RowSelectorAppearance = appearance34;
            appearance42.BorderColor = System.Drawing.Color.Transparent;
            appearance42.ForeColor = System.Drawing.Color.Black;
            this._uGridDestination.DisplayLayout.Override.SelectedCellAppearance = appearance42;
            appearance43.BorderColor = System.Drawing.Color.Transparent;
            appearance43.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance43.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance37.ImageBackground")));
            appearance43.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(1, 1, 1, 4);
            appearance43.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this._uGridDestination.DisplayLayout.Override.SelectedRowAppearance = appearance43;
            this._uGridDestination.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance23.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 4, 2, 4);
            appearance23.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook2.Appearance = appearance23;
            appearance17.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance39.ImageBackground")));
            appearance17.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(3, 2, 3, 2);
            scrollBarLook2.AppearanceHorizontal = appearance17;
            appearance16.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance40.ImageBackground")));
            appearance16.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 3, 2, 3);
            appearance16.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook2.AppearanceVertical = appearance16;
            appearance24.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance41.ImageBackground")));
            appearance24.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 1);
            scrollBarLook2.TrackAppearanceHorizontal = appearance24;
            appearance33.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance42.ImageBackground")));
            appearance33.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 0, 1, 0);
            appearance33.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook2.TrackAppearanceVertical = appearance33;
            this._uGridDestination.DisplayLayout.ScrollBarLook = scrollBarLook2;
            this._uGridDestination.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._uGridDestination.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._uGridDestination.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._uGridDestination.Dock = System.Windows.Forms.DockStyle.Fill;
            this._uGridDestination.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._uGridDestination.Location = new System.Drawing.Point(0, 0);
            this._uGridDestination.Name = "_uGridDestination";
            this._uGridDestination.Size = new System.Drawing.Size(491, 199);
            this._uGridDestination.TabIndex = 1;
            this._uGridDestination.Text = "Vorschau";
            // 
            // datevPKVorschauDataTableBindingSource
            // 
            this.datevPKVorschauDataTableBindingSource.DataSource = typeof(Dralalio.DB.DsDatev.DatevPKVorschauDataTable);
            // 
            // _ubtnApply
            // 
            this._ubtnApply.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._ubtnApply.Location = new System.Drawing.Point(105, 416);
            this._ubtnApply.Name = "_ubtnApply";
            this._ubtnApply.Size = new System.Drawing.Size(75, 23);
            this._ubtnApply.TabIndex = 1;
            this._ubtnApply.Text = "Vorschau";
            // 
            // _panSettings
            // 
            this._panSettings.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._panSettings.Controls.Add(this._appSettingsCtrl);
            this._panSettings.Location = new System.Drawing.Point(0, 0);
            this._panSettings.Name = "_panSettings";
            this._panSettings.Size = new System.Drawing.Size(285, 412);
            this._panSettings.TabIndex = 0;
            // 
            // _appSettingsCtrl
            // 
            this._appSettingsCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._appSettingsCtrl.Location = new System.Drawing.Point(0, 0);
            this._appSettingsCtrl.Name = "_appSettingsCtrl";
            cPropertiesViewBuilder1.CompoundName = null;
            cPropertiesViewBuilder1.SaveAsSingle = false;
            cPropertiesViewBuilder1.StorageType = common_cs.AppSettings.StorageType.NO_STORAGE;
            ((common_cs.AppSettings.CNestedPropertyClass)(cPropertiesViewBuilder1)).SuspendChangeEvent = true;
            this._appSettingsCtrl.PropertyViewBuilder = cPropertiesViewBuilder1;
            this._appSettingsCtrl.Size = new System.Drawing.Size(285, 412);
            this._appSettingsCtrl.TabIndex = 0;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 31);
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left.Name = "_CDlgImpDatevPK_UltraFormManager_Dock_Area_Left";
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 477);
            // 
            // _CDlgImpDatevPK_UltraFormManager_Dock_Area_Right
            // 
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(788, 31);
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right.Name = "_CDlgImpDatevPK_UltraFormManager_Dock_Area_Right";
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 477);
            // 
            // _CDlgImpDatevPK_UltraFormManager_Dock_Area_Top
            // 
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top.Name = "_CDlgImpDatevPK_UltraFormManager_Dock_Area_Top";
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(796, 31);
            // 
            // _CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom
            // 
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 508);
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom.Name = "_CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom";
            this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(796, 8);
            // 
            // CDlgImpDatevPK
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(796, 516);
            this.Controls.Add(this._CDlgImpFibuBase_Fill_Panel);
            this.Controls.Add(this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._CDlgImpDatevPK_UltraFormManager_Dock_Area_Bottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(796, 516);
            this.Name = "CDlgImpDatevPK";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CDlgImpDatevPK";
            this._CDlgImpFibuBase_Fill_Panel.ResumeLayout(false);
            this._splitCont_Haupt.Panel1.ResumeLayout(false);
            this._splitCont_Haupt.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._splitCont_Haupt)).EndInit();
            this._splitCont_Haupt.ResumeLayout(false);
            this.splitContainerLeft.Panel1.ResumeLayout(false);
            this.splitContainerLeft.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerLeft)).EndInit();
            this.splitContainerLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._uGridSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datevPKEingangDataTableBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._uGridDestination)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datevPKVorschauDataTableBindingSource)).EndInit();
            this._panSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
