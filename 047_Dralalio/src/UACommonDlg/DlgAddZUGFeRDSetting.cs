/*
 * A modal Windows Forms dialog that either creates a new ZUGFeRD account-assignment record or
 * edits an existing one, depending on whether a record is passed to the constructor. The
 * constructor fills the tax-type, tax-category and VAT combos. In edit mode it then selects the
 * stored values, fills the other fields and locks the three combos. Picker buttons and Leave
 * handlers fill in the counter account and cost-centre fields and their description labels. The OK
 * handler validates through CheckArguments, then inserts after a duplicate check or updates
 * through CZUGFerd, keeping the dialog open on any failure.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using UAManagement;
using UAManagement.Fibu;
using UAManagement.Helpers;
using Dralalio.Context;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.Konten;

namespace Dralalio.UACommonDlg
{
    public partial class DlgAddZUGFeRDSetting : Form
    {
        private CSystemContext _sysContext = null;
        private IExternFibu _ExternFibu = null;
        private CMandantContext _mandantenContext = null;
        /// <summary>
        /// Null means create mode; otherwise the record being edited, which the OK handler replaces
        /// with the object returned by the update.
        /// </summary>
        private  ZUGFeRDKontierungsInfo _zsi = null; 

        public DlgAddZUGFeRDSetting(IExternFibu ExternFibu, CMandantContext mandantenContext, CSystemContext sysContext, ZUGFeRDKontierungsInfo zsi)
        {
            InitializeComponent();
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            _ExternFibu = ExternFibu;
            _sysContext = sysContext;
            _mandantenContext = mandantenContext;
            _zsi = zsi;

            // The combos must be filled before the selection loops below, which search their
            // items.
            InitComboSteuerart();
            InitComboSteuerkategorie();
            InitComboMWST();

            // In create mode the combos stay empty and enabled, and no field is prefilled.
            if (_zsi == null) return;
            this.Text = "Eintrag bearbeiten";

            foreach (Infragistics.Win.ValueListItem   item in cbSTEUERART.Items)
            {
                // Matches on the Tag, which holds the entry's DicValue; the visible text is the
                // DicKey, so the stored STEUERART is compared against the value, not the label.
                if (item.Tag.ToString() == _zsi.STEUERART)
                {
                    cbSTEUERART.SelectedItem = item;
                    break;
                }
            }

    

            foreach (Infragistics.Win.ValueListItem item in cbSTEUERKATEGORIE.Items)
            {
                if (item.Tag.ToString() == _zsi.STEUERKATEGORIE)
                {
                    cbSTEUERKATEGORIE.SelectedItem = item;
                    break;
                }
            }

            foreach(Infragistics.Win.ValueListItem  item in cbMWST.Items)
            {
                // VAT items are plain strings without a Tag, so the stored rate is matched against
                // the displayed text.
                if (item.DisplayText == _zsi.MWST)
                {
                    cbMWST.SelectedItem = item;
                    break;
                }
            }

            // When the stored rate is not one of the list entries, it is written into the combo
            // text so it still shows and is saved again unchanged.
            if (!cbMWST.IsItemInList(_zsi.MWST)) cbMWST.Text = _zsi.MWST;

            if (!String.IsNullOrWhiteSpace(_zsi.KOST1))
            {
                txtKost1.Text = _zsi.KOST1;
                lblKost1_Desc.Text = this.GetKostenstellenDescription(_zsi.KOST1, 1);
            }

            if (!String.IsNullOrWhiteSpace(_zsi.KOST2))
            {
                txtKost2.Text = _zsi.KOST2;
                lblKost2_Desc.Text = this.GetKostenstellenDescription(_zsi.KOST2, 2);
            }

            // A counter account of zero or less counts as not set, so the text box and label stay
            // empty.
            if (_zsi.GKONTO > 0)
            {
                txtGKonto.Text = _zsi.GKONTO.ToString();
                CSachkonto sk = _ExternFibu.Konten.GetSachkonto(_zsi.GKONTO);
                if (sk != null)
                {

                    lblGKontoDescription.Text = sk.StrBeschreibung;

                }
                else lblGKontoDescription.Text ="";

            }

            if (!String.IsNullOrWhiteSpace(_zsi.SL_BU))
            {
                txtSL_BU.Text =_zsi.SL_BU;
            }
            // In edit mode only the counter account, cost centres and SL_BU are written back by
            // the OK handler, so the three key combos are locked.
            cbSTEUERART.Enabled = false;
            cbSTEUERKATEGORIE.Enabled = false;
            cbMWST.Enabled = false;



        }

        private void InitComboMWST()
        {
            // Each rate string from the system context becomes one item, unchanged.
            foreach(String s in _sysContext.Data.MWST_LIST)
            {
                cbMWST.Items.Add(s);
            }
        }

        private void InitComboSteuerkategorie()
        {
            

            StringKeyValuePaarInfo[] steuerkategorien = CZUGFerd.GetSteuerKategorieEntrys();
            foreach(StringKeyValuePaarInfo  entry in steuerkategorien)
            {
                // The key is shown to the user; the value kept in Tag is what gets stored as
                // STEUERKATEGORIE.
                Infragistics.Win.ValueListItem  item = cbSTEUERKATEGORIE.Items.Add(entry.DicKey);
                item.Tag  = entry.DicValue;
            }
        }

        private void InitComboSteuerart()
        {
            StringKeyValuePaarInfo[] steuerarten = CZUGFerd.GetSteuerartEntrys();
            foreach(StringKeyValuePaarInfo  entry in steuerarten)
            {
                Infragistics.Win.ValueListItem item = cbSTEUERART.Items.Add(entry.DicKey);
                item.Tag = entry.DicValue;
            }
        }

        private void btnSelectGKonto_Click(object sender, EventArgs e)
        {
            // On OK the chosen account number and its description are copied directly, so no extra
            // lookup is needed.
            DlgSachkonten dlg = new DlgSachkonten(-1 , _ExternFibu, _mandantenContext, _sysContext);

            if (dlg.ShowDialog() == DialogResult.OK ) {

                txtGKonto.Text = dlg.Nr.ToString();
                lblGKontoDescription.Text = dlg.StrBeschreibung;

            }
        }

        private void btnSelectKost1_Click(object sender, EventArgs e)
        {
            // Opens the picker for the first cost-centre kind; the Leave handler for txtKost1 uses
            // kind 1 for the same field.
            DlgKostenStellen dlgKost = new DlgKostenStellen(_ExternFibu, _mandantenContext, _sysContext , DlgKostenStellen.KostenstellenArt.KOST1);
            if (dlgKost.ShowDialog(this) == DialogResult.OK) {

                txtKost1.Text = dlgKost.KostenStelle;
                lblKost1_Desc.Text = dlgKost.StrBeschreibung;
            }
        }

        private void btnSelectKost2_Click(object sender, EventArgs e)
        {
            DlgKostenStellen dlgKost = new DlgKostenStellen(_ExternFibu, _mandantenContext, _sysContext , DlgKostenStellen.KostenstellenArt.KOST2);
            if (dlgKost.ShowDialog(this) == DialogResult.OK) {

                txtKost2.Text = dlgKost.KostenStelle;
                lblKost2_Desc.Text = dlgKost.StrBeschreibung;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Each returned name is one missing or invalid field, shown as a bulleted message.
            List<String> list = CheckArguments();
            if (list.Count > 0) {
                MessageBox.Show(String.Format("Bitte vervollständigen Sie folgende Angaben : \n\n ->{0}", String.Join("\n ->", list.ToArray())), "Angaben", 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
                // Resetting DialogResult to None keeps the modal form open so the user can correct
                // the input.
                this.DialogResult = DialogResult.None;
                return;
            }
            if (_zsi == null) { //neue Zuordnung anlegen 

                // The key is the client context fields, the Fibu value, both combo Tags and the
                // VAT text as normalised by CheckArguments.
                ZUGFeRDKontierungsInfo  zsi = new ZUGFeRDKontierungsInfo(this._mandantenContext.Data.MandantNr, this._mandantenContext.Data.Kanzlei, this._mandantenContext.Data.GlbBetriebNr, (int)_sysContext.Data.Fibu  ,
                                                                 cbSTEUERART.SelectedItem.Tag.ToString(), cbSTEUERKATEGORIE.SelectedItem.Tag.ToString(),  cbMWST.Text);
                Int32 i = 0;
                // The counter account is only assigned when the text parses; otherwise it keeps
                // whatever value the new object was constructed with.
                if (Int32.TryParse(txtGKonto.Text, out i)) zsi.GKONTO = i;
                zsi.KOST1 = txtKost1.Text;
                zsi.KOST2 = txtKost2.Text;
                zsi.SL_BU = txtSL_BU.Text;

                // Looks up a record with the same full key; a hit blocks the insert so no
                // duplicate entry is created.
                ZUGFeRDKontierungsInfo zsi2 = CZUGFerd.GetKontierungsInfoById(zsi.MANDNR, zsi.KANZLEI, zsi.BETRIEBNR, zsi.FIBU, zsi.STEUERART, zsi.STEUERKATEGORIE, zsi.MWST, _sysContext);
                if (zsi2 != null) {
                    MessageBox.Show("Der Eintrag existiert schon", "Eintrag vorhanden", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.DialogResult = DialogResult.None;
                    return;
                }

             
                // The returned object's Error tells whether the insert failed; if it is null, the
                // dialog closes with its button result.
                zsi = CZUGFerd.AddKontierungsInfo(zsi, _sysContext);
                if (zsi.Error != null) {
                    MessageBox.Show(zsi.Error.ErrorMsg, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.DialogResult = DialogResult.None;
                }
            
            }
            else
            {

                Int32 i = 0;
                // TryParse leaves i at 0 on failure, so an empty or non-numeric text such as ""
                // stores GKONTO = 0, the same value the constructor treats as unset.
                Int32.TryParse(txtGKonto.Text, out i);
                _zsi.GKONTO = i;
                _zsi.KOST1 = txtKost1.Text;
                _zsi.KOST2 = txtKost2.Text;
                _zsi.SL_BU = txtSL_BU.Text;

                // The returned object replaces _zsi, and its Error reports whether the update
                // failed. An error of an earlier attempt is cleared first.
                _zsi.Error = null;
                _zsi = CZUGFerd.UpdateKontierungsInfo(_zsi, _sysContext);
                if (_zsi.Error != null) {
                    MessageBox.Show(_zsi.Error.ErrorMsg, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.DialogResult = DialogResult.None;
                }
            }
        }

        /// <summary>
        /// Collects the names of missing or invalid fields. As a side effect it rewrites the VAT
        /// text into the culture's number format, so the key used in btnOK_Click is the normalised
        /// text.
        /// </summary>
        List<String> CheckArguments()
        {
            List<String> list = new List<string>();

            if (String.IsNullOrWhiteSpace(cbSTEUERART.Text))
            {
                list.Add("Steuerart");
            }

            if (String.IsNullOrWhiteSpace(cbSTEUERKATEGORIE.Text))
            {
                list.Add("Steuerkategorie");
            }

            if (String.IsNullOrWhiteSpace(cbMWST.Text))
            {
                list.Add("Mw.Steuer");
            }
            else
            {

                decimal mws = 0;
                String s = cbMWST.Text;
                // NumberStyles.Any accepts group separators and currency symbols. With a German
                // culture, "1.900" parses to 1900 and is rewritten as "1900", while "19,0" stays
                // "19,0" because decimal keeps its scale. Text that does not parse is cleared and
                // reported.
                if (!Decimal.TryParse(s, System.Globalization.NumberStyles.Any, _sysContext.Data.CurrentCultureInfo , out mws)) {

                    cbMWST.Text = "";
                    list.Add("Mw.Steuer");
                }
                else
                    cbMWST.Text = mws.ToString(  _sysContext.Data.CurrentCultureInfo );
                
            }
            // At least one assignment target must be given; all four empty is reported as one
            // combined entry.
            if ( (String.IsNullOrWhiteSpace(txtKost1.Text)) && (String.IsNullOrWhiteSpace(txtKost2.Text)) &&
                 (String.IsNullOrWhiteSpace(txtGKonto.Text)) && (String.IsNullOrWhiteSpace(txtSL_BU.Text)))
            {
                list.Add("Kost1 / Kost2 / GKonto / SL/BU ");
            }

            return list;

        }

        private void txtGKonto_Leave(object sender, EventArgs e)
        {
            // An unparsable number clears the label; a parsed number whose account is not found
            // clears it as well.
            Int64 i = 0;
            if (!Int64.TryParse(txtGKonto.Text, out i))
            {
              lblGKontoDescription.Text = "";
            }
            else
            {
                CSachkonto sk = _ExternFibu.Konten.GetSachkonto(i);
                if (sk != null)
                {

                    lblGKontoDescription.Text = sk.StrBeschreibung ;

                }
                else lblGKontoDescription.Text = "";
            }
            
        }

  

        /// <summary>
        /// Opens its own ODBC connection on the UD connection string for each call. It returns an
        /// empty string for an empty id, a null result or a result carrying an error. nArt is 1 or
        /// 2 as passed by the callers.
        /// </summary>
        private String GetKostenstellenDescription(String sKostenStelleID , Int32 nArt)
        {
            if (String.IsNullOrEmpty(sKostenStelleID)) return ""; 

            String sDescript = "";

            using (OdbcConnection conn = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                StringResult resDesript = CKostenStelle.GetDescription(this._mandantenContext.Data.MandantNr, this._mandantenContext.Data.Kanzlei, (int)_sysContext.Data.Fibu,
                    this._mandantenContext.Data.GlbBetriebNr, sKostenStelleID, nArt, conn);

                if (resDesript == null || resDesript.Error != null) sDescript = "";
                else sDescript = resDesript.Result;

            }
            return sDescript;
        }

        private void txtKost2_Leave(object sender, EventArgs e)
        {
            // Whitespace-only text clears the label without querying the database.
            if (String.IsNullOrWhiteSpace(txtKost2.Text))
            {
                lblKost2_Desc.Text = "";
            }
            else lblKost2_Desc.Text  =  this.GetKostenstellenDescription(txtKost2.Text, 2) ;
        }

        private void txtKost1_Leave(object sender, EventArgs e)
        {
            // Same as for txtKost2, but looks up the description with kind 1.
            if (String.IsNullOrWhiteSpace(txtKost1.Text))
            {
                lblKost1_Desc.Text = "";
                       
            }
            else lblKost1_Desc.Text =  this.GetKostenstellenDescription(txtKost1.Text, 1);
        }



    }
}
