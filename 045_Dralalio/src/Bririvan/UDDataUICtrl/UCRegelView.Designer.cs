namespace Dralalio.Bririvan.UDDataUICtrl
{
    partial class UCRegel
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btn_EditRuleSet = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.box_RuleSet = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.box_DocClassList = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.btn_AddNewRuleSet = new Infragistics.Win.Misc.UltraButton();
            this.btn_DeleteRuleSet = new Infragistics.Win.Misc.UltraButton();
            this.ucRuleManager1 = new UARegel.UCRuleManager();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.box_RuleSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.box_DocClassList)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_EditRuleSet
            // 
            this.btn_EditRuleSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_EditRuleSet.Enabled = false;
            this.btn_EditRuleSet.Location = new System.Drawing.Point(203, 64);
            this.btn_EditRuleSet.Name = "_ubEditRuleSet";
            this.btn_EditRuleSet.Size = new System.Drawing.Size(27, 23);
            this.btn_EditRuleSet.TabIndex = 31;
            this.btn_EditRuleSet.Text = "...";
            this.btn_EditRuleSet.Click += new System.EventHandler(this.btn_EditRuleSet_Click);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(1, 48);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(113, 13);
            this.ultraLabel2.TabIndex = 27;
            this.ultraLabel2.Text = "Regelsatz";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(1, 2);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(145, 16);
            this.ultraLabel1.TabIndex = 26;
            this.ultraLabel1.Text = "Dokumentenklasse";
            // 
            // box_RuleSet
            // 
            this.box_RuleSet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.box_RuleSet.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            this.box_RuleSet.DropDownListWidth = 250;
            this.box_RuleSet.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.box_RuleSet.Enabled = false;
            this.box_RuleSet.Location = new System.Drawing.Point(4, 65);
            this.box_RuleSet.Name = "_uceRuleSet";
            this.box_RuleSet.ShowOverflowIndicator = true;
            this.box_RuleSet.Size = new System.Drawing.Size(172, 21);
            this.box_RuleSet.TabIndex = 24;
            this.box_RuleSet.SelectionChanged += new System.EventHandler(this.box_RuleSet_SelectionChanged);
            this.box_RuleSet.AfterExitEditMode += new System.EventHandler(this.box_RuleSet_AfterExitEditMode);
            // 
            // box_DocClassList
            // 
            this.box_DocClassList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.box_DocClassList.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            this.box_DocClassList.DropDownListWidth = 350;
            this.box_DocClassList.LimitToList = true;
            this.box_DocClassList.Location = new System.Drawing.Point(3, 21);
            this.box_DocClassList.Name = "_uceDocClassList";
            this.box_DocClassList.ShowOverflowIndicator = true;
            this.box_DocClassList.Size = new System.Drawing.Size(252, 21);
            this.box_DocClassList.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;
            this.box_DocClassList.TabIndex = 33;
            this.box_DocClassList.SelectionChanged += new System.EventHandler(this.box_DocClassList_SelectionChanged);
            this.box_DocClassList.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.box_DocClassList_BeforeDropDown);
            this.box_DocClassList.AfterExitEditMode += new System.EventHandler(this.box_DocClassList_AfterExitEditMode);
            this.box_DocClassList.TextChanged += new System.EventHandler(this.box_DocClassList_TextChanged);
            this.box_DocClassList.Enter += new System.EventHandler(this.box_DocClassList_Enter);
            // 
            // btn_AddNewRuleSet
            // 
            this.btn_AddNewRuleSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_AddNewRuleSet.Enabled = false;
            this.btn_AddNewRuleSet.Location = new System.Drawing.Point(177, 64);
            this.btn_AddNewRuleSet.Name = "_ubAddNewRuleSet";
            this.btn_AddNewRuleSet.Size = new System.Drawing.Size(27, 23);
            this.btn_AddNewRuleSet.TabIndex = 34;
            this.btn_AddNewRuleSet.Text = "+";
            this.btn_AddNewRuleSet.Click += new System.EventHandler(this.btn_AddNewRuleSet_Click);
            // 
            // btn_DeleteRuleSet
            // 
            this.btn_DeleteRuleSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_DeleteRuleSet.Enabled = false;
            this.btn_DeleteRuleSet.Location = new System.Drawing.Point(229, 64);
            this.btn_DeleteRuleSet.Name = "_ubDeleteRuleSet";
            this.btn_DeleteRuleSet.Size = new System.Drawing.Size(27, 23);
            this.btn_DeleteRuleSet.TabIndex = 35;
            this.btn_DeleteRuleSet.Text = "-";
            this.btn_DeleteRuleSet.Click += new System.EventHandler(this.btn_DeleteRuleSet_Click);
            // 
            // ucRuleManager1
            // 
            this.ucRuleManager1.Active = true;
            this.ucRuleManager1.ActiveDesignTool = true;
            this.ucRuleManager1.AutoScroll = true;
            this.ucRuleManager1.AutoSize = true;
            this.ucRuleManager1.DrawRuleOnImage = false;
            this.ucRuleManager1.Location = new System.Drawing.Point(2, 92);
            this.ucRuleManager1.Modul = common_cs.UniarchModul.UDDATAUI;
            this.ucRuleManager1.Name = "ucRuleManager1";
            this.ucRuleManager1.RuleMask = null;
            this.ucRuleManager1.Size = new System.Drawing.Size(254, 608);
            this.ucRuleManager1.StapelManager = null;
            this.ucRuleManager1.TabIndex = 32;
            this.ucRuleManager1.Viewer = null;
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // UCRegel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.btn_DeleteRuleSet);
            this.Controls.Add(this.btn_AddNewRuleSet);
            this.Controls.Add(this.box_DocClassList);
            this.Controls.Add(this.ucRuleManager1);
            this.Controls.Add(this.btn_EditRuleSet);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.box_RuleSet);
            this.Name = "UCRegel";
            this.Size = new System.Drawing.Size(275, 637);
            this.Load += new System.EventHandler(this.UCRegel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.box_RuleSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.box_DocClassList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.Misc.UltraButton btn_EditRuleSet;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor box_RuleSet;
        private UARegel.UCRuleManager ucRuleManager1;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor box_DocClassList;
        private Infragistics.Win.Misc.UltraButton btn_AddNewRuleSet;
        private Infragistics.Win.Misc.UltraButton btn_DeleteRuleSet;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
    }
}
