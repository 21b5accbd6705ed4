/*
 * Keeps an undoable edit history for a page's document image. BeginImageProcessing stores the
 * current document file as the first version. Each image operation loads the working version's
 * bytes into GdPicture, applies one transform and stores the result as a new version after the
 * working one, dropping any versions beyond it. Undo and Redo only move the working pointer within
 * that list. EndImageProcessing deletes the page's Document file item, adds the working version's
 * bytes as a new file item, and then goes through CancelImageProcessing. CancelImageProcessing
 * deletes every stored version and leaves processing mode without touching the page's document.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using GdPicture;
using UAManagement;
using UAManagement.Context;
using System.Drawing;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// A page whose document file can be edited as an image; the whole processing session lives in
    /// this instance's two private fields.
    /// </summary>
    public class CImagePage : CPage
    {
        #region Fields

        /// <summary>
        /// Versions created since BeginImageProcessing, oldest first; each entry is a stored file
        /// item, and the shown code deletes them from the database only in CancelImageProcessing.
        /// </summary>
        private List<CFileItem> _DocVersionsHistory = new List<CFileItem>();
        /// <summary>
        /// The history entry that is currently shown and edited; null means no session is open,
        /// which every public processing method checks through IsProcessing.
        /// </summary>
        private CFileItem _WorkingVersion = null;

        /// <summary>
        /// Applies one GdPicture transform to the loaded image in place and returns true on
        /// success; RenderImageOperation stores a new version only when it returns true.
        /// </summary>
        private delegate bool GdPictureRenderFunction(GdPictureImaging imaging, int iImageID);

        #endregion

        #region Constructor

        /// <summary>
        /// Both constructors pass straight through to CPage; the history starts empty, so a new
        /// page is not processing until BeginImageProcessing succeeds.
        /// </summary>
        public CImagePage(CBaseSystemContext BaseSystemContext, CPageData Data, CFileItem docFile, CFileItem fullTextFile,
            CFileItem thmbFile, CFileItem annoFile)
            : base(BaseSystemContext, Data, docFile, fullTextFile, thmbFile, annoFile)
        {
        }

        public CImagePage(CBaseSystemContext BaseSystemContext, CPageData Data)
            : base(BaseSystemContext, Data)
        {
        }

        #endregion

        #region Private Helper Methods

        /// <summary>
        /// Creates a connection from the UD connection string and reports whether it reached the
        /// Open state; an exception from Open is swallowed and yields false, and the connection
        /// object is still handed back through con.
        /// </summary>
        private bool OpenConnection(out OdbcConnection con)
        {
            con = new OdbcConnection(this.BaseSystemContext.ConContext.ConnStrUD);
            try
            {
                con.Open();
            }
            catch (Exception)
            {
                return false;
            }

            return con.State == ConnectionState.Open;
        }

        #endregion

    #region Image Verarbeitung
    #region Funktionen

    public CFileItem WorkingImageVersion { get { return _WorkingVersion; } }
    public bool IsProcessing() { return _WorkingVersion != null; }

    /// <summary>
    /// Accepts only 0 to Count-1; an out-of-range index leaves the working version unchanged and
    /// returns false, which is how Undo and Redo report that there is nowhere further to go.
    /// </summary>
    public bool SetWorkingVersion(int iDocVersionsIndex)
    {
        if (iDocVersionsIndex >= this._DocVersionsHistory.Count || iDocVersionsIndex < 0)
            return false;

        _WorkingVersion = this._DocVersionsHistory[iDocVersionsIndex];
        return true;
    }
    /// <summary>
    /// Fails while a session is already open; otherwise the current document file becomes version 0
    /// of the history.
    /// </summary>
    public bool BeginImageProcessing()
    {
        if (this.IsProcessing())
            return false;

        return this.CreateNewWorkingVersion(DocFile.GetFile());
    }
    /// <summary>
    /// Returns true when no session is open. The working version is read for AddFileItem before
    /// CancelImageProcessing runs, because that call deletes all history items and sets the working
    /// version to null.
    /// </summary>
    public bool EndImageProcessing()
    {
        if (!this.IsProcessing())
            return true;

        bool bRes = false;
        using (OdbcConnection con = new OdbcConnection(this.BaseSystemContext.ConContext.ConnStrUD))
        {
            con.Open();
            // The existing Document file item is removed on its own connection before the working
            // bytes are added.
            this.DeleteFileItem(DOK_ART.Document, con);
        }
        bRes = this.AddFileItem(_WorkingVersion.GetFile(), (DOK_ART)_WorkingVersion.Data.ART, _WorkingVersion.Data.ERSTELLER);

        this.CancelImageProcessing();
        return bRes;
    }
    /// <summary>
    /// Returns false when no session is open or the connection cannot be opened; in the latter case
    /// the history and working version are kept.
    /// </summary>
    public bool CancelImageProcessing()
    {
        if (!this.IsProcessing())
            return false;

        OdbcConnection con;
        if (!this.OpenConnection(out con))
            return false;

        //Delete all file items now processed
        foreach (CFileItem file in this._DocVersionsHistory.ToArray())
            file.Delete(con);

        con.Close();

        _DocVersionsHistory.Clear();
        _WorkingVersion = null;
        return true;
    }

    /// <summary>
    /// Moves one step back: with versions v0, v1, v2 and v1 working, the index becomes 0; at v0 the
    /// index -1 is rejected and false is returned.
    /// </summary>
    public bool UndoLastImageOperation()
    {
        if (!this.IsProcessing())
            return false;

        int iNewIndex = _DocVersionsHistory.IndexOf(_WorkingVersion);
        return SetWorkingVersion(--iNewIndex);
    }
    /// <summary>
    /// Moves one step forward; at the last version the index equals Count, so SetWorkingVersion
    /// rejects it.
    /// </summary>
    public bool RedoLastImageOperation()
    {
        if (!this.IsProcessing())
            return false;

        int iNewIndex = _DocVersionsHistory.IndexOf(_WorkingVersion);
        return SetWorkingVersion(++iNewIndex);
    }

    
    /// <summary>
    /// Wraps raw image bytes in a UA_BYTEFILE whose extension comes from the file name, so
    /// "scan.tif" gives ".tif".
    /// </summary>
    private bool CreateNewWorkingVersion(byte[] fileBytes, string sFileName)
    {
        var bf = new UA_BYTEFILE { FileBytes = fileBytes, Extension = Path.GetExtension(sFileName), Name = sFileName };

        return CreateNewWorkingVersion(bf);
    }

    /// <summary>
    /// Adding a version while a middle version is working drops the redo branch: with 5 versions
    /// and index 1 working, RemoveRange(2, 3) leaves versions 0 and 1 before the new one is
    /// appended. The new item is stored as a Document with the page document's creator, and the
    /// working pointer then moves to it.
    /// </summary>
    private bool CreateNewWorkingVersion(UA_BYTEFILE bf)
    {
        if (this.IsProcessing())
        {
            int iCurrentIndex = _DocVersionsHistory.IndexOf(_WorkingVersion);
            if (iCurrentIndex < _DocVersionsHistory.Count - 1)
                _DocVersionsHistory.RemoveRange(iCurrentIndex+1, _DocVersionsHistory.Count - iCurrentIndex-1);
        }

        // The truncation above happens before the connection is opened, so it stays in place even
        // when false is returned here.
        OdbcConnection con;
        if (!this.OpenConnection(out con))
            return false;

        CFileItem newFileItem = CFileItem.AddNew(this.BaseSystemContext, "", bf, DOK_ART.Document, this.DocFile.Data.ERSTELLER, con);
        con.Close();

        _DocVersionsHistory.Add(newFileItem);
        return this.SetWorkingVersion(_DocVersionsHistory.Count - 1);
    }
    /// <summary>
    /// Returns true without doing anything when no session is open. When the transform fails, the
    /// loaded image is released and no version is added.
    /// </summary>
    private bool RenderImageOperation(GdPictureRenderFunction RenderFunction)
    {
        if (!this.IsProcessing())
            return true;

        GdPictureImaging GdPictureImaging1 = new GdPictureImaging();
        GdPictureImaging1.SetLicenseNumber("GDPICTURE_LICENSE_KEY");
        // The bytes come from the working version each time, so every operation builds on the
        // version currently selected, including one reached through Undo.
        int iImageID = GdPictureImaging1.CreateGdPictureImageFromByteArray(_WorkingVersion.GetFile().FileBytes);

        if (!RenderFunction(GdPictureImaging1,  iImageID))
        {
            GdPictureImaging1.ReleaseGdPictureImage(iImageID);
            return false;
        }
        
        // Create and insert new DocFile
        byte[] newImageBytes = null;
        int newSize = 0;
        // The result is saved in the format detected for the loaded image, so the new version
        // keeps the working version's encoding.
        DocumentFormat imageFormat = GdPictureImaging1.GetImageFormat(iImageID);
        GdPictureImaging1.SaveAsByteArray(iImageID,ref newImageBytes,ref newSize,imageFormat,0);
        GdPictureImaging1.ReleaseGdPictureImage(iImageID);
        
       
        // The new version reuses the working version's file name, so its extension stays the same.
        return this.CreateNewWorkingVersion(newImageBytes, _WorkingVersion.Data.DATEINAME);
    }
    #endregion

    #region Image Operations
    /// <summary>
    /// Each operation wraps one GdPicture call and counts only GdPictureStatus.OK as success; each
    /// successful call adds exactly one history version, and Rotate passes its angle to the call it
    /// wraps.
    /// </summary>
    public bool Rotate(float angle)                       { return RenderImageOperation(delegate(GdPictureImaging img, int imageID) { return img.RotateAngle(imageID, angle) == GdPictureStatus.OK; }); }
    public bool BorderRemove()                            { return RenderImageOperation(delegate(GdPictureImaging img, int imageID) { return img.CropBlackBorders(imageID) == GdPictureStatus.OK; }); }
    public bool FlipHorizontal()                          { return RenderImageOperation(delegate(GdPictureImaging img, int imageID) { return img.Rotate(imageID, RotateFlipType.Rotate180FlipX) == GdPictureStatus.OK; }); }
    public bool FlipVertical()                            { return RenderImageOperation(delegate(GdPictureImaging img, int imageID) { return img.Rotate(imageID, RotateFlipType.RotateNoneFlipX) == GdPictureStatus.OK; }); }
    public bool LineRemove()                              { return RenderImageOperation(delegate(GdPictureImaging img, int imageID) { return img.FxBitonaRemoveLinesV3(imageID) == GdPictureStatus.OK; }); }
    public bool DotRemove()                               { return RenderImageOperation(delegate(GdPictureImaging img, int imageID) { return img.FxBitonalRemoveIsolatedDots2x2(imageID) == GdPictureStatus.OK; }); }
    public bool InvertedText()                            { return RenderImageOperation(delegate(GdPictureImaging img, int imageID) { return img.FxNegative(imageID) == GdPictureStatus.OK; }); }
    public bool Deskew()                                  { return RenderImageOperation(delegate(GdPictureImaging img, int imageID) { return img.AutoDeskew(imageID) == GdPictureStatus.OK; }); }
    public bool Smooth()                                  { return RenderImageOperation(delegate(GdPictureImaging img, int imageID) { return img.FxSmooth(imageID) == GdPictureStatus.OK; }); }
    public bool AutoTrim()                                { return RenderImageOperation(delegate(GdPictureImaging img, int imageID) { return img.CropWhiteBorders(imageID) == GdPictureStatus.OK; }); }
    public bool Grayscale()                               { return RenderImageOperation(delegate(GdPictureImaging img, int imageID) { return img.FxGrayscale(imageID) == GdPictureStatus.OK; }); }
    #endregion
    #endregion
    }
}
