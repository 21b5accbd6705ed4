/*
 * A WinForms user control that edits one split-posting rule (RuleDataSplit): a counter account
 * with an optional sub-number, BU, two cost fields, amount type, tax rate, text and booking
 * direction. Initialize must run first. It stores the mandant context and the external fibu,
 * registers input validators, shows and labels fields by fibu type and by any custom mask, and
 * fills the tax list. UpdateView then copies a rule into the controls, and UpdateData writes the
 * controls back into a rule. Anchor, pattern and search-area handling is passed to the embedded
 * stdRuleItemViewer1, whose events this control raises again as its own.
 */
using System;
using System.ComponentModel;
using System.Data.Odbc;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolTip;
using Dralalio.Context;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.ExternalFibu;
using Dralalio.UACommonUD.Konten;

using common_cs; // für CHelpers
using Dralalio;
using UARegel;

namespace UARegel.RuleItemViews
{
    public partial class UmsatzSplitView : RuleItemView, IRuleItemView
    {
        /// <summary>
        /// Mandant data used by nearly every method. RegisterCtrls reads it, so it must be set
        /// before ExternFibu is assigned.
        /// </summary>
        private CMandantContext _MandContext;
        private IExternFibu _ExternFibu;
        /// <summary>
        /// Assigning a non-null value rebuilds the validator registrations at once. Assigning null
        /// keeps any validator built earlier.
        /// </summary>
        public IExternFibu ExternFibu
        {
            get { return _ExternFibu; }
            set
            {
                _ExternFibu = value;
                if (_ExternFibu != null)
                {
                    RegisterCtrls();
                }
            }
        }

        /// <summary>
        /// Holds the validation rules for the input controls. It stays null until a non-null
        /// ExternFibu is assigned, and Initialize checks for that before it changes limits.
        /// </summary>
        private Dralalio.UACommonUD.IdxFieldValidation.CFibuValidatorManager _Validator;
        /// <summary>
        /// Unregisters the controls from the previous manager first, so that each control ends up
        /// tied only to the new manager.
        /// </summary>
        private void RegisterCtrls()
        {
            if (_Validator != null)
            {
                _Validator.UnregisterControls();
            }

            _Validator = new Dralalio.UACommonUD.IdxFieldValidation.CFibuValidatorManager(_ExternFibu);
            
            // The current MaxLength is passed in here. Code that later changes a MaxLength must
            // also update the validator's Limit, as Initialize does.
            _Validator.RegisterStdControl(uteBU, uteBU.MaxLength, true, true, false, true, true, false, true);
            // The counter-account mask depends on whether sub-numbers are in use and on the
            // mandant's account lengths, so _MandContext must already be set.
            _Validator.RegisterUDInputMaskControl(uteGegenkonto, true, false, _MandContext.Data.SystemContext.Data.UKNR_InUse, _MandContext.Data.PKTOLEN, _MandContext.Data.SKTOLEN, _MandContext.Data.SystemContext.Data.GetBuTextLen());
            // Places the validation icon right of the counter-account field, past the search
            // button plus a 5-pixel gap, and one pixel above the field.
            _Validator.GetFieldValidator(uteGegenkonto).SetIconPosition(new Point(uteGegenkonto.Bounds.X + uteGegenkonto.Bounds.Width + btnSearchGegenkonto.Bounds.Width + 5, uteGegenkonto.Bounds.Y - 1));
            _Validator.RegisterStdControl(uteKost1, uteKost1.MaxLength, false, true, false, false, false, false, true);
            _Validator.RegisterStdControl(uteKost2, uteKost2.MaxLength, false, true, false, false, false, false, true);
            _Validator.RegisterStdControl(utbText, utbText.MaxLength, false, false, false, false, false, false, true);
        }

        /// <summary>
        /// Starts as NETTO. Only the BetragTyp setter moves the radio buttons, so setting this
        /// field directly leaves them unchanged.
        /// </summary>
        private BetragTyp _BetragTyp = BetragTyp.NETTO;
        /// <summary>
        /// Culture used by StSatz to parse and format the tax rate.
        /// </summary>
        private CultureInfo _ci;


        public UmsatzSplitView()
        {
            InitializeComponent();

            // Changed to the same like the other ruleViewClasses for the 
            // propper function of the anchortext shortcuts
            // do not delete 
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            // Register events for the StdRuleItemViewer 
            stdRuleItemViewer1.LocalSearchAreaStateChanged += new EventHandler<EventArgs>(stdRuleItemViewer1_LocalSearchAreaStateChanged);
            // Forwarding these events lets the host react to changes in the embedded viewer as if
            // this control had raised them.
            stdRuleItemViewer1.DesignToolActivationChanged += new EventHandler<EventArgs>(stdRuleItemViewer1_DesignToolActivationChanged);
            stdRuleItemViewer1.ViewDataChanged += new EventHandler<EventArgs>(StdRuleItemViewer1_ViewDataChanged);
            this.Load += new System.EventHandler(this.UmsatzSplitView_Load);
        }

