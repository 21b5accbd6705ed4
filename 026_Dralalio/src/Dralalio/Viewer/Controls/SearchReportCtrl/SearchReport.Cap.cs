/*
 * Exports hits selected in the search result list, either saved to a user-chosen directory or sent
 * as e-mail attachments. Menu handlers and the public entry points collect UID_THIS/ARO pairs from
 * the selected rows and pass them to a private wrapper, which calls the worker and turns its
 * result code into a message box. Each worker creates a GUID-named temp directory under DEF_TMP,
 * reads each hit's file names from the database to decide whether pictures and/or videos are
 * involved, and shows DlgExportAs. On OK it builds a folder in a system stack, loads every
 * document through arc into that folder, and exports the folder with CExportZip or CExportFile.
 * The mail worker then attaches the exported files and sends them, and both workers delete the
 * folder and the temp directory in a finally block and reset the cursor on every exit path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data.Odbc;
using System.IO;
using Dralalio.Viewer.BaseDocuments;
using Dralalio.Common;
using Dralalio.UACommonDlg;
using Dralalio.UACommonUD;
using common_cs;
using UACommonDlg;

namespace Dralalio.Viewer.Controls.SearchReportCtrl
{
    partial class SearchReport
    {
        /// <summary>
        /// Context-menu handler that creates a deep link for the hits selected in m_PopupOwner.
        /// With no selected row it does nothing; otherwise the UID/ARO pairs from SammelUidAros go
        /// to DlgWiedervorlageCap with target WVZIEL.DeepLink, shown modally.
        /// </summary>
        private void alsDeepLinkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_PopupOwner.Selected.Rows.Count < 1)
                return;
            List<DlgWiedervorlageCap.UID_ARO> idArr2Save = this.SammelUidAros();

            DlgWiedervorlageCap dlgWV = new DlgWiedervorlageCap(this.Context.UserContext, idArr2Save.ToArray(), DlgWiedervorlageCap.WVZIEL.DeepLink);
            dlgWV.ShowDialog();
            return;
        }
        /// <summary>
        /// Context-menu "save as" handler: same selection guard as the deep-link handler, then the
        /// collected pairs are passed to the private SaveStaplingAs overload, which runs the export
        /// and reports the outcome.
        /// </summary>
        private void speichernUnterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_PopupOwner.Selected.Rows.Count < 1)
                return;
            List<DlgWiedervorlageCap.UID_ARO> idArr2Save = this.SammelUidAros();

            this.SaveStaplingAs(idArr2Save.ToArray());
            return;
        }
        /// <summary>
        /// Public entry that reads the selection from TrefferListe itself rather than from
        /// m_PopupOwner, so callers need no open popup menu.
        /// </summary>
        public void SaveStaplingAs()
        {
            List<DlgWiedervorlageCap.UID_ARO> lstIdAro = new List<DlgWiedervorlageCap.UID_ARO>();

            for (int i = 0; i < TrefferListe.Selected.Rows.Count; i++)
            {
                // Rows whose Cells collection is null are skipped; for every other selected row
                // both the UID_THIS and the ARO cell must hold a non-null value, because
                // Value.ToString() is called on each and nothing in this method catches an
                // exception.
                if (TrefferListe.Selected.Rows[i].Cells != null)
                {
                    string sID = TrefferListe.Selected.Rows[i].Cells["UID_THIS"].Value.ToString();
                    string sARO = TrefferListe.Selected.Rows[i].Cells["ARO"].Value.ToString();

                    lstIdAro.Add(new DlgWiedervorlageCap.UID_ARO(sID, sARO));
                }
            }

            // An empty list, whether from no selection or from only skipped rows, shows an
            // information box instead of starting an export.
            if (lstIdAro.Count > 0)
            {
                this.SaveStaplingAs(lstIdAro.ToArray());
            }
            else
            {
                MessageBox.Show(this, "In der Trefferliste ist keine Heftung ausgewählt.", "Speichern unter");
            }
            return;
        }

        /// <summary>
        /// Runs UADocSaveAs and maps its result code to a message box; a null or empty array
        /// returns silently before any dialog or cursor change.
        /// </summary>
        private void SaveStaplingAs(DlgWiedervorlageCap.UID_ARO[] Uids)
        {
            if (Uids == null || Uids.Length == 0)
                return;

            string outPutDir = "";
            string sErrorMsg = "";
            // Default success text, replaced below according to the result code.
            string sMsg = @"Die Dateien wurden erfolgreich gespeichert.";
            string sMsgBoxCaption = @"Speichern unter...";
            MessageBoxIcon msgIcon = MessageBoxIcon.Asterisk;
            bool bDisplayMsg = true;

            // The worker fills sErrorMsg on failure; that text becomes the message body for the
            // error cases.
            UADocSaveAsResult expRes = this.UADocSaveAs(Uids, out outPutDir, out sErrorMsg);
            // OUT_DIR_ERROR, UNKNOWN_ERROR and ID_ARRAY_NULL_OR_EMPTY show the worker's message
            // with the Hand icon; OK shows the success text with Asterisk; ABORT_BY_USER shows
            // nothing; any other value shows "Undefinierter Zustand!" followed by the worker's
            // text with the Exclamation icon.
            switch (expRes)
            {
                case UADocSaveAsResult.OUT_DIR_ERROR:
                case UADocSaveAsResult.UNKNOWN_ERROR:
                case UADocSaveAsResult.ID_ARRAY_NULL_OR_EMPTY:
                    sMsg = sErrorMsg;
                    msgIcon = MessageBoxIcon.Hand;
                    break;
                case UADocSaveAsResult.OK:
                    sMsg = "Die Dateien wurden erfolgreich gespeichert.";
                    break;
                case UADocSaveAsResult.ABORT_BY_USER:
                    bDisplayMsg = false;
                    break;
                default:
                    sMsg = string.Format("Undefinierter Zustand!{0}{1}", Environment.NewLine, sErrorMsg);
                    msgIcon = MessageBoxIcon.Exclamation;
                    break;
            }

            if (bDisplayMsg)
            {
                MessageBox.Show(this, sMsg, sMsgBoxCaption, MessageBoxButtons.OK, msgIcon);
            }
            return;
        }

        /// <summary>
        /// Worker for saving: returns a result code, sets sOutPutDir to the export path only on
        /// success and sOutMessage on failure. Early returns inside the try still run both finally
        /// blocks, so the temp folder, work directory and cursor are cleaned up on every path.
        /// Exceptions, including unsupported formats, are turned into UNKNOWN_ERROR by the outer
        /// catch.
        /// </summary>
        public UADocSaveAsResult UADocSaveAs(DlgWiedervorlageCap.UID_ARO[] idArr2Save, out string sOutPutDir, out string sOutMessage)
        {
            sOutMessage = "";
            sOutPutDir = "";

            if (idArr2Save == null || idArr2Save.Length == 0)
                return UADocSaveAsResult.ID_ARRAY_NULL_OR_EMPTY;

            UADocSaveAsResult retVal = UADocSaveAsResult.OK;
            try
            {
                // Wait cursor covers the database scan; it is reset before the dialog so the user
                // sees a normal cursor while choosing options, and set again for loading
                // documents.
                this.Cursor = Cursors.WaitCursor;

                string strCapturePath = this.Context.UserContext.Data.DEF_TMP;
                // A fresh GUID subdirectory under DEF_TMP keeps this run's downloaded files apart
                // from any other run; the inner finally deletes it recursively whatever the
                // outcome.
                string workPath = System.IO.Path.Combine(strCapturePath, System.Guid.NewGuid().ToString());
                System.IO.Directory.CreateDirectory(workPath);

                // Declared outside the inner try so the finally block can delete the folder; it
                // stays null when the user cancels, and then no folder deletion happens.
                CFolder searchResFolder = null;

                DlgProgressBarExportFile waitDlg = null;
                try
                {
                    // Prüfung mit welchem Format gearchived werden kann.
                    using (OdbcConnection VideoConn = new OdbcConnection(this.Context.SystemContext.Data.DBContext.ConnStrUD))
                    {
                        VideoConn.Open();

                        bool bHasVideo = false;
                        bool bHasPicture = false;

                        // For one search hit, joins the search table to its documents through the
                        // heft id and returns the file names of rows with ART = 0. ODBC binds ?
                        // placeholders by position, so the empty parameter name in AddWithValue
                        // does not matter, only the order.
                        var strSQL = @"select sd.DATEINAME from SYS_SUCHTAB sst inner join SYS_DOKUMENTE sd on (sst.UID_HEFT = sd.HEFT_ID)
                            where sd.ART = 0 and  sst.UID_THIS = ?";
                        // One command per hit; every returned file name is classified by its
                        // extension through CHelpers.IsPicture. For example, if IsPicture accepts
                        // ".jpg" but not ".mp4", hits holding a.jpg and b.mp4 set both flags to
                        // true.
                        foreach (var searchUid in idArr2Save)
                        {
                            using (OdbcCommand VideoNameCommand = new OdbcCommand(strSQL, VideoConn))
                            {
                                VideoNameCommand.Parameters.AddWithValue("", searchUid.UidThis);

                                using (OdbcDataReader docTypeRead = VideoNameCommand.ExecuteReader())
                                {
                                    while (docTypeRead.Read())
                                    {
                                        var docName = docTypeRead["DATEINAME"].ToString();
                                        if (!CHelpers.IsPicture(System.IO.Path.GetExtension(docName)))
                                        {
                                            bHasVideo = true;
                                            // continue skips the picture flag, so each file name
                                            // sets exactly one of the two flags.
                                            continue;
                                        }
                                        bHasPicture = true;
                                    }
                                }
                            }
                        }

                        this.Cursor = Cursors.Default;

                        // Export des Types ermitteln
                        var strTitle = "Speichern";
                        // The two flags are handed to DlgExportAs together with a literal false;
                        // the dialog's answers (format, zip, structure, branding, target
                        // directory) drive everything below.
                        DlgExportAs dlgExpAs = new DlgExportAs(this.Context.UserContext, bHasVideo, bHasPicture, false);
                        dlgExpAs.Text = strTitle;
                        // Only OK leads to an export; any other dialog result returns
                        // ABORT_BY_USER with an empty message, and the finally block still removes
                        // the work directory.
                        if (dlgExpAs.ShowDialog() == DialogResult.OK)
                        {
                            // SystemStack anlegen
                            CSystemStackManager systemStackManager;
                            // The exporters work on a folder inside a stack, so a system stack is
                            // resolved through CSystemStackManager and opened as a CStack of type
                            // SYSTEM, then reloaded before a folder is added. The constant string
                            // and 200000 are passed through as they stand.
                            systemStackManager = new CSystemStackManager(this.Context.SystemContext, "5973916284575656", UniarchModul.VIEWER);
                            string guid = systemStackManager.GetSystemStackGuid();
                            CStack sysStack = new CStack(guid, "SYSTEM", "", UniarchModul.VIEWER, 200000, systemStackManager);
                            sysStack.StackType = UAManagement.Capture.Stapel.StackTypes.SYSTEM;
                            sysStack.Reload();

                            // Mappe in Stack anlegen
                            searchResFolder = new CFolder(null, string.Format(@"UA_Speichern_{0}", System.DateTime.Now.ToString("yyyyMMddhhmm")), sysStack.Guid, 1, sysStack, UniarchModul.VIEWER);
                            searchResFolder.FolderType = UAManagement.FolderTypes.NORMAL;
                            // The folder is persisted and attached to the stack before documents
                            // are added; the finally block deletes it again once the export is
                            // done or has failed.
                            searchResFolder.SaveToDB();
                            sysStack.AddFolder(searchResFolder);

                            this.Cursor = Cursors.WaitCursor;
                            // Per hit: arc.GetDocument fetches the document into the work
                            // directory, Convert2UDDocument converts it, and the folder wraps the
                            // result as a CCapUDDocument named from its A_NAME index field, saves
                            // it and appends it with position -1. A null at any step aborts the
                            // whole export with UNKNOWN_ERROR naming that UID, and documents
                            // already added go away with the folder.
                            foreach (var searchUid in idArr2Save)
                            {
                                // All documents of this run share one work directory, passed
                                // through the CleanPath extension each time.
                                string tmpLocalPath = workPath.CleanPath();
                                var uaDoc = arc.GetDocument(searchUid.UidThis, tmpLocalPath);
                                UDDocument udDoc = null;
                                if (uaDoc != null)
                                {
                                    udDoc = arc.Convert2UDDocument(tmpLocalPath, uaDoc, false);
                                }

                                CCapUDDocument cCapDoc = null;
                                if (udDoc != null)
                                {
                                    cCapDoc = searchResFolder.GetAsCCapUDDocument(udDoc, udDoc.GetDocIndex().GetIndexField("A_NAME"));
                                    if (cCapDoc != null)
                                    {
                                        cCapDoc.SaveToDB();
                                    }
                                }

                                if (cCapDoc != null)
                                {
                                    searchResFolder.AddDocument(cCapDoc, -1);
                                }
                                else
                                {
                                    sOutMessage = string.Format("Dokument mit ID: {0} konnte nicht ausgelagert werden.", searchUid.UidThis);
                                    return UADocSaveAsResult.UNKNOWN_ERROR;
                                }
                            }

                            bool withStructure = dlgExpAs.WithStruct;

                            // Target is "<ExportDir>\<user Kuerzel>_<yyyyMMddhhmmss>". A second
                            // save by the same user into the same directory within one second
                            // would hit an existing folder, and then OUT_DIR_ERROR is returned
                            // instead of writing into it.
                            string expPath = string.Format(@"{0}\{1}_{2}", dlgExpAs.ExportDir, this.Context.UserContext.Data.StrKuerzel, System.DateTime.Now.ToString("yyyyMMddhhmmss"));
                            if (System.IO.Directory.Exists(expPath))
                            {
                                sOutMessage = string.Format(@"Der Ordner ""{0}"" existiert bereits.", expPath);
                                return UADocSaveAsResult.OUT_DIR_ERROR;
                            }

                            string strError = "";

                            // These flags are fixed for this path: watermark on, XLS, TXT and PDF
                            // off; only the export type, structure and branding come from the
                            // dialog.
                            bool bWithWm = true;
                            bool bXls = false;
                            bool bTxt = false;
                            bool bPdf = false;

                            var expType = EXPORT_TYPE.ORG;
                            // FILE maps to ORG, and PDF, RTF and HTML to their own types; XLS and
                            // any other value throw, which the outer catch returns as
                            // UNKNOWN_ERROR with the exception text.
                            switch (dlgExpAs.ExpType)
                            {
                                case DlgExportAs.DLGPicExpTypes.FILE:
                                    expType = EXPORT_TYPE.ORG;
                                    break;
                                case DlgExportAs.DLGPicExpTypes.PDF:
                                    expType = EXPORT_TYPE.PDF;
                                    break;
                                case DlgExportAs.DLGPicExpTypes.RTF:
                                    expType = EXPORT_TYPE.RTF;
                                    break;
                                case DlgExportAs.DLGPicExpTypes.HTML:
                                    expType = EXPORT_TYPE.HTML;
                                    break;
                                case DlgExportAs.DLGPicExpTypes.XLS:
                                    throw new Exception("XLS Format wird nicht unterstützt.");
                                default:
                                    throw new Exception("Es wurde nicht unterstütztes Format ausgewählt.");
                            }
                            strError = "";

                            // Zip
                            if (dlgExpAs.Ziped)
                            {
                                // Zipped export uses its own GUID-named temp folder under DEF_TMP
                                // (32 upper-case hex digits, no hyphens) as a work area and writes
                                // the result to expPath.
                                var tmpZipFolder = string.Format(@"{0}\{1}", this.Context.UserContext.Data.DEF_TMP, System.Guid.NewGuid().ToString("N").ToUpper());
                                var expZip4 = new CExportZip(
                                    expPath,
                                    tmpZipFolder,
                                    bWithWm,
                                    bXls,
                                    bTxt,
                                    bPdf,
                                    expType,
                                    withStructure,
                                    dlgExpAs.AnnoBranding,
                                    this.Context.UserContext
                                );
                                // Both failure sources are combined: a false return from ExpFolder
                                // sets the base text, and any message from GetErrorMsg is
                                // appended, so a non-empty exporter message alone also counts as
                                // failure.
                                if (!expZip4.ExpFolder(searchResFolder))
                                    strError = "Fehler beim Speichern als gezipte Datei.";

                                var errMessage = expZip4.GetErrorMsg();
                                if (!string.IsNullOrEmpty(errMessage))
                                {
                                    strError += errMessage;
                                }
                            }
                            else
                            {
                                // Unzipped export writes the folder's documents straight to
                                // expPath with the same flags and type.
                                var expOrg = new CExportFile(
                                    expPath,
                                    bWithWm,
                                    bXls,
                                    bTxt,
                                    bPdf,
                                    expType,
                                    withStructure,
                                    dlgExpAs.AnnoBranding,
                                    this.Context.UserContext
                                );
                                if (!expOrg.ExpFolder(searchResFolder))
                                    strError = "Fehler beim Exportieren als Original der Mappe/n.";

                                var errMessage = expOrg.GetErrorMsg();
                                if (!string.IsNullOrEmpty(errMessage))
                                {
                                    strError += errMessage;
                                }
                            }

                            // On any collected error, a partially written target directory is
                            // removed recursively before returning, so no incomplete export stays
                            // behind.
                            if (!string.IsNullOrEmpty(strError))
                            {
                                if (System.IO.Directory.Exists(expPath))
                                    System.IO.Directory.Delete(expPath, true);

                                sOutMessage = strError;
                                return UADocSaveAsResult.UNKNOWN_ERROR;
                            }
                            // Reached only when no error text was collected; the caller can use
                            // this path as the location of the export.
                            sOutPutDir = expPath;
                        }
                        else
                        {
                            // Cancel in the dialog: no message, and the wrapper shows nothing for
                            // ABORT_BY_USER.
                            sOutMessage = "";
                            return UADocSaveAsResult.ABORT_BY_USER;
                        }
                    }
                }
                catch (Exception)
                {
                    // Rethrows unchanged; the finally block below runs first, then the outer catch
                    // turns the exception into UNKNOWN_ERROR.
                    throw;
                }
                finally
                {
                    //sys Stack muss gelöscht werden sonst gibt es ein Problem mit den ID's
                    //da im System_Stack immer die ID=0 auftaucht und sich dann die Überarbeitung
                    //einlogt
                    if (searchResFolder != null)
                        searchResFolder.Delete();

                    // The work directory is always deleted recursively here; if that deletion
                    // throws, the outer catch reports it like any other failure.
                    System.IO.Directory.Delete(workPath, true);

                    if (waitDlg != null && waitDlg.Visible)
                    {
                        waitDlg.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the export, from the format switch or from the cleanup above
                // becomes UNKNOWN_ERROR with the full ex.ToString() text, which the wrapper shows
                // in its message box.
                sOutMessage = ex.ToString();
                return UADocSaveAsResult.UNKNOWN_ERROR;
            }
            finally
            {
                // Runs on every exit, including the early returns inside the try, so the wait
                // cursor never stays set.
                this.Cursor = Cursors.Default;
            }

            // Only the success path gets here, since every other case has already returned; retVal
            // is OK at this point.
            return retVal;
        }

        /// <summary>
        /// Context-menu "send as e-mail" handler: same selection guard as the other handlers, then
        /// the collected pairs go to the private SendStaplingAsEMail overload.
        /// </summary>
        private void sendenAlsEMailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_PopupOwner.Selected.Rows.Count < 1)
                return;
            List<DlgWiedervorlageCap.UID_ARO> idArr2Save = this.SammelUidAros();

            this.SendStaplingAsEMail(idArr2Save.ToArray());
            return;
        }
        /// <summary>
        /// Public mail entry: builds the UID/ARO list from TrefferListe the same way as
        /// SaveStaplingAs and shows an information box when no usable row is selected.
        /// </summary>
        public void SendStaplingAsEMail()
        {
            List<DlgWiedervorlageCap.UID_ARO> lstIdAro = new List<DlgWiedervorlageCap.UID_ARO>();

            for (int i = 0; i < TrefferListe.Selected.Rows.Count; i++)
            {
                if (TrefferListe.Selected.Rows[i].Cells != null)
                {
                    string sID = TrefferListe.Selected.Rows[i].Cells["UID_THIS"].Value.ToString();
                    string sARO = TrefferListe.Selected.Rows[i].Cells["ARO"].Value.ToString();

                    lstIdAro.Add(new DlgWiedervorlageCap.UID_ARO(sID, sARO));
                }
            }

            if (lstIdAro.Count > 0)
            {
                this.SendStaplingAsEMail(lstIdAro.ToArray());
            }
            else
            {
                MessageBox.Show(this, "In der Trefferliste ist keine Heftung ausgewählt.", "Senden als E-Mail");
            }
            return;
        }

        /// <summary>
        /// Runs UADocSandAsMail and maps its result to a message box; null or empty input returns
        /// silently.
        /// </summary>
        private void SendStaplingAsEMail(DlgWiedervorlageCap.UID_ARO[] Uids)
        {
            if (Uids == null || Uids.Length == 0)
                return;

            string sErrorMsg = "";
            string sMsg = @"Die Dateien wurden erfolgreich versandt.";
            string sMsgBoxCaption = @"Senden als E-Mail";
            MessageBoxIcon msgIcon = MessageBoxIcon.Asterisk;
            bool bDisplayMsg = true;

            UADocSendAsMailResult expRes = this.UADocSandAsMail(Uids, out sErrorMsg);
            // Unlike saving, OK shows no message here, as does ABORT_BY_USER. The four error
            // codes, including ADD_ATTACHMENTS_ERROR, show the worker's text with the Hand icon,
            // and any other value shows "Undefinierter Zustand!" with the Exclamation icon.
            switch (expRes)
            {
                case UADocSendAsMailResult.UNKNOWN_ERROR:
                case UADocSendAsMailResult.OUT_DIR_ERROR:
                case UADocSendAsMailResult.ADD_ATTACHMENTS_ERROR:
                case UADocSendAsMailResult.ID_ARRAY_NULL_OR_EMPTY:
                    sMsg = sErrorMsg;
                    msgIcon = MessageBoxIcon.Hand;
                    break;
                case UADocSendAsMailResult.OK:
                case UADocSendAsMailResult.ABORT_BY_USER:
                    bDisplayMsg = false;
                    break;
                default:
                    sMsg = string.Format("Undefinierter Zustand!{0}{1}", Environment.NewLine, sErrorMsg);
                    msgIcon = MessageBoxIcon.Exclamation;
                    break;
            }

            if (bDisplayMsg)
            {
                MessageBox.Show(this, sMsg, sMsgBoxCaption, MessageBoxButtons.OK, msgIcon);
            }
            return;
        }

        /// <summary>
        /// Worker for mail, the same pipeline as UADocSaveAs with these differences: the stack
        /// manager is created before the scan, the dialog runs in EMailModi, the export goes to a
        /// GUID folder under DEF_TMP, only FILE and PDF are accepted, and the exported files are
        /// then attached and sent through Email.
        /// </summary>
        private UADocSendAsMailResult UADocSandAsMail(DlgWiedervorlageCap.UID_ARO[] idArr2Save, out string sOutMessage)
        {
            sOutMessage = "";

            if (idArr2Save == null || idArr2Save.Length == 0)
                return UADocSendAsMailResult.ID_ARRAY_NULL_OR_EMPTY;

            UADocSendAsMailResult retVal = UADocSendAsMailResult.OK;

            
            try
            {
                this.Cursor = Cursors.WaitCursor;

                string strCapturePath = this.Context.UserContext.Data.DEF_TMP;
                // A GUID-named work directory under DEF_TMP for the downloaded documents; the
                // inner finally deletes it recursively.
                string workPath = System.IO.Path.Combine(strCapturePath, System.Guid.NewGuid().ToString());
                System.IO.Directory.CreateDirectory(workPath);

                CFolder searchResFolder = null;
                try
                {
                    // Prüfung ob Video enthalten
                    using (OdbcConnection VideoConn = new OdbcConnection(this.Context.SystemContext.Data.DBContext.ConnStrUD))
                    {
                        VideoConn.Open();

                        // SystemStack anlegen
                        CSystemStackManager systemStackManager;
                        // The stack manager and stack GUID are resolved before the scan and the
                        // dialog, so this also runs when the user later cancels.
                        systemStackManager = new CSystemStackManager(this.Context.SystemContext, "5973916284575656", UniarchModul.VIEWER);
                        string guid = systemStackManager.GetSystemStackGuid();

                        bool bHasVideo = false;
                        bool bHasPicture = false;

                        var strSQL = @"select sd.DATEINAME from SYS_SUCHTAB sst inner join SYS_DOKUMENTE sd on (sst.UID_HEFT = sd.HEFT_ID)
                            where sd.ART = 0 and  sst.UID_THIS = ?";
                        // Same picture/video classification as in UADocSaveAs: one command per
                        // hit, each file name's extension checked by CHelpers.IsPicture, one flag
                        // set per name.
                        foreach (var searchUid in idArr2Save)
                        {
                            using (OdbcCommand VideoNameCommand = new OdbcCommand(strSQL, VideoConn))
                            {
                                VideoNameCommand.Parameters.AddWithValue("", searchUid.UidThis);

                                using (OdbcDataReader docTypeRead = VideoNameCommand.ExecuteReader())
                                {
                                    while (docTypeRead.Read())
                                    {
                                        var docName = docTypeRead["DATEINAME"].ToString();
                                        if (!CHelpers.IsPicture(System.IO.Path.GetExtension(docName)))
                                        {
                                            bHasVideo = true;
                                            continue;
                                        }
                                        bHasPicture = true;
                                    }
                                }
                            }
                        }

                        this.Cursor = Cursors.Default;

                        var strTitle = "Senden als E-Mail";
                        DlgExportAs dlgExpAs = new DlgExportAs(this.Context.UserContext, bHasVideo, bHasPicture, false);
                        dlgExpAs.Text = strTitle;
                        // Switches the dialog into its e-mail mode before it is shown; the chosen
                        // format, zip and structure options are read from it below.
                        dlgExpAs.EMailModi = true;
                        if (dlgExpAs.ShowDialog() == DialogResult.OK)
                        {
                            this.Cursor = Cursors.WaitCursor;

                            // The CStack is created only after OK and, unlike the save path, is
                            // used without a Reload call.
                            CStack sysStack = new CStack(guid, "SYSTEM", "", UniarchModul.VIEWER, 200000, systemStackManager);
                            sysStack.StackType = UAManagement.Capture.Stapel.StackTypes.SYSTEM;

                            // Mappe in Stack anlegen
                            searchResFolder = new CFolder(null, string.Format(@"UA_EMail_Senden_{0}", System.DateTime.Now.ToString("yyyyMMddhhmm")), sysStack.Guid, 1, sysStack, UniarchModul.VIEWER);
                            searchResFolder.FolderType = UAManagement.FolderTypes.NORMAL;
                            searchResFolder.SaveToDB();
                            sysStack.AddFolder(searchResFolder);

                            // Dokumente in Mappe hinzufügen
                            foreach (var searchUid in idArr2Save)
                            {
                                string tmpLocalPath = workPath.CleanPath();
                                var uaDoc = arc.GetDocument(searchUid.UidThis, tmpLocalPath);
                                UDDocument udDoc = null;
                                if (uaDoc != null)
                                {
                                    udDoc = arc.Convert2UDDocument(tmpLocalPath, uaDoc, false);
                                }

                                CCapUDDocument cCapDoc = null;
                                if (udDoc != null)
                                {
                                    cCapDoc = searchResFolder.GetAsCCapUDDocument(udDoc, udDoc.GetDocIndex().GetIndexField("A_NAME"));
                                    if (cCapDoc != null)
                                    {
                                        cCapDoc.SaveToDB();
                                    }
                                }

                                if (cCapDoc != null)
                                {
                                    searchResFolder.AddDocument(cCapDoc, -1);
                                }
                                else
                                {
                                    sOutMessage = string.Format("Dokument mit ID: {0} konnte nicht ausgelagert werden.", searchUid.UidThis);
                                    return UADocSendAsMailResult.UNKNOWN_ERROR;
                                }
                            }

                            bool withStructure = dlgExpAs.WithStruct;

                            // The export target is a fresh GUID folder under DEF_TMP, not a user
                            // directory, so the existence check below fires only if such a
                            // directory is already there.
                            string expPath = string.Format(@"{0}\{1}", this.Context.UserContext.Data.DEF_TMP, System.Guid.NewGuid().ToString("N").ToUpper());
                            if (System.IO.Directory.Exists(expPath))
                            {
                                sOutMessage = string.Format(@"Der Ordner ""{0}"" existiert bereits.", expPath);
                                return UADocSendAsMailResult.OUT_DIR_ERROR;
                            }

                            string strError = "";

                            bool bWithWm = true;
                            bool bXls = false;
                            bool bTxt = false;
                            bool bPdf = false;

                            var expType = EXPORT_TYPE.ORG;
                            // Only FILE (as ORG) and PDF are allowed for mail. RTF, HTML and XLS
                            // throw with the type name in the text, e.g. "RTF Format wird nicht
                            // unterstützt.", which the outer catch reports as UNKNOWN_ERROR.
                            switch (dlgExpAs.ExpType)
                            {
                                case DlgExportAs.DLGPicExpTypes.FILE:
                                    expType = EXPORT_TYPE.ORG;
                                    break;
                                case DlgExportAs.DLGPicExpTypes.PDF:
                                    expType = EXPORT_TYPE.PDF;
                                    break;
                                case DlgExportAs.DLGPicExpTypes.RTF:
                                case DlgExportAs.DLGPicExpTypes.HTML:
                                case DlgExportAs.DLGPicExpTypes.XLS:
                                    throw new Exception($"{dlgExpAs.ExpType} Format wird nicht unterstützt.");
                                default:
                                    throw new Exception("Es wurde nicht unterstütztes Format ausgewählt.");
                            }
                            strError = "";

                            // Zip
                            if (dlgExpAs.Ziped)
                            {
                                // Zipped mail export uses its own GUID temp folder as a work area
                                // and writes the archive to expPath.
                                string tmpZipFolder = string.Format(@"{0}\{1}", this.Context.UserContext.Data.DEF_TMP, System.Guid.NewGuid().ToString("N").ToUpper());
                                var expZip4EMail = new CExportZip(
                                   expPath,
                                   tmpZipFolder,
                                   bWithWm,
                                   bXls,
                                   bTxt,
                                   bPdf,
                                   expType,
                                   withStructure,
                                   dlgExpAs.AnnoBranding,
                                   this.Context.UserContext
                               );
                                // As for saving, a false return and any GetErrorMsg text are
                                // concatenated, and either one marks the run as failed.
                                if (!expZip4EMail.ExpFolder(searchResFolder))
                                    strError = "Fehler beim Aufbereiten als gezipte Datei.";

                                var errMessage = expZip4EMail.GetErrorMsg();
                                if (!string.IsNullOrEmpty(errMessage))
                                {
                                    strError += errMessage;
                                }
                            }
                            else
                            {
                                var expOrg = new CExportFile(
                                  expPath,
                                  bWithWm,
                                  bXls,
                                  bTxt,
                                  bPdf,
                                  expType,
                                  withStructure,
                                  dlgExpAs.AnnoBranding,
                                  this.Context.UserContext
                              );
                                if (!expOrg.ExpFolder(searchResFolder))
                                    strError = "Fehler beim Aufbereiten als Original der Mappe/n.";

                                var errMessage = expOrg.GetErrorMsg();
                                if (!string.IsNullOrEmpty(errMessage))
                                {
                                    strError += errMessage;
                                }
                            }

                            // On error the prepared export directory is deleted recursively and
                            // the combined text is returned as UNKNOWN_ERROR.
                            if (!string.IsNullOrEmpty(strError))
                            {
                                if (System.IO.Directory.Exists(expPath))
                                    System.IO.Directory.Delete(expPath, true);

                                sOutMessage = strError;
                                return UADocSendAsMailResult.UNKNOWN_ERROR;
                            }

                            // EMail fertig generieren & versenden
                            string strAttacFolder = "";
                            // The mail session is opened with this control's window handle before
                            // attachments are added.
                            var email = new Email();
                            email.Login(this.Handle);
                            StringBuilder strBResult = new StringBuilder();
                            // Zipped output lies directly in expPath; otherwise the files are
                            // looked up in a "Dok" subdirectory appended to expPath.
                            if (dlgExpAs.Ziped)
                            {
                                strAttacFolder = expPath;
                            }
                            else
                            {
                                strAttacFolder = expPath + @"//Dok";
                            }
                            DirectoryInfo diAttacFolder = new DirectoryInfo(strAttacFolder);
                            if (diAttacFolder.Exists)
                            {
                                // Only files directly in that directory are attached, because
                                // GetFiles is called without a recursive search option; subfolders
                                // are ignored.
                                FileInfo[] fileInfos = diAttacFolder.GetFiles();
                                foreach (var fi in fileInfos)
                                {
                                    email.AddAttachment(fi.FullName);
                                }
                            }
                            // With no attachment, nothing is sent and ADD_ATTACHMENTS_ERROR is
                            // returned with a fixed text.
                            if (email.CountAttachments > 0)
                            {
                                try
                                {
                                    var emailText = "Dokumente aus dem Archiv.";
                                    // Sends with a fixed body text, an empty second argument and
                                    // the flags for attachments with visible file names, then logs
                                    // out and removes the exported directory.
                                    email.Send(emailText, "", Email.MailFlag.Attachments | Email.MailFlag.AttachmentsShowFilenames);
                                    email.Logout();

                                    if (System.IO.Directory.Exists(expPath))
                                        System.IO.Directory.Delete(expPath, true);
                                }
                                catch (Exception ex)
                                {
                                    // A failure in send, logout or deleting the export directory
                                    // is reported as UNKNOWN_ERROR with the full exception text.
                                    sOutMessage = ex.ToString();
                                    return UADocSendAsMailResult.UNKNOWN_ERROR;
                                }
                            }
                            else
                            {
                                sOutMessage = "Fehler beim Anhängen der Dateien.";
                                return UADocSendAsMailResult.ADD_ATTACHMENTS_ERROR;
                            }
                        }
                        else
                        {
                            // Cancel in the dialog returns ABORT_BY_USER with an empty message;
                            // the finally block still deletes the work directory.
                            sOutMessage = "";
                            return UADocSendAsMailResult.ABORT_BY_USER;
                        }

                    }
                }
                catch (Exception)
                {
                    // Rethrows after the finally block below has removed the folder and work
                    // directory; the outer catch converts the exception to UNKNOWN_ERROR.
                    throw;
                }
                finally
                {
                    //sys Stack muss gelöscht werden sonst gibt es ein Problem mit den ID's
                    //da im System_Stack immer die ID=0 auftaucht und sich dann die Überarbeitung
                    //einlogt
                    if (searchResFolder != null)
                        searchResFolder.Delete();

                    // The work directory is deleted recursively on every path; an exception here
                    // reaches the outer catch.
                    System.IO.Directory.Delete(workPath, true);
                }

            }
            catch (Exception ex)
            {
                // Any exception from the pipeline or the cleanup becomes UNKNOWN_ERROR with
                // ex.ToString() as the message.
                sOutMessage = ex.ToString();
                return UADocSendAsMailResult.UNKNOWN_ERROR;
            }
            finally
            {
                // Resets the cursor on every exit, including the early returns inside the try.
                this.Cursor = Cursors.Default;
            }

            // Reached only after a successful send; every other path has returned already.
            return retVal;
        }
    }
}
