/*
 * Keeps a document as an ordered list of page records, each pointing to a document file plus
 * optional thumbnail, full-text, r-data and annotation files, together with a lazily created index
 * and an external index. Pages enter through AddPage and AddPageAtPosition, which check that the
 * named files exist (through CreatePageUnion or an inline copy of its checks) and can write a
 * thumbnail before the page is appended or inserted. The annotation methods look up a page by
 * position and pass its files to UAAnnoManagement. On success they overwrite the page's annotation
 * file with the temporary result, delete that temporary file, and store the page back into the
 * list. The obsolete properties forward to the index object held in _DocIndex.
 */
using common_cs;
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UAAnnotations;
using Dralalio.UACommon;

namespace Dralalio.Common
{
    //Metatag.UserIndexPicker
    public class UADocument
    {
        #region Parameter

        /// <summary>
        /// Parameter, die einmalig von einem externen System hinterlegt werden.
        /// </summary>
        protected ExternDocIndex                        _ExternDocIndex;

        /// <summary>
        /// Backing field for DocPath; nothing else in this class reads it.
        /// </summary>
        private string docPath;

        /// <summary>
        /// Goes through GetDocIndex, so reading or writing this creates the index with a new DocUID
        /// if none was set yet.
        /// </summary>
        [Obsolete("Bitte benutzen Sie stattdessen UADocument.GetDocIndex().ParentDocUID")]
        public string ParentDocUID
        {
            get
            {
                return GetDocIndex().ParentDocUID;
            }
            set
            {
                GetDocIndex().ParentDocUID = value;
            }
        }

        /// <summary>
        /// Only stores the flag; no method shown here reads _bArchiveAsPDF.
        /// </summary>
        public bool ArchiveAsPDF
        {
            get
            {
                return _bArchiveAsPDF;
            }
            set
            {
                _bArchiveAsPDF = value;
            }
        }

        /// <summary>
        /// Unlike ParentDocUID, this and the following obsolete members cast _DocIndex directly
        /// instead of calling GetDocIndex. They need SetDocIndex or GetDocIndex to have run first,
        /// otherwise the cast yields null and the member access throws.
        /// </summary>
        [Obsolete("Bitte benutzen Sie stattdessen UADocument.GetDocIndex().FolderNameIntern")]
        public string FolderNameIntern
        {
            get
            {
                return (_DocIndex as UADocIndex).FolderNameIntern;
            }
            set
            {
                (_DocIndex as UADocIndex).FolderNameIntern = value;
            }
        }

        [Obsolete("Bitte benutzen Sie stattdessen UADocument.GetDocIndex().DocUID")]
        public string DocUID
        {
            get
            {
                return (_DocIndex as UADocIndex).DocUID;
            }
            set
            {
                (_DocIndex as UADocIndex).DocUID = value;
            }
        }

        [Obsolete("Bitte benutzen Sie stattdessen UADocument.GetDocIndex().IndexFields")]
        public Dictionary<string, string> IndexFields
        {
            get
            {
                return (_DocIndex as UADocIndex).IndexFields;
            }
            set
            {
                (_DocIndex as UADocIndex).IndexFields = value;
            }
        }

        /// <summary>
        /// Forwards to the index, which generates and stores a new DocUID and returns it; the same
        /// precondition on _DocIndex applies.
        /// </summary>
        [Obsolete("Bitte benutzen Sie stattdessen UADocument.GetDocIndex().SetNewDocUID")]
        public string SetNewDocUID()
        {
            return (_DocIndex as UADocIndex).SetNewDocUID();
        }

        public string DocPath
        {
            get
            {
                return docPath;
            }
            set
            {
                docPath = value;
            }
        }

        /// <summary>
        /// The setter replaces the whole list; every page method below indexes into whatever list
        /// is set here.
        /// </summary>
        public List<PAGE_UNION> DocPages
        {
            get
            {
                return docPages;
            }
            set
            {
                docPages = value;
            }
        }