        /// <summary>
        /// Replaces the three button icons only when the DPI factor is not 1, so standard-DPI
        /// screens keep the designer icons.
        /// </summary>
        private void UmsatzSplitView_Load(object sender, EventArgs e)
        {
            float factor = CDPI_AwareHelper.GetDPIFactor(this);
            if (factor != 1)
            {
                CDPI_AwareHelper.SetIcon(factor, btnSearchGegenkonto, CDPI_AwareHelper.IconKey.Edit);
                CDPI_AwareHelper.SetIcon(factor, butKost1, CDPI_AwareHelper.IconKey.Edit);
                CDPI_AwareHelper.SetIcon(factor, butKost2, CDPI_AwareHelper.IconKey.Edit);
            }
        }

        /// <summary>
        /// Raises this control's ViewDataChanged with the inner viewer as sender. Nothing happens
        /// if nobody has subscribed.
        /// </summary>
        private void StdRuleItemViewer1_ViewDataChanged(object sender, EventArgs e)
        {
            if (ViewDataChanged != null)
                ViewDataChanged(sender, e);
        }

        /// <summary>
        /// Builds the field layout once per context. Each call also appends the tax rates to
        /// cmbMWST again.
        /// </summary>
        public void Initialize(CMandantContext mandContext, IExternFibu fibu)
        {
            // The context is assigned before ExternFibu because that property's setter calls
            // RegisterCtrls, which reads _MandContext.
            this._MandContext = mandContext ;
            this.ExternFibu = fibu;

            UAManagement.Archiv.FieldElement BU = null, MWST = null, GEGENKONTO = null, KOST1 = null, KOST2 = null, TEXT = null;
            // Custom-mask field settings are looked up only when a static custom mask is
            // configured. Otherwise all six stay null and each fibu case uses its built-in
            // defaults.
            if (!string.IsNullOrEmpty(_MandContext.Data.SystemContext.Data.StaticCustomMask))
            {
                UAManagement.Archiv.FieldInputMaskConfig customMaskConfig = _MandContext.Data.SystemContext.Data.GetStaticCustomMaskConfig();
                if (customMaskConfig != null)
                {
                    // Names are compared in upper case, so "bu" and "Bu" both match.
                    // SingleOrDefault throws if the mask holds two fields with the same upper-case
                    // name.
                    BU = customMaskConfig.Fields.SingleOrDefault(f => f.Name.ToUpper() == "BU");
                    MWST = customMaskConfig.Fields.SingleOrDefault(f => f.Name.ToUpper() == "MWST");
                    GEGENKONTO = customMaskConfig.Fields.SingleOrDefault(f => f.Name.ToUpper() == "GEGENKONTO");
                    KOST1 = customMaskConfig.Fields.SingleOrDefault(f => f.Name.ToUpper() == "KOST 1");
                    KOST2 = customMaskConfig.Fields.SingleOrDefault(f => f.Name.ToUpper() == "KOST 2");
                    TEXT = customMaskConfig.Fields.SingleOrDefault(f => f.Name.ToUpper() == "TEXT");
                }

            }
            switch (_MandContext.Data.SystemContext.Data.Fibu)
            {
                // For this fibu, a field with no mask entry is made visible with a fixed label. A
                // mask entry sets both visibility and label text.
                case FIBU.LINEAR:
                    if (BU == null)
                    {
                        ulBU.Text = "BU";
                        uteBU.Visible = true;
                    }
                    else
                    {
                        uteBU.Visible = BU.Visible;
                        ulBU.Visible = BU.Visible;
                        ulBU.Text = BU.Label;
                    }
                    if (MWST == null)
                    {
                        cmbMWST.Visible = true;
                        ulSteuer.Visible = true;
                        ulSteuer.Text = "MWST";
                    }
                    else
                    {
                        cmbMWST.Visible = MWST.Visible;
                        ulSteuer.Visible = MWST.Visible;
                        ulSteuer.Text = MWST.Label;
                    }
                    if (GEGENKONTO == null)
                    {
                        uteGegenkonto.Visible = true;
                        ulGegenkonto.Text = "G.Konto:";
                    }
                    else
                    {
                        ulGegenkonto.Visible = GEGENKONTO.Visible;
                        uteGegenkonto.Visible = GEGENKONTO.Visible;
                        ulGegenkonto.Text = GEGENKONTO.Label;
                    }
                    ;
                    if (KOST1 == null)
                    {
                        uteKost1.Visible = true;
                        ulKost1.Text = "Kost 1";
                    }
                    else
                    {
                        uteKost1.Visible = KOST1.Visible;
                        ulKost1.Visible = KOST1.Visible;
                        ulKost1.Text = KOST1.Label;
                    }
                    if (KOST2 == null)
                    {
                        uteKost2.Visible = true;
                        ulKost2.Text = "Kost 2";
                    }
                    else
                    {
                        uteKost2.Visible = KOST2.Visible;
                        ulKost2.Visible = KOST2.Visible;
                        ulKost2.Text = KOST2.Label;
                    }


                    // Linear, DATEV UO Version 5 und höher : max. Kostenlänge von 36 verwenden (nur für DatevAutologin - sonst kann die Schnittstelle nicht eindeutig referenzieren!)
                    if (_MandContext.Data.SystemContext.Data.DATEV_UO_Version > 4)
                    {
                        // The longer limits apply only when the external fibu is one of the two
                        // connection types tested here. For a custom connection, its inner fibu
                        // object decides.
                        if (_ExternFibu is CDatevProConnect || (_ExternFibu is CCustomConnect && (_ExternFibu as CCustomConnect).ICustomFib is Dralalio.UACommonUD.CustomFibus.DatevConnect.CDatevConnectFibu))
                        {
                            uteBU.MaxLength = 4;
                            uteKost1.MaxLength = 36;
                            uteKost2.MaxLength = 36;              
                            
                            // The MaxLength values were changed after RegisterCtrls passed the old
                            // lengths to the validator, so each registered validator gets the new
                            // limit here. Controls without a validator are skipped.
                            if (_Validator != null)
                            {
                                Dralalio.UACommonUD.IdxFieldValidation.CFieldValidatorStdCtrls FieldValidatorStdCtrl = _Validator.GetFieldValidator(uteBU);
                                if (FieldValidatorStdCtrl != null)
                                    FieldValidatorStdCtrl.Limit = uteBU.MaxLength;
                                FieldValidatorStdCtrl = null;

                                FieldValidatorStdCtrl = _Validator.GetFieldValidator(uteKost1);
                                if (FieldValidatorStdCtrl != null)
                                    FieldValidatorStdCtrl.Limit = uteKost1.MaxLength;
                                FieldValidatorStdCtrl = null;

                                FieldValidatorStdCtrl = _Validator.GetFieldValidator(uteKost2);
                                if (FieldValidatorStdCtrl != null)
                                    FieldValidatorStdCtrl.Limit = uteKost2.MaxLength;
                            }
                        }
                    }

                    break;
                // This case reads no custom-mask entries. Only the cost lengths, the separate UKNR
                // field and the BU label change.
                case FIBU.SAGE:
                    uteKost1.MaxLength = 16;
                    uteKost2.MaxLength = 16;

                    if (_Validator != null)
                    {
                        Dralalio.UACommonUD.IdxFieldValidation.CFieldValidatorStdCtrls FieldValidatorStdCtrl = _Validator.GetFieldValidator(uteKost1);
                        if (FieldValidatorStdCtrl != null)
                            FieldValidatorStdCtrl.Limit = uteKost1.MaxLength;
                        FieldValidatorStdCtrl = null;

                        FieldValidatorStdCtrl = _Validator.GetFieldValidator(uteKost2);
                        if (FieldValidatorStdCtrl != null)
                            FieldValidatorStdCtrl.Limit = uteKost2.MaxLength;

                        // Shows the separate UKNR field, which the FIBU.SAGE paths in UpdateData
                        // and SetKonten read and write instead of a suffix in the counter-account
                        // text.
                        utUKNR.Visible = true;
                        labelUKNR.Visible = true;
                    }

                    ulBU.Text = "SL:";
                    break;
                // The tax combo is hidden unless the mask shows it. Counter account and cost
                // fields keep their designer state unless the mask has an entry for them.
                case FIBU.C2000:
                    if (BU == null)
                    {
                        ulBU.Text = "SL";
                        uteBU.Visible = true;
                    }
                    else
                    {
                        uteBU.Visible = BU.Visible;
                        ulBU.Visible = BU.Visible;
                        ulBU.Text = BU.Label;
                    }
                    if (MWST == null)
                    {
                        cmbMWST.Visible = false;
                        ulSteuer.Visible = false;
                    }
                    else
                    {
                        cmbMWST.Visible = MWST.Visible;
                        ulSteuer.Visible = MWST.Visible;
                        ulSteuer.Text = MWST.Label;
                    }
                    if (GEGENKONTO != null)
                    {
                        ulGegenkonto.Visible = GEGENKONTO.Visible;
                        uteGegenkonto.Visible = GEGENKONTO.Visible;
                        ulGegenkonto.Text = GEGENKONTO.Label;
                    }
                    ;
                    if (KOST1 != null)
                    {
                        uteKost1.Visible = KOST1.Visible;
                        ulKost1.Visible = KOST1.Visible;
                        ulKost1.Text = KOST1.Label;
                    }
                    if (KOST2 != null)
                    {
                        uteKost2.Visible = KOST2.Visible;
                        ulKost2.Visible = KOST2.Visible;
                        ulKost2.Text = KOST2.Label;
                    }
                    break;
            }
            // Runs for every fibu type, including values with no case above, so the text field
            // always follows the mask or the default.
            if (TEXT == null)
            {
                utbText.Visible = true;
                ulText.Text = "Text";
            }
            else
            {
                utbText.Visible = TEXT.Visible;
                ulText.Visible = TEXT.Visible;
                ulText.Text = TEXT.Label;
            }
            // The currency key is disabled in the embedded viewer for this kind of rule.
            stdRuleItemViewer1.WKZIsEnabled = false;

            // The StSatz setter later finds its value by exact text among these entries.
            foreach (string strMwst in _MandContext.Data.SystemContext.Data.MWST_LIST)
                cmbMWST.Items.Add(strMwst);

        }

