/*
 * Gives a web client access to the pages, files and annotations of a single archived document, and
 * also builds zip exports and checks locks and workflow state. An instance wraps a
 * DocPageUnionAccessor, which holds the currently selected page. The public overloads select a
 * page by 1-based number or by UID. Private helpers then read that page into a temporary folder,
 * convert it to web formats, and return it as base64 data URIs or as a streamed HTTP body.
 * Authorization state is set by one of the Authorize overloads, which the static factories call
 * right after construction, and ThrowIfNotAuthorized checks it before reading or writing. Most
 * database work opens a short-lived ODBC connection from the global machine settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web.Http;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.UADocPrinter;
using common_cs;
using System.Web;
using GdPicture;
using System.Security.Claims;
using UAWebCommon.Helpers;
using UAWebCommon.Models;
using Dralalio.UACommon;
using Dralalio.UACommonUD.CSVConnector;
using UAWebCommon.Models.RequestInfos;
using Ionic.Zip;

using Dralalio;
using UAManagement;
using UAManagement.Context;
using UAManagement.Interfaces;
using Dralalio.UAAnnotations;
using Dralalio.UACommonDlg.Wawi.BuWkMng;
using UAManagement.Server;
using UAManagement.Capture;
using UAManagement.FENSAREX;

namespace UAWebCommon.DocAccess
{
    /// <summary>
    /// Wrapper-Klasser für den Dokument-Zugriff des Web-DocSavers
    /// </summary>
    public class WebDocAccess
    {
        /// <summary>
        /// The page cursor that every page-level method works through. Public overloads first call
        /// SetDocPageAccess, then hand the accessor to a private helper that reads the selected
        /// page. The selection stays on the accessor after the call, so several calls on one
        /// instance share whichever page was set last. The field stays null when the instance is
        /// built with the secret-key-only constructor.
        /// </summary>
        private DocPageUnionAccessor _pageUnionAccessor;
        /// <summary>
        /// -1 means the value has not been loaded yet. The PDF2TIF_V2_Timeout getter replaces it on
        /// first read.
        /// </summary>
        int _PDF2TIF_V2_Timeout = -1;
        /// <summary>
        /// Authorization state is written only by the Authorize overloads and read by
        /// ThrowIfNotAuthorized. _DocUID and _Kuerzel name the document and the user abbreviation
        /// used later for locks, file items and annotations.
        /// </summary>
        private bool _IsAuthorized;
        private string _DocUID;
        private string _Kuerzel;
        /// <summary>
        /// Read and write rights are separate flags, so a claim-based grant can allow reading while
        /// still refusing write operations.
        /// </summary>
        private bool _DocReadRight;
        private bool _DocWriteRight;
        /// <summary>
        /// PDF2TIF v2 - Konvertierungstimeout
        /// </summary>
        public int PDF2TIF_V2_Timeout
        {
            get
            {
                // Loaded lazily on first access from the system parameter
                // PDF_MULTITIF2TIF_V2_Timeout over a fresh ODBC connection, with 5 passed to
                // LoadSysPara as the default. The value is then cached in the field for the
                // lifetime of this instance. ConvertToWebBasedPages reads it once per page, so
                // only the first page pays for the database round trip.
                if (_PDF2TIF_V2_Timeout == -1)
                {
                    // Laden [PDF_MULTITIF2TIF_V2_Timeout] aus sys_params:
                    using (OdbcConnection readParamConn = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
                    {
                        readParamConn.Open();
                        _PDF2TIF_V2_Timeout = UAManagement.Context.CBaseContext.LoadSysPara("PDF_MULTITIF2TIF_V2_Timeout", 5, readParamConn);
                    }
                }
                return _PDF2TIF_V2_Timeout;
            }
        }

        /// <summary>
        /// Konstruktor des WebDocAccess
        /// </summary>
        /// <param name="pageUnionAccessor"></param>
        public WebDocAccess(DocPageUnionAccessor pageUnionAccessor)
        {
            // Leaves the instance unauthorized. An Authorize overload must succeed before any
            // method that calls ThrowIfNotAuthorized; otherwise those methods throw
            // NOT_AUTHORIZED.
            _pageUnionAccessor = pageUnionAccessor;
        }

        /// <summary>
        /// Konstruktor des WebDocAccess für den Zugriff auf ressource_server (Verwendung der Individal-Zugriffsrechte)
        /// </summary>
        public WebDocAccess(System.Security.Principal.IPrincipal user, string sRessourceServiceSecretKey)
        {
            // No page accessor is set here, so page-level methods cannot be used on such an
            // instance. The result of Authorize is discarded; a wrong key simply leaves the
            // instance unauthorized.
            Authorize(user, sRessourceServiceSecretKey);
        }

        /// <summary>
        /// Zugriff nur zulässig, wenn diese Bedingung erfüllt wird
        /// </summary>
        /// <param name="bNeedReadRight">Auftrag löst Leserechteprüfung aus</param>
        /// <param name="bNeedWriteRight">Auftrag löst Schreibrechteprüfung aus</param>
        protected void ThrowIfNotAuthorized(bool bNeedReadRight, bool bNeedWriteRight)
        {
            // Passes only when Authorize succeeded and every right the caller asks for was
            // granted. Example: an instance authorized by a doc_read_right claim alone has
            // _DocReadRight true and _DocWriteRight false, so (true, false) passes while (true,
            // true) throws. The two-argument Authorize sets neither right, so any check asking for
            // read or write throws after it.
            if (!_IsAuthorized || (bNeedReadRight && !_DocReadRight) || (bNeedWriteRight && !_DocWriteRight))
            {
                throw new Exception("NOT_AUTHORIZED");
            }
        }

        /// <summary>
        /// Autorisiert die User für den Dokumentzugriff
        /// </summary>
        /// <param name="user">HttpUser</param>
        /// <returns>True, wenn Anfragestellung autorisiert wurde</returns>
        public bool Authorize(System.Security.Principal.IPrincipal user, string sRessourceServiceSecretKey)
        {
            // The shared secret must match exactly. On a mismatch nothing is changed and false is
            // returned. On a match the instance counts as authorized without a document: _DocUID
            // becomes empty and no read or write right is granted.
            if (sRessourceServiceSecretKey != OAuthSettings.GetSecretIDBase64())
                return false;

            _IsAuthorized = true;
            _DocUID = "";
            _Kuerzel = user.Identity.Name;

            return _IsAuthorized;
        }

        /// <summary>
        /// Autorisiert die User für den Dokumentzugriff
        /// </summary>
        /// <param name="user">HttpUser</param>
        /// <returns>True, wenn Anfragestellung autorisiert wurde</returns>
        public bool Authorize(System.Security.Principal.IPrincipal user, string sDocUID, string sRessourceServiceSecretKey)
        {
            // Same secret check as the other overload. A mismatch returns false before any state
            // is touched.
            if (sRessourceServiceSecretKey != OAuthSettings.GetSecretIDBase64())
                return false;

            // Reset first; only the branches below can set it back to true for this document.
            _IsAuthorized = false;

            // Individual access is signalled by the claims doc_read_right and doc_write_right,
            // each holding the UID of the one document it grants. Example: a token whose
            // doc_read_right equals sDocUID and which has no write claim gets read access only. If
            // either claim is present, the user's own archive rights are not consulted at all.
            ClaimsIdentity user_identity = user.Identity as ClaimsIdentity;
            string doc_read_right = user_identity.FindFirst("doc_read_right")?.Value;
            string doc_write_right = user_identity.FindFirst("doc_write_right")?.Value;

            if (!string.IsNullOrEmpty(doc_read_right) || !string.IsNullOrEmpty(doc_write_right)) // Individual-Docaccess
            {
                if (sDocUID == doc_read_right)
                {
                    _IsAuthorized = true;
                    _DocReadRight = true;
                }
                if (sDocUID == doc_write_right)
                {
                    _IsAuthorized = true;
                    _DocWriteRight = true;
                }
                if (_IsAuthorized)
                {
                    // After an individual grant the accessor is still prepared for the document
                    // under the abbreviation SU. Its return value does not affect the outcome
                    // here.
                    _pageUnionAccessor.AuthorizeDocAccess("SU", sDocUID);
                }
            }
            else
            {
                // Without claims, the accessor decides under the caller's own name, and success
                // grants both read and write.
                if (_pageUnionAccessor.AuthorizeDocAccess(user.Identity.Name, sDocUID))
                {
                    _IsAuthorized = true;
                    _DocWriteRight = true;
                    _DocReadRight = true;
                }
            }

            // The document UID and user abbreviation are stored only on success. Later locking,
            // export, page deletion checks and annotation calls rely on them.
            if (_IsAuthorized)
            {
                _DocUID = sDocUID;
                _Kuerzel = user.Identity.Name;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Setzt den editiert-gesperrt Flag.
        /// sLockedString darf nicht 'SU_WF_UPLOAD' sein.
        /// </summary>
        /// <param name="bLocked"></param>
        /// <param name="sLockedString"></param>
        /// <returns>Gibt true zurück, wenn Setzen des Flags möglich war, ansonsten false sowie in Error den Grund.</returns>
        public UAManagement.BoolResult SetDocEditLockedState(bool bLocked, string sLockedString = "")
        {
            UAManagement.Context.CBaseSystemContext CBaseSystemContext = MachineSettings.GetGlobalSettings().BaseSystemContext;

            // In jedem Fall gilt sLockedString ungleich 'SU_WF_UPLOAD'
            UAManagement.BoolResult BoolResultReturn = new UAManagement.BoolResult();
            try
            {
                // Both rights are required for locking and for unlocking. The NOT_AUTHORIZED
                // exception is caught below and returned as a failed result carrying the exception
                // text, so this method does not throw for it.
                ThrowIfNotAuthorized(true, true);

                // sLockedString wird für den Sperrmechanismus genutzt
                if (string.IsNullOrWhiteSpace(sLockedString))
                {
                    // An empty or whitespace lock string falls back to the user abbreviation, so
                    // by default the calling user becomes the lock owner. Unlocking with the
                    // default likewise clears only a lock held under that same abbreviation.
                    sLockedString = _Kuerzel;
                }

                using (OdbcConnection CapConnection = new OdbcConnection(CBaseSystemContext.ConContext.ConnStrUD))
                {
                    if (CapConnection.State != System.Data.ConnectionState.Open)
                    {
                        CapConnection.Open();
                    }

                    // Setzen des Sperrflags wie immer inklusive der Prüfung
                    if (bLocked)
                    {
                        // deshalb: Update mit WHERE-Klausel
                        OdbcCommand AvailabilityOdbcCommand = new OdbcCommand("UPDATE SYS_DMS_HEFT SET LOCKED=?, LOCK_TIME=? WHERE ID=? AND (LOCKED = '' or LOCKED IS NULL)", CapConnection);
                        // ODBC parameters are positional for the ? markers, so they must be added
                        // in the SQL's order: lock string, lock time, document ID. The WHERE
                        // clause turns the update into a no-op when another holder already has the
                        // lock, so taking the lock happens in one statement.
                        AvailabilityOdbcCommand.Parameters.AddWithValue("", sLockedString);
                        AvailabilityOdbcCommand.Parameters.AddWithValue("", DateTime.Now);
                        AvailabilityOdbcCommand.Parameters.AddWithValue("", _DocUID);
                        AvailabilityOdbcCommand.ExecuteNonQuery();

                        // Reading the row back decides the outcome whether or not the update hit
                        // any row. If LOCKED now equals our string, the lock is ours; this also
                        // covers re-locking a document we already hold. The join with BENUTZER
                        // supplies the holder's display name for the message.
                        System.Data.Odbc.OdbcCommand Command = new System.Data.Odbc.OdbcCommand("select LOCKED, LOCK_TIME, BENUTZER.NAME from SYS_DMS_HEFT left join BENUTZER on SYS_DMS_HEFT.LOCKED=BENUTZER.KUERZEL where ID=?", CapConnection);
                        Command.Parameters.AddWithValue("", _DocUID);
                        using (System.Data.Odbc.OdbcDataReader Reader = Command.ExecuteReader())
                        {
                            Reader.Read();
                            string sLockState = Reader["LOCKED"].ToString();

                            // dann prüfen, ob die Heftung noch bei besagtem Benutzer in Bearbeitung ist
                            if (sLockState == sLockedString)
                            {
                                BoolResultReturn.Result = true;
                                BoolResultReturn.Error = null;
                            }
                            else if (sLockState != "SU_WF_UPLOAD")
                            {
                                // irgendwo ärgerlich (Wahrscheinlich jemand Fremdes)
                                string sUser = Reader["NAME"].ToString();
                                // A lock string that matches no BENUTZER.KUERZEL yields an empty
                                // NAME, so the message then shows only the lock time. Otherwise it
                                // names the holder with their abbreviation in brackets.
                                if (string.IsNullOrWhiteSpace(sUser))
                                {
                                    BoolResultReturn.Result = false;
                                    BoolResultReturn.Error = new CManageError(string.Format("Die Heftung ist seit {0:dd.MM.yyyy H:mm:ss} in Bearbeitung.", (DateTime)Reader["LOCK_TIME"]));
                                }
                                else
                                {
                                    BoolResultReturn.Result = false;
                                    BoolResultReturn.Error = new CManageError(string.Format("Die Heftung ist seit {0:dd.MM.yyyy H:mm:ss} von {2} ({1}) in Bearbeitung.", (DateTime)Reader["LOCK_TIME"], sLockState, sUser));
                                }

                            }
                            else if (sLockState == "SU_WF_UPLOAD")
                            {
                                // irgendwo ärgerlich (Zielheftsperre! Bitte Warten!)
                                BoolResultReturn.Result = false;
                                BoolResultReturn.Error = new CManageError(string.Format("Die Heftung ist Ziel eines Hinzuladevorgangs!\nBitte warten Sie, bis der Vorgang abgeschlossen ist!"));
                            }
                        }
                    }
                    else
                    {
                        // prüfe, ob der String eine Speziellen süß kleinen Sperre zugewiesen ist, was wir auf jeden Fall freilassen müssen - auch als Supervisor
                        System.Data.Odbc.OdbcCommand Command = new System.Data.Odbc.OdbcCommand("select LOCKED, LOCK_TIME, BENUTZER.NAME from SYS_DMS_HEFT left join BENUTZER on SYS_DMS_HEFT.LOCKED=BENUTZER.KUERZEL where ID=?", CapConnection);
                        Command.Parameters.AddWithValue("", _DocUID);
                        string sLockState;
                        {
                            using (System.Data.Odbc.OdbcDataReader Reader = Command.ExecuteReader())
                            {
                                Reader.Read();
                                // DBNull is mapped to an empty string so that an unlocked row,
                                // with LOCKED either NULL or empty, takes the early return below.
                                sLockState = Reader["LOCKED"] == DBNull.Value ? string.Empty : Reader["LOCKED"].ToString();
                                if (string.IsNullOrWhiteSpace(sLockState))
                                {
                                    // no need for authentication
                                    BoolResultReturn.Result = true;
                                    BoolResultReturn.Error = null;
                                    // Returning inside the using blocks still disposes the reader
                                    // and the connection. No update is needed when nothing is
                                    // locked.
                                    return BoolResultReturn;
                                }
                                else
                                {
                                    string sUser = Reader["NAME"].ToString();
                                    DateTime dateLocked = (DateTime)Reader["LOCK_TIME"];
                                }
                            }

                            Command.Dispose();

                            #region Nochmal- Prüfen der Berechtigungen
                            // dann prüfen, ob die Heftung noch bei besagtem Benutzer in Bearbeitung ist
                            if (sLockState == sLockedString)
                            {
                                // The row is cleared without a further condition because the read
                                // above has confirmed the lock is ours. LOCKED and LOCK_TIME are
                                // both written as empty strings.
                                Command = new OdbcCommand("UPDATE SYS_DMS_HEFT SET LOCKED=?, LOCK_TIME=? WHERE ID=?", CapConnection);
                                Command.Parameters.AddWithValue("", "");
                                Command.Parameters.AddWithValue("", "");
                                Command.Parameters.AddWithValue("", _DocUID);
                                Command.ExecuteNonQuery();

                                BoolResultReturn.Result = true;
                                BoolResultReturn.Error = null;
                            }
                            else if (sLockState == "SU_WF_UPLOAD")
                            {
                                // irgendwo ärgerlich (Zielheftsperre! Bitte Warten!)
                                BoolResultReturn.Result = false;
                                BoolResultReturn.Error = new CManageError(string.Format("Die Heftung ist Ziel eines Hinzuladevorgangs!\nBitte warten Sie, bis der Vorgang abgeschlossen ist!"));
                            }
                            #endregion
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including NOT_AUTHORIZED and database errors, becomes Result
                // false with the full exception text as the error.
                BoolResultReturn.Result = false;
                BoolResultReturn.Error = new CManageError(ex.ToString());
            }

            return BoolResultReturn;
        }

        /// <summary>
        /// Es werden alle Dokumente einer Mappe als .zip-file exportiert
        /// </summary>
        /// <param name="downloadPagesAsZipRequest"></param>
        /// <returns></returns>
        public StringResult GetZipFilesWithPages(DownloadPagesAsZipRequest downloadPagesAsZipRequest)
        {
            // Result starts empty and is reset to empty on every failure path. Error is therefore
            // set whenever no zip path comes back, and it is null on success.
            StringResult ReturnResult = new StringResult();
            ReturnResult.Error = null;
            ReturnResult.Result = string.Empty;

            CBaseSystemContext CBaseSystemContext = MachineSettings.GetGlobalSettings().BaseSystemContext;

            // All page files are written into this fresh unique folder. The zip is later built
            // from a subfolder of it and saved beside that subfolder, so the returned path points
            // into this folder, which is not removed here.
            DirectoryInfo tmpExportDir = new DirectoryInfo(CreateTmpFolder());
            if (!tmpExportDir.Exists)
                tmpExportDir.Create();

            // Exported collects the files produced for each page, in request order. ExportedDocIds
            // collects each distinct document ID once, for the index CSV of the Data export.
            // iCounterOrdering numbers exported pages from 1 so that flat file names keep the
            // request order.
            List<FileInfo> Exported = new List<FileInfo>();
            List<string> ExportedDocIds = new List<string>();
            int iCounterOrdering = 1;
            try
            {
                foreach (string PAGE_ID in downloadPagesAsZipRequest.PAGE_IDS)
                {
                    // Ermittle ID, die nächsthöhere im Baum, benötigt für Dateiname/Verzeichnisnamen
                    Dralalio.UACommonUD.CPage thePage = Dralalio.UACommonUD.CPage.GetFromId(CBaseSystemContext, PAGE_ID);
                    // A page ID that does not resolve, or a page without a document file, aborts
                    // the whole export with an error instead of being skipped.
                    if (thePage != null && thePage.DocFile != null)
                    {
                        if (!ExportedDocIds.Contains(thePage.Data.HEFT_ID))
                            ExportedDocIds.Add(thePage.Data.HEFT_ID);
                        FolderInfo folder = null;
                        CDocumentData folderDoc = null;
                        // A short-lived connection per page loads the page's document and that
                        // document's folder. Both are used only for their POS and NAME in the
                        // hold-structure path, but a missing one still aborts the export.
                        using (OdbcConnection CapConnection = new OdbcConnection(CBaseSystemContext.ConContext.ConnStrUD))
                        {
                            CapConnection.Open();

                            folderDoc = Document.GetById(thePage.Data.HEFT_ID, CapConnection);
                            if (folderDoc == null)
                            {
                                ReturnResult.Result = string.Empty;
                                ReturnResult.Error = new CManageError("Zur übergebenen Seite konnte kein Parent-Dokument ermittelt werden.");
                                return ReturnResult;
                            }
                            folder = Folder.GetById(folderDoc.MAPPEN_ID, CapConnection);
                            if (folder == null)
                            {
                                ReturnResult.Result = string.Empty;
                                ReturnResult.Error = new CManageError("Zur übergebenen Seite konnte keine Parent-Mappe ermittelt werden.");
                                return ReturnResult;
                            }
                        }

                        // Flat name: the counter padded to four digits, then the stored file name.
                        // Example: the third page with file scan.tif becomes 0003_scan.tif in the
                        // temp folder. The counter keeps names unique when several pages share a
                        // file name.
                        string sTmpFileName = string.Format("{0}\\{1}_{2}", tmpExportDir.FullName, iCounterOrdering.ToString("0000"), thePage.DocFile.Data.DATEINAME);
                        if (downloadPagesAsZipRequest.HAS_HOLDSTRUCTURE)
                        {
                            string sFolderDirName = folder.POS.ToString("0000") + "_" + folder.NAME;
                            string sDocDirName = folderDoc.POS.ToString("0000") + "_" + folderDoc.NAME;
                            string sOrderDir = string.Format("{0}\\{1}\\{2}\\Doc", tmpExportDir.FullName, sFolderDirName, sDocDirName);//Speziell für WAWI-Paket
                            if (!Directory.Exists(sOrderDir))
                                Directory.CreateDirectory(sOrderDir);
                            sTmpFileName = string.Format("{0}\\{1}_{2}", sOrderDir, thePage.Data.POS.ToString("0000"), thePage.DocFile.Data.DATEINAME);
                        }

                        UA_BYTEFILE DocFile = thePage.DocFile.GetFile();
                        if (DocFile != null)
                        {
                            // With annotation branding, only picture files that also have an
                            // annotation file are rendered. Their annotations are drawn into a
                            // TIFF named <target name>_Ann.tif beside the target, and only that
                            // rendered file is exported. Other files, and pictures without
                            // annotations, are written unchanged.
                            if (downloadPagesAsZipRequest.HAS_ANNOBRANDING)
                            {
                                PAGE_UNION PageUnion = thePage.GetAs_PAGE_UNION();
                                if (string.IsNullOrEmpty(PageUnion.fDocFile.strPath))
                                    break;

                                // Annotationen werden nur in Bilder eingezeichnet
                                if (CHelpers.IsPicture(Path.GetExtension(PageUnion.fDocFile.strPath)) && !string.IsNullOrEmpty(PageUnion.fAnnoFile.strPath))
                                {
                                    // Jetzt die Annotation einzeichnen:
                                    string sAnnotatedFileName = Path.Combine(Path.GetDirectoryName(sTmpFileName), Path.GetFileNameWithoutExtension(sTmpFileName) + "_Ann.tif");
                                    if (!ImageHelperAnnoSupport.ConvertBase(PageUnion, sAnnotatedFileName, true, default(SINGLE_FILE_FORMAT), CBaseSystemContext))
                                    {
                                        // Fehler..
                                        ReturnResult.Error = new CManageError("Die Annotationen konnten nicht in die Seite eingezeichnet werden.");
                                        ReturnResult.Result = string.Empty;
                                        return ReturnResult;
                                    }
                                    Exported.Add(new FileInfo(sAnnotatedFileName));
                                }
                                else // Alle anderen Dateien werden unverändert exportiert
                                {
                                    File.WriteAllBytes(sTmpFileName, DocFile.FileBytes);
                                    Exported.Add(new FileInfo(sTmpFileName));
                                }

                            }
                            else
                            {
                                File.WriteAllBytes(sTmpFileName, DocFile.FileBytes);
                                Exported.Add(new FileInfo(sTmpFileName));
                            }
                        }
                        else
                        {
                            ReturnResult.Error = new CManageError("Das DocFile konnte nicht ermittelt werden.");
                            ReturnResult.Result = string.Empty;
                            return ReturnResult;
                        }
                        // The counter advances once per exported page. It also advances under hold
                        // structure, where the file name uses the page POS instead.
                        iCounterOrdering++;
                    }
                    else
                    {
                        ReturnResult.Error = new CManageError("Die Seite konnte nicht im System ermittelt werden.");
                        ReturnResult.Result = string.Empty;
                        return ReturnResult;
                    }
                }
            }
            catch (Exception ex)
            {
                ReturnResult.Error = new CManageError("Unwerwarteter Fehler beim Speichern der Seite:\n\n" + ex.ToString());
                ReturnResult.Result = string.Empty;
                return ReturnResult;
            }

            string sZipDirectory = "";
            List<FileInfo> ExportedMerged = new List<FileInfo>();
            try
            {
                // For PDF, HTML and RTF, each exported file goes through OCR.Export into a file
                // with the same base name and the new extension in the same directory. The source
                // files are then deleted so that only the converted output is zipped. Data and
                // EmbeddedData are handed to ExportData; any other type leaves the files as
                // written.
                switch (downloadPagesAsZipRequest.EXPORT_TYPE)
                {
                    case ((int)Dralalio.Common.EXPORT_TYPE.PDF):
                        foreach (FileInfo single in Exported)
                        {
                            String sTmpFileToConvert = String.Format("{0}\\{1}.pdf", single.Directory, Path.GetFileNameWithoutExtension(single.FullName));
                            ExportedMerged.Add(new FileInfo(sTmpFileToConvert));
                            OCR.Export(new string[] { single.FullName }, sTmpFileToConvert, OCR.EXPORT_TYPE.PDF);
                        }

                        foreach (FileInfo single in Exported)
                        {//Seite exportiert, nun löschen!
                            if (single.Exists)
                                single.Delete();
                        }
                        break;
                    case ((int)Dralalio.Common.EXPORT_TYPE.HTML):
                        foreach (FileInfo single in Exported)
                        {
                            String sTmpFileToConvert = String.Format("{0}\\{1}.html", single.Directory, Path.GetFileNameWithoutExtension(single.FullName));
                            OCR.Export(new string[] { single.FullName }, sTmpFileToConvert, OCR.EXPORT_TYPE.HTML);
                        }

                        foreach (FileInfo single in Exported)
                        {//Seite exportiert, nun löschen!
                            if (single.Exists)
                                single.Delete();
                        }
                        break;
                    case ((int)Dralalio.Common.EXPORT_TYPE.RTF):
                        foreach (FileInfo single in Exported)
                        {
                            String sTmpFileToConvert = String.Format("{0}\\{1}.rtf", single.Directory, Path.GetFileNameWithoutExtension(single.FullName));
                            OCR.Export(new string[] { single.FullName }, sTmpFileToConvert, OCR.EXPORT_TYPE.RTF);
                        }

                        foreach (FileInfo single in Exported)
                        {//Seite exportiert, nun löschen!
                            if (single.Exists)
                                single.Delete();
                        }
                        break;
                    case ExportType.Data:
                    case ExportType.EmbeddedData:
                        ExportData(downloadPagesAsZipRequest.EXPORT_TYPE, Exported, ExportedDocIds, tmpExportDir.FullName, CBaseSystemContext);
                        break;
                }

                // Jetzt die gesammelten .zip packen:
                string sDirName = string.Format("Export_{0}", DateTime.Now.ToString("dd.MM.yyyy_hh.mm.ss"));
                // The zip content is first gathered into a subfolder Export_<timestamp> of the
                // temp folder. Every top-level file and directory is moved into it, and the whole
                // subfolder is then zipped to a sibling .zip file.
                sZipDirectory = tmpExportDir.FullName + "\\" + sDirName;
                string sZipFileName = sZipDirectory + ".zip";
                // A leftover folder of the same name is removed first, so the moves start from an
                // empty target.
                if (Directory.Exists(sZipDirectory))
                    Directory.Delete(sZipDirectory, true);
                Directory.CreateDirectory(sZipDirectory);
                foreach (FileInfo file in tmpExportDir.GetFiles())
                {
                    if (file.Exists)
                        file.MoveTo(sZipDirectory + "\\" + file.Name);
                }
                foreach (DirectoryInfo dir in tmpExportDir.GetDirectories())
                {
                    // The name check stops the target folder from being moved into itself, because
                    // it was created inside tmpExportDir before the listing.
                    if (dir.Exists && !dir.Name.Equals(sDirName))
                        dir.MoveTo(sZipDirectory + "\\" + dir.Name);
                }
                Zipper zip = new Zipper();
                zip.AddDirectory(sZipDirectory);
                zip.Save(sZipFileName);

                ReturnResult.Result = sZipFileName;
                ReturnResult.Error = null;
            }
            catch (Exception ex)
            {
                ReturnResult.Error = new CManageError("Unwerwarteter Fehler beim Speichern der Seite:\n\n" + ex.ToString());
                ReturnResult.Result = string.Empty;
                return ReturnResult;
            }
            finally
            {
                // The staging subfolder is deleted on both success and failure. The zip file lies
                // outside it and survives, and its path is the result.
                if (!string.IsNullOrEmpty(sZipDirectory) && Directory.Exists(sZipDirectory))
                    Directory.Delete(sZipDirectory, true);
            }
            return ReturnResult;
        }

        /// <summary>
        /// The export kinds Data and EmbeddedData of the zip downloads, in place of the exported page
        /// files: Data writes the index data of their documents into one CSV file "Index.csv" (a row
        /// a document, its id first, then a column an index field, with the CSV exporter of the
        /// archive's CSV export); EmbeddedData writes the data a file carries inside (the e-invoice
        /// XML of a PDF, as CZUGFerd reads it) as an .xml file of the same name; a file without such
        /// data leaves nothing.
        /// </summary>
        private static void ExportData(int nExportType, List<FileInfo> files, IEnumerable<string> docIds, string sDir, CBaseSystemContext baseContext)
        {
            // Every document's index is loaded, using the same connection object, before any
            // output is written. A single unreadable index therefore throws and no CSV is
            // produced.
            if (nExportType == ExportType.Data)
            {
                var indexes = new List<KeyValuePair<string, Dictionary<string, string>>>();
                using (OdbcConnection con = new OdbcConnection(baseContext.ConContext.ConnStrUD))
                {
                    foreach (string docId in docIds)
                    {
                        var index = new SysDocIndex(baseContext, docId);
                        if (!index.Load(con))
                            throw new Exception("Der Index des Dokuments " + docId + " konnte nicht gelesen werden.");
                        indexes.Add(new KeyValuePair<string, Dictionary<string, string>>(docId, index.GetInfoDataAsDic()));
                    }
                }

                var table = new DataTable();
                table.Columns.Add("ID");
                // The columns are the leading ID column plus the union of all index field names,
                // in first-seen order. A document without a given field leaves that cell unset.
                // Example: document A with Date and Amount and document B with Date and Customer
                // give the columns ID, Date, Amount, Customer, and B's Amount cell stays empty.
                foreach (string name in indexes.SelectMany(i => i.Value.Keys).Distinct())
                    table.Columns.Add(name);
                foreach (var index in indexes)
                {
                    DataRow row = table.NewRow();
                    row["ID"] = index.Key;
                    foreach (var field in index.Value)
                        row[field.Key] = field.Value;
                    table.Rows.Add(row);
                }

                // Semicolon is the separator, and CompleteByDefaultValues fills in the remaining
                // export settings. A false return from the exporter is turned into an exception so
                // that callers see the failure.
                var settings = new CSVExportSettings();
                settings.SeparateChar = ";";
                settings.CompleteByDefaultValues();
                string sCsvFile = Path.Combine(sDir, "Index.csv");
                if (!CSVExporter.Export(sCsvFile, table, settings))
                    throw new Exception("Fehler beim Schreiben der CSV-Datei " + sCsvFile);
            }
            else
            {
                foreach (FileInfo file in files)
                {
                    string sXml;
                    // Only files that IsZUGFerd recognizes produce an XML file beside them.
                    // ChangeExtension keeps the base name, so 0001_invoice.pdf gives
                    // 0001_invoice.xml.
                    if (CZUGFerd.IsZUGFerd(file.FullName, out sXml))
                        File.WriteAllText(Path.ChangeExtension(file.FullName, ".xml"), sXml, Encoding.UTF8);
                }
            }

            // In both modes the given page files are deleted at the end, so the zip holds only the
            // CSV or the extracted XML files. Files that no longer exist are skipped.
            foreach (FileInfo file in files)
            {
                if (file.Exists)
                    file.Delete();
            }
        }

        /// <summary>
        /// Export of complete Document with/without holdstructure and so on by request info
        /// </summary>
        /// <param name="downloadDocsRequestInfo"></param>
        /// <returns></returns>
        public StringResult GetZipFileWithDocuments(DownloadDocumentsAsZipRequestInfo downloadDocsRequestInfo)
        {
            StringResult ReturnResult = new StringResult();
            ReturnResult.Error = null;
            ReturnResult.Result = string.Empty;
            // Step 2 - Ordnerstruktur Anlegen:
            CBaseSystemContext CBaseSystemContext = MachineSettings.GetGlobalSettings().BaseSystemContext;

            // Create
            CExportWebFile ExportWebFileObject = new CExportWebFile(
                CreateTmpFolder(), //No Erstellen in Eigener Direcotry
                true,//für uns ist es wichtig, das Zip von otherdirectories funktioniert
                false,//Kein Feeback
                false,//Keine Meldung wenn Yes-to-All
                false,//Wir müssen unseren eigenen error-handler setzen!
                (Dralalio.Common.EXPORT_TYPE)downloadDocsRequestInfo.EXPORT_TYPE,
                downloadDocsRequestInfo.HAS_HOLDSTRUCTURE,
                downloadDocsRequestInfo.HAS_ANNOBRANDING,
                downloadDocsRequestInfo.MANDNR,
                _Kuerzel, CBaseSystemContext);

            // The export object writes into a fresh temp folder, configured by the positional
            // flags as commented above. The export type, hold structure, annotation branding and
            // MANDNR come from the request; the user is this instance's abbreviation.
            BoolResult BoolResult = new BoolResult();
            // Documents are exported in request order, and the loop stops at the first failed
            // document. That document's error is returned and no zip is built, although the
            // earlier documents have already been written to the temp folder.
            foreach (string DOC_ID in downloadDocsRequestInfo.DOC_IDS)
            {
                BoolResult = ExportWebFileObject.ExpDocument(DOC_ID);
                if (!BoolResult.Result)
                    break;
            }

            if (!BoolResult.Result)
            {
                //Wir hatten einen Fehler, abbrechen!
                ReturnResult.Error = BoolResult.Error;
                ReturnResult.Result = string.Empty;
                return ReturnResult;
            }

            if (downloadDocsRequestInfo.EXPORT_TYPE == ExportType.Data || downloadDocsRequestInfo.EXPORT_TYPE == ExportType.EmbeddedData)
            {
                // the export wrote the documents' page files unchanged; their data takes their place
                DirectoryInfo exportDir = new DirectoryInfo(ExportWebFileObject.ExportDirectory);
                // Create does nothing if the directory exists. Otherwise it makes sure GetFiles
                // has a folder to list.
                exportDir.Create();
                // All files below the export directory, in every subfolder, are passed on.
                // ExportData deletes them after writing the CSV or XML output, while the
                // directories stay in place.
                ExportData(downloadDocsRequestInfo.EXPORT_TYPE, exportDir.GetFiles("*", SearchOption.AllDirectories).ToList(),
                    downloadDocsRequestInfo.DOC_IDS, exportDir.FullName, CBaseSystemContext);
            }

            // Step 4 - Pack Zip:
            Dralalio.UACommonUD.CExportWebFile exportWebFile = ExportWebFileObject;
            Zipper zip = new Zipper();
            // The zip is saved beside the export directory, named after it with .zip appended. The
            // directory itself is kept.
            string sZipName = exportWebFile.ExportDirectory + ".zip";
            zip.AddDirectory(exportWebFile.ExportDirectory);
            zip.Save(sZipName);

            ReturnResult.Result = sZipName;
            ReturnResult.Error = null;
            return ReturnResult;
        }

        /// <summary>
        /// Die Anzahl der im Dokument enthaltenen Seiten
        /// </summary>
        /// <returns></returns>
        public int GetAllPageCount()
        {
            // Needs the read right. GetDocument and ConvertDocToPdf also go through this method,
            // so they inherit that check.
            ThrowIfNotAuthorized(true, false);

            return _pageUnionAccessor.GetAllDocPageCount();
        }

        /// <summary>
        /// Holt ein Base64 ein entwede Str_Annotation_Bit_64 für die Annotationsausgabe oder ITEM_BIT_64 für die Dokumentausgabe 
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="bDocDir"></param>
        /// <param name="bVTDir"></param>
        /// <param name="bThmbDir"></param>
        /// <param name="bAnnoDir"></param>
        /// <returns></returns>
        public DOC_PAGE_BASE64 GetDocumentPageItems(int pageIndex, bool bDocDir, bool bVTDir, bool bThmbDir, bool bAnnoDir)
        {
            // Callers in this class pass 1-based numbers here; GetDocument passes bigI + 1. The
            // private overload then does the authorization check and the reading.
            _pageUnionAccessor.SetDocPageAccess(pageIndex);
            return GetDocumentPageItems(_pageUnionAccessor, bDocDir, bVTDir, bThmbDir, bAnnoDir);
        }

        /// <summary>
        /// Holt ein Base64 ein entwede Str_Annotation_Bit_64 für die Annotationsausgabe oder ITEM_BIT_64 für die Dokumentausgabe 
        /// </summary>
        /// <param name="pageUID"></param>
        /// <param name="bDocDir"></param>
        /// <param name="bVTDir"></param>
        /// <param name="bThmbDir"></param>
        /// <param name="bAnnoDir"></param>
        /// <returns></returns>
        public DOC_PAGE_BASE64 GetDocumentPageItems(string pageUID, bool bDocDir, bool bVTDir, bool bThmbDir, bool bAnnoDir)
        {
            // Selects the page by UID instead of by number; the rest is shared with the number
            // overload.
            _pageUnionAccessor.SetDocPageAccess(pageUID);
            return GetDocumentPageItems(_pageUnionAccessor, bDocDir, bVTDir, bThmbDir, bAnnoDir);
        }

        /// <summary>
        /// Holt anhand die BLOB-Informationen des Dokuments anhand der angefragten Seite 
        /// </summary>
        /// <param name="pageIndex">Seite für die das Dokument zurückgegeben werden soll</param>
        /// <returns></returns>
        public FileInfo GetDocumentItem(int pageIndex)
        {
            // Selects the page and returns its document file, read into a temp folder. The private
            // overload checks the read right.
            _pageUnionAccessor.SetDocPageAccess(pageIndex);
            return GetDocumentItem(_pageUnionAccessor);
        }

        /// <summary>
        /// Holt anhand die BLOB-Informationen des Dokuments anhand der angefragten Seite 
        /// </summary>
        /// <param name="pageUID">Seite für die das Dokument zurückgegeben werden soll</param>
        /// <returns></returns>
        public FileInfo GetDocumentItem(string pageUID)
        {
            _pageUnionAccessor.SetDocPageAccess(pageUID);
            return GetDocumentItem(_pageUnionAccessor);
        }

        /// <summary>
        /// Holt anhand die BLOB-Informationen des Dokuments anhand der angefragten Seite 
        /// </summary>
        /// <param name="docPageUnionAccessor">Accesser, anhand die Seite bestimmt wird</param>
        /// <returns></returns>
        private FileInfo GetDocumentItem(DocPageUnionAccessor docPageUnionAccessor, bool bDocDir = true, bool bVTDir = false, bool bThmbDir = false, bool bAnnoDir = false)
        {
            // Reads the selected page into a fresh temp folder that is left in place. The returned
            // FileInfo points into it, and callers such as StreamDocItem and ProcessImage read the
            // file afterwards.
            ThrowIfNotAuthorized(true, false);

            string sTmpFileDir = CreateTmpFolder();
            PAGE_UNION_EXT[] docPages;
            // Only the first page entry is used. The result is the first requested part that has a
            // path, checked in the order document, full text, thumbnail, annotation. It is null
            // when reading fails, no entry comes back, or no requested part has a path. The
            // default arguments request only the document file.
            if (ReadDocPages(out docPages, docPageUnionAccessor, sTmpFileDir, bDocDir, bVTDir, bThmbDir, bAnnoDir) == ReadDocPageResult.OK && docPages.Length != 0)
            {
                if (bDocDir && docPages[0].page.fDocFile.strPath != null)
                    return new FileInfo(docPages[0].page.fDocFile.strPath);
                if (bVTDir && docPages[0].page.fFullTextFile.strPath != null)
                    return new FileInfo(docPages[0].page.fFullTextFile.strPath);
                if (bThmbDir && docPages[0].page.fThumbFile.strPath != null)
                    return new FileInfo(docPages[0].page.fThumbFile.strPath);
                if (bAnnoDir && docPages[0].page.fAnnoFile.strPath != null)
                    return new FileInfo(docPages[0].page.fAnnoFile.strPath);
            }
            return null;
        }

        public static string CreateTmpFolder()
        {
            // CreateUniquePath yields a new path under the configured FILE_TMP_FOLDER, so
            // concurrent requests each get their own directory. CreateDirectory also creates any
            // missing parent folders.
            string sTmpDir = CHelpers.CreateUniquePath(MachineSettings.GetValue<string>("FILE_TMP_FOLDER"));
            Directory.CreateDirectory(sTmpDir);

            return sTmpDir;
        }

        /// <summary>
        /// Holt ein Base64 ein entwede Str_Annotation_Bit_64 für die Annotationsausgabe oder ITEM_BIT_64 für die Dokumentausgabe 
        /// </summary>
        /// <param name="pageUnionAccessor">Accesser, anhand die Seite bestimmt wird</param>
        /// <returns></returns>
        private DOC_PAGE_BASE64 GetDocumentPageItems(DocPageUnionAccessor pageUnionAccessor, bool bDocDir, bool bVTDir, bool bThmbDir, bool bAnnoDir)
        {
            // Any failed or empty read comes back as a fresh, empty DOC_PAGE_BASE64 instead of
            // null, so callers such as GetDocument can set SEITE on it directly.
            ThrowIfNotAuthorized(true, false);
            DOC_PAGE_BASE64[] pages = null;
            if (ReadDocPages(out pages, pageUnionAccessor, bDocDir, bVTDir, bThmbDir, bAnnoDir) != ReadDocPageResult.OK)
                return new DOC_PAGE_BASE64();

            if (pages == null || pages.Length == 0)
                return new DOC_PAGE_BASE64();

            return pages[0];
        }

        private ReadDocPageResult ReadDocPages(out PAGE_UNION_EXT[] pages, DocPageUnionAccessor pageUnionAccessor, string sTmpFileDir, bool bDocDir = false, bool bVTDir = false, bool bThmbDir = false, bool bAnnoDir = false)
        {
            pages = null;
            // Each requested part gets its own subfolder of the temp folder: _ocrin for the
            // document, _ocrout for the full text, thmb for the thumbnail and rdata for the
            // annotation. A part that is not requested is passed to GetPageUnions as a null
            // folder.
            string docDir = null;
            if (bDocDir)
            {
                docDir = string.Format("{0}\\{1}", sTmpFileDir, "_ocrin");
                Directory.CreateDirectory(docDir);
            }
            string vtDir = null;
            if (bVTDir)
            {
                vtDir = string.Format("{0}\\{1}", sTmpFileDir, "_ocrout");
                Directory.CreateDirectory(vtDir);
            }
            string thumbDir = null;
            if (bThmbDir)
            {
                thumbDir = string.Format("{0}\\{1}", sTmpFileDir, "thmb");
                Directory.CreateDirectory(thumbDir);
            }
            string annoDir = null;
            if (bAnnoDir)
            {
                annoDir = string.Format("{0}\\{1}", sTmpFileDir, "rdata");
                Directory.CreateDirectory(annoDir);
            }

            return pageUnionAccessor.GetPageUnions(out pages, sTmpFileDir, docDir, vtDir, thumbDir, annoDir, null);
        }

        /// <summary>
        /// Liest eine Seite aus der Datenbank, stellt sie anhand der angezeigten Informationen dar.
        /// </summary>
        /// <param name="pageUnionAccessor">Accesser, anhand die Seite bestimmt wird</param>
        /// <param name="bDocDir">Das Verzeichnis für die Dokumenten soll mitgegeben werden</param>
        /// <param name="bVTDir">Das Verzeichnis für die VolltextDateinamen soll mitgegeben werden</param>
        /// <param name="bThmbDir">Das Verzeichnis für die Thumbnaildateien soll mitgegeben werden</param>
        /// <param name="bAnnoDir">Das Verzeichnis für die Anmerkungen soll mitgegeben werden</param>
        /// <returns></returns>
        private ReadDocPageResult ReadDocPages(out DOC_PAGE_BASE64[] pages, DocPageUnionAccessor pageUnionAccessor, bool bDocDir = false, bool bVTDir = false, bool bThmbDir = false, bool bAnnoDir = false)
        {
            pages = null;
            string sTmpFileDir = null;
            try
            {
                // This overload owns its temp folder. The page files are read, converted and
                // base64-encoded before the finally block deletes the folder, so the result no
                // longer depends on those files.
                sTmpFileDir = CreateTmpFolder();

                PAGE_UNION_EXT[] docPages;
                ReadDocPageResult readResult = ReadDocPages(out docPages, pageUnionAccessor, sTmpFileDir, bDocDir, bVTDir, bThmbDir, bAnnoDir);
                bool bIsPageItemNotExist = false;
                // Hard errors are returned as they are, with pages left null.
                switch (readResult)
                {
                    case (ReadDocPageResult.DB_ERROR):
                    case (ReadDocPageResult.SEG_ACCESS_ERROR):
                    case (ReadDocPageResult.PAGE_CREATION_ERROR_V1):
                    case (ReadDocPageResult.PAGE_CREATION_ERROR_V2):
                    case (ReadDocPageResult.DOC_NOT_EXIST):
                    case (ReadDocPageResult.PAGE_NOT_EXIST):
                        return readResult;

                    case (ReadDocPageResult.PAGE_ITEM_NOT_EXIST):
                        // A missing page item is treated as recoverable only for thumbnail-only
                        // requests. In that case the page is read again with only the document
                        // file, and bIsPageItemNotExist asks the converter to check and repair the
                        // page union from it. For any other request the partial read is converted
                        // as it is.
                        if (bThmbDir && !bDocDir)
                        {
                            // Wir haben kein Thmb gefunden und wollten kein Doc haben, dann holen wir das Doc nach!
                            readResult = ReadDocPages(out docPages, pageUnionAccessor, sTmpFileDir, true, false, false, false);
                            bIsPageItemNotExist = true;
                        }
                        break;
                }

                if (docPages.Length != 0)
                    pages = ConvertToDOC_PAGE_BASE64(pageUnionAccessor.GetSelectedDocPageUID(), docPages, bIsPageItemNotExist);
                return readResult;
            }
            finally
            {
                // it is a tmp directory. User is not allowed to store images in here. 
                // Just temporily. 
                // Lets have some clean-up...
                try
                {
                    // Deletion errors are swallowed so that cleanup never replaces the real result
                    // or exception.
                    Directory.Delete(sTmpFileDir, true);
                }
                catch { }
            }
        }

        /// <summary>
        /// Konvertiere PAGE_UNION_EXT nach DOC_PAGE_BASE64
        /// </summary>
        /// <param name="sPageUID"></param>
        /// <param name="docPages"></param>
        /// <param name="bAutoCheckAndRepairPageUnion"></param>
        /// <returns></returns>
        protected DOC_PAGE_BASE64[] ConvertToDOC_PAGE_BASE64(string sPageUID, PAGE_UNION_EXT[] docPages, bool bAutoCheckAndRepairPageUnion = false)
        {
            // Conversion to web formats may drop a page or produce several entries for it. Every
            // resulting entry gets the UID of the page the accessor has selected.
            PAGE_UNION_EXT[] webBasedPages = ConvertToWebBasedPages(docPages, bAutoCheckAndRepairPageUnion);
            for (int i = 0; i < webBasedPages.Length; i++)
            {
                PAGE_UNION_EXT item = webBasedPages[i];
                item.UID = sPageUID;
                webBasedPages[i] = item;
            }
            return ConvertToDOC_PAGE_BASE64(webBasedPages);
        }

        public HttpResponseMessage ConvertDocToPdf()
        {
            HttpResponseMessage response = null;
            // GetAllPageCount runs before the try block, so a missing read right throws
            // NOT_AUTHORIZED to the caller. Errors inside the try only lead to a null response.
            int documentSize = GetAllPageCount();
            List<common_cs.PAGE_UNION> pages = new List<common_cs.PAGE_UNION>();
            string sTmpFileDir = null;
            try
            {
                sTmpFileDir = CreateTmpFolder();
                for (int i = 0; i < documentSize; i++)
                {
                    // Pages are selected 1-based and read with their document and annotation files
                    // into the shared temp folder. The first entry of each read is kept, so the
                    // list order matches the page order.
                    _pageUnionAccessor.SetDocPageAccess(i + 1);
                    PAGE_UNION_EXT[] docPages;
                    ReadDocPages(out docPages, _pageUnionAccessor, sTmpFileDir, true, false, false, true);
                    pages.Add(docPages[0].page);
                }
                string newDocumentFile = null;
                // The PDF goes into a new GUID-named subfolder of the temp folder and is named
                // after the document UID, as <temp>\\<guid>\\<DocUID>.pdf.
                newDocumentFile = Directory.CreateDirectory(Path.Combine(sTmpFileDir, Guid.NewGuid().ToString())).FullName + "\\" + _DocUID + ".pdf";
                CPdfPrinter pdfPrinter = _pageUnionAccessor.GetPdfPrinter(newDocumentFile);
                Dralalio.Common.UADocIndex documentInfo = _pageUnionAccessor.GetDocIndex();
                // The file is streamed only after a successful print. The callback removes the
                // whole temp folder; StreamFile runs it only after the PDF is in memory.
                if (pdfPrinter.ExpDocument(pages.ToArray(), documentInfo))
                    response = StreamFile(newDocumentFile, () =>
                    {
                        try
                        {
                            Directory.Delete(sTmpFileDir, true);
                        }
                        catch { }
                    });
            }
            catch (Exception)
            {

            }
            return response;
        }

        /// <summary>
        /// Umsetzung von Webanfrage
        /// </summary>
        /// <param name="docPageFrom">Index der ersten Seite mit Dokumentinhalt</param>
        /// <param name="docPageCount">Anzahl der Seiten mit Dokumentinhalt</param>
        /// <param name="thumpPageFrom">Index der ersten Seite mit Thumbnail</param>
        /// <param name="thumpPageCount">Anzahl der Seiten mit Thumbnail</param>
        /// <returns>doc_info mit data content</returns>
        public DOC_BASE64 GetDocument(int docPageFrom, int docPageCount, int thumpPageFrom, int thumpPageCount)
        {
            // Allocates a page array for the whole document but fills only the requested windows;
            // all other slots stay null. The windows are 0-based, while page access and SEITE are
            // 1-based.
            DOC_BASE64 ret = new DOC_BASE64();
            ret.PAGE_COUNT = GetAllPageCount();
            ret.UID = _DocUID;

            // An empty document is returned with PAGES left unset.
            if (ret.PAGE_COUNT == 0)
                return ret;

            ret.PAGES = new DOC_PAGE_BASE64[ret.PAGE_COUNT];

            // The start is clamped to the last index and the count to the pages left after it.
            // Example: with 10 pages, docPageFrom 12 and docPageCount 5 give start 9 and count 1,
            // so only the last page is read.
            int docPageFromCheck = Math.Min(ret.PAGE_COUNT - 1, docPageFrom);
            int docPageCountCheck = Math.Min(ret.PAGE_COUNT - docPageFromCheck, docPageCount);

            int thumpPageFromCheck = Math.Min(ret.PAGE_COUNT - 1, thumpPageFrom);
            int thumpPageCountCheck = Math.Min(ret.PAGE_COUNT - thumpPageFromCheck, thumpPageCount);

            for (int i = 0; i < docPageCountCheck; i++)
            {
                int bigI = docPageFromCheck + i;
                // Pages inside both windows are read once with every part, thumbnail included.
                // Pages only in the document window skip the thumbnail.
                if (bigI >= thumpPageFromCheck && bigI < thumpPageFromCheck + thumpPageCountCheck)
                {
                    ret.PAGES[bigI] = GetDocumentPageItems(bigI + 1, true, true, true, true);
                }
                else
                {
                    ret.PAGES[bigI] = GetDocumentPageItems(bigI + 1, true, true, false, true);
                }
                ret.PAGES[bigI].SEITE = bigI + 1;
            }
            for (int j = 0; j < thumpPageCountCheck; j++)
            {
                int bigJ = thumpPageFromCheck + j;
                // The second loop fills only pages outside the document window, and only with
                // their thumbnail, so no page is read twice. Example: document window 0..2 and
                // thumbnail window 2..5 read index 2 fully in the first loop and indexes 3..5
                // thumbnail-only here.
                if (bigJ < docPageFromCheck || bigJ >= docPageFromCheck + docPageCountCheck)
                {
                    ret.PAGES[bigJ] = GetDocumentPageItems(bigJ + 1, false, false, true, false);
                    ret.PAGES[bigJ].SEITE = bigJ + 1;
                }
            }

            return ret;
        }

        /// <summary>
        /// Streamt das Dokument zu dem Request + ggf. die übermittelte Seite
        /// </summary>
        /// <param name="pageNumber">Seitenindex oder, falls !=0, Seite</param>
        /// <param name="response">http - response. Resp.Output.Write() für die Ausgabe, StatusCode</param>
        /// <returns></returns>
        public HttpResponseMessage StreamDocItem(int pageNumber, HttpResponseMessage response)
        {
            // The page is selected as in the other number overloads. The passed response gets a
            // streamed body and is returned.
            _pageUnionAccessor.SetDocPageAccess(pageNumber);
            return StreamDocItem(_pageUnionAccessor, response);
        }

        /// <summary>
        /// Streamt das Dokument zu dem Request + ggf. die übermittelte Seite
        /// </summary>
        /// <param name="pageID">ID der Seite</param>
        /// <param name="response">http - response. Resp.Output.Write() für die Ausgabe, StatusCode</param>
        /// <returns></returns>
        public HttpResponseMessage StreamDocItem(string pageID, HttpResponseMessage response)
        {
            _pageUnionAccessor.SetDocPageAccess(pageID);
            return StreamDocItem(_pageUnionAccessor, response);
        }

        /// <summary>
        /// Streamt das Dokument zu dem Request + ggf. die übermittelte Seite
        /// </summary>
        /// <param name="pageUnionAccessor">Accesser, anhand die Seite bestimmt wird</param>
        /// <param name="response">http - response. Resp.Output.Write() für die Ausgabe, StatusCode</param>
        /// <returns></returns>
        private HttpResponseMessage StreamDocItem(DocPageUnionAccessor pageUnionAccessor, HttpResponseMessage response)
        {
            // Goes through GetDocumentItem, so it needs the read right. With the default arguments
            // the streamed file is the page's document file.
            FileInfo fi = GetDocumentItem(pageUnionAccessor);

            // The file is opened only when the content is written to the client, so the temp file
            // must still exist at that time.
            response.Content = new PushStreamContent(async (outputStream, content, context) =>
            {
                try
                {
                    byte[] buffer = new byte[65536];

                    using (FileStream steramFile = File.Open(fi.FullName, FileMode.Open, FileAccess.Read))
                    {
                        // Copies in 64 KiB chunks until the file length has been sent or Read
                        // returns 0. Example: a file of 150000 bytes is sent as 65536, 65536 and
                        // 18928 bytes.
                        var totalReadBytes = (int)steramFile.Length;
                        var bytesRead = 1;

                        // read the file into the buffer
                        while (totalReadBytes > 0 && bytesRead > 0)
                        {
                            // calculate the total number of bytes that need to read, if the available bytes are less than the buffer size.
                            var sizeOfBytesToRead = Math.Min(totalReadBytes, buffer.Length);

                            bytesRead = steramFile.Read(buffer, 0, sizeOfBytesToRead);

                            // write the buffered data to the output stream.
                            await outputStream.WriteAsync(buffer, 0, bytesRead);
                            totalReadBytes -= bytesRead;
                        }
                    }
                }
                finally
                {
                    // Closing the output stream in finally ends the response body, also when
                    // reading or writing throws.
                    outputStream.Close();
                }
            });

            // A generic binary type with an attachment disposition carrying the page file's name.
            response.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            response.Content.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
            {
                FileName = fi.Name
            };
            return response;
        }

        private HttpResponseMessage StreamFile(string sFilePath, System.Action afterComplete)
        {
            HttpResponseMessage result = new HttpResponseMessage(System.Net.HttpStatusCode.OK);
            // The whole file is read into memory before afterComplete runs, so the callback may
            // delete the file and its folder without affecting the response.
            byte[] FileContent = File.ReadAllBytes(sFilePath);
            afterComplete();

            result.Content = new ByteArrayContent(FileContent);
            // The file name travels in a custom x-filename header. The content type is fixed to
            // PDF, matching ConvertDocToPdf, which is this private helper's caller.
            result.Content.Headers.Add("x-filename", System.IO.Path.GetFileName(sFilePath));
            result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/pdf");
            return result;
        }

        /// <summary>
        /// Setzt die Dok-Dateien nach ConvertDokToPngFormat um
        /// </summary>
        /// <param name="docPages">Zu Konvertierende Items</param>
        /// <returns></returns>
        public PAGE_UNION_EXT[] ConvertToWebBasedPages(PAGE_UNION_EXT[] docPages, bool bAutoCheckAndRepairPageUnion = false)
        {
            List<PAGE_UNION_EXT> returnPages = new List<PAGE_UNION_EXT>();
            for (int i = 0; i < docPages.Length; i++)
            {
                PAGE_UNION_EXT item = docPages[i];
                // TYPE is taken from the original page before conversion.
                item.TYPE = (int)DocPageConverter.GetPageType(item.page);
                // Converts the page's files into PNG-based items, using the converter executable
                // path from the machine settings and the lazily loaded timeout. Annotations are
                // then turned into JSON with the accessor's annotation rights. A null at either
                // step drops the page, while one page can also yield several entries.
                var convertedItems = DocPageConverter.ConvertDocToPNGBasedPageItems(item, MachineSettings.GetValue<string>("UAFILECONVERTERExePath"), PDF2TIF_V2_Timeout, bAutoCheckAndRepairPageUnion);
                if (convertedItems != null)
                {
                    convertedItems = DocPageConverter.ConvertAnnoToJSONBasedPageItems(convertedItems, MachineSettings.GetGlobalSettings().BaseSystemContext, _pageUnionAccessor.GetAnnoAccessRights());
                    if (convertedItems != null)
                        returnPages.AddRange(convertedItems);
                }
            }
            return returnPages.ToArray();
        }

        /// <summary>
        /// Setzt die Dok-Dateien aus c_base into base64
        /// </summary>
        /// <param name="pages">c_base - repreäsentation</param>
        /// <returns>Ausgangsarray mit base64-Werten..</returns>
        protected DOC_PAGE_BASE64[] ConvertToDOC_PAGE_BASE64(PAGE_UNION_EXT[] pages)
        {
            List<DOC_PAGE_BASE64> returnPages = new List<DOC_PAGE_BASE64>();
            for (int i = 0; i < pages.Length; i++)
            {
                PAGE_UNION cPage = pages[i].page;
                DOC_PAGE_BASE64 doc;
                doc = new DOC_PAGE_BASE64();
                // Each part that has a path becomes a data URI whose MIME prefix is chosen from
                // the file extension by ConvertFileToBase64.
                if (!string.IsNullOrEmpty(cPage.fAnnoFile.strPath))
                    doc.ANNOTATION = new FILE_ITEM_BASE64() { DATA = ConvertFileToBase64(cPage.fAnnoFile.strPath), NAME = cPage.fAnnoFile.strName };

                if (!string.IsNullOrEmpty(cPage.fDocFile.strPath))
                    doc.DOC = new FILE_ITEM_BASE64() { DATA = ConvertFileToBase64(cPage.fDocFile.strPath), NAME = cPage.fDocFile.strName };

                if (!string.IsNullOrEmpty(cPage.fThumbFile.strPath))
                    doc.THUMB = new FILE_ITEM_BASE64() { DATA = ConvertFileToBase64(cPage.fThumbFile.strPath), NAME = cPage.fThumbFile.strName };

                if (!string.IsNullOrEmpty(cPage.fFullTextFile.strPath))
                {
                    FILE_ITEM_BASE64 itemFt = new FILE_ITEM_BASE64();
                    // Full text is read in the system default encoding and cut before the marker
                    // :::::~~~~~S2D~~~~~::::: when the marker appears after the first character; a
                    // marker at position 0 leaves the text whole. The shortened text is written
                    // back over the temp file, so the base64 step encodes only that part.
                    string sOcrData = File.ReadAllText(cPage.fFullTextFile.strPath, Encoding.Default);
                    int iPayloadMarker = sOcrData.IndexOf(":::::~~~~~S2D~~~~~:::::");
                    if (iPayloadMarker > 0)
                        sOcrData = sOcrData.Substring(0, iPayloadMarker);
                    File.WriteAllText(cPage.fFullTextFile.strPath, sOcrData, Encoding.Default);
                    itemFt.DATA = ConvertFileToBase64(cPage.fFullTextFile.strPath);
                    itemFt.NAME = cPage.fFullTextFile.strName;
                    doc.FULLTEXT = itemFt;
                }

                // Position, type and UID are copied from the extended entry, so the page number is
                // whatever the converter set in POS.
                doc.SEITE = pages[i].POS;
                doc.TYPE = pages[i].TYPE;
                doc.UID = pages[i].UID;

                returnPages.Add(doc);
            }
            return returnPages.ToArray();
        }

        /// <summary>
        /// Gibt die verarbeitete Seite des Dokuments mit der aktuellen Page-UID zurück
        /// </summary>
        /// <param name="pageUID">Page-UID der Quellseite</param>
        /// <param name="operationStack">Operationen auf der Quellseite</param>
        /// <returns></returns>
        public FILE_ITEM_BASE64 ProcessImage(string pageUID, string[] operationStack)
        {
            // Needs read and write rights although nothing is stored. The operations are applied
            // to the page's document file, and the result is returned as a PNG data URI with TYPE
            // 1.
            ThrowIfNotAuthorized(true, true);

            _pageUnionAccessor.SetDocPageAccess(pageUID);

            FileInfo pageItem = GetDocumentItem(_pageUnionAccessor);
            byte[] imgData = ImageHelper.RenderImageOperation(pageItem, operationStack, DocumentFormat.DocumentFormatPNG);
            return new FILE_ITEM_BASE64() { DATA = ConvertFileToBase64(imgData, true), NAME = pageItem.Name, TYPE = 1 };
        }

        /// <summary>
        /// Speichert die verarbeitete Seite des Dokuments als neue Dokumentseite mit der aktuellen Page-UID zurück
        /// </summary>
        /// <param name="pageUID">Page-UID der Quellseite</param>
        /// <param name="operationStack">Operationen auf der Quellseite</param>
        public void ProcessImageAndPersist(string pageUID, string[] operationStack)
        {
            ThrowIfNotAuthorized(true, true);

            _pageUnionAccessor.SetDocPageAccess(pageUID);

            FileInfo pageItem = GetDocumentItem(_pageUnionAccessor);
            // Only TIFF pages are accepted: the upper-cased extension must end in TIF. So .tif and
            // .TIF pass, but .tiff does not.
            if (!pageItem.Extension.ToUpper().EndsWith("TIF"))
                throw new Exception(string.Format("Das Dokument hat die Dateiendung '{0}'. Es wurde eine TIF-Datei erwartet.", pageItem.Extension));

            UA_BYTEFILE fileItem = new UA_BYTEFILE();
            // The rendered result is stored as TIFF, under the original file name and with the
            // extension tif.
            fileItem.FileBytes = ImageHelper.RenderImageOperation(pageItem, operationStack, DocumentFormat.DocumentFormatTIFF);
            fileItem.Extension = "tif";
            fileItem.Name = pageItem.Name;

            using (OdbcConnection pelritorUDCon = new OdbcConnection(MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD))
            {
                pelritorUDCon.Open();

                var page = CPage.GetFromId(MachineSettings.GetGlobalSettings().BaseSystemContext, pageUID);
                // Replaces the page's FILE item with the rendered file, recorded under the current
                // user abbreviation: the old item is deleted first, then the new one is added.
                page.DeleteFileItem(DOK_ART.FILE, pelritorUDCon);
                page.AddFileItem(fileItem, DOK_ART.FILE, _Kuerzel);
            }
        }

        /// <summary>
        /// Extrahiert den Text in der angegeben Region
        /// </summary>
        /// <returns>OcrTextExtractionResult mit Inhalt wenn eine S2d-Seite existiert, ansonsten null</returns>
        public OcrTextExtractionResult ExtractOCRTextFromPage(ImageZone zone)
        {
            ThrowIfNotAuthorized(true, false);
            _pageUnionAccessor.SetDocPageAccess(zone.PageUID);

            OcrTextExtractionResult result = new OcrTextExtractionResult();
            result.PageUID = zone.PageUID;

            // Requests only the full-text part (bDocDir false, bVTDir true). A page without that
            // part returns null rather than an empty result.
            FileInfo s2dPageItem = GetDocumentItem(_pageUnionAccessor, false, true);
            if (s2dPageItem == null)
                return null;

            StringBuilder sbExpression = new StringBuilder(256);
            // The zone coordinates are passed as floats. The buffer is limited to 255 characters,
            // so longer text is cut, and surrounding whitespace is trimmed.
            CHelpers.GetTextFromRectangle(s2dPageItem.FullName, null, (float)zone.X, (float)zone.Y, (float)zone.Width, (float)zone.Height, sbExpression, 255);
            result.Text = sbExpression.ToString().Trim();
            return result;
        }

        /// <summary>
        /// Konvertiere Datei in Base64-Daten
        /// </summary>
        /// <param name="sFilePath"></param>
        /// <returns></returns>
        public static string ConvertFileToBase64(string sFilePath)
        {
            // The MIME prefix depends only on the file extension, not on the file content.
            byte[] bytes = File.ReadAllBytes(sFilePath);
            System.String sExt = Path.GetExtension(sFilePath);
            return ConvertFileToBase64(bytes, sExt);
        }

        // Konvertiert Bilder in ein Byte[]-Array. Verwendung z.B. für DataBase/OleDb/OdbC-Zugriffe.
        public static byte[] ImageToByte(Image img)
        {
            // ImageConverter serializes the image to a byte array. ExtractDataImage passes the
            // result on labelled as PNG.
            ImageConverter converter = new ImageConverter();
            return (byte[])converter.ConvertTo(img, typeof(byte[]));
        }

        /// <summary>
        /// Konvertiere Datei in Base64-Daten
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="bIsPng"></param>
        /// <returns></returns>
        public static string ConvertFileToBase64(byte[] bytes, bool bIsPng)
        {
            // true labels the bytes as PNG; false passes an empty extension to the overload below.
            return ConvertFileToBase64(bytes, bIsPng ? ".PNG" : "");
        }

        /// <summary>
        /// Konvertiere Datei in Base64-Daten
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="sExt"></param>
        /// <returns></returns>
        public static string ConvertFileToBase64(byte[] bytes, string sExt)
        {
            string prefix = "";
            // PNG is checked first through ImageHelper.IsPNG. Otherwise the extension, with its
            // dots removed and upper-cased, picks the prefix. Example: .pdf gives
            // data:application/pdf;base64, while .tif falls to the default
            // data:text/plain;charset=utf-8;base64,.
            if (ImageHelper.IsPNG(sExt))
            {
                prefix = "data:image/png;base64,";
            }
            else
            {
                switch (sExt.Replace(".", "").ToUpper())
                {
                    case "TXT":
                        prefix += "data:text/plain;charset=utf-8;base64,";
                        break;

                    case "PDF":
                        prefix += "data:application/pdf;base64,";
                        break;

                    default:
                        prefix += "data:text/plain;charset=utf-8;base64,";
                        break;
                }
            }
            return prefix + Convert.ToBase64String(bytes, System.Base64FormattingOptions.None);
        }

        /// <summary>
        /// Gibt einen AccesObject für den CAP zurück.
        /// </summary>
        /// <param name="user"></param>
        /// <param name="sDocUID"></param>
        /// <param name="sRessourceServiceSecretKey"></param>
        /// <returns></returns>
        public static WebDocAccess GetCapWebDocAccess(System.Security.Principal.IPrincipal user, string sDocUID, string sRessourceServiceSecretKey)
        {
            try
            {
                // The CAP accessor is created first because Authorize uses it. Any exception
                // during creation or authorization, including a rejected key, makes the factory
                // return null.
                WebDocAccess retDocAccess = new WebDocAccess(new CapPageUnionAccessor(MachineSettings.GetGlobalSettings().BaseSystemContext));
                if (!retDocAccess.Authorize(user, sDocUID, sRessourceServiceSecretKey))
                    throw new Exception("Fehler bei der Authentifizierung!");

                return retDocAccess;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gibt einen AccesObject für den CAP zurück.
        /// </summary>
        /// <param name="user"></param>
        /// <param name="sPageUID"></param>
        /// <param name="sRessourceServiceSecretKey"></param>
        /// <returns></returns>
        public static WebDocAccess GetCapWebDocAccessByPageUID(System.Security.Principal.IPrincipal user, string sPageUID, string sRessourceServiceSecretKey)
        {
            // The page UID is resolved to its document UID outside the try of GetCapWebDocAccess,
            // so an exception in this lookup propagates instead of yielding null.
            string sDocUID = CapPageUnionAccessor.GetDocUidByPageUid(sPageUID, MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD);
            return GetCapWebDocAccess(user, sDocUID, sRessourceServiceSecretKey);
        }

        /// <summary>
        /// Gibt einen AccesObject für den WF zurück.
        /// </summary>
        /// <param name="user"></param>
        /// <param name="sPageUID"></param>
        /// <param name="sRessourceServiceSecretKey"></param>
        /// <returns></returns>
        public static WebDocAccess GetWFWebDocAccessByPageUID(System.Security.Principal.IPrincipal user, string sPageUID, string sRessourceServiceSecretKey)
        {
            try
            {
                // Here the page-to-document lookup is inside the try, so its failure also yields
                // null. The document UID is resolved with the CAP accessor's helper, while the
                // instance itself uses the WF accessor.
                string sDocUID = CapPageUnionAccessor.GetDocUidByPageUid(sPageUID, MachineSettings.GetGlobalSettings().BaseSystemContext.ConContext.ConnStrUD);

                WebDocAccess retDocAccess = new WebDocAccess(new WFPageUnionAccessor(MachineSettings.GetGlobalSettings().BaseSystemContext));
                if (!retDocAccess.Authorize(user, sDocUID, sRessourceServiceSecretKey))
                    throw new Exception("Fehler bei der Authentifizierung!");

                return retDocAccess;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gibt einen AccesObject für den WF zurück.
        /// </summary>
        /// <param name="user"></param>
        /// <param name="sDocUID"></param>
        /// <param name="sRessourceServiceSecretKey"></param>
        /// <returns></returns>
        public static WebDocAccess GetWFWebDocAccess(System.Security.Principal.IPrincipal user, string sDocUID, string sRessourceServiceSecretKey)
        {
            try
            {
                // WF accessor plus the same authorization as the CAP factory. A failed check or
                // any exception yields null.
                WebDocAccess retDocAccess = new WebDocAccess(new WFPageUnionAccessor(MachineSettings.GetGlobalSettings().BaseSystemContext));
                if (!retDocAccess.Authorize(user, sDocUID, sRessourceServiceSecretKey))
                    throw new Exception("Fehler bei der Authentifizierung!");

                return retDocAccess;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gibt einen AccesObject für das ARC zurück
        /// </summary>
        /// <returns></returns>
        public static WebDocAccess GetArcWebDocAccess()
        {
            // Returned without any authorization. Methods that call ThrowIfNotAuthorized throw
            // until an Authorize overload succeeds on it.
            return new WebDocAccess(new ArcPageUnionAccessor(null));
        }

        /// <summary>
        /// Erstellt anhand der aktuellen Seite im Doc die in der JSON-Liste mitgegebenen Anmerkungsobjekte
        /// </summary>
        /// <param name="selectedPageIndex">Revisionsindex</param>
        /// <param name="items">Serverseitige representation der ClientAnnotationBase-Items</param>
        /// <returns></returns>
        public string CreateAnnotation(int selectedPageIndex, AnnotationDescriptor[] items)
        {
            // Needs read and write rights before the page is selected. Unlike the accessor
            // overload below, this overload checks the rights before any exception handling, so a
            // failed check throws to the caller.
            ThrowIfNotAuthorized(true, true);

            _pageUnionAccessor.SetDocPageAccess(selectedPageIndex);
            return CreateAnnotation(_pageUnionAccessor, items);
        }

        /// <summary>
        /// Erstellt anhand der aktuellen Seite im Doc die in der JSON-Liste mitgegebenen Anmerkungsobjekte
        /// </summary>
        /// <param name="pageUID">UID der Revision</param>
        /// <param name="items">Serverseitige representation der ClientAnnotationBase-Items</param>
        /// <returns></returns>
        public string CreateAnnotation(string pageUID, AnnotationDescriptor[] items)
        {
            ThrowIfNotAuthorized(true, true);

            _pageUnionAccessor.SetDocPageAccess(pageUID);
            return CreateAnnotation(_pageUnionAccessor, items);
        }


        /// <summary>
        /// Erstellt anhand der aktuellen Seite im Doc die in der JSON-Liste mitgegebenen Anmerkungsobjekte
        /// </summary>
        /// <param name="pageUnionAccessor">Revisionsindex</param>
        /// <param name="items">Serverseitige representation der ClientAnnotationBase-Items</param>
        /// <returns></returns>
        public string CreateAnnotation(DocPageUnionAccessor pageUnionAccessor, AnnotationDescriptor[] items)
        {
            try
            {
                // Any exception, including a failed check inside CreateServerAnnotation, turns
                // into an empty string instead of JSON.
                return UAWebCommon.Helpers.UAAnnoJSONConverter.ConvertToJSON(
                    UAWebCommon.Helpers.UAAnnoJSONConverter.ConvertToClientLayers(
                        CreateServerAnnotation(pageUnionAccessor, items)));
            }
            catch
            {
                return "";
            }
        }


        /// <summary>
        ///Erstellt einen Highlight-Layer aus den HighlightItems der Buchungsanforderung
        /// </summary>
        /// <param name="pageUID">Revisionsindex</param>
        /// <param name="items">Array aus HighlightItems</param>
        /// <returns></returns>
        public string CreateHighlightAnnotations(string pageUID, HighlightItem[] items)
        {
            ThrowIfNotAuthorized(true, true);

            _pageUnionAccessor.SetDocPageAccess(pageUID);
            return CreateHighlightAnnotations(_pageUnionAccessor, items);
        }

        /// <summary>
        /// Erstellt einen Highlight-Layer aus den HighlightItems der Buchungsanforderung
        /// </summary>
        /// <param name="pageUnionAccessor">Revisionsindex</param>
        /// <param name="items">Array aus HighlightItems</param>
        /// <returns></returns>
        public string CreateHighlightAnnotations(DocPageUnionAccessor pageUnionAccessor, HighlightItem[] items)
        {
            try
            {
                List<AnnotationDescriptor> AnnotationDescriptors = new List<AnnotationDescriptor>();
                // Each highlight becomes one highlight descriptor in per-mille coordinates; the
                // area values are truncated to int.
                foreach (HighlightItem item in items)
                {
                    AnnotationDescriptor ad = new AnnotationDescriptor();
                    ad.posX = (int)item.Area.X;
                    ad.posY = (int)item.Area.Y;
                    ad.width = (int)item.Area.Width;
                    ad.height = (int)item.Area.Height;
                    ad.annoType = "highlite";
                    ad.percentMetric = true;
                    AnnotationDescriptors.Add(ad);
                }

                Layer[] Res = CreateServerAnnotation(pageUnionAccessor, AnnotationDescriptors.ToArray());
                for (int i = 0; i < Res.Length; i++)
                {
                    // Res[i] belongs to items[i] because CreateServerAnnotation returns one layer
                    // per descriptor, in order. If it fails it returns an empty array, and this
                    // loop does nothing. Each layer is made visible, gets the item's color, and is
                    // shown without design mode or author.
                    HighlightLayer hlLayer = (HighlightLayer)Res[i];
                    hlLayer.VisibleLayer = true;
                    hlLayer.HighlightColor = ColorFlat.ToColor(items[i].Color);
                    hlLayer.DesignMode = false;
                    hlLayer.VisibleAutor = false;
                }
                // The client layers are built with the tag WAWI_HIGHLIGHT. Any exception above
                // ends in an empty string.
                return UAWebCommon.Helpers.UAAnnoJSONConverter.ConvertToJSON(
                    UAWebCommon.Helpers.UAAnnoJSONConverter.ConvertToClientLayers(Res, null, null, "WAWI_HIGHLIGHT"));
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Erstellt anhand der aktuellen Seite im Doc die in der JSON-Liste mitgegebenen Anmerkungsobjekte
        /// </summary>
        /// <param name="pageUnionAccessor">Revisionsindex</param>
        /// <param name="items">Serverseitige representation der ClientAnnotationBase-Items</param>
        /// <returns></returns>
        public Layer[] CreateServerAnnotation(DocPageUnionAccessor pageUnionAccessor, AnnotationDescriptor[] items)
        {
            // The check is outside the try, so missing rights throw here, while other errors
            // return an empty array.
            ThrowIfNotAuthorized(true, true);

            try
            {
                CBaseSystemContext cBase = MachineSettings.GetGlobalSettings().BaseSystemContext;
                UserInfo currentUser = null;
                using (OdbcConnection UDConn = new OdbcConnection(cBase.ConContext.ConnStrUD))
                {
                    UDConn.Open();
                    // Annotations are created in the name of the user record for _Kuerzel. An
                    // unknown abbreviation throws and leads to the empty array.
                    currentUser = User.GetById(_Kuerzel, UDConn);
                    if (currentUser == null || currentUser.Error != null)
                        throw new Exception("Benutzerkürzel '" + _Kuerzel + "' nicht vorhanden!");
                }

                UAAnnoManagement AnnoManager = new UAAnnoManagement(((UserBasicInfo)currentUser).CombinedUserString, false, StampProviderFactory.CreateStampFileProvider(cBase, null));

                CPage Page = pageUnionAccessor.GetPage();
                FileInfo annoFileInfo = null;
                // The page's existing annotation file is loaded into the manager first, if the
                // page has one. A file that fails to load aborts with an empty array. Only the
                // newly created layers are returned.
                if (Page.AnnoFile != null)
                    annoFileInfo = Page.AnnoFile.DirectAccess();

                if (annoFileInfo != null)
                {
                    if (!AnnoManager.Load(annoFileInfo.FullName))
                        throw new Exception("Fehler beim Laden der Notizdatei!");
                }

                List<Layer> serverAnnotations = new List<Layer>();
                System.Drawing.Size? imgSize = null;
                foreach (AnnotationDescriptor cbAnno in items)
                {
                    int iAnnoType = -1;
                    Layer resultLayer = null;
                    Rectangle drawingRect;

                    // percentMetric coordinates are per mille of the page image. The image size is
                    // read once, on first need, from the page's document file.
                    if (cbAnno.percentMetric)
                    {
                        if (!imgSize.HasValue)
                        {
                            imgSize = GetImageDeminsions(Page.DocFile.DirectAccess().FullName);
                        }
                        int x, y, w, h;
                        RelToAbsoluteRect(new Rectangle((int)cbAnno.posX, (int)cbAnno.posY, (int)cbAnno.width,
                            (int)cbAnno.height), imgSize.Value.Width, imgSize.Value.Height, out x, out y, out w, out h);
                        drawingRect = new Rectangle(x, y, w, h);
                    }
                    else
                    {
                        drawingRect = new Rectangle((int)cbAnno.posX, (int)cbAnno.posY, (int)cbAnno.width,
                            (int)cbAnno.height);
                    }

                    // A numeric annoType from 3 to 28 inclusive is used directly as the annotation
                    // enum value. Other values, numeric or not, go through the named cases below.
                    if (int.TryParse(cbAnno.annoType, out iAnnoType) && iAnnoType >= 3 && iAnnoType <= 28)
                    {
                        resultLayer = AnnoManager.CreateNewStdAnnotation((ANNENUM)iAnnoType, drawingRect, "");
                    }
                    else
                    {
                        switch (cbAnno.annoType)
                        {
                            case ("notiz"):
                                resultLayer = AnnoManager.CreateNewStdAnnotation(ANNENUM.MISSINGITEMS, drawingRect, "");
                                break;//notiz
                            case ("highlite"):
                                resultLayer = AnnoManager.CreateNewStdAnnotation(ANNENUM.HIGHLIGHT, drawingRect, "");
                                break;//"highlite"
                            case ("textNote"):
                                resultLayer = AnnoManager.CreateNewStdAnnotation(ANNENUM.WORD_ANNOTATION, drawingRect, "");
                                break;//"textNote"
                            case ("userstemp"):
                                resultLayer = AnnoManager.CreateNewStdAnnotation(ANNENUM.CUSTOM_STAMP, drawingRect, "");
                                break;//"userstemp"
                            // Free drawing always gets a layer covering the whole image, whatever
                            // rectangle was sent.
                            case ("freedraw"): case ("freedraw_pan"):
                                if (!imgSize.HasValue)
                                {
                                    imgSize = GetImageDeminsions(Page.DocFile.DirectAccess().FullName);
                                }
                                resultLayer = AnnoManager.CreateNewStdAnnotation(ANNENUM.DRAW, new Rectangle(0, 0, imgSize.Value.Width, imgSize.Value.Height), "");
                                break;//"freedraw"
                            default:
                                // CUSTOM_STAMP_ followed by a name creates a custom stamp with
                                // that name; for example, CUSTOM_STAMP_Approved passes Approved.
                                // An annoType that matches nothing leaves resultLayer null.
                                if (cbAnno.annoType.StartsWith("CUSTOM_STAMP_"))
                                    resultLayer = AnnoManager.CreateNewStdAnnotation(ANNENUM.CUSTOM_STAMP, drawingRect, cbAnno.annoType.Substring("CUSTOM_STAMP_".Length));
                                break;
                        }//switch
                    }//else
                    // A layer, possibly null, is added for every descriptor, so the result has one
                    // entry per input in the same order.
                    serverAnnotations.Add(resultLayer);
                }
                return serverAnnotations.ToArray();
            }
            catch
            {
                return new Layer[] { };
            }
        }

        private static System.Drawing.Size GetImageDeminsions(string sFile)
        {
            using (System.IO.Stream stream = System.IO.File.OpenRead(sFile))
            {
                // Passing false for validateImageData lets GDI+ take the width and height without
                // validating all of the image data.
                using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream, false, false))
                    return new System.Drawing.Size(image.Width, image.Height);
            }
        }

        private static void RelToAbsoluteRect(Rectangle rect, int width, int height, out int x, out int y, out int w, out int h)
        {
            // Converts per mille to pixels, truncating the result. Example: X 250 on an image 2000
            // pixels wide gives 250 / 1000 * 2000 = 500, and a width of 125 gives 250.
            x = (int)((double)rect.X / 1000 * width);
            y = (int)((double)rect.Y / 1000 * height);
            w = (int)((double)rect.Width / 1000 * width);
            h = (int)((double)rect.Height / 1000 * height);
        }

        /// <summary>
        /// Lege eine Doc-Anmerkung anhand der Rohdaten aus einem JSON-Request an
        /// </summary>
        /// <param name="selectedPageIndex">Ausgewählte Page zum Index</param>
        /// <param name="jsonAnnotations">Notizenobjekt</param>
        /// <returns></returns>
        public bool SaveAnnotations(int selectedPageIndex, string jsonAnnotations)
        {
            // Needs read and write rights. The returned bool comes from the private overload,
            // which throws for an unknown user instead of returning false.
            ThrowIfNotAuthorized(true, true);

            _pageUnionAccessor.SetDocPageAccess(selectedPageIndex);
            return SaveAnnotations(_pageUnionAccessor, jsonAnnotations);
        }

        public string RenderAnnotationByPageUid(string pageUID, string jsonAnnotation)
        {
            // Needs read and write rights, as for saving, although the rendered annotation is only
            // returned, not stored.
            ThrowIfNotAuthorized(true, true);

            _pageUnionAccessor.SetDocPageAccess(pageUID);
            return RenderAnnotation(_pageUnionAccessor, jsonAnnotation);
        }

        private string RenderAnnotation(DocPageUnionAccessor pageUnionAccessor, string jsonAnnotation)
        {
            try
            {
                CBaseSystemContext cBase = MachineSettings.GetGlobalSettings().BaseSystemContext;
                using (OdbcConnection UDConn = new OdbcConnection(cBase.ConContext.ConnStrUD))
                {
                    UDConn.Open();
                    // A fresh manager under the plain user abbreviation, without the page's stored
                    // notes, merges only the posted annotation. Exactly one resulting layer is
                    // expected, and the Source of its RASTER_LAYER item is returned. Any other
                    // count, or any error, yields an empty string.
                    UAAnnoManagement oMsgManager = new UAAnnoManagement(_Kuerzel, false, StampProviderFactory.CreateStampFileProvider(cBase, null));
                    UAWebCommon.Helpers.UAAnnoJSONConverter.MergeClientAnnotations(UAWebCommon.Helpers.UAAnnoJSONConverter.ConvertToClientLayers(jsonAnnotation), oMsgManager);
                    var resultRendering = UAWebCommon.Helpers.UAAnnoJSONConverter.ConvertToClientLayers(oMsgManager.Manager.Notes.ToArray());
                    if (resultRendering.Length == 1)
                        return ((ClientRaster)resultRendering[0].Items["RASTER_LAYER"]).Source;
                    throw new Exception("Fehler beim Konvertieren der Annotation!");
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Lege eine Doc-Anmerkung anhand der Rohdaten aus einem JSON-Request an
        /// </summary>
        /// <param name="pageUID">ID der aktuellen Seite</param>
        /// <param name="jsonAnnotations">Notizenobjekt</param>
        /// <returns></returns>
        public bool SaveAnnotations(string pageUID, string jsonAnnotations)
        {
            ThrowIfNotAuthorized(true, true);

            _pageUnionAccessor.SetDocPageAccess(pageUID);
            return SaveAnnotations(_pageUnionAccessor, jsonAnnotations);
        }

        private bool SaveAnnotations(DocPageUnionAccessor pageUnionAccessor, string jsonAnnotations)
        {
            CBaseSystemContext cBase = MachineSettings.GetGlobalSettings().BaseSystemContext;
            UserInfo currentUser = null;
            using (OdbcConnection UDConn = new OdbcConnection(cBase.ConContext.ConnStrUD))
            {
                UDConn.Open();
                currentUser = User.GetById(_Kuerzel, UDConn);
                if (currentUser == null || currentUser.Error != null)
                    throw new Exception("Benutzerkürzel '" + _Kuerzel + "' nicht vorhanden!");

                // A page that cannot be resolved returns false. An unknown user throws instead,
                // since this method has no catch.
                CPage Page = pageUnionAccessor.GetPage();
                if (Page == null)
                    return false;
                // Existing notes are loaded first only when the page's annotation file has a
                // SYS_ID, so the posted annotations are merged into the stored set.
                UAAnnoManagement oMsgManager = new UAAnnoManagement(((UserBasicInfo)currentUser).CombinedUserString, false, StampProviderFactory.CreateStampFileProvider(cBase, null));

                //Load file from old location:
                if (!string.IsNullOrEmpty(Page?.AnnoFile?.Data?.SYS_ID))
                    oMsgManager.Load(Page.AnnoFile.DirectAccess().FullName);

                UAWebCommon.Helpers.UAAnnoJSONConverter.MergeClientAnnotations(UAWebCommon.Helpers.UAAnnoJSONConverter.ConvertToClientLayers(jsonAnnotations), oMsgManager);

                // Update: Nun nicht mehr mit altem Muster arbeiten. Anno bilden und speichern!
                string sTmpDir = CreateTmpFolder();
                try
                {
                    // The merged set is saved to a temp .ann file with a random name, which then
                    // becomes the page's NOTES item.
                    string sTmpFile = Path.Combine(sTmpDir, Guid.NewGuid().ToString("N") + ".ann");
                    FileInfo newFile = oMsgManager.Save(sTmpFile);
                    // When no notes remain, the stored NOTES item is removed instead of saving an
                    // empty file. Otherwise the item is added if the page has none yet, or its
                    // binary is updated.
                    if (oMsgManager.Manager.Notes.Count == 0)
                    {
                        if (Page.AnnoFile != null)
                            Page.DeleteFileItem(DOK_ART.NOTES, UDConn);
                    }
                    else
                    {
                        if (Page.AnnoFile == null)
                            Page.AddFileItem(newFile, DOK_ART.NOTES, _Kuerzel);
                        else
                            Page.UpdateFileItemBinary(newFile, DOK_ART.NOTES, _Kuerzel, UDConn);
                    }
                }
                finally
                {
                    // The temp folder is removed whether storing succeeds or throws.
                    Directory.Delete(sTmpDir, true);
                }
            }

            return true;
        }

        /// <summary>
        /// Gibt den angegebenen Base64String "gesäubert" zurück.
        /// </summary>
        /// <param name="Image"></param>
        /// <returns></returns>
        public string FixBase64ForImage(string Image)
        {
            // Removes CRLF line breaks, spaces and the PNG data-URI prefix so that
            // Convert.FromBase64String receives bare base64.
            System.Text.StringBuilder sbText = new System.Text.StringBuilder(Image, Image.Length);
            sbText.Replace("\r\n", String.Empty); sbText.Replace(" ", String.Empty); return sbText.Replace("data:image/png;base64,", "").ToString();
        }

        /// <summary>
        /// Extrahiert die Scan-Konturen des Bildes und erledigt auf Wunsch
        /// sowohl das dewarping als auch das antialiasing und beleuchtungsfehlerkorrektur.
        /// Erstellt optional auch die Umgebungsmaskierung des Scanggestells 
        /// und die Aufprägung der Nutzerdaten.
        /// </summary>
        /// <param name="imgData"></param>
        /// <returns></returns>
        public ExtractDataImageResult ExtractDataImage(ExtractDataImage imgData)
        {
            // A null request yields an empty result object rather than null.
            if (imgData == null)
                return new ExtractDataImageResult();

            // The cleaned base64 is decoded into a Bitmap. The request's numeric color mode is
            // cast to IMAGE_COLOR_MODE.
            System.Drawing.Bitmap bitImage = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(new System.IO.MemoryStream(Convert.FromBase64String(FixBase64ForImage(imgData.base64Image)))));
            ExtractData data = ExtractDataImage(bitImage, imgData.dewarpRect, imgData.ceateOverlayImage, imgData.dewarpImage, (IMAGE_COLOR_MODE)imgData.imageColorMode);
            ExtractDataImageResult ret = new ExtractDataImageResult();
            if (data == null)
                return ret;

            ret.originRect = data.originRect;
            ret.curRect = data.curRect;
            ret.curDewarpRect = data.curDewarpRect;
            ret.pos = data.pos;
            if (data.ResultImage != null)
            {
                // The result image is returned as a PNG data URI and disposed right after
                // encoding. The rectangles and the position are copied unchanged.
                ret.base64ResultImage = ConvertFileToBase64(ImageToByte(data.ResultImage), true);
                data.ResultImage.Dispose();
            }
            return ret;
        }

        /// <summary>
        /// Extrahiert die Scan-Konturen des Bildes und erledigt auf Wunsch
        /// sowohl das dewarping als auch das antialiasing und beleuchtungsfehlerkorrektur.
        /// Erstellt optional auch die Umgebungsmaskierung des Scanggestells 
        /// und die Aufprägung der Nutzerdaten.
        /// </summary>
        /// <param name="bitImage"></param>
        /// <param name="dewarpRect"></param>
        /// <param name="ceateOverlayImage"></param>
        /// <param name="dewarpImage"></param>
        /// <param name="outImageColorMode"></param>
        /// <returns></returns>
        public ExtractData ExtractDataImage(Bitmap bitImage, float[] dewarpRect, bool ceateOverlayImage, bool dewarpImage, IMAGE_COLOR_MODE outImageColorMode)
        {
            ExtractData ret = null;
            try
            {
                PointF[] dewarpPoints = null;
                DocImageExtractor docExtractor = new DocImageExtractor();
                // dewarpRect is a flat list of x,y pairs; for example,
                // [10,20,300,20,300,400,10,400] becomes four points. With an odd length the last
                // pair reads past the end, the exception is caught, and an empty ExtractData is
                // returned.
                if (dewarpRect != null && dewarpRect.Length > 0)
                {
                    List<PointF> points = new List<PointF>();
                    for (int i = 0; i < dewarpRect.Length; i += 2)
                        points.Add(new PointF(dewarpRect[i], dewarpRect[i + 1]));
                    dewarpPoints = points.ToArray();
                }
                ret = docExtractor.ExtractDocumentFromImage(bitImage, dewarpImage, outImageColorMode, ceateOverlayImage, dewarpPoints, 1d, 30, 10d, 10d, 1d);
            }
            catch { }
            // Any extraction failure or null result becomes an empty ExtractData, so this method
            // never returns null.
            if (ret == null)
                return new ExtractData();

            return ret;
        }

        /// <summary>
        /// Gibt true zurück, wenn die übergebene Seite zur aktuellen Zeit, löschbar ist. 
        /// </summary>
        /// <param name="sPageID">Seite</param>
        /// <returns></returns>
        public BoolResult CheckWfPageIsDeletableByUser(string sPageID)
        {
            CBaseSystemContext cBase = MachineSettings.GetGlobalSettings().BaseSystemContext;

            BoolResult ret = new BoolResult();
            // Starts as deletable, and each test below can only switch it to false. Error stays
            // null for a plain not-deletable answer and is set for lookup or service failures.
            ret.Result = true;
            ret.Error = null;
            try
            {
                using (OdbcConnection UDConn = new OdbcConnection(cBase.ConContext.ConnStrUD))
                {
                    UDConn.Open();
                    // The page must belong to this instance's document, matched by exact ID
                    // against the document's page list.
                    string[] ids = Document.GetPageIDs(_DocUID, UDConn);

                    if (ids != null && ids.Length > 0)
                    {
                        string sPageIDFound = ids.Where(sSingleID => sSingleID == sPageID).FirstOrDefault();
                        if (!string.IsNullOrWhiteSpace(sPageIDFound))
                        {
                            CPage thePage = CPage.GetFromId(cBase, sPageIDFound);
                            // A page created by another user is not deletable. The creator may
                            // delete it only under the time rule below.
                            if (thePage != null)
                            {
                                // 1. Ist die Seite vom aktuellen Nutzer erstellt?
                                if (thePage.DocFile.Data.ERSTELLER == _Kuerzel)
                                {
                                    // 2. Ermittlung des letzten Posteingangs oder neuer Vorgang/Wiedervorlage:
                                    // letztes Inbox-Datum ermitteln:
                                    string sExceptionText;
                                    // The approve service is reached through the first registered
                                    // WCF approve server. A connection error text ends the check
                                    // with that error.
                                    var repositorys = UAManagement.Server.Server.GetAllByType(WCFServerType.WCFApproveServer, UDConn);
                                    Dralalio.ApproveService.IApproveService approveService = Dralalio.WorkflowManager.GetApproveService(repositorys[0], out sExceptionText);
                                    if (!string.IsNullOrWhiteSpace(sExceptionText))
                                    {
                                        ret.Result = false;
                                        ret.Error = new CManageError(sExceptionText);
                                        return ret;
                                    }

                                    // The filter selects the workflow events whose latest entry
                                    // serves as the reference time: approved, postback, workflow
                                    // started, none and added file.
                                    List<Dralalio.ApproveService.WorkflowProcessType> WFHistoryEntryFilter = new List<Dralalio.ApproveService.WorkflowProcessType>();
                                    WFHistoryEntryFilter.Add(Dralalio.ApproveService.WorkflowProcessType.Approved);
                                    WFHistoryEntryFilter.Add(Dralalio.ApproveService.WorkflowProcessType.Postback);
                                    WFHistoryEntryFilter.Add(Dralalio.ApproveService.WorkflowProcessType.WFStarted);
                                    WFHistoryEntryFilter.Add(Dralalio.ApproveService.WorkflowProcessType.None);

                                    // external doc insert needed!
                                    WFHistoryEntryFilter.Add(Dralalio.ApproveService.WorkflowProcessType.AddFile);

                                    // A page stays deletable only if it was created after the last
                                    // matching workflow entry. Example: with an entry at 10:00, a
                                    // page created at 10:05 stays deletable, while one created at
                                    // 09:55 is not.
                                    Dralalio.ApproveService.CWFHistoryEntry inboxEntry = approveService.GetLastWFHistoryEntryFromDocId(_DocUID, WFHistoryEntryFilter.ToArray());
                                    if (inboxEntry.GUID == "EMPTY_HISTORY_ENTRIES")
                                    {
                                        ret.Result = false;
                                        ret.Error = null;
                                    }

                                    // Wenn die Historyentrie letztigültig vor der Erstellung der Seite ist, ist es eine lokale Seite
                                    if (thePage.DocFile.Data.ERSTELLT <= inboxEntry.TIME_STAMP)
                                    {
                                        ret.Result = false;
                                        ret.Error = null;
                                    }

                                    // The service is disconnected on the normal path once the
                                    // checks are done.
                                    Dralalio.WorkflowManager.Disconnect(approveService);
                                }
                                else
                                {
                                    // Wenn der Ersteller nicht der Aktuelle Kürzel ist, ist es offensichtlich eine Inbox-Seite
                                    ret.Result = false;
                                    ret.Error = null;
                                }
                            }
                        }
                        else
                        {
                            ret.Result = false;
                            ret.Error = new CManageError("Die übergebene Seite ist nicht Teil des Dokuments!");
                        }
                    }
                    else
                    {
                        ret.Result = false;
                        ret.Error = new CManageError("Für das Dokument konnten datenbankseitig keine Seiten gefunden werden!");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the service calls, gives false together with
                // the exception text.
                ret.Result = false;
                ret.Error = new CManageError(ex.ToString());
            }
            return ret;
        }
    }
}
