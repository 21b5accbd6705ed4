/*
 * Archives a document through the native arc* calls and loads document indexes, both over the
 * shared ODBC connection held in the field conn. ArchiveNewDocumentNative checks for pages,
 * registration, locks and write rights, then builds a native handle in a fixed order: create it,
 * add pages, add index fields, optionally convert to PDF, archive, release. After archiving, it
 * renames file rows in SYS_DOKUMENTE to de-duplicated names, maps the native result code, and on
 * success writes the project name to SYS_DMS_PRUEF and creates Wiedervorlage entries. Both methods
 * reuse conn, reopening it when needed, and close it before returning normally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Data.Odbc;
using WELTADOR;
using UAManagement;
using UAManagement.Logging;
using UAManagement.Wiedervorlage;

using common_cs;

using Dralalio.UACommon;
using UAServiceDS;

namespace Dralalio.Common
{
    public partial class Archive : common_cs.CapContext, Dralalio.UACommon.SDKArchiveClient
    {
        public Archive.ArchiveNewDocumentResult ArchiveNewDocumentNative(UADocument doc)
        {
            // Performance markers are logged only when IncludePerformance is set, and they bracket
            // each phase below.
            if (FirstChanceExceptionLogger.IncludePerformance) FirstChanceExceptionLogger.Log(LOG_ID.Archive_EintragErstellen_Start);

            // An empty page list returns before the registration check, so no connection is
            // opened.
            if (doc.DocPages.Count == 0) return ArchiveNewDocumentResult.NO_DOCUMENTS_TO_ARCHIVE;

            // Registration is checked before any database or native call.
            if (!SuccessfullRegistered) return ArchiveNewDocumentResult.NOT_SUCCESSFULLREGISTERED;


            // The connection field is reused across calls. An existing one is reopened when not
            // open, and a missing one is created from ConnStrUD.
            if( conn != null)
            {
                if( conn.State != System.Data.ConnectionState.Open )
                {
                    conn.Open() ;
                }
            }
            else
            {
                conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
                conn.Open() ;
            }

          

            UADocIndex docIndex = doc.GetDocIndex();
            string docKey;
            // The parent UID takes priority as the lock key, so a lock on the parent document also
            // blocks archiving a version of it.
            if (!string.IsNullOrEmpty(docIndex.ParentDocUID)) docKey =docIndex.ParentDocUID;
            else docKey= docIndex.DocUID;


            // Ist die Datei in Bearbeitung?
            if (!string.IsNullOrWhiteSpace(docKey))
            {
                ArcDocLock.LockState[] lockStates = ArcDocLock.GetLockState(docKey, conn, null);
                // Locks held by the current user never block. Another user's lock blocks only when
                // it is EXCLUSIVE or EXCLUSIVE_ALL_VERSIONS, and other lock types let archiving
                // continue.
                if (lockStates.Length != 0)
                {
                    if (!Array.Exists(lockStates, new Predicate<ArcDocLock.LockState>((l) => l.Kuerzel == _UserContext.Data.StrKuerzel)))
                    {
                        ArcDocLock.LockState state = Array.Find(lockStates, new Predicate<ArcDocLock.LockState>((l) => (l.LockType == ArcDocLock.LOCK_TYPE.EXCLUSIVE) || (l.LockType == ArcDocLock.LOCK_TYPE.EXCLUSIVE_ALL_VERSIONS)));
                        if (state != null)
                        {
                            _SystemContext.Resources.MessageBox.Show(string.Format("Die angeforderte Datei wurde vom Benutzer '{0}' zum Bearbeiten ausgecheckt!", CHelpers.GetCombinedUserString(state.Kuerzel, conn)), "Dralalio", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                            return ArchiveNewDocumentResult.DOC_LOCKED;
                        }
                    }
                }
            }

            if (FirstChanceExceptionLogger.IncludePerformance) FirstChanceExceptionLogger.Log(LOG_ID.EintragErstellen_Berechtigungspruefung);

            // Write access means at least one row in V_BENUTZERRECHTE for this user and folder
            // with SCHREIBEN='J'. A null user or folder is sent as an empty string.
            string sSqlAccess = "SELECT ARO FROM V_BENUTZERRECHTE WHERE KUERZEL=? AND ARO=? AND SCHREIBEN='J'";
            OdbcCommand cmd = new OdbcCommand(sSqlAccess, conn);
            cmd.Parameters.AddWithValue("", _UserContext.Data.StrKuerzel ?? string.Empty);
            cmd.Parameters.AddWithValue("", doc.GetDocIndex().FolderNameIntern ?? string.Empty);
            OdbcDataReader reader = cmd.ExecuteReader();
            // With no matching row, the reader and connection are closed and NO_WRITE_ACCESS is
            // returned before any native handle exists.
            if (!reader.Read())
            {
                reader.Close();
                conn.Close();
                return ArchiveNewDocumentResult.NO_WRITE_ACCESS;
            }
            reader.Close();

            if (FirstChanceExceptionLogger.IncludePerformance) FirstChanceExceptionLogger.Log(LOG_ID.EintragErstellen_Pagehandling);

            // The handle returned here is passed to every following arc* call and must be released
            // by arcReleaseHeftung at the end.
            long hHeftung = arcCreateHeftung2(doc.GetDocIndex().FolderNameIntern, doc.GetDocIndex().GetIndexField("A_NAME"));
            
            // Pages are added in list order, each with its document, full-text, thumbnail and
            // annotation file paths.
            foreach (common_cs.PAGE_UNION docPage in doc.DocPages)
            {
                common_cs.PAGE_UNION dp = docPage;
                arcAddPage(hHeftung, dp.fDocFile.strPath, dp.fFullTextFile.strPath, dp.fThumbFile.strPath, dp.fAnnoFile.strPath);
            }

            string newGuid = doc.GetDocIndex().IndexFields.ContainsKey("UID_THIS") ? doc.GetDocIndex().IndexFields["UID_THIS"] : "";
            // UID_BASE is added first with the current DocUID, followed by every index field as a
            // key/value pair.
            arcAddFieldInfo(hHeftung, "UID_BASE", doc.GetDocIndex().DocUID);
            foreach (KeyValuePair<string, string> di_item in doc.GetDocIndex().IndexFields)
            {
                arcAddFieldInfo(hHeftung, di_item.Key.ToString(), di_item.Value.ToString());
            }

            string tmpPDFFILE = string.Empty;
            string tmpPDFTEXTFILE = string.Empty;
            if (doc.ArchiveAsPDF)
            {
                // A failed PDF conversion returns immediately, before arcArchiviere runs.
                if (!arcToPDF(hHeftung)) return ArchiveNewDocumentResult.NO_CONVERT_TO_PDF;

                // Temp names combine DEF_TMP, the user's Kuerzel, "PD" and PDF_LAST padded to five
                // digits. For example, "C:\Temp", "ABC" and 42 give "C:\Temp\ABCPD00042.pdf" and
                // the matching ".txt". These are only deleted after archiving.
                tmpPDFFILE = string.Format("{0}\\{1}PD{2}.pdf", _UserContext.Data.DEF_TMP, _UserContext.Data.StrKuerzel, _UserContext.Data.PDF_LAST.ToString("00000"));
                tmpPDFTEXTFILE = string.Format("{0}\\{1}PD{2}.txt", _UserContext.Data.DEF_TMP, _UserContext.Data.StrKuerzel, _UserContext.Data.PDF_LAST.ToString("00000"));

            }

            if (FirstChanceExceptionLogger.IncludePerformance) FirstChanceExceptionLogger.Log(LOG_ID.EintragErstellen_SchreibeArchiv);
            // The buffer receives the new document UID from the native call. Its capacity of 255
            // is the space offered to it.
            StringBuilder newDocUID_sb = new StringBuilder(255);
            // The returned integer is not acted on here. It is mapped to a result after the
            // file-name update, which runs whatever the code is.
            int result = arcArchiviere(hHeftung, doc.GetDocIndex().DocUID, doc.GetDocIndex().ParentDocUID, newDocUID_sb, _UserContext.Data.StrKuerzel);

            if (FirstChanceExceptionLogger.IncludePerformance) FirstChanceExceptionLogger.Log(LOG_ID.EintragErstellen_EnvPostArchivSchreiben);
            // Danach die temp-Dateien wieder löschen
            try
            {
                // Both paths stay empty unless ArchiveAsPDF is set, and then nothing is deleted.
                if (!string.IsNullOrWhiteSpace(tmpPDFFILE))
                    if (File.Exists(tmpPDFFILE)) File.Delete(tmpPDFFILE);
                
                if (!string.IsNullOrWhiteSpace(tmpPDFTEXTFILE)) 
                    if (File.Exists(tmpPDFTEXTFILE)) File.Delete(tmpPDFTEXTFILE);


            }
            catch (Exception)
            {
                // Fehler beim Löschen sind nicht kritisch.
            }

            // Dateinamen in SYS_DOKUMENTE angleichen

            List<string> fileNames = new List<string>();

            foreach (common_cs.PAGE_UNION docPage in doc.DocPages)
            {
                common_cs.PAGE_UNION dp = docPage;

                // Names are made unique case-insensitively from strName. For example, "Scan.tif",
                // "scan.pdf" and "Scan.doc" become "Scan", "scan(1)" and "Scan(2)", because
                // "Scan(1)" collides with "scan(1)".
                string docFileName = Path.GetFileNameWithoutExtension(dp.fDocFile.strName);
                string sAlreadyExistingName = docFileName;
                int c = 0;
                // Find returns null when nothing matches. An empty existing name also counts as no
                // match, so several empty names all stay empty.
                while (!string.IsNullOrEmpty(fileNames.Find(new Predicate<string>((string f) => f.ToUpper() == sAlreadyExistingName.ToUpper()))))
                    sAlreadyExistingName = String.Format("{0}({1})", docFileName, ++c);
                // fileNames is filled in page order, so fileNames[i] belongs to DocPages[i] in the
                // next loop.
                fileNames.Add(sAlreadyExistingName);
            }
            for (int i = 0; i < doc.DocPages.Count; i++)
            {
                common_cs.PAGE_UNION pu = doc.DocPages[i];

                string dstFileName = fileNames[i];
                // The old name comes from the base of strPath, not strName. A row is updated only
                // when that differs from the de-duplicated name.
                string docFileName = Path.GetFileNameWithoutExtension(pu.fDocFile.strPath);

                if (dstFileName != docFileName)
                {
                    // Each of the four page files is renamed separately, keeping its own
                    // extension. The WHERE clause matches the old base name plus that extension.
                    OdbcCommand cmd2 = new OdbcCommand("UPDATE SYS_DOKUMENTE SET DATEINAME = ? WHERE DATEINAME=?", conn);

                    if (!string.IsNullOrEmpty(pu.fDocFile.strPath))
                    {
                        cmd2.Parameters.Clear();
                        string ext = Path.GetExtension(pu.fDocFile.strPath);
                        cmd2.Parameters.AddWithValue("", dstFileName + ext);
                        cmd2.Parameters.AddWithValue("", docFileName + ext);
                        cmd2.ExecuteNonQuery();
                    }

                    if (!string.IsNullOrEmpty(pu.fFullTextFile.strPath))
                    {
                        cmd2.Parameters.Clear();
                        string ext = Path.GetExtension(pu.fFullTextFile.strPath);
                        cmd2.Parameters.AddWithValue("", dstFileName + ext);
                        cmd2.Parameters.AddWithValue("", docFileName + ext);
                        cmd2.ExecuteNonQuery();
                    }

                    if (!string.IsNullOrEmpty(pu.fThumbFile.strPath))
                    {
                        cmd2.Parameters.Clear();
                        string ext = Path.GetExtension(pu.fThumbFile.strPath);
                        cmd2.Parameters.AddWithValue("", dstFileName + ext);
                        cmd2.Parameters.AddWithValue("", docFileName + ext);
                        cmd2.ExecuteNonQuery();
                    }

                    if (!string.IsNullOrEmpty(pu.fAnnoFile.strPath))
                    {
                        cmd2.Parameters.Clear();
                        string ext = Path.GetExtension(pu.fAnnoFile.strPath);
                        cmd2.Parameters.AddWithValue("", dstFileName + ext);
                        cmd2.Parameters.AddWithValue("", docFileName + ext);
                        cmd2.ExecuteNonQuery();
                    }
                }
            }


            // Zurückgabewert auswerten
            ArchiveNewDocumentResult retVal = ArchiveNewDocumentResult.UNKNOWN_ERROR;
            // Codes 1, -1, -3, -4 and -5 are mapped. Any other code, such as 0 or -2, stays
            // UNKNOWN_ERROR.
            switch (result)
            {
                case 1:
                    retVal = ArchiveNewDocumentResult.OK;
                    break;
                case -1:  // Indexdateinamen nicht gefunden!"
                    retVal = ArchiveNewDocumentResult.INDEX_NOT_FOUND;
                    break;
                case -3:  // Bitte Annotationen erst auf das Basisdokument anwenden!"
                    retVal = ArchiveNewDocumentResult.NO_BASEDOC;
                    break;
                case -4: // Indexdateinamen nicht gefunden
                    retVal = ArchiveNewDocumentResult.INDEX_NOT_FOUND;
                    break;
                case -5: // ungültiger DocUID Parameter übergeben
                    retVal = ArchiveNewDocumentResult.INCORRECT_DOCUID;
                    break;
            }

            // The document's DocUID is replaced with the native output whenever they differ, even
            // when archiving failed.
            if (newDocUID_sb.ToString() != doc.GetDocIndex().DocUID) doc.GetDocIndex().DocUID = newDocUID_sb.ToString();

            UADocIndex di = doc.GetDocIndex();
            // The follow-up writes below run only after a successful archive.
            if (retVal == ArchiveNewDocumentResult.OK)
            {

                string projName = string.Empty;
                // A missing or empty SYS_PRUEF_PRJ_NAME field skips the SYS_DMS_PRUEF update.
                if (di.IndexFields.ContainsKey("SYS_PRUEF_PRJ_NAME")) projName = di.IndexFields["SYS_PRUEF_PRJ_NAME"];
                if (!string.IsNullOrEmpty(projName))
                {
                    // Update Leitzeile im Prüfdokument
                    try
                    {
                        // The row is looked up by folder and the new UID from the native call, not
                        // the UID the document arrived with.
                        string sSQL = "select count(PROJ_BEZ) from SYS_DMS_PRUEF where ARO = ? and U_ID = ?";
                        if (conn.State != System.Data.ConnectionState.Open)
                        {
                            conn.Open();
                        }
                        OdbcCommand Befehl = new OdbcCommand(sSQL, conn);
                        Befehl.Parameters.AddWithValue("", di.FolderNameIntern ?? string.Empty);
                        Befehl.Parameters.AddWithValue("", newDocUID_sb.ToString());

                        object objCountProj;
                        objCountProj = Befehl.ExecuteScalar();
                        if (objCountProj != null)
                        {
                            // A count of 0 inserts a row and a count of 1 updates it. A count
                            // above 1 changes nothing. The count is compared as text.
                            if (objCountProj.ToString() == "0")
                            {
                                Befehl.Parameters.Clear();
                                Befehl.CommandText = "INSERT INTO SYS_DMS_PRUEF (ARO,U_ID,PROJ_BEZ) VALUES (?,?,?);";
                                Befehl.Parameters.AddWithValue("",di.FolderNameIntern);
                                Befehl.Parameters.AddWithValue("",newDocUID_sb.ToString());
                                Befehl.Parameters.AddWithValue("",projName);
                                Befehl.ExecuteNonQuery();
                            }
                            else if (objCountProj.ToString() == "1")
                            {
                                Befehl.Parameters.Clear();
                                Befehl.CommandText = "UPDATE SYS_DMS_PRUEF SET PROJ_BEZ = ? WHERE ARO = ? AND U_ID = ?";
                                Befehl.Parameters.AddWithValue("",projName);
                                Befehl.Parameters.AddWithValue("",di.FolderNameIntern);
                                Befehl.Parameters.AddWithValue("",newDocUID_sb.ToString());
                                Befehl.ExecuteNonQuery();
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                    finally
                    {
                        // The connection is closed here, which is why the Wiedervorlage step
                        // reopens it.
                        if (conn.State != System.Data.ConnectionState.Closed)
                            conn.Close();
                    }
                }

                // Wiedervorlage generieren, falls welche enthalten sind
                if (_SystemContext.Data.Allow_Wiedervorlage)
                {

                    var wvs = di.GetWiedervorlageInfos();
                    // Wiedervorlage entries are created only when the index yields no error and at
                    // least one entry.
                    if (wvs.Error == null)
                    {
                        if (wvs.Result != null && wvs.Result.Length > 0)
                        {
                            if( conn.State != System.Data.ConnectionState.Open)
                                conn.Open();

                            foreach (SysWiedervorlageInfo w in wvs.Result)
                            {
                                // Each entry gets a fresh 32-character GUID without hyphens and is
                                // bound to the new document UID before it is stored over conn.
                                w.UID = Guid.NewGuid().ToString("N");
                                w.HEFT_ID = newDocUID_sb.ToString();

                                SysWiedervorlageInfo ww = SysWiedervorlage.Create(w.UID, 
                                                                                      w.HEFT_ID,
                                                                                      w.WV_DATUM,
                                                                                      w.AN_WEN,
                                                                                      w.EMPFAENGERART,
                                                                                      w.BETREFF,
                                                                                      w.VON_WEM,
                                                                                      w.MANDANTNR,
                                                                                      w.KANZLEI,
                                                                                      w.BETRIEBNR,
                                                                                      w.FIBU,
                                                                                      w.MODUL,
                                                                                      w.INFO,
                                                                                      conn);
                            }
                        }
                    }
                }
            }


            // The connection may already be closed by the project-name step, hence the state
            // check.
            if (conn.State != System.Data.ConnectionState.Closed)
                conn.Close();


            // The native handle is released after all database work, on both the success and
            // failure paths that reach here.
            arcReleaseHeftung(hHeftung);

            if (FirstChanceExceptionLogger.IncludePerformance) FirstChanceExceptionLogger.Log(LOG_ID.EintragErstellen_Ende);

            return retVal;
        }

        /// <summary>
        /// Convenience overload that discards the status. It returns null when the registration
        /// check, UID check or connection fails, because the out value starts as null.
        /// </summary>
        public UADocIndex GetDocIndex(string docUID)
        {
            UADocIndex oIdx;
            GetDocIndex(docUID, out oIdx);
            return oIdx;
        }



        /// <summary>
        /// Returns a status with a message for each failure. On success, the index comes from
        /// GetIdx over the shared connection, which is closed afterwards.
        /// </summary>
        public ResultAt<ARC_ACCESS_STATE> GetDocIndex(string docUID, out UADocIndex outDocIdx)
        {
            outDocIdx = null;
            if (!SuccessfullRegistered)
                return new ResultAt<ARC_ACCESS_STATE>(ARC_ACCESS_STATE.FAIL_USER_LOGIN, "Bitte melden Sie sich zuerst an der Archiv-Instanz an!");
            
            // A null or empty UID is rejected before any connection work. A whitespace-only UID
            // passes.
            if (docUID == null || docUID == "")
                return new ResultAt<ARC_ACCESS_STATE>(ARC_ACCESS_STATE.FAIL_ARGUMENT_CHECK, "Bitte überprüfen Sie die übergebenen Parameter (GetDocIndex)!");


            // Connection errors are reported as FAIL_DB_CONNECTION with the exception message
            // instead of being thrown.
            try
            {
                if( conn != null)
                {
                    if( conn.State != System.Data.ConnectionState.Open )
                        conn.Open() ;
                }
                else
                {
                    conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
                    conn.Open() ;
                }
            }
            catch (Exception ex)
            {
                return new ResultAt<ARC_ACCESS_STATE>(ARC_ACCESS_STATE.FAIL_DB_CONNECTION, "Fehler bei der Datenbankverbindung! Fehler:" + ex.Message);
            }

            UADocIndex oIdx;
            ResultAt<ARC_ACCESS_STATE> res;

            
            WorkflowManager wfH = new WorkflowManager(_UserContext.Data.SystemContext);
            // When the workflow view type includes Workflow_Archiv_Template_Recherche and the user
            // has workflow research access for this document, GetIdx receives null instead of the
            // user's Kuerzel. Otherwise it receives the Kuerzel.
            if (_UserContext.Data.SystemContext.Data.WorkflowMonitorArchivedViewType.IsFlagIncluded(UAManagement.WorlflowMonitorViewTypes.Workflow_Archiv_Template_Recherche) &&
                wfH.HasWorkflowArchivRechercheAccess(_UserContext.Data.StrKuerzel, docUID, conn))
            {
                res = GetIdx(docUID, null, conn, out oIdx);
            }
            else { res = GetIdx(docUID, _UserContext.Data.StrKuerzel, conn, out oIdx); }

            // The index is handed out whatever status GetIdx returned, so callers should check res
            // before using it.
            outDocIdx = oIdx;
            conn.Close();

            return res;

            
        }

       

    }
}
