// Parts of CFolder and CCapUDDocument for the thumbnail control (037 UAThmbCtrl.ScanOcrAndArchive "Scannen" on a
// folder or document node): scan through UAScan like CStack.Scan does, then add the scanned files
// with the file import of the folder (new documents) or of the document (new pages at its end).
using System;
using System.Collections.Generic;
using System.Linq;
using Dralalio.Common;
using Dralalio.Context;
using UAManagement;

namespace Dralalio.UACommonUD
{
    internal static class ScanImport
    {
        /// <summary>
        /// Scans into tmpDir and hands the files, grouped by their colour type, to add.
        /// Returns 0 when the scan is done (also when it ended without OK, as CStack.Scan does),
        /// -2 when files could not be added, -100 on an exception.
        /// </summary>
        internal static int Run(IntPtr handle, bool autoRemoveBlanks, int lenBlankPages, string tmpDir, CUserContext userContext, Func<List<string>, AdjustColorType, bool> add)
        {
            try
            {
                UAScan.AutoRemoveBlanks = autoRemoveBlanks;
                UAScan.LenBlankPages = lenBlankPages;
                UAScan.Handle = handle;

                ScanStatus status = UAScan.Scan(tmpDir, userContext);
                userContext.Data.SCAN_CURRENTNR = UAScan.LastScanNr;
                if (status != ScanStatus.OK)
                    return 0;

                bool ok = true;
                foreach (var group in UAScan.FileListWithColorType.GroupBy(kv => kv.Value))
                    ok &= add(group.Select(kv => kv.Key.FullName).ToList(), group.Key);
                UAScan.ReleaseFileList();
                return ok ? 0 : -2;
            }
            catch (Exception)
            {
                return -100;
            }
        }
    }

    public partial class CFolder
    {
        /// <summary>Scans and adds the scanned files as new documents of the folder.</summary>
        public int Scan(IntPtr handle, bool AutoRemoveBlanks, int LenBlankPages, string tmpDir)
        {
            return ScanImport.Run(handle, AutoRemoveBlanks, LenBlankPages, tmpDir, _UserContext,
                (files, colorType) => AddFile(files, true, colorType));
        }
    }

    public partial class CCapUDDocument
    {
        /// <summary>Scans and adds the scanned files as pages at the end of the document.</summary>
        public int Scan(IntPtr handle, bool AutoRemoveBlanks, int LenBlankPages, string tmpDir)
        {
            return ScanImport.Run(handle, AutoRemoveBlanks, LenBlankPages, tmpDir, _UserContext,
                (files, colorType) =>
                {
                    List<string> lstErrors = new List<string>();
                    return AddFile(files, true, ref lstErrors, null, colorType);
                });
        }
    }
}
