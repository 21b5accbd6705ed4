/*
 * Passes the chosen bank account record to handlers of a selection event; the value is fixed at
 * construction and may be null.
 */
using System;
using System.Windows.Forms;
using UAManagement.Fibu;

namespace Dralalio
{
    public class KontoSelectedEventArgs : System.EventArgs
    {
        public MandBankKontenInfo SelectedKonto
        {
            get { return _selectedKonto; }
        }

        MandBankKontenInfo _selectedKonto = null;
        public KontoSelectedEventArgs(MandBankKontenInfo selectedKonto)
        {
            _selectedKonto = selectedKonto;
        }
    }
}
