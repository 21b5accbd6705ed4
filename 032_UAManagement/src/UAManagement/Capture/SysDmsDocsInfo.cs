/*
 * Carries one SYS_DMS_DOC row as settable properties that SysDmsDocs fills from readers and binds
 * into its INSERT and UPDATE statements; ERSTELLT is held as text, not as a DateTime.
 */
namespace UAManagement.Capture
{
    public class SysDmsDocsInfo
    {
        public string  SYS_ID { get; set; }
        public int VERSION { get; set; }
        public string ARO { get; set; }
        public int SEG { get; set; }
        public int OFFS { get; set; }
        public int ART { get; set; }
        public int LO_ID { get; set; }
        public string DATEINAME { get; set; }
        public string MD5 { get; set; }
        public string EXTENSION { get; set; }
        public string ERSTELLT { get; set; }
        public long FILESIZE { get; set; }
        public string ERSTELLER { get; set; }
        public string PAGE_ID { get; set; }
    }
}
