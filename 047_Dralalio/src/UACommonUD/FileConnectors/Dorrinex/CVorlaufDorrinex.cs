/*
 * Shows a small fixed dialog that displays the NKZ, Mandant, Periode and Von/Bis range passed by
 * the caller in read-only editors and lets the user confirm with OK or leave with Abbrechen. The
 * constructor builds the designer layout first and then fills the editors. The public properties
 * read the values straight back from the editors, so they are meant to be read after ShowDialog
 * returns. OK closes the dialog only when the NKZ text is not empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

namespace Dralalio.UACommonUD.FileConnectors.Dorrinex
{
    /// <summary>
    /// Dialog zur Angabe der Zeitraums für Periodendateien
    /// 
    /// Cave: Keine Datenbankverbindung!
    /// </summary>
    public class CVorlaufDorrinex : Form
    {
        private Panel CVorlaufDorrinex_Fill_Panel;
        
        private UltraLabel ultraLabel5;
        private UltraLabel ultraLabel4;
        private UltraLabel ultraLabel3;
        private UltraLabel ultraLabel2;
        private UltraLabel ultraLabel1;
        private UltraButton ubCancel;
        private UltraButton ubOK;
        private UltraDateTimeEditor uteBis;
        private UltraDateTimeEditor uteVon;
        private UltraTextEditor uteNKZ;
        private UltraNumericEditor uneMandNr;
        private UltraNumericEditor unePeriode;
        /// <summary>
        /// Draws the window frame; the four dock areas below are attached to it in
        /// InitializeComponent.
        /// </summary>
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CVorlaufDorrinex_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CVorlaufDorrinex_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CVorlaufDorrinex_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _CVorlaufDorrinex_UltraFormManager_Dock_Area_Bottom;

        private IContainer components = null;

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="kuerzel">Kuerzel</param>
        /// <param name="mandNr">MandantNr</param>
        /// <param name="periode">Periode</param>
        /// <param name="von">Von</param>
        /// <param name="bis">Bis</param>
        public CVorlaufDorrinex(string kuerzel, int mandNr, int periode, DateTime von, DateTime bis)
        {
            // Must run first: it creates the editors the assignments below write to, and uteNKZ's
            // designer text "ultraTextEditor1" is overwritten right after.
            InitializeComponent();

            // Set in code after the designer layout, so it replaces the form's designer font.
            Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            uteNKZ.Text = kuerzel;
            uneMandNr.Value = mandNr;
            unePeriode.Value = periode;
            uteVon.DateTime = von;
            uteBis.DateTime = bis;
        }

        /// <summary>
        /// Von
        /// </summary>
        public DateTime Von
        {
            get => uteVon.DateTime;
        }
        /// <summary>
        /// Bis
        /// </summary>
        public DateTime Bis
        {
            get => uteBis.DateTime;
        }
        /// <summary>
        /// MandantNr
        /// </summary>
        public int MandantNr
        {
            // Unboxes Value, which the constructor set from an int; the editor is read-only, so
            // the user cannot change it.
            get => (int)uneMandNr.Value;
        }
        /// <summary>
        /// Kürzel
        /// </summary>
        public string Kuerzel
        {
            get => uteNKZ.Text;
        }
        /// <summary>
        /// Periode
        /// </summary>
        public int Periode
        {
            get => (int)unePeriode.Value;
        }

        #region OK

        private void ubOK_Click(object sender, EventArgs e)
        {
            // A null or empty NKZ keeps the dialog open and focuses the field. Because the field
            // is read-only, an empty kürzel from the constructor leaves only Abbrechen or the
            // close button.
            if (string.IsNullOrEmpty(uteNKZ.Text))
                uteNKZ.Focus();
            else
                DialogResult = DialogResult.OK;
        }
        
        #endregion

        #region Cancel

        private void ubCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult ends a dialog shown with ShowDialog.
            DialogResult = DialogResult.Cancel;
        }
        
        #endregion
        #region CODE VON DESIGNER GENERIERT

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: every editor is ReadOnly, unePeriode allows 0 to 999999, uneMandNr has
        /// a minimum of 0, and the OK and Abbrechen Click events are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.CVorlaufDorrinex_Fill_Panel = new System.Windows.Forms.Panel();
            this.uneMandNr = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.unePeriode = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ubCancel = new Infragistics.Win.Misc.UltraButton();
            this.ubOK = new Infragistics.Win.Misc.UltraButton();
            this.uteBis = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.uteVon = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.uteNKZ = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.CVorlaufDorrinex_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uneMandNr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.unePeriode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteBis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteVon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteNKZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // CVorlaufDorrinex_Fill_Panel
            // 
            this.CVorlaufDorrinex_Fill_Panel.Controls.Add(this.uneMandNr);
            this.CVorlaufDorrinex_Fill_Panel.Controls.Add(this.unePeriode);
            this.CVorlaufDorrinex_Fill_Panel.Controls.Add(this.ultraLabel5);
            this.CVorlaufDorrinex_Fill_Panel.Controls.Add(this.ultraLabel4);
            this.CVorlaufDorrinex_Fill_Panel.Controls.Add(this.ultraLabel3);
            this.CVorlaufDorrinex_Fill_Panel.Controls.Add(this.ultraLabel2);
            this.CVorlaufDorrinex_Fill_Panel.Controls.Add(this.ultraLabel1);
            this.CVorlaufDorrinex_Fill_Panel.Controls.Add(this.ubCancel);
            this.CVorlaufDorrinex_Fill_Panel.Controls.Add(this.ubOK);
            this.CVorlaufDorrinex_Fill_Panel.Controls.Add(this.uteBis);
            this.CVorlaufDorrinex_Fill_Panel.Controls.Add(this.uteVon);
            this.CVorlaufDorrinex_Fill_Panel.Controls.Add(this.uteNKZ);
            this.CVorlaufDorrinex_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.CVorlaufDorrinex_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CVorlaufDorrinex_Fill_Panel.Location = new System.Drawing.Point(8, 31);
            this.CVorlaufDorrinex_Fill_Panel.Name = "CVorlaufDorrinex_Fill_Panel";
            this.CVorlaufDorrinex_Fill_Panel.Size = new System.Drawing.Size(215, 146);
            this.CVorlaufDorrinex_Fill_Panel.TabIndex = 0;
            // 
            // uneMandNr
            // 
            this.uneMandNr.Location = new System.Drawing.Point(68, 25);
            this.uneMandNr.MinValue = 0;
            this.uneMandNr.Name = "uneMandNr";
            this.uneMandNr.PromptChar = ' ';
            this.uneMandNr.ReadOnly = true;
            this.uneMandNr.Size = new System.Drawing.Size(56, 21);
            this.uneMandNr.TabIndex = 13;
            // 
            // unePeriode
            // 
            this.unePeriode.Location = new System.Drawing.Point(141, 25);
            this.unePeriode.MaxValue = 999999;
            this.unePeriode.MinValue = 0;
            this.unePeriode.Name = "unePeriode";
            this.unePeriode.PromptChar = ' ';
            this.unePeriode.ReadOnly = true;
            this.unePeriode.Size = new System.Drawing.Size(57, 21);
            this.unePeriode.TabIndex = 12;
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.Location = new System.Drawing.Point(113, 52);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(65, 15);
            this.ultraLabel5.TabIndex = 11;
            this.ultraLabel5.Text = "Bis";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Location = new System.Drawing.Point(11, 52);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(65, 15);
            this.ultraLabel4.TabIndex = 10;
            this.ultraLabel4.Text = "Von";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(139, 9);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(60, 13);
            this.ultraLabel3.TabIndex = 9;
            this.ultraLabel3.Text = "Periode";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(66, 9);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(69, 13);
            this.ultraLabel2.TabIndex = 8;
            this.ultraLabel2.Text = "Mandant";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(10, 9);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel1.TabIndex = 7;
            this.ultraLabel1.Text = "NKZ";
            // 
            // ubCancel
            // 
            this.ubCancel.Location = new System.Drawing.Point(114, 108);
            this.ubCancel.Name = "ubCancel";
            this.ubCancel.Size = new System.Drawing.Size(86, 23);
            this.ubCancel.TabIndex = 6;
            this.ubCancel.Text = "Abbrechen";
            this.ubCancel.Click += new System.EventHandler(this.ubCancel_Click);
            // 
            // ubOK
            // 
            this.ubOK.Location = new System.Drawing.Point(11, 108);
            this.ubOK.Name = "ubOK";
            this.ubOK.Size = new System.Drawing.Size(87, 23);
            this.ubOK.TabIndex = 5;
            this.ubOK.Text = "OK";
            this.ubOK.Click += new System.EventHandler(this.ubOK_Click);
            // 
            // uteBis
            // 
            this.uteBis.Location = new System.Drawing.Point(115, 69);
            this.uteBis.Name = "uteBis";
            this.uteBis.Nullable = false;
            this.uteBis.ReadOnly = true;
            this.uteBis.Size = new System.Drawing.Size(85, 21);
            this.uteBis.TabIndex = 4;
            // 
            // uteVon
            // 
            this.uteVon.Location = new System.Drawing.Point(12, 69);
            this.uteVon.Name = "uteVon";
            this.uteVon.Nullable = false;
            this.uteVon.ReadOnly = true;
            this.uteVon.Size = new System.Drawing.Size(86, 21);
            this.uteVon.TabIndex = 3;
            // 
            // uteNKZ
            // 
            this.uteNKZ.AutoSize = false;
            this.uteNKZ.Location = new System.Drawing.Point(12, 25);
            this.uteNKZ.MaxLength = 256;
            this.uteNKZ.Name = "uteNKZ";
            this.uteNKZ.Nullable = false;
            this.uteNKZ.ReadOnly = true;
            this.uteNKZ.Size = new System.Drawing.Size(40, 21);
            this.uteNKZ.TabIndex = 0;
            this.uteNKZ.Text = "ultraTextEditor1";
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Enabled = false;
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.uaFormManager1.Visible = false;
            // 
            // _CVorlaufDorrinex_UltraFormManager_Dock_Area_Left
            // 
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 31);
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Left.Name = "_CVorlaufDorrinex_UltraFormManager_Dock_Area_Left";
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 146);
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _CVorlaufDorrinex_UltraFormManager_Dock_Area_Right
            // 
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(223, 31);
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Right.Name = "_CVorlaufDorrinex_UltraFormManager_Dock_Area_Right";
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 146);
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _CVorlaufDorrinex_UltraFormManager_Dock_Area_Top
            // 
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Top.Name = "_CVorlaufDorrinex_UltraFormManager_Dock_Area_Top";
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(231, 31);
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _CVorlaufDorrinex_UltraFormManager_Dock_Area_Bottom
            // 
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 177);
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Bottom.Name = "_CVorlaufDorrinex_UltraFormManager_Dock_Area_Bottom";
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(231, 8);
            this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // CVorlaufDorrinex
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(231, 185);
            this.Controls.Add(this.CVorlaufDorrinex_Fill_Panel);
            this.Controls.Add(this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._CVorlaufDorrinex_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CVorlaufDorrinex";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Vorlauf";
            this.CVorlaufDorrinex_Fill_Panel.ResumeLayout(false);
            this.CVorlaufDorrinex_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uneMandNr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.unePeriode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteBis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteVon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteNKZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
