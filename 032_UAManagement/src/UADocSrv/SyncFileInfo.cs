/*
 * Plain, settable record of a file's name, last write time, length and subdirectory, with no logic
 * of its own.
 */
using System;
using System.Data.Odbc;
using UAManagement;

namespace UADocSrv
{
    public class SyncFileInfo
    {
        public string FileName { get; set; }
        public DateTime LastWriteTime { get; set; }
        public long Length { get; set; }
        public string SubDir { get; set; }
    }
}
