/*
 * Manages one page of a document: a row in SYS_DMS_PAGES keyed by SYS_ID, grouped by HEFT_ID and
 * ordered by a 1-based POS, plus up to five CFileItem attachments (original image, OCR full text,
 * thumbnail, annotations, RDATA). Static factories create or load a page. Instance methods move,
 * insert or delete it, shifting the POS values of sibling rows so each HEFT keeps a gap-free
 * sequence. Writing a new original regenerates the thumbnail, and most content changes raise
 * PageModified. Further methods run OCR, edit the annotation file, read cached barcode and QR data
 * with a fallback to an external extractor, and parse EPC payment QR codes. Methods that take an
 * OdbcConnection open it when it is not open; the overloads without one build their own from
 * ConnStrUD.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Data.Odbc;
using System.Data;
using System.Windows.Forms;
using Dralalio.DB;
using common_cs;
using UAManagement.Interfaces;
using UAManagement.Fibu;
using UAManagement;
using UAManagement.FENSAREX;
using Dralalio.UAAnnotations;
using Dralalio.Context;
using UAManagement.Context;
using System.Linq;
using Dralalio.Common;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// A page record plus its file items. CImagePage is a subtype that GetFromId chooses when the
    /// original file has a picture extension.
    /// </summary>
    public class CPage
    {
        #region Members
        /// <summary>
        /// Each field holds the file item of one DOK_ART kind, or null when the page has none.
        /// Methods such as UpdateFileItemBinary, DeleteFileItem and Delete test these fields for
        /// null to decide whether the kind exists.
        /// </summary>
        private CFileItem _fDocFile;
        private CFileItem _fFullTextFile;
        private CFileItem _fRDataFile;
        private CFileItem _fThumbFile;
        private CFileItem _fAnnoFile;

        #endregion //Members

        #region Properties
        public CFileItem DocFile { get => _fDocFile; set => _fDocFile = value; }
        public CFileItem FullTextFile { get => _fFullTextFile; set => _fFullTextFile = value; }
        /// <summary>
        /// RDataFile is internal. The loading constructors never fill it; only AddFileItem with
        /// DOK_ART.RDATAIDX sets it.
        /// </summary>
        internal CFileItem RDataFile { get => _fRDataFile; set => _fRDataFile = value; }
        public CFileItem ThumbFile { get => _fThumbFile; set => _fThumbFile = value; }
        public CFileItem AnnoFile { get => _fAnnoFile; set => _fAnnoFile = value; }
        /// <summary>
        /// Exposes the same CPageData instance the page mutates in ChangeHeftung, MoveTo and
        /// UpdateOrigin, so callers see those changes.
        /// </summary>
        public CPageData Data { get => _Data; set => _Data = value; }
        #endregion Properties

        #region Constructor

        /// <summary>
        /// The row data (SYS_ID, HEFT_ID, POS, ORGINAL). Most methods dereference it directly,
        /// while Delete, ChangeHeftung, MoveTo and CreateOCRText check it for null first.
        /// </summary>
        private CPageData _Data = null;
        /// <summary>
        /// Supplies the ConnStrUD connection string, the data and binary directories, and the
        /// configured OcrMode used throughout the class.
        /// </summary>
        protected UAManagement.Context.CBaseSystemContext BaseSystemContext = null;

        /// <summary>
        /// Builds a page from file items the caller has already loaded, with no database access.
        /// GetFromId uses it so it can pick CImagePage or CPage after inspecting the original file.
        /// </summary>
        public CPage(UAManagement.Context.CBaseSystemContext baseSystemContext, CPageData Data, CFileItem docFile, CFileItem fullTextFile, CFileItem thmbFile, CFileItem annoFile)
        {
            BaseSystemContext = baseSystemContext;
            _Data = Data;
            this.DocFile = docFile;
            this.FullTextFile = fullTextFile;
            this.AnnoFile = annoFile;
            this.ThumbFile = thmbFile;
        }

        /// <summary>
        /// Loads the original, full text, annotation and thumbnail items for Data.SYS_ID, so Data
        /// must not be null. The RDATA item is not loaded and stays null.
        /// </summary>
        public CPage(UAManagement.Context.CBaseSystemContext baseSystemContext, CPageData Data)
        {
            BaseSystemContext = baseSystemContext;
            _Data = Data;
            DocFile = CFileItem.LoadData(BaseSystemContext, _Data.SYS_ID, DOK_ART.ORIGINAL);
            FullTextFile = CFileItem.LoadData(BaseSystemContext, _Data.SYS_ID, DOK_ART.OCRIN);
            AnnoFile = CFileItem.LoadData(BaseSystemContext, _Data.SYS_ID, DOK_ART.RDATAANNO);
            ThumbFile = CFileItem.LoadData(BaseSystemContext, _Data.SYS_ID, DOK_ART.THUMB);


        }

        #endregion //Constructor
        #region API
        /// <summary>
        /// Returns -1 when constructing CSysOrigin or showing the origin throws, otherwise 0. The
        /// instance overload below does not catch exceptions.
        /// </summary>
        public static int ShowOrigin(string sOriginId)
        {
            CSysOrigin cSys;
            try
            {
                cSys = new CSysOrigin(null);
                cSys.ShowOrigin(sOriginId);
            }
            catch (Exception)
            {
                return -1;
            }

            return 0;
        }
        /// <summary>
        /// Uses the ORGINAL id stored on this page. It returns -1 only when that id is null or
        /// empty; exceptions from CSysOrigin reach the caller.
        /// </summary>
        public int ShowOrigin()
        {
            if (string.IsNullOrEmpty(_Data.ORGINAL))
               return -1;
            else
            {
                CSysOrigin cSys = new CSysOrigin(null);
                cSys.ShowOrigin(_Data.ORGINAL);
            }
            return 0;
        }

        #endregion //API

        #region Page Event
        /// <summary>
        /// Raised after the page or one of its file items is created, changed, renamed or deleted.
        /// The args carry a container action, a page action, the page SYS_ID and, where there is
        /// one, the file item SYS_ID.
        /// </summary>
        public event EventHandler<PageChangedEventArgs> PageModified;
        /// <summary>
        /// Copies nothing and checks for subscribers before invoking, so raising with no handlers
        /// is a no-op. It is virtual, so subtypes can intercept every notification.
        /// </summary>
        protected virtual void OnPageModified(PageChangedEventArgs args)
        {
            if (PageModified != null)
            {
                PageModified(this, args);
            }
        }

        #endregion

        #region Static Methods
        /// <summary>
        /// Convenience overload that owns its connection. It returns null when the connection
        /// cannot be opened and ignores errors while closing it. A null sOriginArchivId ends up
        /// stored as an empty ORGINAL.
        /// </summary>
        public static CPage AddNew(UAManagement.Context.CBaseSystemContext baseSystemContext, string sDokID, int nPos, string sOriginArchivId = null)
        {
            OdbcConnection con = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD);

            try
            {
                con.Open();
            }
            catch (Exception)
            {
                return null;
            }

            // The inner overload sees the connection already open, so it skips its own Open call.
            CPage rt = AddNew(baseSystemContext, sDokID, nPos, con, sOriginArchivId);

            try
            {
                con.Close();
            }
            catch { }

            return rt;
        }

        /// <summary>
        /// Inserts a new page row into HEFT sDokID at position nPos, where nPos == -1 means append
        /// at the end. Any database exception makes it return null; on success it returns a page
        /// built with the loading constructor.
        /// </summary>
        public static CPage AddNew(UAManagement.Context.CBaseSystemContext baseSystemContext, string sDokID, int nPos, OdbcConnection con, string sOriginArchivId = "")
        {
            CPageData data = new CPageData();
            string sSysID = string.Empty;

            if (data != null)
            {
                try
                {
                    if (!(con.State == ConnectionState.Open))
                        con.Open();

                    // Append case. MAX(POS) over an empty HEFT yields DBNull, whose ToString is
                    // empty, so TryParse fails and position 1 is used. Example: pages at 1..3 give
                    // MAX 3 and the new page gets 4.
                    if (nPos == -1)
                    {
                        OdbcCommand cmdGetMaxDocId = new OdbcCommand("SELECT MAX(POS) FROM SYS_DMS_PAGES WHERE HEFT_ID = ?", con);
                        cmdGetMaxDocId.Parameters.Clear();
                        cmdGetMaxDocId.Parameters.AddWithValue("", sDokID);

                        // nPos doubles as the TryParse output, so it is overwritten here and only
                        // nNextId carries the chosen position.
                        int nNextId = 1;
                        string result = cmdGetMaxDocId.ExecuteScalar().ToString();
                        if (Int32.TryParse(result, out nPos))
                            nNextId = nPos + 1;
                        else
                            nNextId = 1;

                        nPos = nNextId;
                    }

                    // The "N" format gives 32 hex digits without hyphens. This becomes the page
                    // SYS_ID that every file item is attached to.
                    sSysID = Guid.NewGuid().ToString("N");
                    data.SYS_ID = sSysID;
                    data.HEFT_ID = sDokID;
                    data.POS = nPos;
                    // A null origin is stored as an empty string so the ORGINAL column never
                    // receives null from here.
                    data.ORGINAL = sOriginArchivId == null ? string.Empty : sOriginArchivId;



                    // Makes room before the insert. Example: with pages 1..3 and nPos 2, the old
                    // pages 2 and 3 become 3 and 4, and the new row takes 2. When appending, no
                    // row matches, so nothing shifts.
                    OdbcCommand cmdUpdateOldPages = new OdbcCommand("UPDATE SYS_DMS_PAGES SET POS = POS+1 WHERE HEFT_ID = ? AND POS >= ?", con);
                    cmdUpdateOldPages.Parameters.AddWithValue("", data.HEFT_ID);
                    cmdUpdateOldPages.Parameters.AddWithValue("", data.POS);
                    cmdUpdateOldPages.ExecuteNonQuery();

                    // ODBC parameters are positional (?), so the AddWithValue calls below must
                    // follow the column order SYS_ID, HEFT_ID, POS, ORGINAL.
                    OdbcCommand cmdInsertPage = new OdbcCommand("INSERT INTO SYS_DMS_PAGES(SYS_ID, HEFT_ID, POS, ORGINAL) VALUES (?,?,?, ?)", con);
                    string sMD5 = Guid.NewGuid().ToString("N").ToUpper();

                    cmdInsertPage.Parameters.AddWithValue("", data.SYS_ID);
                    cmdInsertPage.Parameters.AddWithValue("", data.HEFT_ID);
                    cmdInsertPage.Parameters.AddWithValue("", data.POS);
                    cmdInsertPage.Parameters.AddWithValue("", data.ORGINAL);

                    cmdInsertPage.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    return null;
                }

                return new CPage(baseSystemContext, data);
            }
            else
                return null;
        }

        /// <summary>
        /// Loads one page by its SYS_ID through the typed table adapter. It returns null when the
        /// query throws or finds no row, and otherwise loads four file item kinds: original, full
        /// text, annotation and thumbnail.
        /// </summary>
        public static CPage GetFromId(UAManagement.Context.CBaseSystemContext baseSystemContext, string sSysId)
        {
            DsVerwaltung2TableAdapters.SYS_DMS_PAGESTableAdapter adapter = new DsVerwaltung2TableAdapters.SYS_DMS_PAGESTableAdapter();
            DsVerwaltung2.SYS_DMS_PAGESDataTable table = new DsVerwaltung2.SYS_DMS_PAGESDataTable();

            try
            {
                adapter.Connection = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD);

                // The adapter opens the connection itself; the check below closes it only if it
                // was left open.
                adapter.FillBySYS_ID(table, sSysId);

                if (adapter.Connection.State == System.Data.ConnectionState.Open)
                    adapter.Connection.Close();
            }
            catch
            {
                return null;
            }

            // Only the first row is used; SYS_ID is expected to identify a single page.
            if (table.Rows.Count > 0)
            {
                CPageData data = CPage.DB2Data(table[0]);
                CFileItem docFile = CFileItem.LoadData(baseSystemContext, data.SYS_ID, DOK_ART.ORIGINAL);
                CFileItem fullTextFile = CFileItem.LoadData(baseSystemContext, data.SYS_ID, DOK_ART.OCRIN);
                CFileItem AnnoFile = CFileItem.LoadData(baseSystemContext, data.SYS_ID, DOK_ART.RDATAANNO);
                CFileItem thmbFile = CFileItem.LoadData(baseSystemContext, data.SYS_ID, DOK_ART.THUMB);

                CPage page;
                // A page whose original has a picture extension (per CHelpers.IsPicture) becomes a
                // CImagePage. Pages without an original, or with other file types, stay plain
                // CPage.
                if (docFile != null && CHelpers.IsPicture(docFile.Data.EXTENSION))
                    page = new CImagePage(baseSystemContext, data, docFile, fullTextFile, thmbFile, AnnoFile);
                else
                    page = new CPage(baseSystemContext, data, docFile, fullTextFile, thmbFile, AnnoFile);

                return page;
            }
            else
                return null;
        }
        /// <summary>
        /// Führt die grundlegenden Skewkorrektur durch, die auch das UAScan-Anwendung verwendete.
        /// </summary>
        /// <param name="sKuerzel">Benutzer-Kuerzel des Änderenden</param>
        /// <returns></returns>
        /// <remarks></remarks>
        public UAManagement.BoolResult DeskewAndSave(string sKuerzel)
        {
            // Straightens the original image with GdPicture's AutoDeskew and stores it back as the
            // new original. Result false with a null Error means the original is not a picture,
            // which is a no-op rather than an error. A missing file or any exception gives false
            // with a message.
            UAManagement.BoolResult brResult = new UAManagement.BoolResult();
            brResult.Result = true;
            brResult.Error = null;

            // The connection is created but not opened here; it is handed on to
            // UpdateFileItemBinary and disposed when the block ends.
            using (OdbcConnection connection = new OdbcConnection(BaseSystemContext.ConContext.ConnStrUD))
            {
                try
                {
                    GdPicture.GdPictureImaging cGdPic = new GdPicture.GdPictureImaging();
                    cGdPic.SetLicenseNumber("YOUR-GDPICTURE-LICENSE-KEY");

                    // Only picture originals can be deskewed; other types return before any image
                    // work is done.
                    if (!CHelpers.IsPicture(_fDocFile.Data.EXTENSION))
                    {
                        brResult.Result = false;
                        brResult.Error = null;
                        return brResult;
                    }

                    FileInfo fiORIGINAL = null;
                    FileInfo fiTHMB = null;

                    // DirectAccess yields the file's local FileInfo, or null when it cannot be
                    // reached, which is reported as "file not found" below.
                    fiORIGINAL = _fDocFile.DirectAccess();
                    fiTHMB = _fThumbFile.DirectAccess();

                    if (fiORIGINAL == null)
                    {
                        brResult.Result = false;
                        brResult.Error = new UAManagement.CManageError(_Data.SYS_ID + ": Datei konnte nicht gefunden werden.");
                        return brResult;
                    }
                    // The image is built from the item's bytes, not from the DirectAccess path, so
                    // deskewing works on the stored content.
                    UA_BYTEFILE test = _fDocFile.GetFile();
                    Int32 nImgID = cGdPic.CreateGdPictureImageFromByteArray(test.FileBytes);

                    // Path.GetTempFileName supplies a unique name, and ChangeExtension turns it
                    // into a .tif target for the CCITT4 TIFF output.
                    string sImgPath = Path.ChangeExtension(Path.GetTempFileName(), ".tif");
                    GdPicture.GdPictureStatus rt = cGdPic.AutoDeskew(nImgID);
                    cGdPic.SaveAsTIFF(nImgID, sImgPath, GdPicture.TiffCompression.TiffCompressionCCITT4);
                    // The new bytes are written back only if the TIFF was actually produced.
                    // UpdateFileItemBinary with ORIGINAL also rebuilds the thumbnail and raises
                    // IMAGE_CHANGED.
                    if (File.Exists(sImgPath))
                    {
                        var fi = new System.IO.FileInfo(sImgPath);
                        UpdateFileItemBinary(fi, DOK_ART.ORIGINAL, sKuerzel, connection);
                    }
                    cGdPic.ReleaseGdPictureImage(nImgID);
                }
                catch (Exception exp)
                {
                    brResult.Result = false;
                    brResult.Error = new UAManagement.CManageError("Unerwarteter Fehler bei 'drehen und speichern': " + exp.ToString());
                }
            }

            return brResult;
        }

        /// <summary>
        /// Rotates the original by 90 or 270 degrees and overwrites its file at the DirectAccess
        /// path directly, so no PageModified event is raised. Any other nRotateModus value applies
        /// no rotation but still re-saves the file as CCITT4 TIFF. Afterwards the thumbnail file is
        /// regenerated and an existing full text item is deleted.
        /// </summary>
        public UAManagement.BoolResult RotateAndSave(int nRotateModus)
        {
            UAManagement.BoolResult brResult = new UAManagement.BoolResult();
            brResult.Result = true;
            brResult.Error = null;

            using (OdbcConnection connection = new OdbcConnection(BaseSystemContext.ConContext.ConnStrUD))
            {
                try
                {
                    GdPicture.GdPictureImaging cGdPic = new GdPicture.GdPictureImaging();
                    cGdPic.SetLicenseNumber("YOUR-GDPICTURE-LICENSE-KEY");

                    // A non-picture original gives Result false with a null Error, the same
                    // convention DeskewAndSave uses.
                    if (!CHelpers.IsPicture(_fDocFile.Data.EXTENSION))
                    {
                        brResult.Result = false;
                        brResult.Error = null;
                        return brResult;
                    }

                    FileInfo fiORIGINAL = null;
                    FileInfo fiTHMB = null;

                    fiORIGINAL = _fDocFile.DirectAccess();
                    fiTHMB = _fThumbFile.DirectAccess();

                    if (fiORIGINAL == null)
                    {
                        brResult.Result = false;
                        brResult.Error = new UAManagement.CManageError(_Data.SYS_ID + ": Datei konnte nicht gefunden werden.");
                        return brResult;
                    }
                    // This path is both the source and the save target, so the rotated TIFF
                    // replaces the stored original in place.
                    string sDatapaDated = fiORIGINAL.FullName;

                    byte[] bPicBytes = File.ReadAllBytes(sDatapaDated);
                    Int32 nImgID = cGdPic.CreateGdPictureImageFromByteArray(bPicBytes);

                    // nRotateModus is compared against RotationEnum values cast to int; only
                    // Rotate90 and Rotate270 are handled.
                    if (nRotateModus == (int)RotationEnum.Rotate90)
                    {
                        cGdPic.Rotate(nImgID, System.Drawing.RotateFlipType.Rotate90FlipNone);
                    }
                    else if (nRotateModus == (int)RotationEnum.Rotate270)
                    {
                        cGdPic.Rotate(nImgID, System.Drawing.RotateFlipType.Rotate270FlipNone);
                    }
                    // Saving happens whether or not a rotation was applied.
                    cGdPic.SaveAsTIFF(nImgID, sDatapaDated, GdPicture.TiffCompression.TiffCompressionCCITT4);

                    cGdPic.ReleaseGdPictureImage(nImgID);

                    // The thumbnail is rebuilt from the already rewritten original and saved as
                    // BMP over the existing thumbnail file. With no thumbnail file this step is
                    // skipped.
                    if (fiTHMB != null)
                    {
                        string sThmbFileDataPath = fiTHMB.FullName;
                        byte[] thmbBytes = File.ReadAllBytes(sThmbFileDataPath);

                        CHelpers cHelp = new CHelpers();
                        // The static CallGCCollectAfterThumbCreation flag is passed as the third
                        // argument here, as in every thumbnail call in this class.
                        Image thmbImage = cHelp.GetThumbFromExtension(fiORIGINAL, true, CallGCCollectAfterThumbCreation);
                        thmbImage.Save(sThmbFileDataPath, ImageFormat.Bmp);
                        thmbImage.Dispose();
                    }
                    // After rotation the full text item is removed through DeleteFileItem, which
                    // also raises FULLTEXT_DELETED. A failed delete is reported, but the rotation
                    // itself stays saved.
                    if (this._fFullTextFile != null && _fFullTextFile.Exists())
                    {
                        if (connection.State != ConnectionState.Open) connection.Open();
                        if (!this.DeleteFileItem(DOK_ART.OCRIN, connection))
                        {
                            brResult.Result = false;
                            brResult.Error = new UAManagement.CManageError(_Data.SYS_ID + ": Volltextdatei konnte nicht gelöscht werden.");
                        }
                    }
                }
                catch (Exception exp)
                {
                    brResult.Result = false;
                    brResult.Error = new UAManagement.CManageError("Unerwarteter Fehler bei 'drehen und speichern': " + exp.ToString());
                }
            }

            return brResult;
        }


        /// <summary>
        /// Resolves a document SYS_ID to its page: it reads PAGE_ID from SYS_DMS_DOC and then loads
        /// that page row. It returns null when the document row is missing, the page row is
        /// missing, or any step throws. It always builds a plain CPage, never a CImagePage.
        /// </summary>
        public static CPage GetFromDocId(UAManagement.Context.CBaseSystemContext baseSystemContext, string sDocSysId)
        {
            DsVerwaltung2TableAdapters.SYS_DMS_PAGESTableAdapter adapter = new DsVerwaltung2TableAdapters.SYS_DMS_PAGESTableAdapter();
            DsVerwaltung2.SYS_DMS_PAGESDataTable table = new DsVerwaltung2.SYS_DMS_PAGESDataTable();

            try
            {
                OdbcConnection con = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD);
                con.Open();
                // First query: the document row names its page through PAGE_ID.
                OdbcCommand cmd = new OdbcCommand("SELECT PAGE_ID FROM SYS_DMS_DOC WHERE SYS_ID = ?", con);
                cmd.Parameters.AddWithValue("", sDocSysId);
                OdbcDataReader rdr = cmd.ExecuteReader();
                string pageId = string.Empty;
                if (rdr.Read())
                {
                    pageId = rdr["PAGE_ID"].ToString();
                }
                else
                    return null;
                rdr.Close();

                // The same opened connection is reused for the page lookup.
                adapter.Connection = con;

                adapter.FillBySYS_ID(table, pageId);

                if (adapter.Connection.State == System.Data.ConnectionState.Open)
                    adapter.Connection.Close();
            }
            catch
            {
                return null;
            }

            if (table.Rows.Count > 0)
            {
                CPageData data = CPage.DB2Data(table[0]);
                // Uses the loading constructor, so the four file item kinds are fetched from the
                // database here.
                return new CPage(baseSystemContext, data);
            }
            else
                return null;
        }

        /// <summary>
        /// Copies only SYS_ID, HEFT_ID and POS from the row; ORGINAL is not taken from the row.
        /// </summary>
        private static CPageData DB2Data(DsVerwaltung2.SYS_DMS_PAGESRow row)
        {
            CPageData data = new CPageData();
            data.SYS_ID = row.SYS_ID;
            data.HEFT_ID = row.HEFT_ID;
            data.POS = row.POS;
            return data;
        }

        #endregion //Static Methods

        #region Methods
        /// <summary>
        /// Moves the page to the end of HEFT sDestHeftID. If the page already belongs to that HEFT,
        /// it returns true without touching the database.
        /// </summary>
        public bool ChangeHeftung(string sDestHeftID, OdbcConnection odbcCon)
        {
            if (_Data.HEFT_ID.Equals(sDestHeftID))
                return true;
            else
            {
                if (!(odbcCon.State == System.Data.ConnectionState.Open))
                {
                    odbcCon.Open();
                }

                // MAX(POS) of the destination decides the append position.
                string sMaxPosCommand = "SELECT MAX(POS) FROM SYS_DMS_PAGES WHERE HEFT_ID=?";
                OdbcCommand cmdMaxPos = new OdbcCommand(sMaxPosCommand, odbcCon);
                cmdMaxPos.Parameters.AddWithValue("", sDestHeftID);
                int nMaxPos = 0;
                object oMaxPos = cmdMaxPos.ExecuteScalar();
                // On an empty destination ExecuteScalar returns DBNull rather than null. DBNull's
                // ToString is empty, TryParse fails, nMaxPos stays 0 and the page goes to position
                // 1. Example: a destination with 5 pages puts this page at 6.
                if (oMaxPos != null)
                {
                    int.TryParse(oMaxPos.ToString(), out nMaxPos);
                }
                bool bRt = ChangeHeftung(sDestHeftID, nMaxPos + 1, odbcCon);
                return bRt;
            }
        }

        /// <summary>
        /// Moves the page to HEFT sHeftId at position iPos with three updates: close the gap in the
        /// old HEFT, open a slot in the new HEFT, then rewrite this row. It returns false when
        /// _Data is null or any command throws, and true when the HEFT is unchanged.
        /// </summary>
        public bool ChangeHeftung(string sHeftId, int iPos, OdbcConnection con)
        {
            if (_Data != null)
            {
                if (_Data.HEFT_ID.Equals(sHeftId))
                    return true;

                //Daten des Alten Heftes
                string sDocIDOld = _Data.HEFT_ID;
                // The old HEFT and position are captured before _Data is overwritten, because the
                // first update needs them.
                int nPosOld = _Data.POS;

                //Das Update-Object um die neuen Werte zu übertragen
                _Data.HEFT_ID = sHeftId;
                _Data.POS = iPos;

                try
                {
                    // Example: moving the page at POS 2 of HEFT A (pages 1..4) to HEFT B at POS 3
                    // (pages 1..5). A's pages 3 and 4 become 2 and 3, B's pages 3..5 become 4..6,
                    // and this row becomes B/3.
                    if (!(con.State == System.Data.ConnectionState.Open))
                        con.Open();

                    //Alle Seiten im alten Heft die eine höhere Position haben um eins reduzieren
                    OdbcCommand cmdUpdateOldHeft = new OdbcCommand("UPDATE SYS_DMS_PAGES SET POS=POS-1 WHERE HEFT_ID = ? AND POS > ?", con);
                    // This page's own row is not decremented here: it still has POS equal to
                    // nPosOld, which fails the strict POS > ? test.
                    cmdUpdateOldHeft.Parameters.AddWithValue("", sDocIDOld);
                    cmdUpdateOldHeft.Parameters.AddWithValue("", nPosOld);
                    cmdUpdateOldHeft.ExecuteNonQuery();

                    //Alle Seiten im neuen Heft die eine höhere oder die gleiche Position 
                    //haben wie die neue um eins erhöhen
                    OdbcCommand cmdUpdateNewHeft = new OdbcCommand("UPDATE SYS_DMS_PAGES SET POS=POS+1 WHERE HEFT_ID = ? AND POS >= ?", con);
                    // This shift cannot hit this page either, because its row still carries the
                    // old HEFT_ID until the next statement.
                    cmdUpdateNewHeft.Parameters.Clear();
                    cmdUpdateNewHeft.Parameters.AddWithValue("", _Data.HEFT_ID);
                    cmdUpdateNewHeft.Parameters.AddWithValue("", _Data.POS);
                    cmdUpdateNewHeft.ExecuteNonQuery();

                    //Anpassen des Seiten-Objektes
                    OdbcCommand cmdUpdatePage = new OdbcCommand("UPDATE SYS_DMS_PAGES SET HEFT_ID = ?, POS=? WHERE SYS_ID = ?", con);
                    // Only now is this row moved, after the slot in the target HEFT is free.
                    cmdUpdatePage.Parameters.Clear();
                    cmdUpdatePage.Parameters.AddWithValue("", _Data.HEFT_ID);
                    cmdUpdatePage.Parameters.AddWithValue("", _Data.POS);
                    cmdUpdatePage.Parameters.AddWithValue("", _Data.SYS_ID);
                    cmdUpdatePage.ExecuteNonQuery();

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Moves the page into document doc at nPos in three steps: open a slot in doc.Guid,
        /// rewrite this row, then close the gap at the page's previous HEFT and POS. _Data is
        /// updated only after all three succeed. It returns false when _Data is null or a command
        /// throws.
        /// </summary>
        public bool MoveTo(CDocument doc, int nPos, OdbcConnection con)
        {
            if (_Data != null)
            {
                try
                {
                    if (!(con.State == System.Data.ConnectionState.Open))
                        con.Open();

                    // Pages of the target document at nPos or later move up by one. Example:
                    // target pages 1..3 with nPos 2 become 1, 3, 4.
                    OdbcCommand cmdMoveToNewTo = new OdbcCommand("UPDATE SYS_DMS_PAGES SET POS = POS+1 WHERE HEFT_ID = ? AND POS >= ?", con);
                    cmdMoveToNewTo.Parameters.AddWithValue("", doc.Guid);
                    cmdMoveToNewTo.Parameters.AddWithValue("", nPos);
                    cmdMoveToNewTo.ExecuteNonQuery();

                    // The row gets its new HEFT_ID and POS before the gap is closed.
                    cmdMoveToNewTo = new OdbcCommand("UPDATE SYS_DMS_PAGES SET HEFT_ID = ?, POS = ? WHERE SYS_ID = ?", con);
                    cmdMoveToNewTo.Parameters.Clear();
                    cmdMoveToNewTo.Parameters.AddWithValue("", doc.Guid);
                    cmdMoveToNewTo.Parameters.AddWithValue("", nPos);
                    cmdMoveToNewTo.Parameters.AddWithValue("", _Data.SYS_ID);
                    cmdMoveToNewTo.ExecuteNonQuery();

                    // This step uses the old HEFT_ID and POS because _Data has not been reassigned
                    // yet. Example: leaving POS 2 of a 4-page document turns its pages 3 and 4
                    // into 2 and 3.
                    cmdMoveToNewTo.CommandText = "UPDATE SYS_DMS_PAGES SET POS = POS-1 WHERE HEFT_ID = ? AND POS > ?";
                    cmdMoveToNewTo.Parameters.Clear();
                    cmdMoveToNewTo.Parameters.AddWithValue("", _Data.HEFT_ID);
                    cmdMoveToNewTo.Parameters.AddWithValue("", _Data.POS);
                    cmdMoveToNewTo.ExecuteNonQuery();

                    // The in-memory data is synchronised only after every command has run.
                    _Data.HEFT_ID = doc.Guid;
                    _Data.POS = nPos;

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Deletes through a connection it creates; Delete(con) opens it, and it is closed here if
        /// left open.
        /// </summary>
        public bool Delete()
        {
            OdbcConnection con = new OdbcConnection(BaseSystemContext.ConContext.ConnStrUD);

            bool bResult = Delete(con);

            if (con.State == ConnectionState.Open)
                con.Close();

            return bResult;
        }

        /// <summary>
        /// Opens a dedicated connection for the whole update, including any thumbnail regeneration,
        /// and disposes it afterwards.
        /// </summary>
        public bool UpdateFileItemBinary(FileInfo fi, DOK_ART art, string sErstellerKuerzel)
        {
            using (OdbcConnection con = new OdbcConnection(BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();
                return UpdateFileItemBinary(fi, art, sErstellerKuerzel, con);
            }
        }

        /// <summary>
        /// Reads the file fully into memory. It returns false when the file does not exist or
        /// cannot be read, before any database work.
        /// </summary>
        public bool UpdateFileItemBinary(FileInfo fi, DOK_ART art, string sErstellerKuerzel, OdbcConnection conn)
        {
            // FileInfo.Exists reflects the state when the FileInfo was created or last refreshed.
            if (!fi.Exists) return false;
            byte[] data;
            try
            {
                data = File.ReadAllBytes(fi.FullName);
            }
            catch (Exception)
            {
                return false;
            }
            return UpdateFileItemBinary(data, art, sErstellerKuerzel, conn);
        }

        /// <summary>
        /// Byte-array variant with its own opened connection.
        /// </summary>
        public bool UpdateFileItemBinary(byte[] uabytefile, DOK_ART art, string sErstellerKuerzel)
        {
            using (OdbcConnection con = new OdbcConnection(BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();
                return UpdateFileItemBinary(uabytefile, art, sErstellerKuerzel, con);
            }
        }

        /// <summary>
        /// Static, so setting it affects every page in the process. Its value is forwarded to each
        /// GetThumbFromExtension call in this class.
        /// </summary>
        public static bool CallGCCollectAfterThumbCreation = true;
        /// <summary>
        /// Replaces the content of an existing file item of kind art and returns whether that
        /// succeeded. It returns false when no item of that kind exists, except THUMB, which
        /// creates one from the original. RDATAIDX is ignored and returns false, and kinds not
        /// listed also return false.
        /// </summary>
        public bool UpdateFileItemBinary(byte[] uabytefile, DOK_ART art, string sErstellerKuerzel, OdbcConnection conn)
        {
            bool bResult = false;

            switch (art)
            {
                // Updating the original cascades: the thumbnail is rebuilt from the new file, and
                // the overall result is true only if both the original and the thumbnail updates
                // succeed.
                case DOK_ART.ORIGINAL:
                    if (_fDocFile != null)
                    {
                        // The thumbnail is only regenerated when the binary update itself
                        // succeeded.
                        bResult = _fDocFile.UpdateBinary(uabytefile, sErstellerKuerzel, conn);
                        if (bResult)
                        {
                            //Thumbnail updaten

                            Image thmbImage = null;
                            {
                                CHelpers cHelp = new CHelpers();
                                string sTempFile = string.Empty;
                                // The thumbnail is rendered from the freshly updated original via
                                // its local file, then written to a uniquely named temporary BMP
                                // so it can go through the FileInfo overload.
                                thmbImage = cHelp.GetThumbFromExtension(_fDocFile.DirectAccess(), true, CallGCCollectAfterThumbCreation);
                                sTempFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bmp");
                                thmbImage.Save(sTempFile, ImageFormat.Bmp);
                                FileInfo fi = new FileInfo(sTempFile);


                                bool bThmbResult = true;
                                try
                                {
                                    // The recursive call takes the THUMB branch: it updates an
                                    // existing thumbnail item, or creates one when the page has
                                    // none.
                                    bThmbResult = UpdateFileItemBinary(fi, DOK_ART.THUMB, sErstellerKuerzel, conn);
                                }
                                catch (Exception)
                                {
                                    bThmbResult = false;
                                }


                                // A thumbnail failure turns the whole result false even though the
                                // original was already updated.
                                bResult &= bThmbResult;
                                if (File.Exists(fi.FullName))
                                    fi.Delete();



                                thmbImage.Dispose();

                                // Raised whenever the original update succeeded, whatever the
                                // thumbnail outcome.
                                OnPageModified(new PageChangedEventArgs(Common.CONTAINER_ACTION.CONTENT_CHANGED, Common.PAGE_ACTION.IMAGE_CHANGED, _Data.SYS_ID, _fDocFile.Data.SYS_ID));
                            }
                        }

                    }
                    break;
                // Full text updates need an existing full text item. The event reads
                // _fDocFile.Data.SYS_ID, so an original must also exist.
                case DOK_ART.OCRIN:
                    if (_fFullTextFile != null)
                    {
                        bResult = _fFullTextFile.UpdateBinary(uabytefile, sErstellerKuerzel, conn);
                        if (bResult)
                        {
                            OnPageModified(new PageChangedEventArgs(Common.CONTAINER_ACTION.CONTENT_CHANGED, Common.PAGE_ACTION.FULLTEXT_CHANGED, _Data.SYS_ID, _fDocFile.Data.SYS_ID));
                        }

                    }
                    break;
                // RDATAIDX content is not updated by this method; bResult stays false.
                case DOK_ART.RDATAIDX:

                    break;
                case DOK_ART.THUMB: //nur Initial verwendet
                    if (_fThumbFile != null)
                    {
                        // With an existing thumbnail item the supplied bytes are stored as they
                        // are.
                        bResult = _fThumbFile.UpdateBinary(uabytefile, sErstellerKuerzel, conn);
                    }
                    else
                    {
                        // Thumb-Datei aus Originaldaten erstellen
                        try
                        {
                            {
                                // Without a thumbnail item the supplied bytes are not used; a
                                // thumbnail is rendered from the original instead and added as a
                                // new item.
                                Image thumbImage = GetThumbImage();
                                UA_BYTEFILE file = ImgConvertToUA_BYTEFILE_BMP(thumbImage);
                                // This AddFileItem overload creates the item without the conn
                                // passed in, and the private overload it calls opens its own
                                // connection.
                                bResult = AddFileItem(file, DOK_ART.THUMB, sErstellerKuerzel);
                                thumbImage.Dispose();
                            }
                        }
                        catch (Exception)
                        {
                            bResult = false;
                        }
                    }
                    break;
                // Annotation updates need an existing annotation item and raise ANNOTATION_CHANGED
                // on success. Like OCRIN, the event needs an original to exist.
                case DOK_ART.RDATAANNO:
                    if (_fAnnoFile != null)
                    {
                        bResult = _fAnnoFile.UpdateBinary(uabytefile, sErstellerKuerzel, conn);
                        if (bResult)
                        {
                            OnPageModified(new PageChangedEventArgs(Common.CONTAINER_ACTION.CONTENT_CHANGED, Common.PAGE_ACTION.ANNOTATION_CHANGED, _Data.SYS_ID, _fDocFile.Data.SYS_ID));
                        }

                    }
                    break;
            }

            return bResult;
        }

        /// <summary>
        /// Encodes the image as BMP in memory and wraps the bytes with a random GUID-based name and
        /// the extension "bmp" without a dot. The caller keeps ownership of the image and must
        /// dispose it.
        /// </summary>
        public static UA_BYTEFILE ImgConvertToUA_BYTEFILE_BMP(Image thmbImage)
        {
            string tempName = Guid.NewGuid().ToString("N") + ".bmp";

            UA_BYTEFILE bf = new UA_BYTEFILE();

            using (MemoryStream mRdr = new MemoryStream())
            {
                // ToArray copies the stream contents, so the bytes remain valid after the
                // MemoryStream is disposed.
                thmbImage.Save(mRdr, ImageFormat.Bmp);
                bf.Name = tempName;
                bf.Extension = "bmp";
                bf.FileBytes = mRdr.ToArray();
            }

            return bf;
        }

        /// <summary>
        /// Renders a thumbnail from the original's local file and returns it; the caller must
        /// dispose the returned image. Requires _fDocFile to be set.
        /// </summary>
        private Image GetThumbImage()
        {
            Image img = null;

            // Thumbnail updaten
            CHelpers cHelp = new CHelpers();
            // A BMP copy is also saved to a uniquely named file in the temp folder; the returned
            // image is independent of that file.
            img = cHelp.GetThumbFromExtension(_fDocFile.DirectAccess(), true, CallGCCollectAfterThumbCreation);
            string sTempFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bmp");
            img.Save(sTempFile, ImageFormat.Bmp);
            return img;
        }

        /// <summary>
        /// Renames the original file item only. It returns false when there is no original, and
        /// raises RENAMED with no file id on success.
        /// </summary>
        public bool Rename(string sDateiname)
        {
            bool bResult = false;

            if (_fDocFile != null)
            {
                bResult = _fDocFile.Rename(sDateiname);
                if (bResult)
                {
                    OnPageModified(new PageChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.RENAMED, Dralalio.Common.PAGE_ACTION.NONE, _Data.SYS_ID, null));
                }
            }

            return bResult;
        }

        /// <summary>
        /// Removes the page row, closes the POS gap in its HEFT, then deletes every attached file
        /// item and clears the fields. Failures of individual steps only turn the result false;
        /// later steps still run. It returns false only when opening the connection or something
        /// outside those guarded steps throws. With a null _Data nothing happens and true is
        /// returned.
        /// </summary>
        public bool Delete(OdbcConnection con)
        {
            bool bResult = true;


            // Example: deleting the page at POS 2 of a 4-page HEFT leaves pages 1, 2, 3, where the
            // former 3 and 4 became 2 and 3.
            if (_Data != null)
            {
                try
                {
                    if (!(con.State == System.Data.ConnectionState.Open))
                        con.Open();

                    //Lösche die Seiten-Daten aus der Datenbank
                    OdbcCommand cmdDeleteDoc = new OdbcCommand("DELETE FROM SYS_DMS_PAGES WHERE SYS_ID = ?", con);
                    // The single command object is reused for the shift below by swapping its text
                    // and parameters.
                    cmdDeleteDoc.Parameters.AddWithValue("", _Data.SYS_ID);
                    try
                    {
                        cmdDeleteDoc.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                        bResult = false;
                    }

                    //Alle Seiten im Heft die eine höhere Position haben um eins reduzieren
                    cmdDeleteDoc.CommandText = "UPDATE SYS_DMS_PAGES SET POS = POS-1 WHERE HEFT_ID = ? AND POS > ?";
                    // Parameters must be cleared because ODBC binds them by position, not by name.
                    cmdDeleteDoc.Parameters.Clear();
                    cmdDeleteDoc.Parameters.AddWithValue("", _Data.HEFT_ID);
                    cmdDeleteDoc.Parameters.AddWithValue("", _Data.POS);
                    try
                    {
                        cmdDeleteDoc.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                        bResult = false;
                    }

                    //Die Unterobjekte löschen
                    if (_fDocFile != null)
                    {
                        // The file items are deleted through their parameterless Delete, not
                        // through con. Each field is set to null so the instance no longer refers
                        // to removed items.
                        bResult &= _fDocFile.Delete();
                        _fDocFile = null;
                    }

                    if (_fAnnoFile != null)
                    {
                        bResult &= _fAnnoFile.Delete();
                        _fAnnoFile = null;
                    }

                    if (_fFullTextFile != null)
                    {
                        bResult &= _fFullTextFile.Delete();
                        _fFullTextFile = null;
                    }


                    if (_fThumbFile != null)
                    {
                        bResult &= _fThumbFile.Delete();
                        _fThumbFile = null;
                    }


                    // Raised even when some deletion step failed, so listeners should not read
                    // success from the event alone.
                    OnPageModified(new PageChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.DELETED, Dralalio.Common.PAGE_ACTION.NONE, _Data.SYS_ID, null));
                }
                catch
                {
                    return false;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Adds a file item from a local file using a connection it creates and closes.
        /// </summary>
        public bool AddFileItem(FileInfo fi, DOK_ART DokArt, string sErstellerKuerzel)
        {
            OdbcConnection con = new OdbcConnection(BaseSystemContext.ConContext.ConnStrUD);
            bool bResult = AddFileItem(fi, DokArt, sErstellerKuerzel, con);

            if (con.State == ConnectionState.Open)
                con.Close();

            return bResult;
        }
        /// <summary>
        /// CFileItem.AddNew stores the file for this page's SYS_ID on con; the private overload
        /// then attaches the result and handles thumbnails and events. A null item from AddNew
        /// makes the result false.
        /// </summary>
        public bool AddFileItem(FileInfo fi, DOK_ART DokArt, string sErstellerKuerzel, OdbcConnection con)
        {
            CFileItem newItem = CFileItem.AddNew(BaseSystemContext, _Data.SYS_ID, fi, DokArt, sErstellerKuerzel, con);
            return AddFileItem(fi, DokArt, sErstellerKuerzel, newItem, con);
        }
        /// <summary>
        /// Adds from in-memory bytes. The item is created without a caller connection, and its
        /// local file path is taken afterwards through DirectAccess for thumbnail rendering.
        /// </summary>
        public bool AddFileItem(UA_BYTEFILE _byteFiele, DOK_ART DokArt, string sErstellerKuerzel)
        {
            CFileItem newItem = CFileItem.AddNew(this.BaseSystemContext, _Data.SYS_ID, _byteFiele, DokArt, sErstellerKuerzel);
            if (newItem == null)
            {
                return false;
            }

            FileInfo fi = null;

            // fi is only consumed when DokArt is ORIGINAL, where it is the source for the
            // thumbnail.
            fi = newItem.DirectAccess();

            bool result = AddFileItem(fi, DokArt, sErstellerKuerzel, newItem);
            return result;
        }

        /// <summary>
        /// Opens a dedicated connection for attaching the item and for any thumbnail item created
        /// along the way.
        /// </summary>
        private bool AddFileItem(FileInfo fi, DOK_ART DokArt, string sErstellerKuerzel, CFileItem FileItem)
        {
            OdbcConnection con = new OdbcConnection(BaseSystemContext.ConContext.ConnStrUD);
            con.Open();
            bool bResult = AddFileItem(fi, DokArt, sErstellerKuerzel, FileItem, con);
            con.Close();
            return bResult;
        }

        /// <summary>
        /// Attaching with thumbnail generation turned on; bGenerateThumbnail is false on no path
        /// shown here.
        /// </summary>
        private bool AddFileItem(FileInfo fi, DOK_ART DokArt, string sErstellerKuerzel, CFileItem FileItem, OdbcConnection con)
        {
            return AddFileItem(fi, DokArt, sErstellerKuerzel, FileItem, con, true);
        }

        /// <summary>
        /// Binds FileItem to the field matching DokArt and raises the matching CREATED event.
        /// ORIGINAL is refused when the page already has one. The OCRIN, RDATAIDX, THUMB and
        /// RDATAANNO fields are overwritten without deleting any previous item. Kinds not listed
        /// still return true.
        /// </summary>
        private bool AddFileItem(FileInfo fi, DOK_ART DokArt, string sErstellerKuerzel, CFileItem FileItem, OdbcConnection con, bool bGenerateThumbnail)
        {
            if (FileItem == null)
            {
                return false;
            }

            switch (DokArt)
            {
                case DOK_ART.ORIGINAL:
                    // A page holds one original; use UpdateFileItemBinary to replace its content.
                    if (_fDocFile != null)
                        return false;

                    _fDocFile = FileItem;

                    CHelpers cHelp = new CHelpers();
                    // The thumbnail is rendered from the local file passed in. A null image
                    // returns false even though _fDocFile was already assigned above.
                    System.Drawing.Image ti = cHelp.GetThumbFromExtension(fi, true, CallGCCollectAfterThumbCreation);
                    if (ti == null)
                    {
                        return false;
                    }
                    // The thumbnail is written to a temporary BMP, added as a THUMB item over con,
                    // and the temporary file is removed. The THUMB call's result is not checked.
                    if (bGenerateThumbnail)
                    {
                        string sTempFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bmp");
                        ti.Save(sTempFile, ImageFormat.Bmp);
                        System.IO.FileInfo fiThmb = new FileInfo(sTempFile);
                        AddFileItem(fiThmb, DOK_ART.THUMB, sErstellerKuerzel, con);
                        if (File.Exists(fiThmb.FullName))
                            fiThmb.Delete();
                    }
                    ti.Dispose();

                    OnPageModified(new PageChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.CREATED, Dralalio.Common.PAGE_ACTION.NONE, _Data.SYS_ID, _fDocFile.Data.SYS_ID));
                    break;
                case DOK_ART.OCRIN:
                    // The event carries the new item's SYS_ID, read from the item just assigned.
                    _fFullTextFile = FileItem;
                    OnPageModified(new PageChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.CREATED, Dralalio.Common.PAGE_ACTION.FULLTEXT_ADDED, _Data.SYS_ID, _fFullTextFile.Data.SYS_ID));
                    break;
                case DOK_ART.RDATAIDX:
                    // RDATA and thumbnail items are attached silently, with no PageModified event.
                    _fRDataFile = FileItem;
                    break;
                case DOK_ART.THUMB:
                    _fThumbFile = FileItem;
                    break;
                case DOK_ART.RDATAANNO:
                    _fAnnoFile = FileItem;
                    OnPageModified(new PageChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.CREATED, Dralalio.Common.PAGE_ACTION.ANNOTATION_ADDED, _Data.SYS_ID, _fAnnoFile.Data.SYS_ID));
                    break;
            }

            return true;
        }
        /// <summary>
        /// Erstellung des voltextes mit der Gegeben OCR-Mode Engine
        /// </summary>
        /// <returns></returns>
        public bool CreateOCRText(string sErstellerKuerzel, OdbcConnection con, byte nHLS = 0, bool ExternOcr = false)
        {
            // With ExternOcr set, an INTERNAL_* mode is swapped for its external counterpart as
            // described in the comment below. nHLS is passed through unchanged; a non-zero value
            // selects the HLS path in the overload.
            UAManagement.OCR_Mode ocrMode = BaseSystemContext.OcrMode;
            // Each built-in mode is swapped for its P2t counterpart: INTERNAL_P2TA to P2TA, INTERNAL_P2TB to
            // P2TB, INTERNAL_P2TC to P2TC, INTERNAL_P2TD to P2TD. Unlisted modes pass through
            // unchanged.
            if (ExternOcr)
            {
                switch (BaseSystemContext.OcrMode)
                {
                    case OCR_Mode.INTERNAL_P2TA:           ocrMode = OCR_Mode.P2TA; break;
                    case OCR_Mode.INTERNAL_P2TB:       ocrMode = OCR_Mode.P2TB; break;
                    case OCR_Mode.INTERNAL_P2TC: ocrMode = OCR_Mode.P2TC; break;
                    case OCR_Mode.INTERNAL_P2TD:       ocrMode = OCR_Mode.P2TD; break;
                }
            }
            // The base OcrMode in the context is never modified; only the local copy is passed on.
            return CreateOCRText(sErstellerKuerzel, con, nHLS, ocrMode);
        }
        /// <summary>
        /// Runs OCR on the original and stores the text as the new full text item. The existing
        /// full text item is deleted first, before _Data is checked. It returns true only when an
        /// output text file appeared and was attached. Exceptions from OCR propagate after the
        /// finally block has registered any output and removed the temp folder.
        /// </summary>
        public bool CreateOCRText(string sErstellerKuerzel, OdbcConnection con, byte nHLS, UAManagement.OCR_Mode ocrMode)
        {
            FileInfo fi = null; ;
            string sTempFile = string.Empty;
            bool bRt = false;

            // Delete here does not clear _fFullTextFile; the field is overwritten when the new
            // text is attached, and stays set if no text is produced.
            if (_fFullTextFile != null)
                _fFullTextFile.Delete();

            if (_Data != null)
            {
                string tempPath = String.Empty;
                try
                {
                    #region Doing OCR

                    // Each call works in its own GUID-named folder under the temp path, so
                    // parallel runs do not share files. The folder is removed recursively in the
                    // finally block.
                    tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                    if (!Directory.Exists(tempPath))
                        Directory.CreateDirectory(tempPath);

                    sTempFile = Path.Combine(tempPath, Guid.NewGuid().ToString("N") + ".txt");
                    // GetFile copies the original into the temp folder and returns the copy, which
                    // is what the OCR engine reads.
                    FileInfo fiOut = _fDocFile.GetFile(tempPath);

                    // A separate subfolder holds the engine's working files, apart from the input
                    // copy and the output text.
                    string tempPathOCR = Path.Combine(tempPath, Guid.NewGuid().ToString("N"));
                    if (!Directory.Exists(tempPathOCR))
                        Directory.CreateDirectory(tempPathOCR);

                    // nHLS == 0 selects the engine by mode. Modes not listed in the switch run
                    // nothing, so no text file appears and false is returned.
                    if (nHLS==0)
                    {
                        switch (ocrMode)
                        {
                            case OCR_Mode.P2TA:
                                FileInfo fiProF = new FileInfo(Path.Combine(BaseSystemContext.Dirs.DEF_BIN, "p2ta.exe"));
                                OCR.DoOCR(ocrMode, fiOut.FullName, sTempFile, tempPathOCR, fiProF, null, null);
                                break;
                            case OCR_Mode.INTERNAL_P2TA:
                                OCR.DoOCR(ocrMode, fiOut.FullName, sTempFile, tempPathOCR);
                                break;
                            case OCR_Mode.INTERNAL_P2TB:
                                OCR.DoOCR(ocrMode, fiOut.FullName, sTempFile, tempPathOCR);
                                break;
                            case OCR_Mode.P2TB:
                                // External engines are launched from executable paths configured
                                // in BaseSystemContext.Dirs.Exe, while P2TA uses p2ta.exe from
                                // DEF_BIN.
                                FileInfo fiProB = new System.IO.FileInfo(BaseSystemContext.Dirs.Exe.P2TB);
                                // P2TB, P2TC and P2TD work in configured data folders instead of
                                // the per-call OCR temp folder.
                                OCR.DoOCR(ocrMode, fiOut.FullName, sTempFile, BaseSystemContext.Dirs.P2TB_DATA, fiProB, null, null);
                                break;
                            case OCR_Mode.INTERNAL_P2TC:
                                OCR.DoOCR(ocrMode, fiOut.FullName, sTempFile, tempPathOCR);
                                break;
                            case OCR_Mode.P2TC:
                                FileInfo fiProC = new System.IO.FileInfo(BaseSystemContext.Dirs.Exe.P2TC);
                                OCR.DoOCR(ocrMode, fiOut.FullName, sTempFile, BaseSystemContext.Dirs.P2TC_DATA_B, fiProC, null, null);
                                break;
                            case OCR_Mode.P2TD:
                                FileInfo fiProD = new System.IO.FileInfo(BaseSystemContext.Dirs.Exe.P2TD);
                                OCR.DoOCR(ocrMode, fiOut.FullName, sTempFile, BaseSystemContext.Dirs.P2TD_DATA, fiProD);
                                break;
                        }
                    }
                    else
                    {
                        // Any non-zero nHLS bypasses the mode switch entirely and always uses
                        // p2ta.exe with the KVK_CLIP_SCAN setting.
                        FileInfo fiProF = new System.IO.FileInfo(Path.Combine(BaseSystemContext.Dirs.DEF_BIN, "p2ta.exe"));
                        OCR.DoOCR_HLS(fiOut.FullName, sTempFile, tempPathOCR, BaseSystemContext.KVK_CLIP_SCAN, fiProF, nHLS);
                    }
                    #endregion
                }
                catch (Exception)
                {
                    // Rethrowing with throw; keeps the original stack trace; the finally block
                    // below still runs first.
                    throw;
                }
                finally
                {
                    // The output is registered even when OCR threw, as long as the text file
                    // exists. Attaching goes through AddFileItem, which raises FULLTEXT_ADDED.
                    if (!string.IsNullOrWhiteSpace(sTempFile) && File.Exists(sTempFile))
                    {
                        fi = new FileInfo(sTempFile);
                        bRt = AddFileItem(fi, DOK_ART.OCRIN, sErstellerKuerzel, con);
                        if (bRt)
                        {
                            try
                            {
                                // After the text is attached, the external page data extractor is
                                // started with DoOCR. A result other than ExtractOk_NoProcess or
                                // EXTRACTED is thrown and swallowed at once, so it never changes
                                // bRt.
                                PADA_EXT_RESULT rtPADA = CHelpers.StartPageDataExtractEXE(BaseSystemContext, _Data.SYS_ID, PADA_EXT_ACTION.DoOCR, 30000);
                                if (rtPADA != PADA_EXT_RESULT.ExtractOk_NoProcess && rtPADA != PADA_EXT_RESULT.EXTRACTED)
                                    throw new Exception(rtPADA.ToString());
                            }
                            catch
                            { }
                        }
                    }
                    else
                        bRt = false;

                    // Cleanup errors, for example from files still locked, are ignored so they
                    // cannot override the OCR result.
                    try
                    {
                        if (Directory.Exists(tempPath))
                            Directory.Delete(tempPath, true);
                    }
                    catch
                    {

                    }                    
                }

                return bRt;
            }

            // Reached only when _Data is null; the old full text item has already been deleted by
            // then.
            return false;
        }

        /// <summary>
        /// Deletes the item of one kind through con and clears its field. It returns false when no
        /// such item exists, and returns the item's own Delete result otherwise.
        /// </summary>
        public bool DeleteFileItem(DOK_ART DokArt, OdbcConnection con)
        {
            bool bRt = false;

            switch (DokArt)
            {
                case DOK_ART.ORIGINAL:
                    if (_fDocFile != null)
                    {
                        // The field is cleared and the event raised whatever Delete returned, so
                        // the page forgets the item even if the delete failed.
                        bRt = _fDocFile.Delete(con);
                        // The item's SYS_ID is read before the field is nulled so the event can
                        // still report it.
                        string sSysID = this._fDocFile.Data.SYS_ID;
                        _fDocFile = null;
                        OnPageModified(new PageChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.DELETED, Dralalio.Common.PAGE_ACTION.NONE, _Data.SYS_ID, sSysID));

                    }
                    break;
                case DOK_ART.OCRIN:
                    if (_fFullTextFile != null)
                    {
                        bRt = _fFullTextFile.Delete(con);
                        string sSysID = this._fFullTextFile.Data.SYS_ID;

                        _fFullTextFile = null;
                        OnPageModified(new PageChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.DELETED, Dralalio.Common.PAGE_ACTION.FULLTEXT_DELETED, _Data.SYS_ID, sSysID));
                    }
                    break;
                // RDATA and thumbnail deletions raise no PageModified event.
                case DOK_ART.RDATAIDX:
                    if (_fRDataFile != null)
                    {
                        bRt = _fRDataFile.Delete(con);
                        _fRDataFile = null;
                    }
                    break;
                case DOK_ART.THUMB:
                    if (_fThumbFile != null)
                    {
                        bRt = _fThumbFile.Delete(con);
                        _fThumbFile = null;
                    }
                    break;
                case DOK_ART.RDATAANNO:
                    if (_fAnnoFile != null)
                    {
                        bRt = _fAnnoFile.Delete(con);
                        string sSysID = this._fAnnoFile.Data.SYS_ID;
                        _fAnnoFile = null;
                        OnPageModified(new PageChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.DELETED, Dralalio.Common.PAGE_ACTION.ANNOTATION_DELETED, _Data.SYS_ID, sSysID));
                    }
                    break;
                // Kinds not listed are rejected without any database access.
                default:
                    return false;
            }

            return bRt;
        }

        /// <summary>
        /// Reads the user's saved print filter for the module, then prints with it.
        /// </summary>
        public void Print(Dralalio.Context.CUserContext userContext, common_cs.UniarchModul modul, IntPtr Handle, System.Drawing.Printing.PrinterSettings Printer_Settings)
        {

            PrintingModus PrintFilter = Dralalio.Common.Dlg.DlgPrintOptionss.GetUserPrintFilterSettings(userContext, modul, true, false);

            Print(userContext, Handle, PrintFilter, Printer_Settings);
        }

        /// <summary>
        /// Prints the page through CPrinter. The files are copied into the print temp folders of
        /// the system context, which Check is called on first.
        /// </summary>
        public void Print(Dralalio.Context.CUserContext userContext, IntPtr Handle, Dralalio.Common.PrintingModus PrintFilter, System.Drawing.Printing.PrinterSettings Printer_Settings)
        {
            Dralalio.UACommonUD.UADocPrinter.CPrinter _printer = new UACommonUD.UADocPrinter.CPrinter(userContext, PrintFilter, Printer_Settings, Handle, UniarchModul.ModulUD);
            userContext.Data.SystemContext.Data.PrnTmpDir.Check();
            Dralalio.Context.CSystemContextData.CPrnTmpDirs dirs = userContext.Data.SystemContext.Data.PrnTmpDir;
            // fillInfoAlways is false, so a kind whose output folder is empty would carry no name
            // or hash.
            _printer.ExpPageUnion(this.GetAsPage_Union(dirs.sDokDir, dirs.sThmbDir, dirs.sAnnDir, dirs.sFTDir, false));
        }

        /// <summary>
        /// Builds a PAGE_UNION for the original, thumbnail, annotation and full text items; the
        /// RDATA item is left out. Each item present is copied into its own output folder and the
        /// union records its name, MD5 and copied path.
        /// </summary>
        public common_cs.PAGE_UNION GetAsPage_Union(string sOutDocPath, string sOutThmbPath, string sOutAnnoPath, string sOutFullTextPath, bool fillInfoAlways = false)
        {
            PAGE_UNION uPage;
            uPage = new PAGE_UNION();

            // With a non-empty folder the file is copied and its path recorded; a failed copy
            // gives an empty path. With no folder, name and hash are filled only when
            // fillInfoAlways is set, and the path keeps the struct default. Missing items leave
            // their whole entry at default.
            if (_fDocFile != null)
            {
                if (!string.IsNullOrEmpty(sOutDocPath))
                {
                    uPage.fDocFile.strName = _fDocFile.Data.DATEINAME;
                    uPage.fDocFile.strHash = _fDocFile.Data.MD5;

                    FileInfo fi = _fDocFile.GetFile(sOutDocPath);
                    if (fi != null)
                    {
                        uPage.fDocFile.strPath = fi.FullName;
                    }
                    else
                    {
                        uPage.fDocFile.strPath = string.Empty;
                    }
                }
                else if (fillInfoAlways)
                {
                    // Metadata only: no copy is made and strPath is left untouched.
                    uPage.fDocFile.strName = _fDocFile.Data.DATEINAME;
                    uPage.fDocFile.strHash = _fDocFile.Data.MD5;
                }
            }

            if (this._fThumbFile != null)
            {
                if (!string.IsNullOrEmpty(sOutThmbPath))
                {
                    uPage.fThumbFile.strName = _fThumbFile.Data.DATEINAME;
                    uPage.fThumbFile.strHash = _fThumbFile.Data.MD5;

                    FileInfo fi = _fThumbFile.GetFile(sOutThmbPath);
                    if (fi != null)
                    {
                        uPage.fThumbFile.strPath = fi.FullName;
                    }
                    else
                    {
                        uPage.fThumbFile.strPath = string.Empty;
                    }
                }
                else if (fillInfoAlways)
                {
                    uPage.fThumbFile.strName = _fThumbFile.Data.DATEINAME;
                    uPage.fThumbFile.strHash = _fThumbFile.Data.MD5;
                }
            }

            if (this._fAnnoFile != null)
            {
                if (!string.IsNullOrEmpty(sOutAnnoPath))
                {
                    uPage.fAnnoFile.strName = _fAnnoFile.Data.DATEINAME;
                    uPage.fAnnoFile.strHash = _fAnnoFile.Data.MD5;

                    FileInfo fi = _fAnnoFile.GetFile(sOutAnnoPath);
                    if (fi != null)
                    {
                        uPage.fAnnoFile.strPath = fi.FullName;
                    }
                    else
                    {
                        uPage.fAnnoFile.strPath = string.Empty;
                    }
                }
                else if (fillInfoAlways)
                {
                    uPage.fAnnoFile.strName = _fAnnoFile.Data.DATEINAME;
                    uPage.fAnnoFile.strHash = _fAnnoFile.Data.MD5;
                }
            }

            if (this._fFullTextFile != null)
            {
                if (!string.IsNullOrEmpty(sOutFullTextPath))
                {
                    uPage.fFullTextFile.strName = _fFullTextFile.Data.DATEINAME;
                    uPage.fFullTextFile.strHash = _fFullTextFile.Data.MD5;

                    FileInfo fi = _fFullTextFile.GetFile(sOutFullTextPath);
                    if (fi != null)
                    {
                        uPage.fFullTextFile.strPath = fi.FullName;
                    }
                    else
                    {
                        uPage.fFullTextFile.strPath = string.Empty;
                    }
                }
                else if (fillInfoAlways)
                {

                    uPage.fFullTextFile.strName = _fFullTextFile.Data.DATEINAME;
                    uPage.fFullTextFile.strHash = _fFullTextFile.Data.MD5;
                }
            }

            return uPage;
        }

        private void PrintWebDocument(object sender, WebBrowserDocumentCompletedEventArgs e)
        {

        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        private void _printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {

        }

        /// <summary>
        /// Copies all present items into fixed subfolders of temp: the original to _ocrin, full
        /// text to _ocrout, thumbnail to thmb and annotations to text. The union is then built by
        /// UADocument.CreatePageUnion. RDATA is not included.
        /// </summary>
        public PAGE_UNION GetAs_PAGE_UNION(DirectoryInfo temp)
        {
            FileInfo fi = null;
            FileInfo fiAnno = null;
            FileInfo fiFullText = null;
            FileInfo fiThmb = null;

            PAGE_UNION uPage = new PAGE_UNION();

            try
            {
                // Directory.CreateDirectory returns the existing folder when it already exists, so
                // repeated calls with the same temp folder reuse the subfolders.
                DirectoryInfo dirIn = Directory.CreateDirectory(Path.Combine(temp.FullName, "_ocrin"));
                DirectoryInfo dirOut = Directory.CreateDirectory(Path.Combine(temp.FullName, "_ocrout"));
                DirectoryInfo dirThmb = Directory.CreateDirectory(Path.Combine(temp.FullName, "thmb"));
                DirectoryInfo dirAnno = Directory.CreateDirectory(Path.Combine(temp.FullName, "text"));

                if (_fDocFile != null)
                    fi = _fDocFile.GetFile(dirIn.FullName);

                if (_fFullTextFile != null)
                    fiFullText = _fFullTextFile.GetFile(dirOut.FullName);

                if (_fThumbFile != null)
                    fiThmb = _fThumbFile.GetFile(dirThmb.FullName);

                if (_fAnnoFile != null)
                    fiAnno = _fAnnoFile.GetFile(dirAnno.FullName);
            }
            catch
            {
                // Any failure while creating folders or copying returns a default, empty union
                // instead of a partial one.
                return uPage;
            }
            // Items that were absent are passed as null FileInfo values.
            Common.UADocument.CreatePageUnion(fi, fiFullText, fiThmb, fiAnno, out uPage);
            return uPage;
        }

        /// <summary>
        /// Builds a PAGE_UNION from the items' local storage paths via DirectAccess, without
        /// copying, and includes the RDATA item. The original must exist: its Data is read below
        /// without a null check.
        /// </summary>
        public PAGE_UNION GetAs_PAGE_UNION()
        {
            FileInfo fi = null;
            FileInfo fiAnno = null;
            FileInfo fiFullText = null;
            FileInfo fiRData = null;
            FileInfo fiThmb = null;

            if (_fDocFile != null)
                fi = _fDocFile.DirectAccess();
            if (this._fAnnoFile != null)
                fiAnno = _fAnnoFile.DirectAccess();

            if (_fFullTextFile != null)
                fiFullText = _fFullTextFile.DirectAccess();

            if (_fRDataFile != null)
                fiRData = _fRDataFile.DirectAccess();

            if (_fThumbFile != null)
                fiThmb = _fThumbFile.DirectAccess();

            PAGE_UNION uPage = new PAGE_UNION();
            // Name and hash come from the item metadata; strPath is set only when DirectAccess
            // found a local file.
            uPage.fDocFile.strHash = _fDocFile.Data.MD5;
            uPage.fDocFile.strName = _fDocFile.Data.DATEINAME;
            if (fi != null)
                uPage.fDocFile.strPath = fi.FullName;

            if (this._fAnnoFile != null)
            {
                uPage.fAnnoFile.strHash = _fAnnoFile.Data.MD5;
                uPage.fAnnoFile.strName = _fAnnoFile.Data.DATEINAME;
                if (fiAnno != null)
                    uPage.fAnnoFile.strPath = fiAnno.FullName;
            }

            if (this._fFullTextFile != null)
            {
                uPage.fFullTextFile.strHash = _fFullTextFile.Data.MD5;
                uPage.fFullTextFile.strName = _fFullTextFile.Data.DATEINAME;
                if (fiFullText != null)
                    uPage.fFullTextFile.strPath = fiFullText.FullName;
            }

            if (_fRDataFile != null)
            {
                uPage.fRDataFile.strHash = _fRDataFile.Data.MD5;
                uPage.fRDataFile.strName = _fRDataFile.Data.DATEINAME;
                if (fiRData != null)
                    uPage.fRDataFile.strPath = fiRData.FullName;
            }

            if (_fThumbFile != null)
            {
                uPage.fThumbFile.strHash = _fThumbFile.Data.MD5;
                uPage.fThumbFile.strName = _fThumbFile.Data.DATEINAME;
                if (fiThmb != null)
                    uPage.fThumbFile.strPath = fiThmb.FullName;
            }
            return uPage;
        }
        /// <summary>
        /// Removes the annotation layer sCustomStampID from the page's annotation file. It returns
        /// false when the page has no reachable annotation file, the author is unknown or has an
        /// error, loading fails, the layer is not found, or anything throws. If no notes remain,
        /// the annotation item is deleted; otherwise the rewritten file replaces its content.
        /// </summary>
        public bool DeleteAnnotation(string sKuerzelAutor, string sCustomStampID)
        {
            FileInfo fiANNO = null;

            FileInfo fiAnnoNew = null;
            List<FileInfo> _fifiAnnoNew = new List<FileInfo>();

            try
            {
                // An annotation item with an empty SYS_ID is treated like no annotation file at
                // all.
                if (_fAnnoFile != null && !string.IsNullOrEmpty(_fAnnoFile.Data.SYS_ID))
                    fiANNO = _fAnnoFile.DirectAccess();

                if (fiANNO == null)
                    return false;

                using (OdbcConnection con = new OdbcConnection(BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    // The author lookup only gates the operation; unlike CreateNewAnnotation, the
                    // manager below is built with an empty user string.
                    UserInfo User = UAManagement.FENSAREX.User.GetById(sKuerzelAutor, con);
                    if (User == null || User.Error != null)
                        return false;

                    // The stamp provider from the system context is passed so stamps can be
                    // resolved when the file loads.
                    UAAnnoManagement mgr = new UAAnnoManagement("", false, StampProviderFactory.CreateStampFileProvider(BaseSystemContext, null));

                    if (fiANNO != null)
                    {
                        if (!mgr.Load(fiANNO.FullName, IntPtr.Zero))
                            return false;
                    }

                    // RemoveLayer returning false means no layer with that id exists, and nothing
                    // is saved.
                    if (!mgr.Manager.RemoveLayer(sCustomStampID))
                        return false;

                    // The new annotation file goes to a unique temp name; the finally block
                    // deletes it after its content is stored.
                    string strNewAnnotationFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ann");
                    fiAnnoNew = mgr.Save(strNewAnnotationFileName);
                    _fifiAnnoNew.Add(fiAnnoNew);

                    // Removing the last note deletes the annotation item (raising
                    // ANNOTATION_DELETED) instead of storing an empty file.
                    if (mgr.Manager.Notes.Count == 0)
                    {
                        if (this.AnnoFile != null)
                        {

                            this.DeleteFileItem(DOK_ART.RDATAANNO, con);
                        }
                    }
                    else
                    {
                        // Stored through UpdateFileItemBinary, which raises ANNOTATION_CHANGED on
                        // success.
                        this.UpdateFileItemBinary(fiAnnoNew, DOK_ART.RDATAANNO, sKuerzelAutor, con);
                    }
                }

            }
            catch
            {
                return false;
            }
            finally
            {
                // Temporary files are removed whether the method returns early, fails or succeeds;
                // delete errors are ignored.
                foreach (FileInfo fi in _fifiAnnoNew)
                {
                    try
                    {
                        File.Delete(fi.FullName);
                    }
                    catch { }
                }
            }
            return true;
        }

        /// <summary>
        /// Loads the annotation file read-only and checks whether a layer with the given id exists.
        /// A missing file, a load failure or any exception yields false.
        /// </summary>
        public bool IsAnnotationExist(string sCustomStampID)
        {
            FileInfo fiANNO = null;


            List<FileInfo> _fifiAnnoNew = new List<FileInfo>();

            try
            {
                if (_fAnnoFile != null && !string.IsNullOrEmpty(_fAnnoFile.Data.SYS_ID))
                    fiANNO = _fAnnoFile.DirectAccess();

                if (fiANNO == null)
                    return false;

                UAAnnoManagement mgr = new UAAnnoManagement("", false, StampProviderFactory.CreateStampFileProvider(BaseSystemContext, null));

                if (fiANNO != null)
                {
                    if (!mgr.Load(fiANNO.FullName, IntPtr.Zero))
                        return false;
                }

                // GetLayer returns null for an unknown id, which maps to false.
                return mgr.Manager.GetLayer(sCustomStampID) != null;

            }
            catch
            {
                return false;
            }
            finally
            {
                foreach (FileInfo fi in _fifiAnnoNew)
                {
                    try
                    {
                        File.Delete(fi.FullName);
                    }
                    catch { }
                }
            }
        }



        /// <summary>
        /// Gibt die Informationen zu den Anmerkungen einer Seite zurück.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public Dralalio.UACommon.DocPageNoteInfo GetNoteInfos()
        {
            // Returns the notes of the page's annotation file together with the page location, or
            // null when there is no annotation file or reading fails.
            FileInfo fiANNO = null;

            try
            {
                if (_fAnnoFile != null && !string.IsNullOrEmpty(_fAnnoFile.Data.SYS_ID))
                    fiANNO = _fAnnoFile.DirectAccess();

                if (fiANNO == null)
                    return null;


                Dralalio.UAAnnotations.NoteInfo[] infos = UAAnnoManagement.GetNoteInfos(fiANNO, BaseSystemContext);
                var dpni = new Dralalio.UACommon.DocPageNoteInfo();
                // POS is 1-based and PageIndex 0-based: POS 3 gives index 2.
                dpni.PageIndex = this._Data.POS - 1;
                dpni.DocUID = this._Data.HEFT_ID;
                dpni.NoteInfos = infos;
                return dpni;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Adds a custom annotation layer to the page and stores the result, creating, updating or
        /// deleting the annotation item as needed. It needs an original with a non-empty SYS_ID and
        /// a local file, plus a known author. It returns false on any failure; on every other path
        /// it returns true, without checking the result of the final store call.
        /// </summary>
        public bool CreateNewAnnotation(string sCustomStampID, string sKuerzelAutor, ANNENUM annoType, RectangleF bounds,
        string text = null, Dralalio.UAAnnotations.CustomStampStyle style = null,
            MetricUnit unit = MetricUnit.PercentageOfDocumentSide)
        {

            FileInfo fiANNO = null;
            FileInfo fiORG = null;
            FileInfo fiAnnoNew = null;

            List<FileInfo> _fifiAnnoNew = new List<FileInfo>();
            try
            {
                // An existing annotation file is loaded first so the new layer is added to the
                // page's current layers rather than replacing them.
                if (_fAnnoFile != null && !string.IsNullOrEmpty(_fAnnoFile.Data.SYS_ID))
                    fiANNO = _fAnnoFile.DirectAccess();

                if (!string.IsNullOrEmpty(_fDocFile.Data.SYS_ID))
                    fiORG = _fDocFile.DirectAccess();

                if (fiORG == null)
                    return false;



                using (OdbcConnection con = new OdbcConnection(BaseSystemContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    // The user record must exist and carry no error; its combined user string
                    // becomes the author recorded by the annotation manager.
                    UserInfo User = UAManagement.FENSAREX.User.GetById(sKuerzelAutor, con);
                    if (User == null || User.Error != null)
                        return false;
                    UAAnnoManagement mgr = new UAAnnoManagement((User as UserBasicInfo).CombinedUserString, false, StampProviderFactory.CreateStampFileProvider(BaseSystemContext, null));

                    if (fiANNO != null)
                    {
                        if (!mgr.Load(fiANNO.FullName, IntPtr.Zero))
                            return false;
                    }

                    System.Drawing.Image img = null;
                    Rectangle absBounds;

                    // With PercentageOfDocumentSide, bounds are multiplied straight by the image
                    // size, so they are fractions (0.5 means half), not 0 to 100.
                    if (unit == MetricUnit.PercentageOfDocumentSide)
                    {
                        // The original is opened only to read its pixel size and is disposed after
                        // saving. This unit therefore needs an original that System.Drawing can
                        // open.
                        img = Image.FromFile(fiORG.FullName);
                        Size size = img.Size;
                        // Example: bounds (0.1, 0.2, 0.5, 0.25) on a 2000 x 3000 image give (200,
                        // 600, 1000, 750). The int casts truncate toward zero.
                        absBounds = new Rectangle((int)(bounds.X * size.Width), (int)(bounds.Y * size.Height),
                            (int)(bounds.Width * size.Width), (int)(bounds.Height * size.Height));
                    }
                    else
                    {
                        // Any other unit treats bounds as absolute pixels, truncated to int.
                        absBounds = new Rectangle((int)(bounds.X), (int)(bounds.Y), (int)(bounds.Width), (int)(bounds.Height));
                    }
                    // The layer is created inside mgr, so the save below includes it.
                    Dralalio.UAAnnotations.Layer layer = UAAnnoManagement.CreateNewCustomAnnotation(sCustomStampID, annoType,
                        absBounds, text, style, mgr);

                    string strNewAnnotationFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ann");
                    fiAnnoNew = mgr.Save(strNewAnnotationFileName);

                    if (img != null)
                        img.Dispose();

                    if (layer.BackUpImage != null)
                        layer.BackUpImage.Dispose();

                    _fifiAnnoNew.Add(fiAnnoNew);

                    // Three outcomes: no notes left deletes an existing annotation item; notes
                    // with no item yet add a new item (raising ANNOTATION_ADDED); otherwise the
                    // existing item's content is replaced.
                    if (mgr.Manager.Notes.Count == 0)
                    {
                        if (this.AnnoFile != null)
                        {

                            this.DeleteFileItem(DOK_ART.RDATAANNO, con);
                        }
                    }
                    else if (this.AnnoFile == null)
                    {
                        // This AddFileItem overload uses its own connection, not con.
                        this.AddFileItem(fiAnnoNew, DOK_ART.RDATAANNO, sKuerzelAutor);
                    }
                    else
                    {
                        this.UpdateFileItemBinary(fiAnnoNew, DOK_ART.RDATAANNO, sKuerzelAutor, con);
                    }

                }

            }
            catch
            {
                return false;
            }
            finally
            {
                foreach (FileInfo fi in _fifiAnnoNew)
                {
                    try
                    {
                        File.Delete(fi.FullName);
                    }
                    catch { }
                }
            }
            return true;
        }

        /// <summary>
        /// Caches the barcodes read for the original together with the original's MD5. The cache is
        /// refreshed whenever the MD5 changes, so a new image is read again.
        /// </summary>
        private Tuple<string, NDCode[]>    _Barcode = null;

        /// <summary>
        /// Returns the first barcode matching one of the rules, or null. Rules are tried in array
        /// order, and the first one yielding a non-empty value wins. Null or empty rds, no
        /// original, or no cached codes all give null.
        /// </summary>
        public NDCode GetBarcode(RuleData[] rds)
        {
            if (this._fDocFile == null)
                return null;

            // Reads only when the cache is empty or stale. For a non-picture original nothing is
            // read and the cache stays as it was.
            if (this._Barcode == null || _fDocFile.Data.MD5 != this._Barcode.Item1)
            {
                GdPicture.GdPictureImaging cGdPic = new GdPicture.GdPictureImaging();
                cGdPic.SetLicenseNumber("YOUR-GDPICTURE-LICENSE-KEY");

                if (_fDocFile != null && CHelpers.IsPicture(_fDocFile.Data.EXTENSION))
                {
                    // Codes are read by page SYS_ID; a null result returns null and leaves the
                    // cache unchanged.
                    NDCode[] rt = ImageTextRipper.GetBarcodesFromLayer(this._Data.SYS_ID, BaseSystemContext);
                    if (rt != null && rt.Length >= 0)
                        _Barcode = new Tuple<string, NDCode[]>(_fDocFile.Data.MD5, rt);
                    else
                        return null;
                }
            }

            NDCode nRt = null;
            // Matching runs against the cached array, so repeated calls with different rules do
            // not reread the image.
            if (this._Barcode != null && rds != null && rds.Length != 0)
            {
                RectangleF bounds2 = new RectangleF();
                foreach (RuleData rd in rds)
                {
                    // Each rule supplies an anchor area and an anchor text pattern plus a value
                    // text pattern.
                    NDCode rt = ImageTextRipper.FindBarcode(this._Barcode.Item2, rd.Anker.Bereich, rd.Anker.TextMuster, rd.Muster.TextMuster, false);
                    if (rt != null && !string.IsNullOrEmpty(rt.sValue))
                    {
                        nRt = rt;
                        break;
                    }
                }
            }
            return nRt;

        }

        /// <summary>
        /// Extrahiert und liefert die NDCodes der Seite.
        /// </summary>
        /// <returns><para>Wenn ein Fehler auftritt <c>wird BoolResult.Error</c> mit einer Meldung gefüllt.</para></returns>
        public UAManagement.BoolResult GetNDCodes(UAManagement.NDCodeType codeType, out NDCode[] nDCodes)
        {
            // Only picture originals are searched. A missing original or a non-picture file gives
            // false with a message and leaves nDCodes null.
            nDCodes = null;
            if (this._fDocFile == null)
                return new UAManagement.BoolResult(false, "Basisdatei nicht initialisiert!");
            else if (CHelpers.IsPicture(_fDocFile.Data.EXTENSION))
                return ExtractNDCodes(codeType, _Data.SYS_ID, BaseSystemContext, out nDCodes);
            else
                return new UAManagement.BoolResult(false, "Keine gültige Bilddatei gefunden!");
        }

        /// <summary>
        /// Returns codes of one type for a page, first from the cached XML column of SYS_DMS_PAGES.
        /// When that column is NULL or cannot be read, the external extractor runs and the column
        /// is read again. The codeType value is cast through int to a PADA_EXT_ACTION, so the
        /// numeric values of both enums must line up.
        /// </summary>
        public static UAManagement.BoolResult ExtractNDCodes(UAManagement.NDCodeType codeType, string pageUID,
            UAManagement.Context.CBaseSystemContext sysCtx, out NDCode[] nDCodes)
        {
            nDCodes = null;

            UAManagement.PADA_EXT_RESULT eResult = UAManagement.PADA_EXT_RESULT.UNKNOW_ERROR;

            using (OdbcConnection conn = new OdbcConnection(sysCtx.ConContext.ConnStrUD))
            {
                conn.Open();
                // ReadNDCodesFromDB returns false for a NULL column, which is the signal that
                // extraction has not run yet.
                if (!ReadNDCodesFromDB(codeType, pageUID, conn, out nDCodes))
                {
                    //Neues extrakten und wiederholen
                    eResult = common_cs.CHelpers.StartPageDataExtractEXE(sysCtx, pageUID, (UAManagement.PADA_EXT_ACTION)(int)codeType);
                    // The column is reread only when the extractor reports EXTRACTED; any other
                    // outcome keeps nDCodes null.
                    if (eResult == UAManagement.PADA_EXT_RESULT.EXTRACTED)
                    {
                        ReadNDCodesFromDB(codeType, pageUID, conn, out nDCodes);
                    }
                }
                else eResult = UAManagement.PADA_EXT_RESULT.EXTRACTED;
            }
            // Success requires at least one code. ExtractOk_NoProcess gives false without a
            // message. Every other outcome gives an error naming eResult; for example a stored
            // empty column reports EXTRACTED.
            if (!(nDCodes == null || nDCodes.Length == 0))
                return new UAManagement.BoolResult(true);
            else if (eResult == UAManagement.PADA_EXT_RESULT.ExtractOk_NoProcess)
                return new UAManagement.BoolResult(false);
            else
            {
                string rtMsg = "Fehler beim Auslesen der QR-Codes! Fehlercode: " + eResult.ToString();
                return new UAManagement.BoolResult(false, rtMsg);
            }

        }
        /// <summary>
        /// Same as the typed overload, but reads both 1D and 2D columns and extracts with
        /// QR_AND_BAR_CODE when either column is missing.
        /// </summary>
        public static UAManagement.BoolResult ExtractNDCodes(string pageUID,
            UAManagement.Context.CBaseSystemContext sysCtx, out NDCode[] nDCodes)
        {
            nDCodes = null;

            UAManagement.PADA_EXT_RESULT eResult = UAManagement.PADA_EXT_RESULT.UNKNOW_ERROR;

            using (OdbcConnection conn = new OdbcConnection(sysCtx.ConContext.ConnStrUD))
            {
                conn.Open();
                // The extractor runs when either column is NULL, because the combined read returns
                // true only when both were present.
                if (!Read1DAnd2DCodesFromDB(pageUID, conn, out nDCodes))
                {
                    //Neues extrakten und wiederholen
                    eResult = common_cs.CHelpers.StartPageDataExtractEXE(sysCtx, pageUID, UAManagement.PADA_EXT_ACTION.QR_AND_BAR_CODE, 30000);
                    if (eResult == UAManagement.PADA_EXT_RESULT.EXTRACTED)
                        Read1DAnd2DCodesFromDB(pageUID, conn, out nDCodes);
                }
                else eResult = UAManagement.PADA_EXT_RESULT.EXTRACTED;
            }
            if (!(nDCodes == null || nDCodes.Length == 0))
                return new UAManagement.BoolResult(true);
            else if (eResult == UAManagement.PADA_EXT_RESULT.ExtractOk_NoProcess)
                return new UAManagement.BoolResult(false);
            else
            {
                string rtMsg = "Fehler beim Auslesen der QR-Codes! Fehlercode: " + eResult.ToString();
                return new UAManagement.BoolResult(false, rtMsg);
            }
        }

        /// <summary>
        /// Concatenates 1D codes then 2D codes into one array, which is empty rather than null when
        /// neither column holds codes.
        /// </summary>
        static bool Read1DAnd2DCodesFromDB(string pageUID, OdbcConnection conn, out NDCode[] resCodes)
        {
            resCodes = null;

            List<NDCode> tmpList = new List<NDCode>();
            NDCode[] dbCodes;
            var b1 = ReadNDCodesFromDB(UAManagement.NDCodeType.BARCODE_1D, pageUID, conn, out dbCodes);
            if (dbCodes != null && dbCodes.Length != 0)
                tmpList.AddRange(dbCodes);
            var b2 = ReadNDCodesFromDB(UAManagement.NDCodeType.QRCODE_2D, pageUID, conn, out dbCodes);
            if (dbCodes != null && dbCodes.Length != 0)
                tmpList.AddRange(dbCodes);
            resCodes = tmpList.ToArray();

            // True only when both columns held a value; both reads have already run at this point.
            return b1 & b2;
        }

        /// <summary>
        /// Reads and deserializes the codes XML of one type for a page. It returns false when the
        /// column is NULL or anything throws, and true with null codes when the column is an empty
        /// string.
        /// </summary>
        static bool ReadNDCodesFromDB(UAManagement.NDCodeType codeType, string pageUID, OdbcConnection conn, out NDCode[] codes)
        {
            codes = null;
            try
            {
                string codesFieldName = "";
                // Only QRCODE_2D and BARCODE_1D map to a column. Any other type leaves the name
                // empty, the statement cannot run, and the catch returns false.
                switch (codeType)
                {
                    case NDCodeType.QRCODE_2D:
                        codesFieldName = "QRCODES_DATA"; break;

                    case NDCodeType.BARCODE_1D:
                        codesFieldName = "BARCODES_DATA"; break;
                }

                string barcodesXML;

                using (OdbcCommand cmdSelStr = new OdbcCommand("select " + codesFieldName + " from SYS_DMS_PAGES where SYS_ID=?", conn))
                {
                    cmdSelStr.Parameters.AddWithValue("", pageUID);
                    object barcodesObject = cmdSelStr.ExecuteScalar();
                    // DBNull marks "not extracted yet", which is kept apart from an empty string
                    // meaning "extracted, nothing found".
                    barcodesXML = (barcodesObject == DBNull.Value ? null : barcodesObject.ToString());
                }

                // A missing row also lands here, because ExecuteScalar then returns null and the
                // ToString call throws into the catch.
                if (barcodesXML == null)
                    return false;

                // The XML is decoded as UTF-8 into an NDCode array.
                if (!string.IsNullOrEmpty(barcodesXML))
                    codes = UAManagement.Serializer.CXmlSerializer.DeserializeFromString<NDCode[]>(barcodesXML, System.Text.Encoding.UTF8);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gibt QR-Daten nach dem EPC-QR-Standart zurück.
        /// .
        /// </summary>
        /// <returns>
        /// Das Resultobjekt muss geprüft werden. Ist <c>ResultAT.Result</c> null wird es für einen Fehler gehalten. Es muss die <c>ResultAT.Error</c>-Eigenschaft geprüft werden. Hier können Fehlermeldungen angezeigt werden. Das <c>ResultAT.Result</c> kann auch null sein, wenn beispielsweise ein BarCode muster nicht gefunden werden konnte.
        /// </returns>
        /// <remarks>Es muss beachtet werden, dass die EPC-Daten im falschen Zeichensatz geliefert werden. Deshalb muss das erste Element von <c>EPC_CodeLines</c> geprüft werden um falsch codierten Strings zu korrigieren.</remarks>
        public ResultAt<UDDocEPCQRInfo> GetEPCQrCode()
        {
            // Extracts the page's QR codes and returns the lines of the first one that parses as
            // EPC. A parse error message stops the scan and is returned. When no code is EPC, the
            // result is null with an empty message.
            if (this._fDocFile == null)
                return new ResultAt<UDDocEPCQRInfo>(null, "Basisdatei nicht initialisiert!");
            else if (_fDocFile != null && CHelpers.IsPicture(_fDocFile.Data.EXTENSION))
            {
                NDCode[] resCodes;
                // A true result guarantees resCodes is non-empty, so the loop below need not check
                // for null.
                var res = ExtractNDCodes(UAManagement.NDCodeType.QRCODE_2D, this._Data.SYS_ID, BaseSystemContext, out resCodes);
                if (res.Result)
                {
                    string[] epcCodeLines = null;
                    //Alle QRCodes druchsuchen, nach EPC2-Codes 
                    foreach (NDCode nd in resCodes)
                    {
                        if (String.IsNullOrEmpty(nd.sValue))
                        {
                            continue;
                        }
                        // ParseEPCQRString resets epcCodeLines to null on each call. After the
                        // loop it therefore holds only the lines of the code that parsed
                        // successfully, or null.
                        var tmpError = ParseEPCQRString(nd.sValue, out epcCodeLines);
                        if (!String.IsNullOrEmpty(tmpError.Error?.ErrorMsg))
                            return new ResultAt<UDDocEPCQRInfo>(null, tmpError.Error?.ErrorMsg);
                        if (tmpError.Result)
                        {
                            break;
                        }
                    }

                    // Null epcCodeLines means no EPC code was found, which is not an error.
                    UDDocEPCQRInfo epcQr = null;
                    if (epcCodeLines != null)
                        epcQr = new UDDocEPCQRInfo(epcCodeLines);

                    return new UAManagement.ResultAt<UDDocEPCQRInfo>(epcQr, "");
                }
                else
                {
                    return new ResultAt<UDDocEPCQRInfo>(null, res.Error?.ErrorMsg);
                }
            }
            else
                return new ResultAt<UDDocEPCQRInfo>(null, "Keine gültige Bilddatei gefunden!"); ;
        }

        /// <summary>
        /// Überprüft einen String auf das EPC-QR-Format.
        /// </summary>
        /// <param name="value">Zu überprüfender String</param>
        /// <param name="epcCodeLines">Liste von ausgelesenen Zeilen des Codes.</param>
        /// <returns>
        /// Der BoolResult, ob der Code auslesbar ist und die Fehlermeldung muss gepüft werden, wenn es ein Fehler in der Codierung gab 
        /// </returns>
        public static BoolResult ParseEPCQRString(string value, out string[] epcCodeLines)
        {
            //Parameterübergabe zurücksetzen
            epcCodeLines = null;
            //HINWEIS: Mit dem Elementweisen Lesen waren die Umlaute falsch codiert
            try
            {
                //basierend darauf: https://www.ecb.europa.eu/paym/epc-qr/html/index.ja.html

                //das splitten des ersten QR-Codes liefert nun die EPC codelines, wenn es sich um einen EPC-QR-Code handelt.
                //das funktioniert leider auch bei anderen QR-Codes (die nach außen hin nicht zu unterscheiden sind)
                //die Prüfung also zur letzten Zeile stehen, wenn die Zeilenzahl nicht der EPC-Vorgabe vom 08.04.2016 entspricht
                string[] values = value.Replace("\r\n", "\n").Split('\n');
                //Prüfung auf Mindestzeilenzahl 7
                if (values.Length <= 6)
                    return new BoolResult(false);

                // The service tag line must read BCD after trimming; anything else is not treated
                // as EPC and returns false without a message.
                if (values[0]?.Trim() != ("BCD"))
                    return new BoolResult(false);

                // Only versions 001 and 002 are accepted; other versions give false with a message
                // naming the version.
                if (values[1]?.Trim() == "001" || values[1]?.Trim() == "002")
                {
                    //auf Zeichensatz des Absenders prüfen und Zeichensatz beim Bediener anpassen.
                    System.Text.Encoding sendrCharset = GetEncodingFromEPCRow3(values[2]);
                    // The third line selects the sender's character set; an unknown value gives
                    // false with a message quoting that line.
                    if (sendrCharset == null)
                        return new BoolResult(false, "Es wurde keine passende Zeichenkodierung (" + values[2] + ") gefunden!");

                    //Für Bank wird ab Zeile 4 codiert
                    for (int i = 3; i < values.Length; i++)
                    {
                        try
                        {
                            string line = values[i];
                            if (String.IsNullOrEmpty(line))
                                continue;

                            System.Text.Encoding utf8Enc = System.Text.Encoding.UTF8;
                            //https://codereview.stackexchange.com/questions/64383/converting-encoding-of-a-file-in-c-sharp

                            Byte[] currentBytes = System.Text.Encoding.UTF8.GetBytes(line);
                            // Example: with UTF-8 as the sender set no conversion happens and the
                            // line is just trimmed. For ISO-8859-1, the UTF-8 bytes are converted
                            // to Latin-1 bytes and decoded as Latin-1.
                            if (utf8Enc != sendrCharset)
                                currentBytes = System.Text.Encoding.Convert(utf8Enc, sendrCharset, currentBytes);

                            // The converted line is written back into values, which becomes
                            // epcCodeLines.
                            string neuString = sendrCharset.GetString(currentBytes).Trim();

                            values[i] = neuString;
                        }
                        catch (Exception exp)
                        {
                            return new BoolResult(false, "Fehler beim Konvertieren der Zeilen! Fehler:" + exp.Message);
                        }
                    }

                    // epcCodeLines is set only on success, so callers can test it for null.
                    epcCodeLines = values;
                }
                else
                    return new BoolResult(false, "Die EPC-QR-Version " + values[1] + " wird nicht unterstützt!");
            }
            catch (Exception exp)
            {
                return new BoolResult(false, "Unbekannter Fehler: " + exp.Message);
            }

            return new BoolResult(true);
        }
        /// <summary>
        /// Liefert die Zeichenkodierung zur dritten Zeile eines EPC-QR-Codes.
        /// </summary>
        /// <param name="sRow3"></param>
        /// <returns></returns>
        public static System.Text.Encoding GetEncodingFromEPCRow3(string sRow3)
        {
            // Stays null for unknown numbers or text that is not an integer, which
            // ParseEPCQRString reports as an unsupported encoding.
            System.Text.Encoding result = null;
            // Int32.TryParse with default styles accepts surrounding whitespace, so " 1 " still
            // selects UTF-8.
            int nCharSet;

            //EPC V1.0: Serviceencoding
            //Die ist hier verwendete Nummerierung entspricht aber keiner ISO-Vorgabe!
            if (Int32.TryParse(sRow3, out nCharSet))
            {
                // Values 1 to 8 map to the encodings named in the case comments; anything else
                // leaves the result null.
                switch (nCharSet)
                {
                    case 1:		//UTF-8
                        result = System.Text.Encoding.UTF8;
                        break;
                    case 2:     //ISO 8859-1: Latin alphabet No. 1
                        result = System.Text.Encoding.GetEncoding("ISO-8859-1");
                        break;
                    case 3:     //ISO 8859-2: Latin alphabet No. 2
                        result = System.Text.Encoding.GetEncoding("ISO-8859-2");
                        break;
                    case 4:     //ISO 8859-4: Latin alphabet No. 4
                        result = System.Text.Encoding.GetEncoding("ISO-8859-4");
                        break;
                    case 5:     //ISO 8859-5: Latin/Cyrillic alphabet
                        result = System.Text.Encoding.GetEncoding("ISO-8859-5");
                        break;
                    case 6:     //ISO 8859-7: Latin/Greek alphabet
                        result = System.Text.Encoding.GetEncoding("ISO-8859-7");
                        break;
                    case 7:     //ISO 8859-10: Latin alphabet No. 6
                        result = System.Text.Encoding.GetEncoding("ISO-8859-10");
                        break;
                    case 8:     //ISO 8859-15: Latin alphabet No. 9
                        result = System.Text.Encoding.GetEncoding("ISO-8859-15");
                        break;
                }

            }

            return result;
        }

        /// <summary>
        /// Native entry point in commonVALLERA.dll. PageInfo passes it the local path of the page's
        /// full text file.
        /// </summary>
        [DllImport("commonVALLERA.dll", EntryPoint = "QuickTextInfo")]
        private static extern void QuickTextInfo(string sGlbUserIni);
        /// <summary>
        /// Does nothing when the page has no full text item. DirectAccess must return a file, since
        /// its FullName is read without a null check.
        /// </summary>
        public void PageInfo()
        {
            if (_fFullTextFile != null)
            {
                QuickTextInfo(_fFullTextFile.DirectAccess().FullName);
            }
        }

        /// <summary>
        /// Asks for a template name in a rename dialog and saves the page as a template only when
        /// the dialog is confirmed with OK.
        /// </summary>
        public void AlsVorlage()
        {
            global::UACommonDlg.DlgRename dlgCorrect = new global::UACommonDlg.DlgRename();
            dlgCorrect.Init("Vorlage", "Name der Vorlage", "", null);
            dlgCorrect.OldName = "";
            if (dlgCorrect.ShowDialog() == DialogResult.OK)
            {
                AlsVorlage(dlgCorrect.NewName);
            }
        }

        /// <summary>
        /// Speichert die Selektierte Seite nach folgendem Schema: 
        /// Pfad des Schemaordners + Vorlagenname
        /// 
        /// </summary>
        /// <param name="sVorlagenName">Name des Schemaordners</param>
        public void AlsVorlage(string sVorlagenName)
        {
            // Copies the original, full text and annotation files into DEF_DATA\Vorlagen\<name>,
            // renames each to <name> plus its own extension, and writes <name>.vlg beside the
            // folder containing the original's new file name. Example: name Rechnung with a .tif
            // original gives Vorlagen\Rechnung\Rechnung.tif and a Vorlagen\Rechnung.vlg holding
            // Rechnung.tif. The original must exist, since the .vlg step reads fiORG.Name.
            FileInfo fiANNO = null;
            FileInfo fiORG = null;
            FileInfo fiFullTextFile = null;
            string vorpath = string.Empty;

            // The name becomes a folder; an empty name resolves to the Vorlagen folder itself.
            vorpath = System.IO.Path.Combine(BaseSystemContext.Dirs.DEF_DATA, "Vorlagen", sVorlagenName);
            if (!System.IO.Directory.Exists(vorpath))
            {
                Directory.CreateDirectory(vorpath);
            }
            else
            {
                // An existing folder is emptied of files (subfolders are kept). A path of three
                // characters or fewer, such as a drive root, throws instead of being emptied.
                if (vorpath.Length > 3)
                {
                    DirectoryInfo di = new DirectoryInfo(vorpath);
                    foreach (FileInfo file in di.GetFiles().ToArray())
                    {
                        file.Delete();
                    }
                }
                else throw new Exception(string.Format(@"Vorlagenpfad ungültig : {0}", vorpath));

            }

            // GetFile copies each item into the template folder under its stored name before the
            // renames below.
            if (_fDocFile != null)
                fiORG = _fDocFile.GetFile(vorpath);

            if (_fFullTextFile != null)
                fiFullTextFile = _fFullTextFile.GetFile(vorpath);

            if (_fAnnoFile != null)
                fiANNO = _fAnnoFile.GetFile(vorpath);

            // FileInfo.MoveTo updates the instance to the new location, so fiORG.Name below is
            // already the renamed file name.
            if (fiORG != null)
                fiORG.MoveTo(Path.Combine(vorpath, sVorlagenName + Path.GetExtension(fiORG.Name)));

            if (fiFullTextFile != null)
                fiFullTextFile.MoveTo(System.IO.Path.Combine(vorpath, sVorlagenName + System.IO.Path.GetExtension(fiFullTextFile.Name)));

            if (fiANNO != null)
                fiANNO.MoveTo(Path.Combine(vorpath, sVorlagenName + Path.GetExtension(fiANNO.Name)));

            // Written with Encoding.Default, the system's code page or UTF-8 depending on the
            // runtime.
            File.WriteAllText(System.IO.Path.Combine(BaseSystemContext.Dirs.DEF_DATA, "Vorlagen", sVorlagenName + ".vlg"),
                 fiORG.Name, System.Text.Encoding.Default);

        }

        /// <summary>
        /// Änderung der Original-ID in der DB
        /// </summary>
        /// <param name="sOriginId">Einzufügende Original-ID </param>
        /// <param name="con">Verbindung zum DB</param>
        /// <returns></returns>
        public CPageData UpdateOrigin(string sOriginId, OdbcConnection con)
        {
            // Stores sOriginId as this page's ORGINAL in the database and in Data. Null or empty
            // ids are ignored and Data is returned unchanged. con must already be open, since it
            // is not opened here.
            if (!string.IsNullOrEmpty(sOriginId))
            {
                // The command text is set after construction; the parameter order follows the two
                // ? markers, ORGINAL first, then SYS_ID.
                OdbcCommand cmd = new OdbcCommand("", con);
                cmd.CommandText = "update SYS_DMS_PAGES set ORGINAL=? where SYS_ID=?";
                cmd.Parameters.AddWithValue("", sOriginId);
                cmd.Parameters.AddWithValue("", this.Data.SYS_ID);
                cmd.ExecuteNonQuery();
                this.Data.ORGINAL = sOriginId;
            }

            return this.Data;
        }

        /// <summary>
        /// Änderung der POS-Werte der Dokumente in der DB
        /// </summary>
        /// <param name="sPageID">ID der Seite</param>
        /// <param name="nPos">Neue Position</param>
        /// <param name="con">Verbindung zum DB</param>
        /// <returns>[bool]</returns>
        public static UAManagement.BoolResult SetPOS_ByPageID(string sPageID, int nPos, OdbcConnection con, bool bSetErrorIfHeftNotExist = true)
        {
            // Sets POS of a single page row. The connection is opened only when its state is
            // Closed. An open failure returns an error without touching the database, and any
            // command exception gives Result false with an error.
            UAManagement.BoolResult rt = new UAManagement.BoolResult();
            string msgError = "Fehler beim Aktualisieren des Page-Objektes (POS)";

            // Other states, such as Open, are used as they are.
            if (con.State == System.Data.ConnectionState.Closed)
            {
                try
                {
                    con.Open();
                }
                catch (Exception)
                {
                    rt.Error = new UAManagement.CManageError("Fehler beim Öffnen der Datenbankverbindung.");
                    return rt;
                }
            }

            try
            {
                using (OdbcCommand cmd = new OdbcCommand("", con))
                {
                    // Only this row changes, so the caller must keep the positions contiguous. Zero
                    // matched rows count as failure only when bSetErrorIfHeftNotExist is set.
                    cmd.CommandText = "update SYS_DMS_PAGES set POS=? where SYS_ID=?";
                    cmd.Parameters.AddWithValue("", nPos);
                    cmd.Parameters.AddWithValue("", sPageID);

                    // Zero affected rows means no page has this SYS_ID; bSetErrorIfHeftNotExist
                    // decides whether that counts as an error.
                    if (cmd.ExecuteNonQuery() == 0)
                    {
                        if (bSetErrorIfHeftNotExist)
                        {
                            rt.Result = false;
                            rt.Error = new UAManagement.CManageError(msgError);
                        }
                        else
                            rt.Result = true;
                    }
                    else
                    {
                        rt.Result = true;
                    }
                }
            }
            catch (Exception)
            {
                rt.Result = false;
                rt.Error = new UAManagement.CManageError(msgError);
            }

            return rt;
        }

        /// <summary>
        /// Lazily built bytes of the placeholder page, shared by every caller for the lifetime of
        /// the process.
        /// </summary>
        private static UA_BYTEFILE _byteERROR_PAGE = null;
        public const string ERROR_PAGE_NAME = "BadPage";

        /// <summary>
        /// Renders the embedded BadPage resource as TIFF once and returns the same UA_BYTEFILE
        /// instance on every later call, so callers must not modify it.
        /// </summary>
        public static UA_BYTEFILE GetERROR_PAGE_File()
        {
            if (_byteERROR_PAGE == null)
            {
                _byteERROR_PAGE = new UA_BYTEFILE();
                MemoryStream buffer = new MemoryStream();
                // The resource is re-encoded as TIFF, matching the TIF extension set below.
                Dralalio.Properties.Resources.BadPage.Save(buffer, System.Drawing.Imaging.ImageFormat.Tiff);
                _byteERROR_PAGE.Extension = "TIF";
                _byteERROR_PAGE.Name = ERROR_PAGE_NAME;
                _byteERROR_PAGE.FileBytes = buffer.ToArray();
            }
            return _byteERROR_PAGE;
        }

        #endregion //Methods

        #region Enumeration
        /// <summary>
        /// Nested enum with explicit values 0 to 4; the methods in this class switch on DOK_ART
        /// instead.
        /// </summary>
        public enum FileArt
        {
            OCRIN = 0,
            OCROUT = 1,
            RDATAIDX = 2,
            THUMB = 3,
            RDATAANNO = 4
        }
        #endregion //Enumeration

    }
}
