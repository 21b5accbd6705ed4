/*
 * Sets up a sub-account record by filling the inherited UKNRInfo fields. BETRIEBNR is always 0 and
 * FIBU is the integer of the FIBUState. The two constructors differ only in whether SK_NR is given
 * as int or long.
 */
using UAManagement.Fibu;
using UAManagement.Helpers;
using UAManagement.Wawi;

namespace UAManagement.CAbgleich
{
    /// <summary>
    /// Unterkonto
    /// </summary>
    public class CUnterkonto : UKNRInfo
    {
        public CUnterkonto(int nMandNr, int nKanzlei, FIBUState fibu, int nSK_NR, int nUKNR, string sBezeichnung)
        {
            this.BETRIEBNR = 0;
            this.FIBU = (int)fibu;
            this.KANZLEI = nKanzlei;
            this.MANDNR = nMandNr;
            this.SK_NR = nSK_NR;
            this.UKNR = nUKNR;
            this.BEZEICHNUNG = sBezeichnung;
        }

        public CUnterkonto(int nMandNr, int nKanzlei, FIBUState fibu, long nSK_NR, int nUKNR, string sBezeichnung)
        {
            this.BETRIEBNR = 0;
            this.FIBU = (int)fibu;
            this.KANZLEI = nKanzlei;
            this.MANDNR = nMandNr;
            this.SK_NR = nSK_NR;
            this.UKNR = nUKNR;
            this.BEZEICHNUNG = sBezeichnung;
        }
    }
}
