// Added for the build: the workflow synchronisation the job server runs before it lists or starts
// workflows (ServiceUA.SyncWorkflows), written from that caller. It copies the job dlls of the job
// pool (document server or DEF_DATA, see CHelpers.CreateJobPoolProvider) with their .xoml/.rules
// files into the server's workflow directory, below Rechnungswesen and Allgemein as the workflow
// lists read them, and reports each workflow it writes.
using System;
using System.IO;
using System.Linq;
using common_cs;

namespace UAServiceLib
{
    public class StatusInfoEventArgs : EventArgs
    {
        public StatusInfoEventArgs(string sInfo)
        {
            Info = sInfo;
        }

        public string Info { get; private set; }
    }

    public class SyncWorkflows
    {
        public event EventHandler<StatusInfoEventArgs> StatusInfo;

        /// <summary>
        /// Writes every pool workflow that is missing in sWorkflowDirectory or differs from it.
        /// Write errors (e.g. UnauthorizedAccessException) reach the caller.
        /// </summary>
        public void Synchronize(IJobPoolProvider pool, string sWorkflowDirectory)
        {
            string sRoot = CHelpers.CleanPath(sWorkflowDirectory);
            SyncModul(pool, pool.GetUnidesJobs(), WF_MODUL.Rechungswesen, Path.Combine(sRoot, "Rechnungswesen"));
            SyncModul(pool, pool.GetCaptureJobs(), WF_MODUL.Allgemein, Path.Combine(sRoot, "Allgemein"));
        }

        private void SyncModul(IJobPoolProvider pool, string[] jobs, WF_MODUL modul, string sTargetDir)
        {
            foreach (string sJob in jobs ?? new string[0])
            {
                string sDll = Path.GetFileName(sJob);
                bool bWritten = false;
                foreach (string sFile in new[] { sDll, Path.ChangeExtension(sDll, "xoml"), Path.ChangeExtension(sDll, "rules") })
                {
                    UAManagement.ByteResult data = pool.GetJob(sFile, modul);
                    if (data == null || data.Result == null || data.Result.Length == 0)
                        continue;

                    string sTarget = Path.Combine(sTargetDir, sFile);
                    if (File.Exists(sTarget) && File.ReadAllBytes(sTarget).SequenceEqual(data.Result))
                        continue;

                    Directory.CreateDirectory(sTargetDir);
                    File.WriteAllBytes(sTarget, data.Result);
                    bWritten = true;
                }
                if (bWritten && StatusInfo != null)
                    StatusInfo(this, new StatusInfoEventArgs(sDll));
            }
        }
    }
}