        /// <summary>
        /// The cast throws if the rule is not a RuleDataSplit. UpdateView, by contrast, checks the
        /// type before it reads.
        /// </summary>
        public void UpdateData(RuleData newRule)
        {
            RuleDataSplit rule = (RuleDataSplit)newRule;

            long nGKonto;
            int nUKNR;
            // Splits the counter-account text into account and sub-number. Without sub-numbers,
            // "4711" gives 4711 and -1, and unparseable text gives 0 and -1.
            GetKonten(out nGKonto, out nUKNR);
            rule.GKonto = nGKonto;
            // For FIBU.SAGE the sub-number comes from the separate UKNR field; every other fibu
            // takes it from the counter-account text.
            if (_MandContext.Data.SystemContext.Data.Fibu == FIBU.SAGE)
            {
                rule.UKNR = UKNR;
            }
            else
            {
                rule.UKNR = nUKNR;
            }

            rule.BU = BU;
            rule.Kost1 = KOST1;
            rule.Kost2 = KOST2;
            rule.BetragTyp = BetragTyp;
            rule.MW = StSatz;
            rule.Text = TEXT;

            rule.BuchungsArt = BuchungsArt;
        }

        /// <summary>
        /// The embedded viewer is updated first, so anchor and search settings are shown even when
        /// the selected rule is not a split rule.
        /// </summary>
        public void UpdateView(int selOptionIndex, int iFieldType, Mask mask, Infragistics.Win.UltraWinToolTip.UltraToolTipManager toolManager)
        {
            // Internal handhabung des Anchor-Search-Area-Field
            // Setzen der Rechten,Linken Grenze der Such und die Anzeige im Vorlagencontrol
            stdRuleItemViewer1.UpdateView(selOptionIndex, iFieldType, mask, toolManager);
            RuleData rule = mask.GetRules(iFieldType)[selOptionIndex];
            if (!(rule is RuleDataSplit))
            {
                return;
            }

            RuleDataSplit pRule = (RuleDataSplit)rule;
            // SetKonten already writes a description from the external fibu. The next line
            // replaces it with the one looked up in the mandant data.
            this.SetKonten(pRule.GKonto, pRule.UKNR);
            ulGKontoBez.Text = CKonten.GetSachkontoDescription(_MandContext.Data, pRule.GKonto, pRule.UKNR);
            BU = pRule.BU;

            KOST1 = pRule.Kost1;
            KOST2 = pRule.Kost2;
            BetragTyp = pRule.BetragTyp;
            StSatz = pRule.MW;
            TEXT = pRule.Text;

            BuchungsArt = pRule.BuchungsArt;

            // The tooltips are set only when the manager returns a tooltip for ucSH.
            if (toolManager.GetUltraToolTip(ucSH) != null)
            {
                toolManager.SetUltraToolTip(ucSH, new UltraToolTipInfo("Auswahl der möglichen Vorgabewerte (Soll/Haben)", ToolTipImage.Info, null, DefaultableBoolean.Default));
                toolManager.SetUltraToolTip(rbStaticSH, new UltraToolTipInfo("Buchungsart fest vorgeben (Soll/Haben)", ToolTipImage.Info, null, DefaultableBoolean.Default));
                toolManager.SetUltraToolTip(rbAutoSH, new UltraToolTipInfo("Gutschriften in Abhängigkeit vom Vorzeichen der einzelnen Beträge und Kopfdaten der Rechnung ermitteln", ToolTipImage.Info, null, DefaultableBoolean.Default));
            }
        }

