/*
 * A modal dialog in which the user types or edits one workflow note as multiline text. The
 * constructor fills the editor and sets the caption, the Load handler puts the cursor into the
 * editor, and OK checks the text and copies it into Anmerkung before closing. Callers read
 * Anmerkung after ShowDialog returns OK.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;


using common_cs;
using Infragistics.Win.Misc;

namespace Dralalio.UACommonDlg
{
	public class DlgWFAnmerkungen : System.Windows.Forms.Form
    {
        private common_cs.UAFormManager uaFormManager1;
        private System.Windows.Forms.Panel DlgWFAnmerkungen_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgWFAnmerkungen_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgWFAnmerkungen_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgWFAnmerkungen_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgWFAnmerkungen_UltraFormManager_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAnmerkung;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private System.ComponentModel.IContainer components = null;

        // Private fields
        private string _sAnmerkung = string.Empty;
        // public property
        public string Anmerkung { get { return _sAnmerkung; } }
        public DlgWFAnmerkungen( string sAnmerkung, string sTitel="Workflow Anmerkung")
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.Font = new Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // Replaces the designer caption; the same text starts the warning, e.g. the default
            // gives "Workflow Anmerkung darf nicht leer sein."
            this.Text = sTitel;
            txtAnmerkung.Text = sAnmerkung;

            Load += DlgWFAnmerkungen_Load;
        }
        /// <summary>
        /// Runs when the form is first shown, so the user can type into the editor at once.
        /// </summary>
        private void DlgWFAnmerkungen_Load(object sender, EventArgs e)
        {
            txtAnmerkung.Select();
            txtAnmerkung.Focus();
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only null or zero-length text is refused; text of only spaces or line breaks passes.
            // After the warning the dialog stays open for another try.
            if (string.IsNullOrEmpty(txtAnmerkung.Text))
            {
                MessageBox.Show(this, this.Text + " darf nicht leer sein.", "Warnung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // This is the only place _sAnmerkung is set, so closing the dialog any other way
            // leaves Anmerkung empty.
            _sAnmerkung = this.txtAnmerkung.Text;
            // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.uaFormManager1 = new common_cs.UAFormManager();
            this.DlgWFAnmerkungen_Fill_Panel = new System.Windows.Forms.Panel();
            this.txtAnmerkung = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.DlgWFAnmerkungen_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAnmerkung)).BeginInit();
            this.SuspendLayout();
            //
            // uaFormManager1
            //
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            //
            // DlgWFAnmerkungen_Fill_Panel
            //
            this.DlgWFAnmerkungen_Fill_Panel.Controls.Add(this.txtAnmerkung);
            this.DlgWFAnmerkungen_Fill_Panel.Controls.Add(this.btnOK);
            this.DlgWFAnmerkungen_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgWFAnmerkungen_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgWFAnmerkungen_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgWFAnmerkungen_Fill_Panel.Name = "DlgWFAnmerkungen_Fill_Panel";
            this.DlgWFAnmerkungen_Fill_Panel.Size = new System.Drawing.Size(383, 188);
            this.DlgWFAnmerkungen_Fill_Panel.TabIndex = 0;
            //
            // txtAnmerkung
            //
            this.txtAnmerkung.AcceptsReturn = true;
            this.txtAnmerkung.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAnmerkung.Location = new System.Drawing.Point(18, 8);
            this.txtAnmerkung.Multiline = true;
            this.txtAnmerkung.Name = "txtAnmerkung";
            this.txtAnmerkung.Scrollbars = System.Windows.Forms.ScrollBars.Both;
            this.txtAnmerkung.Size = new System.Drawing.Size(345, 110);
            this.txtAnmerkung.TabIndex = 2;
            this.txtAnmerkung.WordWrap = false;
            //
            // btnOK
            //
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOK.Location = new System.Drawing.Point(158, 138);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // _DlgWFAnmerkungen_UltraFormManager_Dock_Area_Left
            //
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Left.Name = "_DlgWFAnmerkungen_UltraFormManager_Dock_Area_Left";
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 188);
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            //
            // _DlgWFAnmerkungen_UltraFormManager_Dock_Area_Right
            //
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(391, 32);
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Right.Name = "_DlgWFAnmerkungen_UltraFormManager_Dock_Area_Right";
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 188);
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            //
            // _DlgWFAnmerkungen_UltraFormManager_Dock_Area_Top
            //
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Top.Name = "_DlgWFAnmerkungen_UltraFormManager_Dock_Area_Top";
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(399, 32);
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            //
            // _DlgWFAnmerkungen_UltraFormManager_Dock_Area_Bottom
            //
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 220);
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Bottom.Name = "_DlgWFAnmerkungen_UltraFormManager_Dock_Area_Bottom";
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(399, 8);
            this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            //
            // DlgWFAnmerkungen
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(399, 228);
            this.Controls.Add(this.DlgWFAnmerkungen_Fill_Panel);
            this.Controls.Add(this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgWFAnmerkungen_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgWFAnmerkungen";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Workflow Anmerkung";
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.DlgWFAnmerkungen_Fill_Panel.ResumeLayout(false);
            this.DlgWFAnmerkungen_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAnmerkung)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
