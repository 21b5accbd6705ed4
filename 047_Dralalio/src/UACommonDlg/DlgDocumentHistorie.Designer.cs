namespace Dralalio.UACommonDlg
{
    partial class DlgDocumentHistorie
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDocumentHistorie));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.DlgDocumentHistorie_Fill_Panel = new System.Windows.Forms.Panel();
            this.utbCopyHistorieToClipboard = new Infragistics.Win.Misc.UltraButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.lbErsteller = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.lbHeftungsId = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.lbHeftname = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.uaDocumentHistorieCtrl1 = new UaDocumentHistorieCtrl();
            this.DlgDocumentHistorie_Fill_Panel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // DlgDocumentHistorie_Fill_Panel
            // 
            this.DlgDocumentHistorie_Fill_Panel.Controls.Add(this.utbCopyHistorieToClipboard);
            this.DlgDocumentHistorie_Fill_Panel.Controls.Add(this.groupBox1);
            this.DlgDocumentHistorie_Fill_Panel.Controls.Add(this.btnOK);
            this.DlgDocumentHistorie_Fill_Panel.Controls.Add(this.lbErsteller);
            this.DlgDocumentHistorie_Fill_Panel.Controls.Add(this.ultraLabel5);
            this.DlgDocumentHistorie_Fill_Panel.Controls.Add(this.lbHeftungsId);
            this.DlgDocumentHistorie_Fill_Panel.Controls.Add(this.ultraLabel4);
            this.DlgDocumentHistorie_Fill_Panel.Controls.Add(this.lbHeftname);
            this.DlgDocumentHistorie_Fill_Panel.Controls.Add(this.ultraLabel1);
            this.DlgDocumentHistorie_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgDocumentHistorie_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgDocumentHistorie_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgDocumentHistorie_Fill_Panel.Name = "DlgDocumentHistorie_Fill_Panel";
            this.DlgDocumentHistorie_Fill_Panel.Size = new System.Drawing.Size(523, 389);
            this.DlgDocumentHistorie_Fill_Panel.TabIndex = 0;
            // 
            // utbCopyHistorieToClipboard
            // 
            this.utbCopyHistorieToClipboard.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            appearance1.Image = resources.GetObject("appearance1.Image");
            this.utbCopyHistorieToClipboard.Appearance = appearance1;
            this.utbCopyHistorieToClipboard.Location = new System.Drawing.Point(301, 353);
            this.utbCopyHistorieToClipboard.Name = "utbCopyHistorieToClipboard";
            this.utbCopyHistorieToClipboard.Size = new System.Drawing.Size(26, 23);
            this.utbCopyHistorieToClipboard.TabIndex = 13;
            this.utbCopyHistorieToClipboard.Click += new System.EventHandler(this.utbCopyHistorieToClipboard_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.uaDocumentHistorieCtrl1);
            this.groupBox1.Location = new System.Drawing.Point(6, 109);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(509, 234);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Historie";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(224, 353);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lbErsteller
            // 
            this.lbErsteller.Location = new System.Drawing.Point(107, 68);
            this.lbErsteller.Name = "lbErsteller";
            this.lbErsteller.Size = new System.Drawing.Size(322, 20);
            this.lbErsteller.TabIndex = 5;
            // 
            // ultraLabel5
            // 
            appearance2.TextHAlignAsString = "Left";
            this.ultraLabel5.Appearance = appearance2;
            this.ultraLabel5.Location = new System.Drawing.Point(15, 68);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(86, 20);
            this.ultraLabel5.TabIndex = 4;
            this.ultraLabel5.Text = "Ersteller :";
            // 
            // lbHeftungsId
            // 
            this.lbHeftungsId.Location = new System.Drawing.Point(107, 42);
            this.lbHeftungsId.Name = "lbHeftungsId";
            this.lbHeftungsId.Size = new System.Drawing.Size(322, 20);
            this.lbHeftungsId.TabIndex = 3;
            // 
            // ultraLabel4
            // 
            appearance3.TextHAlignAsString = "Left";
            this.ultraLabel4.Appearance = appearance3;
            this.ultraLabel4.Location = new System.Drawing.Point(15, 42);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(86, 20);
            this.ultraLabel4.TabIndex = 2;
            this.ultraLabel4.Text = "HeftungsId :";
            // 
            // lbHeftname
            // 
            this.lbHeftname.Location = new System.Drawing.Point(107, 16);
            this.lbHeftname.Name = "lbHeftname";
            this.lbHeftname.Size = new System.Drawing.Size(322, 20);
            this.lbHeftname.TabIndex = 1;
            // 
            // ultraLabel1
            // 
            appearance4.TextHAlignAsString = "Left";
            this.ultraLabel1.Appearance = appearance4;
            this.ultraLabel1.Location = new System.Drawing.Point(15, 16);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(86, 20);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Heftungsname :";
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _DlgDocumentHistorie_UltraFormManager_Dock_Area_Left
            // 
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Left.Name = "_DlgDocumentHistorie_UltraFormManager_Dock_Area_Left";
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 389);
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgDocumentHistorie_UltraFormManager_Dock_Area_Right
            // 
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(531, 32);
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Right.Name = "_DlgDocumentHistorie_UltraFormManager_Dock_Area_Right";
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 389);
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgDocumentHistorie_UltraFormManager_Dock_Area_Top
            // 
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Top.Name = "_DlgDocumentHistorie_UltraFormManager_Dock_Area_Top";
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(539, 32);
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgDocumentHistorie_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 421);
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Bottom.Name = "_DlgDocumentHistorie_UltraFormManager_Dock_Area_Bottom";
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(539, 8);
            this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // uaDocumentHistorieCtrl1
            // 
            this.uaDocumentHistorieCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uaDocumentHistorieCtrl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uaDocumentHistorieCtrl1.Location = new System.Drawing.Point(3, 16);
            this.uaDocumentHistorieCtrl1.Name = "uaDocumentHistorieCtrl1";
            this.uaDocumentHistorieCtrl1.Size = new System.Drawing.Size(503, 215);
            this.uaDocumentHistorieCtrl1.TabIndex = 10;
            // 
            // DlgDocumentHistorie
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(539, 429);
            this.Controls.Add(this.DlgDocumentHistorie_Fill_Panel);
            this.Controls.Add(this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgDocumentHistorie_UltraFormManager_Dock_Area_Bottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgDocumentHistorie";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Historie";
            this.DlgDocumentHistorie_Fill_Panel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel DlgDocumentHistorie_Fill_Panel;
        private Infragistics.Win.Misc.UltraLabel lbErsteller;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel lbHeftungsId;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.Misc.UltraLabel lbHeftname;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgDocumentHistorie_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgDocumentHistorie_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgDocumentHistorie_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgDocumentHistorie_UltraFormManager_Dock_Area_Bottom;
        private UaDocumentHistorieCtrl uaDocumentHistorieCtrl1;
        private System.Windows.Forms.GroupBox groupBox1;
        private Infragistics.Win.Misc.UltraButton utbCopyHistorieToClipboard;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
    }
}