        public void OnAnchorSearchAreaCreated()
        {
            // Internal handhabung des Anchor-Search-Area-Field
            // Setzen der Rechten,Linken Grenze der Such und die Anzeige im Vorlagencontrol
            stdRuleItemViewer1.OnAnchorSearchAreaCreated();
        }
        public void OnAnchorTextCreated(string sText)
        {
            // Internal handhabung des Anchor-Search-Area-Field
            // Setzen der Rechten,Linken Grenze der Such und die Anzeige im Vorlagencontrol
            stdRuleItemViewer1.OnAnchorTextCreated(sText);
        }
        public void OnPatternTextCreated(string sText)
        {
            stdRuleItemViewer1.OnPatternTextCreated(sText);
        }

        public void SetToolTipText(UltraToolTipManager ultraToolTipManager)
        {
            stdRuleItemViewer1.SetToolTipText(ultraToolTipManager);
        }

        public void UncheckedDesignToolBtns()
        {
            stdRuleItemViewer1.UncheckedDesignToolBtns();
        }

        /// <summary>
        /// The inner viewer is enabled before this control.
        /// </summary>
        public void EnableAll()
        {
            stdRuleItemViewer1.EnableAll();
            this.Enabled = true;
        }

        public void DisableAll()
        {
            stdRuleItemViewer1.DisableAll();
            this.Enabled = false;
        }

