namespace Dralalio.UACommonDlg
{
    partial class DlgKontoBezAbfrage
    {
        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel DlgKontoBezAbfrage_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraButton ubtnDebitor;
        private Infragistics.Win.Misc.UltraButton ubtnKreditorBezeichnung;
        private Infragistics.Win.Misc.UltraButton ubtnSachkontoBez;

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            this.uaFormManager1 = new common_cs.UAFormManager();
            this.DlgKontoBezAbfrage_Fill_Panel = new System.Windows.Forms.Panel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ubtnDebitor = new Infragistics.Win.Misc.UltraButton();
            this.ubtnKreditorBezeichnung = new Infragistics.Win.Misc.UltraButton();
            this.ubtnSachkontoBez = new Infragistics.Win.Misc.UltraButton();
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.DlgKontoBezAbfrage_Fill_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // DlgKontoBezAbfrage_Fill_Panel
            // 
            this.DlgKontoBezAbfrage_Fill_Panel.Controls.Add(this.ultraLabel1);
            this.DlgKontoBezAbfrage_Fill_Panel.Controls.Add(this.ubtnDebitor);
            this.DlgKontoBezAbfrage_Fill_Panel.Controls.Add(this.ubtnKreditorBezeichnung);
            this.DlgKontoBezAbfrage_Fill_Panel.Controls.Add(this.ubtnSachkontoBez);
            this.DlgKontoBezAbfrage_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgKontoBezAbfrage_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgKontoBezAbfrage_Fill_Panel.Location = new System.Drawing.Point(4, 28);
            this.DlgKontoBezAbfrage_Fill_Panel.Name = "DlgKontoBezAbfrage_Fill_Panel";
            this.DlgKontoBezAbfrage_Fill_Panel.Size = new System.Drawing.Size(393, 145);
            this.DlgKontoBezAbfrage_Fill_Panel.TabIndex = 0;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(9, 12);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(378, 23);
            this.ultraLabel1.TabIndex = 1;
            this.ultraLabel1.Text = "Die Kontonummer ist mehrfach vorhanden. Bitte wählen Sie das zutreffende Konto.";
            this.ultraLabel1.Click += new System.EventHandler(this.ultraLabel1_Click);
            // 
            // ubtnDebitor
            // 
            this.ubtnDebitor.Location = new System.Drawing.Point(6, 99);
            this.ubtnDebitor.Name = "ubtnDebitor";
            this.ubtnDebitor.Size = new System.Drawing.Size(381, 23);
            this.ubtnDebitor.TabIndex = 0;
            this.ubtnDebitor.Text = "ultraButton1";
            this.ubtnDebitor.Click += new System.EventHandler(this.ubtnKonto_Click);
            // 
            // ubtnKreditorBezeichnung
            // 
            this.ubtnKreditorBezeichnung.Location = new System.Drawing.Point(6, 70);
            this.ubtnKreditorBezeichnung.Name = "ubtnKreditorBezeichnung";
            this.ubtnKreditorBezeichnung.Size = new System.Drawing.Size(381, 23);
            this.ubtnKreditorBezeichnung.TabIndex = 0;
            this.ubtnKreditorBezeichnung.Text = "ultraButton1";
            this.ubtnKreditorBezeichnung.Click += new System.EventHandler(this.ubtnKonto_Click);
            // 
            // ubtnSachkontoBez
            // 
            this.ubtnSachkontoBez.Location = new System.Drawing.Point(6, 41);
            this.ubtnSachkontoBez.Name = "ubtnSachkontoBez";
            this.ubtnSachkontoBez.Size = new System.Drawing.Size(381, 23);
            this.ubtnSachkontoBez.TabIndex = 0;
            this.ubtnSachkontoBez.Text = "ultraButton1";
            this.ubtnSachkontoBez.Click += new System.EventHandler(this.ubtnKonto_Click);
            // 
            // _DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Left
            // 
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Left.Name = "_DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Left";
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 145);
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Right
            // 
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(397, 28);
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Right.Name = "_DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Right";
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 145);
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Top
            // 
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Top.Name = "_DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Top";
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(401, 28);
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 173);
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Bottom.Name = "_DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Bottom";
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(401, 4);
            this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgKontoBezAbfrage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(401, 177);
            this.Controls.Add(this.DlgKontoBezAbfrage_Fill_Panel);
            this.Controls.Add(this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgKontoBezAbfrage_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgKontoBezAbfrage";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Abfrage zur Kontobezeichnung";
            this.Load += new System.EventHandler(this.DlgKontoBezAbfrage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.DlgKontoBezAbfrage_Fill_Panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
