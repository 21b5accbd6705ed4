/*
 * Lets the user choose among up to three accounts that share an account number: a general ledger
 * account, a creditor and a debtor account. The constructor stores them, Load hides the button of
 * each null account and labels the others with its description, and the shared click handler
 * stores the chosen account in SelectedKonto and closes the dialog with OK. The parameterless
 * constructor leaves all three null, so every button is hidden.
 */
using Infragistics.Win.Misc;
using Dralalio.UACommonUD.Konten;

namespace Dralalio.UACommonDlg
{
    /// <summary>
    /// Dialog zur Abfrage der Bezeichnung
    /// </summary>
    public partial class DlgKontoBezAbfrage : System.Windows.Forms.Form
    {
        private CSachkonto sachKonto;
        private CPersonenkonto persKontoDeb;
        private CPersonenkonto persKontoKred;

        /// <summary>
        /// The account whose button the user clicked; the dialog then closes with OK.
        /// </summary>
        public UACommonUD.CFibuKonto SelectedKonto { get; private set; }

        #region Konstruktoren

        public DlgKontoBezAbfrage()
        {
            InitializeComponent();
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// The creditor comes before the debtor in the parameter order, unlike the field order.
        /// </summary>
        public DlgKontoBezAbfrage(CSachkonto sachKonto, CPersonenkonto persKontoKred, CPersonenkonto persKontoDeb)
            : this()
        {
            this.sachKonto = sachKonto;
            this.persKontoKred = persKontoKred;
            this.persKontoDeb = persKontoDeb;
        }

        #endregion

        private void DlgKontoBezAbfrage_Load(object sender, System.EventArgs e)
        {
            // Sachkonto existiert nicht
            if (this.sachKonto == null)
                this.ubtnSachkontoBez.Visible = false;
            else
            {
                this.ubtnSachkontoBez.Visible = true;
                this.ubtnSachkontoBez.Text = this.sachKonto.StrBeschreibung;
            }
            if (this.persKontoKred == null)
                this.ubtnKreditorBezeichnung.Visible = false;
            else
            {
                this.ubtnKreditorBezeichnung.Visible = true;
                this.ubtnKreditorBezeichnung.Text = this.persKontoKred.Bezeichung;
            }
            if (this.persKontoDeb == null)
                this.ubtnDebitor.Visible = false;
            else
            {
                this.ubtnDebitor.Visible = true;
                this.ubtnDebitor.Text = this.persKontoDeb.Bezeichung;
            }


        }

        /// <summary>
        /// All three buttons share this handler; any sender other than the general ledger or
        /// creditor button, meaning the debtor button, selects the debtor account.
        /// </summary>
        private void ubtnKonto_Click(object sender, System.EventArgs e)
        {
            if (sender == this.ubtnSachkontoBez)
                this.SelectedKonto = this.sachKonto;
            else if (sender == this.ubtnKreditorBezeichnung)
                this.SelectedKonto = this.persKontoKred;
            else
                this.SelectedKonto = this.persKontoDeb;
            // Setting DialogResult closes a modally shown form, so the caller can read
            // SelectedKonto afterwards.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void ultraLabel1_Click(object sender, System.EventArgs e)
        {

        }
    }
}
