// Added for the build: one row of SYS_WORKING_SYSTEM_FOLDERS and the result shell that
// SysWorkingSystemFolders.GetByLowerThan returns (rows plus one error); not in the snapshot.
using System;

namespace UAManagement.SystemClasses
{
    public class SysWorkingSystemFolderInfo
    {
        public string sFOLDER_ID { get; set; }
        public DateTime dtERSTELLT { get; set; }
    }

    public class SysWorkingSystemFolderInfos : IManageInfo
    {
        public SysWorkingSystemFolderInfo[] Result { get; set; }
        public CManageError Error { get; set; }
    }
}