        #region Properties

        /// <summary>
        /// Ankertext im internen Control der Basisklasse
        /// </summary>
        public string AnkerText
        {
            get
            {
                return stdRuleItemViewer1.AnkerText;
            }
            set
            {
                stdRuleItemViewer1.AnkerText = value;
            }
        }
        /// <summary>
        /// Musterext im internen Control der Basisklasse
        /// </summary>
        public string MusterText
        {
            get
            {
                return stdRuleItemViewer1.MusterText;
            }
            set
            {
                stdRuleItemViewer1.MusterText = value;
            }
        }
        /// <summary>
        /// Waehrungsschlüssel im internen Control der Basisklasse
        /// </summary>
        public string WKZ
        {
            get
            {
                return stdRuleItemViewer1.WKZ;
            }
            set
            {
                stdRuleItemViewer1.WKZ = value;
            }
        }
        /// <summary>
        /// LokalAnchorSearchArea im internen Control der Basisklasse
        /// </summary>
        public bool LokalAnchorSearchArea
        {
            get
            {
                return stdRuleItemViewer1.LokalAnchorSearchArea;
            }
            set
            {
                stdRuleItemViewer1.LokalAnchorSearchArea = value;
            }
        }
        /// <summary>
        /// Beschreibt welches Control der Regel  die Fokusliste in den Designtools hält
        /// </summary>
        public RulePart ActiveRule
        {
            get
            {
                return stdRuleItemViewer1.ActiveRule;
            }
            set
            {
                stdRuleItemViewer1.ActiveRule = value;
            }
        }


        #region Events

        public event EventHandler<EventArgs> LocalSearchAreaStateChanged;
        public event EventHandler<EventArgs> DesignToolActivationChanged;

        public event EventHandler<EventArgs> ViewDataChanged;

        private void stdRuleItemViewer1_DesignToolActivationChanged(object sender, EventArgs e)
        {
            if (DesignToolActivationChanged != null)
            {
                DesignToolActivationChanged(sender, e);
            }
        }

        private void stdRuleItemViewer1_LocalSearchAreaStateChanged(object sender, EventArgs e)
        {
            if (LocalSearchAreaStateChanged != null)
            {
                LocalSearchAreaStateChanged(sender, e);
            }
        }

        #endregion Events

        #endregion

        private void groupBox2_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// BU im internen Text-Control
        /// </summary>
        public int BU
        {
            get
            {

                int BU;
                if (!int.TryParse(uteBU.Text, out BU))
                    BU = 0;
                return BU;
            }
            set
            {
                uteBU.Text = value.ToString();
            }
        }
        /// <summary>
        /// UKNR im internen Text-Control
        /// </summary>
        public int UKNR
        {
            get
            {
                int UKNR;
                if (!int.TryParse(utUKNR.Text, out UKNR))
                    UKNR = 0;
                return UKNR;
            }
            set
            {
                utUKNR.Text = value.ToString();
            }
        }
        /// <summary>
        /// TEXT im internen Text-Control
        /// </summary>
        public string TEXT
        {
            get
            {
                return utbText.Text;
            }
            set
            {
                utbText.Text = value;
            }
        }
        /// <summary>
        /// Uses the same parsing as uteGegenkonto_Leave. With sub-numbers in use, the text is split
        /// by CHelpers.SplitGKonto. Otherwise UKNR is always -1.
        /// </summary>
        public void GetKonten(out long KONTO, out int UKNR)
        {
            // Es unterstuetzt uns ein Grundgerüst (common_cs.CHelpers.SplitGKonto) für die Ermittlung!!! ganz im Sinne der Allgemeingültigkeit!
            if (_MandContext.Data.SystemContext.Data.UKNR_InUse)
            {
                common_cs.CHelpers.SplitGKonto(uteGegenkonto.Text, out KONTO, out UKNR);
            }
            else
            {
                if (!long.TryParse(uteGegenkonto.Text, out KONTO))
                {
                    KONTO = 0;
                }
                UKNR = -1;
            }
        }

