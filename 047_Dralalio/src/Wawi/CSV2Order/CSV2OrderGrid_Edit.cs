/*
 * Lets the user edit one SysExtWeInfo record in a modal dialog. Assigning SysOrderEntry copies the
 * record into the controls. Accept parses the numeric fields and lists any that fail in an error
 * box. Otherwise it writes every control back into the same object, rebuilds ORIGIN, saves it over
 * ODBC and closes with DialogResult OK, or No if saving throws. Cancel closes with Abort and
 * leaves the record untouched.
 */
using System;
using System.Data.Odbc;
using System.Drawing;
using System.Security.Principal;
using System.Windows.Forms;
using UAManagement;
using UAManagement.Wawi;

namespace Dralalio.Wawi.CSV2Order
{
    public partial class CSV2OrderGrid_Edit : Form
    {
        /// <summary>
        /// Row index the caller can store and read back through SelectedRowIndex; it starts at 0.
        /// </summary>
        private int nSelectedRowIndex = 0;

        private SysExtWeInfo _SysOrderEntry;
        /// <summary>
        /// The setter fills the controls immediately, so assign it after construction (the controls
        /// exist once the constructor has run) and before showing the dialog.
        /// </summary>
        public SysExtWeInfo SysOrderEntry
        {
            set
            {
                _SysOrderEntry = value;
                //fill controls with values of SysOrderEntry
                SetValuesToControls();
                
            }
            get { return _SysOrderEntry; }
        }
        public int SelectedRowIndex
        {
            set
            {
                nSelectedRowIndex = value;
            }
            get { return nSelectedRowIndex; }
        }
        
        

        public CSV2OrderGrid_Edit()
        {
            InitializeComponent();
            // Replaces the designer font for the whole form; controls that inherit the form font
            // follow it.
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

        }

