// Missing own type: the result table of ArcSearchJournal.BuildDataTable. The journal search differs
// from the archive search only in its result columns (the journal system fields, which the caller
// passes in); the paging, count and summary query is that of SuchTabTypedPaging, so this class
// hands everything to it.
using System;
using System.Collections.Specialized;
using UAManagement.Archiv;
using common_cs;

namespace Dralalio
{
    public class JournalTabTypedPaging : SuchTabTypedPaging
    {
        public JournalTabTypedPaging(FelderbeschrBase[] resFields, Tuple<FelderbeschrBase, string>[] tDataFilter, string sCustomFilter, int iLimit,
            bool bSearchAllRevisionDocs, STT_GLB_SETTINGS userContext, bool bSilentMode, int limitFrom, int limitTo, string customPagingOrderSQL,
            NameValueCollection igSummeries = null, bool bFillDataRows = true, bool bFillSummeryRows = true)
            : base(resFields, tDataFilter, sCustomFilter, iLimit, bSearchAllRevisionDocs, userContext, bSilentMode, limitFrom, limitTo,
                   customPagingOrderSQL, igSummeries, bFillDataRows, bFillSummeryRows)
        {
        }
    }
}
