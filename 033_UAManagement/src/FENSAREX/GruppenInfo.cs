/*
 * Holds one GRUPPE row with its global rights, optional folder rights, inactive flag and the
 * producing call's error.
 */
namespace UAManagement.FENSAREX 
{
    public class GruppenInfo : IManageInfo
    {

        public string NAME { get; set; }
        public string BESCHR { get; set; }
        public GlobaleRechteInfo RECHTE { get; set; }
        public CManageError Error { get; set; }
        public RechteInfo[] OrdnerRechte { get; set; }
        public int  INAKTIV { get; set; }
    }
}
