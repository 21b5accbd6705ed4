/*
 * Stores and reads workflow job files on the document server, in a folder chosen by WF_MODUL:
 * WF\Rechnungswesen or WF\Allgemein. CopyJob reads a job's DLL and its sibling .cs and .xoml files
 * from local disk and uploads them under the workflow name. GetJob fetches one item back from the
 * same folder layout. The listing methods ask DocSrvManager.GetJobList for the matching storage
 * location.
 */
using System;
using UAManagement;
using UAManagement.Interfaces;
using System.IO;
using Dralalio.Context;

namespace common_cs
{
    public class DocSrvJobPoolProvider : IJobPoolProvider
    {
        private CSystemContext _sysContext = null;

        public DocSrvJobPoolProvider(CSystemContext sysContext)
        {
            _sysContext = sysContext;
        }

        public BoolResult CopyJob(string jobItemDLL, string sWFName, WF_MODUL storagelocation)
        {
            BoolResult br = new BoolResult(false);

            try
            {
                string sJobItemDir = string.Empty;

                // Any other WF_MODUL value leaves the folder empty, so Path.Combine places the
                // items directly at the root of the general file area.
                switch (storagelocation)
                {
                    case WF_MODUL.Rechungswesen:
                        sJobItemDir = Path.Combine("WF", "Rechnungswesen");
                        break;
                    case WF_MODUL.Allgemein:
                        sJobItemDir = Path.Combine("WF", "Allgemein");
                        break;
                    default:
                        break;
                }

                try
                {
                    // Target names come from sWFName through Path.GetFileName, so any directory
                    // part is dropped. For sWFName C:\tmp\Invoice.dll in Allgemein, the items
                    // become WF\Allgemein\Invoice.dll, Invoice.cs and Invoice.xoml, all with
                    // creator SU. A missing local file makes File.ReadAllBytes throw, which stops
                    // the remaining uploads.
                    _sysContext.Data.DocSrvManager.AddGeneralFileItem(File.ReadAllBytes(jobItemDLL), Path.Combine(sJobItemDir, Path.GetFileName(sWFName)), "SU");
                    _sysContext.Data.DocSrvManager.AddGeneralFileItem(File.ReadAllBytes(Path.ChangeExtension(jobItemDLL, "cs")), Path.Combine(sJobItemDir, Path.ChangeExtension(Path.GetFileName(sWFName), "cs")), "SU");
                    _sysContext.Data.DocSrvManager.AddGeneralFileItem(File.ReadAllBytes(Path.ChangeExtension(jobItemDLL, "xoml")), Path.Combine(sJobItemDir, Path.ChangeExtension(Path.GetFileName(sWFName), "xoml")), "SU");
                }
                catch(Exception ex)
                {
                    br.Result = false;
                    br.Error = new CManageError(ex.ToString());
                }
            }
            catch (Exception ex)
            {
                br.Result = false;
                br.Error = new CManageError(ex.ToString());
            }
            // Success is derived from the absence of an error, so the result is true exactly when
            // neither catch block ran.
            if (br.Error == null)
                br.Result = true;

            return br;
        }

        /// <summary>
        /// Reads the list from the rechungswesen storage location on the server, not from a local
        /// folder.
        /// </summary>
        public string[] GetUnidesJobs()
        {
            return _sysContext.Data.DocSrvManager.GetJobList(UADocSrv.Storagelocation.storagelocation_rechungswesen);
        }

        public string[] GetCaptureJobs()
        {
            return _sysContext.Data.DocSrvManager.GetJobList(UADocSrv.Storagelocation.storagelocation_allgemein);
        }

        public ByteResult GetJob(string sJobName, WF_MODUL storagelocation)
        {
            ByteResult br = new ByteResult(new byte[0]);

            string sJobItemDir = string.Empty;

            switch (storagelocation)
            {
                case WF_MODUL.Rechungswesen:
                    // Only the file name part of sJobName is kept. An unknown WF_MODUL leaves the
                    // path empty, and the empty string is then passed to GetGeneralFileItem.
                    sJobItemDir = Path.Combine("WF", "Rechnungswesen", Path.GetFileName(sJobName));
                    break;
                case WF_MODUL.Allgemein:
                    sJobItemDir = Path.Combine("WF", "Allgemein", Path.GetFileName(sJobName));
                    break;
                default:
                    break;
            }

            return _sysContext.Data.DocSrvManager.GetGeneralFileItem(sJobItemDir);
        }
    }
}
