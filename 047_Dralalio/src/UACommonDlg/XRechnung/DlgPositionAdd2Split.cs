/*
 * Collects the attributes of one split booking position in a modal form: debit/credit side, BU
 * key, contra account with an optional sub-account, booking text, two cost fields, quantity and a
 * second voucher field. Picker buttons open account and cost lookup dialogs. Leaving a typed field
 * looks up its description in the database through ODBC. OK packs the control contents into a
 * SplitBasisData, which the caller reads with GetData once ShowDialog has returned OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Linq;

using Infragistics;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

using Dralalio.Context;
using Dralalio.UACommonUD;


namespace Dralalio.UACommonDlg.XRechnung
{
    public partial class DlgPositionAdd2Split : Form
    {
        /// <summary>
        /// Passed unchanged to the account picker so it knows whether to offer sub-account numbers.
        /// </summary>
        private readonly bool _bUKNrInUse;

        #region Statics

        /// <summary>
        /// Placeholder text. Load clears the booking text if it arrives as this value, and OK turns
        /// it into an empty BUText.
        /// </summary>
        public const string sTextPflicht = "Bitte eingeben";
        /// <summary>
        /// Same text as the constructor's sBUText default, so an untouched default also ends up as
        /// an empty BUText on OK.
        /// </summary>
        private const string sText1zu1 = "[Bezeichnung übernehmen]";

        private readonly string sBUText;
        private readonly string sSumme;
        private const string sTextSummeDef = "nicht vorhanden";
        #endregion

        #region Variables

        /// <summary>
        /// Written only by SetUltraLableText4Description after a picker returns. The Leave handlers
        /// set the labels directly and leave these three fields unchanged.
        /// </summary>
        private string _sKost1Bez = "";
        private string _sKost2Bez = "";
        private string _sGkontoBez = "";
        /// <summary>
        /// Sub-account from the last account picker, with -1 meaning none. Typing an account does
        /// not change it, yet OK copies it into UKNr.
        /// </summary>
        private long _lUKNR = -1;

        private UAManagement.Context.CBaseSystemContext _baseSystemContext = null;
        private bool _bGutschrift = false;
        /// <summary>
        /// Stays null until OK is clicked, so GetData returns null after a cancel.
        /// </summary>
        private SplitBasisData _basis = null;
        #endregion

        #region Properties
        public int MandantNr { get; }
        public int KanzleiNr { get; }
        public int BetriebNr { get; }
        public FIBU EnmFibu { get; }
        #endregion


        public DlgPositionAdd2Split(int nMandantNr, int nKanzleiNr, int nBetriebNr,
                            FIBU enmFibu, UAManagement.Context.CBaseSystemContext baseSystemContext, bool bUKNrInUse,
                            bool bGutschrift, string sBUText = "[Bezeichnung übernehmen]", string sSumme = "nicht vorhanden")
        {
            InitializeComponent();

            // Set after InitializeComponent so it replaces whatever font the designer assigned.
            Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 0);

            MandantNr = nMandantNr;
            KanzleiNr = nKanzleiNr;
            BetriebNr = nBetriebNr;
            EnmFibu = enmFibu;
            _baseSystemContext = baseSystemContext;
            _bUKNrInUse = bUKNrInUse;
            this.sBUText = sBUText;
            this.sSumme = sSumme;
            this._bGutschrift = bGutschrift;

            // Control values are filled on Load, when the form is shown, rather than in the
            // constructor.
            Load += DlgPositionAdd2Split_Load;
        }

        private void DlgPositionAdd2Split_Load(object sender, EventArgs e)
        {
            // A credit note preselects "S", any other position "H".
            if (_bGutschrift)
                edSH.Text = "S";
            else
                edSH.Text = "H";

            ulGKontoName.Text = "";
            ulKost1.Text = "";
            ulKost2.Text = "";

            // Only VA relabels the BU field. Every other listed FIBU keeps the designer label.
            switch (EnmFibu)
            {
                
                case FIBU.VA:
                    ulSLBU.Text = "BU";
                    break;
                case FIBU.EA:
                    break;
                case FIBU.AN:
                    break;
                case FIBU.EXT:
                    break;
                case FIBU.AT:
                    break;
                case FIBU.ER:
                    break;
                case FIBU.KOREKTUR:
                    break;
                case FIBU.DE:
                    break;
                case FIBU.LOHN:
                    break;
            }

            // The sum is display-only, so the caller's text (default "nicht vorhanden") cannot be
            // edited here.
            edSumNetto.Text = sSumme;
            edSumNetto.Enabled = false;
            
            edText.Text = sBUText;
            if (edText.Text == sTextPflicht)
            {
                edText.Text = "";
            }
        }

        /// <summary>
        /// Handles both edGKonto and butGKonto, so the sender's type and name decide which branch
        /// fills the account field.
        /// </summary>
        private void butGKonto_Click(object sender, EventArgs e)
        {
            UACommonUD.DlgSachkonten frmDlg = new UACommonUD.DlgSachkonten(MandantNr, KanzleiNr, BetriebNr, EnmFibu, _baseSystemContext.ConContext.ConnStrUD,
                                    UAManagement.Helpers.CHelpFunctions.GetBririvanIniPath(), _bUKNrInUse);
            if (frmDlg.ShowDialog() == DialogResult.OK)
            {
                // Sachkonto
                if (sender is UltraTextEditor)
                {
                    // Stays null for any editor other than edGKonto, which then skips the
                    // description update.
                    UltraLabel ul = null;
                    string sBeschreibung = "";
                    if (((UltraTextEditor)sender).Name == edGKonto.Name)
                    {
                        this.edGKonto.Text = frmDlg.Nr.ToString();
                        _lUKNR = frmDlg.UKNr;
                        sBeschreibung = frmDlg.StrBeschreibung;
                        ul = ulGKontoName;
                    }

                    if (ul != null)
                        SetUltraLableText4Description(ul, sBeschreibung);
                }
                else if(sender is UltraButton)
                {
                    if (((UltraButton)sender).Name == butGKonto.Name)
                    {
                        // The button path shows the sub-account as a suffix: Nr 1200 with UKNr 3
                        // gives "1200.3", and UKNr -1 gives "1200". The editor path above writes
                        // only the number.
                        if (frmDlg.UKNr != -1)
                            this.edGKonto.Text = frmDlg.Nr.ToString() + "." + frmDlg.UKNr.ToString();
                        else
                            this.edGKonto.Text = frmDlg.Nr.ToString();
                        _lUKNR = frmDlg.UKNr;
                        SetUltraLableText4Description(this.ulGKontoName, frmDlg.StrBeschreibung);
                    }
                }

                
            }
        }

        private void ubtnKost1_Click(object sender, EventArgs e)
        {
            // KOST1 here, KOST2 in ubtnKost2_Click. Otherwise the two handlers are identical.
            DlgKostenStellen frmDlg = new DlgKostenStellen(MandantNr, KanzleiNr, BetriebNr, EnmFibu, DlgKostenStellen.KostenstellenArt.KOST1,
                _baseSystemContext.ConContext.ConnStrUD, UAManagement.Helpers.CHelpFunctions.GetBririvanIniPath());
            if (frmDlg.ShowDialog(this) == DialogResult.OK)
            {
                this.edKost1.Text = frmDlg.KostenStelle;
                SetUltraLableText4Description(this.ulKost1, frmDlg.StrBeschreibung);
            }
        }

        private void ubtnKost2_Click(object sender, EventArgs e)
        {
            DlgKostenStellen frmDlg = new DlgKostenStellen(MandantNr, KanzleiNr, BetriebNr, EnmFibu, DlgKostenStellen.KostenstellenArt.KOST2,
                _baseSystemContext.ConContext.ConnStrUD, UAManagement.Helpers.CHelpFunctions.GetBririvanIniPath());
            if (frmDlg.ShowDialog(this) == DialogResult.OK)
            {
                this.edKost2.Text = frmDlg.KostenStelle;
                SetUltraLableText4Description(this.ulKost2, frmDlg.StrBeschreibung);
            }

        }

        /// <summary>
        /// Sets the label and copies the text into the description field chosen by the label's
        /// Name. Any other label only gets its text.
        /// </summary>
        private void SetUltraLableText4Description(UltraLabel ul, string sText)
        {
            ul.Text = sText;
            switch (ul.Name)
            {
                case "ulKost1":
                    _sKost1Bez = sText;
                    break;
                case "ulKost2":
                    _sKost2Bez = sText;
                    break;
                case "ulGKontoName":
                    _sGkontoBez = sText;
                    break;
            }
        }

        private void ButOK_Click(object sender, EventArgs e)
        {
            // Kost and quantity fields are taken as raw text. Descriptions come from the labels,
            // so they reflect whichever path last set them.
            _basis = new SplitBasisData()
            {
                SH = this.edSH.Text,
                SLBU = this.edBU.Text,
                GKonto_Bez = this.ulGKontoName.Text,
                UKNr = this._lUKNR,
                BUText = edText.Text == sText1zu1 || edText.Text == sTextPflicht ? "" : edText.Text,
                Kost1 = this.edKost1.Text,
                Kost1_Bez = this.ulKost1.Text,
                Kost2 = this.edKost2.Text,
                Kost2_Bez = this.ulKost2.Text,
                KostMenge = this.edKostMenge.Text,
                Belegfeld2 = this.edBeleg2.Text
            };
            // Only the whole number before any "." sub-account suffix, such as 1200 in "1200.3",
            // is taken as the contra account. Any other text stores 0.
            if (!long.TryParse(edGKonto.Text.Split('.')[0], out long gkonto))
                _basis.GKonto = 0;
            else
                _basis.GKonto = gkonto;

            // Assigning DialogResult on a modal form closes it and returns OK from ShowDialog.
            DialogResult = DialogResult.OK;
        }


        public SplitBasisData GetData()
        {
            return _basis;
        }

        /// <summary>
        /// Splits the typed account into number and sub-account, then shows the matching
        /// description. For example, "1200.3" gives lGKonto 1200 and nUKNr 3, while "1200" keeps
        /// nUKNr at -1.
        /// </summary>
        private void edGKonto_Leave(object sender, EventArgs e)
        {
            int nUKNr = -1;
            if (string.IsNullOrWhiteSpace(edGKonto.Text))
            {
                return;
            }

            string sGKonto = edGKonto.Text;
            string sUKNr = "";
            long lGKonto = -1;
            nUKNr = -1;

            if (edGKonto.Text.Contains("."))
            {
                // RemoveEmptyEntries means ".3" yields just ["3"], so 3 is read as the account and
                // no sub-account is used.
                string[] split = edGKonto.Text.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                sGKonto = split.Length > 0 ? split[0] : "";
                sUKNr = split.Length > 1 ? split[1] : "";
            }
            else
            {
                sGKonto = edGKonto.Text;
            }

            if (!string.IsNullOrWhiteSpace(sGKonto))
            {
                // On failure TryParse sets the out value to 0, so "abc" looks up account 0 rather
                // than -1.
                long.TryParse(sGKonto, out lGKonto);
            }
            if (!string.IsNullOrWhiteSpace(sUKNr))
            {
                // Likewise "1200.x" sets nUKNr to 0, which is not -1 and therefore searches for
                // sub-account 0.
                Int32.TryParse(sUKNr, out nUKNr);
            }

            // Opens a fresh connection on every leave of the field. The using block closes it
            // again.
            using (OdbcConnection cn = new OdbcConnection(_baseSystemContext.ConContext.ConnStrUD))
            {
                cn.Open();
                UAManagement.Fibu.SachKontoInfo details = UAManagement.Fibu.SachKonto.GetById(MandantNr, KanzleiNr, (int)EnmFibu, BetriebNr,
                                                                lGKonto, cn);
                // A missing account or a lookup error blanks the label instead of keeping an old
                // description.
                if (details != null && details.Error == null)
                {
                    if (nUKNr != -1)
                    {
                        // An unknown sub-account number blanks the label even when the main
                        // account exists.
                        UAManagement.Fibu.UKNRInfo ukinfo = details.Unterkonten.FirstOrDefault(f => f.UKNR == nUKNr);
                        if (ukinfo != null)
                            this.ulGKontoName.Text = ukinfo.BEZEICHNUNG;
                        else
                            this.ulGKontoName.Text = "";
                    }
                    else
                        this.ulGKontoName.Text = details.BEZEICHNUNG;
                }
                else
                    this.ulGKontoName.Text = "";
            }
        }

        /// <summary>
        /// An empty field returns early and keeps the previous description.
        /// </summary>
        private void edKost1_Leave(object sender, EventArgs e)
        {
            // Bezeichnung holen
            if (!string.IsNullOrWhiteSpace(edKost1.Text))
                ulKost1.Text = GetKostenstellenDescription(edKost1.Text, (int)KostenArt.Kostenstelle);
            else
                return;
        }

        private void edKost2_Leave(object sender, EventArgs e)
        {
            // Kost2 is looked up as Kostentraeger, while Kost1 uses Kostenstelle.
            if (!string.IsNullOrWhiteSpace(edKost2.Text))
                ulKost2.Text = GetKostenstellenDescription(edKost2.Text, (int)KostenArt.Kostentraeger);
            else
                return;
        }

        /// <summary>
        /// Fetches the description for one cost ID of the given kind over its own connection,
        /// returning "" for an empty ID, a null result or an error.
        /// </summary>
        private string GetKostenstellenDescription(string sKostenStelleID, int nArt)
        {
            if (string.IsNullOrEmpty(sKostenStelleID))
                return "";

            string sRet = "";
            using (OdbcConnection cn = new OdbcConnection(_baseSystemContext.ConContext.ConnStrUD))
            {
                cn.Open();
                UAManagement.StringResult strres = UAManagement.Fibu.CKostenStelle.GetDescription(MandantNr, KanzleiNr, (int)EnmFibu, BetriebNr, sKostenStelleID, nArt, cn);
                if (strres == null || strres.Error != null)
                    sRet = "";
                else
                    sRet = strres.Result;
            }
            return sRet;
        }

    }
}
