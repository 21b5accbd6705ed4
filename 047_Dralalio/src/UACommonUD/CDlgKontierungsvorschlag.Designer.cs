namespace Dralalio.UACommonUD
{
    partial class CDlgKontierungsvorschlag
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CDlgKontierungsvorschlag_Fill_Panel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.uceBuText = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uceMWST = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uceKost2 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uceKost1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uceGKonto = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.uceBU = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ubtnOk = new Infragistics.Win.Misc.UltraButton();
            this.ubtnCancel = new Infragistics.Win.Misc.UltraButton();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.CDlgKontierungsvorschlag_Fill_Panel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uceBuText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceMWST)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceKost2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceKost1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceGKonto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceBU)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // CDlgKontierungsvorschlag_Fill_Panel
            // 
            this.CDlgKontierungsvorschlag_Fill_Panel.AutoSize = true;
            this.CDlgKontierungsvorschlag_Fill_Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CDlgKontierungsvorschlag_Fill_Panel.Controls.Add(this.tableLayoutPanel1);
            this.CDlgKontierungsvorschlag_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.CDlgKontierungsvorschlag_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CDlgKontierungsvorschlag_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.CDlgKontierungsvorschlag_Fill_Panel.Name = "CDlgKontierungsvorschlag_Fill_Panel";
            this.CDlgKontierungsvorschlag_Fill_Panel.Size = new System.Drawing.Size(406, 290);
            this.CDlgKontierungsvorschlag_Fill_Panel.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.ultraLabel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(406, 290);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(10, 14);
            this.ultraLabel1.Margin = new System.Windows.Forms.Padding(10, 14, 3, 3);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(387, 51);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Welche Kontierungswerte für das Konto \'{0} - {1}\' sollen bei der nächsten Analyse" +
    " vorgeschlagen werden?";
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox1.Controls.Add(this.uceBuText);
            this.groupBox1.Controls.Add(this.uceMWST);
            this.groupBox1.Controls.Add(this.uceKost2);
            this.groupBox1.Controls.Add(this.uceKost1);
            this.groupBox1.Controls.Add(this.uceGKonto);
            this.groupBox1.Controls.Add(this.uceBU);
            this.groupBox1.Location = new System.Drawing.Point(10, 69);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(10, 1, 3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 1, 3, 0);
            this.groupBox1.Size = new System.Drawing.Size(388, 184);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // uceBuText
            // 
            this.uceBuText.Location = new System.Drawing.Point(6, 130);
            this.uceBuText.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.uceBuText.Name = "uceBuText";
            this.uceBuText.Size = new System.Drawing.Size(376, 24);
            this.uceBuText.TabIndex = 6;
            this.uceBuText.Text = "Text: ";
            // 
            // uceMWST
            // 
            this.uceMWST.Location = new System.Drawing.Point(6, 157);
            this.uceMWST.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.uceMWST.Name = "uceMWST";
            this.uceMWST.Size = new System.Drawing.Size(376, 24);
            this.uceMWST.TabIndex = 5;
            this.uceMWST.Text = "MWSt: ";
            // 
            // uceKost2
            // 
            this.uceKost2.Location = new System.Drawing.Point(6, 98);
            this.uceKost2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.uceKost2.Name = "uceKost2";
            this.uceKost2.Size = new System.Drawing.Size(376, 27);
            this.uceKost2.TabIndex = 4;
            this.uceKost2.Text = "Kost 2: ";
            // 
            // uceKost1
            // 
            this.uceKost1.Location = new System.Drawing.Point(6, 67);
            this.uceKost1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.uceKost1.Name = "uceKost1";
            this.uceKost1.Size = new System.Drawing.Size(376, 27);
            this.uceKost1.TabIndex = 3;
            this.uceKost1.Text = "Kost 1: ";
            // 
            // uceGKonto
            // 
            this.uceGKonto.Location = new System.Drawing.Point(6, 38);
            this.uceGKonto.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.uceGKonto.Name = "uceGKonto";
            this.uceGKonto.Size = new System.Drawing.Size(376, 27);
            this.uceGKonto.TabIndex = 2;
            this.uceGKonto.Text = "Gegenkonto: ";
            // 
            // uceBU
            // 
            this.uceBU.Location = new System.Drawing.Point(6, 13);
            this.uceBU.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.uceBU.Name = "uceBU";
            this.uceBU.Size = new System.Drawing.Size(376, 20);
            this.uceBU.TabIndex = 0;
            this.uceBU.Text = "BU: ";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ubtnOk);
            this.panel1.Controls.Add(this.ubtnCancel);
            this.panel1.Location = new System.Drawing.Point(10, 259);
            this.panel1.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(388, 28);
            this.panel1.TabIndex = 2;
            // 
            // ubtnOk
            // 
            this.ubtnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ubtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ubtnOk.Location = new System.Drawing.Point(117, 2);
            this.ubtnOk.Name = "ubtnOk";
            this.ubtnOk.Size = new System.Drawing.Size(75, 23);
            this.ubtnOk.TabIndex = 2;
            this.ubtnOk.Text = "OK";
            this.ubtnOk.Click += new System.EventHandler(this.ubtnOk_Click);
            // 
            // ubtnCancel
            // 
            this.ubtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ubtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ubtnCancel.Location = new System.Drawing.Point(208, 2);
            this.ubtnCancel.Name = "ubtnCancel";
            this.ubtnCancel.Size = new System.Drawing.Size(75, 23);
            this.ubtnCancel.TabIndex = 3;
            this.ubtnCancel.Text = "Abbrechen";
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Enabled = false;
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.uaFormManager1.Visible = false;
            // 
            // _CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Left
            // 
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Left.Name = "_CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Left";
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 290);
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Right
            // 
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(414, 32);
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Right.Name = "_CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Right";
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 290);
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Top
            // 
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Top.Name = "_CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Top";
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(422, 32);
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Bottom
            // 
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 322);
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Bottom.Name = "_CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Bottom";
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(422, 8);
            this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // CDlgKontierungsvorschlag
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(422, 330);
            this.Controls.Add(this.CDlgKontierungsvorschlag_Fill_Panel);
            this.Controls.Add(this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CDlgKontierungsvorschlag";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Kontierungsvorschlag";
            this.Load += new System.EventHandler(this.CDlgKontierungsvorschlag_Load);
            this.CDlgKontierungsvorschlag_Fill_Panel.ResumeLayout(false);
            this.CDlgKontierungsvorschlag_Fill_Panel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uceBuText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceMWST)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceKost2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceKost1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceGKonto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceBU)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel CDlgKontierungsvorschlag_Fill_Panel;
        private Infragistics.Win.Misc.UltraButton ubtnCancel;
        private Infragistics.Win.Misc.UltraButton ubtnOk;
        private System.Windows.Forms.GroupBox groupBox1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceKost2;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceKost1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceGKonto;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceBU;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CDlgKontierungsvorschlag_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceMWST;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor uceBuText;
    }
}
