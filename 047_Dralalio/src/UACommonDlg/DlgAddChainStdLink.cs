/*
 * A modal dialog that collects one archive document ID and a display name and returns them as a
 * StandardLink. The caller passes a user key, an optional preset ID and an optional connection
 * string, shows the dialog, and reads StdLinkToTake after an OK result. With a connection string,
 * each complete ID entered is checked through ChainedDocsChecker, and an empty name is filled from
 * the archive. The paste button and the accept button apply their own GUID checks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dralalio.Common;
using StandardLink = Dralalio.UACommonUD.ChainedDocsChecker.StandardLink;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using common_cs;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.Misc;
using Infragistics.Win;

namespace Dralalio.UACommonDlg
{
    /// <summary>
    /// Event data that carries a single string ID, readable through UID and fixed when the object
    /// is constructed.
    /// </summary>
    public class UID_EventArgs : EventArgs
    {
        private string _sUID = string.Empty;
        public UID_EventArgs(string sUID)
        {
            _sUID = sUID;
        }
        public string UID
        {
            get 
            {
                return _sUID;
            }
        }
    }


    public class DlgAddChainStdLink : Form
    {
        #region Common Variables                                    

        /// <summary>
        /// Stays null until the accept button succeeds, so a cancelled or closed dialog leaves it
        /// null.
        /// </summary>
        public StandardLink StdLinkToTake { get; internal set; }

		#endregion

        #region Constructors
        public const string CLIPBOARD_PREFIX = ""; 

        string _sUID = "";
        string _sUserKuerzel = "";
        string _sConString = "";

        /// <summary>
        /// The fields are assigned before InitializeComponent and before tbID is set, because
        /// tbID_TextChanged reads them. A preset ID locks the ID box and the paste button, so only
        /// the name can be edited.
        /// </summary>
        public DlgAddChainStdLink(string sUserKuerzel, string sUid = "", string sConString = "")
        {
            _sUserKuerzel = sUserKuerzel;
            _sConString = sConString;
            InitializeComponent();
            Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            // Cleared before the ID is set, so its TextChanged event fills in the archive name.
            tbName.Text = "";
            if (!string.IsNullOrWhiteSpace(sUid))
            {
                 tbID.Text = sUid;
                 tbID.Enabled = false;
                 ubtnPaste.Enabled = false;
            }
            else
                tbID.Text = "";

            StdLinkToTake = null;
        }
        #endregion

        #region Eventhandlers

        /// <summary>
        /// Keeps each comma-separated clipboard entry that parses as a GUID and drops the rest. For
        /// example, "G1,abc,G2" puts "G1,G2" into tbID and then shows the warning. Clipboard text
        /// without any commas is treated as one entry.
        /// </summary>
        private void UbtnPaste_Click(object sender, EventArgs e)
        {
            if (Clipboard.ContainsText(TextDataFormat.UnicodeText))
            {
                string stext = Clipboard.GetText(TextDataFormat.UnicodeText);
                bool bError = false;

                string[] ssValues = stext.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                List<string> sValues = new List<string>();

                foreach (string s in ssValues)
                {
                    Guid uuid;
                    if (Guid.TryParse(s, out uuid))
                    {
                        sValues.Add(s);
                    }
                    else
                        bError = true;
                }

                tbID.Text = string.Join(",", sValues.ToArray());

                if (bError)
                    MessageBox.Show(this, "Die Zwischenablage enthält mindestens einen ungültigen Wert für eine Verlinkung!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
            		
        /// <summary>
        /// Accepts only when the whole ID text is a single GUID and the name is not empty. A name
        /// made only of spaces still passes. Setting DialogResult to OK closes the modal dialog
        /// with the new link.
        /// </summary>
        private void BtnToTake_Click(object sender, EventArgs e)
        {
            Guid uuid;
            bool bValidGuid = Guid.TryParse(tbID.Text, out uuid);
            bool bValidName = !string.IsNullOrEmpty(tbName.Text);

            if (bValidGuid && bValidName)
            {
                StdLinkToTake = new StandardLink()
                {
                    ARC_UID = tbID.Text,
                    STD_NAME = tbName.Text
                };

                DialogResult = DialogResult.OK;
            }
            else
            {
                // The message lists only the checks that failed, so it can show one line or two.
                string ID_Error = !bValidGuid ? "Es wurde keine gültige ID eingegeben!" + Environment.NewLine : "";
                string Name_Error = !bValidName ? "Es wurde kein gültiger Name eingegeben!" : "";

                MessageBox.Show(this, "Die Eingabe-Wert ist für eine Standard-Link ungültig!" + Environment.NewLine + ID_Error + Name_Error, "Werteprüfung", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        #endregion

        private void tbID_TextChanged(object sender, EventArgs e)
        {
            // Runs on every text change, including each typed character, but checks only a
            // complete ID (one GUID). Without a connection string the ID is not checked and no
            // name is filled in.
            Guid uuid;
            if (!string.IsNullOrEmpty(_sConString) && Guid.TryParse(tbID.Text, out uuid))
            {
                string sErrorMessage;
                if (!UACommonUD.ChainedDocsChecker.CheckSandardLink(_sUserKuerzel, tbID.Text, _sConString, out sErrorMessage))
                {
                    MessageBox.Show(this, sErrorMessage, "Werteprüfung", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    // The archive name is filled in only when the name box is empty, so a name the
                    // user has typed is kept. SelectAll lets the next keystroke replace the
                    // filled-in name.
                    if (string.IsNullOrEmpty(tbName.Text))
                    {
                        tbName.Text = Archive.GetDocA_NAME_ByUid(tbID.Text, _sConString);
                        tbName.SelectAll();
                    }
                }
            } 
        }

        #region Windows.Forms Designer Section

        private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);

		}

        #region -- Designer -> Code--
        private System.Windows.Forms.Panel DlgALT_BU_KONTO_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom;
        private UltraButton btnCancel;
        private UltraButton btnToTake;
        private UltraButton ubtnPaste;
        private TextBox tbID;
        private Label lbl_ID;
        private UltraToolTipManager ultraToolTipManager1;
        private Label lblName;
        private TextBox tbName;
        private UAFormManager uaFormManager1;
        /// <summary>
        /// The design-time texts of tbName and tbID are replaced in the constructor. tbID's handler
        /// is attached after its design text is set, so that text does not start a check. The four
        /// dock areas and uaFormManager1 draw the frame around the fill panel, which holds all
        /// inputs.
        /// </summary>
        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo2 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Aus der Zwieschenablage einfügen", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            this.DlgALT_BU_KONTO_Fill_Panel = new System.Windows.Forms.Panel();
            this.tbName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.ubtnPaste = new Infragistics.Win.Misc.UltraButton();
            this.tbID = new System.Windows.Forms.TextBox();
            this.lbl_ID = new System.Windows.Forms.Label();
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
            this.DlgALT_BU_KONTO_Fill_Panel.Controls.Add(this.tbName);
            this.DlgALT_BU_KONTO_Fill_Panel.Controls.Add(this.lblName);
            this.DlgALT_BU_KONTO_Fill_Panel.Controls.Add(this.ubtnPaste);
            this.DlgALT_BU_KONTO_Fill_Panel.Controls.Add(this.tbID);
            this.DlgALT_BU_KONTO_Fill_Panel.Controls.Add(this.lbl_ID);
            this.DlgALT_BU_KONTO_Fill_Panel.Controls.Add(this.btnCancel);
            this.DlgALT_BU_KONTO_Fill_Panel.Controls.Add(this.btnToTake);
            this.DlgALT_BU_KONTO_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.DlgALT_BU_KONTO_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DlgALT_BU_KONTO_Fill_Panel.Location = new System.Drawing.Point(8, 32);
            this.DlgALT_BU_KONTO_Fill_Panel.Name = "DlgALT_BU_KONTO_Fill_Panel";
            this.DlgALT_BU_KONTO_Fill_Panel.Size = new System.Drawing.Size(304, 146);
            this.DlgALT_BU_KONTO_Fill_Panel.TabIndex = 0;
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(7, 74);
            this.tbName.MaxLength = 255;
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(208, 20);
            this.tbName.TabIndex = 6;
            this.tbName.Text = "Mustertext";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(6, 58);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(41, 13);
            this.lblName.TabIndex = 7;
            this.lblName.Text = "Name: ";
            // 
            // ubtnPaste
            // 
            this.ubtnPaste.Location = new System.Drawing.Point(221, 33);
            this.ubtnPaste.Name = "ubtnPaste";
            this.ubtnPaste.Size = new System.Drawing.Size(75, 23);
            this.ubtnPaste.TabIndex = 5;
            this.ubtnPaste.Text = "Einfügen";
            ultraToolTipInfo2.ToolTipText = "Aus der Zwieschenablage einfügen";
            this.ultraToolTipManager1.SetUltraToolTip(this.ubtnPaste, ultraToolTipInfo2);
            this.ubtnPaste.Click += new System.EventHandler(this.UbtnPaste_Click);
            // 
            // tbID
            // 
            this.tbID.Location = new System.Drawing.Point(7, 35);
            this.tbID.MaxLength = 64;
            this.tbID.Name = "tbID";
            this.tbID.Size = new System.Drawing.Size(208, 20);
            this.tbID.TabIndex = 4;
            this.tbID.Text = "7fb143742aed4db2bb794fff44c9cXXX";
            this.tbID.TextChanged += new System.EventHandler(this.tbID_TextChanged);
            // 
            // lbl_ID
            // 
            this.lbl_ID.AutoSize = true;
            this.lbl_ID.Location = new System.Drawing.Point(6, 19);
            this.lbl_ID.Name = "lbl_ID";
            this.lbl_ID.Size = new System.Drawing.Size(144, 13);
            this.lbl_ID.TabIndex = 3;
            this.lbl_ID.Text = "ID des Dokuments im Archiv:";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(158, 110);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnToTake
            // 
            this.btnToTake.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnToTake.Location = new System.Drawing.Point(67, 110);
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
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 146);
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
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 146);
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
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 178);
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.Name = "_DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom";
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(320, 8);
            this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // DlgAddChainStdLink
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(320, 186);
            this.Controls.Add(this.DlgALT_BU_KONTO_Fill_Panel);
            this.Controls.Add(this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgALT_BU_KONTO_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAddChainStdLink";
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

        #endregion
    }
}