        /// <summary>
        /// Removes the annotation identified by author abbreviation and custom stamp ID from one
        /// page. Returns false without touching anything when the index is outside 0..Count-1 or
        /// the page has no annotation file; otherwise returns UAAnnoManagement's result.
        /// </summary>
        public bool DeleteAnnotation(CSystemContext systemContext, int pageIndex, string sKuerzelAutor, string sCustomStampID)
        {
            if (pageIndex < 0 || pageIndex >= DocPages.Count)
                return false;

            if (string.IsNullOrEmpty(DocPages[pageIndex].fAnnoFile.strPath))
                return false;

            // The page is read into a local, changed, and written back at the end so that a
            // modified fAnnoFile reaches the list.
            var page = DocPages[pageIndex];

            var fiNote = new FileInfo(page.fAnnoFile.strPath);
            FileInfo fiResult;
            // fiResult receives a temporary file holding the remaining annotations, or null when
            // none remain.
            var resultDeleteNote = UAAnnoManagement.DeleteAnnotation(sKuerzelAutor, sCustomStampID, fiNote, systemContext, out fiResult);

            //wenn Anmerkung gelöscht werden konnte, dann...
            if (resultDeleteNote)
            {
                //...SystemDB aktualisieren und neue Annotation in Dralalio-Store kopieren
                using (OdbcConnection db = new OdbcConnection(systemContext.Data.DBContext.ConnStrUD))
                {
                    db.Open();

                    // A null result means the last annotation was removed, so the annotation file
                    // is deleted and the page gets an empty UA_FILE, which makes IsAnnotationExist
                    // and GetNoteInfos treat it as having no annotations.
                    if (fiResult == null)
                    {
                        File.Delete(page.fAnnoFile.strPath);
                        page.fAnnoFile = new UA_FILE();
                    }
                    else
                    {
                        // File.Copy without overwrite fails when the target exists, so the old
                        // file is deleted first and the new content copied to the same path.
                        File.Delete(page.fAnnoFile.strPath);
                        File.Copy(fiResult.FullName, page.fAnnoFile.strPath);
                    }
                }
            }

            // The temporary result file is removed whether or not the delete succeeded; failures
            // here are ignored so they cannot change the return value.
            if (fiResult != null)
            {
                try
                {
                    File.Delete(fiResult.FullName);
                }
                catch { }
            }

            DocPages[pageIndex] = page;
            return resultDeleteNote;
        }

        /// <summary>
        /// Returns false without calling UAAnnoManagement when the index is out of range or the
        /// page has no annotation file; otherwise asks whether the stamp ID occurs in that file.
        /// </summary>
        public bool IsAnnotationExist(CSystemContext systemContext, int pageIndex, string sCustomStampID)
        {
            if (pageIndex < 0 || pageIndex >= DocPages.Count)
                return false;

            if (string.IsNullOrEmpty(DocPages[pageIndex].fAnnoFile.strPath))
                return false;

            var page = DocPages[pageIndex];
            var fiNote = new FileInfo(page.fAnnoFile.strPath);
            return UAAnnoManagement.IsAnnotationExist(sCustomStampID, fiNote, systemContext);
        }

