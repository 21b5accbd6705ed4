namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    partial class UDAdataSplitMask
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("KTR", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Bezeichnung");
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
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton calculatorButton1 = new Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton(15);
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton2 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("KST", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Bezeichnung");
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("MW", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Bezeichnung");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Percent");
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
            this.cmblKTR = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.dsAdataErfassung1 = new Dralalio.DB.DSAdataErfassung();
            this.ulGKontoBeschr = new Infragistics.Win.Misc.UltraLabel();
            this.ulKontoBeschr = new Infragistics.Win.Misc.UltraLabel();
            this.ulSA = new Infragistics.Win.Misc.UltraLabel();
            this.ulBKZ = new Infragistics.Win.Misc.UltraLabel();
            this.edKonto = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnKonto = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.edUmsatz = new Dralalio.UACommonUD.Felder.Controls.CCalcEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.calBelegdatum = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ulBelegdatum = new Infragistics.Win.Misc.UltraLabel();
            this.calDatum = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.edBeleg1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulBelegfeld1 = new Infragistics.Win.Misc.UltraLabel();
            this.ulMw1 = new Infragistics.Win.Misc.UltraLabel();
            this.edMwStBetrag1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulMwStBetrag1 = new Infragistics.Win.Misc.UltraLabel();
            this.ulMw2 = new Infragistics.Win.Misc.UltraLabel();
            this.edMwStBetrag2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulMwStBetrag2 = new Infragistics.Win.Misc.UltraLabel();
            this.edNetto = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulNetto = new Infragistics.Win.Misc.UltraLabel();
            this.edGKonto = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.butGKonto = new Infragistics.Win.Misc.UltraButton();
            this.cmblKST = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ulKST = new Infragistics.Win.Misc.UltraLabel();
            this.btnKST = new Infragistics.Win.Misc.UltraButton();
            this.ulKTR = new Infragistics.Win.Misc.UltraLabel();
            this.btnKTR = new Infragistics.Win.Misc.UltraButton();
            this.edText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulBuchungstext = new Infragistics.Win.Misc.UltraLabel();
            this.butUserSave = new Infragistics.Win.Misc.UltraButton();
            this.cmblMw = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ulMW = new Infragistics.Win.Misc.UltraLabel();
            this.udg_SplitBuch = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dSBewegungsDaten1 = new Dralalio.DB.dSBewegungsDaten();
            this.edSA = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edBKZ = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edMW1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edMW2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.cmblKTR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsAdataErfassung1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKonto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUmsatz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calBelegdatum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calDatum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBeleg1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMwStBetrag1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMwStBetrag2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNetto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edGKonto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblKST)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblMw)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udg_SplitBuch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dSBewegungsDaten1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBKZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMW1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMW2)).BeginInit();
            this.SuspendLayout();
            // 
            // cmblKTR
            // 
            this.cmblKTR.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            this.cmblKTR.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            this.cmblKTR.AutoSize = false;
            this.cmblKTR.DataMember = "KTR";
            this.cmblKTR.DataSource = this.dsAdataErfassung1;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmblKTR.DisplayLayout.Appearance = appearance1;
            ultraGridBand1.ColHeadersVisible = false;
            ultraGridColumn1.Header.Editor = null;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.Header.Editor = null;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            ultraGridBand1.GroupHeadersVisible = false;
            this.cmblKTR.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cmblKTR.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmblKTR.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblKTR.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblKTR.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.cmblKTR.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblKTR.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.cmblKTR.DisplayLayout.MaxColScrollRegions = 1;
            this.cmblKTR.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmblKTR.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmblKTR.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.cmblKTR.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.cmblKTR.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.cmblKTR.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmblKTR.DisplayLayout.Override.CellAppearance = appearance8;
            this.cmblKTR.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmblKTR.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblKTR.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.cmblKTR.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.cmblKTR.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmblKTR.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.cmblKTR.DisplayLayout.Override.RowAppearance = appearance11;
            this.cmblKTR.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmblKTR.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.cmblKTR.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmblKTR.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmblKTR.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmblKTR.Location = new System.Drawing.Point(6, 281);
            this.cmblKTR.Name = "cmblKTR";
            this.cmblKTR.Size = new System.Drawing.Size(239, 24);
            this.cmblKTR.TabIndex = 36;
            this.cmblKTR.Tag = "KTR";
            this.cmblKTR.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmblKTR_KeyDown);
            // 
            // dsAdataErfassung1
            // 
            this.dsAdataErfassung1.DataSetName = "DSAdataErfassung";
            this.dsAdataErfassung1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // ulGKontoBeschr
            // 
            appearance13.TextHAlignAsString = "Right";
            appearance13.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ulGKontoBeschr.Appearance = appearance13;
            this.ulGKontoBeschr.Location = new System.Drawing.Point(28, 204);
            this.ulGKontoBeschr.Name = "ulGKontoBeschr";
            this.ulGKontoBeschr.Size = new System.Drawing.Size(240, 14);
            this.ulGKontoBeschr.TabIndex = 31;
            this.ulGKontoBeschr.Text = "Gegenkonto";
            this.ulGKontoBeschr.WrapText = false;
            // 
            // ulKontoBeschr
            // 
            appearance14.TextHAlignAsString = "Right";
            appearance14.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ulKontoBeschr.Appearance = appearance14;
            this.ulKontoBeschr.Location = new System.Drawing.Point(9, 52);
            this.ulKontoBeschr.Name = "ulKontoBeschr";
            this.ulKontoBeschr.Size = new System.Drawing.Size(259, 14);
            this.ulKontoBeschr.TabIndex = 9;
            this.ulKontoBeschr.Text = "Konto";
            this.ulKontoBeschr.WrapText = false;
            // 
            // ulSA
            // 
            appearance15.TextHAlignAsString = "Left";
            appearance15.TextVAlignAsString = "Bottom";
            this.ulSA.Appearance = appearance15;
            this.ulSA.AutoSize = true;
            this.ulSA.Location = new System.Drawing.Point(6, 8);
            this.ulSA.Name = "ulSA";
            this.ulSA.Size = new System.Drawing.Size(17, 17);
            this.ulSA.TabIndex = 0;
            this.ulSA.Text = "SA";
            // 
            // ulBKZ
            // 
            appearance16.TextHAlignAsString = "Left";
            appearance16.TextVAlignAsString = "Bottom";
            this.ulBKZ.Appearance = appearance16;
            this.ulBKZ.AutoSize = true;
            this.ulBKZ.Location = new System.Drawing.Point(47, 8);
            this.ulBKZ.Name = "ulBKZ";
            this.ulBKZ.Size = new System.Drawing.Size(24, 17);
            this.ulBKZ.TabIndex = 2;
            this.ulBKZ.Text = "BKZ";
            // 
            // edKonto
            // 
            this.edKonto.Enabled = false;
            this.edKonto.Location = new System.Drawing.Point(88, 26);
            this.edKonto.Name = "edKonto";
            this.edKonto.Size = new System.Drawing.Size(74, 24);
            this.edKonto.TabIndex = 5;
            this.edKonto.Tag = "Konto";
            // 
            // btnKonto
            // 
            this.btnKonto.Enabled = false;
            this.btnKonto.Location = new System.Drawing.Point(163, 26);
            this.btnKonto.Name = "btnKonto";
            this.btnKonto.Size = new System.Drawing.Size(22, 24);
            this.btnKonto.TabIndex = 6;
            this.btnKonto.Tag = "btnKonto";
            this.btnKonto.Text = "...";
            // 
            // ultraLabel8
            // 
            appearance17.TextHAlignAsString = "Left";
            appearance17.TextVAlignAsString = "Bottom";
            this.ultraLabel8.Appearance = appearance17;
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(88, 8);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(34, 17);
            this.ultraLabel8.TabIndex = 4;
            this.ultraLabel8.Text = "Konto";
            // 
            // edUmsatz
            // 
            calculatorButton1.Key = ".";
            calculatorButton1.KeyCodeAlternateValue = 190;
            calculatorButton1.KeyCodeValue = 110;
            calculatorButton1.Text = ",";
            this.edUmsatz.Buttons.AddRange(new Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton[] {
            calculatorButton1});
            this.edUmsatz.Enabled = false;
            this.edUmsatz.Location = new System.Drawing.Point(191, 26);
            this.edUmsatz.Name = "edUmsatz";
            this.edUmsatz.Size = new System.Drawing.Size(77, 24);
            this.edUmsatz.TabIndex = 8;
            this.edUmsatz.Tag = "Brutto";
            // 
            // ultraLabel2
            // 
            appearance18.TextHAlignAsString = "Left";
            appearance18.TextVAlignAsString = "Bottom";
            this.ultraLabel2.Appearance = appearance18;
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(191, 8);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(35, 17);
            this.ultraLabel2.TabIndex = 7;
            this.ultraLabel2.Text = "Brutto";
            // 
            // calBelegdatum
            // 
            this.calBelegdatum.AutoSize = false;
            dateButton1.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Today;
            this.calBelegdatum.DateButtons.Add(dateButton1);
            this.calBelegdatum.Enabled = false;
            this.calBelegdatum.Format = "dd.MM.yy";
            this.calBelegdatum.Location = new System.Drawing.Point(6, 87);
            this.calBelegdatum.Name = "calBelegdatum";
            this.calBelegdatum.NonAutoSizeHeight = 21;
            this.calBelegdatum.Size = new System.Drawing.Size(70, 24);
            this.calBelegdatum.TabIndex = 11;
            this.calBelegdatum.Tag = "Belegdatum";
            this.calBelegdatum.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.calBelegdatum.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            // 
            // ulBelegdatum
            // 
            appearance19.TextHAlignAsString = "Left";
            appearance19.TextVAlignAsString = "Bottom";
            this.ulBelegdatum.Appearance = appearance19;
            this.ulBelegdatum.AutoSize = true;
            this.ulBelegdatum.Location = new System.Drawing.Point(6, 68);
            this.ulBelegdatum.Name = "ulBelegdatum";
            this.ulBelegdatum.Size = new System.Drawing.Size(64, 17);
            this.ulBelegdatum.TabIndex = 10;
            this.ulBelegdatum.Text = "Belegdatum";
            // 
            // calDatum
            // 
            this.calDatum.AutoSize = false;
            dateButton2.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Today;
            this.calDatum.DateButtons.Add(dateButton2);
            this.calDatum.Enabled = false;
            this.calDatum.Format = "dd.MM.yy";
            this.calDatum.Location = new System.Drawing.Point(80, 87);
            this.calDatum.Name = "calDatum";
            this.calDatum.NonAutoSizeHeight = 21;
            this.calDatum.Size = new System.Drawing.Size(70, 24);
            this.calDatum.TabIndex = 13;
            this.calDatum.Tag = "Eing.Datum";
            this.calDatum.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            // 
            // ultraLabel7
            // 
            appearance20.TextHAlignAsString = "Left";
            appearance20.TextVAlignAsString = "Bottom";
            this.ultraLabel7.Appearance = appearance20;
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.Location = new System.Drawing.Point(80, 68);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(65, 17);
            this.ultraLabel7.TabIndex = 12;
            this.ultraLabel7.Text = "Eing. Datum";
            // 
            // edBeleg1
            // 
            this.edBeleg1.Enabled = false;
            this.edBeleg1.Location = new System.Drawing.Point(154, 87);
            this.edBeleg1.Name = "edBeleg1";
            this.edBeleg1.Size = new System.Drawing.Size(114, 24);
            this.edBeleg1.TabIndex = 15;
            this.edBeleg1.Tag = "Beleg/2";
            // 
            // ulBelegfeld1
            // 
            appearance21.TextHAlignAsString = "Left";
            appearance21.TextVAlignAsString = "Bottom";
            this.ulBelegfeld1.Appearance = appearance21;
            this.ulBelegfeld1.AutoSize = true;
            this.ulBelegfeld1.Location = new System.Drawing.Point(154, 68);
            this.ulBelegfeld1.Name = "ulBelegfeld1";
            this.ulBelegfeld1.Size = new System.Drawing.Size(61, 17);
            this.ulBelegfeld1.TabIndex = 14;
            this.ulBelegfeld1.Text = "Belegfeld/2";
            // 
            // ulMw1
            // 
            appearance22.TextHAlignAsString = "Left";
            appearance22.TextVAlignAsString = "Bottom";
            this.ulMw1.Appearance = appearance22;
            this.ulMw1.AutoSize = true;
            this.ulMw1.Location = new System.Drawing.Point(6, 114);
            this.ulMw1.Name = "ulMw1";
            this.ulMw1.Size = new System.Drawing.Size(29, 17);
            this.ulMw1.TabIndex = 16;
            this.ulMw1.Text = "Mw1";
            // 
            // edMwStBetrag1
            // 
            this.edMwStBetrag1.Enabled = false;
            this.edMwStBetrag1.Location = new System.Drawing.Point(52, 133);
            this.edMwStBetrag1.Name = "edMwStBetrag1";
            this.edMwStBetrag1.Size = new System.Drawing.Size(78, 24);
            this.edMwStBetrag1.TabIndex = 19;
            this.edMwStBetrag1.Tag = "MwSt-Betrag 1";
            // 
            // ulMwStBetrag1
            // 
            appearance23.TextHAlignAsString = "Left";
            appearance23.TextVAlignAsString = "Bottom";
            this.ulMwStBetrag1.Appearance = appearance23;
            this.ulMwStBetrag1.AutoSize = true;
            this.ulMwStBetrag1.Location = new System.Drawing.Point(52, 114);
            this.ulMwStBetrag1.Name = "ulMwStBetrag1";
            this.ulMwStBetrag1.Size = new System.Drawing.Size(79, 17);
            this.ulMwStBetrag1.TabIndex = 18;
            this.ulMwStBetrag1.Text = "MwSt-Betrag 1";
            // 
            // ulMw2
            // 
            appearance24.TextHAlignAsString = "Left";
            appearance24.TextVAlignAsString = "Bottom";
            this.ulMw2.Appearance = appearance24;
            this.ulMw2.AutoSize = true;
            this.ulMw2.Location = new System.Drawing.Point(137, 114);
            this.ulMw2.Name = "ulMw2";
            this.ulMw2.Size = new System.Drawing.Size(29, 17);
            this.ulMw2.TabIndex = 20;
            this.ulMw2.Text = "Mw2";
            // 
            // edMwStBetrag2
            // 
            this.edMwStBetrag2.Enabled = false;
            this.edMwStBetrag2.Location = new System.Drawing.Point(186, 133);
            this.edMwStBetrag2.Name = "edMwStBetrag2";
            this.edMwStBetrag2.Size = new System.Drawing.Size(82, 24);
            this.edMwStBetrag2.TabIndex = 23;
            this.edMwStBetrag2.Tag = "MwSt-Betrag 2";
            // 
            // ulMwStBetrag2
            // 
            appearance25.TextHAlignAsString = "Left";
            appearance25.TextVAlignAsString = "Bottom";
            this.ulMwStBetrag2.Appearance = appearance25;
            this.ulMwStBetrag2.AutoSize = true;
            this.ulMwStBetrag2.Location = new System.Drawing.Point(186, 114);
            this.ulMwStBetrag2.Name = "ulMwStBetrag2";
            this.ulMwStBetrag2.Size = new System.Drawing.Size(79, 17);
            this.ulMwStBetrag2.TabIndex = 22;
            this.ulMwStBetrag2.Text = "MwSt-Betrag 2";
            // 
            // edNetto
            // 
            this.edNetto.Location = new System.Drawing.Point(6, 178);
            this.edNetto.Name = "edNetto";
            this.edNetto.Size = new System.Drawing.Size(78, 24);
            this.edNetto.TabIndex = 25;
            this.edNetto.Tag = "NettoAdataSplit";
            this.edNetto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edNetto_KeyDown);
            // 
            // ulNetto
            // 
            appearance26.TextHAlignAsString = "Left";
            appearance26.TextVAlignAsString = "Bottom";
            this.ulNetto.Appearance = appearance26;
            this.ulNetto.AutoSize = true;
            this.ulNetto.Location = new System.Drawing.Point(6, 159);
            this.ulNetto.Name = "ulNetto";
            this.ulNetto.Size = new System.Drawing.Size(33, 17);
            this.ulNetto.TabIndex = 24;
            this.ulNetto.Text = "Netto";
            // 
            // edGKonto
            // 
            this.edGKonto.Location = new System.Drawing.Point(137, 178);
            this.edGKonto.Name = "edGKonto";
            this.edGKonto.Size = new System.Drawing.Size(108, 24);
            this.edGKonto.TabIndex = 29;
            this.edGKonto.Tag = "G-Konto";
            this.edGKonto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edGKonto_KeyDown);
            this.edGKonto.Leave += new System.EventHandler(this.edGKonto_Leave);
            // 
            // ultraLabel4
            // 
            appearance27.TextHAlignAsString = "Left";
            appearance27.TextVAlignAsString = "Bottom";
            this.ultraLabel4.Appearance = appearance27;
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(137, 159);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(66, 17);
            this.ultraLabel4.TabIndex = 28;
            this.ultraLabel4.Tag = "";
            this.ultraLabel4.Text = "Gegenkonto";
            // 
            // butGKonto
            // 
            this.butGKonto.Location = new System.Drawing.Point(246, 178);
            this.butGKonto.Name = "butGKonto";
            this.butGKonto.Size = new System.Drawing.Size(22, 24);
            this.butGKonto.TabIndex = 30;
            this.butGKonto.Tag = "butGKonto";
            this.butGKonto.Text = "...";
            this.butGKonto.Click += new System.EventHandler(this.butGKonto_Click);
            // 
            // cmblKST
            // 
            this.cmblKST.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            this.cmblKST.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            this.cmblKST.AutoSize = false;
            this.cmblKST.DataMember = "KST";
            this.cmblKST.DataSource = this.dsAdataErfassung1;
            appearance28.BackColor = System.Drawing.SystemColors.Window;
            appearance28.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmblKST.DisplayLayout.Appearance = appearance28;
            ultraGridBand2.ColHeadersVisible = false;
            ultraGridColumn3.Header.Editor = null;
            ultraGridColumn3.Header.VisiblePosition = 0;
            ultraGridColumn3.Width = 50;
            ultraGridColumn4.Header.Editor = null;
            ultraGridColumn4.Header.VisiblePosition = 1;
            ultraGridColumn4.Width = 180;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn3,
            ultraGridColumn4});
            ultraGridBand2.GroupHeadersVisible = false;
            this.cmblKST.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.cmblKST.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmblKST.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance29.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance29.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance29.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance29.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblKST.DisplayLayout.GroupByBox.Appearance = appearance29;
            appearance30.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblKST.DisplayLayout.GroupByBox.BandLabelAppearance = appearance30;
            this.cmblKST.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance31.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance31.BackColor2 = System.Drawing.SystemColors.Control;
            appearance31.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance31.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblKST.DisplayLayout.GroupByBox.PromptAppearance = appearance31;
            this.cmblKST.DisplayLayout.MaxColScrollRegions = 1;
            this.cmblKST.DisplayLayout.MaxRowScrollRegions = 1;
            appearance32.BackColor = System.Drawing.SystemColors.Window;
            appearance32.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmblKST.DisplayLayout.Override.ActiveCellAppearance = appearance32;
            appearance33.BackColor = System.Drawing.SystemColors.Highlight;
            appearance33.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmblKST.DisplayLayout.Override.ActiveRowAppearance = appearance33;
            this.cmblKST.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.cmblKST.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            appearance34.BackColor = System.Drawing.SystemColors.Window;
            this.cmblKST.DisplayLayout.Override.CardAreaAppearance = appearance34;
            appearance35.BorderColor = System.Drawing.Color.Silver;
            appearance35.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmblKST.DisplayLayout.Override.CellAppearance = appearance35;
            this.cmblKST.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmblKST.DisplayLayout.Override.CellPadding = 0;
            appearance36.BackColor = System.Drawing.SystemColors.Control;
            appearance36.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance36.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance36.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance36.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblKST.DisplayLayout.Override.GroupByRowAppearance = appearance36;
            appearance37.TextHAlignAsString = "Left";
            this.cmblKST.DisplayLayout.Override.HeaderAppearance = appearance37;
            this.cmblKST.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmblKST.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance38.BackColor = System.Drawing.SystemColors.Window;
            appearance38.BorderColor = System.Drawing.Color.Silver;
            this.cmblKST.DisplayLayout.Override.RowAppearance = appearance38;
            this.cmblKST.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance39.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmblKST.DisplayLayout.Override.TemplateAddRowAppearance = appearance39;
            this.cmblKST.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmblKST.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmblKST.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmblKST.Location = new System.Drawing.Point(6, 237);
            this.cmblKST.Name = "cmblKST";
            this.cmblKST.Size = new System.Drawing.Size(239, 24);
            this.cmblKST.TabIndex = 33;
            this.cmblKST.Tag = "KST";
            this.cmblKST.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmblKST_KeyDown);
            // 
            // ulKST
            // 
            appearance40.TextHAlignAsString = "Left";
            appearance40.TextVAlignAsString = "Bottom";
            this.ulKST.Appearance = appearance40;
            this.ulKST.AutoSize = true;
            this.ulKST.Location = new System.Drawing.Point(6, 218);
            this.ulKST.Name = "ulKST";
            this.ulKST.Size = new System.Drawing.Size(23, 17);
            this.ulKST.TabIndex = 32;
            this.ulKST.Text = "KST";
            // 
            // btnKST
            // 
            this.btnKST.Location = new System.Drawing.Point(246, 237);
            this.btnKST.Name = "btnKST";
            this.btnKST.Size = new System.Drawing.Size(22, 24);
            this.btnKST.TabIndex = 34;
            this.btnKST.Tag = "";
            this.btnKST.Text = "...";
            this.btnKST.Click += new System.EventHandler(this.btnKST_Click);
            // 
            // ulKTR
            // 
            appearance41.TextHAlignAsString = "Left";
            appearance41.TextVAlignAsString = "Bottom";
            this.ulKTR.Appearance = appearance41;
            this.ulKTR.AutoSize = true;
            this.ulKTR.Location = new System.Drawing.Point(6, 262);
            this.ulKTR.Name = "ulKTR";
            this.ulKTR.Size = new System.Drawing.Size(23, 17);
            this.ulKTR.TabIndex = 35;
            this.ulKTR.Text = "KTR";
            // 
            // btnKTR
            // 
            this.btnKTR.Location = new System.Drawing.Point(246, 281);
            this.btnKTR.Name = "btnKTR";
            this.btnKTR.Size = new System.Drawing.Size(22, 24);
            this.btnKTR.TabIndex = 37;
            this.btnKTR.Tag = "";
            this.btnKTR.Text = "...";
            this.btnKTR.Click += new System.EventHandler(this.btnKTR_Click);
            // 
            // edText
            // 
            this.edText.Location = new System.Drawing.Point(6, 327);
            this.edText.Name = "edText";
            this.edText.Size = new System.Drawing.Size(262, 24);
            this.edText.TabIndex = 39;
            this.edText.Tag = "Buchungstext";
            this.edText.EnabledChanged += new System.EventHandler(this.edText_EnabledChanged);
            this.edText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            // 
            // ulBuchungstext
            // 
            appearance42.TextHAlignAsString = "Left";
            appearance42.TextVAlignAsString = "Bottom";
            this.ulBuchungstext.Appearance = appearance42;
            this.ulBuchungstext.AutoSize = true;
            this.ulBuchungstext.Location = new System.Drawing.Point(6, 307);
            this.ulBuchungstext.Name = "ulBuchungstext";
            this.ulBuchungstext.Size = new System.Drawing.Size(72, 17);
            this.ulBuchungstext.TabIndex = 38;
            this.ulBuchungstext.Text = "Buchungstext";
            // 
            // butUserSave
            // 
            this.butUserSave.Location = new System.Drawing.Point(93, 602);
            this.butUserSave.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.butUserSave.Name = "butUserSave";
            this.butUserSave.Size = new System.Drawing.Size(81, 23);
            this.butUserSave.TabIndex = 41;
            this.butUserSave.Text = "Übernehmen";
            this.butUserSave.Click += new System.EventHandler(this.butUserSave_Click);
            // 
            // cmblMw
            // 
            this.cmblMw.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            this.cmblMw.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            this.cmblMw.AutoSize = false;
            this.cmblMw.DataMember = "MW";
            this.cmblMw.DataSource = this.dsAdataErfassung1;
            appearance43.BackColor = System.Drawing.SystemColors.Window;
            appearance43.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmblMw.DisplayLayout.Appearance = appearance43;
            ultraGridBand3.ColHeadersVisible = false;
            ultraGridColumn5.Header.Editor = null;
            ultraGridColumn5.Header.VisiblePosition = 0;
            ultraGridColumn5.Width = 25;
            ultraGridColumn6.Header.Editor = null;
            ultraGridColumn6.Header.VisiblePosition = 1;
            ultraGridColumn6.Width = 155;
            ultraGridColumn7.Header.Editor = null;
            ultraGridColumn7.Header.VisiblePosition = 2;
            ultraGridColumn7.Hidden = true;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7});
            ultraGridBand3.GroupHeadersVisible = false;
            this.cmblMw.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.cmblMw.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmblMw.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance44.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance44.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance44.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance44.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblMw.DisplayLayout.GroupByBox.Appearance = appearance44;
            appearance45.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblMw.DisplayLayout.GroupByBox.BandLabelAppearance = appearance45;
            this.cmblMw.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance46.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance46.BackColor2 = System.Drawing.SystemColors.Control;
            appearance46.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance46.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblMw.DisplayLayout.GroupByBox.PromptAppearance = appearance46;
            this.cmblMw.DisplayLayout.MaxColScrollRegions = 1;
            this.cmblMw.DisplayLayout.MaxRowScrollRegions = 1;
            appearance47.BackColor = System.Drawing.SystemColors.Window;
            appearance47.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmblMw.DisplayLayout.Override.ActiveCellAppearance = appearance47;
            appearance48.BackColor = System.Drawing.SystemColors.Highlight;
            appearance48.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmblMw.DisplayLayout.Override.ActiveRowAppearance = appearance48;
            this.cmblMw.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.cmblMw.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            appearance49.BackColor = System.Drawing.SystemColors.Window;
            this.cmblMw.DisplayLayout.Override.CardAreaAppearance = appearance49;
            appearance50.BorderColor = System.Drawing.Color.Silver;
            appearance50.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmblMw.DisplayLayout.Override.CellAppearance = appearance50;
            this.cmblMw.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmblMw.DisplayLayout.Override.CellPadding = 0;
            appearance51.BackColor = System.Drawing.SystemColors.Control;
            appearance51.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance51.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance51.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance51.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblMw.DisplayLayout.Override.GroupByRowAppearance = appearance51;
            appearance52.TextHAlignAsString = "Left";
            this.cmblMw.DisplayLayout.Override.HeaderAppearance = appearance52;
            this.cmblMw.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmblMw.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance53.BackColor = System.Drawing.SystemColors.Window;
            appearance53.BorderColor = System.Drawing.Color.Silver;
            this.cmblMw.DisplayLayout.Override.RowAppearance = appearance53;
            this.cmblMw.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance54.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmblMw.DisplayLayout.Override.TemplateAddRowAppearance = appearance54;
            this.cmblMw.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmblMw.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmblMw.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmblMw.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmblMw.LimitToList = true;
            this.cmblMw.Location = new System.Drawing.Point(91, 178);
            this.cmblMw.Name = "cmblMw";
            this.cmblMw.Size = new System.Drawing.Size(40, 24);
            this.cmblMw.TabIndex = 27;
            this.cmblMw.Tag = "Mw";
            this.cmblMw.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmblMw_KeyDown);
            // 
            // ulMW
            // 
            appearance55.TextHAlignAsString = "Left";
            appearance55.TextVAlignAsString = "Bottom";
            this.ulMW.Appearance = appearance55;
            this.ulMW.AutoSize = true;
            this.ulMW.Location = new System.Drawing.Point(91, 159);
            this.ulMW.Name = "ulMW";
            this.ulMW.Size = new System.Drawing.Size(23, 17);
            this.ulMW.TabIndex = 26;
            this.ulMW.Text = "Mw";
            // 
            // udg_SplitBuch
            // 
            this.udg_SplitBuch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance56.BackColor = System.Drawing.SystemColors.Window;
            appearance56.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.udg_SplitBuch.DisplayLayout.Appearance = appearance56;
            this.udg_SplitBuch.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.udg_SplitBuch.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance57.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance57.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance57.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance57.BorderColor = System.Drawing.SystemColors.Window;
            this.udg_SplitBuch.DisplayLayout.GroupByBox.Appearance = appearance57;
            appearance58.ForeColor = System.Drawing.SystemColors.GrayText;
            this.udg_SplitBuch.DisplayLayout.GroupByBox.BandLabelAppearance = appearance58;
            this.udg_SplitBuch.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.udg_SplitBuch.DisplayLayout.GroupByBox.Hidden = true;
            appearance59.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance59.BackColor2 = System.Drawing.SystemColors.Control;
            appearance59.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance59.ForeColor = System.Drawing.SystemColors.GrayText;
            this.udg_SplitBuch.DisplayLayout.GroupByBox.PromptAppearance = appearance59;
            this.udg_SplitBuch.DisplayLayout.MaxColScrollRegions = 1;
            this.udg_SplitBuch.DisplayLayout.MaxRowScrollRegions = 1;
            appearance60.BackColor = System.Drawing.SystemColors.Window;
            appearance60.ForeColor = System.Drawing.SystemColors.ControlText;
            this.udg_SplitBuch.DisplayLayout.Override.ActiveCellAppearance = appearance60;
            appearance61.BackColor = System.Drawing.SystemColors.Highlight;
            appearance61.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.udg_SplitBuch.DisplayLayout.Override.ActiveRowAppearance = appearance61;
            this.udg_SplitBuch.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.udg_SplitBuch.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance62.BackColor = System.Drawing.SystemColors.Window;
            this.udg_SplitBuch.DisplayLayout.Override.CardAreaAppearance = appearance62;
            appearance63.BorderColor = System.Drawing.Color.Silver;
            appearance63.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.udg_SplitBuch.DisplayLayout.Override.CellAppearance = appearance63;
            this.udg_SplitBuch.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.udg_SplitBuch.DisplayLayout.Override.CellPadding = 0;
            this.udg_SplitBuch.DisplayLayout.Override.GroupByColumnsHidden = Infragistics.Win.DefaultableBoolean.True;
            appearance64.BackColor = System.Drawing.SystemColors.Control;
            appearance64.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance64.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance64.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance64.BorderColor = System.Drawing.SystemColors.Window;
            this.udg_SplitBuch.DisplayLayout.Override.GroupByRowAppearance = appearance64;
            appearance65.TextHAlignAsString = "Left";
            this.udg_SplitBuch.DisplayLayout.Override.HeaderAppearance = appearance65;
            this.udg_SplitBuch.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.udg_SplitBuch.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance66.BackColor = System.Drawing.SystemColors.Window;
            appearance66.BorderColor = System.Drawing.Color.Silver;
            this.udg_SplitBuch.DisplayLayout.Override.RowAppearance = appearance66;
            this.udg_SplitBuch.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.udg_SplitBuch.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance67.BackColor = System.Drawing.SystemColors.ControlLight;
            this.udg_SplitBuch.DisplayLayout.Override.TemplateAddRowAppearance = appearance67;
            this.udg_SplitBuch.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.udg_SplitBuch.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.udg_SplitBuch.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.udg_SplitBuch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.udg_SplitBuch.Location = new System.Drawing.Point(6, 366);
            this.udg_SplitBuch.Name = "udg_SplitBuch";
            this.udg_SplitBuch.Size = new System.Drawing.Size(262, 223);
            this.udg_SplitBuch.TabIndex = 40;
            this.udg_SplitBuch.Text = "ultraGrid1";
            this.udg_SplitBuch.BeforePerformAction += new Infragistics.Win.UltraWinGrid.BeforeUltraGridPerformActionEventHandler(this.udg_SplitBuch_BeforePerformAction);
            this.udg_SplitBuch.DoubleClick += new System.EventHandler(this.udg_SplitBuch_DoubleClick);
            // 
            // dSBewegungsDaten1
            // 
            this.dSBewegungsDaten1.DataSetName = "dSBewegungsDaten";
            this.dSBewegungsDaten1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // edSA
            // 
            this.edSA.Enabled = false;
            this.edSA.Location = new System.Drawing.Point(6, 26);
            this.edSA.Name = "edSA";
            this.edSA.Size = new System.Drawing.Size(35, 24);
            this.edSA.TabIndex = 1;
            this.edSA.Tag = "SA";
            // 
            // edBKZ
            // 
            this.edBKZ.Enabled = false;
            this.edBKZ.Location = new System.Drawing.Point(47, 26);
            this.edBKZ.Name = "edBKZ";
            this.edBKZ.Size = new System.Drawing.Size(35, 24);
            this.edBKZ.TabIndex = 3;
            this.edBKZ.Tag = "BKZ";
            // 
            // edMW1
            // 
            this.edMW1.Enabled = false;
            this.edMW1.Location = new System.Drawing.Point(6, 133);
            this.edMW1.Name = "edMW1";
            this.edMW1.Size = new System.Drawing.Size(35, 24);
            this.edMW1.TabIndex = 17;
            this.edMW1.Tag = "Mw1";
            // 
            // edMW2
            // 
            this.edMW2.Enabled = false;
            this.edMW2.Location = new System.Drawing.Point(137, 133);
            this.edMW2.Name = "edMW2";
            this.edMW2.Size = new System.Drawing.Size(35, 24);
            this.edMW2.TabIndex = 21;
            this.edMW2.Tag = "Mw2";
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // UDAdataSplitMask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.udg_SplitBuch);
            this.Controls.Add(this.cmblMw);
            this.Controls.Add(this.ulMW);
            this.Controls.Add(this.cmblKTR);
            this.Controls.Add(this.ulGKontoBeschr);
            this.Controls.Add(this.ulKontoBeschr);
            this.Controls.Add(this.ulSA);
            this.Controls.Add(this.ulBKZ);
            this.Controls.Add(this.edKonto);
            this.Controls.Add(this.btnKonto);
            this.Controls.Add(this.ultraLabel8);
            this.Controls.Add(this.edUmsatz);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.calBelegdatum);
            this.Controls.Add(this.ulBelegdatum);
            this.Controls.Add(this.calDatum);
            this.Controls.Add(this.ultraLabel7);
            this.Controls.Add(this.edBeleg1);
            this.Controls.Add(this.ulBelegfeld1);
            this.Controls.Add(this.ulMw1);
            this.Controls.Add(this.edMwStBetrag1);
            this.Controls.Add(this.ulMwStBetrag1);
            this.Controls.Add(this.edBKZ);
            this.Controls.Add(this.ulMw2);
            this.Controls.Add(this.edMW2);
            this.Controls.Add(this.edMW1);
            this.Controls.Add(this.edSA);
            this.Controls.Add(this.edMwStBetrag2);
            this.Controls.Add(this.ulMwStBetrag2);
            this.Controls.Add(this.edNetto);
            this.Controls.Add(this.ulNetto);
            this.Controls.Add(this.edGKonto);
            this.Controls.Add(this.ultraLabel4);
            this.Controls.Add(this.butGKonto);
            this.Controls.Add(this.cmblKST);
            this.Controls.Add(this.ulKST);
            this.Controls.Add(this.btnKST);
            this.Controls.Add(this.ulKTR);
            this.Controls.Add(this.btnKTR);
            this.Controls.Add(this.edText);
            this.Controls.Add(this.ulBuchungstext);
            this.Controls.Add(this.butUserSave);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "UDAdataSplitMask";
            this.Size = new System.Drawing.Size(274, 663);
            this.ActivationStateChanged += new System.EventHandler<Dralalio.Common.ActivationStateChangedEventArgs>(this.UDAdataSplitMask_ActivationStateChanged);
            this.Load += new System.EventHandler(this.UDAdataSplitMask_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cmblKTR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsAdataErfassung1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKonto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUmsatz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calBelegdatum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calDatum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBeleg1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMwStBetrag1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMwStBetrag2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNetto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edGKonto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblKST)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblMw)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udg_SplitBuch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dSBewegungsDaten1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBKZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMW1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMW2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
