/*
 * Defines the data types that carry page annotations, image-extraction requests and results, and
 * base64 document transfers. It also holds DocPageConverter, which turns page unions into
 * PNG-based pages and annotation files into JSON. ConvertDocToPNGBasedPageItems picks a converter
 * from the page's TYPE, and GetPageType derives that type from the document file's extension. Each
 * converter rewrites file paths in its own copy of the page and returns the resulting pages as a
 * list. WFPageUnionAccessor authorizes a user for a document through the workflow approve service
 * and records the authorized document and user.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Http;
using common_cs;
using UAAnnotations;
using UAManagement;
using UAManagement.Context;
using UAManagement.DataAccess;
using UAManagement.Server;
using UAManagement.User;
using UAService;
using UAServiceClient;
using UAWebCommon.Helpers;
using UAWebCommon.Models;
using Dralalio;
using Dralalio.Common;
using Dralalio.ConQuences;
using Dralalio.UAAnnotations;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.UADocPrinter;
using Dralalio.UAServiceClient;
using Dralalio.UAServiceFacade;
using UAService.Client.Proxy;
using UAService.Contracts;
using UAService.Services;

namespace UAWebCommon.DocAccess
{

    /// <summary>
    /// Annotation payload for a page addressed by document UID plus page index; CPageAnnotationData
    /// below addresses the page by its own UID instead.
    /// </summary>
    public class PageAnnotationData
    {
        public string docUID;
        public int selectedPageIndex;
        public string jsonAnnotations;
    }

    public class CPageAnnotationData
    {
        public string pageUid;
        public string jsonAnnotations;
    }

    public class ExtractDataImage
    {
        public string requestID;
        public string base64Image;
        public bool dewarpImage;
        public bool ceateOverlayImage;
        public float[] dewarpRect;
        public int imageColorMode;
    }
    public class ImageZone
    {
        public string PageUID { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }
    public class OcrTextExtractionResult
    {
        public string Text { get; set; }
        public string MultiLineText { get; set; }
        public string PageUID { get; set; }
    }

    /// <summary>
    /// Carries the result image as base64, while ExtractData below carries it as a Bitmap; both
    /// share the rectangle arrays of ExtractDataImageResultBase.
    /// </summary>
    public class ExtractDataImageResult : ExtractDataImageResultBase
    {
        public string requestID;
        public string base64ResultImage;
    }

    public class ExtractData : ExtractDataImageResultBase
    {
        public Bitmap ResultImage;
    }

    public class ExtractDataImageResultBase
    {
        public float[] originRect;
        public float[] curRect;
        public float[] curDewarpRect;
        public float[] pos;
    }

    public struct DOC_PAGE_BASE64
    {
        public FILE_ITEM_BASE64 THUMB { get; set; }
        public FILE_ITEM_BASE64 FULLTEXT { get; set; }
        public FILE_ITEM_BASE64 DOC { get; set; }
        public FILE_ITEM_BASE64 ANNOTATION { get; set; }
        public int TYPE { get; set; }
        public int SEITE { get; set; }
        public string UID { get; set; }
    }

    public struct FILE_ITEM_BASE64
    {
        public string DATA { get; set; }
        public string NAME { get; set; }
        public int TYPE { get; set; }
    }

    public class DOC_BASE64
    {
        public string UID { get; set; }
        public DOC_PAGE_BASE64[] PAGES { get; set; }
        public int PAGE_COUNT { get; set; }
    }

    /// <summary>
    /// As a struct, a PAGE_UNION_EXT is copied on assignment and when passed by value, so the
    /// converters below change their own copy and return it, and list elements must be written back
    /// after a change.
    /// </summary>
    [Serializable]
    public struct PAGE_UNION_EXT
    {
        public int POS;
        public PAGE_UNION page;
        public int TYPE;
        public string UID { get; set; }
    }

    public class AnnotationDescriptor
    {
        public string annoType;
        public double posX;
        public double posY;
        public double width;
        public double height;
        public bool percentMetric;
    }

    public class DocPageConverter
    {
        /// <summary>
        /// Classifies a page by its document file extension, case-insensitively. JPG is grouped
        /// with TIF, and an empty or unknown extension yields BINARY_BASED.
        /// </summary>
        public static PAGE_TYPE GetPageType(PAGE_UNION pu)
        {
            PAGE_TYPE ePageType = PAGE_TYPE.BINARY_BASED;
            string sExt = Path.GetExtension(pu.fDocFile.strPath);
            if (string.IsNullOrEmpty(sExt))
                return PAGE_TYPE.BINARY_BASED;
            switch (sExt.ToUpper())
            {
                case ".JPG":
                case ".TIF":
                    ePageType = PAGE_TYPE.TIF_BASED;
                    break;
                case ".PDF":
                    ePageType = PAGE_TYPE.PDF_BASED;
                    break;
                case ".PNG":
                    ePageType = PAGE_TYPE.PNG_BASED;
                    break;
                default:
                    ePageType = PAGE_TYPE.BINARY_BASED;
                    break;
            }
            return ePageType;
        }

        /// <summary>
        /// Dispatches on TYPE cast to PAGE_TYPE; a value outside the four cases leaves the result
        /// null. PNG pages only get their thumbnail converted, and the repair flag reaches only the
        /// TIF path.
        /// </summary>
        public static List<PAGE_UNION_EXT> ConvertDocToPNGBasedPageItems(PAGE_UNION_EXT pu, string sUAFILECONVERTERExePath, int iTIF2PDF_V2_Timeout, bool bAutoCheckAndRepairPageUnion = true)
        {
            List<PAGE_UNION_EXT> newPageList = null;
            switch ((PAGE_TYPE)pu.TYPE)
            {
                case PAGE_TYPE.TIF_BASED:
                    newPageList = DocPageConverter.ConvertTIFBasedToPnGBased(pu, bAutoCheckAndRepairPageUnion);
                    break;
                case PAGE_TYPE.PNG_BASED:
                    pu = ConvertThumbBMP2PNG(pu);
                    newPageList = new List<PAGE_UNION_EXT>(new PAGE_UNION_EXT[] { pu });
                    break;
                case PAGE_TYPE.PDF_BASED:
                    newPageList = DocPageConverter.ConvertPdfBasedToPnGBased(pu, sUAFILECONVERTERExePath, iTIF2PDF_V2_Timeout);
                    break;
                case PAGE_TYPE.BINARY_BASED:
                    newPageList = DocPageConverter.ConvertUnknownBasedToPnGBased(pu);
                    break;
            }
            return newPageList;
        }


        /// <summary>
        /// Rewrites each page that has both an annotation file and a document file. The annotation
        /// layers are loaded and converted to client JSON using the document image's pixel size.
        /// The JSON is saved beside the annotation file with a .json extension, and that path
        /// replaces the old one. The passed list is changed in place and returned.
        /// </summary>
        public static List<PAGE_UNION_EXT> ConvertAnnoToJSONBasedPageItems(List<PAGE_UNION_EXT> pageItems, CBaseSystemContext sysContext, AnnoAccessRights accessRights)
        {
            string jsonAnno = "";
            string sCurrentStapelGUID = "";
            for (int i = 0; i < pageItems.Count; i++)
            {
                PAGE_UNION_EXT pu = pageItems[i];
                if (!string.IsNullOrEmpty(pu.page.fAnnoFile.strPath) && !string.IsNullOrEmpty(pu.page.fDocFile.strPath))
                {
                    UAAnnoManagement annoMgr = new UAAnnoManagement(sCurrentStapelGUID, false, StampProviderFactory.CreateStampFileProvider(sysContext, null));
                    // A failed load returns null at once, after earlier pages in the list have
                    // already been rewritten and their JSON files written.
                    if (!annoMgr.Load(pu.page.fAnnoFile.strPath, IntPtr.Zero))
                        return null;
                    if (annoMgr != null)
                    {
                        Layer[] layers = annoMgr.Manager.Notes.ToArray();
                        // The image is opened only to read its size, then disposed so the file is
                        // not kept open.
                        Bitmap overlay = new Bitmap(pu.page.fDocFile.strPath);
                        Size overlaySize = overlay.Size;
                        overlay.Dispose();

                        jsonAnno = Helpers.UAAnnoJSONConverter.ConvertToJSON(UAAnnoJSONConverter.ConvertToClientLayers(layers, accessRights, overlaySize, ""));
                        pu.page.fAnnoFile.strPath = Path.ChangeExtension(pu.page.fAnnoFile.strPath, ".json");

                        // The euro sign is written as the entity "&euro;" before saving with the
                        // system default encoding.
                        File.WriteAllText(pu.page.fAnnoFile.strPath, jsonAnno.Replace("€", "&euro;"), System.Text.Encoding.Default);
                        // pu is a copy of the element, so without this write-back the new .json
                        // path would be lost.
                        pageItems[i] = pu;
                    }
                }
            }
            return pageItems;

        }


        /// <summary>
        /// The document file is kept as it is; only the thumbnail is made PNG, either by converting
        /// the existing one or, when none exists, by rendering one from the document's file
        /// extension.
        /// </summary>
        private static List<PAGE_UNION_EXT> ConvertUnknownBasedToPnGBased(PAGE_UNION_EXT pu)
        {
            if (!string.IsNullOrEmpty(pu.page.fThumbFile.strPath))
            {
                FileInfo newFile = SaveAsPNG(pu.page.fThumbFile.strPath);
                pu.page.fThumbFile.strPath = newFile.FullName;
            }
            else
            {
                Bitmap thumb = (Bitmap)ImageHelper.GetThumbFromExtension(new FileInfo(pu.page.fDocFile.strPath));
                string sThmbName = Path.GetFileName(pu.page.fDocFile.strPath);
                // The thumbnail folder is the document folder with "_ocrin" replaced by "thmb",
                // e.g. C:\d\_ocrin\a.docx gives C:\d\thmb\a.PNG; CreateDirectory does nothing if
                // the folder already exists.
                string sThmbnailDir = Path.GetDirectoryName(pu.page.fDocFile.strPath).Replace("_ocrin", "thmb");
                Directory.CreateDirectory(sThmbnailDir);
                string sThmbPath = sThmbnailDir + "\\" + Path.ChangeExtension(sThmbName, "PNG");
                thumb.Save(sThmbPath, ImageFormat.Png);
                thumb.Dispose();
                pu.page.fThumbFile.strPath = sThmbPath;
            }
            return new List<PAGE_UNION_EXT>() { pu };
        }

        /// <summary>
        /// Returns null for an empty path. The extension test is case-sensitive, so "scan.PNG"
        /// becomes "scan.png", while a ".png" file is converted onto its own path. Other names swap
        /// the extension text within the file name, e.g. "page.tif" gives "page.png".
        /// </summary>
        public static FileInfo SaveAsPNG(string sPath)
        {
            if (string.IsNullOrEmpty(sPath))
                return null;
            string sExt = Path.GetExtension(sPath);
            string sB64PNGPath;
            if (sExt != ".png")
            {
                sB64PNGPath = Path.Combine(Path.GetDirectoryName(sPath), Path.GetFileName(sPath).Replace(sExt, ".png"));
            }
            else
            {
                sB64PNGPath = sPath;
            }

            return ImageHelper.Convert2Png(File.ReadAllBytes(sPath), sB64PNGPath);
        }

        /// <summary>
        /// With the repair flag set, the page union is first rebuilt from its five file paths in
        /// PNG format, and a failed rebuild returns an empty list rather than null; then the
        /// document and thumbnail files are converted to PNG.
        /// </summary>
        public static List<PAGE_UNION_EXT> ConvertTIFBasedToPnGBased(PAGE_UNION_EXT puExt, bool bAutoCheckAndRepairPageUnion = true)
        {
            if (bAutoCheckAndRepairPageUnion)
            {
                PAGE_UNION puNew;
                if (!UADocument.CreatePageUnion(puExt.page.fDocFile.strPath, puExt.page.fFullTextFile.strPath, puExt.page.fRDataFile.strPath, puExt.page.fThumbFile.strPath, puExt.page.fAnnoFile.strPath, ImageFormat.Png, out puNew))
                    return new List<PAGE_UNION_EXT>();
                puExt.page = puNew;
            }

            FileInfo newFile = SaveAsPNG(puExt.page.fDocFile.strPath);
            puExt.page.fDocFile.strPath = newFile.FullName;
            puExt = ConvertThumbBMP2PNG(puExt);

            return new List<PAGE_UNION_EXT>() { puExt };
        }

        private static PAGE_UNION_EXT ConvertThumbBMP2PNG(PAGE_UNION_EXT newPu)
        {
            if (!string.IsNullOrEmpty(newPu.page.fThumbFile.strPath))
            {
                FileInfo newFile = SaveAsPNG(newPu.page.fThumbFile.strPath);
                newPu.page.fThumbFile.strPath = newFile.FullName;
            }

            return newPu;
        }

        /// <summary>
        /// Renders PDF pages iPageFromIdx to iPageToIdx as PNG files in the PDF's own folder and
        /// adds one item per image. Each item is a copy of puExt that keeps its POS, TYPE and UID
        /// but gets a new page union, and images whose page union cannot be created are skipped.
        /// The PDF itself is then appended last, so three rendered pages give four items.
        /// </summary>
        public static List<PAGE_UNION_EXT> ConvertPdfBasedToPnGBased(PAGE_UNION_EXT puExt, string sUAFILECONVERTERExePath, int iTIF2PDF_V2_Timeout, bool bAutoCheckAndRepairPageUnion = true, int iPageFromIdx = 1, int iPageToIdx = int.MaxValue)
        {
            FileConverterReturnCodes convertResult = FileConverterReturnCodes.OK;
            List<string> resultList = ImageHelper.ConvertPDF(Path.GetDirectoryName(puExt.page.fDocFile.strPath), puExt.page.fDocFile.strPath, ImageHelper.TARGET_IMAGE_FORMAT.PNG, null, sUAFILECONVERTERExePath, ref convertResult, iTIF2PDF_V2_Timeout, iPageFromIdx: iPageFromIdx, iPageToIdx: iPageToIdx);

            List<PAGE_UNION_EXT> newPageList = new List<PAGE_UNION_EXT>();
            foreach (string img in resultList)
            {
                PAGE_UNION_EXT p = puExt;

                PAGE_UNION pagesunion = default(PAGE_UNION);
                if (UADocument.CreatePageUnion(img, null, null, null, null, ImageFormat.Png, out pagesunion))
                {
                    p.page = pagesunion;
                    newPageList.Add(p);
                }
            }

            // If rebuilding the PDF's page union fails, the original page union is reused, so the
            // last item is added either way.
            PAGE_UNION_EXT p2 = puExt;
            if (!UADocument.CreatePageUnion(puExt.page.fDocFile.strPath, null, null, null, null, ImageFormat.Png, out PAGE_UNION puNew))
                puNew = puExt.page;

            // An empty thumbnail path is kept, as ConvertThumbBMP2PNG keeps it.
            if (!string.IsNullOrEmpty(puNew.fThumbFile.strPath))
            {
                FileInfo newFile = SaveAsPNG(puNew.fThumbFile.strPath);
                puNew.fThumbFile.strPath = newFile.FullName;
            }
            p2.page = puNew;

            newPageList.Add(p2);
            return newPageList;
        }
    }
    /// <summary>
    /// Page access contract: document authorization, page selection by number or UID, reading page
    /// unions with optional folder overrides, and access to the page, PDF printer, document index
    /// and annotation rights.
    /// </summary>
    public interface DocPageUnionAccessor
    {
        string GetSelectedDocPageUID();
        int GetSelectedDocPageIndex();
        bool AuthorizeDocAccess(string sKuerzel, string sDocUID);
        bool SetDocPageAccess(int pageNumber);
        bool SetDocPageAccess(string pageUID);
        ReadDocPageResult GetPageUnions(out PAGE_UNION_EXT[] pages, string sTmp, string sDocDir = null, string sVTDir = null, string sThmbDir = null, string sAnnoDir = null, string sIdxDir = null);
        int GetAllDocPageCount();
        CPage GetPage();
        CPdfPrinter GetPdfPrinter(string sPdfFileName);
        UADocIndex GetDocIndex();

        AnnoAccessRights GetAnnoAccessRights();
    }

    public enum AccessMode
    {
        UNRESTRICTED,
        OWN_TIME_LIMETED,
        READONLY
    }

    /// <summary>
    /// OK is 0 and the failures follow in declaration order from 1 (DB_ERROR) to 7
    /// (PAGE_NOT_EXIST).
    /// </summary>
    public enum ReadDocPageResult
    {
        OK = 0,
        DB_ERROR,
        SEG_ACCESS_ERROR,
        PAGE_CREATION_ERROR_V1,
        PAGE_CREATION_ERROR_V2,
        DOC_NOT_EXIST,
        PAGE_ITEM_NOT_EXIST,
        PAGE_NOT_EXIST,
    }

    public class WFPageUnionAccessor : CapPageUnionAccessor
    {
        private AnnoAccessRights _AnnoAccessRights;


        public WFPageUnionAccessor(CBaseSystemContext baseSystemContext) : base(baseSystemContext)
        {
        }

        /// <summary>
        /// Asks the approve service whether the user identified by sKuerzel may access the
        /// document; any exception from that call yields false, and only granted access changes the
        /// stored state.
        /// </summary>
        public override bool AuthorizeDocAccess(string sKuerzel, string docUID)
        {
            string sErr = string.Empty;
            var proxy = WorkflowManager.GetApproveService(UAWCF.GetServerInfo(_BaseSystemContext.ConContext.ConnStrUD, WCFServerType.WCFApproveServer, _BaseSystemContext.ConContext.DbType), out sErr);
            bool hasAccess = false;

            try
            {
                hasAccess = proxy.GetDocAccessFromDocId(sKuerzel, docUID, true, false);
            }
            catch (Exception)
            {
                return false;
            }
            WorkflowManager.Disconnect(proxy);
            if (hasAccess)
            {
                // Switching to another document or user clears the selected page UID, so a page
                // chosen for the previous document is not reused; re-authorizing the same pair
                // keeps it.
                if (_sDocUID != docUID || _sKuerzel != sKuerzel)
                {
                    _sPageUID = "";
                }
                _sDocUID = docUID;
                _sKuerzel = sKuerzel;
            }
            else
                return false;
            return true;
        }
    }
}
