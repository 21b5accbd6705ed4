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
    }
}