        /// <summary>
        /// Validates first, then saves; nothing is written while any field is invalid.
        /// </summary>
        private void BtnAccept_Click(object sender, EventArgs e)
        {
            double dBrutto = 0;
            double dNetto = 0;
            double dMWST = 0;
            double dAmount = 0;
            long lIntLiefNr = 0;
            long lKonto = 0;
            string strMissingField = String.Empty;
            bool bIsBruttoOK = true;
            bool bIsNettoOK = true;
            bool bIsMengeOK = true;
            bool bIsMWSTOK = true;
            bool bIsIntLiefNrOK = true;
            bool bIsBestellDatumOk = true;
            bool bIsKontenvorschlagOK = true;
            // An empty field counts as valid and keeps its value of 0, so a blank Brutto is saved
            // as 0. Double.TryParse uses the current culture, which matches the ToString used in
            // SetValuesToControls.
            if (!string.IsNullOrEmpty(txtBRUTTO.Text) && (!Double.TryParse(this.txtBRUTTO.Text, out dBrutto)))
            {
                bIsBruttoOK = false;
            }
            if (!string.IsNullOrEmpty(this.txtNETTO_PREIS.Text) && (!Double.TryParse(this.txtNETTO_PREIS.Text, out dNetto)))
            {
                bIsNettoOK = false;
            }
            // The combo is a DropDownList, so its Text is one of the listed rates or empty when
            // nothing is selected; "10,7" parses as 10.7 only where the culture uses a decimal
            // comma.
            if(!string.IsNullOrEmpty(this.cbbMWST.Text) && (!Double.TryParse(this.cbbMWST.Text, out dMWST)))
            {
                bIsMWSTOK = false;
            }
            if (!string.IsNullOrEmpty(this.txtMenge.Text) && (!Double.TryParse(this.txtMenge.Text, out dAmount)))
            {
                bIsMengeOK = false;
            }           
            // Int64.TryParse rejects decimals and text, so "12.5" or "A1" marks the supplier
            // number invalid.
            if (!string.IsNullOrEmpty(this.txtIntLief.Text) && (!Int64.TryParse(this.txtIntLief.Text, out lIntLiefNr)))
            {
                bIsIntLiefNrOK = false;
            }            
            if (!string.IsNullOrEmpty(this.txtGKonto.Text) && (!Int64.TryParse(this.txtGKonto.Text, out lKonto)))
            {
                bIsKontenvorschlagOK = false;
            }

            // If any field fails, each failing field is listed in the message and the dialog stays
            // open for correction.
            if (!bIsBruttoOK || !bIsNettoOK || !bIsMengeOK || !bIsMWSTOK || !bIsIntLiefNrOK || !bIsBestellDatumOk || !bIsKontenvorschlagOK)
            {
                strMissingField = "Folgende Felder wurden nicht korrekt gefüllt: ";

                if (!bIsBruttoOK)
                    strMissingField += "\n\n  - Brutto";
                if (!bIsNettoOK)
                    strMissingField += "\n\n  - Netto";
                if (!bIsMengeOK)
                    strMissingField += "\n\n  - Menge";
                if (!bIsMWSTOK)
                    strMissingField += "\n\n  - MWST";
                if (!bIsIntLiefNrOK)
                    strMissingField += "\n\n  - interne Lief.-Nr.";
                if (!bIsKontenvorschlagOK)
                    strMissingField += "\n\n - Kontenvorschlag";
                if (!bIsBestellDatumOk)
                    strMissingField += "\n\n  - Bestelldatum";
                strMissingField += "\n\n Bitte korrigieren Sie die angaben!";
                MessageBox.Show(strMissingField, "Datensatz editieren", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                try
                {
                    //datatypes are ok write entry to db
                    _SysOrderEntry.BESTELL_DATUM = Convert.ToDateTime(uccSelectDate.Value);
                    _SysOrderEntry.EINLESE_DATUM = DateTime.Now;
                    _SysOrderEntry.INT_LIEFERANT = lIntLiefNr;
                    _SysOrderEntry.EXT_LIEFERANT = txtExtLief.Text.ToString();
                    _SysOrderEntry.BRUTTO_PREIS = dBrutto;
                    // The combo shows a percentage but the record stores a fraction: "19,0" gives
                    // 19, which is stored as 0.19. SetSelectedMWST reverses this.
                    _SysOrderEntry.MWST = dMWST/100;
                    _SysOrderEntry.NETTO_PREIS = dNetto;
                    _SysOrderEntry.MENGE = dAmount;
                    _SysOrderEntry.BESTELLER = txtBESTELLER.Text;
                    _SysOrderEntry.EAN = txtEAN.Text;
                    _SysOrderEntry.EINLESER = WindowsIdentity.GetCurrent().Name;
                    _SysOrderEntry.EXT_ARTIKEL_BEZ = txtEXT_ART_BEZ.Text;
                    _SysOrderEntry.EXT_ARTIKEL_NR = txtEXT_ART_NR.Text;
                    _SysOrderEntry.INT_ARTIKEL_BEZ = txtNameInt.Text;
                    _SysOrderEntry.INT_ARTIKEL_NR = txtNumberInt.Text;
                    _SysOrderEntry.MENGE_ART = txtMengeArt.Text;
                    _SysOrderEntry.PZN = txtPZN.Text;
                    _SysOrderEntry.KONTENVORSCHLAG = lKonto;
                    // ORIGIN is built from the entry, so it must come after all the other fields
                    // are set.
                    _SysOrderEntry.ORIGIN = SysExtWe.BuildOriginField(_SysOrderEntry);

                    // A fresh connection is opened for each save, and the using block closes it
                    // even if WriteToDB throws.
                    CConnectionContext ccInstance = new CConnectionContext();
                    ccInstance.Init(null, null);
                    using (OdbcConnection DB = new OdbcConnection(ccInstance.UnidesConnectionString))
                    {
                        DB.Open();
                        SysExtWe.WriteToDB(_SysOrderEntry, DB);
                    }
                    Close();
                    // The caller sees OK only when the write has completed.
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                }
                catch (Exception ex)
                {
                    //something went wrong
                    MessageBox.Show("Fehler beim Updaten der Datenbank: " + ex.Message.ToString());
                    // Any failure in conversion, connecting or writing ends here; the caller gets
                    // DialogResult No.
                    Close();
                    Dispose();
                    DialogResult = System.Windows.Forms.DialogResult.No;
                }
                    
            }
            
            
           
        }

        /// <summary>
        /// Cancel: the entry object is not modified and the caller gets Abort.
        /// </summary>
        private void BtnReset_Click(object sender, EventArgs e)
        {
            Close();
            Dispose();
            DialogResult = System.Windows.Forms.DialogResult.Abort;
        }

        /// <summary>
        /// Copies the entry into the controls. Numbers use ToString in the current culture so that
        /// Accept can parse them back.
        /// </summary>
        private void SetValuesToControls()
        {
            txtBRUTTO.Text = _SysOrderEntry.BRUTTO_PREIS.ToString();
            txtEAN.Text = _SysOrderEntry.EAN;
            txtEXT_ART_BEZ.Text = _SysOrderEntry.EXT_ARTIKEL_BEZ;
            txtEXT_ART_NR.Text = _SysOrderEntry.EXT_ARTIKEL_NR;
            txtMenge.Text = _SysOrderEntry.MENGE.ToString();
            txtMengeArt.Text = _SysOrderEntry.MENGE_ART;
            cbbMWST.SelectedIndex = this.SetSelectedMWST(_SysOrderEntry.MWST);
            txtNameInt.Text = _SysOrderEntry.INT_ARTIKEL_BEZ;
            txtNumberInt.Text = _SysOrderEntry.INT_ARTIKEL_NR;
            txtPZN.Text = _SysOrderEntry.PZN;
            txtNETTO_PREIS.Text = _SysOrderEntry.NETTO_PREIS.ToString();
            txtBESTELLER.Text = _SysOrderEntry.BESTELLER;
            uccSelectDate.Value = _SysOrderEntry.BESTELL_DATUM;
            txtExtLief.Text = _SysOrderEntry.EXT_LIEFERANT.ToString();
            txtIntLief.Text = _SysOrderEntry.INT_LIEFERANT.ToString();
            txtGKonto.Text = _SysOrderEntry.KONTENVORSCHLAG.ToString();
        }
        private int SetSelectedMWST(double dMWST_DB)
        {
            // Turns the stored fraction into a percentage, rounded to 2 decimals to absorb
            // floating-point error: 0.107 becomes 10.7.
            double dMWST = Math.Round(dMWST_DB * 100, 2);
            // A rate not in the list falls back to index 0 ("0,0"), so accepting without changing
            // the combo saves it as 0.
            int index = 0;
            if(dMWST == 0)
            {
                index = 0;
            }
            else if(dMWST == 7)
            {
                index = 1;
            }
            else if(dMWST == 10.7)
            {
                index = 2;
            }
            else if(dMWST == 16)
            {
                index = 3;
            }
            else if(dMWST == 19)
            {
                index = 4;
            }
            else if(dMWST == 30)
            {
                index = 5;
            }
            return index;

        }
    }
}
