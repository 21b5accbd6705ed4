/*
 * Lays out a fixed set of booking input controls using the positions, sizes, labels, tab order and
 * enabled states given by a FieldInputMaskConfig from the system context. Start runs the base
 * initialisation, then InitStaticCustomMaskMain, which wraps BildeCustomMask in BeginInit/EndInit
 * calls and suspended layout. BildeCustomMask hides every child control, shows only the configured
 * ones and shrinks the form to fit butUserSave. While doing so it fills two inherited collections,
 * _strlCtrNames and _dicFieldVisibility, with placed control names in tab order and with
 * visibility flags. BildeZusatzFelder and SetFieldsActivatedState reapply the same configuration
 * after the base class has run. AddProjectNumberField can then push every control down to make
 * room for a project selector at the top.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;


using UAManagement.Archiv;
using Dralalio;
using Dralalio.Kernel;
using Dralalio.Kernel.Logging;
using Dralalio.MessageManagement;
using Dralalio.Session;
using Dralalio.Session.Context;
using Dralalio.Spezial;
using Dralalio.Structures;
using Dralalio.Tools;
using Dralalio.Bririvan;
using Dralalio.Bririvan.Touch;
using common_cs.GUIControls;
using ErfassungControlUltra;


using Color = System.Drawing.Color;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    /// <summary>
    /// The input controls, labels, lookup buttons, butUserSave, _strlCtrNames and
    /// _dicFieldVisibility all come from UDErfassungBasicMain; this class only positions, shows,
    /// hides and enables them.
    /// </summary>
    public class StaticCustomMaskMain : UDErfassungBasicMain
    {
        #region Felder 
        /// <summary>
        /// Designer container that nothing here assigns, so Dispose skips it while it stays null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion Felder 

        #region Konstruktoren 

        /// <summary>
        /// Konstruktor der Klasse 
        /// </summary>
        public StaticCustomMaskMain()
        {
            //
            //Für die Unterstützung der Windows.Forms-Designer-Bereich ist dieser Aufruf erforderlich.
            //
            InitializeComponent();
            // Set after InitializeComponent so this control ends up with an 8.25 point font
            // regardless of earlier settings; child controls without their own font inherit it.
            this.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
              ((byte)(0)));
        }

        #endregion Konstruktoren 

        #region Methoden 

        /// <summary>
        /// The order matters. InitAppendedFields runs first, so any controls it adds already exist
        /// when BildeCustomMask hides all children and looks items up by name. The project field
        /// comes last because it shifts every control already placed.
        /// </summary>
        protected override void Start()
        {
            if (this.Context.SystemContext.Data.ApendedFieldsInMask)
            {
                InitAppendedFields();
            }

            InitOnStart();

            // Builds the configured layout; it has to run before AddProjectNumberField, whose
            // shift is relative to the positions set here.
            InitStaticCustomMaskMain();

            // Called again after the layout is complete; BildeCustomMask also calls it just before
            // it measures the form height.
            SetLocationByButtonUserSave();

            // Only when the user context asks for it; the project control is inserted on top and
            // moves every other child down.
            if (this.Context.UserContext.Data.UD_ShowProjectField)
            {
                AddProjectNumberField();
            }
        }

        /// <summary>
        /// Every listed editor gets BeginInit before the build and a matching EndInit after it, so
        /// property changes made while positioning are applied together at EndInit. Adding a
        /// control to one list without the other would leave it in initialisation mode.
        /// </summary>
        private void InitStaticCustomMaskMain()
        {
            ((System.ComponentModel.ISupportInitialize)(this.cmbMWST)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbWKZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUmsatz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBU)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edGKonto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calDatum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKonto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUStID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBeleg1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKost1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKost2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKostMenge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBeleg2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calFaelligkeit)).BeginInit();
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
            // Suspends layout so that moving and resizing dozens of children does not trigger a
            // layout pass for each change.
            this.SuspendLayout();


            //
            // Position und Größe der Steuerelemente
            BildeCustomMask();

            // 
            // StaticCustumMaskMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Name = "StaticCustumMaskMain";
            ((System.ComponentModel.ISupportInitialize)(this.cmbMWST)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbWKZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUmsatz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBU)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edGKonto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calDatum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKonto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUStID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBeleg1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKost1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKost2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKostMenge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBeleg2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calFaelligkeit)).EndInit();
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
            // ResumeLayout(false) skips an immediate layout; PerformLayout then forces a single
            // pass once every EndInit has run.
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Applies the static custom mask configuration. Every child is first hidden; then each
        /// field item is matched to its control by name and given position, size, caption, tab
        /// index and enabled state from its XA/YA/XE/YE rectangle. Items with Visible false leave
        /// their control hidden. The method is also called from BildeZusatzFelder; clearing
        /// _strlCtrNames first keeps repeated runs from duplicating names.
        /// </summary>
        private void BildeCustomMask()
        {
            FieldInputMaskConfig conf = this.Context.SystemContext.Data.GetStaticCustomMaskConfig() as FieldInputMaskConfig;
            // Sorting by TabIndex makes the names added to _strlCtrNames come out in tab order.
            // Items with a negative TabIndex sort first but never enter that list.
            FieldElement[] fields = conf.Fields.OrderBy(c => c.TabIndex).ToArray();

            // Rebuilt on every call; butUserSave is appended at the end, after all field controls.
            this._strlCtrNames.Clear();

            // ToUpper makes the check case-insensitive, so "bmd" also matches; only then is the
            // VAT combo's Tag set to MWST_INT, otherwise it keeps its current Tag.
            if (this.Context.SystemContext.Data.FibuExtension.ToUpper() == "BMD")
                        this.cmbMWST.Tag = "MWST_INT";

            #region Position Steuerelemente
            // Hides every direct child, including captions and lookup buttons; only controls
            // reached by a visible item below are shown again.
            foreach (Control ctrl in this.Controls)
            {
                ctrl.Visible = false;
            }

            // iRightMost, iBottomMost and iTabCount collect maxima over all items, visible or not:
            // the rightmost XE, the lowest YE and the highest TabIndex. Starting at Int32.MinValue
            // means the first item always replaces them. With items ending at (120,40) and
            // (300,25), iRightMost ends at 300 and iBottomMost at 40.
            int iRightMost = Int32.MinValue;
            int iBottomMost = Int32.MinValue;
            int iTabCount = Int32.MinValue;
            // Offset between a caption and its field. The caption top is YA - iDeltaLabel -
            // captionHeight, so with -2, YA 100 and a 17-pixel caption it starts at y 85 and its
            // bottom reaches y 102, two pixels into the field's area.
            int iDeltaLabel = -2;
            int iHeight;

            foreach (FieldElement item in fields)
            {
                #region Datenfelder

                // Matching is by exact, case-sensitive item name. The German display names map to
                // fixed controls, SYS_STRING/SYS_DATUM items accept the name with or without the
                // ed/cal prefix, and any other name falls through to a lookup in Controls by that
                // name.
                switch (item.Name)
                {
                    case "Währung":
                        // TabStop is switched on before the shared helper runs; for a hidden item
                        // it is left as it was.
                        if (item.Visible)
                            this.cmbWKZ.TabStop = true;
                        this.CustomiseControlAndLabel(this.cmbWKZ as Control, this.ultraLabel1 as Control, iDeltaLabel, item);
                        break;
                    case "Umsatz":
                        this.CustomiseControlAndLabel(this.edUmsatz as Control, this.ultraLabel2 as Control, iDeltaLabel, item);
                        break;
                    case "SH":
                        this.CustomiseControlAndLabel(this.edSH as Control, this.ultraLabel5 as Control, iDeltaLabel, item);
                        break;
                    case "BU":
                        // Input for this field is capped at 5 characters, but only when the field
                        // is shown.
                        if (item.Visible)
                            this.edBU.MaxLength = 5;
                        this.CustomiseControlAndLabel(this.edBU as Control, this.ultraLabel3 as Control, iDeltaLabel, item);
                        break;
                    // Laid out inline because, besides the edit and its caption, this field owns a
                    // lookup button to its right and a name label underneath. With XA 10, YA 50,
                    // XE 110, YE 70 and a 20-pixel button, the edit is 100x20 at (10,50), the
                    // button sits at (111,50), and the name label at (10,70) spans 100+1+20 = 121
                    // pixels, covering edit and button.
                    case "Gegenkonto":
                        if (item.Visible)
                        {
                            this.edGKonto.AutoSize = false;
                            this.edGKonto.Visible = true;
                            this.edGKonto.Location = new System.Drawing.Point(item.XA, item.YA);
                            this.edGKonto.Size = new System.Drawing.Size(item.XE - item.XA, item.YE - item.YA);
                            // A negative TabIndex means the field is shown but skipped by Tab and
                            // left out of _strlCtrNames; zero or more sets the tab position and
                            // records the name.
                            if (item.TabIndex >= 0)
                            {
                                edGKonto.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(this.edGKonto.Name);
                            }
                            else
                                edGKonto.TabStop = false;

                            this.edGKonto.Enabled = item.Enabled;

                            // Only ever set to true in this file; controls of hidden or
                            // unconfigured items keep whatever entry they already had.
                            _dicFieldVisibility[this.edGKonto.Name] = true;

                            this.ultraLabel4.Visible = true;
                            this.ultraLabel4.AutoSize = false;
                            // The caption's current height is read before it is resized, so that
                            // height is kept while the width is set to the field's width.
                            this.ultraLabel4.Location = new System.Drawing.Point(item.XA, item.YA - iDeltaLabel - ultraLabel4.Size.Height);
                            this.ultraLabel4.Size = new System.Drawing.Size(item.XE - item.XA, ultraLabel4.Size.Height);
                            this.ultraLabel4.Text = item.Label;

                            this.butGKonto.Visible = true;
                            // One pixel right of the edit's right edge and top-aligned with it; it
                            // follows the field's enabled state.
                            this.butGKonto.Location = new System.Drawing.Point(item.XE + 1, item.YA);

                            this.butGKonto.Enabled = item.Enabled;

                            this.ulGKontoName.Visible = true;
                            this.ulGKontoName.Location = new System.Drawing.Point(item.XA, item.YE);
                            this.ulGKontoName.Size = new System.Drawing.Size((item.XE - item.XA) + 1 + this.butGKonto.Size.Width, ulGKontoName.Size.Height);
                        }
                        break;
                    case "Belegfeld 1":
                        this.CustomiseControlAndLabel(edBeleg1 as Control, this.ultraLabel11 as Control, iDeltaLabel, item);
                        break;
                    case "Datum":
                        this.CustomiseControlAndLabel(this.calDatum as Control, this.ultraLabel7 as Control, iDeltaLabel, item);
                        break;
                    case "Konto":
                        // Same pattern as Gegenkonto, with btnKonto as lookup button and ulKonto
                        // as name label below.
                        if (item.Visible)
                        {
                            this.edKonto.AutoSize = false;
                            this.edKonto.Visible = true;
                            this.edKonto.Location = new System.Drawing.Point(item.XA, item.YA);
                            this.edKonto.Size = new System.Drawing.Size(item.XE - item.XA, item.YE - item.YA);
                            if (item.TabIndex >= 0)
                            {
                                edKonto.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(this.edKonto.Name);
                            }
                            else
                                edKonto.TabStop = false;

                            this.edKonto.Enabled = item.Enabled;

                            _dicFieldVisibility[this.edKonto.Name] = true;

                            this.ultraLabel8.Visible = true;
                            this.ultraLabel8.AutoSize = false;
                            this.ultraLabel8.Location = new System.Drawing.Point(item.XA, item.YA - iDeltaLabel - this.ultraLabel8.Size.Height);
                            this.ultraLabel8.Size = new System.Drawing.Size(item.XE - item.XA, this.ultraLabel8.Size.Height);
                            this.ultraLabel8.Text = item.Label;

                            this.btnKonto.Visible = true;
                            this.btnKonto.Location = new System.Drawing.Point(item.XE + 1, item.YA);
                            this.btnKonto.Enabled = item.Enabled;

                            this.ulKonto.Visible = true;
                            this.ulKonto.Location = new System.Drawing.Point(item.XA, item.YE);
                            this.ulKonto.Size = new System.Drawing.Size((item.XE - item.XA) + 1 + this.btnKonto.Size.Width, this.ulKonto.Size.Height);
                        }
                        break;
                    case "Text":
                        // This item has a caption but no lookup button or name label.
                        if (item.Visible)
                        {
                            this.edText.AutoSize = false;
                            this.edText.Visible = true;
                            this.edText.Location = new System.Drawing.Point(item.XA, item.YA);
                            this.edText.Size = new System.Drawing.Size(item.XE - item.XA, item.YE - item.YA);
                            if (item.TabIndex >= 0)
                            {
                                edText.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(this.edText.Name);
                            }
                            else
                                edText.TabStop = false;

                            this.edText.Enabled = item.Enabled;

                            _dicFieldVisibility[this.edText.Name] = true;

                            this.ultraLabel9.Visible = true;
                            this.ultraLabel9.AutoSize = false;
                            this.ultraLabel9.Location = new System.Drawing.Point(item.XA, item.YA - iDeltaLabel - this.ultraLabel7.Size.Height);
                            this.ultraLabel9.Size = new System.Drawing.Size(item.XE - item.XA, this.ultraLabel9.Size.Height);
                            this.ultraLabel9.Text = item.Label;
                        }
                        break;
                    case "U.St.Id":
                        this.CustomiseControlAndLabel(this.edUStID as Control, this.ultraLabel10 as Control, iDeltaLabel, item);
                        break;
                    case "Kost 1":
                        // The Kost 1 and Kost 2 items follow the Gegenkonto pattern, each with its
                        // own ubtn button and ul name label.
                        if (item.Visible)
                        {
                            this.edKost1.AutoSize = false;
                            this.edKost1.Visible = true;
                            this.edKost1.Location = new System.Drawing.Point(item.XA, item.YA);
                            this.edKost1.Size = new System.Drawing.Size(item.XE - item.XA, item.YE - item.YA);
                            if (item.TabIndex >= 0)
                            {
                                edKost1.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(this.edKost1.Name);
                            }
                            else
                                edKost1.TabStop = false;

                            this.edKost1.Enabled = item.Enabled;

                            _dicFieldVisibility[this.edKost1.Name] = true;

                            this.ultraLabel13.Visible = true;
                            this.ultraLabel13.AutoSize = false;
                            this.ultraLabel13.Location = new System.Drawing.Point(item.XA, item.YA - iDeltaLabel - this.ultraLabel13.Size.Height);
                            this.ultraLabel13.Size = new System.Drawing.Size(item.XE - item.XA, this.ultraLabel13.Size.Height);
                            this.ultraLabel13.Text = item.Label;

                            this.ubtnKost1.Visible = true;
                            this.ubtnKost1.Location = new System.Drawing.Point(item.XE + 1, item.YA);
                            this.ubtnKost1.Enabled = item.Enabled;

                            this.ulKost1.Visible = true;
                            this.ulKost1.Location = new System.Drawing.Point(item.XA, item.YE);
                            this.ulKost1.Size = new System.Drawing.Size((item.XE - item.XA) + 1 + this.ubtnKost1.Size.Width, ulKost1.Size.Height);
                        }
                        break;
                    case "Kost 2":
                        if (item.Visible)
                        {
                            this.edKost2.AutoSize = false;
                            this.edKost2.Visible = true;
                            this.edKost2.Location = new System.Drawing.Point(item.XA, item.YA);
                            this.edKost2.Size = new System.Drawing.Size(item.XE - item.XA, item.YE - item.YA);
                            if (item.TabIndex >= 0)
                            {
                                edKost2.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(this.edKost2.Name);
                            }
                            else
                                edKost2.TabStop = false;

                            this.edKost2.Enabled = item.Enabled;

                            _dicFieldVisibility[this.edKost2.Name] = true;

                            this.ultraLabel15.Visible = true;
                            this.ultraLabel15.AutoSize = false;
                            this.ultraLabel15.Location = new System.Drawing.Point(item.XA, item.YA - iDeltaLabel - this.ultraLabel15.Size.Height);
                            this.ultraLabel15.Size = new System.Drawing.Size(item.XE - item.XA, this.ultraLabel15.Size.Height);
                            this.ultraLabel15.Text = item.Label;

                            this.ubtnKost2.Visible = true;
                            this.ubtnKost2.Location = new System.Drawing.Point(item.XE + 1, item.YA);
                            this.ubtnKost2.Enabled = item.Enabled;

                            this.ulKost2.Visible = true;
                            this.ulKost2.Location = new System.Drawing.Point(item.XA, item.YE);
                            this.ulKost2.Size = new System.Drawing.Size((item.XE - item.XA) + 1 + this.ubtnKost2.Size.Width, ulKost2.Size.Height);
                        }
                        break;
                    case "Kost Wert":
                        // The Kost Wert item drives edKostMenge, whose name differs from the item
                        // name.
                        this.CustomiseControlAndLabel(this.edKostMenge as Control, this.ultraLabel14 as Control, iDeltaLabel, item);
                        break;
                    case "Belegfeld 2":
                        this.CustomiseControlAndLabel(this.edBeleg2 as Control, this.ultraLabel16 as Control, iDeltaLabel, item);
                        break;
                    case "Fälligkeit":
                        this.CustomiseControlAndLabel(this.calFaelligkeit as Control, this.ultraLabel17 as Control, iDeltaLabel, item);
                        break;
                    case "MWST":
                        this.CustomiseControlAndLabel(this.cmbMWST as Control, this.ultraLabel18 as Control, iDeltaLabel, item);
                        break;
                    case "MwSt-Betrag1":
                        this.CustomiseControlAndLabel(this.edMwStBetrag1 as Control, this.ulMwStBetrag1 as Control, iDeltaLabel, item);
                        break;
                    case "Netto":
                        this.CustomiseControlAndLabel(this.edNetto as Control, this.ulNetto as Control, iDeltaLabel, item);
                        break;
                    case "Sk-%":
                        this.CustomiseControlAndLabel(this.edSK_Percent as Control, this.ulSK_Percent as Control, iDeltaLabel, item);
                        break;
                    case "Skontoabzug":
                        this.CustomiseControlAndLabel(this.edSK_Abzug as Control, this.ulSK_Abzug as Control, iDeltaLabel, item);
                        break;
                    case "SK-T":
                        this.CustomiseControlAndLabel(this.edSK_T as Control, this.ulSK_T as Control, iDeltaLabel, item);
                        break;
                    case "Sk-Frist":
                        this.CustomiseControlAndLabel(this.calSK_Frist as Control, this.ulSK_Frist as Control, iDeltaLabel, item);
                        break;
                    case "N-T":
                        this.CustomiseControlAndLabel(this.edN_T as Control, this.ulN_T as Control, iDeltaLabel, item);
                        break;
                    // Both spellings reach the same control, so a configuration may name these
                    // fields with or without the control prefix.
                    case "edSYS_STRING_01":
                    case "SYS_STRING_01":
                        this.CustomiseControlAndLabel(this.edSYS_STRING_01 as Control, this.ulSYS_STRING_01 as Control, iDeltaLabel, item);
                        break;
                    case "edSYS_STRING_02":
                    case "SYS_STRING_02":
                        this.CustomiseControlAndLabel(this.edSYS_STRING_02 as Control, this.ulSYS_STRING_02 as Control, iDeltaLabel, item);
                        break;
                    case "edSYS_STRING_03":
                    case "SYS_STRING_03":
                        this.CustomiseControlAndLabel(this.edSYS_STRING_03 as Control, this.ulSYS_STRING_03 as Control, iDeltaLabel, item);
                        break;
                    case "edSYS_STRING_04":
                    case "SYS_STRING_04":
                        this.CustomiseControlAndLabel(this.edSYS_STRING_04 as Control, this.ulSYS_STRING_04 as Control, iDeltaLabel, item);
                        break;
                    case "edSYS_STRING_05":
                    case "SYS_STRING_05":
                        this.CustomiseControlAndLabel(this.edSYS_STRING_05 as Control, this.ulSYS_STRING_05 as Control, iDeltaLabel, item);
                        break;
                    case "edSYS_STRING_06":
                    case "SYS_STRING_06":
                        this.CustomiseControlAndLabel(this.edSYS_STRING_06 as Control, this.ulSYS_STRING_06 as Control, iDeltaLabel, item);
                        break;
                    case "edSYS_STRING_07":
                    case "SYS_STRING_07":
                        this.CustomiseControlAndLabel(this.edSYS_STRING_07 as Control, this.ulSYS_STRING_07 as Control, iDeltaLabel, item);
                        break;
                    case "edSYS_STRING_08":
                    case "SYS_STRING_08":
                        this.CustomiseControlAndLabel(this.edSYS_STRING_08 as Control, this.ulSYS_STRING_08 as Control, iDeltaLabel, item);
                        break;
                    case "edSYS_STRING_09":
                    case "SYS_STRING_09":
                        this.CustomiseControlAndLabel(this.edSYS_STRING_09 as Control, this.ulSYS_STRING_09 as Control, iDeltaLabel, item);
                        break;
                    case "edSYS_STRING_10":
                    case "SYS_STRING_10":
                        this.CustomiseControlAndLabel(this.edSYS_STRING_10 as Control, this.ulSYS_STRING_10 as Control, iDeltaLabel, item);
                        break;
                    case "calSYS_DATUM_01":
                    case "SYS_DATUM_01":
                        this.CustomiseControlAndLabel(this.calSYS_DATUM_01 as Control, this.ulSYS_DATUM_01 as Control, iDeltaLabel, item);
                        break;
                    case "calSYS_DATUM_02":
                    case "SYS_DATUM_02":
                        this.CustomiseControlAndLabel(this.calSYS_DATUM_02 as Control, this.ulSYS_DATUM_02 as Control, iDeltaLabel, item);
                        break;
                    case "calSYS_DATUM_03":
                    case "SYS_DATUM_03":
                        this.CustomiseControlAndLabel(this.calSYS_DATUM_03 as Control, this.ulSYS_DATUM_03 as Control, iDeltaLabel, item);
                        break;
                    case "calSYS_DATUM_04":
                    case "SYS_DATUM_04":
                        this.CustomiseControlAndLabel(this.calSYS_DATUM_04 as Control, this.ulSYS_DATUM_04 as Control, iDeltaLabel, item);
                        break;
                    case "calSYS_DATUM_05":
                    case "SYS_DATUM_05":
                        this.CustomiseControlAndLabel(this.calSYS_DATUM_05 as Control, this.ulSYS_DATUM_05 as Control, iDeltaLabel, item);
                        break;
                    // Fallback for any other item. The item name must equal a child control's
                    // Name, and the control is laid out as in CustomiseControlAndLabel. Hidden
                    // items and names with no matching child are ignored.
                    default:
                        if (this.Controls.ContainsKey(item.Name) && item.Visible)
                        {
                            Control ctrl = this.Controls[item.Name];
                            ctrl.AutoSize = false;
                            ctrl.Visible = true;
                            ctrl.Location = new System.Drawing.Point(item.XA, item.YA);
                            ctrl.Size = new System.Drawing.Size(item.XE - item.XA, item.YE - item.YA);
                            if (item.TabIndex >= 0)
                            {
                                ctrl.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(ctrl.Name);
                            }
                            else
                                ctrl.TabStop = false;

                            ctrl.Enabled = item.Enabled;

                            _dicFieldVisibility[ctrl.Name] = true;

                            // Label suchen
                            string strLabelName = string.Format("_lab_{0}", item.Name);
                            // The caption is found by convention as a child named _lab_ followed
                            // by the item name. Unlike the named cases it gets a fixed height of
                            // 17, so with YA 100 it is placed at y 85.
                            Control ctrlLabel = this.Controls[strLabelName];
                            ctrlLabel.Visible = true;
                            // Only an UltraLabel caption has AutoSize switched off; other caption
                            // types keep their setting.
                            if (ctrlLabel is Infragistics.Win.Misc.UltraLabel)
                                ((ctrlLabel as Infragistics.Win.Misc.UltraLabel)).AutoSize = false;
                            ctrlLabel.Text = item.Label;
                            ctrlLabel.Size = new System.Drawing.Size(item.XE - item.XA, 17);
                            ctrlLabel.Location = new System.Drawing.Point(item.XA, item.YA - iDeltaLabel - ctrlLabel.Size.Height);

                            // This combo type carries a companion add button, which is moved one
                            // pixel right of the field's right edge like the lookup buttons above;
                            // its visibility and enabled state are not changed here.
                            if (ctrl is CErfasUltraComboBox)
                            {
                                CErfasAddButton but = (ctrl as CErfasUltraComboBox).but;
                                but.Location = new Point(item.XE + 1, item.YA);

                            }
                        }
                        break;
                }
                #endregion Datenfelder

                if (iRightMost < item.XE)
                    iRightMost = item.XE;

                if (iBottomMost < item.YE)
                    iBottomMost = item.YE;

                if(iTabCount < item.TabIndex)
                    iTabCount = item.TabIndex;
            }
            #endregion Position Steuerelemente

            #region Beenden

            // Runs after all fields are placed; the height calculation below reads butUserSave's
            // position as it stands after this call.
            SetLocationByButtonUserSave();

            // The save button always closes the tab-order list, after every configured field.
            this._strlCtrNames.Add(this.butUserSave.Name);

            // Dialog-Größe anpassen
            iHeight = this.butUserSave.Location.Y + this.butUserSave.Size.Height;
            // This only ever shrinks the form: if more than 10 pixels lie below the save button,
            // the height becomes button bottom plus 10. A button at y 376 with height 25 gives
            // iHeight 401, so a 500-pixel form becomes 411, while a 405-pixel form stays as it is.
            if (this.Size.Height - iHeight > 10)
                this.Size = new Size(this.Size.Width, iHeight + 10);

            #endregion Beenden
        }

        /// <summary>
        /// Shared layout for a field with one caption. The control takes the rectangle
        /// (XA,YA)-(XE,YE), and the caption goes above it with the same width and its own current
        /// height, offset by iDeltaLabel. Nothing happens for a hidden item, so the control stays
        /// hidden from the start of BildeCustomMask.
        /// </summary>
        private void CustomiseControlAndLabel(Control ctrl, Control label, int iDeltaLabel, FieldElement item)
        {
            #region Label und Datenfeld setzen
            if (item.Visible)
            {
                // AutoSize off so the control's preferred size does not override the configured
                // size.
                ctrl.AutoSize = false;
                ctrl.Visible = true;
                ctrl.Location = new System.Drawing.Point(item.XA, item.YA);
                // Width is XE-XA and height YE-YA, so (10,50)-(110,70) gives a 100x20 control.
                ctrl.Size = new System.Drawing.Size(item.XE - item.XA, item.YE - item.YA);
                if (item.TabIndex >= 0)
                {
                    ctrl.TabIndex = item.TabIndex;
                    // Names are added in the order items are processed, which is ascending
                    // TabIndex.
                    _strlCtrNames.Add(ctrl.Name);
                }
                else
                    ctrl.TabStop = false;

                ctrl.Enabled = item.Enabled;

                _dicFieldVisibility[ctrl.Name] = true;

                label.Visible = true;
                label.AutoSize = false;
                // The caption height is read before its new size is set, so its existing height is
                // kept; with iDeltaLabel -2 its bottom ends two pixels below YA.
                label.Location = new System.Drawing.Point(item.XA, item.YA - iDeltaLabel - label.Size.Height);
                label.Size = new System.Drawing.Size(item.XE - item.XA, label.Size.Height);
                label.Text = item.Label;
            }
            #endregion Label und Datenfeld setzen
        }

        /// <summary>
        /// Inserts a project selector at the top of the mask and makes room by moving every other
        /// child down and raising its TabIndex by one, so the selector becomes the first tab stop.
        /// Does nothing when the control collection is empty.
        /// </summary>
        protected override void AddProjectNumberField()
        {
            if (this.Controls == null || this.Controls.Count == 0)
                return;

            // Fixed 276x44 size, kept in the shared field, with the selector placed at (10,9).
            this._sizeProjectCtrl = new Size(276, 44);
            this.SuspendLayout();

            Point p = new Point(10, 9);

            _projectCtrl = new CProjectCtrl(this.Context.SystemContext);
            this._projectCtrl.Size = this._sizeProjectCtrl;
            this._projectCtrl.Location = p;       
            this._projectCtrl.Tag = "SYS_PRUEF_PRJ_NAME";
            this._projectCtrl.LabelText = "Projektzuordnung";
            this._projectCtrl.TabIndex = 0;
            // Add appends the selector at the end of the collection, so Controls[0] below is an
            // existing control whose Enabled state the selector copies.
            this.Controls.Add(this._projectCtrl);
            // The selector scales with the system DPI relative to a 96 DPI design.
            this._projectCtrl.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F); 
            this._projectCtrl.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            if(this.Controls.Count> 0)
              this._projectCtrl.Enabled = this.Controls[0].Enabled;


            // Extra gap between the selector and the first moved control.
            int i = this.GetProjectSpacing();

            // Every other child, visible or hidden, moves down by the selector's height plus the
            // spacing. With Height 44 and a spacing of 6, a field at y 85 moves to y 135, and its
            // TabIndex 3 becomes 4.
            foreach (Control item in this.Controls)
            {
                if (item is CProjectCtrl)
                    continue;

                item.Location = new Point(item.Location.X, item.Location.Y + this._projectCtrl.Height + i);
                item.TabIndex = item.TabIndex + 1;
            }

            // Marks the selector as visible in the shared dictionary, keyed by its Name.
            _dicFieldVisibility[this._projectCtrl.Name] = true;

            // ResumeLayout without an argument performs any pending layout at once; Invalidate
            // repaints the moved controls.
            this.ResumeLayout();
            this.Invalidate();
        }

        /// <summary>
        /// After the base builds its extra fields, the custom layout is reapplied. This hides
        /// everything again and shows only configured items, including newly added controls whose
        /// names appear in the configuration.
        /// </summary>
        protected override void BildeZusatzFelder()
        {
            base.BildeZusatzFelder();
            this.BildeCustomMask();
        }

        /// <summary>
        /// The base class sets enabled states first; they are then overridden from the
        /// configuration, but only when appended fields are on. A missing configuration leaves the
        /// base result unchanged, and items that are not visible are skipped, so their controls
        /// keep the base state.
        /// </summary>
        protected override void SetFieldsActivatedState()
        {
            base.SetFieldsActivatedState();
            FieldInputMaskConfig conf = this.Context.SystemContext.Data.GetStaticCustomMaskConfig() as FieldInputMaskConfig;
            if (conf == null)
                return;
            FieldElement[] fields = conf.Fields.OrderBy(c => c.TabIndex).ToArray();

            if (conf != null && this.Context.SystemContext.Data.ApendedFieldsInMask)
            {
                foreach (FieldElement item in fields)
                {
                    #region Datenfelder

                    switch (item.Name)
                    {
                        case "Währung":
                            if (item.Visible)
                                this.cmbWKZ.Enabled = item.Enabled;
                            break;
                        case "Umsatz":
                            if (item.Visible)
                                this.edUmsatz.Enabled = item.Enabled;
                            break;
                        case "SH":
                            if (item.Visible)
                                this.edSH.Enabled = item.Enabled;
                            break;
                        case "BU":
                            if (item.Visible)
                                this.edBU.Enabled = item.Enabled;
                            break;
                        // Lookup buttons follow the enabled state of their field, as in
                        // BildeCustomMask.
                        case "Gegenkonto":
                            if (item.Visible)
                            {
                                this.edGKonto.Enabled = item.Enabled;
                                this.butGKonto.Enabled = item.Enabled;
                            }
                            break;
                        case "Belegfeld 1":
                            if (item.Visible)
                                this.edBeleg1.Enabled = item.Enabled;
                            break;
                        case "Datum":
                            if (item.Visible)
                                this.calDatum.Enabled = item.Enabled;
                            break;
                        case "Konto":
                            if (item.Visible)
                            {
                                this.edKonto.Enabled = item.Enabled;
                                this.btnKonto.Enabled = item.Enabled;
                            }
                            break;
                        case "Text":
                            if (item.Visible)
                                this.edText.Enabled = item.Enabled;
                            break;
                        case "U.St.Id":
                            if (item.Visible)
                                this.edUStID.Enabled = item.Enabled;
                            break;
                        case "Kost 1":
                            if (item.Visible)
                            {
                                this.edKost1.Enabled = item.Enabled;
                                this.ubtnKost1.Enabled = item.Enabled;
                            }
                            break;
                        case "Kost 2":
                            if (item.Visible)
                            {
                                this.edKost2.Enabled = item.Enabled;
                                this.ubtnKost2.Enabled = item.Enabled;
                            }
                            break;
                        case "Kost Wert":
                            if (item.Visible)
                                this.edKostMenge.Enabled = item.Enabled;
                            break;
                        case "Belegfeld 2":
                            if (item.Visible)
                                this.edBeleg2.Enabled = item.Enabled;
                            break;
                        case "Fälligkeit":
                            if (item.Visible)
                                this.calFaelligkeit.Enabled = item.Enabled;
                            break;
                        case "MWST":
                            if (item.Visible)
                                this.cmbMWST.Enabled = item.Enabled;
                            break;
                        case "MwSt-Betrag1":
                            if (item.Visible)
                                this.edMwStBetrag1.Enabled = item.Enabled;
                            break;
                        case "Netto":
                            if (item.Visible)
                                this.edNetto.Enabled = item.Enabled;
                            break;
                        case "Sk-%":
                            if (item.Visible)
                                this.edSK_Percent.Enabled = item.Enabled;
                            break;
                        case "Skontoabzug":
                            if (item.Visible)
                                this.edSK_Abzug.Enabled = item.Enabled;
                            break;
                        case "SK-T":
                            if (item.Visible)
                                this.edSK_T.Enabled = item.Enabled;
                            break;
                        case "Sk-Frist":
                            if (item.Visible)
                                this.calSK_Frist.Enabled = item.Enabled;
                            break;
                        case "N-T":
                            if (item.Visible)
                                this.edN_T.Enabled = item.Enabled;
                            break;
                        // SYS_STRING and SYS_DATUM items have no case of their own here. They
                        // reach this branch and change only when a child control carries exactly
                        // the item's name; their captions are not touched.
                        default:
                            if (item.Visible)
                            {
                                if (this.Controls.ContainsKey(item.Name))
                                {
                                    Control ctrl = this.Controls[item.Name];
                                    ctrl.Enabled = item.Enabled;
                                }
                            }
                            break;
                    }
                    #endregion Datenfelder
                }
            }
        }

        /// <summary>
        /// Bereinigen aller verwendeten Ressourcen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not on the finalizer
            // path; the base Dispose always runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Methoden 

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Only sets the background of the two date controls, the initial location of butUserSave
        /// and the Name; the controls themselves come from the base class, and BildeCustomMask
        /// later repositions and hides the fields according to the configuration.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.cmbWKZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUmsatz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBU)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edGKonto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calDatum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKonto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUStID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBeleg1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKost1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKost2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKostMenge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBeleg2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.calFaelligkeit)).BeginInit();
            this.SuspendLayout();
            // 
            // calDatum
            // 
            this.calDatum.BackColor = System.Drawing.SystemColors.Control;
            // 
            // calFaelligkeit
            // 
            this.calFaelligkeit.BackColor = System.Drawing.SystemColors.Control;
            // 
            // butUserSave
            // 
            this.butUserSave.Location = new System.Drawing.Point(101, 376);
            // 
            // StaticCustumMaskMain
            // 
            this.Name = "StaticCustumMaskMain";
            ((System.ComponentModel.ISupportInitialize)(this.cmbWKZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUmsatz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBU)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edGKonto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calDatum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKonto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edUStID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBeleg1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKost1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKost2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKostMenge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBeleg2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.calFaelligkeit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
