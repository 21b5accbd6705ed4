/*
 * Bit flags for server kinds; values 1, 2 and 4 combine, e.g. 3.
 */
using System;

namespace UAManagement.Server
{
    [Flags]
    public enum WCFServerType
    {
        WCFJobServer = 1,
        ScanClientWeb = 2,
        WCFApproveServer = 4
    }
}
