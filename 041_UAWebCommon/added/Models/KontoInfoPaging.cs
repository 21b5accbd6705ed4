// Added: the paged account lists of the management service (042 SachKontenController) were
// missing. Written from their callers: one page of accounts, the number of all accounts that
// match, and the error when the page could not be read.
using UAManagement;
using UAManagement.Fibu;

namespace UAWebCommon.Models
{
    /// <summary>One page of personal accounts (debtors/creditors).</summary>
    public class PersonenKontoInfoPaging
    {
        public PersonenKontoInfo[] PersonenKonten { get; set; }
        public int TotalRecordsCount { get; set; }
        public CManageError Error { get; set; }
    }

    /// <summary>One page of general ledger accounts.</summary>
    public class SachKontoInfoPaging
    {
        public SachKontoInfo[] SachKonten { get; set; }
        public int TotalRecordsCount { get; set; }
        public CManageError Error { get; set; }
    }
}
