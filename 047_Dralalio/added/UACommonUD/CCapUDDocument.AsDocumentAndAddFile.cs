// Rest of the partial class CCapUDDocument: members its callers use but the other parts do not declare
// (the constructor without position, the document as UADocument/UDDocument for archiving and printing,
// adding files as pages); written from those calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using common_cs;
using Dralalio.Common;
using UAManagement;

namespace Dralalio.UACommonUD
{
    public partial class CCapUDDocument
    {
        /// <summary>
        /// A new document placed after the parent's items.
        /// </summary>
        public CCapUDDocument(string guid, string name, IStackItem parent, UniarchModul modul)
            : this(guid, name, parent, modul, parent != null ? parent.ItemCollection.Count + 1 : 1)
        {
        }

        /// <summary>
        /// The document as UDDocument: its capture index (fields, booking, splits; target archive
        /// ZielARO when the index names none) and its pages. With bDirectAccess the pages refer to the
        /// stored files, else to copies in a temporary folder of the user.
        /// </summary>
        public UDDocument GetAsUDDocumentExt(bool bDirectAccess)
        {
            var doc = new UDDocument(_SystemContext);
            var idx = new UDDocIndex(_SystemContext);
            idx.LoadFromDB(_SystemContext, Guid);
            if (string.IsNullOrEmpty(idx.FolderNameIntern))
                idx.FolderNameIntern = ZielARO;
            doc.SetDocIndex(idx);
            doc.GetExternDocIndex().DocUID = Guid;
            doc.DocPages = GetPageUnions(bDirectAccess);
            return doc;
        }

        /// <summary>
        /// The document as UADocument: its index fields (target archive ZielARO when the index names
        /// none) and its pages, as in GetAsUDDocumentExt.
        /// </summary>
        public UADocument GetAsUADocumentExt(bool bDirectAccess)
        {
            var doc = new UADocument();
            var idx = new UADocIndex();
            UADocIndex.SetUADocIndexByCapIndexCollection(_SystemContext.Data.GetBaseSystemContext(), Guid, idx);
            if (string.IsNullOrEmpty(idx.FolderNameIntern))
                idx.FolderNameIntern = ZielARO;
            doc.SetDocIndex(idx);
            doc.DocPages = GetPageUnions(bDirectAccess);
            return doc;
        }

        private List<PAGE_UNION> GetPageUnions(bool bDirectAccess)
        {
            IEnumerable<CPage> pages = ItemCollection.OfType<CPage>();
            if (bDirectAccess)
                return pages.Select(p => p.GetAs_PAGE_UNION()).ToList();

            var temp = new DirectoryInfo(Path.Combine(_UserContext.Data.DEF_TMP, Guid + "_" + System.Guid.NewGuid().ToString("N")));
            temp.Create();
            return pages.Select(p => p.GetAs_PAGE_UNION(temp)).ToList();
        }

        /// <summary>
        /// Adds the files as pages at the end of the document: a PDF page by page as TIFF images
        /// (asking for a password when a dialog is given), a multi-page TIFF page by page, a TIFF in
        /// colorType, other files as they are. Files that give no page are listed in lstErrors.
        /// </summary>
        public bool AddFile(List<string> filenames, bool bShowProgress, ref List<string> lstErrors, UAPasswordInput passwdDialog, AdjustColorType? colorType = null)
        {
            if (lstErrors == null)
                lstErrors = new List<string>();
            bool bOk = true;
            var baseContext = _SystemContext.Data.GetBaseSystemContext();
            string sKuerzel = _UserContext.Data.StrKuerzel;
            var temp = new DirectoryInfo(Path.Combine(_UserContext.Data.DEF_TMP, System.Guid.NewGuid().ToString("N")));
            temp.Create();
            int nProgress = bShowProgress ? _SystemContext.Resources.ProgressInfo.Start(1L, 0L, filenames.Count, "Dateien hinzufügen", false) : 0;
            try
            {
                foreach (string filename in filenames)
                {
                    if (bShowProgress)
                        _SystemContext.Resources.ProgressInfo.Step(nProgress, -1L, Path.GetFileName(filename), false);

                    List<string> pageFiles = GetPageFiles(filename, temp.FullName, passwdDialog != null, colorType);
                    if (pageFiles.Count == 0)
                    {
                        lstErrors.Add(string.Format("Die Datei '{0}' konnte nicht hinzugefügt werden.", filename));
                        bOk = false;
                        continue;
                    }
                    foreach (string pageFile in pageFiles)
                    {
                        CPage page = CPage.AddNew(baseContext, Guid, ItemCollection.Count + 1);
                        if (page == null || !page.AddFileItem(new FileInfo(pageFile), DOK_ART.DOC, sKuerzel))
                        {
                            lstErrors.Add(string.Format("Eine Seite der Datei '{0}' konnte nicht angelegt werden.", filename));
                            bOk = false;
                            continue;
                        }
                        Add(page, false);
                    }
                }
                SaveToDB();
            }
            finally
            {
                if (bShowProgress)
                    _SystemContext.Resources.ProgressInfo.Stop(nProgress);
                try
                {
                    temp.Delete(true);
                }
                catch (IOException)
                {
                }
            }
            return bOk;
        }

        private static List<string> GetPageFiles(string filename, string sTempDir, bool bAllowAskUserPwd, AdjustColorType? colorType)
        {
            if (!File.Exists(filename))
                return new List<string>();
            if (ImageHelper.IsPDF(filename))
            {
                FileConverterReturnCodes code = FileConverterReturnCodes.OK;
                return colorType.HasValue
                    ? ImageHelper.ConvertPDF(sTempDir, filename, null, ref code, bAllowAskUserPwd, colorType.Value)
                    : ImageHelper.ConvertPDF(sTempDir, filename, null, ref code, bAllowAskUserPwd);
            }
            if (ImageHelper.IsMultiTIFF(filename))
                return ImageHelper.ConvertMultiTiff(sTempDir, filename, colorType ?? AdjustColorType.None);
            if (colorType.HasValue && ImageHelper.IsTiffExtension(filename))
            {
                string sOut = Path.Combine(sTempDir, System.Guid.NewGuid().ToString("N") + ".tif");
                if (ImageHelper.AdjustColorTypeOnTiff(filename, sOut, colorType.Value))
                    return new List<string> { sOut };
            }
            return new List<string> { filename };
        }
    }
}
