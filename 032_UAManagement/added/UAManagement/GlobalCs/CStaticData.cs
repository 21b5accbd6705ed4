// Added: UAManagement.GlobalCs.CStaticData was missing (042 VorgangsController marks documents of
// a closed case as saved with it). Written from its callers: the "saved" state of a capture
// document's STAT_GESP, which the stack code of 047 writes as 1 ("als gespeichert markieren").
namespace UAManagement.GlobalCs
{
    public static class CStaticData
    {
        /// <summary>Values of the capture document's STAT_GESP.</summary>
        public enum DocState
        {
            Gespeichert = 1,
        }
    }
}
