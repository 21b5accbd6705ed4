/*
 * Plain record for one SYS_WIADOK_DATA row: an ID, the four mandant keys and a transaction ID.
 */
namespace UAManagement.Fibu
{
    public class SysWiaDokDataInfo
    {
        public string ID { get; set; }
        public int MANDANTENNR { get; set; }
        public int KANZLEI { get; set; }
        public int FIBU { get; set; }
        public int BETRIEBNR { get; set; }
        public string TRANSACTION_ID { get; set; }
    }
}
