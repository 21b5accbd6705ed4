/*
 * Holds one mandant preference record's values, with an Error that is null when no error occurred.
 */
namespace UAManagement.Fibu
{
    internal class MandPrefInfo : IManageInfo
    {
        public int MANDANT { get; set; }
        public string SCHLUSSEL { get; set; }
        public string WERT { get; set; }
        public int KANZLEI { get; set; }
        public string XML_SETTINGS { get; set; }
        public CManageError Error { get; set; }
    }
}
