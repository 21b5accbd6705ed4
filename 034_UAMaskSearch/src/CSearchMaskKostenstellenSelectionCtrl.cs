/*
 * Pairs a text editor for a cost centre with a button that opens DlgKostenStellen for the client
 * currently chosen in a linked CtrlSelectionMandant. The button starts disabled; the host passes
 * context through InitializeControl, links the selector with SetMandantSelector and then enables
 * the button with SetSelectionButtonEnabling. When the dialog is confirmed, its KostenStelle is
 * written into the editor, which GetTextValue reads back and ClearValue empties.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace UAMaskSearch
{
    public partial class CSearchMaskKostenstellenSelectionCtrl : UserControl, IMandantDependent
    {
        private int _nFibu;
        /// <summary>
        /// These defaults, KOST1 and ACCOUNTING, hold when InitializeControl is never called.
        /// </summary>
        private Dralalio.UACommonUD.DlgKostenStellen.KostenstellenArt _kstArt = Dralalio.UACommonUD.DlgKostenStellen.KostenstellenArt.KOST1;
        private common_cs.UniarchModul _modul=common_cs.UniarchModul.ACCOUNTING;
        private Dralalio.Context.FIBU _fIBU;
        string _strConnectionString = "";
        private string _sUserKuerzel = "";
        private Dralalio.Controls.CtrlSelectionMandant _mandSelCtrl;
        public CSearchMaskKostenstellenSelectionCtrl()
        {
            InitializeComponent();
            // The button stays disabled until the host calls SetSelectionButtonEnabling(true).
            butKostStelleAuswahl.Enabled = false;
        } // c'tor


        /// <summary>
        /// initializes the control at run-time
        /// </summary>
        /// <param name="sUserKuerzel"></param>
        /// <param name="fIBU"></param>
        /// <param name="kstArt"></param>
        /// <param name="sConnectionString"></param>
        /// <param name="modul"></param>
        public void InitializeControl(   string sUserKuerzel
                                        ,Dralalio.Context.FIBU fIBU
                                        ,Dralalio.UACommonUD.DlgKostenStellen.KostenstellenArt kstArt
                                        ,string sConnectionString
                                        ,common_cs.UniarchModul modul)
        {
            // Only stores the values; the FIBU context, kind and connection string are read when
            // the button is clicked.
            _fIBU = fIBU;
            _kstArt = kstArt;
            _sUserKuerzel = sUserKuerzel;
            _strConnectionString = sConnectionString;
            _modul = modul;
        } // func.

        private void butKostStelleAuswahl_Click(object sender, EventArgs e)
        {
            int n_Mandant = -1;
            int n_Kanzlei = 0;
            int n_Betrieb = 0;

            // Without a linked selector, a click does nothing and shows no message.
            if (_mandSelCtrl == null)
                return;
            else
            {
                n_Mandant = _mandSelCtrl.MandantNr;
                n_Kanzlei = _mandSelCtrl.KanzleiNr;
                n_Betrieb = _mandSelCtrl.BetriebNr;
            }
            // A MandantNr of -1 means no client is chosen; the user gets a prompt and the dialog
            // does not open.
            if (n_Mandant == -1)
            {
                MessageBox.Show(this, "Bitte bestimmen Sie den Mandanten für diese Vorschlagliste.", "Mandant auswählen");
                return;
            }

            // A new dialog is built on each click from the selector's current MandantNr, KanzleiNr
            // and BetriebNr and the stored context.
            var dlg = new Dralalio.UACommonUD.DlgKostenStellen(n_Mandant, n_Kanzlei, n_Betrieb, _fIBU, _kstArt, _strConnectionString, "");
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Any result other than OK leaves the text unchanged.
                uteKostStelle.Focus();
                uteKostStelle.Text = dlg.KostenStelle.ToString();
            }
        } // func.

        /// <summary>
        /// clears the current value in the text editor
        /// </summary>
        internal void ClearValue()
        {
            uteKostStelle.Text = "";
        } // func.

        public void SetMandantSelector(Dralalio.Controls.CtrlSelectionMandant mandSelCtrl)
        {
            _mandSelCtrl = mandSelCtrl;
        } // func.


        // function is set bye the caller of Initialize
        public void SetSelectionButtonEnabling(bool bValue)
        {
            butKostStelleAuswahl.Enabled = bValue;
        } // func.


        /// <summary>
        /// Getting the current value from control
        /// </summary>
        /// <returns></returns>
        public string GetTextValue()
        {
            return uteKostStelle.Text;
        }
    } // cs.
}
