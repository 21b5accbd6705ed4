/*
 * A WinForms user control for editing one rule of a Mask: anchor text, pattern text, a local or
 * whole-document anchor search, and a currency code for amount rules. UpdateView copies a rule
 * into the controls and switches the layout between match rules and anchor rules. Three bitmap
 * radio buttons choose which rule part is being drawn. Checking one stores that part in
 * _ActiveRule and raises DesignToolActivationChanged. Drawn results come back through the
 * OnAnchorTextCreated, OnAnchorSearchAreaCreated and OnPatternTextCreated callbacks. Leaving the
 * anchor text box raises ViewDataChanged and moves the tool on to the pattern search area.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Dralalio.UACommonUD;

using Dralalio.UAAnnotations;

using Infragistics.Win.UltraWinToolTip;

#endregion Using Directives

namespace UARegel
{
    public class StdRuleItemViewer : RuleItemView, IRuleItemView
    {
        #region Member

        /// <summary>
        /// Holds the rule part currently being drawn. The ActiveRule setter writes it, and so does
        /// each bitmap button's CheckedChanged handler when that button becomes checked.
        /// </summary>
        private RulePart _ActiveRule;

        /// <summary>
        /// Re-entrancy guard for _rbtnGlobalSearch_CheckedChanged. It stays true while that handler
        /// changes the radio buttons and raises its event, so any nested call returns at once.
        /// </summary>
        private bool _SuspentEventsGlobalSearch;

        #endregion Member

        /// <summary> 
        /// Arbeitsbereich für Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _LabelWKZ;
        private System.Windows.Forms.ComboBox _cbWKZ;
        private System.Windows.Forms.Label labelSuchumster;
        private System.Windows.Forms.TextBox _MusterText;
        private System.Windows.Forms.GroupBox grpBoxAnker;
        private System.Windows.Forms.RadioButton _rbtnLokalSearch;
        private System.Windows.Forms.RadioButton _rbtnGlobalSearch;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _AnkerText;
        /// <summary>
        /// These three buttons share ultraGroupBox1 as their container. The constructor and
        /// SetToolRuleMode reassign their ButtonType after the designer has set it.
        /// </summary>
        protected RadioBitmapButton _rbtnAnchorSearchArea;
        protected RadioBitmapButton _rbtnAnchorArea;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        protected RadioBitmapButton _rbtnSearchPattern;

        #region Constructor & Dispose

        /// <summary>
        /// Construktor initial
        /// </summary>
        public StdRuleItemViewer()
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();

            // Set after InitializeComponent, so it replaces any font the control would otherwise
            // inherit from its parent.
            Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            // The designer gives all three buttons the AnchorSearchArea type. These lines give
            // each button its own type.
            _rbtnAnchorSearchArea.ButtonType = RadioBitmapButton.ButtonTypes.AnchorSearchArea;
            _rbtnSearchPattern.ButtonType    = RadioBitmapButton.ButtonTypes.SearchPattern;
            _rbtnAnchorArea.ButtonType       = RadioBitmapButton.ButtonTypes.AnchorArea;

            // The local-search option starts disabled, and EnableAll does not enable it again.
            // LokalAnchorSearchArea can still check it from code.
            _rbtnLokalSearch.Enabled = false;;
        }

        #endregion Constructor & Dispose

        #region Overrided IRuleItemView

        /// <summary>
        /// Each bitmap button gets its own new UltraToolTipInfo, filled from that button's
        /// ToolTipText, and is registered with the given Infragistics manager.
        /// </summary>
        public void SetToolTipText(UltraToolTipManager ultraToolTipManager)
        {
            UltraToolTipInfo toolTipInfo = new UltraToolTipInfo();
            toolTipInfo.ToolTipText = this._rbtnAnchorArea.ToolTipText;

            ultraToolTipManager.SetUltraToolTip(this._rbtnAnchorArea, toolTipInfo);

            toolTipInfo = new UltraToolTipInfo();
            toolTipInfo.ToolTipText = this._rbtnAnchorSearchArea.ToolTipText;
            ultraToolTipManager.SetUltraToolTip(this._rbtnAnchorSearchArea, toolTipInfo);

            toolTipInfo = new UltraToolTipInfo();
            toolTipInfo.ToolTipText = this._rbtnSearchPattern.ToolTipText;
            ultraToolTipManager.SetUltraToolTip(this._rbtnSearchPattern, toolTipInfo);
        }

        /// <summary>
        /// Precondition: selOptionIndex must be a valid index into mask.GetRules(iFieldType). The
        /// local-search flag is derived from the anchor area: a non-empty Bereich means local
        /// search.
        /// </summary>
        public void UpdateView(int selOptionIndex, int iFieldType, Mask mask, UltraToolTipManager toolManager) 
        {
            RuleData opt = mask.GetRules(iFieldType)[selOptionIndex];

            this.AnkerText = opt.Anker.TextMuster;
            this.MusterText = opt.Muster.TextMuster;
            this.LokalAnchorSearchArea = !opt.Anker.Bereich.IsEmpty;

            // All design buttons are cleared first, so the Checked = true at the end is always a
            // real change and its handler runs.
            this.UncheckedDesignToolBtns();

            if (RuleData.IsBetragRule(iFieldType)) 
            {
                this._cbWKZ.Visible  = true;
                this._LabelWKZ.Visible = true;

                // The currency comes from the pattern text of mask.GetRule(14, 0). If that text is
                // not an exact entry of the list, FindStringExact returns -1 and the first item,
                // "EUR", is selected instead.
                RuleData w = (RuleData) mask.GetRule(14, 0);
                int wi = this._cbWKZ.FindStringExact(w.Muster.TextMuster);

                if (wi >= 0) 
                {
                    this._cbWKZ.SelectedIndex = wi;
                } 
                else 
                {
                    this._cbWKZ.SelectedIndex = 0;
                }
            } 
            else 
            {
                this._cbWKZ.Visible  = false;
                this._LabelWKZ.Visible = false;
            }

            // Match rules use the restricted tool mode: the pattern button and the pattern text
            // box are hidden, and the anchor group is relabelled "Suchmuster".
            if (RuleData.IsMatchRule(iFieldType)) 
            {
                this.SetToolRuleMode(true, iFieldType, toolManager);

                this.grpBoxAnker.Text = "Suchmuster";

                this.labelSuchumster.Visible = false;
                this._MusterText.Visible = false;
            } 
            else 
            {
                this.SetToolRuleMode(false, iFieldType, toolManager);

                this.grpBoxAnker.Text = "Ankermuster";

                this.labelSuchumster.Visible = true;
                this._MusterText.Visible = true;
            }

            // Because every button was unchecked above, this raises DesignToolActivationChanged
            // with ActiveRule set to AnchorSearchArea on every call.
            this._rbtnAnchorSearchArea.Checked = true;
        }

        public void UpdateData(RuleData newRule) 
        {
        }
        #endregion Overrided IRuleItemView

        #region Properties

        public string AnkerText 
        {
            get 
            {
                return this._AnkerText.Text;
            }
            set 
            {
                this._AnkerText.Text = value;
            }
        }

        public string MusterText 
        {
            get 
            {
                return this._MusterText.Text;
            }
            set 
            {
                this._MusterText.Text = value;
            }
        }

        /// <summary>
        /// The getter reads only the global button, so it returns true whenever that button is
        /// unchecked, even if the local button is unchecked as well. The setter sets both buttons
        /// explicitly.
        /// </summary>
        public bool LokalAnchorSearchArea 
        {
            get 
            {
                return !this._rbtnGlobalSearch.Checked;
            }
            set 
            {
                this._rbtnGlobalSearch.Checked = !value;
                this._rbtnLokalSearch.Checked = value;
            }
        }

        public string WKZ 
        {
            get 
            {
                return this._cbWKZ.Text;
            }
            set 
            {
                this._cbWKZ.Text = value;
            }
        }

        public bool WKZIsEnabled 
        {
            get 
            {
                return this._cbWKZ.Enabled;
            }
            set 
            {
                this._cbWKZ.Enabled = value;
            }
        }

        /// <summary>
        /// The setter stores the value and then checks the matching button. If that button was not
        /// already checked, its handler writes the same value again and raises
        /// DesignToolActivationChanged. A value other than the three listed parts changes no
        /// button.
        /// </summary>
        public RulePart ActiveRule 
        {
            get 
            {
                return _ActiveRule;
            }
            set 
            {
                _ActiveRule = value;
                switch (_ActiveRule)
                {
                    case RulePart.AnchorSearchArea:
                    {
                        this._rbtnAnchorSearchArea.Checked = true;
                    }
                    break;

                    case RulePart.AnchorArea:
                    {
                        this._rbtnAnchorArea.Checked = true;
                    }
                    break;

                    case RulePart.PatternSearchArea:
                    {
                        this._rbtnSearchPattern.Checked = true;
                    }
                    break;
                }

            }
        }

        #endregion Properties

        #region Events

        /// <summary>
        /// LocalSearchAreaStateChanged is raised only when the global-search button becomes
        /// checked. DesignToolActivationChanged is raised when a design button becomes checked.
        /// ViewDataChanged is raised when focus leaves the anchor text.
        /// </summary>
        public event EventHandler<EventArgs>    LocalSearchAreaStateChanged;
        public event EventHandler<EventArgs>    DesignToolActivationChanged;
        public event EventHandler<EventArgs>    ViewDataChanged;

        #endregion Events

        #region Interface IRuleItemView

        /// <summary>
        /// Clearing all three buttons lets a following Checked = true always count as a change, so
        /// the activation event fires.
        /// </summary>
        public void UncheckedDesignToolBtns()
        {
            this._rbtnAnchorArea.Checked = false;
            this._rbtnAnchorSearchArea.Checked = false;
            this._rbtnSearchPattern.Checked = false;
        }

        /// <summary>
        /// Enables the same controls that DisableAll disables, except _rbtnLokalSearch.
        /// </summary>
        public virtual void EnableAll()
        {
            this._rbtnGlobalSearch.Enabled = true;
            this._rbtnAnchorArea.Enabled = true;
            this._rbtnAnchorSearchArea.Enabled = true;
            this._rbtnSearchPattern.Enabled = true;

            this._AnkerText.Enabled = true;
            this._MusterText.Enabled = true;
            this._cbWKZ.Enabled = true;
        }

        /// <summary>
        /// Both text fields are emptied before they are disabled. The currency box is disabled but
        /// keeps its text.
        /// </summary>
        public virtual void DisableAll()
        {
            this._rbtnGlobalSearch.Enabled = false;
            this._rbtnLokalSearch.Enabled = false;
            this._rbtnAnchorArea.Enabled = false;
            this._rbtnAnchorSearchArea.Enabled = false;
            this._rbtnSearchPattern.Enabled = false;

            this._AnkerText.Text = "";
            this._MusterText.Text = "";

            this._AnkerText.Enabled = false;
            this._MusterText.Enabled = false;
            this._cbWKZ.Enabled = false;
        }

        /// <summary>
        /// Once the anchor text has been drawn, the tool moves on to the pattern search area, but
        /// only when that button is visible. In restricted mode the active tool stays where it is.
        /// </summary>
        public void OnAnchorTextCreated(string sText)
        {
            this._AnkerText.Text = sText;
            if (this._rbtnSearchPattern.Visible)
            {
                this._rbtnSearchPattern.Checked = true;
            }
        }

        /// <summary>
        /// Once an anchor search area exists, the tool switches to the anchor area and anchor
        /// search is forced to local. The check skips the setter when the search is already local.
        /// </summary>
        public void OnAnchorSearchAreaCreated()
        {
            this._rbtnAnchorArea.Checked = true;
            if (!this.LokalAnchorSearchArea)
            {
                this.LokalAnchorSearchArea = true;
            }
        }

        public void OnPatternTextCreated(string sText)
        {
            this._MusterText.Text = sText;
        }
 
        /// <summary>
        /// Unchecked transitions and nested calls return early. Setting LokalAnchorSearchArea to
        /// false rechecks the global button and unchecks the local one while the guard is set, so
        /// the event is raised once.
        /// </summary>
        private void _rbtnGlobalSearch_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this._SuspentEventsGlobalSearch
                || !this._rbtnGlobalSearch.Checked)
            {

                return;
            }

            this._SuspentEventsGlobalSearch = true;

            this.LokalAnchorSearchArea = false;
            if (this.LocalSearchAreaStateChanged != null)
            {
                this.LocalSearchAreaStateChanged(this, new EventArgs());
            }

            this._SuspentEventsGlobalSearch = false;
        }

        #endregion Interface IRuleItemView

        #region GUI-EventHandlers

        /// <summary>
        /// Only the transition to checked is acted on. The unchecked event from a sibling button is
        /// ignored, so each switch raises one activation event.
        /// </summary>
        private void _rbtnAnchorSearchArea_CheckedChanged(object sender, System.EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                _ActiveRule = RulePart.AnchorSearchArea;            

                if (this.DesignToolActivationChanged != null)
                {
                    this.DesignToolActivationChanged(this, new EventArgs());
                }
            }
        }

        private void _rbtnAnchorArea_CheckedChanged(object sender, System.EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                _ActiveRule = RulePart.AnchorArea;            
                
                if (this.DesignToolActivationChanged != null)
                {
                    this.DesignToolActivationChanged(this, new EventArgs());
                }
            }
        }

        private void _rbtnSearchPattern_CheckedChanged(object sender, System.EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                _ActiveRule = RulePart.PatternSearchArea;            

                if (this.DesignToolActivationChanged != null)
                {
                    this.DesignToolActivationChanged(this, new EventArgs());
                }
            }
        }

        private void _MusterText_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void _cbWKZ_VisibleChanged(object sender, System.EventArgs e)
        {

        }

        private void _AnkerText_TextChanged(object sender, System.EventArgs e)
        {

        }   

        /// <summary>
        /// Listeners are notified before the active rule changes, and they receive the original
        /// Leave event arguments.
        /// </summary>
        private void _AnkerText_Leave(object sender, System.EventArgs e)
        {
            if (this.ViewDataChanged != null)
            {
                this.ViewDataChanged(this, e);
            }
            this.ActiveRule = RulePart.PatternSearchArea;
        }
        #endregion GUI-EventHandlers

        #region Component Designer generiert
        /// <summary>
        /// Disposes the designer's component container when called from Dispose, then lets the base
        /// class release its own resources.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		#endregion

		#region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// In restricted mode the pattern button is hidden and the anchor-area button takes the
        /// SearchPattern type, so the middle button draws the search pattern instead. Only that
        /// button's tooltip is registered again, because it is the only button whose ButtonType
        /// changes here.
        /// </summary>
        public virtual void SetToolRuleMode(bool restricted, int iFieldType, UltraToolTipManager toolTipManager)
        {
            UltraToolTipInfo toolTipInfo = new UltraToolTipInfo();
            if (restricted)
            {
                this._rbtnSearchPattern.Visible = false;
                this._rbtnAnchorArea.ButtonType = RadioBitmapButton.ButtonTypes.SearchPattern;
            }
            else
            {
                this._rbtnSearchPattern.Visible = true;
                this._rbtnAnchorArea.ButtonType = RadioBitmapButton.ButtonTypes.AnchorArea;
            }

            toolTipInfo.ToolTipText = this._rbtnAnchorArea.ToolTipText;
            toolTipManager.SetUltraToolTip(this._rbtnAnchorArea, toolTipInfo);
        }
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this._rbtnSearchPattern = new UARegel.RadioBitmapButton();
            this._rbtnAnchorSearchArea = new UARegel.RadioBitmapButton();
            this._rbtnAnchorArea = new UARegel.RadioBitmapButton();
            this._LabelWKZ = new System.Windows.Forms.Label();
            this._cbWKZ = new System.Windows.Forms.ComboBox();
            this.labelSuchumster = new System.Windows.Forms.Label();
            this._MusterText = new System.Windows.Forms.TextBox();
            this.grpBoxAnker = new System.Windows.Forms.GroupBox();
            this._rbtnLokalSearch = new System.Windows.Forms.RadioButton();
            this._rbtnGlobalSearch = new System.Windows.Forms.RadioButton();
            this._AnkerText = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            this.grpBoxAnker.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.CaptionAlignment = Infragistics.Win.Misc.GroupBoxCaptionAlignment.Center;
            this.ultraGroupBox1.Controls.Add(this._rbtnSearchPattern);
            this.ultraGroupBox1.Controls.Add(this._rbtnAnchorSearchArea);
            this.ultraGroupBox1.Controls.Add(this._rbtnAnchorArea);
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 3);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(98, 52);
            this.ultraGroupBox1.TabIndex = 21;
            this.ultraGroupBox1.Text = "Regel";
            // 
            // _rbtnSearchPattern
            // 
            this._rbtnSearchPattern.Appearance = System.Windows.Forms.Appearance.Button;
            this._rbtnSearchPattern.BackColor = System.Drawing.SystemColors.Control;
            this._rbtnSearchPattern.ButtonState = UARegel.RadioBitmapButton.ButtonStates.Normal;
            this._rbtnSearchPattern.ButtonType = UARegel.RadioBitmapButton.ButtonTypes.AnchorSearchArea;
            this._rbtnSearchPattern.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this._rbtnSearchPattern.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightGray;
            this._rbtnSearchPattern.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._rbtnSearchPattern.ImageIndex = 4;
            this._rbtnSearchPattern.Location = new System.Drawing.Point(61, 18);
            this._rbtnSearchPattern.Name = "_rbtnSearchPattern";
            this._rbtnSearchPattern.Size = new System.Drawing.Size(26, 27);
            this._rbtnSearchPattern.TabIndex = 3;
            this._rbtnSearchPattern.TabStop = true;
            this._rbtnSearchPattern.ToolTipText = "Suchgebiet definieren.";
            this._rbtnSearchPattern.UseVisualStyleBackColor = false;
            this._rbtnSearchPattern.CheckedChanged += new System.EventHandler(this._rbtnSearchPattern_CheckedChanged);
            // 
            // _rbtnAnchorSearchArea
            // 
            this._rbtnAnchorSearchArea.Appearance = System.Windows.Forms.Appearance.Button;
            this._rbtnAnchorSearchArea.BackColor = System.Drawing.SystemColors.Control;
            this._rbtnAnchorSearchArea.ButtonState = UARegel.RadioBitmapButton.ButtonStates.Normal;
            this._rbtnAnchorSearchArea.ButtonType = UARegel.RadioBitmapButton.ButtonTypes.AnchorSearchArea;
            this._rbtnAnchorSearchArea.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this._rbtnAnchorSearchArea.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightGray;
            this._rbtnAnchorSearchArea.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._rbtnAnchorSearchArea.ImageIndex = 0;
            this._rbtnAnchorSearchArea.Location = new System.Drawing.Point(11, 18);
            this._rbtnAnchorSearchArea.Name = "_rbtnAnchorSearchArea";
            this._rbtnAnchorSearchArea.Size = new System.Drawing.Size(26, 27);
            this._rbtnAnchorSearchArea.TabIndex = 0;
            this._rbtnAnchorSearchArea.TabStop = true;
            this._rbtnAnchorSearchArea.ToolTipText = "Suchgebiet definieren.";
            this._rbtnAnchorSearchArea.UseVisualStyleBackColor = false;
            this._rbtnAnchorSearchArea.CheckedChanged += new System.EventHandler(this._rbtnAnchorSearchArea_CheckedChanged);
            // 
            // _rbtnAnchorArea
            // 
            this._rbtnAnchorArea.Appearance = System.Windows.Forms.Appearance.Button;
            this._rbtnAnchorArea.BackColor = System.Drawing.SystemColors.Control;
            this._rbtnAnchorArea.ButtonState = UARegel.RadioBitmapButton.ButtonStates.Normal;
            this._rbtnAnchorArea.ButtonType = UARegel.RadioBitmapButton.ButtonTypes.AnchorSearchArea;
            this._rbtnAnchorArea.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            this._rbtnAnchorArea.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightGray;
            this._rbtnAnchorArea.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._rbtnAnchorArea.ImageIndex = 2;
            this._rbtnAnchorArea.Location = new System.Drawing.Point(36, 18);
            this._rbtnAnchorArea.Name = "_rbtnAnchorArea";
            this._rbtnAnchorArea.Size = new System.Drawing.Size(27, 27);
            this._rbtnAnchorArea.TabIndex = 1;
            this._rbtnAnchorArea.TabStop = true;
            this._rbtnAnchorArea.ToolTipText = "Suchgebiet definieren.";
            this._rbtnAnchorArea.UseVisualStyleBackColor = false;
            this._rbtnAnchorArea.CheckedChanged += new System.EventHandler(this._rbtnAnchorArea_CheckedChanged);
            // 
            // _LabelWKZ
            // 
            this._LabelWKZ.AutoSize = true;
            this._LabelWKZ.Location = new System.Drawing.Point(8, 229);
            this._LabelWKZ.Name = "_LabelWKZ";
            this._LabelWKZ.Size = new System.Drawing.Size(32, 13);
            this._LabelWKZ.TabIndex = 20;
            this._LabelWKZ.Text = "WKZ";
            this._LabelWKZ.Visible = false;
            // 
            // _cbWKZ
            // 
            this._cbWKZ.FormattingEnabled = true;
            this._cbWKZ.Items.AddRange(new object[] {
            "EUR",
            "DEM",
            "ATS",
            "BEF",
            "FIM",
            "FRF",
            "IEP",
            "ITL",
            "LUF",
            "NLG",
            "PTE",
            "ESP",
            "CAD",
            "CHF",
            "CZK",
            "DKK",
            "GBP",
            "GRD",
            "HUF",
            "HKD",
            "JPY",
            "NOK",
            "PLZ",
            "SEK",
            "USD",
            "TND"});
            this._cbWKZ.Location = new System.Drawing.Point(8, 249);
            this._cbWKZ.Name = "_cbWKZ";
            this._cbWKZ.Size = new System.Drawing.Size(63, 21);
            this._cbWKZ.TabIndex = 18;
            this._cbWKZ.Visible = false;
            this._cbWKZ.VisibleChanged += new System.EventHandler(this._cbWKZ_VisibleChanged);
            // 
            // labelSuchumster
            // 
            this.labelSuchumster.AutoSize = true;
            this.labelSuchumster.Location = new System.Drawing.Point(6, 185);
            this.labelSuchumster.Name = "labelSuchumster";
            this.labelSuchumster.Size = new System.Drawing.Size(63, 13);
            this.labelSuchumster.TabIndex = 19;
            this.labelSuchumster.Text = "Suchmuster";
            // 
            // _MusterText
            // 
            this._MusterText.Location = new System.Drawing.Point(9, 204);
            this._MusterText.Name = "_MusterText";
            this._MusterText.Size = new System.Drawing.Size(187, 20);
            this._MusterText.TabIndex = 17;
            this._MusterText.TextChanged += new System.EventHandler(this._MusterText_TextChanged);
            // 
            // grpBoxAnker
            // 
            this.grpBoxAnker.AutoSize = true;
            this.grpBoxAnker.Controls.Add(this._rbtnLokalSearch);
            this.grpBoxAnker.Controls.Add(this._rbtnGlobalSearch);
            this.grpBoxAnker.Controls.Add(this._AnkerText);
            this.grpBoxAnker.Controls.Add(this.label1);
            this.grpBoxAnker.Location = new System.Drawing.Point(0, 61);
            this.grpBoxAnker.Name = "grpBoxAnker";
            this.grpBoxAnker.Size = new System.Drawing.Size(202, 116);
            this.grpBoxAnker.TabIndex = 16;
            this.grpBoxAnker.TabStop = false;
            this.grpBoxAnker.Text = "Anker";
            // 
            // _rbtnLokalSearch
            // 
            this._rbtnLokalSearch.Location = new System.Drawing.Point(16, 80);
            this._rbtnLokalSearch.Name = "_rbtnLokalSearch";
            this._rbtnLokalSearch.Size = new System.Drawing.Size(180, 17);
            this._rbtnLokalSearch.TabIndex = 2;
            this._rbtnLokalSearch.TabStop = true;
            this._rbtnLokalSearch.Text = "nur im Suchgebiet";
            this._rbtnLokalSearch.UseVisualStyleBackColor = true;
            // 
            // _rbtnGlobalSearch
            // 
            this._rbtnGlobalSearch.Location = new System.Drawing.Point(16, 60);
            this._rbtnGlobalSearch.Name = "_rbtnGlobalSearch";
            this._rbtnGlobalSearch.Size = new System.Drawing.Size(180, 17);
            this._rbtnGlobalSearch.TabIndex = 1;
            this._rbtnGlobalSearch.TabStop = true;
            this._rbtnGlobalSearch.Text = "im gesamten Dokument";
            this._rbtnGlobalSearch.UseVisualStyleBackColor = true;
            this._rbtnGlobalSearch.CheckedChanged += new System.EventHandler(this._rbtnGlobalSearch_CheckedChanged);
            // 
            // _AnkerText
            // 
            this._AnkerText.Location = new System.Drawing.Point(9, 36);
            this._AnkerText.Name = "_AnkerText";
            this._AnkerText.Size = new System.Drawing.Size(187, 20);
            this._AnkerText.TabIndex = 0;
            this._AnkerText.TextChanged += new System.EventHandler(this._AnkerText_TextChanged);
            this._AnkerText.Leave += new System.EventHandler(this._AnkerText_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Suche nach";
            // 
            // StdRuleItemViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ultraGroupBox1);
            this.Controls.Add(this._LabelWKZ);
            this.Controls.Add(this._cbWKZ);
            this.Controls.Add(this._MusterText);
            this.Controls.Add(this.grpBoxAnker);
            this.Controls.Add(this.labelSuchumster);
            this.Name = "StdRuleItemViewer";
            this.Size = new System.Drawing.Size(206, 290);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.grpBoxAnker.ResumeLayout(false);
            this.grpBoxAnker.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

    }
}
