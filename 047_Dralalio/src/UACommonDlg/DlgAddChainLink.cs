/*
 * Modal dialog that collects a comma-separated list of GUID strings, typed in or pasted from the
 * clipboard. The paste handler fills the text box with only the entries that parse as GUIDs and
 * warns if any entry was dropped. The accept handler re-validates the whole text box, stores the
 * accepted entries in IDsToTake and sets DialogResult to OK; the caller reads IDsToTake after the
 * dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using common_cs;


namespace Dralalio.UACommonDlg
{
	public class DlgAddChainLink : System.Windows.Forms.Form
	{
        /// <summary>
        /// Result list, set only when the user accepts; entries are kept exactly as typed, not
        /// converted to a normalized GUID format.
        /// </summary>
        public string[] IDsToTake { get; internal set; }
        string _sUID = "";
        public const string CLIPBOARD_PREFIX = "uarchiv_searchid:";
        #region Designer-Erstellte Variablen
        private UAFormManager uaFormManager1;
        private Panel DlgALT_BU_KONTO_Fill_Panel;

        private System.ComponentModel.Container components = null;		// Benötigt vom Designer für auf dem Entwurfstisch abgelegte Komponenten

        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left;

        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom;

        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnToTake;
        private Infragistics.Win.Misc.UltraButton ubtnPaste;
        private TextBox textBox1;
        private Label label1;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        #endregion

		/// <summary>
		/// Constructor-Deklaration
		/// </summary>
        public DlgAddChainLink()
        {
			// Must run first, because it creates the controls used below; the font and text box
			// assignments that follow override the designer values.
			InitializeComponent();

			// 
			// Festlegung der Font-Eigenschaften des Formulars
			//
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", (float)8.25, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

            // 
            // Felder initialisieren
            // 
            textBox1.Text = "";
            // Starts as an empty array, so a caller that reads it after Cancel gets no entries.
            IDsToTake = new string[] { };
		}
        private void UbtnPaste_Click(object sender, EventArgs e)
        {
            // If the clipboard holds no Unicode text, nothing happens and the text box keeps its
            // contents.
            if (Clipboard.ContainsText(TextDataFormat.UnicodeText))
            {
                string sData = Clipboard.GetText(TextDataFormat.UnicodeText);
                bool bInvalid = false;
                // RemoveEmptyEntries drops the gaps left by doubled or trailing commas, so "a,,b,"
                // yields two entries.
                string[] allIDs = sData.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                List<String> list_IDsToTake = new List<string>();
                foreach (string id in allIDs)
                {
                    Guid sID;
                    // try to parse the id
                    if (Guid.TryParse(id, out sID))
                    {
                        // Invalid entries are left out, so the text box shows only the valid
                        // entries, joined with commas.
                        list_IDsToTake.Add(id);
                    }
                    else
                    {
                        bInvalid = true;
                    }
                }
                // Replaces the whole text box content rather than appending to it.
                textBox1.Text = string.Join(",", list_IDsToTake.ToArray());
                if (bInvalid)
                    MessageBox.Show(this, "Die Zwischenablage enthält mindestens einen ungültigen Wert für eine Verlinkung!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        private void BtnToTake_Click(object sender, EventArgs e)
        {
            // An empty box gets a message and leaves the dialog open; a box holding only commas
            // passes this check, yields no entries and is accepted with an empty IDsToTake.
            if (!string.IsNullOrEmpty(textBox1.Text))
            {
                bool bInvalid = false;
                string sData = (textBox1.Text);
                // Same split and parse as the paste handler, because the user may have edited the
                // text after pasting.
                string[] allIDs = sData.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                List<String> list_IDsToTake = new List<string>();
                foreach (string id in allIDs)
                {
                    Guid sID;
                    // try to parse the id
                    if (Guid.TryParse(id, out sID))
                    {
                        list_IDsToTake.Add(id);
                    }
                    else
                    {
                        bInvalid = true;
                    }
                }
                // A single bad entry rejects the whole input; IDsToTake keeps its previous value
                // and the dialog stays open.
                if (bInvalid)
                    MessageBox.Show(this, "Die Eingabe enthält mindestens einen ungültigen Wert für die Verlinkung!.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                else
                {
                    IDsToTake = list_IDsToTake.ToArray();
                    // Setting DialogResult on a modal form closes it and returns OK to the caller.
                    this.DialogResult = DialogResult.OK;
                }
            }
            else
            {
                MessageBox.Show(this, "Es wurde keine gültige ID eingegeben! Versuchen Sie es noch mal.", this.Text);
            }
        }
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel also has DialogResult set to Cancel in the designer, so this assignment
            // repeats that behavior.
            this.DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// Bereinigung der verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The container holds components created with it, such as the tooltip manager.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Aus der Zwieschenablage einfügen", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            this.DlgALT_BU_KONTO_Fill_Panel = new System.Windows.Forms.Panel();
            this.ubtnPaste = new Infragistics.Win.Misc.UltraButton();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnToTake = new Infragistics.Win.Misc.UltraButton();
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.DlgALT_BU_KONTO_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // DlgALT_BU_KONTO_Fill_Panel
            // 
            this.DlgALT_BU_KONTO_Fill_Panel.Controls.Add(this.ubtnPaste);
            this.DlgALT_BU_KONTO_Fill_Panel.Controls.Add(this.textBox1);
            this.DlgALT_BU_KONTO_Fill_Panel.Controls.Add(this.label1);
            this.DlgALT_BU_KONTO_Fill_Panel.Controls.Add(this.btnCancel);
            this.DlgALT_BU_KONTO_Fill_Panel.Controls.Add(this.btnToTake);
            this.DlgALT_BU_KONTO_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgALT_BU_KONTO_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgALT_BU_KONTO_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgALT_BU_KONTO_Fill_Panel.Name = "DlgALT_BU_KONTO_Fill_Panel";
            this.DlgALT_BU_KONTO_Fill_Panel.Size = new System.Drawing.Size(304, 115);
            this.DlgALT_BU_KONTO_Fill_Panel.TabIndex = 0;
            // 
            // ubtnPaste
            // 
            this.ubtnPaste.Location = new System.Drawing.Point(221, 33);
            this.ubtnPaste.Name = "ubtnPaste";
            this.ubtnPaste.Size = new System.Drawing.Size(75, 23);
            this.ubtnPaste.TabIndex = 5;
            this.ubtnPaste.Text = "Einfügen";
            ultraToolTipInfo1.ToolTipText = "Aus der Zwieschenablage einfügen";
            this.ultraToolTipManager1.SetUltraToolTip(this.ubtnPaste, ultraToolTipInfo1);
            this.ubtnPaste.Click += new System.EventHandler(this.UbtnPaste_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(7, 35);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(208, 20);
            this.textBox1.TabIndex = 4;
            this.textBox1.Text = "7fb143742aed4db2bb794fff44c9cXXX";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(144, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "ID des Dokuments im Archiv:";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(158, 79);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnToTake
            // 
            this.btnToTake.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnToTake.Location = new System.Drawing.Point(67, 79);
            this.btnToTake.Name = "btnToTake";
            this.btnToTake.Size = new System.Drawing.Size(80, 23);
            this.btnToTake.TabIndex = 0;
            this.btnToTake.Text = "Übernehmen";
            this.btnToTake.Click += new System.EventHandler(this.BtnToTake_Click);
            // 
            // _DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left
            // 
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.Name = "_DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left";
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 115);
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right
            // 
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(312, 32);
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.Name = "_DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right";
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 115);
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top
            // 
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top.Name = "_DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top";
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(320, 32);
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 147);
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.Name = "_DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom";
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(320, 8);
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // DlgAddChainLink
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(320, 155);
            this.Controls.Add(this.DlgALT_BU_KONTO_Fill_Panel);
            this.Controls.Add(this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAddChainLink";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Verlinkung hinzufügen";
            this.DlgALT_BU_KONTO_Fill_Panel.ResumeLayout(false);
            this.DlgALT_BU_KONTO_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
