/*
 * Lets the user enter one order entry by hand and save it to the database. The constructor creates
 * an ODBC connection and fills the client combo box from Mandant.GetAll. Picking a client,
 * directly or through the search dialog, loads the order profiles and unlocks the input fields. If
 * there are no profiles, ResetForm locks and clears them instead. The accept button parses and
 * checks the numeric fields, builds a SysExtWeInfo, and writes it with SysExtWe.WriteToDB. On
 * success it sets DialogResult.OK so the caller can read the entry through CSV2OrderEntry.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Dralalio;
using Dralalio.Context;
using System.Linq;
using System.Security.Principal;

namespace Dralalio.Wawi.CSV2Order
{
    public partial class CSV2OrderGrid_Add : Form
	{
        /// <summary>
        /// Assigned in the accept handler before the database write. If the write throws, it still
        /// holds the unsaved entry.
        /// </summary>
        UAManagement.Wawi.SysExtWeInfo _CSV2OrderEntry = null;
        public UAManagement.Wawi.SysExtWeInfo CSV2OrderEntry
        {
            get { return _CSV2OrderEntry; }
            set { _CSV2OrderEntry = value; }
        }
        /// <summary>
        /// The one connection shared by the client load, the profile load and the write. Only the
        /// accept handler opens it explicitly, and nothing here closes it.
        /// </summary>
        OdbcConnection odbcCon = null;
        CSystemContext _ActualSysContext = null;
        Context.FIBU _CurrentFibu;
        List<UAManagement.Wawi.CSV2OrderProfileInfo> _OrderProfiles = null;
        int nBetriebNr = 0;
        /// <summary>
        /// Set from the chosen client in the selection handler. While it is 0, the search dialog is
        /// started with its FIBU flag false.
        /// </summary>
        int nKanzlei = 0;
        int nSelectedMandNr = 0;

        /// <summary>
        /// Its Mandanten array is in the same order as the combo box items, so a combo index can
        /// index this array directly.
        /// </summary>
        UAManagement.Fibu.MandantInfos _MandInfos = new UAManagement.Fibu.MandantInfos();

        public CSV2OrderGrid_Add(CSystemContext _SysContext)
        {
            InitializeComponent();

            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            _ActualSysContext = _SysContext;
            _CurrentFibu = _ActualSysContext.Data.Fibu;

			UAManagement.CConnectionContext conContext = new UAManagement.CConnectionContext();
			conContext.Init(null, null);
			odbcCon = new OdbcConnection(conContext.BririvanConnectionString);

            // Items are added in array order; cbbSelectMand_SelectedIndexChanged relies on this to
            // map the selected index back to a client.
            _MandInfos = UAManagement.Fibu.Mandant.GetAll((int)_CurrentFibu, odbcCon);
            if (_MandInfos.Mandanten.Length > 0)
            {
                foreach (UAManagement.Fibu.MandantInfo _Mandant in _MandInfos.Mandanten)
                {
                    // Formats the client number as five digits, e.g. 42 becomes "00042 - " plus
                    // the description. btnSearchMand_Click finds items by this prefix.
                    cbbSelectMand.Items.Add(_Mandant.MANDANTENNR.ToString("00000") + " - " + _Mandant.BESCHR);
                }
            }
        }

		private void BtnAcceptAdd_Click(object sender, EventArgs e)
        {
            UAManagement.Wawi.CSV2OrderProfileInfo _Profile;

            double dBrutto = 0;
            double dNetto = 0;
            double dMwst = 0;
            double dMenge = 0;
            long lExtLieferant = 0;
            long lGKtoVorschlag = 0;
            DateTime dWeDate = DateTime.MinValue;
            string sError = string.Empty;
            bool bBruttoValues = true;
            bool bNettoValues = true;
            bool bProfileValues = true;
            bool bMengeValues = true;
            bool bMwstValues = true;
            bool bIntLief = true;
            bool bDate = true;
            bool bGKtoValues = true;

            // Empty fields are skipped and keep the value 0. Only text that is present but does
            // not parse marks a field as invalid.
            if (!string.IsNullOrEmpty(txtBRUTTO.Text))
            {
                if (!double.TryParse(txtBRUTTO.Text, out dBrutto)) { bBruttoValues = false; }
            }
            if (!string.IsNullOrEmpty(txtNETTO_PREIS.Text))
            {
                if (!double.TryParse(txtNETTO_PREIS.Text, out dNetto)) { bNettoValues = false; }
            }
            if (!string.IsNullOrEmpty(cbbMWST.Text))
            {
                // double.TryParse uses the current culture, so items like "7,0" read as 7 only
                // where the comma is the decimal separator.
                if (!double.TryParse(cbbMWST.Text, out dMwst)) { bMwstValues = false; }
            }
            if (!string.IsNullOrEmpty(txtMenge.Text))
            {
                if (!double.TryParse(txtMenge.Text, out dMenge)) { bMengeValues = false; }
            }
            if (!string.IsNullOrEmpty(txtIntLief.Text))
            {
                // The value parsed from the internal supplier field goes into lExtLieferant, which
                // is later stored as INT_LIEFERANT.
                if (!long.TryParse(txtIntLief.Text, out lExtLieferant)) { bIntLief = false; }
            }
            if(!string.IsNullOrEmpty(txtGKonto.Text))
			{
                if(!long.TryParse(txtGKonto.Text, out lGKtoVorschlag)) { bGKtoValues = false; }
			}

            // A profile must be chosen, because its ID is written to ID_CSV2ORDER.
            if (cbbSelectProfil.SelectedIndex == -1) { bProfileValues = false; }

            // Builds one message that lists every failing field. A non-empty sError blocks the
            // write below.
            if (!bBruttoValues || !bProfileValues || !bNettoValues || !bMengeValues || !bMwstValues || !bIntLief || !bDate || !bGKtoValues)
            {
                sError = "Folgende Felder wurden nicht korrekt gefüllt: ";
                if (!bBruttoValues) { sError = sError + "\n\n  - Brutto"; }
                if (!bNettoValues) { sError = sError + "\n\n  - Netto"; }
                if (!bMengeValues) { sError = sError + "\n\n  - Menge"; }
                if (!bMwstValues) { sError = sError + "\n\n  - MWST"; }
                if (!bIntLief) { sError = sError + "\n\n  - interne Lief.-Nr."; }
                if (!bGKtoValues) { sError = sError + "\n\n - Kontenvorschlag"; }
                if (!bDate) { sError = sError + "\n\n  - Bestelldatum"; }
                if (!bProfileValues) { sError = sError + "\n\n  - Kein Profil ausgewählt"; }
                sError = sError + "\n\n Bitte korrigieren Sie die angaben!";
            }
            if (string.IsNullOrEmpty(sError))
            {
                // Opens the connection only if it is not already open, so a repeated accept after
                // an error does not try to open it twice.
                if (odbcCon.State != ConnectionState.Open) { odbcCon.Open(); }

                // SelectedItem is a profile object because the combo box's DataSource is the
                // profile list.
                _Profile = (UAManagement.Wawi.CSV2OrderProfileInfo)cbbSelectProfil.SelectedItem;

                try
                {
                    _CSV2OrderEntry = new UAManagement.Wawi.SysExtWeInfo();

                    // The "N" format gives 32 hex digits without hyphens.
                    _CSV2OrderEntry.EXT_WE_ID = Guid.NewGuid().ToString("N");
                    _CSV2OrderEntry.BESTELLER = txtBESTELLER.Text;
                    // Convert.ToDateTime turns a null calendar value into DateTime.MinValue
                    // instead of throwing.
                    _CSV2OrderEntry.BESTELL_DATUM = Convert.ToDateTime(uccSelectDate.Value);
                    _CSV2OrderEntry.WE_DATUM = Convert.ToDateTime(uccWeDate.Value);
                    _CSV2OrderEntry.BRUTTO_PREIS = dBrutto;
                    _CSV2OrderEntry.QUELLE = "Manuell";
                    _CSV2OrderEntry.EAN = txtEAN.Text;
                    _CSV2OrderEntry.EINLESER = WindowsIdentity.GetCurrent().Name;
                    _CSV2OrderEntry.EINLESE_DATUM = DateTime.Now;
                    _CSV2OrderEntry.EXT_ARTIKEL_BEZ = txtEXT_ART_BEZ.Text;
                    _CSV2OrderEntry.EXT_ARTIKEL_NR = txtEXT_ART_NR.Text;
                    _CSV2OrderEntry.LIEF_HEFT_ID = string.Empty;
                    _CSV2OrderEntry.IDENT1 = string.Empty;
                    _CSV2OrderEntry.IDENT2 = string.Empty;
                    _CSV2OrderEntry.IDENT3 = string.Empty;
                    _CSV2OrderEntry.IDENT4 = string.Empty;
                    _CSV2OrderEntry.IDENT5 = string.Empty;
                    _CSV2OrderEntry.IDENT6 = string.Empty;
                    _CSV2OrderEntry.IDENT7 = string.Empty;
                    _CSV2OrderEntry.IDENT8 = string.Empty;
                    _CSV2OrderEntry.IDENT9 = string.Empty;
                    _CSV2OrderEntry.ID_CSV2ORDER = _Profile.ID;
                    _CSV2OrderEntry.INT_ARTIKEL_BEZ = txtNameInt.Text;
                    _CSV2OrderEntry.INT_ARTIKEL_NR = txtNumberInt.Text;
                    _CSV2OrderEntry.MENGE = dMenge;
                    _CSV2OrderEntry.MENGE_ART = txtMengeArt.Text;
                    // Stored as a fraction: choosing "19,0" gives 19, so 0.19 is saved.
                    _CSV2OrderEntry.MWST = dMwst / 100;
                    _CSV2OrderEntry.NETTO_PREIS = dNetto;
                    _CSV2OrderEntry.PARENT_UID = string.Empty;
                    _CSV2OrderEntry.PZN = txtPZN.Text;
                    _CSV2OrderEntry.INT_LIEFERANT = lExtLieferant;
                    _CSV2OrderEntry.EXT_LIEFERANT = txtExtLief.Text;
                    _CSV2OrderEntry.FIBU = (int)_CurrentFibu;
                    _CSV2OrderEntry.KANZLEI = nKanzlei;
                    _CSV2OrderEntry.BETRIEBNR = nBetriebNr;
                    _CSV2OrderEntry.MANDNR = nSelectedMandNr;
                    _CSV2OrderEntry.KONTENVORSCHLAG = lGKtoVorschlag;
                    // Built from the filled entry, so it has to stay after all other assignments.
                    _CSV2OrderEntry.ORIGIN = UAManagement.Wawi.SysExtWe.BuildOriginField(_CSV2OrderEntry);
                    UAManagement.Wawi.SysExtWe.WriteToDB(_CSV2OrderEntry, odbcCon);
                    // The caller sees DialogResult.OK only after WriteToDB returned without an
                    // exception.
                    Close();
                    DialogResult = DialogResult.OK;
                }
                catch (System.Exception _Ex)
                {
                    // The form stays open with its inputs intact, so the user can correct them and
                    // try again.
                    MessageBox.Show("Fehler beim Schreiben der Daten in die Datenbank: " + _Ex.Message.ToString(), "Datensatz hinzufügen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(sError, "Datensatz hinzufügen", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Closes and disposes the form, then reports Abort to the caller.
        /// </summary>
        private void BtnResetAdd_Click(object sender, EventArgs e)
        {
            Close();
            Dispose();
            DialogResult = DialogResult.Abort;
        }

        private void CSV2OrderGrid_Add_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Maps the selected combo index to the client array to take the client number and the
        /// Kanzlei value. It then reloads the full profile list from the database on every
        /// selection.
        /// </summary>
        private void cbbSelectMand_SelectedIndexChanged(object sender, EventArgs e)
        {
            nSelectedMandNr = _MandInfos.Mandanten[cbbSelectMand.SelectedIndex].MANDANTENNR;
            nKanzlei = _MandInfos.Mandanten[cbbSelectMand.SelectedIndex].KANZLEI;

            _OrderProfiles = UAManagement.Wawi.CSV2OrderProfiles.GetAllWithSTD(odbcCon);
            cbbSelectProfil.DataSource = _OrderProfiles;
            // DisplayMember makes the list show each profile's PROFILENAME, while SelectedItem
            // stays the profile object.
            cbbSelectProfil.DisplayMember = "PROFILENAME";

            // With no profiles, nothing could be saved, so the inputs are locked and cleared.
            // Otherwise every input and both buttons are unlocked.
            if(_OrderProfiles.Count < 1)
			{
                ResetForm();
			}
			else
			{
                txtBESTELLER.Enabled = true;
                txtBRUTTO.Enabled = true;
                txtEAN.Enabled = true;
                txtExtLief.Enabled = true;
                txtEXT_ART_BEZ.Enabled = true;
                txtEXT_ART_NR.Enabled = true;
                txtIntLief.Enabled = true;
                txtMenge.Enabled = true;
                txtMengeArt.Enabled = true;
                txtNameInt.Enabled = true;
                txtNETTO_PREIS.Enabled = true;
                txtNumberInt.Enabled = true;
                txtPZN.Enabled = true;
                cbbMWST.Enabled = true;
                uccSelectDate.Enabled = true;
                uccWeDate.Enabled = true;
                btnAcceptAdd.Enabled = true;
                btnResetAdd.Enabled = true;
                txtGKonto.Enabled = true;
			}
        }

        /// <summary>
        /// Locks and empties the text fields and locks the date pickers and buttons. The client and
        /// profile selections and the date values are left as they are.
        /// </summary>
        private void ResetForm()
		{
            txtBESTELLER.Enabled = false;
            txtBRUTTO.Enabled = false;
            txtEAN.Enabled = false;
            txtExtLief.Enabled = false;
            txtEXT_ART_BEZ.Enabled = false;
            txtEXT_ART_NR.Enabled = false;
            txtIntLief.Enabled = false;
            txtMenge.Enabled = false;
            txtMengeArt.Enabled = false;
            txtNameInt.Enabled = false;
            txtNETTO_PREIS.Enabled = false;
            txtNumberInt.Enabled = false;
            txtPZN.Enabled = false;
            cbbMWST.Enabled = false;
            txtGKonto.Enabled = false;

            txtBESTELLER.Clear();
            txtBRUTTO.Clear();
            txtEAN.Clear();
            txtExtLief.Clear();
            txtEXT_ART_BEZ.Clear();
            txtEXT_ART_NR.Clear();
            txtIntLief.Clear();
            txtMenge.Clear();
            txtMengeArt.Clear();
            txtNameInt.Clear();
            txtNETTO_PREIS.Clear();
            txtNumberInt.Clear();
            txtPZN.Clear();
            txtGKonto.Clear();

            uccSelectDate.Enabled = false;
            uccWeDate.Enabled = false;
            btnAcceptAdd.Enabled = false;
            btnResetAdd.Enabled = false;
        }

        private void btnSearchMand_Click(object sender, EventArgs e)
        {
            bool bFIBU = true;
            // nKanzlei is still 0 before any client is chosen, or when the chosen client has
            // Kanzlei 0.
            if (nKanzlei == 0) { bFIBU = false; }
            Common.Dlg.DlgMandantenauswahl _GMI2Selection = new Common.Dlg.DlgMandantenauswahl(_ActualSysContext.Data.DBContext.ConnStrUD, null, _CurrentFibu, bFIBU);
            if (_GMI2Selection.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;

                // Produces the same five-digit prefix used for the combo items, e.g. Nr 42 gives
                // "00042".
                string sNr = string.Format("{0:00000}", _GMI2Selection.Nr);

                // FindString returns the first item that starts with the prefix, or -1 if none
                // does, in which case the selection stays unchanged.
                int index = cbbSelectMand.FindString(sNr);
                if (!index.Equals(-1))
                {
                    // Setting SelectedIndex raises SelectedIndexChanged, which loads the profiles
                    // and unlocks the inputs. DoEvents lets pending UI messages run before the
                    // cursor is reset.
                    cbbSelectMand.SelectedIndex = index;
                    Application.DoEvents();
                }
                this.Cursor = Cursors.Default;
            }
        }
    }
}
