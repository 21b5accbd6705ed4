// Added for the build: the fetch of an archived stapling for the document viewers (DocViewerBase
// and DocViewer in DocViewerCtrl ask their DocumentControl for the pages of a stapling by its ID).
// It goes through Archive.GetDocument, so the user's archive rights are checked as everywhere
// else; the archive hands out a stapling whole, so a fetch brings every page.
using System;
using System.IO;
using UAManagement;

namespace Dralalio.Common
{
    public partial class Archive
    {
        /// <summary>
        /// Fetches the stapling heftID into the given folders: the pages into dokPath, the full
        /// texts into txtPath, the thumbnails (with Index.dat) into thmbPath, the annotations into
        /// annPath and the index data into idxPath. nPage 0 asks for everything but the pages,
        /// nPage n (1-based) also for page n; the whole stapling comes in either case. Folders given
        /// as null (and the pages for nPage 0) go to a temporary folder that is removed afterwards.
        /// True when the archive handed the stapling out.
        /// </summary>
        public bool GetDocumentForViewer(string heftID, int nPage, string dokPath, string txtPath, string thmbPath,
            string annPath, string idxPath)
        {
            string tempRoot = Path.Combine(Path.GetTempPath(), "ArcViewerFetch_" + Guid.NewGuid().ToString("N"));
            try
            {
                string pageDir = nPage > 0 && !string.IsNullOrEmpty(dokPath) ? dokPath : Path.Combine(tempRoot, "_ocrin");
                UADocument doc;
                ResultAt<ARC_ACCESS_STATE> result = GetDocument(heftID, pageDir,
                    txtPath ?? Path.Combine(tempRoot, "_ocrout"),
                    thmbPath ?? Path.Combine(tempRoot, "thmb"),
                    annPath ?? Path.Combine(tempRoot, "rdata"),
                    idxPath ?? Path.Combine(tempRoot, "rdata"),
                    out doc);
                return result.Result == ARC_ACCESS_STATE.OK;
            }
            finally
            {
                try
                {
                    if (Directory.Exists(tempRoot))
                        Directory.Delete(tempRoot, true);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
