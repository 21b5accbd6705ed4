/*
 * Declares an interface for the four integer keys MANDNR, KANZLEI, FIBU and BETRIEBNR, and a plain
 * data class that implements it and L1IManageInfo and adds NR and BEZEICHNUNG. The class holds
 * only auto-properties, so it validates nothing.
 */
using Dralalio.L1;

namespace Dralalio.L1
{
    public interface L1IMandantIdentification
    {
        int MANDNR { get; set; }
        int KANZLEI { get; set; }
        int FIBU { get; set; }
        int BETRIEBNR { get; set; }
    }
    public class L1KontoInfoBase: L1IManageInfo, L1IMandantIdentification
    {
        public int MANDNR { get; set; }
        public int KANZLEI { get; set; }
        public int FIBU { get; set; }
        public int BETRIEBNR { get; set; }
        public int NR { get; set; }
        public string BEZEICHNUNG { get; set; }
        public L1CManageError Error { get; set; }
    }
}
