// Added for the build: the Archive members that the hit list of UAView (026 SearchReport) calls in
// forms the tree lacks. Each works on the existing parts of Archive:
// - DeleteArcDocument marks one document as deleted (MarkDocumentAsDeleted), which excludes it
//   from access ("dauerhaft vom Zugriff ausgeschlossen").
// - UpdateDocIndexExt writes an extended index (e.g. new document links) back to the archived
//   document through CapIndexCollection.TransferToArchive and answers with the document's UID.
// - ExportArcUdDoc2UD(uid) is the export of an archived invoice into unides capture without the
//   transfer of other documents.
// - ArcDocToExtDms hands one archived document to the product's outside export helper AD2EDE
//   ("--uid=... --user=..."), as CStack and CCapUDDocument do; without the helper it reports that
//   the file was not found.
using System;
using System.Diagnostics;
using System.IO;
using Dralalio.UACommon.ExtendedDocIndex;
using UAManagement;

namespace Dralalio.Common
{
    public partial class Archive
    {
        public BoolResult DeleteArcDocument(string sUidThis)
        {
            CManageError err;
            bool b = MarkDocumentAsDeleted(new string[] { sUidThis }, out err);
            return new BoolResult { Result = b, Error = err };
        }

        public StringResult UpdateDocIndexExt(string sDocUID, CapIndexCollection capIndex)
        {
            if (capIndex == null || string.IsNullOrEmpty(sDocUID))
                return new StringResult("", "Es wurde kein Index übergeben.");
            if (capIndex.TransferToArchive(sDocUID))
                return new StringResult(sDocUID);
            string sMsg = "";
            foreach (Exception ex in capIndex.LastExceptions)
                sMsg += ex.Message + Environment.NewLine;
            return new StringResult("", string.IsNullOrEmpty(sMsg) ? "Der Index konnte nicht archiviert werden." : sMsg);
        }

        public BoolResult ExportArcUdDoc2UD(string sArcDocUid)
        {
            return ExportArcUdDoc2UD(sArcDocUid, false);
        }

        public BoolResult ArcDocToExtDms(string sArcDocUid)
        {
            string sExe = _UserContext.Data.SystemContext.Data.DirectoryContext.Exe.AD2EDE;
            if (string.IsNullOrEmpty(sExe) || !File.Exists(sExe))
                return new BoolResult(false, string.Concat("Die Datei \"", sExe, "\" konnte nicht gefunden werden."));
            try
            {
                UAManagement.Helpers.Blowfish blowFish = new UAManagement.Helpers.Blowfish("<BLOWFISH_KEY>");
                string cryptText = blowFish.Encrypt(_UserContext.Data.StrKuerzel + ";" + _UserContext.Data.StrPasswd);
                using (Process p = Process.Start(sExe, string.Format("--uid={0} --user={1}", sArcDocUid, cryptText)))
                {
                    p.WaitForExit();
                    if (p.ExitCode != 0)
                        return new BoolResult(false, string.Format("Der Export endete mit dem Code {0}.", p.ExitCode));
                }
                return new BoolResult(true);
            }
            catch (Exception ex)
            {
                return new BoolResult(false, ex.Message);
            }
        }
    }
}
