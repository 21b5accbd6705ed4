/*
 * Implements part of a document stack: it scans pages into a new folder, prints the stack, removes
 * blank pages, deletes OCR full text, deletes emptied folders and renumbers item positions. The
 * stack holds two pieces of shared state, the Updating flag and the _lstChangedFolder list.
 * BeginUpdate sets the flag and starts a fresh list. While the flag is set, change notifications
 * are collected in the list, and EndUpdate raises them as one StackModified event. DeleteOCRText
 * brackets its work with BeginUpdate and EndUpdate, and Scan ends the stack's batch when scanning
 * fails. Database work goes through ODBC connections built from the system context's connection
 * strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using UAManagement;
using System.Data.Odbc;
using System.Transactions;
using Dralalio.Common;
using Dralalio.Context;
using static UAManagement.Capture.Stapel;
using static Dralalio.Common.Archive;
using Dralalio.UACommonUD.UADocPrinter;
using Dralalio.Common.Dlg;
using common_cs;
using System.Windows.Forms.VisualStyles;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// CStack
    /// </summary>
    public partial class CStack : IStackItem
    {

        #region Delete

        /// <summary>
        /// DeleteFolderAfterSendByIDs
        /// </summary>
        /// <param name="strFolderGuids"></param>
        private void DeleteFolderAfterSendByIDs(string[] strFolderGuids)
        {

            // The early return for a null or empty array applies only while no batch update is
            // running.
            if (this.Updating == false)
                if (strFolderGuids == null || strFolderGuids.Count() == 0) return;

            // Each ID gets its own connection, which is handed to CFolder.Delete.
            for (int i = 0; i < strFolderGuids.Length; i++)
            {
                using (System.Data.Odbc.OdbcConnection conn = new System.Data.Odbc.OdbcConnection(_SystemContext.Data.DBContext.ConnStrUADMS))
                {
                    CFolder folder = GetFolderFromID(strFolderGuids[i]);
                    // Only folders that are found, hold no items and are not of type OriginPages
                    // are deleted.
                    if (folder != null && folder.ItemCollection.Count == 0 && folder.FolderType != FolderTypes.OriginPages)
                    {
                        // The folder leaves the in-memory collection only when the database delete
                        // reports success, so a failed delete keeps the folder visible.
                        if (folder.Delete(conn))
                        {
                            RemoveFromCollection(folder);
                        }
                    }
                }
            }
        }

        #endregion

        #region Attribute

        /// <summary>
        /// SetStackIDToNULL
        /// </summary>
        /// <param name="_strFolderUID"></param>
        /// <returns></returns>
        public int SetStackIDToNULL(string _strFolderUID)
        {
            // Updates the folder row in SYS_MAPPEN identified by the folder ID and sets its
            // STAPEL_ID column to the value bound to the first placeholder.
            string strSql = "UPDATE SYS_MAPPEN SET STAPEL_ID = ?  WHERE ID = ?";
            OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            conn.Open();
            OdbcCommand cmd = new OdbcCommand(strSql, conn);
            // ODBC binds parameters by position, so the order of these two calls must match the
            // order of the question marks.
            cmd.Parameters.AddWithValue("", "");
            cmd.Parameters.AddWithValue("", _strFolderUID);
            int returnValue = 0;
            // Any exception from the update is swallowed and leaves returnValue at 0.
            try
            {
                returnValue = cmd.ExecuteNonQuery();
                conn.Close();
            }
            catch (Exception)
            {
            }

            // Zero rows affected and a failed update both come back as -1, so callers cannot tell
            // the two cases apart. Otherwise the affected row count is returned.
            if (returnValue == 0)
                returnValue = -1;

            return returnValue;
        }

        #endregion

        #region Scan

        /// <summary>
        /// Scan
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="AutoRemoveBlanks"></param>
        /// <param name="LenBlankPages"></param>
        /// <param name="tmpDir"></param>
        /// <returns></returns>
        public int Scan(IntPtr handle, bool AutoRemoveBlanks, int LenBlankPages, string tmpDir)
        {
            // Return codes: 0 for success or a scan that did not report OK, -1 when a TIFF
            // conversion failed or page processing threw, -2 when page files could not be stored,
            // -100 for any other exception.
            try
            {
                // These settings live on UAScan and must be set before UAScan.Scan reads them.
                UAScan.AutoRemoveBlanks = AutoRemoveBlanks;
                UAScan.LenBlankPages = LenBlankPages;
                UAScan.Handle = handle;

                int InsertSqn = 0;
                ScanStatus scanStatus = UAScan.Scan(tmpDir, _UserContext);
                // The last scan number is stored in the user context whatever the scan status is.
                this._UserContext.Data.SCAN_CURRENTNR = UAScan.LastScanNr;

                if (scanStatus == ScanStatus.OK)
                {
                    // The folder caption uses the "M" month-day pattern of the current culture.
                    // The folder goes after the stack's existing items, at position CountItems +
                    // 1.
                    CFolder mappe = new CFolder(null, "Gescannt " + System.DateTime.Now.ToString("M"), Guid, CountItems + 1, this, _modul);
                    // The folder's own batch is started so that the pages added below do not raise
                    // a FolderModified event each, and it is ended by mappe.EndUpdate further
                    // down.
                    mappe.BeginUpdate();

                    //add
                    mappe.FolderModified += new EventHandler<FolderChangedEventArgs>(mappe_FolderModified);
                    mappe.DocStateChanged += new EventHandler<DocStateChangedEventArgs>(CStack_DocStateChanged);

                    //save new folder to dbf
                    mappe.AutoOCR = this.AutoOCR;
                    mappe.AutoAnalyse = this.AutoAnalyse;
                    // The folder row is written before any document is created so the documents
                    // can refer to it.
                    mappe.SaveToDB();

                    int iErrorCount = 0;
                    bool bTiffError = false;

                    // One connection is shared by the origin archiving and the OCR of every
                    // scanned file.
                    using (OdbcConnection Connection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        Connection.Open();

                        // The origin-keeping rule is looked up once per scan and then tested for
                        // each file.
                        KeepOrigin keepOrigin = CSysOrigin.GetOrigin(this.Modul, _SystemContext);

                        foreach (KeyValuePair<System.IO.FileInfo, AdjustColorType> FileInfoItem in UAScan.FileListWithColorType)
                        {

                            CSysOrigin.StoreOriginResult storeOriginResult = null;
                            if (CSysOrigin.MustKeepOrigin(Modul, FileInfoItem.Key.FullName, keepOrigin))
                                storeOriginResult = CSysOrigin.Store(_SystemContext, Modul, FileInfoItem.Key, _UserContext.Data.StrKuerzel, _MandantContext.Data.GlbBetriebNr, _MandantContext.Data.MandantNr, _MandantContext.Data.BESCHR, _MandantContext.Data.Kanzlei, Connection);

                            // An archiving failure is only reported. The file is still imported,
                            // and originId stays whatever the store result holds.
                            if (storeOriginResult != null && storeOriginResult.ArchiveResult != ArchiveNewDocumentResult.OK)
                            {
                                // Der Store-Prozess im SystemOrigin hier an dieser Stelle bricht ab und die Originalseite fehlt im SO-Archiv !!
                                _SystemContext.Resources.MessageBox.ShowError($"Fehler beim Archivieren beim Einladen : {storeOriginResult.ArchiveResult.ToString()}", "Archivieren beim Einladen");
                            }

                            // InsertSqn numbers the documents from 1 in the order UAScan lists the
                            // files. It feeds both the caption and the document's sequence value.
                            InsertSqn = InsertSqn + 1;

                            // Each scanned file becomes its own document, holding exactly one
                            // page.
                            CCapUDDocument document = new CCapUDDocument(null, CHelpers.BuildDocCaption(_modul, InsertSqn), mappe, _modul, InsertSqn);
                            document.AutoOCR = this.AutoOCR;
                            document.AutoAnalyse = this.AutoAnalyse;

                            // New documents start with the red signal light.
                            document.SignalLightState = ThumbSLightState.RED;

                            CPage newPage;
                            string originId = storeOriginResult == null ? null : storeOriginResult.OriginId;

                            // Die neue Dokumentenseite in der Nutzdatenbasis anlegen
                            newPage = CPage.AddNew(_SystemContext.Data.GetBaseSystemContext(), document.Guid, 1, originId);

                            // Normal-module documents are routed to an invoices target. The
                            // 8-digit zero-padded number is the firm when Kanzlei > 0, for example
                            // Kanzlei 42 gives "Kanzlei:00000042:RECHNUNGEN", and the client
                            // number otherwise.
                            if (Modul == UniarchModul.Normal)
                            {
                                if (_MandantContext.Data.Kanzlei > 0)
                                    document.ZielARO = "Kanzlei:" + _MandantContext.Data.Kanzlei.ToString("00000000") + ":RECHNUNGEN";
                                else
                                    document.ZielARO = "MANDANTEN:" + _MandantContext.Data.MandantNr.ToString("00000000") + ":RECHNUNGEN";
                            }

                            // The original path is captured here because FileInfo.MoveTo below
                            // changes what FileInfoItem.Key.FullName returns.
                            string newFilename = FileInfoItem.Key.FullName;
                            if (newPage != null)
                            {
                                try
                                {
                                    //check alternative 4 conversion
                                    if (_modul == UniarchModul.Normal
                                        && (FileInfoItem.Key.Extension.ToUpper().Equals(".TIF")
                                            || FileInfoItem.Key.Extension.ToUpper().Equals(".TIFF")))
                                    {
                                        if (FileInfoItem.Value == AdjustColorType.K4)
                                        {
                                            // K4 files are converted in place, so newFilename
                                            // still points at the result.
                                            CHelpers.Tiff2CCIT4(FileInfoItem.Key.FullName);
                                        }
                                        else
                                        {
                                            // After this move, Key.FullName is the "_X" path. The
                                            // adjusted image is then written from it back to the
                                            // original name held in newFilename.
                                            FileInfoItem.Key.MoveTo(FileInfoItem.Key.FullName + "_X");
                                            // A failed conversion puts the original file back under
                                            // its name, the remaining files are still processed and
                                            // -1 is returned once the folder is finished.
                                            bool bAdjusted = false;
                                            try
                                            {
                                                bAdjusted = ImageHelper.AdjustColorTypeOnTiff(FileInfoItem.Key.FullName, newFilename, FileInfoItem.Value);
                                            }
                                            catch (Exception)
                                            {
                                            }
                                            if (!bAdjusted)
                                            {
                                                bTiffError = true;
                                                // A partial output file is removed first so that the
                                                // "_X" file can be moved back under the original
                                                // name.
                                                if (System.IO.File.Exists(newFilename))
                                                    System.IO.File.Delete(newFilename);
                                                FileInfoItem.Key.MoveTo(newFilename);
                                            }
                                        }
                                    }

                                    // Each failed file copy to the storage location is counted,
                                    // and processing moves on to the next file.
                                    if (!newPage.AddFileItem(new System.IO.FileInfo(newFilename), DOK_ART.Scan, _UserContext.Data.StrKuerzel))
                                        iErrorCount = iErrorCount + 1;
                                }
                                catch (Exception)
                                {
                                    // An exception anywhere in conversion or storing ends the
                                    // whole scan at once with -1, before the folder is added to
                                    // the stack.
                                    return -1;
                                }
                            }

                            //ocr
                            if (AutoOCR)
                            {
                                // The progress maximum is the number of documents already added to
                                // the folder at this point.
                                _SystemContext.Resources.ProgressInfo.Start(0, mappe.ItemCollection.Count, "Texterkennung", true);
                                _SystemContext.Resources.ProgressInfo.Step(-1, newPage.DocFile.Data.DATEINAME, true);

                                // Only the KVK stacks (KVK08, KVK14) pass HLS_Value; the others pass 0.
                                // Recognition errors are swallowed so one page cannot stop the
                                // scan.
                                if (StackType == StackTypes.KVK08 || StackType == StackTypes.KVK14)
                                {
                                    try
                                    {
                                        newPage.CreateOCRText(_UserContext.Data.StrKuerzel, Connection, HLS_Value, false);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        newPage.CreateOCRText(_UserContext.Data.StrKuerzel, Connection, 0, false);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }

                            // The page joins the document, the document is saved, and only then is
                            // the document attached to the folder.
                            document.Add(newPage, false);

                            document.SaveToDB();
                            mappe.Add(document, false);
                        }
                    }

                    // Progress is stopped once for the whole loop, even when OCR never started it.
                    _SystemContext.Resources.ProgressInfo.Stop();
                    //save new folder to uadms
                    Add(mappe, false);

                    // Analysis runs only when at least one document was created.
                    if (mappe.ItemCollection.Count > 0)
                    {
                        //analyse doc - only prüfbericht
                        if (AutoAnalyse)
                            mappe.Analyse();
                    }

                    // The file list is released before the error checks, so the -2 and -1 paths
                    // leave it released as well.
                    UAScan.ReleaseFileList();

                    // When copy errors occurred, the method returns -2 here, before
                    // mappe.EndUpdate and before the new folder is selected.
                    if (iErrorCount > 0)
                    {
                        MessageBox.Show(string.Format("Fehler beim kopieren von Files : {0} zum Lagerort.", iErrorCount), "Fehler beim Kopieren", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        return (-2);
                    }

                    //fire folder modified
                    mappe.EndUpdate();


                    //select new folder
                    if (mappe.ItemCollection.Count > 0)
                        this.StackManager.ActiveFolderUid = mappe.Guid;

                    // A TIFF conversion error is reported through the return value only after the
                    // folder has been added, updated and selected.
                    if (bTiffError)
                        return -1;
                }
                else
                    this.EndUpdate();
            }
            catch (Exception ex)
            {
                // Unexpected failures are shown with the full exception text and mapped to -100.
                MessageBox.Show(string.Format("Fehler : {0}", ex.ToString()), "Fehler beim Kopieren", MessageBoxButtons.OK, MessageBoxIcon.Information);

                return (-100);
            }
            return 0;
        }

        #endregion

        #region Printing

        public void PrintStapling(IntPtr Handle, System.Drawing.Printing.PrinterSettings Printer_Settings)
        {
            // Prints without the options dialog, so the user's stored print mode for this module
            // is used.
            PrintStapling(Handle, Printer_Settings, false);
        }

        public void PrintStapling(IntPtr Handle, System.Drawing.Printing.PrinterSettings Printer_Settings, bool bShowPrintOptionsDialog)
        {

            // Handle PrintModus
            PrintingModus? modus = null;
            // With the dialog requested, the mode stays null and is chosen in the dialog instead.
            if (!bShowPrintOptionsDialog)
                modus = (PrintingModus)_UserContext.Data.GetPrintModus(Modul);

            PrintStapling(Handle, modus, Printer_Settings, bShowPrintOptionsDialog);
        }

        /// <summary>
        /// Print
        /// </summary>
        /// <param name="Handle"></param>
        /// <param name="Printer_Settings"></param>
        public void PrintStapling(IntPtr Handle, PrintingModus? PrintFilter, System.Drawing.Printing.PrinterSettings Printer_Settings, bool bShowPrintOptionsDialog)
        {
            // Handle Printfilter
            PrintingModus? filter = PrintFilter;
            // The dialog is shown when the caller asks for it or when no filter was passed. Its
            // result then replaces any filter the caller passed.
            if (bShowPrintOptionsDialog || !filter.HasValue)
                filter = DlgPrintOptionss.GetUserPrintFilterSettings(_UserContext, Modul, false, false);

            // CPrinter receives the chosen filter together with the printer settings, the window
            // handle and the module, and exports the entire stack.
            CPrinter printer = new CPrinter(_UserContext, filter.Value, Printer_Settings, Handle, Modul);
            printer.Export(this);

            // ... and that's all ... Great Work :-)
        }

        #endregion

        #region BlankPage

        /// <summary>
        /// RemoveBlankPages
        /// </summary>
        /// <returns></returns>
        public int RemoveBlankPages()
        {
            // The blank-page threshold comes from the client context when one exists, and from the
            // user context otherwise.
            int istLenBlankPages = 0;

            if (this._MandantContext != null)
                istLenBlankPages = _MandantContext.Data.LEERDOK;
            else
                istLenBlankPages = _UserContext.Data.LEERDOK;

            // The threshold is also stored on UAScan so that later scans use the same value.
            UAScan.LenBlankPages = istLenBlankPages;
            return (this.RemoveBlankPages(istLenBlankPages));
        }

        /// <summary>
        /// RemoveBlankPages
        /// </summary>
        /// <param name="ldLenBlankPages"></param>
        /// <returns></returns>
        public int RemoveBlankPages(long ldLenBlankPages)
        {
            // Each folder is handled on its own. An exception is written to the console and the
            // next folder is still processed, so the result is always 0.
            foreach (CFolder mappe in this.ItemCollection)
            {
                try
                {
                    mappe.RemoveBlankPages(ldLenBlankPages);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }

            return 0;
        }

        #endregion

        /// <summary>
        /// Numbers the stack's items from 1 in collection order, so three folders get Pos 1, 2 and
        /// 3.
        /// </summary>
        internal void RecalcPositions()
        {
            int nr = 1;
            if (this != null && (this is CStack))
            {
                CStack stack = (CStack)this;
                foreach (IStackItem pageItem in stack.ItemCollection)
                {
                    pageItem.Pos = nr;
                    nr++;
                }
            }
        }

        public int DeleteOCRText()
        {
            // Starting the batch means the change notifications below are collected and raised
            // together by EndUpdate at the end.
            this.BeginUpdate(); // suppress Message

            // Keys are full-text SYS_IDs and values are stored file names of the form
            // "SYS_ID.EXTENSION". Dictionary.Add throws if two pages share a full-text SYS_ID.
            Dictionary<string, string> dicOcrTextSysIDsToDelete = new Dictionary<string, string>();

            List<FolderChangedEventArgs> FolderChangetEvArgs = new List<FolderChangedEventArgs>();

            foreach (CFolder folder in this.ItemCollection)
            {
                List<DocChangedEventArgs> DocChangedEvArgs = new List<DocChangedEventArgs>();

                foreach (CCapUDDocument doc in folder.ItemCollection)
                {
                    List<PageChangedEventArgs> PageChangetEvArgs = new List<PageChangedEventArgs>();

                    foreach (CPage page in doc.ItemCollection)
                    {
                        if (page.FullTextFile != null)
                        {
                            dicOcrTextSysIDsToDelete.Add(page.FullTextFile.Data.SYS_ID, page.FullTextFile.Data.SYS_ID + "." + page.FullTextFile.Data.EXTENSION);

                            PageChangetEvArgs.Add(new PageChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, PAGE_ACTION.FULLTEXT_DELETED, page.Data.SYS_ID, page.FullTextFile.Data.SYS_ID));
                        }
                    }
                    // Every document gets a change entry, even one without any full-text pages,
                    // and every folder gets one as well.
                    DocChangedEvArgs.Add(new DocChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, doc.Guid, PageChangetEvArgs.ToArray()));

                }
                FolderChangetEvArgs.Add(new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, folder.Guid, DocChangedEvArgs.ToArray()));
            }


            // With a document server configured, rows, in-memory references and files are removed
            // centrally. Otherwise each folder deletes its own OCR text.
            if (SystemContext.Data.DocSrvInfo != null)
            {
                // Alle Ocs-Records in der DatenbankDelete

                using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();

                    // Rows are deleted one by one, and the first failing delete ends the method
                    // with -1.
                    foreach (KeyValuePair<string,string> ocr in dicOcrTextSysIDsToDelete)
                    {
                        OdbcCommand cmd = new OdbcCommand("", conn);
	                    cmd.CommandText = "delete from SYS_DMS_DOC where SYS_ID=?" ;
                        cmd.Parameters.AddWithValue("", ocr.Key);
                        try
                        {
                            cmd.ExecuteNonQuery();

                        }
                        catch (Exception)
                        {
                            return -1;
                        }
                    }


                    // In-memory references are cleared only after every row delete has succeeded.
                    foreach (CFolder folder in this.ItemCollection)
                    {
                        foreach (CCapUDDocument doc in folder.ItemCollection)
                        {
                            foreach (CPage page in doc.ItemCollection)
                            {
                                if (page.FullTextFile != null)
                                {
                                    page.FullTextFile = null;
                                }
                            }
                            
                        }
                    }

                }

                // The stored files are removed through the document server by their
                // "SYS_ID.EXTENSION" names as full-text items.
                SystemContext.Data.DocSrvManager.DeleteFileItem(dicOcrTextSysIDsToDelete.Values.ToArray(), DOK_ART.VOLLTEXT, "SU");

                // Because BeginUpdate ran at the start, Updating is normally true here. The
                // collected arguments then go to the pending list, and EndUpdate raises them.
                if (!Updating)
                {
                    StackChangedEventArgs args = new StackChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, Guid, FolderChangetEvArgs.ToArray());
                    if (!SuspressMessage)
                        OnStackModified(args);
                }
                else
                {
                    if (!SuspressMessage)
                    {
                        AddFolderChangedEventArgsWithLock(FolderChangetEvArgs.ToArray());
                    }
                }


            }
            else // lokal processing
            {
                // In local mode, no stack-level change arguments are queued. Each folder handles
                // its own deletion and notifications.
                foreach (IStackItem ci in this.ItemCollection)
                {
                    ci.DeleteOCRText();
                }
            }


            this.EndUpdate();

            return (0);

        }

        #region Lock

        /// <summary>
        /// Only the batch methods and code in this assembly can change the flag.
        /// </summary>
        internal bool Updating { get { return _bIsUpdating; } set { _bIsUpdating = value; } }

        public bool IsBusy()
        {
            return _bIsUpdating;
        }

        /// <summary>
        /// Clears the flag and raises one StackModified event carrying every queued folder change,
        /// unless messages are suppressed or nothing was queued.
        /// </summary>
        public void EndUpdate()
        {
            this.Updating = false;

            //fire event
            if (this._lstChangedFolder.Count > 0)
            {
                if (!SuspressMessage)
                {
                    // The list is not emptied here. Only BeginUpdate replaces it, so a second
                    // EndUpdate without a new BeginUpdate raises the same changes again.
                    FolderChangedEventArgs[] FolderChangedEventArgsArr = this._lstChangedFolder.ToArray();
                    StackChangedEventArgs StackChangedArg = new StackChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, this.Guid, FolderChangedEventArgsArr);
                    this.OnStackModified(StackChangedArg);
                }
            }
        }

        public void BeginUpdate()
        {
            this.Updating = true;
            // A new list drops any changes still queued from an earlier batch that never reached
            // EndUpdate.
            this._lstChangedFolder = new List<FolderChangedEventArgs>();
        }

        #endregion
    }
}
