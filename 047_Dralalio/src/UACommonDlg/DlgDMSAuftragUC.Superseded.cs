/*
 * Shows a dialog for sending an entry: it collects a subject, info text, a due date and time, a
 * user or group recipient from cbxAn and a target Mandant from cmbMandSelect. On OK it hands these
 * to the inherited WriteDmsEntryUC. The constructor stores the folder UID and pre-fills the
 * subject. The overridden base hooks set the sender Mandant text, add a leading general entry to
 * the target list and select the first target. When a check fails or the user declines, the OK
 * handler sets DialogResult to None, so the dialog stays open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Common;
using Tormelin;
using Dralalio.Context;
using UADataCache;
using Dralalio;
using UAServiceDS;
using Infragistics.Win.UltraWinGrid;
using common_cs;

namespace UACommonDlg
{
	/// <summary>
	/// Zusammenfassung für Dialog.
	/// </summary>
	public class DlgDMSAuftragUC : DlgVorgangsBase
	{
		private Infragistics.Win.Misc.UltraLabel ultraLabel5; 
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtInfo; 
		private Infragistics.Win.Misc.UltraLabel ultraLabel4; 
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBetreff; 
		private Infragistics.Win.Misc.UltraLabel ultraLabel3; 
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor uteErstelltAm;
		private Infragistics.Win.Misc.UltraButton btnOK;
		private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit umeUm;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit umeFaelligUm;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dtFaelligAm;
		#region consts
		/// <summary>
		/// Used both as the first target entry and as sender text for Mandant -1; parsing it in
		/// btnOK_Click yields -1, because the text before the first '-' is empty.
		/// </summary>
		private const string sAllgemeinEntry = "-------- Allgemein --------";
		#endregion consts

		#region Variablen
		/// <summary>
		/// Set once from the constructor and passed unchanged to WriteDmsEntryUC.
		/// </summary>
		private string _sFolderUID = String.Empty;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgVorgangsBase_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgVorgangsBase_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgVorgangsBase_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom;
        private common_cs.UAFormManager uaFormManager1;
        private System.ComponentModel.IContainer components = null;
		#endregion Variablen

		#region Konstruktor
		public DlgDMSAuftragUC(CSystemContext systemContext, CUserContext userContext, CMandantContext mandatenContext, string strFolderUID, TormelinModul modul, string sBetreff)
			: base(systemContext, userContext, mandatenContext, modul)
		{
			//
			// Erforderlich für die Designer-Unterstützung
			//
			InitializeComponent();

            // Set after InitializeComponent, so this font is the one in effect.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            this._sFolderUID = strFolderUID;
            this.txtBetreff.Text = sBetreff;
		}
		#endregion Initialisierung

		#region Events
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			#region Prüfung ausgewähltem MA/Gruppe
			// Only a ValueListItem whose display text is the placeholder is rejected; resetting
			// DialogResult is needed because btnOK's DialogResult is OK.
			if (this.cbxAn.SelectedItem is Infragistics.Win.ValueListItem)
			{
				if (string.Equals((this.cbxAn.SelectedItem as Infragistics.Win.ValueListItem).DisplayText, "Auswählen..."))
				{
					MessageBox.Show("Bitte wählen Sie einen Benutzer oder eine Gruppe.", "Benutzer oder Gruppe", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					this.DialogResult = DialogResult.None;
					return;
				}
			}
			#endregion Prüfung ausgewähltem MA/Gruppe

			// Empfängertyp (User oder Gruppe)
			ReceiveType grTarget = (ReceiveType)cbxAn.SelectedItem.DataValue;
			string strTargetUID = (string)cbxAn.SelectedItem.Tag;

			Console.WriteLine((Enum.Parse(typeof(ReceiveType), grTarget.ToString())).ToString());

			this.Cursor = Cursors.WaitCursor;

            #region Mandant ermitteln
            string sMandId = cmbMandSelect.Text;
            // The Mandant number is the text before the first '-', matching the "{0:00000} - {1}"
            // format, e.g. "00042 - Name" gives "00042", which parses to 42.
            string[] sMandIdParts = sMandId.Split(new Char[] {'-'});
            string sMandNr = sMandIdParts[0].Trim();

            int iMandNr = -1;
            if (!Int32.TryParse(sMandNr, out iMandNr))
            {
                iMandNr = -1;
            }
            // Sending to a different Mandant needs confirmation; answering No restores the cursor
            // and keeps the dialog open.
            if (_MandantContext.Data.MandantNr != iMandNr)
            {
                DialogResult result = MessageBox.Show(this, "Achtung! Beim Senden dieses Vorgangs werden die Indexdaten gelöscht! Weiter?", "Vorgang senden", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No) 
                {
                    this.Cursor = Cursors.Default;
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }
            #endregion

            #region DateTime

            // now starts as the current time, but TryParse overwrites it: with the entered time on
            // success, or with DateTime.MinValue if the masked text does not parse.
            DateTime now = DateTime.Now;
            DateTime.TryParse(umeFaelligUm.Value.ToString(), out now);
          
            DateTime datetime = new DateTime(dtFaelligAm.DateTime.Year, dtFaelligAm.DateTime.Month, dtFaelligAm.DateTime.Day, now.Hour, now.Minute, now.Second);

		    #endregion
			// The due date and the parsed time go in as separate arguments, together with the
			// Kanzlei and Betrieb number of the current Mandant and the target Mandant number.
			WriteDmsEntryUC(this.txtBetreff.Text, this.txtVon.Text, strTargetUID, _sFolderUID, 
							this.dtFaelligAm.DateTime, false, false, (int)grTarget, _MandantContext.Data.Kanzlei, 
							_MandantContext.Data.GlbBetriebNr, "", this.txtInfo.Text, now, iMandNr);
			// Übermittlung an 1 Mandant
			_nTargetMandant = iMandNr;
			this.Cursor = Cursors.Default;
			// Closes the dialog as OK only after the entry has been written.
			this.DialogResult = DialogResult.OK;
		}

		private void DlgDMSAuftragUC_Load(object sender, System.EventArgs e)
		{
		}

		protected override void InitVonMandant()
		{
			// MandantNr -1 shows the general entry; any other number is formatted so btnOK_Click
			// could parse it back, e.g. 7 becomes "00007 - ...".
			if (_MandantContext.Data.MandantNr == -1)
			{
				this.edMandVon.Text = sAllgemeinEntry;
			}
			else
			{
				this.edMandVon.Text = String.Format("{0:00000} - {1}", _MandantContext.Data.MandantNr, _MandantContext.Data.BESCHR);
			}
		}

		
		protected override void SelectMandAfterInit()
		{
			// Selecting index 0 makes the first listed target the default; an empty list leaves
			// nothing selected.
			if (this.cmbMandSelect.Items.Count > 0)
				this.cmbMandSelect.SelectedIndex = 0;
		}

		protected override void AddFirstMandItem()
		{
			this.cmbMandSelect.Items.Add(sAllgemeinEntry);
		}

		/// <summary>
		/// A committed recipient change rebuilds the Mandant state through the inherited
		/// InitToolMandant.
		/// </summary>
		protected override void OnCbxAn_SelectionChangeCommitted(object sender, EventArgs e)
		{
			InitToolMandant();
		}
		#endregion Events

		#region Hilfsfunktionen
		#endregion Hilfsfunktionen

		#region Vom Windows Form-Designer generierter Code
		
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Designer generated Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode kann nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.uteErstelltAm = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.txtBetreff = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.txtInfo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.umeUm = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.umeFaelligUm = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.dtFaelligAm = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uaFormManager1 = new common_cs.UAFormManager();
            ((System.ComponentModel.ISupportInitialize)(this.txtVon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMandVon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteErstelltAm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBetreff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFaelligAm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // cbxAn
            // 
            this.cbxAn.Location = new System.Drawing.Point(199, 66);
            // 
            // txtVon
            // 
            this.txtVon.Location = new System.Drawing.Point(13, 66);
            // 
            // lblAn
            // 
            this.lblAn.Location = new System.Drawing.Point(202, 44);
            // 
            // rbGroups
            // 
            this.rbGroups.Location = new System.Drawing.Point(222, 35);
            // 
            // rbUsers
            // 
            this.rbUsers.Location = new System.Drawing.Point(295, 35);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(13, 44);
            // 
            // edMandVon
            // 
            this.edMandVon.Location = new System.Drawing.Point(15, 108);
            // 
            // lAnMandant
            // 
            this.lAnMandant.Location = new System.Drawing.Point(204, 90);
            // 
            // cmbMandSelect
            // 
            this.cmbMandSelect.Location = new System.Drawing.Point(201, 108);
            // 
            // lVonMandant
            // 
            this.lVonMandant.Location = new System.Drawing.Point(15, 90);
            // 
            // uteErstelltAm
            // 
            this.uteErstelltAm.Enabled = false;
            this.uteErstelltAm.Location = new System.Drawing.Point(13, 152);
            this.uteErstelltAm.Name = "uteErstelltAm";
            this.uteErstelltAm.Size = new System.Drawing.Size(82, 21);
            this.uteErstelltAm.TabIndex = 4;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(13, 134);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(100, 16);
            this.ultraLabel2.TabIndex = 11;
            this.ultraLabel2.Text = "Erstellt am :";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(99, 134);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(100, 16);
            this.ultraLabel3.TabIndex = 13;
            this.ultraLabel3.Text = "um :";
            // 
            // txtBetreff
            // 
            this.txtBetreff.Location = new System.Drawing.Point(13, 197);
            this.txtBetreff.MaxLength = 64;
            this.txtBetreff.Name = "txtBetreff";
            this.txtBetreff.Size = new System.Drawing.Size(356, 21);
            this.txtBetreff.TabIndex = 4;
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Location = new System.Drawing.Point(13, 179);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(100, 16);
            this.ultraLabel4.TabIndex = 15;
            this.ultraLabel4.Text = "Betreff :";
            // 
            // txtInfo
            // 
            this.txtInfo.Location = new System.Drawing.Point(13, 254);
            this.txtInfo.Multiline = true;
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.Scrollbars = System.Windows.Forms.ScrollBars.Both;
            this.txtInfo.Size = new System.Drawing.Size(356, 115);
            this.txtInfo.TabIndex = 5;
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.Location = new System.Drawing.Point(15, 267);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(100, 16);
            this.ultraLabel5.TabIndex = 17;
            this.ultraLabel5.Text = "Info :";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(248, 377);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "Abbrechen";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(60, 377);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 19;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // umeUm
            // 
            this.umeUm.AutoSize = false;
            this.umeUm.Enabled = false;
            this.umeUm.Location = new System.Drawing.Point(99, 152);
            this.umeUm.Name = "umeUm";
            this.umeUm.NonAutoSizeHeight = 0;
            this.umeUm.PromptChar = ' ';
            this.umeUm.Size = new System.Drawing.Size(82, 24);
            this.umeUm.TabIndex = 45;
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.Location = new System.Drawing.Point(13, 231);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(100, 17);
            this.ultraLabel6.TabIndex = 46;
            this.ultraLabel6.Text = "Info :";
            // 
            // umeFaelligUm
            // 
            this.umeFaelligUm.AutoSize = false;
            this.umeFaelligUm.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Time;
            this.umeFaelligUm.InputMask = "{time}";
            this.umeFaelligUm.Location = new System.Drawing.Point(287, 152);
            this.umeFaelligUm.Name = "umeFaelligUm";
            this.umeFaelligUm.NonAutoSizeHeight = 0;
            this.umeFaelligUm.Size = new System.Drawing.Size(82, 24);
            this.umeFaelligUm.TabIndex = 64;
            this.umeFaelligUm.Text = "ultraMaskedEdit1";
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.Location = new System.Drawing.Point(287, 134);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(64, 17);
            this.ultraLabel8.TabIndex = 63;
            this.ultraLabel8.Text = "Um :";
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.Location = new System.Drawing.Point(199, 134);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(82, 17);
            this.ultraLabel7.TabIndex = 62;
            this.ultraLabel7.Text = "Fällig am :";
            // 
            // dtFaelligAm
            // 
            this.dtFaelligAm.Location = new System.Drawing.Point(199, 152);
            this.dtFaelligAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtFaelligAm.Name = "dtFaelligAm";
            this.dtFaelligAm.Size = new System.Drawing.Size(82, 21);
            this.dtFaelligAm.TabIndex = 61;
            this.dtFaelligAm.Value = null;
            // 
            // _DlgVorgangsBase_UltraFormManager_Dock_Area_Left
            // 
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left.Name = "_DlgVorgangsBase_UltraFormManager_Dock_Area_Left";
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 376);
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _DlgVorgangsBase_UltraFormManager_Dock_Area_Right
            // 
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(375, 32);
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.Name = "_DlgVorgangsBase_UltraFormManager_Dock_Area_Right";
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 376);
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _DlgVorgangsBase_UltraFormManager_Dock_Area_Top
            // 
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top.Name = "_DlgVorgangsBase_UltraFormManager_Dock_Area_Top";
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(383, 32);
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom
            // 
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 408);
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.Name = "_DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom";
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(383, 8);
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // DlgDMSAuftragUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(383, 416);
            this.Controls.Add(this.umeFaelligUm);
            this.Controls.Add(this.ultraLabel8);
            this.Controls.Add(this.ultraLabel7);
            this.Controls.Add(this.dtFaelligAm);
            this.Controls.Add(this.umeUm);
            this.Controls.Add(this.ultraLabel6);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtInfo);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.ultraLabel4);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.txtBetreff);
            this.Controls.Add(this.uteErstelltAm);
            this.Controls.Add(this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "DlgDMSAuftragUC";
            this.Text = "Vorgang senden";
            this.Load += new System.EventHandler(this.DlgDMSAuftragUC_Load);
            this.Controls.SetChildIndex(this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom, 0);
            this.Controls.SetChildIndex(this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top, 0);
            this.Controls.SetChildIndex(this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right, 0);
            this.Controls.SetChildIndex(this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left, 0);
            this.Controls.SetChildIndex(this.lVonMandant, 0);
            this.Controls.SetChildIndex(this.cmbMandSelect, 0);
            this.Controls.SetChildIndex(this.lAnMandant, 0);
            this.Controls.SetChildIndex(this.edMandVon, 0);
            this.Controls.SetChildIndex(this.ultraLabel1, 0);
            this.Controls.SetChildIndex(this.lblAn, 0);
            this.Controls.SetChildIndex(this.rbGroups, 0);
            this.Controls.SetChildIndex(this.rbUsers, 0);
            this.Controls.SetChildIndex(this.uteErstelltAm, 0);
            this.Controls.SetChildIndex(this.txtBetreff, 0);
            this.Controls.SetChildIndex(this.ultraLabel2, 0);
            this.Controls.SetChildIndex(this.ultraLabel4, 0);
            this.Controls.SetChildIndex(this.ultraLabel3, 0);
            this.Controls.SetChildIndex(this.txtInfo, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.ultraLabel6, 0);
            this.Controls.SetChildIndex(this.txtVon, 0);
            this.Controls.SetChildIndex(this.umeUm, 0);
            this.Controls.SetChildIndex(this.cbxAn, 0);
            this.Controls.SetChildIndex(this.dtFaelligAm, 0);
            this.Controls.SetChildIndex(this.ultraLabel7, 0);
            this.Controls.SetChildIndex(this.ultraLabel8, 0);
            this.Controls.SetChildIndex(this.umeFaelligUm, 0);
            ((System.ComponentModel.ISupportInitialize)(this.txtVon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMandVon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uteErstelltAm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBetreff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFaelligAm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#endregion Vom Windows Form-Designer generierter Code
	}
}
