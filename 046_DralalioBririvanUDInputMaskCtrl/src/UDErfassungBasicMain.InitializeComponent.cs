/*
 * Builds the booking-entry control's child editors, labels and buttons, setting position, tab
 * order, Tag text and date formats, and wiring events to handlers in the same partial class. Every
 * ISupportInitialize control gets BeginInit before setup and EndInit after being added, inside
 * SuspendLayout/ResumeLayout. The SYS_STRING, SYS_DATUM, Netto, MwSt, Skonto and MWST fields start
 * hidden.
 */
using Infragistics.Documents.Excel;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dralalio;
using Dralalio.Common;
using Dralalio.Bririvan.DBUtils;
using Dralalio.Bririvan.UDDataUICtrl;
using Dralalio.Bririvan.UDDataUICtrl.DBAuswertung;
using Dralalio.Bririvan.UDDataUICtrl.DBSuche;
using Dralalio.Bririvan.UDDataUICtrl.Dialogs;
using Dralalio.Bririvan.UDDataUICtrl.FibuExtension;
using Dralalio.Bririvan.UDErfassungCtrl;
using Dralalio.Bririvan.UDFibu.UDErfassungCtrl.DBErfassung;
using Dralalio.Bririvan.UDFibu.UDErfassungCtrl.DBErfassung.DBErfassungVorlageExporter;
using Dralalio.Bririvan.UDFibu.UDErfassungCtrl.DBErfassung.UDOCRErfassung;
using Dralalio.Bririvan.UDFibu.UDErfassungCtrl.DBErfassung.UDOCRErfassung.ApacheRejection;
using Dralalio.Bririvan.UDFibu.UDErfassungCtrl.DBErfassung.UDOCRErfassung.DBKPlusManager;
using Dralalio.Bririvan.UDFibu.UDErfassungCtrl.DBErfassung.UDOCRErfassung.GermanParser;
using Dralalio.Bririvan.UDFibu.UDErfassungCtrl.DBErfassung.UDSEPA;
using Dralalio.Bririvan.UDFibu.UDErfassungCtrl.Utils;
using Dralalio.Bririvan.UDFibu.UDFibuMain.DBVorlagesManager;
using Dralalio.Bririvan.UDXBRL;
using Dralalio.UnidesCommon;
using UniBilling;
using UniBilling.Utils;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
	public partial class UDErfassungBasicMain : UDFibuValidatableCtrl, IErfassungMain, IErfassung, Dralalio.Bririvan.UDDataUICtrl.IIndexChanged, Dralalio.Bririvan.UDDataUICtrl.IPersonenKontenNrSelected
	{
		/// <summary>
		/// Most visible editors share Field_ValueChanged and InputControl_Enter, while the hidden
		/// amount and Skonto editors reuse edText_KeyDown. calLeistungsdatum gets no handlers at
		/// all.
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton1 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton2 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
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
            Infragistics.Win.ValueListItem valueListItem11 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem12 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem13 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem14 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem15 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem16 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem17 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem18 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem19 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem20 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem21 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem22 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem23 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem24 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem25 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton calculatorButton1 = new Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton(15);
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
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem26 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem27 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem28 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem29 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem30 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem31 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem32 = new Infragistics.Win.ValueListItem();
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
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton3 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton4 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton5 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton6 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton7 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton calculatorButton2 = new Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton(15);
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton8 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton dateButton9 = new Infragistics.Win.UltraWinSchedule.CalendarCombo.DateButton();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            this.ultraPopupControlContainer1 = new Infragistics.Win.Misc.UltraPopupControlContainer(this.components);
            this.butUserSave = new Infragistics.Win.Misc.UltraButton();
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
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ubtnKost1 = new Infragistics.Win.Misc.UltraButton();
            this.ubtnKost2 = new Infragistics.Win.Misc.UltraButton();
            this.ulKost1 = new Infragistics.Win.Misc.UltraLabel();
            this.ulKost2 = new Infragistics.Win.Misc.UltraLabel();
            this.cmbMWST = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel18 = new Infragistics.Win.Misc.UltraLabel();
            this.edSYS_STRING_01 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSYS_STRING_01 = new Infragistics.Win.Misc.UltraLabel();
            this.edSYS_STRING_02 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSYS_STRING_02 = new Infragistics.Win.Misc.UltraLabel();
            this.edSYS_STRING_03 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSYS_STRING_03 = new Infragistics.Win.Misc.UltraLabel();
            this.edSYS_STRING_04 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSYS_STRING_04 = new Infragistics.Win.Misc.UltraLabel();
            this.edSYS_STRING_05 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSYS_STRING_05 = new Infragistics.Win.Misc.UltraLabel();
            this.edSYS_STRING_06 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSYS_STRING_06 = new Infragistics.Win.Misc.UltraLabel();
            this.edSYS_STRING_09 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSYS_STRING_09 = new Infragistics.Win.Misc.UltraLabel();
            this.edSYS_STRING_08 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSYS_STRING_08 = new Infragistics.Win.Misc.UltraLabel();
            this.edSYS_STRING_07 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSYS_STRING_07 = new Infragistics.Win.Misc.UltraLabel();
            this.edSYS_STRING_10 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSYS_STRING_10 = new Infragistics.Win.Misc.UltraLabel();
            this.calSYS_DATUM_01 = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ulSYS_DATUM_01 = new Infragistics.Win.Misc.UltraLabel();
            this.calSYS_DATUM_02 = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ulSYS_DATUM_02 = new Infragistics.Win.Misc.UltraLabel();
            this.calSYS_DATUM_03 = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ulSYS_DATUM_03 = new Infragistics.Win.Misc.UltraLabel();
            this.calSYS_DATUM_04 = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ulSYS_DATUM_04 = new Infragistics.Win.Misc.UltraLabel();
            this.calSYS_DATUM_05 = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ulSYS_DATUM_05 = new Infragistics.Win.Misc.UltraLabel();
            this.edNetto = new Dralalio.UACommonUD.Felder.Controls.CCalcEditor();
            this.ulNetto = new Infragistics.Win.Misc.UltraLabel();
            this.edMwStBetrag1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulMwStBetrag1 = new Infragistics.Win.Misc.UltraLabel();
            this.edSK_Percent = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edSK_Abzug = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edSK_T = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.calSK_Frist = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.ulSK_Percent = new Infragistics.Win.Misc.UltraLabel();
            this.ulSK_Abzug = new Infragistics.Win.Misc.UltraLabel();
            this.ulSK_T = new Infragistics.Win.Misc.UltraLabel();
            this.ulSK_Frist = new Infragistics.Win.Misc.UltraLabel();
            this.edN_T = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulN_T = new Infragistics.Win.Misc.UltraLabel();
            this.calLeistungsdatum = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this.uLabelLeistungsdatum = new Infragistics.Win.Misc.UltraLabel();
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
            ((System.ComponentModel.ISupportInitialize)(this.cmbMWST)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_01)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_02)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_03)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_04)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_05)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_06)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_09)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_08)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_07)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSYS_DATUM_01)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSYS_DATUM_02)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSYS_DATUM_03)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSYS_DATUM_04)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSYS_DATUM_05)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNetto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMwStBetrag1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSK_Percent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSK_Abzug)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSK_T)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSK_Frist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edN_T)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calLeistungsdatum)).BeginInit();
            this.SuspendLayout();
            // 
            // butUserSave
            // 
            this.butUserSave.Location = new System.Drawing.Point(100, 343);
            this.butUserSave.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.butUserSave.Name = "butUserSave";
            this.butUserSave.Size = new System.Drawing.Size(81, 23);
            this.butUserSave.TabIndex = 15;
            this.butUserSave.Text = "Übernehmen";
            this.butUserSave.Click += new System.EventHandler(this.butUserSave_Click);
            // 
            // calFaelligkeit
            // 
            this.calFaelligkeit.AutoSize = false;
            dateButton1.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Today;
            this.calFaelligkeit.DateButtons.Add(dateButton1);
            this.calFaelligkeit.Format = "dd.MM.yy";
            this.calFaelligkeit.Location = new System.Drawing.Point(120, 302);
            this.calFaelligkeit.Name = "calFaelligkeit";
            this.calFaelligkeit.NonAutoSizeHeight = 21;
            this.calFaelligkeit.Size = new System.Drawing.Size(73, 24);
            this.calFaelligkeit.TabIndex = 13;
            this.calFaelligkeit.Tag = "Fälligkeit";
            this.calFaelligkeit.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            this.calFaelligkeit.ValueChanged += new System.EventHandler(this.Field_ValueChanged);
            this.calFaelligkeit.Enter += new System.EventHandler(this.InputControl_Enter);
            this.calFaelligkeit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.calFaelligkeit_KeyDown);
            this.calFaelligkeit.Leave += new System.EventHandler(this.calFaelligkeit_Leave);
            // 
            // calDatum
            // 
            this.calDatum.AutoSize = false;
            dateButton2.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Today;
            this.calDatum.DateButtons.Add(dateButton2);
            this.calDatum.Format = "dd.MM.yy";
            this.calDatum.Location = new System.Drawing.Point(115, 126);
            this.calDatum.Name = "calDatum";
            this.calDatum.NonAutoSizeHeight = 21;
            this.calDatum.Size = new System.Drawing.Size(73, 24);
            this.calDatum.TabIndex = 5;
            this.calDatum.Tag = "Datum";
            this.calDatum.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            this.calDatum.ValueChanged += new System.EventHandler(this.Field_ValueChanged);
            this.calDatum.Enter += new System.EventHandler(this.InputControl_Enter);
            this.calDatum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.calDatum_KeyDown);
            this.calDatum.Leave += new System.EventHandler(this.calDatum_Leave);
            // 
            // btnKonto
            // 
            this.btnKonto.Location = new System.Drawing.Point(258, 126);
            this.btnKonto.Name = "btnKonto";
            this.btnKonto.Size = new System.Drawing.Size(22, 24);
            this.btnKonto.TabIndex = 18;
            this.btnKonto.TabStop = false;
            this.btnKonto.Tag = "btnKonto";
            this.btnKonto.Text = "...";
            this.btnKonto.Click += new System.EventHandler(this.ubtnKonto_Click);
            // 
            // butGKonto
            // 
            this.butGKonto.Location = new System.Drawing.Point(258, 70);
            this.butGKonto.Name = "butGKonto";
            this.butGKonto.Size = new System.Drawing.Size(22, 24);
            this.butGKonto.TabIndex = 17;
            this.butGKonto.TabStop = false;
            this.butGKonto.Tag = "butGKonto";
            this.butGKonto.Text = "...";
            this.butGKonto.Click += new System.EventHandler(this.butGKonto_Click);
            // 
            // edUStID
            // 
            this.edUStID.Location = new System.Drawing.Point(177, 184);
            this.edUStID.Name = "edUStID";
            this.edUStID.Size = new System.Drawing.Size(103, 24);
            this.edUStID.TabIndex = 8;
            this.edUStID.Tag = "U.St.Id";
            this.edUStID.ValueChanged += new System.EventHandler(this.Field_ValueChanged);
            this.edUStID.Enter += new System.EventHandler(this.InputControl_Enter);
            this.edUStID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edUStID_KeyDown);
            this.edUStID.Leave += new System.EventHandler(this.edUStID_Leave_1);
            // 
            // edKonto
            // 
            this.edKonto.Location = new System.Drawing.Point(194, 126);
            this.edKonto.Name = "edKonto";
            this.edKonto.Size = new System.Drawing.Size(63, 24);
            this.edKonto.TabIndex = 6;
            this.edKonto.Tag = "Konto";
            this.edKonto.ValueChanged += new System.EventHandler(this.Field_ValueChanged);
            this.edKonto.Enter += new System.EventHandler(this.InputControl_Enter);
            this.edKonto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edKonto_KeyDown);
            this.edKonto.Leave += new System.EventHandler(this.edKonto_Leave);
            // 
            // edGKonto
            // 
            this.edGKonto.Location = new System.Drawing.Point(191, 70);
            this.edGKonto.Name = "edGKonto";
            this.edGKonto.Size = new System.Drawing.Size(66, 24);
            this.edGKonto.TabIndex = 3;
            this.edGKonto.Tag = "Gegenkonto";
            this.edGKonto.ValueChanged += new System.EventHandler(this.Field_ValueChanged);
            this.edGKonto.Enter += new System.EventHandler(this.InputControl_Enter);
            this.edGKonto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edGKonto_KeyDown);
            this.edGKonto.Leave += new System.EventHandler(this.edGKonto_Leave);
            // 
            // edKostMenge
            // 
            this.edKostMenge.Location = new System.Drawing.Point(177, 236);
            this.edKostMenge.Name = "edKostMenge";
            this.edKostMenge.Size = new System.Drawing.Size(103, 24);
            this.edKostMenge.TabIndex = 11;
            this.edKostMenge.Tag = "Kost Wert";
            this.edKostMenge.ValueChanged += new System.EventHandler(this.Field_ValueChanged);
            this.edKostMenge.Enter += new System.EventHandler(this.InputControl_Enter);
            this.edKostMenge.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edKostMenge_KeyDown);
            this.edKostMenge.Leave += new System.EventHandler(this.edKostMenge_Leave);
            // 
            // edKost2
            // 
            this.edKost2.Location = new System.Drawing.Point(90, 236);
            this.edKost2.Name = "edKost2";
            this.edKost2.Size = new System.Drawing.Size(58, 24);
            this.edKost2.TabIndex = 10;
            this.edKost2.Tag = "Kost 2";
            this.edKost2.ValueChanged += new System.EventHandler(this.Field_ValueChanged);
            this.edKost2.Enter += new System.EventHandler(this.InputControl_Enter);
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
            this.edKost1.ValueChanged += new System.EventHandler(this.Field_ValueChanged);
            this.edKost1.Enter += new System.EventHandler(this.InputControl_Enter);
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
            this.edText.ValueChanged += new System.EventHandler(this.Field_ValueChanged);
            this.edText.Enter += new System.EventHandler(this.InputControl_Enter);
            this.edText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            this.edText.Leave += new System.EventHandler(this.edText_Leave);
            // 
            // edBeleg2
            // 
            this.edBeleg2.Location = new System.Drawing.Point(4, 302);
            this.edBeleg2.Name = "edBeleg2";
            this.edBeleg2.Size = new System.Drawing.Size(110, 24);
            this.edBeleg2.TabIndex = 12;
            this.edBeleg2.Tag = "Belegfeld 2";
            this.edBeleg2.ValueChanged += new System.EventHandler(this.Field_ValueChanged);
            this.edBeleg2.Enter += new System.EventHandler(this.InputControl_Enter);
            this.edBeleg2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edBeleg2_KeyDown);
            this.edBeleg2.Leave += new System.EventHandler(this.edBeleg2_Leave);
            // 
            // edBeleg1
            // 
            this.edBeleg1.Location = new System.Drawing.Point(4, 126);
            this.edBeleg1.Name = "edBeleg1";
            this.edBeleg1.Size = new System.Drawing.Size(105, 24);
            this.edBeleg1.TabIndex = 4;
            this.edBeleg1.Tag = "Belegfeld 1";
            this.edBeleg1.ValueChanged += new System.EventHandler(this.Field_ValueChanged);
            this.edBeleg1.Enter += new System.EventHandler(this.InputControl_Enter);
            this.edBeleg1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edBeleg1_KeyDown);
            this.edBeleg1.Leave += new System.EventHandler(this.edBeleg1_Leave);
            // 
            // edBU
            // 
            this.edBU.Location = new System.Drawing.Point(150, 70);
            this.edBU.Name = "edBU";
            this.edBU.Size = new System.Drawing.Size(35, 24);
            this.edBU.TabIndex = 2;
            this.edBU.Tag = "BU";
            this.edBU.ValueChanged += new System.EventHandler(this.Field_ValueChanged);
            this.edBU.Enter += new System.EventHandler(this.InputControl_Enter);
            this.edBU.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edBU_KeyDown);
            this.edBU.Leave += new System.EventHandler(this.edBU_Leave);
            // 
            // edSH
            // 
            this.edSH.Location = new System.Drawing.Point(118, 70);
            this.edSH.Name = "edSH";
            this.edSH.NullText = "H";
            this.edSH.Size = new System.Drawing.Size(25, 24);
            this.edSH.TabIndex = 1;
            this.edSH.Tag = "SH";
            this.edSH.ValueChanged += new System.EventHandler(this.Field_ValueChanged);
            this.edSH.Enter += new System.EventHandler(this.InputControl_Enter);
            this.edSH.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edSH_KeyDown);
            // 
            // ultraLabel10
            // 
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Bottom";
            this.ultraLabel10.Appearance = appearance1;
            this.ultraLabel10.AutoSize = true;
            this.ultraLabel10.Location = new System.Drawing.Point(177, 168);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(37, 17);
            this.ultraLabel10.TabIndex = 32;
            this.ultraLabel10.Text = "USt-ID";
            // 
            // cmbWKZ
            // 
            this.cmbWKZ.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem1.DataValue = "EUR";
            valueListItem1.DisplayText = "EUR  Euro";
            valueListItem2.DataValue = "ATS";
            valueListItem2.DisplayText = "ATS  Österreichische Schilling";
            valueListItem3.DataValue = "BEF";
            valueListItem3.DisplayText = "BEF  Belgische Franc";
            valueListItem4.DataValue = "FIM";
            valueListItem4.DisplayText = "FIM  Finnmark";
            valueListItem5.DataValue = "FRF";
            valueListItem5.DisplayText = "FRF  Französische Franc";
            valueListItem6.DataValue = "IEP";
            valueListItem6.DisplayText = "IEP  Irische Pfund";
            valueListItem7.DataValue = "ITL";
            valueListItem7.DisplayText = "ITL  Italienische Lire";
            valueListItem8.DataValue = "LUF";
            valueListItem8.DisplayText = "LUF  Luxemburgische Franc";
            valueListItem9.DataValue = "NLG";
            valueListItem9.DisplayText = "NLG  Niederländische Gulden";
            valueListItem10.DataValue = "PTE";
            valueListItem10.DisplayText = "PTE  Portugiesische Escudos";
            valueListItem11.DataValue = "ESP";
            valueListItem11.DisplayText = "ESP  Spanische Pesetas";
            valueListItem12.DataValue = "CAD";
            valueListItem12.DisplayText = "CAD  Kanadische Dollar";
            valueListItem13.DataValue = "CHF";
            valueListItem13.DisplayText = "CHF  Schweizer Franken;";
            valueListItem14.DataValue = "CZK";
            valueListItem14.DisplayText = "CZK  Tschechische Kronen";
            valueListItem15.DataValue = "DKK";
            valueListItem15.DisplayText = "DKK  Dänische Kronen";
            valueListItem16.DataValue = "GBP";
            valueListItem16.DisplayText = "GBP  Britisches Pfund";
            valueListItem17.DataValue = "GRD";
            valueListItem17.DisplayText = "GRD  Griechische Drachmen";
            valueListItem18.DataValue = "HUF";
            valueListItem18.DisplayText = "HUF  Ungarische Forint";
            valueListItem19.DataValue = "HKD";
            valueListItem19.DisplayText = "HKD  Hongkong Dollar";
            valueListItem20.DataValue = "JPY";
            valueListItem20.DisplayText = "JPY  Japanische Yen";
            valueListItem21.DataValue = "NOK";
            valueListItem21.DisplayText = "NOK  Norwegische Kronen";
            valueListItem22.DataValue = "PLZ";
            valueListItem22.DisplayText = "PLZ  Polnische Zloty";
            valueListItem23.DataValue = "SEK";
            valueListItem23.DisplayText = "SEK  Schwedische Kronen";
            valueListItem24.DataValue = "USD";
            valueListItem24.DisplayText = "USD  US Dollar";
            valueListItem25.DataValue = "TND";
            valueListItem25.DisplayText = "TND  Tunesische Dinar";
            this.cmbWKZ.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5,
            valueListItem6,
            valueListItem7,
            valueListItem8,
            valueListItem9,
            valueListItem10,
            valueListItem11,
            valueListItem12,
            valueListItem13,
            valueListItem14,
            valueListItem15,
            valueListItem16,
            valueListItem17,
            valueListItem18,
            valueListItem19,
            valueListItem20,
            valueListItem21,
            valueListItem22,
            valueListItem23,
            valueListItem24,
            valueListItem25});
            this.cmbWKZ.Location = new System.Drawing.Point(4, 26);
            this.cmbWKZ.Name = "cmbWKZ";
            this.cmbWKZ.NullText = "EUR";
            this.cmbWKZ.Size = new System.Drawing.Size(78, 24);
            this.cmbWKZ.TabIndex = 16;
            this.cmbWKZ.TabStop = false;
            this.cmbWKZ.Tag = "Währung";
            this.cmbWKZ.ValueChanged += new System.EventHandler(this.Field_ValueChanged);
            this.cmbWKZ.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbWKZ_KeyDown);
            this.cmbWKZ.Leave += new System.EventHandler(this.cmbWKZ_Leave);
            // 
            // ultraLabel8
            // 
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Bottom";
            this.ultraLabel8.Appearance = appearance2;
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(194, 110);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(34, 17);
            this.ultraLabel8.TabIndex = 29;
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
            this.edUmsatz.ValueChanged += new System.EventHandler(this.Field_ValueChanged);
            this.edUmsatz.Enter += new System.EventHandler(this.InputControl_Enter);
            this.edUmsatz.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edUmsatz_KeyDown);
            this.edUmsatz.Leave += new System.EventHandler(this.edUmsatz_Leave);
            // 
            // ultraLabel14
            // 
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Bottom";
            this.ultraLabel14.Appearance = appearance3;
            this.ultraLabel14.AutoSize = true;
            this.ultraLabel14.Location = new System.Drawing.Point(177, 220);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(61, 17);
            this.ultraLabel14.TabIndex = 35;
            this.ultraLabel14.Text = "Kostmenge";
            // 
            // ulKonto
            // 
            appearance4.TextHAlignAsString = "Right";
            appearance4.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance4.TextVAlignAsString = "Bottom";
            this.ulKonto.Appearance = appearance4;
            this.ulKonto.Location = new System.Drawing.Point(7, 150);
            this.ulKonto.Name = "ulKonto";
            this.ulKonto.Size = new System.Drawing.Size(248, 14);
            this.ulKonto.TabIndex = 30;
            this.ulKonto.Text = "Konto";
            this.ulKonto.UseMnemonic = false;
            this.ulKonto.WrapText = false;
            // 
            // ultraLabel15
            // 
            appearance5.TextHAlignAsString = "Left";
            appearance5.TextVAlignAsString = "Bottom";
            this.ultraLabel15.Appearance = appearance5;
            this.ultraLabel15.AutoSize = true;
            this.ultraLabel15.Location = new System.Drawing.Point(90, 220);
            this.ultraLabel15.Name = "ultraLabel15";
            this.ultraLabel15.Size = new System.Drawing.Size(35, 17);
            this.ultraLabel15.TabIndex = 34;
            this.ultraLabel15.Text = "Kost 2";
            // 
            // ulGKontoName
            // 
            appearance6.TextHAlignAsString = "Right";
            appearance6.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance6.TextVAlignAsString = "Bottom";
            this.ulGKontoName.Appearance = appearance6;
            this.ulGKontoName.Location = new System.Drawing.Point(6, 94);
            this.ulGKontoName.Name = "ulGKontoName";
            this.ulGKontoName.Size = new System.Drawing.Size(249, 14);
            this.ulGKontoName.TabIndex = 26;
            this.ulGKontoName.Text = "Gegenkonto";
            this.ulGKontoName.WrapText = false;
            // 
            // ultraLabel13
            // 
            appearance7.TextHAlignAsString = "Left";
            appearance7.TextVAlignAsString = "Bottom";
            this.ultraLabel13.Appearance = appearance7;
            this.ultraLabel13.AutoSize = true;
            this.ultraLabel13.Location = new System.Drawing.Point(4, 220);
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Size = new System.Drawing.Size(35, 17);
            this.ultraLabel13.TabIndex = 33;
            this.ultraLabel13.Text = "Kost 1";
            // 
            // ultraLabel4
            // 
            appearance8.TextHAlignAsString = "Left";
            appearance8.TextVAlignAsString = "Bottom";
            this.ultraLabel4.Appearance = appearance8;
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(191, 54);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(66, 17);
            this.ultraLabel4.TabIndex = 25;
            this.ultraLabel4.Tag = "";
            this.ultraLabel4.Text = "Gegenkonto";
            // 
            // ultraLabel9
            // 
            appearance9.TextHAlignAsString = "Left";
            appearance9.TextVAlignAsString = "Bottom";
            this.ultraLabel9.Appearance = appearance9;
            this.ultraLabel9.AutoSize = true;
            this.ultraLabel9.Location = new System.Drawing.Point(4, 168);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(25, 17);
            this.ultraLabel9.TabIndex = 31;
            this.ultraLabel9.Text = "Text";
            // 
            // ultraLabel16
            // 
            appearance10.TextHAlignAsString = "Left";
            appearance10.TextVAlignAsString = "Bottom";
            this.ultraLabel16.Appearance = appearance10;
            this.ultraLabel16.AutoSize = true;
            this.ultraLabel16.Location = new System.Drawing.Point(4, 286);
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Size = new System.Drawing.Size(60, 17);
            this.ultraLabel16.TabIndex = 38;
            this.ultraLabel16.Text = "Belegfeld 2";
            // 
            // ultraLabel17
            // 
            appearance11.TextHAlignAsString = "Left";
            appearance11.TextVAlignAsString = "Bottom";
            this.ultraLabel17.Appearance = appearance11;
            this.ultraLabel17.AutoSize = true;
            this.ultraLabel17.Location = new System.Drawing.Point(120, 286);
            this.ultraLabel17.Name = "ultraLabel17";
            this.ultraLabel17.Size = new System.Drawing.Size(49, 17);
            this.ultraLabel17.TabIndex = 39;
            this.ultraLabel17.Text = "Fälligkeit";
            // 
            // ultraLabel7
            // 
            appearance12.TextHAlignAsString = "Left";
            appearance12.TextVAlignAsString = "Bottom";
            this.ultraLabel7.Appearance = appearance12;
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.Location = new System.Drawing.Point(115, 110);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(38, 17);
            this.ultraLabel7.TabIndex = 28;
            this.ultraLabel7.Text = "Datum";
            // 
            // ultraLabel11
            // 
            appearance13.TextHAlignAsString = "Left";
            appearance13.TextVAlignAsString = "Bottom";
            this.ultraLabel11.Appearance = appearance13;
            this.ultraLabel11.AutoSize = true;
            this.ultraLabel11.Location = new System.Drawing.Point(4, 110);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(60, 17);
            this.ultraLabel11.TabIndex = 27;
            this.ultraLabel11.Text = "Belegfeld 1";
            // 
            // ultraLabel5
            // 
            appearance14.TextHAlignAsString = "Left";
            appearance14.TextVAlignAsString = "Bottom";
            this.ultraLabel5.Appearance = appearance14;
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(117, 54);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(23, 17);
            this.ultraLabel5.TabIndex = 23;
            this.ultraLabel5.Text = "S/H";
            // 
            // ultraLabel3
            // 
            appearance15.TextHAlignAsString = "Left";
            appearance15.TextVAlignAsString = "Bottom";
            this.ultraLabel3.Appearance = appearance15;
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(150, 54);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(16, 17);
            this.ultraLabel3.TabIndex = 24;
            this.ultraLabel3.Text = "SL";
            // 
            // ultraLabel2
            // 
            appearance16.TextHAlignAsString = "Left";
            appearance16.TextVAlignAsString = "Bottom";
            this.ultraLabel2.Appearance = appearance16;
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(3, 54);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(41, 17);
            this.ultraLabel2.TabIndex = 22;
            this.ultraLabel2.Text = "Umsatz";
            // 
            // ultraLabel1
            // 
            appearance17.TextHAlignAsString = "Left";
            appearance17.TextVAlignAsString = "Bottom";
            this.ultraLabel1.Appearance = appearance17;
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(4, 9);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(28, 17);
            this.ultraLabel1.TabIndex = 21;
            this.ultraLabel1.Text = "WKZ";
            // 
            // ubtnKost1
            // 
            this.ubtnKost1.Location = new System.Drawing.Point(62, 236);
            this.ubtnKost1.Name = "ubtnKost1";
            this.ubtnKost1.Size = new System.Drawing.Size(22, 24);
            this.ubtnKost1.TabIndex = 19;
            this.ubtnKost1.TabStop = false;
            this.ubtnKost1.Tag = "btnKost1";
            this.ubtnKost1.Text = "...";
            this.ubtnKost1.Click += new System.EventHandler(this.ubtnKost1_Click);
            // 
            // ubtnKost2
            // 
            this.ubtnKost2.Location = new System.Drawing.Point(149, 236);
            this.ubtnKost2.Name = "ubtnKost2";
            this.ubtnKost2.Size = new System.Drawing.Size(22, 24);
            this.ubtnKost2.TabIndex = 20;
            this.ubtnKost2.TabStop = false;
            this.ubtnKost2.Tag = "btnKost2";
            this.ubtnKost2.Text = "...";
            this.ubtnKost2.Click += new System.EventHandler(this.ubtnKost2_Click);
            // 
            // ulKost1
            // 
            appearance18.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance18.TextVAlignAsString = "Bottom";
            this.ulKost1.Appearance = appearance18;
            this.ulKost1.Location = new System.Drawing.Point(4, 260);
            this.ulKost1.Name = "ulKost1";
            this.ulKost1.Size = new System.Drawing.Size(79, 14);
            this.ulKost1.TabIndex = 36;
            this.ulKost1.Text = "Kost 1";
            this.ulKost1.UseMnemonic = false;
            this.ulKost1.WrapText = false;
            // 
            // ulKost2
            // 
            appearance19.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance19.TextVAlignAsString = "Bottom";
            this.ulKost2.Appearance = appearance19;
            this.ulKost2.Location = new System.Drawing.Point(90, 260);
            this.ulKost2.Name = "ulKost2";
            this.ulKost2.Size = new System.Drawing.Size(83, 14);
            this.ulKost2.TabIndex = 37;
            this.ulKost2.Text = "Kost 2";
            this.ulKost2.UseMnemonic = false;
            this.ulKost2.WrapText = false;
            // 
            // cmbMWST
            // 
            this.cmbMWST.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
            valueListItem26.DataValue = "0,0";
            valueListItem26.DisplayText = "0,0";
            valueListItem27.DataValue = "5,0";
            valueListItem27.DisplayText = "5,0";
            valueListItem28.DataValue = "7,0";
            valueListItem28.DisplayText = "7,0";
            valueListItem29.DataValue = "10,7";
            valueListItem29.DisplayText = "10,7";
            valueListItem30.DataValue = "16,0";
            valueListItem30.DisplayText = "16,0";
            valueListItem31.DataValue = "19,0";
            valueListItem31.DisplayText = "19,0";
            valueListItem32.DataValue = "30,0";
            valueListItem32.DisplayText = "30,0";
            this.cmbMWST.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem26,
            valueListItem27,
            valueListItem28,
            valueListItem29,
            valueListItem30,
            valueListItem31,
            valueListItem32});
            this.cmbMWST.Location = new System.Drawing.Point(200, 26);
            this.cmbMWST.Name = "cmbMWST";
            this.cmbMWST.NullText = "0,00";
            this.cmbMWST.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbMWST.Size = new System.Drawing.Size(80, 24);
            this.cmbMWST.TabIndex = 41;
            this.cmbMWST.Tag = "MWST";
            this.cmbMWST.Visible = false;
            this.cmbMWST.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbMWST_KeyDown);
            this.cmbMWST.Leave += new System.EventHandler(this.cmbMWST_Leave);
            // 
            // ultraLabel18
            // 
            appearance20.TextHAlignAsString = "Left";
            appearance20.TextVAlignAsString = "Bottom";
            this.ultraLabel18.Appearance = appearance20;
            this.ultraLabel18.AutoSize = true;
            this.ultraLabel18.Location = new System.Drawing.Point(200, 9);
            this.ultraLabel18.Name = "ultraLabel18";
            this.ultraLabel18.Size = new System.Drawing.Size(60, 17);
            this.ultraLabel18.TabIndex = 40;
            this.ultraLabel18.Text = "Mw. Steuer";
            this.ultraLabel18.Visible = false;
            // 
            // edSYS_STRING_01
            // 
            this.edSYS_STRING_01.AutoSize = false;
            this.edSYS_STRING_01.Location = new System.Drawing.Point(7, 399);
            this.edSYS_STRING_01.Name = "edSYS_STRING_01";
            this.edSYS_STRING_01.Size = new System.Drawing.Size(37, 24);
            this.edSYS_STRING_01.TabIndex = 42;
            this.edSYS_STRING_01.Tag = "SYS_STRING_01";
            this.edSYS_STRING_01.Visible = false;
            // 
            // ulSYS_STRING_01
            // 
            appearance21.TextHAlignAsString = "Left";
            appearance21.TextVAlignAsString = "Bottom";
            this.ulSYS_STRING_01.Appearance = appearance21;
            this.ulSYS_STRING_01.Location = new System.Drawing.Point(7, 383);
            this.ulSYS_STRING_01.Name = "ulSYS_STRING_01";
            this.ulSYS_STRING_01.Size = new System.Drawing.Size(37, 17);
            this.ulSYS_STRING_01.TabIndex = 65;
            this.ulSYS_STRING_01.Text = "SYS_STRING_01";
            this.ulSYS_STRING_01.Visible = false;
            // 
            // edSYS_STRING_02
            // 
            this.edSYS_STRING_02.Location = new System.Drawing.Point(51, 399);
            this.edSYS_STRING_02.Name = "edSYS_STRING_02";
            this.edSYS_STRING_02.Size = new System.Drawing.Size(31, 24);
            this.edSYS_STRING_02.TabIndex = 43;
            this.edSYS_STRING_02.Tag = "SYS_STRING_02";
            this.edSYS_STRING_02.Visible = false;
            // 
            // ulSYS_STRING_02
            // 
            appearance22.TextHAlignAsString = "Left";
            appearance22.TextVAlignAsString = "Bottom";
            this.ulSYS_STRING_02.Appearance = appearance22;
            this.ulSYS_STRING_02.Location = new System.Drawing.Point(51, 383);
            this.ulSYS_STRING_02.Name = "ulSYS_STRING_02";
            this.ulSYS_STRING_02.Size = new System.Drawing.Size(30, 17);
            this.ulSYS_STRING_02.TabIndex = 66;
            this.ulSYS_STRING_02.Text = "SYS_STRING_02";
            this.ulSYS_STRING_02.Visible = false;
            // 
            // edSYS_STRING_03
            // 
            this.edSYS_STRING_03.Location = new System.Drawing.Point(88, 399);
            this.edSYS_STRING_03.Name = "edSYS_STRING_03";
            this.edSYS_STRING_03.Size = new System.Drawing.Size(31, 24);
            this.edSYS_STRING_03.TabIndex = 44;
            this.edSYS_STRING_03.Tag = "SYS_STRING_03";
            this.edSYS_STRING_03.Visible = false;
            // 
            // ulSYS_STRING_03
            // 
            appearance23.TextHAlignAsString = "Left";
            appearance23.TextVAlignAsString = "Bottom";
            this.ulSYS_STRING_03.Appearance = appearance23;
            this.ulSYS_STRING_03.Location = new System.Drawing.Point(88, 383);
            this.ulSYS_STRING_03.Name = "ulSYS_STRING_03";
            this.ulSYS_STRING_03.Size = new System.Drawing.Size(30, 17);
            this.ulSYS_STRING_03.TabIndex = 67;
            this.ulSYS_STRING_03.Text = "SYS_STRING_03";
            this.ulSYS_STRING_03.Visible = false;
            // 
            // edSYS_STRING_04
            // 
            this.edSYS_STRING_04.Location = new System.Drawing.Point(125, 399);
            this.edSYS_STRING_04.Name = "edSYS_STRING_04";
            this.edSYS_STRING_04.Size = new System.Drawing.Size(36, 24);
            this.edSYS_STRING_04.TabIndex = 45;
            this.edSYS_STRING_04.Tag = "SYS_STRING_04";
            this.edSYS_STRING_04.Visible = false;
            // 
            // ulSYS_STRING_04
            // 
            appearance24.TextHAlignAsString = "Left";
            appearance24.TextVAlignAsString = "Bottom";
            this.ulSYS_STRING_04.Appearance = appearance24;
            this.ulSYS_STRING_04.Location = new System.Drawing.Point(125, 383);
            this.ulSYS_STRING_04.Name = "ulSYS_STRING_04";
            this.ulSYS_STRING_04.Size = new System.Drawing.Size(35, 17);
            this.ulSYS_STRING_04.TabIndex = 68;
            this.ulSYS_STRING_04.Text = "SYS_STRING_04";
            this.ulSYS_STRING_04.Visible = false;
            // 
            // edSYS_STRING_05
            // 
            this.edSYS_STRING_05.Location = new System.Drawing.Point(167, 399);
            this.edSYS_STRING_05.Name = "edSYS_STRING_05";
            this.edSYS_STRING_05.Size = new System.Drawing.Size(31, 24);
            this.edSYS_STRING_05.TabIndex = 46;
            this.edSYS_STRING_05.Tag = "SYS_STRING_05";
            this.edSYS_STRING_05.Visible = false;
            // 
            // ulSYS_STRING_05
            // 
            appearance25.TextHAlignAsString = "Left";
            appearance25.TextVAlignAsString = "Bottom";
            this.ulSYS_STRING_05.Appearance = appearance25;
            this.ulSYS_STRING_05.Location = new System.Drawing.Point(167, 383);
            this.ulSYS_STRING_05.Name = "ulSYS_STRING_05";
            this.ulSYS_STRING_05.Size = new System.Drawing.Size(30, 17);
            this.ulSYS_STRING_05.TabIndex = 69;
            this.ulSYS_STRING_05.Text = "SYS_STRING_05";
            this.ulSYS_STRING_05.Visible = false;
            // 
            // edSYS_STRING_06
            // 
            this.edSYS_STRING_06.Location = new System.Drawing.Point(204, 399);
            this.edSYS_STRING_06.Name = "edSYS_STRING_06";
            this.edSYS_STRING_06.Size = new System.Drawing.Size(28, 24);
            this.edSYS_STRING_06.TabIndex = 47;
            this.edSYS_STRING_06.Tag = "SYS_STRING_06";
            this.edSYS_STRING_06.Visible = false;
            // 
            // ulSYS_STRING_06
            // 
            appearance26.TextHAlignAsString = "Left";
            appearance26.TextVAlignAsString = "Bottom";
            this.ulSYS_STRING_06.Appearance = appearance26;
            this.ulSYS_STRING_06.Location = new System.Drawing.Point(204, 383);
            this.ulSYS_STRING_06.Name = "ulSYS_STRING_06";
            this.ulSYS_STRING_06.Size = new System.Drawing.Size(27, 17);
            this.ulSYS_STRING_06.TabIndex = 70;
            this.ulSYS_STRING_06.Text = "SYS_STRING_01";
            this.ulSYS_STRING_06.Visible = false;
            // 
            // edSYS_STRING_09
            // 
            this.edSYS_STRING_09.Location = new System.Drawing.Point(51, 445);
            this.edSYS_STRING_09.Name = "edSYS_STRING_09";
            this.edSYS_STRING_09.Size = new System.Drawing.Size(31, 24);
            this.edSYS_STRING_09.TabIndex = 50;
            this.edSYS_STRING_09.Tag = "SYS_STRING_09";
            this.edSYS_STRING_09.Visible = false;
            // 
            // ulSYS_STRING_09
            // 
            appearance27.TextHAlignAsString = "Left";
            appearance27.TextVAlignAsString = "Bottom";
            this.ulSYS_STRING_09.Appearance = appearance27;
            this.ulSYS_STRING_09.Location = new System.Drawing.Point(51, 429);
            this.ulSYS_STRING_09.Name = "ulSYS_STRING_09";
            this.ulSYS_STRING_09.Size = new System.Drawing.Size(30, 17);
            this.ulSYS_STRING_09.TabIndex = 73;
            this.ulSYS_STRING_09.Text = "SYS_STRING_09";
            this.ulSYS_STRING_09.Visible = false;
            // 
            // edSYS_STRING_08
            // 
            this.edSYS_STRING_08.Location = new System.Drawing.Point(6, 445);
            this.edSYS_STRING_08.Name = "edSYS_STRING_08";
            this.edSYS_STRING_08.Size = new System.Drawing.Size(38, 24);
            this.edSYS_STRING_08.TabIndex = 49;
            this.edSYS_STRING_08.Tag = "SYS_STRING_08";
            this.edSYS_STRING_08.Visible = false;
            // 
            // ulSYS_STRING_08
            // 
            appearance28.TextHAlignAsString = "Left";
            appearance28.TextVAlignAsString = "Bottom";
            this.ulSYS_STRING_08.Appearance = appearance28;
            this.ulSYS_STRING_08.Location = new System.Drawing.Point(6, 429);
            this.ulSYS_STRING_08.Name = "ulSYS_STRING_08";
            this.ulSYS_STRING_08.Size = new System.Drawing.Size(37, 17);
            this.ulSYS_STRING_08.TabIndex = 72;
            this.ulSYS_STRING_08.Text = "SYS_STRING_08";
            this.ulSYS_STRING_08.Visible = false;
            // 
            // edSYS_STRING_07
            // 
            this.edSYS_STRING_07.Location = new System.Drawing.Point(237, 399);
            this.edSYS_STRING_07.Name = "edSYS_STRING_07";
            this.edSYS_STRING_07.Size = new System.Drawing.Size(37, 24);
            this.edSYS_STRING_07.TabIndex = 48;
            this.edSYS_STRING_07.Tag = "SYS_STRING_07";
            this.edSYS_STRING_07.Visible = false;
            // 
            // ulSYS_STRING_07
            // 
            appearance29.TextHAlignAsString = "Left";
            appearance29.TextVAlignAsString = "Bottom";
            this.ulSYS_STRING_07.Appearance = appearance29;
            this.ulSYS_STRING_07.Location = new System.Drawing.Point(237, 383);
            this.ulSYS_STRING_07.Name = "ulSYS_STRING_07";
            this.ulSYS_STRING_07.Size = new System.Drawing.Size(36, 17);
            this.ulSYS_STRING_07.TabIndex = 71;
            this.ulSYS_STRING_07.Text = "SYS_STRING_07";
            this.ulSYS_STRING_07.Visible = false;
            // 
            // edSYS_STRING_10
            // 
            this.edSYS_STRING_10.Location = new System.Drawing.Point(88, 445);
            this.edSYS_STRING_10.Name = "edSYS_STRING_10";
            this.edSYS_STRING_10.Size = new System.Drawing.Size(31, 24);
            this.edSYS_STRING_10.TabIndex = 51;
            this.edSYS_STRING_10.Tag = "SYS_STRING_10";
            this.edSYS_STRING_10.Visible = false;
            // 
            // ulSYS_STRING_10
            // 
            appearance30.TextHAlignAsString = "Left";
            appearance30.TextVAlignAsString = "Bottom";
            this.ulSYS_STRING_10.Appearance = appearance30;
            this.ulSYS_STRING_10.Location = new System.Drawing.Point(88, 429);
            this.ulSYS_STRING_10.Name = "ulSYS_STRING_10";
            this.ulSYS_STRING_10.Size = new System.Drawing.Size(30, 17);
            this.ulSYS_STRING_10.TabIndex = 74;
            this.ulSYS_STRING_10.Text = "SYS_STRING_10";
            this.ulSYS_STRING_10.Visible = false;
            // 
            // calSYS_DATUM_01
            // 
            this.calSYS_DATUM_01.AutoSize = false;
            dateButton3.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Today;
            this.calSYS_DATUM_01.DateButtons.Add(dateButton3);
            this.calSYS_DATUM_01.Format = "dd.MM.yy";
            this.calSYS_DATUM_01.Location = new System.Drawing.Point(125, 445);
            this.calSYS_DATUM_01.Name = "calSYS_DATUM_01";
            this.calSYS_DATUM_01.NonAutoSizeHeight = 21;
            this.calSYS_DATUM_01.Size = new System.Drawing.Size(35, 24);
            this.calSYS_DATUM_01.TabIndex = 52;
            this.calSYS_DATUM_01.Tag = "SYS_DATUM_01";
            this.calSYS_DATUM_01.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            this.calSYS_DATUM_01.Visible = false;
            // 
            // ulSYS_DATUM_01
            // 
            appearance31.TextHAlignAsString = "Left";
            appearance31.TextVAlignAsString = "Bottom";
            this.ulSYS_DATUM_01.Appearance = appearance31;
            this.ulSYS_DATUM_01.Location = new System.Drawing.Point(125, 429);
            this.ulSYS_DATUM_01.Name = "ulSYS_DATUM_01";
            this.ulSYS_DATUM_01.Size = new System.Drawing.Size(36, 17);
            this.ulSYS_DATUM_01.TabIndex = 75;
            this.ulSYS_DATUM_01.Text = "SYS_DATUM_01";
            this.ulSYS_DATUM_01.Visible = false;
            // 
            // calSYS_DATUM_02
            // 
            this.calSYS_DATUM_02.AutoSize = false;
            dateButton4.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Today;
            this.calSYS_DATUM_02.DateButtons.Add(dateButton4);
            this.calSYS_DATUM_02.Format = "dd.MM.yy";
            this.calSYS_DATUM_02.Location = new System.Drawing.Point(167, 446);
            this.calSYS_DATUM_02.Name = "calSYS_DATUM_02";
            this.calSYS_DATUM_02.NonAutoSizeHeight = 21;
            this.calSYS_DATUM_02.Size = new System.Drawing.Size(31, 24);
            this.calSYS_DATUM_02.TabIndex = 53;
            this.calSYS_DATUM_02.Tag = "SYS_DATUM_02";
            this.calSYS_DATUM_02.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            this.calSYS_DATUM_02.Visible = false;
            // 
            // ulSYS_DATUM_02
            // 
            appearance32.TextHAlignAsString = "Left";
            appearance32.TextVAlignAsString = "Bottom";
            this.ulSYS_DATUM_02.Appearance = appearance32;
            this.ulSYS_DATUM_02.Location = new System.Drawing.Point(167, 430);
            this.ulSYS_DATUM_02.Name = "ulSYS_DATUM_02";
            this.ulSYS_DATUM_02.Size = new System.Drawing.Size(32, 17);
            this.ulSYS_DATUM_02.TabIndex = 76;
            this.ulSYS_DATUM_02.Text = "SYS_DATUM_02";
            this.ulSYS_DATUM_02.Visible = false;
            // 
            // calSYS_DATUM_03
            // 
            this.calSYS_DATUM_03.AutoSize = false;
            dateButton5.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Today;
            this.calSYS_DATUM_03.DateButtons.Add(dateButton5);
            this.calSYS_DATUM_03.Format = "dd.MM.yy";
            this.calSYS_DATUM_03.Location = new System.Drawing.Point(204, 446);
            this.calSYS_DATUM_03.Name = "calSYS_DATUM_03";
            this.calSYS_DATUM_03.NonAutoSizeHeight = 21;
            this.calSYS_DATUM_03.Size = new System.Drawing.Size(28, 24);
            this.calSYS_DATUM_03.TabIndex = 54;
            this.calSYS_DATUM_03.Tag = "SYS_DATUM_03";
            this.calSYS_DATUM_03.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            this.calSYS_DATUM_03.Visible = false;
            // 
            // ulSYS_DATUM_03
            // 
            appearance33.TextHAlignAsString = "Left";
            appearance33.TextVAlignAsString = "Bottom";
            this.ulSYS_DATUM_03.Appearance = appearance33;
            this.ulSYS_DATUM_03.Location = new System.Drawing.Point(204, 430);
            this.ulSYS_DATUM_03.Name = "ulSYS_DATUM_03";
            this.ulSYS_DATUM_03.Size = new System.Drawing.Size(29, 17);
            this.ulSYS_DATUM_03.TabIndex = 77;
            this.ulSYS_DATUM_03.Text = "SYS_DATUM_03";
            this.ulSYS_DATUM_03.Visible = false;
            // 
            // calSYS_DATUM_04
            // 
            this.calSYS_DATUM_04.AutoSize = false;
            dateButton6.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Today;
            this.calSYS_DATUM_04.DateButtons.Add(dateButton6);
            this.calSYS_DATUM_04.Format = "dd.MM.yy";
            this.calSYS_DATUM_04.Location = new System.Drawing.Point(237, 446);
            this.calSYS_DATUM_04.Name = "calSYS_DATUM_04";
            this.calSYS_DATUM_04.NonAutoSizeHeight = 21;
            this.calSYS_DATUM_04.Size = new System.Drawing.Size(37, 24);
            this.calSYS_DATUM_04.TabIndex = 55;
            this.calSYS_DATUM_04.Tag = "SYS_DATUM_04";
            this.calSYS_DATUM_04.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            this.calSYS_DATUM_04.Visible = false;
            // 
            // ulSYS_DATUM_04
            // 
            appearance34.TextHAlignAsString = "Left";
            appearance34.TextVAlignAsString = "Bottom";
            this.ulSYS_DATUM_04.Appearance = appearance34;
            this.ulSYS_DATUM_04.Location = new System.Drawing.Point(237, 430);
            this.ulSYS_DATUM_04.Name = "ulSYS_DATUM_04";
            this.ulSYS_DATUM_04.Size = new System.Drawing.Size(38, 17);
            this.ulSYS_DATUM_04.TabIndex = 78;
            this.ulSYS_DATUM_04.Text = "SYS_DATUM_04";
            this.ulSYS_DATUM_04.Visible = false;
            // 
            // calSYS_DATUM_05
            // 
            this.calSYS_DATUM_05.AutoSize = false;
            dateButton7.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Today;
            this.calSYS_DATUM_05.DateButtons.Add(dateButton7);
            this.calSYS_DATUM_05.Format = "dd.MM.yy";
            this.calSYS_DATUM_05.Location = new System.Drawing.Point(6, 499);
            this.calSYS_DATUM_05.Name = "calSYS_DATUM_05";
            this.calSYS_DATUM_05.NonAutoSizeHeight = 21;
            this.calSYS_DATUM_05.Size = new System.Drawing.Size(38, 24);
            this.calSYS_DATUM_05.TabIndex = 56;
            this.calSYS_DATUM_05.Tag = "SYS_DATUM_05";
            this.calSYS_DATUM_05.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            this.calSYS_DATUM_05.Visible = false;
            // 
            // ulSYS_DATUM_05
            // 
            appearance35.TextHAlignAsString = "Left";
            appearance35.TextVAlignAsString = "Bottom";
            this.ulSYS_DATUM_05.Appearance = appearance35;
            this.ulSYS_DATUM_05.Location = new System.Drawing.Point(6, 483);
            this.ulSYS_DATUM_05.Name = "ulSYS_DATUM_05";
            this.ulSYS_DATUM_05.Size = new System.Drawing.Size(39, 17);
            this.ulSYS_DATUM_05.TabIndex = 79;
            this.ulSYS_DATUM_05.Text = "SYS_DATUM_05";
            this.ulSYS_DATUM_05.Visible = false;
            // 
            // edNetto
            // 
            calculatorButton2.Key = ".";
            calculatorButton2.KeyCodeAlternateValue = 190;
            calculatorButton2.KeyCodeValue = 110;
            calculatorButton2.Text = ",";
            this.edNetto.Buttons.AddRange(new Infragistics.Win.UltraWinEditors.UltraWinCalc.CalculatorButton[] {
            calculatorButton2});
            this.edNetto.Enabled = false;
            this.edNetto.Location = new System.Drawing.Point(112, 498);
            this.edNetto.Name = "edNetto";
            this.edNetto.Size = new System.Drawing.Size(37, 24);
            this.edNetto.TabIndex = 58;
            this.edNetto.Tag = "Netto";
            this.edNetto.Visible = false;
            this.edNetto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            this.edNetto.Leave += new System.EventHandler(this.edNetto_Leave);
            // 
            // ulNetto
            // 
            appearance36.TextHAlignAsString = "Left";
            appearance36.TextVAlignAsString = "Bottom";
            this.ulNetto.Appearance = appearance36;
            this.ulNetto.Location = new System.Drawing.Point(112, 479);
            this.ulNetto.Name = "ulNetto";
            this.ulNetto.Size = new System.Drawing.Size(32, 17);
            this.ulNetto.TabIndex = 81;
            this.ulNetto.Text = "Netto";
            this.ulNetto.Visible = false;
            // 
            // edMwStBetrag1
            // 
            this.edMwStBetrag1.Location = new System.Drawing.Point(51, 499);
            this.edMwStBetrag1.Name = "edMwStBetrag1";
            this.edMwStBetrag1.Size = new System.Drawing.Size(55, 24);
            this.edMwStBetrag1.TabIndex = 57;
            this.edMwStBetrag1.Tag = "MwSt-Betrag 1";
            this.edMwStBetrag1.Visible = false;
            this.edMwStBetrag1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            this.edMwStBetrag1.Leave += new System.EventHandler(this.edMwStBetrag1_Leave);
            // 
            // ulMwStBetrag1
            // 
            appearance37.TextHAlignAsString = "Left";
            appearance37.TextVAlignAsString = "Bottom";
            this.ulMwStBetrag1.Appearance = appearance37;
            this.ulMwStBetrag1.Location = new System.Drawing.Point(51, 480);
            this.ulMwStBetrag1.Name = "ulMwStBetrag1";
            this.ulMwStBetrag1.Size = new System.Drawing.Size(56, 17);
            this.ulMwStBetrag1.TabIndex = 80;
            this.ulMwStBetrag1.Text = "MwSt-Betrag 1";
            this.ulMwStBetrag1.Visible = false;
            // 
            // edSK_Percent
            // 
            this.edSK_Percent.Location = new System.Drawing.Point(153, 498);
            this.edSK_Percent.Name = "edSK_Percent";
            this.edSK_Percent.Size = new System.Drawing.Size(33, 24);
            this.edSK_Percent.TabIndex = 59;
            this.edSK_Percent.Tag = "Sk-%";
            this.edSK_Percent.Visible = false;
            this.edSK_Percent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            this.edSK_Percent.Leave += new System.EventHandler(this.edSK_Percent_Leave);
            // 
            // edSK_Abzug
            // 
            this.edSK_Abzug.Location = new System.Drawing.Point(191, 499);
            this.edSK_Abzug.Name = "edSK_Abzug";
            this.edSK_Abzug.Size = new System.Drawing.Size(44, 24);
            this.edSK_Abzug.TabIndex = 60;
            this.edSK_Abzug.Tag = "Skontoabzug";
            this.edSK_Abzug.Visible = false;
            this.edSK_Abzug.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            this.edSK_Abzug.Leave += new System.EventHandler(this.edSK_Abzug_Leave);
            // 
            // edSK_T
            // 
            this.edSK_T.Location = new System.Drawing.Point(237, 498);
            this.edSK_T.Name = "edSK_T";
            this.edSK_T.Size = new System.Drawing.Size(36, 24);
            this.edSK_T.TabIndex = 61;
            this.edSK_T.Tag = "SK-T";
            this.edSK_T.Visible = false;
            this.edSK_T.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            this.edSK_T.Leave += new System.EventHandler(this.edSK_T_Leave);
            // 
            // calSK_Frist
            // 
            this.calSK_Frist.AutoSize = false;
            dateButton8.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Today;
            this.calSK_Frist.DateButtons.Add(dateButton8);
            this.calSK_Frist.Format = "dd.MM.yy";
            this.calSK_Frist.Location = new System.Drawing.Point(7, 551);
            this.calSK_Frist.Name = "calSK_Frist";
            this.calSK_Frist.NonAutoSizeHeight = 21;
            this.calSK_Frist.Size = new System.Drawing.Size(69, 24);
            this.calSK_Frist.TabIndex = 62;
            this.calSK_Frist.Tag = "Sk-Frist";
            this.calSK_Frist.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            this.calSK_Frist.Visible = false;
            this.calSK_Frist.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            this.calSK_Frist.Leave += new System.EventHandler(this.calSK_Frist_Leave);
            // 
            // ulSK_Percent
            // 
            appearance38.TextHAlignAsString = "Left";
            appearance38.TextVAlignAsString = "Bottom";
            this.ulSK_Percent.Appearance = appearance38;
            this.ulSK_Percent.Location = new System.Drawing.Point(153, 479);
            this.ulSK_Percent.Name = "ulSK_Percent";
            this.ulSK_Percent.Size = new System.Drawing.Size(31, 17);
            this.ulSK_Percent.TabIndex = 82;
            this.ulSK_Percent.Text = "SK-%";
            this.ulSK_Percent.Visible = false;
            // 
            // ulSK_Abzug
            // 
            appearance39.TextHAlignAsString = "Left";
            appearance39.TextVAlignAsString = "Bottom";
            this.ulSK_Abzug.Appearance = appearance39;
            this.ulSK_Abzug.Location = new System.Drawing.Point(191, 479);
            this.ulSK_Abzug.Name = "ulSK_Abzug";
            this.ulSK_Abzug.Size = new System.Drawing.Size(44, 17);
            this.ulSK_Abzug.TabIndex = 83;
            this.ulSK_Abzug.Text = "SK-Abzug";
            this.ulSK_Abzug.Visible = false;
            // 
            // ulSK_T
            // 
            appearance40.TextHAlignAsString = "Left";
            appearance40.TextVAlignAsString = "Bottom";
            this.ulSK_T.Appearance = appearance40;
            this.ulSK_T.Location = new System.Drawing.Point(237, 478);
            this.ulSK_T.Name = "ulSK_T";
            this.ulSK_T.Size = new System.Drawing.Size(32, 17);
            this.ulSK_T.TabIndex = 84;
            this.ulSK_T.Text = "SK-T";
            this.ulSK_T.Visible = false;
            // 
            // ulSK_Frist
            // 
            appearance41.TextHAlignAsString = "Left";
            appearance41.TextVAlignAsString = "Bottom";
            this.ulSK_Frist.Appearance = appearance41;
            this.ulSK_Frist.Location = new System.Drawing.Point(7, 531);
            this.ulSK_Frist.Name = "ulSK_Frist";
            this.ulSK_Frist.Size = new System.Drawing.Size(66, 17);
            this.ulSK_Frist.TabIndex = 85;
            this.ulSK_Frist.Text = "SK-Frist";
            this.ulSK_Frist.Visible = false;
            // 
            // edN_T
            // 
            this.edN_T.Location = new System.Drawing.Point(82, 551);
            this.edN_T.Name = "edN_T";
            this.edN_T.Size = new System.Drawing.Size(40, 24);
            this.edN_T.TabIndex = 63;
            this.edN_T.Tag = "N-T";
            this.edN_T.Visible = false;
            this.edN_T.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edText_KeyDown);
            this.edN_T.Leave += new System.EventHandler(this.edN_T_Leave);
            // 
            // ulN_T
            // 
            appearance42.TextHAlignAsString = "Left";
            appearance42.TextVAlignAsString = "Bottom";
            this.ulN_T.Appearance = appearance42;
            this.ulN_T.Location = new System.Drawing.Point(82, 531);
            this.ulN_T.Name = "ulN_T";
            this.ulN_T.Size = new System.Drawing.Size(23, 17);
            this.ulN_T.TabIndex = 86;
            this.ulN_T.Text = "N-T";
            this.ulN_T.Visible = false;
            // 
            // calLeistungsdatum
            // 
            this.calLeistungsdatum.AutoSize = false;
            dateButton9.Type = Infragistics.Win.UltraWinSchedule.DateButtonType.Today;
            this.calLeistungsdatum.DateButtons.Add(dateButton9);
            this.calLeistungsdatum.Format = "dd.MM.yy";
            this.calLeistungsdatum.Location = new System.Drawing.Point(200, 302);
            this.calLeistungsdatum.Name = "calLeistungsdatum";
            this.calLeistungsdatum.NonAutoSizeHeight = 21;
            this.calLeistungsdatum.Size = new System.Drawing.Size(80, 24);
            this.calLeistungsdatum.TabIndex = 14;
            this.calLeistungsdatum.Tag = "Leistungsdatum";
            this.calLeistungsdatum.Value = new System.DateTime(2010, 6, 7, 0, 0, 0, 0);
            // 
            // uLabelLeistungsdatum
            // 
            appearance43.TextHAlignAsString = "Left";
            appearance43.TextVAlignAsString = "Bottom";
            this.uLabelLeistungsdatum.Appearance = appearance43;
            this.uLabelLeistungsdatum.AutoSize = true;
            this.uLabelLeistungsdatum.Location = new System.Drawing.Point(200, 286);
            this.uLabelLeistungsdatum.Name = "uLabelLeistungsdatum";
            this.uLabelLeistungsdatum.Size = new System.Drawing.Size(84, 17);
            this.uLabelLeistungsdatum.TabIndex = 64;
            this.uLabelLeistungsdatum.Text = "Leistungsdatum";
            // 
            // UDErfassungBasicMain
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.calLeistungsdatum);
            this.Controls.Add(this.uLabelLeistungsdatum);
            this.Controls.Add(this.edN_T);
            this.Controls.Add(this.ulN_T);
            this.Controls.Add(this.edSK_Percent);
            this.Controls.Add(this.edSK_Abzug);
            this.Controls.Add(this.edSK_T);
            this.Controls.Add(this.calSK_Frist);
            this.Controls.Add(this.ulSK_Percent);
            this.Controls.Add(this.ulSK_Abzug);
            this.Controls.Add(this.ulSK_T);
            this.Controls.Add(this.ulSK_Frist);
            this.Controls.Add(this.edMwStBetrag1);
            this.Controls.Add(this.ulMwStBetrag1);
            this.Controls.Add(this.edNetto);
            this.Controls.Add(this.ulNetto);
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
            this.Controls.Add(this.cmbMWST);
            this.Controls.Add(this.ultraLabel18);
            this.Controls.Add(this.ubtnKost2);
            this.Controls.Add(this.ubtnKost1);
            this.Controls.Add(this.butUserSave);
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
            this.Controls.Add(this.ulKost1);
            this.Controls.Add(this.ulKost2);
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
            this.Controls.Add(this.ultraLabel7);
            this.Controls.Add(this.ultraLabel11);
            this.Controls.Add(this.ultraLabel5);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "UDErfassungBasicMain";
            this.Size = new System.Drawing.Size(286, 592);
            this.Load += new System.EventHandler(this.UDErfassungBasicMain_Load);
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
            ((System.ComponentModel.ISupportInitialize)(this.cmbMWST)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_01)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_02)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_03)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_04)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_05)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_06)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_09)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_08)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_07)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSYS_STRING_10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSYS_DATUM_01)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSYS_DATUM_02)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSYS_DATUM_03)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSYS_DATUM_04)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSYS_DATUM_05)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNetto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMwStBetrag1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSK_Percent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSK_Abzug)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSK_T)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calSK_Frist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edN_T)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calLeistungsdatum)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
