/*
 * Holds one MANDANTENRECHTE row, as filled by MandantenRechte.GetByFibu, plus an IManageInfo error
 * slot.
 */
namespace UAManagement.Fibu
{
    public class MandantenRechteInfo : IManageInfo
    {
        public string KUERZEL { get; set; }
        public int MANDANT { get; set; }
        public int FIBU { get; set; }
        public int KANZLEI { get; set; }
        // IManageInfo Member
        public CManageError Error { get; set; }
    }
}
