/*
 * Holds six related values passed along with a process; the constructor fills them all at once,
 * and public setters allow later changes.
 */
namespace common_cs
{
    /// <summary>
    /// Bei BankI-Vorgängen werden über diese Info weitere Werte transportiert
    /// 
    /// </summary>
    public class VorgangInfo
    {
        public string VorgangsID { get; set; }
        public string Absender { get; set; }
        public string Empfaenger { get; set; }
        public bool FetchBackAnfrage { get; set; }
        public bool IsAnfrage { get; set; }
        public string FolderID { get; set; }

        /// <summary>
        /// Arguments map one-to-one onto the properties in the same order; none is checked, so
        /// nulls are stored as given.
        /// </summary>
        public VorgangInfo(string sVorgangsId, string sAbsender, string sEmpfaenger, bool bFetchBackAnfrage, bool bIsAnfrage, string sFolderId)
        {
            VorgangsID = sVorgangsId;
            Absender = sAbsender;
            Empfaenger = sEmpfaenger;
            FetchBackAnfrage = bFetchBackAnfrage;
            IsAnfrage = bIsAnfrage;
            FolderID = sFolderId;
        }
    }
}
