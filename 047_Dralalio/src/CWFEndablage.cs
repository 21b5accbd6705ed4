/*
 * Target filing data for a workflow, such as client, office, business number and recipient.
 * Archivieren copies these fields into the SYS_WF_ARC row.
 */
namespace Dralalio
{
    public class CWFEndablage
    {

        public string sEmpfaenger { get; set; }

        public string Fullname { get; set; }

        public int EmpfaengerArt { get; set; }

        public int MandNr { get; set; }

        public int Kanzlei { get; set; }

        public int BetriebNr { get; set; }

        public int Typ { get; set; }

        public string Status { get; set; }
    }
}
