// Added for the build: the short forms of CWFDataHelper.WriteDmsHistoryEntry that the approval
// service, the workflow activities and the escalation service call without a process type. They
// write the entry as the full form does, with process type None (0, the WF_PROCESSTYPE column's
// default); the form without a user writes under "SU" like the existing shortcut.
using System.Data.Odbc;
using Dralalio;

namespace Types
{
    public partial class CWFDataHelper
    {
        public static void WriteDmsHistoryEntry(string sWFInstanceId, string sText, WFHistoryEntryType entryType, OdbcConnection con)
        {
            WriteDmsHistoryEntry(sWFInstanceId, sText, "SU", entryType, WorkflowProcessType.None, con);
        }

        public static void WriteDmsHistoryEntry(string sWFInstanceId, string sText, string sUser, WFHistoryEntryType entryType, OdbcConnection con)
        {
            WriteDmsHistoryEntry(sWFInstanceId, sText, sUser, entryType, WorkflowProcessType.None, con);
        }
    }
}
