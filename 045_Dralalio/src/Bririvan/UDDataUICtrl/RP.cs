/*
 * Provides a WinForms panel for checking the invoice on one document, identified by the UID in
 * sHeftId: fourteen checkboxes grouped under headings 1 to 8, a combo for the kind of check, a
 * remark field and two buttons. When a document is selected or the panel loads, SetzeHauptfelder
 * reads the document's index. It picks the kind of check from a saved value, from the supplier's
 * EU/§13b flags in LIEFERANTEN, or from a 250 amount threshold, and sets which boxes are enabled
 * and which are checked. "Prüfen" runs CRechPruef over the pages' full-text files, stores the kind
 * of check it chose, and reloads the panel. "Übernehmen" or Ctrl+S writes every box back as
 * "1"/"0"; under the standard OEM with RP input enabled it then locks a GREEN document, raises
 * SearchNextVisible and switches to the "Erfassung" tab. The stack manager must be assigned before
 * either button path runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data.Odbc;
using System.Windows.Forms;

using DREICommon;
using Dralalio.Mutexes;
using UACommon;
using UCPictureBox;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Dralalio.Common;
using common_cs;

using Dralalio.UACommon.ExtendedDocIndex;
using Dralalio.UACommonUD;
using Dralalio.Context;
using UAFibu;
using UAManagement;

namespace Dralalio.Bririvan.UDDataUICtrl
{
    /// <summary>
    /// A user control that is also the data tab for invoice checking; the stack manager, the
    /// external accounting interface and the next-document event reach it through the interfaces it
    /// implements.
    /// </summary>
    public class RP : UVComponent, IDataUITab, IUpdatable, IExternFibuProperty, IStackManagerProperty, ISearchNextVisible
    {
        #region Steuerelemente

        /// <summary>
        /// The combo holds four labels; SetzeHauptfelder, Pruefungsart_ValueChanged and PruefeRech
        /// all compare its Text against exactly these labels, so a renamed item would no longer
        /// select its enable mask.
        /// </summary>
        private UltraComboEditor cmbPruefungsart;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        /// <summary>
        /// Each chkNx box maps to heading N, item x, and is stored in index field SYS_RP_NX by
        /// OnBnClickedUebernehmen and read back by SetzeHauptfelder.
        /// </summary>
        private UltraCheckEditor chk1a;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private UltraCheckEditor chk2a;
        private UltraCheckEditor chk2b;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private UltraCheckEditor chk3a;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private UltraCheckEditor chk4a;
        private UltraCheckEditor chk4b;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private UltraCheckEditor chk6a;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private UltraCheckEditor chk7a;
        private UltraCheckEditor chk7b;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private UltraCheckEditor chk8a;
        private UltraCheckEditor chk8b;
        private UltraCheckEditor chk8c;
        /// <summary>
        /// The free-text remark, saved to and loaded from SYS_RP_ANMERKUNG.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor edAnmerkung;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        /// <summary>
        /// Both buttons start disabled from the constructor and are only enabled when HeftGueltig
        /// finds a document UID, because it enables every direct child control.
        /// </summary>
        private UltraButton butPruefen;
        UltraButton butUebernehmen;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private UltraCheckEditor chk5a;
        private UltraCheckEditor chk5b;

        #endregion

        IExternFibu _ExternFibu = null;
        /// <summary>
        /// Allows setting the external accounting program interface
        /// </summary>
        public IExternFibu ExternFibu
        {
            get { return _ExternFibu; }
            set { _ExternFibu = value; }
        }

        /// <summary>
        /// Must be set before OnUebernehmen or PruefeRech run, since both look up the current
        /// document through it.
        /// </summary>
        CStackManager _stapelManager = null;
        public CStackManager StapelManager
        {
            get { return _stapelManager; }
            set { _stapelManager = value; }
        }


        /// <summary>
        /// UID of the document on screen; null or empty means no document, in which case
        /// HeftGueltig clears and disables the panel and both save paths stop with "Fehlende UID".
        /// </summary>
        string sHeftId = null;

        #region Designer

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Passes a one-element list holding LicenseModel.Rechnungspruefung to the base component,
        /// so the panel is tied to that single license model.
        /// </summary>
        public RP() : base(new List<LicenseModel>(new LicenseModel[] { LicenseModel.Rechnungspruefung }))
        {
            InitializeComponent();
            // The font is set after InitializeComponent so it applies to the finished control
            // tree.
            this.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // Kept off until a document is known; HeftGueltig turns them back on together with all
            // other child controls.
            butPruefen.Enabled = false;
            butUebernehmen.Enabled = false;
        }

        protected override void Start()
        {
            base.Start();
        }

        #endregion

        /// <summary>
        /// Button and Ctrl+S share OnUebernehmen, so both paths save and advance in the same way.
        /// </summary>
        private void butUebernehmen_Click(object sender, EventArgs e)
        {
            OnUebernehmen();  
        }

        /// <summary>
        /// Saves the checkbox state first, then, only under the standard OEM with the user's
        /// RP_Eingabe flag, locks the document and moves the user on to the next document and the
        /// capture tab.
        /// </summary>
        void OnUebernehmen()
        {
            // Writes the index even when the OEM/user condition below is false; the UID check is
            // made again after it because the save method returns without telling the caller
            // whether it stopped.
            OnBnClickedUebernehmen();
            if (Context.SystemContext.Data.OEM == OEM_TYPE.STD && Context.UserContext.Data.RP_Eingabe)
            {
                if (string.IsNullOrEmpty(sHeftId))
                {
                    MessageBox.Show("Fehlende UID", "Rechnungsprüfung", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Looks the UID up in the stack; a missing document skips the lock but the panel
                // still searches for the next document.
                CCapUDDocument cCapUDDocument = _stapelManager.GetDocumentFromID(sHeftId);
                if (cCapUDDocument != null)
                {
                    // Only a document whose signal light is GREEN (fully indexed) is locked. If the
                    // document is not found in the stack, it is not locked, but the panel still moves on.
                    if (cCapUDDocument.SignalLightState == ThumbSLightState.GREEN)
                        cCapUDDocument.GesperrtStatus = EditingState.LOCKED;
                }
                // Raises SearchNextVisible with the current UID before the tab switch, so
                // listeners see the document just finished.
                SearchNextDocument();
                // The tab control is expected two levels up (panel inside a tab page inside the
                // tab control); any other nesting skips the switch silently.
                if (Parent != null && Parent.Parent != null)
                {
                    if ((Parent.Parent as Infragistics.Win.UltraWinTabControl.UltraTabControl) != null)
                    {
                        var tabControl = Parent.Parent as Infragistics.Win.UltraWinTabControl.UltraTabControl;
                        tabControl.Tabs["Erfassung"].Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Ctrl+S anywhere in the panel runs the same save-and-advance as the "Übernehmen" button;
        /// every other key goes to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.S))
            {
                OnUebernehmen();
                return false;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }


        /// <summary>
        /// Stores the newly selected UID and reloads every field from that document's index,
        /// replacing whatever the panel showed before.
        /// </summary>
        public void OnDocumentSelected(object sender, DocumentSelectedEventArgs args)
        {
            sHeftId = args.SelectedDocUID;
            SetzeHauptfelder();
        }


        #region Comboboxhandling
        /// <summary>
        /// Standard check: all fourteen boxes enabled, with the general wording for 8a and 8b.
        /// </summary>
        public void SetStd()
        {
            //Alle Felder aktivieren
            this.chk1a.Enabled = true;
            this.chk2a.Enabled = true;
            this.chk2b.Enabled = true;
            this.chk3a.Enabled = true;
            this.chk4a.Enabled = true;
            this.chk4b.Enabled = true;
            this.chk5a.Enabled = true;
            this.chk5b.Enabled = true;
            this.chk6a.Enabled = true;
            this.chk7a.Enabled = true;
            this.chk7b.Enabled = true;
            this.chk8a.Enabled = true;
            this.chk8b.Enabled = true;
            this.chk8c.Enabled = true;
            // Set13 and SetEuLief change these two labels, so every mask writes them back to keep
            // the wording in line with the chosen kind of check.
            this.chk8a.Text = "a) Aufschlüsselung fehlt oder ist unvollständig";
            this.chk8b.Text = "b) falsch berechnet";
        }

        /// <summary>
        /// §13b check: same enable mask as the standard check (all fourteen) but 8a/8b are
        /// relabelled to the missing §13b hint and the VAT that was shown.
        /// </summary>
        void Set13()
        {
            //Alle Felder aktivieren
            this.chk1a.Enabled = true;
            this.chk2a.Enabled = true;
            this.chk2b.Enabled = true;
            this.chk3a.Enabled = true;
            this.chk4a.Enabled = true;
            this.chk4b.Enabled = true;
            this.chk5a.Enabled = true;
            this.chk5b.Enabled = true;
            this.chk6a.Enabled = true;
            this.chk7a.Enabled = true;
            this.chk7b.Enabled = true;
            this.chk8a.Enabled = true;
            this.chk8b.Enabled = true;
            this.chk8c.Enabled = true;
            //Spezielle Bezeichnung für 13b
            this.chk8a.Text = "a) Hinweis auf §13b UStG fehlt";
            this.chk8b.Text = "b) Umsatzsteuer wurde ausgewiesen";
        }

        /// <summary>
        /// Small-amount invoice: only 1a, 2b, 4a, 4b, 6a and 8c stay enabled, six of fourteen;
        /// disabled boxes keep their Checked value and are still saved by OnBnClickedUebernehmen.
        /// </summary>
        void SetKleinrechnung()
        {
            this.chk1a.Enabled = true;
            this.chk2a.Enabled = false;
            this.chk2b.Enabled = true;
            this.chk3a.Enabled = false;
            this.chk4a.Enabled = true;
            this.chk4b.Enabled = true;
            this.chk5a.Enabled = false;
            this.chk5b.Enabled = false;
            this.chk6a.Enabled = true;
            this.chk7a.Enabled = false;
            this.chk7b.Enabled = false;
            this.chk8a.Enabled = false;
            this.chk8b.Enabled = false;
            this.chk8c.Enabled = true;
            this.chk8a.Text = "a) Aufschlüsselung fehlt oder ist unvollständig";
            this.chk8b.Text = "b) Umsatzsteuer falsch berechnet";
        }

        /// <summary>
        /// EU supplier: everything except 8a is enabled (thirteen boxes), and 8b reads
        /// "Umsatzsteuer wurde ausgewiesen".
        /// </summary>
        void SetEuLief()
        {
            this.chk1a.Enabled = true;
            this.chk2a.Enabled = true;
            this.chk2b.Enabled = true;
            this.chk3a.Enabled = true;
            this.chk4a.Enabled = true;
            this.chk4b.Enabled = true;
            this.chk5a.Enabled = true;
            this.chk5b.Enabled = true;
            this.chk6a.Enabled = true;
            this.chk7a.Enabled = true;
            this.chk7b.Enabled = true;
            this.chk8a.Enabled = false;
            this.chk8b.Enabled = true;
            this.chk8c.Enabled = true;
            //Spezialbezeichnung bei EU-Rech
            this.chk8a.Text = "a) Aufschlüsselung fehlt oder ist unvollständig";
            this.chk8b.Text = "b) Umsatzsteuer wurde ausgewiesen";
        }

        /// <summary>
        /// Reapplies the enable mask whenever the combo value changes; text that matches none of
        /// the four labels changes nothing.
        /// </summary>
        void Pruefungsart_ValueChanged(object sender, System.EventArgs e)
        {
            switch (cmbPruefungsart.Text)
            {
                case "Standardprüfung":
                    {
                        SetStd();
                        break;
                    }
                case "Kleinbetragsrechnung":
                    {
                        SetKleinrechnung();
                        break;
                    }
                case "EU-Lieferant":
                    {
                        SetEuLief();
                        break;
                    }
                case "§13b UStG":
                    {
                        Set13();
                        break;
                    }

            }
        }
        #endregion

        #region Prüfungsergebnis setzen

        /// <summary>
        /// Walks the status list in order and sets boxes per status; when two statuses touch the
        /// same box, the later one in the list wins.
        /// </summary>
        void SetzeStdPruef(CRechPruef pruef)
        {
            foreach (PRUEFSTATUS status in pruef.Ergebnis)
            {
                switch (status)
                {
                    //Prüfungsergebnis zu 4a und 4b
                    case PRUEFSTATUS.NOTPRUEFBAR:
                    // Shows one message for each NOTPRUEFBAR/NOTPRUEFBAR1 entry, so a list holding
                    // both produces two dialogs.
                    case PRUEFSTATUS.NOTPRUEFBAR1:
                        MessageBox.Show("Zu wenig Informationen, nicht prüfbar", "Rechnungsprüfung", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    // A missing or unrecognised date clears both date boxes, while DATUMLEER and
                    // NDATUM* statuses each set one box.
                    case PRUEFSTATUS.DATUMFEHLT:
                    case PRUEFSTATUS.DATUMNICHTERKANNT:
                        chk4a.Checked = false;
                        chk4b.Checked = false;
                        break;
                    case PRUEFSTATUS.DATUMLEER:
                        chk4a.Checked = true;
                        break;
                    case PRUEFSTATUS.NDATUMLEER:
                        chk4b.Checked = true;
                        break;
                    case PRUEFSTATUS.NDATUMFALSCH:
                        chk4b.Checked = true;
                        break;
                    //Prüfungsergebnis zu 2a
                    case PRUEFSTATUS.EMPFFAL:
                        chk2a.Checked = false;
                        break;
                    case PRUEFSTATUS.EMPFLEER:
                    case PRUEFSTATUS.EMPFVORHANDEN:
                        chk4a.Checked = true;
                        break;
                    //Prüfungsergebnis zu 1a
                    case PRUEFSTATUS.ABSFALSCH:
                        chk1a.Checked = false;
                        break;
                    case PRUEFSTATUS.ABSLEER:
                    case PRUEFSTATUS.ABSVORHANDEN:
                        chk1a.Checked = true;
                        break;
                    //Prüfungsergebnis zu 3a                    
                    case PRUEFSTATUS.NUMMERFALSCH:
                        chk3a.Checked = false;
                        break;
                    case PRUEFSTATUS.NUMMERLEER:
                        chk3a.Checked = true;
                        break;
                    //Prüfungsergebnis zu 5a und 5b
                    case PRUEFSTATUS.ERNRFAL:
                        chk5a.Checked = false;
                        chk5b.Checked = false;
                        break;
                    case PRUEFSTATUS.ERNRFALSCH:
                        chk5b.Checked = true;
                        break;
                    case PRUEFSTATUS.ERNRLEER:
                        chk5a.Checked = true;
                        break;
                    //Prüfungsergebnis zu 7a
                    case PRUEFSTATUS.ZEITFAL:
                        chk7a.Checked = false;
                        break;
                    case PRUEFSTATUS.ZEITLEER:
                        chk7a.Checked = true;
                        break;
                    //Prüfungsergebnis zu 8a
                    case PRUEFSTATUS.UMSATZFAL:
                        chk8a.Checked = false;
                        break;
                    case PRUEFSTATUS.UMSATZLEER:
                        chk8a.Checked = true;
                        break;
                    //Prüfungsergebnis zu 8b
                    case PRUEFSTATUS.UMSTFALSCH:
                        chk8b.Checked = false;
                        break;
                    case PRUEFSTATUS.UMSATZIDENT:
                        chk8b.Checked = true;
                        break;
                    //Prüfungsergebnis zu 8a und 8b
                    case PRUEFSTATUS.UMSTFBFALSCH:
                        chk8a.Checked = true;
                        chk8b.Checked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Same mapping as SetzeStdPruef for headings 1 to 7; heading 8 uses the §13b statuses
        /// instead.
        /// </summary>
        void Setze13b(CRechPruef pruef)
        {
            foreach (PRUEFSTATUS status in pruef.Ergebnis)
            {
                switch (status)
                {
                    //Prüfungsergebnis zu 4a und 4b
                    case PRUEFSTATUS.NOTPRUEFBAR:
                    case PRUEFSTATUS.NOTPRUEFBAR1:
                        MessageBox.Show("Zu wenig Informationen, nicht prüfbar", "Rechnungsprüfung", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case PRUEFSTATUS.DATUMFEHLT:
                    case PRUEFSTATUS.DATUMNICHTERKANNT:
                        chk4a.Checked = false;
                        chk4b.Checked = false;
                        break;
                    case PRUEFSTATUS.DATUMLEER:
                        chk4a.Checked = true;
                        break;
                    case PRUEFSTATUS.NDATUMLEER:
                        chk4b.Checked = true;
                        break;
                    case PRUEFSTATUS.NDATUMFALSCH:
                        chk4b.Checked = true;
                        break;
                    //Prüfungsergebnis zu 2a
                    case PRUEFSTATUS.EMPFFAL:
                        chk2a.Checked = false;
                        break;
                    case PRUEFSTATUS.EMPFLEER:
                    case PRUEFSTATUS.EMPFVORHANDEN:
                        chk2a.Checked = true;
                        break;
                    //Prüfungsergebnis zu 1a
                    case PRUEFSTATUS.ABSFALSCH:
                        chk1a.Checked = false;
                        break;
                    case PRUEFSTATUS.ABSLEER:
                    case PRUEFSTATUS.ABSVORHANDEN:
                        chk1a.Checked = true;
                        break;
                    //Prüfungsergebnis zu 3a                    
                    case PRUEFSTATUS.NUMMERFALSCH:
                        chk3a.Checked = false;
                        break;
                    case PRUEFSTATUS.NUMMERLEER:
                        chk3a.Checked = true;
                        break;
                    //Prüfungsergebnis zu 5a und 5b
                    case PRUEFSTATUS.ERNRFAL:
                        chk5a.Checked = false;
                        chk5b.Checked = false;
                        break;
                    case PRUEFSTATUS.ERNRFALSCH:
                        chk5b.Checked = true;
                        break;
                    case PRUEFSTATUS.ERNRLEER:
                        chk5a.Checked = true;
                        break;
                    //Prüfungsergebnis zu 7a
                    case PRUEFSTATUS.ZEITFAL:
                        chk7a.Checked = false;
                        break;
                    case PRUEFSTATUS.ZEITLEER:
                        chk7a.Checked = true;
                        break;
                    //Prüfungsergebnis zu 8a, auf Hinweis 13b
                    case PRUEFSTATUS.HINWEISFAL:
                        chk8a.Checked = true;
                        break;
                    case PRUEFSTATUS.HINWEISVOR:
                        chk8a.Checked = false;
                        break;
                    //Prüfungsergebnis zu 8b
                    case PRUEFSTATUS.UMSTFALSCH:
                        chk8b.Checked = true;
                        break;
                    case PRUEFSTATUS.UMSATZIDENT:
                        chk8b.Checked = false;
                        break;
                    //Prüfungsergebnis zu 8a und 8b
                    case PRUEFSTATUS.UMSTFBFALSCH:
                        chk8a.Checked = true;
                        chk8b.Checked = true;
                        break;

                }
            }
        }

        /// <summary>
        /// Small-amount mapping: first clears the boxes that SetKleinrechnung disables, then lets
        /// only the status list act on the date and sender boxes.
        /// </summary>
        void SetzeKeinbetrag(CRechPruef pruef)
        {
            chk2a.Checked = false;
            chk3a.Checked = false;
            chk5a.Checked = false; //Inv Formatiert falsch
            chk5b.Checked = false; //Inv Muster falsch
            chk7a.Checked = false;
            chk8a.Checked = false;
            chk8b.Checked = false;    //13b  

            // The loop can set chk1a, chk4a and chk4b, and each NOTPRUEFBAR entry still shows its
            // message.
            foreach (PRUEFSTATUS status in pruef.Ergebnis)
            {
                switch (status)
                {
                    //Prüfungsergebnis zu 4a und 4b
                    case PRUEFSTATUS.NOTPRUEFBAR:
                    case PRUEFSTATUS.NOTPRUEFBAR1:
                        MessageBox.Show("Zu wenig Informationen, nicht prüfbar", "Rechnungsprüfung", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case PRUEFSTATUS.DATUMFEHLT:
                    case PRUEFSTATUS.DATUMNICHTERKANNT:
                        chk4a.Checked = false;
                        chk4b.Checked = false;
                        break;
                    case PRUEFSTATUS.DATUMLEER:
                        chk4a.Checked = true;
                        break;
                    case PRUEFSTATUS.NDATUMLEER:
                        chk4b.Checked = true;
                        break;
                    case PRUEFSTATUS.NDATUMFALSCH:
                        chk4b.Checked = true;
                        break;
                    //Prüfungsergebnis zu 2a
                    case PRUEFSTATUS.EMPFFAL:

                        break;
                    case PRUEFSTATUS.EMPFLEER:
                    case PRUEFSTATUS.EMPFVORHANDEN:

                        break;
                    //Prüfungsergebnis zu 1a
                    case PRUEFSTATUS.ABSFALSCH:
                        chk1a.Checked = false;
                        break;
                    case PRUEFSTATUS.ABSLEER:
                    case PRUEFSTATUS.ABSVORHANDEN:
                        chk1a.Checked = true;
                        break;
                    //Prüfungsergebnis zu 3a                    
                    case PRUEFSTATUS.NUMMERFALSCH:

                        break;
                    case PRUEFSTATUS.NUMMERLEER:

                        break;
                    //Prüfungsergebnis zu 5a und 5b
                    case PRUEFSTATUS.ERNRFAL:

                        break;
                    case PRUEFSTATUS.ERNRFALSCH:

                        break;
                    case PRUEFSTATUS.ERNRLEER:

                        break;
                    //Prüfungsergebnis zu 7a
                    case PRUEFSTATUS.ZEITFAL:

                        break;
                    case PRUEFSTATUS.ZEITLEER:

                        break;
                    //Prüfungsergebnis zu 8a
                    case PRUEFSTATUS.UMSATZFAL:

                        break;
                    case PRUEFSTATUS.UMSATZLEER:

                        break;
                    //Prüfungsergebnis zu 8b
                    case PRUEFSTATUS.UMSTFALSCH:

                        break;
                    case PRUEFSTATUS.UMSATZIDENT:

                        break;
                    //Prüfungsergebnis zu 8a und 8b
                    case PRUEFSTATUS.UMSTFBFALSCH:
                        break;
                }
            }
        }

        /// <summary>
        /// Like Setze13b for headings 1 to 7; on heading 8 both UMSATZFAL and UMSATZLEER clear 8a,
        /// and 8b follows the wrong-VAT status.
        /// </summary>
        void SetzeEU(CRechPruef pruef)
        {
            foreach (PRUEFSTATUS status in pruef.Ergebnis)
            {
                switch (status)
                {
                    //Prüfungsergebnis zu 4a und 4b
                    case PRUEFSTATUS.NOTPRUEFBAR:
                    case PRUEFSTATUS.NOTPRUEFBAR1:
                        MessageBox.Show("Zu wenig Informationen, nicht prüfbar", "Rechnungsprüfung", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case PRUEFSTATUS.DATUMFEHLT:
                    case PRUEFSTATUS.DATUMNICHTERKANNT:
                        chk4a.Checked = false;
                        chk4b.Checked = false;
                        break;
                    case PRUEFSTATUS.DATUMLEER:
                        chk4a.Checked = true;
                        break;
                    case PRUEFSTATUS.NDATUMLEER:
                        chk4b.Checked = true;
                        break;
                    case PRUEFSTATUS.NDATUMFALSCH:
                        chk4b.Checked = true;
                        break;
                    //Prüfungsergebnis zu 2a
                    case PRUEFSTATUS.EMPFFAL:
                        chk2a.Checked = false;
                        break;
                    case PRUEFSTATUS.EMPFLEER:
                    case PRUEFSTATUS.EMPFVORHANDEN:
                        chk2a.Checked = true;
                        break;
                    //Prüfungsergebnis zu 1a
                    case PRUEFSTATUS.ABSFALSCH:
                        chk1a.Checked = false;
                        break;
                    case PRUEFSTATUS.ABSLEER:
                    case PRUEFSTATUS.ABSVORHANDEN:
                        chk1a.Checked = true;
                        break;
                    //Prüfungsergebnis zu 3a                    
                    case PRUEFSTATUS.NUMMERFALSCH:
                        chk3a.Checked = false;
                        break;
                    case PRUEFSTATUS.NUMMERLEER:
                        chk3a.Checked = true;
                        break;
                    //Prüfungsergebnis zu 5a und 5b
                    case PRUEFSTATUS.ERNRFAL:
                        chk5a.Checked = false;
                        chk5b.Checked = false;
                        break;
                    case PRUEFSTATUS.ERNRFALSCH:
                        chk5b.Checked = true;
                        break;
                    case PRUEFSTATUS.ERNRLEER:
                        chk5a.Checked = true;
                        break;
                    //Prüfungsergebnis zu 7a
                    case PRUEFSTATUS.ZEITFAL:
                        chk7a.Checked = false;
                        break;
                    case PRUEFSTATUS.ZEITLEER:
                        chk7a.Checked = true;
                        break;
                    //Prüfungsergebnis zu 8a
                    case PRUEFSTATUS.UMSATZFAL:
                        chk8a.Checked = false;
                        break;
                    case PRUEFSTATUS.UMSATZLEER:
                        chk8a.Checked = false;
                        break;
                    //Prüfungsergebnis zu 8b
                    case PRUEFSTATUS.UMSTFALSCH:
                        chk8b.Checked = true;
                        break;
                    case PRUEFSTATUS.UMSATZIDENT:
                        chk8b.Checked = false;
                        break;
                    //Prüfungsergebnis zu 8a und 8b
                    case PRUEFSTATUS.UMSTFBFALSCH:
                        chk8a.Checked = true;
                        chk8b.Checked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Loads the full index for sHeftId, overwrites the SYS_RP_* fields from the panel and
        /// saves; other index fields loaded here are written back as they were read.
        /// </summary>
        void OnBnClickedUebernehmen()
        {
            if (string.IsNullOrEmpty(sHeftId))
            {
                MessageBox.Show("Fehlende UID", "Rechnungsprüfung", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Loading first keeps the remaining index fields, so the save below only changes the
            // fields set here.
            UADocIndex uADocIndex = new UADocIndex();
            uADocIndex.LoadFromDB(Context.SystemContext, sHeftId);


            // Every box is written as "1" or "0" whatever its Enabled state; SetzeHauptfelder
            // treats only "1" as checked, so the pair round-trips.
            if (chk1a.Checked) uADocIndex.SetIndexField("SYS_RP_1A", "1"); else uADocIndex.SetIndexField("SYS_RP_1A", "0");
            if (chk2a.Checked) uADocIndex.SetIndexField("SYS_RP_2A", "1"); else uADocIndex.SetIndexField("SYS_RP_2A", "0");
            if (chk2b.Checked) uADocIndex.SetIndexField("SYS_RP_2B", "1"); else uADocIndex.SetIndexField("SYS_RP_2B", "0");
            if (chk3a.Checked) uADocIndex.SetIndexField("SYS_RP_3A", "1"); else uADocIndex.SetIndexField("SYS_RP_3A", "0");
            if (chk4a.Checked) uADocIndex.SetIndexField("SYS_RP_4A", "1"); else uADocIndex.SetIndexField("SYS_RP_4A", "0");
            if (chk4b.Checked) uADocIndex.SetIndexField("SYS_RP_4B", "1"); else uADocIndex.SetIndexField("SYS_RP_4B", "0");
            if (chk5a.Checked) uADocIndex.SetIndexField("SYS_RP_5A", "1"); else uADocIndex.SetIndexField("SYS_RP_5A", "0");
            if (chk5b.Checked) uADocIndex.SetIndexField("SYS_RP_5B", "1"); else uADocIndex.SetIndexField("SYS_RP_5B", "0");
            if (chk6a.Checked) uADocIndex.SetIndexField("SYS_RP_6A", "1"); else uADocIndex.SetIndexField("SYS_RP_6A", "0");
            if (chk7a.Checked) uADocIndex.SetIndexField("SYS_RP_7A", "1"); else uADocIndex.SetIndexField("SYS_RP_7A", "0");
            if (chk7b.Checked) uADocIndex.SetIndexField("SYS_RP_7B", "1"); else uADocIndex.SetIndexField("SYS_RP_7B", "0");
            if (chk8a.Checked) uADocIndex.SetIndexField("SYS_RP_8A", "1"); else uADocIndex.SetIndexField("SYS_RP_8A", "0");
            if (chk8b.Checked) uADocIndex.SetIndexField("SYS_RP_8B", "1"); else uADocIndex.SetIndexField("SYS_RP_8B", "0");
            if (chk8c.Checked) uADocIndex.SetIndexField("SYS_RP_8C", "1"); else uADocIndex.SetIndexField("SYS_RP_8C", "0");
            // Stores the combo text as the kind of check; SetzeHauptfelder treats a non-empty
            // SYS_RP_ART as "already checked" and restores this text instead of deriving one.
            uADocIndex.SetIndexField("SYS_RP_ART", cmbPruefungsart.Text);
            uADocIndex.SetIndexField("SYS_RP_ANMERKUNG", edAnmerkung.Text);
            // Writes through the system context, the same one used for loading.
            uADocIndex.SaveToDB(Context.SystemContext);
        }
        #endregion

        #region Setze Felder
        /// <summary>
        /// Reloads the panel for the UID already stored in sHeftId.
        /// </summary>
        public void SetzeHauptfelder()
        {
            SetzeHauptfelder(sHeftId);

        }

        //Funktion überprüft die Gülikeit der Heft ID
        bool HeftGueltig()
        {
            // Without a UID, clears check and text editors, calculator dropdowns and calendar
            // combos, then disables every direct child control, including the combo and both
            // buttons.
            if (string.IsNullOrEmpty(sHeftId))
            {
                foreach (Control control in Controls)
                {
                    // Matches the exact runtime type name, so a control of a derived type is not
                    // cleared but is still disabled below.
                    string s = control.GetType().ToString();
                    switch (s)
                    {
                        case "Infragistics.Win.UltraWinEditors.UltraCheckEditor":
                            {
                                UltraCheckEditor temp = (UltraCheckEditor)control;
                                temp.Checked = false;
                                break;
                            }
                        case "Infragistics.Win.UltraWinEditors.UltraTextEditor":
                            {
                                UltraTextEditor temp = (UltraTextEditor)control;
                                temp.Text = "";
                                break;
                            }
                        case "Infragistics.Win.UltraWinEditors.UltraWinCalc.UltraCalculatorDropDown":
                            {
                                control.Text = "";
                                break;
                            }
                        case "Infragistics.Win.UltraWinSchedule.UltraCalendarCombo":
                            {
                                Infragistics.Win.UltraWinSchedule.UltraCalendarCombo temp;
                                temp = (Infragistics.Win.UltraWinSchedule.UltraCalendarCombo)control;
                                temp.Text = "";
                                break;
                            }
                    }
                    // Runs for every child, so labels and buttons are disabled too.
                    control.Enabled = false;
                }
                return false;
            }
            else
            {
                // With a UID every direct child is enabled; this also turns on the buttons that
                // the constructor disabled, and the enable mask applied afterwards narrows the
                // checkboxes again.
                foreach (Control control in Controls)
                {
                    control.Enabled = true;
                }
                return true;
            }
        }

        /// <summary>
        /// Takes the UID, loads its index and fills the panel in three steps: remark, kind of check
        /// (saved, or derived from the supplier flags or the amount), then the fourteen boxes from
        /// SYS_RP_*.
        /// </summary>
        public void SetzeHauptfelder(string sHeftIdIn)
        {
            // The UID is stored before the check so HeftGueltig, later saves and
            // SearchNextDocument all use this document.
            sHeftId = sHeftIdIn;
            // Returns before any database access when there is no UID; the panel has then already
            // been cleared and disabled.
            if (!HeftGueltig()) return;
            UADocIndex uaDocIndex = new UADocIndex();
            int mndEu = 0;
            int mnd13b = 0;

            // A load result of zero or less falls through to the standard check with no boxes
            // changed from the index.
            if (uaDocIndex.LoadFromDB(Context.SystemContext, sHeftIdIn) > 0)
            {
                edAnmerkung.Text = uaDocIndex.GetIndexField("SYS_RP_ANMERKUNG");
                String sSavedArt = uaDocIndex.GetIndexField("SYS_RP_ART");
                string sLiefNR = uaDocIndex.GetIndexField("KONTO");
                bool bLiefExist = false;

                // An empty SYS_RP_ART means no check has been stored for this document, so the
                // kind of check is derived instead of restored.
                if (String.IsNullOrEmpty(sSavedArt))  //Noch keine Pruefung durchgelaufen
                {
                    //Get lieferdaten
                    if (!String.IsNullOrEmpty(sLiefNR))
                    {
                        // Looks up the supplier from the index field KONTO, restricted to SA 0 or
                        // 2 and to the current client, accounting type, business number and firm
                        // from the context.
                        string szSQL = string.Format(
                             "SELECT  MND_EU, MND_13b FROM LIEFERANTEN WHERE NR = ?" +
                             " AND (SA = 2 OR SA = 0)" +
                             " AND MANDNR={0} AND FIBU={1} AND BETRIEBNR={2} AND KANZLEI={3}"
                            , Context.MandantContext.Data.MandantNr
                            , (int)Context.SystemContext.Data.Fibu
                            , Context.MandantContext.Data.GlbBetriebNr
                            , Context.MandantContext.Data.Kanzlei);
                        try
                        {
                            OdbcConnection con = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
                            con.Open();
                            OdbcCommand cmd = new OdbcCommand(szSQL, con);
                            // ODBC binds "?" markers by position, so the parameter name here does
                            // not matter; this single value fills the supplier number.
                            cmd.Parameters.AddWithValue("@NR", sLiefNR);
                            OdbcDataReader reader = cmd.ExecuteReader();
                            // If several rows match, the flags of the last row read are used.
                            while (reader.Read())
                            {
                                bLiefExist = true;
                                mndEu = Convert.ToInt32(reader["MND_EU"].ToString());
                                mnd13b = Convert.ToInt32(reader["MND_13b"].ToString());
                            }
                            reader.Close();
                            con.Close();
                        }
                        catch
                        {
                        }
                    }
                    // The supplier row is only found when KONTO is non-empty and the query
                    // succeeded; an exception while querying leaves bLiefExist false, so the
                    // amount rule below applies.
                    if (bLiefExist)
                    {
                        // The EU flag is tested first, so a supplier with both flags at 1 is
                        // treated as EU here (PruefeRech decides that case differently).
                        if (mndEu == 1)
                        {
                            cmbPruefungsart.Text = "EU-Lieferant";
                            SetEuLief();
                        }
                        else if (mnd13b == 1)
                        {
                            cmbPruefungsart.Text = "§13b UStG";
                            Set13();
                        }
                        else
                        {
                            //Einen Betrag von <= 250€ automatisch als Kleinbetragsrechnung klassifizieren
                            string szUmsatz = uaDocIndex.GetIndexField("UMSATZ");
                            // The amount rule strips one leading minus so credit notes are judged
                            // by their size; for example "-180" becomes "180" and, once converted,
                            // is at most 250, which selects Kleinbetragsrechnung.
                            if (!String.IsNullOrEmpty(szUmsatz))
                            {
                                if (szUmsatz[0] == '-')
                                {
                                    szUmsatz = szUmsatz.Substring(1);
                                }
                                double dUmsatzvoll = UATextInfo.Txt2DM(szUmsatz);
                                // The threshold is inclusive: exactly 250 is still a small-amount
                                // invoice.
                                if (dUmsatzvoll <= 250)
                                {
                                    sSavedArt = "Kleinbetragsrechnung";
                                    cmbPruefungsart.Text = sSavedArt;
                                    SetKleinrechnung();
                                }
                                else
                                {
                                    sSavedArt = "Standardprüfung";
                                    cmbPruefungsart.Text = sSavedArt;
                                    SetStd();
                                }
                            }
                            else
                            {
                                sSavedArt = "Standardprüfung";
                                cmbPruefungsart.Text = sSavedArt;
                                SetStd();
                            }
                        }
                    }
                    else
                    {
                        //Einen Betrag von <= 250€ automatisch als Kleinbetragsrechnung klassifizieren
                        string szUmsatz = uaDocIndex.GetIndexField("UMSATZ");
                        // Same amount rule for documents with no supplier match, read from the
                        // UMSATZ index field.
                        if (!String.IsNullOrEmpty(szUmsatz))
                        {
                            if (szUmsatz[0] == '-')
                            {
                                szUmsatz = szUmsatz.Substring(1);
                            }
                            double dUmsatzvoll = UATextInfo.Txt2DM(szUmsatz);
                            if (dUmsatzvoll <= 250)
                            {
                                sSavedArt = "Kleinbetragsrechnung";
                                cmbPruefungsart.Text = sSavedArt;
                                SetKleinrechnung();
                            }
                            else
                            {
                                sSavedArt = "Standardprüfung";
                                cmbPruefungsart.Text = sSavedArt;
                                SetStd();
                            }
                        }
                    }
                }
                else
                {
                    // Restores the stored kind of check and applies its enable mask; a stored text
                    // that matches none of the four labels sets the combo text but applies no
                    // mask.
                    cmbPruefungsart.Text = sSavedArt;
                    switch (cmbPruefungsart.Text)
                    {
                        case "Standardprüfung":
                            {
                                SetStd();
                                break;
                            }
                        case "Kleinbetragsrechnung":
                            {
                                SetKleinrechnung();
                                break;
                            }
                        case "EU-Lieferant":
                            {
                                SetEuLief();
                                break;
                            }
                        case "§13b UStG":
                            {
                                Set13();
                                break;
                            }
                    }
                }

                // Restores each box from its SYS_RP_* field; only the exact string "1" checks a
                // box, so an empty or missing field unchecks it.
                if (uaDocIndex.GetIndexField("SYS_RP_1A") == "1")
                {
                    chk1a.Checked = true;
                }
                else
                {
                    chk1a.Checked = false;
                }

                if (uaDocIndex.GetIndexField("SYS_RP_2A") == "1")
                {
                    chk2a.Checked = true;
                }
                else
                {
                    chk2a.Checked = false;
                }
                if (uaDocIndex.GetIndexField("SYS_RP_2B") == "1")
                {
                    chk2b.Checked = true;
                }
                else
                {
                    chk2b.Checked = false;
                }
                if (uaDocIndex.GetIndexField("SYS_RP_3A") == "1")
                {
                    chk3a.Checked = true;
                }
                else
                {
                    chk3a.Checked = false;
                }
                if (uaDocIndex.GetIndexField("SYS_RP_4A") == "1")
                {
                    chk4a.Checked = true;
                }
                else
                {
                    chk4a.Checked = false;
                }
                if (uaDocIndex.GetIndexField("SYS_RP_4B") == "1")
                {
                    chk4b.Checked = true;
                }
                else
                {
                    chk4b.Checked = false;
                }
                if (uaDocIndex.GetIndexField("SYS_RP_5A") == "1")
                {
                    chk5a.Checked = true;
                }
                else
                {
                    chk5a.Checked = false;
                }
                if (uaDocIndex.GetIndexField("SYS_RP_5B") == "1")
                {
                    chk5b.Checked = true;
                }
                else
                {
                    chk5b.Checked = false;
                }
                if (uaDocIndex.GetIndexField("SYS_RP_6A") == "1")
                {
                    chk6a.Checked = true;
                }
                else
                {
                    chk6a.Checked = false;
                }
                if (uaDocIndex.GetIndexField("SYS_RP_7A") == "1")
                {
                    chk7a.Checked = true;
                }
                else
                {
                    chk7a.Checked = false;
                }
                if (uaDocIndex.GetIndexField("SYS_RP_7B") == "1")
                {
                    chk7b.Checked = true;
                }
                else
                {
                    chk7b.Checked = false;
                }
                if (uaDocIndex.GetIndexField("SYS_RP_8A") == "1")
                {
                    chk8a.Checked = true;
                }
                else
                {
                    chk8a.Checked = false;
                }
                if (uaDocIndex.GetIndexField("SYS_RP_8B") == "1")
                {
                    chk8b.Checked = true;
                }
                else
                {
                    chk8b.Checked = false;
                }
                if (uaDocIndex.GetIndexField("SYS_RP_8C") == "1")
                {
                    chk8c.Checked = true;
                }
                else
                {
                    chk8c.Checked = false;
                }
            }
            else
            {
                // When the index cannot be loaded the panel falls back to the standard check with
                // all boxes enabled.
                cmbPruefungsart.Text = "Standardprüfung";
                SetStd();
            }
        }
        #endregion

        #region Diverse Eventhandler

        /// <summary>
        /// Skipped in the designer, where there is no document context to load from.
        /// </summary>
        void RP_Load(System.Object sender, System.EventArgs e)
        {
            if (!DesignMode)
            {
                SetzeHauptfelder();
            }
        }


        /// <summary>
        /// Disables the button while the synchronous check runs, so a second click cannot start an
        /// overlapping check.
        /// </summary>
        void butPruefen_Click(System.Object sender, System.EventArgs e)
        {
            butPruefen.Enabled = false;
            PruefeRech();
            butPruefen.Enabled = true;
        }

        /// <summary>
        /// Collects the full-text files of the document's pages, runs the CRechPruef checks in
        /// order, decides the kind of check, stores it in the index, saves, and reloads the panel
        /// from the stored index.
        /// </summary>
        void PruefeRech()
        {
            List<string> txtFiles = new List<string>();
            // The document is taken from the stack by UID; each page that has a full-text file
            // contributes one path, resolved under the user's DEF_TMP directory.
            CDocument cDocument = _stapelManager.GetDocumentFromID(sHeftId);
            foreach (CPage cPage in cDocument.ItemCollection)
            {

                if (cPage.FullTextFile != null)
                    txtFiles.Add(cPage.FullTextFile.GetFile(_stapelManager.UserContext.Data.DEF_TMP).FullName);

            }

            // With no full-text page at all nothing is checked or saved; the user is only told
            // that full-text recognition is needed.
            if (txtFiles.Count == 0)
            {
                MessageBox.Show("Die Rechnungsprüfung setzt Volltexterkennung voraus!", "Rechnungsprüfung", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {

                // The checker gets the UID, the text files and the client context values, the same
                // client keys that SetzeHauptfelder uses for its supplier query.
                CRechPruef pruef = new CRechPruef(this.sHeftId, txtFiles.ToArray(), Context.SystemContext.Data.GetBaseSystemContext(), Context.SystemContext.Data.Fibu, Context.MandantContext.Data.MandantNr, Context.MandantContext.Data.Kanzlei, Context.MandantContext.Data.GlbBetriebNr);
                {

                    // Sender and address checks run before the date check, which additionally
                    // needs the booking period.
                    pruef.Pruefe_Absender();
                    pruef.Pruefe_Anschschrift();

                    //In welchem Monat gewählt, für die Prüfung?
                    string temp;
                    // The booking period comes from the current stack; without a stack manager the
                    // check stops here and nothing is saved.
                    if (_stapelManager != null)
                    {
                        CStack cStack = _stapelManager.GetCurrentStack();
                        temp = cStack.StrBuPeriode;
                    }
                    else
                    {
                        MessageBox.Show("Buchungsperiode nicht gesetzt.", "Rechnungsprüfung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    int montemp = 0;
                    string[] months = { "Jan", "Feb", "Mär", "Apr", "Mai", "Jun", "Jul", "Aug", "Sep", "Okt", "Nov", "Dez" };
                    // A period shorter than six characters is replaced by the current month and
                    // two-digit year in the "Mon yy" form the parser below expects.
                    if (temp.Length < 6)
                    {
                        int iy = DateTime.Now.Year;
                        if (iy > 2000)
                            iy -= 2000;
                        // Month 3 gives index 2, "Mär"; a year of 2031 gives iy 31, formatted as
                        // "31", so the text is "Mär 31".
                        temp = $"{months[Math.Min(11, (DateTime.Now.Month - 1))]} {iy:00}";
                    }

                    // A period starting with two digits is used directly as the month number;
                    // otherwise the first three letters are matched against the month names.
                    string monStr = temp.Substring(0, 2);
                    if (!int.TryParse(monStr, out montemp))
                    {
                        // montemp counts up to and including the matching name, so "Mär 31" stops
                        // at "Mär" with montemp 3.
                        foreach (var month in months)
                        {
                            montemp++;
                            if (month == temp.Substring(0, 3))
                            {
                                break;
                            }
                        }
                        if (montemp == 13) montemp = 0;
                    }
                    

                    // The year is everything from index 4 on, read as a two-digit offset from
                    // 2000: "Mär 31" gives "31" and so 2031.
                    int yeartemp = 2000 + Convert.ToInt32(temp.Substring(4));

                    // The date check receives the period month and year worked out above.
                    pruef.Pruefe_Datum(montemp, yeartemp);
                }

                // The remaining checks run after the date check and before the kind of check is
                // chosen, since the choice below reads values set up by them on the checker.
                pruef.Pruefe_LeistZeitraum();

                pruef.Pruefe_Umsatz();

                pruef.Pruefe_UStIdRnR();

                pruef.Prufe_BelegNr();

                pruef.Pruefe_13b();

                string sPruefungsart;

                // With a known supplier, the flags decide only when exactly one is set: EU 1 and
                // §13b 0 gives EU, the reverse gives §13b, and both or neither fall back to the
                // amount rule.
                if (pruef.BHasLieferant)
                {

                    // Each branch sets the panel mask and lets the checker apply its matching
                    // result set to the index.
                    if (pruef.Ist13bMandant == 0 && pruef.IstEUMandant == 1)
                    {
                        sPruefungsart = "EU-Lieferant";
                        SetEuLief();
                        pruef.SetzeEU();
                    }
                    else if (pruef.Ist13bMandant == 1 && pruef.IstEUMandant == 0)
                    {
                        sPruefungsart = "§13b UStG";
                        Set13();
                        pruef.Setze13b();
                    }
                    else
                    {
                        //Einen Betrag von <= 250€ automatisch als Kleinbetragsrechnung klassifizieren
                        string szUmsatz = string.Empty;

                        // Debtor accounting judges the gross amount ("Brutto"), any other
                        // accounting type "Umsatz"; the no-supplier branch below always reads
                        // "Umsatz".
                        if (Context.SystemContext.Data.Fibu == FIBU.DEBITOR)
                            szUmsatz = pruef.UAIndex.GetIndexField("Brutto");
                        else
                            szUmsatz = pruef.UAIndex.GetIndexField("Umsatz");


                        // Same threshold as SetzeHauptfelder: one leading minus is dropped, up to
                        // and including 250 is small-amount, and an empty amount means standard.
                        if (!String.IsNullOrEmpty(szUmsatz))
                        {
                            if (szUmsatz[0] == '-')
                            {
                                szUmsatz = szUmsatz.Substring(1);
                            }
                            double dUmsatzvoll = UATextInfo.Txt2DM(szUmsatz);
                            if (dUmsatzvoll <= 250)
                            {
                                sPruefungsart = "Kleinbetragsrechnung";
                                SetKleinrechnung();
                                pruef.SetzeKlein();
                            }
                            else
                            {
                                sPruefungsart = "Standardprüfung";
                                SetStd();
                                pruef.SetzeStd();
                            }
                        }
                        else
                        {
                            sPruefungsart = "Standardprüfung";
                            SetStd();
                            pruef.SetzeStd();
                        }
                    }
                }
                else
                {
                    //Einen Betrag von <= 250€ automatisch als Kleinbetragsrechnung klassifizieren
                    string szUmsatz = pruef.UAIndex.GetIndexField("Umsatz");
                    // Without a supplier the kind of check comes only from the amount; for example
                    // "-300" is stripped to "300" and, above 250, selects the standard check.
                    if (!String.IsNullOrEmpty(szUmsatz))
                    {
                        if (szUmsatz[0] == '-')
                        {
                            szUmsatz = szUmsatz.Substring(1);
                        }
                        double dUmsatzvoll = UATextInfo.Txt2DM(szUmsatz);
                        if (dUmsatzvoll <= 250)
                        {
                            sPruefungsart = "Kleinbetragsrechnung";
                            SetKleinrechnung();
                            pruef.SetzeKlein();
                        }
                        else
                        {
                            sPruefungsart = "Standardprüfung";
                            SetStd();
                            pruef.SetzeStd();
                        }
                    }
                    else
                    {
                        sPruefungsart = "Standardprüfung";
                        SetStd();
                        pruef.SetzeStd();
                    }

                }

                // The chosen label goes to the combo and into SYS_RP_ART, so a later
                // SetzeHauptfelder restores it instead of deriving it again.
                cmbPruefungsart.Text = sPruefungsart;
                pruef.UAIndex.SetIndexField("SYS_RP_ART", sPruefungsart);

                // Saves the checker's index, including SYS_RP_ART and whatever the checker's Setze
                // methods wrote, before the panel is reloaded.
                pruef.UAIndex.Save(); //hier muss jetzt auch der Indexblock wieder geschrieben werden

                // Reloading from the stored index makes the checkboxes show the saved result
                // rather than only the mask set above.
                SetzeHauptfelder(sHeftId);
            }
        }

        /// <summary>
        /// Raises SearchNextVisible only when there is a current UID and at least one subscriber;
        /// the event carries the UID of the document just finished.
        /// </summary>
        void SearchNextDocument()
        {
            if (!string.IsNullOrEmpty(sHeftId) && SearchNextVisible != null)
            {
                SearchNextVisible(this, new SearchNextVisibleEventArgs(sHeftId));
            }
        }
        #endregion
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer component container when disposing explicitly, then lets the base
            // class release the child controls.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generierter Code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            this.cmbPruefungsart = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.chk1a = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.chk2a = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chk2b = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.chk3a = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.chk4a = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chk4b = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.chk6a = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.chk7a = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chk7b = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.chk8a = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chk8b = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chk8c = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.edAnmerkung = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.butPruefen = new Infragistics.Win.Misc.UltraButton();
            this.butUebernehmen = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.chk5a = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chk5b = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPruefungsart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk1a)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk2a)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk2b)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk3a)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk4a)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk4b)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk6a)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk7a)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk7b)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk8a)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk8b)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk8c)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAnmerkung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk5a)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk5b)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbPruefungsart
            // 
            this.cmbPruefungsart.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            valueListItem1.DataValue = "ValueListItem1";
            valueListItem1.DisplayText = "§13b UStG";
            valueListItem2.DataValue = "ValueListItem2";
            valueListItem2.DisplayText = "EU-Lieferant";
            valueListItem3.DataValue = "ValueListItem3";
            valueListItem3.DisplayText = "Kleinbetragsrechnung";
            valueListItem4.DataValue = "ValueListItem0";
            valueListItem4.DisplayText = "Standardprüfung";
            this.cmbPruefungsart.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4});
            this.cmbPruefungsart.Location = new System.Drawing.Point(3, 8);
            this.cmbPruefungsart.Name = "cmbPruefungsart";
            this.cmbPruefungsart.Size = new System.Drawing.Size(264, 21);
            this.cmbPruefungsart.TabIndex = 0;
            this.cmbPruefungsart.ValueChanged += new System.EventHandler(this.Pruefungsart_ValueChanged);
            // 
            // ultraLabel1
            // 
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Bottom";
            this.ultraLabel1.Appearance = appearance1;
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(0, 43);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(267, 14);
            this.ultraLabel1.TabIndex = 1;
            this.ultraLabel1.Text = "1. Name und Anschrift des leistenden Unternehmers";
            // 
            // chk1a
            // 
            this.chk1a.Location = new System.Drawing.Point(4, 59);
            this.chk1a.Name = "chk1a";
            this.chk1a.Size = new System.Drawing.Size(263, 20);
            this.chk1a.TabIndex = 2;
            this.chk1a.Text = "a) falsch oder fehlend";
            // 
            // ultraLabel2
            // 
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Bottom";
            this.ultraLabel2.Appearance = appearance2;
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(0, 85);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(249, 14);
            this.ultraLabel2.TabIndex = 3;
            this.ultraLabel2.Text = "2. Name und Anschrift des Leistungsempfängers";
            // 
            // chk2a
            // 
            this.chk2a.Location = new System.Drawing.Point(4, 101);
            this.chk2a.Name = "chk2a";
            this.chk2a.Size = new System.Drawing.Size(263, 20);
            this.chk2a.TabIndex = 4;
            this.chk2a.Text = "a) falsch oder fehlend";
            // 
            // chk2b
            // 
            this.chk2b.Location = new System.Drawing.Point(4, 120);
            this.chk2b.Name = "chk2b";
            this.chk2b.Size = new System.Drawing.Size(263, 20);
            this.chk2b.TabIndex = 5;
            this.chk2b.Text = "b) als Privatrechnung gebucht";
            // 
            // ultraLabel3
            // 
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Bottom";
            this.ultraLabel3.Appearance = appearance3;
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(0, 146);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(154, 14);
            this.ultraLabel3.TabIndex = 6;
            this.ultraLabel3.Text = "3. USt-ID oder Steuernummer";
            // 
            // chk3a
            // 
            this.chk3a.Location = new System.Drawing.Point(4, 162);
            this.chk3a.Name = "chk3a";
            this.chk3a.Size = new System.Drawing.Size(263, 20);
            this.chk3a.TabIndex = 7;
            this.chk3a.Text = "a) falsch oder fehlend";
            // 
            // ultraLabel4
            // 
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Bottom";
            this.ultraLabel4.Appearance = appearance4;
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(0, 188);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(105, 14);
            this.ultraLabel4.TabIndex = 8;
            this.ultraLabel4.Text = "4. Rechnungsdatum";
            // 
            // chk4a
            // 
            this.chk4a.Location = new System.Drawing.Point(4, 204);
            this.chk4a.Name = "chk4a";
            this.chk4a.Size = new System.Drawing.Size(263, 20);
            this.chk4a.TabIndex = 9;
            this.chk4a.Text = "a) falsch oder fehlend";
            // 
            // chk4b
            // 
            this.chk4b.Location = new System.Drawing.Point(4, 223);
            this.chk4b.Name = "chk4b";
            this.chk4b.Size = new System.Drawing.Size(263, 20);
            this.chk4b.TabIndex = 10;
            this.chk4b.Text = "b) außerhalb der Buchungsperiode";
            // 
            // ultraLabel5
            // 
            appearance5.TextHAlignAsString = "Left";
            appearance5.TextVAlignAsString = "Bottom";
            this.ultraLabel5.Appearance = appearance5;
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(3, 309);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(101, 14);
            this.ultraLabel5.TabIndex = 14;
            this.ultraLabel5.Text = "6. Rechnungsinhalt";
            // 
            // chk6a
            // 
            this.chk6a.Location = new System.Drawing.Point(7, 325);
            this.chk6a.Name = "chk6a";
            this.chk6a.Size = new System.Drawing.Size(263, 20);
            this.chk6a.TabIndex = 15;
            this.chk6a.Text = "a) Menge / Art / Umfang der Leistung fehlt";
            // 
            // ultraLabel6
            // 
            appearance6.TextHAlignAsString = "Left";
            appearance6.TextVAlignAsString = "Bottom";
            this.ultraLabel6.Appearance = appearance6;
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(3, 351);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(262, 14);
            this.ultraLabel6.TabIndex = 16;
            this.ultraLabel6.Text = "7. Zeitpunkt der Lieferung oder sonstige Leistungen";
            // 
            // chk7a
            // 
            this.chk7a.Location = new System.Drawing.Point(7, 367);
            this.chk7a.Name = "chk7a";
            this.chk7a.Size = new System.Drawing.Size(263, 20);
            this.chk7a.TabIndex = 17;
            this.chk7a.Text = "a) Lieferdatum/Leistungszeitraum fehlt ";
            // 
            // chk7b
            // 
            this.chk7b.Location = new System.Drawing.Point(7, 386);
            this.chk7b.Name = "chk7b";
            this.chk7b.Size = new System.Drawing.Size(263, 20);
            this.chk7b.TabIndex = 18;
            this.chk7b.Text = "b) Nur Lieferscheinnr. ohne Lieferschein";
            // 
            // ultraLabel7
            // 
            appearance7.TextHAlignAsString = "Left";
            appearance7.TextVAlignAsString = "Bottom";
            this.ultraLabel7.Appearance = appearance7;
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.Location = new System.Drawing.Point(3, 412);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(125, 14);
            this.ultraLabel7.TabIndex = 19;
            this.ultraLabel7.Text = "8. Umsatzsteuerprüfung";
            // 
            // chk8a
            // 
            this.chk8a.Location = new System.Drawing.Point(7, 428);
            this.chk8a.Name = "chk8a";
            this.chk8a.Size = new System.Drawing.Size(263, 20);
            this.chk8a.TabIndex = 20;
            this.chk8a.Text = "a) Aufschlüsselung fehlt oder ist unvollständig";
            // 
            // chk8b
            // 
            this.chk8b.Location = new System.Drawing.Point(7, 447);
            this.chk8b.Name = "chk8b";
            this.chk8b.Size = new System.Drawing.Size(263, 20);
            this.chk8b.TabIndex = 21;
            this.chk8b.Text = "b) falsch berechnet";
            // 
            // chk8c
            // 
            this.chk8c.Location = new System.Drawing.Point(7, 467);
            this.chk8c.Name = "chk8c";
            this.chk8c.Size = new System.Drawing.Size(263, 20);
            this.chk8c.TabIndex = 22;
            this.chk8c.Text = "c) Hinweis auf Entgeltminderung fehlt";
            // 
            // edAnmerkung
            // 
            this.edAnmerkung.Location = new System.Drawing.Point(7, 509);
            this.edAnmerkung.Name = "edAnmerkung";
            this.edAnmerkung.Size = new System.Drawing.Size(258, 21);
            this.edAnmerkung.TabIndex = 24;
            // 
            // ultraLabel8
            // 
            appearance8.TextHAlignAsString = "Left";
            appearance8.TextVAlignAsString = "Bottom";
            this.ultraLabel8.Appearance = appearance8;
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(3, 493);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel8.TabIndex = 23;
            this.ultraLabel8.Text = "Anmerkung";
            // 
            // butPruefen
            // 
            this.butPruefen.Location = new System.Drawing.Point(52, 537);
            this.butPruefen.Name = "butPruefen";
            this.butPruefen.Size = new System.Drawing.Size(79, 23);
            this.butPruefen.TabIndex = 25;
            this.butPruefen.Text = "Prüfen";
            this.butPruefen.Click += new System.EventHandler(this.butPruefen_Click);
            // 
            // butUebernehmen
            // 
            this.butUebernehmen.Location = new System.Drawing.Point(145, 537);
            this.butUebernehmen.Name = "butUebernehmen";
            this.butUebernehmen.Size = new System.Drawing.Size(81, 23);
            this.butUebernehmen.TabIndex = 26;
            this.butUebernehmen.Text = "Übernehmen";
            this.butUebernehmen.Click += new System.EventHandler(this.butUebernehmen_Click);
            // 
            // ultraLabel9
            // 
            appearance9.TextHAlignAsString = "Left";
            appearance9.TextVAlignAsString = "Bottom";
            this.ultraLabel9.Appearance = appearance9;
            this.ultraLabel9.AutoSize = true;
            this.ultraLabel9.Location = new System.Drawing.Point(0, 248);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(115, 14);
            this.ultraLabel9.TabIndex = 11;
            this.ultraLabel9.Text = "5. Rechnungsnummer";
            // 
            // chk5a
            // 
            this.chk5a.Location = new System.Drawing.Point(4, 264);
            this.chk5a.Name = "chk5a";
            this.chk5a.Size = new System.Drawing.Size(263, 20);
            this.chk5a.TabIndex = 12;
            this.chk5a.Text = "a) falsch oder fehlend";
            // 
            // chk5b
            // 
            this.chk5b.Location = new System.Drawing.Point(4, 283);
            this.chk5b.Name = "chk5b";
            this.chk5b.Size = new System.Drawing.Size(263, 20);
            this.chk5b.TabIndex = 13;
            this.chk5b.Text = "b) entspricht nicht dem bisherigen Muster";
            // 
            // RP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.Controls.Add(this.butUebernehmen);
            this.Controls.Add(this.butPruefen);
            this.Controls.Add(this.edAnmerkung);
            this.Controls.Add(this.chk5b);
            this.Controls.Add(this.chk4b);
            this.Controls.Add(this.chk8c);
            this.Controls.Add(this.chk8b);
            this.Controls.Add(this.chk7b);
            this.Controls.Add(this.chk2b);
            this.Controls.Add(this.chk3a);
            this.Controls.Add(this.chk5a);
            this.Controls.Add(this.chk4a);
            this.Controls.Add(this.chk8a);
            this.Controls.Add(this.chk7a);
            this.Controls.Add(this.chk2a);
            this.Controls.Add(this.chk6a);
            this.Controls.Add(this.chk1a);
            this.Controls.Add(this.ultraLabel9);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.ultraLabel4);
            this.Controls.Add(this.ultraLabel7);
            this.Controls.Add(this.ultraLabel6);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel5);
            this.Controls.Add(this.ultraLabel8);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.cmbPruefungsart);
            this.Name = "RP";
            this.Size = new System.Drawing.Size(270, 566);
            this.Load += new System.EventHandler(this.RP_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cmbPruefungsart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk1a)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk2a)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk2b)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk3a)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk4a)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk4b)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk6a)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk7a)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk7b)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk8a)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk8b)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk8c)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAnmerkung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk5a)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk5b)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Interfaces

        /// <summary>
        /// Raised by SearchNextDocument after "Übernehmen" or Ctrl+S under the standard OEM,
        /// carrying the UID of the document just finished.
        /// </summary>
        public event EventHandler<SearchNextVisibleEventArgs> SearchNextVisible;
        #endregion
    }
}
