/*
 * Builds a split-booking input mask whose field positions, sizes, labels and tab order come from a
 * stored configuration instead of fixed designer coordinates. On Start the base start runs first;
 * then InitStaticCustomMaskSplit loads that configuration, hides every child control and shows
 * again only the configured visible fields, and finally stacks the split grid and the save button
 * below the lowest of those fields. The grid's InitializeLayout handler reads the same cached
 * configuration to caption and show matching grid columns, so the configuration must be loaded
 * before the grid lays itself out. SetFieldsActivatedState separately reloads the configuration
 * and copies each visible field's Enabled flag onto its control.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UAManagement.Archiv;
using Dralalio;
using UDErfassungOCR;
using DralaLio.CrossArchiv;
using UDBuchungsplanManagement;
using Dralalio.Bririvan.UDInputMaskCtrl.Dialoge;
using Dralalio.Saphir.UDErfEreignisse;
using common_cs;
using Dralalio.Bririvan.UDInputMaskCtrl.Classes;
using Appearance = Infragistics.Win.Appearance;

namespace Dralalio.Bririvan.UDInputMaskCtrl
{
    /// <summary>
    /// Split-booking mask driven by configuration; it overrides the Start and
    /// SetFieldsActivatedState hooks of UDErfassungBasicSplit and places the designer's controls at
    /// run time from the FieldElement entries of the static custom mask configuration.
    /// </summary>
    public class StaticCustomMaskSplit : UDErfassungBasicSplit
    {
        /// <summary>
        /// Configuration cached by InitStaticCustomMaskSplit. It stays null until that method runs,
        /// and udg_SplitBuch_InitializeLayout reads its Fields without a null check, so the grid
        /// must not raise InitializeLayout before Start has run.
        /// </summary>
        FieldInputMaskConfig _configObject = null;

        #region Initialisierung

        /// <summary>
        /// Creates the control through the designer setup; the configuration-driven layout waits
        /// for Start, because it needs Context, which the constructor does not use.
        /// </summary>
        public StaticCustomMaskSplit()
        {
            InitializeComponent();
            // Fixes the font at 8.25 point Microsoft Sans Serif with GDI character set 0, so child
            // controls that inherit the font get the same metrics that the configured pixel
            // coordinates assume.
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        }

        protected override void Start()
        {
            // The base start runs first so that the layout pass works on whatever state the base
            // start leaves behind; since InitStaticCustomMaskSplit hides every direct child
            // control, any visibility the base start set for those controls is overridden here.
            base.Start();
            // Runs the whole configuration-driven layout; this call is also what fills
            // _configObject for the grid's InitializeLayout handler.
            InitStaticCustomMaskSplit();
        }

        /// <summary>
        /// Lays the mask out from the configuration: recognised, visible fields get position, size,
        /// label and tab order; all other direct child controls stay hidden; the grid and the save
        /// button are placed under the lowest shown field. It can be called again, because the name
        /// list is cleared and every control is first hidden.
        /// </summary>
        public void InitStaticCustomMaskSplit()
        {
            // Context has to be a BaseModulContext or the cast throws InvalidCastException. The
            // loaded configuration is kept in the field so the grid handler can read it later.
            _configObject = ((BaseModulContext)Context).SystemContext.Data.GetStaticCustomMaskConfig();

            // Sorting by TabIndex ascending means the loop visits fields in tab order, so control
            // names are added to _strlCtrNames in that order too. Example: TabIndex values 3, -1
            // and 0 are visited as -1, 0, 3; the -1 field gets no tab stop and no list entry.
            FieldElement[] lst = _configObject.Fields.OrderBy(c => c.TabIndex).ToArray();

            // Cleared before the loop so a second call does not leave names from an earlier
            // layout; the list ends up holding only controls that received a non-negative tab
            // index.
            _strlCtrNames.Clear();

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
            ((System.ComponentModel.ISupportInitialize)(this.cmbMWST)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udg_SplitBuch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dSBewegungsDaten1)).BeginInit();
            // The BeginInit calls above and this SuspendLayout are matched by the EndInit calls
            // and ResumeLayout near the end, so the many property changes below do not trigger a
            // layout after each single change.
            this.SuspendLayout();

            #region Gridanzeige

            //das Grid muss immer vorhanden sein und für die Summenermittlung gebraucht werden
            // und damit diese auch funktioniert, das Grid muss immer sichtbar sein
            Appearance grdBorder = new Appearance();
            // Sets the same grid look that InitializeComponent sets (window background,
            // inactive-caption border, solid layout border, no caption), each time with new
            // Appearance objects.
            grdBorder.BackColor = System.Drawing.SystemColors.Window;
            grdBorder.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.udg_SplitBuch.DisplayLayout.Appearance = grdBorder;
            this.udg_SplitBuch.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            // Hides the grid caption and, below, the group-by box, and limits the grid to one
            // column and one row scroll region, so it shows as a plain single-band list.
            this.udg_SplitBuch.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.udg_SplitBuch.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.udg_SplitBuch.DisplayLayout.GroupByBox.Hidden = true;
            this.udg_SplitBuch.DisplayLayout.MaxColScrollRegions = 1;
            this.udg_SplitBuch.DisplayLayout.MaxRowScrollRegions = 1;
            Appearance acAppr = new Appearance();
            acAppr.BackColor = System.Drawing.SystemColors.Window;
            acAppr.ForeColor = System.Drawing.SystemColors.ControlText;
            // An active cell keeps the window colours while the active row gets the highlight
            // colours; together with RowSelect as the click action below, a click marks the whole
            // row instead of one cell.
            this.udg_SplitBuch.DisplayLayout.Override.ActiveCellAppearance = acAppr;
            Appearance arAppr = new Appearance();
            arAppr.BackColor = System.Drawing.SystemColors.Highlight;
            arAppr.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.udg_SplitBuch.DisplayLayout.Override.ActiveRowAppearance = arAppr;
            this.udg_SplitBuch.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.udg_SplitBuch.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            Appearance crAppr = new Appearance();
            crAppr.BackColor = System.Drawing.SystemColors.Window;
            this.udg_SplitBuch.DisplayLayout.Override.CardAreaAppearance = crAppr;
            Appearance cAppr = new Appearance();
            cAppr.BorderColor = Color.Silver;
            cAppr.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.udg_SplitBuch.DisplayLayout.Override.CellAppearance = cAppr;
            // Clicking a cell selects its row; SelectTypeRow Single below allows only one selected
            // row at a time.
            this.udg_SplitBuch.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.udg_SplitBuch.DisplayLayout.Override.CellPadding = 0;
            this.udg_SplitBuch.DisplayLayout.Override.GroupByColumnsHidden = Infragistics.Win.DefaultableBoolean.True;
            Appearance gbrAppr = new Appearance();
            gbrAppr.BackColor = System.Drawing.SystemColors.Control;
            gbrAppr.BackColor2 = System.Drawing.SystemColors.ControlDark;
            gbrAppr.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            gbrAppr.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            gbrAppr.BorderColor = System.Drawing.SystemColors.Window;
            this.udg_SplitBuch.DisplayLayout.Override.GroupByRowAppearance = gbrAppr;
            Appearance hdAppr = new Appearance();
            hdAppr.TextHAlignAsString = "Left";
            this.udg_SplitBuch.DisplayLayout.Override.HeaderAppearance = hdAppr;
            // Header clicks sort, with SortMulti allowing several sort columns.
            this.udg_SplitBuch.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.udg_SplitBuch.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            Appearance rAppr = new Appearance();
            rAppr.BackColor = System.Drawing.SystemColors.Window;
            rAppr.BorderColor = Color.Silver;
            this.udg_SplitBuch.DisplayLayout.Override.RowAppearance = rAppr;
            // Row selectors are turned off and the add-row template gets a ControlLight background
            // so it stands apart from the data rows.
            this.udg_SplitBuch.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.udg_SplitBuch.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            Appearance tarAppr = new Appearance();
            tarAppr.BackColor = System.Drawing.SystemColors.ControlLight;
            this.udg_SplitBuch.DisplayLayout.Override.TemplateAddRowAppearance = tarAppr;
            this.udg_SplitBuch.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            // SingleBand view: only band 0 is shown, which is the band the InitializeLayout
            // handler configures column by column.
            this.udg_SplitBuch.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.udg_SplitBuch.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.udg_SplitBuch.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.udg_SplitBuch_InitializeLayout);

            #endregion

            #region MWST-Combobox mit BMD-"int"

            // FibuExtension is compared case-insensitively by upper-casing it, so "bmd" and "Bmd"
            // also match; it must not be null here. Only in that case is the MWST combo tagged
            // with "MWST_INT"; otherwise its Tag is left unchanged.
            if (((BaseModulContext)Context).SystemContext.Data.FibuExtension.ToUpper() == "BMD")
                this.cmbMWST.Tag = "MWST_INT";

            #endregion

            #region Filed-Controls formatieren

            //alle Controls auf unsichtbar setzen
            foreach (Control ctrl in this.Controls)
            {
                // Hides every direct child of the control, including labels, buttons, the grid and
                // the save button; the switch below shows only what the configuration asks for,
                // and the grid and save button are shown again explicitly after the loop.
                ctrl.Visible = false;
            }

            // Start at int.MinValue so the first visible recognised field always replaces them;
            // maxY then tracks the lowest bottom edge (largest YE) among those fields.
            int maxX = int.MinValue;
            int maxY = int.MinValue;

            // Subtracting -2 moves each label 2 pixels down from "label directly above the field".
            // Example: YA = 100 and a label height of 14 put the label at Y = 100 - 14 + 2 = 88,
            // so its bottom edge (102) overlaps the field's top by 2 pixels.
            int iDeltaLabel = -2;
            // Marks whether the current entry's name is one this mask knows; only the default
            // branch clears it.
            bool blnIsOKField = true;

            foreach (FieldElement item in lst)
            {
                // Reset for each entry so an unknown name earlier in the list does not exclude a
                // known field later on.
                blnIsOKField = true;

                // Names are matched exactly and case-sensitively, including umlauts, the dots in
                // "U.St.Id" and the " Splitt" suffix; a name that differs in any character falls
                // to the default branch and is ignored for layout and bounds.
                switch (item.Name)
                {
                    case "Währung Splitt":
                        // An invisible entry leaves its control and label hidden from the loop
                        // above and does not touch TabIndex or TabStop.
                        if (item.Visible)
                        {
                            // AutoSize is switched off before the size is set so that the
                            // configured height is kept instead of a height the control would
                            // compute itself.
                            cmbWKZ.AutoSize = false;
                            cmbWKZ.Visible = true;
                            // The configuration holds corner coordinates, not sizes: (XA, YA) is
                            // the top-left and (XE, YE) the bottom-right corner. Example: XA = 10,
                            // YA = 40, XE = 110, YE = 61 gives a control at (10, 40) sized 100 x
                            // 21.
                            cmbWKZ.Location = new Point(item.XA, item.YA);
                            cmbWKZ.Size = new Size(item.XE - item.XA, item.YE - item.YA);

                            // A non-negative TabIndex is applied and the control name is
                            // registered in _strlCtrNames; a negative one keeps the control
                            // visible and usable by mouse but removes it from Tab navigation and
                            // from that list.
                            if (item.TabIndex >= 0)
                            {
                                cmbWKZ.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(cmbWKZ.Name);
                            }
                            else
                                cmbWKZ.TabStop = false;

                            this.ultraLabel1.Visible = true;
                            this.ultraLabel1.AutoSize = false;
                            // Label goes above the field using the label's current height and the
                            // iDeltaLabel offset; its width is then set to the field width so the
                            // caption lines up with the field's left and right edges.
                            this.ultraLabel1.Location = new Point(item.XA, item.YA - this.ultraLabel1.Size.Height - iDeltaLabel);
                            this.ultraLabel1.Size = new Size(item.XE - item.XA, this.ultraLabel1.Size.Height);
                            // The caption comes from the configuration entry, so the visible label
                            // text is whatever Label holds, including an empty string.
                            this.ultraLabel1.Text = item.Label;
                        }
                        break;
                    case "Umsatz Splitt":
                        // Same placement, tab order and label pattern as the currency combo,
                        // applied to the amount editor and its label.
                        if (item.Visible)
                        {
                            edUmsatz.AutoSize = false;
                            edUmsatz.Visible = true;
                            edUmsatz.Location = new Point(item.XA, item.YA);
                            edUmsatz.Size = new Size(item.XE - item.XA, item.YE - item.YA);

                            if (item.TabIndex >= 0)
                            {
                                edUmsatz.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(edUmsatz.Name);
                            }
                            else
                                edUmsatz.TabStop = false;

                            this.ultraLabel2.Visible = true;
                            this.ultraLabel2.AutoSize = false;
                            this.ultraLabel2.Location = new Point(item.XA, item.YA - this.ultraLabel2.Size.Height - iDeltaLabel);
                            this.ultraLabel2.Size = new Size(item.XE - item.XA, this.ultraLabel2.Size.Height);
                            this.ultraLabel2.Text = item.Label;
                        }
                        break;

                    case "SH Splitt":
                        // Same pattern for the debit/credit editor; its grid column visibility is
                        // not set by this entry but follows the "Umsatz Splitt" entry in the grid
                        // handler.
                        if (item.Visible)
                        {
                            edSH.AutoSize = false;
                            edSH.Visible = true;
                            edSH.Location = new Point(item.XA, item.YA);
                            edSH.Size = new Size(item.XE - item.XA, item.YE - item.YA);

                            if (item.TabIndex >= 0)
                            {
                                edSH.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(edSH.Name);
                            }
                            else
                                edSH.TabStop = false;

                            this.ultraLabel5.Visible = true;
                            this.ultraLabel5.AutoSize = false;
                            this.ultraLabel5.Location = new Point(item.XA, item.YA - this.ultraLabel5.Size.Height - iDeltaLabel);
                            this.ultraLabel5.Size = new Size(item.XE - item.XA, this.ultraLabel5.Size.Height);
                            this.ultraLabel5.Text = item.Label;
                        }
                        break;

                    case "BU Splitt":
                        // Same placement pattern for the BU editor.
                        if (item.Visible)
                        {
                            edBU.AutoSize = false;
                            edBU.Visible = true;
                            // Input in the BU editor is limited to five characters whenever this
                            // field is shown.
                            edBU.MaxLength = 5;
                            edBU.Location = new Point(item.XA, item.YA);
                            edBU.Size = new Size(item.XE - item.XA, item.YE - item.YA);

                            if (item.TabIndex >= 0)
                            {
                                edBU.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(edBU.Name);
                            }
                            else
                                edBU.TabStop = false;

                            this.ultraLabel3.Visible = true;
                            this.ultraLabel3.AutoSize = false;
                            this.ultraLabel3.Location = new Point(item.XA, item.YA - this.ultraLabel3.Size.Height - iDeltaLabel);
                            this.ultraLabel3.Size = new Size(item.XE - item.XA, this.ultraLabel3.Size.Height);
                            this.ultraLabel3.Text = item.Label;
                        }
                        break;

                    case "Gegenkonto Splitt":
                        // The Gegenkonto field has, besides its label, a lookup button to the
                        // right and a name label underneath; all three are shown only when the
                        // entry is visible.
                        if (item.Visible)
                        {
                            edGKonto.AutoSize = false;
                            edGKonto.Visible = true;
                            edGKonto.Location = new Point(item.XA, item.YA);
                            edGKonto.Size = new Size(item.XE - item.XA, item.YE - item.YA);

                            if (item.TabIndex >= 0)
                            {
                                edGKonto.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(edGKonto.Name);
                            }
                            else
                                edGKonto.TabStop = false;

                            this.ultraLabel4.Visible = true;
                            this.ultraLabel4.AutoSize = false;
                            this.ultraLabel4.Location = new Point(item.XA, item.YA - this.ultraLabel4.Size.Height - iDeltaLabel);
                            this.ultraLabel4.Size = new Size(item.XE - item.XA, this.ultraLabel4.Size.Height);
                            this.ultraLabel4.Text = item.Label;

                            butGKonto.Visible = true;
                            // The button starts one pixel right of the field's right edge and
                            // aligns with its top; its size is left as the designer set it.
                            butGKonto.Location = new Point(item.XE + 1, item.YA);

                            ulGKontoName.Visible = true;
                            // The name label starts at the field's bottom edge and spans field,
                            // gap and button. Example: XA = 10, XE = 110 and a button width of 20
                            // give a width of 110 - 10 + 1 + 20 = 121.
                            ulGKontoName.Location = new Point(item.XA, item.YE);
                            ulGKontoName.Size = new Size(item.XE - item.XA + 1 + butGKonto.Size.Width, ulGKontoName.Size.Height);
                        }
                        break;

                    case "Belegfeld 1 Splitt":
                        // Same placement and tab order pattern for the first document field.
                        if (item.Visible)
                        {
                            edBeleg1.AutoSize = false;
                            edBeleg1.Visible = true;
                            edBeleg1.Location = new Point(item.XA, item.YA);
                            edBeleg1.Size = new Size(item.XE - item.XA, item.YE - item.YA);

                            if (item.TabIndex >= 0)
                            {
                                edBeleg1.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(edBeleg1.Name);
                            }
                            else
                                edBeleg1.TabStop = false;

                            this.ultraLabel11.Visible = true;
                            this.ultraLabel11.Location = new Point(item.XA, item.YA - this.ultraLabel11.Size.Height - iDeltaLabel);
                            this.ultraLabel11.Size = new Size(item.XE - item.XA, this.ultraLabel11.Size.Height);
                            this.ultraLabel11.Text = item.Label;
                        }
                        break;

                    case "Datum Splitt":
                        // Same pattern for the booking date control, which is a calendar control.
                        if (item.Visible)
                        {
                            calDatum.AutoSize = false;
                            calDatum.Visible = true;
                            calDatum.Location = new Point(item.XA, item.YA);
                            calDatum.Size = new Size(item.XE - item.XA, item.YE - item.YA);

                            if (item.TabIndex >= 0)
                            {
                                calDatum.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(calDatum.Name);
                            }
                            else
                                calDatum.TabStop = false;

                            this.ultraLabel7.Visible = true;
                            this.ultraLabel7.AutoSize = false;
                            this.ultraLabel7.Location = new Point(item.XA, item.YA - this.ultraLabel7.Size.Height - iDeltaLabel);
                            this.ultraLabel7.Size = new Size(item.XE - item.XA, this.ultraLabel7.Size.Height);
                            this.ultraLabel7.Text = item.Label;
                        }
                        break;

                    case "Konto Splitt":
                        // Konto gets the same trio as Gegenkonto: editor, lookup button one pixel
                        // to the right, and a name label underneath spanning field plus button.
                        if (item.Visible)
                        {
                            edKonto.AutoSize = false;
                            edKonto.Visible = true;
                            edKonto.Location = new Point(item.XA, item.YA);
                            edKonto.Size = new Size(item.XE - item.XA, item.YE - item.YA);

                            if (item.TabIndex >= 0)
                            {
                                edKonto.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(edKonto.Name);
                            }
                            else
                                edKonto.TabStop = false;

                            this.ultraLabel8.Visible = true;
                            this.ultraLabel8.AutoSize = false;
                            this.ultraLabel8.Location = new Point(item.XA, item.YA - this.ultraLabel8.Size.Height - iDeltaLabel);
                            this.ultraLabel8.Size = new Size(item.XE - item.XA, this.ultraLabel8.Size.Height);
                            this.ultraLabel8.Text = item.Label;

                            btnKonto.Visible = true;
                            // Button position is XE + 1, YA, exactly as for the Gegenkonto button.
                            btnKonto.Location = new Point(item.XE + 1, item.YA);


                            ulKonto.Visible = true;
                            ulKonto.Location = new Point(item.XA, item.YE);
                            // Width again covers the field, the one-pixel gap and the button
                            // width.
                            ulKonto.Size = new Size(item.XE - item.XA + 1 + btnKonto.Size.Width, ulKonto.Size.Height);
                        }
                        break;

                    case "Text Splitt":
                        // Same placement and tab order pattern for the booking text editor.
                        if (item.Visible)
                        {
                            edText.AutoSize = false;
                            edText.Visible = true;
                            edText.Location = new Point(item.XA, item.YA);
                            edText.Size = new Size(item.XE - item.XA, item.YE - item.YA);

                            if (item.TabIndex >= 0)
                            {
                                edText.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(edText.Name);
                            }
                            else
                                edText.TabStop = false;

                            this.ultraLabel9.Visible = true;
                            this.ultraLabel9.AutoSize = false;
                            this.ultraLabel9.Location = new Point(item.XA, item.YA - this.ultraLabel7.Size.Height - iDeltaLabel);
                            this.ultraLabel9.Size = new Size(item.XE - item.XA, this.ultraLabel9.Size.Height);
                            this.ultraLabel9.Text = item.Label;
                        }
                        break;

                    case "U.St.Id Splitt":
                        // Same pattern for the VAT ID editor.
                        if (item.Visible)
                        {
                            edUStID.AutoSize = false;
                            edUStID.Visible = true;
                            edUStID.Location = new Point(item.XA, item.YA);
                            edUStID.Size = new Size(item.XE - item.XA, item.YE - item.YA);

                            if (item.TabIndex >= 0)
                            {
                                edUStID.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(edUStID.Name);
                            }
                            else
                                edUStID.TabStop = false;

                            this.ultraLabel10.Visible = true;
                            this.ultraLabel10.AutoSize = false;
                            this.ultraLabel10.Location = new Point(item.XA, item.YA - this.ultraLabel10.Size.Height - iDeltaLabel);
                            this.ultraLabel10.Size = new Size(item.XE - item.XA, this.ultraLabel10.Size.Height);
                            this.ultraLabel10.Text = item.Label;
                        }
                        break;

                    case "Kost 1 Splitt":
                        // Cost centre 1 also gets the lookup button and name label trio, like
                        // Konto and Gegenkonto.
                        if (item.Visible)
                        {
                            edKost1.AutoSize = false;
                            edKost1.Visible = true;
                            edKost1.Location = new Point(item.XA, item.YA);
                            edKost1.Size = new Size(item.XE - item.XA, item.YE - item.YA);

                            if (item.TabIndex >= 0)
                            {
                                edKost1.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(edKost1.Name);
                            }
                            else
                                edKost1.TabStop = false;

                            this.ultraLabel13.Visible = true;
                            this.ultraLabel13.AutoSize = false;
                            this.ultraLabel13.Location = new Point(item.XA, item.YA - this.ultraLabel13.Size.Height - iDeltaLabel);
                            this.ultraLabel13.Size = new Size(item.XE - item.XA, this.ultraLabel13.Size.Height);
                            this.ultraLabel13.Text = item.Label;

                            ubtnKost1.Visible = true;
                            ubtnKost1.Location = new Point(item.XE + 1, item.YA);

                            ulKost1.Visible = true;
                            ulKost1.Location = new Point(item.XA, item.YE);
                            // Name label width spans field, gap and ubtnKost1, computed the same
                            // way as for the account fields.
                            ulKost1.Size = new Size(item.XE - item.XA + 1 + ubtnKost1.Size.Width, ulKost1.Size.Height);
                        }
                        break;

                    case "Kost 2 Splitt":
                        // Cost centre 2 mirrors cost centre 1 with its own button and name label.
                        if (item.Visible)
                        {
                            edKost2.AutoSize = false;
                            edKost2.Visible = true;
                            edKost2.Location = new Point(item.XA, item.YA);
                            edKost2.Size = new Size(item.XE - item.XA, item.YE - item.YA);

                            if (item.TabIndex >= 0)
                            {
                                edKost2.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(edKost2.Name);
                            }
                            else
                                edKost2.TabStop = false;

                            this.ultraLabel15.Visible = true;
                            this.ultraLabel15.AutoSize = false;
                            this.ultraLabel15.Location = new Point(item.XA, item.YA - this.ultraLabel15.Size.Height - iDeltaLabel);
                            this.ultraLabel15.Size = new Size(item.XE - item.XA, this.ultraLabel15.Size.Height);
                            this.ultraLabel15.Text = item.Label;

                            ubtnKost2.Visible = true;
                            ubtnKost2.Location = new Point(item.XE + 1, item.YA);

                            ulKost2.Visible = true;
                            ulKost2.Location = new Point(item.XA, item.YE);
                            ulKost2.Size = new Size(item.XE - item.XA + 1 + ubtnKost2.Size.Width, ulKost2.Size.Height);
                        }
                        break;

                    case "Kost Wert Splitt":
                        // The "Kost Wert Splitt" entry drives the quantity editor edKostMenge; the
                        // grid handler maps the same entry to the KOSTMENGE column.
                        if (item.Visible)
                        {
                            edKostMenge.AutoSize = false;
                            edKostMenge.Visible = true;
                            edKostMenge.Location = new Point(item.XA, item.YA);
                            edKostMenge.Size = new Size(item.XE - item.XA, item.YE - item.YA);

                            if (item.TabIndex >= 0)
                            {
                                edKostMenge.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(edKostMenge.Name);
                            }
                            else
                                edKostMenge.TabStop = false;

                            this.ultraLabel14.Visible = true;
                            this.ultraLabel14.AutoSize = false;
                            this.ultraLabel14.Location = new Point(item.XA, item.YA - this.ultraLabel14.Size.Height - iDeltaLabel);
                            this.ultraLabel14.Size = new Size(item.XE - item.XA, this.ultraLabel14.Size.Height);
                            this.ultraLabel14.Text = item.Label;
                        }
                        break;

                    case "Belegfeld 2 Splitt":
                        // Same placement pattern for the second document field.
                        if (item.Visible)
                        {
                            edBeleg2.AutoSize = false;
                            edBeleg2.Visible = true;
                            edBeleg2.Location = new Point(item.XA, item.YA);
                            edBeleg2.Size = new Size(item.XE - item.XA, item.YE - item.YA);

                            if (item.TabIndex >= 0)
                            {
                                edBeleg2.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(edBeleg2.Name);
                            }
                            else
                                edBeleg2.TabStop = false;

                            this.ultraLabel16.Visible = true;
                            this.ultraLabel16.AutoSize = false;
                            this.ultraLabel16.Location = new Point(item.XA, item.YA - this.ultraLabel16.Size.Height - iDeltaLabel);
                            this.ultraLabel16.Size = new Size(item.XE - item.XA, this.ultraLabel16.Size.Height);
                            this.ultraLabel16.Text = item.Label;
                        }
                        break;

                    case "Fälligkeit Splitt":
                        // Same pattern for the due date calendar control.
                        if (item.Visible)
                        {
                            calFaelligkeit.AutoSize = false;
                            calFaelligkeit.Visible = true;
                            calFaelligkeit.Location = new Point(item.XA, item.YA);
                            calFaelligkeit.Size = new Size(item.XE - item.XA, item.YE - item.YA);

                            if (item.TabIndex >= 0)
                            {
                                calFaelligkeit.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(calFaelligkeit.Name);
                            }
                            else
                                calFaelligkeit.TabStop = false;

                            this.ultraLabel17.Visible = true;
                            this.ultraLabel17.AutoSize = false;
                            this.ultraLabel17.Location = new Point(item.XA, item.YA - this.ultraLabel17.Size.Height - iDeltaLabel);
                            this.ultraLabel17.Size = new Size(item.XE - item.XA, this.ultraLabel17.Size.Height);
                            this.ultraLabel17.Text = item.Label;
                        }
                        break;

                    case "MWST Splitt":
                        // Same pattern for the VAT combo; the Tag set earlier for BMD stays as it
                        // is, only position, size and tab order change here.
                        if (item.Visible)
                        {
                            cmbMWST.AutoSize = false;
                            cmbMWST.Visible = true;
                            cmbMWST.Location = new Point(item.XA, item.YA);
                            cmbMWST.Size = new Size(item.XE - item.XA, item.YE - item.YA);

                            if (item.TabIndex >= 0)
                            {
                                cmbMWST.TabIndex = item.TabIndex;
                                _strlCtrNames.Add(cmbMWST.Name);
                            }
                            else
                                cmbMWST.TabStop = false;

                            this.ultraLabel18.Visible = true;
                            this.ultraLabel18.AutoSize = false;
                            this.ultraLabel18.Location = new Point(item.XA, item.YA - this.ultraLabel18.Size.Height - iDeltaLabel);
                            this.ultraLabel18.Size = new Size(item.XE - item.XA, this.ultraLabel18.Size.Height);
                            this.ultraLabel18.Text = item.Label;
                        }
                        break;
                    // The ten SYS_STRING entries have no extra button or name label, so they share
                    // IniSpecialField with their own editor and label pair.
                    case "SYS_STRING_01 Splitt":
                        if (item.Visible)
                        {
                            IniSpecialField(edSYS_STRING_01, ulSYS_STRING_01, iDeltaLabel, item);
                        }
                        break;
                    case "SYS_STRING_02 Splitt":
                        if (item.Visible)
                        {
                            IniSpecialField(edSYS_STRING_02, ulSYS_STRING_02, iDeltaLabel, item);
                        }
                        break;
                    case "SYS_STRING_03 Splitt":
                        if (item.Visible)
                        {
                            IniSpecialField(edSYS_STRING_03, ulSYS_STRING_03, iDeltaLabel, item);
                        }
                        break;
                    case "SYS_STRING_04 Splitt":
                        if (item.Visible)
                        {
                            IniSpecialField(edSYS_STRING_04, ulSYS_STRING_04, iDeltaLabel, item);
                        }
                        break;
                    case "SYS_STRING_05 Splitt":
                        if (item.Visible)
                        {
                            IniSpecialField(edSYS_STRING_05, ulSYS_STRING_05, iDeltaLabel, item);
                        }
                        break;

                    case "SYS_STRING_06 Splitt":
                        if (item.Visible)
                        {
                            IniSpecialField(edSYS_STRING_06, ulSYS_STRING_06, iDeltaLabel, item);
                        }
                        break;
                    case "SYS_STRING_07 Splitt":
                        if (item.Visible)
                        {
                            IniSpecialField(edSYS_STRING_07, ulSYS_STRING_07, iDeltaLabel, item);
                        }
                        break;
                    case "SYS_STRING_08 Splitt":
                        if (item.Visible)
                        {
                            IniSpecialField(edSYS_STRING_08, ulSYS_STRING_08, iDeltaLabel, item);
                        }
                        break;
                    case "SYS_STRING_09 Splitt":
                        if (item.Visible)
                        {
                            IniSpecialField(edSYS_STRING_09, ulSYS_STRING_09, iDeltaLabel, item);
                        }
                        break;
                    case "SYS_STRING_10 Splitt":
                        if (item.Visible)
                        {
                            IniSpecialField(edSYS_STRING_10, ulSYS_STRING_10, iDeltaLabel, item);
                        }
                        break;
                    // The five SYS_DATUM entries use calendar controls but the same generic
                    // placement as the string fields.
                    case "SYS_DATUM_01 Splitt":
                        if (item.Visible)
                        {
                            IniSpecialField(calSYS_DATUM_01, ulSYS_DATUM_01, iDeltaLabel, item);
                        }
                        break;
                    case "SYS_DATUM_02 Splitt":
                        if (item.Visible)
                        {
                            IniSpecialField(calSYS_DATUM_02, ulSYS_DATUM_02, iDeltaLabel, item);
                        }
                        break;
                    case "SYS_DATUM_03 Splitt":
                        if (item.Visible)
                        {
                            IniSpecialField(calSYS_DATUM_03, ulSYS_DATUM_03, iDeltaLabel, item);
                        }
                        break;
                    case "SYS_DATUM_04 Splitt":
                        if (item.Visible)
                        {
                            IniSpecialField(calSYS_DATUM_04, ulSYS_DATUM_04, iDeltaLabel, item);
                        }
                        break;
                    case "SYS_DATUM_05 Splitt":
                        if (item.Visible)
                        {
                            IniSpecialField(calSYS_DATUM_05, ulSYS_DATUM_05, iDeltaLabel, item);
                        }
                        break;
                    // Any other name, including names without the " Splitt" suffix, is skipped
                    // here and, through the flag, left out of the bottom-edge calculation.
                    default:
                        blnIsOKField = false;
                        break;
                }

                // Only entries that are both visible and recognised move the bounds; the single &
                // evaluates both flags but gives the same result as && here.
                if (item.Visible & blnIsOKField)
                {
                    if (maxX < item.XE) maxX = item.XE;
                    // Keeps the largest bottom edge, so the grid below goes under the lowest field
                    // no matter in which order the entries arrive.
                    if (maxY < item.YE) maxY = item.YE;
                }
            }

            // Shown again after the hide-all loop; its X position stays as designed and only Y
            // moves.
            this.udg_SplitBuch.Visible = true;
            this.udg_SplitBuch.Location = new Point(this.udg_SplitBuch.Location.X, maxY + 17);
            // Example: a lowest field edge of 300 puts the grid at Y = 317; with a grid height of
            // 200, maxY becomes 300 + 17 + 200 = 517.
            maxY = maxY + 17 +  udg_SplitBuch.Size.Height;

            butUserSave.Visible = true;
            // The save button sits 17 pixels below the grid at the fixed X of 101; with maxY = 517
            // it lands at (101, 534), replacing the designer position.
            butUserSave.Location = new Point(101, maxY + 17);

            #endregion

            // Same scaling base and name as in InitializeComponent, set again together with the
            // rebuilt layout.
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Name = "StaticCustomMaskSplit";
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
            ((System.ComponentModel.ISupportInitialize)(this.cmbMWST)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udg_SplitBuch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dSBewegungsDaten1)).EndInit();
            // ResumeLayout(false) ends the suspension without an immediate layout, and
            // PerformLayout then runs one layout for all of the changes above.
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Generic placement for fields without a lookup button: same rules as the explicit cases
        /// (corner coordinates to location and size, non-negative tab index registers the control
        /// name, otherwise no tab stop, label above the field with the iDeltaLabel offset).
        /// </summary>
        void IniSpecialField(Control edCtrl, Infragistics.Win.Misc.UltraLabel ulCtrl, int iDeltaLabel, FieldElement item)
        {
            edCtrl.AutoSize = false;
            edCtrl.Visible = true;
            edCtrl.Location = new Point(item.XA, item.YA);
            edCtrl.Size = new Size(item.XE - item.XA, item.YE - item.YA);

            if (item.TabIndex >= 0)
            {
                edCtrl.TabIndex = item.TabIndex;
                // Registers the name in the shared _strlCtrNames list, in the tab order that the
                // caller's sorted loop supplies.
                _strlCtrNames.Add(edCtrl.Name);
            }
            else
                edCtrl.TabStop = false;

            ulCtrl.Visible = true;
            ulCtrl.AutoSize = false;
            // Example: YA = 200, label height 14, iDeltaLabel = -2 gives a label Y of 200 - 14 + 2
            // = 188.
            ulCtrl.Location = new Point(item.XA, item.YA - ulCtrl.Size.Height - iDeltaLabel);
            ulCtrl.Size = new Size(item.XE - item.XA, ulCtrl.Size.Height);
            ulCtrl.Text = item.Label;
        }

        /// <summary>
        /// Configures band 0's columns from the cached configuration: every column is hidden first,
        /// then each recognised entry captions its column and shows it only if the entry is
        /// visible; the creation and short-code columns are always shown, and in debug mode so are
        /// two technical columns.
        /// </summary>
        private void udg_SplitBuch_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            //erstmal alle Spalten ausblenden
            foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn item in udg_SplitBuch.DisplayLayout.Bands[0].Columns)
            {
                // Starting from all hidden means only columns named by a visible configuration
                // entry, plus the ones forced at the end, appear in the grid.
                item.Hidden = true;
            }

            // Entries are read in configuration order; order matters only because "Umsatz Splitt"
            // also sets the SH column's visibility, while "SH Splitt" sets just its caption.
            foreach (FieldElement item in _configObject.Fields)
            {
                switch (item.Name)
                {
                    // These entries have mask controls but no grid column handled here, so their
                    // columns stay hidden.
                    case "Währung Splitt":
                        break;
                    case "Umsatz Splitt":
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["BRUTTOVIEW"].Header.Caption = item.Label;                       
                        // The amount column and the debit/credit column are shown or hidden
                        // together, following the amount entry's Visible flag.
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["BRUTTOVIEW"].Hidden = (item.Visible == false);
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["SH"].Hidden = (item.Visible == false);
                        break;
                    case "SH Splitt":
                        // Only the caption changes, so the SH column's visibility is whatever the
                        // "Umsatz Splitt" entry decided, or hidden if that entry is missing.
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["SH"].Header.Caption = item.Label;                        
                        break;
                    case "BU Splitt":
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["SL_BU"].Header.Caption = item.Label;
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["SL_BU"].Hidden = (item.Visible == false);
                        break;
                    case "Gegenkonto Splitt":
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["GKONTO"].Header.Caption = item.Label;
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["GKONTO"].Hidden = (item.Visible == false);
                        break;
                    case "Belegfeld 1 Splitt":
                        break;
                    // "Datum" and "Konto" without the suffix leave their columns hidden; the
                    // Splitt variants of these names are not handled here, so those columns stay
                    // hidden too.
                    case "Datum":
                        break;
                    case "Konto":
                        break;
                    case "Text Splitt":
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["BUTEXT"].Header.Caption = item.Label;
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["BUTEXT"].Hidden = (item.Visible == false);
                        break;
                    case "U.St.Id Splitt":
                        break;
                    case "Kost 1 Splitt":
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["KOST1"].Header.Caption = item.Label;
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["KOST1"].Hidden = (item.Visible == false);
                        break;
                    case "Kost 2 Splitt":
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["KOST2"].Header.Caption = item.Label;
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["KOST2"].Hidden = (item.Visible == false);
                        break;
                    case "Kost Wert Splitt":
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["KOSTMENGE"].Header.Caption = item.Label;
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["KOSTMENGE"].Hidden = (item.Visible == false);
                        break;
                    case "Belegfeld 2 Splitt":
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["BELEGFELD2"].Header.Caption = item.Label;
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["BELEGFELD2"].Hidden = (item.Visible == false);
                        break;
                    case "Fälligkeit Splitt":
                        break;
                    case "MWST Splitt":
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["MWST"].Header.Caption = item.Label;
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["MWST"].Hidden = (item.Visible == false);
                        break;
                    // Net amount and UKNR exist only as grid columns; the mask layout has no
                    // control for these names.
                    case "Netto Splitt":
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["NETTOVIEW"].Header.Caption = item.Label;
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["NETTOVIEW"].Hidden = (item.Visible == false);
                        break;
                    case "UKNR Splitt":
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["UKNR"].Header.Caption = item.Label;
                        this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["UKNR"].Hidden = (item.Visible == false);
                        break;
                    case "SYS_STRING_01 Splitt":
                        // Each SYS entry maps to the grid column of the same name without the "
                        // Splitt" suffix.
                        SetViewColumnSettings(item, "SYS_STRING_01");
                        break;
                    case "SYS_STRING_02 Splitt":
                        SetViewColumnSettings(item, "SYS_STRING_02");
                        break;
                    case "SYS_STRING_03 Splitt":
                        SetViewColumnSettings(item, "SYS_STRING_03");
                        break;
                    case "SYS_STRING_04 Splitt":
                        SetViewColumnSettings(item, "SYS_STRING_04");
                        break;
                    case "SYS_STRING_05 Splitt":
                        SetViewColumnSettings(item, "SYS_STRING_05");
                        break;
                    case "SYS_STRING_06 Splitt":
                        SetViewColumnSettings(item, "SYS_STRING_06");
                        break;
                    case "SYS_STRING_07 Splitt":
                        SetViewColumnSettings(item, "SYS_STRING_07");
                        break;
                    case "SYS_STRING_08 Splitt":
                        SetViewColumnSettings(item, "SYS_STRING_08");
                        break;
                    case "SYS_STRING_09 Splitt":
                        SetViewColumnSettings(item, "SYS_STRING_09");
                        break;
                    case "SYS_STRING_10 Splitt":
                        SetViewColumnSettings(item, "SYS_STRING_10");
                        break;
                    case "SYS_DATUM_01 Splitt":
                        SetViewColumnSettings(item, "SYS_DATUM_01");
                        break;
                    case "SYS_DATUM_02 Splitt":
                        SetViewColumnSettings(item, "SYS_DATUM_02");
                        break;
                    case "SYS_DATUM_03 Splitt":
                        SetViewColumnSettings(item, "SYS_DATUM_03");
                        break;
                    case "SYS_DATUM_04 Splitt":
                        SetViewColumnSettings(item, "SYS_DATUM_04");
                        break;
                    case "SYS_DATUM_05 Splitt":
                        SetViewColumnSettings(item, "SYS_DATUM_05");
                        break;


                    // The configuration may caption and show these two columns; if it hides them
                    // or omits them, the checks after the loop show them anyway.
                    case "ERSTELLT":
                        SetViewColumnSettings(item, "ERSTELLT");
                        break;
                    case "KUERZEL":
                        SetViewColumnSettings(item, "KUERZEL");
                        break;
                    default:
                        break;
                }
            }

            //zum Schluss zwangsanzeigen
            if (this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["ERSTELLT"].Hidden)
            {
                // Reached only when the column is still hidden, so any caption set by the
                // configuration is replaced by the default "Erstellt".
                this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["ERSTELLT"].Header.Caption = "Erstellt";
                this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["ERSTELLT"].Hidden = false;
            }

            //zum Schluss zwangsanzeigen
            if (this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["KUERZEL"].Hidden)
            {
                // Same forced display for the short-code column with the default caption "Kürzel".
                this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["KUERZEL"].Header.Caption = "Kürzel";
                this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["KUERZEL"].Hidden = false;
            }

            // In debug mode WF_ID and POS are shown with captions marking them as debug columns;
            // without it they stay hidden from the first loop.
            if (_isDebugMode)
            {
                this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["WF_ID"].Header.Caption = "WF_ID (Debugmodus)";
                this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["WF_ID"].Hidden = false;
                this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["POS"].Header.Caption = "Pos (Debugmodus)";
                this.udg_SplitBuch.DisplayLayout.Bands[0].Columns["POS"].Hidden = false;
            }

        }

        /// <summary>
        /// Captions the named column with the entry's label and hides it when the entry is
        /// invisible; the column key must exist in band 0.
        /// </summary>
        void SetViewColumnSettings(FieldElement item, string sColumnName)
        {
            this.udg_SplitBuch.DisplayLayout.Bands[0].Columns[sColumnName].Header.Caption = item.Label;
            this.udg_SplitBuch.DisplayLayout.Bands[0].Columns[sColumnName].Hidden = (item.Visible == false);
        }

        /// <summary>
        /// Applies the Enabled flags from the configuration to visible controls, after the base
        /// class has set its own states.
        /// </summary>
        protected override void SetFieldsActivatedState()
        {
            // The base call comes first so that, for visible recognised entries, the configuration
            // has the last word on the Enabled state.
            base.SetFieldsActivatedState();

            // The configuration is loaded again here instead of reusing _configObject, so this
            // method reads its own copy of the configuration.
            FieldInputMaskConfig configObject = ((BaseModulContext)Context).SystemContext.Data.GetStaticCustomMaskConfig();
            FieldElement[] lst = configObject.Fields.OrderBy(c => c.TabIndex).ToArray();

            // Enabled flags are applied only when ApendedFieldsInMask is set; otherwise the states
            // from the base call stay unchanged.
            if (configObject != null && ((BaseModulContext)Context).SystemContext.Data.ApendedFieldsInMask)
            {
                foreach (FieldElement item in lst)
                {
                    switch (item.Name)
                    {
                        // "Währung" without the suffix disables the currency combo whatever the
                        // entry's Visible and Enabled flags are; the layout loop uses "Währung
                        // Splitt" for the same combo.
                        case "Währung":
                            cmbWKZ.Enabled = false;
                            break;
                        case "Umsatz Splitt":
                            // Invisible entries are skipped, so a hidden control keeps the Enabled
                            // state the base call gave it.
                            if (item.Visible)
                                edUmsatz.Enabled = item.Enabled;
                            break;
                        case "SH Splitt":
                            if (item.Visible)
                                edSH.Enabled = item.Enabled;
                            break;
                        case "BU Splitt":
                            if (item.Visible)
                                edBU.Enabled = item.Enabled;
                            break;
                        case "Gegenkonto Splitt":
                            if (item.Visible)
                            {
                                // The lookup button follows the editor, so a disabled account
                                // field cannot be filled through its button either.
                                edGKonto.Enabled = item.Enabled;
                                butGKonto.Enabled = item.Enabled;
                            }
                            break;
                        // These names are accepted but change nothing; names not listed at all are
                        // ignored as well, since the switch has no default branch.
                        case "Belegfeld 1":
                            break;
                        case "Datum":
                            break;
                        case "Konto":
                            break;
                        case "Text Splitt":
                            if (item.Visible)
                                edText.Enabled = item.Enabled;
                            break;
                        case "U.St.Id":
                            break;
                        case "Kost 1 Splitt":
                            if (item.Visible)
                            {
                                edKost1.Enabled = item.Enabled;
                                // Cost centre buttons follow their editors in the same way as the
                                // Gegenkonto button.
                                ubtnKost1.Enabled = item.Enabled;
                            }
                            break;
                        case "Kost 2 Splitt":
                            if (item.Visible)
                            {
                                edKost2.Enabled = item.Enabled;
                                ubtnKost2.Enabled = item.Enabled;
                            }
                            break;
                        case "Kost Wert Splitt":
                            if (item.Visible)
                                edKostMenge.Enabled = item.Enabled;
                            break;
                        case "Belegfeld 2 Splitt":
                            if (item.Visible)
                                edBeleg2.Enabled = item.Enabled;
                            break;
                        case "Fälligkeit Splitt":
                            if (item.Visible)
                                calFaelligkeit.Enabled = item.Enabled;
                            break;
                        case "MWST Splitt":
                            if (item.Visible)
                                cmbMWST.Enabled = item.Enabled;
                            break;
                        case "SYS_STRING_01 Splitt":
                            // SYS fields go through the shared helper, which uses the same
                            // visible-only rule as the explicit cases.
                            SetCustomSplitFieldEnabling(item, edSYS_STRING_01);
                            break;
                        case "SYS_STRING_02 Splitt":
                            SetCustomSplitFieldEnabling(item, edSYS_STRING_02);
                            break;
                        case "SYS_STRING_03 Splitt":
                            SetCustomSplitFieldEnabling(item, edSYS_STRING_03);
                            break;
                        case "SYS_STRING_04 Splitt":
                            SetCustomSplitFieldEnabling(item, edSYS_STRING_04);
                            break;
                        case "SYS_STRING_05 Splitt":
                            SetCustomSplitFieldEnabling(item, edSYS_STRING_05);
                            break;
                        case "SYS_STRING_06 Splitt":
                            SetCustomSplitFieldEnabling(item, edSYS_STRING_06);
                            break;
                        case "SYS_STRING_07 Splitt":
                            SetCustomSplitFieldEnabling(item, edSYS_STRING_07);
                            break;
                        case "SYS_STRING_08 Splitt":
                            SetCustomSplitFieldEnabling(item, edSYS_STRING_08);
                            break;
                        case "SYS_STRING_09 Splitt":
                            SetCustomSplitFieldEnabling(item, edSYS_STRING_09);
                            break;
                        case "SYS_STRING_10 Splitt":
                            SetCustomSplitFieldEnabling(item, edSYS_STRING_10);
                            break;
                        case "SYS_DATUM_01 Splitt":
                            SetCustomSplitFieldEnabling(item, calSYS_DATUM_01);
                            break;
                        case "SYS_DATUM_02 Splitt":
                            SetCustomSplitFieldEnabling(item, calSYS_DATUM_02);
                            break;
                        case "SYS_DATUM_03 Splitt":
                            SetCustomSplitFieldEnabling(item, calSYS_DATUM_03);
                            break;
                        case "SYS_DATUM_04 Splitt":
                            SetCustomSplitFieldEnabling(item, calSYS_DATUM_04);
                            break;
                        case "SYS_DATUM_05 Splitt":
                            SetCustomSplitFieldEnabling(item, calSYS_DATUM_05);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the entry's Enabled flag onto the control only when the entry is visible; for an
        /// invisible entry the control is left as it is.
        /// </summary>
        void SetCustomSplitFieldEnabling(FieldElement item, Control ctrl)
        {
            if (item.Visible)
                ctrl.Enabled = item.Enabled;
        }

        #endregion

        #region Generated Code

        /// <summary> 
        /// Die erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only on an explicit Dispose, not from a finalizer;
            // the base class disposal always runs afterwards.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);

        }

        #region Vom Komponenten-Designer generierter Code


        /// <summary>
        /// Designer setup: sets the calendar background colours, the grid's appearance and
        /// InitializeLayout handler, a default save button position and the control name, all
        /// between paired BeginInit/EndInit and SuspendLayout/ResumeLayout calls. The save button
        /// position (101, 597) is only a starting value that InitStaticCustomMaskSplit replaces.
        /// </summary>
        private void InitializeComponent()
        {
            Appearance appearance1 = new Appearance();
            Appearance appearance2 = new Appearance();
            Appearance appearance3 = new Appearance();
            Appearance appearance4 = new Appearance();
            Appearance appearance5 = new Appearance();
            Appearance appearance6 = new Appearance();
            Appearance appearance7 = new Appearance();
            Appearance appearance8 = new Appearance();
            Appearance appearance9 = new Appearance();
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
            ((System.ComponentModel.ISupportInitialize)(this.cmbMWST)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udg_SplitBuch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dSBewegungsDaten1)).BeginInit();
            this.SuspendLayout();
            this.calDatum.BackColor = System.Drawing.SystemColors.Control;
            this.calFaelligkeit.BackColor = System.Drawing.SystemColors.Control;
            // 
            // udg_SplitBuch
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.udg_SplitBuch.DisplayLayout.Appearance = appearance1;
            this.udg_SplitBuch.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.udg_SplitBuch.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.udg_SplitBuch.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.udg_SplitBuch.DisplayLayout.GroupByBox.Hidden = true;
            this.udg_SplitBuch.DisplayLayout.MaxColScrollRegions = 1;
            this.udg_SplitBuch.DisplayLayout.MaxRowScrollRegions = 1;
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.udg_SplitBuch.DisplayLayout.Override.ActiveCellAppearance = appearance2;
            appearance3.BackColor = System.Drawing.SystemColors.Highlight;
            appearance3.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.udg_SplitBuch.DisplayLayout.Override.ActiveRowAppearance = appearance3;
            this.udg_SplitBuch.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.udg_SplitBuch.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            this.udg_SplitBuch.DisplayLayout.Override.CardAreaAppearance = appearance4;
            appearance5.BorderColor = System.Drawing.Color.Silver;
            appearance5.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.udg_SplitBuch.DisplayLayout.Override.CellAppearance = appearance5;
            this.udg_SplitBuch.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.udg_SplitBuch.DisplayLayout.Override.CellPadding = 0;
            this.udg_SplitBuch.DisplayLayout.Override.GroupByColumnsHidden = Infragistics.Win.DefaultableBoolean.True;
            appearance6.BackColor = System.Drawing.SystemColors.Control;
            appearance6.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance6.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance6.BorderColor = System.Drawing.SystemColors.Window;
            this.udg_SplitBuch.DisplayLayout.Override.GroupByRowAppearance = appearance6;
            appearance7.TextHAlignAsString = "Left";
            this.udg_SplitBuch.DisplayLayout.Override.HeaderAppearance = appearance7;
            this.udg_SplitBuch.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.udg_SplitBuch.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            this.udg_SplitBuch.DisplayLayout.Override.RowAppearance = appearance8;
            this.udg_SplitBuch.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.udg_SplitBuch.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance9.BackColor = System.Drawing.SystemColors.ControlLight;
            this.udg_SplitBuch.DisplayLayout.Override.TemplateAddRowAppearance = appearance9;
            this.udg_SplitBuch.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.udg_SplitBuch.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.udg_SplitBuch.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.udg_SplitBuch.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.udg_SplitBuch_InitializeLayout);
            // 
            // butUserSave
            // 
            this.butUserSave.Location = new System.Drawing.Point(101, 597);
            // 
            // StaticCustomMaskSplit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);            
            this.Name = "StaticCustomMaskSplit";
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
            ((System.ComponentModel.ISupportInitialize)(this.cmbMWST)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udg_SplitBuch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dSBewegungsDaten1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
    }
}
