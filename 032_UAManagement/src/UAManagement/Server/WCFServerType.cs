using System;
using System.Data.SqlTypes;

namespace UAManagement.Server
{
    /// <summary>
    /// Roles are bits, so one host can carry several: WCFJobServer | UADocSrv is 9.
    /// </summary>
    [Flags]
    public enum WCFServerType : int
    {
        WCFJobServer = 1,

        ScanClientWeb = 2,

        WCFApproveServer = 4,

        UADocSrv = 8,
        // Added for callers that use these names.
        NOT_SET = 0,
        // A job kind no job-server job carries: JobAccess moves every fetched job unless it is one.
        UNI_ARCHIV_LOCAL_JOB = 32
    }
}
