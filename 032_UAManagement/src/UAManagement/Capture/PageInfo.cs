/*
 * Carries one SYS_DMS_PAGES row's four columns between Page's queries and writes.
 */
namespace UAManagement.Capture
{
    public class PageInfo
    {
        public string SYS_ID { get; set; }
        public string HEFT_ID { get; set; }
        public int POS { get; set; }
        public string ORGINAL { get; set; }
    }
}
