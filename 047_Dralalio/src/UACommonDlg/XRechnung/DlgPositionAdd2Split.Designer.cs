namespace Dralalio.UACommonDlg.XRechnung
{
    partial class DlgPositionAdd2Split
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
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
            this.butGKonto = new Infragistics.Win.Misc.UltraButton();
            this.edGKonto = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulGKonto = new Infragistics.Win.Misc.UltraLabel();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgPflicht_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgPflicht_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgPflicht_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgPflicht_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.edBU = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edSH = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSH = new Infragistics.Win.Misc.UltraLabel();
            this.ulSLBU = new Infragistics.Win.Misc.UltraLabel();
            this.ButCancel = new Infragistics.Win.Misc.UltraButton();
            this.ButOK = new Infragistics.Win.Misc.UltraButton();
            this.ulText = new Infragistics.Win.Misc.UltraLabel();
            this.ubtnKost2 = new Infragistics.Win.Misc.UltraButton();
            this.ubtnKost1 = new Infragistics.Win.Misc.UltraButton();
            this.edKostMenge = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edKost2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edKost1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulKostMenge = new Infragistics.Win.Misc.UltraLabel();
            this.ulKost2O = new Infragistics.Win.Misc.UltraLabel();
            this.ulKost1O = new Infragistics.Win.Misc.UltraLabel();
            this.ulKost1 = new Infragistics.Win.Misc.UltraLabel();
            this.ulKost2 = new Infragistics.Win.Misc.UltraLabel();
            this.ulGKontoName = new Infragistics.Win.Misc.UltraLabel();
            this.edText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.edBeleg2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulBelegfeld2 = new Infragistics.Win.Misc.UltraLabel();
            this.edSumNetto = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ulSumNetto = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.edGKonto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBU)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKostMenge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKost2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKost1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBeleg2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSumNetto)).BeginInit();
            this.SuspendLayout();
            // 
            // butGKonto
            // 
            this.butGKonto.Location = new System.Drawing.Point(175, 103);
            this.butGKonto.Name = "butGKonto";
            this.butGKonto.Size = new System.Drawing.Size(22, 23);
            this.butGKonto.TabIndex = 8;
            this.butGKonto.TabStop = false;
            this.butGKonto.Tag = "butGKonto";
            this.butGKonto.Text = "...";
            this.butGKonto.Click += new System.EventHandler(this.butGKonto_Click);
            // 
            // edGKonto
            // 
            this.edGKonto.Location = new System.Drawing.Point(105, 103);
            this.edGKonto.Name = "edGKonto";
            this.edGKonto.Size = new System.Drawing.Size(68, 21);
            this.edGKonto.TabIndex = 7;
            this.edGKonto.Tag = "Gegenkonto";
            this.edGKonto.Leave += new System.EventHandler(this.edGKonto_Leave);
            // 
            // ulGKonto
            // 
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Bottom";
            this.ulGKonto.Appearance = appearance1;
            this.ulGKonto.AutoSize = true;
            this.ulGKonto.Location = new System.Drawing.Point(105, 87);
            this.ulGKonto.Name = "ulGKonto";
            this.ulGKonto.Size = new System.Drawing.Size(66, 14);
            this.ulGKonto.TabIndex = 6;
            this.ulGKonto.Tag = "";
            this.ulGKonto.Text = "Gegenkonto";
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _DlgPflicht_UltraFormManager_Dock_Area_Top
            // 
            this._DlgPflicht_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgPflicht_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgPflicht_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgPflicht_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgPflicht_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgPflicht_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgPflicht_UltraFormManager_Dock_Area_Top.Name = "_DlgPflicht_UltraFormManager_Dock_Area_Top";
            this._DlgPflicht_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(241, 32);
            this._DlgPflicht_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgPflicht_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgPflicht_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgPflicht_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgPflicht_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgPflicht_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgPflicht_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgPflicht_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgPflicht_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 452);
            this._DlgPflicht_UltraFormManager_Dock_Area_Bottom.Name = "_DlgPflicht_UltraFormManager_Dock_Area_Bottom";
            this._DlgPflicht_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(241, 8);
            this._DlgPflicht_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // _DlgPflicht_UltraFormManager_Dock_Area_Left
            // 
            this._DlgPflicht_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgPflicht_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgPflicht_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgPflicht_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgPflicht_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgPflicht_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgPflicht_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgPflicht_UltraFormManager_Dock_Area_Left.Name = "_DlgPflicht_UltraFormManager_Dock_Area_Left";
            this._DlgPflicht_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 420);
            this._DlgPflicht_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgPflicht_UltraFormManager_Dock_Area_Right
            // 
            this._DlgPflicht_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgPflicht_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgPflicht_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgPflicht_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgPflicht_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgPflicht_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgPflicht_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(233, 32);
            this._DlgPflicht_UltraFormManager_Dock_Area_Right.Name = "_DlgPflicht_UltraFormManager_Dock_Area_Right";
            this._DlgPflicht_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 420);
            this._DlgPflicht_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // edBU
            // 
            this.edBU.Location = new System.Drawing.Point(63, 103);
            this.edBU.Name = "edBU";
            this.edBU.Size = new System.Drawing.Size(35, 21);
            this.edBU.TabIndex = 5;
            this.edBU.Tag = "BU";
            // 
            // edSH
            // 
            this.edSH.Location = new System.Drawing.Point(30, 103);
            this.edSH.Name = "edSH";
            this.edSH.NullText = "H";
            this.edSH.Size = new System.Drawing.Size(25, 21);
            this.edSH.TabIndex = 3;
            this.edSH.Tag = "SH";
            // 
            // ulSH
            // 
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Bottom";
            this.ulSH.Appearance = appearance2;
            this.ulSH.AutoSize = true;
            this.ulSH.Location = new System.Drawing.Point(30, 86);
            this.ulSH.Name = "ulSH";
            this.ulSH.Size = new System.Drawing.Size(23, 14);
            this.ulSH.TabIndex = 2;
            this.ulSH.Text = "S/H";
            // 
            // ulSLBU
            // 
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Bottom";
            this.ulSLBU.Appearance = appearance3;
            this.ulSLBU.AutoSize = true;
            this.ulSLBU.Location = new System.Drawing.Point(63, 86);
            this.ulSLBU.Name = "ulSLBU";
            this.ulSLBU.Size = new System.Drawing.Size(18, 14);
            this.ulSLBU.TabIndex = 4;
            this.ulSLBU.Text = "SL";
            // 
            // ButCancel
            // 
            this.ButCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ButCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButCancel.Location = new System.Drawing.Point(118, 407);
            this.ButCancel.Name = "ButCancel";
            this.ButCancel.Size = new System.Drawing.Size(88, 28);
            this.ButCancel.TabIndex = 25;
            this.ButCancel.Text = "&Abbrechen";
            // 
            // ButOK
            // 
            this.ButOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ButOK.Location = new System.Drawing.Point(24, 407);
            this.ButOK.Name = "ButOK";
            this.ButOK.Size = new System.Drawing.Size(88, 28);
            this.ButOK.TabIndex = 24;
            this.ButOK.Text = "&OK";
            this.ButOK.Click += new System.EventHandler(this.ButOK_Click);
            // 
            // ulText
            // 
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Bottom";
            this.ulText.Appearance = appearance4;
            this.ulText.AutoSize = true;
            this.ulText.Location = new System.Drawing.Point(30, 146);
            this.ulText.Name = "ulText";
            this.ulText.Size = new System.Drawing.Size(26, 14);
            this.ulText.TabIndex = 10;
            this.ulText.Tag = "";
            this.ulText.Text = "Text";
            // 
            // ubtnKost2
            // 
            this.ubtnKost2.Location = new System.Drawing.Point(175, 262);
            this.ubtnKost2.Name = "ubtnKost2";
            this.ubtnKost2.Size = new System.Drawing.Size(22, 23);
            this.ubtnKost2.TabIndex = 18;
            this.ubtnKost2.TabStop = false;
            this.ubtnKost2.Tag = "btnKost2";
            this.ubtnKost2.Text = "...";
            this.ubtnKost2.Click += new System.EventHandler(this.ubtnKost2_Click);
            // 
            // ubtnKost1
            // 
            this.ubtnKost1.Location = new System.Drawing.Point(175, 206);
            this.ubtnKost1.Name = "ubtnKost1";
            this.ubtnKost1.Size = new System.Drawing.Size(22, 23);
            this.ubtnKost1.TabIndex = 14;
            this.ubtnKost1.TabStop = false;
            this.ubtnKost1.Tag = "btnKost1";
            this.ubtnKost1.Text = "...";
            this.ubtnKost1.Click += new System.EventHandler(this.ubtnKost1_Click);
            // 
            // edKostMenge
            // 
            this.edKostMenge.Location = new System.Drawing.Point(30, 318);
            this.edKostMenge.Name = "edKostMenge";
            this.edKostMenge.Size = new System.Drawing.Size(167, 21);
            this.edKostMenge.TabIndex = 21;
            this.edKostMenge.Tag = "Kost Wert";
            // 
            // edKost2
            // 
            this.edKost2.Location = new System.Drawing.Point(30, 262);
            this.edKost2.Name = "edKost2";
            this.edKost2.Size = new System.Drawing.Size(143, 21);
            this.edKost2.TabIndex = 17;
            this.edKost2.Tag = "Kost 2";
            this.edKost2.Leave += new System.EventHandler(this.edKost2_Leave);
            // 
            // edKost1
            // 
            this.edKost1.Location = new System.Drawing.Point(30, 206);
            this.edKost1.Name = "edKost1";
            this.edKost1.Size = new System.Drawing.Size(143, 21);
            this.edKost1.TabIndex = 13;
            this.edKost1.Tag = "Kost 1";
            this.edKost1.Leave += new System.EventHandler(this.edKost1_Leave);
            // 
            // ulKostMenge
            // 
            appearance5.TextHAlignAsString = "Left";
            appearance5.TextVAlignAsString = "Bottom";
            this.ulKostMenge.Appearance = appearance5;
            this.ulKostMenge.AutoSize = true;
            this.ulKostMenge.Location = new System.Drawing.Point(30, 302);
            this.ulKostMenge.Name = "ulKostMenge";
            this.ulKostMenge.Size = new System.Drawing.Size(61, 14);
            this.ulKostMenge.TabIndex = 20;
            this.ulKostMenge.Text = "Kostmenge";
            // 
            // ulKost2O
            // 
            appearance6.TextHAlignAsString = "Left";
            appearance6.TextVAlignAsString = "Bottom";
            this.ulKost2O.Appearance = appearance6;
            this.ulKost2O.AutoSize = true;
            this.ulKost2O.Location = new System.Drawing.Point(30, 246);
            this.ulKost2O.Name = "ulKost2O";
            this.ulKost2O.Size = new System.Drawing.Size(36, 14);
            this.ulKost2O.TabIndex = 16;
            this.ulKost2O.Text = "Kost 2";
            // 
            // ulKost1O
            // 
            appearance7.TextHAlignAsString = "Left";
            appearance7.TextVAlignAsString = "Bottom";
            this.ulKost1O.Appearance = appearance7;
            this.ulKost1O.AutoSize = true;
            this.ulKost1O.Location = new System.Drawing.Point(30, 190);
            this.ulKost1O.Name = "ulKost1O";
            this.ulKost1O.Size = new System.Drawing.Size(36, 14);
            this.ulKost1O.TabIndex = 12;
            this.ulKost1O.Text = "Kost 1";
            // 
            // ulKost1
            // 
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.Word;
            appearance8.TextVAlignAsString = "Bottom";
            this.ulKost1.Appearance = appearance8;
            this.ulKost1.Location = new System.Drawing.Point(30, 229);
            this.ulKost1.Name = "ulKost1";
            this.ulKost1.Size = new System.Drawing.Size(167, 14);
            this.ulKost1.TabIndex = 15;
            this.ulKost1.Text = "Kost 1";
            this.ulKost1.UseMnemonic = false;
            this.ulKost1.WrapText = false;
            // 
            // ulKost2
            // 
            appearance9.TextTrimming = Infragistics.Win.TextTrimming.Word;
            appearance9.TextVAlignAsString = "Bottom";
            this.ulKost2.Appearance = appearance9;
            this.ulKost2.Location = new System.Drawing.Point(30, 285);
            this.ulKost2.Name = "ulKost2";
            this.ulKost2.Size = new System.Drawing.Size(167, 14);
            this.ulKost2.TabIndex = 19;
            this.ulKost2.Text = "Kost 2";
            this.ulKost2.UseMnemonic = false;
            this.ulKost2.WrapText = false;
            // 
            // ulGKontoName
            // 
            appearance10.TextHAlignAsString = "Right";
            appearance10.TextTrimming = Infragistics.Win.TextTrimming.Word;
            appearance10.TextVAlignAsString = "Bottom";
            this.ulGKontoName.Appearance = appearance10;
            this.ulGKontoName.Location = new System.Drawing.Point(30, 130);
            this.ulGKontoName.Name = "ulGKontoName";
            this.ulGKontoName.Size = new System.Drawing.Size(143, 14);
            this.ulGKontoName.TabIndex = 9;
            this.ulGKontoName.Text = "Gegenkonto";
            this.ulGKontoName.WrapText = false;
            // 
            // edText
            // 
            this.edText.Location = new System.Drawing.Point(30, 163);
            this.edText.Name = "edText";
            this.edText.Size = new System.Drawing.Size(167, 21);
            this.edText.TabIndex = 11;
            this.edText.Tag = "Text";
            this.edText.Text = sText1zu1;
            // 
            // edBeleg2
            // 
            this.edBeleg2.Location = new System.Drawing.Point(30, 360);
            this.edBeleg2.Name = "edBeleg2";
            this.edBeleg2.Size = new System.Drawing.Size(167, 21);
            this.edBeleg2.TabIndex = 23;
            this.edBeleg2.Tag = "Belegfeld 2";
            // 
            // ulBelegfeld2
            // 
            appearance11.TextHAlignAsString = "Left";
            appearance11.TextVAlignAsString = "Bottom";
            this.ulBelegfeld2.Appearance = appearance11;
            this.ulBelegfeld2.AutoSize = true;
            this.ulBelegfeld2.Location = new System.Drawing.Point(30, 344);
            this.ulBelegfeld2.Name = "ulBelegfeld2";
            this.ulBelegfeld2.Size = new System.Drawing.Size(61, 14);
            this.ulBelegfeld2.TabIndex = 22;
            this.ulBelegfeld2.Text = "Belegfeld 2";
            // 
            // edSumNetto
            // 
            this.edSumNetto.Location = new System.Drawing.Point(30, 59);
            this.edSumNetto.Name = "edSumNetto";
            this.edSumNetto.Size = new System.Drawing.Size(167, 21);
            this.edSumNetto.TabIndex = 1;
            this.edSumNetto.Tag = "Belegfeld 2";
            // 
            // ulSumNetto
            // 
            appearance12.TextHAlignAsString = "Left";
            appearance12.TextVAlignAsString = "Bottom";
            this.ulSumNetto.Appearance = appearance12;
            this.ulSumNetto.AutoSize = true;
            this.ulSumNetto.Location = new System.Drawing.Point(30, 43);
            this.ulSumNetto.Name = "ulSumNetto";
            this.ulSumNetto.Size = new System.Drawing.Size(73, 14);
            this.ulSumNetto.TabIndex = 0;
            this.ulSumNetto.Text = "Netto Summe ";
            // 
            // DlgPositionAdd2Split
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(241, 460);
            this.Controls.Add(this.edSumNetto);
            this.Controls.Add(this.ulSumNetto);
            this.Controls.Add(this.edText);
            this.Controls.Add(this.ulGKontoName);
            this.Controls.Add(this.ubtnKost1);
            this.Controls.Add(this.edKostMenge);
            this.Controls.Add(this.edBeleg2);
            this.Controls.Add(this.ulBelegfeld2);
            this.Controls.Add(this.edKost2);
            this.Controls.Add(this.ulKost2);
            this.Controls.Add(this.ubtnKost2);
            this.Controls.Add(this.edKost1);
            this.Controls.Add(this.ulKost1);
            this.Controls.Add(this.ulKostMenge);
            this.Controls.Add(this.ulKost2O);
            this.Controls.Add(this.ulKost1O);
            this.Controls.Add(this.ulText);
            this.Controls.Add(this.ButCancel);
            this.Controls.Add(this.ButOK);
            this.Controls.Add(this.edBU);
            this.Controls.Add(this.edSH);
            this.Controls.Add(this.ulSH);
            this.Controls.Add(this.ulSLBU);
            this.Controls.Add(this.butGKonto);
            this.Controls.Add(this.edGKonto);
            this.Controls.Add(this.ulGKonto);
            this.Controls.Add(this._DlgPflicht_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgPflicht_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgPflicht_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgPflicht_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgPositionAdd2Split";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Position als Aufteilung übernehmen";
            ((System.ComponentModel.ISupportInitialize)(this.edGKonto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBU)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKostMenge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKost2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edKost1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBeleg2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSumNetto)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected Infragistics.Win.Misc.UltraButton butGKonto;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edGKonto;
        protected Infragistics.Win.Misc.UltraLabel ulGKonto;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPflicht_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPflicht_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPflicht_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPflicht_UltraFormManager_Dock_Area_Bottom;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edBU;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSH;
        protected Infragistics.Win.Misc.UltraLabel ulSH;
        protected Infragistics.Win.Misc.UltraLabel ulSLBU;
        protected Infragistics.Win.Misc.UltraLabel ulText;
        private Infragistics.Win.Misc.UltraButton ButCancel;
        private Infragistics.Win.Misc.UltraButton ButOK;
        protected Infragistics.Win.Misc.UltraButton ubtnKost2;
        protected Infragistics.Win.Misc.UltraButton ubtnKost1;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edKostMenge;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edKost2;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edKost1;
        protected Infragistics.Win.Misc.UltraLabel ulKostMenge;
        protected Infragistics.Win.Misc.UltraLabel ulKost2O;
        protected Infragistics.Win.Misc.UltraLabel ulKost1O;
        protected Infragistics.Win.Misc.UltraLabel ulKost1;
        protected Infragistics.Win.Misc.UltraLabel ulKost2;
        protected Infragistics.Win.Misc.UltraLabel ulGKontoName;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edText;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edBeleg2;
        protected Infragistics.Win.Misc.UltraLabel ulBelegfeld2;
        protected Infragistics.Win.Misc.UltraLabel ulSumNetto;
        protected Infragistics.Win.UltraWinEditors.UltraTextEditor edSumNetto;
    }
}
