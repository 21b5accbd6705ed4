/*
 * Shows a dialog that sends a task entry for a set of documents to a chosen user or group, lists
 * the documents' booking data, and lets the sender pick a target client. The constructor stores
 * either a folder UID or a list of single document UIDs. On load, the dialog reads each document's
 * index fields, maps them by the configured Fibu type into list rows, and looks up account
 * descriptions through the external Fibu interface. The recipient combo inherited from the base
 * class drives InitToolMandant, which refills _mndList and binds it to cmbMandSelect, while the
 * Anfrage checkbox and the client combo enable and disable each other. OK validates the recipient,
 * packs the rows into a length-capped text, builds a subtype string from the target client, calls
 * WriteDmsEntryUC, and stores subject, target client and Anfrage flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data.Odbc;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinMaskedEdit;

using Dralalio.Context;
using Dralalio.Common;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.Konten;

using UAManagement.CAbgleich;
using static Dralalio.UACommonDlg.DlgVorgangsBase;

namespace Dralalio.UACommonDlg
{
    /// <summary>
    /// Inherits cbxAn, txtVon, cmbMandSelect, the context fields, QuerySQL, GetMandBeschr and
    /// WriteDmsEntryUC from DlgVorgangsBase. It overrides the client-list hooks InitToolMandant,
    /// SelectMandAfterInit and AddFirstMandItem and the two selection handlers.
    /// </summary>
    public class DlgDmsAuftragUD : DlgVorgangsBase
    {
        /// <summary>
        /// Client entries bound to cmbMandSelect. InitToolMandant clears and refills this list on
        /// every call, and SelectMandAfterInit searches it for the active client.
        /// </summary>
        private List<Mand4List> _mndList;
        /// <summary>
        /// Stays null unless the constructor receives a non-empty array. A null value is what lets
        /// Load fall back to listing the whole folder.
        /// </summary>
        private string[] _strDocumentsUIDS = null;
        /// <summary>
        /// Empty unless a non-empty UID is passed. Load uses it to list a folder, and btnOK_Click
        /// forwards it to WriteDmsEntryUC even when single documents were chosen.
        /// </summary>
        private string _strFolderUID = string.Empty;

        /// <summary>
        /// Account source for the list. It must be non-null whenever there are documents to list
        /// and the Fibu type is one of the DATEV, DATAL or DVO cases, because Load reads its Konten
        /// directly.
        /// </summary>
        private IExternFibu _ExternFibu = null;

        /// <summary>
        /// Set only in btnOK_Click from cbAnfrage and read through IsAnfrage; it stays false if the
        /// dialog closes any other way.
        /// </summary>
        private bool _bIsAnfrage = false;

        private UltraMaskedEdit umeUm;
        private UltraLabel ultraLabel8;
        private UltraLabel ultraLabel7;
        private UltraLabel ultraLabel6;
        private UltraButton btnCancel;
        private UltraButton btnOK;
        private UltraListView lvInfo;
        private UltraCheckEditor cbWichtig;
        private UltraCheckEditor cbAnfrage;
        private UltraDateTimeEditor dtFaelligAm;
        private UltraTextEditor txtBetreff;
        private UltraLabel ultraLabel4;
        private UltraTextEditor txtErstelltUm;
        private UltraLabel ultraLabel3;
        private UltraTextEditor txtErstelltAm;
        private UltraLabel ultraLabel2;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgVorgangsBase_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgVorgangsBase_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgVorgangsBase_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom;

        private IContainer components = null;

        /// <summary>
        /// Only stores the inputs; no database access happens until Load. An empty folder UID, or a
        /// null or empty document array, leaves the matching field at its default, and that default
        /// decides which listing path DlgDmsAuftragUD_Load takes.
        /// </summary>
        public DlgDmsAuftragUD(CSystemContext systemContext, CUserContext userContext, CMandantContext mandatenContext,
                                string strFolderUID, string[] strDocumentUIDS, common_cs.UniarchModul modul, string sBetreff, IExternFibu ExternFibu)
            : base(systemContext, userContext, mandatenContext, modul)
        {
            InitializeComponent();

            Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));

            _ExternFibu = ExternFibu;

            if (!String.IsNullOrEmpty(strFolderUID))
                _strFolderUID = strFolderUID;

            if (strDocumentUIDS != null)
            {
                if (strDocumentUIDS.Length > 0)
                    _strDocumentsUIDS = strDocumentUIDS;
            }

            // _sBetreff is a base-class field. Load shows it as the initial subject and
            // btnOK_Click overwrites it with the edited text.
            _sBetreff = sBetreff;
            
            _mndList = new List<Mand4List>();
        }

        /// <summary>
        /// Fills the header fields, then the document list, then the client list. It finally locks
        /// cmbMandSelect regardless of what InitToolMandant decided; the combo stays locked until
        /// the recipient changes or Anfrage is unchecked.
        /// </summary>
        private void DlgDmsAuftragUD_Load(object sender, EventArgs e)
        {
            txtVon.Text = "[" + _UserContext.Data.StrKuerzel + "] - " + _UserContext.Data.StrUserName;

            txtErstelltAm.Text = DateTime.Now.ToShortDateString();
            txtErstelltUm.Text = DateTime.Now.ToShortTimeString();

            // A null or empty subject from the caller falls back to the default text.
            if (String.IsNullOrEmpty(_sBetreff))
                txtBetreff.Text = "Rechnung";
            else
                txtBetreff.Text = _sBetreff;

            // These account values are declared outside the loops. For a Fibu type with no case
            // below, a row therefore shows the number and description of the previous row, or
            // empty strings for the first row.
            long nKontoNr = 0;
            int nSA = 0;
            string strKontobeschriftung = string.Empty;
            string strNR = string.Empty;

            CPersonenkonto Personenkonto = null;

            // Sets the column headers before any rows are added. The sub-item indices it uses
            // match the order in which AddEntryToList creates sub-items.
            BuildCaptionInfoList();

            // Folder mode runs only when no single documents were given. A non-empty document
            // array takes precedence even if a folder UID is also set.
            if (!string.IsNullOrEmpty(_strFolderUID) && _strDocumentsUIDS == null)
            {
                // Alle Belege im Ordner eintragen
                OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
                conn.Open();

                // Rows come back sorted by POS, so the list follows the position order inside the
                // folder. Each row's ID column is then used as the document UID for the index
                // load.
                OdbcCommand cmd = new OdbcCommand("SELECT * FROM SYS_DMS_HEFT WHERE MAPPEN_ID = ? ORDER BY SYS_DMS_HEFT.POS", conn);
                cmd.Parameters.AddWithValue("", _strFolderUID);
                DataTable dtblSysDmsHeft = QuerySQL(cmd, "SYS_DMS_HEFT");
                // Closed right after the query; the fetched rows stay available in the DataTable
                // for the loop.
                conn.Close();

                foreach (DataRow drow in dtblSysDmsHeft.Rows)
                {
                    UADocIndex DocIndex = new UADocIndex();
                    DocIndex.LoadFromDB(_SystemContext, drow["ID"].ToString());

                    string strDatum = "";
                    string strText = "";
                    string strBelegfeld1 = "";
                    string strUmsatz = "";

                    // Index field names differ by Fibu type. The DATEV and DATAL variants use
                    // Datum, Text, Belegfeld 1 and Umsatz, while DVO uses Belegdatum,
                    // Buchungstext, Beleg/2 and Brutto.
                    switch (_SystemContext.Data.Fibu)
                    {
                        case FIBU.DATEV_BESTAND:
                        case FIBU.DATEV_SYNTAX:
                        case FIBU.DATEV_UTF8:
                        case FIBU.DATALFIBU:
                        case FIBU.DATALFIBU_ALT:
                        case FIBU.DATAL_CSV:
                            // A missing or non-numeric Konto leaves nKontoNr at 0, because
                            // TryParse writes 0 on failure.
                            Int64.TryParse(DocIndex.GetIndexField("Konto"), out nKontoNr);
                            Int32.TryParse(DocIndex.GetIndexField("SA"), out nSA);

                            // Looks the account up by number alone. When no account comes back,
                            // both number and description are blanked, so a row never shows an
                            // account number without its description.
                            Personenkonto = _ExternFibu.Konten.TryGetPersonenkonto(nKontoNr);

                            strNR = DocIndex.GetIndexField("Konto");

                            if (Personenkonto != null)
                                strKontobeschriftung = Personenkonto.Bezeichung;
                            else
                            {
                                strKontobeschriftung = "";
                                strNR = "";
                            }

                            // Picks only the four listed keys. An absent key leaves its column
                            // empty, and if a key occurred more than once the last pair would win.
                            foreach (KeyValuePair<string, string> pair in DocIndex.IndexFields)
                            {
                                switch (pair.Key)
                                {
                                    case "Datum":
                                        strDatum = pair.Value;
                                        break;

                                    case "Text":
                                        strText = pair.Value;
                                        break;

                                    case "Belegfeld 1":
                                        strBelegfeld1 = pair.Value;
                                        break;

                                    case "Umsatz":
                                        // Only the folder path passes the amount through
                                        // NormUmsatz.
                                        strUmsatz = common_cs.CHelpers.NormUmsatz(pair.Value);

                                        break;
                                }
                            }

                            break;

                        case FIBU.DVO:
                            Int64.TryParse(DocIndex.GetIndexField("Konto"), out nKontoNr);
                            Int32.TryParse(DocIndex.GetIndexField("SA"), out nSA);
                            // DVO lookups also need the account type, taken from the SA field cast
                            // to KontoTyp. A missing or non-numeric SA gives 0.
                            Personenkonto = _ExternFibu.Konten.GetPersonenkonto(nKontoNr, (KontoTyp)nSA);

                            strNR = DocIndex.GetIndexField("Konto");

                            if (Personenkonto != null)
                                strKontobeschriftung = Personenkonto.Bezeichung;
                            else
                            {
                                strKontobeschriftung = "";
                                strNR = "";
                            }

                            foreach (KeyValuePair<string, string> pair in DocIndex.IndexFields)
                            {
                                switch (pair.Key)
                                {
                                    case "Belegdatum":
                                        strDatum = pair.Value;
                                        break;

                                    case "Buchungstext":
                                        strText = pair.Value;
                                        break;

                                    case "Beleg/2":
                                        strBelegfeld1 = pair.Value;
                                        break;

                                    case "Brutto":
                                        strUmsatz = pair.Value;
                                        break;
                                }
                            }

                            break;

                    }

                    AddEntryToList(strNR, strKontobeschriftung, strDatum, strText, strBelegfeld1, strUmsatz);
                }
            }
            else if (_strDocumentsUIDS != null && _strDocumentsUIDS.Length > 0)
            {
                // Einzelne Belege ausgewählt eintragen
                foreach (string strDocUID in _strDocumentsUIDS)
                {
                    // Opens and closes a separate connection for each selected document UID.
                    OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
                    conn.Open();

                    OdbcCommand cmd = new OdbcCommand("SELECT * FROM SYS_DMS_HEFT WHERE ID = ?", conn);
                    cmd.Parameters.AddWithValue("", strDocUID);
                    DataTable dtblSysDmsHeft = QuerySQL(cmd, "SYS_DMS_HEFT");
                    conn.Close();

                    UADocIndex DocIndex = new UADocIndex();
                    // Here the document UID itself is the key for the index load, whereas the
                    // folder path takes it from the SYS_DMS_HEFT row.
                    DocIndex.LoadFromDB(_SystemContext, strDocUID);

                    string strDatum = "";
                    string strText = "";
                    string strBelegfeld1 = "";
                    string strUmsatz = "";

                    switch (_SystemContext.Data.Fibu)
                    {
                        case FIBU.DATEV_BESTAND:
                        case FIBU.DATEV_SYNTAX:
                        case FIBU.DATEV_UTF8:
                        case FIBU.DATALFIBU:
                        case FIBU.DATALFIBU_ALT:
                        case FIBU.DATAL_CSV:
                            Int64.TryParse(DocIndex.GetIndexField("Konto"), out nKontoNr);
                            Int32.TryParse(DocIndex.GetIndexField("SA"), out nSA);

                            Personenkonto = _ExternFibu.Konten.TryGetPersonenkonto(nKontoNr);

                            strNR = DocIndex.GetIndexField("Konto");

                            if (Personenkonto != null)
                                strKontobeschriftung = Personenkonto.Bezeichung;
                            else
                            {
                                strKontobeschriftung = "";
                                strNR = "";
                            }

                            foreach (KeyValuePair<string, string> pair in DocIndex.IndexFields)
                            {
                                switch (pair.Key)
                                {
                                    case "Datum":
                                        strDatum = pair.Value;
                                        break;

                                    case "Text":
                                        strText = pair.Value;
                                        break;

                                    case "Belegfeld 1":
                                        strBelegfeld1 = pair.Value;
                                        break;

                                    case "Umsatz":
                                        double nUmsatz = 0;

                                        double.TryParse(pair.Value, out nUmsatz);
                                        // The amount is shown as stored, without the NormUmsatz
                                        // step of the folder path.
                                        strUmsatz = pair.Value.ToString();
                                        break;
                                }
                            }

                            break;

                        case FIBU.DVO:
                            Int64.TryParse(DocIndex.GetIndexField("Konto"), out nKontoNr);
                            Int32.TryParse(DocIndex.GetIndexField("SA"), out nSA);
                            Personenkonto = _ExternFibu.Konten.GetPersonenkonto(nKontoNr, (KontoTyp)nSA);

                            strNR = DocIndex.GetIndexField("Konto");

                            if (Personenkonto != null)
                                strKontobeschriftung = Personenkonto.Bezeichung;
                            else
                            {
                                strKontobeschriftung = "";
                                strNR = "";
                            }

                            foreach (KeyValuePair<string, string> pair in DocIndex.IndexFields)
                            {
                                switch (pair.Key)
                                {
                                    case "Belegdatum":
                                        strDatum = pair.Value;
                                        break;

                                    case "Buchungstext":
                                        strText = pair.Value;
                                        break;

                                    case "Beleg/2":
                                        strBelegfeld1 = pair.Value;
                                        break;

                                    case "Brutto":
                                        strUmsatz = pair.Value;
                                        break;
                                }
                            }
                            break;
                    }

                    AddEntryToList(strNR, strKontobeschriftung, strDatum, strText, strBelegfeld1, strUmsatz);
                }
            }

            // Builds the client list for whatever recipient cbxAn holds at this point.
            InitToolMandant();

            // Locks the client choice after loading, even if InitToolMandant has just enabled it.
            cmbMandSelect.Enabled = false;
        }

        /// <summary>
        /// Only renames headers. DATALFIBU_ALT and any other Fibu value keep the designer captions,
        /// which match the DATEV names except that they read Nr and Name instead of Konto-Nr. and
        /// Beschreibung.
        /// </summary>
        private void BuildCaptionInfoList()
        {
            switch (_SystemContext.Data.Fibu)
            {
                case FIBU.DATEV_BESTAND:
                case FIBU.DATEV_SYNTAX:
                case FIBU.DATEV_UTF8:
                case FIBU.DATALFIBU:
                case FIBU.DATAL_CSV:

                    lvInfo.MainColumn.Text = "Datum";

                    lvInfo.SubItemColumns[3].Text = "Konto-Nr.";
                    lvInfo.SubItemColumns[4].Text = "Beschreibung";
                    lvInfo.SubItemColumns[0].Text = "Text";
                    lvInfo.SubItemColumns[1].Text = "Belegfeld 1";
                    lvInfo.SubItemColumns[2].Text = "Umsatz";

                    break;

                case FIBU.DVO:

                    lvInfo.MainColumn.Text = "Belegdatum";

                    lvInfo.SubItemColumns[3].Text = "Konto-Nr.";
                    lvInfo.SubItemColumns[4].Text = "Beschreibung";
                    lvInfo.SubItemColumns[0].Text = "Buchungstext";
                    lvInfo.SubItemColumns[1].Text = "Beleg/2";
                    lvInfo.SubItemColumns[2].Text = "Brutto";

                    break;
            }
        }

        /// <summary>
        /// Reports the Anfrage checkbox state captured when OK was accepted.
        /// </summary>
        public bool IsAnfrage
        {
            get
            {
                return _bIsAnfrage;
            }
        }

        /// <summary>
        /// Builds one row. The parsed date goes into the main column, which the designer types as
        /// DateTime, and the five strings become sub-items 0 to 4 in the order Text, Belegfeld 1,
        /// Umsatz, account number, description.
        /// </summary>
        private void AddEntryToList(string sNr, string sKontobeschriftung, string strDatum, string strText, string strBelegfeld1, string strUmsatz)
        {
            // Dashes become dots, so a dash-separated date reaches TryParse in dotted form, for
            // example dd-MM-yyyy becomes dd.MM.yyyy.
            strDatum = strDatum.Replace("-", ".");

            string[] arrstrDatum = strDatum.Split('.');

            DateTime Datum;

            // On an unparsable or empty string, TryParse sets Datum to DateTime.MinValue, and that
            // value is what the row shows.
            try
            {
                DateTime.TryParse(strDatum, out Datum);
            }
            catch (Exception)
            {
                Datum = DateTime.Now;
            }

            UltraListViewItem item = new UltraListViewItem(
                            Datum,
                            new UltraListViewSubItem[]
                            {
                                new UltraListViewSubItem(strText),
                                new UltraListViewSubItem(strBelegfeld1),
                                new UltraListViewSubItem(strUmsatz),
                                new UltraListViewSubItem(sNr),
                                new UltraListViewSubItem(sKontobeschriftung)
                            });

            lvInfo.Items.AddRange(new UltraListViewItem[] { item });
        }


        /// <summary>
        /// Runs before the dialog closes because btnOK's DialogResult is OK. Resetting DialogResult
        /// to None is what keeps the form open after the warning.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Expects cbxAn to have a selected item. The placeholder entry with the text
            // Auswählen... counts as no recipient chosen.
            if (string.Equals((cbxAn.SelectedItem as ValueListItem).DisplayText, "Auswählen...") == true)
            {
                MessageBox.Show("Bitte wählen Sie einen Benutzer oder eine Gruppe.", "Benutzer oder Gruppe", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }
            else
                DialogResult = System.Windows.Forms.DialogResult.OK;

            // Console output only; nothing later depends on it.
            Console.WriteLine(String.Format(
                "Von : {0}\nAn : {1}\nFolderUID : {2}\nWichtig : {3}\nAnfrage : {4}", 
                _UserContext.Data.StrKuerzel,
                (cbxAn.SelectedItem as ValueListItem).Tag,
                _strFolderUID, 
                cbWichtig.Checked.ToString(), 
                cbAnfrage.Checked.ToString()));

            // DataValue carries the receive type and Tag the recipient key; the key is what
            // WriteDmsEntryUC receives.
            ReceiveType ReceiveType = (ReceiveType)(cbxAn.SelectedItem as ValueListItem).DataValue;
            var s = (string)(cbxAn.SelectedItem as ValueListItem).Tag;

            Console.WriteLine(Enum.Parse(typeof(ReceiveType), ReceiveType.ToString()).ToString());

            // Used when cmbMandSelect has no selection. A KanzNr of 0 leads to the MANDANTEN form
            // of the subtype below.
            int nTargetMandNr = -1;
            int nTargetKanzNr = 0;
            if (cmbMandSelect.SelectedItem != null)
            {
                nTargetMandNr = (cmbMandSelect.SelectedItem as Mand4List).MandNr;
                nTargetKanzNr = (cmbMandSelect.SelectedItem as Mand4List).KanzNr;
            }

            // If the time field does not parse, TryParse overwrites the DateTime.Now default with
            // DateTime.MinValue, so the time passed on becomes midnight.
            DateTime dt1 = DateTime.Now;
            DateTime.TryParse(umeUm.Value.ToString(), out dt1);

            DateTime dt2 = new DateTime(dtFaelligAm.DateTime.Year, dtFaelligAm.DateTime.Month, dtFaelligAm.DateTime.Day, dt1.Hour, dt1.Minute, dt1.Second);

            _bIsAnfrage = cbAnfrage.Checked;

            // Serializes every list row as six tab-separated fields ending in a newline. Date,
            // text and Belegfeld 1 are trimmed; amount, number and description are not.
            string strInfo = "";
            foreach (UltraListViewItem item in lvInfo.Items)
            {
                strInfo += item.Text.Trim() + "\t" +
                        item.SubItems[0].Text.Trim() + "\t" +
                        item.SubItems[1].Text.Trim() + "\t" +
                        item.SubItems[2].Text + "\t" +
                        item.SubItems[3].Text + "\t" +
                        item.SubItems[4].Text + "\n";
            }

            // Keeps the text under 1024 characters. A 1500-character text keeps its first 1020
            // characters plus three dots, 1023 in all. A text of exactly 1024 characters is also
            // cut to 1023.
            if (strInfo.Length >= 1024)
                strInfo = strInfo.Substring(0, 1020) + "...";

            string strSubType = "";

            // A positive Kanzlei number selects the Kanzlei prefix. The client number is
            // zero-padded to eight digits, so client 42 with KanzNr 0 gives
            // MANDANTEN:00000042:RECHNUNGEN, and the default -1 formats as -00000001.
            if (nTargetKanzNr > 0)
            {
                strSubType = "Kanzlei:" + nTargetMandNr.ToString("00000000") + ":RECHNUNGEN";
            }
            else                
                strSubType = "MANDANTEN:" + nTargetMandNr.ToString("00000000") + ":RECHNUNGEN";

            // Passes the due date from dtFaelligAm and, separately, the time parsed into dt1,
            // along with the recipient key, the flags and the capped info text.
            WriteDmsEntryUC(
                        txtBetreff.Text,
                        txtVon.Text,
                        s,
                        _strFolderUID,
                        dtFaelligAm.DateTime,
                        cbWichtig.Checked,
                        cbAnfrage.Checked,
                        (int)ReceiveType,
                        nTargetKanzNr,
                        _MandantContext.Data.GlbBetriebNr,
                        strSubType,
                        strInfo,
                        dt1, nTargetMandNr);

            // Copied into base-class fields only after the write has been issued.
            _sBetreff = txtBetreff.Text;

            _nTargetMandant = nTargetMandNr;
            _nTargetKanzlei = nTargetKanzNr;
        }

        /// <summary>
        /// Preselects the active client if it is in the list, otherwise the first entry; nothing
        /// happens when the combo is empty. SingleOrDefault throws if _mndList holds the same
        /// client and Kanzlei pair twice.
        /// </summary>
        protected override void SelectMandAfterInit()
        {
            if (cmbMandSelect.Items.Count > 0)
            {
                Mand4List entry = _mndList.SingleOrDefault(f => f.MandNr == _MandantContext.Data.MandantNr && f.KanzNr == _MandantContext.Data.Kanzlei);
                
                if (entry != null)
                {
                    cmbMandSelect.SelectedIndex = cmbMandSelect.Items.IndexOf(entry);
                }
                else
                    cmbMandSelect.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Every committed recipient change rebuilds the client list, because which clients are
        /// offered depends on the recipient.
        /// </summary>
        protected override void OnCbxAn_SelectionChangeCommitted(object sender, EventArgs e)
        {
            InitToolMandant();
        }

        /// <summary>
        /// Between BeginUpdate and EndUpdate it unbinds and empties the combo and _mndList, refills
        /// the list, rebinds it with Beschr as the display text, and reselects. In design mode it
        /// only runs the update pair.
        /// </summary>
        protected override void InitToolMandant()
        {
            cmbMandSelect.BeginUpdate();

            if (!DesignMode)
            {
                cmbMandSelect.DataSource = null;
                cmbMandSelect.SelectedItem = null;
                cmbMandSelect.Items.Clear();

                _mndList.Clear();

                // With no real recipient, a group, a user other than the logged-in one, or a
                // logged-in user whose MBF is not 0, only the active client is offered and the
                // combo is disabled.
                if (cbxAn.SelectedItem != null && 
                    string.Equals((cbxAn.SelectedItem as ValueListItem).DisplayText, "Auswählen...") == false)
                { 
                    ReceiveType ReceiveType = (ReceiveType)(cbxAn.SelectedItem as ValueListItem).DataValue;

                    if (ReceiveType == ReceiveType.USER)
                    {
                        // Nur User, ohne Gruppen
                        if (_UserContext.Data.StrKuerzel == (string)(cbxAn.SelectedItem as ValueListItem).Tag && _UserContext.Data.UsrInfo.MBF == 0)
                        {
                            string strKuerzel = (string)(cbxAn.SelectedItem as ValueListItem).Tag;

                            // Hole Mandantenliste für angemeldeten User
                            using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                            {
                                try
                                {
                                    conn.Open();

                                    string strCmd = string.Empty;
                                    OdbcCommand cmd = null;

                                    // The override of AddFirstMandItem is empty, so no leading
                                    // entry is placed before the query results.
                                    AddFirstMandItem();

                                    // Reloads the user's record on this connection; the rights
                                    // query is built only when this record's MBF is below 1.
                                    UAManagement.FENSAREX.UserInfo Info = UAManagement.FENSAREX.User.GetById(strKuerzel, conn);

                                    if (Info.MBF < 1)
                                    {
                                        // Selects clients of the configured Fibu with Kanzlei >= 0
                                        // that have a MANDANTENRECHTE row for this Kuerzel with
                                        // the same Fibu and Kanzlei, sorted by client number. The
                                        // WHERE conditions on mr make the left join behave like an
                                        // inner join.
                                        strCmd = "select m.MANDANTENNR, m.KANZLEI, m.BESCHR from MANDANTEN m\r\n" +
                                                    "left join MANDANTENRECHTE mr ON  m.MANDANTENNR =mr.MANDANT\r\n" +
                                                    "and m.KANZLEI = mr.KANZLEI and m.FIBU =mr.FIBU\r\n" +
                                                    "where m.FIBU = ? AND m.KANZLEI >= 0\r\n" +
                                                    "AND mr.FIBU=m.FIBU \r\n" +
                                                    "AND mr.KANZLEI=m.KANZLEI \r\n" +
                                                    "AND mr.KUERZEL = ?\r\n" +
                                                    "order by m.MANDANTENNR;";
                                        cmd = new OdbcCommand(strCmd, conn);
                                        cmd.Parameters.AddWithValue("", (int)_SystemContext.Data.Fibu);
                                        cmd.Parameters.AddWithValue("", strKuerzel);
                                    }

                                    using (OdbcDataReader rd = cmd.ExecuteReader())
                                    {
                                        while (rd.Read())
                                        {
                                            // Numbers go through ToString and Convert.ToInt32, so
                                            // a NULL column becomes an empty string and throws,
                                            // which ends in the error message below. The
                                            // description text comes from GetMandBeschr.
                                            Mand4List entry = new Mand4List()
                                            {
                                                MandNr = Convert.ToInt32(rd["MANDANTENNR"].ToString()),
                                                KanzNr = Convert.ToInt32(rd["KANZLEI"].ToString()),
                                                Beschr = GetMandBeschr(Convert.ToInt32(rd["MANDANTENNR"].ToString()),
                                                                    Convert.ToInt32(rd["KANZLEI"].ToString()),
                                                                    rd["BESCHR"].ToString())
                                            };

                                            _mndList.Add(entry);
                                        }
                                    }
                                    // This is the only place in this class that enables the combo
                                    // when building the list. Load disables it again after its own
                                    // call.
                                    cmbMandSelect.Enabled = true;
                                }
                                catch (Exception)
                                {
                                    // Entries read before a failure stay in _mndList and are still
                                    // bound below.
                                    MessageBox.Show("Es ist ein Problem beim Bilden der Mandantenliste aufgetreten.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                        else
                        {
                            // Nur Eintrag des aktiven Mandanten
                            Mand4List entry = new Mand4List()
                            {
                                MandNr = _MandantContext.Data.MandantNr,
                                KanzNr = _MandantContext.Data.Kanzlei,
                                Beschr = _MandantContext.Data.BESCHR
                            };

                            _mndList.Add(entry);
                            cmbMandSelect.Enabled = false;
                        }
                    }
                    else
                    {
                        // Nur Eintrag des aktiven Mandanten
                        Mand4List entry = new Mand4List()
                        {
                            MandNr = _MandantContext.Data.MandantNr,
                            KanzNr = _MandantContext.Data.Kanzlei,
                            Beschr = _MandantContext.Data.BESCHR
                        };

                        _mndList.Add(entry);
                        cmbMandSelect.Enabled = false;
                    }
                }
                else
                {
                    // Nur Eintrag des aktiven Mandanten
                    Mand4List entry = new Mand4List()
                    {
                        MandNr = _MandantContext.Data.MandantNr,
                        KanzNr = _MandantContext.Data.Kanzlei,
                        Beschr = _MandantContext.Data.BESCHR
                    };

                    _mndList.Add(entry);
                    cmbMandSelect.Enabled = false;
                }

                // Binding after filling makes the combo show the new entries. SelectMandAfterInit
                // relies on these bound items existing.
                cmbMandSelect.DataSource = _mndList;
                cmbMandSelect.DisplayMember = "Beschr";

                SelectMandAfterInit();
            }
            cmbMandSelect.EndUpdate();

        }

        /// <summary>
        /// Empty override: this dialog never adds a leading item ahead of the client entries.
        /// </summary>
        protected override void AddFirstMandItem()
        {
        }

        /// <summary>
        /// Checking Anfrage resets the target to the active client and locks the combo. Unchecking
        /// unlocks it, even when the list holds only the active client.
        /// </summary>
        private void cbAnfrage_CheckedChanged(object sender, EventArgs e)
        {
            if (cbAnfrage.Checked == true)
            {
                SelectMandAfterInit();
                cmbMandSelect.Enabled = false;
            }
            else
            {
                cmbMandSelect.Enabled = true;
            }
        }

        /// <summary>
        /// Anfrage is allowed only while the active client is the target. Any other client, or no
        /// selection (-1 and 0), unchecks and disables it; if it was checked,
        /// cbAnfrage_CheckedChanged then enables the combo.
        /// </summary>
        protected override void OnMandSelect_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int nNr = -1;
            int nKanzlei = 0;

            if (cmbMandSelect.SelectedItem != null)
            {
                nNr = (cmbMandSelect.SelectedItem as Mand4List).MandNr;
                nKanzlei = (cmbMandSelect.SelectedItem as Mand4List).KanzNr;
            }

            if ((nNr != _MandantContext.Data.MandantNr) || (nKanzlei != _MandantContext.Data.Kanzlei))
            {
                cbAnfrage.Checked = false;
                cbAnfrage.Enabled = false;
            }
            else
                if (!cbAnfrage.Enabled)
                    cbAnfrage.Enabled = true;
        }

        /// <summary>
        /// Holds one combo entry: Beschr is the display member, and the pair of MandNr and KanzNr
        /// identifies the client when searching.
        /// </summary>
        class Mand4List
        {
            public int MandNr { get; set; }
            public int KanzNr { get; set; }
            public string Beschr { get; set; }
        }
        #region Vom Designer erzeugt

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components before handing over to the base dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt dieser Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn1 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("Text");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn2 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("Belegfeld1");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn3 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("Umsatz");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn4 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("Nr");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn5 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("Name");
            this.umeUm = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.lvInfo = new Infragistics.Win.UltraWinListView.UltraListView();
            this.cbWichtig = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cbAnfrage = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.dtFaelligAm = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.txtBetreff = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.txtErstelltUm = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.txtErstelltAm = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.txtVon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMandVon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lvInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWichtig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAnfrage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFaelligAm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBetreff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtErstelltUm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtErstelltAm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // cbxAn
            // 
            this.cbxAn.Location = new System.Drawing.Point(202, 55);
            // 
            // txtVon
            // 
            this.txtVon.Location = new System.Drawing.Point(16, 55);
            // 
            // lblAn
            // 
            this.lblAn.Location = new System.Drawing.Point(203, 35);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(14, 35);
            // 
            // edMandVon
            // 
            this.edMandVon.Location = new System.Drawing.Point(16, 104);
            // 
            // lAnMandant
            // 
            this.lAnMandant.Location = new System.Drawing.Point(205, 86);
            // 
            // cmbMandSelect
            // 
            this.cmbMandSelect.Location = new System.Drawing.Point(202, 104);
            this.cmbMandSelect.SelectedIndexChanged += new System.EventHandler(this.OnMandSelect_SelectedIndexChanged);
            // 
            // lVonMandant
            // 
            this.lVonMandant.Location = new System.Drawing.Point(16, 86);
            // 
            // rbGroups
            // 
            this.rbGroups.Location = new System.Drawing.Point(229, 35);
            // 
            // rbUsers
            // 
            this.rbUsers.Location = new System.Drawing.Point(301, 35);
            // 
            // umeUm
            // 
            this.umeUm.AutoSize = false;
            this.umeUm.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Time;
            this.umeUm.InputMask = "{time}";
            this.umeUm.Location = new System.Drawing.Point(288, 151);
            this.umeUm.Name = "umeUm";
            this.umeUm.NonAutoSizeHeight = 0;
            this.umeUm.Size = new System.Drawing.Size(82, 21);
            this.umeUm.TabIndex = 60;
            this.umeUm.Text = "ultraMaskedEdit1";
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.Location = new System.Drawing.Point(290, 134);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(64, 17);
            this.ultraLabel8.TabIndex = 59;
            this.ultraLabel8.Text = "Um :";
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.Location = new System.Drawing.Point(202, 134);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(82, 17);
            this.ultraLabel7.TabIndex = 58;
            this.ultraLabel7.Text = "Fällig am :";
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.Location = new System.Drawing.Point(16, 238);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(102, 14);
            this.ultraLabel6.TabIndex = 57;
            this.ultraLabel6.Text = "Info :";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(229, 378);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(77, 23);
            this.btnCancel.TabIndex = 56;
            this.btnCancel.Text = "Abbrechen";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(81, 378);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(77, 23);
            this.btnOK.TabIndex = 55;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lvInfo
            // 
            this.lvInfo.Location = new System.Drawing.Point(16, 258);
            this.lvInfo.MainColumn.DataType = typeof(System.DateTime);
            this.lvInfo.MainColumn.Key = "Datum";
            this.lvInfo.MainColumn.Text = "Datum";
            this.lvInfo.MainColumn.VisiblePositionInDetailsView = 2;
            this.lvInfo.MainColumn.Width = 85;
            this.lvInfo.Name = "lvInfo";
            this.lvInfo.Size = new System.Drawing.Size(356, 101);
            ultraListViewSubItemColumn1.Key = "Text";
            ultraListViewSubItemColumn1.Text = "Text";
            ultraListViewSubItemColumn1.VisiblePositionInDetailsView = 3;
            ultraListViewSubItemColumn1.Width = 90;
            ultraListViewSubItemColumn2.Key = "Belegfeld1";
            ultraListViewSubItemColumn2.Text = "Belegfeld 1";
            ultraListViewSubItemColumn2.VisiblePositionInDetailsView = 4;
            ultraListViewSubItemColumn3.Key = "Umsatz";
            ultraListViewSubItemColumn3.Text = "Umsatz";
            ultraListViewSubItemColumn3.VisiblePositionInDetailsView = 5;
            ultraListViewSubItemColumn3.Width = 75;
            ultraListViewSubItemColumn4.Key = "Nr";
            ultraListViewSubItemColumn4.Text = "Nr";
            ultraListViewSubItemColumn4.VisiblePositionInDetailsView = 0;
            ultraListViewSubItemColumn5.Key = "Name";
            ultraListViewSubItemColumn5.Text = "Name";
            ultraListViewSubItemColumn5.VisiblePositionInDetailsView = 1;
            this.lvInfo.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            ultraListViewSubItemColumn1,
            ultraListViewSubItemColumn2,
            ultraListViewSubItemColumn3,
            ultraListViewSubItemColumn4,
            ultraListViewSubItemColumn5});
            this.lvInfo.TabIndex = 54;
            this.lvInfo.Text = "ultraListView1";
            this.lvInfo.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.lvInfo.ViewSettingsDetails.ColumnHeaderImageSize = new System.Drawing.Size(-1, -1);
            this.lvInfo.ViewSettingsDetails.FullRowSelect = true;
            this.lvInfo.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            // 
            // cbWichtig
            // 
            this.cbWichtig.Location = new System.Drawing.Point(202, 185);
            this.cbWichtig.Name = "cbWichtig";
            this.cbWichtig.Size = new System.Drawing.Size(93, 20);
            this.cbWichtig.TabIndex = 53;
            this.cbWichtig.Text = "Wichtig";
            this.cbWichtig.Visible = false;
            // 
            // cbAnfrage
            // 
            this.cbAnfrage.Location = new System.Drawing.Point(302, 185);
            this.cbAnfrage.Name = "cbAnfrage";
            this.cbAnfrage.Size = new System.Drawing.Size(70, 20);
            this.cbAnfrage.TabIndex = 52;
            this.cbAnfrage.Text = "Anfrage";
            this.cbAnfrage.CheckedChanged += new System.EventHandler(this.cbAnfrage_CheckedChanged);
            // 
            // dtFaelligAm
            // 
            this.dtFaelligAm.AutoSize = false;
            this.dtFaelligAm.DateTime = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtFaelligAm.Location = new System.Drawing.Point(202, 151);
            this.dtFaelligAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtFaelligAm.Name = "dtFaelligAm";
            this.dtFaelligAm.Size = new System.Drawing.Size(82, 21);
            this.dtFaelligAm.TabIndex = 51;
            this.dtFaelligAm.Value = null;
            // 
            // txtBetreff
            // 
            this.txtBetreff.Location = new System.Drawing.Point(16, 211);
            this.txtBetreff.MaxLength = 64;
            this.txtBetreff.Name = "txtBetreff";
            this.txtBetreff.Size = new System.Drawing.Size(356, 21);
            this.txtBetreff.TabIndex = 50;
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Location = new System.Drawing.Point(16, 188);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(100, 17);
            this.ultraLabel4.TabIndex = 49;
            this.ultraLabel4.Text = "Betreff :";
            // 
            // txtErstelltUm
            // 
            this.txtErstelltUm.AutoSize = false;
            this.txtErstelltUm.Enabled = false;
            this.txtErstelltUm.Location = new System.Drawing.Point(102, 151);
            this.txtErstelltUm.Name = "txtErstelltUm";
            this.txtErstelltUm.Size = new System.Drawing.Size(82, 21);
            this.txtErstelltUm.TabIndex = 48;
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(102, 134);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(82, 17);
            this.ultraLabel3.TabIndex = 47;
            this.ultraLabel3.Text = "Um :";
            // 
            // txtErstelltAm
            // 
            this.txtErstelltAm.AutoSize = false;
            this.txtErstelltAm.Enabled = false;
            this.txtErstelltAm.Location = new System.Drawing.Point(16, 151);
            this.txtErstelltAm.Name = "txtErstelltAm";
            this.txtErstelltAm.Size = new System.Drawing.Size(82, 21);
            this.txtErstelltAm.TabIndex = 46;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(14, 134);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(82, 17);
            this.ultraLabel2.TabIndex = 45;
            this.ultraLabel2.Text = "Erstellt am  :";
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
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
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 388);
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
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(379, 32);
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.Name = "_DlgVorgangsBase_UltraFormManager_Dock_Area_Right";
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 388);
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
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(387, 32);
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
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 420);
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.Name = "_DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom";
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(387, 8);
            this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // DlgDmsAuftragUD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(387, 428);
            this.Controls.Add(this.umeUm);
            this.Controls.Add(this.ultraLabel8);
            this.Controls.Add(this.ultraLabel6);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lvInfo);
            this.Controls.Add(this.cbWichtig);
            this.Controls.Add(this.cbAnfrage);
            this.Controls.Add(this.dtFaelligAm);
            this.Controls.Add(this.txtBetreff);
            this.Controls.Add(this.ultraLabel4);
            this.Controls.Add(this.txtErstelltUm);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.txtErstelltAm);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel7);
            this.Controls.Add(this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DlgDmsAuftragUD";
            this.Text = "Vorgang senden";
            this.Load += new System.EventHandler(this.DlgDmsAuftragUD_Load);
            this.Controls.SetChildIndex(this._DlgVorgangsBase_UltraFormManager_Dock_Area_Bottom, 0);
            this.Controls.SetChildIndex(this._DlgVorgangsBase_UltraFormManager_Dock_Area_Top, 0);
            this.Controls.SetChildIndex(this._DlgVorgangsBase_UltraFormManager_Dock_Area_Right, 0);
            this.Controls.SetChildIndex(this._DlgVorgangsBase_UltraFormManager_Dock_Area_Left, 0);
            this.Controls.SetChildIndex(this.ultraLabel7, 0);
            this.Controls.SetChildIndex(this.ultraLabel1, 0);
            this.Controls.SetChildIndex(this.lblAn, 0);
            this.Controls.SetChildIndex(this.rbGroups, 0);
            this.Controls.SetChildIndex(this.rbUsers, 0);
            this.Controls.SetChildIndex(this.txtVon, 0);
            this.Controls.SetChildIndex(this.cbxAn, 0);
            this.Controls.SetChildIndex(this.ultraLabel2, 0);
            this.Controls.SetChildIndex(this.txtErstelltAm, 0);
            this.Controls.SetChildIndex(this.ultraLabel3, 0);
            this.Controls.SetChildIndex(this.txtErstelltUm, 0);
            this.Controls.SetChildIndex(this.ultraLabel4, 0);
            this.Controls.SetChildIndex(this.txtBetreff, 0);
            this.Controls.SetChildIndex(this.dtFaelligAm, 0);
            this.Controls.SetChildIndex(this.cbAnfrage, 0);
            this.Controls.SetChildIndex(this.cbWichtig, 0);
            this.Controls.SetChildIndex(this.lvInfo, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.ultraLabel6, 0);
            this.Controls.SetChildIndex(this.ultraLabel8, 0);
            this.Controls.SetChildIndex(this.umeUm, 0);
            this.Controls.SetChildIndex(this.lVonMandant, 0);
            this.Controls.SetChildIndex(this.cmbMandSelect, 0);
            this.Controls.SetChildIndex(this.lAnMandant, 0);
            this.Controls.SetChildIndex(this.edMandVon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.txtVon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMandVon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lvInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWichtig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAnfrage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFaelligAm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBetreff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtErstelltUm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtErstelltAm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

    }
}
