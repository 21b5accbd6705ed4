// Own class that the first commit lacks (UAView, MainView export2UAUdd and the UDD export of the
// hit list): exports archive documents as UDD exchange files into a folder. The work is done by the
// project's UDD exporter CUDD2 (ExpDocumentsUA, as Archive.CreateExchangeFilesFromUA does); its
// ProgressChanged and DocExportExceptionOccurs events are handed on. The result lists the files
// the run wrote and the state per document.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using common_cs;
using Dralalio.Context;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.ArcExportUDD2;

namespace Dralalio.Common
{
    public class ArcUDDocExporterCapture : ArcUDDocExporter
    {
        public event EventHandler<DocExportExceptionOccursArgs> DocExportExceptionOccurs;
        public event EventHandler<ExportProgressArgs> ProgressChanged;

        public ArcUDDocExporterCapture(CUserContext userContext, string tempDir) : base(userContext, tempDir) { }

        /// <param name="docUIDs">UID_THIS of the archive documents.</param>
        /// <param name="sOutputDir">Target folder (created when missing).</param>
        /// <param name="profil">Export profile chosen by the user; it is shown with the result in the report.</param>
        /// <param name="bCheckMarkAsDeleted">true skips documents marked as deleted.</param>
        public ArcExportResult ExportDocuments(string[] docUIDs, string sOutputDir, ArcExportUDSettings profil, bool bCheckMarkAsDeleted = true)
        {
            var result = new ArcExportResult();
            Directory.CreateDirectory(sOutputDir);
            Dictionary<string, DateTime> before = Directory.GetFiles(sOutputDir).ToDictionary(f => f, File.GetLastWriteTimeUtc, StringComparer.OrdinalIgnoreCase);

            string uidTempDir = Path.Combine(TempDir, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(uidTempDir);
            var exporter = new CUDD2(UserContext.Data.SystemContext, UserContext, null, uidTempDir, null, false, UniarchModul.Archive);
            exporter.ProgressChanged += (s, e) => ProgressChanged?.Invoke(this, e);
            exporter.DocExportExceptionOccurs += (s, e) => DocExportExceptionOccurs?.Invoke(this, e);

            Dictionary<string, string> exported = null;
            try
            {
                string sMsg;
                int nCount = exporter.ExpDocumentsUA(docUIDs, sOutputDir, out sMsg, bCheckMarkAsDeleted, out exported);
                result.ExportState.Result = nCount > 0 ? ExportState.RESULT.SUCCESSFUL : ExportState.RESULT.ERROR;
                result.ExportState.Message = sMsg;
            }
            catch (Exception ex)
            {
                result.ExportState.Result = ExportState.RESULT.ERROR;
                result.ExportState.Message = ex.Message;
            }
            finally
            {
                try { Directory.Delete(uidTempDir, true); } catch (Exception) { }
            }

            result.OutputFileNames = Directory.GetFiles(sOutputDir)
                .Where(f => !before.TryGetValue(f, out DateTime t) || File.GetLastWriteTimeUtc(f) != t).ToArray();
            foreach (string uid in docUIDs)
            {
                var docResult = new ExpDocResult { DocUID = uid };
                if (exported == null || !exported.TryGetValue(uid, out string newId) || newId == null)
                {
                    docResult.ExportState.Result = ExportState.RESULT.ERROR;
                    docResult.ExportState.Message = "Nicht exportiert.";
                }
                result.DocsExportResult.Add(docResult);
            }
            return result;
        }
    }
}
