/*
 * Holds one file link made of MandNr, ID, ARCHIV_ID and FILENAME, all set by the constructor;
 * afterwards only MandNr has a public setter, and the class derives from CManageError.
 */
namespace UAManagement.Archiv
{
    public class ArchivFileLinkInfo : CManageError
    {
        public int MandNr{ get; set; }
        public string ID { get; private set; }
        public string ARCHIV_ID { get; private set; }
        public string FILENAME { get; private set; }

        public ArchivFileLinkInfo(string sID, int nMandNr, string sArchivId, string sFilename)
        {
            ID = sID;
            MandNr = nMandNr;
            ARCHIV_ID = sArchivId;
            FILENAME = sFilename;
        }
    }
}
