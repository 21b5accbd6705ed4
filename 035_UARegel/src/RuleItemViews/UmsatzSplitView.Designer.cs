namespace UARegel.RuleItemViews
{
    partial class UmsatzSplitView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UmsatzSplitView));
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.stdRuleItemViewer1 = new StdRuleItemViewer();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.labelUKNR = new Infragistics.Win.Misc.UltraLabel();
            this.utUKNR = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ucSH = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.rbAutoSH = new System.Windows.Forms.RadioButton();
            this.rbStaticSH = new System.Windows.Forms.RadioButton();
            this.utbText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulText = new Infragistics.Win.Misc.UltraLabel();
            this.cmbMWST = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ulKost2Bez = new Infragistics.Win.Misc.UltraLabel();
            this.ulKost1Bez = new Infragistics.Win.Misc.UltraLabel();
            this.butKost1 = new System.Windows.Forms.Button();
            this.butKost2 = new System.Windows.Forms.Button();
            this.uteBU = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.uteGegenkonto = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnSearchGegenkonto = new System.Windows.Forms.Button();
            this.uteKost1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.uteKost2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulGKontoBez = new Infragistics.Win.Misc.UltraLabel();
            this.ulSteuer = new Infragistics.Win.Misc.UltraLabel();
            this.ulGegenkonto = new Infragistics.Win.Misc.UltraLabel();
            this.ulKost1 = new Infragistics.Win.Misc.UltraLabel();
            this.ulKost2 = new Infragistics.Win.Misc.UltraLabel();
            this.ulBU = new Infragistics.Win.Misc.UltraLabel();
            this.gbUmsatzart = new System.Windows.Forms.GroupBox();
            this.rbNetto = new System.Windows.Forms.RadioButton();
            this.rbBrutto = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.utUKNR)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ucSH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.utbText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMWST)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteBU)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteGegenkonto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteKost1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteKost2)).BeginInit();
            this.gbUmsatzart.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(261, 349);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.stdRuleItemViewer1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(253, 323);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Allgemein";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // stdRuleItemViewer1
            // 
            this.stdRuleItemViewer1.ActiveRule = RulePart.PatternSearchArea;
            this.stdRuleItemViewer1.AnkerText = "";
            this.stdRuleItemViewer1.AutoSize = true;
            this.stdRuleItemViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stdRuleItemViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stdRuleItemViewer1.Location = new System.Drawing.Point(3, 3);
            this.stdRuleItemViewer1.LokalAnchorSearchArea = true;
            this.stdRuleItemViewer1.MusterText = "";
            this.stdRuleItemViewer1.Name = "stdRuleItemViewer1";
            this.stdRuleItemViewer1.Size = new System.Drawing.Size(247, 317);
            this.stdRuleItemViewer1.TabIndex = 0;
            this.stdRuleItemViewer1.WKZ = "";
            this.stdRuleItemViewer1.WKZIsEnabled = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.labelUKNR);
            this.tabPage2.Controls.Add(this.utUKNR);
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Controls.Add(this.utbText);
            this.tabPage2.Controls.Add(this.ulText);
            this.tabPage2.Controls.Add(this.cmbMWST);
            this.tabPage2.Controls.Add(this.ulKost2Bez);
            this.tabPage2.Controls.Add(this.ulKost1Bez);
            this.tabPage2.Controls.Add(this.butKost1);
            this.tabPage2.Controls.Add(this.butKost2);
            this.tabPage2.Controls.Add(this.uteBU);
            this.tabPage2.Controls.Add(this.uteGegenkonto);
            this.tabPage2.Controls.Add(this.btnSearchGegenkonto);
            this.tabPage2.Controls.Add(this.uteKost1);
            this.tabPage2.Controls.Add(this.uteKost2);
            this.tabPage2.Controls.Add(this.ulGKontoBez);
            this.tabPage2.Controls.Add(this.ulSteuer);
            this.tabPage2.Controls.Add(this.ulGegenkonto);
            this.tabPage2.Controls.Add(this.ulKost1);
            this.tabPage2.Controls.Add(this.ulKost2);
            this.tabPage2.Controls.Add(this.ulBU);
            this.tabPage2.Controls.Add(this.gbUmsatzart);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(253, 323);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Kontierungsvorschlag";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // labelUKNR
            // 
            appearance1.TextHAlignAsString = "Left";
            this.labelUKNR.Appearance = appearance1;
            this.labelUKNR.Location = new System.Drawing.Point(131, 148);
            this.labelUKNR.Name = "labelUKNR";
            this.labelUKNR.Size = new System.Drawing.Size(67, 14);
            this.labelUKNR.TabIndex = 41;
            this.labelUKNR.Text = "UKNR";
            this.labelUKNR.Visible = false;
            // 
            // utUKNR
            // 
            this.utUKNR.AutoSize = false;
            this.utUKNR.Location = new System.Drawing.Point(130, 162);
            this.utUKNR.MaxLength = 8;
            this.utUKNR.Name = "utUKNR";
            this.utUKNR.Size = new System.Drawing.Size(69, 21);
            this.utUKNR.TabIndex = 40;
            this.utUKNR.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDIPlus;
            this.utUKNR.Visible = false;
            this.utUKNR.ValueChanged += new System.EventHandler(this.utUKNR_ValueChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucSH);
            this.groupBox1.Controls.Add(this.rbAutoSH);
            this.groupBox1.Controls.Add(this.rbStaticSH);
            this.groupBox1.Location = new System.Drawing.Point(9, 55);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(189, 45);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Buchungsart (S/H)";
            this.groupBox1.Enter += new System.EventHandler(this.GroupBox1_Enter);
            // 
            // ucSH
            // 
            this.ucSH.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            this.ucSH.AutoSize = false;
            this.ucSH.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem1.DataValue = "SOLL";
            valueListItem1.DisplayText = "S";
            valueListItem2.DataValue = "HABEN";
            valueListItem2.DisplayText = "H";
            this.ucSH.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.ucSH.LimitToList = true;
            this.ucSH.Location = new System.Drawing.Point(145, 15);
            this.ucSH.Name = "ucSH";
            this.ucSH.Nullable = false;
            this.ucSH.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ucSH.ShowOverflowIndicator = true;
            this.ucSH.Size = new System.Drawing.Size(42, 21);
            this.ucSH.TabIndex = 40;
            this.ucSH.Tag = "STEUERSATZ";
            this.ucSH.SelectionChanged += new System.EventHandler(this.UcSH_SelectionChanged);
            // 
            // rbAutoSH
            // 
            this.rbAutoSH.AutoSize = true;
            this.rbAutoSH.Location = new System.Drawing.Point(6, 17);
            this.rbAutoSH.Name = "rbAutoSH";
            this.rbAutoSH.Size = new System.Drawing.Size(47, 17);
            this.rbAutoSH.TabIndex = 1;
            this.rbAutoSH.TabStop = true;
            this.rbAutoSH.Text = "Auto";
            this.rbAutoSH.UseVisualStyleBackColor = true;
            this.rbAutoSH.CheckedChanged += new System.EventHandler(this.RbAutoSH_CheckedChanged);
            // 
            // rbStaticSH
            // 
            this.rbStaticSH.AutoSize = true;
            this.rbStaticSH.Location = new System.Drawing.Point(78, 17);
            this.rbStaticSH.Name = "rbStaticSH";
            this.rbStaticSH.Size = new System.Drawing.Size(68, 17);
            this.rbStaticSH.TabIndex = 41;
            this.rbStaticSH.TabStop = true;
            this.rbStaticSH.Text = "Vorgabe:";
            this.rbStaticSH.UseVisualStyleBackColor = true;
            this.rbStaticSH.CheckedChanged += new System.EventHandler(this.RbStaticSH_CheckedChanged);
            // 
            // utbText
            // 
            this.utbText.AutoSize = false;
            this.utbText.Location = new System.Drawing.Point(9, 275);
            this.utbText.MaxLength = 255;
            this.utbText.Name = "utbText";
            this.utbText.Size = new System.Drawing.Size(190, 21);
            this.utbText.TabIndex = 38;
            this.utbText.Tag = "TEXT";
            this.utbText.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDIPlus;
            // 
            // ulText
            // 
            appearance2.TextHAlignAsString = "Left";
            this.ulText.Appearance = appearance2;
            this.ulText.Location = new System.Drawing.Point(8, 260);
            this.ulText.Name = "ulText";
            this.ulText.Size = new System.Drawing.Size(113, 15);
            this.ulText.TabIndex = 39;
            this.ulText.Text = "Text";
            // 
            // cmbMWST
            // 
            this.cmbMWST.AutoSize = false;
            this.cmbMWST.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbMWST.Location = new System.Drawing.Point(131, 119);
            this.cmbMWST.Name = "cmbMWST";
            this.cmbMWST.NullText = "0,00";
            this.cmbMWST.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbMWST.Size = new System.Drawing.Size(68, 21);
            this.cmbMWST.TabIndex = 23;
            this.cmbMWST.Tag = "STEUERSATZ";
            // 
            // ulKost2Bez
            // 
            appearance3.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance3.TextVAlignAsString = "Bottom";
            this.ulKost2Bez.Appearance = appearance3;
            this.ulKost2Bez.Location = new System.Drawing.Point(105, 240);
            this.ulKost2Bez.Name = "ulKost2Bez";
            this.ulKost2Bez.Size = new System.Drawing.Size(100, 14);
            this.ulKost2Bez.TabIndex = 37;
            this.ulKost2Bez.Text = "Kost 2";
            this.ulKost2Bez.WrapText = false;
            // 
            // ulKost1Bez
            // 
            appearance4.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance4.TextVAlignAsString = "Bottom";
            this.ulKost1Bez.Appearance = appearance4;
            this.ulKost1Bez.Location = new System.Drawing.Point(9, 240);
            this.ulKost1Bez.Name = "ulKost1Bez";
            this.ulKost1Bez.Size = new System.Drawing.Size(94, 14);
            this.ulKost1Bez.TabIndex = 36;
            this.ulKost1Bez.Text = "Kost 1";
            this.ulKost1Bez.WrapText = false;
            // 
            // butKost1
            // 
            this.butKost1.Image = ((System.Drawing.Image)(resources.GetObject("butKost1.Image")));
            this.butKost1.Location = new System.Drawing.Point(75, 216);
            this.butKost1.Name = "butKost1";
            this.butKost1.Size = new System.Drawing.Size(26, 21);
            this.butKost1.TabIndex = 27;
            this.butKost1.UseVisualStyleBackColor = true;
            this.butKost1.Click += new System.EventHandler(this.butKost1_Click);
            // 
            // butKost2
            // 
            this.butKost2.Image = ((System.Drawing.Image)(resources.GetObject("butKost2.Image")));
            this.butKost2.Location = new System.Drawing.Point(172, 216);
            this.butKost2.Name = "butKost2";
            this.butKost2.Size = new System.Drawing.Size(26, 21);
            this.butKost2.TabIndex = 29;
            this.butKost2.UseVisualStyleBackColor = true;
            this.butKost2.Click += new System.EventHandler(this.butKost2_Click);
            // 
            // uteBU
            // 
            this.uteBU.AutoSize = false;
            this.uteBU.Location = new System.Drawing.Point(9, 119);
            this.uteBU.MaxLength = 5;
            this.uteBU.Name = "uteBU";
            this.uteBU.Size = new System.Drawing.Size(116, 21);
            this.uteBU.TabIndex = 22;
            this.uteBU.Tag = "BU";
            this.uteBU.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDIPlus;
            // 
            // uteGegenkonto
            // 
            this.uteGegenkonto.AutoSize = false;
            this.uteGegenkonto.Location = new System.Drawing.Point(9, 161);
            this.uteGegenkonto.MaxLength = 35;
            this.uteGegenkonto.MinimumSize = new System.Drawing.Size(47, 21);
            this.uteGegenkonto.Name = "uteGegenkonto";
            this.uteGegenkonto.Nullable = false;
            this.uteGegenkonto.Size = new System.Drawing.Size(89, 21);
            this.uteGegenkonto.TabIndex = 24;
            this.uteGegenkonto.Tag = "Gegenkonto";
            this.uteGegenkonto.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDIPlus;
            this.uteGegenkonto.Leave += new System.EventHandler(this.uteGegenkonto_Leave_1);
            // 
            // btnSearchGegenkonto
            // 
            this.btnSearchGegenkonto.Image = global::UARegel.Properties.Resources.icon31;
            this.btnSearchGegenkonto.Location = new System.Drawing.Point(99, 161);
            this.btnSearchGegenkonto.Name = "btnSearchGegenkonto";
            this.btnSearchGegenkonto.Size = new System.Drawing.Size(26, 21);
            this.btnSearchGegenkonto.TabIndex = 25;
            this.btnSearchGegenkonto.UseVisualStyleBackColor = true;
            this.btnSearchGegenkonto.Click += new System.EventHandler(this.btnSearchGegenkonto_Click);
            // 
            // uteKost1
            // 
            this.uteKost1.AutoSize = false;
            this.uteKost1.Location = new System.Drawing.Point(9, 216);
            this.uteKost1.MaxLength = 8;
            this.uteKost1.Name = "uteKost1";
            this.uteKost1.Size = new System.Drawing.Size(65, 21);
            this.uteKost1.TabIndex = 26;
            this.uteKost1.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDIPlus;
            this.uteKost1.Leave += new System.EventHandler(this.uteKost1_Leave);
            // 
            // uteKost2
            // 
            this.uteKost2.AutoSize = false;
            this.uteKost2.Location = new System.Drawing.Point(106, 216);
            this.uteKost2.MaxLength = 8;
            this.uteKost2.Name = "uteKost2";
            this.uteKost2.Size = new System.Drawing.Size(65, 21);
            this.uteKost2.TabIndex = 28;
            this.uteKost2.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDIPlus;
            this.uteKost2.Leave += new System.EventHandler(this.uteKost2_Leave);
            // 
            // ulGKontoBez
            // 
            appearance5.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance5.TextVAlignAsString = "Bottom";
            this.ulGKontoBez.Appearance = appearance5;
            this.ulGKontoBez.Location = new System.Drawing.Point(9, 183);
            this.ulGKontoBez.Name = "ulGKontoBez";
            this.ulGKontoBez.Size = new System.Drawing.Size(189, 14);
            this.ulGKontoBez.TabIndex = 35;
            this.ulGKontoBez.Text = "G.Konto";
            this.ulGKontoBez.WrapText = false;
            // 
            // ulSteuer
            // 
            appearance6.TextHAlignAsString = "Left";
            this.ulSteuer.Appearance = appearance6;
            this.ulSteuer.Location = new System.Drawing.Point(130, 104);
            this.ulSteuer.Name = "ulSteuer";
            this.ulSteuer.Size = new System.Drawing.Size(68, 13);
            this.ulSteuer.TabIndex = 30;
            this.ulSteuer.Text = "Proz:";
            // 
            // ulGegenkonto
            // 
            appearance7.TextHAlignAsString = "Left";
            this.ulGegenkonto.Appearance = appearance7;
            this.ulGegenkonto.Location = new System.Drawing.Point(8, 146);
            this.ulGegenkonto.Name = "ulGegenkonto";
            this.ulGegenkonto.Size = new System.Drawing.Size(146, 14);
            this.ulGegenkonto.TabIndex = 32;
            this.ulGegenkonto.Text = "G.Konto:";
            // 
            // ulKost1
            // 
            appearance8.TextHAlignAsString = "Left";
            this.ulKost1.Appearance = appearance8;
            this.ulKost1.Location = new System.Drawing.Point(9, 200);
            this.ulKost1.Name = "ulKost1";
            this.ulKost1.Size = new System.Drawing.Size(94, 14);
            this.ulKost1.TabIndex = 33;
            this.ulKost1.Text = "Kost 1:";
            // 
            // ulKost2
            // 
            appearance9.TextHAlignAsString = "Left";
            this.ulKost2.Appearance = appearance9;
            this.ulKost2.Location = new System.Drawing.Point(106, 200);
            this.ulKost2.Name = "ulKost2";
            this.ulKost2.Size = new System.Drawing.Size(99, 14);
            this.ulKost2.TabIndex = 34;
            this.ulKost2.Text = "Kost 2:";
            // 
            // ulBU
            // 
            appearance10.TextHAlignAsString = "Left";
            this.ulBU.Appearance = appearance10;
            this.ulBU.Location = new System.Drawing.Point(8, 104);
            this.ulBU.Name = "ulBU";
            this.ulBU.Size = new System.Drawing.Size(113, 15);
            this.ulBU.TabIndex = 31;
            this.ulBU.Text = "BU";
            // 
            // gbUmsatzart
            // 
            this.gbUmsatzart.Controls.Add(this.rbNetto);
            this.gbUmsatzart.Controls.Add(this.rbBrutto);
            this.gbUmsatzart.Location = new System.Drawing.Point(8, 4);
            this.gbUmsatzart.Name = "gbUmsatzart";
            this.gbUmsatzart.Size = new System.Drawing.Size(138, 45);
            this.gbUmsatzart.TabIndex = 0;
            this.gbUmsatzart.TabStop = false;
            this.gbUmsatzart.Text = "Umsatzart";
            // 
            // rbNetto
            // 
            this.rbNetto.Location = new System.Drawing.Point(8, 17);
            this.rbNetto.Name = "rbNetto";
            this.rbNetto.Size = new System.Drawing.Size(58, 19);
            this.rbNetto.TabIndex = 1;
            this.rbNetto.TabStop = true;
            this.rbNetto.Text = "Netto";
            this.rbNetto.UseVisualStyleBackColor = true;
            this.rbNetto.CheckedChanged += new System.EventHandler(this.rbNetto_CheckedChanged);
            // 
            // rbBrutto
            // 
            this.rbBrutto.Location = new System.Drawing.Point(79, 17);
            this.rbBrutto.Name = "rbBrutto";
            this.rbBrutto.Size = new System.Drawing.Size(53, 19);
            this.rbBrutto.TabIndex = 0;
            this.rbBrutto.TabStop = true;
            this.rbBrutto.Text = "Brutto";
            this.rbBrutto.UseVisualStyleBackColor = true;
            this.rbBrutto.CheckedChanged += new System.EventHandler(this.rbBrutto_CheckedChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(6, 19);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(53, 17);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Brutto";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(122, 19);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(56, 17);
            this.radioButton3.TabIndex = 2;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "Steuer";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // UmsatzSplitView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tabControl1);
            this.Name = "UmsatzSplitView";
            this.Size = new System.Drawing.Size(261, 349);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.utUKNR)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ucSH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.utbText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMWST)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteBU)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteGegenkonto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteKost1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteKost2)).EndInit();
            this.gbUmsatzart.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private StdRuleItemViewer stdRuleItemViewer1;
        private System.Windows.Forms.GroupBox gbUmsatzart;
        private System.Windows.Forms.RadioButton rbNetto;
        private System.Windows.Forms.RadioButton rbBrutto;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton3;
        protected Infragistics.Win.UltraWinEditors.UltraComboEditor cmbMWST;
        private Infragistics.Win.Misc.UltraLabel ulKost2Bez;
        private Infragistics.Win.Misc.UltraLabel ulKost1Bez;
        private System.Windows.Forms.Button butKost1;
        private System.Windows.Forms.Button butKost2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteBU;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteGegenkonto;
        private System.Windows.Forms.Button btnSearchGegenkonto;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteKost1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor uteKost2;
        private Infragistics.Win.Misc.UltraLabel ulGKontoBez;
        private Infragistics.Win.Misc.UltraLabel ulSteuer;
        private Infragistics.Win.Misc.UltraLabel ulGegenkonto;
        private Infragistics.Win.Misc.UltraLabel ulKost1;
        private Infragistics.Win.Misc.UltraLabel ulKost2;
        private Infragistics.Win.Misc.UltraLabel ulBU;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor utbText;
        private Infragistics.Win.Misc.UltraLabel ulText;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbAutoSH;
        private System.Windows.Forms.RadioButton rbStaticSH;
        protected Infragistics.Win.UltraWinEditors.UltraComboEditor ucSH;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor utUKNR;
        private Infragistics.Win.Misc.UltraLabel labelUKNR;
    }
}
