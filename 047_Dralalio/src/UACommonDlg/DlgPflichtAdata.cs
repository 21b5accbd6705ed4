/*
 * Shows and edits which booking fields are mandatory for the current client context. On Load the
 * dialog copies the flags from _MandantContext.Data.PflichtFelder into check boxes. It forces
 * eight core fields checked and locked and disables WKZ. Each optional box is enabled only where
 * the matching flag in ActivFelder is set. Pressing OK writes every box back into PflichtFelder
 * between BeginUpdate and EndUpdate, while Cancel or Escape closes without writing. The mandant
 * context must be passed in before the dialog is shown, because both Load and OK read through it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Dralalio.Context;
using Infragistics.Win;

namespace UACommonDlg
{
	/// <summary>
	/// Modal, fixed-size dialog centred on its parent. OK is the accept button and Abbrechen the
	/// cancel button, so Enter and Escape trigger them.
	/// </summary>
	public class DlgPflichtAdata : System.Windows.Forms.Form
	{
		private int _Modus {get; }
		// defines the Databasecontext from main. Must be initisalized before opening dialog
		private CSystemContext _SystemContext { get; }
		/// <summary>
		/// Supplies both flag sets used here: PflichtFelder, which is read on Load and written on
		/// OK, and ActivFelder, which is only read to decide which boxes the user may change.
		/// </summary>
		private CMandantContext _MandantContext { get; }

		/// <summary>
		/// Constructor for the dlg PflichtAdata
		/// </summary>
		public DlgPflichtAdata(CSystemContext systemContext, CMandantContext mandantContext)
		{
			InitializeComponent();
			// Runs after InitializeComponent so it replaces the form's font. Child controls that
			// set no font of their own take this one.
			this.Font = new Font("Microsoft Sans Serif", (float)8.25, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			_SystemContext = systemContext;
			_MandantContext = mandantContext;
			_Modus = 0;
		}
		/// <summary>
		/// Leave dialog by using OK button
		/// </summary>
		private void ButOK_Click(object sender, System.EventArgs e)
		{
			CUDFeldContext ObjPFDaten = null;
			// All assignments below go to the object returned by PflichtFelder, so the caller sees
			// the new flags through the same context after the dialog closes.
			ObjPFDaten = _MandantContext.Data.PflichtFelder;
			// Every field assignment sits between BeginUpdate and EndUpdate. A new mandatory field
			// must be written inside this pair as well.
			ObjPFDaten.BeginUpdate();
			// Belegfeld1 is the one box the designer disables but Load re-enables unconditionally,
			// so RNR1 round-trips whatever the user chose.
			ObjPFDaten.RNR1 = chkBelegfeld1.Checked;
			// Gegenkonto, Belegdatum, Konto, Mw1, Brutto, Eing.Datum, BKZ and SA are always
			// checked and disabled by Load, so OK stores true for them. For example, a stored
			// BELEGDATUM of false becomes true after opening the dialog and pressing OK.
			ObjPFDaten.GKONTO = chkGegenkonto.Checked;
			ObjPFDaten.BELEGDATUM = chkBelegDatum.Checked;
			ObjPFDaten.KONTO = chkKonto.Checked;
			ObjPFDaten.FAELLIGKEIT = chkFaelligkeit.Checked;
			ObjPFDaten.MWST_BETRAG_2 = chkMwStBetrag2.Checked;
			ObjPFDaten.MW2 = chkMW2.Checked;
			ObjPFDaten.MWST_BETRAG_1 = chkMwStBetrag1.Checked;
			ObjPFDaten.MW1 = chkMW1.Checked;
			ObjPFDaten.BELEGFELD2 = chkBeleg2.Checked;
			ObjPFDaten.BRUTTO = chkBrutto.Checked;
			ObjPFDaten.EING_DATUM = chkEingDatum.Checked;
			ObjPFDaten.BKZ = chkBKZ.Checked;
			ObjPFDaten.KTR = chkKTR.Checked;
			ObjPFDaten.SA = chkSA.Checked;
			ObjPFDaten.KST = chkKST.Checked;
			ObjPFDaten.BANKKONTO = chkBankkonto.Checked;
			ObjPFDaten.BLZ = chkBLZ.Checked;
			ObjPFDaten.AUFTR_NR_ = chkAuftragsnummer.Checked;
			ObjPFDaten.RA = chkRA.Checked;
			ObjPFDaten.SK_FRIST = chkSK_Frist.Checked;
			ObjPFDaten.SK_T = chkSK_T.Checked;
			ObjPFDaten.SK_SKONTOABZUG = chkSK_Abzug.Checked;
			ObjPFDaten.SK_PERCENT = chkSK_Percent.Checked;
			ObjPFDaten.N_T = chkN_T.Checked;
			ObjPFDaten.ZKZ = chkZKZ.Checked;
			ObjPFDaten.TEXT = chkBuchungstext.Checked;
			ObjPFDaten.VERWENDUNGSZWECK = chkVerwendungszweck.Checked;
			// WE is the only flag whose box lies outside the group box. WKZ has no assignment
			// here, because Load forces it unchecked and disabled and nothing in PflichtFelder
			// takes its value.
			ObjPFDaten.WE_CHECKED = chkWE.Checked;
			ObjPFDaten.EndUpdate();
        }
        /// <summary>
        /// Cleaning up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Only managed components are released when called from Dispose(). The finalizer path
			// (disposing false) skips straight to the base class.
			if (disposing)
			{
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		#region Vom Windows Form Designer generierter Code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel DlgPflicht_Fill_Panel;
		private Infragistics.Win.Misc.UltraButton ButCancel;
		private Infragistics.Win.Misc.UltraButton ButOK;
		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkFaelligkeit;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkGegenkonto;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkMwStBetrag2;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkMW2;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkMwStBetrag1;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkMW1;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkBeleg2;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkKonto;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkBelegDatum;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkBrutto;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEingDatum;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkBKZ;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkKTR;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSA;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkKST;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkVerwendungszweck;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkBankkonto;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkBLZ;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkAuftragsnummer;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkRA;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSK_Frist;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSK_T;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSK_Abzug;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSK_Percent;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkN_T;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkZKZ;
		/// <summary>
		/// Display-only: its state is never read back.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkWKZ;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkBuchungstext;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkBelegfeld1;
		private common_cs.UAFormManager uaFormManager1;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPflichtAdata_UltraFormManager_Dock_Area_Left;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPflichtAdata_UltraFormManager_Dock_Area_Right;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPflichtAdata_UltraFormManager_Dock_Area_Top;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgPflichtAdata_UltraFormManager_Dock_Area_Bottom;
		/// <summary>
		/// Sits above the group box and is always enabled; it is bound to WE_CHECKED in both
		/// directions.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkWE;
		#endregion

		#region Event Handling Methoden
		/// <summary>
		/// Must run before the user sees the form; the order is values first, then enabled states.
		/// Disabling a box does not change its Checked value, so a value loaded here survives to
		/// OK.
		/// </summary>
		private void DlgPflicht_Load(object sender, System.EventArgs e)
		{
			this.Text = "Pflichtfelder";

			// Loaded straight from the stored flag with no ActivFelder check, so the user can
			// always change it.
			chkWE.Checked = _MandantContext.Data.PflichtFelder.WE_CHECKED;

			chkWKZ.Checked = false;
			chkWKZ.Enabled = false;

			// Overrides the designer's Enabled = false so Belegfeld1 is editable whatever
			// ActivFelder says.
			chkBelegfeld1.Enabled = true;
			chkBelegfeld1.Checked = _MandantContext.Data.PflichtFelder.RNR1;

			// The stored flags for these eight fields are ignored on load; they are shown as
			// mandatory regardless.
			chkSA.Checked = true;
			chkBKZ.Checked = true;
			chkKonto.Checked = true;
			chkBrutto.Checked = true;
			chkBelegDatum.Checked = true;
			chkEingDatum.Checked = true; 
			chkMW1.Checked = true;
			chkGegenkonto.Checked = true;


			// Optional fields show their stored value unchanged; nothing here applies a default.
			chkFaelligkeit.Checked = _MandantContext.Data.PflichtFelder.FAELLIGKEIT;
			chkMwStBetrag2.Checked = _MandantContext.Data.PflichtFelder.MWST_BETRAG_2;
			chkMW2.Checked = _MandantContext.Data.PflichtFelder.MW2;
			chkMwStBetrag1.Checked = _MandantContext.Data.PflichtFelder.MWST_BETRAG_1;
			chkBeleg2.Checked = _MandantContext.Data.PflichtFelder.BELEGFELD2;
			chkKTR.Checked = _MandantContext.Data.PflichtFelder.KTR;
			chkKST.Checked = _MandantContext.Data.PflichtFelder.KST;
			chkVerwendungszweck.Checked = _MandantContext.Data.PflichtFelder.VERWENDUNGSZWECK;
			chkBankkonto.Checked = _MandantContext.Data.PflichtFelder.BANKKONTO;
			chkBLZ.Checked = _MandantContext.Data.PflichtFelder.BLZ;
			chkAuftragsnummer.Checked = _MandantContext.Data.PflichtFelder.AUFTR_NR_;
			chkRA.Checked = _MandantContext.Data.PflichtFelder.RA;
			chkSK_Frist.Checked = _MandantContext.Data.PflichtFelder.SK_FRIST;
			chkSK_T.Checked = _MandantContext.Data.PflichtFelder.SK_T;
			chkSK_Abzug.Checked = _MandantContext.Data.PflichtFelder.SK_SKONTOABZUG;
			chkSK_Percent.Checked = _MandantContext.Data.PflichtFelder.SK_PERCENT;
			chkN_T.Checked = _MandantContext.Data.PflichtFelder.N_T;
			chkZKZ.Checked = _MandantContext.Data.PflichtFelder.ZKZ;
			chkBuchungstext.Checked = _MandantContext.Data.PflichtFelder.TEXT;


			// Locks the eight core boxes after checking them so the user cannot clear them; OK
			// then persists true for each.
			chkSA.Enabled = false;
			chkBKZ.Enabled = false;
			chkKonto.Enabled = false;
			chkBrutto.Enabled = false;
			chkBelegDatum.Enabled = false;
			chkEingDatum.Enabled = false;
			chkMW1.Enabled = false;
			chkGegenkonto.Enabled = false;


			// Gray
			chkFaelligkeit.Enabled = _MandantContext.Data.ActivFelder.FAELLIGKEIT;
			// Each optional box is greyed when its ActivFelder flag is false, but it keeps the
			// value loaded above and OK writes that value back. For example, with ActivFelder.KTR
			// false and PflichtFelder.KTR true, the box shows checked and grey, and KTR stays true
			// after OK.
			chkMwStBetrag2.Enabled = _MandantContext.Data.ActivFelder.MWST_BETRAG_2;
			chkMW2.Enabled = _MandantContext.Data.ActivFelder.MW2;
			chkMwStBetrag1.Enabled = _MandantContext.Data.ActivFelder.MWST_BETRAG_1;
			chkBeleg2.Enabled = _MandantContext.Data.ActivFelder.BELEGFELD2;
			chkKTR.Enabled = _MandantContext.Data.ActivFelder.KTR;
			chkKST.Enabled = _MandantContext.Data.ActivFelder.KST;
			chkVerwendungszweck.Enabled = _MandantContext.Data.ActivFelder.VERWENDUNGSZWECK;
			chkBankkonto.Enabled = _MandantContext.Data.ActivFelder.BANKKONTO;
			chkBLZ.Enabled = _MandantContext.Data.ActivFelder.BLZ;
			chkAuftragsnummer.Enabled = _MandantContext.Data.ActivFelder.AUFTR_NR_;
			chkRA.Enabled = _MandantContext.Data.ActivFelder.RA;
			chkSK_Frist.Enabled = _MandantContext.Data.ActivFelder.SK_FRIST;
			chkSK_T.Enabled = _MandantContext.Data.ActivFelder.SK_T;
			chkSK_Abzug.Enabled = _MandantContext.Data.ActivFelder.SK_SKONTOABZUG;
			chkSK_Percent.Enabled = _MandantContext.Data.ActivFelder.SK_PERCENT;
			chkN_T.Enabled = _MandantContext.Data.ActivFelder.N_T;
			chkZKZ.Enabled = _MandantContext.Data.ActivFelder.ZKZ;
			chkBuchungstext.Enabled = _MandantContext.Data.ActivFelder.TEXT;
		}
        #endregion

        #region Vom Windows Form Designer generierter Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
			this.DlgPflicht_Fill_Panel = new System.Windows.Forms.Panel();
			this.chkWE = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkVerwendungszweck = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkBankkonto = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkBLZ = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkAuftragsnummer = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkRA = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkSK_Frist = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkSK_T = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkSK_Abzug = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkSK_Percent = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkFaelligkeit = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkBelegfeld1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkKST = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkGegenkonto = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkMwStBetrag2 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkMW2 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkMwStBetrag1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkMW1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkBeleg2 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkKonto = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkBelegDatum = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkBrutto = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkEingDatum = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkBKZ = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkKTR = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkN_T = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkZKZ = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkWKZ = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkBuchungstext = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkSA = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ButCancel = new Infragistics.Win.Misc.UltraButton();
			this.ButOK = new Infragistics.Win.Misc.UltraButton();
			this.uaFormManager1 = new common_cs.UAFormManager();
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.DlgPflicht_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkWE)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkVerwendungszweck)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBankkonto)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBLZ)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAuftragsnummer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkRA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSK_Frist)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSK_T)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSK_Abzug)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSK_Percent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkFaelligkeit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBelegfeld1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkKST)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkGegenkonto)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkMwStBetrag2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkMW2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkMwStBetrag1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkMW1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBeleg2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkKonto)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBelegDatum)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBrutto)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkEingDatum)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBKZ)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkKTR)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkN_T)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkZKZ)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkWKZ)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBuchungstext)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// DlgPflicht_Fill_Panel
			// 
			this.DlgPflicht_Fill_Panel.Controls.Add(this.chkWE);
			this.DlgPflicht_Fill_Panel.Controls.Add(this.groupBox1);
			this.DlgPflicht_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.DlgPflicht_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DlgPflicht_Fill_Panel.Location = new System.Drawing.Point(8, 32);
			this.DlgPflicht_Fill_Panel.Name = "DlgPflicht_Fill_Panel";
			this.DlgPflicht_Fill_Panel.Size = new System.Drawing.Size(356, 505);
			this.DlgPflicht_Fill_Panel.TabIndex = 0;
			// 
			// chkWE
			// 
			this.chkWE.Location = new System.Drawing.Point(20, 16);
			this.chkWE.Name = "chkWE";
			this.chkWE.Size = new System.Drawing.Size(185, 20);
			this.chkWE.TabIndex = 0;
			this.chkWE.Text = "Wareneingang prüfen";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chkVerwendungszweck);
			this.groupBox1.Controls.Add(this.chkBankkonto);
			this.groupBox1.Controls.Add(this.chkBLZ);
			this.groupBox1.Controls.Add(this.chkAuftragsnummer);
			this.groupBox1.Controls.Add(this.chkRA);
			this.groupBox1.Controls.Add(this.chkSK_Frist);
			this.groupBox1.Controls.Add(this.chkSK_T);
			this.groupBox1.Controls.Add(this.chkSK_Abzug);
			this.groupBox1.Controls.Add(this.chkSK_Percent);
			this.groupBox1.Controls.Add(this.chkFaelligkeit);
			this.groupBox1.Controls.Add(this.chkBelegfeld1);
			this.groupBox1.Controls.Add(this.chkKST);
			this.groupBox1.Controls.Add(this.chkGegenkonto);
			this.groupBox1.Controls.Add(this.chkMwStBetrag2);
			this.groupBox1.Controls.Add(this.chkMW2);
			this.groupBox1.Controls.Add(this.chkMwStBetrag1);
			this.groupBox1.Controls.Add(this.chkMW1);
			this.groupBox1.Controls.Add(this.chkBeleg2);
			this.groupBox1.Controls.Add(this.chkKonto);
			this.groupBox1.Controls.Add(this.chkBelegDatum);
			this.groupBox1.Controls.Add(this.chkBrutto);
			this.groupBox1.Controls.Add(this.chkEingDatum);
			this.groupBox1.Controls.Add(this.chkBKZ);
			this.groupBox1.Controls.Add(this.chkKTR);
			this.groupBox1.Controls.Add(this.chkN_T);
			this.groupBox1.Controls.Add(this.chkZKZ);
			this.groupBox1.Controls.Add(this.chkWKZ);
			this.groupBox1.Controls.Add(this.chkBuchungstext);
			this.groupBox1.Controls.Add(this.chkSA);
			this.groupBox1.Location = new System.Drawing.Point(20, 42);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(315, 409);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Felder";
			// 
			// chkVerwendungszweck
			// 
			this.chkVerwendungszweck.Location = new System.Drawing.Point(160, 360);
			this.chkVerwendungszweck.Name = "chkVerwendungszweck";
			this.chkVerwendungszweck.Size = new System.Drawing.Size(130, 20);
			this.chkVerwendungszweck.TabIndex = 1;
			this.chkVerwendungszweck.Text = "Verwendungszweck";
			// 
			// chkBankkonto
			// 
			this.chkBankkonto.Location = new System.Drawing.Point(160, 334);
			this.chkBankkonto.Name = "chkBankkonto";
			this.chkBankkonto.Size = new System.Drawing.Size(130, 20);
			this.chkBankkonto.TabIndex = 1;
			this.chkBankkonto.Text = "Bankkonto";
			// 
			// chkBLZ
			// 
			this.chkBLZ.Location = new System.Drawing.Point(160, 308);
			this.chkBLZ.Name = "chkBLZ";
			this.chkBLZ.Size = new System.Drawing.Size(130, 20);
			this.chkBLZ.TabIndex = 1;
			this.chkBLZ.Text = "BLZ";
			// 
			// chkAuftragsnummer
			// 
			this.chkAuftragsnummer.Location = new System.Drawing.Point(160, 282);
			this.chkAuftragsnummer.Name = "chkAuftragsnummer";
			this.chkAuftragsnummer.Size = new System.Drawing.Size(130, 20);
			this.chkAuftragsnummer.TabIndex = 1;
			this.chkAuftragsnummer.Text = "Auftragsnummer";
			// 
			// chkRA
			// 
			this.chkRA.Location = new System.Drawing.Point(160, 256);
			this.chkRA.Name = "chkRA";
			this.chkRA.Size = new System.Drawing.Size(130, 20);
			this.chkRA.TabIndex = 1;
			this.chkRA.Text = "RA";
			// 
			// chkSK_Frist
			// 
			this.chkSK_Frist.Location = new System.Drawing.Point(160, 230);
			this.chkSK_Frist.Name = "chkSK_Frist";
			this.chkSK_Frist.Size = new System.Drawing.Size(130, 20);
			this.chkSK_Frist.TabIndex = 1;
			this.chkSK_Frist.Text = "SK-Frist";
			// 
			// chkSK_T
			// 
			this.chkSK_T.Location = new System.Drawing.Point(160, 204);
			this.chkSK_T.Name = "chkSK_T";
			this.chkSK_T.Size = new System.Drawing.Size(130, 20);
			this.chkSK_T.TabIndex = 1;
			this.chkSK_T.Text = "SK-T";
			// 
			// chkSK_Abzug
			// 
			this.chkSK_Abzug.Location = new System.Drawing.Point(160, 178);
			this.chkSK_Abzug.Name = "chkSK_Abzug";
			this.chkSK_Abzug.Size = new System.Drawing.Size(130, 20);
			this.chkSK_Abzug.TabIndex = 1;
			this.chkSK_Abzug.Text = "SK-Abzug";
			// 
			// chkSK_Percent
			// 
			this.chkSK_Percent.Location = new System.Drawing.Point(160, 152);
			this.chkSK_Percent.Name = "chkSK_Percent";
			this.chkSK_Percent.Size = new System.Drawing.Size(130, 20);
			this.chkSK_Percent.TabIndex = 1;
			this.chkSK_Percent.Text = "SK-%";
			// 
			// chkFaelligkeit
			// 
			this.chkFaelligkeit.Location = new System.Drawing.Point(160, 126);
			this.chkFaelligkeit.Name = "chkFaelligkeit";
			this.chkFaelligkeit.Size = new System.Drawing.Size(130, 20);
			this.chkFaelligkeit.TabIndex = 1;
			this.chkFaelligkeit.Text = "Fälligkeit";
			// 
			// chkBelegfeld1
			// 
			this.chkBelegfeld1.Enabled = false;
			this.chkBelegfeld1.Location = new System.Drawing.Point(28, 334);
			this.chkBelegfeld1.Name = "chkBelegfeld1";
			this.chkBelegfeld1.Size = new System.Drawing.Size(113, 20);
			this.chkBelegfeld1.TabIndex = 1;
			this.chkBelegfeld1.Text = "Belegfeld1";
			// 
			// chkKST
			// 
			this.chkKST.Location = new System.Drawing.Point(28, 360);
			this.chkKST.Name = "chkKST";
			this.chkKST.Size = new System.Drawing.Size(113, 20);
			this.chkKST.TabIndex = 1;
			this.chkKST.Text = "KST";
			// 
			// chkGegenkonto
			// 
			this.chkGegenkonto.Checked = true;
			this.chkGegenkonto.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkGegenkonto.Enabled = false;
			this.chkGegenkonto.Location = new System.Drawing.Point(28, 308);
			this.chkGegenkonto.Name = "chkGegenkonto";
			this.chkGegenkonto.Size = new System.Drawing.Size(113, 20);
			this.chkGegenkonto.TabIndex = 1;
			this.chkGegenkonto.Text = "Gegenkonto";
			// 
			// chkMwStBetrag2
			// 
			this.chkMwStBetrag2.Location = new System.Drawing.Point(28, 282);
			this.chkMwStBetrag2.Name = "chkMwStBetrag2";
			this.chkMwStBetrag2.Size = new System.Drawing.Size(113, 20);
			this.chkMwStBetrag2.TabIndex = 1;
			this.chkMwStBetrag2.Text = "MwSt-Betrag 2";
			// 
			// chkMW2
			// 
			this.chkMW2.Location = new System.Drawing.Point(28, 256);
			this.chkMW2.Name = "chkMW2";
			this.chkMW2.Size = new System.Drawing.Size(113, 20);
			this.chkMW2.TabIndex = 1;
			this.chkMW2.Text = "Mw2";
			// 
			// chkMwStBetrag1
			// 
			this.chkMwStBetrag1.Location = new System.Drawing.Point(28, 230);
			this.chkMwStBetrag1.Name = "chkMwStBetrag1";
			this.chkMwStBetrag1.Size = new System.Drawing.Size(113, 20);
			this.chkMwStBetrag1.TabIndex = 1;
			this.chkMwStBetrag1.Text = "MwSt-Betrag 1";
			// 
			// chkMW1
			// 
			this.chkMW1.Checked = true;
			this.chkMW1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkMW1.Enabled = false;
			this.chkMW1.Location = new System.Drawing.Point(28, 204);
			this.chkMW1.Name = "chkMW1";
			this.chkMW1.Size = new System.Drawing.Size(113, 20);
			this.chkMW1.TabIndex = 1;
			this.chkMW1.Text = "Mw1";
			// 
			// chkBeleg2
			// 
			this.chkBeleg2.Location = new System.Drawing.Point(28, 178);
			this.chkBeleg2.Name = "chkBeleg2";
			this.chkBeleg2.Size = new System.Drawing.Size(113, 20);
			this.chkBeleg2.TabIndex = 1;
			this.chkBeleg2.Text = "Beleg/2";
			// 
			// chkKonto
			// 
			this.chkKonto.Checked = true;
			this.chkKonto.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkKonto.Enabled = false;
			this.chkKonto.Location = new System.Drawing.Point(28, 74);
			this.chkKonto.Name = "chkKonto";
			this.chkKonto.Size = new System.Drawing.Size(113, 20);
			this.chkKonto.TabIndex = 1;
			this.chkKonto.Text = "Konto";
			// 
			// chkBelegDatum
			// 
			this.chkBelegDatum.Checked = true;
			this.chkBelegDatum.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkBelegDatum.Enabled = false;
			this.chkBelegDatum.Location = new System.Drawing.Point(28, 126);
			this.chkBelegDatum.Name = "chkBelegDatum";
			this.chkBelegDatum.Size = new System.Drawing.Size(113, 20);
			this.chkBelegDatum.TabIndex = 1;
			this.chkBelegDatum.Text = "Belegdatum";
			// 
			// chkBrutto
			// 
			this.chkBrutto.Checked = true;
			this.chkBrutto.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkBrutto.Enabled = false;
			this.chkBrutto.Location = new System.Drawing.Point(28, 100);
			this.chkBrutto.Name = "chkBrutto";
			this.chkBrutto.Size = new System.Drawing.Size(113, 20);
			this.chkBrutto.TabIndex = 1;
			this.chkBrutto.Text = "Brutto";
			// 
			// chkEingDatum
			// 
			this.chkEingDatum.Checked = true;
			this.chkEingDatum.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkEingDatum.Enabled = false;
			this.chkEingDatum.Location = new System.Drawing.Point(28, 152);
			this.chkEingDatum.Name = "chkEingDatum";
			this.chkEingDatum.Size = new System.Drawing.Size(113, 20);
			this.chkEingDatum.TabIndex = 1;
			this.chkEingDatum.Text = "Eing.Datum";
			// 
			// chkBKZ
			// 
			this.chkBKZ.Checked = true;
			this.chkBKZ.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkBKZ.Enabled = false;
			this.chkBKZ.Location = new System.Drawing.Point(28, 48);
			this.chkBKZ.Name = "chkBKZ";
			this.chkBKZ.Size = new System.Drawing.Size(113, 20);
			this.chkBKZ.TabIndex = 1;
			this.chkBKZ.Text = "BKZ";
			// 
			// chkKTR
			// 
			this.chkKTR.Location = new System.Drawing.Point(28, 386);
			this.chkKTR.Name = "chkKTR";
			this.chkKTR.Size = new System.Drawing.Size(113, 20);
			this.chkKTR.TabIndex = 1;
			this.chkKTR.Text = "KTR";
			// 
			// chkN_T
			// 
			this.chkN_T.Location = new System.Drawing.Point(160, 100);
			this.chkN_T.Name = "chkN_T";
			this.chkN_T.Size = new System.Drawing.Size(96, 20);
			this.chkN_T.TabIndex = 1;
			this.chkN_T.Text = "N-T";
			// 
			// chkZKZ
			// 
			this.chkZKZ.Location = new System.Drawing.Point(160, 74);
			this.chkZKZ.Name = "chkZKZ";
			this.chkZKZ.Size = new System.Drawing.Size(96, 20);
			this.chkZKZ.TabIndex = 1;
			this.chkZKZ.Text = "ZKZ";
			// 
			// chkWKZ
			// 
			this.chkWKZ.Location = new System.Drawing.Point(160, 48);
			this.chkWKZ.Name = "chkWKZ";
			this.chkWKZ.Size = new System.Drawing.Size(96, 20);
			this.chkWKZ.TabIndex = 1;
			this.chkWKZ.Text = "WKZ";
			// 
			// chkBuchungstext
			// 
			this.chkBuchungstext.Location = new System.Drawing.Point(160, 22);
			this.chkBuchungstext.Name = "chkBuchungstext";
			this.chkBuchungstext.Size = new System.Drawing.Size(96, 20);
			this.chkBuchungstext.TabIndex = 1;
			this.chkBuchungstext.Text = "Buchungstext";
			// 
			// chkSA
			// 
			this.chkSA.Checked = true;
			this.chkSA.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSA.Enabled = false;
			this.chkSA.Location = new System.Drawing.Point(28, 22);
			this.chkSA.Name = "chkSA";
			this.chkSA.Size = new System.Drawing.Size(113, 20);
			this.chkSA.TabIndex = 1;
			this.chkSA.Text = "SA";
			// 
			// ButCancel
			// 
			this.ButCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButCancel.Location = new System.Drawing.Point(199, 489);
			this.ButCancel.Name = "ButCancel";
			this.ButCancel.Size = new System.Drawing.Size(88, 28);
			this.ButCancel.TabIndex = 3;
			this.ButCancel.Text = "&Abbrechen";
			// 
			// ButOK
			// 
			this.ButOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButOK.Location = new System.Drawing.Point(84, 489);
			this.ButOK.Name = "ButOK";
			this.ButOK.Size = new System.Drawing.Size(88, 28);
			this.ButOK.TabIndex = 2;
			this.ButOK.Text = "&OK";
			this.ButOK.Click += new System.EventHandler(this.ButOK_Click);
			// 
			// uaFormManager1
			// 
			this.uaFormManager1.Enabled = false;
			this.uaFormManager1.Form = this;
			this.uaFormManager1.UseAppStyling = false;
			this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
			this.uaFormManager1.Visible = false;
			// 
			// _DlgPflichtAdata_UltraFormManager_Dock_Area_Left
			// 
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Left.Name = "_DlgPflichtAdata_UltraFormManager_Dock_Area_Left";
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 505);
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
			// 
			// _DlgPflichtAdata_UltraFormManager_Dock_Area_Right
			// 
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(364, 32);
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Right.Name = "_DlgPflichtAdata_UltraFormManager_Dock_Area_Right";
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 505);
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
			// 
			// _DlgPflichtAdata_UltraFormManager_Dock_Area_Top
			// 
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Top.Name = "_DlgPflichtAdata_UltraFormManager_Dock_Area_Top";
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(372, 32);
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
			// 
			// _DlgPflichtAdata_UltraFormManager_Dock_Area_Bottom
			// 
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 537);
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Bottom.Name = "_DlgPflichtAdata_UltraFormManager_Dock_Area_Bottom";
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(372, 8);
			this._DlgPflichtAdata_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
			// 
			// DlgPflichtAdata
			// 
			this.AcceptButton = this.ButOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.ButCancel;
			this.ClientSize = new System.Drawing.Size(372, 545);
			this.Controls.Add(this.ButCancel);
			this.Controls.Add(this.ButOK);
			this.Controls.Add(this.DlgPflicht_Fill_Panel);
			this.Controls.Add(this._DlgPflichtAdata_UltraFormManager_Dock_Area_Left);
			this.Controls.Add(this._DlgPflichtAdata_UltraFormManager_Dock_Area_Right);
			this.Controls.Add(this._DlgPflichtAdata_UltraFormManager_Dock_Area_Top);
			this.Controls.Add(this._DlgPflichtAdata_UltraFormManager_Dock_Area_Bottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgPflichtAdata";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Pflichtfelder";
			this.Load += new System.EventHandler(this.DlgPflicht_Load);
			this.DlgPflicht_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkWE)).EndInit();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkVerwendungszweck)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBankkonto)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBLZ)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAuftragsnummer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkRA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSK_Frist)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSK_T)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSK_Abzug)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSK_Percent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkFaelligkeit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBelegfeld1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkKST)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkGegenkonto)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkMwStBetrag2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkMW2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkMwStBetrag1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkMW1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBeleg2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkKonto)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBelegDatum)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBrutto)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkEingDatum)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBKZ)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkKTR)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkN_T)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkZKZ)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkWKZ)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBuchungstext)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
