// Added for the build: CDocument.AddFile(name, stream), which the approval service calls to attach
// an uploaded file to the workflow's document (AddFile2Workflow), written from that caller. The
// file becomes a new last page of the document, stored as the page's original file item; the
// result is that file item's SYS_ID (the caller finds the new page by page.DocFile.Data.SYS_ID),
// or an empty string when the page or its file could not be created. The file is stored under
// its own name (DATEINAME), written by the document's user, or "SU" when the document has none.
using System.IO;
using Dralalio.UACommonUD;
using UAManagement;

namespace ApproveService
{
    internal static class CDocumentAddFile
    {
        public static string AddFile(this CDocument document, string sFileName, Stream source)
        {
            string sTempDir = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sTempDir);
            try
            {
                string sFile = Path.Combine(sTempDir, Path.GetFileName(sFileName));
                using (FileStream fs = File.Create(sFile))
                {
                    source.CopyTo(fs);
                }

                string sKuerzel = document.UserContext != null ? document.UserContext.Data.StrKuerzel : "SU";
                CPage page = CPage.AddNew(document.SystemContext.Data.GetBaseSystemContext(), document.Guid, document.ItemCollection.Count + 1);
                if (page == null || !page.AddFileItem(new FileInfo(sFile), DOK_ART.ORIGINAL, sKuerzel) || page.DocFile == null)
                    return string.Empty;

                document.Add(page, false);
                document.SaveToDB();
                return page.DocFile.Data.SYS_ID;
            }
            finally
            {
                try
                {
                    Directory.Delete(sTempDir, true);
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