        /// <summary>
        /// Example: a non-SAGE fibu with sub-numbers in use, KONTO 1200 and UKNR 3 shows "1200.3".
        /// With UKNR 0 it shows "1200", and with KONTO 0 and UKNR 0 the field is empty. For
        /// FIBU.SAGE, values below 1 blank the account field and values of 0 or less blank the UKNR
        /// field.
        /// </summary>
        public void SetKonten(long KONTO, int UKNR)
        {
           
            if (_MandContext.Data.SystemContext.Data.Fibu == FIBU.SAGE)
            {
                if (KONTO >= 1)
                {
                    uteGegenkonto.Text = KONTO.ToString();
                }
                else
                {
                    uteGegenkonto.Text = string.Empty;
                }

                if (UKNR > 0)
                {
                    utUKNR.Text = UKNR.ToString();
                } 
                else 
                {
                    utUKNR.Text = string.Empty;
                }
                
            }
            else
            {
                if(_MandContext.Data.SystemContext.Data.UKNR_InUse && UKNR > 0)
                {
                    uteGegenkonto.Text = KONTO.ToString() + "." + UKNR.ToString();
                }
                else if (KONTO > 0)
                {
                    uteGegenkonto.Text = KONTO.ToString();
                }
                else
                {
                    uteGegenkonto.Text = string.Empty;
                }
            }

            // Reads _ExternFibu.Konten, so Initialize must have assigned the external fibu before
            // this is called.
            SetUltraLableTextEndToolTip(ulGKontoBez, _ExternFibu.Konten.GetSachkontoDescription(uteGegenkonto.Text));
        }
        /// <summary>
        /// Setting a value also refreshes the description label, which opens a database connection
        /// through GetKostenstellenDescription.
        /// </summary>
        public string KOST1
        {
            get
            {
                return uteKost1.Text;
            }
            set
            {
                uteKost1.Text = value;
                SetUltraLableTextEndToolTip(ulKost1Bez, GetKostenstellenDescription(uteKost1.Text, 1));
            }
        }

        /// <summary>
        /// Like KOST1, but the description is looked up as cost type 2.
        /// </summary>
        public string KOST2
        {
            get
            {
                return uteKost2.Text;
            }
            set
            {
                uteKost2.Text = value;
                SetUltraLableTextEndToolTip(ulKost2Bez, GetKostenstellenDescription(uteKost2.Text, 2));
            }
        }
        public BetragTyp BetragTyp
        {
            get
            {
                return _BetragTyp;
            }
            set
            {
                _BetragTyp = value;
                // Checking rbBrutto or rbNetto fires its CheckedChanged handler, which sets this
                // property again with the same value. The button is already checked by then, so no
                // further event follows. NONE leaves both buttons as they are. Any other
                // value clears both.
                switch (value)
                {
                    case BetragTyp.BRUTTO:
                        rbBrutto.Checked = true;
                        break;
                    case BetragTyp.NETTO:
                        rbNetto.Checked = true;
                        break;
                    case BetragTyp.NONE:
                        break;
                    default: // z.B. BetragTyp.STEUER
                        rbBrutto.Checked = false;
                        rbNetto.Checked = false;
                        break;
                }
            }

        }

        /// <summary>
        /// An empty combo reads as 0, and text that does not parse with _ci also reads as 0.
        /// </summary>
        public float StSatz
        {
            get
            {
                // Steuersatz kann leer sein
                if (string.IsNullOrEmpty(cmbMWST.Text))
                {
                    return 0;
                }
                else
                {
                    float stSatz;
                    // Non-numeric text reads as 0, like BU and UKNR.
                    if (!float.TryParse(cmbMWST.Text, NumberStyles.Float | NumberStyles.AllowThousands, _ci, out stSatz))
                        stSatz = 0;
                    return stSatz;
                }
            }
            set
            {
                // Steuer mit einer Nachkommastelle
                string mwstValue = value.ToString("0.0", _ci);

                int indexStMW = cmbMWST.FindStringExact(mwstValue);
                // An exact list match selects that entry. Any other value is written as free text,
                // so rates missing from MWST_LIST are still shown.
                if (indexStMW >= 0)
                {
                    cmbMWST.SelectedIndex = indexStMW;
                }
                else
                {
                    cmbMWST.Text = mwstValue;
                }
            }
        }

