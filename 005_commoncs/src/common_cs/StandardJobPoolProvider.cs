/*
 * Stores compiled workflow jobs under a destination root and reads them back. CopyJob picks a WF
 * subfolder from the module value and copies the DLL with its .cs, .xoml and .rules companions
 * under the workflow's file name, reporting success as a BoolResult. GetJob reads one stored
 * file's bytes from the matching subfolder, and the two list methods return the DLLs of each
 * subfolder.
 */
using System;
using UAManagement;
using UAManagement.Interfaces;
using Dralalio.Context;
using System.IO;

namespace common_cs
{
    public class StandardJobPoolProvider : IJobPoolProvider
    {
        /// <summary>
        /// Root for every job folder; set once by the constructor.
        /// </summary>
        private string _sDestDir = string.Empty;

        public StandardJobPoolProvider(string sDestDir)
        {
            _sDestDir = sDestDir;   
        }

        public BoolResult CopyJob(string jobItemDLL, string sWFName, WF_MODUL storagelocation)
        {
            BoolResult br = new BoolResult(false);
            

            // Module values other than the two handled below store the files directly in the root.
            string sStorageLocationDir = _sDestDir;

            switch (storagelocation)
            {
                case WF_MODUL.Rechungswesen:
                    sStorageLocationDir = Path.Combine(_sDestDir, "WF", "RECHNUNGSWESEN");
                    break;
                case WF_MODUL.Allgemein:
                    sStorageLocationDir = Path.Combine(_sDestDir, "WF", "ALLGEMEIN");
                    break;
                default:
                    break;
            }

            try
            {
                if (!Directory.Exists(sStorageLocationDir))
                {
                    Directory.CreateDirectory(sStorageLocationDir);
                }

                // Path.GetFileName keeps only the file name of sWFName, so the copy lands in the
                // chosen folder; companions take the same base name, e.g. Job1.dll leads to
                // Job1.cs, Job1.xoml and Job1.rules.
                File.Copy(jobItemDLL, Path.Combine(sStorageLocationDir, Path.GetFileName(sWFName)), true);

                // The .cs copy is optional, and any exception from it is discarded.
                try
                {
                    File.Copy(Path.ChangeExtension(jobItemDLL, "cs"), Path.Combine(sStorageLocationDir, Path.ChangeExtension(Path.GetFileName(sWFName), "cs")), true);
                }
                catch
                {

                }

                // The .xoml file is required; if this throws, the DLL already copied stays in
                // place and the result carries the error.
                File.Copy(Path.ChangeExtension(jobItemDLL, "xoml"), Path.Combine(sStorageLocationDir, Path.ChangeExtension(Path.GetFileName(sWFName), "xoml")), true);

                // A missing or zero-length .rules file is skipped.
                if (File.Exists(Path.ChangeExtension(jobItemDLL, "rules")) &&
                    new FileInfo(Path.ChangeExtension(jobItemDLL, "rules")).Length > 0)
                {
                    File.Copy(Path.ChangeExtension(jobItemDLL, "rules"), Path.Combine(sStorageLocationDir, Path.ChangeExtension(Path.GetFileName(sWFName), "rules")), true);
                }
            }
            catch (Exception ex)
            {
                br.Result = false;
                br.Error = new CManageError(ex.ToString());
            }

            // Result becomes true only when no exception set Error.
            if (br.Error == null)
                br.Result = true;

            return br;
        }

        public string[] GetUnidesJobs()
        {
            return CHelpers.GetFilesFromDir(Path.Combine(_sDestDir, "WF", "Rechnungswesen"), "*.dll");
        }

        public string[] GetCaptureJobs()
        {
            return CHelpers.GetFilesFromDir(Path.Combine(_sDestDir, "WF", "Allgemein"), "*.dll");
        }

        public ByteResult GetJob(string sJobName, WF_MODUL storagelocation)
        {
            // Starts as an empty array, so a missing file yields zero bytes, not null.
            ByteResult br = new ByteResult(new byte[0]);

            string sStorageLocationDir = string.Empty;

            switch (storagelocation)
            {
                case WF_MODUL.Rechungswesen:
                    sStorageLocationDir = Path.Combine(_sDestDir, "WF", "Rechnungswesen", Path.GetFileName(sJobName));
                    break;
                case WF_MODUL.Allgemein:
                    sStorageLocationDir = Path.Combine(_sDestDir, "WF", "Allgemein", Path.GetFileName(sJobName));
                    break;
                default:
                    break;
            }

            // For an unhandled module the path stays empty, File.Exists returns false and the
            // empty array is returned.
            if (File.Exists(sStorageLocationDir))
            {
                br.Result = File.ReadAllBytes(sStorageLocationDir);
                return br;
            }
            else
                return br;
        }
    }
}
