/*
 * Builds a Windows Forms input mask at run time from a list of Feldbeschreibung field
 * descriptions. buildErfassung clears the panel, then creates one editor control and a caption
 * label per description, placed from the field's own coordinates plus a set of pixel offsets, and
 * fills in the starting values. SetMaskValues later refreshes the values of controls that already
 * exist, finding them by field name. Most controls are registered with one shared
 * CFibuValidatorManager. The panel passes control events on through its public events, and holds
 * back value-change and validated-leave notifications while _bOnUpdateMaskFields is set during
 * building and filling. OCR text arriving through SetOCRCtrlText is written into the matching
 * control according to the field kind and then validated.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinSchedule;
using ErfassungControlUltra;
using UAManagement.Archiv;
using common_cs;
using common_cs.GUIControls;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.IdxFieldValidation;
using Dralalio.Common;
using System.Drawing;
using UAManagement.Helpers;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Dralalio.Felder.Implementation.Controls;
using Dralalio.Bririvan.UDDataUICtrl;
using Dralalio.Context;
using Appearance = Infragistics.Win.Appearance;
using ValueListItem = Infragistics.Win.ValueListItem;
using KostenstellenArt = Dralalio.UACommonUD.DlgKostenStellen.KostenstellenArt;

namespace Dralalio.UniCapture.UCInputMaskCtrl
{
   /// <summary>
   /// Die Klasse Maskendaten bildet die übergebenen Maskenfelder als Datenfelder ab.
   /// Aus soll keine Referenz gemacht werden sondern aus einer ID wider ein 
   /// Objekt erstellt werden können.
   /// </summary>
   public partial class MaskDynamicPanel : UAOcrTransmitterCtrl, IPersonenKontenNrSelected
   {
      #region Privat

      /// <summary>
      /// When this is set and the mask is not read-only, buildField and SetMaskValues overwrite the
      /// values of fields named MANDANT and MANDANTNAME (compared after ToUpper) with the two
      /// stored strings below before any control is filled.
      /// </summary>
      private bool m_bAutoMand;       //Flag kann von außen gesetzt werden, damit Mandant automatisch gefüllt wird
      /// <summary>
      /// Also parsed as an int by the account and cost-centre builders when the host context gives
      /// no client number; if that fails too, the field is forced read-only.
      /// </summary>
      private string m_strARO_MandNr; //Mandanten und Betreibsnummer von der Aktive RO zwischen speichern,
      //    damit diese von außen gesetzt werden kann wenn man nicht im FT ist
      private string m_strARO_MandBeschreibung; //siehe oben
      /// <summary>
      /// Handed as ConnectionString to the combo boxes and tree boxes that buildComboBox and
      /// buildTreeBox create.
      /// </summary>
      private string m_strDSNConn;

      /// <summary>
      /// Shared by every builder through an index in buildField, replaced on each buildErfassung
      /// and SetMaskValues call, and searched by control name in SetOCRCtrlText.
      /// </summary>
      private List<Feldbeschreibung> m_lFieldDescriptions;
      /// <summary>
      /// Created once in the constructor and kept for the panel's lifetime; buildErfassung
      /// unregisters all controls before it disposes them, and each builder registers its new
      /// editor again.
      /// </summary>
      private CFibuValidatorManager _Validator;
      /// <summary>
      /// Read only by SetOCRCtrlText, which passes it on as the fallback target when focus moves on
      /// in correction mode; it stays null until the DefaultFocusControl setter is used.
      /// </summary>
      private Control _ctrlDefaultFocusControl = null;

      /// <summary>
      /// Für die Hights und Witdh-Differenz. kann auch in UCOutMask_Management übertragen werden wenn nötig.
      /// Man kann auch jedem Element andere Werte zuweisen.
      /// Y-Position
      /// TopSpace
      /// </summary>
      private int iTopSpace = 2;
      /// Label SizeWidth verlängerung
      private int iLabelLengthExtra= 3;
      /// Label X-Position zum feld
      private int iLabelXaExtra = 3;
      // Label Y-Position Über dem feld
      private int iLabelYaExtra = 15;
      /// X-Position nächstes Element
      private int iElementXaExtra = 0;
      ///Y-Position auf den weiteren Zeilen
      private int iElementYaExtra = 0;
      ///StandarBreite nächstes Element
      private int iElementXaExtraStep = 0;
      ///StandarHöhe nächstes Element
      private int iElementYaExtraStep = 2;
      ///WitdhPlusDelta Element
      private int iElementWithDelta = 2;
      ///Toleranzbereich für die Berechnung auf welche Zeile ein Feld gerendert werden muss.
      private int iY_Tolerance = 2; //zb 2 Pixel
      //höhe des beziehungs labels für kontofelder
      private int _iBeziechnugLabelHight = 15;
      /// <summary>
      /// Added to the vertical step when a new row starts and reset to 0 afterwards, so it carries
      /// extra height from the finished row into the next row's offset.
      /// </summary>
      private int _iElementYaExtraCurrentRow = 0;
      //Standard Labelname für die Projektzuordnung
      public static string PROJECT_FELD_NAME = "SYS_PRUEF_PRJ_NAME";

      /// <summary>
      /// Stays null until the first buildErfassung, which fills it with the field names in input
      /// order; SetFokusOnFirstMaskElement and SetOCRCtrlText rely on this order to find the first
      /// and the next control.
      /// </summary>
      private List<string> _strlCtrlNames = null;

      /// <summary>
      /// Kontrolliert ob OnUpdateMaskFields gesetzt worden ist.
      /// Dabei soll der Event MaskControl_ValueChanged im Falle false nicht getriggert werden
      /// </summary>
      private bool _bOnUpdateMaskFields = false;

      #endregion Privat

      #region Properties

      /// <summary>
      /// Standard DefaultFokusControl
      /// </summary>
      public Control DefaultFocusControl
      {
         // Write-only; the control given here is used only as the fallback target for the focus
         // move after OCR input.
         set { _ctrlDefaultFocusControl = value; }
      }

      #endregion Properties

      #region Konstruktor

      /// <summary>
      /// Runs the designer setup first so the panel exists before any mask is built; the validator
      /// is then wired so that its ValidatedLeave is raised outward as MaskControl_Leave.
      /// </summary>
      public MaskDynamicPanel()
      {
         InitializeComponent();
         _Validator = new CFibuValidatorManager(null);
         _Validator.ValidatedLeave += OnMaskControl_ValidatedLeave;
      }

      #endregion Konstruktor
      
      #region Public Methods

      /// <summary>
      /// Sets every layout offset and the tolerance to 0, so the next buildErfassung places each
      /// control exactly at its field's xa/ya and each caption label at the same point. With
      /// tolerance 0, only fields with exactly equal ya share a row. It must be called before
      /// buildErfassung to have any effect.
      /// </summary>
      public void ResetOffsetValues()   // tar 8777, tar 8778 
      {
         this.iTopSpace = 0;
         this.iLabelLengthExtra = 0;
         this.iLabelXaExtra = 0;
         this.iLabelYaExtra = 0;
         this.iElementXaExtra = 0;
         this.iElementYaExtra = 0;
         this.iElementXaExtraStep = 0;
         this.iElementYaExtraStep = 0;
         this.iElementWithDelta = 0;
         this.iY_Tolerance = 0; //zb 2 Pixel
         this._iElementYaExtraCurrentRow = 0;
      }

      /// <summary>
      /// Gibt die Controlnamen der enthaltenen Masken-Controls zurück
      /// </summary>
      /// <returns></returns>
      public string[] GetCtrlNameArray()
      {
         // Before the first build the list is null, so an empty array comes back instead of null.
         if (_strlCtrlNames == null)
         {
            return new string[] { };
         }

         return _strlCtrlNames.ToArray();   
      }

      /// <summary>
      /// Die Methode bildet die Maskenfelder als Datenfelder der Klasse FBDataUI_Tlg ab.
      /// </summary>
      /// <param name="lFieldDescriptions"></param>
      /// <param name="bReadOnly"></param>
      /// <param name="bAutoMand"></param>
      /// <param name="strARO_MandNr"></param>
      /// <param name="strARO_MandBeschreibung"></param>
      /// <param name="strDSNConn"></param>
      public void buildErfassung(List<Feldbeschreibung> lFieldDescriptions, bool bReadOnly, bool bAutoMand,
                           string strARO_MandNr, string strARO_MandBeschreibung, string strDSNConn)
      {
         // Set for the whole build so that the ValueChanged events raised while controls are
         // created and filled do not reach MaskControl_ValueChanged.
         _bOnUpdateMaskFields = true;
       
         this.m_lFieldDescriptions = lFieldDescriptions;
         m_strDSNConn = strDSNConn;

         // ADO AutoMandant
         this.m_bAutoMand = bAutoMand; //setz Flags für Hauptprogramm
         this.m_strARO_MandNr = strARO_MandNr; //Mandanten und Betreibsnummer von der Aktive RO zwischen speichern,
         //    damit diese von außen gesetzt werden kann wenn man nicht im FT ist
         this.m_strARO_MandBeschreibung = strARO_MandBeschreibung; //siehe oben

         #region MyRegion

         // Both SuspendLayout calls are balanced by the two ResumeLayout calls at the end, which
         // keeps the many Controls.Add calls below from each starting a layout pass.
         SuspendLayout();
         this.SuspendLayout();
         // Registrations are dropped before the old controls are disposed, and each builder
         // registers its new control again.
         _Validator.UnregisterControls();

         //Vorhandene Controls entfernen
         for (int i = Controls.Count - 1; i >= 0; i--)
         {
            // Walking from the last index down keeps the remaining indices valid while each
            // control is removed and disposed.
            if (Controls[i] != null)
            {
               Control ctrl = Controls[i];
               Controls.Remove(ctrl);
               ctrl.Dispose();
            }
         }
         Controls.Clear();
      
         // A new list is made on every build, so names from an earlier mask never stay behind;
         // with a null or empty description list, it stays empty.
         _strlCtrlNames = new List<string>();

         //Neue Controls Erzeugen
         Point location = new Point(0, 0);
         if ((m_lFieldDescriptions != null) && (m_lFieldDescriptions.Count != 0))
         {
            for (int i = 0; i < lFieldDescriptions.Count; i++)
            {
               // The project control always gets the fixed name PROJECT_FELD_NAME instead of its
               // szName, so a description carrying that name is left out of the list of names that
               // focus handling walks.
               if (lFieldDescriptions[i].szName != PROJECT_FELD_NAME) //Das Projekt Feld hat einen internen Namen
               {
                  _strlCtrlNames.Add(lFieldDescriptions[i].szName);
               }
            }

            // location holds the coordinates of the field placed just before, and the row test
            // below compares the next field against it.
            location.X = this.m_lFieldDescriptions[0].xa;
            location.Y = this.m_lFieldDescriptions[0].ya;

            //Zähler
            int ii = 0;

            //Offeste ür nächstes Element
            iElementYaExtra = 0;
            iElementXaExtra = 0; 
            // The first field is always built with zero row offsets, so it sits at its own
            // coordinates shifted only by iTopSpace.
            this.buildField(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, iElementWithDelta, ii);

            ++ii;
            
            if (lFieldDescriptions.Count > 1)
            {
               // Row rule, with the default values tolerance 2, vertical step 2 and horizontal
               // step 0. Take fields at ya 100, 101, 130 and 131. The field at 101 lies within
               // 98..102, so it stays on the row and the X offset grows by 0. The field at 130 is
               // outside 99..103, so the Y offset becomes 0+2+0 = 2. The field at 131 is within
               // 128..132, so it joins that row. Each new row is pushed 2 more pixels down.
               do
               {
                  // Element soll in neuer Zeile gerendert werden
                  if ((lFieldDescriptions[ii].ya >= (location.Y - iY_Tolerance)) &&
                     (lFieldDescriptions[ii].ya <= location.Y + iY_Tolerance))
                  {
                     iElementXaExtra = iElementXaExtra + iElementXaExtraStep;
                  }
                  else
                  {
                     // A new row adds the step plus the carried-over row height to the running Y
                     // offset, resets the X offset to 0 and clears the carried height.
                     iElementYaExtra = iElementYaExtra + iElementYaExtraStep + (_iElementYaExtraCurrentRow);
                     iElementXaExtra = 0;
                     _iElementYaExtraCurrentRow = 0;
                  }

                  buildField(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, iElementWithDelta, ii);

                  // The comparison point moves to each field just placed, so the tolerance chains
                  // from field to field: ya values 100, 102, 104 all stay on one row even though
                  // the first and last differ by 4.
                  location.X = this.m_lFieldDescriptions[ii].xa;
                  location.Y = this.m_lFieldDescriptions[ii].ya;
                  ++ii;
               } while (ii < m_lFieldDescriptions.Count);
            }
         }

         
         // The inner resume skips layout, PerformLayout then lays out once, and the outer resume
         // lifts the second suspend.
         this.ResumeLayout(false);
         this.PerformLayout();
         this.ResumeLayout(true);

         // Focus is set only after all controls exist and layout has run, because the target is
         // looked up by name in Controls.
         SetFokusOnFirstMaskElement();

         // Cleared only at the end, so user edits from now on raise MaskControl_ValueChanged and
         // validated leaves raise MaskControl_Leave.
         _bOnUpdateMaskFields = false;
     
        #endregion
      }

      /// <summary>
      /// Acts only in the UniCapture module in correction mode, and only if at least one name was
      /// recorded. It needs buildErfassung to have run first, because _strlCtrlNames is null before
      /// that.
      /// </summary>
      private void SetFokusOnFirstMaskElement()
      {
         if (this.Modul == UniarchModul.UniCapture && 
             Context.UserContext.Data.UC_CORRECTION_MODE &&
             _strlCtrlNames.Count > 0)
         {
            // IndexOfKey returns -1 when no control has that name, for example when the first
            // field's kind made buildField create nothing.
            int nInde = this.Controls.IndexOfKey(_strlCtrlNames[0]);

            if (nInde != -1)
            {
               Control ctrl = Controls[nInde] as Control;
               ctrl.Select();
               this.ActiveControl = ctrl;
            }
         }
      }

      /// <summary>
      /// Die Methode bildet die Maskenfelder als Datenfelder der Klasse FBDataUI_Tlg ab.
      /// </summary>
      /// <param name="lFieldDescriptions"></param>
      /// <param name="bReadOnly"></param>
      public void SetMaskValues(List<Feldbeschreibung> lFieldDescriptions, bool bReadOnly)
      {
        
         // Unlike buildErfassung, this creates no controls. It only writes values into controls
         // that already carry the field names, so descriptions without a matching control are
         // skipped by the ContainsKey checks in each SetValue method.
         this.m_lFieldDescriptions = lFieldDescriptions; 
         _bOnUpdateMaskFields = true;
         
         if ((m_lFieldDescriptions != null) && (m_lFieldDescriptions.Count != 0))
         {
            for (int i = 0; i < lFieldDescriptions.Count; i++)
            {
               // The same client overwrite as in buildField, repeated so that a refresh with new
               // descriptions still shows the active client in editable masks.
               if (m_bAutoMand && !bReadOnly)
               {
                  if (string.Equals(this.m_lFieldDescriptions[i].szName.ToUpper(), "MANDANT"))
                  {
                     this.m_lFieldDescriptions[i].Value = this.m_strARO_MandNr;
                  }
                  if (string.Equals(this.m_lFieldDescriptions[i].szName.ToUpper(), "MANDANTNAME"))
                  {
                     this.m_lFieldDescriptions[i].Value = this.m_strARO_MandBeschreibung;
                  }
               
               }

               // This switch tests ExtArt only. Fields that buildField created through the art
               // fallback or the ExtArt > 100 text-box path end up in default here and keep their
               // old text.
               switch (this.m_lFieldDescriptions[i].ExtArt)
               {
                  case (int)enumMaskenElemente.TEXTBOX:
                  case (int)enumMaskenElemente.NUM:
                     SetValueTextBox(bReadOnly, this.m_lFieldDescriptions[i]);
                    
                     break;

                  case (int)enumMaskenElemente.PROJECT_ZUORDNUNG:
                     SetValueProjectZuordnung(bReadOnly, this.m_lFieldDescriptions[i]);
                     break;

                  case (int) enumMaskenElemente.RD_BUTTON:
                     SetValueDB_Field(bReadOnly, this.m_lFieldDescriptions[i]);
                     break;
                  case (int)enumMaskenElemente.TEXTBOX_MULTI:
                     SetValueTextBoxMulti(bReadOnly, this.m_lFieldDescriptions[i]);
                     
                     break;
                  case (int)enumMaskenElemente.TREEBOX:
                     SetValueTreeBox(bReadOnly, this.m_lFieldDescriptions[i]);
                     break;
                  case (int)enumMaskenElemente.TEXTBOX_SSTRING:
                     SetValueTextBoxSstring(bReadOnly, this.m_lFieldDescriptions[i]);
                     break;

                  case (int)enumMaskenElemente.DATUM:
                     SetValueDatumField(bReadOnly, this.m_lFieldDescriptions[i]);
                     break;

                  case (int)enumMaskenElemente.COMBOBOX:
                  case (int)enumMaskenElemente.DHH_COMBOBOX:
                     SetValueComboBox(bReadOnly, this.m_lFieldDescriptions[i]);
                     break;
                  case (int)enumMaskenElemente.GKONTOFELD:
                     SetValueGKontoField(bReadOnly, this.m_lFieldDescriptions[i]);
                     break;
                  case (int)enumMaskenElemente.SACHKONTOFELD:
                  case (int)enumMaskenElemente.PERSKONTOFELD:
                  case (int)enumMaskenElemente.GLOBPERSKONTOFELD:
                     SetValueKontoField(bReadOnly, this.m_lFieldDescriptions[i]);
                     break;
                  case (int)enumMaskenElemente.KOSTENSTELLENFELD:
                  case (int)enumMaskenElemente.KOSTENTRAGERFELD:
                     SetValueKostenstellenFeld(bReadOnly, this.m_lFieldDescriptions[i]);
                     break;
                  case (int)enumMaskenElemente.DESCRIPTION_COMBO_FELD:
                     SetValueDescriptionComboFeld(bReadOnly, this.m_lFieldDescriptions[i]);
                     break;

                  // Unknown kinds are ignored instead of failing, so one unexpected description
                  // does not stop the other fields from refreshing.
                  default:
                     break;
               }
            }
         }

         // Re-run after every refresh so that correction mode starts again on the first field.
         SetFokusOnFirstMaskElement();

         _bOnUpdateMaskFields = false;
      }

      #endregion Public Methods
      
      #region Private Methods

      /// <summary>
      /// Builds the control for the description at index ii and then writes its value into it, so
      /// the SetValue methods always find the control just added. Finally it runs the field's
      /// validator once, so the starting state of the field is already checked.
      /// </summary>
      private void buildField(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, int iElementWithDelta, int ii)
      {
         // Passed unchanged to every builder, so all controls made here share TabIndex 2.
         int iTabIndex = 2; 
     
         if (m_bAutoMand && !bReadOnly)
         {
            if (string.Equals(this.m_lFieldDescriptions[ii].szName.ToUpper(), "MANDANT"))
            {
               this.m_lFieldDescriptions[ii].Value = this.m_strARO_MandNr;
            }
            if (string.Equals(this.m_lFieldDescriptions[ii].szName.ToUpper(), "MANDANTNAME"))
            {
               this.m_lFieldDescriptions[ii].Value = this.m_strARO_MandBeschreibung;
            }

         }

         // When ExtArt is UNBEKANNT and art is positive, art chooses the control kind instead;
         // ExtArt wins in every other case.
         var artWert = this.m_lFieldDescriptions[ii].ExtArt;

         if (this.m_lFieldDescriptions[ii].ExtArt == (int) enumMaskenElemente.UNBEKANNT &&
             this.m_lFieldDescriptions[ii].art > 0)
         {
            artWert = this.m_lFieldDescriptions[ii].art;
         }

         switch (artWert)
         {
            case (int)enumMaskenElemente.TEXTBOX:
            case (int)enumMaskenElemente.NUM:
               this.buildTextBox(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, this.m_lFieldDescriptions[ii], iElementWithDelta, iTabIndex);
               SetValueTextBox(bReadOnly, this.m_lFieldDescriptions[ii]);
               break;

            case (int)enumMaskenElemente.PROJECT_ZUORDNUNG:
               this.BuidProjectZuordnung(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, this.m_lFieldDescriptions[ii], iElementWithDelta, iTabIndex);
               SetValueProjectZuordnung(bReadOnly, this.m_lFieldDescriptions[ii]);
               break;

            case (int)enumMaskenElemente.RD_BUTTON:
               this.buildDB_Field(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, this.m_lFieldDescriptions[ii], iElementWithDelta, iTabIndex);
               SetValueDB_Field(bReadOnly, this.m_lFieldDescriptions[ii]);
               break;
            case (int)enumMaskenElemente.TEXTBOX_MULTI:
               this.buildTextBoxMulti(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, this.m_lFieldDescriptions[ii], iElementWithDelta, iTabIndex);
               SetValueTextBoxMulti(bReadOnly, this.m_lFieldDescriptions[ii]);
               break;
            case (int)enumMaskenElemente.TREEBOX:
               this.buildTreeBox(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, this.m_lFieldDescriptions[ii], iElementWithDelta, iTabIndex);
               SetValueTreeBox(bReadOnly, this.m_lFieldDescriptions[ii]);
               break;
            case (int)enumMaskenElemente.TEXTBOX_SSTRING:
               this.buildTextBoxSstring(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, this.m_lFieldDescriptions[ii], iElementWithDelta, iTabIndex);
               SetValueTextBoxSstring(bReadOnly, this.m_lFieldDescriptions[ii]);
               break;

            case (int)enumMaskenElemente.DATUM:
               this.buildDatumField(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, this.m_lFieldDescriptions[ii], iElementWithDelta, iTabIndex);
               SetValueDatumField(bReadOnly, this.m_lFieldDescriptions[ii]);
               break;

            case (int)enumMaskenElemente.COMBOBOX:
            case (int)enumMaskenElemente.DHH_COMBOBOX:
               this.buildComboBox(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, this.m_lFieldDescriptions[ii], iElementWithDelta, iTabIndex);
               SetValueComboBox(bReadOnly, this.m_lFieldDescriptions[ii]);
               break;
            case (int)enumMaskenElemente.GKONTOFELD:
               this.buildGKontoField(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, this.m_lFieldDescriptions[ii], iElementWithDelta, iTabIndex);
               SetValueGKontoField(bReadOnly, this.m_lFieldDescriptions[ii]);
               break;
            case (int)enumMaskenElemente.GLOBPERSKONTOFELD:
               this.buildKontoField(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, this.m_lFieldDescriptions[ii], iElementWithDelta, iTabIndex, -1);
               SetValueKontoField(bReadOnly, this.m_lFieldDescriptions[ii]);
               break;
            case (int)enumMaskenElemente.SACHKONTOFELD:
               this.buildKontoField(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, this.m_lFieldDescriptions[ii], iElementWithDelta, iTabIndex, 1);
               SetValueKontoField(bReadOnly, this.m_lFieldDescriptions[ii]);
               break;
            case (int)enumMaskenElemente.PERSKONTOFELD:
               this.buildKontoField(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, this.m_lFieldDescriptions[ii], iElementWithDelta, iTabIndex, 2);
               SetValueKontoField(bReadOnly, this.m_lFieldDescriptions[ii]);
               break;
            case (int)enumMaskenElemente.KOSTENSTELLENFELD:
               this.buildKostenstellenFeld(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, this.m_lFieldDescriptions[ii], iElementWithDelta, iTabIndex, KostenstellenArt.KOST1);
               SetValueKostenstellenFeld(bReadOnly, this.m_lFieldDescriptions[ii]);
               break;
            case (int)enumMaskenElemente.KOSTENTRAGERFELD:
               this.buildKostenstellenFeld(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, this.m_lFieldDescriptions[ii], iElementWithDelta, iTabIndex, KostenstellenArt.KOST2);
               SetValueKostenstellenFeld(bReadOnly, this.m_lFieldDescriptions[ii]);
               break;
            case (int)enumMaskenElemente.DESCRIPTION_COMBO_FELD:
               this.buildDescriptionComboFeld(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, this.m_lFieldDescriptions[ii], iElementWithDelta, iTabIndex);
               SetValueDescriptionComboFeld(bReadOnly, this.m_lFieldDescriptions[ii]);
               break;
            case 1:
            case 2:
            case 3:
            case 8:
            default:
               // Kinds with no case above, including the literal values listed, build a
               // single-line text box only when ExtArt is above 100. Otherwise no control is
               // created, although the name is still in _strlCtrlNames.
               if (this.m_lFieldDescriptions[ii].ExtArt > 100)
                  {
                     this.buildTextBoxSstring(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, this.m_lFieldDescriptions[ii], iElementWithDelta, iTabIndex);
                     SetValueTextBoxSstring(bReadOnly, this.m_lFieldDescriptions[ii]);
                  }
                  break;
         }

         // The lookup is by field name, so kinds that were never registered (tree box, DB field,
         // project) simply return no validator and skip this step.
         var validator = _Validator.GetFieldValidatorByName(this.m_lFieldDescriptions[ii].szName);
         if (validator != null)
         {
            validator.Validate();
         }
      }

      /// <summary>
      /// erzeugt eine Controlelement zur Projektzuordnung
      /// </summary>
      /// <param name="bReadOnly"></param>
      /// <param name="iTopSpace"></param>
      /// <param name="iLabelLengthExtra"></param>
      /// <param name="iLabelXaExtra"></param>
      /// <param name="iLabelYaExtra"></param>
      /// <param name="iElementXaExtra"></param>
      /// <param name="iElementYaExtra"></param>
      /// <param name="feldbeschreibung"></param>
      /// <param name="iElementWithDelta"></param>
      /// <param name="i"></param>
      private void BuidProjectZuordnung(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feldbeschreibung, int iElementWithDelta, int i)
      {
         //Location
         Point location = new Point(feldbeschreibung.xa, feldbeschreibung.ya);

         // The control takes the system context from this panel, so Context must be available when
         // a project field is built.
         CProjectCtrl ctrlPrj = new CProjectCtrl(this.Context.SystemContext);

         // Unlike the other builders, size comes from feld.rec and location from xa/ya with no row
         // or top offsets, and no separate caption label is added.
         ctrlPrj.Size = new Size(feldbeschreibung.rec.Size.Width, feldbeschreibung.rec.Size.Height);
         ctrlPrj.Location = location; 
         // The fixed name ties this control to SetValueProjectZuordnung, which looks it up by the
         // same constant; a second project field would therefore share the name.
         ctrlPrj.Name = PROJECT_FELD_NAME;
         ctrlPrj.LabelText = "Projektzuordnung";
         ctrlPrj.TabIndex = i;
         // Takes its enabled state from the first control in the collection, when there is one;
         // SetValueProjectZuordnung sets Enabled again straight afterwards from bReadOnly.
         if (Controls.Count > 0)
         {
            ctrlPrj.Enabled = Controls[0].Enabled;
         }
     
         Controls.Add(ctrlPrj);
      }

      private void SetValueProjectZuordnung(bool bReadOnly, Feldbeschreibung feldbeschreibung)
      {
          

         // The value is written as Text, and read-only is expressed through Enabled because this
         // control is switched through that property.
         if (Controls.ContainsKey(PROJECT_FELD_NAME))
         {
            var ctrlPrj = Controls[PROJECT_FELD_NAME] as CProjectCtrl;

            ctrlPrj.Text = feldbeschreibung.Value;
            ctrlPrj.Enabled = !bReadOnly;
         }
      }

      /// <summary>
      /// Builds a caption label and a CErfasUltraComboBox. The combo is filled from
      /// feld.ItemsStrinListe, given the panel's Controls collection, and registered with the
      /// validator. Its value is set afterwards by SetValueComboBox.
      /// </summary>
      private void buildComboBox(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i)
      {
         // Pin oder Name des Feldes
         int iElementXaExtra_temp = 2;
      
         UltraLabel label = new UltraLabel();
         //wenn der Pin mind 1 ist, dann ist das ein Pflichtfeld
         if (this.Modul == UniarchModul.UniCapture && feld.bPflichtFeld)
         {
            label.Text = string.Format("*{0}", feld.szName);
         }
         else
         {
            label.Text = feld.szName;
         }
         // Label placement with the defaults (label X shift 3, label Y shift 15, top space 2,
         // width delta 2, label length extra 3) and a field at xa 50, ya 100, xe 150, ye 120 on
         // the first row: the label lands at (50-3+2, 100-15+2) = (49, 87) with size 105×20, and
         // the combo at (50, 102) with size 102×20.
         label.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra_temp + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
         label.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
         label.WrapText = false;

         CErfasUltraComboBox tmpCbBox = new CErfasUltraComboBox();
         tmpCbBox.ConnectionString = this.m_strDSNConn;
         tmpCbBox.feld = feld;
         tmpCbBox.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
         tmpCbBox.Name = feld.szName;
         tmpCbBox.AutoSize = false;
         tmpCbBox.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
         tmpCbBox.CtrCollection = Controls;
         //Tabindex
         tmpCbBox.TabIndex = i;
         tmpCbBox.MaxLength = 255;
         
         tmpCbBox.Items.Clear();

         // Each string in the list becomes one ValueListItem, and they are added together after
         // the list was cleared, so the items follow the list order, duplicates included.
         List<ValueListItem> ltems =  new List<ValueListItem>();

         foreach (string item in feld.ItemsStrinListe)
         {
            ValueListItem valueItem = new ValueListItem(item);
            ltems.Add(valueItem);
         }

         tmpCbBox.Items.AddRange(ltems.ToArray());
        
       //EVENTS
          
         //Standard Kopíeren hinzugefügt
         tmpCbBox.Enter += OnMaskControl_Enter;
         // Combo boxes get no Leave handler; the outward leave notice comes only from the
         // validator's ValidatedLeave.
         tmpCbBox.ValueChanged += OnMaskenControl_ValueChanged;
         tmpCbBox.KeyDown += new KeyEventHandler(OnMaskenControl_KeyDown);
      
         Controls.Add(tmpCbBox);
         Controls.Add(label);

         // Registered with the combo's MaxLength of 255; this call passes true as its second flag,
         // like the account fields, where plain text boxes pass false.
         _Validator.RegisterStdControl(tmpCbBox, tmpCbBox.MaxLength, false, true, false, false, false, true, true);
      }

      private void SetValueComboBox(bool bReadOnly, Feldbeschreibung feldbeschreibung)
      {
         if (this.Controls.ContainsKey(feldbeschreibung.szName))
         {
            var tmpBox = this.Controls[feldbeschreibung.szName] as CErfasUltraComboBox;

            // A null value shows szInfo in editable masks and nothing when read-only; any other
            // value, including an empty string, is shown as it is.
            if (feldbeschreibung.Value is null)
            {
               tmpBox.Text = !bReadOnly ? feldbeschreibung.szInfo : "";
            }
            else
            {
               tmpBox.Text = feldbeschreibung.Value;



            }

            tmpBox.ReadOnly = bReadOnly;
         }
      }

      /// <summary>
      /// Builds a date picker with a caption label; the picker is registered with the validator
      /// using length 20 and shows dates as dd.MM.yyyy.
      /// </summary>
      private void buildDatumField(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i)
      {
         int iElementXaExtra_temp = 0;
      
         UltraLabel label = new UltraLabel();
         //wenn der Pin mind 1 ist, dann ist das ein Pflichtfeld
         if (this.Modul == UniarchModul.UniCapture && feld.bPflichtFeld)
         {
            label.Text = string.Format("*{0}", feld.szName);
         }
         else
         {
            label.Text = feld.szName;
         }
         label.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra_temp + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
         label.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
         label.WrapText = false;

         var tmpDatePick = new ErfassUltraTimePick();

         // The fixed format matches the dd.MM.yyyy text that SetValueTextBox and SetOCRCtrlText
         // produce for dates.
         tmpDatePick.FormatString = "dd.MM.yyyy";
         tmpDatePick.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
         tmpDatePick.Name = feld.szName;
         tmpDatePick.AutoSize = false;
         tmpDatePick.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
         //Tabindex
         tmpDatePick.TabIndex = i;
      
         //EVENTS
         tmpDatePick.Leave += OnMaskControl_Leave;
         tmpDatePick.Enter += OnMaskControl_Enter;
         tmpDatePick.ValueChanged += OnMaskenControl_ValueChanged;
         tmpDatePick.KeyDown += new KeyEventHandler(OnMaskenControl_KeyDown);
      
         Controls.Add(tmpDatePick);
         Controls.Add(label);

         _Validator.RegisterStdControl(tmpDatePick, 20, false, false, false, false, false, true, true);
      }

      private void SetValueDatumField(bool bReadOnly, Feldbeschreibung feldbeschreibung)
      {
         if (this.Controls.ContainsKey(feldbeschreibung.szName))
         {
            var tmpBox = Controls[feldbeschreibung.szName] as ErfassUltraTimePick;
            // A null value becomes an empty text; szInfo is never used for date fields.
            tmpBox.Text = feldbeschreibung.Value ?? "";
            tmpBox.ReadOnly = bReadOnly;
         }
      }

      /// <summary>
      /// Builds a single-line text box limited to 255 characters. It is the only builder that
      /// registers through RegisterUCInputMaskControl, which also receives the field description
      /// itself. It is used for TEXTBOX_SSTRING and for the ExtArt &gt; 100 fallback.
      /// </summary>
      private void buildTextBoxSstring(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i)
      {
         int iElementXaExtra_temp = 0;
      
         UltraLabel label = new UltraLabel();
         //wenn der Pin mind 1 ist, dann ist das ein Pflichtfeld
         if (this.Modul == UniarchModul.UniCapture && feld.bPflichtFeld)
         {
            label.Text = string.Format("*{0}", feld.szName);
         }
         else
         {
            label.Text = feld.szName;
         }
         label.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra_temp + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
         label.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
         label.WrapText = false;

         ErfassUltraTextEdit tmpBox = new ErfassUltraTextEdit();
         tmpBox.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
         tmpBox.Multiline = false;
         tmpBox.WordWrap = false;
         tmpBox.MaxLength = 255;
         tmpBox.Scrollbars = ScrollBars.None;

         tmpBox.Name = feld.szName;
         tmpBox.AutoSize = false;
         tmpBox.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
         //Tabindex
         tmpBox.TabIndex = i;
      
         tmpBox.Leave += OnMaskControl_Leave;
         tmpBox.Enter += OnMaskControl_Enter;
         tmpBox.ValueChanged += OnMaskenControl_ValueChanged;
         tmpBox.KeyDown += new KeyEventHandler(OnMaskenControl_KeyDown);
      
         Controls.Add(tmpBox);
         Controls.Add(label);

         // The MaxLength of 255 set above is also the length handed to the validator, so the two
         // stay equal.
         _Validator.RegisterUCInputMaskControl(tmpBox, feld, tmpBox.MaxLength);
      }

      private void SetValueTextBoxSstring(bool bReadOnly, Feldbeschreibung feldbeschreibung)
      {
         if (this.Controls.ContainsKey(feldbeschreibung.szName))
         {
            var tmpBox = this.Controls[feldbeschreibung.szName] as ErfassUltraTextEdit;
            // A missing value shows szInfo only when the mask is editable; read-only masks show an
            // empty box.
            if (feldbeschreibung.Value == null)
            {
               tmpBox.Text = !bReadOnly ? feldbeschreibung.szInfo : "";
            }
            else
            {
               tmpBox.Text = feldbeschreibung.Value;
            }
            tmpBox.ReadOnly = bReadOnly;
         }
      }

      /// <summary>
      /// Builds a multi-line, word-wrapping text box of up to 900 characters. In the UniCapture
      /// module its key handler forwards only the Tab key.
      /// </summary>
      private void buildTextBoxMulti(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i)
      {
         int iElementXaExtra_temp = 0;
      
         UltraLabel label = new UltraLabel();
         //wenn der Pin mind 1 ist, dann ist das ein Pflichtfeld
         if (this.Modul == UniarchModul.UniCapture && feld.bPflichtFeld)
         {
            label.Text = string.Format("*{0}", feld.szName);
         }
         else
         {
            label.Text = feld.szName;
         }
         label.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra_temp + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
         label.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
         label.WrapText = false;

         var tmpBox = new ErfassUltraTextEdit();
         tmpBox.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
         tmpBox.Multiline = true;
         tmpBox.WordWrap = true;
         tmpBox.Scrollbars = ScrollBars.Both;
         tmpBox.MaxLength = 900;
         tmpBox.Name = feld.szName;
         tmpBox.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
         //Tabindex
         tmpBox.TabIndex = i;
         // This later assignment overrides the Both set earlier, so the box ends up with a
         // vertical scrollbar only.
         tmpBox.Scrollbars = ScrollBars.Vertical;
      
       //EVENTS
          
         tmpBox.Leave += OnMaskControl_Leave;
         tmpBox.Enter += OnMaskControl_Enter;
         tmpBox.ValueChanged += OnMaskenControl_ValueChanged;
         //Im Erfassungsclient soll der Event hier gezogen werden
         if (this.Modul == UniarchModul.UniCapture)
         {
            // In the capture client, key presses in this box reach MaskenControl_KeyDown only for
            // Tab; other modules forward every key.
            tmpBox.KeyDown += new KeyEventHandler(OnTextMulty_KeyDown);
         }
         else
         {
            tmpBox.KeyDown += new KeyEventHandler(OnMaskenControl_KeyDown);
         }

         Controls.Add(tmpBox);
         Controls.Add(label);

         _Validator.RegisterStdControl(tmpBox, tmpBox.MaxLength, false, false, false, false, false, true, true);
      }

      private void SetValueTextBoxMulti(bool bReadOnly, Feldbeschreibung feldbeschreibung)
      {
         if (this.Controls.ContainsKey(feldbeschreibung.szName))
         {
            var tmpBox = this.Controls[feldbeschreibung.szName] as ErfassUltraTextEdit;
            tmpBox.ReadOnly = bReadOnly;

            string strTextValue = "";
            if (feldbeschreibung.Value == null)
            {
               strTextValue = !bReadOnly ? feldbeschreibung.szInfo : "";
            }
            else
            {
               strTextValue = feldbeschreibung.Value;
            }

            // Line breaks arrive encoded as the pair °° and are turned into CRLF before display;
            // for example "Zeile1°°Zeile2" shows as two lines.
            strTextValue = strTextValue.Replace("°°", "\r\n");
            tmpBox.Text = strTextValue;
         }
      }

      /// <summary>
      /// Builds a multi-line tree box using the DSN connection. It is not registered with the
      /// validator, so it never takes part in ValidatedLeave or in buildField's validate step.
      /// </summary>
      private void buildTreeBox(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i)
      {
         int iElementXaExtra_temp = 0;
      
         UltraLabel label = new UltraLabel();
         //wenn der Pin mind 1 ist, dann ist das ein Pflichtfeld
         if (this.Modul == UniarchModul.UniCapture && feld.bPflichtFeld)
         {
            label.Text = string.Format("*{0}", feld.szName);
         }
         else
         {
            label.Text = feld.szName;
         }
         label.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra_temp + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
         label.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
         label.WrapText = false;
      
         ErfassUltraTreeBox tmpBox = new ErfassUltraTreeBox();
         tmpBox.ConnectionString = this.m_strDSNConn;
         tmpBox.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
         tmpBox.Multiline = true;
         tmpBox.WordWrap = true;
         tmpBox.Scrollbars = ScrollBars.Both;
         // Tagged with the same "NO_OCR" marker as the DB field.
         tmpBox.Tag = "NO_OCR";
         tmpBox.Name = feld.szName;
         tmpBox.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
         //Tabindex
         tmpBox.TabIndex = i;
         tmpBox.Scrollbars = ScrollBars.Vertical;
      
         tmpBox.Leave += OnMaskControl_Leave;
         tmpBox.Enter += OnMaskControl_Enter;
         tmpBox.ValueChanged += OnMaskenControl_ValueChanged;
         tmpBox.KeyDown += new KeyEventHandler(OnMaskenControl_KeyDown);
      
         Controls.Add(tmpBox);
         Controls.Add(label);
      }

      private void SetValueTreeBox(bool bReadOnly, Feldbeschreibung feldbeschreibung)
      {
         if (this.Controls.ContainsKey(feldbeschreibung.szName))
         {
            var tmpBox = this.Controls[feldbeschreibung.szName] as ErfassUltraTreeBox;

            string strTextValue = "";
            if (feldbeschreibung.Value == null)
            {
               // Unlike the text boxes, szInfo is used here even in read-only mode when the value
               // is null.
               strTextValue = feldbeschreibung.szInfo;
            }
            else
            {
               strTextValue = feldbeschreibung.Value;
            }

            strTextValue = strTextValue.Replace("°°", "\r\n");
            tmpBox.Text = strTextValue;
            tmpBox.ReadOnly = bReadOnly;
         }
      }

      /// <summary>
      /// Builds a multi-line text box that is always read-only and tagged "NO_OCR". Like the tree
      /// box it is not registered with the validator.
      /// </summary>
      private void buildDB_Field(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i)
      {
         int iElementXaExtra_temp = 0;
      
         UltraLabel label = new UltraLabel();
         //wenn der Pin mind 1 ist, dann ist das ein Pflichtfeld
         if (this.Modul == UniarchModul.UniCapture && feld.bPflichtFeld)
         {
            label.Text = string.Format("*{0}", feld.szName);
         }
         else
         {
            label.Text = feld.szName;
         }
         label.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra_temp + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
         label.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
         label.WrapText = false;
      
         ErfassUltraTextEdit tmpBox = new ErfassUltraTextEdit();
         tmpBox.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
         tmpBox.Multiline = true;
         tmpBox.WordWrap = true;
         tmpBox.Scrollbars = ScrollBars.Both;
         tmpBox.Name = feld.szName;
         tmpBox.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
         //Tabindex
         tmpBox.TabIndex = i;
         tmpBox.Scrollbars = ScrollBars.Vertical;
         tmpBox.Tag = "NO_OCR";
         // Fixed to read-only here; SetValueDB_Field only writes text and never changes this.
         tmpBox.ReadOnly = true;
      
         tmpBox.Leave += OnMaskControl_Leave;
         tmpBox.ValueChanged += OnMaskenControl_ValueChanged;

         tmpBox.Enter += OnMaskControl_Enter;
         tmpBox.KeyDown += new KeyEventHandler(OnMaskenControl_KeyDown);
      
         Controls.Add(tmpBox);
         Controls.Add(label);
      }

      private void SetValueDB_Field(bool bReadOnly, Feldbeschreibung feldbeschreibung)
      {
         if (this.Controls.ContainsKey(feldbeschreibung.szName))
         {
            var tmpBox = this.Controls[feldbeschreibung.szName] as ErfassUltraTextEdit;

            string strTextValue = "";

            // For RD_BUTTON descriptions a null value shows as empty instead of szInfo; for other
            // descriptions szInfo appears whenever there is no value.
            if (feldbeschreibung.Value == null && feldbeschreibung.art != (int) enumMaskenElemente.RD_BUTTON)
            {
               strTextValue = feldbeschreibung.szInfo;
            }
            else
            {
               strTextValue = feldbeschreibung.Value ?? "";
            }

            strTextValue = strTextValue.Replace("°°", "\r\n");

            tmpBox.Text = strTextValue;
         }
      }

      /// <summary>
      /// Builds the plain single-line text box of up to 128 characters used for TEXTBOX and NUM
      /// fields.
      /// </summary>
      private void buildTextBox(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i)
      {
         int iElementXaExtra_temp = 0;
      
         UltraLabel label = new UltraLabel();
         if (this.Modul == UniarchModul.UniCapture && feld.bPflichtFeld )
         {
            label.Text = string.Format("*{0}", feld.szName);
         }
         else
         {
            label.Text = feld.szName;
         }
         label.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra_temp + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
         label.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
         label.WrapText = false;

         ErfassUltraTextEdit tmpBox = new ErfassUltraTextEdit();
         tmpBox.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
         tmpBox.Name = feld.szName;
         tmpBox.AutoSize = false;
         tmpBox.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
         //Tabindex
         tmpBox.TabIndex = i;

         // The same 128 is passed to the validator at the end of this method, so changing it here
         // changes both limits.
         tmpBox.MaxLength = 128;
         tmpBox.Multiline = false;
         tmpBox.WordWrap = false;
         tmpBox.Leave += OnMaskControl_Leave;
         tmpBox.Enter += OnMaskControl_Enter;
         tmpBox.ValueChanged += OnMaskenControl_ValueChanged;
         tmpBox.KeyDown += new KeyEventHandler(OnMaskenControl_KeyDown);
      
         Controls.Add(tmpBox);
         Controls.Add(label);

         _Validator.RegisterStdControl(tmpBox, tmpBox.MaxLength, false, false, false, false, false, true, true);
      }

      private void SetValueTextBox(bool bReadOnly, Feldbeschreibung feldbeschreibung)
      {
         if (this.Controls.ContainsKey(feldbeschreibung.szName))
         {
            var tmpBox = this.Controls[feldbeschreibung.szName] as ErfassUltraTextEdit;

            string strTextValue = "";
            if (feldbeschreibung.Value == null)
            {
               strTextValue = !bReadOnly ? feldbeschreibung.szInfo : "";
            }
            else
            {
               strTextValue = feldbeschreibung.Value;
               // For descriptions whose art is DATUM, a non-empty value is parsed with
               // Convert.ToDateTime under the current culture and shown as dd.MM.yyyy; a value
               // that cannot be parsed throws a FormatException here.
               if ((feldbeschreibung.art == (int)enumMaskenElemente.DATUM) &&
                  !string.Equals(feldbeschreibung.Value, ""))
               {
                  strTextValue = Convert.ToDateTime(strTextValue).ToString("dd.MM.yyyy");
               }
               if (feldbeschreibung.art == (int)enumMaskenElemente.RD_BUTTON)
               {
                  strTextValue = feldbeschreibung.Value;
               }
            }

            tmpBox.Text = strTextValue;
            tmpBox.ReadOnly = bReadOnly;
         }
      }

      /// <summary>
      /// Builds a GKonto control with a caption label above it and a description label taking the
      /// bottom part of the field's rectangle. Client data comes from the host context, or else
      /// from the stored client number; when neither gives a number the field is read-only.
      /// </summary>
      private void buildGKontoField(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i)
      {
         //Wenn ein GKonto Feld vorhanden ist dann soll bei ebenjenem Feld auch eine GKonto Verbindung hergestellt werden

         // Pin oder Name des Feldes
         int iElementXaExtra_temp = 2;
      
         UltraLabel label = new UltraLabel();
         //wenn der Pin mind 1 ist, dann ist das ein Pflichtfeld
         if (this.Modul == UniarchModul.UniCapture && feld.bPflichtFeld)
         {
            label.Text = string.Format("*{0}", feld.szName);
         }
         else
         {
            label.Text = feld.szName;
         }
         label.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra_temp + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
         // The caption height is the label Y shift itself (15 by default), so the caption fills
         // the gap between its top and the control's top.
         label.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, iLabelYaExtra);

         UltraLabel labelDesc = new UltraLabel();
         labelDesc.Name = feld.szName.ToUpper() + "_BEZ_";
         // With the defaults and a field at xa 50, ya 100, xe 150, ye 140: the caption sits at
         // (49, 87) with height 15, the control at (50, 102) with height 140-100-15 = 25, and this
         // description label at (49, 127), directly under the control, with height 15.
         labelDesc.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra_temp + iElementXaExtra, feld.ye - _iBeziechnugLabelHight + iElementYaExtra + iTopSpace);
         labelDesc.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, _iBeziechnugLabelHight);

         int nMandantenNr;
         int nKanzlei;
         int nBetriebNr;
         FIBU enmFibu;
         string sConnStrUd;
         

         ///Bankkontofelder müssen auch mit den Mandanteninformationen am UDSA befüllt werden. Wenn das nicht gelingt, 
         ///wird das Feld disabled sein.
         if (!GetMandantContextValues(out nMandantenNr, out nKanzlei, out nBetriebNr, out enmFibu, out sConnStrUd))
         {
            // Fallback when the context gives nothing. A stored number such as "12" is used as the
            // client number; text that does not parse leaves the -1 from GetMandantContextValues,
            // and the field becomes read-only.
            int mandatntNr = -1;
            if (int.TryParse(m_strARO_MandNr, out mandatntNr))
            {
               nMandantenNr = mandatntNr;
            }
            if (nMandantenNr == -1)
            {
               bReadOnly = true;
            }

         }

         var tmpGKontoBox = new CErfUltraGKontoCtrl(nMandantenNr, nKanzlei, nBetriebNr, enmFibu, sConnStrUd, feld, Controls, labelDesc);

         tmpGKontoBox.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
         tmpGKontoBox.Name = feld.szName;

         var leValue = "";
         // Only an empty string counts as missing here: it shows szInfo when editable. A null
         // value goes to the else branch and is passed on unchanged.
         if (string.Equals(feld.Value, ""))
         {
            leValue = !bReadOnly ? feld.szInfo : "";
         }
         else
         {
            leValue = feld.Value;
         }

         tmpGKontoBox.SetTextValue(leValue);

         // Reads whatever text the description label holds after the value was set and stores it
         // trimmed in the description for later use.
         feld.szBeschreibung = labelDesc.Text.Trim();

         tmpGKontoBox.AutoSize = false;
         // The control's height leaves room for the description label inside the field's
         // rectangle; a field of height 15 or less gets a height of zero or below.
         tmpGKontoBox.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya - _iBeziechnugLabelHight);
         //Tabindex
         tmpGKontoBox.TabIndex = i;

         tmpGKontoBox.MaxLength = 255;

         //EVENTS

         //Standard Kopíeren hinzugefügt
         tmpGKontoBox.Enter += OnMaskControl_Enter;
         tmpGKontoBox.ValueChanged += OnMaskenControl_ValueChanged;
         tmpGKontoBox.KeyDown += new KeyEventHandler(OnMaskenControl_KeyDown);

         tmpGKontoBox.Leave += OnMaskControl_Leave;

         tmpGKontoBox.ReadOnly = bReadOnly;

         //Controls hinzufügen
         Controls.Add(labelDesc);
         // The description label goes in first, then the control, then the caption, the same order
         // used by the Konto and Kostenstellen builders.
         Controls.Add(tmpGKontoBox);
         Controls.Add(label);
        
         _Validator.RegisterStdControl(tmpGKontoBox, tmpGKontoBox.MaxLength, false, true, false, false, false, true, true);

      }

      private void SetValueGKontoField(bool bReadOnly, Feldbeschreibung feldbeschreibung)
      {
         if (this.Controls.ContainsKey(feldbeschreibung.szName))
         {
            var tmpBox = this.Controls[feldbeschreibung.szName] as CErfUltraGKontoCtrl;

            string strTextValue = "";
            // The same empty-string rule as in buildGKontoField; a null value reaches SetTextValue
            // unchanged.
            if (string.Equals(feldbeschreibung.Value, ""))
            {
               strTextValue = !bReadOnly ? feldbeschreibung.szInfo : "";
            }
            else
            {
               strTextValue = feldbeschreibung.Value;
            }

            tmpBox.SetTextValue(strTextValue);

            // The description text is copied back into the field description only when the control
            // returns a label.
            var tmpLabelDesc = tmpBox.GetDescriptionLabel();

            if (tmpLabelDesc != null)
            {
               feldbeschreibung.szBeschreibung = tmpLabelDesc.Text.Trim();
            }
            tmpBox.ReadOnly = bReadOnly;
         }
      }

      /// <summary>
      /// Holt suich die Mandanteninformationen aus dem angebundenden UA
      /// </summary>
      /// <param name="nMandantNr"></param>
      /// <param name="nKanzlei"></param>
      /// <param name="nBetriebNr"></param>
      /// <param name="enmFibu"></param>
      /// <param name="sConnStrUD"></param>
      /// <returns></returns>
      private bool GetMandantContextValues(out int nMandantNr, out int nKanzlei, out int nBetriebNr, out FIBU enmFibu, out string sConnStrUD)
      {
         // The out values start at defaults (client -1, others 0, FIBU.NotExisting, empty
         // connection string), so callers that get false can still use them; -1 is the value they
         // test to force read-only.
         nMandantNr = -1;
         nKanzlei = 0;
         nBetriebNr = 0;
         enmFibu = FIBU.NotExisting;
         sConnStrUD = "";
         bool bHasContext = true;
         // Reading the registration state may throw; any exception counts as having no context
         // instead of stopping the build.
         try
         {
            bHasContext = this.SuccessfullRegistered && Context != null;
         }
         catch (Exception)
         {
            bHasContext = false;
         }

         ///Kontoart muss bestimmt werden. Deshalb müssen die Kontonummern aus dem UD herausgeholt
         ///werden. Diese werden mit FIBU.XXXXX Art zugeordnet.

         if (bHasContext && Context.MandantContext != null &&
             Context.MandantContext != null &&
             Context.SystemContext != null &&
             Context.SystemContext.Data != null)
         {
            // Taken from the host context only when all of the objects tested above exist; true
            // then tells the caller not to use the stored fallback.
            nMandantNr = Context.MandantContext.Data.MandantNr;
            nKanzlei = Context.MandantContext.Data.Kanzlei;
            nBetriebNr = Context.MandantContext.Data.GlbBetriebNr;
            enmFibu = Context.SystemContext.Data.Fibu;
            sConnStrUD = Context.SystemContext.Data.DBContext.ConnStrUD;
            return true;
         }
         return false;
      }

      /// <summary>
      /// Shared builder for the three account field kinds; buildField passes nSA as -1, 1 or 2
      /// depending on the kind, and it is handed on unchanged to CErfUltraKontoCtrl. Geometry and
      /// client fallback follow buildGKontoField.
      /// </summary>
      private void buildKontoField(bool bReadOnly, int iTopSpace, int iLabelLengthExtra,
                                   int iLabelXaExtra, int iLabelYaExtra,
                                   int iElementXaExtra, int iElementYaExtra,
                                   Feldbeschreibung feld, int iElementWithDelta, int i, int nSA)
      {
         int iElementXaExtra_temp = 2;

         UltraLabel label = new UltraLabel();
         //wenn der Pin mind 1 ist, dann ist das ein Pflichtfeld
         if (this.Modul == UniarchModul.UniCapture && feld.bPflichtFeld)
         {
            label.Text = string.Format("*{0}", feld.szName);
         }
         else
         {
            label.Text = feld.szName;
         }
         label.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra_temp + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
         label.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, iLabelYaExtra);

         UltraLabel labelDesc = new UltraLabel();
         labelDesc.Name = feld.szName.ToUpper() + "_BEZ_";
         labelDesc.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra_temp + iElementXaExtra, feld.ye - _iBeziechnugLabelHight + iElementYaExtra + iTopSpace);
         labelDesc.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, _iBeziechnugLabelHight);

         int nMandantenNr;
         int nKanzlei;
         int nBetriebNr;
         FIBU enmFibu;
         string sConnStrUd;
         ///Bankkontofelder müssen auch mit den Mandanteninformationen am UDSA befüllt werden. Wenn das nicht gelingt, 
         ///wird das Feld disabled sein.
         if (!GetMandantContextValues(out nMandantenNr, out nKanzlei, out nBetriebNr, out enmFibu, out sConnStrUd))
         {
            int mandatntNr = -1;
            if (int.TryParse(m_strARO_MandNr, out mandatntNr))
            {
               nMandantenNr = mandatntNr;
            }

            if (nMandantenNr == -1)
            {
               bReadOnly = true;
            }
         }

         var tmpActiveLabel = new CErfUltraKontoCtrl(nMandantenNr, nKanzlei, nBetriebNr, enmFibu, nSA, sConnStrUd, feld, Controls, labelDesc);

         tmpActiveLabel.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
         tmpActiveLabel.Name = feld.szName;
         // The description is read straight after construction, before any value has been set;
         // SetValueKontoField reads it again after the value is written.
         feld.szBeschreibung = labelDesc.Text.Trim();

         tmpActiveLabel.AutoSize = false;
         tmpActiveLabel.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya - _iBeziechnugLabelHight);
         //Tabindex
         tmpActiveLabel.TabIndex = i;

         tmpActiveLabel.MaxLength = 255;
          
         //EVENTS
          
         //Standard Kopíeren hinzugefügt
         tmpActiveLabel.Enter += OnMaskControl_Enter;
         tmpActiveLabel.ValueChanged += OnMaskenControl_ValueChanged;
         // A second handler on the same event, so every value change also raises
         // PersonenKontenNrSelected; only these account fields, not GKonto fields, do this.
         tmpActiveLabel.ValueChanged += tmpKontoBox_ValueChanged;
         tmpActiveLabel.KeyDown += new KeyEventHandler(OnMaskenControl_KeyDown);
         
         tmpActiveLabel.Leave += OnMaskControl_Leave;

         //Controls hinzufügen
         Controls.Add(labelDesc);
         Controls.Add(tmpActiveLabel);
         Controls.Add(label);

         _Validator.RegisterStdControl(tmpActiveLabel, tmpActiveLabel.MaxLength, false, true, false, false, false, true, true);
      }

      /// <summary>
      /// Raises PersonenKontenNrSelected for account controls only; senders of any other type are
      /// ignored.
      /// </summary>
      private void tmpKontoBox_ValueChanged(object sender, EventArgs e)
      {
         if (sender is CErfUltraKontoCtrl)
         {
            var tmpBox = sender as CErfUltraKontoCtrl;
            long nPerKontoNr = 0;
            // The result of TryParse is not checked, so text that is not a number is reported as
            // account number 0, for example "12A" gives 0 and "4711" gives 4711.
            long.TryParse(tmpBox.Text, out nPerKontoNr);
            FirePersKontoNrSelected(nPerKontoNr);
         }
      }

      private void SetValueKontoField(bool bReadOnly, Feldbeschreibung feldbeschreibung)
      {
         if (this.Controls.ContainsKey(feldbeschreibung.szName))
         {
            var tmpBox = this.Controls[feldbeschreibung.szName] as CErfUltraKontoCtrl;

            string strTextValue = "";
            if (string.Equals(feldbeschreibung.Value, ""))
            {
               strTextValue = !bReadOnly ? feldbeschreibung.szInfo : "";
            }
            else
            {
               strTextValue = feldbeschreibung.Value;
            }

            tmpBox.SetTextValue(strTextValue);

            var tmpLabelDesc = tmpBox.GetDescriptionLabel();

            if (tmpLabelDesc != null)
            {
               feldbeschreibung.szBeschreibung = tmpLabelDesc.Text.Trim();
            }

            tmpBox.ReadOnly = bReadOnly;

            // Filling the control programmatically also announces the account number, so listeners
            // learn the number even while _bOnUpdateMaskFields keeps ValueChanged quiet; an empty
            // or non-numeric value is reported as 0.
            long nPerKontoNr = 0;
            long.TryParse(strTextValue, out nPerKontoNr);
            FirePersKontoNrSelected(nPerKontoNr);
         }
      }

      /// <summary>
      /// Builds a cost-centre control with the same caption, description label and client fallback
      /// as the account builders; Art chooses KOST1 or KOST2 according to the field kind in
      /// buildField.
      /// </summary>
      private void buildKostenstellenFeld(bool bReadOnly, int iTopSpace, int iLabelLengthExtra,
                                   int iLabelXaExtra, int iLabelYaExtra,
                                   int iElementXaExtra, int iElementYaExtra,
                                   Feldbeschreibung feld, int iElementWithDelta, int i, KostenstellenArt Art)
      {
         int iElementXaExtra_temp = 2;

         UltraLabel label = new UltraLabel();
         //wenn der Pin mind 1 ist, dann ist das ein Pflichtfeld
         if (this.Modul == UniarchModul.UniCapture && feld.bPflichtFeld)
         {
            label.Text = string.Format("*{0}", feld.szName);
         }
         else
         {
            label.Text = feld.szName;
         }
         label.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra_temp + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
         label.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, iLabelYaExtra);

         UltraLabel labelDesc = new UltraLabel();
         labelDesc.Name = feld.szName.ToUpper() + "_BEZ_";
         labelDesc.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra_temp + iElementXaExtra, feld.ye - _iBeziechnugLabelHight + iElementYaExtra + iTopSpace);
         labelDesc.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, _iBeziechnugLabelHight);

         ///Die Mandanteninformationen müssen aus dem angedockten UA kommen
         int nMandantenNr;
         int nKanzlei;
         int nBetriebNr;
         FIBU enmFibu;
         string sConnStrUd;

         if (!GetMandantContextValues(out nMandantenNr, out nKanzlei, out nBetriebNr, out enmFibu, out sConnStrUd))
         {
            int mandatntNr = -1;
            if (int.TryParse(m_strARO_MandNr, out mandatntNr))
            {
               nMandantenNr = mandatntNr;
            }

            if (nMandantenNr == -1)
            {
               bReadOnly = true;
            }
         }

         // Receives the panel's Controls and the description label, as the account controls do; no
         // Leave handler is attached, so leaving is reported only through the validator.
         var tmpPersCtrl = new CErfUltraKostenstellenCtrl(nMandantenNr, nKanzlei, nBetriebNr, enmFibu, Art, sConnStrUd, feld, Controls, labelDesc);

         tmpPersCtrl.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
         tmpPersCtrl.Name = feld.szName;

         tmpPersCtrl.AutoSize = false;
         tmpPersCtrl.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya - _iBeziechnugLabelHight);
         //Tabindex
         tmpPersCtrl.TabIndex = i;

         tmpPersCtrl.MaxLength = 255;
          
         //EVENTS
          
         //Standard Kopíeren hinzugefügt
         tmpPersCtrl.Enter += OnMaskControl_Enter;
         tmpPersCtrl.ValueChanged += OnMaskenControl_ValueChanged;
         tmpPersCtrl.KeyDown += new KeyEventHandler(OnMaskenControl_KeyDown);

         tmpPersCtrl.ReadOnly = bReadOnly;
         
         //Controls hinzufügen
         Controls.Add(labelDesc);
         Controls.Add(tmpPersCtrl);
         Controls.Add(label);

         _Validator.RegisterStdControl(tmpPersCtrl, tmpPersCtrl.MaxLength, false, true, false, false, false, true, true);
      }

      private void SetValueKostenstellenFeld(bool bReadOnly, Feldbeschreibung feldbeschreibung)
      {
         if (this.Controls.ContainsKey(feldbeschreibung.szName))
         {
            var tmpBox = this.Controls[feldbeschreibung.szName] as CErfUltraKostenstellenCtrl;

            string strTextValue = "";
            // As with account fields, only an empty string counts as missing; here no description
            // text is copied back into the field description.
            if (string.Equals(feldbeschreibung.Value, ""))
            {
               strTextValue = !bReadOnly ? feldbeschreibung.szInfo : "";
            }
            else
            {
               strTextValue = feldbeschreibung.Value;
            }

            tmpBox.SetTextValue(strTextValue);

            tmpBox.ReadOnly = bReadOnly;
         }
      }

      /// <summary>
      /// Builds an UltraCombo drop-down grid bound to the field's description list, with a value
      /// column and a description column, restricted to list entries. Its look is set up by hand
      /// with system colours.
      /// </summary>
      private void buildDescriptionComboFeld(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i)
      {
         int iElementXaExtra_temp = 2;
      
         UltraLabel label = new UltraLabel();
         //wenn der Pin mind 1 ist, dann ist das ein Pflichtfeld
         if (this.Modul == UniarchModul.UniCapture && feld.bPflichtFeld)
         {
            label.Text = string.Format("*{0}", feld.szName);
         }
         else
         {
            label.Text = feld.szName;
         }
         label.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra_temp + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
         label.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
         label.WrapText = false;
      
         UltraCombo tmpBox = new UltraCombo();
         tmpBox.Margin = new Padding(0);
         tmpBox.Tag = feld.szName;
         tmpBox.Name = feld.szName;
         tmpBox.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
         tmpBox.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);

         // Binding happens before the band layout is added, and the band key and column keys below
         // must match the bound data for the captions and order to apply.
         tmpBox.DataSource = feld.DescriptionListItems;

         Appearance appearance = new Appearance();

         //Band itself
         UltraGridBand ultraGridBandLayOut1 = new UltraGridBand("DESCRIPTION_LIST_ENTRIES", -1);
         // ListValue and LIValueDescription are the member names shown as the "Wert" and
         // "Beschreibung" columns, at positions 0 and 1.
         UltraGridColumn ultraGridColumnLayOut1 = new UltraGridColumn("ListValue");
         ultraGridColumnLayOut1.Header.Caption = "Wert";
         UltraGridColumn ultraGridColumnLayOut2 = new UltraGridColumn("LIValueDescription");
         ultraGridColumnLayOut2.Header.Caption = "Beschreibung";

         Appearance appearance1 = new Appearance();
         Appearance appearance2 = new Appearance();
         Appearance appearance3 = new Appearance();
         Appearance appearance4 = new Appearance();
         Appearance appearance5 = new Appearance();
         Appearance appearance6 = new Appearance();
         Appearance appearance7 = new Appearance();
         Appearance appearance8 = new Appearance();
         Appearance appearance9 = new Appearance();
         Appearance appearance10 = new Appearance();
         Appearance appearance11 = new Appearance();


  
      // 
      // tmpBox
      // 
       tmpBox.AllowNull = Infragistics.Win.DefaultableBoolean.True;
       tmpBox.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
       tmpBox.AutoSize = false;
       appearance8.BackColor = System.Drawing.SystemColors.Window;
       appearance8.BorderColor = System.Drawing.SystemColors.InactiveCaption;
       tmpBox.DisplayLayout.Appearance = appearance8;
       ultraGridColumnLayOut1.Header.VisiblePosition = 0;
       ultraGridColumnLayOut2.Header.VisiblePosition = 1;
       // Both columns belong to the single band "DESCRIPTION_LIST_ENTRIES", which is registered
       // through BandsSerializer so the grid uses this layout instead of creating its own columns.
       ultraGridBandLayOut1.Columns.AddRange(new object[] {
            ultraGridColumnLayOut1,
            ultraGridColumnLayOut2});

       //Attention
       tmpBox.DisplayLayout.BandsSerializer.Add(ultraGridBandLayOut1);

       tmpBox.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
       tmpBox.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
       appearance1.BackColor = System.Drawing.SystemColors.ActiveBorder;
       appearance1.BackColor2 = System.Drawing.SystemColors.ControlDark;
       appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
       appearance1.BorderColor = System.Drawing.SystemColors.Window;
       tmpBox.DisplayLayout.GroupByBox.Appearance = appearance1;
       appearance2.ForeColor = System.Drawing.SystemColors.GrayText;
       tmpBox.DisplayLayout.GroupByBox.BandLabelAppearance = appearance2;
       tmpBox.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
       appearance3.BackColor = System.Drawing.SystemColors.ControlLightLight;
       appearance3.BackColor2 = System.Drawing.SystemColors.Control;
       appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
       appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
       tmpBox.DisplayLayout.GroupByBox.PromptAppearance = appearance3;
       tmpBox.DisplayLayout.MaxColScrollRegions = 1;
       tmpBox.DisplayLayout.MaxRowScrollRegions = 1;
       appearance4.BackColor = System.Drawing.SystemColors.Window;
       appearance4.ForeColor = System.Drawing.SystemColors.ControlText;
       tmpBox.DisplayLayout.Override.ActiveCellAppearance = appearance4;
       appearance5.BackColor = System.Drawing.SystemColors.Highlight;
       appearance5.ForeColor = System.Drawing.SystemColors.HighlightText;
       tmpBox.DisplayLayout.Override.ActiveRowAppearance = appearance5;
       tmpBox.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
       tmpBox.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
       appearance6.BackColor = System.Drawing.SystemColors.Window;
       tmpBox.DisplayLayout.Override.CardAreaAppearance = appearance6;
       appearance7.BorderColor = System.Drawing.Color.Silver;
       appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
       tmpBox.DisplayLayout.Override.CellAppearance = appearance7;
       tmpBox.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
       tmpBox.DisplayLayout.Override.CellPadding = 0;
       appearance9.BackColor = System.Drawing.SystemColors.Control;
       appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
       appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
       appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
       appearance9.BorderColor = System.Drawing.SystemColors.Window;
       tmpBox.DisplayLayout.Override.GroupByRowAppearance = appearance9;
       appearance10.TextHAlignAsString = "Left";
       tmpBox.DisplayLayout.Override.HeaderAppearance = appearance10;
       tmpBox.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
       tmpBox.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
       appearance11.BackColor = System.Drawing.SystemColors.Window;
       appearance11.BorderColor = System.Drawing.Color.Silver;
       tmpBox.DisplayLayout.Override.RowAppearance = appearance11;
       tmpBox.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
       appearance.BackColor = System.Drawing.SystemColors.ControlLight;
       tmpBox.DisplayLayout.Override.TemplateAddRowAppearance = appearance;
       tmpBox.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
       tmpBox.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
       tmpBox.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
       // With LimitToList true, the grid combo accepts only text that matches a list entry;
       // AllowNull still lets the field stay empty.
       tmpBox.LimitToList = true;

      //EVENTS
          
         //Standard Kopíeren hinzugefügt
         tmpBox.Enter += OnMaskControl_Enter;
         tmpBox.ValueChanged += OnMaskenControl_ValueChanged;
         tmpBox.KeyDown += new KeyEventHandler(OnMaskenControl_KeyDown);

      
         Controls.Add(tmpBox);
         Controls.Add(label);

         // Registered with the combo's own MaxLength, since none is set here.
         _Validator.RegisterStdControl(tmpBox, tmpBox.MaxLength, false, true, false, false, false, true, true);
      }

      private void SetValueDescriptionComboFeld(bool bReadOnly, Feldbeschreibung feldbeschreibung)
      {
         if (this.Controls.ContainsKey(feldbeschreibung.szName))
         {
            var tmpBox = this.Controls[feldbeschreibung.szName] as UltraCombo;

            // Both null and an empty string count as missing here, unlike the other SetValue
            // methods that check only one of the two.
            if (feldbeschreibung.Value == null || string.Equals(feldbeschreibung.Value, ""))
            {
               tmpBox.Text = !bReadOnly ? feldbeschreibung.szInfo : "";
            }
            else
            {
               tmpBox.Text = feldbeschreibung.Value;
            }

            tmpBox.ReadOnly = bReadOnly;
         }
      }

      #region EVENTHANDLER

      /// <summary>
      /// KeyData includes modifier keys, so only a plain Tab is forwarded; Shift+Tab and all other
      /// keys stay inside the multi-line box.
      /// </summary>
      private void OnTextMulty_KeyDown(object sender, KeyEventArgs e)
      {
         
         //Besonderheit: Im Feld kann keine Tabulatoreneingabe erfolgen. Stattdessen soll der Fokus zum nächsten Feld gegeben werden.
         if (e.KeyData == Keys.Tab)
         {
            if (MaskenControl_KeyDown != null)
            {
               MaskenControl_KeyDown(sender, e);
            }
         }

      }

      private void OnMaskenControl_KeyDown(object sender, KeyEventArgs e)
      {
         if (MaskenControl_KeyDown != null)
         {
            MaskenControl_KeyDown(sender, e);
         }
      }

      /// <summary>
      /// Value changes are passed on only outside buildErfassung and SetMaskValues, so filling
      /// controls in code is never reported as a user edit.
      /// </summary>
      private void OnMaskenControl_ValueChanged(object sender, EventArgs e)
      {
         if (MaskControl_ValueChanged != null && !_bOnUpdateMaskFields)
         {
            MaskControl_ValueChanged(sender, e);
         }
      }

      private void OnMaskControl_Enter(object sender, EventArgs e)
      {
         if (MaskControl_Enter != null)
         {
            MaskControl_Enter(sender, e);
         }
      }

      /// <summary>
      /// Hooked to several controls but does nothing; the outward MaskControl_Leave comes only from
      /// the validator through OnMaskControl_ValidatedLeave.
      /// </summary>
      private void OnMaskControl_Leave(object sender, EventArgs e)
      {
      }
   
      /// <summary>
      /// Raised by the validator after a control was validated on leave; held back while fields are
      /// being built or filled.
      /// </summary>
      private void OnMaskControl_ValidatedLeave(object sender, EventArgs e)
      {
         if (!_bOnUpdateMaskFields && MaskControl_Leave != null)
         {
            MaskControl_Leave(sender, e);
         }
      }

      #endregion EVENTHANDLER

      #region INTERFACES 

      /// <summary>
      /// Finds the description by the receiving control's name and writes OCR text according to the
      /// description's art (not ExtArt). It then validates the control and, in UniCapture
      /// correction mode, moves focus to the next active field in _strlCtrlNames order.
      /// </summary>
      public override void SetOCRCtrlText(OcrTextReceivedEventArgs args, Control ctrl)
      {
         var feldBeschreibung = Feldbeschreibung.FindByName(m_lFieldDescriptions, ctrl.Name);

         if (feldBeschreibung != null)
         {
            String szValue = String.Empty;
            // Multi-line fields take the OCR text with its line breaks; dates are reformatted;
            // every other kind is handled by the base class.
            switch ((enumMaskenElemente) feldBeschreibung.art)
            {
               case enumMaskenElemente.TEXTBOX_MULTI:
                  ctrl.Text = args.MultiLineText;
                  break;
               
               case enumMaskenElemente.DATUM:
                  // When no date can be extracted, szValue stays empty, so the date control is
                  // cleared instead of keeping unreadable text.
                  if (this.Context.SystemContext.Data.TryExtractDate(args.MultiLineText, out DateTime dateValue))
                  {
                     //Das Datum wird immer in deutscher Darstellung dem Control zugewiesen.
                     szValue = dateValue.ToString("dd.MM.yyyy");
                  }
                  ctrl.Text = szValue;
                  break;

               default:
                  base.SetOCRCtrlText(args, ctrl);
                  break;
            }
         }

         // dem Validator bekannt geben, daß die Eingabe erledigt ist
         CFieldValidatorStdCtrls validator = _Validator.GetFieldValidator(ctrl);

         // Runs even when no description matched the control's name, so a control that is
         // registered but has no description is still checked.
         if (validator != null)
         {
            validator.Validate();
         }

         //im Korrekturmodus wird zum nächsten aktiven Feld gewechselt
         if (this.Modul == UniarchModul.UniCapture &&
             Context.UserContext.Data.UC_CORRECTION_MODE)
         {
            // The focus move happens after validation, so the field being left has already been
            // checked.
            UCInputMask.SetFocusByNextAktiv(ctrl, _ctrlDefaultFocusControl, _strlCtrlNames, this.Controls);
         }
      }
      #endregion region

      #endregion Private Methods

      #region Public Events

      /// <summary>
      /// MaskControl_Leave is raised only through the validator's ValidatedLeave, and
      /// MaskControl_ValueChanged only while _bOnUpdateMaskFields is false; Enter and KeyDown are
      /// always forwarded.
      /// </summary>
      public event EventHandler MaskControl_Leave;
      public event EventHandler MaskControl_Enter;
      public event EventHandler MaskControl_ValueChanged;
      public event KeyEventHandler MaskenControl_KeyDown;

      #endregion Public Events
	
      #region IPersonenKontenNrSelected
      public event EventHandler<PersonenKontenNrSelectedEventArgs> PersonenKontenNrSelected;

      /// <summary>
      /// The panel itself is the sender, so listeners get the number without needing to know which
      /// account control produced it.
      /// </summary>
      private void FirePersKontoNrSelected(long iPersKontoNr )
      {
         if (PersonenKontenNrSelected != null)
         {
            PersonenKontenNrSelected(this, new PersonenKontenNrSelectedEventArgs(iPersKontoNr));
         }
      }
      #endregion
   }
}