        //Metatag.UserDocNote
        public DocPageNoteInfo GetNoteInfos(CSystemContext systemContext, int pageIndex)
        {
            try
            {
                if (pageIndex < 0 || pageIndex >= DocPages.Count)
                    return null;

                if (string.IsNullOrEmpty(DocPages[pageIndex].fAnnoFile.strPath))
                    return null;

                var page = DocPages[pageIndex];
                var fiNote = new FileInfo(page.fAnnoFile.strPath);
                var noteResult = UAAnnoManagement.GetNoteInfos(fiNote, systemContext.Data.GetBaseSystemContext());

                DocPageNoteInfo info = new DocPageNoteInfo();
                info.PageIndex = pageIndex;
                // GetDocIndex creates the index and a new DocUID if none exists, so this value is
                // never taken from a missing index.
                info.DocUID = GetDocIndex().DocUID;
                info.NoteInfos = noteResult;
                return info;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Queries every page in order and keeps only non-null results. The array can be shorter
        /// than the page count, so each entry's PageIndex, not its array position, names the page;
        /// with no annotated pages it is empty.
        /// </summary>
        public DocPageNoteInfo[] GetNoteInfos(CSystemContext systemContext)
        {
            List<DocPageNoteInfo> xResult = new List<DocPageNoteInfo>();

            for (int pageIndex = 0; pageIndex < DocPages.Count; pageIndex++)
            {
                var noteResult = GetNoteInfos(systemContext, pageIndex);
                if (noteResult != null)
                    xResult.Add(noteResult);
            }

            return xResult.ToArray();
        }

        //Metatag.UserNote
        public bool CreateNewAnnotation(CSystemContext system, int pageIndex, string sCustomStampID, string sKuerzelAutor, UAManagement.Interfaces.ANNENUM annoType, RectangleF bounds, string text = null, CustomStampStyle style = null, MetricUnit unit = MetricUnit.Pixel)
        {
            if (pageIndex < 0 || pageIndex >= DocPages.Count)
                return false;

            if (string.IsNullOrEmpty(DocPages[pageIndex].fDocFile.strPath))
                return false;

            var page = DocPages[pageIndex];

            FileInfo fiNote = null;
            if (!string.IsNullOrEmpty(page.fAnnoFile.strPath))
                fiNote = new FileInfo(page.fAnnoFile.strPath);

            var fiDoc = new FileInfo(page.fDocFile.strPath);
            FileInfo fiResult;
            // On success fiResult points to a temporary file containing the page's annotations
            // including the new one.
            var resultCreated = UAAnnoManagement.CreateNewCustomAnnotation(sCustomStampID, sKuerzelAutor, annoType, bounds, fiNote, fiDoc, system, out fiResult, text, style, unit);
            if (resultCreated)
            {
                using (OdbcConnection db = new OdbcConnection(system.Data.DBContext.ConnStrUD))
                {
                    db.Open();

                    // A reported success without a result file still returns false; fiResult is
                    // null in that case, so the skipped cleanup below has nothing to delete.
                    if (fiResult == null)
                    {
                        return false;
                    }
                    else
                    {
                        // Wenn der Doc keine anno hat wird der Name und der Pfad für die 
                        // Bilddatei (Anmerkung) erzeugt und gesetzt
                        if (string.IsNullOrEmpty(page.fAnnoFile.strPath))
                        {
                            // New annotation path: "_ocrin" in the document's directory becomes
                            // "rdata" and the extension becomes "ann", e.g. C:\s\_ocrin\p1.tif
                            // gives C:\s\rdata\p1.ann. A directory without "_ocrin" keeps the file
                            // next to the document.
                            string filename = System.IO.Path.GetFileName(page.fDocFile.strPath);
                            string path = System.IO.Path.GetDirectoryName(page.fDocFile.strPath).Replace("_ocrin", "rdata") + @"\" + System.IO.Path.ChangeExtension(filename, "ann");
                            page.fAnnoFile.strPath = path;
                            // The name is the text after the last backslash, "p1.ann" in the
                            // example above.
                            page.fAnnoFile.strName = path.Substring(path.LastIndexOf('\\') + 1);
                            File.Copy(fiResult.FullName, page.fAnnoFile.strPath);
                        }
                        else
                        {
                            // The existing annotation file is deleted first because File.Copy here
                            // does not overwrite.
                            File.Delete(page.fAnnoFile.strPath);
                            File.Copy(fiResult.FullName, page.fAnnoFile.strPath);
                        }                             
                    }
                }
            }

            //löschen temp-Datei
            if (fiResult != null)
            {
                try
                {
                    File.Delete(fiResult.FullName);
                }
                catch { }
            }

            // Writes the local copy back, so a newly assigned annotation path stays on the page in
            // the list.
            DocPages[pageIndex] = page;
            return resultCreated;
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Liefert einen Dateinamen, der unter den Seiten des Dokumentes noch nicht vorkommt
        /// </summary>
        /// <param name="DestinationName"></param>
        /// <returns></returns>
        public string GetUniqueFileName(string DestinationName)
        {
            // Starts the search without a suffix, so a name that no page uses comes back
            // unchanged, including any directory part.
            return GetUniqueFileName(DestinationName, 0);
        }

        /// <summary>
        /// Checks the candidate's file name against every page's document file name and recurses
        /// with the next number on a match. The suffix is always built from the original
        /// DestinationName, so suffixes never pile up: if "scan.tif" and "scan(001).tif" are taken,
        /// the result is "scan(002).tif". The recursion depth equals the number of taken names.
        /// </summary>
        public string GetUniqueFileName(string DestinationName , int nStartIndex)
        {
            string CurName = DestinationName;
            bool bNameExist = false;

            // The "000" format pads to three digits, e.g. 7 becomes "(007)"; above 999 the number
            // simply gets longer. A suffixed name loses the directory of DestinationName.
            if (nStartIndex > 0)
                CurName  = System.IO.Path.GetFileNameWithoutExtension(DestinationName) + 
                            "(" + nStartIndex.ToString("000") + ")" +
                            System.IO.Path.GetExtension(DestinationName);

            foreach (PAGE_UNION pu in docPages)
            {
                PAGE_UNION curPu = pu;
                // Plain string equality, so the comparison is case-sensitive and "Scan.tif" does
                // not collide with "scan.tif".
                if (System.IO.Path.GetFileName(curPu.fDocFile.strName) == System.IO.Path.GetFileName(CurName))
                {
                    bNameExist = true;
                    break;
                }
            }
            
            if (bNameExist == true)
            {
                return GetUniqueFileName(DestinationName, nStartIndex + 1);
            }
            else
                return CurName;
        }



        #endregion

        #region Private / Protected
        private bool _bArchiveAsPDF = false;
        /// <summary>
        /// Typed as object but filled only with UADocIndex in the shown code; GetDocIndex creates
        /// it on first use.
        /// </summary>
        protected object _DocIndex = null;
        /// <summary>
        /// Starts as an empty list, so Count and the page methods work on a new document before any
        /// page is added.
        /// </summary>
        private List<PAGE_UNION> docPages = new List<PAGE_UNION> ();
        #endregion

        #region Init / Configure
        public UADocument()
        {
        }
        
        /// <summary>
        /// The path argument is not stored; a document built this way starts like the parameterless
        /// one, with no pages and no index.
        /// </summary>
        public UADocument(string docFilePath)
        {
        }

        /// <summary>
        /// Setzen des zu verwendenden DocIndex
        /// </summary>
        /// <param name="docIndex"></param>
        public void SetDocIndex(UADocIndex docIndex)
        {
            // Replaces any earlier index, including one GetDocIndex created lazily with its own
            // DocUID.
            _DocIndex = docIndex;
        }

        /// <summary>
        /// Rückgabe des zu verwendenden DocIndex
        /// </summary>
        /// <returns></returns>
        public UADocIndex GetDocIndex()
        {
            // First call without an index creates one and gives it a fresh DocUID; later calls
            // return the same instance, so the DocUID stays stable.
            if (_DocIndex == null)
            {
                _DocIndex = new UADocIndex();
                (_DocIndex as UADocIndex).SetNewDocUID();
            }
            return _DocIndex as UADocIndex;
        }


        public virtual ExternDocIndex GetExternDocIndex()
        {
            // Stays null until BuildExternDocIndex or a derived class assigns _ExternDocIndex.
            return _ExternDocIndex;
        }

        /// <summary>
        /// Ergänzung/Aktualisierung erweiterter Indexfelder für das Dokument, z.B. PublishingToken
        /// </summary>
        /// <param name="systemConxt"></param>
        /// <returns></returns>
        public virtual bool BuildExternDocIndex(CSystemContext systemConxt)
        {
            // Getting the DocUID through GetDocIndex creates the index if needed, so the external
            // index is never built without an ID.
            string DocUID = GetDocIndex().DocUID;
            // Each call builds a new external index with source ARCHIVE and replaces the previous
            // one; this implementation always returns true.
            _ExternDocIndex = new ExternDocIndex(systemConxt.Data.GetBaseSystemContext(),DocUID, DOC_SOURCE.ARCHIVE);

            return true;
        }

        #endregion

        #region Access
        

        /// <summary>
        /// legt eine Seite in der internen Seitenliste ab
        /// </summary>
        /// <param name="page"></param>
        public bool AddPage(PAGE_UNION page)
        {
            // Rebuilds the page from its paths instead of storing the given record, so every file
            // is checked again and an empty thumbnail path causes a thumbnail to be generated.
            if(!AddPage(page.fDocFile.strPath, page.fFullTextFile.strPath, page.fRDataFile.strPath, page.fThumbFile.strPath, page.fAnnoFile.strPath))
                return false;
            return true;
        }

        /// <summary>
        /// Converts each FileInfo to its full name, with null becoming an empty string, which the
        /// string overload treats as not supplied. No r-data file is passed, and generated
        /// thumbnails are BMP.
        /// </summary>
        public static bool CreatePageUnion(FileInfo DokFile, FileInfo FullTextFile, FileInfo ThumbFile, FileInfo AnnoFile, out PAGE_UNION pu)
        {
            // diverse Datein sind teilweise leer
            string strDokFile;
            if (DokFile == null)
                strDokFile = string.Empty;
            else
                strDokFile = DokFile.FullName;

            string strFullTextFile;
            if (FullTextFile == null)
                strFullTextFile = string.Empty;
            else
                strFullTextFile = FullTextFile.FullName;

            string strThumbFile;
            if (ThumbFile == null)
                strThumbFile = string.Empty;
            else
                strThumbFile = ThumbFile.FullName;

            string strAnnoFile;
            if (AnnoFile == null)
                strAnnoFile = string.Empty;
            else
                strAnnoFile = AnnoFile.FullName;

            return CreatePageUnion(strDokFile, strFullTextFile, "", strThumbFile, strAnnoFile, System.Drawing.Imaging.ImageFormat.Bmp, out pu);
        }

        /// <summary>
        /// CreatePageUnion
        /// </summary>
        /// <param name="strDokFile"></param>
        /// <param name="strFullTextFile"></param>
        /// <param name="strThumbFile"></param>
        /// <param name="strAnnoFile"></param>
        /// <param name="pu"></param>
        /// <returns></returns>
        public static bool CreatePageUnion(string strDokFile, string strFullTextFile, string strRDataFile, string strThumbFile, string strAnnoFile, out PAGE_UNION pu)
        {
            // Same as the full overload with BMP as the format for a generated thumbnail.
            return CreatePageUnion(strDokFile, strFullTextFile, strRDataFile, strThumbFile, strAnnoFile, System.Drawing.Imaging.ImageFormat.Bmp, out pu);
        }

        /// <summary>
        /// Fills pu from the given paths in the order document, thumbnail, full text, annotation,
        /// r-data, and returns false at the first named file that does not exist. pu is assigned
        /// first, so the out value is set on every return, but after a false it may be only partly
        /// filled.
        /// </summary>
        public static bool CreatePageUnion(string strDokFile, string strFullTextFile, string strRDataFile, string strThumbFile, string strAnnoFile, System.Drawing.Imaging.ImageFormat thumbImageFormat, out PAGE_UNION pu)
        {
            pu = new PAGE_UNION();
            // The document file is required; an empty or null path fails at once.
            if (String.IsNullOrEmpty(strDokFile))
                return false;

            FileInfo Finfo = new FileInfo(strDokFile);
            if (!Finfo.Exists)
            {
                return false;
            }
            pu.fDocFile.strPath = strDokFile;
            pu.fDocFile.strName = strDokFile.Substring(strDokFile.LastIndexOf('\\') + 1);

            // Der Thumbnail wird entweder als Bitmap übergeben oder er wird aus dem Dokument erzeugt
            if (!String.IsNullOrEmpty(strThumbFile))
            {
                Finfo = new FileInfo(strThumbFile);
                if (!Finfo.Exists)
                {
                    return false;
                }
                pu.fThumbFile.strPath = strThumbFile;
                pu.fThumbFile.strName = strThumbFile.Substring(strThumbFile.LastIndexOf('\\') + 1);
            }
            else
            {
                // Finfo still refers to the document file here, so the thumbnail is derived from
                // the document.
                Bitmap bitmap = (Bitmap) ImageHelper.GetThumbFromExtension(Finfo);

                string filename = Path.GetFileName(strDokFile);
                
                // Thumbnail path: "_ocrin" becomes "thmb" in the directory and the lowercased
                // format name becomes the extension, e.g. C:\s\_ocrin\p1.tif with Bmp gives
                // C:\s\thmb\p1.bmp.
                string path = Path.Combine(Path.GetDirectoryName(strDokFile).Replace("_ocrin", "thmb"), Path.ChangeExtension(filename, thumbImageFormat.ToString().ToLower()));
                // Der Thumbnail-Ordner muss auch existieren, sonst wird das Image nicht gespeichert.
                if (!Directory.Exists(System.IO.Path.GetDirectoryName(path)))
                {
                    Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
                }
                // Thumbnail der Datei auf dem Server ablegen
                bitmap.Save(path, thumbImageFormat);
                // The thumbnail is written before the remaining files are checked, so a later
                // false return can still leave it on disk.
                bitmap.Dispose();
                bitmap = null;
                // Forces a collection and waits for finalizers after the bitmap is disposed,
                // before the method continues.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();

                pu.fThumbFile.strPath = path;
                pu.fThumbFile.strName = Path.GetFileName(path);
            }

            // Volltext
            if (!String.IsNullOrEmpty(strFullTextFile))
            {
                // Full text, annotation and r-data are optional; an empty string skips them, but a
                // given path must exist.
                Finfo = new FileInfo(strFullTextFile);
                if (!Finfo.Exists)
                {
                    return false;
                }
                pu.fFullTextFile.strPath = strFullTextFile;
                pu.fFullTextFile.strName = strFullTextFile.Substring(strFullTextFile.LastIndexOf('\\') + 1);
            }

            //die optionale Anmerkung ist in der PU enthalten
            //AddIndexFieldValue2File bzw. SetIndexDefValue() sollte am aktuellen PU immer aufgerufen werden, wenn sich die Anmerkung ändert,
            //da die UAE auf den aktuellen Dateinamen zugreift
            //wird die optionte Anmerkung bei leerem String nicht gesetzt, dann bleibt die alte ggf. erhalten
            if (!String.IsNullOrEmpty(strAnnoFile))
            {
                Finfo = new FileInfo(strAnnoFile);
                if (!Finfo.Exists)
                    return false;
                pu.fAnnoFile.strPath = strAnnoFile;
                pu.fAnnoFile.strName = strAnnoFile.Substring(strAnnoFile.LastIndexOf('\\') + 1);
            }

            // R-Data
            if (!String.IsNullOrEmpty(strRDataFile))
            {
                Finfo = new FileInfo(strRDataFile);
                if (!Finfo.Exists)
                {
                    return false;
                }
                pu.fRDataFile.strPath = strRDataFile;
                pu.fRDataFile.strName = strRDataFile.Substring(strRDataFile.LastIndexOf('\\') + 1);
            }
            return true;
        }

        /// <summary>
        /// Appends only when CreatePageUnion succeeds; on failure the list is unchanged, though a
        /// generated thumbnail may already have been written.
        /// </summary>
        public bool AddPage(string strDokFile, string strFullTextFile, string strRDataFile, string strThumbFile, string strAnnoFile)
        {
            if (!CreatePageUnion(strDokFile, strFullTextFile, strRDataFile, strThumbFile, strAnnoFile, out PAGE_UNION pu))
                return false;

            docPages.Add(pu);
            return true;
        }

        /// <summary>
        /// Like AddPage, rebuilds the page from its paths and revalidates them before inserting at
        /// pos.
        /// </summary>
        public bool AddPageAtPosition(PAGE_UNION page, int pos)
        {
            if (!AddPageAtPosition(page.fDocFile.strPath, page.fFullTextFile.strPath, page.fRDataFile.strPath, page.fThumbFile.strPath, page.fAnnoFile.strPath, pos))
                return false;
            return true;
        }

        /// <summary>
        /// pos may range from 0 to Count inclusive, where Count appends at the end; any other value
        /// throws before any file is checked.
        /// </summary>
        public bool AddPageAtPosition(string strDokFile, string strFullTextFile, string strRDataFile, string strThumbFile, string strAnnoFile, int pos)
        {
            if (pos < 0 || pos > docPages.Count)
            {
                throw new Exception("Der Index darf nicht kleiner 0 oder größer als die Auflistung sein.");
            }
            
            // Ein PAGE_UNION dient der Übergabe einer UAPage an die Objektstore bzw. Komponente
            // Hier wird die Initialisierung des UA_FILE auf den defaultpath gesetzt.

            // secure changes from caller 
            // currently used in pattern: docNew,...= UADocument.CreatePageUnion(), docActive.AddPageAtPosition()
            PAGE_UNION pu = new PAGE_UNION();

            // The document file must exist; unlike CreatePageUnion there is no separate
            // empty-string check before FileInfo is built.
            FileInfo Finfo = new FileInfo(strDokFile);
            if (!Finfo.Exists)
            {
                return false;
            }
            pu.fDocFile.strPath = strDokFile;
            pu.fDocFile.strName = strDokFile.Substring(strDokFile.LastIndexOf('\\') + 1);

            // Thumbnail: Es muss logischer Weise ein Thumbnail vorliegen. Dazu muss die übergebene
            // Seite einen Thumbnail besitzen oder es wird der Thumbnail erzeugt.
            if (strThumbFile != null)
            {
                Finfo = new FileInfo(strThumbFile);
                if (!Finfo.Exists)
                {
                    return false;
                }
                pu.fThumbFile.strPath = strThumbFile;
                pu.fThumbFile.strName = strThumbFile.Substring(strThumbFile.LastIndexOf('\\') + 1);
            }
            else
            {
                // The extension is compared without its dot and in upper case, so ".jpg" and
                // ".JPG" both produce a thumbnail.
                switch (Path.GetExtension(strDokFile).Replace(@".", string.Empty).ToUpper())
                {
                    case "JPG":
                    case "JPEG":
                    case "PNG":
                    case "BMP":
                    case "XPM":
                    case "XBM":
                    case "GIF":
                    case "TIF":
                        // Thumnail für " bmp, jpg, jpeg, png, gif, tif " wird erzeugt
                        // Image-Objekt erzeugen
                        Image img;
                        CHelpers helpers = new CHelpers();
                        // Asks for a 50 by 50 thumbnail of the document; the result is always
                        // saved as BMP.
                        helpers.GetThumb(strDokFile, 50, 50, out img, true);

                        string TempPath = System.Environment.GetEnvironmentVariable("TEMP");
                        // Verzeichnis prüfen:
                        Console.WriteLine("Directory : " + Path.GetDirectoryName(strDokFile).Replace("_ocrin", "thmb"));

                        string filename = Path.GetFileName(strDokFile);
                        // Same "_ocrin" to "thmb" mapping as in CreatePageUnion, but this branch
                        // does not create the directory, so it must already exist for Save to
                        // succeed.
                        string path = Path.Combine(Path.GetDirectoryName(strDokFile).Replace("_ocrin", "thmb"), Path.ChangeExtension(filename, "bmp"));
                        // Thumbnail der Datei auf dem Server ablegen
                        img.Save(path, System.Drawing.Imaging.ImageFormat.Bmp);
                        pu.fThumbFile.strPath = path;
                        pu.fThumbFile.strName = Path.GetFileName(path);
                        img.Dispose();
                        img = null;
                        System.GC.Collect();
                        System.GC.WaitForPendingFinalizers();
                        break;
                    // Other extensions leave the thumbnail fields unset, and the page is inserted
                    // without a thumbnail.
                    default:
                        // Es wird davon ausgegangen, dass der Container-Service für einen entsprechenden Thumbnail sorgt.
                        break;
                }
            }

            if (strFullTextFile != null)
            {
                Finfo = new FileInfo(strFullTextFile);
                if (!Finfo.Exists)
                {
                    return false;
                }
                pu.fFullTextFile.strPath = strFullTextFile;
                pu.fFullTextFile.strName = strFullTextFile.Substring(strFullTextFile.LastIndexOf('\\') + 1);
            }

            //die optionale Anmerkung ist in der PU enthalten
            //AddIndexFieldValue2File bzw. SetIndexDefValue() sollte am aktuellen PU immer aufgerufen werden, wenn sich die Anmerkung ändert,
            //da die UAE auf den aktuellen Dateinamen zugreift
            //wird die optionte Anmerkung bei null-String nicht gesetzt, dann bleibt die alte ggf. erhalten
            if (strAnnoFile != null)
            {
                Finfo = new FileInfo(strAnnoFile);
                if (!Finfo.Exists)
                    return false;
                pu.fAnnoFile.strPath = strAnnoFile;
                pu.fAnnoFile.strName = strAnnoFile.Substring(strAnnoFile.LastIndexOf('\\') + 1);
            }

            // R-Data
            if (strRDataFile != null)
            {
                Finfo = new FileInfo(strRDataFile);
                if (!Finfo.Exists)
                {
                    return false;
                }
                pu.fRDataFile.strPath = strRDataFile;
                pu.fRDataFile.strName = strRDataFile.Substring(strRDataFile.LastIndexOf('\\') + 1);
            }

            // Hinzufügen an Stelle Pos
            PAGE_UNION[] page_list = new PAGE_UNION[] { pu };
            // InsertRange with a one-element array has the same effect as Insert(pos, pu); later
            // pages move up by one position.
            docPages.InsertRange(pos, page_list);
            return true;
        }
        #endregion
    }

}
