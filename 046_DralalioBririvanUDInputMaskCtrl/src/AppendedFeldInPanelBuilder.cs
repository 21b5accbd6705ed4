/*
 * Builds a panel of labelled input controls on a parent UserControl from a list of field
 * descriptions, fills them with values and collects their current contents back into a
 * name-to-value dictionary. The constructor lays out the list once through buildErfassung. That
 * method groups fields into rows by their ya coordinate and hands each one to buildField, which
 * dispatches on ExtArt to a builder that creates a caption label plus an input control, followed
 * by the matching SetValue method. SetMaskValues later reruns only the SetValue step for a new
 * list. Created controls are tracked in _DynControlls, most register with a shared validator, and
 * all are wired to forwarders that re-raise focus, key and value-change events, with value changes
 * muted while _bOnUpdateMaskFields is set. UpdateDependentFields uses a dependency map built from
 * DependentOn to recompute DB and date fields from GetTempFieldDictionary.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using common_cs.GUIControls;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinGrid;
using ErfassungControlUltra;
using Dralalio.UACommonUD.Felder.Controls;
using UAManagement.Archiv;
using Dralalio.Felder.Implementation.Controls;
using Dralalio.UniCapture.UCInputMaskCtrl;
using InfragisticsHelpers;
using UAManagement;
using UAManagementCommonStructures.EnumHelpers;
using UAManagement.Archiv.AROFieldFunction;
using Infragistics.Win;
using System;
using System.Data.Odbc;
using Dralalio.UACommonUD;
using System.Globalization;
using Dralalio.UACommonUD.IdxFieldValidation;
using Dralalio.Context;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    /// <summary>
    /// Owns every control it adds to _parentCtrl. Dispose removes and disposes them again, but only
    /// when the parent is a UDErfassungBasicMain; for any other parent the controls stay where they
    /// are.
    /// </summary>
    public class AppendedFeldInPanelBuilder : IDisposable
    {
        /// <summary>
        /// Container that receives every caption, description label and input control. The SetValue
        /// methods, UpdateDependentFields and GetTempFieldDictionary all look up controls by field
        /// name in its direct Controls collection.
        /// </summary>
        UserControl _parentCtrl = null;
        /// <summary>
        /// Initial vertical offset given to the constructor. It is stored unscaled; buildErfassung
        /// divides its own copy by the DPI factor.
        /// </summary>
        int _nInitialYE = 0;
        /// <summary>
        /// Connection string handed to the tree box, the combo box and the konto, GKonto and
        /// Kostenstellen controls, which receive it when they are built.
        /// </summary>
        string m_strDSNConn = null;
        /// <summary>
        /// These numbers and _enmFibu are passed unchanged into the constructors of the konto,
        /// GKonto and Kostenstellen controls. _nMandantNr is also the auto-filled value of a
        /// MANDANT field.
        /// </summary>
        int _nMandantNr = 0;
        int _nKanzlei = 0;
        int _nBetriebNr = 0;
        FIBU _enmFibu;

        /// <summary>
        /// Raised by OnMaskControl_Leave. The builders for combo, GKonto, konto, Kostenstellen and
        /// description-combo fields do not subscribe Leave, so those controls never raise it.
        /// </summary>
        public event EventHandler MaskControl_Leave;

        public event EventHandler MaskControl_Enter;

        /// <summary>
        /// Suppressed while _bOnUpdateMaskFields is true, so text set by buildErfassung or
        /// SetMaskValues does not reach subscribers as if the user had typed it.
        /// </summary>
        public event EventHandler MaskControl_ValueChanged;

        /// <summary>
        /// Forwarded for every built control by OnMaskenControl_KeyDown.
        /// </summary>
        public event KeyEventHandler MaskenControl_KeyDown;

        /// <summary>
        /// Shared validator created in the constructor with a null argument. Text, amount, string,
        /// multi-line, date, combo, account and description-combo controls register with it.
        /// buildField asks it for a validator by field name, and Dispose unregisters each tracked
        /// control.
        /// </summary>
        CFibuValidatorManager _Validator = null;

        /// <summary>
        /// Names of all described fields except MaskDynamicPanel.PROJECT_FELD_NAME, refilled on
        /// every buildErfassung run and returned by GetControlNames.
        /// </summary>
        List<string> _strlCtrlNames = null;

        /// <summary>
        /// Every caption, description label and input control created by the builders, in creation
        /// order. Dispose walks this list to detach and dispose them.
        /// </summary>
        List<Control> _DynControlls = null;

        List<string> _ControllNames4NextActiv;

        /// <summary>
        /// The description list the controls were built from. SetMaskValues replaces it, and
        /// GetTempFieldDictionary writes control text back into its Value members.
        /// </summary>
        List<Feldbeschreibung> m_lFieldDescriptions = null;

        /// <summary>
        /// True only while buildErfassung or SetMaskValues runs. OnMaskenControl_ValueChanged
        /// checks it to drop value changes caused by code.
        /// </summary>
        bool _bOnUpdateMaskFields = false;

        /// <summary>
        /// When true and the mask is editable, any field named MANDANT or MANDANTNAME, in any
        /// letter case, is given _nMandantNr or _sMandBeschreibung as its value before display.
        /// </summary>
        bool _bAutoMand = false;

        string _sMandBeschreibung = "";

        /// <summary>
        /// Culture used only to parse and reformat the Umsatz value in GetTempFieldDictionary.
        /// </summary>
        CultureInfo _ci = null;

        /// <summary>
        /// When true, captions of descriptions with bPflichtFeld get a leading asterisk. It starts
        /// false.
        /// </summary>
        bool _bPflichtFelderMarkieren = false;

        /// <summary>
        /// Layout offsets read by buildErfassung and passed to every builder, which
        /// ResetOffsetValues sets to zero. iTopSpace moves captions and controls down, and the
        /// label values shift captions left and up relative to their control and widen them.
        /// </summary>
        int iTopSpace = 2;

        int iLabelLengthExtra = 3;

        int iLabelXaExtra = 3;

        /// <summary>
        /// Besides lifting the caption above its control, this also serves as the caption height
        /// for konto, GKonto and Kostenstellen fields.
        /// </summary>
        int iLabelYaExtra = 15;

        int iElementXaExtra = 0;

        int iElementYaExtra = 0;

        /// <summary>
        /// X step added for each further field in the same row. With the default of 0, fields in a
        /// row get no horizontal shift.
        /// </summary>
        int iElementXaExtraStep = 0;

        /// <summary>
        /// Y step added when a new row starts. With the default of 2, each new row sits 2 pixels
        /// lower than the coordinates in its description.
        /// </summary>
        int iElementYaExtraStep = 2;

        /// <summary>
        /// Added to the width of every input control and caption.
        /// </summary>
        int iElementWithDelta = 2;

        /// <summary>
        /// Two consecutive fields whose ya values differ by at most this many pixels are treated as
        /// one row. For example, ya 100 followed by 102 stays in the row, but 100 followed by 103
        /// starts a new one.
        /// </summary>
        int iY_Tolerance = 2;

        /// <summary>
        /// Height reserved at the bottom of konto, GKonto and Kostenstellen fields for their
        /// description label. The input control above it is shortened by the same amount.
        /// </summary>
        int _iBeziechnugLabelHight = 15;

        /// <summary>
        /// Extra Y added on top of iElementYaExtraStep when the next row starts. It is reset to 0
        /// at every new row, and no method here sets it above 0.
        /// </summary>
        int _iElementYaExtraCurrentRow = 0;

        List<Control> _controlListe = new List<Control>();

        /// <summary>
        /// Maps a field name to the names of the fields whose DependentOn lists it. It is filled
        /// once by initDependencysDictionary and read by UpdateDependentFields.
        /// </summary>
        Dictionary<string, List<string>> m_dicDependencys = new Dictionary<string, List<string>>();

        /// <summary>
        /// Values are stored before buildErfassung runs because the builders read them. The
        /// validator and _DynControlls must also exist first, since every builder adds to them. The
        /// dependency map is derived last from the same description list.
        /// </summary>
        public AppendedFeldInPanelBuilder(UserControl parentCtrl,
                                          List<Feldbeschreibung> lFieldDescriptions,
                                          int nInitialYE,
                                          string sConnString,
                                          int nMandantNr,
                                          string sMandBeschr,
                                          bool bAutoMand,
                                          int nKanzlei,
                                          int nBetriebNr,
                                          FIBU enmFibu,
                                          CultureInfo ci)
        {
            _ci = ci;
            m_lFieldDescriptions = lFieldDescriptions;
            _parentCtrl = parentCtrl;
            _nInitialYE = nInitialYE;
            m_strDSNConn = sConnString;
            _nMandantNr = nMandantNr;
            _nKanzlei = nKanzlei;
            _nBetriebNr = nBetriebNr;
            _enmFibu = enmFibu;
            _bAutoMand = bAutoMand;
            _sMandBeschreibung = sMandBeschr;
            _Validator = new CFibuValidatorManager(null);
            _DynControlls = new List<Control>();

            // Builds immediately in editable mode, with nInitialYE as the starting Y offset and no
            // X offset.
            buildErfassung(false, nInitialYE, 0);

            // Unlike buildErfassung, this loop does not check for a null list, so a null
            // lFieldDescriptions fails here. Every description must also carry a non-null
            // DependentOn.
            initDependencysDictionary();
        }

        /// <summary>
        /// Delegates to UCInputMask.FillFieldDescriptions. A non-null error result is shown in a
        /// message box and not rethrown, so the caller gets no signal of failure.
        /// </summary>
        public static void fillFields(List<Feldbeschreibung> lFieldDescriptions, Dictionary<string, string> IndexFields)
        {
            CManageError err = UCInputMask.FillFieldDescriptions(lFieldDescriptions, IndexFields);
            if (err != null)
                MessageBox.Show(err.ErrorMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Opens an ODBC connection for the single call and closes it through using, also when the
        /// fill throws. An error result is reported by message box in the same way as in
        /// fillFields.
        /// </summary>
        public static void FillComplexFields(string sDocUID, List<Feldbeschreibung> lFieldDescriptions, Dictionary<string, string> IndexFields, string strDSNConn)
        {
            using (OdbcConnection Conn = new OdbcConnection(strDSNConn))
            {
                Conn.Open();
                CManageError err = UCInputMask.FillComplexFieldDescriptions(sDocUID, lFieldDescriptions, IndexFields, Conn);
                if (err != null)
                    MessageBox.Show(err.ErrorMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Setzt ALLE OfsetValues auf  0
        /// Das sollte eigentlich immer ausgeufhrt werden,
        /// wenn eine Maske aufgebaut wird, denn die klasse Speicher die Werte
        /// daher wird das nur einmal gesetzt und beim zweiten mal ist dann die enhaltene Werte zur verfugenen
        /// </summary>
        public void ResetOffsetValues()
        {
            // _iBeziechnugLabelHight is not part of this reset. With all offsets at zero, a
            // control described at xa 50, ya 40 lands at exactly (50, 40) plus the offsets
            // buildErfassung receives, and its caption takes the same position instead of being
            // lifted above it.
            iTopSpace = 0;
            iLabelLengthExtra = 0;
            iLabelXaExtra = 0;
            iLabelYaExtra = 0;
            iElementXaExtra = 0;
            iElementYaExtra = 0;
            iElementXaExtraStep = 0;
            iElementYaExtraStep = 0;
            iElementWithDelta = 0;
            iY_Tolerance = 0;
            _iElementYaExtraCurrentRow = 0;
        }

        /// <summary>
        /// Returns a new array on each call, so callers cannot change the internal list. The result
        /// is null only if no build has filled the list.
        /// </summary>
        public string[] GetControlNames()
        {
            if (_strlCtrlNames != null)
            {
                return _strlCtrlNames.ToArray();
            }
            else
                return null;
        }

        /// <summary>
        /// Lays out the whole description list in order. The first field seeds the current row, and
        /// each following field either joins that row or, if its ya is outside the tolerance,
        /// starts a new row whose Y offset grows by the row step. Every field is then built and
        /// filled by buildField.
        /// </summary>
        private void buildErfassung(bool bReadOnly, int iElementYaExtraPar = 0, int iElementXaExtraPar = 0)
        {
            // Layout is suspended while the labels and controls are added, and resumed with a
            // forced layout pass at the end.
            _parentCtrl.SuspendLayout();
            _parentCtrl.PerformAutoScale();

            // The passed Y offset is divided by the parent's DPI factor and truncated. For a
            // factor of 1.5, 120 becomes 80; for a factor of 1, it stays unchanged.
            iElementYaExtraPar = (int)((float)iElementYaExtraPar / CDPI_AwareHelper.GetDPIFactor(_parentCtrl));

            iElementXaExtra = iElementXaExtraPar;
            iElementYaExtra = iElementYaExtraPar;

            // Set before any control exists, so every ValueChanged fired while filling is dropped
            // by OnMaskenControl_ValueChanged until the flag is cleared at the end.
            _bOnUpdateMaskFields = true;
            _strlCtrlNames = new List<string>();
            Point currentYa = new Point(0, 0);
            if (m_lFieldDescriptions != null && m_lFieldDescriptions.Count > 0)
            {
                foreach (Feldbeschreibung fieldDescr in m_lFieldDescriptions)
                {
                    // Only the names list skips this field. The build loop below still passes
                    // every description, including this one, to buildField.
                    if (fieldDescr.szName == MaskDynamicPanel.PROJECT_FELD_NAME)
                        continue;
                    _strlCtrlNames.Add(fieldDescr.szName);
                }

                // Seeds the row comparison with the first field's coordinates. This is reachable
                // only because the guard above ensures at least one description.
                currentYa.X = m_lFieldDescriptions[0].xa;
                currentYa.Y = m_lFieldDescriptions[0].ya;

                int i = 0;
                // The first field is built with the starting offsets. iElementXaExtraPar is the
                // running X offset inside a row, and iElementYaExtra is the running Y offset
                // across rows.
                buildField(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtraPar, iElementYaExtra, iElementWithDelta, i);

                i++;

                // A single description needs no row handling, and this check keeps the do-while
                // from reading index 1 of a one-element list.
                if (m_lFieldDescriptions.Count > 1)
                {
                    do
                    {
                        // Compares against the previous field, not the first of the row, so a
                        // chain such as ya 100, 102, 104 stays in one row even though 100 and 104
                        // differ by 4.
                        if (m_lFieldDescriptions[i].ya >= currentYa.Y - iY_Tolerance
                            && m_lFieldDescriptions[i].ya <= currentYa.Y + iY_Tolerance)
                        {
                            // Same row: with the default step of 0, the X offset is unchanged.
                            iElementXaExtraPar += iElementXaExtraStep;
                        }
                        else
                        {
                            // New row: the Y offset grows by the step plus the current-row extra.
                            // With the defaults, a field at ya 130 after one at ya 100 is moved 2
                            // pixels further down than all fields of the previous row, and the X
                            // offset returns to 0.
                            iElementYaExtra += (iElementYaExtraStep + _iElementYaExtraCurrentRow);
                            iElementXaExtraPar = 0;
                            _iElementYaExtraCurrentRow = 0;
                        }
                        buildField(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtraPar, iElementYaExtra, iElementWithDelta, i);
                        // The just-built field becomes the reference for the next comparison.
                        currentYa.X = m_lFieldDescriptions[i].xa;
                        currentYa.Y = m_lFieldDescriptions[i].ya;
                        i++;
                    } while (i < m_lFieldDescriptions.Count);
                }
            }

            // AutoScaleDimensions is set to 96 DPI after the controls have been placed with
            // DPI-corrected offsets, before the forced layout.
            _parentCtrl.AutoScaleDimensions = new SizeF(96f, 96f);
            _parentCtrl.ResumeLayout(true);
            _bOnUpdateMaskFields = false;
        }

        /// <summary>
        /// Refills the existing controls from a new list without creating or removing any. Each
        /// SetValue method skips a description whose name has no control, and the dependency map
        /// keeps the names from the constructor's list. Value-change events are muted for the whole
        /// run.
        /// </summary>
        public void SetMaskValues(List<Feldbeschreibung> lFieldDescriptions, bool bReadOnly)
        {
            m_lFieldDescriptions = lFieldDescriptions;
            _bOnUpdateMaskFields = true;

            if (m_lFieldDescriptions != null && m_lFieldDescriptions.Count > 0)
            {
                for (int i = 0; i < lFieldDescriptions.Count; ++i)
                {
                    // Same auto-fill as in buildField, so a refill shows _nMandantNr and
                    // _sMandBeschreibung again even if the new list carries other values.
                    if (_bAutoMand && !bReadOnly)
                    {
                        if (string.Equals(m_lFieldDescriptions[i].szName.ToUpper(), "MANDANT"))
                        {
                            m_lFieldDescriptions[i].Value = _nMandantNr.ToString();
                        }

                        if (string.Equals(m_lFieldDescriptions[i].szName.ToUpper(), "MANDANTNAME"))
                        {
                            m_lFieldDescriptions[i].Value = _sMandBeschreibung;
                        }

                    }

                    // Types that buildField does not build get no value here either; types above
                    // 100 are filled as 255-character text boxes.
                    switch (m_lFieldDescriptions[i].ExtArt)
                    {
                        // These types have no builder, so there is also no control to fill.
                        case INPUTART.InputArtTeilZahlung:
                        case INPUTART.InputArtTeilZahlungNeutralerAusweis:
                        case INPUTART.InputArtKommentarfeld:
                        case INPUTART.InputArtIBAN:
                            break;
                        case INPUTART.InputArtBetragsfeld:
                            SetValueBetragsFeld(bReadOnly, m_lFieldDescriptions[i]);
                            break;
                        case INPUTART.InputArtText:
                            SetValueTextBox(bReadOnly, m_lFieldDescriptions[i]);
                            break;
                        case INPUTART.InputArtDataBaseField:
                            SetValueDB_Field(bReadOnly, m_lFieldDescriptions[i]);
                            break;
                        case INPUTART.InputArtTextMulty:
                            SetValueTextBoxMulti(bReadOnly, m_lFieldDescriptions[i]);
                            break;
                        case INPUTART.InputArtTreeBox:
                            SetValueTreeBox(bReadOnly, m_lFieldDescriptions[i]);
                            break;
                        case INPUTART.InputArtString255:
                            SetValueTextBoxSstring(bReadOnly, m_lFieldDescriptions[i]);
                            break;
                        case INPUTART.InputArtDatum:
                            SetValueDatumField(bReadOnly, m_lFieldDescriptions[i]);
                            break;
                        case INPUTART.InputArtDropDown:
                        case INPUTART.InputArtRadioButton:
                            SetValueComboBox(bReadOnly, m_lFieldDescriptions[i]);
                            break;
                        case INPUTART.InputArtCheckBox:
                            SetValueCheckBoxFeld(bReadOnly, m_lFieldDescriptions[i]);
                            break;
                        case INPUTART.InputArtFiBuGKonto:
                            SetValueGKontoField(bReadOnly, m_lFieldDescriptions[i]);
                            break;
                        // Soll, Haben and plain konto fields share one setter, because their
                        // controls are all CErfUltraKontoCtrl and differ only in the nSA value
                        // given at build time.
                        case INPUTART.InputArtFiBuKontoSoll:
                        case INPUTART.InputArtFiBuKontoHaben:
                        case INPUTART.InputArtFiBuKonto:
                            SetValueKontoField(bReadOnly, m_lFieldDescriptions[i]);
                            break;
                        case INPUTART.InputArtFiBuKostenStelle:
                        case INPUTART.InputArtFiBuKostenStelle2:
                            SetValueKostenstellenFeld(bReadOnly, m_lFieldDescriptions[i]);
                            break;
                        case INPUTART.InputArtDescriptionComboBox:
                            SetValueDescriptionComboFeld(bReadOnly, m_lFieldDescriptions[i]);
                            break;
                        default:
                            if (m_lFieldDescriptions[i].ExtArt > 100)
                                SetValueTextBoxSstring(bReadOnly, m_lFieldDescriptions[i]);
                            break;
                    }
                }
            }
            _bOnUpdateMaskFields = false;
        }

        /// <summary>
        /// Builds one control pair for description i and immediately fills it with SetValue. The
        /// last parameter of each builder receives iElementWithDelta2 here, not the field index.
        /// </summary>
        private void buildField(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, int iElementWithDelta, int i)
        {
            // Handed to every builder as its last argument.
            int iElementWithDelta2 = 2;
            // The auto-fill runs before the build so that the SetValue step right after it
            // displays the MANDANT number or description text instead of the original value.
            if (_bAutoMand && !bReadOnly)
            {
                if (string.Equals(m_lFieldDescriptions[i].szName.ToUpper(), "MANDANT"))
                {
                    m_lFieldDescriptions[i].Value = _nMandantNr.ToString();
                }

                if (string.Equals(m_lFieldDescriptions[i].szName.ToUpper(), "MANDANTNAME"))
                {
                    m_lFieldDescriptions[i].Value = _sMandBeschreibung;
                }
            }
            switch (m_lFieldDescriptions[i].ExtArt)
            {
                // No control is created for these types, so buildField ends with only the
                // validator lookup for them.
                case INPUTART.InputArtTeilZahlung:
                case INPUTART.InputArtTeilZahlungNeutralerAusweis:
                case INPUTART.InputArtKommentarfeld:
                case INPUTART.InputArtIBAN:
                    break;
                case INPUTART.InputArtBetragsfeld:
                    buildBetragsFeld(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra,
                       m_lFieldDescriptions[i], iElementWithDelta, iElementWithDelta2);
                    SetValueBetragsFeld(bReadOnly, m_lFieldDescriptions[i]);
                    break;
                case INPUTART.InputArtText:
                    buildTextBox(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra,
                        m_lFieldDescriptions[i], iElementWithDelta, iElementWithDelta2);
                    SetValueTextBox(bReadOnly, m_lFieldDescriptions[i]);
                    break;
                case INPUTART.InputArtDataBaseField:
                    buildDB_Field(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra,
                          m_lFieldDescriptions[i], iElementWithDelta, iElementWithDelta2);
                    SetValueDB_Field(bReadOnly, m_lFieldDescriptions[i]);
                    break;
                case INPUTART.InputArtTextMulty:
                    buildTextBoxMulti(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra,
                        m_lFieldDescriptions[i], iElementWithDelta, iElementWithDelta2);
                    SetValueTextBoxMulti(bReadOnly, m_lFieldDescriptions[i]);
                    break;
                case INPUTART.InputArtTreeBox:
                    buildTreeBox(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra,
                        m_lFieldDescriptions[i], iElementWithDelta, iElementWithDelta2);
                    SetValueTreeBox(bReadOnly, m_lFieldDescriptions[i]);
                    break;
                case INPUTART.InputArtString255:
                    buildTextBoxSstring(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra,
                          m_lFieldDescriptions[i], iElementWithDelta, iElementWithDelta2);
                    SetValueTextBoxSstring(bReadOnly, m_lFieldDescriptions[i]);
                    break;
                case INPUTART.InputArtDatum:
                    buildDatumField(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra,
                          m_lFieldDescriptions[i], iElementWithDelta, iElementWithDelta2);
                    SetValueDatumField(bReadOnly, m_lFieldDescriptions[i]);
                    break;
                case INPUTART.InputArtDropDown:
                case INPUTART.InputArtRadioButton:
                    buildComboBox(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra,
                    m_lFieldDescriptions[i], iElementWithDelta, iElementWithDelta2);
                    SetValueComboBox(bReadOnly, m_lFieldDescriptions[i]);
                    break;
                case INPUTART.InputArtFiBuGKonto:
                    buildGKontoField(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra,
                        m_lFieldDescriptions[i], iElementWithDelta, iElementWithDelta2);
                    SetValueGKontoField(bReadOnly, m_lFieldDescriptions[i]);
                    break;
                case INPUTART.InputArtFiBuKontoSoll:
                    // The same control type is built for all three konto variants. Only the nSA
                    // argument passed to its constructor differs: -1 for Soll, +1 for Haben and 2
                    // for a plain konto field.
                    buildKontoField(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, m_lFieldDescriptions[i], iElementWithDelta, iElementWithDelta2, -1);
                    SetValueKontoField(bReadOnly, m_lFieldDescriptions[i]);
                    break;
                case INPUTART.InputArtFiBuKontoHaben:
                    buildKontoField(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, m_lFieldDescriptions[i], iElementWithDelta, iElementWithDelta2, +1);
                    SetValueKontoField(bReadOnly, m_lFieldDescriptions[i]);
                    break;
                case INPUTART.InputArtFiBuKonto:
                    buildKontoField(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra, m_lFieldDescriptions[i], iElementWithDelta, iElementWithDelta2, 02);
                    SetValueKontoField(bReadOnly, m_lFieldDescriptions[i]);
                    break;
                case INPUTART.InputArtFiBuKostenStelle:
                    // KOST1 and KOST2 select the variant passed to CErfUltraKostenstellenCtrl.
                    // Otherwise the two cases are identical.
                    buildKostenstellenFeld(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra,
                        m_lFieldDescriptions[i], iElementWithDelta, iElementWithDelta2, DlgKostenStellen.KostenstellenArt.KOST1);
                    SetValueKostenstellenFeld(bReadOnly, m_lFieldDescriptions[i]);
                    break;
                case INPUTART.InputArtFiBuKostenStelle2:
                    buildKostenstellenFeld(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra,
                        m_lFieldDescriptions[i], iElementWithDelta, iElementWithDelta2, DlgKostenStellen.KostenstellenArt.KOST2);
                    SetValueKostenstellenFeld(bReadOnly, m_lFieldDescriptions[i]);
                    break;
                case INPUTART.InputArtDescriptionComboBox:
                    buildDescriptionComboFeld(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra,
                    m_lFieldDescriptions[i], iElementWithDelta, iElementWithDelta2);
                    SetValueDescriptionComboFeld(bReadOnly, m_lFieldDescriptions[i]);
                    break;
                case INPUTART.InputArtCheckBox:
                    buildCheckBoxFeld(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra,
                        m_lFieldDescriptions[i], iElementWithDelta, iElementWithDelta2);
                    SetValueCheckBoxFeld(bReadOnly, m_lFieldDescriptions[i]);
                    break;
                default:
                    // Unknown types with ExtArt above 100 fall back to a 255-character single-line
                    // text box. Unknown types at or below 100 get no control.
                    if (m_lFieldDescriptions[i].ExtArt > 100)
                    {
                        buildTextBoxSstring(bReadOnly, iTopSpace, iLabelLengthExtra, iLabelXaExtra, iLabelYaExtra, iElementXaExtra, iElementYaExtra,
                            m_lFieldDescriptions[i], iElementWithDelta, iElementWithDelta2);
                        SetValueTextBoxSstring(bReadOnly, m_lFieldDescriptions[i]);
                    }
                    break;
            }

            // Controls registered with the validator are validated once right after being filled,
            // so a prefilled value is checked before the user edits anything. For unregistered
            // fields the lookup yields null and nothing happens.
            CFieldValidatorStdCtrls fieldValidator = _Validator.GetFieldValidatorByName(m_lFieldDescriptions[i].szName);
            if (fieldValidator != null)
                fieldValidator.Validate();
        }

        /// <summary>
        /// The control under the field name must be an ErfassCheckBox, otherwise the as-cast yields
        /// null and the Text assignment throws.
        /// </summary>
        private void SetValueCheckBoxFeld(bool bReadOnly, Feldbeschreibung feld)
        {
            if (_parentCtrl.Controls.ContainsKey(feld.szName))
            {
                ErfassCheckBox box = _parentCtrl.Controls[feld.szName] as ErfassCheckBox;
                if (feld.Value == null)
                {
                    // With no value, an editable mask falls back to the Standard flag from szInfo:
                    // "1" if it is set, "0" if not. A read-only mask shows an empty text instead.
                    var checkBoxInfo = CheckBoxInfo.GetFromInfoString(feld.szInfo);
                    string sCheckValue = checkBoxInfo.Standard ? "1" : "0";
                    box.Text = bReadOnly == false ? sCheckValue : "";
                }
                else
                    box.Text = feld.Value;
                box.ReadOnly = bReadOnly;
            }
        }

        /// <summary>
        /// Creates a caption and an ErfassCheckBox sized to the described rectangle. The checkbox
        /// is not registered with the validator, so buildField's validator lookup finds nothing for
        /// it.
        /// </summary>
        private void buildCheckBoxFeld(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i)
        {
            UltraLabel ctrlBez = new UltraLabel();
            if (_bPflichtFelderMarkieren && feld.bPflichtFeld)
            {
                ctrlBez.Text = String.Format("*{0}", feld.szName);
            }
            else
                ctrlBez.Text = feld.szName;
            // With the default offsets, a field at xa 50, ya 40, xe 250, ye 60 on the first row,
            // with no extra Y offset, gets its caption at (47, 27) sized 205 by 20, while the
            // control sits at (50, 42) sized 202 by 20.
            ctrlBez.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            ctrlBez.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
            ctrlBez.WrapText = false;
            ctrlBez.Name = String.Format("_lab_{0}", feld.szName);


            var checkBox = new ErfassCheckBox();
            checkBox.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            // Name and Tag both carry the field name. The SetValue methods look controls up by
            // Name, and UpdateDependentFields prefers Tag.
            checkBox.Name = feld.szName;
            checkBox.Tag = feld.szName;
            checkBox.szInfo = feld.szInfo;
            checkBox.AutoSize = false;
            checkBox.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
            checkBox.TabIndex = i;
            checkBox.Leave += OnMaskControl_Leave;
            checkBox.Enter += OnMaskControl_Enter;
            checkBox.ValueChanged += OnMaskenControl_ValueChanged;
            checkBox.KeyDown += OnMaskenControl_KeyDown;

            // The input control is added before its caption, and both go into _DynControlls so
            // Dispose can remove them.
            _parentCtrl.Controls.Add(checkBox);
            _DynControlls.Add(checkBox);
            _parentCtrl.Controls.Add(ctrlBez);
            _DynControlls.Add(ctrlBez);
        }

        /// <summary>
        /// Single-line text box limited to 128 characters, with the same caption layout as the
        /// other builders.
        /// </summary>
        private void buildTextBox(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i)
        {
            UltraLabel ctrlBez = new UltraLabel();
            if (_bPflichtFelderMarkieren && feld.bPflichtFeld)
            {
                ctrlBez.Text = String.Format("*{0}", feld.szName);
            }
            else
                ctrlBez.Text = feld.szName;
            ctrlBez.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            ctrlBez.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
            ctrlBez.WrapText = false;
            ctrlBez.Name = String.Format("_lab_{0}", feld.szName);

            ErfassUltraTextEdit Ctrl = new ErfassUltraTextEdit();
            Ctrl.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            Ctrl.Name = feld.szName;
            Ctrl.Tag = feld.szName;
            Ctrl.AutoSize = false;
            Ctrl.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
            Ctrl.TabIndex = i;
            Ctrl.MaxLength = 128;
            Ctrl.Multiline = false;
            Ctrl.WordWrap = false;
            Ctrl.Leave += OnMaskControl_Leave;
            Ctrl.Enter += OnMaskControl_Enter;
            Ctrl.ValueChanged += OnMaskenControl_ValueChanged;
            Ctrl.KeyDown += OnMaskenControl_KeyDown;

            _parentCtrl.Controls.Add(Ctrl);
            _DynControlls.Add(Ctrl);
            _parentCtrl.Controls.Add(ctrlBez);
            _DynControlls.Add(ctrlBez);
            // Registered together with its description and the 128-character limit. This lets
            // buildField's validator lookup by field name find it right after the build.
            _Validator.RegisterUCInputMaskControl(Ctrl, feld, Ctrl.MaxLength);

        }

        /// <summary>
        /// Chooses the display text: the stored Value if there is one, otherwise szInfo in editable
        /// mode or an empty string when read-only. Two art-specific overrides follow.
        /// </summary>
        private void SetValueTextBox(bool bReadOnly, Feldbeschreibung feldbeschreibung)
        {
            if (_parentCtrl.Controls.ContainsKey(feldbeschreibung.szName))
            {
                ErfassUltraTextEdit edit = _parentCtrl.Controls[feldbeschreibung.szName] as ErfassUltraTextEdit;
                string sValue = "";
                if (feldbeschreibung.Value == null)
                {
                    sValue = bReadOnly == false ? feldbeschreibung.szInfo : "";
                }
                else
                    sValue = feldbeschreibung.Value;

                // Date-type descriptions are shown as day.month.four-digit year.
                // Convert.ToDateTime parses with the current culture and throws on text it cannot
                // read.
                if (feldbeschreibung.art == (int)DBStructInputCaps.INPUT_ART.Datum)
                {
                    if (string.IsNullOrEmpty(sValue) == false)
                        sValue = Convert.ToDateTime(sValue).ToString("dd.MM.yyyy");
                }

                // For DB_Feld descriptions the stored Value always wins, even when it is null,
                // which discards the szInfo default chosen above.
                if (feldbeschreibung.art == (int)DBStructInputCaps.INPUT_ART.DB_Feld)
                    sValue = feldbeschreibung.Value;

                edit.Text = sValue;
                edit.ReadOnly = bReadOnly;
            }
        }

        /// <summary>
        /// Same layout and 128-character limit as buildTextBox, but creates a CtrlBetragsFeld, and
        /// it registers with the validator in the same way.
        /// </summary>
        private void buildBetragsFeld(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i)
        {
            UltraLabel ctrlBez = new UltraLabel();
            if (_bPflichtFelderMarkieren && feld.bPflichtFeld)
            {
                ctrlBez.Text = String.Format("*{0}", feld.szName);
            }
            else
                ctrlBez.Text = feld.szName;
            ctrlBez.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            ctrlBez.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
            ctrlBez.WrapText = false;
            ctrlBez.Name = String.Format("_lab_{0}", feld.szName);

            CtrlBetragsFeld Ctrl = new CtrlBetragsFeld();
            Ctrl.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            Ctrl.Name = feld.szName;
            Ctrl.Tag = feld.szName;
            Ctrl.AutoSize = false;
            Ctrl.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
            Ctrl.TabIndex = i;
            Ctrl.MaxLength = 128;
            Ctrl.Multiline = false;
            Ctrl.WordWrap = false;
            Ctrl.Leave += OnMaskControl_Leave;
            Ctrl.Enter += OnMaskControl_Enter;
            Ctrl.ValueChanged += OnMaskenControl_ValueChanged;
            Ctrl.KeyDown += OnMaskenControl_KeyDown;

            _parentCtrl.Controls.Add(Ctrl);
            _DynControlls.Add(Ctrl);
            _parentCtrl.Controls.Add(ctrlBez);
            _DynControlls.Add(ctrlBez);
            _Validator.RegisterUCInputMaskControl(Ctrl, feld, Ctrl.MaxLength);
        }

        /// <summary>
        /// Follows the same default and override rules as SetValueTextBox, applied to a
        /// CtrlBetragsFeld.
        /// </summary>
        private void SetValueBetragsFeld(bool bReadOnly, Feldbeschreibung feldbeschreibung)
        {
            if (_parentCtrl.Controls.ContainsKey(feldbeschreibung.szName))
            {
                CtrlBetragsFeld edit = _parentCtrl.Controls[feldbeschreibung.szName] as CtrlBetragsFeld;

                string sValue = "";
                if (feldbeschreibung.Value == null)
                {
                    sValue = bReadOnly == false ? feldbeschreibung.szInfo : "";
                }
                else
                    sValue = feldbeschreibung.Value;

                if (feldbeschreibung.art == (int)DBStructInputCaps.INPUT_ART.Datum)
                {
                    if (string.IsNullOrEmpty(sValue) == false)
                        sValue = Convert.ToDateTime(sValue).ToString("dd.MM.yyyy");
                }

                if (feldbeschreibung.art == (int)DBStructInputCaps.INPUT_ART.DB_Feld)
                    sValue = feldbeschreibung.Value;

                edit.Text = sValue;
                edit.ReadOnly = bReadOnly;
            }
        }

        /// <summary>
        /// Creates a multi-line text box that is always read-only and is not registered with the
        /// validator. Its text is only set by SetValueDB_Field and by UpdateDependentFields.
        /// </summary>
        private void buildDB_Field(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i)
        {
            UltraLabel ctrlBez = new UltraLabel();
            if (_bPflichtFelderMarkieren && feld.bPflichtFeld)
            {
                ctrlBez.Text = String.Format("*{0}", feld.szName);
            }
            else
                ctrlBez.Text = feld.szName;
            ctrlBez.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            ctrlBez.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
            ctrlBez.Name = String.Format("_lab_{0}", feld.szName);
            ctrlBez.WrapText = false;

            ErfassUltraTextEdit Ctrl = new ErfassUltraTextEdit();
            Ctrl.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            Ctrl.Multiline = true;
            Ctrl.WordWrap = true;
            Ctrl.Scrollbars = ScrollBars.Both;
            Ctrl.Name = feld.szName;
            Ctrl.Tag = feld.szName;
            Ctrl.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
            Ctrl.TabIndex = i;
            Ctrl.Scrollbars = ScrollBars.Vertical;
            // This later assignment leaves the control's Tag as "NO_OCR" rather than the field
            // name. UpdateDependentFields would therefore use "NO_OCR" as the key when this
            // control is the sender.
            Ctrl.Tag = "NO_OCR";
            // Read-only regardless of bReadOnly. SetValueDB_Field does not touch the flag either.
            Ctrl.ReadOnly = true;
            Ctrl.Leave += OnMaskControl_Leave;
            Ctrl.ValueChanged += OnMaskenControl_ValueChanged;
            Ctrl.Enter += OnMaskControl_Enter;
            Ctrl.KeyDown += OnMaskenControl_KeyDown;

            _parentCtrl.Controls.Add(Ctrl);
            _DynControlls.Add(Ctrl);
            _parentCtrl.Controls.Add(ctrlBez);
            _DynControlls.Add(ctrlBez);
        }

        /// <summary>
        /// The szInfo default applies only when Value is null and the description's art is not
        /// DB_Feld. A null Value of a DB_Feld shows as empty, and a null szInfo would make the
        /// Replace call below throw.
        /// </summary>
        private void SetValueDB_Field(bool bReadOnly, Feldbeschreibung feldbeschreibung)
        {
            if (_parentCtrl.Controls.ContainsKey(feldbeschreibung.szName))
            {
                ErfassUltraTextEdit edit = _parentCtrl.Controls[feldbeschreibung.szName] as ErfassUltraTextEdit;
                string sValue = "";
                if (feldbeschreibung.Value == null && feldbeschreibung.art != (int)DBStructInputCaps.INPUT_ART.DB_Feld)
                {
                    sValue = feldbeschreibung.szInfo;
                }
                else
                    sValue = feldbeschreibung.Value == null ? "" : feldbeschreibung.Value;

                // Stored text uses the two-character sequence "°°" as a line break marker, turned
                // into CRLF for display in the multi-line box.
                sValue = sValue.Replace("°°", "\r\n");
                edit.Text = sValue;
            }
        }

        /// <summary>
        /// Multi-line, word-wrapping text box limited to 900 characters. The later Scrollbars
        /// assignment leaves it with vertical scroll bars.
        /// </summary>
        private void buildTextBoxMulti(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i)
        {
            UltraLabel ctrlBez = new UltraLabel();
            if (_bPflichtFelderMarkieren && feld.bPflichtFeld)
            {
                ctrlBez.Text = String.Format("*{0}", feld.szName);
            }
            else
                ctrlBez.Text = feld.szName;
            ctrlBez.Name = String.Format("_lab_{0}", feld.szName);
            ctrlBez.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            ctrlBez.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
            ctrlBez.WrapText = false;

            ErfassUltraTextEdit Ctrl = new ErfassUltraTextEdit();
            Ctrl.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            Ctrl.Multiline = true;
            Ctrl.WordWrap = true;
            Ctrl.Scrollbars = ScrollBars.Both;
            Ctrl.MaxLength = 900;
            Ctrl.Name = feld.szName;
            Ctrl.Tag = feld.szName;
            Ctrl.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
            Ctrl.TabIndex = i;
            Ctrl.Scrollbars = ScrollBars.Vertical;
            Ctrl.Leave += OnMaskControl_Leave;
            Ctrl.Enter += OnMaskControl_Enter;
            Ctrl.ValueChanged += OnMaskenControl_ValueChanged;
            Ctrl.KeyDown += OnMaskenControl_KeyDown;

            _parentCtrl.Controls.Add(Ctrl);
            _DynControlls.Add(Ctrl);
            _parentCtrl.Controls.Add(ctrlBez);
            _DynControlls.Add(ctrlBez);
            // Registered by control and length only, not with its description.
            _Validator.RegisterStdControl(Ctrl, Ctrl.MaxLength, false, false, false, false, false, true, true);
        }

        /// <summary>
        /// ReadOnly is applied before the text. The text follows the same null and szInfo defaults
        /// as SetValueTextBox, and "°°" markers become line breaks.
        /// </summary>
        private void SetValueTextBoxMulti(bool bReadOnly, Feldbeschreibung feldbeschreibung)
        {
            if (_parentCtrl.Controls.ContainsKey(feldbeschreibung.szName))
            {
                ErfassUltraTextEdit edit = _parentCtrl.Controls[feldbeschreibung.szName] as ErfassUltraTextEdit;
                edit.ReadOnly = bReadOnly;
                string sValue = "";
                if (feldbeschreibung.Value == null)
                {
                    sValue = bReadOnly == false ? feldbeschreibung.szInfo : "";
                }
                else
                    sValue = feldbeschreibung.Value;

                sValue = sValue.Replace("°°", "\r\n");
                edit.Text = sValue;
            }
        }

        /// <summary>
        /// Tree box that receives the connection string, so it can load data itself. It is not
        /// registered with the validator. The later Tag assignment leaves the field name as its
        /// Tag.
        /// </summary>
        private void buildTreeBox(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i)
        {
            UltraLabel ctrlBez = new UltraLabel();
            if (_bPflichtFelderMarkieren && feld.bPflichtFeld)
            {
                ctrlBez.Text = String.Format("*{0}", feld.szName);
            }
            else
                ctrlBez.Text = feld.szName;
            ctrlBez.Name = String.Format("_lab_{0}", feld.szName);
            ctrlBez.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            ctrlBez.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
            ctrlBez.WrapText = false;

            ErfassUltraTreeBox Ctrl = new ErfassUltraTreeBox();
            Ctrl.ConnectionString = m_strDSNConn;
            Ctrl.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            Ctrl.Multiline = true;
            Ctrl.WordWrap = true;
            Ctrl.Scrollbars = ScrollBars.Both;
            Ctrl.Tag = "NO_OCR";
            Ctrl.Name = feld.szName;
            Ctrl.Tag = feld.szName;
            Ctrl.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
            Ctrl.TabIndex = i;
            Ctrl.Scrollbars = ScrollBars.Vertical;
            Ctrl.Leave += OnMaskControl_Leave;
            Ctrl.Enter += OnMaskControl_Enter;
            Ctrl.ValueChanged += OnMaskenControl_ValueChanged;
            Ctrl.KeyDown += OnMaskenControl_KeyDown;

            _parentCtrl.Controls.Add(Ctrl);
            _DynControlls.Add(Ctrl);
            _parentCtrl.Controls.Add(ctrlBez);
            _DynControlls.Add(ctrlBez);
        }

        /// <summary>
        /// Unlike the other setters, the szInfo default is used even in read-only mode. "°°"
        /// markers become line breaks as in the multi-line setter.
        /// </summary>
        private void SetValueTreeBox(bool bReadOnly, Feldbeschreibung feldbeschreibung)
        {
            if (_parentCtrl.Controls.ContainsKey(feldbeschreibung.szName))
            {
                ErfassUltraTreeBox edit = _parentCtrl.Controls[feldbeschreibung.szName] as ErfassUltraTreeBox;
                string sValue = "";
                if (feldbeschreibung.Value == null)
                {
                    sValue = feldbeschreibung.szInfo;
                }
                else
                    sValue = feldbeschreibung.Value;

                sValue = sValue.Replace("°°", "\r\n");
                edit.Text = sValue;
                edit.ReadOnly = bReadOnly;
            }
        }

        /// <summary>
        /// Single-line text box limited to 255 characters. It is also used for unknown ExtArt
        /// values above 100.
        /// </summary>
        private void buildTextBoxSstring(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i)
        {
            UltraLabel ctrlBez = new UltraLabel();
            if (_bPflichtFelderMarkieren && feld.bPflichtFeld)
            {
                ctrlBez.Text = String.Format("*{0}", feld.szName);
            }
            else
                ctrlBez.Text = feld.szName;
            ctrlBez.Name = String.Format("_lab_{0}", feld.szName);
            ctrlBez.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            ctrlBez.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
            ctrlBez.WrapText = false;

            ErfassUltraTextEdit Ctrl = new ErfassUltraTextEdit();
            Ctrl.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            Ctrl.Multiline = false;
            Ctrl.WordWrap = false;
            Ctrl.MaxLength = 255;
            Ctrl.Scrollbars = ScrollBars.None;
            Ctrl.Name = feld.szName;
            Ctrl.Tag = feld.szName;
            Ctrl.AutoSize = false;
            Ctrl.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
            Ctrl.TabIndex = i;
            Ctrl.Leave += OnMaskControl_Leave;
            Ctrl.Enter += OnMaskControl_Enter;
            Ctrl.ValueChanged += OnMaskenControl_ValueChanged;
            Ctrl.KeyDown += OnMaskenControl_KeyDown;

            _parentCtrl.Controls.Add(Ctrl);
            _DynControlls.Add(Ctrl);
            _parentCtrl.Controls.Add(ctrlBez);
            _DynControlls.Add(ctrlBez);
            _Validator.RegisterUCInputMaskControl(Ctrl, feld, Ctrl.MaxLength);
        }

        /// <summary>
        /// Stored value if present, otherwise szInfo in editable mode and an empty string when
        /// read-only.
        /// </summary>
        private void SetValueTextBoxSstring(bool bReadOnly, Feldbeschreibung feldbeschreibung)
        {
            if (_parentCtrl.Controls.ContainsKey(feldbeschreibung.szName))
            {
                ErfassUltraTextEdit edit = _parentCtrl.Controls[feldbeschreibung.szName] as ErfassUltraTextEdit;
                if (feldbeschreibung.Value == null)
                {
                    edit.Text = bReadOnly == false ? feldbeschreibung.szInfo : "";
                }
                else
                    edit.Text = feldbeschreibung.Value;

                edit.ReadOnly = bReadOnly;
            }
        }

        /// <summary>
        /// Date picker that displays in day.month.four-digit-year format. It registers with the
        /// validator with a fixed length of 20.
        /// </summary>
        private void buildDatumField(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i)
        {
            UltraLabel ctrlBez = new UltraLabel();
            if (_bPflichtFelderMarkieren && feld.bPflichtFeld)
            {
                ctrlBez.Text = String.Format("*{0}", feld.szName);
            }
            else
                ctrlBez.Text = feld.szName;
            ctrlBez.Name = String.Format("_lab_{0}", feld.szName);
            ctrlBez.Location = new Point(feld.xa - iLabelXaExtra + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            ctrlBez.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
            ctrlBez.WrapText = false;

            ErfassUltraTimePick Ctrl = new ErfassUltraTimePick();
            Ctrl.FormatString = "dd.MM.yyyy";
            Ctrl.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            Ctrl.Name = feld.szName;
            Ctrl.Tag = feld.szName;
            Ctrl.AutoSize = false;
            Ctrl.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
            Ctrl.TabIndex = i;
            Ctrl.Leave += OnMaskControl_Leave;
            Ctrl.Enter += OnMaskControl_Enter;
            Ctrl.ValueChanged += OnMaskenControl_ValueChanged;
            Ctrl.KeyDown += OnMaskenControl_KeyDown;

            _parentCtrl.Controls.Add(Ctrl);
            _DynControlls.Add(Ctrl);
            _parentCtrl.Controls.Add(ctrlBez);
            _DynControlls.Add(ctrlBez);
            _Validator.RegisterStdControl(Ctrl, 20, false, false, false, false, false, true, true);
        }

        /// <summary>
        /// Null becomes an empty text. No szInfo default is applied to dates.
        /// </summary>
        private void SetValueDatumField(bool bReadOnly, Feldbeschreibung feldbeschreibung)
        {
            if (_parentCtrl.Controls.ContainsKey(feldbeschreibung.szName))
            {
                ErfassUltraTimePick edit = _parentCtrl.Controls[feldbeschreibung.szName] as ErfassUltraTimePick;
                edit.Text = feldbeschreibung.Value == null ? "" : feldbeschreibung.Value;
                edit.ReadOnly = bReadOnly;
            }
        }

        /// <summary>
        /// Combo box filled from the description's item strings. It keeps a reference to its
        /// description and to the parent's Controls collection.
        /// </summary>
        private void buildComboBox(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i)
        {
            int iElementWithDelta2 = 2;
            UltraLabel ctrlBez = new UltraLabel();
            if (_bPflichtFelderMarkieren && feld.bPflichtFeld)
            {
                ctrlBez.Text = String.Format("*{0}", feld.szName);
            }
            else
                ctrlBez.Text = feld.szName;
            ctrlBez.Name = String.Format("_lab_{0}", feld.szName);
            // Combo captions are shifted 2 pixels further right than text-box captions.
            ctrlBez.Location = new Point(feld.xa - iLabelXaExtra + iElementWithDelta2 + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            ctrlBez.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
            ctrlBez.WrapText = false;

            CErfasUltraComboBox Ctrl = new CErfasUltraComboBox();
            Ctrl.ConnectionString = m_strDSNConn;
            Ctrl.feld = feld;
            Ctrl.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            Ctrl.Name = feld.szName;
            Ctrl.Tag = feld.szName;
            Ctrl.AutoSize = false;
            Ctrl.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
            // Gives the combo access to its sibling controls on the same parent.
            Ctrl.CtrCollection = _parentCtrl.Controls;
            Ctrl.TabIndex = i;
            Ctrl.MaxLength = 255;
            // Existing items are cleared first, and ItemsStrinListe must be non-null for the loop
            // below.
            Ctrl.Items.Clear();

            List<ValueListItem> lItems = new List<ValueListItem>();
            // Each string becomes a ValueListItem, so its DataValue is the string itself.
            // GetTempFieldDictionary reads that DataValue for UltraComboEditor controls.
            foreach (string sItem in feld.ItemsStrinListe)
            {
                ValueListItem item = new ValueListItem(sItem);
                lItems.Add(item);
            }

            Ctrl.Items.AddRange(lItems.ToArray());
            Ctrl.Enter += OnMaskControl_Enter;
            Ctrl.ValueChanged += OnMaskenControl_ValueChanged;
            Ctrl.KeyDown += OnMaskenControl_KeyDown;

            _parentCtrl.Controls.Add(Ctrl);
            _DynControlls.Add(Ctrl);
            _parentCtrl.Controls.Add(ctrlBez);
            _DynControlls.Add(ctrlBez);
            _Validator.RegisterStdControl(Ctrl, Ctrl.MaxLength, false, true, false, false, false, true, true);
        }

        /// <summary>
        /// Sets Text rather than selecting an item. The null and szInfo defaults are the same as
        /// for the string text box.
        /// </summary>
        private void SetValueComboBox(bool bReadOnly, Feldbeschreibung feldbeschreibung)
        {
            if (_parentCtrl.Controls.ContainsKey(feldbeschreibung.szName))
            {
                CErfasUltraComboBox edit = _parentCtrl.Controls[feldbeschreibung.szName] as CErfasUltraComboBox;
                if (feldbeschreibung.Value == null)
                {
                    edit.Text = bReadOnly == false ? feldbeschreibung.szInfo : "";
                }
                else
                    edit.Text = feldbeschreibung.Value;

                edit.ReadOnly = bReadOnly;
            }
        }

        /// <summary>
        /// Builds a caption, a GKonto control and a description label below it. The description
        /// label is handed to the control's constructor together with the parent's Controls.
        /// </summary>
        private void buildGKontoField(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i)
        {
            int iElementWithDelta2 = 2;
            UltraLabel ctrlBez = new UltraLabel();
            if (_bPflichtFelderMarkieren && feld.bPflichtFeld)
            {
                ctrlBez.Text = String.Format("*{0}", feld.szName);
            }
            else
                ctrlBez.Text = feld.szName;
            ctrlBez.Name = String.Format("_lab_{0}", feld.szName);
            ctrlBez.Location = new Point(feld.xa - iLabelXaExtra + iElementWithDelta2 + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            // The caption height is iLabelYaExtra (15 by default) instead of the field height used
            // by simpler fields.
            ctrlBez.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, iLabelYaExtra);

            UltraLabel ctrlDescriptionLabel = new UltraLabel();
            // Named from the upper-case field name plus "_BEZ_", so it never collides with the
            // field name used by the input control.
            ctrlDescriptionLabel.Name = feld.szName.ToUpper() + "_BEZ_";
            // The description label occupies the bottom _iBeziechnugLabelHight pixels of the field
            // rectangle. For ya 40 and ye 80 with iTopSpace 2 and no row offset, the control spans
            // y 42 to 67 and the label y 67 to 82.
            ctrlDescriptionLabel.Location = new Point(feld.xa - iLabelXaExtra + iElementWithDelta2 + iElementXaExtra, feld.ye - _iBeziechnugLabelHight + iElementYaExtra + iTopSpace);
            ctrlDescriptionLabel.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, _iBeziechnugLabelHight);

            CErfUltraGKontoCtrl Ctrl = new CErfUltraGKontoCtrl(_nMandantNr, _nKanzlei, _nBetriebNr, _enmFibu, m_strDSNConn, feld, _parentCtrl.Controls, ctrlDescriptionLabel);
            Ctrl.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            Ctrl.Name = feld.szName;
            Ctrl.Tag = feld.szName;
            string sValue = "";
            // Only an empty string triggers the szInfo default; a null Value is passed on
            // unchanged. buildField then fills the control again through SetValueGKontoField with
            // the same rule.
            if (string.Equals(feld.Value, ""))
            {
                sValue = bReadOnly == false ? feld.szInfo : "";
            }
            else
                sValue = feld.Value;

            Ctrl.SetTextValue(sValue);
            Ctrl.AutoSize = false;
            // The control's height is the field height minus the description label height: 40
            // minus 15 gives 25.
            Ctrl.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya - _iBeziechnugLabelHight);
            Ctrl.TabIndex = i;
            Ctrl.MaxLength = 255;
            Ctrl.Enter += OnMaskControl_Enter;
            Ctrl.ValueChanged += OnMaskenControl_ValueChanged;
            Ctrl.KeyDown += OnMaskenControl_KeyDown;
            Ctrl.ReadOnly = bReadOnly;

            // The description label is added first, then the control and its caption, and all
            // three go into _DynControlls.
            _parentCtrl.Controls.Add(ctrlDescriptionLabel);
            _DynControlls.Add(ctrlDescriptionLabel);
            _parentCtrl.Controls.Add(Ctrl);
            _DynControlls.Add(Ctrl);
            _parentCtrl.Controls.Add(ctrlBez);
            _DynControlls.Add(ctrlBez);
            _Validator.RegisterStdControl(Ctrl, Ctrl.MaxLength, false, true, false, false, false, true, true);
        }

        /// <summary>
        /// Only an empty Value triggers the default: szInfo when editable, empty when read-only. A
        /// null Value reaches SetTextValue unchanged.
        /// </summary>
        private void SetValueGKontoField(bool bReadOnly, Feldbeschreibung feldbeschreibung)
        {
            if (_parentCtrl.Controls.ContainsKey(feldbeschreibung.szName))
            {
                CErfUltraGKontoCtrl edit = _parentCtrl.Controls[feldbeschreibung.szName] as CErfUltraGKontoCtrl;
                string sVal = "";
                if (string.Equals(feldbeschreibung.Value, ""))
                {
                    sVal = bReadOnly == false ? feldbeschreibung.szInfo : "";
                }
                else
                    sVal = feldbeschreibung.Value;

                edit.SetTextValue(sVal);
                edit.ReadOnly = bReadOnly;
            }
        }

        /// <summary>
        /// Same three-part layout as the GKonto field. nSA is forwarded to the CErfUltraKontoCtrl
        /// constructor. ReadOnly is left to SetValueKontoField, which buildField calls right after
        /// this.
        /// </summary>
        private void buildKontoField(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i, int nSA)
        {
            int iElementWithDelta2 = 2;
            UltraLabel ctrlBez = new UltraLabel();

            if (_bPflichtFelderMarkieren && feld.bPflichtFeld)
            {
                ctrlBez.Text = String.Format("*{0}", feld.szName);
            }
            else
                ctrlBez.Text = feld.szName;
            ctrlBez.Name = String.Format("_lab_{0}", feld.szName);
            ctrlBez.Location = new
                  Point(feld.xa - iLabelXaExtra + iElementWithDelta2 + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            ctrlBez.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, iLabelYaExtra);

            UltraLabel ctrlDescriptionLabel = new UltraLabel();
            ctrlDescriptionLabel.Name = feld.szName.ToUpper() + "_BEZ_";
            ctrlDescriptionLabel.Location = new Point(feld.xa - iLabelXaExtra + iElementWithDelta2 + iElementXaExtra, feld.ye - _iBeziechnugLabelHight + iElementYaExtra + iTopSpace);
            ctrlDescriptionLabel.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, _iBeziechnugLabelHight);

            CErfUltraKontoCtrl Ctrl = new CErfUltraKontoCtrl(_nMandantNr, _nKanzlei, _nBetriebNr, _enmFibu, nSA, m_strDSNConn, feld, _parentCtrl.Controls, ctrlDescriptionLabel);
            Ctrl.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);

            Ctrl.Name = feld.szName;
            Ctrl.Tag = feld.szName;
            Ctrl.AutoSize = false;
            Ctrl.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya - _iBeziechnugLabelHight);
            Ctrl.TabIndex = i;
            Ctrl.MaxLength = 255;
            Ctrl.Enter += OnMaskControl_Enter;
            Ctrl.ValueChanged += OnMaskenControl_ValueChanged;
            Ctrl.KeyDown += OnMaskenControl_KeyDown;

            _parentCtrl.Controls.Add(ctrlDescriptionLabel);
            _DynControlls.Add(ctrlDescriptionLabel);
            _parentCtrl.Controls.Add(Ctrl);
            _DynControlls.Add(Ctrl);
            _parentCtrl.Controls.Add(ctrlBez);
            _DynControlls.Add(ctrlBez);
            _Validator.RegisterStdControl(Ctrl, Ctrl.MaxLength, false, true, false, false, false, true, true);
        }

        /// <summary>
        /// Same empty-string default rule as SetValueGKontoField, applied to a CErfUltraKontoCtrl.
        /// </summary>
        private void SetValueKontoField(bool bReadOnly, Feldbeschreibung feldbeschreibung)
        {
            if (_parentCtrl.Controls.ContainsKey(feldbeschreibung.szName))
            {
                CErfUltraKontoCtrl edit = _parentCtrl.Controls[feldbeschreibung.szName] as CErfUltraKontoCtrl;
                string sVal = "";
                if (string.Equals(feldbeschreibung.Value, ""))
                {
                    sVal = bReadOnly == false ? feldbeschreibung.szInfo : "";
                }
                else
                    sVal = feldbeschreibung.Value;

                edit.SetTextValue(sVal);
                edit.ReadOnly = bReadOnly;
            }
        }

        /// <summary>
        /// Builds an UltraCombo bound to DescriptionListItems, with a two-column drop-down layout
        /// and most appearance settings fixed in code.
        /// </summary>
        private void buildDescriptionComboFeld(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i)
        {
            int iElementWithDelta2 = 2;
            UltraLabel ctrlBez = new UltraLabel();
            if (_bPflichtFelderMarkieren && feld.bPflichtFeld)
            {
                ctrlBez.Text = String.Format("*{0}", feld.szName);
            }
            else
                ctrlBez.Text = feld.szName;
            ctrlBez.Name = String.Format("_lab_{0}", feld.szName);
            ctrlBez.Location = new Point(feld.xa - iLabelXaExtra + iElementWithDelta2 + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            ctrlBez.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, feld.ye - feld.ya);
            ctrlBez.WrapText = false;

            UltraCombo ctrlUltraCombo = new UltraCombo();
            ctrlUltraCombo.Margin = new Padding(0);
            ctrlUltraCombo.Tag = feld.szName;
            ctrlUltraCombo.Name = feld.szName;
            ctrlUltraCombo.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya);
            ctrlUltraCombo.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            // The list is bound directly, and the combo uses it as its data source.
            ctrlUltraCombo.DataSource = feld.DescriptionListItems;

            Infragistics.Win.Appearance appearanceLayout = new Infragistics.Win.Appearance();
            // The band and column keys are added through BandsSerializer. They fix the headers
            // "Wert" and "Beschreibung" and the order of the value and description columns.
            UltraGridBand band = new UltraGridBand("DESCRIPTION_LIST_ENTRIES", -1);
            UltraGridColumn colValue = new UltraGridColumn("ListValue");
            colValue.Header.Caption = "Wert";
            UltraGridColumn colDescription = new UltraGridColumn("LIValueDescription");
            colDescription.Header.Caption = "Beschreibung";
            Infragistics.Win.Appearance appearanceGroupByBox = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceBandLabel = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearancePrompt = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceActiveCell = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceActiveRow = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceCardArea = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceCell = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceGroupByRow = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceHeader = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceRow = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceTemplateAddRow = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceUnused = new Infragistics.Win.Appearance();

            ctrlUltraCombo.AllowNull = DefaultableBoolean.True;
            ctrlUltraCombo.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            ctrlUltraCombo.AutoSize = false;
            appearanceLayout.BackColor = SystemColors.Window;
            appearanceLayout.BorderColor = SystemColors.InactiveCaption;
            ctrlUltraCombo.DisplayLayout.Appearance = appearanceLayout;
            colValue.Header.VisiblePosition = 0;
            colDescription.Header.VisiblePosition = 1;
            band.Columns.AddRange(new object[] { colValue, colDescription });
            ctrlUltraCombo.DisplayLayout.BandsSerializer.Add(band);
            ctrlUltraCombo.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            ctrlUltraCombo.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            appearanceGroupByBox.BackColor = SystemColors.ActiveBorder;
            appearanceGroupByBox.BackColor2 = SystemColors.ControlDark;
            appearanceGroupByBox.BackGradientStyle = GradientStyle.Vertical;
            appearanceGroupByBox.BorderColor = SystemColors.Window;
            ctrlUltraCombo.DisplayLayout.GroupByBox.Appearance = appearanceGroupByBox;
            appearanceBandLabel.ForeColor = SystemColors.GrayText;
            ctrlUltraCombo.DisplayLayout.GroupByBox.BandLabelAppearance = appearanceBandLabel;
            ctrlUltraCombo.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            appearancePrompt.BackColor = SystemColors.ControlLightLight;
            appearancePrompt.BackColor2 = SystemColors.Control;
            appearancePrompt.BackGradientStyle = GradientStyle.Horizontal;
            appearancePrompt.ForeColor = SystemColors.GrayText;
            ctrlUltraCombo.DisplayLayout.GroupByBox.PromptAppearance = appearancePrompt;
            ctrlUltraCombo.DisplayLayout.MaxColScrollRegions = 1;
            ctrlUltraCombo.DisplayLayout.MaxRowScrollRegions = 1;
            appearanceActiveCell.BackColor = SystemColors.Window;
            appearanceActiveCell.ForeColor = SystemColors.ControlText;
            ctrlUltraCombo.DisplayLayout.Override.ActiveCellAppearance = appearanceActiveCell;
            appearanceActiveRow.BackColor = SystemColors.Highlight;
            appearanceActiveRow.ForeColor = SystemColors.HighlightText;
            ctrlUltraCombo.DisplayLayout.Override.ActiveRowAppearance = appearanceActiveRow;
            ctrlUltraCombo.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            ctrlUltraCombo.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            appearanceCardArea.BackColor = SystemColors.Window;
            ctrlUltraCombo.DisplayLayout.Override.CardAreaAppearance = appearanceCardArea;
            appearanceCell.BorderColor = Color.Silver;
            appearanceCell.TextTrimming = TextTrimming.EllipsisCharacter;
            ctrlUltraCombo.DisplayLayout.Override.CellAppearance = appearanceCell;
            ctrlUltraCombo.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            ctrlUltraCombo.DisplayLayout.Override.CellPadding = 0;
            appearanceGroupByRow.BackColor = SystemColors.Control;
            appearanceGroupByRow.BackColor2 = SystemColors.ControlDark;
            appearanceGroupByRow.BackGradientAlignment = GradientAlignment.Element;
            appearanceGroupByRow.BackGradientStyle = GradientStyle.Horizontal;
            appearanceGroupByRow.BorderColor = SystemColors.Window;
            ctrlUltraCombo.DisplayLayout.Override.GroupByRowAppearance = appearanceGroupByRow;
            appearanceHeader.TextHAlignAsString = "Left";
            ctrlUltraCombo.DisplayLayout.Override.HeaderAppearance = appearanceHeader;
            ctrlUltraCombo.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            ctrlUltraCombo.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            appearanceRow.BackColor = SystemColors.Window;
            appearanceRow.BorderColor = Color.Silver;
            ctrlUltraCombo.DisplayLayout.Override.RowAppearance = appearanceRow;
            ctrlUltraCombo.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            appearanceTemplateAddRow.BackColor = SystemColors.ControlLight;
            ctrlUltraCombo.DisplayLayout.Override.TemplateAddRowAppearance = appearanceTemplateAddRow;
            ctrlUltraCombo.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            ctrlUltraCombo.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            ctrlUltraCombo.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            // LimitToList restricts entries to values from the bound list, and AllowNull above
            // permits an empty selection.
            ctrlUltraCombo.LimitToList = true;
            ctrlUltraCombo.Enter += OnMaskControl_Enter;
            ctrlUltraCombo.ValueChanged += OnMaskenControl_ValueChanged;
            ctrlUltraCombo.KeyDown += OnMaskenControl_KeyDown;

            _parentCtrl.Controls.Add(ctrlUltraCombo);
            _DynControlls.Add(ctrlUltraCombo);
            _parentCtrl.Controls.Add(ctrlBez);
            _DynControlls.Add(ctrlBez);
            // Registered with the combo's own MaxLength.
            _Validator.RegisterStdControl(ctrlUltraCombo, ctrlUltraCombo.MaxLength, false, true, false, false, false, true, true);
        }

        /// <summary>
        /// Sets Text, with the same empty-string default rule as the account setters. A null Value
        /// is assigned as is.
        /// </summary>
        private void SetValueDescriptionComboFeld(bool bReadOnly, Feldbeschreibung feldbeschreibung)
        {
            if (_parentCtrl.Controls.ContainsKey(feldbeschreibung.szName))
            {
                UltraCombo ultraCombo = _parentCtrl.Controls[feldbeschreibung.szName] as UltraCombo;
                if (string.Equals(feldbeschreibung.Value, ""))
                    ultraCombo.Text = bReadOnly == false ? feldbeschreibung.szInfo : "";
                else
                    ultraCombo.Text = feldbeschreibung.Value;

                ultraCombo.ReadOnly = bReadOnly;
            }
        }

        /// <summary>
        /// Same three-part layout as the konto field. Art selects the KOST1 or KOST2 variant in the
        /// control's constructor, and ReadOnly is applied at build time.
        /// </summary>
        private void buildKostenstellenFeld(bool bReadOnly, int iTopSpace, int iLabelLengthExtra, int iLabelXaExtra, int iLabelYaExtra, int iElementXaExtra, int iElementYaExtra, Feldbeschreibung feld, int iElementWithDelta, int i, DlgKostenStellen.KostenstellenArt Art)
        {
            int iElementWithDelta2 = 2;
            UltraLabel ctrlBez = new UltraLabel();
            if (_bPflichtFelderMarkieren && feld.bPflichtFeld)
            {
                ctrlBez.Text = String.Format("*{0}", feld.szName);
            }
            else
                ctrlBez.Text = feld.szName;
            ctrlBez.Name = String.Format("_lab_{0}", feld.szName);
            ctrlBez.Location = new Point(feld.xa - iLabelXaExtra + iElementWithDelta2 + iElementXaExtra, feld.ya - iLabelYaExtra + iElementYaExtra + iTopSpace);
            ctrlBez.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, iLabelYaExtra);

            UltraLabel ctrlDescriptionLabel = new UltraLabel();
            ctrlDescriptionLabel.Name = feld.szName.ToUpper() + "_BEZ_";
            ctrlDescriptionLabel.Location = new Point(
                     feld.xa - iLabelXaExtra + iElementWithDelta2 + iElementXaExtra, feld.ye - _iBeziechnugLabelHight + iElementYaExtra + iTopSpace);
            ctrlDescriptionLabel.Size = new Size(feld.xe - feld.xa + iLabelLengthExtra + iElementWithDelta, _iBeziechnugLabelHight);

            CErfUltraKostenstellenCtrl Ctrl = new CErfUltraKostenstellenCtrl(_nMandantNr, _nKanzlei, _nBetriebNr, _enmFibu, Art, m_strDSNConn, feld, _parentCtrl.Controls, ctrlDescriptionLabel);
            Ctrl.Location = new Point(feld.xa + iElementXaExtra, feld.ya + iElementYaExtra + iTopSpace);
            Ctrl.Name = feld.szName;
            Ctrl.Tag = feld.szName;
            Ctrl.AutoSize = false;
            Ctrl.Size = new Size(feld.xe - feld.xa + iElementWithDelta, feld.ye - feld.ya - _iBeziechnugLabelHight);
            Ctrl.TabIndex = i;
            Ctrl.MaxLength = 255;
            Ctrl.Enter += OnMaskControl_Enter;
            Ctrl.ValueChanged += OnMaskenControl_ValueChanged;
            Ctrl.KeyDown += OnMaskenControl_KeyDown;
            Ctrl.ReadOnly = bReadOnly;

            _parentCtrl.Controls.Add(ctrlDescriptionLabel);
            _DynControlls.Add(ctrlDescriptionLabel);
            _parentCtrl.Controls.Add(Ctrl);
            _DynControlls.Add(Ctrl);
            _parentCtrl.Controls.Add(ctrlBez);
            _DynControlls.Add(ctrlBez);
            _Validator.RegisterStdControl(Ctrl, Ctrl.MaxLength, false, true, false, false, false, true, true);
        }

        /// <summary>
        /// Same empty-string default rule as the other account setters, applied to a
        /// CErfUltraKostenstellenCtrl.
        /// </summary>
        private void SetValueKostenstellenFeld(bool bReadOnly, Feldbeschreibung feldbeschreibung)
        {
            if (_parentCtrl.Controls.ContainsKey(feldbeschreibung.szName))
            {
                CErfUltraKostenstellenCtrl edit = _parentCtrl.Controls[feldbeschreibung.szName] as CErfUltraKostenstellenCtrl;
                string sVal = "";
                if (string.Equals(feldbeschreibung.Value, ""))
                {
                    sVal = bReadOnly == false ? feldbeschreibung.szInfo : "";
                }
                else
                    sVal = feldbeschreibung.Value;

                edit.SetTextValue(sVal);
                edit.ReadOnly = bReadOnly;
            }
        }

        /// <summary>
        /// Forwards only a plain Tab. KeyData includes modifier keys, so Shift+Tab or Ctrl+Tab does
        /// not match.
        /// </summary>
        private void OnTextMulty_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Tab)
            {
                if (MaskenControl_KeyDown != null)
                    MaskenControl_KeyDown(sender, e);
            }
        }

        /// <summary>
        /// Passes every key press of the built controls through to MaskenControl_KeyDown
        /// subscribers, with the original sender.
        /// </summary>
        private void OnMaskenControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (MaskenControl_KeyDown != null)
                MaskenControl_KeyDown(sender, e);
        }

        /// <summary>
        /// Value changes are forwarded only when no build or refill is running.
        /// </summary>
        private void OnMaskenControl_ValueChanged(object sender, EventArgs e)
        {
            if (MaskControl_ValueChanged != null && _bOnUpdateMaskFields == false)
                MaskControl_ValueChanged(sender, e);
        }

        /// <summary>
        /// Forwards Enter for all built controls, with the original sender.
        /// </summary>
        private void OnMaskControl_Enter(object sender, EventArgs e)
        {
            if (MaskControl_Enter != null)
                MaskControl_Enter(sender, e);
        }

        /// <summary>
        /// Forwards Leave, which only the checkbox, text, amount, DB, multi-line, tree and date
        /// controls subscribe to.
        /// </summary>
        private void OnMaskControl_Leave(object sender, EventArgs e)
        {
            if (MaskControl_Leave != null)
                MaskControl_Leave(sender, e);
        }

        /// <summary>
        /// Removes each tracked control from the parent, unregisters it from the validator and
        /// disposes it, then repaints the parent. For any other parent type, nothing is removed or
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            if (_parentCtrl != null && _parentCtrl is UDErfassungBasicMain)
            {
                foreach (Control c in _DynControlls)
                {
                    _parentCtrl.Controls.Remove(c);
                    if (_Validator != null)
                        _Validator.UnregisterControl(c);
                    c.Dispose();
                }

                // Repaints at once so that the removed controls disappear from the panel.
                _parentCtrl.Update();
            }
        }

        /// <summary>
        /// Inverts the DependentOn lists. If field C depends on A and B, the map gets A to [C] and
        /// B to [C], and a later field D depending on A extends that entry to [C, D]. A name listed
        /// twice in one DependentOn adds the dependent twice.
        /// </summary>
        void initDependencysDictionary()
        {
            // Starts from a fresh map, so a second call does not accumulate entries on top of the
            // first.
            m_dicDependencys = new Dictionary<string, List<string>>();
            foreach (Feldbeschreibung fieldDescr in m_lFieldDescriptions)
            {
                if (fieldDescr.DependentOn.Count > 0)
                {
                    foreach (string sFeldName in fieldDescr.DependentOn)
                    {
                        if (m_dicDependencys.ContainsKey(sFeldName))
                        {
                            m_dicDependencys[sFeldName].Add(fieldDescr.szName);
                        }
                        else
                        {
                            List<string> lDepFeld = new List<string>();
                            lDepFeld.Add(fieldDescr.szName);
                            m_dicDependencys.Add(sFeldName, lDepFeld);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called with the control whose value changed. Looks up which fields depend on it and
        /// recomputes those of DB_Feld or Datum art into their controls. Dependents of other arts
        /// are not touched.
        /// </summary>
        internal void UpdateDependentFields(object sender)
        {
            if (sender is Control)
            {
                string fieldName = (sender as Control).Name;

                // A non-empty Tag overrides the Name as the lookup key, matching the builders,
                // which set Tag to the field name.
                if ((sender as Control).Tag != null && string.IsNullOrEmpty((sender as Control).Tag.ToString()) == false)
                    fieldName = (sender as Control).Tag.ToString();

                if (m_dicDependencys.ContainsKey(fieldName))
                {
                    foreach (string sDependency in m_dicDependencys[fieldName])
                    {
                        // Finds the dependent's description by exact, case-sensitive name. Names
                        // with no matching description are skipped.
                        Feldbeschreibung fieldDescr = m_lFieldDescriptions.Find(fieldD => { return string.Equals(fieldD.szName, sDependency); });
                        if (fieldDescr != null)
                        {
                            // Skips every dependent when the parent currently holds no controls.
                            if (_parentCtrl.Controls.Count == 0)
                                continue;
                            if (fieldDescr.art == (int)DBStructInputCaps.INPUT_ART.DB_Feld)
                            {
                                // The dictionary is rebuilt for each dependent. A dependent
                                // updated earlier in this loop therefore already feeds its new
                                // text into the next one.
                                var dicFieldData = GetTempFieldDictionary();
                                // Searches only the parent's direct children. A dependent without
                                // a control of that name is left alone.
                                Control[] foundControl = _parentCtrl.Controls.Find(fieldDescr.szName, false);
                                if (foundControl.Length > 0)
                                    foundControl[0].Text = CAROFieldHelpers.GetDBFieldValue(fieldDescr, dicFieldData);
                            }
                            else if (fieldDescr.art == (int)DBStructInputCaps.INPUT_ART.Datum)
                            {
                                var dicFieldData = GetTempFieldDictionary();
                                Control[] foundControl = _parentCtrl.Controls.Find(fieldDescr.szName, false);
                                if (foundControl.Length > 0)
                                    foundControl[0].Text = CAROFieldHelpers.GetDateFieldValue(fieldDescr, dicFieldData, null);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects the visible controls' current values into a name-to-value dictionary. It then
        /// normalises U.St.Id and Umsatz, and finally merges the described fields, writing control
        /// text back into their descriptions. Calling it changes the Value of those descriptions.
        /// </summary>
        private Dictionary<string, string> GetTempFieldDictionary()
        {
            Dictionary<string, string> dicFieldData = new Dictionary<string, string>();

            foreach (Control ctrl in _parentCtrl.Controls)
            {
                // Hidden controls contribute nothing, here or in the description merge below.
                if (ctrl.Visible == false)
                    continue;

                // Matches exact runtime type names only, so derived types such as
                // ErfassUltraTextEdit or CErfasUltraComboBox do not match. The controls built by
                // this class reach the dictionary through the description merge at the end.
                switch (ctrl.GetType().ToString())
                {
                    case "Infragistics.Win.UltraWinEditors.UltraComboEditor":
                        if ((ctrl as UltraComboEditor).SelectedItem != null)
                        {
                            string sVal = (ctrl as UltraComboEditor).SelectedItem.DataValue.ToString();
                            double iFloat = 0;
                            // A control tagged MWST_INT stores its value multiplied by 10 as an
                            // integer: "19" becomes "190" and "1.5" read as 1.5 becomes "15". Text
                            // that does not parse yields "0".
                            if (ctrl.Tag.ToString() == "MWST_INT")
                            {
                                double.TryParse(sVal, out iFloat);
                                iFloat *= 10;
                                int iInt = Convert.ToInt32(iFloat);
                                sVal = iInt.ToString();
                            }
                            dicFieldData[ctrl.Tag.ToString()] = sVal;
                        }
                        break;
                    case "common_cs.GUIControls.CProjectCtrl":
                        dicFieldData[ctrl.Tag.ToString()] = ctrl.Text;
                        break;
                    case "Infragistics.Win.UltraWinEditors.UltraTextEditor":

                        // Add throws if the same Tag was already collected. The edGKonto editor is
                        // skipped here because its branch below stores only the number part under
                        // its Tag.
                        if (ctrl.Name != "edGKonto")
                            dicFieldData.Add(ctrl.Tag.ToString(), ctrl.Text);

                        switch (ctrl.Name)
                        {
                            // For filled konto and Kost editors the parent's description
                            // properties are added under fixed keys, but only when the parent is a
                            // UDErfassungBasicMain.
                            case "edKost1":
                                if (_parentCtrl != null && _parentCtrl is UDErfassungBasicMain)
                                {
                                    if (!string.IsNullOrEmpty(ctrl.Text))
                                        dicFieldData["Kost 1 Bez."] = (_parentCtrl as UDErfassungBasicMain).Kost1Bez;
                                }
                                break;
                            case "edKost2":
                                if (_parentCtrl != null && _parentCtrl is UDErfassungBasicMain)
                                {
                                    if (!string.IsNullOrEmpty(ctrl.Text))
                                        dicFieldData["Kost 2 Bez."] = (_parentCtrl as UDErfassungBasicMain).Kost2Bez;
                                }
                                break;
                            case "edKonto":
                                if (_parentCtrl != null && _parentCtrl is UDErfassungBasicMain)
                                {
                                    if (!string.IsNullOrEmpty(ctrl.Text))
                                        dicFieldData["Konto Bez."] = (_parentCtrl as UDErfassungBasicMain).KontoBez;
                                }
                                break;
                            case "edGKonto":
                                // Starts at -1 meaning no UKNR. Resetting to -1 after a failed
                                // parse matters, because TryParse leaves 0 in its out value.
                                int iUKNR = -1;
                                string strGK = ctrl.Text;
                                if (string.IsNullOrEmpty(strGK) == false)
                                {
                                    if (_parentCtrl != null && _parentCtrl is UDErfassungBasicMain)
                                    {
                                        dicFieldData["GKonto Bez."] = (_parentCtrl as UDErfassungBasicMain).GkontoBez;
                                    }
                                    // The value is split at a dot or comma. "4400.2" stores "4400"
                                    // under the editor's Tag and "2" under UKNR, "4400" stores no
                                    // UKNR, and "4400.x" keeps UKNR at -1.
                                    string[] arr = (ctrl as UltraTextEditor).Value.ToString().Split(new char[] { '.', ',' });
                                    strGK = arr[0];
                                    if (arr.Length > 1)
                                        if (!int.TryParse(arr[1], out iUKNR))
                                            iUKNR = -1;
                                        else
                                            dicFieldData["UKNR"] = iUKNR.ToString();

                                    dicFieldData.Add(ctrl.Tag.ToString(), strGK);
                                }
                                // With no valid UKNR, an entry that already exists is blanked
                                // rather than kept.
                                if (iUKNR == -1 && dicFieldData.ContainsKey("UKNR"))
                                    dicFieldData["UKNR"] = "";

                                break;
                        }
                        break;
                    case "Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculatorDropDown":
                    case "Dralalio.UACommonUD.Felder.Controls.CCalcEditor":
                        dicFieldData[ctrl.Tag.ToString()] = ctrl.Text;
                        break;
                    case "Infragistics.Win.UltraWinSchedule.UltraCalendarCombo":
                        // A DateTime value is written as year-month-day. Anything else, including
                        // no value, falls back to the displayed text.
                        object objValue = (ctrl as UltraCalendarCombo).Value;
                        string sValue = "";
                        if (objValue != null)
                        {
                            bool bIsDate = objValue is DateTime;
                            if (bIsDate)
                                sValue = ((DateTime)objValue).ToString("yyyy-MM-dd");
                            else
                                sValue = (ctrl as UltraCalendarCombo).Text;
                        }
                        else
                            sValue = (ctrl as UltraCalendarCombo).Text;
                        dicFieldData[ctrl.Tag.ToString()] = sValue;
                        break;
                    default:
                        break;
                }
            }

            // Removes all spaces and upper-cases the U.St.Id, so "ab 12 34" becomes "AB1234". The
            // entry is only rewritten when that changes it.
            if (dicFieldData.ContainsKey("U.St.Id"))
            {
                string sOriginal = dicFieldData["U.St.Id"];
                string sModified = sOriginal.Replace(" ", "").Trim().ToUpper();
                if (string.Equals(sOriginal, sModified) == false)
                {
                    dicFieldData["U.St.Id"] = sModified;
                }
            }

            // Umsatz is parsed with _ci, its sign is dropped, and the sign is set from SH: "H"
            // makes it negative, while "S", any other value or no SH entry keeps it positive.
            // Unparsable text is left as it was.
            if (dicFieldData.ContainsKey("Umsatz"))
            {
                string strUms = dicFieldData["Umsatz"];
                if (!string.IsNullOrEmpty(strUms))
                {
                    double ums = 0;
                    if (double.TryParse(strUms, NumberStyles.Float | NumberStyles.AllowThousands, _ci, out ums))
                    {
                        ums = Math.Abs(ums);
                        // Without an "SH" entry the turnover keeps a positive sign.
                        string strSH = dicFieldData.ContainsKey("SH") ? dicFieldData["SH"] : "";
                        int signum = 1;
                        switch (strSH)
                        {
                            case "S":
                                break;
                            case "H":
                                signum = -1;
                                break;
                        }
                        ums *= signum;
                        // Formatted with two decimals in the same culture and without group
                        // separators. With a comma-decimal culture, "1.234,5" and SH "H" become
                        // "-1234,50".
                        string strUmsUS = ums.ToString("F02", _ci);
                        dicFieldData["Umsatz"] = strUmsUS;

                    }
                }
            }

            // Merges the described fields that have a visible control of the same name. The
            // control text is copied into each description's Value, and that Value is then put
            // into the dictionary.
            if (m_lFieldDescriptions != null && m_lFieldDescriptions.Count > 0)
            {
                foreach (Feldbeschreibung fieldDescr in m_lFieldDescriptions)
                {
                    if (_parentCtrl.Controls.ContainsKey(fieldDescr.szName))
                    {
                        if (_parentCtrl.Controls[fieldDescr.szName].Visible == false)
                            continue;

                        // Descriptions with art 0 keep their stored Value. Any other art takes
                        // over the control's current text.
                        if (fieldDescr.art != 0)
                        {
                            string sCtrlVal = _parentCtrl.Controls[fieldDescr.szName].Text.ToString();
                            if (string.Equals(fieldDescr.Value, sCtrlVal) == false)
                            {
                                fieldDescr.Value = sCtrlVal;
                            }
                            DateTime dtTest;
                            // Date-art values that parse are normalised to year-month-day, the
                            // same form the calendar branch produces. Text that does not parse is
                            // kept as displayed.
                            if (fieldDescr.art == (int)DBStructInputCaps.INPUT_ART.Datum &&
                                DateTime.TryParse(sCtrlVal, out dtTest))
                            {
                                fieldDescr.Value = dtTest.ToString("yyyy-MM-dd");
                            }
                        }
                        // Existing entries are overwritten with the description's Value. New
                        // entries are added for every art except 20.
                        if (dicFieldData.ContainsKey(fieldDescr.szName))
                            dicFieldData[fieldDescr.szName] = fieldDescr.Value;
                        else if (fieldDescr.art != 20)
                        {
                            dicFieldData[fieldDescr.szName] = fieldDescr.Value;
                        }
                    }
                }
            }

            return dicFieldData;
        }
    }
}
