// Added for the build: one row of SYS_DOWNLOADABLE_CONTENTS and the list of such rows with one
// error, which the snapshot lacks. Written from DownloadableContentLib (columns, types) and the
// callers in the job server and web services (ERROR, ENTRY_LIST); passed over WCF as plain
// public properties.
using System;
using System.Collections.Generic;

namespace UAManagement.DownloadableContent
{
    public class DownloadableContentInfo
    {
        public string FOLDER_REFERENCE_ID { get; set; }
        public string RECEIVER_ID { get; set; }
        public int MANDNR { get; set; }
        public int FIBU { get; set; }
        public int KANZLEI { get; set; }
        public int BETRIEBNR { get; set; }
        public string JOB_SERVER_ID { get; set; }
        public string DOWNLOAD_NAME { get; set; }
        public DownloadableContentType CONTENT_TYPE { get; set; }
        public DownloadableContentSystem CONTENT_SYSTEM { get; set; }
        public DateTime TIME_STAMP { get; set; }
        public int UNSEEN_BY_USER { get; set; }
        public DownloadableContentState CONTENT_STATE { get; set; }
        public string WORKING_JOB_ID { get; set; }
        public CManageError ERROR { get; set; }
    }

    public class DownloadableContentInfos
    {
        public List<DownloadableContentInfo> ENTRY_LIST { get; set; }
        public CManageError ERROR { get; set; }
    }
}
