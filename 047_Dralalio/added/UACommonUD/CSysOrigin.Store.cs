// Own code that the tree lacks (see CSysOrigin.cs): keeping the original of a scanned/imported
// file. The file is copied into a new subfolder (the new origin id) of the origin folder; the
// result carries the id that the page stores in ORGINAL and that LinkOriginWithPages links.
using System;
using System.Data.Odbc;
using System.IO;
using common_cs;
using Dralalio.Context;

namespace Dralalio.UACommonUD
{
    public partial class CSysOrigin
    {
        public class StoreOriginResult
        {
            public Dralalio.Common.Archive.ArchiveNewDocumentResult ArchiveResult { get; set; }
            /// <summary>Id of the stored original; null when storing failed.</summary>
            public string OriginId { get; set; }
            public string Message { get; set; }
        }

        public static StoreOriginResult Store(CSystemContext systemContext, UniarchModul modul, FileInfo file, string sErsteller, OdbcConnection con)
        {
            return Store(systemContext, modul, file, sErsteller, 0, 0, string.Empty, 0, con);
        }

        /// <summary>Keeps a copy of the file as original. The client data and the connection are
        /// not needed for the file store; the link to the document is written later
        /// (LinkOriginWithPages).</summary>
        public static StoreOriginResult Store(CSystemContext systemContext, UniarchModul modul, FileInfo file, string sErsteller, int nBetriebNr, int nMandantNr, string sMandantBeschr, int nKanzlei, OdbcConnection con)
        {
            StoreOriginResult result = new StoreOriginResult();
            if (file == null || !file.Exists)
            {
                result.ArchiveResult = Dralalio.Common.Archive.ArchiveNewDocumentResult.NO_BASEDOC;
                result.Message = "Die Datei des Originals fehlt.";
                return result;
            }

            string sOriginId = Guid.NewGuid().ToString("N").ToUpperInvariant();
            string sDir = Path.Combine(OriginRoot, sOriginId);
            try
            {
                Directory.CreateDirectory(sDir);
                file.CopyTo(Path.Combine(sDir, file.Name), false);
                result.ArchiveResult = Dralalio.Common.Archive.ArchiveNewDocumentResult.OK;
                result.OriginId = sOriginId;
            }
            catch (UnauthorizedAccessException ex)
            {
                result.ArchiveResult = Dralalio.Common.Archive.ArchiveNewDocumentResult.NO_WRITE_ACCESS;
                result.Message = ex.Message;
            }
            catch (IOException ex)
            {
                result.ArchiveResult = Dralalio.Common.Archive.ArchiveNewDocumentResult.UNKNOWN_ERROR;
                result.Message = ex.Message;
            }
            return result;
        }
    }
}
