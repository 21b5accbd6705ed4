namespace Dralalio.Bririvan.UDInputMaskCtrl {
    using Infragistics.Win;
    
    
    public partial class UDAdataMainMask {
        
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("KTR", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Bezeichnung");
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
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
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("RA", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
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
            Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("SA", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
            Infragistics.Win.Appearance appearance82 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance83 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance85 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance86 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance87 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance88 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance89 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance90 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance91 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance92 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance93 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BKZ", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
            Infragistics.Win.Appearance appearance100 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance101 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance102 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance103 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance104 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance105 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance106 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance107 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance108 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance109 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance110 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton2 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance117 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand5 = new Infragistics.Win.UltraWinGrid.UltraGridBand("MW", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Bezeichnung");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Percent");
            Infragistics.Win.Appearance appearance119 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance120 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance121 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance122 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance123 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance124 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance125 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance126 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance127 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance128 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance129 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance130 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand6 = new Infragistics.Win.UltraWinGrid.UltraGridBand("MW", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Bezeichnung");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Percent");
            Infragistics.Win.Appearance appearance136 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance137 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance138 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance139 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance140 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance141 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance142 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance143 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance144 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance145 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance146 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance147 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand7 = new Infragistics.Win.UltraWinGrid.UltraGridBand("KST", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Bezeichnung");
            Infragistics.Win.Appearance appearance160 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance161 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance162 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance163 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance164 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance165 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance166 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance167 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance168 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance169 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance170 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance171 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand8 = new Infragistics.Win.UltraWinGrid.UltraGridBand("WKZ", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Kuerzel");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Bezeichnung");
            Infragistics.Win.Appearance appearance179 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance180 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance181 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance182 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance183 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance184 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance185 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance186 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance187 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance188 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance189 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand9 = new Infragistics.Win.UltraWinGrid.UltraGridBand("ZKZ", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nr");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
            Infragistics.Win.Appearance appearance198 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance206 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance207 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance208 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton3 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton4 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton calculatorButton1 = new Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton(15);
            Infragistics.Win.Appearance appearance132 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance133 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance81 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance94 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance95 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance96 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance97 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance98 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance99 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance112 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance113 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance114 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance115 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance116 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance175 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance191 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance192 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance209 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance210 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance211 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance212 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance213 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance214 = new Infragistics.Win.Appearance();
            this.dsAdataErfassung1 = new Dralalio.DB.DSAdataErfassung();
            this.ubtnBUTextEdit = new Infragistics.Win.Misc.UltraButton();
            this.edBelegfeld1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmblKTR = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.cmblRA = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.cmblSA = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.cmblBKZ = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.edKonto = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnKonto = new Infragistics.Win.Misc.UltraButton();
            this.calBelegdatum = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.calDatum = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.edBeleg2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmblMW1 = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.edMwStBetrag1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmblMW2 = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.edMwStBetrag2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edNetto = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edGKonto = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.butGKonto = new Infragistics.Win.Misc.UltraButton();
            this.cmblKST = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.btnKST = new Infragistics.Win.Misc.UltraButton();
            this.btnKTR = new Infragistics.Win.Misc.UltraButton();
            this.edText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmblWKZ = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.cmblZKZ = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.edN_T = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.calFaelligkeit = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.edSK_Percent = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edSK_Abzug = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edSK_T = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.calSK_Frist = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.edAuftragsnummer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmbBLZ = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbBankkonto = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.edVerwendungszweck = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.butUserSave = new Infragistics.Win.Misc.UltraButton();
            this.edUmsatz = new Dralalio.UACommonUD.Felder.Controls.CCalcEditor();
            this.ulBelegfeld1 = new Infragistics.Win.Misc.UltraLabel();
            this.ulGKontoBeschr = new Infragistics.Win.Misc.UltraLabel();
            this.ulKontoBeschr = new Infragistics.Win.Misc.UltraLabel();
            this.ulSA = new Infragistics.Win.Misc.UltraLabel();
            this.ulBKZ = new Infragistics.Win.Misc.UltraLabel();
            this.ulKonto = new Infragistics.Win.Misc.UltraLabel();
            this.ulBrutto = new Infragistics.Win.Misc.UltraLabel();
            this.ulBelegdatum = new Infragistics.Win.Misc.UltraLabel();
            this.ulEngDatum = new Infragistics.Win.Misc.UltraLabel();
            this.ulBelegfeld_2 = new Infragistics.Win.Misc.UltraLabel();
            this.ulMw1 = new Infragistics.Win.Misc.UltraLabel();
            this.ulMwStBetrag1 = new Infragistics.Win.Misc.UltraLabel();
            this.ulMw2 = new Infragistics.Win.Misc.UltraLabel();
            this.ulMwStBetrag2 = new Infragistics.Win.Misc.UltraLabel();
            this.ulNetto = new Infragistics.Win.Misc.UltraLabel();
            this.ulGegenkonto = new Infragistics.Win.Misc.UltraLabel();
            this.ulKST = new Infragistics.Win.Misc.UltraLabel();
            this.ulKTR = new Infragistics.Win.Misc.UltraLabel();
            this.ulBuchungstext = new Infragistics.Win.Misc.UltraLabel();
            this.ulWKZ = new Infragistics.Win.Misc.UltraLabel();
            this.ulZKZ = new Infragistics.Win.Misc.UltraLabel();
            this.ulN_T = new Infragistics.Win.Misc.UltraLabel();
            this.ulFaeligkeit = new Infragistics.Win.Misc.UltraLabel();
            this.ulSK_Percent = new Infragistics.Win.Misc.UltraLabel();
            this.ulSK_Abzug = new Infragistics.Win.Misc.UltraLabel();
            this.ulSK_T = new Infragistics.Win.Misc.UltraLabel();
            this.ulSK_Frist = new Infragistics.Win.Misc.UltraLabel();
            this.ulRA = new Infragistics.Win.Misc.UltraLabel();
            this.ulAuftragsnummer = new Infragistics.Win.Misc.UltraLabel();
            this.ulBLZ = new Infragistics.Win.Misc.UltraLabel();
            this.ulBankkonto = new Infragistics.Win.Misc.UltraLabel();
            this.ulVerwendungszweck = new Infragistics.Win.Misc.UltraLabel();
            this.uToolTipMngrAdata = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.ulBIC = new Infragistics.Win.Misc.UltraLabel();
            this.ulIBAN = new Infragistics.Win.Misc.UltraLabel();
            this.cmbBIC = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbIBAN = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            ((System.ComponentModel.ISupportInitialize)(this.dsAdataErfassung1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBelegfeld1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblKTR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblRA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblSA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblBKZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKonto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calBelegdatum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calDatum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBeleg2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblMW1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMwStBetrag1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblMW2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMwStBetrag2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNetto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edGKonto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblKST)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblWKZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblZKZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edN_T)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calFaelligkeit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSK_Percent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSK_Abzug)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSK_T)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSK_Frist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAuftragsnummer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBLZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBankkonto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edVerwendungszweck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUmsatz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBIC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIBAN)).BeginInit();
            this.SuspendLayout();
            // 
            // dsAdataErfassung1
            // 
            this.dsAdataErfassung1.DataSetName = "DSAdataErfassung";
            this.dsAdataErfassung1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // ubtnBUTextEdit
            // 
            this.ubtnBUTextEdit.Location = new System.Drawing.Point(253, 328);
            this.ubtnBUTextEdit.Name = "ubtnBUTextEdit";
            this.ubtnBUTextEdit.Size = new System.Drawing.Size(22, 24);
            this.ubtnBUTextEdit.TabIndex = 67;
            this.ubtnBUTextEdit.Tag = "";
            this.ubtnBUTextEdit.Text = "...";
            this.ubtnBUTextEdit.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.ubtnBUTextEdit.Click += new System.EventHandler(this.ubtnBUTextEdit_Click);
            // 
            // edBelegfeld1
            // 
            this.edBelegfeld1.Location = new System.Drawing.Point(13, 604);
            this.edBelegfeld1.Name = "edBelegfeld1";
            this.edBelegfeld1.Size = new System.Drawing.Size(262, 24);
            this.edBelegfeld1.TabIndex = 65;
            this.edBelegfeld1.Tag = "Belegfeld1";
            this.edBelegfeld1.Enter += new System.EventHandler(this.edBelegfeld1_Enter);
            this.edBelegfeld1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edBelegfeld1_KeyDown);
            // 
            // cmblKTR
            // 
            this.cmblKTR.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            this.cmblKTR.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            this.cmblKTR.AutoSize = false;
            this.cmblKTR.DataMember = "KTR";
            this.cmblKTR.DataSource = this.dsAdataErfassung1;
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmblKTR.DisplayLayout.Appearance = appearance2;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.cmblKTR.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cmblKTR.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmblKTR.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance49.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance49.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance49.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance49.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblKTR.DisplayLayout.GroupByBox.Appearance = appearance49;
            appearance30.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblKTR.DisplayLayout.GroupByBox.BandLabelAppearance = appearance30;
            this.cmblKTR.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance31.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance31.BackColor2 = System.Drawing.SystemColors.Control;
            appearance31.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance31.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblKTR.DisplayLayout.GroupByBox.PromptAppearance = appearance31;
            this.cmblKTR.DisplayLayout.MaxColScrollRegions = 1;
            this.cmblKTR.DisplayLayout.MaxRowScrollRegions = 1;
            appearance32.BackColor = System.Drawing.SystemColors.Window;
            appearance32.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmblKTR.DisplayLayout.Override.ActiveCellAppearance = appearance32;
            appearance33.BackColor = System.Drawing.SystemColors.Highlight;
            appearance33.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmblKTR.DisplayLayout.Override.ActiveRowAppearance = appearance33;
            this.cmblKTR.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmblKTR.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance34.BackColor = System.Drawing.SystemColors.Window;
            this.cmblKTR.DisplayLayout.Override.CardAreaAppearance = appearance34;
            appearance35.BorderColor = System.Drawing.Color.Silver;
            appearance35.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmblKTR.DisplayLayout.Override.CellAppearance = appearance35;
            this.cmblKTR.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.cmblKTR.DisplayLayout.Override.CellPadding = 0;
            appearance36.BackColor = System.Drawing.SystemColors.Control;
            appearance36.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance36.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance36.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance36.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblKTR.DisplayLayout.Override.GroupByRowAppearance = appearance36;
            appearance37.TextHAlignAsString = "Left";
            this.cmblKTR.DisplayLayout.Override.HeaderAppearance = appearance37;
            this.cmblKTR.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.cmblKTR.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance38.BackColor = System.Drawing.SystemColors.Window;
            appearance38.BorderColor = System.Drawing.Color.Silver;
            this.cmblKTR.DisplayLayout.Override.RowAppearance = appearance38;
            this.cmblKTR.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance39.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmblKTR.DisplayLayout.Override.TemplateAddRowAppearance = appearance39;
            this.cmblKTR.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmblKTR.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmblKTR.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmblKTR.Location = new System.Drawing.Point(13, 282);
            this.cmblKTR.Name = "cmblKTR";
            this.cmblKTR.Size = new System.Drawing.Size(239, 24);
            this.cmblKTR.TabIndex = 34;
            this.cmblKTR.Tag = "KTR";
            this.cmblKTR.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraCombo1_KeyDown);
            this.cmblKTR.Leave += new System.EventHandler(this.cmblKTR_Leave);
            // 
            // cmblRA
            // 
            this.cmblRA.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            this.cmblRA.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            this.cmblRA.AutoSize = false;
            this.cmblRA.DataMember = "RA";
            this.cmblRA.DataSource = this.dsAdataErfassung1;
            appearance40.BackColor = System.Drawing.SystemColors.Window;
            appearance40.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmblRA.DisplayLayout.Appearance = appearance40;
            ultraGridColumn3.Header.VisiblePosition = 0;
            ultraGridColumn4.Header.VisiblePosition = 1;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn3,
            ultraGridColumn4});
            this.cmblRA.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.cmblRA.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmblRA.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance57.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance57.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance57.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance57.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblRA.DisplayLayout.GroupByBox.Appearance = appearance57;
            appearance58.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblRA.DisplayLayout.GroupByBox.BandLabelAppearance = appearance58;
            this.cmblRA.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance59.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance59.BackColor2 = System.Drawing.SystemColors.Control;
            appearance59.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance59.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblRA.DisplayLayout.GroupByBox.PromptAppearance = appearance59;
            this.cmblRA.DisplayLayout.MaxColScrollRegions = 1;
            this.cmblRA.DisplayLayout.MaxRowScrollRegions = 1;
            appearance60.BackColor = System.Drawing.SystemColors.Window;
            appearance60.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmblRA.DisplayLayout.Override.ActiveCellAppearance = appearance60;
            appearance61.BackColor = System.Drawing.SystemColors.Highlight;
            appearance61.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmblRA.DisplayLayout.Override.ActiveRowAppearance = appearance61;
            this.cmblRA.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmblRA.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance62.BackColor = System.Drawing.SystemColors.Window;
            this.cmblRA.DisplayLayout.Override.CardAreaAppearance = appearance62;
            appearance63.BorderColor = System.Drawing.Color.Silver;
            appearance63.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmblRA.DisplayLayout.Override.CellAppearance = appearance63;
            this.cmblRA.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.cmblRA.DisplayLayout.Override.CellPadding = 0;
            appearance64.BackColor = System.Drawing.SystemColors.Control;
            appearance64.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance64.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance64.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance64.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblRA.DisplayLayout.Override.GroupByRowAppearance = appearance64;
            appearance65.TextHAlignAsString = "Left";
            this.cmblRA.DisplayLayout.Override.HeaderAppearance = appearance65;
            this.cmblRA.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.cmblRA.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance66.BackColor = System.Drawing.SystemColors.Window;
            appearance66.BorderColor = System.Drawing.Color.Silver;
            this.cmblRA.DisplayLayout.Override.RowAppearance = appearance66;
            this.cmblRA.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance67.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmblRA.DisplayLayout.Override.TemplateAddRowAppearance = appearance67;
            this.cmblRA.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmblRA.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmblRA.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmblRA.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmblRA.LimitToList = true;
            this.cmblRA.Location = new System.Drawing.Point(13, 466);
            this.cmblRA.Name = "cmblRA";
            this.cmblRA.Size = new System.Drawing.Size(35, 24);
            this.cmblRA.TabIndex = 55;
            this.cmblRA.Tag = "RA";
            this.cmblRA.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraCombo1_KeyDown);
            // 
            // cmblSA
            // 
            this.cmblSA.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            this.cmblSA.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            this.cmblSA.AutoSize = false;
            this.cmblSA.DataMember = "SA";
            this.cmblSA.DataSource = this.dsAdataErfassung1;
            appearance68.BackColor = System.Drawing.SystemColors.Window;
            appearance68.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmblSA.DisplayLayout.Appearance = appearance68;
            ultraGridColumn5.Header.VisiblePosition = 0;
            ultraGridColumn6.Header.VisiblePosition = 1;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn5,
            ultraGridColumn6});
            this.cmblSA.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.cmblSA.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmblSA.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance82.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance82.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance82.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance82.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblSA.DisplayLayout.GroupByBox.Appearance = appearance82;
            appearance83.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblSA.DisplayLayout.GroupByBox.BandLabelAppearance = appearance83;
            this.cmblSA.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance84.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance84.BackColor2 = System.Drawing.SystemColors.Control;
            appearance84.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance84.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblSA.DisplayLayout.GroupByBox.PromptAppearance = appearance84;
            this.cmblSA.DisplayLayout.MaxColScrollRegions = 1;
            this.cmblSA.DisplayLayout.MaxRowScrollRegions = 1;
            appearance85.BackColor = System.Drawing.SystemColors.Window;
            appearance85.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmblSA.DisplayLayout.Override.ActiveCellAppearance = appearance85;
            appearance86.BackColor = System.Drawing.SystemColors.Highlight;
            appearance86.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmblSA.DisplayLayout.Override.ActiveRowAppearance = appearance86;
            this.cmblSA.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmblSA.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance87.BackColor = System.Drawing.SystemColors.Window;
            this.cmblSA.DisplayLayout.Override.CardAreaAppearance = appearance87;
            appearance88.BorderColor = System.Drawing.Color.Silver;
            appearance88.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmblSA.DisplayLayout.Override.CellAppearance = appearance88;
            this.cmblSA.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.cmblSA.DisplayLayout.Override.CellPadding = 0;
            appearance89.BackColor = System.Drawing.SystemColors.Control;
            appearance89.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance89.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance89.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance89.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblSA.DisplayLayout.Override.GroupByRowAppearance = appearance89;
            appearance90.TextHAlignAsString = "Left";
            this.cmblSA.DisplayLayout.Override.HeaderAppearance = appearance90;
            this.cmblSA.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.cmblSA.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance91.BackColor = System.Drawing.SystemColors.Window;
            appearance91.BorderColor = System.Drawing.Color.Silver;
            this.cmblSA.DisplayLayout.Override.RowAppearance = appearance91;
            this.cmblSA.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance92.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmblSA.DisplayLayout.Override.TemplateAddRowAppearance = appearance92;
            this.cmblSA.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmblSA.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmblSA.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmblSA.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmblSA.LimitToList = true;
            this.cmblSA.Location = new System.Drawing.Point(13, 27);
            this.cmblSA.Name = "cmblSA";
            this.cmblSA.Size = new System.Drawing.Size(35, 24);
            this.cmblSA.TabIndex = 1;
            this.cmblSA.Tag = "SA";
            this.cmblSA.ValueChanged += new System.EventHandler(this.cmblSA_ValueChanged);
            this.cmblSA.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraCombo1_KeyDown);
            // 
            // cmblBKZ
            // 
            this.cmblBKZ.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            this.cmblBKZ.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            this.cmblBKZ.AutoSize = false;
            this.cmblBKZ.DataMember = "BKZ";
            this.cmblBKZ.DataSource = this.dsAdataErfassung1;
            appearance93.BackColor = System.Drawing.SystemColors.Window;
            appearance93.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmblBKZ.DisplayLayout.Appearance = appearance93;
            ultraGridColumn7.Header.VisiblePosition = 0;
            ultraGridColumn8.Header.VisiblePosition = 1;
            ultraGridBand4.Columns.AddRange(new object[] {
            ultraGridColumn7,
            ultraGridColumn8});
            this.cmblBKZ.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
            this.cmblBKZ.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmblBKZ.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance100.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance100.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance100.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance100.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblBKZ.DisplayLayout.GroupByBox.Appearance = appearance100;
            appearance101.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblBKZ.DisplayLayout.GroupByBox.BandLabelAppearance = appearance101;
            this.cmblBKZ.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance102.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance102.BackColor2 = System.Drawing.SystemColors.Control;
            appearance102.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance102.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblBKZ.DisplayLayout.GroupByBox.PromptAppearance = appearance102;
            this.cmblBKZ.DisplayLayout.MaxColScrollRegions = 1;
            this.cmblBKZ.DisplayLayout.MaxRowScrollRegions = 1;
            appearance103.BackColor = System.Drawing.SystemColors.Window;
            appearance103.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmblBKZ.DisplayLayout.Override.ActiveCellAppearance = appearance103;
            appearance104.BackColor = System.Drawing.SystemColors.Highlight;
            appearance104.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmblBKZ.DisplayLayout.Override.ActiveRowAppearance = appearance104;
            this.cmblBKZ.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmblBKZ.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance105.BackColor = System.Drawing.SystemColors.Window;
            this.cmblBKZ.DisplayLayout.Override.CardAreaAppearance = appearance105;
            appearance106.BorderColor = System.Drawing.Color.Silver;
            appearance106.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmblBKZ.DisplayLayout.Override.CellAppearance = appearance106;
            this.cmblBKZ.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.cmblBKZ.DisplayLayout.Override.CellPadding = 0;
            appearance107.BackColor = System.Drawing.SystemColors.Control;
            appearance107.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance107.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance107.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance107.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblBKZ.DisplayLayout.Override.GroupByRowAppearance = appearance107;
            appearance108.TextHAlignAsString = "Left";
            this.cmblBKZ.DisplayLayout.Override.HeaderAppearance = appearance108;
            this.cmblBKZ.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.cmblBKZ.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance109.BackColor = System.Drawing.SystemColors.Window;
            appearance109.BorderColor = System.Drawing.Color.Silver;
            this.cmblBKZ.DisplayLayout.Override.RowAppearance = appearance109;
            this.cmblBKZ.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance110.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmblBKZ.DisplayLayout.Override.TemplateAddRowAppearance = appearance110;
            this.cmblBKZ.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmblBKZ.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmblBKZ.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmblBKZ.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmblBKZ.LimitToList = true;
            this.cmblBKZ.Location = new System.Drawing.Point(54, 27);
            this.cmblBKZ.Name = "cmblBKZ";
            this.cmblBKZ.Size = new System.Drawing.Size(35, 24);
            this.cmblBKZ.TabIndex = 3;
            this.cmblBKZ.Tag = "BKZ";
            this.cmblBKZ.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraCombo1_KeyDown);
            // 
            // edKonto
            // 
            this.edKonto.Location = new System.Drawing.Point(95, 27);
            this.edKonto.Name = "edKonto";
            this.edKonto.Size = new System.Drawing.Size(74, 24);
            this.edKonto.TabIndex = 5;
            this.edKonto.Tag = "Konto";
            this.edKonto.Enter += new System.EventHandler(this.edKonto_Enter);
            this.edKonto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edKonto_KeyDown);
            this.edKonto.Leave += new System.EventHandler(this.edKonto_Leave);
            // 
            // btnKonto
            // 
            this.btnKonto.Location = new System.Drawing.Point(170, 27);
            this.btnKonto.Name = "btnKonto";
            this.btnKonto.Size = new System.Drawing.Size(22, 24);
            this.btnKonto.TabIndex = 6;
            this.btnKonto.Tag = "btnKonto";
            this.btnKonto.Text = "...";
            this.btnKonto.Click += new System.EventHandler(this.btnKonto_Click);
            // 
            // calBelegdatum
            // 
            this.calBelegdatum.AutoSize = false;
            dateButton1.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Today;
            this.calBelegdatum.DateButtons.Add(dateButton1);
            this.calBelegdatum.Format = "dd.MM.yy";
            this.calBelegdatum.Location = new System.Drawing.Point(13, 88);
            this.calBelegdatum.Name = "calBelegdatum";
            this.calBelegdatum.NonAutoSizeHeight = 21;
            this.calBelegdatum.Size = new System.Drawing.Size(70, 24);
            this.calBelegdatum.TabIndex = 11;
            this.calBelegdatum.Tag = "Belegdatum";
            this.calBelegdatum.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.calBelegdatum.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            this.calBelegdatum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.calBelegdatum_KeyDown);
            this.calBelegdatum.Leave += new System.EventHandler(this.calBelegdatum_Leave);
            // 
            // calDatum
            // 
            this.calDatum.AutoSize = false;
            dateButton2.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Today;
            this.calDatum.DateButtons.Add(dateButton2);
            this.calDatum.Format = "dd.MM.yy";
            this.calDatum.Location = new System.Drawing.Point(87, 88);
            this.calDatum.Name = "calDatum";
            this.calDatum.NonAutoSizeHeight = 21;
            this.calDatum.Size = new System.Drawing.Size(70, 24);
            this.calDatum.TabIndex = 13;
            this.calDatum.Tag = "Eing.Datum";
            this.calDatum.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            this.calDatum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.calDatum_KeyDown);
            this.calDatum.Leave += new System.EventHandler(this.calDatum_Leave);
            // 
            // edBeleg2
            // 
            this.edBeleg2.Location = new System.Drawing.Point(161, 88);
            this.edBeleg2.Name = "edBeleg2";
            this.edBeleg2.Size = new System.Drawing.Size(114, 24);
            this.edBeleg2.TabIndex = 15;
            this.edBeleg2.Tag = "Beleg/2";
            this.edBeleg2.Enter += new System.EventHandler(this.edBeleg2_Enter);
            this.edBeleg2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edBeleg2_KeyDown);
            // 
            // cmblMW1
            // 
            this.cmblMW1.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            this.cmblMW1.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            this.cmblMW1.AutoSize = false;
            this.cmblMW1.DataMember = "MW";
            this.cmblMW1.DataSource = this.dsAdataErfassung1;
            appearance117.BackColor = System.Drawing.SystemColors.Window;
            appearance117.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmblMW1.DisplayLayout.Appearance = appearance117;
            ultraGridBand5.ColHeadersVisible = false;
            ultraGridColumn9.Header.VisiblePosition = 0;
            ultraGridColumn9.Width = 25;
            ultraGridColumn10.Header.VisiblePosition = 1;
            ultraGridColumn10.Width = 155;
            ultraGridColumn11.Header.VisiblePosition = 2;
            ultraGridColumn11.Hidden = true;
            ultraGridBand5.Columns.AddRange(new object[] {
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11});
            ultraGridBand5.GroupHeadersVisible = false;
            this.cmblMW1.DisplayLayout.BandsSerializer.Add(ultraGridBand5);
            this.cmblMW1.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmblMW1.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance119.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance119.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance119.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance119.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblMW1.DisplayLayout.GroupByBox.Appearance = appearance119;
            appearance120.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblMW1.DisplayLayout.GroupByBox.BandLabelAppearance = appearance120;
            this.cmblMW1.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance121.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance121.BackColor2 = System.Drawing.SystemColors.Control;
            appearance121.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance121.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblMW1.DisplayLayout.GroupByBox.PromptAppearance = appearance121;
            this.cmblMW1.DisplayLayout.MaxColScrollRegions = 1;
            this.cmblMW1.DisplayLayout.MaxRowScrollRegions = 1;
            appearance122.BackColor = System.Drawing.SystemColors.Window;
            appearance122.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmblMW1.DisplayLayout.Override.ActiveCellAppearance = appearance122;
            appearance123.BackColor = System.Drawing.SystemColors.Highlight;
            appearance123.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmblMW1.DisplayLayout.Override.ActiveRowAppearance = appearance123;
            this.cmblMW1.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmblMW1.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance124.BackColor = System.Drawing.SystemColors.Window;
            this.cmblMW1.DisplayLayout.Override.CardAreaAppearance = appearance124;
            appearance125.BorderColor = System.Drawing.Color.Silver;
            appearance125.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmblMW1.DisplayLayout.Override.CellAppearance = appearance125;
            this.cmblMW1.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.cmblMW1.DisplayLayout.Override.CellPadding = 0;
            appearance126.BackColor = System.Drawing.SystemColors.Control;
            appearance126.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance126.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance126.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance126.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblMW1.DisplayLayout.Override.GroupByRowAppearance = appearance126;
            appearance127.TextHAlignAsString = "Left";
            this.cmblMW1.DisplayLayout.Override.HeaderAppearance = appearance127;
            this.cmblMW1.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.cmblMW1.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance128.BackColor = System.Drawing.SystemColors.Window;
            appearance128.BorderColor = System.Drawing.Color.Silver;
            this.cmblMW1.DisplayLayout.Override.RowAppearance = appearance128;
            this.cmblMW1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance129.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmblMW1.DisplayLayout.Override.TemplateAddRowAppearance = appearance129;
            this.cmblMW1.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmblMW1.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmblMW1.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmblMW1.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmblMW1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmblMW1.LimitToList = true;
            this.cmblMW1.Location = new System.Drawing.Point(13, 134);
            this.cmblMW1.Name = "cmblMW1";
            this.cmblMW1.Size = new System.Drawing.Size(40, 24);
            this.cmblMW1.TabIndex = 17;
            this.cmblMW1.Tag = "Mw1";
            this.cmblMW1.ValueChanged += new System.EventHandler(this.cmblMW1_ValueChanged);
            this.cmblMW1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraCombo1_KeyDown);
            this.cmblMW1.Leave += new System.EventHandler(this.cmblMW1_Leave);
            // 
            // edMwStBetrag1
            // 
            this.edMwStBetrag1.Location = new System.Drawing.Point(59, 134);
            this.edMwStBetrag1.Name = "edMwStBetrag1";
            this.edMwStBetrag1.Size = new System.Drawing.Size(78, 24);
            this.edMwStBetrag1.TabIndex = 19;
            this.edMwStBetrag1.Tag = "MwSt-Betrag 1";
            this.edMwStBetrag1.Enter += new System.EventHandler(this.edMwStBetrag1_Enter);
            this.edMwStBetrag1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edMwStBetrag1_KeyDown);
            this.edMwStBetrag1.Leave += new System.EventHandler(this.edMwStBetrag1_Leave);
            // 
            // cmblMW2
            // 
            this.cmblMW2.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            this.cmblMW2.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            this.cmblMW2.AutoSize = false;
            this.cmblMW2.DataMember = "MW";
            this.cmblMW2.DataSource = this.dsAdataErfassung1;
            appearance130.BackColor = System.Drawing.SystemColors.Window;
            appearance130.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmblMW2.DisplayLayout.Appearance = appearance130;
            ultraGridBand6.ColHeadersVisible = false;
            ultraGridColumn12.Header.VisiblePosition = 0;
            ultraGridColumn12.Width = 25;
            ultraGridColumn13.Header.VisiblePosition = 1;
            ultraGridColumn13.Width = 155;
            ultraGridColumn14.Header.VisiblePosition = 2;
            ultraGridColumn14.Hidden = true;
            ultraGridBand6.Columns.AddRange(new object[] {
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn14});
            ultraGridBand6.GroupHeadersVisible = false;
            this.cmblMW2.DisplayLayout.BandsSerializer.Add(ultraGridBand6);
            this.cmblMW2.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmblMW2.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance136.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance136.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance136.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance136.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblMW2.DisplayLayout.GroupByBox.Appearance = appearance136;
            appearance137.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblMW2.DisplayLayout.GroupByBox.BandLabelAppearance = appearance137;
            this.cmblMW2.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance138.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance138.BackColor2 = System.Drawing.SystemColors.Control;
            appearance138.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance138.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblMW2.DisplayLayout.GroupByBox.PromptAppearance = appearance138;
            this.cmblMW2.DisplayLayout.MaxColScrollRegions = 1;
            this.cmblMW2.DisplayLayout.MaxRowScrollRegions = 1;
            appearance139.BackColor = System.Drawing.SystemColors.Window;
            appearance139.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmblMW2.DisplayLayout.Override.ActiveCellAppearance = appearance139;
            appearance140.BackColor = System.Drawing.SystemColors.Highlight;
            appearance140.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmblMW2.DisplayLayout.Override.ActiveRowAppearance = appearance140;
            this.cmblMW2.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmblMW2.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance141.BackColor = System.Drawing.SystemColors.Window;
            this.cmblMW2.DisplayLayout.Override.CardAreaAppearance = appearance141;
            appearance142.BorderColor = System.Drawing.Color.Silver;
            appearance142.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmblMW2.DisplayLayout.Override.CellAppearance = appearance142;
            this.cmblMW2.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.cmblMW2.DisplayLayout.Override.CellPadding = 0;
            appearance143.BackColor = System.Drawing.SystemColors.Control;
            appearance143.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance143.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance143.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance143.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblMW2.DisplayLayout.Override.GroupByRowAppearance = appearance143;
            appearance144.TextHAlignAsString = "Left";
            this.cmblMW2.DisplayLayout.Override.HeaderAppearance = appearance144;
            this.cmblMW2.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.cmblMW2.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance145.BackColor = System.Drawing.SystemColors.Window;
            appearance145.BorderColor = System.Drawing.Color.Silver;
            this.cmblMW2.DisplayLayout.Override.RowAppearance = appearance145;
            this.cmblMW2.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance146.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmblMW2.DisplayLayout.Override.TemplateAddRowAppearance = appearance146;
            this.cmblMW2.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmblMW2.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmblMW2.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmblMW2.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmblMW2.LimitToList = true;
            this.cmblMW2.Location = new System.Drawing.Point(144, 134);
            this.cmblMW2.Name = "cmblMW2";
            this.cmblMW2.Size = new System.Drawing.Size(40, 24);
            this.cmblMW2.TabIndex = 21;
            this.cmblMW2.Tag = "Mw2";
            this.cmblMW2.ValueChanged += new System.EventHandler(this.cmblMW2_ValueChanged);
            this.cmblMW2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraCombo1_KeyDown);
            this.cmblMW2.Leave += new System.EventHandler(this.cmblMW2_Leave);
            // 
            // edMwStBetrag2
            // 
            this.edMwStBetrag2.Location = new System.Drawing.Point(193, 134);
            this.edMwStBetrag2.Name = "edMwStBetrag2";
            this.edMwStBetrag2.Size = new System.Drawing.Size(82, 24);
            this.edMwStBetrag2.TabIndex = 23;
            this.edMwStBetrag2.Tag = "MwSt-Betrag 2";
            this.edMwStBetrag2.Enter += new System.EventHandler(this.edMwStBetrag2_Enter);
            this.edMwStBetrag2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edMwStBetrag2_KeyDown);
            this.edMwStBetrag2.Leave += new System.EventHandler(this.edMwStBetrag2_Leave);
            // 
            // edNetto
            // 
            this.edNetto.Enabled = false;
            this.edNetto.Location = new System.Drawing.Point(13, 179);
            this.edNetto.Name = "edNetto";
            this.edNetto.Size = new System.Drawing.Size(125, 24);
            this.edNetto.TabIndex = 25;
            this.edNetto.Tag = "Netto";
            this.edNetto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edNetto_KeyDown);
            // 
            // edGKonto
            // 
            this.edGKonto.Location = new System.Drawing.Point(144, 179);
            this.edGKonto.Name = "edGKonto";
            this.edGKonto.Size = new System.Drawing.Size(108, 24);
            this.edGKonto.TabIndex = 27;
            this.edGKonto.Tag = "G-Konto";
            this.edGKonto.Enter += new System.EventHandler(this.edGKonto_Enter);
            this.edGKonto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edGKonto_KeyDown);
            this.edGKonto.Leave += new System.EventHandler(this.edGKonto_Leave);
            // 
            // butGKonto
            // 
            this.butGKonto.Location = new System.Drawing.Point(253, 179);
            this.butGKonto.Name = "butGKonto";
            this.butGKonto.Size = new System.Drawing.Size(22, 24);
            this.butGKonto.TabIndex = 28;
            this.butGKonto.Tag = "butGKonto";
            this.butGKonto.Text = "...";
            this.butGKonto.Click += new System.EventHandler(this.butGKonto_Click);
            // 
            // cmblKST
            // 
            this.cmblKST.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            this.cmblKST.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            this.cmblKST.AutoSize = false;
            this.cmblKST.DataMember = "KST";
            this.cmblKST.DataSource = this.dsAdataErfassung1;
            appearance147.BackColor = System.Drawing.SystemColors.Window;
            appearance147.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmblKST.DisplayLayout.Appearance = appearance147;
            ultraGridColumn15.Header.VisiblePosition = 0;
            ultraGridColumn16.Header.VisiblePosition = 1;
            ultraGridBand7.Columns.AddRange(new object[] {
            ultraGridColumn15,
            ultraGridColumn16});
            this.cmblKST.DisplayLayout.BandsSerializer.Add(ultraGridBand7);
            this.cmblKST.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmblKST.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance160.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance160.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance160.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance160.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblKST.DisplayLayout.GroupByBox.Appearance = appearance160;
            appearance161.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblKST.DisplayLayout.GroupByBox.BandLabelAppearance = appearance161;
            this.cmblKST.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance162.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance162.BackColor2 = System.Drawing.SystemColors.Control;
            appearance162.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance162.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblKST.DisplayLayout.GroupByBox.PromptAppearance = appearance162;
            this.cmblKST.DisplayLayout.MaxColScrollRegions = 1;
            this.cmblKST.DisplayLayout.MaxRowScrollRegions = 1;
            appearance163.BackColor = System.Drawing.SystemColors.Window;
            appearance163.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmblKST.DisplayLayout.Override.ActiveCellAppearance = appearance163;
            appearance164.BackColor = System.Drawing.SystemColors.Highlight;
            appearance164.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmblKST.DisplayLayout.Override.ActiveRowAppearance = appearance164;
            this.cmblKST.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmblKST.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance165.BackColor = System.Drawing.SystemColors.Window;
            this.cmblKST.DisplayLayout.Override.CardAreaAppearance = appearance165;
            appearance166.BorderColor = System.Drawing.Color.Silver;
            appearance166.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmblKST.DisplayLayout.Override.CellAppearance = appearance166;
            this.cmblKST.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.cmblKST.DisplayLayout.Override.CellPadding = 0;
            appearance167.BackColor = System.Drawing.SystemColors.Control;
            appearance167.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance167.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance167.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance167.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblKST.DisplayLayout.Override.GroupByRowAppearance = appearance167;
            appearance168.TextHAlignAsString = "Left";
            this.cmblKST.DisplayLayout.Override.HeaderAppearance = appearance168;
            this.cmblKST.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.cmblKST.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance169.BackColor = System.Drawing.SystemColors.Window;
            appearance169.BorderColor = System.Drawing.Color.Silver;
            this.cmblKST.DisplayLayout.Override.RowAppearance = appearance169;
            this.cmblKST.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance170.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmblKST.DisplayLayout.Override.TemplateAddRowAppearance = appearance170;
            this.cmblKST.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmblKST.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmblKST.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmblKST.Location = new System.Drawing.Point(13, 238);
            this.cmblKST.Name = "cmblKST";
            this.cmblKST.Size = new System.Drawing.Size(239, 24);
            this.cmblKST.TabIndex = 31;
            this.cmblKST.Tag = "KST";
            this.cmblKST.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraCombo1_KeyDown);
            this.cmblKST.Leave += new System.EventHandler(this.cmblKST_Leave);
            // 
            // btnKST
            // 
            this.btnKST.Location = new System.Drawing.Point(253, 238);
            this.btnKST.Name = "btnKST";
            this.btnKST.Size = new System.Drawing.Size(22, 24);
            this.btnKST.TabIndex = 32;
            this.btnKST.Tag = "";
            this.btnKST.Text = "...";
            this.btnKST.Click += new System.EventHandler(this.btnKST_Click);
            // 
            // btnKTR
            // 
            this.btnKTR.Location = new System.Drawing.Point(253, 282);
            this.btnKTR.Name = "btnKTR";
            this.btnKTR.Size = new System.Drawing.Size(22, 24);
            this.btnKTR.TabIndex = 35;
            this.btnKTR.Tag = "";
            this.btnKTR.Text = "...";
            this.btnKTR.Click += new System.EventHandler(this.btnKTR_Click);
            // 
            // edText
            // 
            this.edText.Location = new System.Drawing.Point(13, 328);
            this.edText.Name = "edText";
            this.edText.ShowOverflowIndicator = true;
            this.edText.Size = new System.Drawing.Size(239, 24);
            this.edText.TabIndex = 37;
            this.edText.Tag = "Buchungstext";
            this.edText.Enter += new System.EventHandler(this.edText_Enter);
            this.edText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            // 
            // cmblWKZ
            // 
            this.cmblWKZ.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            this.cmblWKZ.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            this.cmblWKZ.AutoSize = false;
            this.cmblWKZ.DataMember = "WKZ";
            this.cmblWKZ.DataSource = this.dsAdataErfassung1;
            appearance171.BackColor = System.Drawing.SystemColors.Window;
            appearance171.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmblWKZ.DisplayLayout.Appearance = appearance171;
            ultraGridColumn17.Header.VisiblePosition = 0;
            ultraGridColumn18.Header.VisiblePosition = 1;
            ultraGridBand8.Columns.AddRange(new object[] {
            ultraGridColumn17,
            ultraGridColumn18});
            this.cmblWKZ.DisplayLayout.BandsSerializer.Add(ultraGridBand8);
            this.cmblWKZ.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmblWKZ.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance179.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance179.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance179.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance179.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblWKZ.DisplayLayout.GroupByBox.Appearance = appearance179;
            appearance180.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblWKZ.DisplayLayout.GroupByBox.BandLabelAppearance = appearance180;
            this.cmblWKZ.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance181.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance181.BackColor2 = System.Drawing.SystemColors.Control;
            appearance181.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance181.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblWKZ.DisplayLayout.GroupByBox.PromptAppearance = appearance181;
            this.cmblWKZ.DisplayLayout.MaxColScrollRegions = 1;
            this.cmblWKZ.DisplayLayout.MaxRowScrollRegions = 1;
            appearance182.BackColor = System.Drawing.SystemColors.Window;
            appearance182.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmblWKZ.DisplayLayout.Override.ActiveCellAppearance = appearance182;
            appearance183.BackColor = System.Drawing.SystemColors.Highlight;
            appearance183.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmblWKZ.DisplayLayout.Override.ActiveRowAppearance = appearance183;
            this.cmblWKZ.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmblWKZ.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance184.BackColor = System.Drawing.SystemColors.Window;
            this.cmblWKZ.DisplayLayout.Override.CardAreaAppearance = appearance184;
            appearance185.BorderColor = System.Drawing.Color.Silver;
            appearance185.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmblWKZ.DisplayLayout.Override.CellAppearance = appearance185;
            this.cmblWKZ.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.cmblWKZ.DisplayLayout.Override.CellPadding = 0;
            appearance186.BackColor = System.Drawing.SystemColors.Control;
            appearance186.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance186.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance186.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance186.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblWKZ.DisplayLayout.Override.GroupByRowAppearance = appearance186;
            appearance187.TextHAlignAsString = "Left";
            this.cmblWKZ.DisplayLayout.Override.HeaderAppearance = appearance187;
            this.cmblWKZ.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.cmblWKZ.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance188.BackColor = System.Drawing.SystemColors.Window;
            appearance188.BorderColor = System.Drawing.Color.Silver;
            this.cmblWKZ.DisplayLayout.Override.RowAppearance = appearance188;
            this.cmblWKZ.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance189.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmblWKZ.DisplayLayout.Override.TemplateAddRowAppearance = appearance189;
            this.cmblWKZ.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmblWKZ.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmblWKZ.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmblWKZ.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmblWKZ.LimitToList = true;
            this.cmblWKZ.Location = new System.Drawing.Point(13, 374);
            this.cmblWKZ.Name = "cmblWKZ";
            this.cmblWKZ.Size = new System.Drawing.Size(49, 24);
            this.cmblWKZ.TabIndex = 39;
            this.cmblWKZ.Tag = "WKZ";
            this.cmblWKZ.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraCombo1_KeyDown);
            // 
            // cmblZKZ
            // 
            this.cmblZKZ.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            this.cmblZKZ.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            this.cmblZKZ.AutoSize = false;
            this.cmblZKZ.DataMember = "ZKZ";
            this.cmblZKZ.DataSource = this.dsAdataErfassung1;
            appearance198.BackColor = System.Drawing.SystemColors.Window;
            appearance198.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmblZKZ.DisplayLayout.Appearance = appearance198;
            ultraGridColumn19.Header.VisiblePosition = 0;
            ultraGridColumn20.Header.VisiblePosition = 1;
            ultraGridBand9.Columns.AddRange(new object[] {
            ultraGridColumn19,
            ultraGridColumn20});
            this.cmblZKZ.DisplayLayout.BandsSerializer.Add(ultraGridBand9);
            this.cmblZKZ.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmblZKZ.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance206.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance206.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance206.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance206.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblZKZ.DisplayLayout.GroupByBox.Appearance = appearance206;
            appearance207.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblZKZ.DisplayLayout.GroupByBox.BandLabelAppearance = appearance207;
            this.cmblZKZ.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance208.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance208.BackColor2 = System.Drawing.SystemColors.Control;
            appearance208.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance208.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmblZKZ.DisplayLayout.GroupByBox.PromptAppearance = appearance208;
            this.cmblZKZ.DisplayLayout.MaxColScrollRegions = 1;
            this.cmblZKZ.DisplayLayout.MaxRowScrollRegions = 1;
            appearance209.BackColor = System.Drawing.SystemColors.Window;
            appearance209.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmblZKZ.DisplayLayout.Override.ActiveCellAppearance = appearance209;
            appearance210.BackColor = System.Drawing.SystemColors.Highlight;
            appearance210.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmblZKZ.DisplayLayout.Override.ActiveRowAppearance = appearance210;
            this.cmblZKZ.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmblZKZ.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance211.BackColor = System.Drawing.SystemColors.Window;
            this.cmblZKZ.DisplayLayout.Override.CardAreaAppearance = appearance211;
            appearance212.BorderColor = System.Drawing.Color.Silver;
            appearance212.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmblZKZ.DisplayLayout.Override.CellAppearance = appearance212;
            this.cmblZKZ.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.cmblZKZ.DisplayLayout.Override.CellPadding = 0;
            appearance213.BackColor = System.Drawing.SystemColors.Control;
            appearance213.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance213.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance213.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance213.BorderColor = System.Drawing.SystemColors.Window;
            this.cmblZKZ.DisplayLayout.Override.GroupByRowAppearance = appearance213;
            appearance214.TextHAlignAsString = "Left";
            this.cmblZKZ.DisplayLayout.Override.HeaderAppearance = appearance214;
            this.cmblZKZ.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.cmblZKZ.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance191.BackColor = System.Drawing.SystemColors.Window;
            appearance191.BorderColor = System.Drawing.Color.Silver;
            this.cmblZKZ.DisplayLayout.Override.RowAppearance = appearance191;
            this.cmblZKZ.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance192.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmblZKZ.DisplayLayout.Override.TemplateAddRowAppearance = appearance192;
            this.cmblZKZ.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmblZKZ.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmblZKZ.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmblZKZ.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmblZKZ.LimitToList = true;
            this.cmblZKZ.Location = new System.Drawing.Point(68, 374);
            this.cmblZKZ.Name = "cmblZKZ";
            this.cmblZKZ.Size = new System.Drawing.Size(35, 24);
            this.cmblZKZ.TabIndex = 41;
            this.cmblZKZ.Tag = "ZKZ";
            this.cmblZKZ.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraCombo1_KeyDown);
            // 
            // edN_T
            // 
            this.edN_T.Location = new System.Drawing.Point(144, 374);
            this.edN_T.Name = "edN_T";
            this.edN_T.Size = new System.Drawing.Size(40, 24);
            this.edN_T.TabIndex = 43;
            this.edN_T.Tag = "N-T";
            this.edN_T.Enter += new System.EventHandler(this.edN_T_Enter);
            this.edN_T.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edN_T_KeyDown);
            this.edN_T.Leave += new System.EventHandler(this.edN_T_Leave);
            // 
            // calFaelligkeit
            // 
            this.calFaelligkeit.AutoSize = false;
            dateButton3.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Today;
            this.calFaelligkeit.DateButtons.Add(dateButton3);
            this.calFaelligkeit.Format = "dd.MM.yy";
            this.calFaelligkeit.Location = new System.Drawing.Point(193, 374);
            this.calFaelligkeit.Name = "calFaelligkeit";
            this.calFaelligkeit.NonAutoSizeHeight = 21;
            this.calFaelligkeit.Size = new System.Drawing.Size(82, 24);
            this.calFaelligkeit.TabIndex = 45;
            this.calFaelligkeit.Tag = "Fälligkeit";
            this.calFaelligkeit.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            this.calFaelligkeit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.calFaelligkeit_KeyDown);
            // 
            // edSK_Percent
            // 
            this.edSK_Percent.Location = new System.Drawing.Point(13, 419);
            this.edSK_Percent.Name = "edSK_Percent";
            this.edSK_Percent.Size = new System.Drawing.Size(35, 24);
            this.edSK_Percent.TabIndex = 47;
            this.edSK_Percent.Tag = "Sk-%";
            this.edSK_Percent.Enter += new System.EventHandler(this.edSK_Percent_Enter);
            this.edSK_Percent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edSK_Percent_KeyDown);
            this.edSK_Percent.Leave += new System.EventHandler(this.edSK_Percent_Leave);
            // 
            // edSK_Abzug
            // 
            this.edSK_Abzug.Location = new System.Drawing.Point(54, 420);
            this.edSK_Abzug.Name = "edSK_Abzug";
            this.edSK_Abzug.Size = new System.Drawing.Size(83, 24);
            this.edSK_Abzug.TabIndex = 49;
            this.edSK_Abzug.Tag = "Skontoabzug";
            this.edSK_Abzug.Enter += new System.EventHandler(this.edSK_Abzug_Enter);
            this.edSK_Abzug.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edSK_Abzug_KeyDown);
            // 
            // edSK_T
            // 
            this.edSK_T.Location = new System.Drawing.Point(144, 420);
            this.edSK_T.Name = "edSK_T";
            this.edSK_T.Size = new System.Drawing.Size(40, 24);
            this.edSK_T.TabIndex = 51;
            this.edSK_T.Tag = "SK-T";
            this.edSK_T.Enter += new System.EventHandler(this.edSK_T_Enter);
            this.edSK_T.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edSK_T_KeyDown);
            this.edSK_T.Leave += new System.EventHandler(this.edSK_T_Leave);
            // 
            // calSK_Frist
            // 
            this.calSK_Frist.AutoSize = false;
            dateButton4.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Today;
            this.calSK_Frist.DateButtons.Add(dateButton4);
            this.calSK_Frist.Format = "dd.MM.yy";
            this.calSK_Frist.Location = new System.Drawing.Point(193, 420);
            this.calSK_Frist.Name = "calSK_Frist";
            this.calSK_Frist.NonAutoSizeHeight = 21;
            this.calSK_Frist.Size = new System.Drawing.Size(82, 24);
            this.calSK_Frist.TabIndex = 53;
            this.calSK_Frist.Tag = "Sk-Frist";
            this.calSK_Frist.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            this.calSK_Frist.KeyDown += new System.Windows.Forms.KeyEventHandler(this.calSK_Frist_KeyDown);
            // 
            // edAuftragsnummer
            // 
            this.edAuftragsnummer.Location = new System.Drawing.Point(54, 466);
            this.edAuftragsnummer.Name = "edAuftragsnummer";
            this.edAuftragsnummer.Size = new System.Drawing.Size(221, 24);
            this.edAuftragsnummer.TabIndex = 57;
            this.edAuftragsnummer.Tag = "Auftr.Nr.";
            this.edAuftragsnummer.Enter += new System.EventHandler(this.edAuftragsnummer_Enter);
            this.edAuftragsnummer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edAuftragsnummer_KeyDown);
            // 
            // cmbBLZ
            // 
            this.cmbBLZ.Location = new System.Drawing.Point(13, 512);
            this.cmbBLZ.Name = "cmbBLZ";
            this.cmbBLZ.Size = new System.Drawing.Size(124, 24);
            this.cmbBLZ.TabIndex = 59;
            this.cmbBLZ.Tag = "BLZ";
            this.cmbBLZ.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbBLZ_KeyDown);
            // 
            // cmbBankkonto
            // 
            this.cmbBankkonto.Location = new System.Drawing.Point(144, 512);
            this.cmbBankkonto.Name = "cmbBankkonto";
            this.cmbBankkonto.Size = new System.Drawing.Size(131, 24);
            this.cmbBankkonto.TabIndex = 61;
            this.cmbBankkonto.Tag = "Bankkonto";
            this.cmbBankkonto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbBankkonto_KeyDown);
            // 
            // edVerwendungszweck
            // 
            this.edVerwendungszweck.Location = new System.Drawing.Point(13, 558);
            this.edVerwendungszweck.Name = "edVerwendungszweck";
            this.edVerwendungszweck.Size = new System.Drawing.Size(262, 24);
            this.edVerwendungszweck.TabIndex = 63;
            this.edVerwendungszweck.Tag = "Verwendungszweck";
            this.edVerwendungszweck.Enter += new System.EventHandler(this.edVerwendungszweck_Enter);
            this.edVerwendungszweck.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edVerwendungszweck_KeyDown);
            // 
            // butUserSave
            // 
            this.butUserSave.Location = new System.Drawing.Point(100, 639);
            this.butUserSave.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.butUserSave.Name = "butUserSave";
            this.butUserSave.Size = new System.Drawing.Size(81, 23);
            this.butUserSave.TabIndex = 66;
            this.butUserSave.Text = "Übernehmen";
            this.butUserSave.Click += new System.EventHandler(this.butUserSave_Click);
            // 
            // edUmsatz
            // 
            calculatorButton1.Key = ".";
            calculatorButton1.KeyCodeAlternateValue = 190;
            calculatorButton1.KeyCodeValue = 110;
            calculatorButton1.Text = ",";
            this.edUmsatz.Buttons.AddRange(new Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton[] {
            calculatorButton1});
            this.edUmsatz.Location = new System.Drawing.Point(198, 27);
            this.edUmsatz.Name = "edUmsatz";
            this.edUmsatz.Size = new System.Drawing.Size(77, 24);
            this.edUmsatz.TabIndex = 8;
            this.edUmsatz.Tag = "Brutto";
            this.edUmsatz.Enter += new System.EventHandler(this.edUmsatz_Enter);
            this.edUmsatz.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edUmsatz_KeyDown);
            this.edUmsatz.Leave += new System.EventHandler(this.edUmsatz_Leave);
            // 
            // ulBelegfeld1
            // 
            appearance132.TextHAlignAsString = "Left";
            appearance132.TextVAlignAsString = "Bottom";
            this.ulBelegfeld1.Appearance = appearance132;
            this.ulBelegfeld1.AutoSize = true;
            this.ulBelegfeld1.Location = new System.Drawing.Point(13, 584);
            this.ulBelegfeld1.Name = "ulBelegfeld1";
            this.ulBelegfeld1.Size = new System.Drawing.Size(57, 17);
            this.ulBelegfeld1.TabIndex = 64;
            this.ulBelegfeld1.Text = "Belegfeld1";
            // 
            // ulGKontoBeschr
            // 
            appearance133.TextHAlignAsString = "Right";
            appearance133.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ulGKontoBeschr.Appearance = appearance133;
            this.ulGKontoBeschr.Location = new System.Drawing.Point(35, 205);
            this.ulGKontoBeschr.Name = "ulGKontoBeschr";
            this.ulGKontoBeschr.Size = new System.Drawing.Size(240, 14);
            this.ulGKontoBeschr.TabIndex = 29;
            this.ulGKontoBeschr.Text = "Gegenkonto";
            this.ulGKontoBeschr.WrapText = false;
            // 
            // ulKontoBeschr
            // 
            appearance47.TextHAlignAsString = "Right";
            appearance47.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ulKontoBeschr.Appearance = appearance47;
            this.ulKontoBeschr.Location = new System.Drawing.Point(16, 53);
            this.ulKontoBeschr.Name = "ulKontoBeschr";
            this.ulKontoBeschr.Size = new System.Drawing.Size(259, 14);
            this.ulKontoBeschr.TabIndex = 9;
            this.ulKontoBeschr.Text = "Konto";
            this.ulKontoBeschr.WrapText = false;
            // 
            // ulSA
            // 
            appearance44.TextHAlignAsString = "Left";
            appearance44.TextVAlignAsString = "Bottom";
            this.ulSA.Appearance = appearance44;
            this.ulSA.AutoSize = true;
            this.ulSA.Location = new System.Drawing.Point(13, 9);
            this.ulSA.Name = "ulSA";
            this.ulSA.Size = new System.Drawing.Size(17, 17);
            this.ulSA.TabIndex = 0;
            this.ulSA.Text = "SA";
            // 
            // ulBKZ
            // 
            appearance42.TextHAlignAsString = "Left";
            appearance42.TextVAlignAsString = "Bottom";
            this.ulBKZ.Appearance = appearance42;
            this.ulBKZ.AutoSize = true;
            this.ulBKZ.Location = new System.Drawing.Point(54, 9);
            this.ulBKZ.Name = "ulBKZ";
            this.ulBKZ.Size = new System.Drawing.Size(24, 17);
            this.ulBKZ.TabIndex = 2;
            this.ulBKZ.Text = "BKZ";
            // 
            // ulKonto
            // 
            appearance8.TextHAlignAsString = "Left";
            appearance8.TextVAlignAsString = "Bottom";
            this.ulKonto.Appearance = appearance8;
            this.ulKonto.AutoSize = true;
            this.ulKonto.Location = new System.Drawing.Point(95, 9);
            this.ulKonto.Name = "ulKonto";
            this.ulKonto.Size = new System.Drawing.Size(34, 17);
            this.ulKonto.TabIndex = 4;
            this.ulKonto.Text = "Konto";
            // 
            // ulBrutto
            // 
            appearance9.TextHAlignAsString = "Left";
            appearance9.TextVAlignAsString = "Bottom";
            this.ulBrutto.Appearance = appearance9;
            this.ulBrutto.AutoSize = true;
            this.ulBrutto.Location = new System.Drawing.Point(198, 9);
            this.ulBrutto.Name = "ulBrutto";
            this.ulBrutto.Size = new System.Drawing.Size(35, 17);
            this.ulBrutto.TabIndex = 7;
            this.ulBrutto.Text = "Brutto";
            // 
            // ulBelegdatum
            // 
            appearance10.TextHAlignAsString = "Left";
            appearance10.TextVAlignAsString = "Bottom";
            this.ulBelegdatum.Appearance = appearance10;
            this.ulBelegdatum.AutoSize = true;
            this.ulBelegdatum.Location = new System.Drawing.Point(13, 69);
            this.ulBelegdatum.Name = "ulBelegdatum";
            this.ulBelegdatum.Size = new System.Drawing.Size(64, 17);
            this.ulBelegdatum.TabIndex = 10;
            this.ulBelegdatum.Text = "Belegdatum";
            // 
            // ulEngDatum
            // 
            appearance6.TextHAlignAsString = "Left";
            appearance6.TextVAlignAsString = "Bottom";
            this.ulEngDatum.Appearance = appearance6;
            this.ulEngDatum.AutoSize = true;
            this.ulEngDatum.Location = new System.Drawing.Point(87, 69);
            this.ulEngDatum.Name = "ulEngDatum";
            this.ulEngDatum.Size = new System.Drawing.Size(65, 17);
            this.ulEngDatum.TabIndex = 12;
            this.ulEngDatum.Text = "Eing. Datum";
            // 
            // ulBelegfeld_2
            // 
            appearance7.TextHAlignAsString = "Left";
            appearance7.TextVAlignAsString = "Bottom";
            this.ulBelegfeld_2.Appearance = appearance7;
            this.ulBelegfeld_2.AutoSize = true;
            this.ulBelegfeld_2.Location = new System.Drawing.Point(161, 69);
            this.ulBelegfeld_2.Name = "ulBelegfeld_2";
            this.ulBelegfeld_2.Size = new System.Drawing.Size(61, 17);
            this.ulBelegfeld_2.TabIndex = 14;
            this.ulBelegfeld_2.Text = "Belegfeld/2";
            // 
            // ulMw1
            // 
            appearance55.TextHAlignAsString = "Left";
            appearance55.TextVAlignAsString = "Bottom";
            this.ulMw1.Appearance = appearance55;
            this.ulMw1.AutoSize = true;
            this.ulMw1.Location = new System.Drawing.Point(13, 115);
            this.ulMw1.Name = "ulMw1";
            this.ulMw1.Size = new System.Drawing.Size(29, 17);
            this.ulMw1.TabIndex = 16;
            this.ulMw1.Text = "Mw1";
            // 
            // ulMwStBetrag1
            // 
            appearance20.TextHAlignAsString = "Left";
            appearance20.TextVAlignAsString = "Bottom";
            this.ulMwStBetrag1.Appearance = appearance20;
            this.ulMwStBetrag1.AutoSize = true;
            this.ulMwStBetrag1.Location = new System.Drawing.Point(59, 115);
            this.ulMwStBetrag1.Name = "ulMwStBetrag1";
            this.ulMwStBetrag1.Size = new System.Drawing.Size(79, 17);
            this.ulMwStBetrag1.TabIndex = 18;
            this.ulMwStBetrag1.Text = "MwSt-Betrag 1";
            // 
            // ulMw2
            // 
            appearance21.TextHAlignAsString = "Left";
            appearance21.TextVAlignAsString = "Bottom";
            this.ulMw2.Appearance = appearance21;
            this.ulMw2.AutoSize = true;
            this.ulMw2.Location = new System.Drawing.Point(144, 115);
            this.ulMw2.Name = "ulMw2";
            this.ulMw2.Size = new System.Drawing.Size(29, 17);
            this.ulMw2.TabIndex = 20;
            this.ulMw2.Text = "Mw2";
            // 
            // ulMwStBetrag2
            // 
            appearance22.TextHAlignAsString = "Left";
            appearance22.TextVAlignAsString = "Bottom";
            this.ulMwStBetrag2.Appearance = appearance22;
            this.ulMwStBetrag2.AutoSize = true;
            this.ulMwStBetrag2.Location = new System.Drawing.Point(193, 115);
            this.ulMwStBetrag2.Name = "ulMwStBetrag2";
            this.ulMwStBetrag2.Size = new System.Drawing.Size(79, 17);
            this.ulMwStBetrag2.TabIndex = 22;
            this.ulMwStBetrag2.Text = "MwSt-Betrag 2";
            // 
            // ulNetto
            // 
            appearance56.TextHAlignAsString = "Left";
            appearance56.TextVAlignAsString = "Bottom";
            this.ulNetto.Appearance = appearance56;
            this.ulNetto.AutoSize = true;
            this.ulNetto.Location = new System.Drawing.Point(13, 160);
            this.ulNetto.Name = "ulNetto";
            this.ulNetto.Size = new System.Drawing.Size(33, 17);
            this.ulNetto.TabIndex = 24;
            this.ulNetto.Text = "Netto";
            // 
            // ulGegenkonto
            // 
            appearance23.TextHAlignAsString = "Left";
            appearance23.TextVAlignAsString = "Bottom";
            this.ulGegenkonto.Appearance = appearance23;
            this.ulGegenkonto.AutoSize = true;
            this.ulGegenkonto.Location = new System.Drawing.Point(144, 160);
            this.ulGegenkonto.Name = "ulGegenkonto";
            this.ulGegenkonto.Size = new System.Drawing.Size(66, 17);
            this.ulGegenkonto.TabIndex = 26;
            this.ulGegenkonto.Tag = "";
            this.ulGegenkonto.Text = "Gegenkonto";
            // 
            // ulKST
            // 
            appearance69.TextHAlignAsString = "Left";
            appearance69.TextVAlignAsString = "Bottom";
            this.ulKST.Appearance = appearance69;
            this.ulKST.AutoSize = true;
            this.ulKST.Location = new System.Drawing.Point(13, 219);
            this.ulKST.Name = "ulKST";
            this.ulKST.Size = new System.Drawing.Size(23, 17);
            this.ulKST.TabIndex = 30;
            this.ulKST.Text = "KST";
            // 
            // ulKTR
            // 
            appearance70.TextHAlignAsString = "Left";
            appearance70.TextVAlignAsString = "Bottom";
            this.ulKTR.Appearance = appearance70;
            this.ulKTR.AutoSize = true;
            this.ulKTR.Location = new System.Drawing.Point(13, 263);
            this.ulKTR.Name = "ulKTR";
            this.ulKTR.Size = new System.Drawing.Size(23, 17);
            this.ulKTR.TabIndex = 33;
            this.ulKTR.Text = "KTR";
            // 
            // ulBuchungstext
            // 
            appearance81.TextHAlignAsString = "Left";
            appearance81.TextVAlignAsString = "Bottom";
            this.ulBuchungstext.Appearance = appearance81;
            this.ulBuchungstext.AutoSize = true;
            this.ulBuchungstext.Location = new System.Drawing.Point(13, 308);
            this.ulBuchungstext.Name = "ulBuchungstext";
            this.ulBuchungstext.Size = new System.Drawing.Size(72, 17);
            this.ulBuchungstext.TabIndex = 36;
            this.ulBuchungstext.Text = "Buchungstext";
            // 
            // ulWKZ
            // 
            appearance29.TextHAlignAsString = "Left";
            appearance29.TextVAlignAsString = "Bottom";
            this.ulWKZ.Appearance = appearance29;
            this.ulWKZ.AutoSize = true;
            this.ulWKZ.Location = new System.Drawing.Point(13, 354);
            this.ulWKZ.Name = "ulWKZ";
            this.ulWKZ.Size = new System.Drawing.Size(28, 17);
            this.ulWKZ.TabIndex = 38;
            this.ulWKZ.Text = "WKZ";
            // 
            // ulZKZ
            // 
            appearance94.TextHAlignAsString = "Left";
            appearance94.TextVAlignAsString = "Bottom";
            this.ulZKZ.Appearance = appearance94;
            this.ulZKZ.AutoSize = true;
            this.ulZKZ.Location = new System.Drawing.Point(67, 354);
            this.ulZKZ.Name = "ulZKZ";
            this.ulZKZ.Size = new System.Drawing.Size(24, 17);
            this.ulZKZ.TabIndex = 40;
            this.ulZKZ.Text = "ZKZ";
            // 
            // ulN_T
            // 
            appearance95.TextHAlignAsString = "Left";
            appearance95.TextVAlignAsString = "Bottom";
            this.ulN_T.Appearance = appearance95;
            this.ulN_T.AutoSize = true;
            this.ulN_T.Location = new System.Drawing.Point(144, 354);
            this.ulN_T.Name = "ulN_T";
            this.ulN_T.Size = new System.Drawing.Size(23, 17);
            this.ulN_T.TabIndex = 42;
            this.ulN_T.Text = "N-T";
            // 
            // ulFaeligkeit
            // 
            appearance96.TextHAlignAsString = "Left";
            appearance96.TextVAlignAsString = "Bottom";
            this.ulFaeligkeit.Appearance = appearance96;
            this.ulFaeligkeit.AutoSize = true;
            this.ulFaeligkeit.Location = new System.Drawing.Point(193, 354);
            this.ulFaeligkeit.Name = "ulFaeligkeit";
            this.ulFaeligkeit.Size = new System.Drawing.Size(49, 17);
            this.ulFaeligkeit.TabIndex = 44;
            this.ulFaeligkeit.Text = "Fälligkeit";
            // 
            // ulSK_Percent
            // 
            appearance97.TextHAlignAsString = "Left";
            appearance97.TextVAlignAsString = "Bottom";
            this.ulSK_Percent.Appearance = appearance97;
            this.ulSK_Percent.AutoSize = true;
            this.ulSK_Percent.Location = new System.Drawing.Point(13, 400);
            this.ulSK_Percent.Name = "ulSK_Percent";
            this.ulSK_Percent.Size = new System.Drawing.Size(31, 17);
            this.ulSK_Percent.TabIndex = 46;
            this.ulSK_Percent.Text = "SK-%";
            // 
            // ulSK_Abzug
            // 
            appearance98.TextHAlignAsString = "Left";
            appearance98.TextVAlignAsString = "Bottom";
            this.ulSK_Abzug.Appearance = appearance98;
            this.ulSK_Abzug.AutoSize = true;
            this.ulSK_Abzug.Location = new System.Drawing.Point(54, 400);
            this.ulSK_Abzug.Name = "ulSK_Abzug";
            this.ulSK_Abzug.Size = new System.Drawing.Size(53, 17);
            this.ulSK_Abzug.TabIndex = 48;
            this.ulSK_Abzug.Text = "SK-Abzug";
            // 
            // ulSK_T
            // 
            appearance99.TextHAlignAsString = "Left";
            appearance99.TextVAlignAsString = "Bottom";
            this.ulSK_T.Appearance = appearance99;
            this.ulSK_T.AutoSize = true;
            this.ulSK_T.Location = new System.Drawing.Point(144, 400);
            this.ulSK_T.Name = "ulSK_T";
            this.ulSK_T.Size = new System.Drawing.Size(27, 17);
            this.ulSK_T.TabIndex = 50;
            this.ulSK_T.Text = "SK-T";
            // 
            // ulSK_Frist
            // 
            appearance112.TextHAlignAsString = "Left";
            appearance112.TextVAlignAsString = "Bottom";
            this.ulSK_Frist.Appearance = appearance112;
            this.ulSK_Frist.AutoSize = true;
            this.ulSK_Frist.Location = new System.Drawing.Point(193, 400);
            this.ulSK_Frist.Name = "ulSK_Frist";
            this.ulSK_Frist.Size = new System.Drawing.Size(42, 17);
            this.ulSK_Frist.TabIndex = 52;
            this.ulSK_Frist.Text = "SK-Frist";
            // 
            // ulRA
            // 
            appearance113.TextHAlignAsString = "Left";
            appearance113.TextVAlignAsString = "Bottom";
            this.ulRA.Appearance = appearance113;
            this.ulRA.AutoSize = true;
            this.ulRA.Location = new System.Drawing.Point(13, 446);
            this.ulRA.Name = "ulRA";
            this.ulRA.Size = new System.Drawing.Size(18, 17);
            this.ulRA.TabIndex = 54;
            this.ulRA.Text = "RA";
            // 
            // ulAuftragsnummer
            // 
            appearance114.TextHAlignAsString = "Left";
            appearance114.TextVAlignAsString = "Bottom";
            this.ulAuftragsnummer.Appearance = appearance114;
            this.ulAuftragsnummer.AutoSize = true;
            this.ulAuftragsnummer.Location = new System.Drawing.Point(54, 446);
            this.ulAuftragsnummer.Name = "ulAuftragsnummer";
            this.ulAuftragsnummer.Size = new System.Drawing.Size(89, 17);
            this.ulAuftragsnummer.TabIndex = 56;
            this.ulAuftragsnummer.Text = "Auftragsnummer";
            // 
            // ulBLZ
            // 
            appearance115.TextHAlignAsString = "Left";
            appearance115.TextVAlignAsString = "Bottom";
            this.ulBLZ.Appearance = appearance115;
            this.ulBLZ.AutoSize = true;
            this.ulBLZ.Location = new System.Drawing.Point(13, 492);
            this.ulBLZ.Name = "ulBLZ";
            this.ulBLZ.Size = new System.Drawing.Size(22, 17);
            this.ulBLZ.TabIndex = 58;
            this.ulBLZ.Text = "BLZ";
            // 
            // ulBankkonto
            // 
            appearance116.TextHAlignAsString = "Left";
            appearance116.TextVAlignAsString = "Bottom";
            this.ulBankkonto.Appearance = appearance116;
            this.ulBankkonto.AutoSize = true;
            this.ulBankkonto.Location = new System.Drawing.Point(144, 492);
            this.ulBankkonto.Name = "ulBankkonto";
            this.ulBankkonto.Size = new System.Drawing.Size(58, 17);
            this.ulBankkonto.TabIndex = 60;
            this.ulBankkonto.Text = "Bankkonto";
            // 
            // ulVerwendungszweck
            // 
            appearance24.TextHAlignAsString = "Left";
            appearance24.TextVAlignAsString = "Bottom";
            this.ulVerwendungszweck.Appearance = appearance24;
            this.ulVerwendungszweck.AutoSize = true;
            this.ulVerwendungszweck.Location = new System.Drawing.Point(13, 538);
            this.ulVerwendungszweck.Name = "ulVerwendungszweck";
            this.ulVerwendungszweck.Size = new System.Drawing.Size(103, 17);
            this.ulVerwendungszweck.TabIndex = 62;
            this.ulVerwendungszweck.Text = "Verwendungszweck";
            // 
            // uToolTipMngrAdata
            // 
            this.uToolTipMngrAdata.ContainingControl = this;
            // 
            // ulBIC
            // 
            appearance175.TextHAlignAsString = "Left";
            appearance175.TextVAlignAsString = "Bottom";
            this.ulBIC.Appearance = appearance175;
            this.ulBIC.AutoSize = true;
            this.ulBIC.Location = new System.Drawing.Point(13, 492);
            this.ulBIC.Name = "ulBIC";
            this.ulBIC.Size = new System.Drawing.Size(21, 17);
            this.ulBIC.TabIndex = 68;
            this.ulBIC.Text = "BIC";
            // 
            // ulIBAN
            // 
            appearance25.TextHAlignAsString = "Left";
            appearance25.TextVAlignAsString = "Bottom";
            this.ulIBAN.Appearance = appearance25;
            this.ulIBAN.AutoSize = true;
            this.ulIBAN.Location = new System.Drawing.Point(110, 492);
            this.ulIBAN.Name = "ulIBAN";
            this.ulIBAN.Size = new System.Drawing.Size(29, 17);
            this.ulIBAN.TabIndex = 69;
            this.ulIBAN.Text = "IBAN";
            // 
            // cmbBIC
            // 
            this.cmbBIC.Location = new System.Drawing.Point(13, 512);
            this.cmbBIC.MaxLength = 11;
            this.cmbBIC.Name = "cmbBIC";
            this.cmbBIC.Size = new System.Drawing.Size(91, 24);
            this.cmbBIC.TabIndex = 70;
            this.cmbBIC.Tag = "BIC";
            // 
            // cmbIBAN
            // 
            this.cmbIBAN.Location = new System.Drawing.Point(110, 512);
            this.cmbIBAN.MaxLength = 31;
            this.cmbIBAN.Name = "cmbIBAN";
            this.cmbIBAN.Size = new System.Drawing.Size(165, 24);
            this.cmbIBAN.TabIndex = 71;
            this.cmbIBAN.Tag = "IBAN";
            // 
            // UDAdataMainMask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ubtnBUTextEdit);
            this.Controls.Add(this.edBelegfeld1);
            this.Controls.Add(this.cmblKTR);
            this.Controls.Add(this.cmblRA);
            this.Controls.Add(this.cmblSA);
            this.Controls.Add(this.cmblBKZ);
            this.Controls.Add(this.edKonto);
            this.Controls.Add(this.btnKonto);
            this.Controls.Add(this.calBelegdatum);
            this.Controls.Add(this.calDatum);
            this.Controls.Add(this.edBeleg2);
            this.Controls.Add(this.cmblMW1);
            this.Controls.Add(this.edMwStBetrag1);
            this.Controls.Add(this.cmblMW2);
            this.Controls.Add(this.edMwStBetrag2);
            this.Controls.Add(this.edNetto);
            this.Controls.Add(this.edGKonto);
            this.Controls.Add(this.butGKonto);
            this.Controls.Add(this.cmblKST);
            this.Controls.Add(this.btnKST);
            this.Controls.Add(this.btnKTR);
            this.Controls.Add(this.edText);
            this.Controls.Add(this.cmblWKZ);
            this.Controls.Add(this.cmblZKZ);
            this.Controls.Add(this.edN_T);
            this.Controls.Add(this.calFaelligkeit);
            this.Controls.Add(this.edSK_Percent);
            this.Controls.Add(this.edSK_Abzug);
            this.Controls.Add(this.edSK_T);
            this.Controls.Add(this.calSK_Frist);
            this.Controls.Add(this.edAuftragsnummer);
            this.Controls.Add(this.cmbBLZ);
            this.Controls.Add(this.cmbBIC);
            this.Controls.Add(this.cmbBankkonto);
            this.Controls.Add(this.cmbIBAN);
            this.Controls.Add(this.edVerwendungszweck);
            this.Controls.Add(this.butUserSave);
            this.Controls.Add(this.edUmsatz);
            this.Controls.Add(this.ulBelegfeld1);
            this.Controls.Add(this.ulGKontoBeschr);
            this.Controls.Add(this.ulKontoBeschr);
            this.Controls.Add(this.ulSA);
            this.Controls.Add(this.ulBKZ);
            this.Controls.Add(this.ulKonto);
            this.Controls.Add(this.ulBrutto);
            this.Controls.Add(this.ulBelegdatum);
            this.Controls.Add(this.ulEngDatum);
            this.Controls.Add(this.ulBelegfeld_2);
            this.Controls.Add(this.ulMw1);
            this.Controls.Add(this.ulMwStBetrag1);
            this.Controls.Add(this.ulMw2);
            this.Controls.Add(this.ulMwStBetrag2);
            this.Controls.Add(this.ulNetto);
            this.Controls.Add(this.ulGegenkonto);
            this.Controls.Add(this.ulKST);
            this.Controls.Add(this.ulKTR);
            this.Controls.Add(this.ulBuchungstext);
            this.Controls.Add(this.ulWKZ);
            this.Controls.Add(this.ulZKZ);
            this.Controls.Add(this.ulN_T);
            this.Controls.Add(this.ulFaeligkeit);
            this.Controls.Add(this.ulSK_Percent);
            this.Controls.Add(this.ulSK_Abzug);
            this.Controls.Add(this.ulSK_T);
            this.Controls.Add(this.ulSK_Frist);
            this.Controls.Add(this.ulRA);
            this.Controls.Add(this.ulAuftragsnummer);
            this.Controls.Add(this.ulBIC);
            this.Controls.Add(this.ulBLZ);
            this.Controls.Add(this.ulIBAN);
            this.Controls.Add(this.ulBankkonto);
            this.Controls.Add(this.ulVerwendungszweck);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "UDAdataMainMask";
            this.Size = new System.Drawing.Size(286, 676);
            this.Load += new System.EventHandler(this.UDAdataMainMask_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dsAdataErfassung1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBelegfeld1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblKTR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblRA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblSA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblBKZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKonto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calBelegdatum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calDatum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBeleg2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblMW1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMwStBetrag1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblMW2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMwStBetrag2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNetto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edGKonto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblKST)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblWKZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmblZKZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edN_T)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calFaelligkeit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSK_Percent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSK_Abzug)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSK_T)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSK_Frist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAuftragsnummer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBLZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBankkonto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edVerwendungszweck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUmsatz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBIC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIBAN)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
