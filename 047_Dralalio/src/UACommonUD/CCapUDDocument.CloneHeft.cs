/*
 * Clones a stapled document (Heftung) into another folder by copying its rows and file items in
 * the database and then loading the copy into the target folder. It also raises document-changed
 * events for chained documents, annotation flags and ERP validation counts, and collects note
 * information from the pages. CloneHeft copies each page's file items through CloneTo and
 * CopyRow_SYS_DMS_DOC, inserts the page rows, copies the index data, and writes the SYS_DMS_HEFT
 * row last. It collects the paths of created files so that a failed clone can delete them again
 * along with every row keyed by the new HEFT_ID. All database steps share one open ODBC
 * connection. The ArchivierenInternResult enum pairs signed result codes with display texts.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Data.Odbc;
using System.Windows.Forms;
using Dralalio.Common;
using Dralalio.UACommon;
using UAManagement;
using common_cs;
using UAManagement.Capture;
using UAManagement.Helpers;
using UAManagement.Context;

namespace Dralalio.UACommonUD
{
    public partial class CCapUDDocument : CDocument
    {
        #region Member

        /// <summary>
        /// Wird nur verwendet, wenn die verknüpften Dokumente das erste Mal angezeigt werden.
        /// Dann sollen alte Unstimmigkeiten bezüglich der Ok-Variable in den verknüpften Dokumetnen nicht stören.
        /// </summary>
        private static bool _bShowExpFileCountExceedsMsg = true;

        #endregion

        #region temp

        /// <summary>
        /// Returns null on every path, because pDocNew is never assigned. It creates a uniquely
        /// named temporary directory, shows the value of GetKIVersion in a message box, raises
        /// INDEX_CHANGED and then removes the directory again.
        /// </summary>
        private CCapUDDocument AnalyseSplitBu()
        {
            CCapUDDocument pDocNew = null;

            // With no pages, or with the document locked, nothing is created and no event is
            // raised.
            if (ItemCollection.Count == 0 || GesperrtStatus == EditingState.LOCKED)
                return pDocNew;

            // Lets pending window messages be processed before the directory work and the modal
            // message box.
            Application.DoEvents();

            var Messages = new List<string>();
            string sTMP = string.Empty;

            // The directory name is the user's abbreviation followed by a new GUID in "N" format,
            // which is 32 hex digits with no hyphens, upper-cased. This keeps concurrent calls
            // from sharing a directory under DEF_TMP.
            sTMP = Path.Combine(_UserContext.Data.DEF_TMP, _UserContext.Data.StrKuerzel + System.Guid.NewGuid().ToString("N").ToUpper());
            if (!Directory.Exists(sTMP))
            {
                Directory.CreateDirectory(sTMP);
            }
            DirectoryInfo DirTmp;

            // If a DirectoryInfo cannot be built for the path, the method leaves early and the
            // created directory is not removed.
            try
            {
                DirTmp = new DirectoryInfo(sTMP);
            }
            catch
            {
                return pDocNew;
            }

            // The message box is modal, so the event and the cleanup below run only after the user
            // closes it.
            MessageBox.Show(GetKIVersion().ToString());

            OnDocModified(new DocChangedEventArgs(CONTAINER_ACTION.INDEX_CHANGED, Guid));

            // Temporäre Verzeichnis aufräumen und löschen
            if (Directory.Exists(sTMP))
            {
                try
                {
                    var Di = new DirectoryInfo(sTMP);
                    // The files must go first because Directory.Delete without the recursive flag
                    // fails on a non-empty directory. The empty catch below then swallows that
                    // failure, and the directory is left behind.
                    foreach (var file in Di.GetFiles())
                    {
                        file.Delete();
                    }
                    Directory.Delete(sTMP);
                }
                catch
                {
                    // kann jetzt egal sein
                }
            }

            // Nothing in this method sets pDocNew, so callers always receive null here.
            return pDocNew;
        }

        #endregion

        #region Heftung klonen

        /// <summary>
        /// Die Heftung kopieren, in temp. Verzeichnis kopieren.
        /// Die neue Heftung zur Anzeige bringen.
        /// Die Heftung in die DB schreiben
        /// Beim Speichern die in temp liegenden Dateien in den Archivpfad kopieren, wenn 
        /// im Formular gespeichert wird.
        /// 
        /// Temp Dateien löschen
        /// </summary>
        /// <param name="sMappenUid"></param>
        /// <param name="res"></param>
        /// <returns></returns>
        public CCapUDDocument CloneHeft(string sMappenUid, out BoolResult res)
        {
            // Holds the clone once it has been written and loaded into the target folder. It stays
            // null on every early return, on any error, and when the document has no pages.
            CCapUDDocument pDocNew = null;

            // Return-Ergebnis
            res = new BoolResult { Error = null, Result = true };

            // check Parameter
            if (sMappenUid == null || string.IsNullOrEmpty(sMappenUid))
            {
                // A null or empty target folder ID is rejected before any database access. The
                // result carries the error and the method returns null.
                res.Result = false;
                res.Error = new CManageError("Unzulässiger Paremeter 'sMappenUid'");
                return null;
            }

            // check Mapping auf eigene Mappe

            string sMyMappeUid = (Parent as CFolder).Guid;

            // The comparison ignores case, so a target ID that differs from the own folder's GUID
            // only in letter case is still refused. The cast of Parent to CFolder happens before
            // the try block, so it must succeed for the method to get this far.
            if (sMyMappeUid.ToUpper() == sMappenUid.ToUpper())
            {
                res.Result = false;
                res.Error = new CManageError("Unzulässiger Paremeter 'sMappenUid'");
                return null;
            }


            try
            {
                // One connection serves every command below: the page and file rows, the index
                // copy, the SYS_DMS_HEFT insert, the read-back of the new document and the cleanup
                // on error.
                using (var Con = new OdbcConnection(SystemContext.Data.DBContext.ConnStrUD))
                {
                    Con.Open();

                    // check auf vorhandenes Folder (in DB)
                    CFolder pMappe_2 = null;
                    // The target folder is looked up only through a CStackManager three levels up.
                    // Without one, or with an unknown folder ID, the clone ends before anything is
                    // written.
                    if (Parent.Parent.Parent is CStackManager)
                    {
                        CStackManager pstackManager = Parent.Parent.Parent as CStackManager;
                        pMappe_2 = pstackManager.GetFolderFromID(sMappenUid);
                    }
                    if (pMappe_2 == null)
                    {
                        res.Result = false;
                        res.Error = new CManageError("Das Zielverzeichnis konnte nicht gefunden werden.");
                        return null;
                    }

                    // The new document's ID has the same 32-character upper-case hex form as the
                    // other IDs generated here. Every copied row and every cleanup delete is keyed
                    // by this value.
                    var sHEFT_ID = System.Guid.NewGuid().ToString("N").ToUpper();
                    // Collects the path of each file item created by CloneTo, so that the cleanup
                    // after an error can delete exactly those files.
                    var fileInfos = new List<string>();

                    // The base system context decides both the storage path of the file items and
                    // the context in which the index collection is read and copied.
                    var base_ctx = _SystemContext.Data.GetBaseSystemContext();

                    // eventuelle Daten kopieren
                    if (ItemCollection.Count > 0)
                    {
                        // Once set, hasErr skips the index copy and the SYS_DMS_HEFT insert, and
                        // it triggers the cleanup of files and rows further down.
                        var hasErr = false;

                        // Each page gets its own new page ID. The first failing step breaks out of
                        // the loop, leaving earlier pages already written, and the cleanup removes
                        // them by HEFT_ID.
                        for (var i = 0; i < ItemCollection.Count; i++)
                        {
                            // Seite neu aufbauen
                            var old_Page = ItemCollection[i] as CPage;

                            // All file rows of this page and its SYS_DMS_PAGES row share this new
                            // ID, which is how the cleanup finds the file rows through the pages
                            // table.
                            var sPAGE_ID = System.Guid.NewGuid().ToString("N").ToUpper();

                            // WICHTIG! Generieren und Kopieren der Images immer im Kontext der DB_INX als Quellkollektion, da dort
                            // der Speicherpfad für Dateien abgelegt wurde, wenn die Heftung in der DB liegt!
                            // z.B. "*κA\CA\20200101\DTF^"

                            if (old_Page.DocFile != null)
                            {
                                var newFi = System.Guid.NewGuid().ToString("N").ToUpper();

                                // The file item is cloned under the new name first. Its database
                                // row is copied only after that succeeds, so a failed clone leaves
                                // no row for this file.
                                if (old_Page.DocFile.CloneTo(newFi))
                                {
                                    var clone_doc_fi = old_Page.DocFile;
                                    // Images in SYS_DMS_DOC übertragen
                                    // hier nur die Data in original kopieren
                                    // Die übergeordneten Daten müssen später geschrieben werden.

                                    if (!CopyRow_SYS_DMS_DOC(clone_doc_fi.Data.SYS_ID, newFi, sPAGE_ID, _UserContext.Data.StrKuerzel, Con))
                                    {
                                        hasErr = true;
                                        break;
                                    }

                                    // Nur bei Erfolg des Kopierens der Data in die temporäre Liste eintragen
                                    // (wegen des Löschen bei Fehlern)
                                    var relPath = Path.Combine(CFileItem.GetLoPath(base_ctx, (DOK_ART)clone_doc_fi.Data.ART), newFi + "." + clone_doc_fi.Data.EXTENSION);
                                    // For example, with newFi "3F2A…" and EXTENSION "tif", the
                                    // entry becomes the storage folder for the item's ART joined
                                    // with "3F2A….tif". The path is added only after the row copy
                                    // succeeds.
                                    fileInfos.Add(relPath);

                                }
                                else
                                {
                                    hasErr = true;
                                    break;
                                }
                            }
                            else
                            {
                                // Every page must have a DocFile. A page without one stops the
                                // whole clone, even though nothing for that page has been written
                                // yet.
                                hasErr = true;
                                break;
                            }

                            // kopiere die zugehörigen Thumbnails

                            if (old_Page.ThumbFile != null)
                            {
                                var newThumb = System.Guid.NewGuid().ToString("N").ToUpper();

                                if (old_Page.ThumbFile.CloneTo(newThumb))
                                {
                                    var clone_thumb_fi = old_Page.ThumbFile;
                                    // Images in SYS_DMS_DOC übertragen
                                    // hier nur die Data in original kopieren
                                    // Die übergeordneten Daten müssen später geschrieben werden.

                                    if (!CopyRow_SYS_DMS_DOC(clone_thumb_fi.Data.SYS_ID, newThumb, sPAGE_ID, _UserContext.Data.StrKuerzel, Con))
                                    {
                                        hasErr = true;
                                        break;
                                    }

                                    var relPath = Path.Combine(CFileItem.GetLoPath(base_ctx, (DOK_ART)clone_thumb_fi.Data.ART), newThumb + "." + clone_thumb_fi.Data.EXTENSION);
                                    fileInfos.Add(relPath);
                                }
                                else
                                {
                                    hasErr = true;
                                    break;
                                }
                            }
                            else
                            {
                                // The thumbnail is required in the same way as the document file.
                                // A missing ThumbFile aborts the clone, after the page's DocFile
                                // has already been cloned and its row copied.
                                hasErr = true;
                                break;
                            }

                            // kopiere die zugehörigen FullText

                            if (old_Page.FullTextFile != null)
                            {
                                // The full-text file is optional. A null FullTextFile is skipped,
                                // but a failed clone or row copy still aborts.
                                var newTextFi = System.Guid.NewGuid().ToString("N").ToUpper();
                                
                                if (old_Page.FullTextFile.CloneTo(newTextFi))
                                {
                                    var clone_fulltext_fi = old_Page.FullTextFile;

                                    // Images in SYS_DMS_DOC übertragen
                                    // hier nur die Data in original kopieren
                                    // Die übergeordneten Daten müssen später geschrieben werden.

                                    if (!CopyRow_SYS_DMS_DOC(clone_fulltext_fi.Data.SYS_ID, newTextFi, sPAGE_ID, _UserContext.Data.StrKuerzel, Con))
                                    {
                                        hasErr = true;
                                        break;
                                    }

                                    var relPath = Path.Combine(CFileItem.GetLoPath(base_ctx, (DOK_ART)clone_fulltext_fi.Data.ART), newTextFi + "." + clone_fulltext_fi.Data.EXTENSION);
                                    fileInfos.Add(relPath);
                                }
                                else
                                {
                                    hasErr = true;
                                    break;
                                }
                            }

                            // kopiere die zugehörigen akt, doch höchtwarscheinlich veralteten Daten
                            // bzw die einzige Anno aller Seiten 
                            // siehe auch DmsIndividualitydefaultFormServicesDS.Select_UAUD_GetSingleDoc_ByDokId
                            // und
                            // stored procedure UAUD_Synch_DOC_INDEX_PAGES

                            if (old_Page.AnnoFile != null)
                            {
                                // The annotation file is optional in the same way as the full-text
                                // file. When it is present, it is copied like the other file items
                                // under the same page ID.
                                var newAnnoFi = System.Guid.NewGuid().ToString("N").ToUpper();

                                if (old_Page.AnnoFile.CloneTo(newAnnoFi))
                                {
                                    var clone_anno_fi = old_Page.AnnoFile;
                                    // Images in SYS_DMS_DOC übertragen
                                    // hier nur die Data in original kopieren
                                    // Die übergeordneten Daten müssen später geschrieben werden.

                                    if (!CopyRow_SYS_DMS_DOC(clone_anno_fi.Data.SYS_ID, newAnnoFi, sPAGE_ID, _UserContext.Data.StrKuerzel, Con))
                                    {
                                        hasErr = true;
                                        break;
                                    }

                                    var relPath = Path.Combine(CFileItem.GetLoPath(base_ctx, (DOK_ART)clone_anno_fi.Data.ART), newAnnoFi + "." + clone_anno_fi.Data.EXTENSION);
                                    fileInfos.Add(relPath);
                                }
                                else
                                {
                                    hasErr = true;
                                    break;
                                }
                            }

                            // This point is reached only if all file items of this page were
                            // copied. The page row is written last for each page.
                            if (!hasErr)
                            {
                                // Seite in die DB schreiben
                                // Original AddPageDataToPageAlle übertragen

                                // INSERT SYS_DMS_PAGES

                                var sqlInsPage = @"
insert into SYS_DMS_PAGES (SYS_ID, HEFT_ID, POS, ORGINAL) 
select 
?, ?, POS, ORGINAL 
from SYS_DMS_PAGES
where SYS_ID = ?";
                                
                                // The new row takes POS and ORGINAL from the source page and gets
                                // the new page and heft IDs. Anything other than exactly one
                                // inserted row counts as a failure, and break leaves the page
                                // loop.
                                using (var insCmd = new OdbcCommand(sqlInsPage, Con))
                                {
                                    // ODBC binds "?" placeholders by position and ignores the
                                    // empty names. The order here must therefore be: new page ID,
                                    // new heft ID, then the source page's SYS_ID for the WHERE
                                    // clause.
                                    insCmd.Parameters.AddWithValue("", sPAGE_ID);
                                    insCmd.Parameters.AddWithValue("", sHEFT_ID);
                                    insCmd.Parameters.AddWithValue("", old_Page.Data.SYS_ID);
                                    if (insCmd.ExecuteNonQuery() != 1)
                                    {
                                        hasErr = true;
                                        break;
                                    }
                                }
                            }

                        }  // for i <= Itemcollection.Count

                        // Indexdaten gemää SYS_INDEX Daten heruaslesen und in die neue Heftung eintragen,

                        // Original ExtendedDocIndex_Lib übertragen

                        if (!hasErr)
                        {
                            // Reads the index data of the source document, identified by Guid, and
                            // writes a copy under the new HEFT_ID on the same connection. A false
                            // result marks the clone as failed.
                            var ixCollection = new UACommon.ExtendedDocIndex.CapIndexCollection(base_ctx, Guid, true);
                            if (!ixCollection.DB_CopyTo(Con, sHEFT_ID))
                            {
                                hasErr = true;
                            }
                        }

                        // INSERT SYS_DMS_HEFT
                        if (!hasErr)
                        {
                            // The header row is inserted only after all pages and index data have
                            // been copied. It copies every column from the source row except
                            // three: ID gets the new heft ID, MAPPEN_ID gets the target folder,
                            // and DUPL_ID gets the source's ID. ERSTELLT and ERSTELLER are taken
                            // over unchanged.
                            var sqlInsHeft = @" insert into SYS_DMS_HEFT (

ID,
STAPEL_ID, 
MAPPEN_ID,
NAME,
POS,
STAT_ARC,
STAT_EXP_FIBU,
STAT_EXP_DMS,
STAT_GESP,
FROM_MULTITIFF,
HAS_ALL_DATA,
ERSTELLT,
ERSTELLER,
ERROR_FLAG,
SIGNAL_STATE,
ARCHIVID,
ZIELARO,
PROJEKTNR,
READ_ONLY,
LOCKED,
LOCK_TIME,
DOCFIX,
SEPA_STATE,
WF_BEGIN_ARCHIVID,
WF_END_ARCHIVID,
WORKING_JOB_ID,
DUPL_ID,
GMI_UID,
WF_HAS_USERNOTE,
RG_ART
)

select  
    ?,
    STAPEL_ID, 
    ?,
    NAME,
    POS,
    STAT_ARC,
    STAT_EXP_FIBU,
    STAT_EXP_DMS,
    STAT_GESP,
    FROM_MULTITIFF,
    HAS_ALL_DATA,
    ERSTELLT,
    ERSTELLER,
    ERROR_FLAG,
    SIGNAL_STATE,
    ARCHIVID,
    ZIELARO,
    PROJEKTNR,
    READ_ONLY,
    LOCKED,
    LOCK_TIME,
    DOCFIX,
    SEPA_STATE,
    WF_BEGIN_ARCHIVID,
    WF_END_ARCHIVID,
    WORKING_JOB_ID,
    ID,
    GMI_UID,
    WF_HAS_USERNOTE,
    RG_ART
from SYS_DMS_HEFT
where ID = ?
";


                            using (var cmd = new OdbcCommand(sqlInsHeft, Con))
                            {
                                cmd.Parameters.Clear();
                                // The positional order is: new ID, target folder ID for MAPPEN_ID,
                                // and the source document's Guid. That Guid fills the selected ID
                                // column, which lands in DUPL_ID, and the WHERE clause.
                                cmd.Parameters.AddWithValue("", sHEFT_ID);
                                cmd.Parameters.AddWithValue("", sMappenUid);
                                cmd.Parameters.AddWithValue("", Guid);

                                var count = cmd.ExecuteNonQuery();
                                // Zero rows means no source header row was found. The exception
                                // goes straight to the outer catch, which reports it in res and
                                // returns null.
                                if (count == 0)
                                {
                                    throw new Exception($"Der Datensatz für Klon-Heftung (GUID:{sHEFT_ID}) von Heftung (GUID:{Guid}) konnte nicht generiert werden.");
                                }
                            }

                            // Holen der neuen Heftung aus der DB und laden in die NodeCollection
                            var cli_doc_data = Document.GetDocumentData(sHEFT_ID, Con);
                            // The new document is read back from the database. If no data comes
                            // back, no document object is built and pDocNew stays null.
                            if (cli_doc_data != null)
                            {
                                // Only for the UNIFI module: a clone whose ZIELARO is set but is
                                // not among the user's accessible capture AROs is marked
                                // read-only. The ARO check ignores case.
                                if (Modul == UniarchModul.UNIFI)
                                {
                                    if (!cli_doc_data.READ_ONLY)
                                    {
                                        // Copy ist ein Erstellvorgang, deshalb nur READ_ONLY überprüfen, ARO aus Original übernehmen.
                                        // check if READ_ONLY per ARO
                                        if (!cli_doc_data.READ_ONLY 
                                            && !string.IsNullOrEmpty(cli_doc_data.ZIELARO)
                                            && !CHelpFunctions.ContainsKeyNonCasesensitive(_UserContext.Data.UserAccessibleCapAROs, cli_doc_data.ZIELARO))
                                        {
                                            // wenn ARO nicht zugreifbar muss READONLY gesetzt werden.
                                            cli_doc_data.READ_ONLY = true;

                                            // Both the READ_ONLY flag and the editing state are
                                            // changed on the loaded data object before the
                                            // document is built from it.
                                            cli_doc_data.STAT_GESP = (int)EditingState.READONLY;
                                        }
                                    }
                                }

                                // The clone belongs to the target folder and inherits that
                                // folder's AutoOCR and AutoAnalyse settings, not those of the
                                // source document's folder.
                                var cap_doc = new CCapUDDocument(cli_doc_data, pMappe_2, Modul, pMappe_2.AutoOCR, pMappe_2.AutoAnalyse);

                                // alten Kram laden
                                cap_doc.Reload(Con);

                                // The document is returned only after it has been added to the
                                // target folder.
                                pMappe_2.Add(cap_doc, true);
                                pDocNew = cap_doc;
                            }


                        }

                        // Löschen der Daten in DB, wenn Fehler beim übertragen der Informationen aufgetreten ist ...
                        if (hasErr)
                        {
                            // Deletes the files created by CloneTo for this clone. A failure to
                            // delete one file is ignored, and the loop moves on to the next.
                            if (fileInfos.Count > 0)
                            {
                                foreach (var fi in fileInfos)
                                {
                                    try
                                    {
                                        File.Delete(fi);
                                    }
                                    catch (Exception e)
                                    {
                                        // Fehler wird nur ignoriert
                                    }
                                }
                            }

                            // SYS_DMS_DOC rows are found through SYS_DMS_PAGES, so they must be
                            // deleted before the page rows. Otherwise the subquery would no longer
                            // match any page.
                            using (var cmd = new OdbcCommand("", Con))
                            {
                                cmd.CommandText = "delete from SYS_DMS_DOC where PAGE_ID in (select SYS_ID from SYS_DMS_PAGES where HEFT_ID = ?)";
                                // The single parameter holding the new heft ID stays bound while
                                // CommandText changes. Every following statement has exactly one
                                // "?" and reuses that value.
                                cmd.Parameters.AddWithValue("", sHEFT_ID);

                                cmd.ExecuteNonQuery();

                                cmd.CommandText = "delete from SYS_DMS_PAGES where HEFT_ID =?";
                                cmd.ExecuteNonQuery();

                                cmd.CommandText = "delete from SYS_INDEX where HEFT_ID =?";
                                cmd.ExecuteNonQuery();

                                // zusätzliche Informationen für die Buchungsstapel-Heftung:

                                // CAUTION DMS_IND
                                cmd.CommandText = "delete from SYS_BU_MAIN where HEFT_ID =?";
                                cmd.ExecuteNonQuery();

                                cmd.CommandText = "delete from SYS_BU_SPLIT where HEFT_ID =?";
                                cmd.ExecuteNonQuery();

                                cmd.CommandText = "delete from SYS_BU_WK where RECH_HEFT_ID =?";
                                cmd.ExecuteNonQuery();

                                cmd.CommandText = "delete from SYS_WARENEINGANG where LIEF_HEFT_ID =?";
                                cmd.ExecuteNonQuery();

                                // CAUTION ERP
                                cmd.CommandText = "delete from SYS_ZUGFERD_XMLS where HEFT_ID =?";
                                cmd.ExecuteNonQuery();

                                // löschen der verlinkten E-Dokumente
                                cmd.CommandText = "delete from SYS_EXT_DOC_INDEX where DOC_UID =?";
                                // Linked e-documents are keyed by DOC_UID, which is matched
                                // against the new heft ID here.
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Turns any exception inside the connection block into a failed result whose
                // message contains the full exception text. Examples are an open failure, an error
                // from CloneTo, or the exception thrown when the header insert affects no rows.
                // pDocNew keeps the value it had, which is null unless the document was already
                // loaded.
                res.Result = false;
                res.Error = new CManageError("Beim Klonen von der Heftung (UID:" + Guid + ") in die Mappe (UID: " + sMappenUid + ") ist ein folgender Fehler aufgetreten." + Environment.NewLine + e);
            }

            return pDocNew;
        }

        /// <summary>
        /// Copies one SYS_DMS_DOC row to a new SYS_ID and attaches it to the given page. It returns
        /// true only when exactly one row was inserted. A missing source row gives zero and false,
        /// and any exception is also turned into false.
        /// </summary>
        bool CopyRow_SYS_DMS_DOC(string sOld_SYS_Id_FI, string sNew_SYS_Id_FI, string sPAGE_ID, string sKuerzel, OdbcConnection con)
        {
            bool success = false;

            // The copy keeps storage fields such as ARO, SEG, OFFS, LO_ID, DATEINAME and MD5, as
            // well as ERSTELLT. Only SYS_ID, ERSTELLER and PAGE_ID are replaced.
            var sqlInsDoc = @" insert into SYS_DMS_DOC (
SYS_ID,
VERSION,
ARO,
SEG,
OFFS,
ART,
LO_ID,
DATEINAME,
MD5,
EXTENSION,
ERSTELLT,
FILESIZE,
ERSTELLER,
PAGE_ID)

select

?,
VERSION,
ARO,
SEG,
OFFS,
ART,
LO_ID,
DATEINAME,
MD5,
EXTENSION,
ERSTELLT,
FILESIZE,
?,
?
from SYS_DMS_DOC

where SYS_ID = ?
";

            try
            {
                using (var cmd = new OdbcCommand(sqlInsDoc, con))
                {
                    // The positional order is: new SYS_ID, user abbreviation as ERSTELLER, new
                    // page ID, then the source SYS_ID in the WHERE clause.
                    cmd.Parameters.AddWithValue("", sNew_SYS_Id_FI);
                    cmd.Parameters.AddWithValue("", sKuerzel);
                    cmd.Parameters.AddWithValue("", sPAGE_ID);
                    cmd.Parameters.AddWithValue("", sOld_SYS_Id_FI);

                    if (cmd.ExecuteNonQuery() == 1)
                    {
                        success = true;
                    }
                }
            }
            catch (Exception e)
            {
                success = false;
            }
            return success;
        }
        # endregion

        #region ShowChainedDocs

        /// <summary>
        /// Prüft ob Verknüpfte Dokumente existieren. Prüfung erfolgt anhand der ExpportFilebystep und des Status
        /// </summary>
        /// <returns></returns>
        public BoolResult ShowChainedDocs()
        {
            var res = new BoolResult { Result = true, Error = null };

            // Delegates the check to ChainedDocsChecker in insert/delete mode, outside the
            // archive, for this document's Guid. The switch below maps the checker's outcome onto
            // HasChain, the change event and the result.
            var sResult = ChainedDocsChecker.ShowChainedDocs(Guid, _UserContext, bInsertDeletMode: true, bIsArchiv: false);

            switch (sResult)
            {
                // Both "no chained documents" and "has chained documents" update HasChain and
                // raise CHAINED_DOKS_CHANGED so the display can refresh.
                case ChainedDocsChecker.ShowChainedDocsResult.NO_CHAINEDDOCS:
                    HasChain = false;
                    OnDocModified(new DocChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, DOCUMENT_CONTAINER_ACTION.CHAINED_DOKS_CHANGED, Guid));
                    break;
                case ChainedDocsChecker.ShowChainedDocsResult.HAS_CHAINEDDOCS:
                    HasChain = true;
                    OnDocModified(new DocChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, DOCUMENT_CONTAINER_ACTION.CHAINED_DOKS_CHANGED, Guid));
                    break;
                // Errors from the checker take its last error text. A missing user context gets a
                // fixed message.
                case ChainedDocsChecker.ShowChainedDocsResult.ERROR:
                    res.Result = false;
                    res.Error = new CManageError(ChainedDocsChecker.GetLastError());
                    break;
                case ChainedDocsChecker.ShowChainedDocsResult.NO_USER_CONTEXT:
                    res.Result = false;
                    res.Error = new CManageError("UserContext-Object ist null.");
                    break;
                // NO_CHANGES, like any value not listed, leaves HasChain unchanged, raises no
                // event and returns success.
                case ChainedDocsChecker.ShowChainedDocsResult.NO_CHANGES:
                    // no need
                    break;
                default:
                    break;
            }
            return res;
        }
        #endregion

        #region Annotations

        /// <summary>
        /// Wird aufgerufen wenn Annotationen importiert oder gelöscht worden sind. 
        /// </summary>
        /// <param name="bValue"></param>
        public void SetHasERAnnoFlag(bool bValue)
        {
            // The event is raised only when the value actually changes, so setting the same value
            // twice does not refresh the display twice.
            if (HasERAnno != bValue)
            {
                HasERAnno = bValue;

                // Property Modified aufrufen und den DocContainer dazu verleiten, den DocState neu zu zeigen
                OnDocModified(new DocChangedEventArgs(CONTAINER_ACTION.INDEX_CHANGED, DOCUMENT_CONTAINER_ACTION.NONE, Guid));
            }
        }

        #endregion

        #region Read Document Item Information
        public DocPageNoteInfo[] GetNoteInfos()
        {
            var list = new List<DocPageNoteInfo>();

            // Each item is cast to CPage by the foreach. An item of another type would throw
            // InvalidCastException.
            foreach (CPage cPage in ItemCollection)
            {
                var pageInfo = cPage.GetNoteInfos();
                // A null page result or a null NoteInfos array makes the lifted comparison false,
                // so only pages with at least one note are collected.
                if (pageInfo?.NoteInfos?.Length > 0)
                    list.Add(pageInfo);
            }

            // An empty document or one without notes gives an empty array, not null.
            return list.ToArray();
        }

        #endregion

        #region ERP
        
        internal void SetERP_State(KoSITValidationIndexInfo kositIdxIfo)
        {
            // The error and warning counts from the KoSIT validation info are copied before the
            // event, so the display reads the new values.
            KositCountErr = kositIdxIfo.COUNT_ERRORS;
            KositCountWarn = kositIdxIfo.COUNT_WARNINGS;

            // Modified Event auslösen für die Anzeige im Gui
            OnDocModified(new DocChangedEventArgs(CONTAINER_ACTION.INDEX_CHANGED, DOCUMENT_CONTAINER_ACTION.NONE, Guid));
        }

        #endregion
        /// <summary>
        /// Signed result codes for internal archiving. Zero and positive values mean the document
        /// is archived or needs no further action, and negative values are failures. Each
        /// Description attribute holds the German display text for its code.
        /// </summary>
        public enum ArchivierenInternResult
        {
            [Description("Heftung wurde schon archiviert")]
            ALLREADY_ARCHIVED = 0,
            [Description("Erfolgreich archiviert")]
            OK = 1,
            [Description("Erfolgreich, keine DMS-Aktion gewünscht")]
            OK_KEINE_DMS_AKTION_GEWUENSCHT = 2,
            [Description("Nicht erfolgreich registriert")]
            NOT_SUCCESSFULLREGISTERED = -1,
            [Description("Kein Basisdokument gefunden")]
            NO_BASEDOC = -3,
            [Description("Unzulässige DocUID")]
            INCORRECT_DOCUID = -5,
            [Description("Kein Schreibzugriff")]
            NO_WRITE_ACCESS = -7,
            [Description("Konvertierung nach PDF schlug fehl")]
            NO_CONVERT_TO_PDF = -9,
            [Description("Index nicht gefunden")]
            INDEX_NOT_FOUND = -10,
            [Description("Die Heftung ist nicht grün")]
            NO_GREEN_STATE = -11,
            [Description("falsches Modul")]
            WRONG_MODUL = -21,
            [Description("Timeout beim Generieren der Belegnummer/SYS_H_NR ")]
            ARCHIVE_TIMEOUT = -22,
            /// <summary>
            /// This catch-all code sits far below the other failure codes, which range from -1 to
            /// -22 and leave gaps.
            /// </summary>
            [Description("Unbekannte Fehler")]
            UNKNOWN_ERROR = -1000
        }
    }
}
