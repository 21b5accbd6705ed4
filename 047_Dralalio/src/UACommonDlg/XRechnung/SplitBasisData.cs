/*
 * Plain property holder with no logic, used to carry the values for one split entry between
 * callers.
 */
namespace Dralalio.UACommonDlg.XRechnung
{
    /// <summary>
    /// Every string defaults to null and both long values default to 0, so an unset value reads as
    /// null or 0 rather than an empty string.
    /// </summary>
    public class SplitBasisData
    {
        public string SH { get; set; } = null;
        public string SLBU { get; set; } = null;
        public long GKonto { get; set; } = 0;
        public long UKNr { get; set; } = 0;
        public string GKonto_Bez { get; set; } = null;
        public string BUText { get; set; } = null;
        public string Kost1 { get; set; } = null;
        public string Kost1_Bez { get; set; } = null;
        public string Kost2 { get; set; } = null;
        public string Kost2_Bez { get; set; } = null;
        public string KostMenge { get; set; } = null;
        public string Belegfeld2 { get; set; } = null;
        public string WF_ID { get; set; } = null;
        public string MWSTSatz { get; set; } = null;
    }
}
