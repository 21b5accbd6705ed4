/*
 * Holds one MAND_BANKKONTEN row. The parameterless constructor leaves ID null, the five-argument
 * one takes an existing ID, and the four-argument one creates a new ID as a GUID in "N" format,
 * which is 32 hex digits without hyphens.
 */
using System;
using UAManagement.Helpers;

namespace UAManagement.Fibu
{
    public class MandBankKontenInfo
    {
        public MandBankKontenInfo()
        {
        }
        public MandBankKontenInfo(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, string sID)
        {
            ID = sID;
            MANDNR = nMandNr;
            KANZLEI = nKanzlei;
            BETRIEBNR = nBetriebNr;
            FIBU = nFibu;
        }
        public MandBankKontenInfo(int nMandNr, int nKanzlei, int nBetriebNr, int nFibu)
        {
            // A generated ID is never empty, so MandBankKonten.Create always runs its existence
            // check for such an object.
            ID = Guid.NewGuid().ToString("N");
            MANDNR = nMandNr;
            KANZLEI = nKanzlei;
            BETRIEBNR = nBetriebNr;
            FIBU = nFibu;
        }

        public string ID { get; set; }
        public int MANDNR { get; set; }
        public int KANZLEI { get; set; }
        public int BETRIEBNR { get; set; }
        public int FIBU { get; set; }
        public string NAME { get; set; }
        public string IBAN { get; set; }
        public string BIC { get; set; }
        public int KONTONR { get; set; }
        public string BLZ { get; set; }
    }
}
