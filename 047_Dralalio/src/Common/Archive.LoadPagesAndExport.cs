/*
 * Loads a document's index fields, exports its pages from the archive into local folders, turns
 * invoices into a PDF, and checks that selected documents belong to one client's invoice folder
 * before export. Every lookup goes through ODBC against SYS_SUCHTAB, using the user's
 * "{Kuerzel}_ORDNER" table as the read-right filter. LoadDocPages uses the shared conn field and
 * the _SEG_ACCESS_LOCK object in a fixed order. It resolves the heft ID, creates the target
 * folders, extracts the files under the lock, then reads SYS_DOKUMENTE or Index.dat to build the
 * pages. The UD export and allowExportSelDocs2UD both depend on getMandNr2SelDocs returning a
 * non-negative client number.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Data.Odbc;
using System.Security.Principal;
using System.Windows.Forms;

using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

using System.Collections.Generic;
using UAManagement;
using common_cs;
using UAServiceDS;


using DbFun = UAManagement.Helpers.CDbFunctions;
using UAManagement.Logging;
using Dralalio.UACommon;
using System.ServiceModel;
using Dralalio.Common;
using Dralalio.Context;
using UAManagement.Helpers;

namespace Dralalio.Common
{
    public partial class Archive : CapContext, SDKArchiveClient
    {
        /// <summary>
        /// Reads the document's folder (ARO) from SYS_SUCHTAB, then that folder's field names from
        /// FELDER, then one SYS_SUCHTAB row holding those columns, and copies every value into a
        /// new UADocIndex. With a user short name, the first query joins that user's _ORDNER table,
        /// so a document outside the user's folders reads as missing at first. A follow-up count
        /// then separates "does not exist" from "no read right".
        /// </summary>
        [Obsolete("Der externe Aufruf kann unerwartete Ergebnisse liefern!")]
        public static ResultAt<ARC_ACCESS_STATE> GetIdx(string docUID, string sKuerzel,
                                OdbcConnection conn, out UADocIndex outDocIdx)
        {
            // The out value stays null on both error returns and is only assigned once every index
            // field has been read.
            outDocIdx = null;

            UADocIndex docIdx = new UADocIndex();
            docIdx.DocUID = docUID;
            string strSQL;

            OdbcDataReader odr;

            // Without a short name, no folder table is joined, so the lookup checks existence only
            // and applies no read right.
            if (string.IsNullOrEmpty(sKuerzel))
                strSQL = "SELECT SYS_SUCHTAB.ARO FROM SYS_SUCHTAB WHERE SYS_SUCHTAB.UID_THIS = ?";
            else
                strSQL = string.Format("SELECT SYS_SUCHTAB.ARO FROM {0}_ORDNER INNER JOIN SYS_SUCHTAB ON (SYS_SUCHTAB.UID_THIS = ? AND {0}_ORDNER.ARO=SYS_SUCHTAB.ARO)", sKuerzel);

            OdbcCommand cmd = new OdbcCommand(strSQL, conn);
            // A null UID is bound as an empty string, so the query just finds no row instead of
            // binding DBNull.
            cmd.Parameters.AddWithValue("", docIdx.DocUID ?? string.Empty);
            odr = cmd.ExecuteReader();
            if (!odr.Read())
            {
                odr.Close();
                // Starts as true so that, without a short name, a missing row always means
                // DOC_NOT_EXIST.
                bool bIsCheck = true;

                if (!string.IsNullOrEmpty(sKuerzel))
                {
                    strSQL = "SELECT count(*) FROM SYS_SUCHTAB WHERE SYS_SUCHTAB.UID_THIS = ?";
                    cmd = new OdbcCommand(strSQL, conn);
                    cmd.Parameters.AddWithValue("", docIdx.DocUID ?? string.Empty);
                    // The count ignores folder rights. Zero rows means the document is gone
                    // (DOC_NOT_EXIST). Any row means it exists but is not in this user's folder
                    // table (NO_DOC_READ_RIGHT).
                    bIsCheck = DbFun.ConvertDBValueSafe<int>(cmd.ExecuteScalar(), 0, false) == 0;
                }

                // Nicht vorhanden, ist somit gelöscht worden
                if (bIsCheck)
                    return new ResultAt<ARC_ACCESS_STATE>(ARC_ACCESS_STATE.DOC_NOT_EXIST, "Die Heftung mit der UID " + docIdx.DocUID + " wurde im Archiv nicht gefunden!");
                else
                    return new ResultAt<ARC_ACCESS_STATE>(ARC_ACCESS_STATE.NO_DOC_READ_RIGHT, "Der Benutzer " + sKuerzel + " hat kein Archiv-Leserecht für die Heftung mit der UID " + docUID + " !");
            }
            // Only the first matching row is used; its ARO names the folder whose field list is
            // read from FELDER next.
            docIdx.FolderNameIntern = odr[0].ToString();
            odr.Close();
            strSQL = "SELECT NAME FROM FELDER WHERE ARO = ?";
            cmd = new OdbcCommand(strSQL, conn);
            cmd.Parameters.AddWithValue("", docIdx.FolderNameIntern);
            odr = cmd.ExecuteReader();
            // A_DATUM, A_NAME and A_ZEIT are always selected first, even when FELDER has no row
            // for them.
            List<string> FieldNames = new List<string>();
            //Vorbelegung 
            FieldNames.Add("A_DATUM");
            FieldNames.Add("A_NAME");

            FieldNames.Add("A_ZEIT");

            while (odr.Read())
            {
                string sTmpName = odr[0].ToString();
                // The full-text field is skipped whatever its case, so it is never added to the
                // SELECT list.
                if (sTmpName.ToUpper() == "VOLLTEXT")
                    continue;
                // Only the incoming name is upper-cased for this test. A FELDER name like "a_name"
                // therefore matches the upper-case preset and is not added twice.
                if (!FieldNames.Contains(sTmpName.ToUpper()))
                    FieldNames.Add(sTmpName);
            }
            odr.Close();
            string Fields = "";
            for (int i = 0; i < FieldNames.Count; i++)
            {
                if (i > 0)
                    Fields += ",";
                // Each name is upper-cased and every character outside A-Z and 0-9 becomes "_" to
                // form the column name. For example "Rechnungs-Nr." becomes "RECHNUNGS_NR_", and
                // umlauts also become "_".
                Fields += Regex.Replace(FieldNames[i].ToUpper(), "[^A-Z0-9]", "_");
            }

            strSQL = "SELECT " + Fields + " FROM SYS_SUCHTAB WHERE SYS_SUCHTAB.UID_THIS = ?";
            cmd = new OdbcCommand(strSQL, conn);
            cmd.Parameters.AddWithValue("", docIdx.DocUID ?? string.Empty);
            odr = cmd.ExecuteReader();
            odr.Read();
            //Ermittlung der Indexfeldwerte

            foreach (string fieldName in FieldNames)
                docIdx.SetIndexField(fieldName, odr[Regex.Replace(fieldName.ToUpper(), "[^A-Z0-9]", "_")].ToString());

            odr.Close();
            outDocIdx = docIdx;
            // Success carries an empty message; the caller gets the filled index only through
            // outDocIdx.
            return new ResultAt<ARC_ACCESS_STATE>(ARC_ACCESS_STATE.OK, "");
        }

        /// <summary>
        /// Exports one archived document (heft) into folders and fills doc with one PAGE_UNION per
        /// page. It returns 0 on success. Error codes: -1 if not registered, -4 if there is no read
        /// right or workflow access, -3 if extraction failed, -8 if SYS_DOKUMENTE has no rows. On
        /// AddPage failure it returns -7 when a segment file is missing, otherwise -6. The
        /// attribute lets the catch around the extraction call also receive corrupted-state
        /// exceptions such as access violations.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        private int LoadDocPages(UADocument doc, string PageDir, string VTDir, string ThmbDir, string AnnoDir, string IdxDir)
        {
            // Returns before any database access, so the connection field is left untouched.
            if(!SuccessfullRegistered)
                return -1;
            // The conn field is reused across calls and shared with CheckHeftSegAccess. It is
            // reopened if closed, or created from the UD connection string on first use.
            if (conn != null)
            {
                if (!(conn.State == ConnectionState.Open))
                    conn.Open();
            }
            else
            {
                conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
                conn.Open();
            }

            // Archivnummer des Dokumentes laden
            string strID;
            string strSQL = "";
            OdbcCommand odcCmdCAP = null;
            OdbcDataReader readCmdCAP = null;
            // Wurzelpfad des Heftungsverzeichnis
            string strRootPath = string.Empty;
            // Zielverzeichnis des VolltextVerzeichnis
            string strCustomDataPath = string.Empty;
            // Zielverzeichnis der Thumbnails
            string strThmbPath = string.Empty;
            // Zielverzeichnis der Annotationen
            string strAnnoPath = string.Empty;
            // Zielverzeichnis der Indexdaten
            string strIdxPath = string.Empty;
            // Dateiname
            string strFile = string.Empty;

            //Wenn User der Super User ist, und das Archiv im verschlüsselten Modus läuft, müssen die Zugriffsrechte auf die Heftung explizit geprüft werden.
            if (_UserContext.Data.StrKuerzel == "SU" && _UserContext.LicModel == LicenseModel.EncryptedArchive)
            {
                //Fall der SU hat Leserechte auf das Archiv.
                strSQL = string.Format("SELECT SYS_SUCHTAB.UID_HEFT FROM {0}_ORDNER INNER JOIN SYS_SUCHTAB ON (SYS_SUCHTAB.UID_THIS = ? AND {0}_ORDNER.ARO=SYS_SUCHTAB.ARO)", _UserContext.Data.StrKuerzel);
                // For the super user in encrypted mode, the lookup joins the user's folder table
                // as the read-right check. An empty result falls back to the workflow access check below.
                odcCmdCAP = new OdbcCommand(strSQL, conn);
                // The document's UID (UID_THIS) is the key; the query returns the heft ID
                // (UID_HEFT) used for extraction and for the page rows.
                odcCmdCAP.Parameters.AddWithValue("", doc.GetDocIndex().DocUID ?? string.Empty);
                readCmdCAP = odcCmdCAP.ExecuteReader();
                // No row means the document is not in any folder this user may read. Access is
                // then granted only through the workflow monitor.
                if (!readCmdCAP.Read())
                {
                    //Fall die SU hat keine Leserechte auf das Archiv,
                    //gib’ mal bitte alles aus dem Vorgang raus, was wir haben, aber die Dokumente noch drin sind.
                    readCmdCAP.Close();
                    // Unless the system's archived-view setting includes ViewArchived, the
                    // workflow route is closed and -4 is returned at once.
                    if (!_UserContext.Data.SystemContext.Data.WorkflowMonitorArchivedViewType.IsFlagIncluded(WorlflowMonitorViewTypes.ViewArchived))
                    {
                        conn.Close();
                        return -4;
                    }
                    // The workflow check runs on the same open connection before the unrestricted
                    // lookup below.
                    WorkflowManager wfManager = new WorkflowManager(this._UserContext.Data.SystemContext);
                    //Oder gilt keine Suchanfrage im Vorgang
                    if (!wfManager.HasWorkflowArchivRechercheAccess(this._UserContext.Data.StrKuerzel, doc.GetDocIndex().DocUID, conn))
                    {
                        this.conn.Close();
                        return -4;
                    }
                    // Once workflow access is confirmed, the heft ID is read without the folder
                    // join. A document missing from SYS_SUCHTAB still gives -4.
                    strSQL = "SELECT SYS_SUCHTAB.UID_HEFT FROM SYS_SUCHTAB WHERE SYS_SUCHTAB.UID_THIS = ?";
                    odcCmdCAP = new OdbcCommand(strSQL, conn);
                    odcCmdCAP.Parameters.AddWithValue("", doc.GetDocIndex().DocUID ?? string.Empty);
                    readCmdCAP = odcCmdCAP.ExecuteReader();
                    if (!readCmdCAP.Read())
                    {
                        //Die UID des Dokumentes muss im Archiv vorkommen, sollte es nicht "-4" bei UAArchiv anfragen.
                        conn.Close();
                        return -4;
                    }
                }
                // Whichever query succeeded, its reader is positioned on a row here, and the first
                // column is the heft ID.
                strID = readCmdCAP[0].ToString();
                readCmdCAP.Close();
            }
            else //Das normale Archiv: Wenn keine Leserechte und kein Vorgang, gib -4
            {
                // Runs the same sequence as the super-user branch: folder-joined lookup first,
                // then the ViewArchived flag, then workflow access, then the unrestricted lookup.
                strSQL = string.Format("SELECT SYS_SUCHTAB.UID_HEFT FROM {0}_ORDNER INNER JOIN SYS_SUCHTAB ON (SYS_SUCHTAB.UID_THIS = ? AND {0}_ORDNER.ARO=SYS_SUCHTAB.ARO)", _UserContext.Data.StrKuerzel);
                odcCmdCAP = new OdbcCommand(strSQL, conn);
                odcCmdCAP.Parameters.AddWithValue("", doc.GetDocIndex().DocUID ?? string.Empty);
                readCmdCAP = odcCmdCAP.ExecuteReader();
                if (!readCmdCAP.Read())
                {
                    readCmdCAP.Close();
                    if (!_UserContext.Data.SystemContext.Data.WorkflowMonitorArchivedViewType.IsFlagIncluded(WorlflowMonitorViewTypes.ViewArchived))
                    {
                        conn.Close();
                        return -4;
                    }

                    WorkflowManager wfManager = new WorkflowManager(this._UserContext.Data.SystemContext);
                    if (!wfManager.HasWorkflowArchivRechercheAccess(_UserContext.Data.StrKuerzel, doc.GetDocIndex().DocUID, conn))
                    {
                        conn.Close();
                        return -4;
                    }
                    strSQL = "SELECT SYS_SUCHTAB.UID_HEFT FROM SYS_SUCHTAB WHERE SYS_SUCHTAB.UID_THIS = ?";
                    odcCmdCAP = new OdbcCommand(strSQL, conn);
                    odcCmdCAP.Parameters.AddWithValue("", doc.GetDocIndex().DocUID ?? string.Empty);
                    readCmdCAP = odcCmdCAP.ExecuteReader();
                    if (!readCmdCAP.Read())
                    {
                        //Die UID des Dokumentes muss im Archiv vorkommen, sollte es nicht "-4" bei UAArchiv anfragen.
                        conn.Close();
                        return -4;
                    }
                }
                strID = readCmdCAP[0].ToString();
                readCmdCAP.Close();
            }
            // Wurzelpfad
            // Ziel-Verzeichnis der Dokumente
            strFile = string.Empty;
            strRootPath = string.Empty;
            // With no PageDir, every default folder hangs off doc.DocPath, which must be non-empty
            // here. One trailing backslash is trimmed, so "C:\Heft\" gives root "C:\Heft" and
            // pages go to "C:\Heft\_ocrin".
            if (PageDir == null)
            {
                if (doc.DocPath[doc.DocPath.Length - 1] == '\\')
                    doc.DocPath = doc.DocPath.Remove(doc.DocPath.Length - 1);
                strRootPath = doc.DocPath;
                DirectoryInfo di = new DirectoryInfo(strRootPath);
                if (!di.Exists)
                    di.Create();

                // The root directory itself is created so the default subfolders below can be
                // created under it.
                strFile = string.Format("{0}\\{1}", strRootPath, "_ocrin");
            }
            else
            {
                strFile = PageDir;
            }
            if (!Directory.Exists(strFile))
                Directory.CreateDirectory(strFile);

            // Volltext-Verzeichnis
            strCustomDataPath = string.Empty;
            // strRootPath is set only when PageDir is null. If PageDir was given, it stays empty
            // and this default becomes "\_ocrout".
            if (VTDir == null)
            {
                strCustomDataPath = string.Format("{0}\\{1}", strRootPath, "_ocrout");
            }
            else
            {
                strCustomDataPath = VTDir;
            }
            if (!Directory.Exists(strCustomDataPath))
            {
                Directory.CreateDirectory(strCustomDataPath);
            }
            // Ziel-Verzeichnis der Thumbnails
            strThmbPath = string.Empty;
            if (ThmbDir == null)
            {
                strThmbPath = string.Format("{0}\\{1}", strRootPath, @"thmb");
            }
            else
            {
                strThmbPath = ThmbDir;
            }
            if (!Directory.Exists(strThmbPath))
                Directory.CreateDirectory(strThmbPath);
            // Ziel-Verzeichnis der Annotationen
            strAnnoPath = string.Empty;
            if (AnnoDir == null)
            {
                // Annotations and index data both default to the same "rdata" folder.
                strAnnoPath = string.Format("{0}\\{1}", strRootPath, "rdata");
            }
            else
            {
                strAnnoPath = AnnoDir;
            }
            if (!Directory.Exists(strAnnoPath))
            {
                Directory.CreateDirectory(strAnnoPath);
            }
            // Ziel-Verzeichnis der Indexdaten
            strIdxPath = string.Empty;
            if (IdxDir == null)
            {
                strIdxPath = string.Format("{0}\\{1}", strRootPath, "rdata");
            }
            else
            {
                strIdxPath = IdxDir;
            }
            if (!Directory.Exists(strIdxPath))
            {
                Directory.CreateDirectory(strIdxPath);
            }

            // Pfadlänge der sich ergebenden Zielpfade ermitteln
            int nPathLen = v0GetMaxOutputPathLen(strFile, strCustomDataPath, strThmbPath, strAnnoPath, strIdxPath);

            // The counter rises only for the duration of the extraction, is written into the error
            // log entry, and is lowered again in the finally block.
            _GetDocumentCallCounter++;

            try
            {
                // Heftung und Dokumente laden
                try
                {
                    // Extraction runs only while holding _SEG_ACCESS_LOCK, so calls that lock the
                    // same object run one at a time.
                    lock (_SEG_ACCESS_LOCK)
                    {
                        // Writes the heft's files into the page, full-text, thumbnail, annotation
                        // and index folders chosen above; the page rows read afterwards point at
                        // these folders.
                        v0HoleDokSilentOnce(strID, 0, strFile, strCustomDataPath, strThmbPath, strAnnoPath, strIdxPath, 1);
                    }
                }
                catch (Exception ex)
                {
                    // A message box appears only when dialog resources are enabled, but the error
                    // is always logged before -3 is returned.
                    if ((_SystemContext != null) && (_SystemContext.Resources != null) && _SystemContext.Resources.UseDialogResources)
                        MessageBox.Show(ex.ToString());
                    LogPool.Get(ProductName.UAArchive, "").WriteLogEntry(LogEntryType.ERROR, String.Format("Die Heftung {0} konnte nicht exportiert werden! Call-Counter: {1} Fehler: {2}", strID, _GetDocumentCallCounter, ex.ToString()), null);
                    return -3;
                }
            }
            finally
            {
                // Runs on success and on the -3 return alike, so the counter returns to its
                // previous value.
                _GetDocumentCallCounter--;
            }

            // SQL nach Seiten, Lagerort und ID
            strSQL = "SELECT SEITE,ART, MD5, DATEINAME, VERSION FROM SYS_DOKUMENTE WHERE HEFT_ID = ? ORDER BY SEITE ASC";
            // Each row describes one stored file: its page number (SEITE), its kind (ART), its
            // hash and its file name. Rows come in ascending page order so that files of one page
            // arrive together.
            odcCmdCAP = new OdbcCommand(strSQL, conn);
            odcCmdCAP.Parameters.AddWithValue("", strID);
            readCmdCAP = odcCmdCAP.ExecuteReader();
            string strDocGuid = string.Format("{0}\\{1}", doc.DocPath, doc.GetDocIndex().DocUID);

            // At least one page row must exist; otherwise -8.
            if (!readCmdCAP.Read())
                //Die Seite muss im Archiv exitieren.
                return -8;

            // Only the first row's VERSION chooses the mode. "1" builds pages from these rows; any
            // other value reads the page list from Index.dat in the thumbnail folder.
            if (readCmdCAP["VERSION"].ToString() == "1")
            {
                // pageun collects the files of the current page and is handed to doc when the page
                // number goes up by exactly one. For SEITE 1,1,2,3 this adds page 1 on the first
                // 2, page 2 on the 3, and page 3 after the loop. A jump from 1 to 3 adds nothing,
                // so those rows merge into one PAGE_UNION.
                int nLastPageNr = 1;
                PAGE_UNION pageun = new PAGE_UNION();
                do
                {
                    // Aktuelle Seitennummer abrufen
                    int nPageNr = Convert.ToInt16(readCmdCAP["SEITE"].ToString());
                    // Seite in die Datenstruktur schreiben

                    // Setzen von PAGE_UNION auf den Wert Leer
                    if (nLastPageNr + 1 == nPageNr)
                    {
                        if (!(nLastPageNr < 0))
                        {
                            nLastPageNr++;


                            // When doc refuses a page, the segment files are checked. A missing
                            // segment gives -7; otherwise -6 is returned. The connection is closed
                            // either way.
                            if (!doc.AddPage(pageun))
                            {
                                readCmdCAP.Close();
                                try
                                {
                                    CheckHeftSegAccess(strID, conn);
                                }
                                catch
                                {
                                    return -7;
                                }
                                finally
                                {
                                    conn.Close();
                                }
                                return -6;
                            }
                            pageun = new PAGE_UNION();

                        }
                    }
                    string strMD5 = readCmdCAP["MD5"].ToString();
                    string strDateiname = readCmdCAP["DATEINAME"].ToString();
                    // The extension is kept separately so a shortened name still ends in it.
                    string strExt = System.IO.Path.GetExtension(strDateiname);
                    // Pfadlänge des Zieldokumentes ermitteln und ggf. den Namen verkürzen
                    switch (Convert.ToInt16(readCmdCAP["ART"].ToString()))
                    {
                        // Every kind 0 to 4 uses the same rule: when nPathLen plus the name length
                        // exceeds 247, the name keeps its first 247 - nPathLen characters, then
                        // "~", the page number and the extension. With nPathLen 200 and a
                        // 60-character name on page 3, that gives the first 47 characters + "~3" +
                        // ".tif". At 15 or fewer characters left, the name stays unchanged.
                        case 0:
                            if ((nPathLen + strDateiname.Length) > 247)
                            {
                                int nCharsLeft = 247 - nPathLen;
                                if (nCharsLeft > 15)
                                {
                                    strDateiname = String.Format("{0}~{1}{2}",
                                        strDateiname.Substring(0, nCharsLeft), nPageNr, strExt);
                                }
                            }
                            break;
                        case 1:
                            if ((nPathLen + strDateiname.Length) > 247)
                            {
                                int nCharsLeft = 247 - nPathLen;
                                if (nCharsLeft > 15)
                                {
                                    strDateiname = String.Format("{0}~{1}{2}",
                                        strDateiname.Substring(0, nCharsLeft), nPageNr, strExt);
                                }
                            }
                            break;
                        case 2:
                            if ((nPathLen + strDateiname.Length) > 247)
                            {
                                int nCharsLeft = 247 - nPathLen;
                                if (nCharsLeft > 15)
                                {
                                    strDateiname = String.Format("{0}~{1}{2}",
                                        strDateiname.Substring(0, nCharsLeft), nPageNr, strExt);
                                }
                            }
                            break;
                        case 3:
                            if ((nPathLen + strDateiname.Length) > 247)
                            {
                                int nCharsLeft = 247 - nPathLen;
                                if (nCharsLeft > 15)
                                {
                                    strDateiname = String.Format("{0}~{1}{2}",
                                        strDateiname.Substring(0, nCharsLeft), nPageNr, strExt);
                                }
                            }
                            break;
                        case 4:
                            if ((nPathLen + strDateiname.Length) > 247)
                            {
                                int nCharsLeft = 247 - nPathLen;
                                if (nCharsLeft > 15)
                                {
                                    strDateiname = String.Format("{0}~{1}{2}",
                                        strDateiname.Substring(0, nCharsLeft), nPageNr, strExt);
                                }
                            }
                            break;
                    }

                    // Each kind fills its own slot of the current page, with the path built from
                    // the matching folder. 0 goes to the page folder, 1 to full text, 2 to the
                    // index folder, 3 to thumbnails, 4 to annotations. Other ART values fill
                    // nothing.
                    switch (Convert.ToInt16(readCmdCAP["ART"].ToString()))
                    {
                        case 0: // Dokumentseite
                            pageun.fDocFile.strHash = strMD5;
                            pageun.fDocFile.strName = strDateiname;
                            pageun.fDocFile.strPath = String.Format("{0}\\{1}", strFile, strDateiname);
                            break;
                        case 1: // Volltext
                            pageun.fFullTextFile.strHash = strMD5;
                            pageun.fFullTextFile.strName = strDateiname;
                            pageun.fFullTextFile.strPath = String.Format("{0}\\{1}", strCustomDataPath, strDateiname);
                            break;
                        case 2: // Indexdaten
                            pageun.fRDataFile.strHash = strMD5;
                            pageun.fRDataFile.strName = strDateiname;
                            pageun.fRDataFile.strPath = String.Format("{0}\\{1}", strIdxPath, strDateiname);
                            break;
                        case 3: // Thmumbs
                            pageun.fThumbFile.strHash = strMD5;
                            pageun.fThumbFile.strName = strDateiname;
                            pageun.fThumbFile.strPath = String.Format("{0}\\{1}", strThmbPath, strDateiname);
                            break;
                        case 4: // Annotationsdatei
                            pageun.fAnnoFile.strHash = strMD5;
                            pageun.fAnnoFile.strName = strDateiname;
                            pageun.fAnnoFile.strPath = String.Format("{0}\\{1}", strAnnoPath, strDateiname);
                            break;
                    }
                } while (readCmdCAP.Read()); // while loop
                // The connection is closed before the last page is added. If that fails,
                // CheckHeftSegAccess reopens it.
                readCmdCAP.Close();
                conn.Close();

                // The loop adds a page only when the next page starts, so the last collected page
                // is added here.
                if (!doc.AddPage(pageun))
                {
                    try
                    {
                        CheckHeftSegAccess(strID, conn);
                    }
                    catch
                    {
                        return -7;
                    }
                    finally
                    {
                        conn.Close();
                    }
                    return -6;  // Datei ist von einem anderen Prozess gesperrt
                }
            }
            else  // UAServer Version (Optimierte Laufzeit)
            {
                // In this mode the database rows are not read further. The pages come from
                // Index.dat, one file name per line, read with the system's default ANSI code
                // page.
                readCmdCAP.Close();
                conn.Close();
                // Eine Datei pro Zeile, keine Namen von Annotationen und Volltext vorhanden

                using (System.IO.StreamReader file = new System.IO.StreamReader(System.IO.File.OpenRead(String.Format("{0}\\Index.dat", strThmbPath)), System.Text.Encoding.Default))
                {
                    string strLine;
                    while ((strLine = file.ReadLine()) != null)
                    {
                        // Each line becomes one page. Companion files are looked up by the same
                        // base name, so "0001.tif" leads to "0001.txt", "0001.bmp" and "0001.ann".
                        // A slot whose file does not exist stays unset, and the index-data slot is
                        // always null.
                        PAGE_UNION pageun = new PAGE_UNION();
                        // Dokument Pfad prüfen
                        string strDateiname = strLine;
                        string strPath = String.Format("{0}\\{1}", strFile, strDateiname);
                        // Prüfen, ob existiert
                        if (System.IO.File.Exists(strPath))
                        {
                            pageun.fDocFile.strName = strDateiname;
                            pageun.fDocFile.strPath = strPath;
                        }
                        // Einlesen ausgehend vom Originaldateinamen
                        //Volltext prüfen
                        strDateiname = String.Format("{0}.txt", System.IO.Path.GetFileNameWithoutExtension(strLine));
                        strPath = String.Format("{0}\\{1}", strCustomDataPath, strDateiname);
                        // Prüfen, ob existiert
                        if (System.IO.File.Exists(strPath))
                        {
                            pageun.fFullTextFile.strName = strDateiname;
                            pageun.fFullTextFile.strPath = strPath;
                        }
                        pageun.fRDataFile.strName = null;
                        pageun.fRDataFile.strPath = null;
                        // Thumbnail prüfen
                        strDateiname = String.Format("{0}.bmp", System.IO.Path.GetFileNameWithoutExtension(strLine));
                        strPath = String.Format("{0}\\{1}", strThmbPath, strDateiname);
                        // Prüfen, ob existiert
                        if (System.IO.File.Exists(strPath))
                        {
                            pageun.fThumbFile.strName = strDateiname;
                            pageun.fThumbFile.strPath = strPath;
                        }
                        // Annotation prüfen
                        strDateiname = String.Format("{0}.ann", System.IO.Path.GetFileNameWithoutExtension(strLine));
                        strPath = String.Format("{0}\\{1}", strAnnoPath, strDateiname);
                        // Prüfen, ob existiert
                        if (System.IO.File.Exists(strPath))
                        {
                            pageun.fAnnoFile.strName = strDateiname;
                            pageun.fAnnoFile.strPath = strPath;
                        }
                        doc.AddPage(pageun);
                    } // while readline
                    readCmdCAP.Close();
                } // using
            } // if version
            // 0 is also returned in the Index.dat mode, where AddPage results are not checked.
            return 0;
        }

        /// <summary>
        /// Checks that every segment file holding the heft's documents exists, and throws
        /// FileNotFoundException for the first one missing; LoadDocPages maps that to -7. The query
        /// sorts by storage path and segment number so repeated rows fall next to each other, and
        /// each distinct file is checked only once.
        /// </summary>
        private void CheckHeftSegAccess(string uidHeft, OdbcConnection conn)
        {
            // Opens the connection itself, because LoadDocPages may already have closed it.
            if (!(conn.State == ConnectionState.Open))
                conn.Open();

            OdbcCommand odcCmdCAP = new OdbcCommand("SELECT PATH, SEG FROM SYS_DOKUMENTE, SYS_LAGERORTE WHERE SYS_DOKUMENTE.HEFT_ID = ? AND SYS_DOKUMENTE.LO_ID = SYS_LAGERORTE.LO_ID ORDER BY PATH, SEG", conn);
            odcCmdCAP.Parameters.AddWithValue("", uidHeft);
            using (var rd = odcCmdCAP.ExecuteReader())
            {
                string currentSegPath = "";
                while (rd.Read())
                {
                    string dirPath = rd["PATH"].ToString();
                    int segIdx = DbFun.ConvertDBValueSafe<int>(rd["SEG"], -1, false);
                    // In the custom format "UA000000", U and A are literal and the zeros pad the
                    // number, so segment 42 in "D:\Lager" becomes "D:\Lager\UA000042.SEG". A
                    // missing SEG value reads as -1.
                    string segPath = Path.Combine(dirPath, segIdx.ToString("UA000000") + ".SEG");
                    if (segPath != currentSegPath)
                    {
                        if (!File.Exists(segPath))
                            throw new FileNotFoundException("Die Datei '" + segPath + "' konnte nicht gefunden werden (Heftung: " + uidHeft + ")!");
                        currentSegPath = segPath;
                    }
                }
            }
        }

        #region SDKArchive
        /// <summary>
        /// Returns the path of "OutDir\Id.pdf" for an invoice document the user may read, or null.
        /// It looks up the heft and folder through the user's folder table, requires
        /// CHelpers.IsRechnung to accept the folder, and extracts into a fresh temp folder. A
        /// single PDF there is moved out as-is; otherwise the TIFF pages are converted into a
        /// searchable PDF.
        /// </summary>
        public string GetInvoiceFromArcAsPdf(string Id, string OutDir)
        {
            if (Directory.Exists(OutDir))
            {
                // Temporären Ordner zur Extraktion anlegen
                string tmpDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                // The temp folder name is a new GUID in "N" format (32 hex digits, no dashes), so
                // parallel calls do not share a folder.
                if (!Directory.Exists(tmpDir))
                {
                    Directory.CreateDirectory(tmpDir);
                }

                if (Directory.Exists(tmpDir))
                {
                    // Eindeutige UID der Heftung im Archiv holen
                    string docUID;
                    using (var conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        conn.Open();
                        string queryStr = string.Format("SELECT SYS_SUCHTAB.UID_HEFT, SYS_SUCHTAB.ARO FROM {0}_ORDNER INNER JOIN SYS_SUCHTAB ON (SYS_SUCHTAB.UID_THIS = ? AND {0}_ORDNER.ARO=SYS_SUCHTAB.ARO)", _UserContext.Data.StrKuerzel);
                        OdbcCommand cmd = new OdbcCommand(queryStr, conn);
                        cmd.Parameters.AddWithValue("", Id ?? string.Empty);
                        using (var reader = cmd.ExecuteReader())
                        {
                            // No row means the document is missing or outside the user's folders.
                            if (!reader.Read())
                                return null;

                            docUID = reader[0].ToString();
                            string AROName = reader[1].ToString();
                            int MandNr;
                            int FibuNr;
                            // Only folders that CHelpers.IsRechnung accepts are exported; the
                            // client and accounting numbers it outputs are not used further.
                            if (!CHelpers.IsRechnung(AROName, out MandNr, out FibuNr))
                                return null;
                        }
                    }
                    // Rev. Dorrinex-Dll abrufen
                    v0HoleDok(docUID, 0, tmpDir, null, null, null, null);
                    // Gültigkeit der Seiten prüfen
                    var imgFiles = Directory.GetFiles(tmpDir, "*.tif");
                    // The output name comes from the caller's Id, not from the heft UID.
                    string outFile = Path.Combine(OutDir, Id + ".pdf");
                    if (imgFiles.Length == 0)
                    {
                        var pdfFiles = Directory.GetFiles(tmpDir, "*.pdf");
                        // Kann PDF direkt kopieren und Extraktionsordner löschen
                        try
                        {
                            // When no TIFF was extracted, exactly one PDF must exist; zero or
                            // several give null. The finally block deletes the temp folder on
                            // every return in this branch.
                            if (pdfFiles.Length == 1)
                            {
                                try
                                {
                                    // File.Move throws if outFile already exists, and that case
                                    // returns null here.
                                    File.Move(pdfFiles[0], outFile);
                                    return outFile;
                                }
                                catch
                                {
                                    return null;
                                }
                            }
                            return null;
                        }
                        finally
                        {
                            Directory.Delete(tmpDir, true);
                        }
                    }
                    // TIFF in PDF wandeln mit OCR
                    string modelPath = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_BIN, "Res", "Data");
                    string currUser = string.Format("{0} ({1})", _UserContext.Data.StrKuerzel, _UserContext.Data.StrUserName);
                    // The TIFFs are OCR'd with the German language code "deu", using model data
                    // under DEF_BIN\Res\Data. If the conversion reports failure, outFile becomes
                    // null before the temp folder is deleted.
                    if (!PDFHelper.CreateSearchablePDFfromTiff(imgFiles, outFile, "deu", modelPath, Id, currUser, Id, "", currUser, _UserContext.Data.SystemContext, CSystemContextData.FileConvertMethodType.ITEXT_SHARP_5_5_10))
                        outFile = null;
                    Directory.Delete(tmpDir, true);
                    return outFile;
                }
            }
            return null;
        }

        /// <summary>
        /// Does nothing when not registered; otherwise passes the selected UIDs on as an array to
        /// Transfer2UC.
        /// </summary>
        public void exportDocs2UC(List<string> strlSelDocs)
        {
            if (!SuccessfullRegistered)
                return;
            Transfer2UC(strlSelDocs.ToArray());
        }

        /// <summary>
        /// Exports only when every selected document lies in the same client invoice folder. A
        /// non-negative client number opens the export dialog, preset with accounting number,
        /// client, user and connection string. OK runs the detailed overload with the chosen
        /// folder, description and date. Cancel shows a notice, and a negative result goes to
        /// MandErrorReport.
        /// </summary>
        public void exportDocs2UD(List<string> strlSelDocs)
        {
            if (!SuccessfullRegistered)
                return;

            int MandNr = getMandNr2SelDocs(strlSelDocs);
            if (MandNr >= 0)
            {
                // The flag is set once validation has passed, before the dialog is shown, so it
                // stays set even when the user cancels.
                m_bExpMandChecked = true;
                DlgExportUD dlgExportUD = new DlgExportUD(this._UserContext);
                dlgExportUD.Fibu = (int)this._SystemContext.Data.Fibu;
                dlgExportUD.MandNr = MandNr;
                dlgExportUD.UserDescription = this._UserContext.Data.StrUserName;
                dlgExportUD.StrDSN = this._SystemContext.Data.DBContext.ConnStrUD;

                if (dlgExportUD.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    exportDocs2UD(strlSelDocs, dlgExportUD.StrUDDDistinationDir, MandNr, dlgExportUD.StrMandDescription, dlgExportUD.strExportDate, this._UserContext.Data.StrUserName);
                }
                else
                {
                    MessageBox.Show("Vorgang wurde abgebrochen.\nKein Dokument exportiert.", Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
                MandErrorReport(MandNr);
        }

        /// <summary>
        /// Shows one error box per call. -101 and -102 share the "not all from one client's invoice
        /// folder" text; every other code, including -1 and -100, gets the generic failure text.
        /// </summary>
        static private void MandErrorReport(int result)
        {
            string _Report = "";
            switch (result)
            {
                case -100:
                    _Report = "Vorgang nicht erfolgreich.\nKein Dokument exportiert.";
                    break;
                case -101:
                case -102:
                    _Report = "Vorgang wurde abgebrochen.\nNicht alle ausgewählten Dokumente stammen aus dem Rechnungsordner eines Mandanten.";
                    MessageBox.Show(_Report, Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                default:
                    _Report = "Vorgang nicht erfolgreich.\nKein Dokument exportiert.";
                    break;
            }
            MessageBox.Show(_Report, Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Validiert die übergebenen Dokumente, ob diese alle dem selben Mandanten zugeordnet sind.
        /// Ist dies der Fall, wird die Mandantennummer des Mandanten zurückgegeben, andernfalls ein negativer Wert.
        /// </summary>
        /// <param name="strlSelDocs">Die zu prüfenden Dokumente.</param>
        /// <returns>Mandantennummer, falls alle Dokumenten dem selben Mandanten zugeordnet sind, andernfalls ein negativer Wert.</returns>
        private int getMandNr2SelDocs(List<String> strlSelDocs /* uid_this*/)
        {
            // -1 remains when the list is null or empty, or when no selected UID has a SYS_SUCHTAB
            // row.
            int ret = -1; // Es konnte keine Mandantnummer existieren

            if (strlSelDocs != null)
            {
                OdbcConnection UDconn = null;
                string strCommand = "";
                OdbcCommand cmd = null;
                OdbcDataReader Reader = null;
                string sAro = "";
                // Case-insensitive and unanchored: KANZLEI or MANDANTEN, an 8-digit client number,
                // then an invoice folder name. For example "MANDANTEN:00012345:RECHNUNGEN" yields
                // MandNr 12345.
                Regex rdrROmust = new Regex(@"((KANZLEI)|(MANDANTEN)):(?<MandNr>\d{8}):((RECHNUNGEN)|(EINGANGSRECHNUNGEN)|(AUSGANGSRECHNUNGEN))", RegexOptions.IgnoreCase);
                try
                {
                    UDconn = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD);
                    cmd = new OdbcCommand();
                    UDconn.Open();
                    cmd.Connection = UDconn;
                    foreach (string uid_this in strlSelDocs)
                    {
                        strCommand = "Select ARO from SYS_SUCHTAB where UID_THIS = ?";
                        cmd.CommandText = strCommand;
                        // The same command object is reused for each UID, so the previous
                        // parameter must be cleared first.
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("", uid_this ?? string.Empty);
                        Reader = cmd.ExecuteReader();
                        // UIDs without a SYS_SUCHTAB row are skipped and do not change the result.
                        if (Reader.Read())
                        {
                            if (rdrROmust.IsMatch(Reader["ARO"].ToString()))
                            {
                                Match findMand = rdrROmust.Match(Reader["ARO"].ToString());
                                if (!String.IsNullOrEmpty(sAro))
                                {
                                    // The first matching ARO becomes the reference. Every later
                                    // ARO must equal it ignoring case; otherwise the loop stops
                                    // with -101.
                                    if (!String.Equals(Reader["ARO"].ToString().ToUpper(), sAro.ToUpper()))
                                    {
                                        ret = -101; // Ausgewählte Dokumente stammen aus unterschiedlichen AROs
                                        break;
                                    }
                                    else
                                        ret = Convert.ToInt32(findMand.Groups["MandNr"].Value);
                                }
                                else
                                {
                                    sAro = Reader["ARO"].ToString();
                                    ret = Convert.ToInt32(findMand.Groups["MandNr"].Value);
                                }
                            }
                            else
                            {
                                // Any ARO that does not match the invoice pattern ends the check
                                // with -102.
                                ret = -102; // Ausgewählte Dokument stammen nicht aus einem Rechnungsordner
                                break;
                            }
                        }
                        // The reader must be closed before the command runs again for the next
                        // UID. After a break it is closed in the finally block instead.
                        Reader.Close();
                    }
                }
                catch (Exception)
                {
                    // Any database or conversion failure turns into -100, replacing whatever code
                    // was reached so far.
                    ret = -100;
                }
                finally
                {
                    if (Reader != null)
                    {
                        Reader.Close();
                        Reader.Dispose();
                    }
                    if (cmd != null)
                    {
                        cmd.Cancel();
                        cmd.Dispose();
                    }
                    if (UDconn != null)
                    {
                        UDconn.Close();
                        UDconn.Dispose();
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Uses the same client-folder validation as the UD export but opens no dialog; an
        /// unregistered instance always gets false.
        /// </summary>
        public bool allowExportSelDocs2UD(List<String> strlSelDocs)
        {
            if (!SuccessfullRegistered)
                return false;
            int MandNr = getMandNr2SelDocs(strlSelDocs);
            return (MandNr >= 0);
        }
        #endregion
    }
}
