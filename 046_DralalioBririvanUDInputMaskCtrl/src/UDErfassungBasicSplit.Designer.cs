namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    partial class UDErfassungBasicSplit
    {
        #region Component Designer generated code

        /// <summary>
        /// Component designer generated code
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton2 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton3 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton4 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton5 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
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
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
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
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton6 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton7 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton calculatorButton1 = new Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton(15);
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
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
            this.ultraPopupControlContainer1 = new Infragistics.Win.Misc.UltraPopupControlContainer(this.components);
            this.dSBewegungsDaten1 = new Dralalio.DB.dSBewegungsDaten();
            this.calSYS_DATUM_05 = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ulSYS_DATUM_05 = new Infragistics.Win.Misc.UltraLabel();
            this.calSYS_DATUM_04 = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ulSYS_DATUM_04 = new Infragistics.Win.Misc.UltraLabel();
            this.calSYS_DATUM_03 = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ulSYS_DATUM_03 = new Infragistics.Win.Misc.UltraLabel();
            this.calSYS_DATUM_02 = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ulSYS_DATUM_02 = new Infragistics.Win.Misc.UltraLabel();
            this.calSYS_DATUM_01 = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ulSYS_DATUM_01 = new Infragistics.Win.Misc.UltraLabel();
            this.edSYS_STRING_10 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSYS_STRING_10 = new Infragistics.Win.Misc.UltraLabel();
            this.edSYS_STRING_09 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSYS_STRING_09 = new Infragistics.Win.Misc.UltraLabel();
            this.edSYS_STRING_08 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSYS_STRING_08 = new Infragistics.Win.Misc.UltraLabel();
            this.edSYS_STRING_07 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSYS_STRING_07 = new Infragistics.Win.Misc.UltraLabel();
            this.edSYS_STRING_06 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSYS_STRING_06 = new Infragistics.Win.Misc.UltraLabel();
            this.edSYS_STRING_05 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSYS_STRING_05 = new Infragistics.Win.Misc.UltraLabel();
            this.edSYS_STRING_04 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSYS_STRING_04 = new Infragistics.Win.Misc.UltraLabel();
            this.edSYS_STRING_03 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSYS_STRING_03 = new Infragistics.Win.Misc.UltraLabel();
            this.edSYS_STRING_02 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSYS_STRING_02 = new Infragistics.Win.Misc.UltraLabel();
            this.edSYS_STRING_01 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSYS_STRING_01 = new Infragistics.Win.Misc.UltraLabel();
            this.ubtnKost2 = new Infragistics.Win.Misc.UltraButton();
            this.ubtnKost1 = new Infragistics.Win.Misc.UltraButton();
            this.butUserSave = new Infragistics.Win.Misc.UltraButton();
            this.udg_SplitBuch = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.cmbMWST = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel18 = new Infragistics.Win.Misc.UltraLabel();
            this.calFaelligkeit = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.calDatum = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.btnKonto = new Infragistics.Win.Misc.UltraButton();
            this.butGKonto = new Infragistics.Win.Misc.UltraButton();
            this.edUStID = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edKonto = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edGKonto = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edKostMenge = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edKost2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edKost1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edBeleg2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edBeleg1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edBU = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edSH = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.cmbWKZ = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.edUmsatz = new Dralalio.UACommonUD.Felder.Controls.CCalcEditor();
            this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
            this.ulKonto = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
            this.ulGKontoName = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel17 = new Infragistics.Win.Misc.UltraLabel();
            this.ulKost2 = new Infragistics.Win.Misc.UltraLabel();
            this.ulKost1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.ulGesamt = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.dSBewegungsDaten1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSYS_DATUM_05)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSYS_DATUM_04)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSYS_DATUM_03)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSYS_DATUM_02)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSYS_DATUM_01)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_09)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_08)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_07)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_06)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_05)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_04)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_03)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_02)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_01)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udg_SplitBuch)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMWST)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calFaelligkeit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calDatum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUStID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKonto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edGKonto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKostMenge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKost2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKost1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBeleg2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBeleg1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBU)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbWKZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUmsatz)).BeginInit();
            this.SuspendLayout();
            // 
            // dSBewegungsDaten1
            // 
            this.dSBewegungsDaten1.DataSetName = "dSBewegungsDaten";
            this.dSBewegungsDaten1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // calSYS_DATUM_05
            // 
            this.calSYS_DATUM_05.AutoSize = false;
            dateButton1.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Cancel;
            this.calSYS_DATUM_05.DateButtons.Add(dateButton1);
            this.calSYS_DATUM_05.Format = "dd.MM.yy";
            this.calSYS_DATUM_05.Location = new System.Drawing.Point(13, 738);
            this.calSYS_DATUM_05.Name = "calSYS_DATUM_05";
            this.calSYS_DATUM_05.NonAutoSizeHeight = 21;
            this.calSYS_DATUM_05.Size = new System.Drawing.Size(28, 24);
            this.calSYS_DATUM_05.TabIndex = 99;
            this.calSYS_DATUM_05.Tag = "SYS_DATUM";
            this.calSYS_DATUM_05.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            this.calSYS_DATUM_05.Visible = false;
            this.calSYS_DATUM_05.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            // 
            // ulSYS_DATUM_05
            // 
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Bottom";
            this.ulSYS_DATUM_05.Appearance = appearance1;
            this.ulSYS_DATUM_05.Location = new System.Drawing.Point(13, 722);
            this.ulSYS_DATUM_05.Name = "ulSYS_DATUM_05";
            this.ulSYS_DATUM_05.Size = new System.Drawing.Size(29, 17);
            this.ulSYS_DATUM_05.TabIndex = 100;
            this.ulSYS_DATUM_05.Text = "SYS_DATUM_05";
            this.ulSYS_DATUM_05.Visible = false;
            // 
            // calSYS_DATUM_04
            // 
            this.calSYS_DATUM_04.AutoSize = false;
            dateButton2.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Cancel;
            this.calSYS_DATUM_04.DateButtons.Add(dateButton2);
            this.calSYS_DATUM_04.Format = "dd.MM.yy";
            this.calSYS_DATUM_04.Location = new System.Drawing.Point(221, 685);
            this.calSYS_DATUM_04.Name = "calSYS_DATUM_04";
            this.calSYS_DATUM_04.NonAutoSizeHeight = 21;
            this.calSYS_DATUM_04.Size = new System.Drawing.Size(30, 24);
            this.calSYS_DATUM_04.TabIndex = 97;
            this.calSYS_DATUM_04.Tag = "SYS_DATUM";
            this.calSYS_DATUM_04.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            this.calSYS_DATUM_04.Visible = false;
            this.calSYS_DATUM_04.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            // 
            // ulSYS_DATUM_04
            // 
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Bottom";
            this.ulSYS_DATUM_04.Appearance = appearance2;
            this.ulSYS_DATUM_04.Location = new System.Drawing.Point(221, 669);
            this.ulSYS_DATUM_04.Name = "ulSYS_DATUM_04";
            this.ulSYS_DATUM_04.Size = new System.Drawing.Size(30, 17);
            this.ulSYS_DATUM_04.TabIndex = 98;
            this.ulSYS_DATUM_04.Text = "SYS_DATUM_04";
            this.ulSYS_DATUM_04.Visible = false;
            // 
            // calSYS_DATUM_03
            // 
            this.calSYS_DATUM_03.AutoSize = false;
            dateButton3.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Cancel;
            this.calSYS_DATUM_03.DateButtons.Add(dateButton3);
            this.calSYS_DATUM_03.Format = "dd.MM.yy";
            this.calSYS_DATUM_03.Location = new System.Drawing.Point(184, 686);
            this.calSYS_DATUM_03.Name = "calSYS_DATUM_03";
            this.calSYS_DATUM_03.NonAutoSizeHeight = 21;
            this.calSYS_DATUM_03.Size = new System.Drawing.Size(30, 24);
            this.calSYS_DATUM_03.TabIndex = 95;
            this.calSYS_DATUM_03.Tag = "SYS_DATUM";
            this.calSYS_DATUM_03.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            this.calSYS_DATUM_03.Visible = false;
            this.calSYS_DATUM_03.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            // 
            // ulSYS_DATUM_03
            // 
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Bottom";
            this.ulSYS_DATUM_03.Appearance = appearance3;
            this.ulSYS_DATUM_03.Location = new System.Drawing.Point(184, 670);
            this.ulSYS_DATUM_03.Name = "ulSYS_DATUM_03";
            this.ulSYS_DATUM_03.Size = new System.Drawing.Size(29, 17);
            this.ulSYS_DATUM_03.TabIndex = 96;
            this.ulSYS_DATUM_03.Text = "SYS_DATUM_03";
            this.ulSYS_DATUM_03.Visible = false;
            // 
            // calSYS_DATUM_02
            // 
            this.calSYS_DATUM_02.AutoSize = false;
            dateButton4.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Cancel;
            this.calSYS_DATUM_02.DateButtons.Add(dateButton4);
            this.calSYS_DATUM_02.Format = "dd.MM.yy";
            this.calSYS_DATUM_02.Location = new System.Drawing.Point(150, 686);
            this.calSYS_DATUM_02.Name = "calSYS_DATUM_02";
            this.calSYS_DATUM_02.NonAutoSizeHeight = 21;
            this.calSYS_DATUM_02.Size = new System.Drawing.Size(28, 24);
            this.calSYS_DATUM_02.TabIndex = 93;
            this.calSYS_DATUM_02.Tag = "SYS_DATUM";
            this.calSYS_DATUM_02.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            this.calSYS_DATUM_02.Visible = false;
            this.calSYS_DATUM_02.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            // 
            // ulSYS_DATUM_02
            // 
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Bottom";
            this.ulSYS_DATUM_02.Appearance = appearance4;
            this.ulSYS_DATUM_02.Location = new System.Drawing.Point(150, 670);
            this.ulSYS_DATUM_02.Name = "ulSYS_DATUM_02";
            this.ulSYS_DATUM_02.Size = new System.Drawing.Size(29, 17);
            this.ulSYS_DATUM_02.TabIndex = 94;
            this.ulSYS_DATUM_02.Text = "SYS_DATUM_02";
            this.ulSYS_DATUM_02.Visible = false;
            // 
            // calSYS_DATUM_01
            // 
            this.calSYS_DATUM_01.AutoSize = false;
            dateButton5.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Cancel;
            this.calSYS_DATUM_01.DateButtons.Add(dateButton5);
            this.calSYS_DATUM_01.Format = "dd.MM.yy";
            this.calSYS_DATUM_01.Location = new System.Drawing.Point(118, 686);
            this.calSYS_DATUM_01.Name = "calSYS_DATUM_01";
            this.calSYS_DATUM_01.NonAutoSizeHeight = 21;
            this.calSYS_DATUM_01.Size = new System.Drawing.Size(26, 24);
            this.calSYS_DATUM_01.TabIndex = 91;
            this.calSYS_DATUM_01.Tag = "SYS_DATUM";
            this.calSYS_DATUM_01.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            this.calSYS_DATUM_01.Visible = false;
            this.calSYS_DATUM_01.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            // 
            // ulSYS_DATUM_01
            // 
            appearance5.TextHAlignAsString = "Left";
            appearance5.TextVAlignAsString = "Bottom";
            this.ulSYS_DATUM_01.Appearance = appearance5;
            this.ulSYS_DATUM_01.Location = new System.Drawing.Point(118, 670);
            this.ulSYS_DATUM_01.Name = "ulSYS_DATUM_01";
            this.ulSYS_DATUM_01.Size = new System.Drawing.Size(27, 17);
            this.ulSYS_DATUM_01.TabIndex = 92;
            this.ulSYS_DATUM_01.Text = "SYS_DATUM_01";
            this.ulSYS_DATUM_01.Visible = false;
            // 
            // edSYS_STRING_10
            // 
            this.edSYS_STRING_10.Location = new System.Drawing.Point(84, 686);
            this.edSYS_STRING_10.MaxLength = 255;
            this.edSYS_STRING_10.Name = "edSYS_STRING_10";
            this.edSYS_STRING_10.Size = new System.Drawing.Size(28, 24);
            this.edSYS_STRING_10.TabIndex = 89;
            this.edSYS_STRING_10.Tag = "SYS_STRING_10";
            this.edSYS_STRING_10.Visible = false;
            this.edSYS_STRING_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            // 
            // ulSYS_STRING_10
            // 
            appearance6.TextHAlignAsString = "Left";
            appearance6.TextVAlignAsString = "Bottom";
            this.ulSYS_STRING_10.Appearance = appearance6;
            this.ulSYS_STRING_10.Location = new System.Drawing.Point(84, 670);
            this.ulSYS_STRING_10.Name = "ulSYS_STRING_10";
            this.ulSYS_STRING_10.Size = new System.Drawing.Size(27, 17);
            this.ulSYS_STRING_10.TabIndex = 90;
            this.ulSYS_STRING_10.Text = "SYS_STRING_10";
            this.ulSYS_STRING_10.Visible = false;
            // 
            // edSYS_STRING_09
            // 
            this.edSYS_STRING_09.Location = new System.Drawing.Point(48, 686);
            this.edSYS_STRING_09.MaxLength = 255;
            this.edSYS_STRING_09.Name = "edSYS_STRING_09";
            this.edSYS_STRING_09.Size = new System.Drawing.Size(30, 24);
            this.edSYS_STRING_09.TabIndex = 87;
            this.edSYS_STRING_09.Tag = "SYS_STRING_09";
            this.edSYS_STRING_09.Visible = false;
            this.edSYS_STRING_09.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            // 
            // ulSYS_STRING_09
            // 
            appearance7.TextHAlignAsString = "Left";
            appearance7.TextVAlignAsString = "Bottom";
            this.ulSYS_STRING_09.Appearance = appearance7;
            this.ulSYS_STRING_09.Location = new System.Drawing.Point(48, 670);
            this.ulSYS_STRING_09.Name = "ulSYS_STRING_09";
            this.ulSYS_STRING_09.Size = new System.Drawing.Size(29, 17);
            this.ulSYS_STRING_09.TabIndex = 88;
            this.ulSYS_STRING_09.Text = "SYS_STRING_09";
            this.ulSYS_STRING_09.Visible = false;
            // 
            // edSYS_STRING_08
            // 
            this.edSYS_STRING_08.Location = new System.Drawing.Point(13, 686);
            this.edSYS_STRING_08.MaxLength = 255;
            this.edSYS_STRING_08.Name = "edSYS_STRING_08";
            this.edSYS_STRING_08.Size = new System.Drawing.Size(29, 24);
            this.edSYS_STRING_08.TabIndex = 85;
            this.edSYS_STRING_08.Tag = "SYS_STRING_08";
            this.edSYS_STRING_08.Visible = false;
            this.edSYS_STRING_08.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            // 
            // ulSYS_STRING_08
            // 
            appearance8.TextHAlignAsString = "Left";
            appearance8.TextVAlignAsString = "Bottom";
            this.ulSYS_STRING_08.Appearance = appearance8;
            this.ulSYS_STRING_08.Location = new System.Drawing.Point(13, 670);
            this.ulSYS_STRING_08.Name = "ulSYS_STRING_08";
            this.ulSYS_STRING_08.Size = new System.Drawing.Size(28, 17);
            this.ulSYS_STRING_08.TabIndex = 86;
            this.ulSYS_STRING_08.Text = "SYS_STRING_08";
            this.ulSYS_STRING_08.Visible = false;
            // 
            // edSYS_STRING_07
            // 
            this.edSYS_STRING_07.Location = new System.Drawing.Point(221, 634);
            this.edSYS_STRING_07.MaxLength = 255;
            this.edSYS_STRING_07.Name = "edSYS_STRING_07";
            this.edSYS_STRING_07.Size = new System.Drawing.Size(30, 24);
            this.edSYS_STRING_07.TabIndex = 83;
            this.edSYS_STRING_07.Tag = "SYS_STRING_07";
            this.edSYS_STRING_07.Visible = false;
            this.edSYS_STRING_07.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            // 
            // ulSYS_STRING_07
            // 
            appearance9.TextHAlignAsString = "Left";
            appearance9.TextVAlignAsString = "Bottom";
            this.ulSYS_STRING_07.Appearance = appearance9;
            this.ulSYS_STRING_07.Location = new System.Drawing.Point(221, 618);
            this.ulSYS_STRING_07.Name = "ulSYS_STRING_07";
            this.ulSYS_STRING_07.Size = new System.Drawing.Size(29, 17);
            this.ulSYS_STRING_07.TabIndex = 84;
            this.ulSYS_STRING_07.Text = "SYS_STRING_07";
            this.ulSYS_STRING_07.Visible = false;
            // 
            // edSYS_STRING_06
            // 
            this.edSYS_STRING_06.Location = new System.Drawing.Point(184, 634);
            this.edSYS_STRING_06.MaxLength = 255;
            this.edSYS_STRING_06.Name = "edSYS_STRING_06";
            this.edSYS_STRING_06.Size = new System.Drawing.Size(31, 24);
            this.edSYS_STRING_06.TabIndex = 81;
            this.edSYS_STRING_06.Tag = "SYS_STRING_06";
            this.edSYS_STRING_06.Visible = false;
            this.edSYS_STRING_06.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            // 
            // ulSYS_STRING_06
            // 
            appearance10.TextHAlignAsString = "Left";
            appearance10.TextVAlignAsString = "Bottom";
            this.ulSYS_STRING_06.Appearance = appearance10;
            this.ulSYS_STRING_06.Location = new System.Drawing.Point(184, 618);
            this.ulSYS_STRING_06.Name = "ulSYS_STRING_06";
            this.ulSYS_STRING_06.Size = new System.Drawing.Size(30, 17);
            this.ulSYS_STRING_06.TabIndex = 82;
            this.ulSYS_STRING_06.Text = "SYS_STRING_01";
            this.ulSYS_STRING_06.Visible = false;
            // 
            // edSYS_STRING_05
            // 
            this.edSYS_STRING_05.Location = new System.Drawing.Point(150, 634);
            this.edSYS_STRING_05.MaxLength = 255;
            this.edSYS_STRING_05.Name = "edSYS_STRING_05";
            this.edSYS_STRING_05.Size = new System.Drawing.Size(29, 24);
            this.edSYS_STRING_05.TabIndex = 79;
            this.edSYS_STRING_05.Tag = "SYS_STRING_05";
            this.edSYS_STRING_05.Visible = false;
            this.edSYS_STRING_05.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            // 
            // ulSYS_STRING_05
            // 
            appearance11.TextHAlignAsString = "Left";
            appearance11.TextVAlignAsString = "Bottom";
            this.ulSYS_STRING_05.Appearance = appearance11;
            this.ulSYS_STRING_05.Location = new System.Drawing.Point(150, 618);
            this.ulSYS_STRING_05.Name = "ulSYS_STRING_05";
            this.ulSYS_STRING_05.Size = new System.Drawing.Size(28, 17);
            this.ulSYS_STRING_05.TabIndex = 80;
            this.ulSYS_STRING_05.Text = "SYS_STRING_05";
            this.ulSYS_STRING_05.Visible = false;
            // 
            // edSYS_STRING_04
            // 
            this.edSYS_STRING_04.Location = new System.Drawing.Point(118, 634);
            this.edSYS_STRING_04.MaxLength = 255;
            this.edSYS_STRING_04.Name = "edSYS_STRING_04";
            this.edSYS_STRING_04.Size = new System.Drawing.Size(26, 24);
            this.edSYS_STRING_04.TabIndex = 77;
            this.edSYS_STRING_04.Tag = "SYS_STRING_04";
            this.edSYS_STRING_04.Visible = false;
            this.edSYS_STRING_04.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            // 
            // ulSYS_STRING_04
            // 
            appearance12.TextHAlignAsString = "Left";
            appearance12.TextVAlignAsString = "Bottom";
            this.ulSYS_STRING_04.Appearance = appearance12;
            this.ulSYS_STRING_04.Location = new System.Drawing.Point(118, 618);
            this.ulSYS_STRING_04.Name = "ulSYS_STRING_04";
            this.ulSYS_STRING_04.Size = new System.Drawing.Size(25, 17);
            this.ulSYS_STRING_04.TabIndex = 78;
            this.ulSYS_STRING_04.Text = "SYS_STRING_04";
            this.ulSYS_STRING_04.Visible = false;
            // 
            // edSYS_STRING_03
            // 
            this.edSYS_STRING_03.Location = new System.Drawing.Point(82, 634);
            this.edSYS_STRING_03.MaxLength = 255;
            this.edSYS_STRING_03.Name = "edSYS_STRING_03";
            this.edSYS_STRING_03.Size = new System.Drawing.Size(30, 24);
            this.edSYS_STRING_03.TabIndex = 75;
            this.edSYS_STRING_03.Tag = "SYS_STRING_03";
            this.edSYS_STRING_03.Visible = false;
            this.edSYS_STRING_03.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            // 
            // ulSYS_STRING_03
            // 
            appearance13.TextHAlignAsString = "Left";
            appearance13.TextVAlignAsString = "Bottom";
            this.ulSYS_STRING_03.Appearance = appearance13;
            this.ulSYS_STRING_03.Location = new System.Drawing.Point(82, 618);
            this.ulSYS_STRING_03.Name = "ulSYS_STRING_03";
            this.ulSYS_STRING_03.Size = new System.Drawing.Size(29, 17);
            this.ulSYS_STRING_03.TabIndex = 76;
            this.ulSYS_STRING_03.Text = "SYS_STRING_03";
            this.ulSYS_STRING_03.Visible = false;
            // 
            // edSYS_STRING_02
            // 
            this.edSYS_STRING_02.Location = new System.Drawing.Point(48, 634);
            this.edSYS_STRING_02.MaxLength = 255;
            this.edSYS_STRING_02.Name = "edSYS_STRING_02";
            this.edSYS_STRING_02.Size = new System.Drawing.Size(29, 24);
            this.edSYS_STRING_02.TabIndex = 73;
            this.edSYS_STRING_02.Tag = "SYS_STRING_02";
            this.edSYS_STRING_02.Visible = false;
            this.edSYS_STRING_02.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            // 
            // ulSYS_STRING_02
            // 
            appearance14.TextHAlignAsString = "Left";
            appearance14.TextVAlignAsString = "Bottom";
            this.ulSYS_STRING_02.Appearance = appearance14;
            this.ulSYS_STRING_02.Location = new System.Drawing.Point(48, 618);
            this.ulSYS_STRING_02.Name = "ulSYS_STRING_02";
            this.ulSYS_STRING_02.Size = new System.Drawing.Size(28, 17);
            this.ulSYS_STRING_02.TabIndex = 74;
            this.ulSYS_STRING_02.Text = "SYS_STRING_02";
            this.ulSYS_STRING_02.Visible = false;
            // 
            // edSYS_STRING_01
            // 
            this.edSYS_STRING_01.Location = new System.Drawing.Point(12, 634);
            this.edSYS_STRING_01.MaxLength = 255;
            this.edSYS_STRING_01.Name = "edSYS_STRING_01";
            this.edSYS_STRING_01.Size = new System.Drawing.Size(30, 24);
            this.edSYS_STRING_01.TabIndex = 71;
            this.edSYS_STRING_01.Tag = "SYS_STRING_01";
            this.edSYS_STRING_01.Visible = false;
            this.edSYS_STRING_01.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            // 
            // ulSYS_STRING_01
            // 
            appearance15.TextHAlignAsString = "Left";
            appearance15.TextVAlignAsString = "Bottom";
            this.ulSYS_STRING_01.Appearance = appearance15;
            this.ulSYS_STRING_01.Location = new System.Drawing.Point(12, 618);
            this.ulSYS_STRING_01.Name = "ulSYS_STRING_01";
            this.ulSYS_STRING_01.Size = new System.Drawing.Size(30, 17);
            this.ulSYS_STRING_01.TabIndex = 72;
            this.ulSYS_STRING_01.Text = "SYS_STRING_01";
            this.ulSYS_STRING_01.Visible = false;
            // 
            // ubtnKost2
            // 
            this.ubtnKost2.Location = new System.Drawing.Point(149, 236);
            this.ubtnKost2.Name = "ubtnKost2";
            this.ubtnKost2.Size = new System.Drawing.Size(22, 24);
            this.ubtnKost2.TabIndex = 41;
            this.ubtnKost2.TabStop = false;
            this.ubtnKost2.Tag = "btnKost2";
            this.ubtnKost2.Text = "...";
            this.ubtnKost2.Click += new System.EventHandler(this.ubtnKost2_Click);
            // 
            // ubtnKost1
            // 
            this.ubtnKost1.Location = new System.Drawing.Point(62, 236);
            this.ubtnKost1.Name = "ubtnKost1";
            this.ubtnKost1.Size = new System.Drawing.Size(22, 24);
            this.ubtnKost1.TabIndex = 40;
            this.ubtnKost1.TabStop = false;
            this.ubtnKost1.Tag = "btnKost1";
            this.ubtnKost1.Text = "...";
            this.ubtnKost1.Click += new System.EventHandler(this.ubtnKost1_Click);
            // 
            // butUserSave
            // 
            this.butUserSave.Location = new System.Drawing.Point(101, 589);
            this.butUserSave.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.butUserSave.Name = "butUserSave";
            this.butUserSave.Size = new System.Drawing.Size(81, 23);
            this.butUserSave.TabIndex = 37;
            this.butUserSave.Text = "Übernehmen";
            this.butUserSave.Click += new System.EventHandler(this.butUserSave_Click);
            // 
            // udg_SplitBuch
            // 
            this.udg_SplitBuch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.udg_SplitBuch.ContextMenuStrip = this.contextMenuStrip1;
            appearance24.BackColor = System.Drawing.SystemColors.Window;
            appearance24.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.udg_SplitBuch.DisplayLayout.Appearance = appearance24;
            ultraGridBand1.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.udg_SplitBuch.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.udg_SplitBuch.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.udg_SplitBuch.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance25.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance25.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance25.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance25.BorderColor = System.Drawing.SystemColors.Window;
            this.udg_SplitBuch.DisplayLayout.GroupByBox.Appearance = appearance25;
            appearance26.ForeColor = System.Drawing.SystemColors.GrayText;
            this.udg_SplitBuch.DisplayLayout.GroupByBox.BandLabelAppearance = appearance26;
            this.udg_SplitBuch.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.udg_SplitBuch.DisplayLayout.GroupByBox.Hidden = true;
            appearance27.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance27.BackColor2 = System.Drawing.SystemColors.Control;
            appearance27.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance27.ForeColor = System.Drawing.SystemColors.GrayText;
            this.udg_SplitBuch.DisplayLayout.GroupByBox.PromptAppearance = appearance27;
            this.udg_SplitBuch.DisplayLayout.MaxColScrollRegions = 1;
            this.udg_SplitBuch.DisplayLayout.MaxRowScrollRegions = 1;
            appearance28.BackColor = System.Drawing.SystemColors.Window;
            appearance28.ForeColor = System.Drawing.SystemColors.ControlText;
            this.udg_SplitBuch.DisplayLayout.Override.ActiveCellAppearance = appearance28;
            appearance29.BackColor = System.Drawing.SystemColors.Highlight;
            appearance29.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.udg_SplitBuch.DisplayLayout.Override.ActiveRowAppearance = appearance29;
            this.udg_SplitBuch.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.udg_SplitBuch.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.udg_SplitBuch.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance30.BackColor = System.Drawing.SystemColors.Window;
            this.udg_SplitBuch.DisplayLayout.Override.CardAreaAppearance = appearance30;
            appearance31.BorderColor = System.Drawing.Color.Silver;
            appearance31.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.udg_SplitBuch.DisplayLayout.Override.CellAppearance = appearance31;
            this.udg_SplitBuch.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.udg_SplitBuch.DisplayLayout.Override.CellPadding = 0;
            this.udg_SplitBuch.DisplayLayout.Override.GroupByColumnsHidden = Infragistics.Win.DefaultableBoolean.True;
            appearance32.BackColor = System.Drawing.SystemColors.Control;
            appearance32.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance32.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance32.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance32.BorderColor = System.Drawing.SystemColors.Window;
            this.udg_SplitBuch.DisplayLayout.Override.GroupByRowAppearance = appearance32;
            appearance33.TextHAlignAsString = "Left";
            this.udg_SplitBuch.DisplayLayout.Override.HeaderAppearance = appearance33;
            this.udg_SplitBuch.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.udg_SplitBuch.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance34.BackColor = System.Drawing.SystemColors.Window;
            appearance34.BorderColor = System.Drawing.Color.Silver;
            this.udg_SplitBuch.DisplayLayout.Override.RowAppearance = appearance34;
            this.udg_SplitBuch.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.udg_SplitBuch.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            appearance35.BackColor = System.Drawing.SystemColors.ControlLight;
            this.udg_SplitBuch.DisplayLayout.Override.TemplateAddRowAppearance = appearance35;
            this.udg_SplitBuch.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.udg_SplitBuch.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.udg_SplitBuch.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.udg_SplitBuch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.udg_SplitBuch.Location = new System.Drawing.Point(5, 334);
            this.udg_SplitBuch.Name = "udg_SplitBuch";
            this.udg_SplitBuch.Size = new System.Drawing.Size(280, 237);
            this.udg_SplitBuch.TabIndex = 18;
            this.udg_SplitBuch.Text = "ultraGrid1";
            this.udg_SplitBuch.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.udg_SplitBuch_InitializeLayout);
            this.udg_SplitBuch.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.udg_SplitBuch_InitializeRow);
            this.udg_SplitBuch.BeforePerformAction += new Infragistics.Win.UltraWinGrid.BeforeUltraGridPerformActionEventHandler(this.udg_SplitBuch_BeforePerformAction);
            this.udg_SplitBuch.DoubleClick += new System.EventHandler(this.udg_SplitBuch_DoubleClick);
            this.udg_SplitBuch.MouseDown += new System.Windows.Forms.MouseEventHandler(this.udg_SplitBuch_MouseDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDelete});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(119, 26);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.Size = new System.Drawing.Size(118, 22);
            this.tsmiDelete.Text = "Löschen";
            this.tsmiDelete.Click += new System.EventHandler(this.tsmiDelete_Click);
            // 
            // cmbMWST
            // 
            this.cmbMWST.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
            valueListItem1.DataValue = "0,0";
            valueListItem1.DisplayText = "0,0";
            valueListItem2.DataValue = "5,0";
            valueListItem2.DisplayText = "5,0";
            valueListItem3.DataValue = "7,0";
            valueListItem3.DisplayText = "7,0";
            valueListItem4.DataValue = "10,7";
            valueListItem4.DisplayText = "10,7";
            valueListItem5.DataValue = "16,0";
            valueListItem5.DisplayText = "16,0";
            valueListItem6.DataValue = "19,0";
            valueListItem6.DisplayText = "19,0";
            valueListItem7.DataValue = "30,0";
            valueListItem7.DisplayText = "30,0";
            this.cmbMWST.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5,
            valueListItem6,
            valueListItem7});
            this.cmbMWST.Location = new System.Drawing.Point(201, 24);
            this.cmbMWST.Name = "cmbMWST";
            this.cmbMWST.NullText = "0,00";
            this.cmbMWST.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbMWST.Size = new System.Drawing.Size(80, 24);
            this.cmbMWST.TabIndex = 33;
            this.cmbMWST.Tag = "MWST";
            this.cmbMWST.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbMWST_KeyDown);
            // 
            // ultraLabel18
            // 
            appearance36.TextHAlignAsString = "Left";
            appearance36.TextVAlignAsString = "Bottom";
            this.ultraLabel18.Appearance = appearance36;
            this.ultraLabel18.AutoSize = true;
            this.ultraLabel18.Location = new System.Drawing.Point(201, 7);
            this.ultraLabel18.Name = "ultraLabel18";
            this.ultraLabel18.Size = new System.Drawing.Size(60, 17);
            this.ultraLabel18.TabIndex = 32;
            this.ultraLabel18.Text = "Mw. Steuer";
            // 
            // calFaelligkeit
            // 
            this.calFaelligkeit.AutoSize = false;
            dateButton6.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Cancel;
            this.calFaelligkeit.DateButtons.Add(dateButton6);
            this.calFaelligkeit.Format = "dd.MM.yy";
            this.calFaelligkeit.Location = new System.Drawing.Point(133, 302);
            this.calFaelligkeit.Name = "calFaelligkeit";
            this.calFaelligkeit.NonAutoSizeHeight = 21;
            this.calFaelligkeit.Size = new System.Drawing.Size(73, 24);
            this.calFaelligkeit.TabIndex = 13;
            this.calFaelligkeit.Tag = "Fälligkeit";
            this.calFaelligkeit.Value = "";
            this.calFaelligkeit.Visible = false;
            // 
            // calDatum
            // 
            this.calDatum.AutoSize = false;
            dateButton7.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Cancel;
            this.calDatum.DateButtons.Add(dateButton7);
            this.calDatum.Enabled = false;
            this.calDatum.Format = "dd.MM.yy";
            this.calDatum.Location = new System.Drawing.Point(115, 126);
            this.calDatum.Name = "calDatum";
            this.calDatum.NonAutoSizeHeight = 21;
            this.calDatum.Size = new System.Drawing.Size(73, 24);
            this.calDatum.TabIndex = 5;
            this.calDatum.Tag = "Datum";
            this.calDatum.Value = "";
            this.calDatum.Validating += new System.ComponentModel.CancelEventHandler(this.calDatum_Validating);
            // 
            // btnKonto
            // 
            this.btnKonto.Enabled = false;
            this.btnKonto.Location = new System.Drawing.Point(258, 126);
            this.btnKonto.Name = "btnKonto";
            this.btnKonto.Size = new System.Drawing.Size(23, 24);
            this.btnKonto.TabIndex = 35;
            this.btnKonto.TabStop = false;
            this.btnKonto.Tag = "btnKonto";
            this.btnKonto.Text = "...";
            // 
            // butGKonto
            // 
            this.butGKonto.Location = new System.Drawing.Point(258, 70);
            this.butGKonto.Name = "butGKonto";
            this.butGKonto.Size = new System.Drawing.Size(23, 24);
            this.butGKonto.TabIndex = 34;
            this.butGKonto.TabStop = false;
            this.butGKonto.Tag = "butGKonto";
            this.butGKonto.Text = "...";
            this.butGKonto.Click += new System.EventHandler(this.butGKonto_Click);
            // 
            // edUStID
            // 
            this.edUStID.Enabled = false;
            this.edUStID.Location = new System.Drawing.Point(177, 184);
            this.edUStID.Name = "edUStID";
            this.edUStID.Size = new System.Drawing.Size(104, 24);
            this.edUStID.TabIndex = 8;
            this.edUStID.Tag = "U.St.Id";
            // 
            // edKonto
            // 
            this.edKonto.Enabled = false;
            this.edKonto.Location = new System.Drawing.Point(194, 126);
            this.edKonto.Name = "edKonto";
            this.edKonto.Size = new System.Drawing.Size(63, 24);
            this.edKonto.TabIndex = 6;
            this.edKonto.Tag = "Konto";
            // 
            // edGKonto
            // 
            this.edGKonto.Location = new System.Drawing.Point(191, 70);
            this.edGKonto.Name = "edGKonto";
            this.edGKonto.Size = new System.Drawing.Size(66, 24);
            this.edGKonto.TabIndex = 3;
            this.edGKonto.Tag = "Gegenkonto";
            this.edGKonto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edGKonto_KeyDown);
            this.edGKonto.Leave += new System.EventHandler(this.edGKonto_Leave);
            // 
            // edKostMenge
            // 
            this.edKostMenge.Location = new System.Drawing.Point(177, 236);
            this.edKostMenge.Name = "edKostMenge";
            this.edKostMenge.Size = new System.Drawing.Size(104, 24);
            this.edKostMenge.TabIndex = 11;
            this.edKostMenge.Tag = "Kost Wert";
            this.edKostMenge.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edKostMenge_KeyDown);
            // 
            // edKost2
            // 
            this.edKost2.Location = new System.Drawing.Point(90, 236);
            this.edKost2.Name = "edKost2";
            this.edKost2.Size = new System.Drawing.Size(58, 24);
            this.edKost2.TabIndex = 10;
            this.edKost2.Tag = "Kost 2";
            this.edKost2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edKost2_KeyDown);
            this.edKost2.Leave += new System.EventHandler(this.edKost2_Leave);
            // 
            // edKost1
            // 
            this.edKost1.Location = new System.Drawing.Point(4, 236);
            this.edKost1.Name = "edKost1";
            this.edKost1.Size = new System.Drawing.Size(57, 24);
            this.edKost1.TabIndex = 9;
            this.edKost1.Tag = "Kost 1";
            this.edKost1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edKost1_KeyDown);
            this.edKost1.Leave += new System.EventHandler(this.edKost1_Leave);
            // 
            // edText
            // 
            this.edText.Location = new System.Drawing.Point(4, 184);
            this.edText.Name = "edText";
            this.edText.Size = new System.Drawing.Size(167, 24);
            this.edText.TabIndex = 7;
            this.edText.Tag = "Text";
            this.edText.ValueChanged += new System.EventHandler(this.edText_ValueChanged);
            this.edText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            // 
            // edBeleg2
            // 
            this.edBeleg2.Location = new System.Drawing.Point(4, 302);
            this.edBeleg2.Name = "edBeleg2";
            this.edBeleg2.Size = new System.Drawing.Size(123, 24);
            this.edBeleg2.TabIndex = 12;
            this.edBeleg2.Tag = "Belegfeld 2";
            this.edBeleg2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edBeleg2_KeyDown);
            // 
            // edBeleg1
            // 
            this.edBeleg1.Enabled = false;
            this.edBeleg1.Location = new System.Drawing.Point(4, 126);
            this.edBeleg1.Name = "edBeleg1";
            this.edBeleg1.Size = new System.Drawing.Size(105, 24);
            this.edBeleg1.TabIndex = 4;
            this.edBeleg1.Tag = "Belegfeld 1";
            // 
            // edBU
            // 
            this.edBU.Location = new System.Drawing.Point(150, 70);
            this.edBU.Name = "edBU";
            this.edBU.Size = new System.Drawing.Size(35, 24);
            this.edBU.TabIndex = 2;
            this.edBU.Tag = "BU";
            this.edBU.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edBU_KeyDown);
            this.edBU.Leave += new System.EventHandler(this.edBU_Leave);
            // 
            // edSH
            // 
            this.edSH.Location = new System.Drawing.Point(118, 70);
            this.edSH.Name = "edSH";
            this.edSH.NullText = "S";
            this.edSH.Size = new System.Drawing.Size(25, 24);
            this.edSH.TabIndex = 1;
            this.edSH.Tag = "SH";
            this.edSH.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edSH_KeyDown);
            // 
            // ultraLabel10
            // 
            appearance37.TextHAlignAsString = "Left";
            appearance37.TextVAlignAsString = "Bottom";
            this.ultraLabel10.Appearance = appearance37;
            this.ultraLabel10.AutoSize = true;
            this.ultraLabel10.Enabled = false;
            this.ultraLabel10.Location = new System.Drawing.Point(177, 168);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(37, 17);
            this.ultraLabel10.TabIndex = 24;
            this.ultraLabel10.Text = "USt-ID";
            // 
            // cmbWKZ
            // 
            this.cmbWKZ.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.cmbWKZ.Location = new System.Drawing.Point(4, 26);
            this.cmbWKZ.Name = "cmbWKZ";
            this.cmbWKZ.NullText = "EUR";
            this.cmbWKZ.Size = new System.Drawing.Size(78, 24);
            this.cmbWKZ.TabIndex = 31;
            this.cmbWKZ.Tag = "Währung";
            this.cmbWKZ.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbWKZ_KeyDown);
            // 
            // ultraLabel8
            // 
            appearance38.TextHAlignAsString = "Left";
            appearance38.TextVAlignAsString = "Bottom";
            this.ultraLabel8.Appearance = appearance38;
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(194, 110);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(34, 17);
            this.ultraLabel8.TabIndex = 22;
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
            this.edUmsatz.Location = new System.Drawing.Point(3, 70);
            this.edUmsatz.Name = "edUmsatz";
            this.edUmsatz.Size = new System.Drawing.Size(108, 24);
            this.edUmsatz.TabIndex = 0;
            this.edUmsatz.Tag = "Umsatz";
            this.edUmsatz.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edUmsatz_KeyDown);
            // 
            // ultraLabel14
            // 
            appearance39.TextHAlignAsString = "Left";
            appearance39.TextVAlignAsString = "Bottom";
            this.ultraLabel14.Appearance = appearance39;
            this.ultraLabel14.AutoSize = true;
            this.ultraLabel14.Location = new System.Drawing.Point(177, 220);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(61, 17);
            this.ultraLabel14.TabIndex = 27;
            this.ultraLabel14.Text = "Kostmenge";
            this.ultraLabel14.Click += new System.EventHandler(this.ultraLabel14_Click);
            // 
            // ulKonto
            // 
            appearance40.TextHAlignAsString = "Right";
            appearance40.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance40.TextVAlignAsString = "Bottom";
            this.ulKonto.Appearance = appearance40;
            this.ulKonto.Location = new System.Drawing.Point(7, 150);
            this.ulKonto.Name = "ulKonto";
            this.ulKonto.Size = new System.Drawing.Size(248, 14);
            this.ulKonto.TabIndex = 0;
            this.ulKonto.Text = "Konto";
            this.ulKonto.UseMnemonic = false;
            this.ulKonto.WrapText = false;
            // 
            // ultraLabel15
            // 
            appearance41.TextHAlignAsString = "Left";
            appearance41.TextVAlignAsString = "Bottom";
            this.ultraLabel15.Appearance = appearance41;
            this.ultraLabel15.AutoSize = true;
            this.ultraLabel15.Location = new System.Drawing.Point(90, 220);
            this.ultraLabel15.Name = "ultraLabel15";
            this.ultraLabel15.Size = new System.Drawing.Size(35, 17);
            this.ultraLabel15.TabIndex = 26;
            this.ultraLabel15.Text = "Kost 2";
            // 
            // ulGKontoName
            // 
            appearance42.TextHAlignAsString = "Right";
            appearance42.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance42.TextVAlignAsString = "Bottom";
            this.ulGKontoName.Appearance = appearance42;
            this.ulGKontoName.Location = new System.Drawing.Point(118, 94);
            this.ulGKontoName.Name = "ulGKontoName";
            this.ulGKontoName.Size = new System.Drawing.Size(137, 14);
            this.ulGKontoName.TabIndex = 19;
            this.ulGKontoName.Text = "Gegenkonto";
            this.ulGKontoName.UseMnemonic = false;
            this.ulGKontoName.WrapText = false;
            // 
            // ultraLabel13
            // 
            appearance43.TextHAlignAsString = "Left";
            appearance43.TextVAlignAsString = "Bottom";
            this.ultraLabel13.Appearance = appearance43;
            this.ultraLabel13.AutoSize = true;
            this.ultraLabel13.Location = new System.Drawing.Point(4, 220);
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Size = new System.Drawing.Size(35, 17);
            this.ultraLabel13.TabIndex = 25;
            this.ultraLabel13.Text = "Kost 1";
            // 
            // ultraLabel4
            // 
            appearance44.TextHAlignAsString = "Left";
            appearance44.TextVAlignAsString = "Bottom";
            this.ultraLabel4.Appearance = appearance44;
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(191, 54);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(66, 17);
            this.ultraLabel4.TabIndex = 18;
            this.ultraLabel4.Tag = "";
            this.ultraLabel4.Text = "Gegenkonto";
            // 
            // ultraLabel9
            // 
            appearance45.TextHAlignAsString = "Left";
            appearance45.TextVAlignAsString = "Bottom";
            this.ultraLabel9.Appearance = appearance45;
            this.ultraLabel9.AutoSize = true;
            this.ultraLabel9.Location = new System.Drawing.Point(4, 168);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(25, 17);
            this.ultraLabel9.TabIndex = 23;
            this.ultraLabel9.Text = "Text";
            // 
            // ultraLabel16
            // 
            appearance46.TextHAlignAsString = "Left";
            appearance46.TextVAlignAsString = "Bottom";
            this.ultraLabel16.Appearance = appearance46;
            this.ultraLabel16.AutoSize = true;
            this.ultraLabel16.Location = new System.Drawing.Point(4, 286);
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Size = new System.Drawing.Size(60, 17);
            this.ultraLabel16.TabIndex = 28;
            this.ultraLabel16.Text = "Belegfeld 2";
            // 
            // ultraLabel17
            // 
            appearance47.TextHAlignAsString = "Left";
            appearance47.TextVAlignAsString = "Bottom";
            this.ultraLabel17.Appearance = appearance47;
            this.ultraLabel17.AutoSize = true;
            this.ultraLabel17.Location = new System.Drawing.Point(133, 286);
            this.ultraLabel17.Name = "ultraLabel17";
            this.ultraLabel17.Size = new System.Drawing.Size(49, 17);
            this.ultraLabel17.TabIndex = 29;
            this.ultraLabel17.Text = "Fälligkeit";
            this.ultraLabel17.Visible = false;
            // 
            // ulKost2
            // 
            appearance48.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance48.TextVAlignAsString = "Bottom";
            this.ulKost2.Appearance = appearance48;
            this.ulKost2.Location = new System.Drawing.Point(90, 260);
            this.ulKost2.Name = "ulKost2";
            this.ulKost2.Size = new System.Drawing.Size(83, 14);
            this.ulKost2.TabIndex = 39;
            this.ulKost2.Text = "Kost 2";
            this.ulKost2.UseMnemonic = false;
            // 
            // ulKost1
            // 
            appearance49.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance49.TextVAlignAsString = "Bottom";
            this.ulKost1.Appearance = appearance49;
            this.ulKost1.Location = new System.Drawing.Point(4, 260);
            this.ulKost1.Name = "ulKost1";
            this.ulKost1.Size = new System.Drawing.Size(79, 14);
            this.ulKost1.TabIndex = 38;
            this.ulKost1.Text = "Kost 1";
            this.ulKost1.UseMnemonic = false;
            // 
            // ultraLabel7
            // 
            appearance50.TextHAlignAsString = "Left";
            appearance50.TextVAlignAsString = "Bottom";
            this.ultraLabel7.Appearance = appearance50;
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.Location = new System.Drawing.Point(115, 110);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(38, 17);
            this.ultraLabel7.TabIndex = 21;
            this.ultraLabel7.Text = "Datum";
            // 
            // ultraLabel11
            // 
            appearance51.TextHAlignAsString = "Left";
            appearance51.TextVAlignAsString = "Bottom";
            this.ultraLabel11.Appearance = appearance51;
            this.ultraLabel11.AutoSize = true;
            this.ultraLabel11.Location = new System.Drawing.Point(4, 110);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(60, 17);
            this.ultraLabel11.TabIndex = 20;
            this.ultraLabel11.Text = "Belegfeld 1";
            // 
            // ultraLabel5
            // 
            appearance52.TextHAlignAsString = "Left";
            appearance52.TextVAlignAsString = "Bottom";
            this.ultraLabel5.Appearance = appearance52;
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(117, 54);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(23, 17);
            this.ultraLabel5.TabIndex = 16;
            this.ultraLabel5.Text = "S/H";
            // 
            // ultraLabel3
            // 
            appearance53.TextHAlignAsString = "Left";
            appearance53.TextVAlignAsString = "Bottom";
            this.ultraLabel3.Appearance = appearance53;
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(150, 54);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(16, 17);
            this.ultraLabel3.TabIndex = 17;
            this.ultraLabel3.Text = "SL";
            // 
            // ultraLabel2
            // 
            appearance54.TextHAlignAsString = "Left";
            appearance54.TextVAlignAsString = "Bottom";
            this.ultraLabel2.Appearance = appearance54;
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(3, 54);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(41, 17);
            this.ultraLabel2.TabIndex = 15;
            this.ultraLabel2.Text = "Umsatz";
            // 
            // ultraLabel1
            // 
            appearance55.TextHAlignAsString = "Left";
            appearance55.TextVAlignAsString = "Bottom";
            this.ultraLabel1.Appearance = appearance55;
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(4, 9);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(28, 17);
            this.ultraLabel1.TabIndex = 30;
            this.ultraLabel1.Text = "WKZ";
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // ulGesamt
            // 
            appearance56.TextHAlignAsString = "Left";
            appearance56.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance56.TextVAlignAsString = "Bottom";
            this.ulGesamt.Appearance = appearance56;
            this.ulGesamt.Location = new System.Drawing.Point(3, 94);
            this.ulGesamt.Name = "ulGesamt";
            this.ulGesamt.Size = new System.Drawing.Size(109, 14);
            this.ulGesamt.TabIndex = 101;
            this.ulGesamt.UseMnemonic = false;
            this.ulGesamt.WrapText = false;
            // 
            // UDErfassungBasicSplit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.Controls.Add(this.ulGesamt);
            this.Controls.Add(this.calSYS_DATUM_05);
            this.Controls.Add(this.ulSYS_DATUM_05);
            this.Controls.Add(this.calSYS_DATUM_04);
            this.Controls.Add(this.ulSYS_DATUM_04);
            this.Controls.Add(this.calSYS_DATUM_03);
            this.Controls.Add(this.ulSYS_DATUM_03);
            this.Controls.Add(this.calSYS_DATUM_02);
            this.Controls.Add(this.ulSYS_DATUM_02);
            this.Controls.Add(this.calSYS_DATUM_01);
            this.Controls.Add(this.ulSYS_DATUM_01);
            this.Controls.Add(this.edSYS_STRING_10);
            this.Controls.Add(this.ulSYS_STRING_10);
            this.Controls.Add(this.edSYS_STRING_09);
            this.Controls.Add(this.ulSYS_STRING_09);
            this.Controls.Add(this.edSYS_STRING_08);
            this.Controls.Add(this.ulSYS_STRING_08);
            this.Controls.Add(this.edSYS_STRING_07);
            this.Controls.Add(this.ulSYS_STRING_07);
            this.Controls.Add(this.edSYS_STRING_06);
            this.Controls.Add(this.ulSYS_STRING_06);
            this.Controls.Add(this.edSYS_STRING_05);
            this.Controls.Add(this.ulSYS_STRING_05);
            this.Controls.Add(this.edSYS_STRING_04);
            this.Controls.Add(this.ulSYS_STRING_04);
            this.Controls.Add(this.edSYS_STRING_03);
            this.Controls.Add(this.ulSYS_STRING_03);
            this.Controls.Add(this.edSYS_STRING_02);
            this.Controls.Add(this.ulSYS_STRING_02);
            this.Controls.Add(this.edSYS_STRING_01);
            this.Controls.Add(this.ulSYS_STRING_01);
            this.Controls.Add(this.ubtnKost2);
            this.Controls.Add(this.ubtnKost1);
            this.Controls.Add(this.butUserSave);
            this.Controls.Add(this.udg_SplitBuch);
            this.Controls.Add(this.cmbMWST);
            this.Controls.Add(this.ultraLabel18);
            this.Controls.Add(this.calFaelligkeit);
            this.Controls.Add(this.calDatum);
            this.Controls.Add(this.btnKonto);
            this.Controls.Add(this.butGKonto);
            this.Controls.Add(this.edUStID);
            this.Controls.Add(this.edKonto);
            this.Controls.Add(this.edGKonto);
            this.Controls.Add(this.edKostMenge);
            this.Controls.Add(this.edKost2);
            this.Controls.Add(this.edKost1);
            this.Controls.Add(this.edText);
            this.Controls.Add(this.edBeleg2);
            this.Controls.Add(this.edBeleg1);
            this.Controls.Add(this.edBU);
            this.Controls.Add(this.edSH);
            this.Controls.Add(this.ultraLabel10);
            this.Controls.Add(this.cmbWKZ);
            this.Controls.Add(this.ultraLabel8);
            this.Controls.Add(this.edUmsatz);
            this.Controls.Add(this.ultraLabel14);
            this.Controls.Add(this.ulKonto);
            this.Controls.Add(this.ultraLabel15);
            this.Controls.Add(this.ulGKontoName);
            this.Controls.Add(this.ultraLabel13);
            this.Controls.Add(this.ultraLabel4);
            this.Controls.Add(this.ultraLabel9);
            this.Controls.Add(this.ultraLabel16);
            this.Controls.Add(this.ultraLabel17);
            this.Controls.Add(this.ulKost2);
            this.Controls.Add(this.ulKost1);
            this.Controls.Add(this.ultraLabel7);
            this.Controls.Add(this.ultraLabel11);
            this.Controls.Add(this.ultraLabel5);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "UDErfassungBasicSplit";
            this.Size = new System.Drawing.Size(288, 770);
            this.ActivationStateChanged += new System.EventHandler<Dralalio.Common.ActivationStateChangedEventArgs>(this.UDErfassungBasicSplit_ActivationStateChanged);
            this.Load += new System.EventHandler(this.UDErfassungBasicSplit_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.UDErfassungBasicSplit_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.dSBewegungsDaten1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSYS_DATUM_05)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSYS_DATUM_04)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSYS_DATUM_03)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSYS_DATUM_02)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSYS_DATUM_01)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_09)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_08)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_07)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_06)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_05)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_04)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_03)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_02)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_01)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udg_SplitBuch)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbMWST)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calFaelligkeit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calDatum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUStID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKonto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edGKonto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKostMenge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKost2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKost1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBeleg2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBeleg1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBU)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbWKZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUmsatz)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
