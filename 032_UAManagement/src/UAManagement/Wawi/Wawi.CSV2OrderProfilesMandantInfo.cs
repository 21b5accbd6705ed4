/*
 * Pairs a MANDANTENNR, KANZLEI and FIBU key with an assigned profile's ID and name and its watch
 * settings. It has the same fields as CSV2OrderProfileModelInfo, minus BESCHR and
 * VolleBezeichnung.
 */
using System.Data.Odbc;

namespace UAManagement.Wawi
{
    public class CSV2OrderProfilesMandantInfo
    {
        public string ID { get; set; }
        public int MANDANTENNR { get; set; }
        public int KANZLEI { get; set; }
        public int FIBU { get; set; }
        public string CSV2ORDER_PROFILE_ID { get; set; }
        public string CSV2ORDER_PROFILENAME { get; set; }
        public string WATCH_DIR { get; set; }
        public int IMPORT_TYPE { get; set; }
        public int WATCHER_TIMEOUT { get; set; }
        public string FILE_FILTER { get; set; }
    }
}
