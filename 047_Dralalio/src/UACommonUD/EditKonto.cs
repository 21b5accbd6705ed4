/*
 * Displays and edits one CPersonenkonto in a modal form with tabs for general data, the standard
 * posting account, the address and two bank connections. The constructor copies the account into
 * the editors. It hides or relabels fields according to the accounting system named in
 * _SystemContext.Data.Fibu, and under LODAS it swaps which model property feeds the description
 * box and which feeds the company box. OK and Übernehmen both run UpdateData, which writes every
 * editor back into the same object and then stores it through _ExternFibu, exporting it first when
 * the backend supports single-account export. The add, delete and double-click handlers of the
 * posting-account list write through _ExternFibu.Konten at once, whether or not the user later
 * confirms the dialog. Every step shares _Personenkonto, _ExternFibu and the two context objects
 * passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UAManagement;
using Dralalio.Context;
using Dralalio.UACommonUD.Konten;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Because ControlBox is false, the form is closed by OK, by Abbrechen, or by Escape, which
    /// goes to CancelButton. Übernehmen saves but leaves the form open.
    /// </summary>
    public class EditKonto : System.Windows.Forms.Form
    {
        #region private Member
        /// <summary>
        /// The account being edited. It is changed in place, not copied, so the caller's object
        /// already holds the edited values after UpdateData or a list handler has run.
        /// </summary>
        private CPersonenkonto _Personenkonto;
        #endregion
        #region public Properties
        /// <summary>
        /// Wraps the form caption, so callers can set the window title without touching Text
        /// directly.
        /// </summary>
        public string Titel
        {
            get
            {
                return this.Text;
            }
            set
            {
                Text = value;
            }
        }
        #endregion
        private Infragistics.Win.Misc.UltraLabel ultraLabel16;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl2;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage2;
        private System.Windows.Forms.Panel EditKonto_Fill_Panel;
        private Infragistics.Win.Misc.UltraButton btnAccept;
        /// <summary>
        /// Its designer DialogResult is Cancel and it is the form's CancelButton. It has no click
        /// handler, so closing through it writes nothing back, although list changes already made
        /// stay stored.
        /// </summary>
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        /// <summary>
        /// Shown under the label ultraLabel7, which the constructor relabels to "Kostenart :" for
        /// LODAS. The box is hidden, together with Kost 1, Kost 2 and the text field, for AFIBU21.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtKostMenge;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtKost2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtKost1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtVorgabeUSTID;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBeschreibung;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtKontoNummer;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtEmail;
        private Infragistics.Win.Misc.UltraLabel ultraLabel15;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFax;
        private Infragistics.Win.Misc.UltraLabel ultraLabel14;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtTel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel13;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtTel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel12;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtOrt;
        private Infragistics.Win.Misc.UltraLabel ultraLabel11;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPLZ;
        private Infragistics.Win.Misc.UltraLabel ultraLabel10;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtStrasse;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFirma;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtIBAN2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel19;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtKonto2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel21;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBLZ2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel22;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtIBAN1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel17;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtKonto1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel18;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBLZ1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel20;
        private Infragistics.Win.Misc.UltraButton btnAddSachkonto;
        /// <summary>
        /// The main column "SL" holds the posting key BU, and the sub-items are Gegenkonto (Nr)
        /// then Beschreibung. lvSachkonten_ItemDoubleClick reads them back by those positions. The
        /// designer sets the "Sachkonten" tab holding this list to invisible.
        /// </summary>
        private Infragistics.Win.UltraWinListView.UltraListView lvSachkonten;
        private Infragistics.Win.Misc.UltraButton btnSachkontoDelete;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPostfach;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBIC2;
        private Infragistics.Win.Misc.UltraLabel lblBIC2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBIC1;
        private Infragistics.Win.Misc.UltraLabel lblBIC1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor utbText;
        private Infragistics.Win.Misc.UltraLabel ultraLabel23;
        /// <summary>
        /// A plain WinForms ComboBox filled with Infragistics ValueListItem objects. The first
        /// entry is blank with a null DataValue, and each other entry carries its CLKZ.LKZInfo as
        /// both DataValue and Tag.
        /// </summary>
        private ComboBox cmbLKZ;
        private Infragistics.Win.Misc.UltraLabel ulLKZ;
        private ToolTip toolTip1;
        private common_cs.UAFormManager uaFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _EditKonto_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _EditKonto_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _EditKonto_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _EditKonto_UltraFormManager_Dock_Area_Bottom;
        #region private Member

        /// <summary>
        /// Backend for storing and exporting accounts. Every save path in this form goes through
        /// its Konten collection or its ExportSingle method.
        /// </summary>
        IExternFibu _ExternFibu = null;
        int _nSA = 0;

        /// <summary>
        /// Supplies MandantNr, Kanzlei and GlbBetriebNr, which are stamped onto the saved account
        /// and onto every CLiefKonto this form builds.
        /// </summary>
        Dralalio.Context.CMandantContext _MandantenContext = null;
        
        /// <summary>
        /// Its Data.Fibu value controls which fields are shown and how names are mapped. Its
        /// Data.LKZInfos fills the country combo.
        /// </summary>
        CSystemContext _SystemContext = null;
        #endregion
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The constructor needs mandantenContext and systemContext to be non-null and pk to have
        /// non-null StandardKontierung and Kontakt objects, because their members are read before
        /// any null check.
        /// </summary>
        public EditKonto(CPersonenkonto pk, IExternFibu ExternFibu,int nSA, CMandantContext mandantenContext, CSystemContext systemContext)
        {
            InitializeComponent();

            // Set after InitializeComponent so it replaces the designer font. Child controls that
            // do not set their own font take it from the form.
            Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            _MandantenContext = mandantenContext;
            _SystemContext = systemContext;
            // Must run after _SystemContext is assigned, because it reads the LKZ table from it,
            // and before SelectLKZ at the end, which can only select items that already exist.
            FillComboLKZ();

            switch (_SystemContext.Data.Fibu)
            {
                case FIBU.UNDEFINED:
                    break;
                case FIBU.DORRINEX:
                    break;
                // For AFIBU21, the three cost fields and the posting text are hidden together with
                // their labels. UpdateData still writes their current, unchanged values back.
                case FIBU.AFIBU21:
                    ultraLabel5.Visible = false;
                    ultraLabel6.Visible = false;
                    ultraLabel7.Visible = false;
                    txtKost1.Visible = false;
                    txtKost2.Visible = false;
                    txtKostMenge.Visible = false;
                    ultraLabel23.Visible = false;
                    utbText.Visible = false;
                    break;
                case FIBU.BMD:
                    break;
                case FIBU.DATEV:
                    break;
                // Only the caption changes under LODAS. The value still comes from, and goes back
                // to, KOST_WERT.
                case FIBU.LODAS:
                    ultraLabel7.Text = "Kostenart :";
                    break;
                case FIBU.AVALON:
                    break;
                default:
                    break;
            }

            _ExternFibu = ExternFibu;
            _Personenkonto = pk;
            _nSA = nSA;
            txtKontoNummer.Text = pk.Nr.ToString();
            // Under LODAS the description box shows FirmenBez and the company box shows
            // Bezeichung. UpdateData applies the same swap in reverse, so a round trip with no
            // edits keeps both properties as they were.
            if (_SystemContext.Data.Fibu==FIBU.LODAS)
                txtBeschreibung.Text = pk.FirmenBez;
            else
                txtBeschreibung.Text = pk.Bezeichung;
            txtVorgabeUSTID.Text = pk.U_ST_ID;
            txtKost1.Text = pk.StandardKontierung.Kost_1;
            txtKost2.Text = pk.StandardKontierung.Kost_2;
            utbText.Text = pk.StandardKontierung.Text ?? "";
            txtKostMenge.Text = pk.KOST_WERT;
            if (_SystemContext.Data.Fibu == FIBU.LODAS)
                txtFirma.Text = pk.Bezeichung;
            else
                txtFirma.Text = pk.FirmenBez;
            txtStrasse.Text = pk.Kontakt.Strasse;
            txtPLZ.Text = pk.Kontakt.PLZ_AN.ToString();
            txtOrt.Text = pk.Kontakt.Ort;
            txtTel1.Text = pk.Kontakt.Tel1;
            txtTel2.Text = pk.Kontakt.Tel2;
            txtFax.Text = pk.Kontakt.Fax;
            txtEmail.Text = pk.Kontakt.EMail;
            txtPostfach.Text = pk.Kontakt.Postfach;
            txtBLZ1.Text = pk.BLZ;
            txtKonto1.Text = pk.BANKKONTO;
            txtIBAN1.Text = pk.IBAN;
            txtBLZ2.Text = pk.BLZ2;
            txtKonto2.Text = pk.BANKKONTO2;
            txtIBAN2.Text = pk.IBAN2;

            txtBIC1.Text = pk.BIC1;
            txtBIC2.Text = pk.BIC2;

            txtKontoNummer.Focus();
            System.Data.Odbc.OdbcConnection connUD = new System.Data.Odbc.OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);

            // Liste der Konten zum Personenkonto
            lvSachkonten.SuspendLayout();

            // The posting account counts as present only when it is non-null and IsEmpty() is
            // false. In that case it becomes the single list row, Hinzufügen is disabled and
            // Löschen is enabled. Otherwise only Löschen is disabled.
            if (_Personenkonto.StandardKontierung != null && !_Personenkonto.StandardKontierung.IsEmpty())
            {
                AddSachkontoToListViewFromLK(_Personenkonto.StandardKontierung);
                btnAddSachkonto.Enabled = false;
                btnSachkontoDelete.Enabled = true;
            }
            else
                btnSachkontoDelete.Enabled = false;


            lvSachkonten.ResumeLayout();

            // The account number is shown read-only. UpdateData still parses it back with
            // Convert.ToInt64, which round-trips the value written from pk.Nr.
            txtKontoNummer.Enabled = false;

            // The combo shows two-letter ISO 3166 country codes, and the tooltip tells the user
            // so.
            toolTip1.SetToolTip(cmbLKZ, "ISO 3166 ALPHA-2");

            SelectLKZ(pk.LKZ);
        }

        /// <summary>
        /// Builds the list with the blank entry first, then one entry per LKZInfo in table order.
        /// An entry's text is "Country (LKZ)": for Country "Austria" and LKZ "AT" the text is
        /// "Austria (AT)". An empty LKZInfos array leaves only the blank entry.
        /// </summary>
        private void FillComboLKZ()
        {
            CLKZ.LKZInfo[] aLKZInfos = _SystemContext.Data.LKZInfos;

            List<ValueListItem> items = new List<ValueListItem>();
            ValueListItem item = new ValueListItem(null, "");
            items.Add(item);
            foreach (CLKZ.LKZInfo lKZInfo in aLKZInfos)
            {
                item = new ValueListItem(lKZInfo, string.Format("{0} ({1})", lKZInfo.Country, lKZInfo.LKZ));
                item.Tag = lKZInfo;
                items.Add(item);
            }

            cmbLKZ.Items.AddRange(items.ToArray());
        }

        /// <summary>
        /// A null or whitespace code clears the selection to index -1, which shows nothing rather
        /// than the blank entry. Otherwise the first entry whose Tag.LKZ equals the code exactly,
        /// with case counting, is selected. If no entry matches, the selection is left as it was,
        /// which after construction means none.
        /// </summary>
        private void SelectLKZ(string sLKZ)
        {
            if (string.IsNullOrWhiteSpace(sLKZ))
            {
                cmbLKZ.SelectedIndex = -1;
                return;
            }

            foreach (ValueListItem item in cmbLKZ.Items)
            {
                // Skips the blank first entry, whose Tag is null, so the cast below does not
                // produce null.
                if (item.Tag == null)
                    continue;

                if ((item.Tag as CLKZ.LKZInfo).LKZ == sLKZ)
                {
                    cmbLKZ.SelectedItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// Appends one row: BU in the main SL column, then Nr and StrBeschreibung as sub-items. The
        /// constructor and all three list handlers use it, so row layout is defined only here.
        /// </summary>
        private void AddSachkontoToListViewFromLK(CLiefKonto lk)
        {
            UltraListViewItem item = new UltraListViewItem(lk.BU, new UltraListViewSubItem[] { new UltraListViewSubItem(lk.Nr, null), new UltraListViewSubItem(lk.StrBeschreibung, null) }, null);
            lvSachkonten.Items.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewItem[] { item });
        }

        #region public Methods
        /// <summary>
        /// UpdateData runs first so the account is saved before DialogResult.OK closes the modal
        /// form. The result of UpdateData is not checked.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            UpdateData();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Saves with the same logic as OK but keeps the dialog open for further edits.
        /// </summary>
        private void btnAccept_Click(object sender, EventArgs e)
        {
            UpdateData();
        }

        /// <summary>
        /// Returns false only when no account is held. Otherwise it copies every editor into
        /// _Personenkonto, stamps MandNr from the mandant context, resolves the country code and
        /// stores the account. It returns true even when the export step shows an error.
        /// </summary>
        private bool UpdateData()
        {
            if (_Personenkonto != null)
            {
                _Personenkonto.Nr = System.Convert.ToInt64(txtKontoNummer.Text);
                if (_SystemContext.Data.Fibu == FIBU.LODAS)
                {
                    // Only the description is trimmed. The company text is stored exactly as
                    // typed.
                    _Personenkonto.FirmenBez = txtBeschreibung.Text.Trim();
                    _Personenkonto.Bezeichung = txtFirma.Text;
                }
                else
                {
                    _Personenkonto.Bezeichung = txtBeschreibung.Text.Trim();
                    _Personenkonto.FirmenBez = txtFirma.Text;
                }
                _Personenkonto.U_ST_ID = txtVorgabeUSTID.Text;
                _Personenkonto.StandardKontierung.Kost_1 = txtKost1.Text;

                _Personenkonto.StandardKontierung.Kost_2 = txtKost2.Text;
                _Personenkonto.StandardKontierung.Text = utbText.Text ?? "";
 
                _Personenkonto.KOST_WERT = txtKostMenge.Text;
                _Personenkonto.Kontakt.Strasse = txtStrasse.Text;
                _Personenkonto.Kontakt.PLZ_AN = txtPLZ.Text;
                _Personenkonto.Kontakt.Ort = txtOrt.Text;
                _Personenkonto.Kontakt.Tel1 = txtTel1.Text;
                _Personenkonto.Kontakt.Tel2 = txtTel2.Text;
                _Personenkonto.Kontakt.Fax = txtFax.Text;
                _Personenkonto.Kontakt.EMail = txtEmail.Text;
                _Personenkonto.Kontakt.Postfach = txtPostfach.Text;
                _Personenkonto.BLZ = txtBLZ1.Text;
                _Personenkonto.BANKKONTO = txtKonto1.Text;
                _Personenkonto.IBAN = txtIBAN1.Text;
                _Personenkonto.BLZ2 = txtBLZ2.Text;
                _Personenkonto.BANKKONTO2 = txtKonto2.Text;
                _Personenkonto.IBAN2 = txtIBAN2.Text;

                _Personenkonto.MandNr = _MandantenContext.Data.MandantNr;

                _Personenkonto.BIC1 = txtBIC1.Text;
                _Personenkonto.BIC2 = txtBIC2.Text;

                // No selection, or the blank entry with its null DataValue, stores an empty
                // string. Otherwise the two-letter code of the chosen LKZInfo is stored.
                if (cmbLKZ.SelectedItem != null && (cmbLKZ.SelectedItem as Infragistics.Win.ValueListItem).DataValue != null)
                    _Personenkonto.LKZ = ((cmbLKZ.SelectedItem as Infragistics.Win.ValueListItem).DataValue as CLKZ.LKZInfo).LKZ;
                else
                    _Personenkonto.LKZ = "";

                // When the backend can export one account, Konten.Edit runs only after
                // ExportSingle succeeds. A failed export shows a message and leaves the stored
                // account unchanged. Backends without single export go straight to Edit.
                if (_ExternFibu.CanExportSinglePK)
                {
                    if (!_ExternFibu.ExportSingle(_Personenkonto))
                    {
                        MessageBox.Show("Fehler beim Export des Personenkontos!", "Personenkonten-Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        _ExternFibu.Konten.Edit(_Personenkonto);
                    }
                }
                else
                {
                    _ExternFibu.Konten.Edit(_Personenkonto);
                }
            }
            else
                return false;
            return true;
        }
        #endregion

        #region events


        /// <summary>
        /// The confirmation comes first. After Yes, nothing happens unless a row is selected. The
        /// removal replaces StandardKontierung with a new CLiefKonto and saves the whole account
        /// through Konten.Edit at once, then removes the row and switches the buttons so another
        /// posting account can be added.
        /// </summary>
        private void btnSachkontoDelete_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Wollen Sie das Konto wirklich löschen?", "Löschen", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                if (lvSachkonten.SelectedItems.Count > 0)
                {

                    // Personenkonto aktualisieren
                    _Personenkonto.StandardKontierung = new CLiefKonto();
                    _ExternFibu.Konten.Edit(_Personenkonto);

                    // im UC aktualisieren:
                    lvSachkonten.Items.Remove(lvSachkonten.SelectedItems[0]);

                    btnAddSachkonto.Enabled = true;
                    btnSachkontoDelete.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Builds a CLiefKonto from the dialog's Nr, BU and description, plus the mandant, office,
        /// business number, Fibu code and the owning account number. It assigns this as
        /// StandardKontierung before calling Konten.Edit, so the in-memory account keeps it even
        /// when Edit reports a conflict.
        /// </summary>
        private void btnAddSachkonto_Click(object sender, EventArgs e)
        {
            DlgAddSachkonto dlg = new DlgAddSachkonto(_SystemContext, _MandantenContext, _Personenkonto.Nr,_ExternFibu);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                CLiefKonto lk = new CLiefKonto();

                lk.MandNr = _MandantenContext.Data.MandantNr;
                lk.Kanzlei = _MandantenContext.Data.Kanzlei;
                lk.Fibu = (int)_SystemContext.Data.Fibu;
                lk.BetriebsNr = _MandantenContext.Data.GlbBetriebNr;
                lk.Lieferant = _Personenkonto.Nr;
                lk.Nr = dlg.KontoNr;
                lk.BU = dlg.BU;
                lk.StrBeschreibung = dlg.Beschreibung;

                _Personenkonto.StandardKontierung = lk;
                // Konten.Edit returns -1 when the account already exists, which shows a message,
                // and 0 on success, which adds the list row. Any other code is ignored, with no
                // message and no row.
                switch (_ExternFibu.Konten.Edit(_Personenkonto))
                {
                    case -1:
                        {
                            MessageBox.Show("Das Konto ist bereits vorhanden.", "Konto", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        break;
                    case 0:
                        {
                            AddSachkontoToListViewFromLK(lk);
                        }
                        break;
                    default:
                        {
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Pre-fills the dialog from the selected row: BU from the main value, Nr from sub-item 0,
        /// description from sub-item 1. The old values are kept for comparison. A change of Nr or
        /// BU replaces the stored posting account by a delete followed by an add. A change of
        /// description alone takes the else branch, which writes nothing and only reloads the list.
        /// </summary>
        private void lvSachkonten_ItemDoubleClick(object sender, ItemDoubleClickEventArgs e)
        {
            DlgAddSachkonto dlg = new DlgAddSachkonto(_SystemContext, _MandantenContext, _Personenkonto.Nr,_ExternFibu);
            dlg.Beschreibung = lvSachkonten.SelectedItems[0].SubItems[1].Value.ToString();
            dlg.BU = Convert.ToInt32(lvSachkonten.SelectedItems[0].Value);
            dlg.KontoNr = Convert.ToInt64(lvSachkonten.SelectedItems[0].SubItems[0].Value);
            Int64 oldKontoNr = dlg.KontoNr;
            string oldBezeichnung = dlg.Beschreibung;
            int oldBU = dlg.BU;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Example: a row with Nr 4400 and BU 9 edited to BU 19 takes this branch. It
                // deletes the 4400/9 record, then adds 4400/19, and updates StandardKontierung in
                // place to match.
                if (dlg.KontoNr != oldKontoNr || dlg.BU != oldBU)
                {
                    CLiefKonto lk = new CLiefKonto();
                    lk.BetriebsNr = _MandantenContext.Data.GlbBetriebNr; ;
                    lk.Fibu = (int)_SystemContext.Data.Fibu;
                    lk.Kanzlei = _MandantenContext.Data.Kanzlei;
                    lk.MandNr = _MandantenContext.Data.MandantNr;
                    lk.Nr = oldKontoNr;
                    lk.StrBeschreibung = oldBezeichnung;
                    lk.Lieferant = _Personenkonto.Nr;
                    lk.BU = oldBU;

                    // The row is removed before the delete result is known. A non-zero result from
                    // Delete shows a message, but the add below still runs.
                    lvSachkonten.Items.Remove(lvSachkonten.SelectedItems[0]);
                    if (_ExternFibu.Konten.Delete(lk) != 0)
                        MessageBox.Show("Altes Konto konnte nicht gelöscht werden.", "Konto");


                    CLiefKonto lk2 = new CLiefKonto();
                    lk2.BetriebsNr = _MandantenContext.Data.GlbBetriebNr; ;
                    lk2.Fibu = (int)_SystemContext.Data.Fibu;
                    lk2.Kanzlei = _MandantenContext.Data.Kanzlei;
                    lk2.MandNr = _MandantenContext.Data.MandantNr;
                    lk2.Nr = dlg.KontoNr;
                    lk2.StrBeschreibung = dlg.Beschreibung;
                    lk2.Lieferant = _Personenkonto.Nr;
                    lk2.BU = dlg.BU;

                    _Personenkonto.StandardKontierung.BU = dlg.BU;
                    _Personenkonto.StandardKontierung.StrBeschreibung = dlg.Beschreibung;
                    _Personenkonto.StandardKontierung.Nr = dlg.KontoNr;

                    // Konten.Add uses the same codes as Edit in btnAddSachkonto_Click: -1 means
                    // already present, 0 adds the new row, and any other value is ignored. On -1
                    // the old row is already gone and StandardKontierung already holds the new
                    // values.
                    switch (_ExternFibu.Konten.Add(lk2))
                    {
                        case -1:
                            {
                                MessageBox.Show("Das Konto ist bereits vorhanden.", "Konto", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            break;
                        case 0:
                            {
                                AddSachkontoToListViewFromLK(lk2);
                            }
                            break;
                        default:
                            {
                            }
                            break;
                    }
                }
                else
                {
                    // Rebuilds the list from a fresh read by account number and SA. The list is
                    // left empty when that read returns null or an empty posting account.
                    lvSachkonten.Items.Clear();
                    lvSachkonten.SuspendLayout();

                    CPersonenkonto pk = _ExternFibu.Konten.GetPersonenkonto(_Personenkonto.Nr, _Personenkonto.SA);
                    if (pk != null)
                    {
                        // Listenviw  aktualliseren 
                        if (pk.StandardKontierung != null)
                        {
                            if (!pk.StandardKontierung.IsEmpty())
                            {
                                AddSachkontoToListViewFromLK(pk.StandardKontierung);
                            }
                        }
                    }

                    lvSachkonten.ResumeLayout();
                }
            }
        }

        /// <summary>
        /// Empty, but InitializeComponent subscribes it to the first tab page's Paint event, so
        /// deleting it means removing that subscription as well.
        /// </summary>
        private void ultraTabPageControl1_Paint(object sender, PaintEventArgs e)
        {

        }
        #endregion
        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn1 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("Gegenkonto");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn2 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("Beschreibung");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.utbText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel23 = new Infragistics.Win.Misc.UltraLabel();
            this.txtKostMenge = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.txtKost2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.txtKost1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.txtVorgabeUSTID = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.txtBeschreibung = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.txtKontoNummer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.btnSachkontoDelete = new Infragistics.Win.Misc.UltraButton();
            this.btnAddSachkonto = new Infragistics.Win.Misc.UltraButton();
            this.lvSachkonten = new Infragistics.Win.UltraWinListView.UltraListView();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.cmbLKZ = new System.Windows.Forms.ComboBox();
            this.ulLKZ = new Infragistics.Win.Misc.UltraLabel();
            this.txtPostfach = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.txtEmail = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
            this.txtFax = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
            this.txtTel2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
            this.txtTel1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
            this.txtOrt = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            this.txtPLZ = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.txtStrasse = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.txtFirma = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.txtBIC2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblBIC2 = new Infragistics.Win.Misc.UltraLabel();
            this.txtBIC1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblBIC1 = new Infragistics.Win.Misc.UltraLabel();
            this.txtIBAN2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel19 = new Infragistics.Win.Misc.UltraLabel();
            this.txtKonto2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel21 = new Infragistics.Win.Misc.UltraLabel();
            this.txtBLZ2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel22 = new Infragistics.Win.Misc.UltraLabel();
            this.txtIBAN1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel17 = new Infragistics.Win.Misc.UltraLabel();
            this.txtKonto1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel18 = new Infragistics.Win.Misc.UltraLabel();
            this.txtBLZ1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel20 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.EditKonto_Fill_Panel = new System.Windows.Forms.Panel();
            this.btnAccept = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.uaFormManager1 = new common_cs.UAFormManager();
            this._EditKonto_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._EditKonto_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._EditKonto_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._EditKonto_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.utbText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKostMenge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKost2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKost1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVorgabeUSTID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBeschreibung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKontoNummer)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lvSachkonten)).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPostfach)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPLZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStrasse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFirma)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBIC2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBIC1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIBAN2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKonto2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBLZ2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIBAN1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKonto1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBLZ1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl2)).BeginInit();
            this.EditKonto_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.AutoScroll = true;
            this.ultraTabPageControl1.Controls.Add(this.utbText);
            this.ultraTabPageControl1.Controls.Add(this.ultraLabel23);
            this.ultraTabPageControl1.Controls.Add(this.txtKostMenge);
            this.ultraTabPageControl1.Controls.Add(this.ultraLabel7);
            this.ultraTabPageControl1.Controls.Add(this.txtKost2);
            this.ultraTabPageControl1.Controls.Add(this.ultraLabel6);
            this.ultraTabPageControl1.Controls.Add(this.txtKost1);
            this.ultraTabPageControl1.Controls.Add(this.ultraLabel5);
            this.ultraTabPageControl1.Controls.Add(this.txtVorgabeUSTID);
            this.ultraTabPageControl1.Controls.Add(this.ultraLabel4);
            this.ultraTabPageControl1.Controls.Add(this.txtBeschreibung);
            this.ultraTabPageControl1.Controls.Add(this.ultraLabel3);
            this.ultraTabPageControl1.Controls.Add(this.txtKontoNummer);
            this.ultraTabPageControl1.Controls.Add(this.ultraLabel1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(512, 234);
            this.ultraTabPageControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.ultraTabPageControl1_Paint);
            // 
            // utbText
            // 
            this.utbText.AutoSize = false;
            this.utbText.Location = new System.Drawing.Point(266, 128);
            this.utbText.Name = "utbText";
            this.utbText.Size = new System.Drawing.Size(135, 20);
            this.utbText.TabIndex = 13;
            // 
            // ultraLabel23
            // 
            this.ultraLabel23.Location = new System.Drawing.Point(203, 128);
            this.ultraLabel23.Name = "ultraLabel23";
            this.ultraLabel23.Size = new System.Drawing.Size(57, 18);
            this.ultraLabel23.TabIndex = 12;
            this.ultraLabel23.Text = "Text:";
            // 
            // txtKostMenge
            // 
            this.txtKostMenge.AutoSize = false;
            this.txtKostMenge.Location = new System.Drawing.Point(123, 126);
            this.txtKostMenge.MaximumSize = new System.Drawing.Size(62, 20);
            this.txtKostMenge.Name = "txtKostMenge";
            this.txtKostMenge.Size = new System.Drawing.Size(61, 20);
            this.txtKostMenge.TabIndex = 6;
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.Location = new System.Drawing.Point(45, 128);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(73, 19);
            this.ultraLabel7.TabIndex = 10;
            this.ultraLabel7.Text = "Kostmenge :";
            // 
            // txtKost2
            // 
            this.txtKost2.AutoSize = false;
            this.txtKost2.Location = new System.Drawing.Point(266, 101);
            this.txtKost2.MaximumSize = new System.Drawing.Size(62, 20);
            this.txtKost2.Name = "txtKost2";
            this.txtKost2.Size = new System.Drawing.Size(62, 20);
            this.txtKost2.TabIndex = 5;
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.Location = new System.Drawing.Point(203, 101);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(57, 18);
            this.ultraLabel6.TabIndex = 8;
            this.ultraLabel6.Text = "Kost 2 :";
            // 
            // txtKost1
            // 
            this.txtKost1.AutoSize = false;
            this.txtKost1.Location = new System.Drawing.Point(123, 101);
            this.txtKost1.MaximumSize = new System.Drawing.Size(62, 20);
            this.txtKost1.Name = "txtKost1";
            this.txtKost1.Size = new System.Drawing.Size(62, 20);
            this.txtKost1.TabIndex = 4;
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.Location = new System.Drawing.Point(60, 101);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(57, 18);
            this.ultraLabel5.TabIndex = 6;
            this.ultraLabel5.Text = "Kost 1 :";
            // 
            // txtVorgabeUSTID
            // 
            this.txtVorgabeUSTID.AutoSize = false;
            this.txtVorgabeUSTID.Location = new System.Drawing.Point(124, 74);
            this.txtVorgabeUSTID.MaximumSize = new System.Drawing.Size(277, 20);
            this.txtVorgabeUSTID.Name = "txtVorgabeUSTID";
            this.txtVorgabeUSTID.Size = new System.Drawing.Size(277, 20);
            this.txtVorgabeUSTID.TabIndex = 3;
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Location = new System.Drawing.Point(13, 74);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(105, 19);
            this.ultraLabel4.TabIndex = 4;
            this.ultraLabel4.Text = "Vorgabe für Ust-ID :";
            // 
            // txtBeschreibung
            // 
            this.txtBeschreibung.AutoSize = false;
            this.txtBeschreibung.Location = new System.Drawing.Point(124, 47);
            this.txtBeschreibung.Name = "txtBeschreibung";
            this.txtBeschreibung.Size = new System.Drawing.Size(277, 20);
            this.txtBeschreibung.TabIndex = 2;
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(13, 47);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(105, 19);
            this.ultraLabel3.TabIndex = 2;
            this.ultraLabel3.Text = "Beschreibung :";
            // 
            // txtKontoNummer
            // 
            this.txtKontoNummer.AutoSize = false;
            this.txtKontoNummer.Location = new System.Drawing.Point(124, 20);
            this.txtKontoNummer.MaximumSize = new System.Drawing.Size(277, 20);
            this.txtKontoNummer.MinimumSize = new System.Drawing.Size(0, 20);
            this.txtKontoNummer.Name = "txtKontoNummer";
            this.txtKontoNummer.Size = new System.Drawing.Size(277, 20);
            this.txtKontoNummer.TabIndex = 1;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(13, 20);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(105, 19);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Kontonummer :";
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.btnSachkontoDelete);
            this.ultraTabPageControl2.Controls.Add(this.btnAddSachkonto);
            this.ultraTabPageControl2.Controls.Add(this.lvSachkonten);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(512, 220);
            // 
            // btnSachkontoDelete
            // 
            this.btnSachkontoDelete.Location = new System.Drawing.Point(330, 35);
            this.btnSachkontoDelete.Name = "btnSachkontoDelete";
            this.btnSachkontoDelete.Size = new System.Drawing.Size(75, 23);
            this.btnSachkontoDelete.TabIndex = 3;
            this.btnSachkontoDelete.Text = "Löschen";
            this.btnSachkontoDelete.Click += new System.EventHandler(this.btnSachkontoDelete_Click);
            // 
            // btnAddSachkonto
            // 
            this.btnAddSachkonto.Location = new System.Drawing.Point(330, 6);
            this.btnAddSachkonto.Name = "btnAddSachkonto";
            this.btnAddSachkonto.Size = new System.Drawing.Size(75, 23);
            this.btnAddSachkonto.TabIndex = 1;
            this.btnAddSachkonto.Text = "Hinzufügen";
            this.btnAddSachkonto.Click += new System.EventHandler(this.btnAddSachkonto_Click);
            // 
            // lvSachkonten
            // 
            this.lvSachkonten.Location = new System.Drawing.Point(10, 6);
            ultraListViewSubItemColumn1.Key = "Gegenkonto";
            ultraListViewSubItemColumn1.Text = "Gegenkonto";
            ultraListViewSubItemColumn1.Width = 80;
            ultraListViewSubItemColumn2.Key = "Beschreibung";
            ultraListViewSubItemColumn2.Text = "Beschreibung";
            ultraListViewSubItemColumn2.Width = 180;
            this.lvSachkonten.MainColumn.Key = "SL";
            this.lvSachkonten.MainColumn.Text = "SL";
            this.lvSachkonten.MainColumn.Width = 50;
            this.lvSachkonten.Name = "lvSachkonten";
            this.lvSachkonten.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            ultraListViewSubItemColumn1,
            ultraListViewSubItemColumn2});
            this.lvSachkonten.Size = new System.Drawing.Size(314, 190);
            this.lvSachkonten.TabIndex = 0;
            this.lvSachkonten.Text = "ultraListView1";
            this.lvSachkonten.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.lvSachkonten.ViewSettingsDetails.FullRowSelect = true;
            this.lvSachkonten.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            this.lvSachkonten.ViewSettingsIcons.ImageSize = new System.Drawing.Size(0, 0);
            this.lvSachkonten.ItemDoubleClick += new Infragistics.Win.UltraWinListView.ItemDoubleClickEventHandler(this.lvSachkonten_ItemDoubleClick);
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.cmbLKZ);
            this.ultraTabPageControl3.Controls.Add(this.ulLKZ);
            this.ultraTabPageControl3.Controls.Add(this.txtPostfach);
            this.ultraTabPageControl3.Controls.Add(this.ultraLabel2);
            this.ultraTabPageControl3.Controls.Add(this.txtEmail);
            this.ultraTabPageControl3.Controls.Add(this.ultraLabel15);
            this.ultraTabPageControl3.Controls.Add(this.txtFax);
            this.ultraTabPageControl3.Controls.Add(this.ultraLabel14);
            this.ultraTabPageControl3.Controls.Add(this.txtTel2);
            this.ultraTabPageControl3.Controls.Add(this.ultraLabel13);
            this.ultraTabPageControl3.Controls.Add(this.txtTel1);
            this.ultraTabPageControl3.Controls.Add(this.ultraLabel12);
            this.ultraTabPageControl3.Controls.Add(this.txtOrt);
            this.ultraTabPageControl3.Controls.Add(this.ultraLabel11);
            this.ultraTabPageControl3.Controls.Add(this.txtPLZ);
            this.ultraTabPageControl3.Controls.Add(this.ultraLabel10);
            this.ultraTabPageControl3.Controls.Add(this.txtStrasse);
            this.ultraTabPageControl3.Controls.Add(this.ultraLabel9);
            this.ultraTabPageControl3.Controls.Add(this.txtFirma);
            this.ultraTabPageControl3.Controls.Add(this.ultraLabel8);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(512, 220);
            // 
            // cmbLKZ
            // 
            this.cmbLKZ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLKZ.Location = new System.Drawing.Point(70, 65);
            this.cmbLKZ.Name = "cmbLKZ";
            this.cmbLKZ.Size = new System.Drawing.Size(174, 21);
            this.cmbLKZ.TabIndex = 5;
            // 
            // ulLKZ
            // 
            this.ulLKZ.Location = new System.Drawing.Point(7, 68);
            this.ulLKZ.Name = "ulLKZ";
            this.ulLKZ.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ulLKZ.Size = new System.Drawing.Size(57, 15);
            this.ulLKZ.TabIndex = 4;
            this.ulLKZ.Text = "LKZ:";
            // 
            // txtPostfach
            // 
            this.txtPostfach.AutoSize = false;
            this.txtPostfach.Location = new System.Drawing.Point(70, 172);
            this.txtPostfach.MaximumSize = new System.Drawing.Size(129, 20);
            this.txtPostfach.Name = "txtPostfach";
            this.txtPostfach.Size = new System.Drawing.Size(129, 20);
            this.txtPostfach.TabIndex = 19;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(7, 172);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(57, 21);
            this.ultraLabel2.TabIndex = 18;
            this.ultraLabel2.Text = "Postfach :";
            // 
            // txtEmail
            // 
            this.txtEmail.AutoSize = false;
            this.txtEmail.Location = new System.Drawing.Point(250, 146);
            this.txtEmail.MaximumSize = new System.Drawing.Size(145, 20);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(145, 20);
            this.txtEmail.TabIndex = 17;
            // 
            // ultraLabel15
            // 
            this.ultraLabel15.Location = new System.Drawing.Point(209, 146);
            this.ultraLabel15.Name = "ultraLabel15";
            this.ultraLabel15.Size = new System.Drawing.Size(39, 21);
            this.ultraLabel15.TabIndex = 16;
            this.ultraLabel15.Text = "Email :";
            // 
            // txtFax
            // 
            this.txtFax.AutoSize = false;
            this.txtFax.Location = new System.Drawing.Point(70, 146);
            this.txtFax.MaximumSize = new System.Drawing.Size(129, 20);
            this.txtFax.Name = "txtFax";
            this.txtFax.Size = new System.Drawing.Size(129, 20);
            this.txtFax.TabIndex = 15;
            // 
            // ultraLabel14
            // 
            this.ultraLabel14.Location = new System.Drawing.Point(7, 146);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(57, 21);
            this.ultraLabel14.TabIndex = 14;
            this.ultraLabel14.Text = "Fax :";
            // 
            // txtTel2
            // 
            this.txtTel2.AutoSize = false;
            this.txtTel2.Location = new System.Drawing.Point(250, 119);
            this.txtTel2.MaximumSize = new System.Drawing.Size(145, 20);
            this.txtTel2.Name = "txtTel2";
            this.txtTel2.Size = new System.Drawing.Size(145, 20);
            this.txtTel2.TabIndex = 13;
            // 
            // ultraLabel13
            // 
            this.ultraLabel13.Location = new System.Drawing.Point(209, 119);
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Size = new System.Drawing.Size(35, 21);
            this.ultraLabel13.TabIndex = 12;
            this.ultraLabel13.Text = "Tel 2 :";
            // 
            // txtTel1
            // 
            this.txtTel1.AutoSize = false;
            this.txtTel1.Location = new System.Drawing.Point(70, 119);
            this.txtTel1.MaximumSize = new System.Drawing.Size(129, 20);
            this.txtTel1.Name = "txtTel1";
            this.txtTel1.Size = new System.Drawing.Size(129, 20);
            this.txtTel1.TabIndex = 11;
            // 
            // ultraLabel12
            // 
            this.ultraLabel12.Location = new System.Drawing.Point(7, 119);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new System.Drawing.Size(57, 21);
            this.ultraLabel12.TabIndex = 10;
            this.ultraLabel12.Text = "Tel 1 :";
            // 
            // txtOrt
            // 
            this.txtOrt.AutoSize = false;
            this.txtOrt.Location = new System.Drawing.Point(70, 92);
            this.txtOrt.MaximumSize = new System.Drawing.Size(32767, 20);
            this.txtOrt.Name = "txtOrt";
            this.txtOrt.Size = new System.Drawing.Size(325, 20);
            this.txtOrt.TabIndex = 9;
            // 
            // ultraLabel11
            // 
            this.ultraLabel11.Location = new System.Drawing.Point(7, 91);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(57, 21);
            this.ultraLabel11.TabIndex = 8;
            this.ultraLabel11.Text = "Ort :";
            // 
            // txtPLZ
            // 
            this.txtPLZ.AutoSize = false;
            this.txtPLZ.Location = new System.Drawing.Point(291, 65);
            this.txtPLZ.MaximumSize = new System.Drawing.Size(300, 20);
            this.txtPLZ.Name = "txtPLZ";
            this.txtPLZ.Size = new System.Drawing.Size(104, 20);
            this.txtPLZ.TabIndex = 7;
            // 
            // ultraLabel10
            // 
            this.ultraLabel10.Location = new System.Drawing.Point(251, 66);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(34, 18);
            this.ultraLabel10.TabIndex = 6;
            this.ultraLabel10.Text = "Plz :";
            // 
            // txtStrasse
            // 
            this.txtStrasse.AutoSize = false;
            this.txtStrasse.Location = new System.Drawing.Point(70, 39);
            this.txtStrasse.MaximumSize = new System.Drawing.Size(325, 20);
            this.txtStrasse.Name = "txtStrasse";
            this.txtStrasse.Size = new System.Drawing.Size(325, 20);
            this.txtStrasse.TabIndex = 3;
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.Location = new System.Drawing.Point(7, 39);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(57, 19);
            this.ultraLabel9.TabIndex = 2;
            this.ultraLabel9.Text = "Straße :";
            // 
            // txtFirma
            // 
            this.txtFirma.AutoSize = false;
            this.txtFirma.Location = new System.Drawing.Point(70, 12);
            this.txtFirma.MaximumSize = new System.Drawing.Size(325, 20);
            this.txtFirma.Name = "txtFirma";
            this.txtFirma.Size = new System.Drawing.Size(325, 20);
            this.txtFirma.TabIndex = 1;
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.Location = new System.Drawing.Point(7, 12);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(57, 19);
            this.ultraLabel8.TabIndex = 0;
            this.ultraLabel8.Text = "Firma :";
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.txtBIC2);
            this.ultraTabPageControl4.Controls.Add(this.lblBIC2);
            this.ultraTabPageControl4.Controls.Add(this.txtBIC1);
            this.ultraTabPageControl4.Controls.Add(this.lblBIC1);
            this.ultraTabPageControl4.Controls.Add(this.txtIBAN2);
            this.ultraTabPageControl4.Controls.Add(this.ultraLabel19);
            this.ultraTabPageControl4.Controls.Add(this.txtKonto2);
            this.ultraTabPageControl4.Controls.Add(this.ultraLabel21);
            this.ultraTabPageControl4.Controls.Add(this.txtBLZ2);
            this.ultraTabPageControl4.Controls.Add(this.ultraLabel22);
            this.ultraTabPageControl4.Controls.Add(this.txtIBAN1);
            this.ultraTabPageControl4.Controls.Add(this.ultraLabel17);
            this.ultraTabPageControl4.Controls.Add(this.txtKonto1);
            this.ultraTabPageControl4.Controls.Add(this.ultraLabel18);
            this.ultraTabPageControl4.Controls.Add(this.txtBLZ1);
            this.ultraTabPageControl4.Controls.Add(this.ultraLabel20);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(512, 220);
            // 
            // txtBIC2
            // 
            this.txtBIC2.AutoSize = false;
            this.txtBIC2.Location = new System.Drawing.Point(76, 158);
            this.txtBIC2.MaximumSize = new System.Drawing.Size(192, 20);
            this.txtBIC2.Name = "txtBIC2";
            this.txtBIC2.Size = new System.Drawing.Size(192, 20);
            this.txtBIC2.TabIndex = 31;
            // 
            // lblBIC2
            // 
            this.lblBIC2.Location = new System.Drawing.Point(13, 158);
            this.lblBIC2.Name = "lblBIC2";
            this.lblBIC2.Size = new System.Drawing.Size(57, 19);
            this.lblBIC2.TabIndex = 34;
            this.lblBIC2.Text = "BIC :";
            // 
            // txtBIC1
            // 
            this.txtBIC1.AutoSize = false;
            this.txtBIC1.Location = new System.Drawing.Point(76, 68);
            this.txtBIC1.MaximumSize = new System.Drawing.Size(192, 20);
            this.txtBIC1.Name = "txtBIC1";
            this.txtBIC1.Size = new System.Drawing.Size(192, 20);
            this.txtBIC1.TabIndex = 27;
            // 
            // lblBIC1
            // 
            this.lblBIC1.Location = new System.Drawing.Point(13, 68);
            this.lblBIC1.Name = "lblBIC1";
            this.lblBIC1.Size = new System.Drawing.Size(57, 19);
            this.lblBIC1.TabIndex = 32;
            this.lblBIC1.Text = "BIC :";
            // 
            // txtIBAN2
            // 
            this.txtIBAN2.AutoSize = false;
            this.txtIBAN2.Location = new System.Drawing.Point(76, 132);
            this.txtIBAN2.MaximumSize = new System.Drawing.Size(192, 20);
            this.txtIBAN2.Name = "txtIBAN2";
            this.txtIBAN2.Size = new System.Drawing.Size(192, 20);
            this.txtIBAN2.TabIndex = 30;
            // 
            // ultraLabel19
            // 
            this.ultraLabel19.Location = new System.Drawing.Point(13, 132);
            this.ultraLabel19.Name = "ultraLabel19";
            this.ultraLabel19.Size = new System.Drawing.Size(57, 19);
            this.ultraLabel19.TabIndex = 30;
            this.ultraLabel19.Text = "IBAN :";
            // 
            // txtKonto2
            // 
            this.txtKonto2.AutoSize = false;
            this.txtKonto2.Location = new System.Drawing.Point(274, 105);
            this.txtKonto2.MaximumSize = new System.Drawing.Size(129, 20);
            this.txtKonto2.Name = "txtKonto2";
            this.txtKonto2.Size = new System.Drawing.Size(129, 20);
            this.txtKonto2.TabIndex = 29;
            // 
            // ultraLabel21
            // 
            this.ultraLabel21.Location = new System.Drawing.Point(211, 105);
            this.ultraLabel21.Name = "ultraLabel21";
            this.ultraLabel21.Size = new System.Drawing.Size(57, 21);
            this.ultraLabel21.TabIndex = 28;
            this.ultraLabel21.Text = "Konto :";
            // 
            // txtBLZ2
            // 
            this.txtBLZ2.AutoSize = false;
            this.txtBLZ2.Location = new System.Drawing.Point(76, 105);
            this.txtBLZ2.MaximumSize = new System.Drawing.Size(129, 20);
            this.txtBLZ2.Name = "txtBLZ2";
            this.txtBLZ2.Size = new System.Drawing.Size(129, 20);
            this.txtBLZ2.TabIndex = 28;
            // 
            // ultraLabel22
            // 
            this.ultraLabel22.Location = new System.Drawing.Point(13, 105);
            this.ultraLabel22.Name = "ultraLabel22";
            this.ultraLabel22.Size = new System.Drawing.Size(57, 21);
            this.ultraLabel22.TabIndex = 26;
            this.ultraLabel22.Text = "BLZ :";
            // 
            // txtIBAN1
            // 
            this.txtIBAN1.AutoSize = false;
            this.txtIBAN1.Location = new System.Drawing.Point(76, 42);
            this.txtIBAN1.MaximumSize = new System.Drawing.Size(192, 20);
            this.txtIBAN1.Name = "txtIBAN1";
            this.txtIBAN1.Size = new System.Drawing.Size(192, 20);
            this.txtIBAN1.TabIndex = 25;
            // 
            // ultraLabel17
            // 
            this.ultraLabel17.Location = new System.Drawing.Point(13, 42);
            this.ultraLabel17.Name = "ultraLabel17";
            this.ultraLabel17.Size = new System.Drawing.Size(57, 19);
            this.ultraLabel17.TabIndex = 24;
            this.ultraLabel17.Text = "IBAN :";
            // 
            // txtKonto1
            // 
            this.txtKonto1.AutoSize = false;
            this.txtKonto1.Location = new System.Drawing.Point(274, 15);
            this.txtKonto1.MaximumSize = new System.Drawing.Size(129, 20);
            this.txtKonto1.Name = "txtKonto1";
            this.txtKonto1.Size = new System.Drawing.Size(129, 20);
            this.txtKonto1.TabIndex = 23;
            // 
            // ultraLabel18
            // 
            this.ultraLabel18.Location = new System.Drawing.Point(211, 15);
            this.ultraLabel18.Name = "ultraLabel18";
            this.ultraLabel18.Size = new System.Drawing.Size(57, 21);
            this.ultraLabel18.TabIndex = 22;
            this.ultraLabel18.Text = "Konto :";
            // 
            // txtBLZ1
            // 
            this.txtBLZ1.AutoSize = false;
            this.txtBLZ1.Location = new System.Drawing.Point(76, 15);
            this.txtBLZ1.MaximumSize = new System.Drawing.Size(129, 20);
            this.txtBLZ1.Name = "txtBLZ1";
            this.txtBLZ1.Size = new System.Drawing.Size(129, 20);
            this.txtBLZ1.TabIndex = 19;
            // 
            // ultraLabel20
            // 
            this.ultraLabel20.Location = new System.Drawing.Point(13, 15);
            this.ultraLabel20.Name = "ultraLabel20";
            this.ultraLabel20.Size = new System.Drawing.Size(57, 21);
            this.ultraLabel20.TabIndex = 18;
            this.ultraLabel20.Text = "BLZ :";
            // 
            // ultraLabel16
            // 
            this.ultraLabel16.Location = new System.Drawing.Point(7, 127);
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Size = new System.Drawing.Size(57, 21);
            this.ultraLabel16.TabIndex = 14;
            this.ultraLabel16.Text = "Fax :";
            // 
            // ultraTabControl2
            // 
            this.ultraTabControl2.AllowTabClosing = false;
            appearance1.BackColor = System.Drawing.SystemColors.Control;
            this.ultraTabControl2.ClientAreaAppearance = appearance1;
            this.ultraTabControl2.Location = new System.Drawing.Point(0, 0);
            this.ultraTabControl2.Name = "ultraTabControl2";
            this.ultraTabControl2.SharedControlsPage = this.ultraTabSharedControlsPage2;
            this.ultraTabControl2.Size = new System.Drawing.Size(200, 100);
            this.ultraTabControl2.TabIndex = 0;
            // 
            // ultraTabSharedControlsPage2
            // 
            this.ultraTabSharedControlsPage2.Location = new System.Drawing.Point(1, 20);
            this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
            this.ultraTabSharedControlsPage2.Size = new System.Drawing.Size(196, 77);
            // 
            // EditKonto_Fill_Panel
            // 
            this.EditKonto_Fill_Panel.AutoScroll = true;
            this.EditKonto_Fill_Panel.Controls.Add(this.btnAccept);
            this.EditKonto_Fill_Panel.Controls.Add(this.btnCancel);
            this.EditKonto_Fill_Panel.Controls.Add(this.btnOK);
            this.EditKonto_Fill_Panel.Controls.Add(this.ultraTabControl1);
            this.EditKonto_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.EditKonto_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EditKonto_Fill_Panel.Location = new System.Drawing.Point(8, 31);
            this.EditKonto_Fill_Panel.Name = "EditKonto_Fill_Panel";
            this.EditKonto_Fill_Panel.Size = new System.Drawing.Size(520, 306);
            this.EditKonto_Fill_Panel.TabIndex = 0;
            // 
            // btnAccept
            // 
            this.btnAccept.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnAccept.Location = new System.Drawing.Point(319, 273);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(80, 25);
            this.btnAccept.TabIndex = 9;
            this.btnAccept.Text = "Übernehmen";
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(217, 273);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 25);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Abbrechen";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(111, 273);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 25);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.AllowTabClosing = false;
            this.ultraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BackColor = System.Drawing.SystemColors.Control;
            this.ultraTabControl1.ClientAreaAppearance = appearance2;
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl4);
            this.ultraTabControl1.Location = new System.Drawing.Point(1, 0);
            this.ultraTabControl1.MinimumSize = new System.Drawing.Size(429, 246);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(516, 260);
            this.ultraTabControl1.TabIndex = 4;
            this.ultraTabControl1.TabLayoutStyle = Infragistics.Win.UltraWinTabs.TabLayoutStyle.SingleRowAutoSize;
            appearance3.BackColor2 = System.Drawing.SystemColors.Control;
            ultraTab1.Appearance = appearance3;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Allgemein";
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            ultraTab2.Appearance = appearance4;
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Sachkonten";
            ultraTab2.Visible = false;
            appearance5.BackColor2 = System.Drawing.SystemColors.Control;
            ultraTab3.Appearance = appearance5;
            ultraTab3.TabPage = this.ultraTabPageControl3;
            ultraTab3.Text = "Adresse";
            appearance6.BackColor2 = System.Drawing.SystemColors.Control;
            ultraTab4.Appearance = appearance6;
            ultraTab4.TabPage = this.ultraTabPageControl4;
            ultraTab4.Text = "Bankkonten";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4});
            this.ultraTabControl1.UseAppStyling = false;
            this.ultraTabControl1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(512, 234);
            // 
            // uaFormManager1
            // 
            this.uaFormManager1.Form = this;
            this.uaFormManager1.UseAppStyling = false;
            this.uaFormManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // _EditKonto_UltraFormManager_Dock_Area_Left
            // 
            this._EditKonto_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._EditKonto_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._EditKonto_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._EditKonto_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._EditKonto_UltraFormManager_Dock_Area_Left.FormManager = this.uaFormManager1;
            this._EditKonto_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._EditKonto_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 31);
            this._EditKonto_UltraFormManager_Dock_Area_Left.Name = "_EditKonto_UltraFormManager_Dock_Area_Left";
            this._EditKonto_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 306);
            this._EditKonto_UltraFormManager_Dock_Area_Left.UseAppStyling = false;
            // 
            // _EditKonto_UltraFormManager_Dock_Area_Right
            // 
            this._EditKonto_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._EditKonto_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._EditKonto_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._EditKonto_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._EditKonto_UltraFormManager_Dock_Area_Right.FormManager = this.uaFormManager1;
            this._EditKonto_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._EditKonto_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(528, 31);
            this._EditKonto_UltraFormManager_Dock_Area_Right.Name = "_EditKonto_UltraFormManager_Dock_Area_Right";
            this._EditKonto_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 306);
            this._EditKonto_UltraFormManager_Dock_Area_Right.UseAppStyling = false;
            // 
            // _EditKonto_UltraFormManager_Dock_Area_Top
            // 
            this._EditKonto_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._EditKonto_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._EditKonto_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._EditKonto_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._EditKonto_UltraFormManager_Dock_Area_Top.FormManager = this.uaFormManager1;
            this._EditKonto_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._EditKonto_UltraFormManager_Dock_Area_Top.Name = "_EditKonto_UltraFormManager_Dock_Area_Top";
            this._EditKonto_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(536, 31);
            this._EditKonto_UltraFormManager_Dock_Area_Top.UseAppStyling = false;
            // 
            // _EditKonto_UltraFormManager_Dock_Area_Bottom
            // 
            this._EditKonto_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._EditKonto_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._EditKonto_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._EditKonto_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._EditKonto_UltraFormManager_Dock_Area_Bottom.FormManager = this.uaFormManager1;
            this._EditKonto_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._EditKonto_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 337);
            this._EditKonto_UltraFormManager_Dock_Area_Bottom.Name = "_EditKonto_UltraFormManager_Dock_Area_Bottom";
            this._EditKonto_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(536, 8);
            this._EditKonto_UltraFormManager_Dock_Area_Bottom.UseAppStyling = false;
            // 
            // EditKonto
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(536, 345);
            this.ControlBox = false;
            this.Controls.Add(this.EditKonto_Fill_Panel);
            this.Controls.Add(this._EditKonto_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._EditKonto_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._EditKonto_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._EditKonto_UltraFormManager_Dock_Area_Bottom);
            this.MinimumSize = new System.Drawing.Size(536, 345);
            this.Name = "EditKonto";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "EditKonto";
            this.ultraTabPageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.utbText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKostMenge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKost2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKost1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVorgabeUSTID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBeschreibung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKontoNummer)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lvSachkonten)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtPostfach)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOrt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPLZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStrasse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFirma)).EndInit();
            this.ultraTabPageControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtBIC2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBIC1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIBAN2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKonto2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBLZ2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIBAN1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKonto1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBLZ1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl2)).EndInit();
            this.EditKonto_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uaFormManager1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