        /// <summary>
        /// Soll-Haben-Kennzeichen
        /// </summary>
        public BuchungsArt BuchungsArt
        {
            get
            {
                return _BuchungsArt;
            }
            set
            {
                _BuchungsArt = value;
                switch (value)
                {
                    case BuchungsArt.AUTO: // Automatik
                        ucSH.Enabled = false;
                        rbAutoSH.Checked = true;
                        break;
                    case BuchungsArt.HABEN: // Haben
                        // The combo index is set after the radio button. onSHSelectionChanged
                        // derives the value from ucSH.SelectedIndex, so a handler that runs after
                        // this assignment sees the final index.
                        rbStaticSH.Checked = true;
                        ucSH.Enabled = true;
                        ucSH.SelectedIndex = 1;
                        break;
                    case BuchungsArt.SOLL: // Soll
                        ucSH.Enabled = true;
                        rbStaticSH.Checked = true;
                        ucSH.SelectedIndex = 0;
                        break;
                }
            }
        }

        private BuchungsArt _BuchungsArt;

        /// <summary>
        /// CheckedChanged also fires when the button is unchecked, so only the checked state sets
        /// the type and enables the tax combo.
        /// </summary>
        private void rbBrutto_CheckedChanged(object sender, EventArgs e)
        {
            if (rbBrutto.Checked)
            {
                BetragTyp = BetragTyp.BRUTTO;
                cmbMWST.Enabled = true;
            }
        }

        private void rbNetto_CheckedChanged(object sender, EventArgs e)
        {
            if (rbNetto.Checked)
            {
                BetragTyp = BetragTyp.NETTO;
                cmbMWST.Enabled = true;
            }
        }

        private void rbSteuer_CheckedChanged(object sender, EventArgs e)
        {
        }

        public void SetStdItemViewActive()
        {
            tabControl1.SelectedTab = tabPage1;
        }

        /// <summary>
        /// Accepts the dialog only on OK with an account number above 0. A sub-number above 0 is
        /// appended after a dot, for example 1200 and 3 give "1200.3".
        /// </summary>
        private void btnSearchGegenkonto_Click(object sender, EventArgs e)
        {
            
            if (_ExternFibu != null)
            {
                DlgSachkonten dlg = new DlgSachkonten(-1, _ExternFibu, _MandContext, _MandContext.Data.SystemContext);

                if (dlg.ShowDialog() == DialogResult.OK && dlg.Nr > 0)
                {
                    uteGegenkonto.Text = dlg.Nr.ToString();
                    if(dlg.UKNr > 0)
                        uteGegenkonto.Text += "." + dlg.UKNr.ToString();

                    ulGKontoBez.Text = dlg.StrBeschreibung;
                }
            }
            else
            {
                // Without an external fibu the account dialog cannot be built, so the user is told
                // instead.
                MessageBox.Show(this, "Das Gegenkonto kann nicht bestimmt werden.", Application.ProductName, MessageBoxButtons.OK);
            }
        }

