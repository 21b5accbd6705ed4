namespace Dralalio.UACommonDlg.XRechnung
{
    partial class Ctrl_E_RechnungPositions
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

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::Dralalio.UACommonDlg.XRechnung.Ctrl_E_RechnungPositions));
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
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook2 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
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
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.pGrunddaten = new System.Windows.Forms.Panel();
            this.lGutschrift = new System.Windows.Forms.Label();
            this.leRPStatusMsg = new System.Windows.Forms.Label();
            this.leRPStatusImage = new System.Windows.Forms.Label();
            this.ubtnAnnoMain = new Infragistics.Win.Misc.UltraButton();
            this.lLeistungsdatumValue = new System.Windows.Forms.Label();
            this.lLeistungsdatum = new System.Windows.Forms.Label();
            this.lRundungsbetrValue = new System.Windows.Forms.Label();
            this.lRundungsbetr = new System.Windows.Forms.Label();
            this.lGezBetrValue = new System.Windows.Forms.Label();
            this.lGezBetr = new System.Windows.Forms.Label();
            this.llUStIDValue = new System.Windows.Forms.Label();
            this.lUStID = new System.Windows.Forms.Label();
            this.lSumUmsatzsteuerValue = new System.Windows.Forms.Label();
            this.lSumUmsatzsteuer = new System.Windows.Forms.Label();
            this.lSumZuschlaegeValue = new System.Windows.Forms.Label();
            this.lSumZuschlaege = new System.Windows.Forms.Label();
            this.lSumNachlaesseValue = new System.Windows.Forms.Label();
            this.lSumNachlaesse = new System.Windows.Forms.Label();
            this.lSumAllPosValue = new System.Windows.Forms.Label();
            this.lSumAllPos = new System.Windows.Forms.Label();
            this.lKaeuferNameValue = new System.Windows.Forms.Label();
            this.lVerkaeuferNameValue = new System.Windows.Forms.Label();
            this.lBelNrValue = new System.Windows.Forms.Label();
            this.lDatumValue = new System.Windows.Forms.Label();
            this.lUmsatzValue = new System.Windows.Forms.Label();
            this.lKaeuferName = new System.Windows.Forms.Label();
            this.lVerkaeuferName = new System.Windows.Forms.Label();
            this.lBelNr = new System.Windows.Forms.Label();
            this.lDatum = new System.Windows.Forms.Label();
            this.lUmsatz = new System.Windows.Forms.Label();
            this.cmsAnno = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDel = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.ug_E_RechnungPositions = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.cmsPos = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAddAnno = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPositionenÜbernehmen = new System.Windows.Forms.ToolStripMenuItem();
            this.positionenKumuliertÜbernehmenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.positionenKumuliertNachSteursätzenÜbernemenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ug_E_RecPosAnnotations = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.upbERechPreview = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.pNoView = new Infragistics.Win.Misc.UltraPanel();
            this.lblServerInfo = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.pGrunddaten.SuspendLayout();
            this.cmsAnno.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ug_E_RechnungPositions)).BeginInit();
            this.cmsPos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ug_E_RecPosAnnotations)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            this.pNoView.ClientArea.SuspendLayout();
            this.pNoView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pGrunddaten
            // 
            this.pGrunddaten.AutoScroll = true;
            this.pGrunddaten.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.pGrunddaten.BackColor = System.Drawing.Color.White;
            this.pGrunddaten.Controls.Add(this.lGutschrift);
            this.pGrunddaten.Controls.Add(this.leRPStatusMsg);
            this.pGrunddaten.Controls.Add(this.leRPStatusImage);
            this.pGrunddaten.Controls.Add(this.ubtnAnnoMain);
            this.pGrunddaten.Controls.Add(this.lLeistungsdatumValue);
            this.pGrunddaten.Controls.Add(this.lLeistungsdatum);
            this.pGrunddaten.Controls.Add(this.lRundungsbetrValue);
            this.pGrunddaten.Controls.Add(this.lRundungsbetr);
            this.pGrunddaten.Controls.Add(this.lGezBetrValue);
            this.pGrunddaten.Controls.Add(this.lGezBetr);
            this.pGrunddaten.Controls.Add(this.llUStIDValue);
            this.pGrunddaten.Controls.Add(this.lUStID);
            this.pGrunddaten.Controls.Add(this.lSumUmsatzsteuerValue);
            this.pGrunddaten.Controls.Add(this.lSumUmsatzsteuer);
            this.pGrunddaten.Controls.Add(this.lSumZuschlaegeValue);
            this.pGrunddaten.Controls.Add(this.lSumZuschlaege);
            this.pGrunddaten.Controls.Add(this.lSumNachlaesseValue);
            this.pGrunddaten.Controls.Add(this.lSumNachlaesse);
            this.pGrunddaten.Controls.Add(this.lSumAllPosValue);
            this.pGrunddaten.Controls.Add(this.lSumAllPos);
            this.pGrunddaten.Controls.Add(this.lKaeuferNameValue);
            this.pGrunddaten.Controls.Add(this.lVerkaeuferNameValue);
            this.pGrunddaten.Controls.Add(this.lBelNrValue);
            this.pGrunddaten.Controls.Add(this.lDatumValue);
            this.pGrunddaten.Controls.Add(this.lUmsatzValue);
            this.pGrunddaten.Controls.Add(this.lKaeuferName);
            this.pGrunddaten.Controls.Add(this.lVerkaeuferName);
            this.pGrunddaten.Controls.Add(this.lBelNr);
            this.pGrunddaten.Controls.Add(this.lDatum);
            this.pGrunddaten.Controls.Add(this.lUmsatz);
            this.pGrunddaten.Dock = System.Windows.Forms.DockStyle.Top;
            this.pGrunddaten.Location = new System.Drawing.Point(0, 0);
            this.pGrunddaten.Name = "pGrunddaten";
            this.pGrunddaten.Size = new System.Drawing.Size(800, 148);
            this.pGrunddaten.TabIndex = 2;
            // 
            // lGutschrift
            // 
            this.lGutschrift.ForeColor = System.Drawing.Color.Red;
            this.lGutschrift.Location = new System.Drawing.Point(323, 122);
            this.lGutschrift.Name = "lGutschrift";
            this.lGutschrift.Size = new System.Drawing.Size(220, 19);
            this.lGutschrift.TabIndex = 35;
            this.lGutschrift.Text = _sGutschritLabelValue;
            this.lGutschrift.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // leRPStatusMsg
            // 
            this.leRPStatusMsg.Location = new System.Drawing.Point(37, 122);
            this.leRPStatusMsg.Margin = new System.Windows.Forms.Padding(1,0,3,0);
            this.leRPStatusMsg.Name = "leRPStatusMsg";
            this.leRPStatusMsg.Size = new System.Drawing.Size(280, 19);
            this.leRPStatusMsg.TabIndex = 34;
            this.leRPStatusMsg.Text = "E-Rechnung entspricht den Vorgaben";
            this.leRPStatusMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // leRPStatusImage
            // 
            this.leRPStatusImage.Location = new System.Drawing.Point(13, 121);
            this.leRPStatusImage.Margin = new System.Windows.Forms.Padding(3, 0, 1, 0);
            this.leRPStatusImage.Name = "leRPStatusImage";
            this.leRPStatusImage.Size = new System.Drawing.Size(22, 21);
            this.leRPStatusImage.TabIndex = 33;
            this.leRPStatusImage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ubtnAnnoMain
            // 
            appearance43.Image = global::Dralalio.Properties.Resources.Anno12;
            appearance43.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Tiled;
            this.ubtnAnnoMain.Appearance = appearance43;
            this.ubtnAnnoMain.ImageSize = new System.Drawing.Size(14, 14);
            this.ubtnAnnoMain.Location = new System.Drawing.Point(538, 83);
            this.ubtnAnnoMain.Margin = new System.Windows.Forms.Padding(5,3,3,3);
            this.ubtnAnnoMain.Name = "ubtnAnnoMain";
            this.ubtnAnnoMain.Size = new System.Drawing.Size(240, 37);
            this.ubtnAnnoMain.TabIndex = 31;
            this.ubtnAnnoMain.Text = "Anmerkungen zu den Kopfdaten";
            this.ubtnAnnoMain.UseAppStyling = false;
            this.ubtnAnnoMain.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.ubtnAnnoMain.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.ubtnAnnoMain.Click += new System.EventHandler(this.ubtnAnnoMain_Click);
            // 
            // lLeistungsdatumValue
            // 
            this.lLeistungsdatumValue.Location = new System.Drawing.Point(688, 45);
            this.lLeistungsdatumValue.Name = "lLeistungsdatumValue";
            this.lLeistungsdatumValue.Size = new System.Drawing.Size(90, 19);
            this.lLeistungsdatumValue.TabIndex = 30;
            this.lLeistungsdatumValue.Text = "31.12.2025";
            this.lLeistungsdatumValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lLeistungsdatum
            // 
            this.lLeistungsdatum.Location = new System.Drawing.Point(535, 45);
            this.lLeistungsdatum.Margin = new System.Windows.Forms.Padding(5, 0, 3, 0);
            this.lLeistungsdatum.Name = "lLeistungsdatum";
            this.lLeistungsdatum.Size = new System.Drawing.Size(146, 19);
            this.lLeistungsdatum.TabIndex = 29;
            this.lLeistungsdatum.Text = "Leistungsdatum:";
            // 
            // lRundungsbetrValue
            // 
            this.lRundungsbetrValue.Location = new System.Drawing.Point(420, 83);
            this.lRundungsbetrValue.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.lRundungsbetrValue.Name = "lRundungsbetrValue";
            this.lRundungsbetrValue.Size = new System.Drawing.Size(105, 19);
            this.lRundungsbetrValue.TabIndex = 28;
            this.lRundungsbetrValue.Text = "999999999.99 EUR";
            this.lRundungsbetrValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lRundungsbetr
            // 
            this.lRundungsbetr.Location = new System.Drawing.Point(257, 83);
            this.lRundungsbetr.Margin = new System.Windows.Forms.Padding(5, 0, 3, 0);
            this.lRundungsbetr.Name = "lRundungsbetr";
            this.lRundungsbetr.Size = new System.Drawing.Size(126, 19);
            this.lRundungsbetr.TabIndex = 27;
            this.lRundungsbetr.Text = "Rundungsbetrag:";
            // 
            // lGezBetrValue
            // 
            this.lGezBetrValue.Location = new System.Drawing.Point(420, 102);
            this.lGezBetrValue.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.lGezBetrValue.Name = "lGezBetrValue";
            this.lGezBetrValue.Size = new System.Drawing.Size(105, 19);
            this.lGezBetrValue.TabIndex = 26;
            this.lGezBetrValue.Text = "999999999.99 EUR";
            this.lGezBetrValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lGezBetr
            // 
            this.lGezBetr.Location = new System.Drawing.Point(257, 102);
            this.lGezBetr.Margin = new System.Windows.Forms.Padding(5, 0, 3, 0);
            this.lGezBetr.Name = "lGezBetr";
            this.lGezBetr.Size = new System.Drawing.Size(126, 19);
            this.lGezBetr.TabIndex = 25;
            this.lGezBetr.Text = "Gezahlter Betrag:";
            // 
            // llUStIDValue
            // 
            this.llUStIDValue.Location = new System.Drawing.Point(420, 13);
            this.llUStIDValue.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.llUStIDValue.Name = "llUStIDValue";
            this.llUStIDValue.Size = new System.Drawing.Size(105, 19);
            this.llUStIDValue.TabIndex = 22;
            this.llUStIDValue.Text = "DE888888888";
            this.llUStIDValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lUStID
            // 
            this.lUStID.Location = new System.Drawing.Point(259, 13);
            this.lUStID.Name = "lUStID";
            this.lUStID.Size = new System.Drawing.Size(113, 19);
            this.lUStID.TabIndex = 21;
            this.lUStID.Text = "USt-ID:";
            // 
            // lSumUmsatzsteuerValue
            // 
            this.lSumUmsatzsteuerValue.Location = new System.Drawing.Point(420, 64);
            this.lSumUmsatzsteuerValue.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.lSumUmsatzsteuerValue.Name = "lSumUmsatzsteuerValue";
            this.lSumUmsatzsteuerValue.Size = new System.Drawing.Size(105, 19);
            this.lSumUmsatzsteuerValue.TabIndex = 20;
            this.lSumUmsatzsteuerValue.Text = "999999999.99 EUR";
            this.lSumUmsatzsteuerValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lSumUmsatzsteuer
            // 
            this.lSumUmsatzsteuer.Location = new System.Drawing.Point(257, 64);
            this.lSumUmsatzsteuer.Margin = new System.Windows.Forms.Padding(5, 0, 3, 0);
            this.lSumUmsatzsteuer.Name = "lSumUmsatzsteuer";
            this.lSumUmsatzsteuer.Size = new System.Drawing.Size(126, 19);
            this.lSumUmsatzsteuer.TabIndex = 19;
            this.lSumUmsatzsteuer.Text = "Summe Umsatzsteuer:";
            // 
            // lSumZuschlaegeValue
            // 
            this.lSumZuschlaegeValue.Location = new System.Drawing.Point(142, 102);
            this.lSumZuschlaegeValue.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.lSumZuschlaegeValue.Name = "lSumZuschlaegeValue";
            this.lSumZuschlaegeValue.Size = new System.Drawing.Size(105, 19);
            this.lSumZuschlaegeValue.TabIndex = 16;
            this.lSumZuschlaegeValue.Text = "999999999.99 EUR";
            this.lSumZuschlaegeValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lSumZuschlaege
            // 
            this.lSumZuschlaege.Location = new System.Drawing.Point(13, 102);
            this.lSumZuschlaege.Name = "lSumZuschlaege";
            this.lSumZuschlaege.Size = new System.Drawing.Size(128, 19);
            this.lSumZuschlaege.TabIndex = 15;
            this.lSumZuschlaege.Text = "Summe Zuschläge:";
            // 
            // lSumNachlaesseValue
            // 
            this.lSumNachlaesseValue.Location = new System.Drawing.Point(142, 83);
            this.lSumNachlaesseValue.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.lSumNachlaesseValue.Name = "lSumNachlaesseValue";
            this.lSumNachlaesseValue.Size = new System.Drawing.Size(105, 19);
            this.lSumNachlaesseValue.TabIndex = 14;
            this.lSumNachlaesseValue.Text = "999999999.99 EUR";
            this.lSumNachlaesseValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lSumNachlaesse
            // 
            this.lSumNachlaesse.Location = new System.Drawing.Point(13, 83);
            this.lSumNachlaesse.Name = "lSumNachlaesse";
            this.lSumNachlaesse.Size = new System.Drawing.Size(129, 19);
            this.lSumNachlaesse.TabIndex = 13;
            this.lSumNachlaesse.Text = "Summe Nachlässe:";
            // 
            // lSumAllPosValue
            // 
            this.lSumAllPosValue.Location = new System.Drawing.Point(142, 64);
            this.lSumAllPosValue.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.lSumAllPosValue.Name = "lSumAllPosValue";
            this.lSumAllPosValue.Size = new System.Drawing.Size(105, 19);
            this.lSumAllPosValue.TabIndex = 12;
            this.lSumAllPosValue.Text = "999999999.99 EUR";
            this.lSumAllPosValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lSumAllPos
            // 
            this.lSumAllPos.Location = new System.Drawing.Point(13, 64);
            this.lSumAllPos.Name = "lSumAllPos";
            this.lSumAllPos.Size = new System.Drawing.Size(130, 19);
            this.lSumAllPos.TabIndex = 11;
            this.lSumAllPos.Text = "Summe Positionen:";
            // 
            // lKaeuferNameValue
            // 
            this.lKaeuferNameValue.Location = new System.Drawing.Point(574, 12);
            this.lKaeuferNameValue.Name = "lKaeuferNameValue";
            this.lKaeuferNameValue.Size = new System.Drawing.Size(204, 29);
            this.lKaeuferNameValue.TabIndex = 10;
            this.lKaeuferNameValue.Text = "Musterman2";
            this.lKaeuferNameValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lVerkaeuferNameValue
            // 
            this.lVerkaeuferNameValue.Location = new System.Drawing.Point(65, 13);
            this.lVerkaeuferNameValue.Name = "lVerkaeuferNameValue";
            this.lVerkaeuferNameValue.Size = new System.Drawing.Size(182, 28);
            this.lVerkaeuferNameValue.TabIndex = 9;
            this.lVerkaeuferNameValue.Text = "Musterman1 ouölskfdgslkfgöls sfjgöl-sdfkjglsö";
            this.lVerkaeuferNameValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lBelNrValue
            // 
            this.lBelNrValue.Location = new System.Drawing.Point(616, 64);
            this.lBelNrValue.Name = "lBelNrValue";
            this.lBelNrValue.Size = new System.Drawing.Size(162, 19);
            this.lBelNrValue.TabIndex = 8;
            this.lBelNrValue.Text = "12345678901234";
            this.lBelNrValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lDatumValue
            // 
            this.lDatumValue.Location = new System.Drawing.Point(420, 45);
            this.lDatumValue.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.lDatumValue.Name = "lDatumValue";
            this.lDatumValue.Size = new System.Drawing.Size(105, 19);
            this.lDatumValue.TabIndex = 7;
            this.lDatumValue.Text = "31.12.2025";
            this.lDatumValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lUmsatzValue
            // 
            this.lUmsatzValue.Location = new System.Drawing.Point(142, 45);
            this.lUmsatzValue.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.lUmsatzValue.Name = "lUmsatzValue";
            this.lUmsatzValue.Size = new System.Drawing.Size(105, 19);
            this.lUmsatzValue.TabIndex = 5;
            this.lUmsatzValue.Text = "999999999.99 EUR";
            this.lUmsatzValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lKaeuferName
            // 
            this.lKaeuferName.Location = new System.Drawing.Point(535, 13);
            this.lKaeuferName.Margin = new System.Windows.Forms.Padding(5, 0, 3, 0);
            this.lKaeuferName.Name = "lKaeuferName";
            this.lKaeuferName.Size = new System.Drawing.Size(42, 19);
            this.lKaeuferName.TabIndex = 4;
            this.lKaeuferName.Text = "Käufer:";
            // 
            // lVerkaeuferName
            // 
            this.lVerkaeuferName.Location = new System.Drawing.Point(13, 12);
            this.lVerkaeuferName.Name = "lVerkaeuferName";
            this.lVerkaeuferName.Size = new System.Drawing.Size(58, 19);
            this.lVerkaeuferName.TabIndex = 3;
            this.lVerkaeuferName.Text = "Verkäufer:";
            // 
            // lBelNr
            // 
            this.lBelNr.Location = new System.Drawing.Point(535, 64);
            this.lBelNr.Margin = new System.Windows.Forms.Padding(5, 0, 3, 0);
            this.lBelNr.Name = "lBelNr";
            this.lBelNr.Size = new System.Drawing.Size(75, 19);
            this.lBelNr.TabIndex = 2;
            this.lBelNr.Text = "Belegnummer:";
            // 
            // lDatum
            // 
            this.lDatum.Location = new System.Drawing.Point(257, 45);
            this.lDatum.Margin = new System.Windows.Forms.Padding(5, 0, 3, 0);
            this.lDatum.Name = "lDatum";
            this.lDatum.Size = new System.Drawing.Size(42, 19);
            this.lDatum.TabIndex = 1;
            this.lDatum.Text = "Datum:";
            // 
            // lUmsatz
            // 
            this.lUmsatz.Location = new System.Drawing.Point(13, 45);
            this.lUmsatz.Name = "lUmsatz";
            this.lUmsatz.Size = new System.Drawing.Size(46, 19);
            this.lUmsatz.TabIndex = 0;
            this.lUmsatz.Text = "Umsatz: ";
            // 
            // cmsAnno
            // 
            this.cmsAnno.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmsAnno.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAdd,
            this.tsmiEdit,
            this.tsmiDel});
            this.cmsAnno.Name = "contextMenuStrip1";
            this.cmsAnno.Size = new System.Drawing.Size(146, 70);
            this.cmsAnno.Opening += new System.ComponentModel.CancelEventHandler(this.cmsAnno_Opening);
            // 
            // tsmiAdd
            // 
            this.tsmiAdd.Name = "tsmiAdd";
            this.tsmiAdd.Size = new System.Drawing.Size(145, 22);
            this.tsmiAdd.Text = "Hinzufügen...";
            this.tsmiAdd.Click += new System.EventHandler(this.tsmiAdd_Click);
            // 
            // tsmiEdit
            // 
            this.tsmiEdit.Name = "tsmiEdit";
            this.tsmiEdit.Size = new System.Drawing.Size(145, 22);
            this.tsmiEdit.Text = "Bearbeiten...";
            this.tsmiEdit.Click += new System.EventHandler(this.tsmiEdit_Click);
            // 
            // tsmiDel
            // 
            this.tsmiDel.Name = "tsmiDel";
            this.tsmiDel.Size = new System.Drawing.Size(145, 22);
            this.tsmiDel.Text = "Löschen";
            this.tsmiDel.Click += new System.EventHandler(this.tsmiDel_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.ug_E_RechnungPositions);
            this.splitContainer1.Panel1.Controls.Add(this.pGrunddaten);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.ultraTabControl1);
            this.splitContainer1.Size = new System.Drawing.Size(800, 498);
            this.splitContainer1.SplitterDistance = 378;
            this.splitContainer1.TabIndex = 3;
            // 
            // ug_E_RechnungPositions
            // 
            appearance22.BackColor = System.Drawing.Color.White;
            appearance22.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            appearance22.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance22.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this.ug_E_RechnungPositions.DisplayLayout.AddNewBox.Appearance = appearance22;
            this.ug_E_RechnungPositions.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance23.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance23.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance23.ImageBackground")));
            appearance23.ImageBackgroundAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance23.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance23.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.ug_E_RechnungPositions.DisplayLayout.AddNewBox.ButtonAppearance = appearance23;
            this.ug_E_RechnungPositions.DisplayLayout.AddNewBox.ButtonConnectorColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this.ug_E_RechnungPositions.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            appearance24.BackColor = System.Drawing.Color.White;
            this.ug_E_RechnungPositions.DisplayLayout.Appearance = appearance24;
            appearance25.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance25.FontData.Name = "Trebuchet MS";
            appearance25.FontData.SizeInPoints = 9F;
            appearance25.ForeColor = System.Drawing.Color.White;
            appearance25.TextHAlignAsString = "Right";
            this.ug_E_RechnungPositions.DisplayLayout.CaptionAppearance = appearance25;
            this.ug_E_RechnungPositions.DisplayLayout.FixedHeaderOffImage = ((System.Drawing.Image)(resources.GetObject("ug_E_RechnungPositions.DisplayLayout.FixedHeaderOffImage")));
            this.ug_E_RechnungPositions.DisplayLayout.FixedHeaderOnImage = ((System.Drawing.Image)(resources.GetObject("ug_E_RechnungPositions.DisplayLayout.FixedHeaderOnImage")));
            this.ug_E_RechnungPositions.DisplayLayout.FixedRowOffImage = ((System.Drawing.Image)(resources.GetObject("ug_E_RechnungPositions.DisplayLayout.FixedRowOffImage")));
            this.ug_E_RechnungPositions.DisplayLayout.FixedRowOnImage = ((System.Drawing.Image)(resources.GetObject("ug_E_RechnungPositions.DisplayLayout.FixedRowOnImage")));
            appearance26.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(127)))), ((int)(((byte)(177)))));
            appearance26.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance26.ImageBackground")));
            appearance26.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance26.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.ug_E_RechnungPositions.DisplayLayout.GroupByBox.Appearance = appearance26;
            this.ug_E_RechnungPositions.DisplayLayout.GroupByBox.ButtonBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ug_E_RechnungPositions.DisplayLayout.GroupByBox.Hidden = true;
            this.ug_E_RechnungPositions.DisplayLayout.MaxColScrollRegions = 1;
            this.ug_E_RechnungPositions.DisplayLayout.MaxRowScrollRegions = 1;
            this.ug_E_RechnungPositions.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ug_E_RechnungPositions.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ug_E_RechnungPositions.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.ug_E_RechnungPositions.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.True;
            this.ug_E_RechnungPositions.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.ug_E_RechnungPositions.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.ug_E_RechnungPositions.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this.ug_E_RechnungPositions.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this.ug_E_RechnungPositions.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            appearance27.BackColor = System.Drawing.Color.Transparent;
            this.ug_E_RechnungPositions.DisplayLayout.Override.CardAreaAppearance = appearance27;
            appearance28.BorderColor = System.Drawing.Color.Transparent;
            appearance28.FontData.Name = "Verdana";
            appearance28.TextHAlignAsString = "Right";
            this.ug_E_RechnungPositions.DisplayLayout.Override.CellAppearance = appearance28;
            appearance29.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance29.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance29.ImageBackground")));
            appearance29.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance29.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.ug_E_RechnungPositions.DisplayLayout.Override.CellButtonAppearance = appearance29;
            this.ug_E_RechnungPositions.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            appearance30.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(248)))), ((int)(((byte)(251)))));
            this.ug_E_RechnungPositions.DisplayLayout.Override.FilterCellAppearance = appearance30;
            appearance31.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance31.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance31.ImageBackground")));
            appearance31.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            this.ug_E_RechnungPositions.DisplayLayout.Override.FilterClearButtonAppearance = appearance31;
            appearance32.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            appearance32.BackColorAlpha = Infragistics.Win.Alpha.Opaque;
            this.ug_E_RechnungPositions.DisplayLayout.Override.FilterRowPromptAppearance = appearance32;
            this.ug_E_RechnungPositions.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance33.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance33.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            appearance33.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance33.ImageBackground")));
            appearance33.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            appearance33.TextHAlignAsString = "Left";
            appearance33.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this.ug_E_RechnungPositions.DisplayLayout.Override.HeaderAppearance = appearance33;
            this.ug_E_RechnungPositions.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.ug_E_RechnungPositions.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance34.BorderColor = System.Drawing.Color.Transparent;
            this.ug_E_RechnungPositions.DisplayLayout.Override.RowAppearance = appearance34;
            appearance35.BackColor = System.Drawing.Color.White;
            this.ug_E_RechnungPositions.DisplayLayout.Override.RowSelectorAppearance = appearance35;
            appearance36.BorderColor = System.Drawing.Color.Transparent;
            appearance36.ForeColor = System.Drawing.Color.Black;
            this.ug_E_RechnungPositions.DisplayLayout.Override.SelectedCellAppearance = appearance36;
            appearance37.BorderColor = System.Drawing.Color.Transparent;
            appearance37.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance37.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance37.ImageBackground")));
            appearance37.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(1, 1, 1, 4);
            appearance37.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.ug_E_RechnungPositions.DisplayLayout.Override.SelectedRowAppearance = appearance37;
            this.ug_E_RechnungPositions.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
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
            this.ug_E_RechnungPositions.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this.ug_E_RechnungPositions.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ug_E_RechnungPositions.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ug_E_RechnungPositions.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ug_E_RechnungPositions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ug_E_RechnungPositions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ug_E_RechnungPositions.Location = new System.Drawing.Point(0, 148);
            this.ug_E_RechnungPositions.Name = "ug_E_RechnungPositions";
            this.ug_E_RechnungPositions.Size = new System.Drawing.Size(800, 230);
            this.ug_E_RechnungPositions.TabIndex = 1;
            this.ug_E_RechnungPositions.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.ug_E_RechnungPositions.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ug_E_RechnungPositions_InitializeRow);
            this.ug_E_RechnungPositions.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ug_E_RechnungPositions_InitializeLayout);
            this.ug_E_RechnungPositions.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ug_E_RechnungPositions_AfterSelectChange);
            this.ug_E_RechnungPositions.AfterRowActivate += new System.EventHandler(this.ug_E_RechnungPositions_AfterRowActivate);
            this.ug_E_RechnungPositions.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ug_E_RechnungPositions_MouseUp);
            // 
            // cmsPos
            // 
            this.cmsPos.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmsPos.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddAnno,
            this.tsmiPositionenÜbernehmen,
            this.positionenKumuliertÜbernehmenToolStripMenuItem,
            this.positionenKumuliertNachSteursätzenÜbernemenToolStripMenuItem});
            this.cmsPos.Name = "contextMenuStrip1";
            this.cmsPos.Size = new System.Drawing.Size(371, 92);
            this.cmsPos.Opening += new System.ComponentModel.CancelEventHandler(this.cmsPos_Opening);
            // 
            // tsmiAddAnno
            // 
            this.tsmiAddAnno.Name = "tsmiAddAnno";
            this.tsmiAddAnno.Size = new System.Drawing.Size(370, 22);
            this.tsmiAddAnno.Text = "Anmerkung hinzufügen...";
            this.tsmiAddAnno.Click += new System.EventHandler(this.tsmiAddAnno_Click);
            // 
            // tsmiPositionenÜbernehmen
            // 
            this.tsmiPositionenÜbernehmen.Name = "tsmiPositionenÜbernehmen";
            this.tsmiPositionenÜbernehmen.Size = new System.Drawing.Size(370, 22);
            this.tsmiPositionenÜbernehmen.Text = "Positionen  übernehmen...";
            this.tsmiPositionenÜbernehmen.Click += new System.EventHandler(this.tsmiPositionenÜbernehmen_Click);
            // 
            // positionenKumuliertÜbernehmenToolStripMenuItem
            // 
            this.positionenKumuliertÜbernehmenToolStripMenuItem.Name = "positionenKumuliertÜbernehmenToolStripMenuItem";
            this.positionenKumuliertÜbernehmenToolStripMenuItem.Size = new System.Drawing.Size(370, 22);
            this.positionenKumuliertÜbernehmenToolStripMenuItem.Text = "Positionen kumuliert übernehmen...";
            this.positionenKumuliertÜbernehmenToolStripMenuItem.Click += new System.EventHandler(this.positionenKumuliertÜbernehmenToolStripMenuItem_Click);
            // 
            // positionenKumuliertNachSteursätzenÜbernemenToolStripMenuItem
            // 
            this.positionenKumuliertNachSteursätzenÜbernemenToolStripMenuItem.Name = "positionenKumuliertNachSteursätzenÜbernemenToolStripMenuItem";
            this.positionenKumuliertNachSteursätzenÜbernemenToolStripMenuItem.Size = new System.Drawing.Size(370, 22);
            this.positionenKumuliertNachSteursätzenÜbernemenToolStripMenuItem.Text = "Alle Positionen kumuliert nach Steuersätzen übernehmen";
            this.positionenKumuliertNachSteursätzenÜbernemenToolStripMenuItem.Click += new System.EventHandler(this.positionenKumuliertNachSteursaetzenÜbernemenToolStripMenuItem_Click);
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabControl1.Margin = new System.Windows.Forms.Padding(2);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(800, 116);
            this.ultraTabControl1.TabIndex = 4;
            ultraTab2.TabPage = this.ultraTabPageControl1;
            ultraTab2.Text = "Anmerkungen";
            ultraTab3.TabPage = this.ultraTabPageControl2;
            ultraTab3.Text = "Vorschau";
            ultraTab3.Visible = false;
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab2,
            ultraTab3});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Margin = new System.Windows.Forms.Padding(2);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(796, 90);
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.ug_E_RecPosAnnotations);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Margin = new System.Windows.Forms.Padding(2);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(796, 90);
            // 
            // ug_E_RecPosAnnotations
            // 
            this.ug_E_RecPosAnnotations.ContextMenuStrip = this.cmsAnno;
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this.ug_E_RecPosAnnotations.DisplayLayout.AddNewBox.Appearance = appearance1;
            this.ug_E_RecPosAnnotations.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance2.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance2.ImageBackground")));
            appearance2.ImageBackgroundAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance2.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance2.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.ug_E_RecPosAnnotations.DisplayLayout.AddNewBox.ButtonAppearance = appearance2;
            this.ug_E_RecPosAnnotations.DisplayLayout.AddNewBox.ButtonConnectorColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            this.ug_E_RecPosAnnotations.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            appearance3.BackColor = System.Drawing.Color.White;
            this.ug_E_RecPosAnnotations.DisplayLayout.Appearance = appearance3;
            appearance4.BackColor = System.Drawing.Color.LightGray;
            appearance4.FontData.Name = "Trebuchet MS";
            appearance4.FontData.SizeInPoints = 9F;
            appearance4.ForeColor = System.Drawing.Color.Black;
            this.ug_E_RecPosAnnotations.DisplayLayout.CaptionAppearance = appearance4;
            this.ug_E_RecPosAnnotations.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.True;
            this.ug_E_RecPosAnnotations.DisplayLayout.FixedHeaderOffImage = ((System.Drawing.Image)(resources.GetObject("ug_E_RecPosAnnotations.DisplayLayout.FixedHeaderOffImage")));
            this.ug_E_RecPosAnnotations.DisplayLayout.FixedHeaderOnImage = ((System.Drawing.Image)(resources.GetObject("ug_E_RecPosAnnotations.DisplayLayout.FixedHeaderOnImage")));
            this.ug_E_RecPosAnnotations.DisplayLayout.FixedRowOffImage = ((System.Drawing.Image)(resources.GetObject("ug_E_RecPosAnnotations.DisplayLayout.FixedRowOffImage")));
            this.ug_E_RecPosAnnotations.DisplayLayout.FixedRowOnImage = ((System.Drawing.Image)(resources.GetObject("ug_E_RecPosAnnotations.DisplayLayout.FixedRowOnImage")));
            appearance5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(127)))), ((int)(((byte)(177)))));
            appearance5.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance5.ImageBackground")));
            appearance5.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 3);
            appearance5.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.ug_E_RecPosAnnotations.DisplayLayout.GroupByBox.Appearance = appearance5;
            this.ug_E_RecPosAnnotations.DisplayLayout.GroupByBox.ButtonBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ug_E_RecPosAnnotations.DisplayLayout.GroupByBox.Hidden = true;
            this.ug_E_RecPosAnnotations.DisplayLayout.MaxColScrollRegions = 1;
            this.ug_E_RecPosAnnotations.DisplayLayout.MaxRowScrollRegions = 1;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.True;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            appearance6.BackColor = System.Drawing.Color.Transparent;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = System.Drawing.Color.Transparent;
            appearance7.FontData.Name = "Verdana";
            appearance7.TextHAlignAsString = "Right";
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.CellAppearance = appearance7;
            appearance8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance8.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance8.ImageBackground")));
            appearance8.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance8.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.CellButtonAppearance = appearance8;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            appearance9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(248)))), ((int)(((byte)(251)))));
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.FilterCellAppearance = appearance9;
            appearance10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance10.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance10.ImageBackground")));
            appearance10.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.FilterClearButtonAppearance = appearance10;
            appearance11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            appearance11.BackColorAlpha = Infragistics.Win.Alpha.Opaque;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.FilterRowPromptAppearance = appearance11;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.None;
            appearance12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(85)))), ((int)(((byte)(85)))));
            appearance12.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance12.ImageBackground")));
            appearance12.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            appearance12.TextHAlignAsString = "Left";
            appearance12.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.HeaderAppearance = appearance12;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance13.BorderColor = System.Drawing.Color.Transparent;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.RowAppearance = appearance13;
            appearance14.BackColor = System.Drawing.Color.White;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.RowSelectorAppearance = appearance14;
            appearance15.BorderColor = System.Drawing.Color.Transparent;
            appearance15.ForeColor = System.Drawing.Color.Black;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.SelectedCellAppearance = appearance15;
            appearance16.BorderColor = System.Drawing.Color.Transparent;
            appearance16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(27)))), ((int)(((byte)(85)))));
            appearance16.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance16.ImageBackground")));
            appearance16.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(1, 1, 1, 4);
            appearance16.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.SelectedRowAppearance = appearance16;
            this.ug_E_RecPosAnnotations.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance17.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 4, 2, 4);
            appearance17.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook2.Appearance = appearance17;
            appearance18.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance18.ImageBackground")));
            appearance18.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(3, 2, 3, 2);
            scrollBarLook2.AppearanceHorizontal = appearance18;
            appearance19.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance19.ImageBackground")));
            appearance19.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 3, 2, 3);
            appearance19.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook2.AppearanceVertical = appearance19;
            appearance20.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance20.ImageBackground")));
            appearance20.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(0, 2, 0, 1);
            scrollBarLook2.TrackAppearanceHorizontal = appearance20;
            appearance21.ImageBackground = ((System.Drawing.Image)(resources.GetObject("appearance21.ImageBackground")));
            appearance21.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(2, 0, 1, 0);
            appearance21.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            scrollBarLook2.TrackAppearanceVertical = appearance21;
            this.ug_E_RecPosAnnotations.DisplayLayout.ScrollBarLook = scrollBarLook2;
            this.ug_E_RecPosAnnotations.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ug_E_RecPosAnnotations.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ug_E_RecPosAnnotations.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ug_E_RecPosAnnotations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ug_E_RecPosAnnotations.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ug_E_RecPosAnnotations.Location = new System.Drawing.Point(0, 0);
            this.ug_E_RecPosAnnotations.Name = "ug_E_RecPosAnnotations";
            this.ug_E_RecPosAnnotations.Size = new System.Drawing.Size(796, 90);
            this.ug_E_RecPosAnnotations.TabIndex = 3;
            this.ug_E_RecPosAnnotations.Text = "Anmerkungen";
            this.ug_E_RecPosAnnotations.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.ug_E_RecPosAnnotations.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ug_E_RecPosAnnotations_InitializeLayout);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.upbERechPreview);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Margin = new System.Windows.Forms.Padding(2);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(796, 90);
            // 
            // upbERechPreview
            // 
            this.upbERechPreview.BorderShadowColor = System.Drawing.Color.Empty;
            this.upbERechPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.upbERechPreview.Location = new System.Drawing.Point(0, 0);
            this.upbERechPreview.Margin = new System.Windows.Forms.Padding(2);
            this.upbERechPreview.Name = "upbERechPreview";
            this.upbERechPreview.Size = new System.Drawing.Size(796, 90);
            this.upbERechPreview.TabIndex = 0;
            // 
            // pNoView
            // 
            // 
            // pNoView.ClientArea
            // 
            this.pNoView.ClientArea.Controls.Add(this.lblServerInfo);
            this.pNoView.ClientArea.Controls.Add(this.pictureBox1);
            this.pNoView.ClientArea.Controls.Add(this.ultraLabel1);
            this.pNoView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pNoView.Location = new System.Drawing.Point(0, 0);
            this.pNoView.Name = "pNoView";
            this.pNoView.Size = new System.Drawing.Size(800, 498);
            this.pNoView.TabIndex = 4;
            this.pNoView.Visible = false;
            // 
            // lblServerInfo
            // 
            this.lblServerInfo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblServerInfo.AutoSize = true;
            this.lblServerInfo.Location = new System.Drawing.Point(371, 352);
            this.lblServerInfo.Name = "lblServerInfo";
            this.lblServerInfo.Size = new System.Drawing.Size(0, 13);
            this.lblServerInfo.TabIndex = 6;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBox1.Image = global::Dralalio.Properties.Resources.Alert64;
            this.pictureBox1.Location = new System.Drawing.Point(377, 184);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(65, 67);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel1.Location = new System.Drawing.Point(206, 258);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(388, 31);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Anzeige der Positionen ist nicht möglich";
            this.ultraLabel1.WrapText = false;
            // 
            // Ctrl_E_RechnungPositions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.pNoView);
            this.Name = "Ctrl_E_RechnungPositions";
            this.Size = new System.Drawing.Size(800, 498);
            this.pGrunddaten.ResumeLayout(false);
            this.cmsAnno.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ug_E_RechnungPositions)).EndInit();
            this.cmsPos.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ug_E_RecPosAnnotations)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.pNoView.ClientArea.ResumeLayout(false);
            this.pNoView.ClientArea.PerformLayout();
            this.pNoView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        protected Infragistics.Win.UltraWinGrid.UltraGrid ug_E_RechnungPositions;
        private System.Windows.Forms.Panel pGrunddaten;
        private System.Windows.Forms.Label lKaeuferName;
        private System.Windows.Forms.Label lVerkaeuferName;
        private System.Windows.Forms.Label lBelNr;
        private System.Windows.Forms.Label lDatum;
        private System.Windows.Forms.Label lUmsatz;
        private System.Windows.Forms.Label lKaeuferNameValue;
        private System.Windows.Forms.Label lVerkaeuferNameValue;
        private System.Windows.Forms.Label lBelNrValue;
        private System.Windows.Forms.Label lDatumValue;
        private System.Windows.Forms.Label lUmsatzValue;
        private System.Windows.Forms.Label lLeistungsdatumValue;
        private System.Windows.Forms.Label lLeistungsdatum;
        private System.Windows.Forms.Label lRundungsbetrValue;
        private System.Windows.Forms.Label lRundungsbetr;
        private System.Windows.Forms.Label lGezBetrValue;
        private System.Windows.Forms.Label lGezBetr;
        private System.Windows.Forms.Label llUStIDValue;
        private System.Windows.Forms.Label lUStID;
        private System.Windows.Forms.Label lSumUmsatzsteuerValue;
        private System.Windows.Forms.Label lSumUmsatzsteuer;
        private System.Windows.Forms.Label lSumZuschlaegeValue;
        private System.Windows.Forms.Label lSumZuschlaege;
        private System.Windows.Forms.Label lSumNachlaesseValue;
        private System.Windows.Forms.Label lSumNachlaesse;
        private System.Windows.Forms.Label lSumAllPosValue;
        private System.Windows.Forms.Label lSumAllPos;
        private System.Windows.Forms.ContextMenuStrip cmsAnno;
        private System.Windows.Forms.ToolStripMenuItem tsmiAdd;
        private System.Windows.Forms.ToolStripMenuItem tsmiEdit;
        private System.Windows.Forms.ToolStripMenuItem tsmiDel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        protected Infragistics.Win.UltraWinGrid.UltraGrid ug_E_RecPosAnnotations;
        private System.Windows.Forms.ContextMenuStrip cmsPos;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddAnno;
        private Infragistics.Win.Misc.UltraButton ubtnAnnoMain;
        private Infragistics.Win.Misc.UltraPanel pNoView;
        private System.Windows.Forms.Label lblServerInfo;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private System.Windows.Forms.ToolStripMenuItem tsmiPositionenÜbernehmen;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox upbERechPreview;
        protected Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private System.Windows.Forms.ToolStripMenuItem positionenKumuliertÜbernehmenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem positionenKumuliertNachSteursätzenÜbernemenToolStripMenuItem;
        private System.Windows.Forms.Label leRPStatusMsg;
        private System.Windows.Forms.Label leRPStatusImage;
        private System.Windows.Forms.Label lGutschrift;
    }
}
