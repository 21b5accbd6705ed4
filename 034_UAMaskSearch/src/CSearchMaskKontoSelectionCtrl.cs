/*
 * A user control that pairs a free-text account number box with a button opening the
 * DlgPersonenkonten picker for the Mandant chosen in a linked CtrlSelectionMandant. Before the
 * button works, the host must call InitializeControl and SetMandantSelector and then enable the
 * button. A click reads the selector, looks up the Mandant over ODBC to decide bLfrEqual, and on
 * OK writes the picked number into the text box that GetTextValue reads.
 */
using System;
using System.Data.Odbc;
using System.Windows.Forms;

using Dralalio.UACommonStateResult;
using Dralalio.Controls;
using Dralalio.Context;
using UAManagement.Fibu;
using Dralalio.UACommonUD;
using common_cs;

namespace UAMaskSearch
{
    public partial class CSearchMaskKontoSelectionCtrl : UserControl, IMandantDependent
    {
        private int _nFibu { get; set; }
        private int _nSA { get; set; }
        private FIBU _fIBU { get; set; }
        private CtrlSelectionMandant _mandSelCtrl { get; set; }
        private UniarchModul _modul { get; set; } = UniarchModul.NICHTSPEZIFIZIERT;
        private string _strConnectionString { get; set; } = "";
        private string _sUserKuerzel { get; set; } = "";

        public CSearchMaskKontoSelectionCtrl()
        {
            InitializeComponent();

            // Stays disabled until the host calls SetSelectionButtonEnabling(true).
            butKontoAuswahl.Enabled = false;
        }

        /// <summary>
        /// Only stores values for later clicks; nothing is queried here.
        /// </summary>
        public void InitializeControl (string sUserKuerzel, int nSA, FIBU fIBU, string sConnectionString, UniarchModul modul)
        {
            _fIBU = fIBU;
            _nSA = nSA;
            _sUserKuerzel = sUserKuerzel;
            _strConnectionString = sConnectionString;
            _modul = modul;
        }

        private void butKontoAuswahl_Click (object sender, EventArgs e)
        {
            int nMandNr = -1;
            int nKzlNr = 0;
            int nBetrNr = 0;
            bool bLfrEqual = false;

            // With no linked selector the click silently does nothing.
            if (_mandSelCtrl == null)
            {
                return;
            }

            nMandNr = _mandSelCtrl.MandantNr;
            nKzlNr = _mandSelCtrl.KanzleiNr;
            nBetrNr = _mandSelCtrl.BetriebNr;

            // The selector reports -1 when no Mandant is chosen, so the user is prompted and no
            // dialog opens.
            if (nMandNr == -1)
            {
                MessageBox.Show (this, "Bitte bestimmen Sie den Mandanten für diese Vorschlagliste.",
                                  "Mandant auswählen");
                return;
            }


            // The connection lives only for this lookup; an open or query failure throws out of
            // the click handler.
            using (OdbcConnection cnA = new OdbcConnection (_strConnectionString))
            {
                cnA.Open();
                MandantInfo mandInfo = UAManagement.Fibu.Mandant.GetById (nMandNr, nKzlNr, _nFibu, cnA);
                // A missing Mandant record leaves bLfrEqual false; only a flag value of exactly 1
                // sets it.
                if (mandInfo != null && mandInfo.LFR_NR_EQ_KTO_NR == 1)
                {
                    bLfrEqual = true;
                }
            }


            DlgPersonenkonten dlgPersn = new DlgPersonenkonten(nMandNr, nKzlNr, nBetrNr,
                                                               _fIBU, _nSA, _strConnectionString, "",
                                                               bLfrEqual, _modul);


            // Cancel keeps the current text; OK overwrites it with the dialog's Nr.
            if (dlgPersn.ShowDialog() == DialogResult.OK)
            {
                uteKontoNr.Focus();
                uteKontoNr.Text = dlgPersn.Nr.ToString();
            }
        }


        internal void ClearValue()
        {
            uteKontoNr.Text = "";
        }

        public void SetMandantSelector (CtrlSelectionMandant mandSelCtrl)
        {
            _mandSelCtrl = mandSelCtrl;
        }


        public void SetSelectionButtonEnabling (bool bValue)
        {
            butKontoAuswahl.Enabled = bValue;
        }

        public string GetTextValue()
        {
            return uteKontoNr.Text;
        }
    }
}