        private void cmbMWST_BeforeDropDown(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// Bezeichnung Gegenkonto aktualisieren nach gegangenem Focus im Gegenkonto
        /// PFAD Linear: BF/816_MandantDefinitionen815_Klassen/2805_Sachkonten
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uteGegenkonto_Leave(object sender, EventArgs e)
        {
            // Parses the field the same way as GetKonten, then looks up the description in the
            // mandant data instead of the external fibu.
            long sachKonto;
            int uknr;
            if (_MandContext.Data.SystemContext.Data.UKNR_InUse)
            {
                common_cs.CHelpers.SplitGKonto(uteGegenkonto.Text, out sachKonto, out uknr);
            }
            else
            {
                if (!long.TryParse(uteGegenkonto.Text, out sachKonto))
                {
                    sachKonto = 0;
                }
                uknr = -1;
            }
            ulGKontoBez.Text = CKonten.GetSachkontoDescription(_MandContext.Data, sachKonto, uknr);
        }


        /// <summary>
        /// PFAD Linear: BF/815_Z500Stammdaten705_Kostenstellendefinitionen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butKost1_Click(object sender, EventArgs e)
        {
            // The dialog is opened for the first cost type. On OK the chosen ID and its
            // description are copied into the field and its label.
            DlgKostenStellen _DlgKostSt = new DlgKostenStellen(_ExternFibu, _MandContext, _MandContext.Data.SystemContext, DlgKostenStellen.KostenstellenArt.KOST1);

            if (_DlgKostSt.ShowDialog(this) == DialogResult.OK)
            {
                uteKost1.Text = _DlgKostSt.KostenStelle;
                SetUltraLableTextEndToolTip(ulKost1Bez, _DlgKostSt.StrBeschreibung);
            }
        }

        /// <summary>
        /// PFAD Linear:  BF/815_Z500Stammdaten710_Kostentraegerdefinitionen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void butKost2_Click(object sender, EventArgs e)
        {
            DlgKostenStellen _DlgKostSt = new DlgKostenStellen(_ExternFibu, _MandContext, _MandContext.Data.SystemContext, DlgKostenStellen.KostenstellenArt.KOST2);

            if (_DlgKostSt.ShowDialog(this) == DialogResult.OK)
            {
                uteKost2.Text = _DlgKostSt.KostenStelle;
                SetUltraLableTextEndToolTip(ulKost2Bez, _DlgKostSt.StrBeschreibung);
            }
        }

        /// <summary>
        /// Sets only the label's text.
        /// </summary>
        private void SetUltraLableTextEndToolTip(Infragistics.Win.Misc.UltraLabel ul,  string sText)
        {
            ul.Text = sText;
        }

        /// <summary>
        /// Bezeichnung Kostenstelle 1 Aktualisieren
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uteKost1_Leave(object sender, EventArgs e)
        {
            SetUltraLableTextEndToolTip(ulKost1Bez, GetKostenstellenDescription(uteKost1.Text, 1));
        }


        /// <summary>
        /// Ermittlung einer Bezeichnung Kostenstelle / Kostenträger im Mandanten/Betrieb
        /// PFAD Linear: BF/815_Z500Stammdaten705_Kostenstellendefinitionen
        /// </summary>
        /// <param name="sKostenStelleID"></param>
        /// <param name="nArt"></param>
        /// <returns></returns>
        private String GetKostenstellenDescription(string sKostenStelleID, int nArt)
        {
            if (string.IsNullOrEmpty(sKostenStelleID))
            {
                return "";
            }

            String sBeschreibung = "";

            using (OdbcConnection DBConn = new OdbcConnection(_MandContext.Data.SystemContext.Data.DBContext.ConnStrUD))
            {
                DBConn.Open();

                // nArt selects the cost type: callers pass 1 for KOST1 and 2 for KOST2.
                UAManagement.StringResult result = UAManagement.Fibu.CKostenStelle.GetDescription(_MandContext.Data.MandantNr, _MandContext.Data.Kanzlei, (int)_MandContext.Data.SystemContext.Data.Fibu, _MandContext.Data.GlbBetriebNr, sKostenStelleID, nArt, DBConn);
                if (result == null || result.Error != null)
                {
                    sBeschreibung = "";
                }
                else
                {
                    sBeschreibung = result.Result;
                }
            }
            return sBeschreibung;
        }

        /// <summary>
        /// Bezeichnung Kostenstelle 2 Aktualisieren
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uteKost2_Leave(object sender, EventArgs e)
        {
            SetUltraLableTextEndToolTip(ulKost2Bez, GetKostenstellenDescription(uteKost2.Text, 2));
        }

        /// <summary>
        /// Looks up the description through the external fibu using the raw field text, unlike
        /// uteGegenkonto_Leave, which parses the text first.
        /// </summary>
        private void uteGegenkonto_Leave_1(object sender, EventArgs e)
        {
            SetUltraLableTextEndToolTip(ulGKontoBez, this._ExternFibu.Konten.GetSachkontoDescription(this.uteGegenkonto.Text));
        }

        private void GroupBox1_Enter(object sender, EventArgs e)
        {

        }

        #region Events

        // Add ValueObserver for every RadioButton to enable the enabled / disable of the ultracombobox when Static BuchungsArt was choosen.
        private void RbStaticSH_CheckedChanged(object sender, EventArgs e)
        {
           onSHSelectionChanged();
        }

        private void RbAutoSH_CheckedChanged(object sender, EventArgs e)
        {
            onSHSelectionChanged();
        }

        /// <summary>
        /// Combines the two Event handlers of the radio buttons by detecting which is checked.
        /// In addition to that the combo box for choosing establish the static direction of indexing is only activated if
        /// the rbutton for static indexing direction (+/-) was selected.
        /// </summary>
        private void onSHSelectionChanged()
        {
            if (rbStaticSH.Checked)
                BuchungsArt = this.ucSH.SelectedIndex == 0 ? BuchungsArt.SOLL : BuchungsArt.HABEN;
            else
                BuchungsArt = BuchungsArt.AUTO;
        }

        /// <summary>
        /// Changing the combo recomputes the direction, so a new selection under a fixed direction
        /// switches between SOLL and HABEN.
        /// </summary>
        private void UcSH_SelectionChanged(object sender, EventArgs e)
        {
            onSHSelectionChanged();
        }
        #endregion Events

        private void utUKNR_ValueChanged(object sender, EventArgs e)
        {

        }
    }
}
