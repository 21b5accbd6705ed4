/*
 * A WinForms entry mask built from Infragistics editors for amounts, accounts, cost centres,
 * dates, document numbers and ten string and five date fields named SYS_STRING and SYS_DATUM. The
 * constructor runs the designer setup, hooks the SYS fields to shared key and leave handlers, and
 * seeds the visibility map: 17 default fields are visible and the rest are hidden. Start then runs
 * the base start, InitOnStart and the optional field additions in a fixed order, and InitOnStart
 * subscribes to context change events. Change tracking compares a stored snapshot string with a
 * freshly computed one, so ResetDirtyFlag has to be called once the values are loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win;
using Dralalio.DB;
using Dralalio.ERFASSUNGSCTRL;
using Dralalio.Bririvan.UDDataUICtrl;
using Dralalio.UAUtils;
using common_cs;
using common_cs.GUIControls;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinSchedule;
using Dralalio.RechnungseingangCOMPONENT;
using Dralalio.Common;
using Dralalio.ArchivDLL.ERFASSUNG.RECHNUNGSEINGANG;
using System.Drawing;
using Dralalio.Pn.PWizard.Fibu;
using Dralalio.DBUtils;
using UAManagement.Archiv;
using Dralalio.Common.Felder;
using Dralalio.Bririvan.UDInputMaskCtrl;
using Fibukonto = Dralalio.Common.Fibukonto;
using Dralalio.Common.FibuKontoResolver;
using Dralalio.DocInfoHelper;
using Dralalio.Bririvan.UDInputMaskCtrl.KI;
using System.Linq;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    public partial class UDErfassungBasicMain : UDFibuValidatableCtrl, IErfassungMain, IErfassung, IIndexChanged, IPersonenKontenNrSelected
    {

        #region Properties
        private string _strCheckString_Fields = string.Empty;
        /// <summary>
        /// Maps a control's Name to whether that field is shown. The constructor sets the defaults,
        /// and Start can later switch the service date entry to false.
        /// </summary>
        protected Dictionary<string, bool> _dicFieldVisibility = null;
        /// <summary>
        /// Filled in InitOnStart from the mandant's ActivFelder dictionary and then applied by
        /// SetFieldsActivatedState.
        /// </summary>
        private Dictionary<string, bool> _dicFieldsActivatedState;

        private string _sKontoBez;
        private string _sGkontoBez;
        private string _sKost1Bez;
        private string _sKost2Bez;


        /// <summary>
        /// Rebuilds the check string on every read and compares it ordinally with the stored
        /// baseline. Any difference at all counts as dirty. Until ResetDirtyFlag has run, the
        /// baseline is string.Empty, so any non-empty check string reads as dirty: with a baseline
        /// of "" and a current string of "x", the result is true.
        /// </summary>
        public bool DirtyFlag
        {
            get
            {
                var str = GetDirtyFlagCheckString();
                var dirty = !string.Equals(_strDirtyFlagChackString, str);
                return dirty;
            }
        }


        /// <summary>
        /// Takes the current check string as the new baseline. Call it after loading or saving
        /// values; otherwise DirtyFlag keeps comparing against the older baseline.
        /// </summary>
        public void ResetDirtyFlag()
        {
            _strDirtyFlagChackString = GetDirtyFlagCheckString();
        }

        /// <summary>
        /// Backing field for ReadOnly; it starts as false.
        /// </summary>
        private bool _bReadOnlyFlag = false;

        /// <summary>
        /// In this code, setting the property only stores the flag and changes no control state.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return this._bReadOnlyFlag;
            }
            set
            {
                this._bReadOnlyFlag = value;
            }
        }

        #endregion properties

        /// <summary>
        /// Ordered names of the 17 default input controls, filled in the constructor.
        /// </summary>
        protected List<string> _strlCtrNames = null;

        /// <summary>
        /// Array copy of _strlCtrNames made with ToArray at the end of the constructor's list
        /// setup, so later additions to the list do not show up here.
        /// </summary>
        protected string[] _strArrDefaultCtrNames = null;

        protected CProjectCtrl _projectCtrl = null;
        /// <summary>
        /// Starts at 276 by 44 pixels.
        /// </summary>
        protected System.Drawing.Size _sizeProjectCtrl = new Size(276, 44);

        /// <summary>
        /// Public const strings are compiled into the assemblies that use them, so changing one of
        /// these values needs those callers rebuilt to match.
        /// </summary>
        public const string IDX_KOST1_BEZ = "Kost 1 Bez.";
        public const string IDX_KOST2_BEZ = "Kost 2 Bez.";
        public const string IDX_KONTO_BEZ = "Konto Bez.";
        public const string IDX_GKONTO_BEZ = "GKonto Bez.";
        public const string IDX_UKNR = "UKNR";

        int nDeltaLeft = -6;

        private Dralalio.Common.UDDocIndex _udDocIndex = null;

        /// <summary>
        /// Created empty rather than null, so lookups made before FillDicPflichtFelder runs in
        /// InitOnStart find no entry instead of failing on a null reference.
        /// </summary>
        private Dictionary<string, bool> _dicPflichtFelder = new Dictionary<string, bool>();

        /// <summary>
        /// Designer-created controls are protected so derived masks can reposition or read them.
        /// </summary>
        protected Infragistics.Win.Misc.UltraLabel ultraLabel1;
        protected Infragistics.Win.UltraWinEditors.UltraComboEditor cmbWKZ;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel2;
        protected Dralalio.UACommonUD.Felder.Controls.CCalcEditor edUmsatz;
        protected Infragistics.Win.Misc.UltraPopupControlContainer ultraPopupControlContainer1;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSH;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edBU;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edGKonto;
        protected Infragistics.Win.Misc.UltraButton butGKonto;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel3;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel4;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel5;
        protected Infragistics.Win.UltraWinSchedule.UltraCalendarCombo calDatum;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel7;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel8;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edKonto;
        protected Infragistics.Win.Misc.UltraButton btnKonto;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel9;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel10;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edText;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edUStID;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel11;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edBeleg1;
        protected Infragistics.Win.Misc.UltraLabel ulGKontoName;
        protected Infragistics.Win.Misc.UltraLabel ulKonto;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel13;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edKost1;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel15;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edKost2;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel14;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edKostMenge;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel16;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edBeleg2;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel17;
        protected Infragistics.Win.UltraWinSchedule.UltraCalendarCombo calFaelligkeit;
        protected Infragistics.Win.Misc.UltraButton butUserSave;
        protected Infragistics.Win.Misc.UltraButton ubtnKost1;
        protected Infragistics.Win.Misc.UltraButton ubtnKost2;
        protected Infragistics.Win.Misc.UltraLabel ulKost1;
        protected Infragistics.Win.Misc.UltraLabel ulKost2;
        protected Infragistics.Win.UltraWinEditors.UltraComboEditor cmbMWST;
        protected Infragistics.Win.Misc.UltraLabel ultraLabel18;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSYS_STRING_01;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_STRING_01;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSYS_STRING_02;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_STRING_02;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSYS_STRING_03;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_STRING_03;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSYS_STRING_04;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_STRING_04;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSYS_STRING_05;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_STRING_05;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSYS_STRING_06;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_STRING_06;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSYS_STRING_09;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_STRING_09;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSYS_STRING_08;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_STRING_08;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSYS_STRING_07;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_STRING_07;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSYS_STRING_10;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_STRING_10;
        protected Infragistics.Win.UltraWinSchedule.UltraCalendarCombo calSYS_DATUM_01;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_DATUM_01;
        protected Infragistics.Win.UltraWinSchedule.UltraCalendarCombo calSYS_DATUM_02;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_DATUM_02;
        protected Infragistics.Win.UltraWinSchedule.UltraCalendarCombo calSYS_DATUM_03;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_DATUM_03;
        protected Infragistics.Win.UltraWinSchedule.UltraCalendarCombo calSYS_DATUM_04;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_DATUM_04;
        protected Infragistics.Win.UltraWinSchedule.UltraCalendarCombo calSYS_DATUM_05;
        protected Infragistics.Win.Misc.UltraLabel ulSYS_DATUM_05;

        protected Dralalio.UACommonUD.Felder.Controls.CCalcEditor edNetto;
        protected Infragistics.Win.Misc.UltraLabel ulNetto;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edMwStBetrag1;
        protected Infragistics.Win.Misc.UltraLabel ulMwStBetrag1;
        protected Infragistics.Win.UltraWinSchedule.UltraCalendarCombo calSK_Frist;
        protected Infragistics.Win.Misc.UltraLabel ulSK_Percent;
        protected Infragistics.Win.Misc.UltraLabel ulSK_Abzug;
        protected Infragistics.Win.Misc.UltraLabel ulSK_T;
        protected Infragistics.Win.Misc.UltraLabel ulSK_Frist;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSK_Percent;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSK_Abzug;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSK_T;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edN_T;
        protected Infragistics.Win.Misc.UltraLabel ulN_T;
        protected Infragistics.Win.UltraWinSchedule.UltraCalendarCombo calLeistungsdatum;
        protected Infragistics.Win.Misc.UltraLabel uLabelLeistungsdatum;

        /// <summary>
        /// InitializeComponent has to come first: every line below dereferences designer-created
        /// controls, which are null until it has run.
        /// </summary>
        public UDErfassungBasicMain()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            //set Default Font
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // All ten SYS_STRING editors and the five SYS_DATUM calendars share the handler of
            // edText, so a key behaviour change there applies to all 16 controls.
            edSYS_STRING_01.KeyDown += new KeyEventHandler(edText_KeyDown);
            edSYS_STRING_02.KeyDown += new KeyEventHandler(edText_KeyDown);
            edSYS_STRING_03.KeyDown += new KeyEventHandler(edText_KeyDown);
            edSYS_STRING_04.KeyDown += new KeyEventHandler(edText_KeyDown);
            edSYS_STRING_05.KeyDown += new KeyEventHandler(edText_KeyDown);
            edSYS_STRING_06.KeyDown += new KeyEventHandler(edText_KeyDown);
            edSYS_STRING_09.KeyDown += new KeyEventHandler(edText_KeyDown);
            edSYS_STRING_08.KeyDown += new KeyEventHandler(edText_KeyDown);
            edSYS_STRING_07.KeyDown += new KeyEventHandler(edText_KeyDown);
            edSYS_STRING_10.KeyDown += new KeyEventHandler(edText_KeyDown);
            calSYS_DATUM_01.KeyDown += new KeyEventHandler(edText_KeyDown);
            calSYS_DATUM_02.KeyDown += new KeyEventHandler(edText_KeyDown);
            calSYS_DATUM_03.KeyDown += new KeyEventHandler(edText_KeyDown);
            calSYS_DATUM_04.KeyDown += new KeyEventHandler(edText_KeyDown);
            calSYS_DATUM_05.KeyDown += new KeyEventHandler(edText_KeyDown);

            // The same sharing applies to Leave: each of the 15 SYS controls runs edText_Leave
            // when focus moves away.
            edSYS_STRING_01.Leave += new EventHandler(edText_Leave);
            edSYS_STRING_02.Leave += new EventHandler(edText_Leave);
            edSYS_STRING_03.Leave += new EventHandler(edText_Leave);
            edSYS_STRING_04.Leave += new EventHandler(edText_Leave);
            edSYS_STRING_05.Leave += new EventHandler(edText_Leave);
            edSYS_STRING_06.Leave += new EventHandler(edText_Leave);
            edSYS_STRING_09.Leave += new EventHandler(edText_Leave);
            edSYS_STRING_08.Leave += new EventHandler(edText_Leave);
            edSYS_STRING_07.Leave += new EventHandler(edText_Leave);
            edSYS_STRING_10.Leave += new EventHandler(edText_Leave);
            calSYS_DATUM_01.Leave += new EventHandler(edText_Leave);
            calSYS_DATUM_02.Leave += new EventHandler(edText_Leave);
            calSYS_DATUM_03.Leave += new EventHandler(edText_Leave);
            calSYS_DATUM_04.Leave += new EventHandler(edText_Leave);
            calSYS_DATUM_05.Leave += new EventHandler(edText_Leave);

			 // One 13 by 13 copy of the system information icon is created here, and every editor
			 // below is handed this same Image instance.
			 Image ex = new Bitmap(SystemIcons.Information.ToBitmap(), 13, 13);

            // Only the text-style editors get an overflow indicator; calDatum, calFaelligkeit and
            // butUserSave are left out.
            cmbWKZ.ShowOverflowIndicator = true;
            cmbWKZ.OverflowIndicatorImage = ex;
            edUmsatz.ShowOverflowIndicator = true;
            edUmsatz.OverflowIndicatorImage = ex;
            edSH.ShowOverflowIndicator = true;
            edSH.OverflowIndicatorImage = ex;
            edBU.ShowOverflowIndicator = true;
            edBU.OverflowIndicatorImage = ex;
            edGKonto.ShowOverflowIndicator = true;
            edGKonto.OverflowIndicatorImage = ex;
            edBeleg1.ShowOverflowIndicator = true;
            edBeleg1.OverflowIndicatorImage = ex;
            edKonto.ShowOverflowIndicator = true;
            edKonto.OverflowIndicatorImage = ex;
            edText.ShowOverflowIndicator = true;
            edText.OverflowIndicatorImage = ex;
            edUStID.ShowOverflowIndicator = true;
            edUStID.OverflowIndicatorImage = ex;
            edKost1.ShowOverflowIndicator = true;
            edKost1.OverflowIndicatorImage = ex;
            edKost2.ShowOverflowIndicator = true;
            edKost2.OverflowIndicatorImage = ex;
            edKostMenge.ShowOverflowIndicator = true;
            edKostMenge.OverflowIndicatorImage = ex;
            edBeleg2.ShowOverflowIndicator = true;
            edBeleg2.OverflowIndicatorImage = ex;

            // The SYS_STRING editors get the indicator as well, but the SYS_DATUM calendars do
            // not.
            edSYS_STRING_01.ShowOverflowIndicator = true;
            edSYS_STRING_02.ShowOverflowIndicator = true;
            edSYS_STRING_03.ShowOverflowIndicator = true;
            edSYS_STRING_04.ShowOverflowIndicator = true;
            edSYS_STRING_05.ShowOverflowIndicator = true;
            edSYS_STRING_06.ShowOverflowIndicator = true;
            edSYS_STRING_09.ShowOverflowIndicator = true;
            edSYS_STRING_08.ShowOverflowIndicator = true;
            edSYS_STRING_07.ShowOverflowIndicator = true;
            edSYS_STRING_10.ShowOverflowIndicator = true;

            edSYS_STRING_01.OverflowIndicatorImage = ex;
            edSYS_STRING_02.OverflowIndicatorImage = ex;
            edSYS_STRING_03.OverflowIndicatorImage = ex;
            edSYS_STRING_04.OverflowIndicatorImage = ex;
            edSYS_STRING_05.OverflowIndicatorImage = ex;
            edSYS_STRING_06.OverflowIndicatorImage = ex;
            edSYS_STRING_09.OverflowIndicatorImage = ex;
            edSYS_STRING_08.OverflowIndicatorImage = ex;
            edSYS_STRING_07.OverflowIndicatorImage = ex;
            edSYS_STRING_10.OverflowIndicatorImage = ex;

            // The order of Add calls fixes the order of names in both the list and the default
            // array.
            _strlCtrNames = new List<string>();

            _strlCtrNames.Add(this.cmbWKZ.Name);
            _strlCtrNames.Add(this.edUmsatz.Name);
            _strlCtrNames.Add(this.edSH.Name);
            _strlCtrNames.Add(this.edBU.Name);
            _strlCtrNames.Add(this.edGKonto.Name);
            _strlCtrNames.Add(this.edBeleg1.Name);
            _strlCtrNames.Add(this.calDatum.Name);
            _strlCtrNames.Add(this.edKonto.Name);
            _strlCtrNames.Add(this.edText.Name);
            _strlCtrNames.Add(this.edUStID.Name);
            _strlCtrNames.Add(this.edKost1.Name);
            _strlCtrNames.Add(this.edKost2.Name);
            _strlCtrNames.Add(this.edKostMenge.Name);
            _strlCtrNames.Add(this.edBeleg2.Name);
            _strlCtrNames.Add(this.calFaelligkeit.Name);
            _strlCtrNames.Add(this.calLeistungsdatum.Name);
            _strlCtrNames.Add(this.butUserSave.Name);
            // Taken right after the 17 names are added, so the array holds exactly those defaults.
            _strArrDefaultCtrNames = _strlCtrNames.ToArray();

            // Dictionary.Add throws on a duplicate key, so every control Name added below has to
            // be unique.
            _dicFieldVisibility = new Dictionary<string, bool>();

            // The 17 fields from _strlCtrNames start out visible.
            _dicFieldVisibility.Add(this.cmbWKZ.Name, true);
            _dicFieldVisibility.Add(this.edUmsatz.Name, true);
            _dicFieldVisibility.Add(this.edSH.Name, true);
            _dicFieldVisibility.Add(this.edBU.Name, true);
            _dicFieldVisibility.Add(this.edGKonto.Name, true);
            _dicFieldVisibility.Add(this.edBeleg1.Name, true);
            _dicFieldVisibility.Add(this.calDatum.Name, true);
            _dicFieldVisibility.Add(this.edKonto.Name, true);
            _dicFieldVisibility.Add(this.edText.Name, true);
            _dicFieldVisibility.Add(this.edUStID.Name, true);
            _dicFieldVisibility.Add(this.edKost1.Name, true);
            _dicFieldVisibility.Add(this.edKost2.Name, true);
            _dicFieldVisibility.Add(this.edKostMenge.Name, true);
            _dicFieldVisibility.Add(this.edBeleg2.Name, true);
            _dicFieldVisibility.Add(this.calFaelligkeit.Name, true);
            _dicFieldVisibility.Add(this.calLeistungsdatum.Name, true);
            _dicFieldVisibility.Add(this.butUserSave.Name, true);

            // The VAT combo, the SYS fields, net amount, tax amount and the discount fields (SK)
            // start out hidden, 23 entries in all.
            _dicFieldVisibility.Add(this.cmbMWST.Name, false);
            _dicFieldVisibility.Add(this.edSYS_STRING_01.Name, false);
            _dicFieldVisibility.Add(this.edSYS_STRING_02.Name, false);
            _dicFieldVisibility.Add(this.edSYS_STRING_03.Name, false);
            _dicFieldVisibility.Add(this.edSYS_STRING_04.Name, false);
            _dicFieldVisibility.Add(this.edSYS_STRING_05.Name, false);
            _dicFieldVisibility.Add(this.edSYS_STRING_06.Name, false);
            _dicFieldVisibility.Add(this.edSYS_STRING_09.Name, false);
            _dicFieldVisibility.Add(this.edSYS_STRING_08.Name, false);
            _dicFieldVisibility.Add(this.edSYS_STRING_07.Name, false);
            _dicFieldVisibility.Add(this.edSYS_STRING_10.Name, false);
            _dicFieldVisibility.Add(this.calSYS_DATUM_01.Name, false);
            _dicFieldVisibility.Add(this.calSYS_DATUM_02.Name, false);
            _dicFieldVisibility.Add(this.calSYS_DATUM_03.Name, false);
            _dicFieldVisibility.Add(this.calSYS_DATUM_04.Name, false);
            _dicFieldVisibility.Add(this.calSYS_DATUM_05.Name, false);
            _dicFieldVisibility.Add(this.edNetto.Name, false);
            _dicFieldVisibility.Add(this.edMwStBetrag1.Name, false);
            _dicFieldVisibility.Add(this.calSK_Frist.Name, false);
            _dicFieldVisibility.Add(this.edSK_Percent.Name, false);
            _dicFieldVisibility.Add(this.edSK_Abzug.Name, false);
            _dicFieldVisibility.Add(this.edSK_T.Name, false);
            _dicFieldVisibility.Add(this.edN_T.Name, false);
        }

        /// <summary>
        /// Base start runs first so the context is ready for InitOnStart. After that, appended
        /// fields are added only when the system context flag ApendedFieldsInMask is set, and the
        /// project field only when the user option UD_ShowProjectField is on.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            InitOnStart();

            if (Context.SystemContext.Data.ApendedFieldsInMask)
            {
                InitAppendedFields();
            }

            if (Context.UserContext.Data.UD_ShowProjectField)
            {
                AddProjectNumberField();
            }

            // The service date stays visible when Fibu is Economic or when ShowLeistungsdatum is
            // true. For example, with another Fibu and ShowLeistungsdatum false, it is hidden.
            // Both the dictionary entry and the two controls are updated so that visibility
            // tracking matches the screen.
            if (Context.SystemContext.Data.Fibu != Dralalio.Context.FIBU.Economic && !Context.SystemContext.Data.ShowLeistungsdatum)
            {
                _dicFieldVisibility[calLeistungsdatum.Name] = false;
                calLeistungsdatum.Visible = false;
                uLabelLeistungsdatum.Visible = false;
            }
        }

        /// <summary>
        /// Sets up VAT, the tag mapping, context subscriptions, mandatory and activated field state
        /// and, in scan client mode, the enlarged layout. Each call adds the event subscriptions
        /// again, so a second call would run every handler twice per event.
        /// </summary>
        protected void InitOnStart()
        {
            // Runs before the design-mode check, so VAT setup also happens in the designer.
            InitMwst();

            // Building the tag mapping and choosing a currency happen only at runtime, not while
            // the designer hosts the control.
            if (!base.DesignMode)
            {
                BuildTagToCtrlCorrelation();
                // Selects the first entry of the currency combo as the starting value.
                this.cmbWKZ.SelectedIndex = 0;
            }

            // The mask reacts to mandant changes, changes to the mandatory and active field lists,
            // and properties applied by a view.
            base.Context.MandantContext.MandantChanged += new EventHandler<EventArgs>(MandantContext_MandantChanged);


            base.Context.MandantContext.PflichtFelderChanged +=
                new EventHandler<EventArgs>(MandantContext_PflichtFelderChanged);

            base.Context.MandantContext.ActivFelderChanged +=
                new EventHandler<EventArgs>(MandantContext_ActivFelderChanged);

            Context.UserContext.PropertyAppliedByView += new EventHandler<Dralalio.Context.CContextPropertyAppliedEventArgs>(UserContext_PropertyAppliedByView);

            // Mandatory fields are loaded before the activation state is read and applied.
            FillDicPflichtFelder();

            // The dictionary is read from the mandant context and applied straight away, so the
            // controls reflect the current mandant's activation settings when start finishes.
            _dicFieldsActivatedState = base.Context.MandantContext.Data.ActivFelder.GetPublicDicAllItems();
            SetFieldsActivatedState();

            // Scanclient_CloudModus
            if (Context.SystemContext.Data.ScanClientModusUD)
            {
                // Extra height in pixels for each resized editor: a 21 pixel tall text editor
                // becomes 24.
                int n = 3;
                // Only direct children of this control are visited; editors inside nested
                // containers keep their size.
                foreach (Control control in this.Controls)
                {
                    // Text editors, calc editors and combo editors lose AutoSize, so the new
                    // height sticks, grow by n and stay in edit mode.
                    if (control is UltraTextEditor)
                    {
                        var control2 = control as UltraTextEditor;
                        control2.AutoSize = false;
                        control2.Size = new System.Drawing.Size(control2.Size.Width, control2.Size.Height + n);
                        control2.AlwaysInEditMode = true;

                    }
                    if (control is Dralalio.UACommonUD.Felder.Controls.CCalcEditor)
                    {
                        var control2 = control as Dralalio.UACommonUD.Felder.Controls.CCalcEditor;
                        control2.AutoSize = false;
                        control2.Size = new System.Drawing.Size(control2.Size.Width, control2.Size.Height + n);
                        control2.AlwaysInEditMode = true;
                    }
                    // The calculator dropdown is switched to fixed size and edit mode but keeps
                    // its height.
                    if (control is Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculatorDropDown)
                    {
                        ((Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculatorDropDown)control).AutoSize = false;
                        ((Infragistics.Win.UltraWinEditors.TextEditorControlBase)control).AlwaysInEditMode = true;
                    }
                    // Calendar combos only lose AutoSize; their height is not changed.
                    if (control is Infragistics.Win.UltraWinSchedule.UltraCalendarCombo)
                    {
                        ((UltraCalendarCombo)control).AutoSize = false;
                    }
                    if (control is Infragistics.Win.UltraWinEditors.UltraComboEditor)
                    {
                        var comboEditor = control as UltraComboEditor;
                        comboEditor.AutoSize = false;
                        comboEditor.Size = new System.Drawing.Size(comboEditor.Size.Width, comboEditor.Size.Height + n);
                        comboEditor.AlwaysInEditMode = true;
                    }
                }
                // The larger font is set after the resize loop and applies to the whole mask.
                this.Font = new Font("Arial", 13.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            }
        }

        /// <summary>
        /// Starts empty at construction; InitOnStart calls BuildTagToCtrlCorrelation only at
        /// runtime.
        /// </summary>
        private Dictionary<string, string> _dicTagToCtrlCorrelation = new Dictionary<string, string>();

        /// <summary>
        /// Baseline for DirtyFlag; it stays string.Empty until ResetDirtyFlag has run.
        /// </summary>
        private string _strDirtyFlagChackString = string.Empty;
        /// <summary>
        /// Starts as false when the control is created.
        /// </summary>
        private bool _bAllowHandleChangeValueEvent = false;
        private List<Feldbeschreibung> _fdAppendedFields = null;
        private AppendedFeldInPanelBuilder _apendedFieldBuilder = null;

        /// <summary>
        /// Holds three field names, Umsatz, Datum and Belegfeld 1, in this order.
        /// </summary>
        List<string> _lKI_Fields = new List<string>() {
                "Umsatz",
                "Datum",
                "Belegfeld 1",
            };

        /// <summary>
        /// Starts as an empty string.
        /// </summary>
        string _strDirtyFlag_KI_CheckString = "";

        /// <summary>
        /// Designer component container; it stays null unless the designer code creates it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
