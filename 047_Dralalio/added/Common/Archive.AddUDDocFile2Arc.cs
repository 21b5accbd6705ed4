// Missing own member: Archive.AddUDDocFile2Arc, called by Archive.ImportDatevBelege (Archive.DeleteMarksAndAddFiles.cs)
// with the page files of one receipt, its index fields, no extra fields, no target folder, auto-OCR
// as configured, KI learning on and OriginStoreOptions.DEFAULT. Written from that caller and its
// neighbours AddUADocFile2Arc (Archive.DatevImport.cs) and AddFile2ArcDok (Archive.DeleteMarksAndAddFiles.cs): a new UDDocument gets the
// index, each file is copied into a per-call temp folder, OCR'd when asked, added as a page, and the
// document is archived.
using System;
using System.Collections.Generic;
using System.IO;
using common_cs;
using UAManagement.Helpers;

namespace Dralalio.Common
{
    public partial class Archive
    {
        /// <param name="sarrFileNames">Files to add, one page each, in this order.</param>
        /// <param name="arrNewDocIndex">Index fields of the new document.</param>
        /// <param name="arrZusatzFelder">Further index fields; set after arrNewDocIndex (may be empty or null).</param>
        /// <param name="sZielAro">Target folder; null or empty leaves the folder to the index/archiving.</param>
        /// <param name="bAutoOcr">Run OCR on each page.</param>
        /// <param name="bWithoutKILearning">Archive without KI learning.</param>
        /// <param name="originOptions">Accepted for the caller; the archived pages are the copied source
        /// files themselves, this path keeps no separate origin (the only caller passes DEFAULT).</param>
        public AddFileResult AddUDDocFile2Arc(string[] sarrFileNames, StringKeyValuePaarInfo[] arrNewDocIndex, StringKeyValuePaarInfo[] arrZusatzFelder,
            string sZielAro, bool bAutoOcr, bool bWithoutKILearning, OriginStoreOptions originOptions)
        {
            if (sarrFileNames == null || sarrFileNames.Length == 0)
                return new AddFileResult(ArchiveNewDocumentResult.NO_DOCUMENTS_TO_ARCHIVE, null);

            string sTmpOrderPath = Path.Combine(_UserContext.Data.DEF_TMP, Guid.NewGuid().ToString("N"));
            try
            {
                UDDocument udDok = new UDDocument(_SystemContext);
                UDDocIndex idx = udDok.GetDocIndex();
                if (arrNewDocIndex != null)
                    foreach (StringKeyValuePaarInfo kv in arrNewDocIndex)
                        idx.SetIndexField(kv.DicKey, kv.DicValue);
                if (arrZusatzFelder != null)
                    foreach (StringKeyValuePaarInfo kv in arrZusatzFelder)
                        idx.SetIndexField(kv.DicKey, kv.DicValue);
                if (!string.IsNullOrEmpty(sZielAro))
                {
                    idx.FolderNameIntern = sZielAro;
                    idx.SetIndexField("SYS_ARO", sZielAro);
                }

                DirectoryInfo diOrder = Directory.CreateDirectory(sTmpOrderPath);
                DirectoryInfo diOCR = Directory.CreateDirectory(Path.Combine(sTmpOrderPath, "vt"));
                DirectoryInfo diIn = Directory.CreateDirectory(Path.Combine(sTmpOrderPath, "_ocrin"));
                DirectoryInfo diOut = Directory.CreateDirectory(Path.Combine(sTmpOrderPath, "_ocrout"));

                List<string> lstNames = new List<string>();
                foreach (string sFileName in sarrFileNames)
                {
                    string sName = FindUniqueFileName(lstNames.ToArray(), Path.GetFileName(sFileName), 0);
                    lstNames.Add(sName);
                    string sOcrInFile = Path.Combine(diIn.FullName, sName);
                    File.Copy(sFileName, sOcrInFile, true);

                    string sOcrOut = null;
                    if (bAutoOcr)
                    {
                        sOcrOut = Path.Combine(diOut.FullName, Guid.NewGuid().ToString("N") + ".txt");
                        OCR.DoOCR(_SystemContext.Data.OcrMode, sOcrInFile, sOcrOut, diOCR.FullName);
                        if (!File.Exists(sOcrOut))
                            return new AddFileResult(ArchiveNewDocumentResult.PAGE_CREATION_ERROR, null);
                    }

                    if (!udDok.AddPage(sOcrInFile, sOcrOut, null, null, null))
                        return new AddFileResult(ArchiveNewDocumentResult.PAGE_CREATION_ERROR, null);
                }

                ArchiveNewDocumentResult res = bWithoutKILearning ? ArchiveNewDocumentWithoutKILearning(udDok) : ArchiveNewDocument(udDok);
                try { diOrder.Delete(true); } catch { }
                return new AddFileResult(res, udDok);
            }
            catch
            {
                try { if (Directory.Exists(sTmpOrderPath)) Directory.Delete(sTmpOrderPath, true); } catch { }
                return new AddFileResult(ArchiveNewDocumentResult.PAGE_CREATION_ERROR, null);
            }
        }
    }
}
